/*
 * Keeps an in-memory cache of DataSets keyed by the clsChangLiang keys and fills it from four
 * tables through clsShuJuKuFangWen. Reads come from the cache. Add, edit and delete requests are
 * turned into SQL built from a column-to-value Hashtable and run against the database, and the
 * affected key is then reloaded so the cache matches the table. A query that returns no rows is
 * cached as a DataSet with no tables, so callers test Tables.Count before touching Tables[0].
 * Cached sets are handed out by reference, so a change a caller makes to one is seen by every
 * later reader.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using Pritatia.Tool;
using Pritatia.FPMS.ShuJuKu;
using Pritatia.FPMS.Tool;

namespace Pritatia.FPMS.Xian.ShuJu
{
	public class clsShuJuGuanLi
	{
		/// <summary>
		/// Maps each key to its DataSet. A key that GengXinShuJu does not recognise is stored with
		/// a null value.
		/// </summary>
		private Hashtable xianShuJu = null;
		private clsShuJuKuFangWen shujuKu = null;

		/// <summary>
		/// Compares shape only: the table counts, then the first table's column and row counts. Two
		/// sets of one table with 3 columns and 5 rows compare equal even if every value differs.
		/// </summary>
		private bool ShuJuJiHeBiJiao(DataSet ShuJu1,DataSet ShuJu2) 
		{
			if (ShuJu1.Tables.Count != ShuJu2.Tables.Count) 
			{
				return false;
			}
			if (ShuJu1.Tables.Count == ShuJu2.Tables.Count && ShuJu1.Tables.Count == 0) 
			{
				return true;
			}
			DataTable shuJu1 = ShuJu1.Tables[0];
			DataTable shuJu2 = ShuJu2.Tables[0];
			if (shuJu1.Columns.Count != shuJu2.Columns.Count) 
			{
				return false;
			}
			if (shuJu1.Rows.Count != shuJu2.Rows.Count) 
			{
				return false;
			}
			return true;
		}
		private static string ZiDuanMing(object MingCheng) 
		{
			using (SqlCommandBuilder goujian = new SqlCommandBuilder()) 
			{
				return goujian.QuoteIdentifier(Convert.ToString(MingCheng));
			}
		}
		/// <summary>
		/// Returns an empty DataSet in place of one whose first table has no rows.
		/// </summary>
		private DataSet HuoDeShuJuJi(string SQL,string BiaoMing) 
		{	
			DataSet shuJu = shujuKu.HuoDeDataSet(SQL,BiaoMing);
			if (shuJu.Tables[0].Rows.Count == 0) 
			{
				return new DataSet();
			}
			return shuJu;
		}
		/// <summary>
		/// Every value is written as a quoted string with single quotes doubled, and column names
		/// are bracket-quoted. With ZiDongZhuJian true, the key column is left out so the database
		/// can assign it. Example: {ID: 5, Name: "a'b"} with key ID and an automatic key gives
		/// INSERT INTO T ([Name]) VALUES ('a''b'). Returns null when no column remains.
		/// </summary>
		private string GouZaoTianJia(string BiaoMing, string ZhuJian,bool ZiDongZhuJian, Hashtable ShuJu) 
		{
			string SQL = "INSERT INTO "+BiaoMing;

			IDictionaryEnumerator myEnumerator = ShuJu.GetEnumerator();

			string ZiDuan	= "";
			string ZhiBuFen = "";
			// The column list and the value list are appended in the same pass, so they stay
			// aligned whatever order the Hashtable yields.
			while ( myEnumerator.MoveNext() ) 
			{
				if (!myEnumerator.Key.Equals(ZhuJian) || !ZiDongZhuJian) 
				{
					ZiDuan	+= ZiDuanMing(myEnumerator.Key)+",";
					ZhiBuFen = ZhiBuFen+"'"+Convert.ToString(myEnumerator.Value).Replace("'","''")+"',";
				}
			} 
			if (ZiDuan.Length == 0) 
			{
				return null;
			}
			ZiDuan = ZiDuan.Substring(0,ZiDuan.Length-1);
			ZhiBuFen = ZhiBuFen.Substring(0,ZhiBuFen.Length-1);

			SQL += " ("+ZiDuan+") VALUES ("+ZhiBuFen+")";
			return SQL;
		}
		private string GouZaoXiuGai(string BiaoMing,string ZhuJian,Hashtable ShuJu) 
		{
			string SQL = "UPDATE "+BiaoMing+" SET ";
			IDictionaryEnumerator myEnumerator = ShuJu.GetEnumerator();
			string GengXinInfo = "";
			string GengXinTiaoJian = "";
			while ( myEnumerator.MoveNext() ) 
			{
				// The key entry becomes the WHERE value and every other entry becomes a SET
				// assignment. Example: {ID: 5, Name: "x"} with key ID gives UPDATE T SET
				// [Name]='x' WHERE [ID] = '5'. If the key is absent, the condition compares with
				// an empty string.
				if (!myEnumerator.Key.Equals(ZhuJian))
				{
					GengXinInfo += ZiDuanMing(myEnumerator.Key)+"='"+Convert.ToString(myEnumerator.Value).Replace("'","''")+"',";
				}
				else 
				{
					GengXinTiaoJian = myEnumerator.Value.ToString().Replace("'","''");
				}
			} 
			// Returns null when the Hashtable holds only the key column.
			if (GengXinInfo.Length == 0) 
			{
				return null;
			}
			GengXinInfo = GengXinInfo.Substring(0,GengXinInfo.Length-1);
			SQL = SQL+GengXinInfo+" WHERE "+ZiDuanMing(ZhuJian)+" = '"+GengXinTiaoJian+"'";
			
			return SQL;
		}
		private string GouZaoShanChu(string BiaoMing, string ZhuJian,Hashtable ShuJu)
		{
			string SQL = "DELETE FROM "+BiaoMing+" WHERE ";
			IDictionaryEnumerator myEnumerator = ShuJu.GetEnumerator();
			string ShanChuTiaoJian = "";
			while ( myEnumerator.MoveNext() ) 
			{
				// Only the key entry is used, and other entries are ignored. Example: {ID: 5}
				// gives DELETE FROM T WHERE [ID] = '5'.
				if (myEnumerator.Key.Equals(ZhuJian))
				{
					ShanChuTiaoJian = myEnumerator.Value.ToString().Replace("'","''");
				}
			} 

			SQL = SQL+ZiDuanMing(ZhuJian)+" = '"+ShanChuTiaoJian+"'";
			
			return SQL;
		}
		/// <summary>
		/// 更新数据集
		/// </summary>
		/// <param name="Jian"></param>
		private void GengXinShuJu(string Jian) 
		{
			DataSet xinShuJu = null;
			switch(Jian) 
			{
				case clsChangLiang.SHUJU_XUQIU : 
					xinShuJu = HuoDeShuJuJi("select * from Biao_XuQiu","XuQiu");
					break;
				case clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN :
					xinShuJu = HuoDeShuJuJi("select * from Biao_XinXiDian","XinXiDian");
					break;
				case clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI :
					xinShuJu = HuoDeShuJuJi("select * from Biao_XuQiuFenLei", "XuQiuFenLei");
					break;
				case clsChangLiang.SHUJU_PEIZHIXINXI :
					xinShuJu = HuoDeShuJuJi("select * from Biao_PeiZhi", "PeiZhiXinXi");
					break;
			}
			// Remove on a missing key does nothing, so this works both for a first insert and for
			// a replacement.
			xianShuJu.Remove(Jian);
			xianShuJu.Add(Jian,xinShuJu);
		}

		public clsShuJuGuanLi()
		{
			xianShuJu = new Hashtable();
			shujuKu = clsShuJuKuFangWen.Instance;
		}

		/// <summary>
		/// 从数据库装入数据
		/// </summary>
		public void ZaiRuShuJu() 
		{
			// These are four separate round trips, each opening and closing its own connection.
			DataSet xuQiuShuJu = HuoDeShuJuJi("select * from Biao_XuQiu", "XuQiu");
			DataSet xinXiDianShuJu = HuoDeShuJuJi("select * from Biao_XinXiDian", "XinXiDian");
			DataSet xuQiuFenLeiShuJu = HuoDeShuJuJi("select * from Biao_XuQiuFenLei", "XuQiuFenLei");
			DataSet peiZhiXinXiShuJu = HuoDeShuJuJi("select * from Biao_PeiZhi", "PeiZhiXinXi");

			// Hashtable.Add throws on an existing key, so this can run only once per instance.
			xianShuJu.Add(clsChangLiang.SHUJU_XUQIU, xuQiuShuJu);
			xianShuJu.Add(clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN, xinXiDianShuJu);
			xianShuJu.Add(clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI, xuQiuFenLeiShuJu);
			xianShuJu.Add(clsChangLiang.SHUJU_PEIZHIXINXI, peiZhiXinXiShuJu);
		}
		public void XuQiuShuJuGengXin() 
		{
			GengXinShuJu(clsChangLiang.SHUJU_XUQIU);
		}
		/// <param name="ShuJuJian"></param>
		/// <param name="xinShuJu"></param>
		public void ShuJuGengXin(string ShuJuJian,DataSet xinShuJu) 
		{
			// Replaces the cached set without touching the database.
			xianShuJu.Remove(ShuJuJian);
			xianShuJu.Add(ShuJuJian,xinShuJu);
		}
		/// <summary>
		/// 得到基本数据
		/// </summary>
		/// <returns></returns>
		public DataSet HuoDeJiBenShuJu() 
		{
			// Merge copies both sets' tables into one new DataSet; an empty cached set contributes
			// no table.
			DataSet shuJu = new DataSet();
			shuJu.Merge(this.HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN));
			shuJu.Merge(this.HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI));
			return shuJu;
		}
		/// <summary>
		/// 得到数据
		/// </summary>
		/// <param name="ShuJuJian"></param>
		/// <returns></returns>
		public DataSet HuoDeShuJu(string ShuJuJian) 
		{
			// An unknown key yields null rather than an exception.
			if (!xianShuJu.ContainsKey(ShuJuJian)) 
			{
				return null;
			}

			IDictionaryEnumerator buf = xianShuJu.GetEnumerator();
			while ( buf.MoveNext() ) 
			{
				if (buf.Key.Equals(ShuJuJian)) 
				{	
					break;
				}
			}
			// The enumeration stops on the same entry that the ContainsKey check confirmed exists.
			DataSet shuJu = buf.Value as DataSet;
			if (shuJu.Tables.Count>0) 
			{
				// Lets views bound to the first table add new rows.
				shuJu.Tables[0].DefaultView.AllowNew = true;
			}
			return shuJu;
		}

		/// <summary>
		/// 数据库维护
		/// </summary>
		/// <param name="Jian"></param>
		/// <param name="MoShi"></param>
		/// <param name="ZhuJian"></param>
		/// <param name="ShuJu"></param>
		public void ShuJuWeiHu(string Jian,string MoShi,string ZhuJian, Hashtable ShuJu)
		{
			ShuJuWeiHu(Jian, MoShi, ZhuJian, false, ShuJu);
		}
		/// <summary>
		/// 数据库维护
		/// </summary>
		/// <param name="Jian"></param>
		/// <param name="MoShi"></param>
		/// <param name="ZhuJian"></param>
		/// <param name="ShuJu"></param>
		public void ShuJuWeiHu(string Jian,string MoShi,string ZhuJian,bool ZiDongZhuJian, Hashtable ShuJu) 
		{
			string BiaoMing = "";
			// SHUJU_XUQIU has no case here, so its table name stays empty.
			switch(Jian) 
			{
				case clsChangLiang.SHUJU_JIBENSHUJU_XINXIDIAN : 
					BiaoMing = "Biao_XinXiDian";
					break;
				case clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI : 
					BiaoMing = "Biao_XuQiuFenLei";
					break;
				case clsChangLiang.SHUJU_PEIZHIXINXI : 
					BiaoMing = "Biao_PeiZhi";
					break;
			}

			string SQL = "";
			// An unrecognised MoShi leaves SQL as an empty string.
			switch(MoShi) 
			{
				case clsChangLiang.SHUJU_TIANJIA : 
					SQL = this.GouZaoTianJia(BiaoMing,ZhuJian,ZiDongZhuJian,ShuJu);
					break;
				case clsChangLiang.SHUJU_XIUGAI : 
					SQL = this.GouZaoXiuGai(BiaoMing,ZhuJian,ShuJu);
					break;
				case clsChangLiang.SHUJU_SHANCHU : 
					SQL = this.GouZaoShanChu(BiaoMing,ZhuJian,ShuJu);
					break;
			}
			
			// The write runs first, and the key is reloaded only if it succeeds, because an
			// exception skips GengXinShuJu.
			shujuKu.ZhiXingGengXin(SQL);
			GengXinShuJu(Jian);
		}
		/// <param name="SQL"></param>
		public void GengXinShuJuBySQL(string SQL) 
		{
			// Runs the given SQL without refreshing any cached key.
			shujuKu.ZhiXingGengXin(SQL);
		}
	}
}
