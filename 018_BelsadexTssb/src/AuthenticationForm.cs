//功  能：标识企业身份验证表单
//创建时间：2014.7.28

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    public partial class AuthenticationForm : Form
    {
        /// <summary>
        /// Signature matching LogAppendMethod, so the worker thread can hand it to Control.Invoke
        /// and have the append run on the thread that owns the log box.
        /// </summary>
        public delegate void LogAppendDelegate(Color color, string text);
        /// <summary>
        /// Keeps the enterprise code and the credentials in fields for the login steps. The Server
        /// object is built from the same enterprise code and is later used to get the e-tax web
        /// page and to store session cookies.
        /// </summary>
        public AuthenticationForm(string cpcode,string nsrsbh, string bsyUserName, string bsyPassword, string caPassword, string chinaPortCAPassword)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            this.CAPassword = caPassword;
            this.Nsrsbh = nsrsbh;
            this.BsyUserName = bsyUserName;
            this.BsyPassword = bsyPassword;
            this.ChinaPortCAPassword = chinaPortCAPassword;

            this.serverobj = new Belsadex.Common.Server(cpcode);
        }

        /// <summary>
        /// 颜色消息
        /// </summary>
        /// <param name="color">color to be show</param>
        /// <param name="text">text to append</param>
        public void LogAppendMethod(Color color, string text)
        {
            // Keeps the log box read-only, so only this method adds text to it.
            if(!this.logRichTextBox.ReadOnly)  this.logRichTextBox.ReadOnly = true;
            // Puts the caret at the end with an empty selection, so the colour set below applies
            // to the text appended after it.
            this.logRichTextBox.Select(this.logRichTextBox.Text.Length, 0);
            this.logRichTextBox.Focus();
            this.logRichTextBox.SelectionColor = color;
            this.logRichTextBox.AppendText(text);
            this.logRichTextBox.AppendText("\n");
        }

        /// <summary>
        /// Called from the background worker. Invoke marshals the append onto the UI thread and
        /// waits for it, and the text gets a timestamp prefix such as "[2024-01-05 09:30:00]" with
        /// no space before the message.
        /// </summary>
        public void LogError( string text)
        {
            LogAppendDelegate d = new LogAppendDelegate(LogAppendMethod);
            logRichTextBox.Invoke(d, new object[] { Color.Red, DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + text });
        }

        public void LogWarning( string text)
        {
            LogAppendDelegate d = new LogAppendDelegate(LogAppendMethod);
            logRichTextBox.Invoke(d, new object[] { Color.Gold, DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + text });
        }

        public void LogMessage( string text)
        {
            LogAppendDelegate d = new LogAppendDelegate(LogAppendMethod);
            logRichTextBox.Invoke(d, new object[] { Color.Green, DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]") + text });
        }

        #region 统一账户平台



        /// <summary>
        /// 登录电子税务局
        /// </summary>
        private void LoginElectronicTaxTssb()
        {           
            // Empty login information is passed through to the tax client as it stands.
            string loginInformation = "";
            try
            {
                LogMessage("正在通过电子税务局进行身份验证……");
                Tssb.ElectronicTaxTssb norroTor = new ElectronicTaxTssb(serverobj.GetYSWebPage(),loginInformation,Nsrsbh,BsyUserName, BsyPassword);
               norroTor.Login();
               //判断企业是否正确
               if (norroTor.Cpcode != cpcode)
               {
                   throw new Exception("用户配置的登录信息与当前企业信息不符。登录企业信息为：" + norroTor.Cpname + "(" + norroTor.Cpcode + ")");
               }
               
               //保存企业信息的cookie
               serverobj.SaveTssbCookieHeader(norroTor.GetCookieHeader(),TssbCookieType.WLSB);
               LogMessage("电子税务局身份验证成功！");

               // Runs after success has been logged, and any error here is dropped, so a failure
               // in TaskService never turns the result into a failure.
               try
               {
                   norroTor.TaskService("all");
               }
               catch
               {
               }
            }
            catch(Exception ex)
            {
                // Logs two red lines: first the cause, then the overall failure.
                LogError(ex.Message);
                LogError("电子税务局身份验证失败！");
            }
        }


        /// <summary>
        /// 单一窗口
        /// </summary>
        private void LoginSingleWindowTssb()
        {
            string loginInformation = "";
            try
            {
                LogMessage("正在通过电子口岸卡进行身份验证……");
                // A password made only of spaces counts as not set.
                if(string.IsNullOrEmpty(this.ChinaPortCAPassword.Trim()))   throw new Exception("未设置电子口岸IC卡密码！");
                Tssb.SingleWindowTssb singleWindowTssb = new SingleWindowTssb(loginInformation,ChinaPortCAPassword);
                // An existing session skips login, the enterprise check and the cookie save, but
                // success is still reported.
                if (!singleWindowTssb.IsLogin)
                {
                    singleWindowTssb.Login();

                    //判断企业是否正确
                    if (singleWindowTssb.Cpcode != cpcode)
                    {
                        throw new Exception("电子口岸签名设备与当前企业信息不符。设备中企业信息为：" + singleWindowTssb.Cpname + "(" + singleWindowTssb.Cpcode + ")");
                    }

                    //保存登录信息
                    serverobj.SaveTssbCookieHeader(singleWindowTssb.GetCookieHeader(), TssbCookieType.DZKP);
                }
                LogMessage("电子口岸卡身份验证成功！");
            }
            catch (Exception ex)
            {
                LogError(ex.Message);
                LogError("电子口岸卡身份验证失败！");
            }
        }


        #endregion //统一账户平台


        /// <summary>
        /// Runs on the worker thread. Each login catches its own exceptions, so the single-window
        /// login still runs when the e-tax login fails.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            LoginElectronicTaxTssb();
            LoginSingleWindowTssb();
        }

        private void AuthenticationForm_Load(object sender, EventArgs e)
        {
            // Starts both logins as soon as the form loads, which keeps the UI responsive while
            // messages stream into the log.
            this.backgroundWorker1.RunWorkerAsync();
        }



  
    }
}
