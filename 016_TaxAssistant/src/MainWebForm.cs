/*
 * Hosts an embedded browser that fills the window and loads a service page. The page's query
 * string carries the current registration code, a second code and an access token. Navigations
 * from the page whose URL contains '*' are turned into local commands. The constructor and
 * ChangeLogin both take regcode, cpcode and versionType from a LoginResult and then load the page,
 * so the page always reflects the latest login. RunFunction maps each command text to a modal
 * dialog for the current login, a login switch, an updater launch or closing the window, and
 * closing always asks for confirmation first.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.Security;
using Belsadex.Business;
using Belsadex.Common;
using System.Diagnostics;
using Belsadex.Service;
using System.IO;
using Belsadex.Tssb;
using Newtonsoft.Json;
using JalteRel.API;
using InvoiceAssistant.Business;
namespace TaxAssistant
{
    public class MainWebForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed to ChangePassword and the browse dialogs, and replaced whenever ChangeLogin
        /// succeeds.
        /// </summary>
        private LoginResult loginResult;
        //当前功能版本
        private VersionType versionType;
        private WebBrowser webBrowser1;
        private string defaultUrl = "HTTP://www.taxservice.example:8558/TaxAssistantService/TaxAssistantDefault.aspx";
        /// <summary>
        /// When left empty, LocationUrl builds the address from defaultUrl instead.
        /// </summary>
        private string url = "";
        /// <summary>
        /// regcode always equals the login's RegCode, while cpcode is the same value except for the
        /// TaxFree and OverseaDeclaration versions, where it stays empty.
        /// </summary>
        private string regcode = "";
        private string cpcode = "";
        private System.ComponentModel.IContainer components = null;


        public MainWebForm(LoginResult loginResult)
        {
            InitializeComponent();
            string str = "";
            // For example, a TaxFree login with RegCode "A1" gives regcode "A1" but cpcode "", so
            // the page receives an empty cpcode parameter.
            if (loginResult.VersionType != VersionType.TaxFree && loginResult.VersionType != VersionType.OverseaDeclaration)
                str = loginResult.RegCode;
            this.cpcode = str;
            this.regcode = loginResult.RegCode;
            this.versionType = loginResult.VersionType;

            this.loginResult = loginResult;

            // The title shows the registered name followed by the code in parentheses so the
            // active account stays visible.
            this.Text = string.Format("易特助手【当前用户信息：{0}({1})】", loginResult.RegName, loginResult.RegCode);

        }
        #region 功能函数

        private void LocationUrl()
        {
            try
            {
                // Any exception from building the Uri or assigning it is swallowed, so a bad
                // address leaves the browser where it was and shows no message.
                if(url=="")
                    webBrowser1.Url = new Uri(defaultUrl + "?regcode=" + regcode + "&cpcode=" + cpcode + "&accessKey=YOUR_ACCESS_KEY&accessToken=" + Server.AccessToken);
                else
                    webBrowser1.Url = new Uri(url + "?regcode=" + regcode + "&cpcode=" + cpcode + "&accessKey=YOUR_ACCESS_KEY&accessToken=" + Server.AccessToken);
            }
            catch
            {

            }

        }
        /// <summary>
        /// ChangeLogin also calls this with null arguments to reload the page, so it must not use
        /// sender or e.
        /// </summary>
        private void MainWebForm_Load(object sender, System.EventArgs e)
        {
            LocationUrl();
        }

        private void MainWebForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close path, including the exit command's Close call; answering No
            // cancels the close and keeps the window open.
            if(MessageBox.Show( this,"确定要退出系统？","询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.No)
            {
                e.Cancel=true;
            }
        }
        /// <summary>
        /// If the login dialog is cancelled, all codes, the title and the page stay as they were;
        /// the dialog is disposed in both cases.
        /// </summary>
        private void ChangeLogin()
        {
            LoginForm lf = new LoginForm();
            if (lf.ShowDialog(this) == DialogResult.OK)
            {
                #region 刷新当前用户企业

                {
                    this.loginResult = lf.LoginResult;
                    //默认的单证单证版本
                    string str = "";
                    if (loginResult.VersionType != VersionType.TaxFree && loginResult.VersionType != VersionType.OverseaDeclaration)
                        str = loginResult.RegCode;
                    this.cpcode = str;
                    this.regcode = loginResult.RegCode;
                    this.versionType = loginResult.VersionType;

                    this.Text = string.Format("易特助手【当前用户信息：{0}({1})】", loginResult.RegName, loginResult.RegCode);
                    // Reloads the page so the query string carries the new codes and the current
                    // token.
                    MainWebForm_Load(null, null);
                }

                #endregion
            }
            lf.Dispose();
        }
        private void ChangePassword()
        {
            ChangePasswordForm cpf = new ChangePasswordForm(loginResult);
            // The using block disposes the dialog once the modal call returns.
            using (cpf) cpf.ShowDialog(this);
        }

        /// <summary>
        /// Each browse dialog receives the current RegCode and VersionType and is shown modally,
        /// and any exception from creating or showing it appears as an error message box instead of
        /// escaping the navigation handler.
        /// </summary>
        private void ShowBgdBrowseForm()
        {
            try
            {
                BgdBrowseForm fm = new BgdBrowseForm(loginResult.RegCode,loginResult.VersionType);
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void ShowCloudDocumentBrowseForm()
        {
            try
            {
                CloudDocumentBrowseForm fm = new CloudDocumentBrowseForm(loginResult.RegCode,loginResult.VersionType);
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void ShowZyfpRzBrowseForm()
        {
            try
            {
                // Unlike the plain browse dialogs, this one and the ledger and filing dialogs take
                // this window's icon and open maximized.
                InvoiceAssistant.Business.ZyfpAuthenticationForm fm = new ZyfpAuthenticationForm(loginResult.RegCode,loginResult.VersionType);
                fm.Icon = this.Icon;
                fm.WindowState = FormWindowState.Maximized;
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowBgdTzBrowseForm()
        {
            try
            {
                BgdTzBrowseForm fm = new BgdTzBrowseForm(loginResult.RegCode, loginResult.VersionType) { Name = "出口退税台账管理" };
                fm.Icon = this.Icon;
                fm.WindowState = FormWindowState.Maximized;
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowDzbaBrowseForm()
        {
            try
            {
                DzbaBrowseForm fm = new DzbaBrowseForm(loginResult.RegCode,loginResult.VersionType);
                fm.Icon = this.Icon;
                fm.WindowState=FormWindowState.Maximized ;
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Used for page commands that carry a period and batch after '=', which RunFunction parses
        /// out before calling here.
        /// </summary>
        private void ShowDzbaBrowseForm(string sb_ym,string sb_pc)
        {
            try
            {
                DzbaBrowseForm fm = new DzbaBrowseForm(loginResult.RegCode, loginResult.VersionType, sb_ym, sb_pc);
                fm.Icon = this.Icon;
                fm.WindowState = FormWindowState.Maximized;
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void ShowSetupForm()
        {
            try
            {
                // Receives cpcode, not regcode, so for TaxFree and OverseaDeclaration logins the
                // setup dialog gets an empty code.
                SetupForm fm = new SetupForm(cpcode);
                using (fm) fm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Starts update.exe from the application folder only if it exists; this window neither
        /// waits for it nor closes.
        /// </summary>
        private void UpdateSoft()
        {
            string strStartPath = Application.StartupPath;
            if (!strStartPath.EndsWith("\\"))
                strStartPath += "\\";
            if (File.Exists(strStartPath + "update.exe"))
                System.Diagnostics.Process.Start(strStartPath + "update.exe");
        }
        /// <summary>
        /// functionName is the text after the first '*' in a navigation URL; an unmatched name that
        /// does not begin with the filing prefix is ignored.
        /// </summary>
        private void RunFunction(string functionName)
        {
            switch (functionName)
            {
                case "切换企业":
                    ChangeLogin();
                    break;
                case "退出系统":
                    this.Close();
                    break;
                case "软件升级":
                    UpdateSoft();
                    break;
                case "修改密码":
                    ChangePassword();
                    break;
                case "系统设置":
                    ShowSetupForm();
                    break;
                case "报关单管理":
                    ShowBgdBrowseForm();
                    break;
                case "单证备案":
                    ShowDzbaBrowseForm();
                    break;
                case "发票认证":
                    ShowZyfpRzBrowseForm();
                    break;
                case "云单证管理":
                    ShowCloudDocumentBrowseForm();
                    break;
                case "报关单台账":
                    ShowBgdTzBrowseForm();
                    break;
                default:
                    // Example: "单证备案=123456789" gives strTmp "123456789", sb_ym "123456" and sb_pc
                    // "789", while "单证备案=123456" leaves sb_pc empty; without '=' nothing opens.
                    if (functionName.Length >= 4 && functionName.Substring(0, 4) == "单证备案")
                    {
                        string strTmp = "";
                        string sb_ym = "";
                        string sb_pc = "";
                        if (functionName.IndexOf('=') >= 0)
                        {
                            strTmp = functionName.Substring(functionName.IndexOf('=') + 1);
                            sb_ym = strTmp.Substring(0, 6);
                            if (strTmp.Length > 6)
                                sb_pc = strTmp.Substring(6);
                            ShowDzbaBrowseForm(sb_ym, sb_pc);
                        }
                    }
                    break;
            }
        }
        #endregion

        #region 界面事件
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Every URL containing '*' is cancelled, so the browser never navigates there and only
            // the local command runs.
            if (e.Url.ToString().IndexOf('*') >= 0)
            {
                e.Cancel = true;
                RunFunction(e.Url.ToString().Substring(e.Url.ToString().IndexOf('*') + 1));
                return;
            }
        }

        #endregion

        #region 窗体设计器生成的代码
        /// 清理所有正在使用的资源。
        ///
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; it is disposed only on explicit
            // disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        ///
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWebForm));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(888, 556);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // MainWebForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(888, 556);
            this.Controls.Add(this.webBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainWebForm";
            this.Text = "易特助手";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWebForm_FormClosing);
            this.Load += new System.EventHandler(this.MainWebForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
