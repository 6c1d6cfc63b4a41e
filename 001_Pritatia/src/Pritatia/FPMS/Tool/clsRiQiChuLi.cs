using System;
using System.Globalization;

namespace Pritatia.FPMS.Tool
{
	/// <summary>
	/// RiQiChuLi 处理日期的一系列对象
	/// </summary>
	public class clsRiQiChuLi
	{
		/// <summary>
		/// 日期出错的时候的返回值
		/// </summary>
		public const  string RiQiCuoWu="1/1/1";

		/// <summary>
		/// 年
		/// </summary>
		public const string RiQiJiSuanNian  = "Nian";

		/// <summary>
		/// 月
		/// </summary>
		public const string RiQiJiSuanYue = "Yue";

		/// <summary>
		/// 日
		/// </summary>
		public const string RiQiJiSuanRi = "Ri";

		/// <summary>
		/// 时
		/// </summary>
		public const string RiQiJiSuanShi = "Shi";

		/// <summary>
		/// 分
		/// </summary>
		public const string RiQiJiSuanFen = "Fen";

		/// <summary>
		/// 秒
		/// </summary>
		public const string RiQiJiSuanMiao = "Miao";

		/// <summary>
		/// 按照要求的格式输出日期的字符串
		/// </summary>
		/// <param name="RiQi">日期的字符串表示</param>
		/// <param name="GeShi">格式字符串</param>
		/// <returns></returns>
		public static string RiQiGeShi(string RiQi, string GeShi)
		{
			try
			{
				DateTime riQi=DateTime.Parse(RiQi);

				string ZiFu =riQi.ToString(GeShi,DateTimeFormatInfo.InvariantInfo );
				
				return ZiFu;
			}
			catch(Exception)
			{
				return RiQiCuoWu;
			}
		}

		/// <summary>
		/// 获得当前日期
		/// </summary>
		/// <returns></returns>
		public static string DangQianRiQi()
		{
			return  DateTime.Now.ToString();
		}

		/// <summary>
		/// 以特定的格式形式返回当前日期
		/// </summary>
		/// <param name="GeShi">特定格式的字符串</param>
		/// <returns></returns>
		public static string DangQianRiQi(string GeShi)
		{
			string riqi=RiQiGeShi(DateTime.Now.ToString(),GeShi);

			return riqi;
		}

		/// <summary>
		/// 对日期的数值进行加，减操作，返回修改后的日期
		/// </summary>
		/// <param name="RiQi">日期</param>
		/// <param name="JiSuanLeiXing">计算类型</param>
		/// <param name="JiSuanZhi">这个计算的数值</param>
		/// <returns></returns>
		public static string RiQiJiSuanZengJia(string RiQi, string JiSuanLeiXing, int JiSuanZhi)
		{
			try
			{
				DateTime d=DateTime.Parse(RiQi);


				switch (JiSuanLeiXing)
				{
					case RiQiJiSuanNian:
						d=d.AddYears(JiSuanZhi);
						break;
					case RiQiJiSuanYue:
						d=d.AddMonths(JiSuanZhi);
						break;
					case RiQiJiSuanRi:
						d=d.AddDays(JiSuanZhi);
						break;
					case RiQiJiSuanShi:
						d=d.AddHours(JiSuanZhi);
						break;
					case RiQiJiSuanFen:
						d=d.AddMinutes(JiSuanZhi);
						break;
					case RiQiJiSuanMiao:
						d=d.AddSeconds(JiSuanZhi);
						break;
				}				
				
				return d.ToString();

			}
			catch(Exception)
			{
				return RiQiCuoWu;
			}
		}
	

		public clsRiQiChuLi()
		{
		}
	}
}
