/*
 * Shows a small, non-closable progress dialog that replaces the local commodity code table with a
 * freshly downloaded copy. The Load handler starts a BackgroundWorker, and the worker runs
 * CopyData. CopyData downloads cmcode.zip into a temp folder and unzips it. It then reads
 * cmcode.xml and rewrites the cmcode table inside one transaction, marshalling each label and
 * progress-bar update back to the UI thread through Invoke. When the worker finishes, any error is
 * shown and the form disposes itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Net;
using Belsadex.Common;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace TaxRefundTools
{
	/// <summary>
	/// CmcodeUpdateForm 的摘要说明。
	/// </summary>
	public class CmcodeUpdateForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Base folder URL; CopyData appends "cmcode.zip" to it to build the download address.
		/// </summary>
		private const string DefaultURL = "HTTP://WWW.downloads.example:8558/SoftWare/CMCODE/";

		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label MessageLabel;
		/// <summary>
		/// Runs CopyData off the UI thread so the dialog keeps repainting while the download and
		/// inserts run.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundWorker1;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CmcodeUpdateForm()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(16, 40);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(392, 23);
			this.progressBar1.TabIndex = 0;
			// 
			// MessageLabel
			// 
			this.MessageLabel.AutoSize = true;
			this.MessageLabel.Location = new System.Drawing.Point(16, 16);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(197, 12);
			this.MessageLabel.TabIndex = 1;
			this.MessageLabel.Text = "正在读取新版商品代码库数据......";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// CmcodeUpdateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(425, 81);
			this.ControlBox = false;
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.progressBar1);
			this.Name = "CmcodeUpdateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "商品代码库更新";
			this.Load += new System.EventHandler(this.UpdateDatabaseForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Methods
		/// <summary>
		/// Maps a logical database name to a full file path; any name other than data.mdb or
		/// data_new.mdb yields an empty string.
		/// </summary>
		private string GetDatabaseFileName(string database)
		{
			string filename = "";

			switch(database.ToLower())
			{
				case "data.mdb":
					DataRow configuration = Server.GetConfiguration();
					// A bare "data.mdb" setting is made absolute against the startup folder, e.g.
					// "C:\App" gives "C:\App\data.mdb"; any other configured value is returned
					// unchanged.
					if(Convert.ToString(configuration["Database"]).ToLower() == "data.mdb")
					{
						string dbpath = System.Windows.Forms.Application.StartupPath;
						if(!dbpath.EndsWith(@"\")) dbpath += @"\";
						configuration["Database"] = dbpath + (string)configuration["Database"];
					}
					filename = (string)configuration["Database"];
					break;

				case "data_new.mdb":
					string npath = System.Windows.Forms.Application.StartupPath;
					if(!npath.EndsWith(@"\")) npath += @"\";
					filename = npath + "data_new.mdb";
					break;
			}

			return filename;
		}

		/// <summary>
		/// Builds an Access connection from the configured provider, server and credentials, with
		/// only the file path varying by logical name.
		/// </summary>
		private Database CreateDatabase(string database)
		{
			DataRow configuration = Server.GetConfiguration();

			return DatabaseFactory.CreateDatabase((string)configuration["DatabaseProviderName"],
				(string)configuration["Server"],
				GetDatabaseFileName(database),
				(string)configuration["UserID"],
				(string)configuration["Password"],
				DatabaseType.Access);
		}

		private CommandTextBuilder CreateCommandText()
		{
			return new AccessCommandTextBuilder();
		}

		/// <summary>
		/// Runs on the worker thread, so every control access goes through Invoke. Any exception
		/// rolls back the table rewrite and is rethrown to RunWorkerCompleted through e.Error.
		/// </summary>
		private void CopyData()
		{
			Database database = CreateDatabase("data.mdb");
			CommandTextBuilder commandTextBuilder = CreateCommandText();
			Zip zip = new Zip();

			try
			{
				Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在下载新版商品代码库，请稍候......"; MessageLabel.Refresh(); });

				string path = Application.StartupPath;
				if(!path.EndsWith(@"\")) path += @"\";
				// Both the zip and its extracted contents go in a "temp" subfolder of the startup
				// directory, which is created on first use.
				if(!System.IO.Directory.Exists(path + "temp"))
					System.IO.Directory.CreateDirectory(path + "temp");

				WebClient webClient = new WebClient();
				webClient.DownloadFile(new Uri(DefaultURL + "cmcode.zip"), path + @"temp\cmcode.zip");

				Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在解压新版商品代码库，请稍候......"; MessageLabel.Refresh(); });
                
				zip.UnZipFile(path + @"temp\cmcode.zip", path + "temp");

				Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在读取新版商品代码库，请稍候......"; MessageLabel.Refresh(); });
                
				DataSet dataset = new DataSet();
				// The archive is expected to contain cmcode.xml; only the first table read from it
				// is imported.
				dataset.ReadXml(path + @"temp\cmcode.xml");
				DataTable table = dataset.Tables[0];

                
				// Maximum equals the row count and each insert adds 1, so the bar is full exactly
				// when the last row is written.
				Invoke((MethodInvoker)delegate { progressBar1.Maximum = table.Rows.Count; });

				Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在更新商品代码库数据，请稍候......"; MessageLabel.Refresh(); });

				// The delete and all inserts share one transaction, so a failure partway leaves
				// the previous cmcode rows intact after rollback.
				database.BeginTransaction();
				database.ExecuteCommand(CommandType.Text, "delete from cmcode");
				string[] cmcodeFields = new string[]{"code","st_date","end_date","name","dwcode","unit","bcflag",
														"sz","zssl_set","clde","cjdl","tsl","tsflag" };
				foreach(DataRow row in table.Rows)
				{
					// Text fields are trimmed and the dates converted before the insert text is
					// built from the 13 listed columns.
					row["code"] = ((string)row["code"]).Trim();
					row["name"] = ((string)row["name"]).Trim();
					row["unit"] = ((string)row["unit"]).Trim();
					row["st_date"] = Convert.ToDateTime(row["st_date"]);
					row["end_date"] = Convert.ToDateTime(row["end_date"]);
					database.ExecuteCommand(CommandType.Text,
						commandTextBuilder.CreateInsertCommandText("cmcode", 
						row,cmcodeFields, true));		
					Invoke((MethodInvoker)delegate { progressBar1.Value += 1; });
				}
				database.CommitTransaction();
				database = null;
				GC.Collect();
			}
			catch(Exception ex)
			{
				try
				{
					// Rollback errors are swallowed so that the original exception, not a rollback
					// failure, reaches the caller.
					database.RollbackTransaction();
				}
				catch{}
				throw ex;
			}
		}

		#endregion Methods

		#region Delegate
		private delegate void DUpdateDatabase();
		#endregion Delegate

		#region Callback Function

		private void CallBack(IAsyncResult result)
		{
		}

		#endregion Callback Function

		#region Event-handling Method
		private void UpdateDatabaseForm_Load(object sender, System.EventArgs e)
		{
			backgroundWorker1.RunWorkerAsync();
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			CopyData();
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// e.Error holds any exception thrown by CopyData on the worker thread.
			if(e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The form closes whether or not the update succeeded.
			Dispose();
		}
		#endregion Event-handling Method
	}
}
