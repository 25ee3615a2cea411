using System;
using System.Windows.Forms;
using Belsadex.Service;
using Belsadex.Common;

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
			AddMenuItem("申报数据传递", delegate { return new WMCDBrowseForm(cpcode, versionType); });
			AddMenuItem("报关单管理", delegate { return new BgdBrowseForm(cpcode, versionType); });
			AddMenuItem("专用发票管理", delegate { return new ZyfpBrowseForm(cpcode, versionType); });
			AddMenuItem("收齐前期数据维护", delegate { return new QqsqForm(cpcode, versionType); });
			AddMenuItem("补报关单数据维护", delegate { return new BBgdForm(cpcode); });
			AddMenuItem("出口货物申报数据维护", delegate { return new HwckForm(cpcode, versionType); });
			AddMenuItem("出口货物申报数据导入", delegate { return new HwckImportForm(cpcode); });
			AddMenuItem("已核销出口报关单调整数据导入", delegate { return new JlckImportForm(cpcode, versionType); });
			AddMenuItem("无电子信息数据维护", delegate { return new DzxxUploadForm(cpcode); });
			AddMenuItem("添加发票函调信息", delegate
			{
				Server serverobj = new Server(cpcode);
				return new FphdEditForm(cpcode, serverobj.GetYSWebPage(), serverobj.GetCAPassword());
			});
			foreach (string functionName in new string[] { "反馈信息处理", "批量初始化", "数据优化", "更新申报系统", "更新申报系统补丁", "更新基本信息", "重置基本信息", "重置数字签名配置", "更新商品代码库", "申报系统数据备份" })
			{
				string name = functionName;
				AddMenuItem(name, delegate
				{
					// the batch jobs run over the agent's companies
					QyxxBatchProcessForm form = new QyxxBatchProcessForm(loginResult, name);
					foreach (System.Data.DataRow row in new Server(cpcode).GetAllQyxx("").Rows) form.AddItem(row);
					return form;
				});
			}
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
					else using (form) form.ShowDialog(this);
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
