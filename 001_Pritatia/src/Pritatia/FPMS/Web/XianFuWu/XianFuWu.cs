/*
 * Web service for requirement records kept in the table Biao_XuQiu. XuQiuTiJiao receives data rows
 * plus a column-type description, reshapes the table so its columns match the incoming data, then
 * inserts the rows, all in one transaction. XuQiuFanKui records a single reply to one record. The
 * query methods return whole tables by name, or an empty DataSet when the first table has no rows.
 * All database work goes through the clsShuJuKuFangWen instance created in the constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using Pritatia.FPMS.ShuJuKu;

namespace Pritatia.FPMS.Web.XianFuWu
{

	public class XianFuWu : System.Web.Services.WebService
	{

		private clsShuJuKuFangWen shujuKu=null;

		private static object fankuiSuo=new object();

		private System.ComponentModel.IContainer components = null;
				
		public XianFuWu()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
			this.shujuKu=clsShuJuKuFangWen.Instance;


		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		[WebMethod]
		public void XuQiuTiJiao(DataSet XuQiuShuJu)
		{
			this.BaoCunShuJu(XuQiuShuJu);
		}

		private void BaoCunShuJu(DataSet caijishuju)
		{

			string yuju="";
			string charuyuju="";
			string zengjiasql="";
			string jgsql="";
			string lieming="";
			string zhi="";
			string shuju="";
			string leixing="";

			DataRow[] heQueShuJu;



			// Top 1 is enough here, since only the column list of Biao_XuQiu is needed to compare
			// with the incoming columns.
			yuju="select Top 1 * from Biao_XuQiu";

			DataSet lieMingJiHe=this.shujuKu.HuoDeDataSet(yuju);

			// Nothing is written when there are no data rows, though the schema query above has
			// already run.
			if(caijishuju.Tables["ShuJu"].Rows.Count==0)
			{
				return;
			}
			yuju="";

			for(int i =0;i<caijishuju.Tables["ShuJu"].Rows.Count;i++)
			{
				
				
				
				charuyuju="INSERT INTO Biao_XuQiu(";

				zhi=" VALUES (";

				for(int j=0;j<caijishuju.Tables["ShuJu"].Columns.Count;j++)
				{

					
					lieming=caijishuju.Tables["ShuJu"].Columns[j].ColumnName;
					shuju=caijishuju.Tables["ShuJu"].Rows[i][lieming].ToString();
					// Each ShuJu column needs a matching row in the PeiZhi table, where
					// ShuJuXiangKJM equals the column name. That row's ShuJuXiangKJLX value
					// decides whether the value is treated as a date.
					heQueShuJu=caijishuju.Tables["PeiZhi"].Select("ShuJuXiangKJM='"+lieming+"'");

					leixing=heQueShuJu[0]["ShuJuXiangKJLX"].ToString().Trim();
					
					// Empty dates become SQL NULL, and other dates are reparsed and written as a
					// short date in the current culture. Any value whose text is exactly null is
					// also written unquoted as NULL below.
					if(leixing=="日期数据类型")
					{
						if(shuju=="")
						{
							shuju="null";
						}
						else
						{
							shuju=Convert.ToDateTime(shuju).ToShortDateString();
						}

					}

					if(j==0)
					{
						// Column names are bracketed with ] doubled and values are quoted with '
						// doubled, so each stays a single SQL token.
						charuyuju=charuyuju+"["+lieming.Replace("]","]]")+"]";
						if(shuju=="null")
						{
							zhi=zhi+"null";
						}
						else
						{
							zhi=zhi+"'"+shuju.Replace("'","''")+"'";
						}
					}
					else
					{
						charuyuju=charuyuju+",["+lieming.Replace("]","]]")+"]";
						
						if(shuju=="null")
						{
							zhi=zhi+",null";
						}
						else
						{
							zhi=zhi+",'"+shuju.Replace("'","''")+"'";
						}
					}
				}
				
				charuyuju=charuyuju+")";
				zhi=zhi+");  ";
				// All rows end up in one string of INSERT statements separated by semicolons,
				// which runs as one command.
				yuju=yuju+charuyuju+zhi;

			}

			zengjiasql=XinZengJieGou(caijishuju,lieMingJiHe);

			jgsql=ShanChuJieGou(caijishuju,lieMingJiHe);
				
			// Order matters: added columns must exist before the INSERTs that name them. All steps
			// run as a whole, so one failure rolls back the schema changes too.
			ArrayList s=new ArrayList();

			if(zengjiasql.Length>0)
			{
				s.Add(zengjiasql);
			} 

			if(jgsql.Length>0)
			{
				s.Add(jgsql);
			} 
			s.Add(yuju);
				
			shujuKu.ZhiXingGengXin(s,true);
		}


		/// <summary>
		/// Builds one ALTER TABLE ADD for incoming columns the table lacks, each as VARCHAR(20)
		/// NULL. Example: table columns BianHao, A and incoming A, B give ALTER TABLE  Biao_XuQiu
		/// ADD [B] VARCHAR(20) NULL. If there are no new columns, it returns an empty string.
		/// </summary>
		private string  XinZengJieGou (DataSet caijishuju,DataSet lieMingJiHe)
		{

			string newSql="";

			string temStr="";
			
			Hashtable hashBiaoLie=new Hashtable();

			for(int j=0;j<lieMingJiHe.Tables[0].Columns.Count;j++)
			{
				hashBiaoLie.Add(lieMingJiHe.Tables[0].Columns[j].ColumnName,"");
			}


			for(int i=0;i<caijishuju.Tables["ShuJu"].Columns.Count;i++)
			{
				temStr=caijishuju.Tables["ShuJu"].Columns[i].ColumnName;
				if(!hashBiaoLie.ContainsKey(temStr))
				{
					if(newSql=="")
					{

						newSql="ALTER TABLE  "+"Biao_XuQiu"+" ADD ";
						newSql=newSql+"["+temStr.Replace("]","]]")+"] VARCHAR(20) NULL";

					}
					else
					{
						newSql=newSql+",["+temStr.Replace("]","]]")+"] VARCHAR(20) NULL";
					}

				}
			}
 
			return newSql;
		}

		/// <summary>
		/// Builds one ALTER TABLE DROP COLUMN for table columns absent from the incoming data, and
		/// never drops BianHao. Example: table BianHao, A, D with incoming A gives ALTER TABLE
		/// Biao_XuQiu DROP COLUMN  [D].
		/// </summary>
		private string ShanChuJieGou(DataSet caijishuju,DataSet lieMingJiHe)
		{

			string newSql=""; 

			Hashtable hashBiaoLie=new Hashtable();
			
			Hashtable hashCaiJiLie=new Hashtable();

			for(int j=0;j<lieMingJiHe.Tables[0].Columns.Count;j++)
			{
				hashBiaoLie.Add(lieMingJiHe.Tables[0].Columns[j].ColumnName,"");
			}

			for(int i=0;i<caijishuju.Tables["ShuJu"].Columns.Count;i++)
			{
				
				hashCaiJiLie.Add(caijishuju.Tables["ShuJu"].Columns[i].ColumnName,"");
				
			}


			foreach(string key in hashBiaoLie.Keys)
			{
				if(key=="BianHao")
				{
					continue;
				}
				if(!hashCaiJiLie.ContainsKey(key ))
				{
					if(newSql=="")
					{
						newSql="ALTER TABLE "+"Biao_XuQiu"+" DROP COLUMN  ";
						newSql=newSql+"["+key.Replace("]","]]")+"]";
					}
					else
					{
						newSql=newSql+",["+key.Replace("]","]]")+"]";
					}
				}

			}

			return newSql;

		}
		[WebMethod]
		public void XuQiuFanKui(ArrayList XuQiuFanKui)
		{

			this.BaoCunFanKui(XuQiuFanKui);
		}
		private void BaoCunFanKui(ArrayList XuQiuFanKui)
		{

			// Expects four items in order: record number, responder, reply time and reply text.
			string bianhao =XuQiuFanKui[0].ToString().Replace("'","''");
			string dafuren =XuQiuFanKui[1].ToString().Replace("'","''");
			// Only the first ten characters of the time are kept, so a shorter value throws.
			string dafushijian =XuQiuFanKui[2].ToString().Substring(0,10).Replace("'","''");
			string dafuqingkuang =XuQiuFanKui[3].ToString().Replace("'","''");




			System.Text.StringBuilder s=new System.Text.StringBuilder("UPDATE Biao_XuQiu SET ");
			s.Append("DaFuRen = '");
			s.Append(dafuren);
			s.Append("'");

			s.Append(", DaFuShiJian = '");
			s.Append(dafushijian);
			s.Append("'");

			s.Append(", DaFuQingKuang = '");
			s.Append(dafuqingkuang);
			s.Append("'");

			s.Append(" WHERE BianHao = '");
			s.Append(bianhao);
			s.Append("'");

			string hesql="select dafuren from biao_xuqiu where bianhao = '"+bianhao+"'";

			// The lock is static, so across all service instances in this process the check for an
			// existing responder and the update happen as one step. Only the first reply to a
			// record is stored.
			lock(fankuiSuo)
			{
				string fankuirenwu=this.shujuKu.HuoDeJianDan(hesql);
			
				// A record that does not exist also yields an empty string, and the update then
				// changes no rows.
				if(fankuirenwu.Length>0)
				{
					throw new Exception("已经有人反馈了这个信息，请刷新需求信息！");
				}
			
				this.shujuKu.ZhiXingGengXin(s.ToString());
			}
			
			
		}

		/// <summary>
		/// 获取需求的信息
		/// </summary>
		/// <returns></returns>
		[WebMethod]
		public DataSet XuQiuChaXun()
		{
			DataSet s=this.shujuKu.HuoDeDataSet("select * from Biao_XuQiu","XuQiu");
			if(s.Tables[0].Rows.Count==0)
			{
				return new DataSet();
			}
			return s;
		}

		/// <summary>
		/// 获取系统的基本数据，比如系统的代码，类型等
		/// </summary>
		/// <returns></returns>
		[WebMethod]
		public DataSet HuoDeJiBenShuJu()
		{
			DataSet xinxidian=this.shujuKu.HuoDeDataSet("select * from Biao_XinXiDian","XinXiDian");



			DataSet xuqiufenlei=this.shujuKu.HuoDeDataSet("select * from Biao_XuQiuFenLei","XuQiuFenLei");



			// The result holds both tables, but emptiness is judged on Tables[0] alone. An empty
			// XinXiDian therefore discards the categories too.
			xinxidian.Merge(xuqiufenlei);

			if(xinxidian.Tables[0].Rows.Count==0)
			{
				return new DataSet();
			}
			return xinxidian;
		}

		[WebMethod]
		public DataSet HuoDePeiZhi()
		{
			DataSet s=this.shujuKu.HuoDeDataSet("select * from Biao_PeiZhi","PeiZhi");
			if(s.Tables[0].Rows.Count==0)
			{
				return new DataSet();
			}
			return s;

		}

		[WebMethod]
		public DataSet HuoDeZhuangTai()
		{
			// Always returns a DataSet with no tables.
			return new DataSet();
		}




	}
}
