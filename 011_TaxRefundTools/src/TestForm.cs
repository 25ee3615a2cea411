using System;
using System.Windows.Forms;

namespace TaxRefundTools
{
	/// <summary>
	/// 登录窗口隐藏按钮 button1 打开的测试窗口。
	/// </summary>
	public class TestForm : System.Windows.Forms.Form
	{
		public TestForm()
		{
			this.ClientSize = new System.Drawing.Size(300, 200);
			this.Name = "TestForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TestForm";
		}
	}
}
