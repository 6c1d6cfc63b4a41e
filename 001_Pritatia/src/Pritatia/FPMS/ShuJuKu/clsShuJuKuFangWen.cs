/*
 * Wraps one SQL Server connection per instance for running commands and filling DataSets. Each
 * public call opens the connection through HuoDeLianJie, does its work and closes it again in a
 * finally block, so no connection stays open between calls. The connection string is built once
 * from application settings and cached in the instance. Writes run inside a ReadCommitted
 * transaction that is committed on success and rolled back on failure, and progress is reported
 * through clsRiZhiChuLi.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

using Pritatia.FPMS.Tool;

namespace Pritatia.FPMS.ShuJuKu
{
	/// <summary>
	/// ShuJuKuFangWen 数据库访问类
	/// </summary>
	public class clsShuJuKuFangWen
	{

		/// <summary>
		/// 数据库访问账号标志
		/// </summary>
		public const string SJK_YONGHUMING = "yonghuming";

		/// <summary>
		/// 数据库访问密码标志
		/// </summary>
		public const string SJK_YONGHUMIMA = "yonghumima";

		/// <summary>
		/// 数据库名称标志
		/// </summary>
		public const string SJK_SHUJUYUAN = "shujuyuan";

		/// <summary>
		/// 服务器名称标志
		/// </summary>
		public const string SJK_SHUJUFUWUQI = "shujufuwuqi";

		/// <summary>
		/// 服务器等待时间
		/// </summary>
		public const string SJK_TIMEOUT = "timeout";


		//连接字符串
		private string shujukuLianJieZFC=null;
		
		//数据库连接
		private SqlConnection shujukuLianJie=null;

		private clsShuJuKuFangWen()
		{

		}


		/// <summary>
		/// 生成连接客户软件服务数据库的连接字符串
		/// </summary>
		private void ShengChengLianJieZiFuChuan()
		{
			// The string is built once per instance, and later calls reuse the cached value. All
			// five keys must exist in appSettings, because Trim on a missing entry throws.
			if(shujukuLianJieZFC==null)
			{
				string yonghuming=System.Configuration.ConfigurationSettings.AppSettings[SJK_YONGHUMING].Trim();
				string yonghumima=System.Configuration.ConfigurationSettings.AppSettings[SJK_YONGHUMIMA].Trim();
				string shujuyuan=System.Configuration.ConfigurationSettings.AppSettings[SJK_SHUJUYUAN].Trim();
				string fuwuqi=System.Configuration.ConfigurationSettings.AppSettings[SJK_SHUJUFUWUQI].Trim();
				string timeout=System.Configuration.ConfigurationSettings.AppSettings[SJK_TIMEOUT].Trim();
				
				string    hj="user id="+yonghuming+";password="+yonghumima+";initial catalog="+shujuyuan+";";
				
				hj=hj+"data source="+fuwuqi+";Connect Timeout="+timeout;

				// Only the catalog and the server are logged, so the user id and password stay out
				// of the log.
				clsRiZhiChuLi.JiLuRiZhi("打开连接:initial catalog="+shujuyuan+";data source="+fuwuqi);

				shujukuLianJieZFC=hj;
			}


		}
			
		/// <summary>
		/// 获得与数据库的连接
		/// </summary>
		private void HuoDeLianJie()
		{

	
			try
			{
				
				this.ShengChengLianJieZiFuChuan();

				// GuanBiLianJie only closes the connection and keeps the object. After the first
				// call, each later call finds it Closed and opens a new SqlConnection.
				if(shujukuLianJie==null||shujukuLianJie.State==ConnectionState.Closed)
				{
					shujukuLianJie=new SqlConnection(this.shujukuLianJieZFC);
					shujukuLianJie.Open();
				}
			}
			catch(Exception)
			{
				// Dropping the reference makes the next call start with a fresh connection rather
				// than reuse one in an unknown state.
				shujukuLianJie=null;
				throw;
			}
		}


		/// <summary>
		/// 关闭与数据库的链接
		/// </summary>
		private void GuanBiLianJie()
		{
			try
			{
				if(shujukuLianJie!=null&&shujukuLianJie.State!=ConnectionState.Closed)
				{
					shujukuLianJie.Close();
				}
			}
			catch(Exception)
			{
				shujukuLianJie=null;
				throw;
			}
		}

 
		/// <summary>
		/// 静态方法，返回新的数据库操作类
		/// </summary>
		public static clsShuJuKuFangWen Instance
		{
			get
			{
				// This is not a singleton: every read gives a new object with its own connection
				// field, so instances share no connection.
				return new clsShuJuKuFangWen();
			}

		}



		/// <summary>
		/// 执行更新 SqlZiFuChuan为该执行脚本
		/// </summary>
		/// <param name="SqlZiFuChuan"></param>
		public int ZhiXingGengXin(string SqlZiFuChuan)
		{   

			SqlCommand Sqlml =null;

			SqlTransaction shiwu=null;

			try
			{
				this.HuoDeLianJie();
				Sqlml=shujukuLianJie.CreateCommand();	
				shiwu=shujukuLianJie.BeginTransaction(IsolationLevel.ReadCommitted);
	
				Sqlml.Connection=shujukuLianJie;
				Sqlml.Transaction=shiwu;
		
				Sqlml.CommandText=SqlZiFuChuan;
				

				// The affected row count from ExecuteNonQuery is taken before the commit and
				// returned only if the commit succeeds.
				int jieguo=Sqlml.ExecuteNonQuery();


				shiwu.Commit();
				return jieguo;
			}
			catch(Exception e)
			{
				try
				{
					// If HuoDeLianJie or BeginTransaction failed, shiwu is still null here. The
					// resulting exception is caught and logged, and the original exception is
					// rethrown.
					shiwu.Rollback();				
				}
				catch(Exception e1)
				{
					clsRiZhiChuLi.JiLuRiZhi("事务回滚错误:"+e1.Message);
				}
				throw e;
			}
			finally
			{
				this.GuanBiLianJie();
			}

		}

		
		/// <summary>
		/// 运行更新 SqlZiFuChuan为需要的脚本集合 如果失败则抛出异常， ShiFouZhengTi为是否为一个整体，如果是整体，则操作失败的时候抛出异常
		/// </summary>
		/// <returns></returns>
		public int[] ZhiXingGengXin(ArrayList SqlZiFuChuan, bool ShiFouZhengTi)
		{   

            

			// A null or empty list is rejected before any connection is opened.
			if(SqlZiFuChuan==null||SqlZiFuChuan.Count<=0)
			{
				throw new NullReferenceException("SQL语句组不能为空");
			}
			
			int[] jieguo=new int[SqlZiFuChuan.Count];

			SqlCommand Sqlml =null;
            
			SqlTransaction shiwu=null;
			
			try
			{
				this.HuoDeLianJie();

				Sqlml=shujukuLianJie.CreateCommand();

				shiwu=shujukuLianJie.BeginTransaction(IsolationLevel.ReadCommitted);

				Sqlml.Connection=shujukuLianJie;

				Sqlml.Transaction=shiwu;

				// All statements share one command and one transaction, so they run in list order
				// and each sees the changes of the ones before it.
				for(int i=0;i<SqlZiFuChuan.Count;i++)
				{

					try
					{

						Sqlml.CommandText=SqlZiFuChuan[i].ToString().Trim();

						int hangshu=Sqlml.ExecuteNonQuery();

						jieguo[i]=hangshu;

						clsRiZhiChuLi.JiLuRiZhi("执行成功>所影响行数为"+hangshu+">"+SqlZiFuChuan[i].ToString().Trim());
					}
					
						
					catch(Exception e)
					{
						// In whole mode the first failure leaves the loop, and the outer catch
						// rolls everything back. Otherwise the slot gets -1 and the remaining
						// statements still run and are committed. Example: with three statements
						// where the second fails, you get {n1, -1, n3} committed, or a rollback
						// and an exception in whole mode.
						if(ShiFouZhengTi)
						{
							throw new Exception(e.Message);
						}
						jieguo[i]=-1;
				
					}
				}
				
				shiwu.Commit();

			}
			catch(Exception e)
			{
				try
				{
					if(shiwu!=null)
					{
						shiwu.Rollback();				
					}
				}
				catch(Exception e1)
				{
					clsRiZhiChuLi.JiLuRiZhi("事务回滚错误:"+e1.Message);
				}
				throw e;
			}
			finally
			{
				this.GuanBiLianJie();
			}
			return jieguo;

		}
 



		/// <summary>
		/// 获得DataSet SqlZiFuChuan SQL语句，用一个\r隔开    Biao 为表格，用一个\r隔开
		/// </summary>
		public DataSet  HuoDeDuoDataSet(string SqlZiFuChuan,string Biao)
		{
			
			string[] sql=null;

			string[] bi=null;

			char[] fengefu=new char [1];

			fengefu[0]='\r';

			// An empty string leaves the array null, and the array overload then returns null.
			if(SqlZiFuChuan!="")
			{
                 
				sql=SqlZiFuChuan.Split(fengefu);

			}
			if(Biao!="")
			{
                
				bi=Biao.Split(fengefu);
			}

			return this.HuoDeDuoDataSet(sql,bi);
		
		}


		/// <summary>
		/// 获得DataSet SqlZiFuChuan SQL语句，用一个\r隔开    Biao 为表格，用一个\r隔开
		/// </summary>
		public DataSet HuoDeDuoDataSet(string[] SqlZu,string[] BiaoZu)
		{
			if(SqlZu==null||BiaoZu==null)
			{
				return null;
			}
			
			// Each SQL statement needs exactly one table name. For example, two \r-separated
			// statements with three names give null.
			if(SqlZu.Length!=BiaoZu.Length)
			{
				return null;
			}
			
			DataSet jieguo =new DataSet();


			for(int i=0;i<SqlZu.Length;i++)
			{
				DataSet q=this.HuoDeDataSet(SqlZu[i],BiaoZu[i]);
                // Only the result set stored under the given name is kept. It is copied because a
                // DataTable can belong to just one DataSet.
                jieguo.Tables.Add(q.Tables[BiaoZu[i]].Copy());
			}
			return jieguo;
		}

		
		/// <summary>
		/// 获得DataSet SqlZiFuChuan SQL语句     Biao 为表格名称
		/// </summary>
		public DataSet HuoDeDataSet(string Sql,string Biao)
		{
			DataSet shujuji =null;
			try
			{
				this.HuoDeLianJie();
				shujuji=new DataSet();
				SqlDataAdapter shipeiqi =new SqlDataAdapter(Sql,shujukuLianJie);
				// Without a name, the adapter uses its default table names (Table, Table1, ...).
				// With a name, the first result set takes that name.
				if(Biao==null)
				{
					shipeiqi.Fill(shujuji);
				}
				else
				{
					shipeiqi.Fill(shujuji,Biao);
				}
			}
			finally
			{
				this.GuanBiLianJie();
			}
			return shujuji;
		}

		
		/// <summary>
		/// 获得DataSet SqlZiFuChuan SQL语句
		/// </summary>
		public DataSet HuoDeDataSet(string Sql)
		{

			return this.HuoDeDataSet(Sql,null);
		}

		
		/// <summary>
		/// 执行一个简单的查询
		/// </summary>
		/// <param name="Sql"></param>
		/// <returns></returns>
		public string HuoDeJianDan(string Sql)
		{
			string shuzhi="";


			
			DataSet t=this.HuoDeDataSet(Sql);

			// Returns the first column of the first row as text, or an empty string when the query
			// returns no rows.
			if(t!=null&&t.Tables[0].Rows.Count>0)
			{
				shuzhi=t.Tables[0].Rows[0][0].ToString();
			}


			return shuzhi;

		}

	}
}
