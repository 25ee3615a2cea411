using System;
using System.Windows.Forms;
using Belsadex.Service;

namespace TaxRefundTools
{
	/// <summary>
	/// 主窗口：保存登录结果，从“功能”菜单打开本程序的各个窗口。
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private LoginResult loginResult;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem FunctionMenuItem;

		public MainForm(LoginResult loginResult)
		{
			InitializeComponent();
			this.loginResult = loginResult;
			this.Text = "出口退税申报辅助系统[" + loginResult.RegCode + "]";

			string cpcode = loginResult.RegCode;
			VersionType versionType = loginResult.VersionType;
			AddMenuItem("生成预申报数据", delegate { return new MakeYsDataForm(cpcode, versionType); });
			AddMenuItem("系统数据同步", delegate { return new DatabaseSyncForm(cpcode, versionType); });
			AddMenuItem("代理费批量导入", delegate { return new AgentImportForm(loginResult); });
			AddMenuItem("代理费维护", delegate { return new AgentFeeEditForm(loginResult); });
			AddMenuItem("收费标准设置", delegate { return new FeeEditForm(loginResult); });
			AddMenuItem("浙江省电子税务局服务授权", delegate { return new WebNorroTorForm(); });
		}

		public LoginResult LoginResult
		{
			get { return this.loginResult; }
		}

		private void AddMenuItem(string text, Func<Form> createForm)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text);
			item.Click += delegate
			{
				try
				{
					Form form = createForm();
					if(form.FormBorderStyle == FormBorderStyle.Sizable)
					{
						form.MdiParent = this;
						form.WindowState = FormWindowState.Maximized;
						form.Show();
					}
					else form.ShowDialog(this);
				}
				catch(Exception ex)
				{
					MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			};
			FunctionMenuItem.DropDownItems.Add(item);
		}

		private void InitializeComponent()
		{
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.FunctionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.Items.Add(this.FunctionMenuItem);
			this.FunctionMenuItem.Text = "功能(&F)";
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this.menuStrip1);
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}
	}
}
