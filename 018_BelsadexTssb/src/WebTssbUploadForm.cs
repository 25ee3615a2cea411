/*
 * Uploads a locally prepared export tax refund declaration XML file to the web declaration service
 * through a WebTssb session, from a modal dialog with one tab per enterprise type. The upload
 * button starts a BackgroundWorker whose DoWork runs Upload while a modal WaitForm covers the
 * dialog, and RunWorkerCompleted reports success or the exception message. Upload copies the
 * chosen file into a fresh temp folder and checks its enterprise code against cpcode. It then logs
 * in, reusing a stored cookie header when it can, finds or creates the main declaration, uploads
 * each checked table and runs the server check. Meanwhile a 500 ms timer polls for file download
 * windows and closes them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using Newtonsoft.Json.Linq;
using JalteRel.API;

namespace Belsadex.Tssb {
    /// <summary>
    /// The caller supplies the enterprise code, service page and credentials through one of two
    /// constructors. DialogResult becomes OK only after a background upload succeeds; button7
    /// supplies Cancel.
    /// </summary>
    public class WebTssbUploadForm : Form {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox scFileName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox wmFileName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.CheckBox JhCheckBox;
        private System.Windows.Forms.CheckBox CkCheckBox;
        private System.Windows.Forms.CheckBox HzCheckBox;
        private System.Windows.Forms.CheckBox NsbbCheckBox;
        private System.Windows.Forms.CheckBox HwckCheckBox;
        private System.Windows.Forms.CheckBox MakeAllCheckBox;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox CjsbCheckBox;
        private System.Windows.Forms.CheckBox CksptzCheckBox;
        private System.Windows.Forms.CheckBox SCCksptzCheckBox;
        private System.Windows.Forms.CheckBox SCShCheckBox;
        private System.Windows.Forms.CheckBox ShCheckBox;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox wzfFileName;
        private System.Windows.Forms.CheckBox WzfCksptzCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox DbtsCheckBox;
        private System.Windows.Forms.Timer closeWindowTimer;
        /// <summary>
        /// Created in both constructors from cpcode. It loads and saves the session cookie header
        /// and looks up customs declaration properties by their 18-character head.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// Created anew at the start of each Upload, so every upload works with a fresh session
        /// object. AgentUserName decides which WebTssb constructor builds it.
        /// </summary>
        private WebTssb webObj;
        private WebBrowser browser;
        /// <summary>
        /// Assigned in button8_Click and disposed in RunWorkerCompleted; Upload changes its
        /// MessageText before each server-side check.
        /// </summary>
        private WaitForm waitobj;

        /// <summary>
        /// Compared with the hgqyDm column of the file's enterprise table and with the code the
        /// signed-in session reports; a mismatch in either aborts the upload.
        /// </summary>
        private string cpcode = "";
        private string WebTssbPage = "";
        /// <summary>
        /// Non-empty only when the agent constructor was used; Upload tests it to pick the WebTssb
        /// constructor.
        /// </summary>
        private string AgentUserName = "";
        private string UserName = "";
        private string Password = "";
        private string BsyUserName = "";
        private string BsyPassword = "";
        private string CAPassword = "";

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three tabs, one per enterprise type, each holding a read-only file box,
        /// a browse button and table checkboxes that start checked. HzCheckBox and NsbbCheckBox are
        /// created hidden, button8 is the Accept button, button7 is the Cancel button, and the
        /// timer ticks every 500 ms.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.SCShCheckBox = new System.Windows.Forms.CheckBox();
            this.SCCksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.scFileName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.MakeAllCheckBox = new System.Windows.Forms.CheckBox();
            this.HwckCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ShCheckBox = new System.Windows.Forms.CheckBox();
            this.CjsbCheckBox = new System.Windows.Forms.CheckBox();
            this.wmFileName = new System.Windows.Forms.TextBox();
            this.CksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.CkCheckBox = new System.Windows.Forms.CheckBox();
            this.JhCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.wzfFileName = new System.Windows.Forms.TextBox();
            this.WzfCksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.DbtsCheckBox = new System.Windows.Forms.CheckBox();
            this.HzCheckBox = new System.Windows.Forms.CheckBox();
            this.NsbbCheckBox = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button1 = new System.Windows.Forms.Button();
            this.closeWindowTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(392, 144);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SCShCheckBox);
            this.tabPage1.Controls.Add(this.SCCksptzCheckBox);
            this.tabPage1.Controls.Add(this.scFileName);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.MakeAllCheckBox);
            this.tabPage1.Controls.Add(this.HwckCheckBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(384, 118);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "生产企业";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SCShCheckBox
            // 
            this.SCShCheckBox.AutoSize = true;
            this.SCShCheckBox.Checked = true;
            this.SCShCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SCShCheckBox.Location = new System.Drawing.Point(272, 56);
            this.SCShCheckBox.Name = "SCShCheckBox";
            this.SCShCheckBox.Size = new System.Drawing.Size(108, 16);
            this.SCShCheckBox.TabIndex = 5;
            this.SCShCheckBox.Tag = "0301001010";
            this.SCShCheckBox.Text = "出口收汇申报表";
            this.SCShCheckBox.UseVisualStyleBackColor = true;
            // 
            // SCCksptzCheckBox
            // 
            this.SCCksptzCheckBox.AutoSize = true;
            this.SCCksptzCheckBox.Checked = true;
            this.SCCksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SCCksptzCheckBox.Location = new System.Drawing.Point(144, 56);
            this.SCCksptzCheckBox.Name = "SCCksptzCheckBox";
            this.SCCksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.SCCksptzCheckBox.TabIndex = 4;
            this.SCCksptzCheckBox.Tag = "0301001010";
            this.SCCksptzCheckBox.Text = "海关商品码调整表";
            this.SCCksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // scFileName
            // 
            this.scFileName.Location = new System.Drawing.Point(96, 16);
            this.scFileName.Name = "scFileName";
            this.scFileName.ReadOnly = true;
            this.scFileName.Size = new System.Drawing.Size(248, 21);
            this.scFileName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "正式申报文件：";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(344, 16);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(32, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // MakeAllCheckBox
            // 
            this.MakeAllCheckBox.AutoSize = true;
            this.MakeAllCheckBox.Checked = true;
            this.MakeAllCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MakeAllCheckBox.Location = new System.Drawing.Point(8, 88);
            this.MakeAllCheckBox.Name = "MakeAllCheckBox";
            this.MakeAllCheckBox.Size = new System.Drawing.Size(228, 16);
            this.MakeAllCheckBox.TabIndex = 7;
            this.MakeAllCheckBox.Text = "自动生成免抵退汇总表、附表、资料表";
            this.MakeAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // HwckCheckBox
            // 
            this.HwckCheckBox.AutoSize = true;
            this.HwckCheckBox.Checked = true;
            this.HwckCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HwckCheckBox.Location = new System.Drawing.Point(8, 56);
            this.HwckCheckBox.Name = "HwckCheckBox";
            this.HwckCheckBox.Size = new System.Drawing.Size(132, 16);
            this.HwckCheckBox.TabIndex = 3;
            this.HwckCheckBox.Text = "出口货物明细申报表";
            this.HwckCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.ShCheckBox);
            this.tabPage2.Controls.Add(this.CjsbCheckBox);
            this.tabPage2.Controls.Add(this.wmFileName);
            this.tabPage2.Controls.Add(this.CksptzCheckBox);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.CkCheckBox);
            this.tabPage2.Controls.Add(this.JhCheckBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(384, 118);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "外贸企业";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ShCheckBox
            // 
            this.ShCheckBox.AutoSize = true;
            this.ShCheckBox.Checked = true;
            this.ShCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShCheckBox.Location = new System.Drawing.Point(8, 88);
            this.ShCheckBox.Name = "ShCheckBox";
            this.ShCheckBox.Size = new System.Drawing.Size(108, 16);
            this.ShCheckBox.TabIndex = 6;
            this.ShCheckBox.Tag = "0301001010";
            this.ShCheckBox.Text = "出口收汇申报表";
            this.ShCheckBox.UseVisualStyleBackColor = true;
            // 
            // CjsbCheckBox
            // 
            this.CjsbCheckBox.AutoSize = true;
            this.CjsbCheckBox.Checked = true;
            this.CjsbCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CjsbCheckBox.Location = new System.Drawing.Point(128, 88);
            this.CjsbCheckBox.Name = "CjsbCheckBox";
            this.CjsbCheckBox.Size = new System.Drawing.Size(120, 16);
            this.CjsbCheckBox.TabIndex = 7;
            this.CjsbCheckBox.Tag = "0301001010";
            this.CjsbCheckBox.Text = "免退税冲减申报表";
            this.CjsbCheckBox.UseVisualStyleBackColor = true;
            // 
            // wmFileName
            // 
            this.wmFileName.Location = new System.Drawing.Point(96, 16);
            this.wmFileName.Name = "wmFileName";
            this.wmFileName.ReadOnly = true;
            this.wmFileName.Size = new System.Drawing.Size(248, 21);
            this.wmFileName.TabIndex = 1;
            // 
            // CksptzCheckBox
            // 
            this.CksptzCheckBox.AutoSize = true;
            this.CksptzCheckBox.Checked = true;
            this.CksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CksptzCheckBox.Location = new System.Drawing.Point(256, 56);
            this.CksptzCheckBox.Name = "CksptzCheckBox";
            this.CksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.CksptzCheckBox.TabIndex = 5;
            this.CksptzCheckBox.Tag = "0301001010";
            this.CksptzCheckBox.Text = "海关商品码调整表";
            this.CksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "正式申报文件：";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(344, 16);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(32, 23);
            this.button5.TabIndex = 2;
            this.button5.Text = "…";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // CkCheckBox
            // 
            this.CkCheckBox.AutoSize = true;
            this.CkCheckBox.Checked = true;
            this.CkCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkCheckBox.Location = new System.Drawing.Point(8, 56);
            this.CkCheckBox.Name = "CkCheckBox";
            this.CkCheckBox.Size = new System.Drawing.Size(108, 16);
            this.CkCheckBox.TabIndex = 3;
            this.CkCheckBox.Tag = "0301001010";
            this.CkCheckBox.Text = "出口明细申报表";
            this.CkCheckBox.UseVisualStyleBackColor = true;
            // 
            // JhCheckBox
            // 
            this.JhCheckBox.AutoSize = true;
            this.JhCheckBox.Checked = true;
            this.JhCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.JhCheckBox.Location = new System.Drawing.Point(128, 56);
            this.JhCheckBox.Name = "JhCheckBox";
            this.JhCheckBox.Size = new System.Drawing.Size(108, 16);
            this.JhCheckBox.TabIndex = 4;
            this.JhCheckBox.Tag = "0301001009";
            this.JhCheckBox.Text = "进货明细申报表";
            this.JhCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.wzfFileName);
            this.tabPage3.Controls.Add(this.WzfCksptzCheckBox);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.button2);
            this.tabPage3.Controls.Add(this.DbtsCheckBox);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(384, 118);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "外贸综合服务企业";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // wzfFileName
            // 
            this.wzfFileName.Location = new System.Drawing.Point(96, 16);
            this.wzfFileName.Name = "wzfFileName";
            this.wzfFileName.ReadOnly = true;
            this.wzfFileName.Size = new System.Drawing.Size(248, 21);
            this.wzfFileName.TabIndex = 7;
            // 
            // WzfCksptzCheckBox
            // 
            this.WzfCksptzCheckBox.AutoSize = true;
            this.WzfCksptzCheckBox.Checked = true;
            this.WzfCksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WzfCksptzCheckBox.Location = new System.Drawing.Point(192, 72);
            this.WzfCksptzCheckBox.Name = "WzfCksptzCheckBox";
            this.WzfCksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.WzfCksptzCheckBox.TabIndex = 11;
            this.WzfCksptzCheckBox.Tag = "0310001004";
            this.WzfCksptzCheckBox.Text = "海关商品码调整表";
            this.WzfCksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "正式申报文件：";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(344, 16);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(32, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // DbtsCheckBox
            // 
            this.DbtsCheckBox.AutoSize = true;
            this.DbtsCheckBox.Checked = true;
            this.DbtsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DbtsCheckBox.Location = new System.Drawing.Point(8, 72);
            this.DbtsCheckBox.Name = "DbtsCheckBox";
            this.DbtsCheckBox.Size = new System.Drawing.Size(132, 16);
            this.DbtsCheckBox.TabIndex = 9;
            this.DbtsCheckBox.Tag = "0310001001";
            this.DbtsCheckBox.Text = "代办退税明细申报表";
            this.DbtsCheckBox.UseVisualStyleBackColor = true;
            // 
            // HzCheckBox
            // 
            this.HzCheckBox.AutoSize = true;
            this.HzCheckBox.Location = new System.Drawing.Point(144, 176);
            this.HzCheckBox.Name = "HzCheckBox";
            this.HzCheckBox.Size = new System.Drawing.Size(108, 16);
            this.HzCheckBox.TabIndex = 8;
            this.HzCheckBox.Tag = "0301001008";
            this.HzCheckBox.Text = "退税汇总申报表";
            this.HzCheckBox.UseVisualStyleBackColor = true;
            this.HzCheckBox.Visible = false;
            // 
            // NsbbCheckBox
            // 
            this.NsbbCheckBox.AutoSize = true;
            this.NsbbCheckBox.Location = new System.Drawing.Point(92, 158);
            this.NsbbCheckBox.Name = "NsbbCheckBox";
            this.NsbbCheckBox.Size = new System.Drawing.Size(120, 16);
            this.NsbbCheckBox.TabIndex = 6;
            this.NsbbCheckBox.Text = "增值税纳税申报表";
            this.NsbbCheckBox.UseVisualStyleBackColor = true;
            this.NsbbCheckBox.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "出口退税申报文件|*.XML";
            this.openFileDialog1.Title = "请选择正式申报文件";
            // 
            // button7
            // 
            this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button7.Location = new System.Drawing.Point(336, 160);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 20;
            this.button7.Text = "取消";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(264, 160);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 19;
            this.button8.Text = "上传";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 160);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 21;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // closeWindowTimer
            // 
            this.closeWindowTimer.Interval = 500;
            this.closeWindowTimer.Tick += new System.EventHandler(this.closeWindowTimer_Tick);
            // 
            // WebTssbUploadForm
            // 
            this.AcceptButton = this.button8;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button7;
            this.ClientSize = new System.Drawing.Size(409, 193);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.NsbbCheckBox);
            this.Controls.Add(this.HzCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebTssbUploadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "互联网+便捷退税系统<申报数据上传>";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Direct-login constructor: it keeps the password and CA password and leaves AgentUserName
        /// empty, so Upload uses the six-argument WebTssb constructor.
        /// </summary>
        public WebTssbUploadForm(string cpcode,string webTssbPage,string userName,string password,string bsyUserName,string bsyPassword,string caPassword) {
            InitializeComponent();
            this.cpcode = cpcode;
            this.WebTssbPage = webTssbPage;
            this.CAPassword = caPassword;
            this.UserName = userName;
            this.Password = password;
            this.BsyUserName = bsyUserName;
            this.BsyPassword = bsyPassword;
            serverobj = new Belsadex.Common.Server(this.cpcode);
            browser = new WebBrowser();
        }

        /// <summary>
        /// Agent constructor: it sets AgentUserName and leaves Password and CAPassword empty, so
        /// Upload passes the agent name, operator credentials and user name to WebTssb.
        /// </summary>
        public WebTssbUploadForm(string cpcode, string webTssbPage, string agentUserName, string bsyUserName, string bsyPassword, string userName) {
            InitializeComponent();
            this.cpcode = cpcode;
            this.WebTssbPage = webTssbPage;
            this.AgentUserName = agentUserName;
            this.UserName = userName;
            this.BsyUserName = bsyUserName;
            this.BsyPassword = bsyPassword;
            serverobj = new Belsadex.Common.Server(this.cpcode);
            browser = new WebBrowser();
        }

        /// <summary>
        /// Sends message 16 with zero parameters through the WinAPI wrapper to a handle found by
        /// the timer tick.
        /// </summary>
        private void CloseWindow(IntPtr hwnd) {
            WinAPI.SendMessage(hwnd, 16, 0, 0);
        }

        /// <summary>
        /// Logs in in two steps. It first tries the cookie header saved for this enterprise; if the
        /// session is still not logged in, it performs a full Login, checks the enterprise code and
        /// saves the new cookie header for later runs.
        /// </summary>
        private void LoginWebTssb() {
            string NsrStatus = "";
            try {
                // Any failure while reusing the stored cookie is swallowed, so control falls
                // through to the full login below.
                if (!webObj.IsLogin) {
                    NsrStatus = serverobj.GetTssbCookieHeader(TssbCookieType.WebTssb);
                    // An empty stored header leaves nothing to reuse, so Login is skipped and
                    // IsLogin stays false.
                    if (NsrStatus != "")
                        webObj.Login(NsrStatus);
                    try {
                        // TaskService errors are ignored, so they do not undo a login that already
                        // succeeded.
                        webObj.TaskService("all");
                    } catch {
                    }
                }
            } catch {
            }
            if (!webObj.IsLogin) {
                webObj.Login();
                // A session for a different enterprise is logged out before the throw. The
                // device's enterprise name and taxpayer number are read first so the message can
                // show them.
                if (webObj.Cpcode != cpcode) {
                    webObj.Logout();
                    string nsrsbh = "";
                    string nsrmc = "";
                    webObj.GetNsrxx(out nsrmc, out nsrsbh);
                    throw new Exception("签名设备与当前企业信息不符。设备中企业信息为：" + nsrmc + "(" + nsrsbh + ")");
                }
                // Saved only after the code check passes, so the header of a mismatched session is
                // never stored.
                serverobj.SaveTssbCookieHeader(webObj.GetCookieHeader(), TssbCookieType.WebTssb);
                try {
                    webObj.TaskService("all");
                } catch {
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread via DoWork, or on the UI thread via the hidden button1. In the
        /// worker case any exception it throws reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void Upload() {
            if (AgentUserName!="")
                webObj = new WebTssb(WebTssbPage, AgentUserName, BsyUserName, BsyPassword, UserName);
            else
                webObj = new WebTssb(WebTssbPage, UserName, Password, BsyUserName, BsyPassword, CAPassword);
            string tempPath = "";
            string tempFileName = "";
            string tfName="";
            // The temp folder sits under the startup path, and a separator is added only when the
            // path lacks one. For example, C:\App becomes C:\App\temp\.
            tempPath = Application.StartupPath;
            if (tempPath[tempPath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                tempPath += System.IO.Path.DirectorySeparatorChar;
            tempPath += "temp" + System.IO.Path.DirectorySeparatorChar;
            // The folder is deleted recursively and then recreated, so File.Copy below, which
            // throws when the target exists, can copy a file of the same name again. A two-second
            // pause separates the delete from the create.
            if (System.IO.Directory.Exists(tempPath))
                System.IO.Directory.Delete(tempPath, true);
            System.Threading.Thread.Sleep(2000);
            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);
            // The selected tab decides which file box is read. If no file was chosen, tfName stays
            // empty and File.Copy throws.
            switch (tabControl1.SelectedIndex) {
                case 0:
                    tfName = scFileName.Text;
                    break;
                case 1:
                    tfName = wmFileName.Text;
                    break;
                case 2:
                    tfName = wzfFileName.Text;
                    break;
            }
            tempFileName = tempPath+System.IO.Path.GetFileName(tfName);
            System.IO.File.Copy(tfName, tempFileName);

            // Reads the enterprise table from the copy. Its first row supplies the customs code,
            // the period (ssq) and the batch (sbpc) used by every later call.
            DataTable cpxx = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.Cpinfo);
            if (cpxx == null)
                throw new Exception("企业信息表数据为空！");
            if (this.cpcode != (string)cpxx.Rows[0]["hgqyDm"])
                throw new Exception("上传文件[海关代码：" + (string)cpxx.Rows[0]["hgqyDm"] + "]与当前企业信息不符。");
            // LoginWebTssb runs only after the file has passed the enterprise code check.
            LoginWebTssb();
            string mainSbye = "";
            string mainSbHgDate = "";
            string mainSbbid = "";
            mainSbye = (string)cpxx.Rows[0]["ssq"];
            mainSbHgDate = (string)cpxx.Rows[0]["sbpc"];
            // Production tab: the summary table must have rows, and the main declaration is found
            // or created by period alone because the batch argument is empty.
            if (tabControl1.SelectedIndex == 0) {                
                DataTable tslhzb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MdtSbhz);
                if (tslhzb == null || tslhzb.Rows.Count == 0)
                    throw new Exception("出口退税汇总表数据为空！");
                // An empty id from GetSbid means no declaration exists yet. CreateSb is called
                // once and the id is read again, and a second empty result aborts.
                mainSbbid = webObj.GetSbid("A0305001", mainSbye, "");
                if (mainSbbid == "") {
                    webObj.CreateSb("A0305001", mainSbye, "");
                    mainSbbid = webObj.GetSbid("A0305001", mainSbye, "");
                }
                if (mainSbbid == "")
                    throw new Exception("创建申报年月：" + mainSbye + "失败！");
                // A checked table is uploaded only when it has rows. GetSbbid resolves the
                // sub-table id under the main declaration by its key, then the matching upload
                // call sends the rows.
                if (this.HwckCheckBox.Checked) {
                    DataTable tsmxJt = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MdtTssb);
                    if (tsmxJt != null && tsmxJt.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "mdts_mxb");
                        webObj.UploadHwck(mainSbbid, sbbid, tsmxJt);
                    }
                }
                if (SCCksptzCheckBox.Checked) {
                    DataTable cksptzb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MdtHgsptz);
                    if (cksptzb != null && cksptzb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "cksptz");
                        webObj.UploadCksptzb(mainSbbid, sbbid, cksptzb);
                    }
                }
                if (SCShCheckBox.Checked) {
                    DataTable ckshb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MdtCksh);
                    if (ckshb != null && ckshb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "shsb");
                        webObj.UploadCkshb(mainSbbid, sbbid, ckshb);
                    }
                }
                // Fetches the current figures as JSON, then shows WebTssbNsbbForm through Invoke.
                // The dialog is therefore created and shown on the UI thread while this worker
                // waits for its result.
                if (this.MakeAllCheckBox.Checked) {
                    WebTssbNsbbForm frm = null;
                    Newtonsoft.Json.Linq.JObject j = webObj.GetNsbb(mainSbbid,mainSbye);
                    // Read before the dialog and passed to UploadNsbb unchanged; the other three
                    // values come back from the form, possibly edited.
                    string dyzzsnssb = j["dyzzsnssb"].Value<string>();
                    DialogResult nsbbResult = (DialogResult)this.Invoke(new Func<DialogResult>(() => {
                        frm = new WebTssbNsbbForm();
                        frm.ZzsBddkSqLj = j["bdmdse_lj_jzsy"].Value<string>();
                        frm.ZzsBddk = j["bdmdse"].Value<string>();
                        frm.Qmldse = j["qmldse_zzs"].Value<string>();
                        return frm.ShowDialog(this);
                    }));
                    // Any result other than OK skips both UploadNsbb and MakeAllHzsbb, but the
                    // data check below still runs.
                    if (nsbbResult == DialogResult.OK) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "mdts_zzssbb");
                        webObj.UploadNsbb(mainSbbid, frm.ZzsBddkSqLj, frm.ZzsBddk, frm.Qmldse, dyzzsnssb);
                        webObj.MakeAllHzsbb(mainSbbid);
                    }
                }
                // Updates the wait form's text before the server check, which is the last step of
                // this branch.
                waitobj.MessageText = "正在进行数据校验，请稍候……";
                webObj.DataCheck(mainSbbid);
            }

            // Trading tab: the main declaration is keyed by both period and batch, so each batch
            // gets its own declaration.
            if (tabControl1.SelectedIndex == 1) {
                mainSbbid = webObj.GetSbid("A0301001", mainSbye, mainSbHgDate);
                if (mainSbbid == "") {
                    webObj.CreateSb("A0301001", mainSbye, mainSbHgDate);
                    mainSbbid = webObj.GetSbid("A0301001", mainSbye, mainSbHgDate);
                }
                if (mainSbbid == "")
                    throw new Exception("创建申报年月：" + mainSbye + " 批次："+mainSbHgDate+"失败！");
                if (JhCheckBox.Checked) {
                    DataTable tsjhb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MtsTsjh);
                    if (tsjhb != null && tsjhb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "jhmx");
                        webObj.UploadTsjhb(mainSbbid, sbbid, tsjhb);
                    }
                }
                // Before the export detail rows are uploaded, each row with an empty note gets a
                // value from the customs declaration properties.
                if (this.CkCheckBox.Checked) {
                    DataTable tssbb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MtsTssb);
                    if (tssbb != null && tssbb.Rows.Count > 0) {
                        string bgdHead = "";
                        string typeName = "";
                        // Rows are grouped by the first 18 characters of bgd_no, and the lookup
                        // runs only when the head changes from the last looked-up one. For
                        // example, three consecutive rows sharing a head cost one GetBgdProperty
                        // call, while alternating heads repeat it. When no property row is found,
                        // typeName stays empty, so later rows with that head get an empty note.
                        foreach (DataRow dr in tssbb.Rows) {
                            // A row that throws, such as one whose bgd_no is shorter than 18
                            // characters or whose note is not a string, is skipped and keeps its
                            // note.
                            try {
                                if ((string)dr["note"] == "") {
                                    if (bgdHead == ((string)dr["bgd_no"]).Substring(0, 18)) {
                                        dr["note"] = typeName;
                                    }
                                    else {
                                        bgdHead = ((string)dr["bgd_no"]).Substring(0, 18);
                                        typeName = "";
                                        DataTable bgdDt = serverobj.GetBgdProperty(bgdHead);
                                        if (bgdDt.Rows.Count > 0) {
                                            DataRow bgdDr = bgdDt.Rows[0];
                                            typeName = (string)bgdDr["IDNumber"];
                                            dr["note"] = (string)bgdDr["IDNumber"];
                                        }
                                    }
                                }
                            }
                            catch {
                            }
                        }
                        string sbbid = webObj.GetSbbid(mainSbbid, "ckmx");
                        webObj.UploadTssb(mainSbbid, sbbid, tssbb);
                    }
                }
                if (CksptzCheckBox.Checked) {
                    DataTable cksptzb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MtsHgsptz);
                    if (cksptzb != null && cksptzb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "cksptz");
                        webObj.UploadCksptzb(mainSbbid, sbbid, cksptzb);
                    }
                }
                if (CjsbCheckBox.Checked) {
                    DataTable cjsb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MtsTzsb);
                    if (cjsb != null && cjsb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "cjsb");
                        webObj.UploadCjsb(mainSbbid, sbbid, cjsb);
                    }
                }
                if (this.ShCheckBox.Checked) {
                    DataTable ckshb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.MtsCksh);
                    if (ckshb != null && ckshb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "shsb");
                        webObj.UploadCkshb(mainSbbid, sbbid, ckshb);
                    }
                }
                // Builds the refund summary on the server from the uploaded tables before the
                // check. The production branch does this only through MakeAllHzsbb.
                webObj.MakeTshzb(mainSbbid);
                waitobj.MessageText = "正在进行数据校验，请稍候……";
                webObj.DataCheck(mainSbbid);
            }
            // Service-enterprise tab: the agent detail table must have rows before anything is
            // created, and that same table is reused for the upload.
            if (tabControl1.SelectedIndex == 2) {
                DataTable dbhzb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.DbTssb);
                if (dbhzb == null || dbhzb.Rows.Count == 0)
                    throw new Exception("代办退税明细申报表为空！");
                mainSbbid = webObj.GetSbid("A0310001", mainSbye, mainSbHgDate);
                if (mainSbbid == "") {
                    webObj.CreateSb("A0310001", mainSbye, mainSbHgDate);
                    mainSbbid = webObj.GetSbid("A0310001", mainSbye, mainSbHgDate);
                }
                if (mainSbbid == "")
                    throw new Exception("创建申报年月：" + mainSbye + " 批次：" + mainSbHgDate + "失败！");
                if (DbtsCheckBox.Checked) {
                    if (dbhzb != null && dbhzb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "dbtsmx");
                        webObj.UploadDbtssb(mainSbbid, sbbid, dbhzb);
                    }
                }
                if (WzfCksptzCheckBox.Checked) {
                    DataTable cksptzb = Belsadex.Tssb.OfflineTssb.ReadTssbXMLDataTable(tempFileName, OfflineTssb.TssbTableName.DbHgsptz);
                    if (cksptzb != null && cksptzb.Rows.Count > 0) {
                        string sbbid = webObj.GetSbbid(mainSbbid, "cksptz");
                        webObj.UploadCksptzb(mainSbbid, sbbid, cksptzb);
                    }
                }
                waitobj.MessageText = "正在进行数据校验，请稍候……";
                webObj.DataCheck(mainSbbid);
            }
            
            // Stops polling for download windows once every step has succeeded; an exception skips
            // this line.
            closeWindowTimer.Enabled = false;
        }

        /// <summary>
        /// Opens the dialog at the previously chosen file, if any; cancelling keeps the old path.
        /// </summary>
        private void button3_Click(object sender, EventArgs e) {
            if(scFileName.Text!="")
                openFileDialog1.FileName = this.scFileName.Text;
            if(openFileDialog1.ShowDialog(this)==DialogResult.OK)
                this.scFileName.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Same pattern for the trading tab's file box.
        /// </summary>
        private void button5_Click(object sender, EventArgs e) {
            if (wmFileName.Text != "")
                openFileDialog1.FileName = this.wmFileName.Text;
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                this.wmFileName.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Runs on the UI thread. On success, setting DialogResult to OK closes this modal form; on
        /// failure the form stays open for another try. In both cases waitobj is disposed.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {            
            if (e.Error == null) {
                MessageBox.Show(this, "数据上传成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            waitobj.Dispose();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            Upload();
        }

        /// <summary>
        /// The timer is enabled and the worker started before the wait form is shown, because
        /// ShowDialog blocks this handler until the wait form goes away.
        /// </summary>
        private void button8_Click(object sender, EventArgs e) {
            closeWindowTimer.Enabled = true;
            this.backgroundWorker1.RunWorkerAsync();
            waitobj = new WaitForm("正在上传申报数据，请稍候……");
            waitobj.ShowDialog(this);
        }

        /// <summary>
        /// Hidden in the designer; it runs Upload synchronously on the UI thread, without the
        /// worker or the wait form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            Upload();
        }


        /// <summary>
        /// Same pattern for the service-enterprise tab's file box.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            if (wzfFileName.Text != "")
                this.openFileDialog1.FileName = this.wzfFileName.Text;
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                wzfFileName.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// The timer is turned off while it searches. If it finds windows of class #32770 titled
        /// 文件下载 (file download), it closes each one and stays off. Otherwise, or if the search
        /// throws, it is turned back on to search again after 500 ms.
        /// </summary>
        private void closeWindowTimer_Tick(object sender, EventArgs e) {
            closeWindowTimer.Enabled = false;
            try {
                IntPtr[] LoginWindow = WinAPI.FindWindow(IntPtr.Zero, "#32770", "文件下载");
                foreach (IntPtr LoginWindow1 in LoginWindow) {
                    CloseWindow(LoginWindow1);
                }
                if (LoginWindow.Length > 0)
                    return;
            } catch {
            }
            closeWindowTimer.Enabled = true;
        }
    }
}
