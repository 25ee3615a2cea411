using System;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 在浏览器中登录互联网+便捷退税系统：用户登录后关闭窗口，会话Cookie留在浏览器(WinINet)中
    /// </summary>
    public class WebTssbBrowseForm : Form
    {
        private WebBrowser webBrowser1;
        private Button closeButton;
        private Label label1;

        public WebTssbBrowseForm(string address, string caPassword)
        {
            InitializeComponent();
            // The certificate password is typed into the key's dialog by the caller's timers;
            // here it only tells the user which login to use.
            this.label1.Text = caPassword != "" ? "请使用税务数字证书登录，登录成功后关闭本窗口。" : "请登录，登录成功后关闭本窗口。";
            this.webBrowser1.Navigate(address);
        }

        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.closeButton = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.Height = 24;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Text = "关闭";
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.label1);
            this.Controls.Add(TssbListView.CreateButtons(this.closeButton));
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(960, 640);
            this.Name = "WebTssbBrowseForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "互联网+便捷退税";
            this.ResumeLayout(false);
        }
    }
}
