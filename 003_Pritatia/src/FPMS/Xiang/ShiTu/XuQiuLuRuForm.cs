/*
 * Builds its fields from the controller's PeiZhi configuration table: one label per row plus a
 * text box, or a drop-down filled from basic data for the two code items. Values start from
 * configured defaults when no record is passed, otherwise from the record's first row. OK
 * validates typed values with ShuJuJianCe, writes every control's trimmed text into a new row of a
 * DataSet the controller creates, submits it and closes; Cancel just closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Pritatia.Tool;
using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xiang.KongZhi;

namespace Pritatia.FPMS.Xiang.ShiTu
{
	/// <summary>
	/// XuQiuLuRuForm 需求录入（模式0）和需求调看（模式2）
	/// </summary>
	public class XuQiuLuRuForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox GB_XinXiZu;
		private System.Windows.Forms.GroupBox GB_FanKuiZu;
		private System.Windows.Forms.Button BT_QueDing;
		private System.Windows.Forms.Button BT_QuXiao;
		private System.ComponentModel.Container components = null;

		private clsXuQiuChaXunKongZhi kongZhi = null;
		/// <summary>
		/// Mode 2 makes every field read-only and hides OK; any other value behaves the same in
		/// this form.
		/// </summary>
		private int moShi = 0;
		private DataTable peiZhi = null;
		// 数据项别名 -> 输入控件
		private Hashtable shuRuKuang = new Hashtable();

		public XuQiuLuRuForm(clsXuQiuChaXunKongZhi KongZhi, int MoShi, DataSet ShuJu)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			kongZhi = KongZhi;
			moShi = MoShi;
			peiZhi = kongZhi.HuoDeShuJu(clsChangLiang.SHUJU_PEIZHIXINXI).Tables["PeiZhi"];
			// A null DataSet means a new entry with configured defaults; a non-null one must have
			// a row in its first table.
			BuJu(ShuJu == null ? null : ShuJu.Tables[0].Rows[0]);
			if (moShi == 2)
			{
				this.Text = "需求调看";
				BT_QueDing.Visible = false;
			}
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

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.GB_XinXiZu = new System.Windows.Forms.GroupBox();
			this.GB_FanKuiZu = new System.Windows.Forms.GroupBox();
			this.BT_QueDing = new System.Windows.Forms.Button();
			this.BT_QuXiao = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GB_XinXiZu
			// 
			this.GB_XinXiZu.Location = new System.Drawing.Point(8, 8);
			this.GB_XinXiZu.Name = "GB_XinXiZu";
			this.GB_XinXiZu.Size = new System.Drawing.Size(344, 40);
			this.GB_XinXiZu.TabIndex = 0;
			this.GB_XinXiZu.TabStop = false;
			this.GB_XinXiZu.Text = "需求信息";
			// 
			// GB_FanKuiZu
			// 
			this.GB_FanKuiZu.Location = new System.Drawing.Point(8, 56);
			this.GB_FanKuiZu.Name = "GB_FanKuiZu";
			this.GB_FanKuiZu.Size = new System.Drawing.Size(344, 40);
			this.GB_FanKuiZu.TabIndex = 1;
			this.GB_FanKuiZu.TabStop = false;
			this.GB_FanKuiZu.Text = "需求反馈";
			// 
			// BT_QueDing
			// 
			this.BT_QueDing.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BT_QueDing.Location = new System.Drawing.Point(192, 104);
			this.BT_QueDing.Name = "BT_QueDing";
			this.BT_QueDing.TabIndex = 2;
			this.BT_QueDing.Text = "确定";
			this.BT_QueDing.Click += new System.EventHandler(this.BT_QueDing_Click);
			// 
			// BT_QuXiao
			// 
			this.BT_QuXiao.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.BT_QuXiao.Location = new System.Drawing.Point(272, 104);
			this.BT_QuXiao.Name = "BT_QuXiao";
			this.BT_QuXiao.TabIndex = 3;
			this.BT_QuXiao.Text = "取消";
			this.BT_QuXiao.Click += new System.EventHandler(this.BT_QuXiao_Click);
			// 
			// XuQiuLuRuForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(360, 136);
			this.Controls.Add(this.BT_QuXiao);
			this.Controls.Add(this.BT_QueDing);
			this.Controls.Add(this.GB_FanKuiZu);
			this.Controls.Add(this.GB_XinXiZu);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(450, 300);
			this.MaximizeBox = false;
			this.Name = "XuQiuLuRuForm";
			this.Text = "需求录入";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 按数据项的显示顺序，每组一个框，每项一个标签和一个输入控件；信息点编号和需求类别从基本数据里选
		/// </summary>
		private void BuJu(DataRow XuQiu)
		{
			DataSet jiBenShuJu = kongZhi.HuoDeShuJu(clsChangLiang.SHUJU_JIBENSHUJU);
			int[] gaoDu = { 0, 0 };
			foreach (DataRow xiang in peiZhi.Select("", "XianShiShunXu"))
			{
				string bieMing = xiang["ShuJuXiangKJM"].ToString().Trim();
				bool fanKui = xiang["ShuJuZuKJM"].ToString().Equals("FanKuiZu");
				GroupBox zu = fanKui ? GB_FanKuiZu : GB_XinXiZu;
				int y = 20 + 28 * gaoDu[fanKui ? 1 : 0]++;
				// Read-only when viewing, for every feedback-group item, or when ZhiDu is Y.
				bool zhiDu = moShi == 2 || fanKui || xiang["ZhiDu"].ToString().Equals("Y");

				Label biaoQian = new Label();
				biaoQian.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				biaoQian.Location = new System.Drawing.Point(8, y);
				biaoQian.Size = new System.Drawing.Size(104, 21);
				biaoQian.Text = xiang["ShuJuXiangMing"].ToString();
				biaoQian.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

				Control shuRu;
				// Only these two aliases draw their choices from code tables in the basic data.
				string daiMaBiao = bieMing.Equals("XinXiDianBianHao") ? "XinXiDian" : bieMing.Equals("XuQiuLeiBie") ? "XuQiuFenLei" : null;
				// An editable code item whose table is missing from the basic data falls back to a
				// plain text box.
				if (daiMaBiao != null && !zhiDu && jiBenShuJu.Tables.Contains(daiMaBiao))
				{
					ComboBox daiMa = new ComboBox();
					foreach (DataRow hang in jiBenShuJu.Tables[daiMaBiao].Rows)
					{
						// Items come from each row's first column; the default drop-down style
						// still accepts typed text not in the list.
						daiMa.Items.Add(hang[0].ToString());
					}
					shuRu = daiMa;
				}
				else
				{
					TextBox wenBen = new TextBox();
					wenBen.ReadOnly = zhiDu;
					if (!xiang.IsNull("ZuiDaShuRuChangDu"))
					{
						wenBen.MaxLength = Convert.ToInt32(xiang["ZuiDaShuRuChangDu"]);
					}
					shuRu = wenBen;
				}
				shuRu.Location = new System.Drawing.Point(112, y);
				shuRu.Name = "SR_" + bieMing;
				shuRu.Size = new System.Drawing.Size(224, 21);
				// A new entry starts from the default; an existing record fills only aliases it
				// has a column for, leaving the rest empty.
				if (XuQiu == null)
				{
					shuRu.Text = xiang["MoRenZhi"].ToString();
				}
				else if (XuQiu.Table.Columns.Contains(bieMing))
				{
					shuRu.Text = XuQiu[bieMing].ToString();
				}

				zu.Controls.Add(biaoQian);
				zu.Controls.Add(shuRu);
				// A repeated alias overwrites the earlier entry, so only the last control is
				// checked and submitted.
				shuRuKuang[bieMing] = shuRu;
			}
			GB_XinXiZu.Height = 28 + 28 * gaoDu[0];
			GB_FanKuiZu.Top = GB_XinXiZu.Bottom + 8;
			GB_FanKuiZu.Height = 28 + 28 * gaoDu[1];
			this.ClientSize = new System.Drawing.Size(360, GB_FanKuiZu.Bottom + 40);
		}

		/// <summary>
		/// 检查有类型的数据项，返回错误信息，没有错误返回null
		/// </summary>
		private string ShuJuJianCe()
		{
			// Entries may be ComboBox or TextBox, so the cast is to Control, whose Text both
			// expose.
			foreach (DataRow xiang in peiZhi.Rows)
			{
				string zhi = ((Control)shuRuKuang[xiang["ShuJuXiangKJM"].ToString().Trim()]).Text.Trim();
				string leiXing = xiang["ShuJuXiangKJLX"].ToString().Trim();
				if (zhi.Length == 0)
				{
					continue;
				}
				try
				{
					if (leiXing.Equals("日期数据类型") && clsRiQiChuLi.RiQiGeShi(zhi, "yyyy-MM-dd") == clsRiQiChuLi.RiQiCuoWu)
					{
						return xiang["ShuJuXiangMing"] + "必须是日期数据";
					}
					if (leiXing.Equals("浮点数据类型"))
					{
						Convert.ToDouble(zhi);
					}
					if (leiXing.Equals("整形数据类型"))
					{
						Convert.ToInt32(zhi);
					}
				}
				catch (Exception)
				{
					return xiang["ShuJuXiangMing"] + (leiXing.Equals("浮点数据类型") ? "必须是浮点数据" : "必须是整形数据");
				}
			}
			return null;
		}

		private void BT_QueDing_Click(object sender, System.EventArgs e)
		{
			string cuoWu = ShuJuJianCe();
			if (cuoWu != null)
			{
				MessageBox.Show(this, cuoWu, "数据合法性检测");
				return;
			}

			// The controller supplies the DataSet; its ShuJu table needs a column for every alias
			// or the assignment below throws.
			DataSet shuJu = kongZhi.ChuangJianShuJuJi();
			DataRow hang = shuJu.Tables["ShuJu"].NewRow();
			foreach (DictionaryEntry xiang in shuRuKuang)
			{
				hang[xiang.Key.ToString()] = ((Control)xiang.Value).Text.Trim();
			}
			shuJu.Tables["ShuJu"].Rows.Add(hang);
			// Nothing catches a submission failure here, so it leaves the click handler with the
			// dialog still open.
			kongZhi.XuQiuTiJiao(shuJu);
			this.Close();
		}

		private void BT_QuXiao_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
