/*
 * Maintains one requirement-code category entry: a code of up to 20 characters and a detail text
 * of up to 50, sent together as a Hashtable to clsXianKongZhi.ShuJuWeiHu under the
 * requirement-category data item. The two-argument constructor opens it for editing by loading
 * both fields, storing the code in bianHao and locking the code box. The one-argument constructor
 * leaves bianHao null for adding. Handlers branch on bianHao to pick validation, confirmation and
 * the operation constant, then close the form once the call returns.
 */
using System;
using Pritatia.Tool;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xian.KongZhi;

namespace Pritatia.FPMS.Xian.ShiTu
{
	public class XuQiuDaMaWeiHuForm : System.Windows.Forms.Form
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.Windows.Forms.Label LB_BianHao;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TB_BianHao;
		private System.Windows.Forms.GroupBox GB_XinXiShuRu;
		private System.Windows.Forms.Button BT_QueDing;
		private System.Windows.Forms.Button BT_ShanChu;
		private System.Windows.Forms.Button BT_QuXiao;
		private System.Windows.Forms.RichTextBox RB_XinJie;
		private System.ComponentModel.IContainer components = null;

		#region 视图设计

		/// <summary>
		/// Minimum and maximum sizes are both 432 by 216, so the window cannot be resized; the
		/// MaxLength values cap the two fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.LB_BianHao = new System.Windows.Forms.Label();
			this.TB_BianHao = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.GB_XinXiShuRu = new System.Windows.Forms.GroupBox();
			this.RB_XinJie = new System.Windows.Forms.RichTextBox();
			this.BT_ShanChu = new System.Windows.Forms.Button();
			this.BT_QueDing = new System.Windows.Forms.Button();
			this.BT_QuXiao = new System.Windows.Forms.Button();
			this.GB_XinXiShuRu.SuspendLayout();
			this.SuspendLayout();
			// 
			// LB_BianHao
			// 
			this.LB_BianHao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_BianHao.Location = new System.Drawing.Point(16, 24);
			this.LB_BianHao.Name = "LB_BianHao";
			this.LB_BianHao.Size = new System.Drawing.Size(120, 21);
			this.LB_BianHao.TabIndex = 0;
			this.LB_BianHao.Text = "需求分类代码";
			this.LB_BianHao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TB_BianHao
			// 
			this.TB_BianHao.Location = new System.Drawing.Point(136, 24);
			this.TB_BianHao.MaxLength = 20;
			this.TB_BianHao.Name = "TB_BianHao";
			this.TB_BianHao.Size = new System.Drawing.Size(256, 21);
			this.TB_BianHao.TabIndex = 1;
			this.TB_BianHao.Text = "";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "需求分类明细";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GB_XinXiShuRu
			// 
			this.GB_XinXiShuRu.Controls.Add(this.RB_XinJie);
			this.GB_XinXiShuRu.Controls.Add(this.LB_BianHao);
			this.GB_XinXiShuRu.Controls.Add(this.TB_BianHao);
			this.GB_XinXiShuRu.Controls.Add(this.label2);
			this.GB_XinXiShuRu.Location = new System.Drawing.Point(8, 8);
			this.GB_XinXiShuRu.Name = "GB_XinXiShuRu";
			this.GB_XinXiShuRu.Size = new System.Drawing.Size(408, 136);
			this.GB_XinXiShuRu.TabIndex = 3;
			this.GB_XinXiShuRu.TabStop = false;
			// 
			// RB_XinJie
			// 
			this.RB_XinJie.Location = new System.Drawing.Point(136, 56);
			this.RB_XinJie.MaxLength = 50;
			this.RB_XinJie.Name = "RB_XinJie";
			this.RB_XinJie.Size = new System.Drawing.Size(256, 64);
			this.RB_XinJie.TabIndex = 3;
			this.RB_XinJie.Text = "";
			// 
			// BT_ShanChu
			// 
			this.BT_ShanChu.Location = new System.Drawing.Point(256, 152);
			this.BT_ShanChu.Name = "BT_ShanChu";
			this.BT_ShanChu.TabIndex = 4;
			this.BT_ShanChu.Text = "删除";
			this.BT_ShanChu.Click += new System.EventHandler(this.BT_ShanChu_Click);
			// 
			// BT_QueDing
			// 
			this.BT_QueDing.Location = new System.Drawing.Point(176, 152);
			this.BT_QueDing.Name = "BT_QueDing";
			this.BT_QueDing.Size = new System.Drawing.Size(72, 23);
			this.BT_QueDing.TabIndex = 6;
			this.BT_QueDing.Text = "确定";
			this.BT_QueDing.Click += new System.EventHandler(this.BT_QueDing_Click);
			// 
			// BT_QuXiao
			// 
			this.BT_QuXiao.Location = new System.Drawing.Point(336, 152);
			this.BT_QuXiao.Name = "BT_QuXiao";
			this.BT_QuXiao.TabIndex = 7;
			this.BT_QuXiao.Text = "取消";
			this.BT_QuXiao.Click += new System.EventHandler(this.BT_QuXiao_Click);
			// 
			// XuQiuDaMaWeiHuForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(424, 189);
			this.Controls.Add(this.BT_QuXiao);
			this.Controls.Add(this.BT_QueDing);
			this.Controls.Add(this.BT_ShanChu);
			this.Controls.Add(this.GB_XinXiShuRu);
			this.Location = new System.Drawing.Point(450, 400);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(432, 216);
			this.MinimumSize = new System.Drawing.Size(432, 216);
			this.Name = "XuQiuDaMaWeiHuForm";
			this.GB_XinXiShuRu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// 需求代码字段名称
		string bianHao = null;
		/// <summary>
		/// Serves as the lookup key in the edit constructor, the key written by GouZaoShuJu and the
		/// key-field argument to ShuJuWeiHu.
		/// </summary>
		string bianhaoZFC = "XuQiuDaMa";
		// 需求代码明细字段名称
		string mingxiZFC = "XuQiuDaMaMingXi";
		// 基本数据项需求代码分类名称
		string jibenShuJuJian = clsChangLiang.SHUJU_JIBENSHUJU_XUQIUFENLEI;
		string tianjiaMoShi = "需求代码分类维护/添加需求代码分类";
		string xiugaiMoShi = "需求代码分类维护/修改需求代码分类";
		// 主控制模块
		clsXianKongZhi kongZhi = null;

