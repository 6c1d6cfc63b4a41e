/*
 * Wraps ADO.NET access to one SQL Server database and builds its connection string from five
 * appSettings entries. Every public method opens the connection through HuoDeLianJie, does its
 * work, and closes it again through GuanBiLianJie in a finally block, so no connection stays open
 * between calls. Updates run inside a ReadCommitted transaction that is committed on success and
 * rolled back on failure. Queries fill a DataSet through a SqlDataAdapter. The connection string
 * and the SqlConnection are per-instance fields, and Instance hands out a new object on each
 * access, so callers share nothing through it.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Pritatia.Tool;
namespace Pritatia.FPMS.ShuJuKu
{
	public class clsShuJuKuFangWen
	{
		/// <summary>
		/// These are keys looked up in appSettings. All five must be present, because each value is
		/// trimmed as soon as it is read.
		/// </summary>
		public const string SJK_YONGHUMING	= "yonghuming";
		public const string SJK_YONGHUMIMA	= "yonghumima";
		public const string SJK_SHUJUYUAN	= "shujuyuan";
		public const string SJK_SHUJUFUWUQI	= "shujufuwuqi";
		public const string SJK_TIMEOUT		= "timeout";
		
		private clsShuJuKuFangWen()
		{}
		#region 
		/// <summary>
		/// The connection string is built once per instance and then reused. The SqlConnection
		/// field below is recreated whenever it is missing or closed.
		/// </summary>
		private string shujukuLianJieZFC = null;
		private SqlConnection shujukuLianJie = null;
		private void ShengChengLianJieZiFuChuan() 
		{
			if (shujukuLianJieZFC == null) 
			{
				string YongHuMing	= ConfigurationSettings.AppSettings[clsShuJuKuFangWen.SJK_YONGHUMING].Trim();
				string YongHuMiMa	= ConfigurationSettings.AppSettings[clsShuJuKuFangWen.SJK_YONGHUMIMA].Trim();
				string ShuJuYuan	= ConfigurationSettings.AppSettings[clsShuJuKuFangWen.SJK_SHUJUYUAN].Trim();
				string ShuJuFuWuQi	= ConfigurationSettings.AppSettings[clsShuJuKuFangWen.SJK_SHUJUFUWUQI].Trim();
				string TimeOut		= ConfigurationSettings.AppSettings[clsShuJuKuFangWen.SJK_TIMEOUT].Trim();
				string buf			= "user id="+YongHuMing+";password="+YongHuMiMa+";initial catalog="+ShuJuYuan+";";
						  buf		= buf + "data source="+ShuJuFuWuQi+";Connect Timeout="+TimeOut;
				// The logged line repeats the connection settings but leaves out the password.
				clsRiZhiChuLi.JiLuRiZhi("打开连接:user id="+YongHuMing+";initial catalog="+ShuJuYuan+";data source="+ShuJuFuWuQi+";Connect Timeout="+TimeOut);
				shujukuLianJieZFC = buf;
			}
		}
		private void HuoDeLianJie() 
		{
			try 
			{
				this.ShengChengLianJieZiFuChuan();
				// A new connection is opened only when none exists or the last one is closed. On
				// any failure the field is cleared so the next call starts from scratch, and the
				// exception is rethrown unchanged.
				if (shujukuLianJie == null || shujukuLianJie.State == ConnectionState.Closed) 
				{
					shujukuLianJie = new SqlConnection(shujukuLianJieZFC);
					shujukuLianJie.Open();
				}
			}
			catch(Exception) 
			{
				shujukuLianJie = null;
				throw;
			}
		}
		private void GuanBiLianJie() 
		{
			try 
			{
				// A connection that is already closed or was never opened is skipped, so calling
				// this after a failed open does nothing.
				if (shujukuLianJie != null && shujukuLianJie.State != ConnectionState.Closed) 
				{
					shujukuLianJie.Close();
				}
			}
			catch(Exception) 
			{
				shujukuLianJie = null;
				throw;
			}
		}
		#endregion 


		#region 返回本类的实例
		/// <summary>
		/// 返回本类的实例
		/// </summary>
		public static clsShuJuKuFangWen Instance
		{
			get
			{
				// Each access returns a fresh object rather than a shared one.
				return new clsShuJuKuFangWen();
			}
		}
		#endregion

		#region 执行SQL语句
		/// <summary>
		/// 执行single Sql命令
		/// </summary>
		/// <param name="SqlZiFuChuan">Sql字符串</param>
		/// <returns>受影响的行数</returns>
		public int ZhiXingGengXin(string SqlZiFuChuan) 
		{
			SqlCommand shujukuMingLing = null;
			SqlTransaction shujukuShiWu = null;
			try 
			{
				this.HuoDeLianJie();
				shujukuMingLing = shujukuLianJie.CreateCommand();
				// The command must be bound to the transaction, because SqlClient rejects a
				// command on a connection with a pending local transaction unless its Transaction
				// is set.
				shujukuShiWu	= shujukuLianJie.BeginTransaction(IsolationLevel.ReadCommitted);
				shujukuMingLing.Connection	= shujukuLianJie;
				shujukuMingLing.Transaction	= shujukuShiWu;
				shujukuMingLing.CommandText = SqlZiFuChuan;
				// The number of rows affected by the single statement is returned only after
				// Commit succeeds.
				int buf = shujukuMingLing.ExecuteNonQuery();
				shujukuShiWu.Commit();
				return buf;
			} 
			catch(Exception ex) 
			{
				try 
				{
					// A failed rollback is only logged, so the caller receives the original
					// exception and not the rollback error.
					shujukuShiWu.Rollback();
				} 
				catch(Exception ex2) 
				{
					clsRiZhiChuLi.JiLuRiZhi("事务回滚错误:"+ex2.Message);
				}
				throw ex;
			}
			finally 
			{
				GuanBiLianJie();
			}
		}

		/// <summary>
		/// 执行多个Sql的命令
		/// </summary>
		/// <param name="SqlZiFuChuan">Sql字符串</param>
		/// <param name="ShiFouZhengTi">在每个Sql执行中是否会有异常，如果是如何处理？(异常---->回滚---->抛出   不正常---->赋值为null---->继续</param>
		/// <returns>返回影响TABLE行数</returns>
		public int[] ZhiXingGengXin(ArrayList SqlZiFuChuan,bool ShiFouZhengTi) 
		{
			// A null or empty list is rejected before any connection is opened.
			if (SqlZiFuChuan == null || SqlZiFuChuan.Count <=0) 
			{
				throw new System.NullReferenceException("SQL语句组不能为空");
			}
			int[] jieGuo = new int[SqlZiFuChuan.Count];
			SqlCommand shujukuMingLing = null;
			SqlTransaction shujukuShiWu = null;
			try 
			{
				this.HuoDeLianJie();
				shujukuMingLing = shujukuLianJie.CreateCommand();
				shujukuShiWu = shujukuLianJie.BeginTransaction(IsolationLevel.ReadCommitted);
				shujukuMingLing.Connection  = shujukuLianJie;
				shujukuMingLing.Transaction = shujukuShiWu;
				// All statements share one command object and one transaction. With ShiFouZhengTi
				// true, the first failing statement ends the loop and the outer catch rolls back
				// the whole batch. With false, the failing statement's slot gets -1, the remaining
				// statements still run, and all are committed together. Example: three statements
				// where the second fails, with ShiFouZhengTi false, return {n1, -1, n3}.
				for (int yinyong=0;yinyong<SqlZiFuChuan.Count;yinyong++) 
				{
					try 
					{
						shujukuMingLing.CommandText = SqlZiFuChuan[yinyong].ToString().Trim();
						int hangShu = shujukuMingLing.ExecuteNonQuery();
						jieGuo[yinyong] = hangShu;
						clsRiZhiChuLi.JiLuRiZhi("执行成功>所影响行数为"+hangShu.ToString()+">"+SqlZiFuChuan[yinyong].ToString().Trim());
					}
					catch (Exception ex) 
					{
						if (ShiFouZhengTi) 
						{
							// Only the message of the failing statement's exception is carried to
							// the outer handler.
							throw new Exception(ex.Message);
						}
						jieGuo[yinyong] = -1;
					}
				}
				shujukuShiWu.Commit();
			}
			catch (Exception ex) 
			{
				try 
				{
					// The transaction is still null if opening the connection or beginning the
					// transaction failed, so there is nothing to roll back.
					if (shujukuShiWu != null) 
					{
						shujukuShiWu.Rollback();
					}
				} 
				catch(Exception ex2) 
				{
					clsRiZhiChuLi.JiLuRiZhi("事务回滚错误:"+ex2.Message);
				}
				throw ex;
			}
			finally 
			{
				this.GuanBiLianJie();
			}
			return jieGuo;
		}
		#endregion

		#region 得到数据集
		/// <summary>
		/// Both arguments are split on carriage returns, so the n-th SQL line fills a table named
		/// by the n-th table line. An empty string for either argument gives a null array, for
		/// which the array overload returns null. Example: "select * from A\rselect * from B" with
		/// "TA\rTB" yields a DataSet with tables TA and TB.
		/// </summary>
		public DataSet HuoDeDuoDataSet(string SqlZiFuChuan,string Biao) 
		{
			string[] SQLz = null;
			string[] Biaoz = null;
			if (SqlZiFuChuan != "") 
			{
				SQLz = SqlZiFuChuan.Split('\r');
			}
			if (Biao != "") 
			{
				Biaoz = Biao.Split('\r');
			}
			return HuoDeDuoDataSet(SQLz, Biaoz);
		}

		/// <summary>
		/// 得到多个数据集
		/// </summary>
		/// <param name="SqlZu">Sql语句组</param>
		/// <param name="BiaoZu">Sql语句所影射而成的表组</param>
		/// <returns></returns>
		public DataSet HuoDeDuoDataSet(string[] SqlZu,string[] BiaoZu) 
		{
			// Missing arrays or arrays of different lengths yield null rather than an exception.
			if (SqlZu == null || BiaoZu == null) 
			{
			return null;
			}
			if (SqlZu.Length != BiaoZu.Length) 
			{
				return null;
			}
			
			DataSet jieGuo  = new DataSet();
			for (int i=0;i<SqlZu.Length;i++) 
			{
				// Each query runs on its own open-close cycle. The table is copied because a
				// DataTable cannot belong to two DataSets at once.
				jieGuo.Tables.Add(HuoDeDataSet(SqlZu[i],BiaoZu[i]).Tables[BiaoZu[i]].Copy());
			}
			return jieGuo;
		}

		/// <summary>
		/// 返回一个数据集DataSet
		/// </summary>
		/// <param name="Sql">自定义的Sql字符串</param>
		/// <param name="Biao">设定为DataSet的某个表名称，可以为空，则表名称为Table</param>
		/// <returns>得到的数据集</returns>
		public DataSet HuoDeDataSet(string Sql,string Biao) 
		{	
			DataSet shuJuJi	= null;
			try 
			{
				this.HuoDeLianJie();
				shuJuJi = new DataSet();
				SqlDataAdapter shiPeiQi = new SqlDataAdapter(Sql,shujukuLianJie);
				// With no table name, the adapter names the first result table "Table", as the
				// parameter doc says.
				if (Biao == null) 
				{
					shiPeiQi.Fill(shuJuJi);
				} 
				else 
				{
					shiPeiQi.Fill(shuJuJi,Biao);
				}
			}
			finally 
			{
				// There is no catch, so query errors propagate once the connection is closed.
				GuanBiLianJie();
			}

			return shuJuJi;
		}

		/// <summary>
		/// 返回一个数据集DataSet简写形式
		/// </summary>
		/// <param name="Sql"></param>
		/// <returns></returns>
		public DataSet HuoDeDataSet(string Sql) 
		{
			return HuoDeDataSet(Sql,null);
		}
		#endregion
		/// <summary>
		/// Returns the first column of the first row as a string, or an empty string when the query
		/// returns no rows.
		/// </summary>
		public string HuoDeJianDan(string Sql) 
		{
			  string shuZhi = "";
			DataSet jieGuo = this.HuoDeDataSet(Sql);
			if (jieGuo != null) 
			{
				if (jieGuo.Tables[0].Rows.Count > 0) 
				{
					shuZhi = jieGuo.Tables[0].Rows[0][0].ToString();
				}
			}
			return shuZhi;
		}
	}
}
