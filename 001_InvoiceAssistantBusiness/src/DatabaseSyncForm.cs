/*
 * Runs a one-way sync of the company's Access tables between the local database and the server
 * behind Server, in the direction picked by the radio buttons. button3_Click locks the controls
 * and starts backgroundWorker1. Its DoWork handler calls UploadData or DownloadData, and those
 * report status through Invoke-based helpers. Upload sends each checked table to the server
 * filtered by cpcode. Download replaces local rows key by key inside one transaction.
 * RunWorkerCompleted restores the controls and disposes the form only when no exception escaped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Belsadex.Common;
using Belsadex.Service;
using InvoiceAssistant.AutomaticInvoicing;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace InvoiceAssistant.Business
{
	/// <summary>
	/// 数据库同步
	/// </summary>
	public class DatabaseSyncForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Built in the constructor from the company code; every UploadDBData and DownloadDBData
		/// call goes through this one instance.
		/// </summary>
		Server serverobj=null;
		/// <summary>
		/// 企业代码
		/// </summary>
		string cpcode="";
		VersionType VersionType;
		private System.Windows.Forms.CheckBox BgdCheck;
		private System.Windows.Forms.CheckBox CkfpDataCheck;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label MessageLabel;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton DataMode0;
		private System.Windows.Forms.RadioButton DataMode1;
		private System.Windows.Forms.CheckBox BicodeCheck;
		private System.Windows.Forms.CheckBox InvoiceTitleCheck;
		private System.Windows.Forms.CheckBox CkshCheck;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent runs first, so the checkboxes and radio buttons already hold their
		/// designer defaults (all tables checked, upload selected) before the sync fields are set.
		/// </summary>
		public DatabaseSyncForm(string cpcode,VersionType versionType)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();

            this.cpcode = cpcode;
			this.VersionType = versionType;
            this.serverobj = new Server(cpcode);
		}

		/// <summary>
		/// Maps a logical database name to a file path; names other than the two handled cases
		/// return an empty string.
		/// </summary>
		private string GetDatabaseFileName(string database)
		{
			string result="";
			string startupPath;
			DataRow configData;
			switch(database.ToLower())
			{
				case "data.mdb":
					configData = Server.GetConfiguration();
					// Only the bare configured name "data.mdb" is made absolute, e.g. a startup
					// path of C:\App becomes C:\App\data.mdb; any other configured value is
					// returned as configured.
					if(Convert.ToString(configData["Database"]).ToLower()=="data.mdb")
					{
						startupPath=System.Windows.Forms.Application.StartupPath;
						if(!startupPath.EndsWith("\\"))
							startupPath+="\\";
						configData["Database"] = startupPath+(string)configData["Database"];
					}
					result = (string)configData["Database"];
					break;
				case "data_new.mdb":
					startupPath=System.Windows.Forms.Application.StartupPath;
					if(!startupPath.EndsWith("\\"))
						startupPath+="\\";
					result = startupPath + "data_new.mdb";
					break;
			}

			return result;
		}

		/// <summary>
		/// Opens an Access database at the given path, with provider, server and credentials read
		/// from the configuration row.
		/// </summary>
		private Database CreateDatabase(string database)
		{
			DataRow configdata = Server.GetConfiguration();
			return DatabaseFactory.CreateDatabase((string)configdata["DatabaseProviderName"],(string)configdata["Server"],database,(string)configdata["UserID"],(string)configdata["Password"],DatabaseType.Access);
		}

		private CommandTextBuilder CreateCommandText()
		{
			return new JalteRel.Data.CommandText.AccessCommandTextBuilder();
		}

		private void CallBack(IAsyncResult result)
		{

		}

		private void ShowMessage(string text)
		{
			// Invoke runs the delegate on the UI thread and waits, so the worker only continues
			// once the label shows the text; Refresh repaints it at once.
			this.Invoke((MethodInvoker)delegate{this.MessageLabel.Text=text;this.MessageLabel.Refresh();});
		}

		private void StartProgress(int maximum)
		{
			// Resets the value before the maximum so a lower maximum cannot fall below the current
			// value; each table's loop calls this again with its own row count.
			this.Invoke((MethodInvoker)delegate{this.progressBar1.Value=0;this.progressBar1.Maximum=maximum;});
		}

		private void StepProgress()
		{
			this.Invoke((MethodInvoker)delegate{this.progressBar1.Value+=1;});
		}

		/// <summary>
		/// 数据上传
		/// </summary>
		private void UploadData()
		{
			// Upload uses no transaction: each checked table is read in full and handed to the
			// server one after another, so a failure leaves the earlier tables already sent.
			Database db = CreateDatabase(GetDatabaseFileName("data.mdb"));
			CommandTextBuilder cmdTextBuilder = CreateCommandText();

			Zip zipobj=new Zip();
			try
			{
				ShowMessage("正在读取需要上传的数据表列表，请稍候......");

				// A null company code becomes empty, and single quotes are doubled so the value
				// stays inside the SQL string literal, e.g. O'Neil becomes O''Neil.
				string cpcodeSql = (this.cpcode ?? "").Replace("'","''");
				DataTable DataList=null;
				if(this.BicodeCheck.Checked) //上传币别汇率表 
				{
					ShowMessage("正在上传<币别汇率数据>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT * FROM bicode_sub where cpcode='"+cpcodeSql+"' order by cpcode,sb_ym,code","data");
					this.serverobj.UploadDBData("bicode_sub",DataList);
				}
				if(this.BgdCheck.Checked) //上传报关单 
				{
					ShowMessage("正在上传<报关单数据>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT * FROM bgd where cpcode='"+cpcodeSql+"' order by cpcode,bsm,bgd_no","data");
					this.serverobj.UploadDBData("bgd",DataList);
				}
				if(this.InvoiceTitleCheck.Checked) //上传企业基础信息 
				{
					ShowMessage("正在上传<客户信息>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT * FROM invoicetitle where cpcode='"+cpcodeSql+"' order by cpcode,nsrmc","data");
					this.serverobj.UploadDBData("invoicetitle",DataList);
				}
				if(this.CkshCheck.Checked) //上传收汇核销单数据
				{
					ShowMessage("正在上传<出口收汇数据>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT * FROM cksh where cpcode='"+cpcodeSql+"' order by cpcode,sb_no","data");
					this.serverobj.UploadDBData("cksh",DataList);
				}
				if(this.CkfpDataCheck.Checked) //上传出口发票数据
				{
					ShowMessage("正在上传<出口发票数据：出口发票明细数据>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT * FROM ckfp where cpcode='"+cpcodeSql+"' order by op_date","data");
					this.serverobj.UploadDBData("ckfp",DataList);

					ShowMessage("正在上传<出口发票数据：出口发票明细数据>，请稍候......");
					// ckfp_sub rows are filtered through a join on ckfp_ID, which also puts
					// ckfp.cpcode into each uploaded row.
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT ckfp.cpcode,ckfp_sub.* FROM ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID where cpcode='"+cpcodeSql+"' order by ckfp_sub.ID","data");
					this.serverobj.UploadDBData("ckfp_sub",DataList);

					ShowMessage("正在上传<出口发票数据：出口货物收汇明细数据>，请稍候......");
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT ckfp.cpcode,ckfp_sh.* FROM ckfp inner join ckfp_sh on ckfp.ckfp_ID=ckfp_sh.ckfp_ID where cpcode='"+cpcodeSql+"' order by ckfp_sh.ID","data");
					this.serverobj.UploadDBData("ckfp_sh",DataList);

					ShowMessage("正在上传<出口发票数据：电子发票开票数据>，请稍候......");
					// Upload only updates the message label; the progress bar is driven by the
					// download loops.
					DataList=db.ExecuteDataTable(CommandType.Text,"SELECT dzfp_log.* FROM dzfp_log where cpcode='"+cpcodeSql+"' order by dzfp_log.ID","data");
					this.serverobj.UploadDBData("dzfp_log",DataList);
				}
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		/// <summary>
		/// 数据下载
		/// </summary>
		private void DownloadData()
		{
			// All selected tables are written inside a single transaction, so either every
			// downloaded row is applied or, on an exception, the rollback undoes them together.
			Database db = CreateDatabase(GetDatabaseFileName("data.mdb"));
			CommandTextBuilder cmdTextBuilder = CreateCommandText();

			Zip zipobj=new Zip();
			try
			{
				ShowMessage("正在读取需要下载的数据表列表，请稍候......");

				DataTable DataList=null;
				db.BeginTransaction();

				DataRow rowTmp;
				/* 下载币别代码数据表 */
				if(this.BicodeCheck.Checked) 
				{
					ShowMessage("正在下载<币别汇率数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("bicode_sub","");

					// The bar is reset for each table, so it shows progress within the current
					// table, not across the whole run.
					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;
						// Each row is applied as delete-by-key then insert, so a row already
						// present locally with the same cpcode, sb_ym and code is replaced instead
						// of duplicated.
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("bicode_sub",rowTmp,"cpcode","sb_ym","code"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("bicode_sub",rowTmp));
						StepProgress();
					}
				}
				/* 下载报关单数据表 */
				if(this.BgdCheck.Checked) 
				{
					ShowMessage("正在下载<报关单数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("bgd","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("bgd",rowTmp,"cpcode","bsm","bgd_no"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("bgd",rowTmp));
						StepProgress();
					}
				}
				/* 下载企业信息数据表 */
				if(this.InvoiceTitleCheck.Checked) 
				{
					ShowMessage("正在下载<客户信息>，请稍候......");

					DataList=this.serverobj.DownloadDBData("invoicetitle","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("invoicetitle",rowTmp,"cpcode","nsrmc"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("invoicetitle",rowTmp));
						StepProgress();
					}
				}
				/* 下载收汇核销单数据表 */
				if(this.CkshCheck.Checked) 
				{
					ShowMessage("正在下载<出口收汇数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("cksh","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;
						// The local key for cksh is cpcode, sb_no and busicode.
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("cksh",rowTmp,"cpcode","sb_no","busicode"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("cksh",rowTmp));
						StepProgress();
					}
				}
				/* 下载出口发票数据表：出口发票表、出口发票明细表(出口发票表对应出口发票明细表)、出口货物收汇明细表(出口发票表对应出口货物收汇明细表) */
				if(this.CkfpDataCheck.Checked)
				{
					/* 下载出口发票数据表 */
					ShowMessage("正在下载<出口发票数据：出口发票明细数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("ckfp","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;

						// The invoice header, all of its detail rows and its receipt rows are deleted
						// by ckfp_ID before the header is re-inserted. The ckfp_sub loop below
						// therefore inserts into an already cleared set and does no delete of its
						// own. This only holds while the ckfp loop runs before the ckfp_sub loop.
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("ckfp",rowTmp,"ckfp_ID"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("ckfp_sub",rowTmp,"ckfp_ID"));
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("ckfp_sh",rowTmp,"ckfp_ID"));

						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("ckfp",rowTmp,new string[]{"ID"},false));

						StepProgress();
					}

					/* 下载出口发票明细表 */
					ShowMessage("正在下载<出口发票数据：出口发票明细数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("ckfp_sub","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;

						// ID and cpcode are left out of the insert; cpcode is the column the
						// upload query joined in from ckfp.
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("ckfp_sub",rowTmp,new string[]{"ID","cpcode"},false));
						
						StepProgress();
					}

					/* 下载出口货物收汇明细表 */
					ShowMessage("正在下载<出口发票数据：出口货物出口收汇明细数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("ckfp_sh","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;
						
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("ckfp_sh",rowTmp,new string[]{"ID","cpcode"},false));
						
						StepProgress();
					}

					/* 下载电子发票开票日志表 */
					ShowMessage("正在下载<出口发票数据：电子发票开票数据>，请稍候......");

					DataList=this.serverobj.DownloadDBData("dzfp_log","");

					StartProgress(DataList.Rows.Count);
					foreach(DataRow dr in DataList.Rows)
					{
						rowTmp = dr;

						// When both bsm and fpqqlsh are empty, fp_dm and inv_no are added to the
						// delete key; otherwise two log rows both lacking bsm and fpqqlsh would
						// share a key, and the second row's delete would remove the first row just
						// inserted.
						if((string)rowTmp["bsm"]==""&&(string)rowTmp["fpqqlsh"]=="")
						{
							db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("dzfp_log",rowTmp,"cpcode","bsm","fpqqlsh","fp_dm","inv_no"));
						}
						else
						{
							db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateDeleteCommandText("dzfp_log",rowTmp,"cpcode","bsm","fpqqlsh"));
						}
						 
						db.ExecuteCommand(CommandType.Text,cmdTextBuilder.CreateInsertCommandText("dzfp_log",rowTmp,new string[]{"ID"},false));
						
						StepProgress();
					}
				}

				// Reached only when every checked table finished without an exception.
				db.CommitTransaction();
			}
			catch(Exception exc)
			{
				try
				{
				// A failing rollback is swallowed so that the original exception is the one
				// rethrown to the worker.
				db.RollbackTransaction();
				}
				catch{}
				throw exc;
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The buttons are hidden and the option panel disabled so the checkboxes and
				// direction cannot be changed while the worker reads them.
				this.button2.Visible=false;
				this.button3.Visible=false;
				this.MessageLabel.Visible=true;
				this.progressBar1.Visible=true;
				this.panel1.Enabled = false;
				this.backgroundWorker1.RunWorkerAsync();
			}
			catch(Exception exc)
			{
				MessageBox.Show(this,exc.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// An exception from either method is captured by BackgroundWorker and reported as e.Error
		/// in RunWorkerCompleted.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The first radio button means local to cloud (upload). Anything else downloads.
			// This runs on the worker thread: the label and progress bar are set through Invoke.
			if(DataMode0.Checked)
				UploadData();
			else
				DownloadData();
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// This handler runs on the UI thread, so controls are set directly without Invoke.
			this.MessageLabel.Visible=false;
			this.progressBar1.Visible=false;
			this.button2.Visible=true;
			this.button3.Visible=true;
			this.panel1.Enabled = true;
			// On success the form is disposed, which closes it; on error it stays open with the
			// controls restored so the user can retry.
			if(e.Error==null)
			{
				MessageBox.Show(this,"系统数据同步成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				GC.Collect();
				this.Dispose();
			}
			else
			{
				MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Runs the download on the UI thread; the helpers still work because Invoke from the
			// owning thread executes the delegate directly.
			DownloadData();
		}

		private delegate void DFunction();

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the controls added to the form are
			// disposed by base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.BgdCheck = new System.Windows.Forms.CheckBox();
            this.CkfpDataCheck = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CkshCheck = new System.Windows.Forms.CheckBox();
            this.InvoiceTitleCheck = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DataMode0 = new System.Windows.Forms.RadioButton();
            this.DataMode1 = new System.Windows.Forms.RadioButton();
            this.BicodeCheck = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BgdCheck
            // 
            this.BgdCheck.AutoSize = true;
            this.BgdCheck.Checked = true;
            this.BgdCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BgdCheck.Location = new System.Drawing.Point(152, 16);
            this.BgdCheck.Name = "BgdCheck";
            this.BgdCheck.Size = new System.Drawing.Size(84, 16);
            this.BgdCheck.TabIndex = 0;
            this.BgdCheck.Text = "报关单数据";
            this.BgdCheck.UseVisualStyleBackColor = true;
            // 
            // CkfpDataCheck
            // 
            this.CkfpDataCheck.AutoSize = true;
            this.CkfpDataCheck.Checked = true;
            this.CkfpDataCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkfpDataCheck.Location = new System.Drawing.Point(152, 48);
            this.CkfpDataCheck.Name = "CkfpDataCheck";
            this.CkfpDataCheck.Size = new System.Drawing.Size(96, 16);
            this.CkfpDataCheck.TabIndex = 1;
            this.CkfpDataCheck.Text = "出口发票数据";
            this.CkfpDataCheck.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(280, 128);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(80, 24);
            this.button2.TabIndex = 17;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(192, 128);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 16;
            this.button3.Text = "开始同步";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(0, 141);
            this.progressBar1.Maximum = 5;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(370, 18);
            this.progressBar1.TabIndex = 21;
            this.progressBar1.Visible = false;
            // 
            // MessageLabel
            // 
            this.MessageLabel.BackColor = System.Drawing.Color.Transparent;
            this.MessageLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MessageLabel.Location = new System.Drawing.Point(0, 120);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(370, 21);
            this.MessageLabel.TabIndex = 22;
            this.MessageLabel.Text = "正在读取需要转换的数据表列表......";
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MessageLabel.Visible = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CkshCheck);
            this.panel1.Controls.Add(this.InvoiceTitleCheck);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.BicodeCheck);
            this.panel1.Controls.Add(this.BgdCheck);
            this.panel1.Controls.Add(this.CkfpDataCheck);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(370, 120);
            this.panel1.TabIndex = 23;
            // 
            // CkshCheck
            // 
            this.CkshCheck.AutoSize = true;
            this.CkshCheck.Checked = true;
            this.CkshCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkshCheck.Location = new System.Drawing.Point(16, 48);
            this.CkshCheck.Name = "CkshCheck";
            this.CkshCheck.Size = new System.Drawing.Size(96, 16);
            this.CkshCheck.TabIndex = 33;
            this.CkshCheck.Text = "出口收汇数据";
            this.CkshCheck.UseVisualStyleBackColor = true;
            // 
            // InvoiceTitleCheck
            // 
            this.InvoiceTitleCheck.AutoSize = true;
            this.InvoiceTitleCheck.Checked = true;
            this.InvoiceTitleCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InvoiceTitleCheck.Location = new System.Drawing.Point(280, 16);
            this.InvoiceTitleCheck.Name = "InvoiceTitleCheck";
            this.InvoiceTitleCheck.Size = new System.Drawing.Size(72, 16);
            this.InvoiceTitleCheck.TabIndex = 29;
            this.InvoiceTitleCheck.Text = "客户信息";
            this.InvoiceTitleCheck.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DataMode0);
            this.groupBox1.Controls.Add(this.DataMode1);
            this.groupBox1.Location = new System.Drawing.Point(8, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 40);
            this.groupBox1.TabIndex = 28;
            this.groupBox1.TabStop = false;
            // 
            // DataMode0
            // 
            this.DataMode0.AutoSize = true;
            this.DataMode0.Checked = true;
            this.DataMode0.Location = new System.Drawing.Point(8, 16);
            this.DataMode0.Name = "DataMode0";
            this.DataMode0.Size = new System.Drawing.Size(131, 16);
            this.DataMode0.TabIndex = 25;
            this.DataMode0.TabStop = true;
            this.DataMode0.Text = "本地数据同步至云端";
            this.DataMode0.UseVisualStyleBackColor = true;
            // 
            // DataMode1
            // 
            this.DataMode1.AutoSize = true;
            this.DataMode1.Location = new System.Drawing.Point(216, 16);
            this.DataMode1.Name = "DataMode1";
            this.DataMode1.Size = new System.Drawing.Size(131, 16);
            this.DataMode1.TabIndex = 26;
            this.DataMode1.Text = "云端数据同步至本地";
            this.DataMode1.UseVisualStyleBackColor = true;
            // 
            // BicodeCheck
            // 
            this.BicodeCheck.AutoSize = true;
            this.BicodeCheck.Checked = true;
            this.BicodeCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BicodeCheck.Location = new System.Drawing.Point(16, 16);
            this.BicodeCheck.Name = "BicodeCheck";
            this.BicodeCheck.Size = new System.Drawing.Size(96, 16);
            this.BicodeCheck.TabIndex = 27;
            this.BicodeCheck.Text = "币别汇率数据";
            this.BicodeCheck.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 120);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 24;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DatabaseSyncForm
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(370, 159);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseSyncForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统数据同步";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
