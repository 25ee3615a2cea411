/*
 * Lets the user choose an offline declaration XML file on one of three tabs and uploads the
 * selected tables from it to a web refund service in the background. The upload button starts
 * backgroundWorker1 and then shows a modal wait dialog. The worker runs Upload, which copies the
 * file into a fresh temp folder, checks that its company code matches the form's, logs in through
 * LoginWebTssb, finds or creates a declaration record and uploads each checked table into it.
 * RunWorkerCompleted reports success or the thrown exception's message and then closes the wait
 * dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Web;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using System.Data;

namespace Belsadex.Tssb
{
	/// <summary>
	/// The selected tab decides which file path and which group of checkboxes Upload uses;
	/// checkboxes on the other tabs are ignored for that run.
	/// </summary>
	public class WebTssbUploadForm : System.Windows.Forms.Form
	{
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
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Set once by the constructor; Upload compares it with the file's hgqyDm, and LoginWebTssb
		/// compares it with the logged-in webObj.Cpcode.
		/// </summary>
		private string cpcode="";
		private string WebTssbPage="";
		private string CAPassword="";
		/// <summary>
		/// Built from cpcode; it supplies the saved cookie header for login and the per-bgd_no
		/// lookups used on the second tab.
		/// </summary>
		private Server serverobj;
		/// <summary>
		/// Created anew at the start of every Upload and shared with LoginWebTssb, so no session
		/// state is carried between uploads except the cookie kept by serverobj.
		/// </summary>
		private WebTssb webObj;
		/// <summary>
		/// Created in button8_Click, given progress text by Upload and disposed in
		/// RunWorkerCompleted.
		/// </summary>
		private WaitForm waitobj;

		public WebTssbUploadForm(string cpcode,string webTssbPage,string caPassword)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

			this.cpcode=cpcode;
			this.WebTssbPage=webTssbPage;
			this.CAPassword=caPassword;
			serverobj=new Server(cpcode);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// HzCheckBox, NsbbCheckBox and button1 are created hidden, and Upload reads neither
		/// checkbox. button8 is the AcceptButton and button7 is both the CancelButton and a Cancel
		/// dialog result.
		/// </summary>
		private void InitializeComponent()
		{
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
		#endregion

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

		/// <summary>
		/// Tries the saved cookie header first; errors on that path are swallowed and only lead to
		/// the fallback below. The fallback uses the parameterless Login and accepts the session
		/// only if its company code equals cpcode.
		/// </summary>
		private void LoginWebTssb()
		{
			string cookieHeader="";
			try
			{
				if(!webObj.IsLogin)
				{
					cookieHeader=serverobj.GetCACookieHeader();
					if(cookieHeader!="")
						webObj.Login(cookieHeader);	
					try
					{
						// Errors from TaskService are ignored here and below, so the upload
						// continues without it.
						webObj.TaskService("all");
					}
					catch{}
				}
			}
			catch{}
			// Also reached when no cookie header was saved or the cookie login threw.
			if(!webObj.IsLogin)
			{
				webObj.Login();
				if(webObj.Cpcode!=cpcode)
				{
					// Logs out before reading the device's company name and code for the error
					// text, so the mismatched session is not kept.
					webObj.Logout();
					string hgqyDm="";
					string hgqyMc="";
					webObj.GetNsrxx(out hgqyMc,out hgqyDm);
					throw new Exception("签名设备与当前企业信息不符。设备中企业信息为："+hgqyMc+"("+hgqyDm+")");
				}
				// Saved only after the company check, so a cookie for another company is never
				// stored for reuse.
				serverobj.SaveCACookieHeader(webObj.GetCookieHeader());
				try
				{
					webObj.TaskService("all");
				}
				catch{}
			}
		}

		/// <summary>
		/// Runs on the worker thread, so reads of form controls go through Invoke. Every failure is
		/// thrown as an exception, and RunWorkerCompleted shows its message.
		/// </summary>
		private void Upload()
		{
			webObj=new WebTssb(WebTssbPage,CAPassword);
			string tmpPath=Application.StartupPath;
			string file="";
			string uploadFile="";
			// Makes sure the path ends in a separator; for example "C:\App" becomes
			// "C:\App\temp\".
			if(tmpPath[tmpPath.Length-1]!=Path.DirectorySeparatorChar)
				tmpPath+=Path.DirectorySeparatorChar;
			tmpPath+="temp"+Path.DirectorySeparatorChar;
			// The temp folder is emptied each run because File.Copy below does not overwrite and
			// would throw if a file with the same name were left there.
			if(Directory.Exists(tmpPath))
				Directory.Delete(tmpPath,true);
			Thread.Sleep(2000);
			if(!Directory.Exists(tmpPath))
				Directory.CreateDirectory(tmpPath);
			int tabIndex=0;
			// Invoke runs the delegate on the UI thread and waits for it, so tabIndex and
			// uploadFile are set before the copy. An empty file box leaves uploadFile empty, and
			// the copy then throws.
			this.Invoke(new MethodInvoker(delegate
			{
			tabIndex=tabControl1.SelectedIndex;
			switch(tabIndex)
			{
				case 0:
					uploadFile=scFileName.Text;
					break;
				case 1:
					uploadFile=wmFileName.Text;
					break;
				case 2:
					uploadFile=wzfFileName.Text;
					break;
			}
			}));
			file=tmpPath+Path.GetFileName(uploadFile);
			File.Copy(uploadFile,file);
			// Only a null table is rejected here; row 0 supplies the customs code, period (ssq)
			// and batch (sbpc).
			DataTable dt=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.Cpinfo);
			if(dt==null)
				throw new Exception("企业信息表数据为空！");
			// The file is checked before any login, so a file for another company fails without
			// contacting the service.
			if(cpcode!=(string)dt.Rows[0]["hgqyDm"])
				throw new Exception("上传文件[海关代码："+(string)dt.Rows[0]["hgqyDm"]+"]与当前企业信息不符。");
			LoginWebTssb();
			string ssq="";
			string sbpcs="";
			string sbid="";
			ssq=(string)dt.Rows[0]["ssq"];
			sbpcs=(string)dt.Rows[0]["sbpc"];
			if(tabIndex==0)
			{
				DataTable dtHz=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MdtDeclarationSummary);
				if(dtHz==null || dtHz.Rows.Count==0)
					throw new Exception("出口退税汇总表数据为空！");
				// This is a find-or-create step: look the record up, create it if none exists,
				// then look again. An id that is still empty means creation failed. Here the
				// record is keyed by period only, with an empty batch.
				sbid=webObj.GetSbid("A0305001",ssq,"");
				if(sbid=="")
				{
					webObj.CreateSb("A0305001",ssq,"");
					sbid=webObj.GetSbid("A0305001",ssq,"");
				}
				if(sbid=="")
					throw new Exception("创建申报年月："+ssq+"失败！");
				// Each optional table follows the same pattern. It is skipped when unchecked, null
				// or empty; otherwise its sub-table id is fetched by key and the rows are
				// uploaded.
				if(HwckCheckBox.Checked)
				{
					DataTable dtHwck=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MdtDeclaration);
					if(dtHwck!=null && dtHwck.Rows.Count>0)
					{
						string sbbid=webObj.GetSbbid(sbid,"mdts_mxb");
						webObj.UploadHwck(sbid,sbbid,dtHwck);
					}
				}
				if(SCCksptzCheckBox.Checked)
				{
					DataTable dtCkspsptz=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MdtCustomsNotice);
					if(dtCkspsptz!=null && dtCkspsptz.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"cksptz");
						webObj.UploadCksptzb(sbid,id,dtCkspsptz);
					}
				}
				if(SCShCheckBox.Checked)
				{
					DataTable dtCksh=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MdtExportReview);
					if(dtCksh!=null && dtCksh.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"shsb");
						webObj.UploadCkshb(sbid,id,dtCksh);
					}
				}
				if(MakeAllCheckBox.Checked)
				{
					// The dialog runs on the UI thread while the worker waits inside Invoke. If
					// the user cancels, nothing is uploaded and MakeAllSummaryReturn is skipped,
					// but DataCheck below still runs.
					JObject o=webObj.GetNsbb(sbid,ssq);
					string dyzzsnssb="";
					bool confirmed=false;
					string cumulativeDeductible="";
					string nonDeductibleTax="";
					string endCarryForward="";
					this.Invoke(new MethodInvoker(delegate
					{
						WebTssbNsbbForm frm=new WebTssbNsbbForm();
						frm.CumulativeDeductible=o["bdmdse_lj_jzsy"].Value<string>();
						frm.NonDeductibleTax=o["bdmdse"].Value<string>();
						frm.EndCarryForward=o["qmldse_zzs"].Value<string>();
						dyzzsnssb=o["dyzzsnssb"].Value<string>();
						if(frm.ShowDialog(this)==DialogResult.OK)
						{
							confirmed=true;
							cumulativeDeductible=frm.CumulativeDeductible;
							nonDeductibleTax=frm.NonDeductibleTax;
							endCarryForward=frm.EndCarryForward;
						}
					}));
					if(confirmed)
					{
						string id=webObj.GetSbbid(sbid,"mdts_zzssbb");
						webObj.UploadNsbb(sbid,cumulativeDeductible,nonDeductibleTax,endCarryForward,dyzzsnssb);
						webObj.MakeAllSummaryReturn(sbid);
					}
				}
				waitobj.MessageText="正在进行数据校验，请稍候……";
				webObj.DataCheck(sbid);
			}
			// Unlike the first tab, the record here is keyed by both the period and the batch from
			// the company table.
			if(tabIndex==1)
			{
				sbid=webObj.GetSbid("A0301001",ssq,sbpcs);
				if(sbid=="")
				{
					webObj.CreateSb("A0301001",ssq,sbpcs);
					sbid=webObj.GetSbid("A0301001",ssq,sbpcs);
				}
				if(sbid=="")
					throw new Exception("创建申报年月："+ssq+" 批次："+sbpcs+"失败！");
				if(JhCheckBox.Checked)
				{
					DataTable dtJh=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MtsRefundPlan);
					if(dtJh!=null && dtJh.Rows.Count>0)
					{
						string sbbid=webObj.GetSbbid(sbid,"jhmx");
						webObj.UploadTsjhb(sbid,sbbid,dtJh);
					}
				}
				if(CkCheckBox.Checked)
				{
					DataTable dtCk=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MtsDeclaration);
					if(dtCk!=null && dtCk.Rows.Count>0)
					{
                        string bgdNo = "";
                        string idNumber = "";
                        // Fills each empty note with an IDNumber looked up from the first 18
                        // characters of bgd_no. The last prefix is cached, so rows "…A01" and
                        // "…A02" that share those 18 characters cause one lookup. If a lookup
                        // finds no rows, later rows with the same prefix get "". Notes that are
                        // non-empty or not strings are left alone, and a row whose bgd_no is
                        // shorter than 18 characters throws inside the try and stays unchanged.
                        foreach (DataRow row in dtCk.Rows)
                        {
                            try
                            {
                                if ((row["note"] as string) == "")
                                {
                                    if (bgdNo == (row["bgd_no"] as string).Substring(0, 18))
                                    {
                                        row["note"] = idNumber;
                                    }
                                    else
                                    {
                                        bgdNo = (row["bgd_no"] as string).Substring(0, 18);
                                        idNumber = "";
                                        DataTable dt1 = serverobj.GetBgdProperty(bgdNo);
                                        if (dt1.Rows.Count > 0)
                                        {
                                            DataRow dr = dt1.Rows[0];
                                            idNumber = (string)dr["IDNumber"];
                                            row["note"] = (string)dr["IDNumber"];
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
						string sbbid=webObj.GetSbbid(sbid,"ckmx");
						webObj.UploadTssb(sbid,sbbid,dtCk);
					}
				}
				if(CksptzCheckBox.Checked)
				{
					DataTable dtCkspsptz=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MtsCustomsNotice);
					if(dtCkspsptz!=null && dtCkspsptz.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"cksptz");
						webObj.UploadCksptzb(sbid,id,dtCkspsptz);
					}
				}
				if(CjsbCheckBox.Checked)
				{
					DataTable dtCj=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MtsAdjustmentDeclaration);
					if(dtCj!=null && dtCj.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"cjsb");
						webObj.UploadCjsbRecords(sbid,id,dtCj);
					}
				}
				if(ShCheckBox.Checked)
				{
					DataTable dtSh=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.MtsExportReview);
					if(dtSh!=null && dtSh.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"shsb");
						webObj.UploadCkshb(sbid,id,dtSh);
					}
				}
				// Runs whether or not any table checkbox was checked.
				webObj.MakeTshzb(sbid);
				waitobj.MessageText="正在进行数据校验，请稍候……";
				webObj.DataCheck(sbid);
			}
			// The period and batch come from the agency table's first row and replace the values
			// read from the company table. That table must be non-empty even when DbtsCheckBox is
			// unchecked.
			if(tabIndex==2)
			{
				DataTable dt1=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.DbDeclaration);
				if(dt1==null || dt1.Rows.Count==0)
					throw new Exception("代办退税明细申报表为空！");
				ssq=(string)dt1.Rows[0]["sbym"];
				sbpcs=(string)dt1.Rows[0]["sbpc"];
				sbid=webObj.GetSbid("A0310001",ssq,sbpcs);
				if(sbid=="")
				{
					webObj.CreateSb("A0310001",ssq,sbpcs);
					sbid=webObj.GetSbid("A0310001",ssq,sbpcs);
				}
				if(sbid=="")
					throw new Exception("创建申报年月："+ssq+" 批次："+sbpcs+"失败！");
				if(DbtsCheckBox.Checked)
				{
					if(dt1!=null && dt1.Rows.Count>0)
					{
						string sbbid=webObj.GetSbbid(sbid,"dbtsmx");
						webObj.UploadDbtssb(sbid,sbbid,dt1);
					}
				}
				if(WzfCksptzCheckBox.Checked)
				{
					DataTable dtCkspsptz=OfflineTssb.ReadTssbXMLDataTable(file,OfflineTssb.TssbTableName.DbCustomsNotice);
					if(dtCkspsptz!=null && dtCkspsptz.Rows.Count>0)
					{
						string id=webObj.GetSbbid(sbid,"cksptz");
						webObj.UploadCksptzb(sbid,id,dtCkspsptz);
					}
				}
				waitobj.MessageText="正在进行数据校验，请稍候……";
				webObj.DataCheck(sbid);
			}
		}

		/// <summary>
		/// One shared dialog serves all three tabs, so the current tab's path is preselected before
		/// it opens.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			if(scFileName.Text!="")
				this.openFileDialog1.FileName=scFileName.Text;
			if(this.openFileDialog1.ShowDialog(this)==DialogResult.OK)
				this.scFileName.Text=this.openFileDialog1.FileName;
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			if(wmFileName.Text!="")
				this.openFileDialog1.FileName=wmFileName.Text;
			if(this.openFileDialog1.ShowDialog(this)==DialogResult.OK)
				this.wmFileName.Text=this.openFileDialog1.FileName;
		}

		//上传-读取资料线程
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// e.Error holds any exception thrown by Upload. Setting DialogResult to OK closes the
			// form when it was opened with ShowDialog.
			if(e.Error==null)
			{
				MessageBox.Show(this,"数据上传成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				this.DialogResult=DialogResult.OK;
			}
			else
				MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			// Closing the wait dialog returns control from ShowDialog in button8_Click.
			waitobj.Dispose();
		}

		/// <summary>
		/// Runs on the worker thread; Upload passes its control access to the UI thread.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			Upload();
		}

		private void button8_Click(object sender, System.EventArgs e)
		{
			// The worker starts first; the modal wait dialog then blocks further clicks until
			// RunWorkerCompleted disposes it.
			this.backgroundWorker1.RunWorkerAsync();
			waitobj=new WaitForm("正在上传申报数据，请稍候……");
			waitobj.ShowDialog(this);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Calls Upload directly on the UI thread, where its Invoke calls run inline.
			Upload();
		}

		/// <summary>
		/// Same browse logic as button3_Click and button5_Click, for the third tab's file box.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if (wzfFileName.Text != "")
				this.openFileDialog1.FileName = wzfFileName.Text;
			if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
				this.wzfFileName.Text = this.openFileDialog1.FileName;
		}
	}
}
