using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Belsadex.Common;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace TaxRefundTools
{
	/// <summary>
	/// 数据库升级：把 data.mdb 的数据导入新版 data_new.mdb 的空表，再以新版数据库替换 data.mdb。
	/// </summary>
	public class DatabaseUpdateForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label MessageLabel;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;

		public DatabaseUpdateForm()
		{
			InitializeComponent();
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.progressBar1.Location = new System.Drawing.Point(16, 40);
			this.progressBar1.Size = new System.Drawing.Size(392, 23);
			this.MessageLabel.AutoSize = true;
			this.MessageLabel.Location = new System.Drawing.Point(16, 16);
			this.MessageLabel.Text = "正在读取新版数据库数据......";
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.ClientSize = new System.Drawing.Size(425, 81);
			this.ControlBox = false;
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.progressBar1);
			this.Name = "DatabaseUpdateForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "数据库升级";
			this.Load += new System.EventHandler(this.UpdateDatabaseForm_Load);
		}
		#endregion

		#region Methods
		private string GetDatabaseFileName(string database)
		{
			string filename = "";

			switch(database.ToLower())
			{
				case "data.mdb":
					DataRow configuration = Server.GetConfiguration();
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

		//后台线程通过 Invoke 更新界面
		private void ShowMessage(string text)
		{
			Invoke((MethodInvoker)delegate { MessageLabel.Text = text; MessageLabel.Refresh(); });
		}

		private void ShowProgress(int value, int maximum)
		{
			Invoke((MethodInvoker)delegate { progressBar1.Maximum = maximum; progressBar1.Value = value; });
		}

		private void CopyData()
		{
			Database database = CreateDatabase("data.mdb");
			Database newDatabase = CreateDatabase("data_new.mdb");
			CommandTextBuilder commandTextBuilder = CreateCommandText();

			try
			{
				ShowMessage("正在读取需要升级的数据表列表，请稍候......");

				DataTable tables;
				using(DbConnection connection = newDatabase.CreateConnection())
				{
					connection.Open();
					tables = connection.GetSchema("Tables");
				}

				newDatabase.BeginTransaction();
				foreach(DataRow item in tables.Rows)
				{
					ShowProgress(tables.Rows.IndexOf(item) + 1, tables.Rows.Count);
					string tableName = (string)item["TABLE_NAME"];
					//新版数据库中已有数据的表（代码表、版本信息）保留新版数据
					if(Convert.ToString(item["TABLE_TYPE"]).ToUpper() != "TABLE" ||
						Convert.ToInt32(newDatabase.ExecuteScalar(CommandType.Text, "select count(*) from [" + tableName + "]")) > 0) continue;

					ShowMessage("正在升级<" + tableName + ">表数据，请稍候......");

					DataTable table;
					try
					{
						table = database.ExecuteDataTable(CommandType.Text, "select * from [" + tableName + "]", tableName);
					}
					catch
					{
						continue; //旧版数据库中没有此表
					}
					DataTable newTable = newDatabase.ExecuteDataTable(CommandType.Text, "select * from [" + tableName + "] where 1=0", tableName);
					List<string> fields = new List<string>();
					foreach(DataColumn column in newTable.Columns)
						if(table.Columns.Contains(column.ColumnName)) fields.Add(column.ColumnName);

					foreach(DataRow row in table.Rows)
						newDatabase.ExecuteCommand(CommandType.Text,
							commandTextBuilder.CreateInsertCommandText(tableName, row, fields.ToArray(), true));
				}
				newDatabase.CommitTransaction();
				database = null;
				newDatabase = null;
				GC.Collect();
			}
			catch(Exception ex)
			{
				try
				{
					newDatabase.RollbackTransaction();
				}
				catch{}
				throw ex;
			}

			ShowMessage("正在替换数据库，请稍候......");

			string filename = GetDatabaseFileName("data.mdb");
			File.Copy(filename, filename + "." + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".bak", true);
			File.Copy(GetDatabaseFileName("data_new.mdb"), filename, true);
		}
		#endregion Methods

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
			if(e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Dispose();
		}
		#endregion Event-handling Method
	}
}
