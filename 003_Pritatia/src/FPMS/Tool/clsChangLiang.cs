/*
 * Holds shared string and integer constants. The three SHUJU_ strings key the data sets kept by
 * clsShuJuGuanLi, and WENJIAN_LUJING and XIANFUWU_URI name application settings.
 */
namespace Pritatia.FPMS.Tool
{
	/// <summary>
	/// 功能常量。
	/// </summary>
	public class clsChangLiang
	{
        #region 数据常量定义
        /// <summary>
        /// Used as Hashtable keys in clsShuJuGuanLi, so each value must stay distinct.
        /// </summary>
        public const string SHUJU_XUQIU = "XUQIUJIHE";
        public const string SHUJU_JIBENSHUJU = "JIBENSHUJU";
        public const string SHUJU_PEIZHIXINXI = "PEIZHIXINXI";

        public const int SHUJUGENGXINDINGSHI = 15000 ;  //15秒
        #endregion

        public const int XIANCHENGZHUSAISHIJIAN = 3000;

        
        
        /// <summary>
        /// AppSettings key for the folder that holds shuju.xml and peizhi.xml.
        /// </summary>
        public const string WENJIAN_LUJING = "WenJianLuJing";
        /// <summary>
        /// Its value matches the literal key that clsXianFuWu reads for its service URL.
        /// </summary>
        public const string XIANFUWU_URI = "XianFuWu";
        public const string TISHIXINBANBEN = "TiShiXinBanBen";
        public const string TISHI_XINBANBEN = "SHI";
        public const string BU_TISHI_XINBANBEN = "FOU";


        public clsChangLiang()
        {

        }
	}
}
