/*
 * Connects the requirement form to locally cached data, a business service agent that talks to the
 * server through the offline block, and an application updater. The constructor loads local data
 * and subscribes to the connection, failure and reply events. YunXing must be called next to bind
 * the form, start the offline block and resend pending rows, and XiaoHui is called last.
 * Connection changes start or stop one updater thread, and each updater callback reaches the form
 * through Control.Invoke. The public methods mostly forward to the agent, and replies return
 * through the FanHui handlers, which refresh the cached data.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xiang.KongZhi;
using Pritatia.FPMS.Xiang.ShiJian;
using Pritatia.FPMS.Xiang.ShiTu;
using Pritatia.FPMS.Xiang.ShuJu;
using Pritatia.FPMS.Xiang.YeWu;
using Pritatia.Tool;
using Microsoft.ApplicationBlocks.ApplicationUpdater;
using Microsoft.ApplicationBlocks.SmartClient.Offline;
using System.Web.Services.Protocols;
using ConnectionState = Microsoft.ApplicationBlocks.SmartClient.Offline.ConnectionState;

namespace Pritatia.FPMS.Xiang.KongZhi
{
	public class clsXuQiuChaXunKongZhi
	{
		private XuQiuChaXunForm			jieMian			= null;
		private OfflineBlockBuilder		lixianKongZhi	= null;
		private clsYeWuDaiBiao			yewuDaiBiao		= null;
		private clsShuJuGuanLi			shujuGuanLi		= null;
		private ApplicationUpdateManager gengXinKongZhi		= null;
		/// <summary>
		/// Thread that runs the updater's StartUpdater. shifouGengXin is true only between a start
		/// and a stop, so at most one updater and one thread exist at a time.
		/// </summary>
		private Thread					gengXinXC		= null;
		private bool					shifouGengXin	= false;
		/// <summary>
		/// Last known online state. It is false until the first state event arrives, and while it
		/// is false the query methods do nothing and any offered update is stopped.
		/// </summary>
		private bool					shifouLianJie	= false;
		private ConnectionState			wangluoZhuangTai;

		public clsXuQiuChaXunKongZhi(XuQiuChaXunForm jieMian)
		{
			this.jieMian		= jieMian;
			// Shared singleton: clsYeWuDaiBiao takes the same instance, so disposing it in
			// TingZhiShuJuGengXin also affects the agent.
			this.lixianKongZhi	= OfflineBlockBuilder.Instance;
			this.lixianKongZhi.ConnectionManager.ConnectionStateChangedEvent += new ConnectionStateChangedEventHandler(ConnectionManagerConnectionStateChangedEvent);
			FailsafeServiceAgent failSafeSvcAgnt				= this.lixianKongZhi.FailsafeServiceAgent;
			failSafeSvcAgnt.ErrorEvent							+= new MethodExecutionFailureReportEventHandler(FailSafeServiceAgentErrorEvent);
			this.shujuGuanLi	= new clsShuJuGuanLi();
			// Local data is loaded before the agent exists, so no reply handler can call
			// ShuJuGengXin on unloaded data.
			this.shujuGuanLi.ZaiRuShuJu();
			this.yewuDaiBiao	= new clsYeWuDaiBiao();
			this.yewuDaiBiao.ReportErrorEvent			+= new ReportErrorEventHandler(YeWuDaiBiaoReportErrorEvent);
			this.yewuDaiBiao.XuQiuTiJiaoFanHuiShiJian	+= new XuQiuTiJiaoFanHuiShiJianHandler(XuQiuTiJiaoFanHui);
			this.yewuDaiBiao.XuQiuChaXunFanHuiShiJian	+= new XuQiuChaXunFanHuiShiJianHandler(XuQiuChaXunFanHui);
			this.yewuDaiBiao.HuoDeJiBenShuJuFanHuiShiJian	+= new HuoDeJiBenShuJuFanHuiShiJianHandler(HuoDeJiBenShuJuFanHui);
			this.yewuDaiBiao.HuoDePeiZhiXinXiFanHuiShiJian	+= new HuoDePeiZhiXinXiFanHuiShiJianHandler(HuoDePeiZhiFanHui);
		}

		/// <summary>
		/// Any state other than Online is handled as offline. The form's indicator and timer are
		/// updated after the updater has been started or stopped.
		/// </summary>
		private void ConnectionManagerConnectionStateChangedEvent(object sender, ConnectionStateChangedEventArgs args)	//连接状态改变
		{
			clsRiZhiChuLi.JiLuRiZhi("..........." + args.CurrentState.ToString());
			wangluoZhuangTai	= args.CurrentState;
			if(ConnectionState.Online == wangluoZhuangTai)
			{
				shifouLianJie	= true;
				// Starting twice is harmless: KaiShiZuJianGengXin does nothing while shifouGengXin
				// is true, so repeated Online events never create a second thread.
				this.KaiShiZuJianGengXin();
			}
			else
			{
				shifouLianJie	= false;
				this.TingZhiZuJianGengXin();
			}
			jieMian.LianJieZhuangTai(shifouLianJie);
			jieMian.SheZhiTimer(shifouLianJie);
		}

		private void FailSafeServiceAgentErrorEvent(object sender, MethodExecutionFailureReportEventArgs  args)		//网络失败报告事件
		{
			string failureInformation			= "";
			// The exact-type comparison means a subclass of SoapException gets no concurrency
			// check.
			if(args.Payload.FailureReason.GetType()	== typeof(System.Web.Services.Protocols.SoapException))
			{
				// The pattern captures the text between "---> " and the next colon, which is the
				// inner exception type. For example, "... ---> System.Data.DBConcurrencyException:
				// ..." yields that type name. Only the first match is examined.
				MatchCollection matches			= Regex.Matches(args.Payload.FailureReason.Message, @"---> ([^:]+):");

				if(matches.Count >= 1 && matches[0].Groups[1].Value == "System.Data.DBConcurrencyException")
					failureInformation			+= "数据同步错误";
			}
			// The original message is always appended, so the prefix only marks concurrency
			// failures.
			failureInformation					+= args.Payload.FailureReason.Message;
			clsRiZhiChuLi.JiLuRiZhi(failureInformation);
		}

		private void YeWuDaiBiaoReportErrorEvent(object sender, ReportErrorEventArgs args)							//错误报出事件
		{
			clsRiZhiChuLi.JiLuRiZhi(args.FailureReason);
		}

		private void XuQiuTiJiaoFanHui(object sender, XuQiuTiJiaoFanHuiShiJianArgs args)							//需求提交
		{
			clsRiZhiChuLi.JiLuRiZhi("需求提交返回......");
		}

		private void XuQiuChaXunFanHui(object sender, XuQiuChaXunFanHuiShiJianArgs args)							//需求查询
		{
			// The cache is refreshed first, and the form is redrawn only when XuQiuBianHua reports
			// a change.
			shujuGuanLi.ShuJuGengXin(clsChangLiang.SHUJU_XUQIU);
			if(shujuGuanLi.XuQiuBianHua())
				jieMian.GengXinXuQiu(shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU));
			clsRiZhiChuLi.JiLuRiZhi("需求更新数据返回。。。。。。");
		}

		private void HuoDeJiBenShuJuFanHui(object sender, HuoDeJiBenShuJuFanHuiShiJianArgs args)					//获得基本数据
		{
			shujuGuanLi.ShuJuGengXin(clsChangLiang.SHUJU_JIBENSHUJU);
		}

		private void HuoDePeiZhiFanHui(object sender, HuoDePeiZhiXinXiFanHuiShiJianArgs args)						//获得配置信息
		{
			shujuGuanLi.ShuJuGengXin(clsChangLiang.SHUJU_PEIZHIXINXI);
		}

		/// <summary>
		/// These delegates let updater callbacks call form methods through Control.Invoke, which
		/// runs them on the form's thread and waits for the result.
		/// </summary>
		private delegate void MarshalEventDelegate(object sender, UpdaterActionEventArgs e);						/////委托
		private delegate bool YunXingXunWenDelegate(UpdaterActionEventArgs e);										/////运行询问委托
		private delegate DialogResult TiShiDelegate(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
		private void ChengXuXiaZaiKaiShi(object sender, UpdaterActionEventArgs e)									/////开始下载组件
		{
			jieMian.Invoke(new MarshalEventDelegate(jieMian.XiaZaiKaiShi), new object[]{sender,e});
		}

		private void ChengXuWenJianKeYiYunXing(object sender, UpdaterActionEventArgs e)								/////文件已经下载完成
		{
			// Invoke returns object, so the form's answer is cast back to bool. True launches the
			// new version and ends this process.
			if((bool)jieMian.Invoke(new YunXingXunWenDelegate(jieMian.YunXingChengXu), new object[]{e}))
				this.YunXingXinChengXu(e.ServerInformation);
		}

		/// <summary>
		/// Downloading continues only when the client is online, the prompt setting equals
		/// TISHI_XINBANBEN and the user answers Yes. Every other path stops the updater.
		/// </summary>
		private void ChengXuZuJianKeYiXiaZai(object sender, UpdaterActionEventArgs e)								/////发现可以下载的新组件
		{
			if(!shifouLianJie)
			{
				TingZhiZuJianGengXin();
			}
			else
			{
				if(ConfigurationSettings.AppSettings[clsChangLiang.TISHIXINBANBEN].Equals(clsChangLiang.TISHI_XINBANBEN))
				{
					string str						= string.Format("发现新的乡级系统(版本：{0})，是否更新现有的乡级系统(版本：{1})？",
						e.ServerInformation.AvailableVersion,
						ConfigurationSettings.AppSettings["version"]);
					// MessageBox.Show goes through Invoke with the form as owner, so the question
					// is modal to the form on its own thread.
					DialogResult result				= (DialogResult)jieMian.Invoke(new TiShiDelegate(MessageBox.Show), new object[]{jieMian, str, "组件更新提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question});
					if(result == DialogResult.No)
						TingZhiZuJianGengXin();
				}
				else
				{
					TingZhiZuJianGengXin();
				}
			}
		}
	
		private void ChengXuXiaZaiWanCheng(object sender, UpdaterActionEventArgs e)								/////下载完成
		{
			jieMian.Invoke(new MarshalEventDelegate(jieMian.XiaZaiJieShu), new object[]{sender,e});
		}
	
		private void gengXinKongZhi_FilesValidationFailed(object sender, UpdaterActionEventArgs e)					/////下载的文件不可以运行
		{
			MessageBox.Show(jieMian, e.ServerInformation.ManifestSignature);
		}

		/// <summary>
		/// baseDir comes from the updater section of this process's config file. With baseDir X and
		/// version 2.0, AppStart.exe in X starts with working directory X\2.0.
		/// </summary>
		private void YunXingXinChengXu(ServerApplicationInfo server)												/////启动新的进程
		{
			XmlDocument	doc						= new XmlDocument();
			doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			string baseDir						= Path.GetFullPath(doc.SelectSingleNode("configuration/appUpdater/UpdaterConfiguration/application/client/baseDir").InnerText);
			string filename						= Path.Combine(baseDir, "AppStart.exe");
			ProcessStartInfo info					= new ProcessStartInfo(filename);
			info.WorkingDirectory					= Path.Combine(baseDir, server.AvailableVersion);
			Process.Start(info);
			// Resources are released and data saved before Environment.Exit, which ends the
			// process at once.
			this.XiaoHui();
			Environment.Exit(0);
		}

		private void TingZhiShuJuGengXin()
		{
			this.lixianKongZhi.Dispose();
		}

		/// <summary>
		/// A new manager is built on each start because TingZhiZuJianGengXin sets the old one to
		/// null.
		/// </summary>
		private void KaiShiZuJianGengXin()
		{
			if(!shifouGengXin)
			{
				gengXinKongZhi								= new ApplicationUpdateManager();
				gengXinKongZhi.DownloadStarted				+= new UpdaterActionEventHandler(ChengXuXiaZaiKaiShi);
				gengXinKongZhi.FilesValidated				+= new UpdaterActionEventHandler(ChengXuWenJianKeYiYunXing);
				gengXinKongZhi.UpdateAvailable				+= new UpdaterActionEventHandler(ChengXuZuJianKeYiXiaZai);
				gengXinKongZhi.DownloadCompleted			+= new UpdaterActionEventHandler(ChengXuXiaZaiWanCheng);
				gengXinKongZhi.FilesValidationFailed		+= new UpdaterActionEventHandler(gengXinKongZhi_FilesValidationFailed);
				gengXinXC									= new Thread(new ThreadStart(gengXinKongZhi.StartUpdater));
				gengXinXC.Name								= "应用程序更新线程";
				gengXinXC.Start();
				shifouGengXin								= true;
			}
		}

		/// <summary>
		/// Join waits at most XIANCHENGZHUSAISHIJIAN milliseconds. Interrupt only takes effect once
		/// the thread blocks in a wait, sleep or join.
		/// </summary>
		private void TingZhiZuJianGengXin()
		{
			if(shifouGengXin)
			{
				gengXinKongZhi.StopUpdater();								//停止更新
				gengXinKongZhi								= null;
				if(gengXinXC != null)
				{
					bool isFinished							= gengXinXC.Join(clsChangLiang.XIANCHENGZHUSAISHIJIAN);
					if(!isFinished)
						gengXinXC.Interrupt();								//打断
					gengXinXC								= null;
				}
				shifouGengXin								= false;
			}
		}

		/// <summary>
		/// Pending rows are resent through the two-argument overload, which only queues them and
		/// leaves the local collection and the form unchanged. Nothing is sent when the set has no
		/// tables or ShuJu has no rows.
		/// </summary>
		private void ChongFaShuJu()
		{
			DataSet	XuQiu			= shujuGuanLi.ChongXinFaSong();
			if(XuQiu.Tables.Count > 0 && XuQiu.Tables["ShuJu"].Rows.Count > 0)
			{
				XuQiuTiJiao(XuQiu, 0);
			}
		}

		/// <summary>
		/// Order matters: the form is bound before the offline block starts, and resending needs
		/// the block running. Any failure is rethrown with a prefix after the thread reference is
		/// cleared.
		/// </summary>
		public void YunXing()
		{
			try
			{
				jieMian.SheZhiShuJuYuan(shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU));										//安装数据源控件
				lixianKongZhi.Start();																				//数据推送
				ChongFaShuJu();
			}			
			catch (Exception ex)
			{
				gengXinXC								= null;
				throw new Exception("应用程序更新线程" + ex.Message);
			}
		}

		/// <summary>
		/// Saves cached data, then disposes the offline block. The updater is stopped whether
		/// saving succeeds or fails. Because shujuGuanLi is set to null, the instance cannot be
		/// used afterwards.
		/// </summary>
		public void XiaoHui()																						////回收资源
		{
			try
			{
				shujuGuanLi.CunRuShuJu();
				shujuGuanLi								= null;
				this.TingZhiShuJuGengXin();
			}
			catch(Exception ex)
			{
				this.TingZhiZuJianGengXin();
				throw new Exception("数据更新线程停止错误！" + ex.Message);
			}
			this.TingZhiZuJianGengXin();
		}

		/// <summary>
		/// The agent call only queues the submission. The rows are then added locally and shown at
		/// once, and a local failure is logged rather than thrown.
		/// </summary>
		public void XuQiuTiJiao(DataSet XuQiu)																		////需求提交
		{
			yewuDaiBiao.XuQiuTiJiao(XuQiu);																			//提交需求
			try
			{
				DataSet	ds				= shujuGuanLi.XuQiuTianJia(XuQiu.Tables["ShuJu"]);							//更新需求集合
				jieMian.GengXinXuQiu(ds);
			}
			catch(Exception ex)
			{
				clsRiZhiChuLi.JiLuRiZhi(ex.Message);
			}
		}

		public void XuQiuTiJiao(DataSet XuQiu, int BiaoZhi)															////新创建的需求提交
		{
			yewuDaiBiao.XuQiuTiJiao(XuQiu);																			//提交需求
		}

		public void XuQiuChaXun()																					////需求查询
		{
			yewuDaiBiao.XuQiuChaXun();
		}

		public void HuoDeJiBenShuJu()																				////获得基本数据
		{
			yewuDaiBiao.HuoDeJiBenShuJu();
		}

		public void HuoDePeiZhi()																					////获得配置
		{
			yewuDaiBiao.HuoDePeiZhi();
		}

		/// <summary>
		/// Has the same body as DingShiShuJuChaXun. Each call queues three requests whose results
		/// arrive later through the FanHui handlers.
		/// </summary>
		public void ShuJuChaXun()																					////数据查询
		{
			if(shifouLianJie)
			{
				this.XuQiuChaXun();																					//需求	
				this.HuoDeJiBenShuJu();																				//基本数据
				this.HuoDePeiZhi();																					//配置
			}
		}

		/// <summary>
		/// Returns a new DataSet holding one row copied from table 0, with every non-null value
		/// converted by ToString. Hang 2 copies the third row. A negative Hang returns null, but
		/// only after the data has been fetched.
		/// </summary>
		public DataSet HuoDeShuJu(string Jian, int Hang)															////获得数据
		{
			DataSet	ds				= null;
			Hashtable LieJian			= new Hashtable();
			ds						= shujuGuanLi.HuoDeShuJu(Jian);												//需求
			if(Hang < 0)
				return null;
			DataTable dt			= ds.Tables[0];																	//表
			DataRow dr				= dt.Rows[Hang];																//行
			// Copy keeps the schema. The row built from it is detached, so clearing the rows below
			// does not remove it.
			DataTable	newtable	= dt.Copy();
			DataRow		newrow		= newtable.NewRow();
			for(int i=0;i<newtable.Columns.Count;i++)															//把列取出
			{
				LieJian.Add(newtable.Columns[i].ColumnName, "");
			}
			for(int i=0;i<dt.Columns.Count;i++)
			{
				if(LieJian.ContainsKey(dt.Columns[i].ColumnName))
				{
					// Null source values are left at the new row's column defaults.
					if(!dr.IsNull(dt.Columns[i].ColumnName))
					{
						newrow[dt.Columns[i].ColumnName]	= dr[dt.Columns[i].ColumnName].ToString();
					}
				}
			}
			newtable.Rows.Clear();
			newtable.Rows.Add(newrow);
			ds						= new DataSet();
			// Merging into a fresh DataSet makes the result hold only this single table.
			ds.Merge(newtable);		
			return ds;
		}

		public DataSet HuoDeShuJu(string Jian)																		////获得数据
		{
			return shujuGuanLi.HuoDeShuJu(Jian);																	//需求
		}

		public void DingShiShuJuChaXun()																			////定时数据查询
		{
			if(shifouLianJie)
			{
				this.XuQiuChaXun();																					//需求	
				this.HuoDeJiBenShuJu();																				//基本数据
				this.HuoDePeiZhi();																					//配置
			}
		}

		public DataSet ChuangJianShuJuJi()																			////需求录入的数据集
		{
			return shujuGuanLi.ChuangJianShuJuJi();
		}

		public bool ShiFouXuYaoXiaZai()																				////是否需要下载
		{
			return shujuGuanLi.ShiFouXuYaoXiaZai();
		}

		//强制上线
		public void QiangZhiShangXian()
		{
			try
			{
				// A failure is logged and not thrown. shifouLianJie and the updater change only
				// when the connection manager raises its state event.
				lixianKongZhi.ConnectionManager.GoOnline();
			}
			catch (Exception ex)
			{
				clsRiZhiChuLi.JiLuRiZhi("强制上线失败"+ex.Message);
			}
		}
		//强制离线
		public void QiangZhiLiXian()
		{
			try
			{
				lixianKongZhi.ConnectionManager.GoOffline();
			}
			catch(Exception ex)
			{
				clsRiZhiChuLi.JiLuRiZhi("强制离线失败"+ex.Message);
			}
		}
	}
}
