/*
 * An empty 300 by 300 Windows form with only the designer's component container and a caption.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pritatia.FPMS.Xiang.ShiTu
{
	public class BangZhuForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;

		public BangZhuForm()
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
			// The container is released only on an explicit Dispose call, not when disposing is
			// false.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs in both cases so the base Form always releases its own handles.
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
			this.Size = new System.Drawing.Size(300,300);
			this.Text = "clsBangZhuForm";
		}
		#endregion
		
	}
}