		/// <summary>
		/// 本构造函数用于进行修改
		/// </summary>
		/// <param name="ShuJu">需求代码数据，用于数据修改</param>
		public XuQiuDaMaWeiHuForm(clsXianKongZhi KongZhi,Hashtable ShuJu)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			kongZhi = KongZhi;
			// A missing or non-string code leaves bianHao null, which every handler treats as add
			// mode.
			bianHao = HuoDeShuJu(ShuJu,bianhaoZFC);
			string mingxi =  HuoDeShuJu(ShuJu,mingxiZFC);
			this.TB_BianHao.Text = bianHao;
			RB_XinJie.Text = mingxi;
			this.Text = xiugaiMoShi;
			// Locking the code means edits and deletes send the code that was loaded.
			this.TB_BianHao.Enabled = false;
		}

		/// <summary>
		/// 本构造函数用于添加
		/// </summary>
		public XuQiuDaMaWeiHuForm(clsXianKongZhi KongZhi)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			kongZhi = KongZhi;
			this.Text = tianjiaMoShi;
			this.BT_QueDing.Visible = false;
			this.BT_ShanChu.Text = "确定";
		}

		/// <summary>
		/// Walks the table until the key matches and returns that entry's Value cast to string; the
		/// ContainsKey test first guarantees the loop finds the key before it ends.
		/// </summary>
		private string HuoDeShuJu(Hashtable ShuJu,string ShuJuJian)
		{
			if(!ShuJu.ContainsKey(ShuJuJian))
				return null;
			IDictionaryEnumerator ShuJuMeiJU = ShuJu.GetEnumerator();
			while(ShuJuMeiJU.MoveNext())
			{
				if(ShuJuMeiJU.Key.Equals(ShuJuJian))
					break;
			}
			return ShuJuMeiJU.Value as string;
		}

		// 对数据的合法性进行检查
		private bool ShuJuJianCe()
		{
			if(bianHao==null)	//对于添加模式
			{
				// Example: in add mode an empty code box shows a message and returns false, so no
				// call is made.
				if(this.TB_BianHao.Text.Length<=0)
				{
					MessageBox.Show(this,"编号不能为空，请重新输入","数据合法性检测");
					return false;
				}
			}
			// 所有检测正常
			return true;
		}

		#region 按键事件处理方法
		/// <summary>
		/// 处理修改模式下的的确定按键
		/// </summary>
		private void BT_QueDing_Click(object sender, System.EventArgs e)
		{
			// 数据合法性检测
			if(ShuJuJianCe()==false)
				return;
			try
			{
				kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_XIUGAI,bianhaoZFC,GouZaoShuJu());	// 数据修改模式
				this.Close();
			}
			catch(Exception ee)
			{
				clsRiZhiChuLi.JiLuRiZhi(ee.Message);
				if(DialogResult.No == MessageBox.Show(this, "出现错误，你是否继续操作！参考日志，获得该错误的详细信息","提示信息" ,MessageBoxButtons.YesNo))
					this.Close();
			}
		}

		/// <summary>
		/// 处理修改模式下的删除按键 或者 处理添加模式下的确定按键
		/// </summary>
		private void BT_ShanChu_Click(object sender, System.EventArgs e)
		{
			// In edit mode any answer but Yes cancels the delete; in add mode no prompt is shown.
			if(bianHao!=null && DialogResult.Yes != MessageBox.Show(this, "确认删除本条数据?","提示信息" ,MessageBoxButtons.YesNo))
				return;
			// 数据合法性检测
			if(ShuJuJianCe()==false)
				return;
			try
			{
				if(bianHao==null)	//对于添加模式
				{
					kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_TIANJIA,bianhaoZFC,GouZaoShuJu());	// 数据添加模式
				}
				else
				{
					kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_SHANCHU,bianhaoZFC,GouZaoShuJu());	// 数据删除模式
				}
				this.Close();
			}
			catch(Exception ee)
			{
				clsRiZhiChuLi.JiLuRiZhi(ee.Message);
				// After logging the message, the form stays open only if the user answers Yes.
				if(DialogResult.Yes != MessageBox.Show(this, "出现错误，你是否继续操作！参考日志，获得该错误的详细信息","提示信息" ,MessageBoxButtons.YesNo))
					this.Close();
			}
		}

		/// <summary>
		/// 处理取消按键
		/// </summary>
		private void BT_QuXiao_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		/// <summary>
		/// 构造一个数据Hashtable 
		/// </summary>
		private Hashtable GouZaoShuJu()
		{
			// Builds both entries from the current box text, so edits in the detail box reach the
			// controller.
			Hashtable ShuJu = new Hashtable();
			ShuJu.Add(bianhaoZFC,this.TB_BianHao.Text);
			ShuJu.Add(mingxiZFC,this.RB_XinJie.Text);
			return ShuJu;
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

	}
}
