/*
 * Reads settings from peizhi.xml, loading the document once into a static field on first use. Each
 * lookup then returns the trimmed text of the first element with the given tag name, or an empty
 * string when no such element exists.
 */
using System;
using System.Xml;
namespace Pritatia.FPMS.Tool
{
	public class clsPeiZhiChuLi
	{
		public const string BANBEN_DIAOSHI				= "DIAOSHI";
		public const string BANBEN_FAXING				= "FAXING";

		private static XmlDocument PeiZhiXML = null;
		private static void ChuShiHua() 
		{
			if (PeiZhiXML == null) 
			{
				PeiZhiXML = new XmlDocument();
				// External resources such as a DTD are not resolved while the document loads.
				PeiZhiXML.XmlResolver = null;
				// The relative path is resolved against the process's current directory.
				PeiZhiXML.Load("peizhi.xml");
			}
		}
		

		public static string DeDaoShuJuKuPeiZhi(string JieDianMing)
		{
			try 
			{
				clsPeiZhiChuLi.ChuShiHua();
				XmlNodeList JieDian = PeiZhiXML.GetElementsByTagName(JieDianMing);
				if (JieDian != null && JieDian.Count > 0) 
				{
					return JieDian[0].InnerText.Trim();
				}
				return "";
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				throw ex;
			}
		}
		public static string DeDaoBanBenLeiXing()
		{
			try 
			{
				clsPeiZhiChuLi.ChuShiHua();
				XmlNodeList JieDian = PeiZhiXML.GetElementsByTagName("banbenleixing");
				if(JieDian != null && JieDian.Count > 0) 
				{
					return JieDian[0].InnerText.Trim();
				}
				return "";
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				throw ex;
			}
		}
	}
}
