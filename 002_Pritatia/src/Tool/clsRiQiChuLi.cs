/*
 * Parses, formats and shifts date-time values held as strings. Instead of throwing when parsing or
 * calculation fails, each method returns the constant "1/1/1". Input is parsed with the current
 * culture. RiQiGeShi formats with the invariant culture, while the other methods return
 * DateTime.ToString in the current culture.
 */
using System;
using System.Globalization;

namespace Pritatia.Tool
{
	public class clsRiQiChuLi
	{
		/// <summary>
		/// Returned instead of a date on failure, so a caller can detect failure by comparing the
		/// result with it.
		/// </summary>
		public const string RiQiCuoWu		  = "1/1/1";
		public const string RiQiJiSuanNian	  = "Nian";
		public const string RiQiJiSuanYue	  = "Yue";
		public const string RiQiJiSuanRi	  = "Ri";
		public const string RiQiJiSuanShi	  = "Shi";
		public const string RiQiJiSuanFen	  = "Fen";
		public const string RiQiJiSuanMiao	  = "Miao";
		/// <summary>
		/// 对得到的时间进行格式化
		/// </summary>
		/// <param name="RiQi">源时间</param>
		/// <param name="GeShi">格式化字符</param>
		/// <returns>格式化后的字符串</returns>
		public static string RiQiGeShi(string RiQi, string GeShi) 
		{
			try 
			{
				System.DateTime DangQianShiJian = System.DateTime.Parse(RiQi);
				string buf = DangQianShiJian.ToString(GeShi,DateTimeFormatInfo.InvariantInfo);
				return buf;
			}
			catch(Exception) 
			{
				return clsRiQiChuLi.RiQiCuoWu;
			}
		}
		/// <summary>
		/// 返回当前时间的字符表示
		/// </summary>
		/// <returns>当前时间的字符表示</returns>
		public static string DangQianRiQi()
		{
			return System.DateTime.Now.ToString();
		}
		/// <summary>
		/// 返回当前格式化后的字符事件
		/// </summary>
		public static string DangQianRiQi(string GeShi)
		{
			// The value goes through the current-culture string, so the formatted result carries
			// whole seconds only.
			return clsRiQiChuLi.RiQiGeShi(System.DateTime.Now.ToString(),GeShi);
		}
		/// <summary>
		/// 对指定时间进行增加计算
		/// </summary>
		/// <param name="RiQi">指定时间</param>
		/// <param name="JiSuanLeiXing">计算类型如：Nian、Yue</param>
		/// <param name="JiSuanZhi">增加值</param>
		/// <returns>计算后的时间</returns>
		public static string RiQiJiSuanZengJia(string RiQi,string JiSuanLeiXing,int JiSuanZhi)
		{
			try 
			{
				DateTime ShiJian = System.DateTime.Parse(RiQi);
				// Example: "Yue" with -1 moves the date back one month. An unrecognised type
				// leaves the date unchanged. A result outside the DateTime range throws inside the
				// try and yields the error marker.
				switch (JiSuanLeiXing) 
				{
					case RiQiJiSuanNian : ShiJian = ShiJian.AddYears(JiSuanZhi);
						break;
					case RiQiJiSuanYue : ShiJian = ShiJian.AddMonths(JiSuanZhi);
						break;
					case RiQiJiSuanRi : ShiJian = ShiJian.AddDays(JiSuanZhi);
						break;
					case RiQiJiSuanShi : ShiJian = ShiJian.AddHours(JiSuanZhi);
						break;
					case RiQiJiSuanFen : ShiJian = ShiJian.AddMinutes(JiSuanZhi);
						break;
					case RiQiJiSuanMiao : ShiJian = ShiJian.AddSeconds(JiSuanZhi);
						break;
				}
				return ShiJian.ToString();
			}
			catch(Exception) 
			{
				return clsRiQiChuLi.RiQiCuoWu;
			}
		}
	}
}
