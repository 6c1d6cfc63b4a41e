/*
 * Main window of the township-level client. The constructor creates a controller, passing it this
 * form, and starts it. The controller then pushes results and status back through GengXinXuQiu,
 * SheZhiShuJuYuan, LianJieZhuangTai, SheZhiZhuangTai, SheZhiTimer and the updater callbacks. The
 * refresh, entry, view and online/offline handlers and the 15-second timer call into the
 * controller. If the controller fails to start, Main shows an error instead of running the form.
 * Closing asks for confirmation, and both Closed and process exit release the controller through
 * XiaoHui.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.ApplicationUpdater;
using Pritatia.FPMS.Tool;
using System.Data;


namespace Pritatia.FPMS.Xiang.ShiTu
{
	/// <summary>
	/// XuQiuChaXunForm 的摘要说明。
	/// </summary>
	public class XuQiuChaXunForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BT_XuQiuLuRu;
		private System.Windows.Forms.GroupBox GB_JieGuo;
		private System.Windows.Forms.DataGrid DG_XuQiu;
		private System.Windows.Forms.DataGridTableStyle DGTS_XuQiu;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_CaiJiShiJian;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_TiChuRen;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_YuFuBianMa;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_XuQiuLeiBie;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_DaFuRen;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_DaFuShiJian;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_XinXiDianBianHao;
		private System.Windows.Forms.DataGridTextBoxColumn DGTSTB_XuQiuManYiDu;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MainMenu MM_CaiDan;
		private System.Windows.Forms.MenuItem MMI_GongNeng;
		private System.Windows.Forms.MenuItem MMI_XuQiuLuRu;
		private System.Windows.Forms.MenuItem MMI_TuiChu;
		private System.Windows.Forms.MenuItem MMI_BangZhuBT;
		private System.Windows.Forms.MenuItem MMI_BangZhu;
		private System.Windows.Forms.MenuItem MMI_GuanYu;
		private System.Windows.Forms.StatusBar SB_ZhuangTai;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components;
		//接口控制类
		private Pritatia.FPMS.Xiang.KongZhi.clsXuQiuChaXunKongZhi jiemianKongZhi=null;
		//设置缓存信息
		DataSet xuqiuChaXun=null;
		private System.Windows.Forms.Button BT_ShuaXin;
		private System.Windows.Forms.MenuItem MMI_ShuaXin;
		private System.Windows.Forms.Button BT_DiaoKan;
		private System.Windows.Forms.Timer TM_ShuJuGengXin;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem MMI_ShangXian;
		private System.Windows.Forms.MenuItem MMI_LiXian;
		private System.Windows.Forms.PictureBox pictureBox1;
		public XuQiuChaXunForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			// Process exit also releases the controller. XiaoHui nulls the field, so whichever of
			// Closed or ProcessExit runs second does nothing.
			AppDomain.CurrentDomain.ProcessExit += new EventHandler(this.CurrentDomain_ProcessExit);
			try
			{
				// The controller keeps this form for callbacks. If its construction or YunXing
				// throws, the message is logged and the field is reset to null, which
				// GouZaoChengGong reports as failure.
				jiemianKongZhi=new Pritatia.FPMS.Xiang.KongZhi.clsXuQiuChaXunKongZhi(this);
				jiemianKongZhi.YunXing();
			}
			catch(Exception exc)
			{
				Pritatia.Tool.clsRiZhiChuLi.JiLuRiZhi(exc.Message);
				jiemianKongZhi=null;
			}
			return ;
		}
		/// <summary>
		/// Main checks this before Application.Run, so the form is only shown with a started
		/// controller.
		/// </summary>
		public bool GouZaoChengGong()
		{
			if(jiemianKongZhi!=null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// The field is cleared in finally, so even if the controller's own XiaoHui throws, a later
		/// call from the other shutdown path skips it.
		/// </summary>
		private void XiaoHui()
		{
			if(jiemianKongZhi!=null)
			{
				try
				{
					jiemianKongZhi.XiaoHui();
				}
				catch(Exception exc)
				{
					Pritatia.Tool.clsRiZhiChuLi.JiLuRiZhi(exc.Message);
				}
				finally
				{
					jiemianKongZhi=null;
				}
			}
		}
		private void MMI_ShangXian_Click(object sender, System.EventArgs e)
		{
			// Relies on the controller being set, which Main ensures before the form is shown.
			jiemianKongZhi.QiangZhiShangXian();
		}
      
		private void MMI_LiXian_Click(object sender, System.EventArgs e)
		{
			jiemianKongZhi.QiangZhiLiXian();
		}

		//更新连接状态
		public void LianJieZhuangTai(bool shifouLianJie)
		{
			// Exactly one of the two menu items is enabled: while connected only offline can be
			// chosen, while disconnected only online.
			if(shifouLianJie)
			{
				SheZhiZhuangTai("网络已经接通！");
				MMI_LiXian.Enabled=true;
				MMI_ShangXian.Enabled=false;
			}
			else
			{
				SheZhiZhuangTai("网络已经断开！");
				MMI_LiXian.Enabled=false;
				MMI_ShangXian.Enabled=true;
			}
			return ;
		}	
		//设置状态栏
		public void SheZhiZhuangTai(string Zhi)
		{
			SB_ZhuangTai.Text=Zhi;
			return ;
		}
		public void SheZhiShuJuYuan(DataSet ShuJu)
		{
			// A null or table-less set leaves the grid's current binding unchanged. Otherwise the
			// whole set is bound with its first table as DataMember.
			if(ShuJu!=null&&ShuJu.Tables.Count!=0)
			{
				DG_XuQiu.DataSource=ShuJu;
				DG_XuQiu.DataMember=ShuJu.Tables[0].TableName;
			}
			return ;
		}
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 线程相关

		//显示需求内容，线程不安全，与BeginInvoke配合使用
		public void GengXinXuQiu(DataSet ShuJu)
		{
			// This may be called off the UI thread. The set is stored now and read when the queued
			// ShuaXinWangGe runs, so a second call before then replaces what the first would have
			// shown.
			xuqiuChaXun=ShuJu;
			MethodInvoker methodInvoker=new MethodInvoker(ShuaXinWangGe);
			this.BeginInvoke(methodInvoker);
			return;
		}
		public void ShuaXinWangGe()
		{
			DataView dv=null;
			// With no tables, dv stays null and the grid is cleared. xuqiuChaXun must already have
			// been set by GengXinXuQiu.
			if(xuqiuChaXun.Tables.Count>0)
			{
				dv=xuqiuChaXun.Tables[0].DefaultView;
			}
			DG_XuQiu.DataSource=dv;
			return;
		}


		#endregion

		#region 按钮和菜单相关
		private void BT_ShuaXin_Click(object sender, System.EventArgs e)
		{
			jiemianKongZhi.ShuJuChaXun();
		}

        private void MMI_ShuaXin_Click(object sender, System.EventArgs e)
		{
            jiemianKongZhi.ShuJuChaXun();
		}

		private void BT_XuQiuLuRu_Click(object sender, System.EventArgs e)
		{
            // New entry opens in mode 0 with no data, and only when the controller reports nothing
            // left to download. Otherwise the user is told to refresh first.
            if (!jiemianKongZhi.ShiFouXuYaoXiaZai())
            {
                Form xuqiuluru = new XuQiuLuRuForm(jiemianKongZhi, 0, null);
                xuqiuluru.ShowDialog();
                xuqiuluru.Dispose();
            }
            else
            {
                MessageBox.Show(this, @"请单击刷新按钮下载基本数据！", @"提示信息");
            }
		}
		
		private void MMI_XuQiuLuRu_Click(object sender, System.EventArgs e)
		{
            this.BT_XuQiuLuRu_Click(sender, e);
		}

		private void MMI_TuiChu_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void BT_DiaoKan_Click(object sender, System.EventArgs e)
		{
			// CurrentRowIndex is -1 when no row is current, so nothing opens. The row index is
			// handed to the controller to fetch that record, which opens in mode 2 as a non-modal
			// window.
			int i=this.DG_XuQiu.CurrentRowIndex;
			XuQiuLuRuForm xuqiudiao=null;
			if(i>=0)
			{
				DataSet ShuJu=jiemianKongZhi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU,i);
				xuqiudiao=new XuQiuLuRuForm(jiemianKongZhi,2,ShuJu);
				xuqiudiao.Show();
			}
		}

        /// <summary>
        /// Same steps as BT_DiaoKan_Click, so a double-click on the grid views the current row.
        /// </summary>
        private void DG_XuQiu_DoubleClick(object sender, System.EventArgs e)
        {
            int i = this.DG_XuQiu.CurrentRowIndex;
            XuQiuLuRuForm xuqiudiao = null;
            if (i >= 0)
            {
                DataSet ShuJu = jiemianKongZhi.HuoDeShuJu(clsChangLiang.SHUJU_XUQIU, i);
                xuqiudiao = new XuQiuLuRuForm(jiemianKongZhi, 2, ShuJu);
                xuqiudiao.Show();
            }
        }


		private void MMI_BangZhu_Click(object sender, System.EventArgs e)
		{
			BangZhuForm frm = new BangZhuForm();
			frm.ShowDialog();
			frm.Dispose();
			return;
		}

		private void MMI_GuanYu_Click(object sender, System.EventArgs e)
		{
			GuanYuForm gy = new GuanYuForm();
			gy.ShowDialog();
			gy.Dispose();
			return;
		}
		
		#endregion
		//更新程序自动化监视
		#region 模块升级和自动化处理

		//线程中调用显示下载信息，必须与BeginInvoke配合使用
		public void XiaZaiKaiShi(object sender, Microsoft.ApplicationBlocks.ApplicationUpdater.UpdaterActionEventArgs e)
		{
			// Writes the control directly, so an updater-thread caller must marshal through
			// BeginInvoke.
			SB_ZhuangTai.Text="应用程序开始下载......";
			return;
		}
		//线程中调用显示下载信息，必须与BeginInvoke配合使用
		public void XiaZaiJieShu(object sender, Microsoft.ApplicationBlocks.ApplicationUpdater.UpdaterActionEventArgs e)
		{
			SB_ZhuangTai.Text="应用程序下载结束......";
			return;
		}	
			
		//线程中调用显示运行询问
		public bool YunXingChengXu(UpdaterActionEventArgs e)
		{
			// The dialog is owned by this form, and only an explicit Yes returns true.
			DialogResult sfyx=MessageBox.Show(this,"你是否现在就要运行最新的程序?","程序提示",MessageBoxButtons.YesNo);
			if(sfyx==DialogResult.Yes)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public void SheZhiTimer(bool ShiFouYunXing)
		{
			// The timer starts enabled with a 15000 ms interval, so the controller can pause and
			// resume periodic queries here.
			TM_ShuJuGengXin.Enabled=ShiFouYunXing;
			return;
		}
		#endregion
		private void TM_ShuJuGengXin_Tick(object sender, System.EventArgs e)
		{
			// Every 15 seconds while enabled, the controller runs its scheduled query.
			jiemianKongZhi.DingShiShuJuChaXun();
		}
		private void XuQiuChaXunForm_Closed(object sender, System.EventArgs e)
		{
			this.XiaoHui();
		}
		
		private void CurrentDomain_ProcessExit(object sender, System.EventArgs e)
		{
			this.XiaoHui();
		}	
		private void XuQiuChaXunForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			DialogResult sffh;
			// Any answer other than Yes cancels the close, so Closed, and with it XiaoHui, only
			// follows a confirmed exit.
			sffh=MessageBox.Show(this,"您确认退出系统?","提示信息",MessageBoxButtons.YesNo);
			if(sffh!=DialogResult.Yes)
			{
				e.Cancel=true;
			}
		
			return;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XuQiuChaXunForm));
			this.BT_XuQiuLuRu = new System.Windows.Forms.Button();
			this.GB_JieGuo = new System.Windows.Forms.GroupBox();
			this.DG_XuQiu = new System.Windows.Forms.DataGrid();
			this.DGTS_XuQiu = new System.Windows.Forms.DataGridTableStyle();
			this.DGTSTB_CaiJiShiJian = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_TiChuRen = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_YuFuBianMa = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_XuQiuLeiBie = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_DaFuRen = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_DaFuShiJian = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_XinXiDianBianHao = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DGTSTB_XuQiuManYiDu = new System.Windows.Forms.DataGridTextBoxColumn();
			this.MM_CaiDan = new System.Windows.Forms.MainMenu();
			this.MMI_GongNeng = new System.Windows.Forms.MenuItem();
			this.MMI_ShuaXin = new System.Windows.Forms.MenuItem();
			this.MMI_XuQiuLuRu = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.MMI_TuiChu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.MMI_ShangXian = new System.Windows.Forms.MenuItem();
			this.MMI_LiXian = new System.Windows.Forms.MenuItem();
			this.MMI_BangZhuBT = new System.Windows.Forms.MenuItem();
			this.MMI_BangZhu = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.MMI_GuanYu = new System.Windows.Forms.MenuItem();
			this.SB_ZhuangTai = new System.Windows.Forms.StatusBar();
			this.BT_ShuaXin = new System.Windows.Forms.Button();
			this.BT_DiaoKan = new System.Windows.Forms.Button();
			this.TM_ShuJuGengXin = new System.Windows.Forms.Timer(this.components);
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.GB_JieGuo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DG_XuQiu)).BeginInit();
			this.SuspendLayout();
			// 
			// BT_XuQiuLuRu
			// 
			this.BT_XuQiuLuRu.Location = new System.Drawing.Point(88, 16);
			this.BT_XuQiuLuRu.Name = "BT_XuQiuLuRu";
			this.BT_XuQiuLuRu.TabIndex = 10;
			this.BT_XuQiuLuRu.Text = "需求录入";
			this.BT_XuQiuLuRu.Click += new System.EventHandler(this.BT_XuQiuLuRu_Click);
			// 
			// GB_JieGuo
			// 
			this.GB_JieGuo.Controls.Add(this.DG_XuQiu);
			this.GB_JieGuo.Location = new System.Drawing.Point(8, 48);
			this.GB_JieGuo.Name = "GB_JieGuo";
			this.GB_JieGuo.Size = new System.Drawing.Size(592, 304);
			this.GB_JieGuo.TabIndex = 14;
			this.GB_JieGuo.TabStop = false;
			// 
			// DG_XuQiu
			// 
			this.DG_XuQiu.CaptionVisible = false;
			this.DG_XuQiu.DataMember = "";
			this.DG_XuQiu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DG_XuQiu.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DG_XuQiu.Location = new System.Drawing.Point(3, 17);
			this.DG_XuQiu.Name = "DG_XuQiu";
			this.DG_XuQiu.Size = new System.Drawing.Size(586, 284);
			this.DG_XuQiu.TabIndex = 0;
			this.DG_XuQiu.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.DGTS_XuQiu});
			this.DG_XuQiu.DoubleClick += new System.EventHandler(this.DG_XuQiu_DoubleClick);
			// 
			// DGTS_XuQiu
			// 
			this.DGTS_XuQiu.DataGrid = this.DG_XuQiu;
			this.DGTS_XuQiu.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																										  this.DGTSTB_CaiJiShiJian,
																										  this.DGTSTB_TiChuRen,
																										  this.DGTSTB_YuFuBianMa,
																										  this.DGTSTB_XuQiuLeiBie,
																										  this.DGTSTB_DaFuRen,
																										  this.DGTSTB_DaFuShiJian,
																										  this.DGTSTB_XinXiDianBianHao,
																										  this.DGTSTB_XuQiuManYiDu});
			this.DGTS_XuQiu.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.DGTS_XuQiu.MappingName = "XuQiu";
			// 
			// DGTSTB_CaiJiShiJian
			// 
			this.DGTSTB_CaiJiShiJian.Format = "yyyy-MM-dd";
			this.DGTSTB_CaiJiShiJian.FormatInfo = null;
			this.DGTSTB_CaiJiShiJian.HeaderText = "采集时间";
			this.DGTSTB_CaiJiShiJian.MappingName = "CaiJiShiJian";
			this.DGTSTB_CaiJiShiJian.NullText = "";
			this.DGTSTB_CaiJiShiJian.Width = 75;
			// 
			// DGTSTB_TiChuRen
			// 
			this.DGTSTB_TiChuRen.Format = "";
			this.DGTSTB_TiChuRen.FormatInfo = null;
			this.DGTSTB_TiChuRen.HeaderText = "提出人";
			this.DGTSTB_TiChuRen.MappingName = "TiChuRen";
			this.DGTSTB_TiChuRen.NullText = "";
			this.DGTSTB_TiChuRen.Width = 75;
			// 
			// DGTSTB_YuFuBianMa
			// 
			this.DGTSTB_YuFuBianMa.Format = "";
			this.DGTSTB_YuFuBianMa.FormatInfo = null;
			this.DGTSTB_YuFuBianMa.HeaderText = "育妇编码";
			this.DGTSTB_YuFuBianMa.MappingName = "YuFuBianMa";
			this.DGTSTB_YuFuBianMa.NullText = "";
			this.DGTSTB_YuFuBianMa.Width = 75;
			// 
			// DGTSTB_XuQiuLeiBie
			// 
			this.DGTSTB_XuQiuLeiBie.Format = "";
			this.DGTSTB_XuQiuLeiBie.FormatInfo = null;
			this.DGTSTB_XuQiuLeiBie.HeaderText = "需求类别";
			this.DGTSTB_XuQiuLeiBie.MappingName = "XuQiuLeiBie";
			this.DGTSTB_XuQiuLeiBie.NullText = "";
			this.DGTSTB_XuQiuLeiBie.Width = 75;
			// 
			// DGTSTB_DaFuRen
			// 
			this.DGTSTB_DaFuRen.Format = "";
			this.DGTSTB_DaFuRen.FormatInfo = null;
			this.DGTSTB_DaFuRen.HeaderText = "答复人";
			this.DGTSTB_DaFuRen.MappingName = "DaFuRen";
			this.DGTSTB_DaFuRen.NullText = "";
			this.DGTSTB_DaFuRen.Width = 75;
			// 
			// DGTSTB_DaFuShiJian
			// 
			this.DGTSTB_DaFuShiJian.Format = "yyyy-MM-dd";
			this.DGTSTB_DaFuShiJian.FormatInfo = null;
			this.DGTSTB_DaFuShiJian.HeaderText = "答复时间";
			this.DGTSTB_DaFuShiJian.MappingName = "DaFuShiJian";
			this.DGTSTB_DaFuShiJian.NullText = "";
			this.DGTSTB_DaFuShiJian.Width = 75;
			// 
			// DGTSTB_XinXiDianBianHao
			// 
			this.DGTSTB_XinXiDianBianHao.Format = "";
			this.DGTSTB_XinXiDianBianHao.FormatInfo = null;
			this.DGTSTB_XinXiDianBianHao.HeaderText = "信息点编号";
			this.DGTSTB_XinXiDianBianHao.MappingName = "XinXiDianBianHao";
			this.DGTSTB_XinXiDianBianHao.NullText = "";
			this.DGTSTB_XinXiDianBianHao.Width = 75;
			// 
			// DGTSTB_XuQiuManYiDu
			// 
			this.DGTSTB_XuQiuManYiDu.Format = "";
			this.DGTSTB_XuQiuManYiDu.FormatInfo = null;
			this.DGTSTB_XuQiuManYiDu.HeaderText = "需求满意度";
			this.DGTSTB_XuQiuManYiDu.MappingName = "XuQiuManYiDu";
			this.DGTSTB_XuQiuManYiDu.NullText = "";
			this.DGTSTB_XuQiuManYiDu.Width = 75;
			// 
			// MM_CaiDan
			// 
			this.MM_CaiDan.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.MMI_GongNeng,
																					  this.menuItem1,
																					  this.MMI_BangZhuBT});
			// 
			// MMI_GongNeng
			// 
			this.MMI_GongNeng.Index = 0;
			this.MMI_GongNeng.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.MMI_ShuaXin,
																						 this.MMI_XuQiuLuRu,
																						 this.menuItem8,
																						 this.MMI_TuiChu});
			this.MMI_GongNeng.Text = "文件(&F)";
			// 
			// MMI_ShuaXin
			// 
			this.MMI_ShuaXin.Index = 0;
			this.MMI_ShuaXin.Text = "刷新";
			this.MMI_ShuaXin.Click += new System.EventHandler(this.MMI_ShuaXin_Click);
			// 
			// MMI_XuQiuLuRu
			// 
			this.MMI_XuQiuLuRu.Index = 1;
			this.MMI_XuQiuLuRu.Text = "需求录入";
			this.MMI_XuQiuLuRu.Click += new System.EventHandler(this.MMI_XuQiuLuRu_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.Text = "-";
			// 
			// MMI_TuiChu
			// 
			this.MMI_TuiChu.Index = 3;
			this.MMI_TuiChu.Text = "退出";
			this.MMI_TuiChu.Click += new System.EventHandler(this.MMI_TuiChu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.MMI_ShangXian,
																					  this.MMI_LiXian});
			this.menuItem1.Text = "操作(&O)";
			// 
			// MMI_ShangXian
			// 
			this.MMI_ShangXian.Index = 0;
			this.MMI_ShangXian.Text = "上线";
			this.MMI_ShangXian.Click += new System.EventHandler(this.MMI_ShangXian_Click);
			// 
			// MMI_LiXian
			// 
			this.MMI_LiXian.Index = 1;
			this.MMI_LiXian.Text = "离线";
			this.MMI_LiXian.Click += new System.EventHandler(this.MMI_LiXian_Click);
			// 
			// MMI_BangZhuBT
			// 
			this.MMI_BangZhuBT.Index = 2;
			this.MMI_BangZhuBT.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.MMI_BangZhu,
																						  this.menuItem9,
																						  this.MMI_GuanYu});
			this.MMI_BangZhuBT.Text = "帮助(&H)";
			// 
			// MMI_BangZhu
			// 
			this.MMI_BangZhu.Index = 0;
			this.MMI_BangZhu.Text = "帮助";
			this.MMI_BangZhu.Click += new System.EventHandler(this.MMI_BangZhu_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "-";
			// 
			// MMI_GuanYu
			// 
			this.MMI_GuanYu.Index = 2;
			this.MMI_GuanYu.Text = "关于";
			this.MMI_GuanYu.Click += new System.EventHandler(this.MMI_GuanYu_Click);
			// 
			// SB_ZhuangTai
			// 
			this.SB_ZhuangTai.Location = new System.Drawing.Point(0, 361);
			this.SB_ZhuangTai.Name = "SB_ZhuangTai";
			this.SB_ZhuangTai.Size = new System.Drawing.Size(608, 16);
			this.SB_ZhuangTai.TabIndex = 15;
			this.SB_ZhuangTai.Text = "应用程序启动";
			// 
			// BT_ShuaXin
			// 
			this.BT_ShuaXin.Location = new System.Drawing.Point(8, 16);
			this.BT_ShuaXin.Name = "BT_ShuaXin";
			this.BT_ShuaXin.TabIndex = 16;
			this.BT_ShuaXin.Text = "刷新";
			this.BT_ShuaXin.Click += new System.EventHandler(this.BT_ShuaXin_Click);
			// 
			// BT_DiaoKan
			// 
			this.BT_DiaoKan.Location = new System.Drawing.Point(168, 16);
			this.BT_DiaoKan.Name = "BT_DiaoKan";
			this.BT_DiaoKan.TabIndex = 17;
			this.BT_DiaoKan.Text = "调看";
			this.BT_DiaoKan.Click += new System.EventHandler(this.BT_DiaoKan_Click);
			// 
			// TM_ShuJuGengXin
			// 
			this.TM_ShuJuGengXin.Enabled = true;
			this.TM_ShuJuGengXin.Interval = 15000;
			this.TM_ShuJuGengXin.Tick += new System.EventHandler(this.TM_ShuJuGengXin_Tick);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(352, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(248, 48);
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// XuQiuChaXunForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(608, 377);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.BT_DiaoKan);
			this.Controls.Add(this.BT_ShuaXin);
			this.Controls.Add(this.SB_ZhuangTai);
			this.Controls.Add(this.GB_JieGuo);
			this.Controls.Add(this.BT_XuQiuLuRu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(616, 424);
			this.Menu = this.MM_CaiDan;
			this.MinimumSize = new System.Drawing.Size(616, 424);
			this.Name = "XuQiuChaXunForm";
			this.Text = "人口和计划生育管理信息系统 (FPMS) ：乡级系统";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.XuQiuChaXunForm_Closing);
			this.Closed += new System.EventHandler(this.XuQiuChaXunForm_Closed);
			this.GB_JieGuo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DG_XuQiu)).EndInit();
			this.ResumeLayout(false);

		}


		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try
			{
				// Controller failures are swallowed by the constructor, so success is read from
				// GouZaoChengGong rather than from an exception.
				XuQiuChaXunForm frm = new XuQiuChaXunForm();
				if(frm.GouZaoChengGong())
				{
					Application.Run(frm);
				}
				else
				{
					// The form is closed without ever being shown, and the user is pointed to the
					// log written by the constructor.
					frm.Close();
					frm = null;
					MessageBox.Show(@"系统初始化错误，请查看应用程序输出日志获得更多信息");
				}
			}
			catch(System.Exception exc)
			{
				// Anything escaping construction or Application.Run is written only to the
				// console.
				System.Console.WriteLine(exc.Message);
			}
		}
	}
}
