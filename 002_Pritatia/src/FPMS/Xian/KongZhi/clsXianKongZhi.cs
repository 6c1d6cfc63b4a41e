/*
 * Connects the XianForm view with the clsShuJuGuanLi cache. It loads the cache, pushes data sets
 * to the form under the same keys, and after every write or reload sends the refreshed set back
 * through GengXinShuJu. ChuShiHua must run once before any other call, since the cache is empty
 * until then and lookups of missing keys return null. Besides forwarding calls, it shapes data for
 * the form: one row as a column-name table, one row as its own DataSet, and an UPDATE built from
 * configuration rows for submitting requirement feedback.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pritatia.Tool;

using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xian.ShiTu;
using Pritatia.FPMS.Xian.ShuJu;

namespace Pritatia.FPMS.Xian.KongZhi
{
	public class clsXianKongZhi
	{
		private XianForm jieMian	= null;
		private clsShuJuGuanLi shujuGuanLi= null;

		/// <summary>
		/// QuoteIdentifier wraps the name in square brackets and doubles any closing bracket; for
		/// example, a]b becomes [a]]b].
		/// </summary>
		private static string ZiDuanMing(string MingCheng) 
		{
			using (SqlCommandBuilder goujian = new SqlCommandBuilder()) 
			{
				return goujian.QuoteIdentifier(MingCheng);
			}
		}

		public clsXianKongZhi(XianForm jieMian)
		{
			this.jieMian = jieMian;
			this.shujuGuanLi = new clsShuJuGuanLi();
		}
		/// <summary>
		/// ini
		/// </summary>
		public void ChuShiHua() 
		{
			// ZaiRuShuJu adds keys to the cache with Hashtable.Add, so a second ChuShiHua on the
			// same instance throws because the keys already exist.
			shujuGuanLi.ZaiRuShuJu();
			jieMian.SheZhiShuJuYuan(clsChangLiang.SHUJU_XUQIU,shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU));
			jieMian.SheZhiShuJuYuan(clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN,shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN));
			jieMian.SheZhiShuJuYuan(clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI,shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI));
			jieMian.SheZhiShuJuYuan(clsChangLiang.SHUJU_PEIZHIXINXI,shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI));
		}
		public void XiaoHui() 
		{

		}
		/// <summary>
		/// 更新需求数据
		/// </summary>
		public void GengXinXuQiu() 
		{
			shujuGuanLi.XuQiuShuJuGengXin();
			jieMian.GengXinShuJu(clsChangLiang.SHUJU_XUQIU, shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU));
			clsRiZhiChuLi.JiLuRiZhi("需求数据更新");
		}
		/// <summary>
		/// 返回需求的Hash数据
		/// </summary>
		/// <param name="ShuJuJian"></param>
		/// <param name="Hang"></param>
		/// <returns></returns>
		public Hashtable HuoDeShuJuHashBiao(string ShuJuJian,int Hang)
		{
			// Tables.Count is zero when the query found no rows, because the cache stores an empty
			// DataSet in that case. A Hang past the last row throws from the row indexer.
			DataSet buf = shujuGuanLi.HuoDeShuJu(ShuJuJian);
			if (buf.Tables.Count == 0) 
			{
				return null;
			}
			if (Hang < 0) 
			{
				return null;
			}
			Hashtable yuanShuJu = new Hashtable();
			DataTable ShuJu = buf.Tables[0];
			// Example: a row with columns ID and Name holding 3 and x yields {ID: 3, Name: "x"}.
			for (int yinYong=0;yinYong<buf.Tables[0].Columns.Count;yinYong++) 
			{
				string jian		= ShuJu.Columns[yinYong].ColumnName;
				object zhi= ShuJu.Rows[Hang].ItemArray[yinYong];
				yuanShuJu.Add(jian,zhi);
			}
			return yuanShuJu;
		}

		/// <summary>
		/// 数据维护
		/// </summary>
		/// <param name="Jian"></param>
		/// <param name="MoShi"></param>
		/// <param name="ZhuJian"></param>
		/// <param name="ShuJu"></param>
		public void ShuJuWeiHu(string Jian,string MoShi,string ZhuJian,Hashtable ShuJu)
		{
			shujuGuanLi.ShuJuWeiHu(Jian,MoShi,ZhuJian, ShuJu);
			jieMian.GengXinShuJu(Jian,shujuGuanLi.HuoDeShuJu(Jian));
		}
		/// <summary>
		/// 数据维护
		/// </summary>
		/// <param name="Jian"></param>
		/// <param name="MoShi"></param>
		/// <param name="ZhuJian"></param>
		/// <param name="ShuJu"></param>
		public void ShuJuWeiHu(string Jian,string MoShi,string ZhuJian,bool ZiDongZhuJian, Hashtable ShuJu) 
		{
			shujuGuanLi.ShuJuWeiHu(Jian, MoShi, ZhuJian, ZiDongZhuJian, ShuJu);
			jieMian.GengXinShuJu(Jian, shujuGuanLi.HuoDeShuJu(Jian));
		}

		/// <summary>
		/// 需求提交--->只是向数据库写入自己可以修改的数据，如果有数据更新，务必修改本函数
		/// </summary>
		/// <param name="ShuJu"></param>
		/// <param name="BianHao"></param>
		public void XuQiuTiJiao(DataSet ShuJu,string BianHao) 
		{
			// Example: suppose two PeiZhiXinXi rows in group FanKuiZu name columns A and B, and
			// the first data row holds x and o'k. The result is UPDATE biao_XuQiu Set
			// [A]='x',[B]='o''k' where bianhao = '...'.
			string yuJu = "UPDATE biao_XuQiu Set ";
			string ShuJuKuZiDuan = "";
			string ShuJuKuZhi = "";
			foreach (DataRow yinyong in ShuJu.Tables["PeiZhiXinXi"].Select("ShuJuZuKJM = 'FanKuiZu'")) 
			{
				ShuJuKuZiDuan = yinyong["ShuJuXiangKJM"].ToString();
				ShuJuKuZhi = ShuJu.Tables["ShuJu"].Rows[0][ShuJuKuZiDuan].ToString();
				yuJu = yuJu + ZiDuanMing(ShuJuKuZiDuan)+"='"+ShuJuKuZhi.Replace("'","''")+"',";
			}
			// Drops the comma after the last assignment.
			yuJu = yuJu.Substring(0,yuJu.Length-1);
			// A null BianHao concatenates as an empty string, giving bianhao = ''.
			yuJu = yuJu+" where bianhao = '"+(BianHao == null ? null : BianHao.Replace("'","''"))+"'";
			// The cache is not refreshed here; the next requirement reload reads the change from
			// the database.
			this.shujuGuanLi.GengXinShuJuBySQL(yuJu);
			clsRiZhiChuLi.JiLuRiZhi(yuJu);
		}

		/// <summary>
		/// 得到数据
		/// </summary>
		/// <param name="Jian"></param>
		/// <returns></returns>
		public DataSet HuoDeShuJu(string Jian)
		{
			// The basic-data key has no cache entry of its own and is assembled from two cached
			// sets.
			if (Jian.Equals(clsChangLiang.SHUJU_JIBENSHUJU)) 
			{
				return shujuGuanLi.HuoDeJiBenShuJu();
			}
			return shujuGuanLi.HuoDeShuJu(Jian);
		}
		/// <summary>
		/// 得到某一行的数据
		/// </summary>
		/// <param name="Jian"></param>
		/// <param name="Hang"></param>
		/// <returns></returns>
		public DataSet HuoDeShuJu(string Jian, int Hang)
		{
			DataSet jieGuo = null;
			Hashtable LieJian = new Hashtable();
			
			// The returned set holds one table with the source schema and a single row built from
			// row Hang. Non-null values are copied as strings, and null fields keep the new row's
			// defaults. A negative Hang returns null.
			jieGuo = shujuGuanLi.HuoDeShuJu(Jian);

			if (Hang < 0) 
			{
				return null;
			}
			DataTable ShuJu = jieGuo.Tables[0];
			
			DataRow yuanShuJu = ShuJu.Rows[Hang];
			DataTable temp = ShuJu.Copy();
			DataRow xinShuJu = temp.NewRow();
			for (int yinYong=0;yinYong<temp.Columns.Count;yinYong++) 
			{
				LieJian.Add(temp.Columns[yinYong].ColumnName,"");
			}
			for (int yinYong=0;yinYong<ShuJu.Columns.Count;yinYong++) 
			{
				if (LieJian.ContainsKey(ShuJu.Columns[yinYong].ColumnName) && (!yuanShuJu.IsNull(ShuJu.Columns[yinYong].ColumnName)))  
				{
					xinShuJu[ShuJu.Columns[yinYong].ColumnName] = yuanShuJu[ShuJu.Columns[yinYong].ColumnName].ToString();
				}
			}
			// The copied rows are dropped so only the new row remains. The new row is added after
			// Clear because NewRow only creates a detached row.
			temp.Rows.Clear();
			temp.Rows.Add(xinShuJu);
			// Merging into a new DataSet gives the caller a set separate from the cached one.
			jieGuo = new DataSet();
			jieGuo.Merge(temp);
			return jieGuo;
		}
		/// <summary>
		/// 定时刷新
		/// </summary>
		public void DingShiShuaXin() 
		{
			// Follows the same steps as GengXinXuQiu, for the timed refresh.
			shujuGuanLi.XuQiuShuJuGengXin();
			jieMian.GengXinShuJu(clsChangLiang.SHUJU_XUQIU, shujuGuanLi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU));
			clsRiZhiChuLi.JiLuRiZhi("需求数据更新");
		}
	}
}
