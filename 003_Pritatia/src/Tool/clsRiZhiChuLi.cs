/*
 * Console logger that prefixes each message with the current local time and a fixed system tag.
 */
using System;

namespace Pritatia.Tool
{
	/// <summary>
	/// 用来记录应用程序的运行情况
	/// </summary>
	public abstract class clsRiZhiChuLi
	{
		public clsRiZhiChuLi()
		{
		}

		public static void JiLuRiZhi(string RiZhiXinXi)
		{
            // A null message writes nothing, while an empty one still writes a prefixed line.
            if(RiZhiXinXi == null)
                return ;

            string riqi = clsRiQiChuLi.DangQianRiQi();

            string riZhiWenBen = riqi + ":FPMS系统日志:" + RiZhiXinXi ;
            System.Console.WriteLine(riZhiWenBen);

		}
	}
}
