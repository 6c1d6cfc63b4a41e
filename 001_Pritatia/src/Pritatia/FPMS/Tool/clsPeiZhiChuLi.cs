/*
 * Reads settings from peizhi.xml, which is loaded once into a static XmlDocument on first use and
 * shared by all later calls. A lookup returns the trimmed text of the first element with the given
 * tag anywhere in the file, or an empty string if there is none. Load and read errors are written
 * to the console and rethrown.
 */
using System;
using System.Xml;


namespace Pritatia.FPMS.Tool
{
	/// <summary>
	/// PeiZhiChuLi 配置项处理的摘要说明。
	/// </summary>
	public class clsPeiZhiChuLi
	{
		/// <summary>
		/// 配置文件变量
		/// </summary>
		private static XmlDocument PeiZhiXML=null;

		/// <summary>
		/// 版本为调试版本
		/// </summary>
		public const string BANBEN_DIAOSHI="DIAOSHI";

		/// <summary>
		/// 版本为发行版本
		/// </summary>
		public const string BANBEN_FAXING="FAXING";



		/// <summary>
		/// 初始化函数，初始化配置文件变量
		/// </summary>
		private static void ChuShiHua()
		{
			// A failed load leaves the field null, so the next call tries again.
			if(PeiZhiXML==null)   
			{
				XmlDocument doc=new XmlDocument();
				doc.Load("peizhi.xml");
				PeiZhiXML=doc;
			}
		}


		/// <summary>
		/// 返回配置信息中的特定节点的值，当读取出现错误的时候抛出异常
		/// </summary>
		/// <param name="JieDianMing"></param>
		/// <returns></returns>
		public static string DeDaoShuJuKuPeiZhi(string JieDianMing)
		{
			try
			{
				ChuShiHua();

				XmlNodeList nl=PeiZhiXML.GetElementsByTagName(JieDianMing);

				if(nl!=null&&nl.Count>0)
				{
					return nl[0].InnerText.Trim();		
				}
				return "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				throw e;
			}
		}

		/// <summary>
		/// 获取版本类型
		/// </summary>
		/// <returns></returns>
		public static string DeDaoBanBenLeiXing()
		{
			try
			{
				ChuShiHua();

				XmlNodeList nl=PeiZhiXML.GetElementsByTagName("banbenleixing");

				if(nl!=null&&nl.Count>0)
				{
					return nl[0].InnerText.Trim();		
				}
				return "";
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				throw e;
			}

		}

		public clsPeiZhiChuLi()
		{
		}

	}
}
