/*
 * Sets up a fixed-size About window holding a single label with the system name and the
 * township-level edition; beyond designer setup it only releases its component container on
 * dispose.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pritatia.FPMS.Xiang.ShiTu
{
	public class GuanYuForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LB_XiTong;
		private System.ComponentModel.Container components = null;

		public GuanYuForm()
		{
			//
			// Windows 窗体设计支持所必需的
			//
			InitializeComponent();
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.components = new System.ComponentModel.Container();
			this.LB_XiTong = new System.Windows.Forms.Label();
			this.LB_XiTong.Location = new System.Drawing.Point(16, 24);
			this.LB_XiTong.Size = new System.Drawing.Size(260, 48);
			this.LB_XiTong.Text = "人口和计划生育管理信息系统 (FPMS)\n乡级系统";
			this.Controls.Add(this.LB_XiTong);
			this.Size = new System.Drawing.Size(300,150);
			this.Text = "关于";
		}
		#endregion
		
	}
}
