/*
 * Static date helpers that parse strings, shift dates and format them. Errors are reported by
 * returning the sentinel string "1/1/1" instead of throwing. Parsing uses DateTime.Parse with the
 * current culture, while RiQiGeShi formats with invariant culture information.
 */
using System;

namespace Pritatia.Tool
{
	/// <summary>
	/// 处理日期的工具
	/// </summary>
	public class clsRiQiChuLi
	{
        /// <summary>
        /// Returned by RiQiGeShi and RiQiJiSuanZengJia whenever parsing, formatting or date
        /// arithmetic throws.
        /// </summary>
        public const string RiQiCuoWu = "1/1/1" ;

        #region 日期计算常量
        /// <summary>
        /// The RiQiJiSuan values are the accepted unit names for RiQiJiSuanZengJia's switch.
        /// </summary>
        public const string RiQiJiSuanNian = "Nian" ;
        public const string RiQiJiSuanYue = "Yue" ;
        public const string RiQiJiSuanRi = "Ri" ;
        public const string RiQiJiSuanShi = "Shi" ;
        public const string RiQiJiSuanFen = "Fen" ;
        public const string RiQiJiSuanMiao = "Miao" ;
        #endregion


        /// <summary>
		/// 让日期指定格式化输出
		/// </summary>
		/// <param name="RiQi"></param>
		/// <param name="GeShi"></param>
		/// <returns>"1/1/1"为出错返回值</returns>
		public static string RiQiGeShi(string RiQi, string GeShi)
		{
            try
            {
                // Parsed with the current culture, so the accepted input layouts depend on the
                // machine's regional settings.
                DateTime riqi = DateTime.Parse(RiQi);
                // Format strings go through invariant culture data, so names such as month names
                // come out the same on every machine.
                string riqiZiFu = riqi.ToString(GeShi, System.Globalization.DateTimeFormatInfo.InvariantInfo);

                return riqiZiFu;
            }
            catch(Exception)
            {
                return RiQiCuoWu;
            }
            
        }

        /// <summary>
        /// 获得当前的日期
        /// </summary>
        /// <returns></returns>
        public static string DangQianRiQi()
        {
            // Default ToString uses the current culture's general pattern, which drops fractions
            // of a second.
            return DateTime.Now.ToString();
        }

        /// <summary>
        /// 获得当前的日期，并格式化输出
        /// </summary>
        /// <param name="GeShi">日期格式</param>
        /// <returns>日期字符串</returns>
        public static string DangQianRiQi(string GeShi)
        {
            // Round-trips Now through a string and Parse, so sub-second precision is lost before
            // formatting.
            return RiQiGeShi(DateTime.Now.ToString(), GeShi);
        }

        /// <summary>
        /// 日期计数
        /// </summary>
        /// <param name="RiQi">年月日，时分秒</param>
        /// <param name="JiSuanLeiXing">年月日，时分秒，见常量定义</param>
        /// <param name="JiSuanZhi">计数值</param>
        /// <returns>结果字符串</returns>
        public static string RiQiJiSuanZengJia(string RiQi, string JiSuanLeiXing, int JiSuanZhi)
        {
            // Adds JiSuanZhi units, which may be negative, of the named kind to the parsed date.
            // The result is returned as a current-culture string. For example, "Yue" with 3 calls
            // AddMonths(3), and an unrecognized unit returns the parsed date unchanged.
            try
            {
                DateTime riqi = DateTime.Parse(RiQi);

                switch(JiSuanLeiXing)
                {
                    case RiQiJiSuanNian:
                        riqi = riqi.AddYears(JiSuanZhi);
                        break ;
                    case RiQiJiSuanYue:
                        riqi = riqi.AddMonths(JiSuanZhi);
                        break ;
                    case RiQiJiSuanRi:
                        riqi = riqi.AddDays(JiSuanZhi);
                        break ;
                    case RiQiJiSuanShi:
                        riqi = riqi.AddHours(JiSuanZhi);
                        break ;
                    case RiQiJiSuanFen:
                        riqi = riqi.AddMinutes(JiSuanZhi);
                        break ;
                    case RiQiJiSuanMiao:
                        riqi = riqi.AddSeconds(JiSuanZhi);
                        break ;
                    // An unknown unit is not an error; the date is only reformatted.
                    default:
                        break ;
                }
                // A result past DateTime's range makes the Add method throw, which the catch turns
                // into the sentinel.
                return riqi.ToString();
                
            }
            catch(Exception)
            {
                return RiQiCuoWu;
            }
            

           
        }
	}
}
