/*
 * Holds string keys that name the cached data sets and the add, edit and delete maintenance modes
 * used by clsShuJuGuanLi and clsXianKongZhi, plus a timing constant and data type labels.
 */
namespace Pritatia.FPMS.Tool
{
	public class clsChangLiang
	{
		public const string  SHUJU_XUQIU				= "XUQIUJIHE";
		public const string  SHUJU_JIBENSHUJU_XINXIDIAN = "JIBENSHUJUXINXIDIAN";
		public const string  SHUJU_JIBENSHUJU_XUQIUFENLEI = "JIBENSHUJUXUQIUFENLEI";
		/// <summary>
		/// SHUJU_JIBENSHUJU is not itself a cache key. Callers resolve it by merging the XINXIDIAN
		/// and XUQIUFENLEI sets.
		/// </summary>
		public const string  SHUJU_JIBENSHUJU			= "JIBENSHUJU";
		public const string  SHUJU_PEIZHIXINXI			= "PEIZHIXINXI";
		public const string  SHUJU_TIANJIA				= "SHUJU_TIANJIA";
		public const string  SHUJU_XIUGAI				= "SHUJU_XIUGAI";
		public const string  SHUJU_SHANCHU				= "SHUJU_SHANCHU";
		public const int	 SHUJUGENGXINDINGSHI		= 15000;

		public const string	SHUJU_LEIXING_ZIFUCHUAN	= "字符数据类型";
		public const string	SHUJU_LEIXING_RIQI		= "日期数据类型";
		public const string	SHUJU_LEIXING_FUDIAN	= "浮点数据类型";
		public const string	SHUJU_LEIXING_ZHENGXING = "整形数据类型";

		public clsChangLiang()
		{
		}
	}
}
