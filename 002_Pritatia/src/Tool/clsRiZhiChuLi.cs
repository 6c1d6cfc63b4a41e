/*
 * Writes each non-null log message to the console, prefixed with the current time and a fixed
 * system tag.
 */
using System;

namespace Pritatia.Tool
{
	public abstract class clsRiZhiChuLi
	{
		public clsRiZhiChuLi()
		{
		}
		/// <summary>
		/// 记录日志信息
		/// </summary>
		/// <param name="RiZhiXinXi"></param>
		public static void JiLuRiZhi(string RiZhiXinXi)
		{
			if(RiZhiXinXi == null) 
			{
				return;
			}
			string riZhiWenBen = clsRiQiChuLi.DangQianRiQi()+":HSS系统日志:"+RiZhiXinXi;
			Console.WriteLine(riZhiWenBen);
		}
	}
}
