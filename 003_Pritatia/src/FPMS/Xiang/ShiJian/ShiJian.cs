/*
 * Declares the handler delegates and argument types for request outcomes: a failure carries reason
 * text, the query, basic-data and configuration returns each wrap one untyped Results object set
 * once in the constructor, and a submission return carries no data.
 */
using System;

namespace Pritatia.FPMS.Xiang.ShiJian
{
	public delegate void ReportErrorEventHandler(object sender, ReportErrorEventArgs args);
	public delegate void XuQiuChaXunFanHuiShiJianHandler(object sender, XuQiuChaXunFanHuiShiJianArgs args);
	public delegate void HuoDeJiBenShuJuFanHuiShiJianHandler(object sender, HuoDeJiBenShuJuFanHuiShiJianArgs args);
	public delegate void HuoDePeiZhiXinXiFanHuiShiJianHandler(object sender, HuoDePeiZhiXinXiFanHuiShiJianArgs args);
	public delegate void XuQiuTiJiaoFanHuiShiJianHandler(object sender, XuQiuTiJiaoFanHuiShiJianArgs args);

	/// <summary>
	/// 错误报出：失败的原因
	/// </summary>
	public class ReportErrorEventArgs : EventArgs
	{
		public string FailureReason;
	}

	/// <summary>
	/// 数据返回：请求返回的结果
	/// </summary>
	public class FanHuiShiJianArgs : EventArgs
	{
		/// <summary>
		/// Readonly fixes only the reference; the object it points to can still be changed by
		/// handlers.
		/// </summary>
		public readonly object Results;

		public FanHuiShiJianArgs(object Results)
		{
			this.Results = Results;
		}
	}

	public class XuQiuChaXunFanHuiShiJianArgs : FanHuiShiJianArgs
	{
		public XuQiuChaXunFanHuiShiJianArgs(object Results) : base(Results) {}
	}

	public class HuoDeJiBenShuJuFanHuiShiJianArgs : FanHuiShiJianArgs
	{
		public HuoDeJiBenShuJuFanHuiShiJianArgs(object Results) : base(Results) {}
	}

	public class HuoDePeiZhiXinXiFanHuiShiJianArgs : FanHuiShiJianArgs
	{
		public HuoDePeiZhiXinXiFanHuiShiJianArgs(object Results) : base(Results) {}
	}

	/// <summary>
	/// 需求提交返回
	/// </summary>
	public class XuQiuTiJiaoFanHuiShiJianArgs : EventArgs
	{
	}
}
