/*
 * A Windows Forms dialog that adds, edits, deletes or just shows one data-item definition record
 * kept under the store key clsChangLiang.SHUJU_PEIZHIXINXI. The Hashtable constructors fill the
 * controls from an existing record through ChuShiHua and HuoDeShuJu. The single-argument
 * constructor opens an empty add dialog instead. Every save path runs ShuJuJianCe first, then
 * GouZaoShuJu turns the controls back into a Hashtable that is handed to kongZhi.ShuJuWeiHu. The
 * id field, 0 for a new record, decides whether BT_ShanChu adds or deletes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Pritatia.FPMS.Tool;
using Pritatia.FPMS.Xian.KongZhi;
using Pritatia.Tool;

namespace Pritatia.FPMS.Xian.ShiTu
{
	/// <summary>
	/// PeiZhiWeiHuForm 的摘要说明。
	/// </summary>
	public class PeiZhiWeiHuForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox GB_XinXi;
		private System.Windows.Forms.Label LB_ShuJuZu;
		private System.Windows.Forms.Label LB_ShuJuXiangMing;
		private System.Windows.Forms.TextBox TB_ShuJuXiangMing;
		private System.Windows.Forms.Label LB_ShuJuXiangBieMing;
		private System.Windows.Forms.TextBox TB_ShuJuXiangBieMing;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label LB_KongJianLeiXing;
		private System.Windows.Forms.Label LB_ZuiDaShuRuChangDu;
		private System.Windows.Forms.TextBox TB_ZuiDaShuRuChangDu;
		private System.Windows.Forms.CheckBox CB_ZhiDu;
		private System.Windows.Forms.Label LB_XianShiShunXu;
		private System.Windows.Forms.TextBox TB_XianShiShunXu;
		private System.Windows.Forms.Label LB_MoRenZhi;
		private System.Windows.Forms.Button BT_QuXiao;
		private System.Windows.Forms.Button BT_QueDing;
		private System.Windows.Forms.Button BT_ShanChu;
		private System.Windows.Forms.TextBox TB_ShuJuZuLeiXing;
		private System.Windows.Forms.ComboBox CB_KongJianLeiXing;
		private System.Windows.Forms.TextBox TB_ShuJuZuMing;
		private System.Windows.Forms.TextBox TB_MoRenZhi;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Store key passed as the first argument of every ShuJuWeiHu call made by this form.
		/// </summary>
		private string jibenShuJuJian = clsChangLiang.SHUJU_PEIZHIXINXI;
		private string tianjiaMoShi = "数据结构维护/添加数据项";
		private string xiugaiMoShi = "数据结构维护/修改数据项";
		/// <summary>
		/// Stays 0 in add mode; any id of 0 or less makes BT_ShanChu take the add branch rather
		/// than delete.
		/// </summary>
		private int id = 0;
		/// <summary>
		/// These column names serve both as keys read from the incoming record and as keys of the
		/// Hashtable built by GouZaoShuJu.
		/// </summary>
		private string idZFC = "id";
		private string shujuzuKJMZFC = "ShuJuZuKJM";
		private string shujuzuKJLXZFC = "ShuJuZuKJLX";
		private string shujuxiangmingZFC = "ShuJuXiangMing";
		private string shujuxiangKJMZFC = "ShuJuXiangKJM";
		private string shujuxiangKJLXZFC = "ShuJuXiangKJLX";
		private string zuidashuruchangduZFC = "ZuiDaShuRuChangDu";
		private string zhiduZFC = "ZhiDu";
		private string morenzhiZFC = "MoRenZhi";	
		private string xianshishunxuZFC = "XianShiShunXu";
		private string xitongshujuZFC = "XiTongShuJu";
		private clsXianKongZhi kongZhi=null;
/// <summary>
/// Edit mode: controls are editable except those locked for system records.
/// </summary>
public PeiZhiWeiHuForm(clsXianKongZhi KongZhi,Hashtable ShuJu)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			ChuShiHua(KongZhi,ShuJu,false);			
		}

		/// <summary>
		/// With DiaoKan true the record is shown view-only.
		/// </summary>
		public PeiZhiWeiHuForm(clsXianKongZhi KongZhi,Hashtable ShuJu,bool DiaoKan)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			ChuShiHua(KongZhi,ShuJu,DiaoKan);			
		}

		/// <summary>
		/// Add mode; unlike the other constructors it skips ChuShiHua, so id keeps its initial 0.
		/// </summary>
		public PeiZhiWeiHuForm(clsXianKongZhi KongZhi)
		{
			InitializeComponent();
			kongZhi=KongZhi;
			this.Text=tianjiaMoShi;

			// One visible confirm button remains, and since id is 0 its handler takes the add
			// branch.
			BT_QueDing.Visible=false;
			BT_ShanChu.Text="确定";
			
			// GouZaoShuJu maps this text to the group code "XinXiZu".
			this.TB_ShuJuZuMing.Text="信息组";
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
			this.GB_XinXi = new System.Windows.Forms.GroupBox();
			this.TB_ShuJuZuMing = new System.Windows.Forms.TextBox();
			this.TB_MoRenZhi = new System.Windows.Forms.TextBox();
			this.LB_MoRenZhi = new System.Windows.Forms.Label();
			this.TB_XianShiShunXu = new System.Windows.Forms.TextBox();
			this.LB_XianShiShunXu = new System.Windows.Forms.Label();
			this.CB_ZhiDu = new System.Windows.Forms.CheckBox();
			this.TB_ZuiDaShuRuChangDu = new System.Windows.Forms.TextBox();
			this.LB_ZuiDaShuRuChangDu = new System.Windows.Forms.Label();
			this.CB_KongJianLeiXing = new System.Windows.Forms.ComboBox();
			this.LB_KongJianLeiXing = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TB_ShuJuXiangBieMing = new System.Windows.Forms.TextBox();
			this.LB_ShuJuXiangBieMing = new System.Windows.Forms.Label();
			this.TB_ShuJuXiangMing = new System.Windows.Forms.TextBox();
			this.LB_ShuJuXiangMing = new System.Windows.Forms.Label();
			this.LB_ShuJuZu = new System.Windows.Forms.Label();
			this.BT_QuXiao = new System.Windows.Forms.Button();
			this.BT_QueDing = new System.Windows.Forms.Button();
			this.BT_ShanChu = new System.Windows.Forms.Button();
			this.TB_ShuJuZuLeiXing = new System.Windows.Forms.TextBox();
			this.GB_XinXi.SuspendLayout();
			this.SuspendLayout();
			// 
			// GB_XinXi
			// 
			this.GB_XinXi.Controls.Add(this.TB_ShuJuZuMing);
			this.GB_XinXi.Controls.Add(this.TB_MoRenZhi);
			this.GB_XinXi.Controls.Add(this.LB_MoRenZhi);
			this.GB_XinXi.Controls.Add(this.TB_XianShiShunXu);
			this.GB_XinXi.Controls.Add(this.LB_XianShiShunXu);
			this.GB_XinXi.Controls.Add(this.CB_ZhiDu);
			this.GB_XinXi.Controls.Add(this.TB_ZuiDaShuRuChangDu);
			this.GB_XinXi.Controls.Add(this.LB_ZuiDaShuRuChangDu);
			this.GB_XinXi.Controls.Add(this.CB_KongJianLeiXing);
			this.GB_XinXi.Controls.Add(this.LB_KongJianLeiXing);
			this.GB_XinXi.Controls.Add(this.groupBox1);
			this.GB_XinXi.Controls.Add(this.TB_ShuJuXiangBieMing);
			this.GB_XinXi.Controls.Add(this.LB_ShuJuXiangBieMing);
			this.GB_XinXi.Controls.Add(this.TB_ShuJuXiangMing);
			this.GB_XinXi.Controls.Add(this.LB_ShuJuXiangMing);
			this.GB_XinXi.Controls.Add(this.LB_ShuJuZu);
			this.GB_XinXi.Location = new System.Drawing.Point(8, 8);
			this.GB_XinXi.Name = "GB_XinXi";
			this.GB_XinXi.Size = new System.Drawing.Size(456, 184);
			this.GB_XinXi.TabIndex = 0;
			this.GB_XinXi.TabStop = false;
			// 
			// TB_ShuJuZuMing
			// 
			this.TB_ShuJuZuMing.Enabled = false;
			this.TB_ShuJuZuMing.Location = new System.Drawing.Point(72, 16);
			this.TB_ShuJuZuMing.MaxLength = 20;
			this.TB_ShuJuZuMing.Name = "TB_ShuJuZuMing";
			this.TB_ShuJuZuMing.Size = new System.Drawing.Size(136, 21);
			this.TB_ShuJuZuMing.TabIndex = 17;
			this.TB_ShuJuZuMing.Text = "";
			// 
			// TB_MoRenZhi
			// 
			this.TB_MoRenZhi.Location = new System.Drawing.Point(304, 120);
			this.TB_MoRenZhi.MaxLength = 20;
			this.TB_MoRenZhi.Name = "TB_MoRenZhi";
			this.TB_MoRenZhi.Size = new System.Drawing.Size(136, 21);
			this.TB_MoRenZhi.TabIndex = 16;
			this.TB_MoRenZhi.Text = "";
			// 
			// LB_MoRenZhi
			// 
			this.LB_MoRenZhi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_MoRenZhi.Location = new System.Drawing.Point(216, 120);
			this.LB_MoRenZhi.Name = "LB_MoRenZhi";
			this.LB_MoRenZhi.Size = new System.Drawing.Size(88, 21);
			this.LB_MoRenZhi.TabIndex = 15;
			this.LB_MoRenZhi.Text = "默认值";
			this.LB_MoRenZhi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TB_XianShiShunXu
			// 
			this.TB_XianShiShunXu.Location = new System.Drawing.Point(72, 120);
			this.TB_XianShiShunXu.MaxLength = 20;
			this.TB_XianShiShunXu.Name = "TB_XianShiShunXu";
			this.TB_XianShiShunXu.Size = new System.Drawing.Size(136, 21);
			this.TB_XianShiShunXu.TabIndex = 14;
			this.TB_XianShiShunXu.Text = "";
			// 
			// LB_XianShiShunXu
			// 
			this.LB_XianShiShunXu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_XianShiShunXu.Location = new System.Drawing.Point(8, 120);
			this.LB_XianShiShunXu.Name = "LB_XianShiShunXu";
			this.LB_XianShiShunXu.Size = new System.Drawing.Size(64, 21);
			this.LB_XianShiShunXu.TabIndex = 13;
			this.LB_XianShiShunXu.Text = "显示顺序";
			this.LB_XianShiShunXu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CB_ZhiDu
			// 
			this.CB_ZhiDu.Location = new System.Drawing.Point(16, 152);
			this.CB_ZhiDu.Name = "CB_ZhiDu";
			this.CB_ZhiDu.TabIndex = 12;
			this.CB_ZhiDu.Text = "是否只读";
			// 
			// TB_ZuiDaShuRuChangDu
			// 
			this.TB_ZuiDaShuRuChangDu.Location = new System.Drawing.Point(304, 88);
			this.TB_ZuiDaShuRuChangDu.MaxLength = 20;
			this.TB_ZuiDaShuRuChangDu.Name = "TB_ZuiDaShuRuChangDu";
			this.TB_ZuiDaShuRuChangDu.Size = new System.Drawing.Size(136, 21);
			this.TB_ZuiDaShuRuChangDu.TabIndex = 11;
			this.TB_ZuiDaShuRuChangDu.Text = "";
			// 
			// LB_ZuiDaShuRuChangDu
			// 
			this.LB_ZuiDaShuRuChangDu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_ZuiDaShuRuChangDu.Location = new System.Drawing.Point(216, 88);
			this.LB_ZuiDaShuRuChangDu.Name = "LB_ZuiDaShuRuChangDu";
			this.LB_ZuiDaShuRuChangDu.Size = new System.Drawing.Size(88, 21);
			this.LB_ZuiDaShuRuChangDu.TabIndex = 10;
			this.LB_ZuiDaShuRuChangDu.Text = "最大输入长度";
			this.LB_ZuiDaShuRuChangDu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CB_KongJianLeiXing
			// 
			this.CB_KongJianLeiXing.ItemHeight = 12;
			this.CB_KongJianLeiXing.Items.AddRange(new object[] {
																	"字符数据类型",
																	"日期数据类型",
																	"浮点数据类型",
																	"整形数据类型"});
			this.CB_KongJianLeiXing.Location = new System.Drawing.Point(72, 88);
			this.CB_KongJianLeiXing.Name = "CB_KongJianLeiXing";
			this.CB_KongJianLeiXing.Size = new System.Drawing.Size(136, 20);
			this.CB_KongJianLeiXing.TabIndex = 9;
			this.CB_KongJianLeiXing.SelectedValueChanged += new System.EventHandler(this.CB_KongJianLeiXing_SelectedValueChanged);
			// 
			// LB_KongJianLeiXing
			// 
			this.LB_KongJianLeiXing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_KongJianLeiXing.Location = new System.Drawing.Point(8, 88);
			this.LB_KongJianLeiXing.Name = "LB_KongJianLeiXing";
			this.LB_KongJianLeiXing.Size = new System.Drawing.Size(64, 21);
			this.LB_KongJianLeiXing.TabIndex = 8;
			this.LB_KongJianLeiXing.Text = "控件类型";
			this.LB_KongJianLeiXing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 8);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			// 
			// TB_ShuJuXiangBieMing
			// 
			this.TB_ShuJuXiangBieMing.Location = new System.Drawing.Point(304, 56);
			this.TB_ShuJuXiangBieMing.MaxLength = 20;
			this.TB_ShuJuXiangBieMing.Name = "TB_ShuJuXiangBieMing";
			this.TB_ShuJuXiangBieMing.Size = new System.Drawing.Size(136, 21);
			this.TB_ShuJuXiangBieMing.TabIndex = 6;
			this.TB_ShuJuXiangBieMing.Text = "";
			// 
			// LB_ShuJuXiangBieMing
			// 
			this.LB_ShuJuXiangBieMing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_ShuJuXiangBieMing.Location = new System.Drawing.Point(216, 56);
			this.LB_ShuJuXiangBieMing.Name = "LB_ShuJuXiangBieMing";
			this.LB_ShuJuXiangBieMing.Size = new System.Drawing.Size(88, 21);
			this.LB_ShuJuXiangBieMing.TabIndex = 5;
			this.LB_ShuJuXiangBieMing.Text = "数据项别名";
			this.LB_ShuJuXiangBieMing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TB_ShuJuXiangMing
			// 
			this.TB_ShuJuXiangMing.Location = new System.Drawing.Point(72, 56);
			this.TB_ShuJuXiangMing.MaxLength = 20;
			this.TB_ShuJuXiangMing.Name = "TB_ShuJuXiangMing";
			this.TB_ShuJuXiangMing.Size = new System.Drawing.Size(136, 21);
			this.TB_ShuJuXiangMing.TabIndex = 4;
			this.TB_ShuJuXiangMing.Text = "";
			// 
			// LB_ShuJuXiangMing
			// 
			this.LB_ShuJuXiangMing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_ShuJuXiangMing.Location = new System.Drawing.Point(8, 56);
			this.LB_ShuJuXiangMing.Name = "LB_ShuJuXiangMing";
			this.LB_ShuJuXiangMing.Size = new System.Drawing.Size(64, 21);
			this.LB_ShuJuXiangMing.TabIndex = 3;
			this.LB_ShuJuXiangMing.Text = "数据项名";
			this.LB_ShuJuXiangMing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LB_ShuJuZu
			// 
			this.LB_ShuJuZu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.LB_ShuJuZu.Location = new System.Drawing.Point(8, 16);
			this.LB_ShuJuZu.Name = "LB_ShuJuZu";
			this.LB_ShuJuZu.Size = new System.Drawing.Size(64, 21);
			this.LB_ShuJuZu.TabIndex = 1;
			this.LB_ShuJuZu.Text = "数据组";
			this.LB_ShuJuZu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BT_QuXiao
			// 
			this.BT_QuXiao.Location = new System.Drawing.Point(376, 200);
			this.BT_QuXiao.Name = "BT_QuXiao";
			this.BT_QuXiao.TabIndex = 10;
			this.BT_QuXiao.Text = "取消";
			this.BT_QuXiao.Click += new System.EventHandler(this.BT_QuXiao_Click);
			// 
			// BT_QueDing
			// 
			this.BT_QueDing.Location = new System.Drawing.Point(216, 200);
			this.BT_QueDing.Name = "BT_QueDing";
			this.BT_QueDing.Size = new System.Drawing.Size(72, 23);
			this.BT_QueDing.TabIndex = 9;
			this.BT_QueDing.Text = "确定";
			this.BT_QueDing.Click += new System.EventHandler(this.BT_QueDing_Click);
			// 
			// BT_ShanChu
			// 
			this.BT_ShanChu.Location = new System.Drawing.Point(296, 200);
			this.BT_ShanChu.Name = "BT_ShanChu";
			this.BT_ShanChu.TabIndex = 8;
			this.BT_ShanChu.Text = "删除";
			this.BT_ShanChu.Click += new System.EventHandler(this.BT_ShanChu_Click);
			// 
			// TB_ShuJuZuLeiXing
			// 
			this.TB_ShuJuZuLeiXing.Location = new System.Drawing.Point(72, 88);
			this.TB_ShuJuZuLeiXing.MaxLength = 20;
			this.TB_ShuJuZuLeiXing.Name = "TB_ShuJuZuLeiXing";
			this.TB_ShuJuZuLeiXing.Size = new System.Drawing.Size(136, 21);
			this.TB_ShuJuZuLeiXing.TabIndex = 17;
			this.TB_ShuJuZuLeiXing.Text = "";
			// 
			// PeiZhiWeiHuForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(472, 229);
			this.Controls.Add(this.BT_QuXiao);
			this.Controls.Add(this.BT_QueDing);
			this.Controls.Add(this.BT_ShanChu);
			this.Controls.Add(this.GB_XinXi);
			this.Location = new System.Drawing.Point(450, 400);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(480, 256);
			this.MinimumSize = new System.Drawing.Size(480, 256);
			this.Name = "PeiZhiWeiHuForm";
			this.GB_XinXi.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns null when the key is absent; otherwise walks the table until the enumerator's
		/// key equals ShuJuJian and returns that entry's value as text, so the loop always stops on
		/// a match.
		/// </summary>
		private string HuoDeShuJu(Hashtable ShuJu,string ShuJuJian)
		{
			if(!ShuJu.ContainsKey(ShuJuJian))
			{
				return null;
			}

			IDictionaryEnumerator enu=ShuJu.GetEnumerator();
			while(enu.MoveNext())
			{
				if(enu.Key.Equals(ShuJuJian))
				{
					break;
				}
			}

			return enu.Value.ToString();
		}

		/// <summary>
		/// Checks run in order and the first failure throws; the outer catch shows that message and
		/// returns false, so callers only need to test the result.
		/// </summary>
		private bool ShuJuJianCe()
		{
			try
			{
				if(TB_ShuJuXiangMing.Text.Length==0)
				{
					throw new Exception("数据项名称不能为空");
				}

				if(TB_ShuJuXiangBieMing.Text.Length==0)
				{
					throw new Exception("数据项别名不能为空");
				}
				
				// An alias of only spaces trims to an empty string, so Substring throws here and
				// the outer catch reports that exception's message.
				string BieMing=TB_ShuJuXiangBieMing.Text.Trim().Substring(0,1);
				bool Shi=false;
				// Shi becomes true only when the first character does not parse as a number, e.g.
				// "a1" passes while "1a" is rejected.
				try
				{
					Convert.ToDouble(BieMing);
				}
				catch(Exception)
				{
					Shi=true;
				}
				if(!Shi)
				{
					throw new Exception("数据项别名必须以字符开头");
				}

				  if(this.CB_KongJianLeiXing.Text.Length==0)
				{
					throw new Exception("数据项控件类型不能为空");
				}
				if(this.TB_ZuiDaShuRuChangDu.Text.Length==0)
				{
					throw new Exception("最大输入长度不能为空");
				}

				try
				{
					// Int16 parsing also rejects values outside -32768..32767, e.g. "40000".
					System.Convert.ToInt16(TB_ZuiDaShuRuChangDu.Text);
				}
				catch(Exception)
				{
					throw new Exception("最大输入长度必须为整形数据");
				}

				if(this.TB_XianShiShunXu.Text.Length==0)
				{
					throw new Exception("显示顺序不能为空");
				}

				try
				{
					System.Convert.ToInt16(TB_XianShiShunXu.Text);
				}
				catch(Exception)
				{
					throw new Exception("显示顺序必须为整形数据");
				}

				string LeiXing=this.CB_KongJianLeiXing.Text;
				string MoRenZhi=this.TB_MoRenZhi.Text.Trim();
				// An empty default value returns true at once; a type equal to none of the three
				// constants accepts any default text.
				if(LeiXing.Length>0)
				{
					try
					{
						if(MoRenZhi.Length<=0)
						{
							return true;
						}
						if(LeiXing.Equals(clsChangLiang.SHUJU_LEIXING_RIQI))
						{
							try
							{
								Convert.ToDateTime(MoRenZhi);
							}
							catch(Exception)
							{
								throw new Exception("默认值日期数据错误");
							}
						}

						if(LeiXing.Equals(clsChangLiang.SHUJU_LEIXING_FUDIAN))
						{
							try
							{
								Convert.ToSingle(MoRenZhi);
							}
							catch(Exception)
							{
								throw new Exception("默认值浮点错误");
							}
						}

						if(LeiXing.Equals(clsChangLiang.SHUJU_LEIXING_ZHENGXING))
						{
							try
							{
								Convert.ToInt32(MoRenZhi);
							}
							catch(Exception)
							{
								throw new Exception("默认值整形错误");
							}
						}
					}
					catch(Exception ex)
					{
						// Passes the typed error on to the outer catch, which displays it.
						throw ex;
					}
				}	
			}
			catch(Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(this,ex.Message,"数据合法性检测");
				return false;
			}
			return true;
		}

		private void ChuShiHua(clsXianKongZhi KongZhi,Hashtable ShuJu,bool DiaoKan)
		{
			// Controls must exist before the record's values are written into them.
			InitializeComponent();
			kongZhi=KongZhi;

			this.Text=xiugaiMoShi;
			// A missing id comes back null, which Convert.ToInt32 turns into 0, so such a record
			// behaves like a new one.
			id=Convert.ToInt32(HuoDeShuJu(ShuJu,idZFC));
			this.TB_ShuJuXiangMing.Text=HuoDeShuJu(ShuJu,shujuxiangmingZFC);
			this.TB_ShuJuXiangBieMing.Text=HuoDeShuJu(ShuJu,shujuxiangKJMZFC);
			this.TB_ZuiDaShuRuChangDu.Text=HuoDeShuJu(ShuJu,zuidashuruchangduZFC);
			this.TB_XianShiShunXu.Text=HuoDeShuJu(ShuJu,xianshishunxuZFC);
			this.TB_MoRenZhi.Text=HuoDeShuJu(ShuJu,morenzhiZFC);

			this.CB_KongJianLeiXing.Text=HuoDeShuJu(ShuJu,shujuxiangKJLXZFC);
			
			string ShuJuZuKJM=HuoDeShuJu(ShuJu,shujuzuKJMZFC);
			// Any code other than "XinXiZu" is shown as 反馈组; GouZaoShuJu maps the text back to a
			// code.
			if(ShuJuZuKJM.Equals("XinXiZu"))
			{
				this.TB_ShuJuZuMing.Text="信息组";
			}
			else
			{
				this.TB_ShuJuZuMing.Text="反馈组";
			}
			this.TB_ShuJuZuLeiXing.Text=HuoDeShuJu(ShuJu,shujuzuKJLXZFC);
			string ZhiDu=HuoDeShuJu(ShuJu,zhiduZFC);
			// Only an exact "Y" checks the box.
			if(ZhiDu.Equals("Y"))
			{
				CB_ZhiDu.Checked=true;
			}
			else
			{
				CB_ZhiDu.Checked=false;
			}

			// System records lock the name, alias, type, read-only flag and delete button, yet max
			// length, order and default stay editable.
			string XiTongShuJu=HuoDeShuJu(ShuJu,xitongshujuZFC);
			if(XiTongShuJu.Equals("Y"))
			{
				this.CB_KongJianLeiXing.Enabled=false;
				this.TB_ShuJuXiangMing.Enabled=false;
				this.TB_ShuJuXiangBieMing.Enabled=false;
				this.CB_ZhiDu.Enabled=false;
				this.BT_ShanChu.Enabled=false;
			}
			// View-only: every input is disabled and both action buttons hidden, leaving only
			// cancel.
			if(DiaoKan)
			{
				this.TB_ShuJuZuMing.Enabled=false;
				this.TB_ShuJuXiangMing.Enabled=false;
				this.TB_ShuJuXiangBieMing.Enabled=false;
				this.TB_ShuJuZuLeiXing.Enabled=false;
				this.TB_MoRenZhi.Enabled=false;
				this.TB_XianShiShunXu.Enabled=false;
				this.TB_ZuiDaShuRuChangDu.Enabled=false;
				this.CB_KongJianLeiXing.Enabled=false;
				this.CB_ZhiDu.Enabled=false;
				this.BT_ShanChu.Visible=false;
				this.BT_QueDing.Visible=false;
			}
		}

		/// <summary>
		/// Sends the whole record as a modify request; on failure the error is logged, and
		/// answering No closes the form while Yes keeps it open for another try.
		/// </summary>
		private void BT_QueDing_Click(object sender, System.EventArgs e)
		{
			if(!ShuJuJianCe())
			{
				return;
			}
		
			try
			{
				kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_XIUGAI,idZFC,GouZaoShuJu());
				this.Close();
			}
			catch(Exception ex)
			{
				clsRiZhiChuLi.JiLuRiZhi(ex.Message);
				if(DialogResult.No==MessageBox.Show(this,"出现错误，你是否继续操作！参考日志，获得该错误的详细信息","提示信息",MessageBoxButtons.YesNo))
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// An existing record is confirmed before deletion, and validation still runs even on the
		/// delete path.
		/// </summary>
		private void BT_ShanChu_Click(object sender, System.EventArgs e)
		{
			if(id>0)
			{
				if(DialogResult.Yes!=MessageBox.Show(this,"确认删除本条数据?","提示信息",MessageBoxButtons.YesNo))
				{
					return;
				}
			}

			if(!ShuJuJianCe())
			{
				return;
			}
		
			try
			{
				if(id<=0)
				{
					kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_TIANJIA,idZFC,true,GouZaoShuJu());
				}
				else
				{
					kongZhi.ShuJuWeiHu(jibenShuJuJian,clsChangLiang.SHUJU_SHANCHU,idZFC,GouZaoShuJu());
				}
				this.Close();
			}
			catch(Exception ex)
			{
				clsRiZhiChuLi.JiLuRiZhi(ex.Message);
				// Answering Yes keeps the form open; No closes it.
				if(DialogResult.Yes!=MessageBox.Show(this,"出现错误，你是否继续操作！参考日志，获得该错误的详细信息","提示信息",MessageBoxButtons.YesNo))
				{
					this.Close();
				}
			}
		}

		private void BT_QuXiao_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private Hashtable GouZaoShuJu()
		{
			Hashtable JieGuo=new Hashtable();

			// New records carry "0".
			JieGuo.Add(idZFC,Convert.ToString(id));

			string ShuJuZuKJM="XinXiZu";
			if(this.TB_ShuJuZuMing.Text.Equals("反馈组"))
			{
				ShuJuZuKJM="FanKuiZu";
			}

			JieGuo.Add(shujuzuKJMZFC,ShuJuZuKJM);
			// The group type is always sent as "GB", whatever TB_ShuJuZuLeiXing shows.
			JieGuo.Add(shujuzuKJLXZFC,"GB");
			JieGuo.Add(shujuxiangmingZFC,this.TB_ShuJuXiangMing.Text);
			JieGuo.Add(shujuxiangKJMZFC,this.TB_ShuJuXiangBieMing.Text);
			JieGuo.Add(shujuxiangKJLXZFC,this.CB_KongJianLeiXing.Text);
			JieGuo.Add(zuidashuruchangduZFC,this.TB_ZuiDaShuRuChangDu.Text);
			JieGuo.Add(xianshishunxuZFC,this.TB_XianShiShunXu.Text);
			JieGuo.Add(morenzhiZFC,this.TB_MoRenZhi.Text);
			
			// Encoded as "Y"/"N", the same form ChuShiHua reads back.
			string Zhi="N";
			if(CB_ZhiDu.Checked)
			{
				Zhi="Y";
			}
			JieGuo.Add(zhiduZFC,Zhi);

			return JieGuo;
		}

		/// <summary>
		/// The date type forces a length of 10 and locks the box; other types unlock it but keep
		/// its current text, and an empty selection changes nothing.
		/// </summary>
		private void CB_KongJianLeiXing_SelectedValueChanged(object sender, System.EventArgs e)
		{
			string ZhiJian=this.CB_KongJianLeiXing.Text.Trim();
			if(ZhiJian.Length>0)
			{
				if(ZhiJian.Equals(clsChangLiang.SHUJU_LEIXING_RIQI))
				{
					this.TB_ZuiDaShuRuChangDu.Text="10";
					this.TB_ZuiDaShuRuChangDu.Enabled=false;
				}
				else
				{
					this.TB_ZuiDaShuRuChangDu.Enabled=true;
				}
			}
		}
	}
}
