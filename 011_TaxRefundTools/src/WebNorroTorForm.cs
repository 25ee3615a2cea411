/*
 * Hosts an embedded browser that opens the Zhejiang tax service authorization site and stores any
 * ticket value seen in a navigated URL into Server.NorroTorTicket. A timer, enabled at startup,
 * polls the desktop for dialogs. When it finds a "安全警报" dialog with a "是(&Y)" button, it clicks
 * the button and stops the timer. It also closes an IE dialog frame owned by the MDI parent whose
 * title contains "脚本错误". All window lookups and messages go through WinAPI.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using JalteRel.API;
using Belsadex.Common;

namespace TaxRefundTools {
    public class WebNorroTorForm : Form {
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Timer timer1;

        [DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
        public static extern int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(661, 395);
            this.webBrowser1.TabIndex = 17;
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // WebNorroTorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 395);
            this.Controls.Add(this.webBrowser1);
            this.Name = "WebNorroTorForm";
            this.Text = "浙江省电子税务局服务授权";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;

        public WebNorroTorForm() {
            InitializeComponent();
            webBrowser1.Navigate("https://norrotor.zhejiang.chinatax.gov.cn");
        }

        /// <summary>
        /// The greedy capture keeps everything after the first "ticket=" to the end of the URL, so
        /// "...?ticket=abc&amp;x=1" stores "abc&amp;x=1". Each matching navigation overwrites the
        /// stored value.
        /// </summary>
        private void webBrowser1_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e) {
            Regex r = new Regex("ticket=(?<result>.*)", RegexOptions.IgnoreCase);
            Match m = r.Match(e.Url.ToString());
            if (m.Success) Server.NorroTorTicket = m.Result("${result}");
        }

        /// <summary>
        /// The 500 ms pause comes first, then the parent and the button are brought to the
        /// foreground. PostMessage only queues the messages, so the click is handled later. wParam
        /// 1 is MK_LBUTTON, and lParam 10 places the click at x=10, y=0 in client coordinates.
        /// </summary>
        protected void ButtonClick(IntPtr hwnd) {
            Thread.Sleep(500);
            IntPtr iptr = WinAPI.GetParent(hwnd);
            if (iptr != IntPtr.Zero)
                WinAPI.SetForegroundWindow(iptr);
            WinAPI.SetForegroundWindow(hwnd);
            // Posting WM_LBUTTONDOWN and then WM_LBUTTONUP
            // makes the button see a full click.
            WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONDOWN, 1, 10);//模拟点击按钮
            WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONUP, 1, 10);
        }

        /// <summary>
        /// The buffer is twice the reported length; a window with no text gives an empty string.
        /// </summary>
        private string GetWindowText(IntPtr hwnd) {
            int bufsize = WinAPI.GetWindowTextLength(hwnd);
            StringBuilder text = new StringBuilder(bufsize * 2);
            WinAPI.GetWindowText(hwnd, text, bufsize * 2);
            return text.ToString();
        }

        protected void CloseWindow(IntPtr hwnd) {
            // WM_CLOSE is sent synchronously so the dialog is gone before the next check.
            WinAPI.SendMessage(hwnd, WinAPI.Msg.WM_CLOSE, 0, 0);
        }

        private void timer1_Tick(object sender, EventArgs e) {
            IntPtr wnd;

            wnd = WinAPI.FindWindow("#32770", "安全警报");
            if (wnd != IntPtr.Zero) {
                IntPtr[] ipt = WinAPI.FindChildWindow(wnd, "Button", "是(&Y)");
                if (ipt.Length > 0) {
                    ButtonClick(ipt[0]);
                    // After the alert is answered, the timer stops, so later ticks no longer close
                    // script-error dialogs either.
                    timer1.Enabled = false;
                }
            }

            IntPtr[] iptrs = WinAPI.FindWindow(IntPtr.Zero, "Internet Explorer_TridentDlgFrame", null);
            if (iptrs.Length > 0) {
                foreach (IntPtr childWnd in iptrs) {
                    // Only the first frame whose parent is the MDI parent is checked, because the
                    // loop breaks after it whatever its title.
                    if (WinAPI.GetParent(childWnd) == MdiParent.Handle) {
                        if (GetWindowText(childWnd).IndexOf("脚本错误") >= 0) CloseWindow(childWnd); //发现IE脚本窗口，直接关闭
                        switch (GetWindowText(childWnd)) {
                            case "脚本错误":
                                CloseWindow(childWnd);
                                break;
                        }
                        break;
                    }
                }
            }
        }
    }
}
