/*
 * Acts as the offline block's service agent for requirement, base data and configuration requests.
 * Reads are registered with the data loader as reference data with a cache key and expiry.
 * Submissions are queued as payloads. Each request names the server-side method on the proxy class
 * and the reply method in this class. The reply methods and the ReportError override turn results
 * and failures into the events that clsXuQiuChaXunKongZhi subscribes to.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xiang.KongZhi;
using Pritatia.FPMS.Xiang.ShiJian;
using Pritatia.Tool;
using Microsoft.ApplicationBlocks.SmartClient.Offline;

namespace Pritatia.FPMS.Xiang.YeWu
{
	public class clsYeWuDaiBiao: ServiceAgent				////继承
	{
		private ReportErrorEventHandler					reportErrorHandler;
		private XuQiuChaXunFanHuiShiJianHandler			xuQiuChaXunHandler;
		private HuoDeJiBenShuJuFanHuiShiJianHandler		huoDeJiBenShuJuHandler;
		private HuoDePeiZhiXinXiFanHuiShiJianHandler	huoDePeiZhiHandler;
		private XuQiuTiJiaoFanHuiShiJianHandler			xuQiuTiJiaoHandler;
		/// <summary>
		/// The custom accessors lock on this instance, so subscribers added from different threads
		/// do not overwrite each other in the backing delegates.
		/// </summary>
		public	event ReportErrorEventHandler						ReportErrorEvent
		{
			add{lock(this){reportErrorHandler					+= value;}}
			remove{lock(this){reportErrorHandler				-= value;}}
		}
		public	event XuQiuChaXunFanHuiShiJianHandler				XuQiuChaXunFanHuiShiJian
		{
			add{lock(this){xuQiuChaXunHandler					+= value;}}
			remove{lock(this){xuQiuChaXunHandler				-= value;}}
		}
		public	event HuoDeJiBenShuJuFanHuiShiJianHandler			HuoDeJiBenShuJuFanHuiShiJian
		{
			add{lock(this){huoDeJiBenShuJuHandler				+= value;}}
			remove{lock(this){huoDeJiBenShuJuHandler			-= value;}}
		}
		public	event HuoDePeiZhiXinXiFanHuiShiJianHandler			HuoDePeiZhiXinXiFanHuiShiJian
		{
			add{lock(this){huoDePeiZhiHandler					+= value;}}
			remove{lock(this){huoDePeiZhiHandler				-= value;}}
		}
		public	event XuQiuTiJiaoFanHuiShiJianHandler				XuQiuTiJiaoFanHuiShiJian
		{
			add{lock(this){xuQiuTiJiaoHandler					+= value;}}
			remove{lock(this){xuQiuTiJiaoHandler				-= value;}}
		}

		/// <summary>
		/// Component name and proxy class name given to every OnlineProxyContext, which together
		/// with the method name identify the server call.
		/// </summary>
		private string chengxuZuJianMingCheng				= "FPMS_Xiang";
		private string wangluoDaiBiaoLeiMing				= "Pritatia.FPMS.Xiang.YeWu.clsWangLuoDaiLi";
		private OfflineBlockBuilder lixianKongZhi			= null;							//离线控制器

		public clsYeWuDaiBiao()
		{
			lixianKongZhi									= OfflineBlockBuilder.Instance;		//离线控制器
		}

		/// <summary>
		/// GuoQiShiJian is the expiry for the cached reference data, and ShuJuJianZhi is its cache
		/// key. XiangYingHanShu must match the spelling of a reply method below, so renaming one of
		/// those methods requires changing its string too.
		/// </summary>
		private void FaSongQingQiuHuoDeShuJu(string FangFaMing, string XiangYingHanShu, int GuoQiShiJian, string ShuJuJianZhi)			////发送请求获得数据
		{
			OnlineProxyContext			objOnlineProxyContext		=
				new OnlineProxyContext(chengxuZuJianMingCheng, wangluoDaiBiaoLeiMing, FangFaMing);

			ServiceAgentContext			objServiceAgentContext	=
				new ServiceAgentContext(XiangYingHanShu);

			ReferenceDataDefinition		objReferenceDataDefinition	=
				new ReferenceDataDefinition(ShuJuJianZhi, GuoQiShiJian, objOnlineProxyContext);

			// this.Guid identifies this agent, so the loaded data is returned to it.
			lixianKongZhi.DataLoaderManager.LoadData(this.Guid,	objServiceAgentContext, objReferenceDataDefinition);
		}

		/// <summary>
		/// Returns as soon as the payload is queued. The reply later arrives at the method named by
		/// XiangYingHanShu.
		/// </summary>
		private void FaSongQingQiuGengXinShuJu(string FangFaMing, string XiangYingHanShu, DataSet GengXinShuJu)		////发送请求更新数据
		{
			OnlineProxyContext			objOnlineProxyContext		=
				new OnlineProxyContext(chengxuZuJianMingCheng, wangluoDaiBiaoLeiMing, FangFaMing);

			ServiceAgentContext			objServiceAgentContext	=
				new ServiceAgentContext(XiangYingHanShu);
			
			Payload						Qingqiu					=
				new Payload(objOnlineProxyContext, this.Guid, objServiceAgentContext, GengXinShuJu);

			lixianKongZhi.PayloadConsumer.Enqueue(Qingqiu);
		}

		/// <summary>
		/// Uses the same inner-exception regex as the controller's failure handler. Results are
		/// cleared before the message is raised, and with no subscriber the error is dropped.
		/// </summary>
		public override void ReportError(Payload refPayload)						////错误报出
		{
			string failureInformation					= "";
			if(refPayload.FailureReason.GetType()		== typeof(System.Web.Services.Protocols.SoapException))
			{
				MatchCollection matches							= Regex.Matches(refPayload.FailureReason.Message, @"---> ([^:]+):");

				if(matches.Count >= 1 && matches[0].Groups[1].Value == "System.Data.DBConcurrencyException")
					failureInformation						+= "参考数据同步错误 \n \n";
			}

			failureInformation							+= refPayload.FailureReason.Message;
			refPayload.ClearResults();

			if(reportErrorHandler != null)
			{
				ReportErrorEventArgs args					= new ReportErrorEventArgs();
				args.FailureReason							= failureInformation;
				reportErrorHandler(this, args);
			}
		}

		public void XuQiuTiJiao(DataSet XuQiu)																		////需求提交
		{
			this.FaSongQingQiuGengXinShuJu("XuQiuTiJiao", "XuQiuTiJiaoFanHui", XuQiu);
		}

		/// <summary>
		/// The submission reply carries no data to subscribers.
		/// </summary>
		private void XuQiuTiJiaoFanHui(Payload QingQiu)																////需求提交返回
		{
			if(xuQiuTiJiaoHandler != null)
			{
				XuQiuTiJiaoFanHuiShiJianArgs args	= new XuQiuTiJiaoFanHuiShiJianArgs();
				xuQiuTiJiaoHandler(this, args);
			}
		}

		public void XuQiuChaXun()																					////需求查询
		{
			this.FaSongQingQiuHuoDeShuJu("XuQiuChaXun", "XuQiuChaXunFanHui", 600, clsChangLiang.SHUJU_XUQIU);
		}

		private void XuQiuChaXunFanHui(Payload QingQiu)																////需求查询返回
		{
			// The reply is read as reference-cache data, and its Results go into the event args.
			// The controller's handler re-reads the data through clsShuJuGuanLi instead of using
			// these args.
			ReferenceCacheDataPayload refCachedPayload		= QingQiu as ReferenceCacheDataPayload;
			if(xuQiuChaXunHandler != null)
			{
				XuQiuChaXunFanHuiShiJianArgs args			= new XuQiuChaXunFanHuiShiJianArgs(refCachedPayload.Results);
				xuQiuChaXunHandler(this, args);
			}
		}

		public void HuoDeJiBenShuJu()																				////获得基本数据
		{
			this.FaSongQingQiuHuoDeShuJu("HuoDeJiBenShuJu", "HuoDeJiBenShuJuFanHui", 600, clsChangLiang.SHUJU_JIBENSHUJU);
		}

		private void HuoDeJiBenShuJuFanHui(Payload QingQiu)															////获得基本数据返回
		{
			ReferenceCacheDataPayload refCachedPayload		= QingQiu as ReferenceCacheDataPayload;
			if(huoDeJiBenShuJuHandler != null)
			{
				HuoDeJiBenShuJuFanHuiShiJianArgs args		= new HuoDeJiBenShuJuFanHuiShiJianArgs(refCachedPayload.Results);
				huoDeJiBenShuJuHandler(this, args);
			}
		}

		public void HuoDePeiZhi()																					////获得配置
		{
			this.FaSongQingQiuHuoDeShuJu("HuoDePeiZhi", "HuoDePeiZhiFanHui", 600, clsChangLiang.SHUJU_PEIZHIXINXI);
		}

		private void HuoDePeiZhiFanHui(Payload QingQiu)																////获得配置信息返回
		{
			ReferenceCacheDataPayload refCachedPayload		= QingQiu as ReferenceCacheDataPayload;
			if(huoDePeiZhiHandler != null)
			{
				HuoDePeiZhiXinXiFanHuiShiJianArgs args		= new HuoDePeiZhiXinXiFanHuiShiJianArgs(refCachedPayload.Results);
				huoDePeiZhiHandler(this, args);
			}
		}
	
	}
}
