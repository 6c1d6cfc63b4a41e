/*
 * Writes a timestamped line to the console, but only when the banbenleixing setting in peizhi.xml
 * equals DIAOSHI. Because every call reads that setting, a missing peizhi.xml makes logging itself
 * throw, even from inside database calls.
 */
using System;

namespace Pritatia.FPMS.Tool
{
	/// <summary>
	///RiZhiChuLi 日志处理
	/// </summary>
	public abstract class clsRiZhiChuLi
	{
		public clsRiZhiChuLi()
		{
		}

		/// <summary>
		/// 往输出终端输出日志的信息
		/// </summary>
		/// <param name="RiZhiXinXi"></param>
		public static void JiLuRiZhi(string RiZhiXinXi)
		{
			string banbenleixing=clsPeiZhiChuLi.DeDaoBanBenLeiXing();

			if(banbenleixing.Equals(clsPeiZhiChuLi.BANBEN_DIAOSHI))
			{

				if (RiZhiXinXi == null)
				{
					return;
				}
				
				string st;
				
				st = clsRiQiChuLi.DangQianRiQi() + ":巡检系统日志:" + RiZhiXinXi;
				
				System.Console.WriteLine(st);
			}

		}

	}
}
