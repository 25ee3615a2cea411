/*
 * Copies company rows between the local Access database and a remote server through serverobj, in
 * the direction picked by the two radio buttons. The start button hides the buttons, shows the
 * label and progress bar, locks the option panel and starts the background worker. The worker
 * calls UploadData or DownloadData, and RunWorkerCompleted restores the controls. UploadData reads
 * each checked category filtered by cpcode and the date range and sends each table whole.
 * DownloadData fetches tables by date range and, inside one local transaction, replaces matching
 * local rows with the downloaded ones. Load presets the range to the current month up to today.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Belsadex.Service;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace TaxRefundTools
{
	/// <summary>
	/// 云端、本地数据库同步
	/// </summary>
	public partial class DatabaseSyncForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Given once to the constructor; it builds serverobj and is escaped into the cpcode filter
		/// of every upload query.
		/// </summary>
		private string cpcode="";

		/// <summary>
		/// Created once per form from cpcode; every upload and download call goes through this
		/// instance.
		/// </summary>
		private Belsadex.Common.Server serverobj;

		private VersionType VersionType;

		private System.Windows.Forms.CheckBox SCDataCheck;
		private System.Windows.Forms.CheckBox WMDataCheck;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label MessageLabel;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.RadioButton DataMode0;
		private System.Windows.Forms.RadioButton DataMode1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox BicodeCheck;
		private System.Windows.Forms.CheckBox BgdCheck;
		private System.Windows.Forms.CheckBox ZyfpCheck;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.DateTimePicker EndDate;
		private System.Windows.Forms.DateTimePicker StartDate;
		private System.Windows.Forms.Label label9;

		private delegate void DFunction();

		public DatabaseSyncForm(string cpcode,VersionType versionType)
		{
			// Runs first so the designer controls exist before the form's fields are set.
			InitializeComponent();

			this.cpcode=cpcode;
			this.VersionType=versionType;

			serverobj=new Belsadex.Common.Server(cpcode);
		}

		/// <summary>
		/// Maps a logical file name to a full path. For "data.mdb" it uses the configured Database
		/// value, prefixing the startup folder only when that value is the bare name. For example,
		/// StartupPath C:\App gives C:\App\data.mdb, while any other configured path is returned as
		/// is. "data_new.mdb" always resolves under the startup folder, and any other name returns
		/// "".
		/// </summary>
		private string GetDatabaseFileName(string database)
		{
			string result="",appdir="";

			switch(database.ToLower())
			{
				case "data.mdb":

					DataRow configobj=Belsadex.Common.Server.GetConfiguration();

					if(Convert.ToString(configobj["Database"]).ToLower()=="data.mdb")
					{
						appdir=System.Windows.Forms.Application.StartupPath;
						// StartupPath may lack a trailing backslash; without this check the folder
						// and file name would run together.
						if(!appdir.EndsWith("\\")) appdir+="\\";

						configobj["Database"]=appdir+(string)configobj["Database"];
					}

					result=(string)configobj["Database"];

					break;

				case "data_new.mdb":

					appdir=System.Windows.Forms.Application.StartupPath;
					if(!appdir.EndsWith("\\")) appdir+="\\";

					result=appdir+"data_new.mdb";

					break;
			}

			return result;
		}

		private JalteRel.Data.Database CreateDatabase(string database)
		{
			// The casts need each of these configuration columns to hold a string; a DBNull value
			// throws InvalidCastException.
			DataRow configobj=Belsadex.Common.Server.GetConfiguration();

			return DatabaseFactory.CreateDatabase((string)configobj["DatabaseProviderName"],(string)configobj["Server"],database,(string)configobj["UserID"],(string)configobj["Password"],JalteRel.Data.DatabaseType.Access);
		}

		private JalteRel.Data.CommandText.CommandTextBuilder CreateCommandText()
		{
			// Matches the Access database type used in CreateDatabase, so the generated delete and
			// insert text suits the local file.
			return new AccessCommandTextBuilder();
		}

		private void CallBack(IAsyncResult result)
		{
		}

		// UploadData and DownloadData run on the worker thread: the label and progress bar are set through Invoke.
		private void ShowMessage(string text)
		{
			this.Invoke((MethodInvoker)delegate{this.MessageLabel.Text=text;this.MessageLabel.Refresh();});
		}

		private void StartProgress(int maximum)
		{
			// Each table restarts the bar: Value goes back to 0 and Maximum becomes that table's
			// row count. For 120 rows, the bar fills after 120 StepProgress calls. Upload never
			// calls this, so during upload the bar stays at the designer's range.
			this.Invoke((MethodInvoker)delegate{this.progressBar1.Value=0;this.progressBar1.Maximum=maximum;});
		}

		private void StepProgress()
		{
			// Called once per row after StartProgress(rowcount), so Value never goes past Maximum.
			this.Invoke((MethodInvoker)delegate{this.progressBar1.Value+=1;});
		}

		/// <summary>
		/// Writes nothing locally. Each checked category is read into one DataTable and passed
		/// whole to UploadDBData, in a fixed order: rates, customs forms, invoices, then the two
		/// declaration groups.
		/// </summary>
		private void UploadData()
		{
			///加载本地数据到内存中，准备执行同步操作
			JalteRel.Data.Database datasource=CreateDatabase(GetDatabaseFileName("data.mdb"));
			JalteRel.Data.CommandText.CommandTextBuilder CommandText=CreateCommandText();
			
			Belsadex.Common.Zip zipobj=new Belsadex.Common.Zip();

			// Doubling single quotes keeps a code such as A'B inside the quoted literal as A''B; a
			// null code becomes "" and the filter then compares against an empty string.
			string cpcodeSql=(this.cpcode==null?"":this.cpcode).Replace("'","''");
			
			try
			{
				ShowMessage("正在读取需要上传的数据表列表，请稍候......");

				#region 转换数据从本地数据库至云端
				DataTable srctable=null;

				#region 币别汇率数据
		
				if(BicodeCheck.Checked)
				{
					ShowMessage("正在上传<币别汇率数据>，请稍候......");
					
					// No date filter here: every bicode_sub row for the company is sent, whatever
					// the picked range.
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM bicode_sub where cpcode='"+cpcodeSql+"' order by cpcode,sb_ym,code","data");

					serverobj.UploadDBData("bicode_sub",srctable);
				}
				#endregion

				#region 报关单数据
		
				if(BgdCheck.Checked)
				{
					ShowMessage("正在上传<报关单数据>，请稍候......");
				
					// Access date literals go between # signs. Both bounds are inclusive, and only
					// the date part of each picker is used.
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM bgd where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"# order by cpcode,bsm,bgd_no","data");

					serverobj.UploadDBData("bgd",srctable);
				}
				#endregion

				#region 专用发票数据
		
				if(ZyfpCheck.Checked)
				{
					ShowMessage("正在上传<专用发票数据>，请稍候......");
				
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM zyfp where cpcode='"+cpcodeSql+"' and kprq>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and kprq<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"# order by cpcode,zyfp_no","data");

					serverobj.UploadDBData("zyfp",srctable);
				}
				#endregion

				#region 生产企业申报数据

				if(SCDataCheck.Checked)
				{
					ShowMessage("正在上传<生产企业申报数据：出口货物明细数据>，请稍候......");
				
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM hwck where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"# order by op_date","data");

					serverobj.UploadDBData("hwck",srctable);

					ShowMessage("正在上传<生产企业申报数据：出口货物明细数据>，请稍候......");
				
					// The join limits child rows to parents that fall in the same lj_date range as
					// the hwck query above. It also adds hwck.cpcode as the first column of each
					// child row.
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT hwck.cpcode,hwck_sub.* FROM hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"# order by hwck_sub.ID","data");

					serverobj.UploadDBData("hwck_sub",srctable);

					ShowMessage("正在上传<生产企业申报数据：出口货物冲减明细数据>，请稍候......");
				
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT hwck.cpcode,hwck_cj.* FROM hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"# order by hwck_cj.ID","data");

					serverobj.UploadDBData("hwck_cj",srctable);
				}
				#endregion
				
				#region 外贸企业申报数据

				if(WMDataCheck.Checked)
				{
					ShowMessage("正在上传<外贸企业申报数据>，请稍候......");

					// tssb is selected by bsm through the local bgd rows whose lj_date lies in
					// range. A tssb row whose bsm has no such bgd row is not sent. The two detail
					// tables below use the same subquery.
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM tssb where cpcode='"+cpcodeSql+"' and bsm in (select bsm from bgd where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"#) order by op_date","data");

					serverobj.UploadDBData("tssb",srctable);

					ShowMessage("正在上传<外贸企业申报数据：进货明细数据>，请稍候......");
				
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM tssb_jh where cpcode='"+cpcodeSql+"' and bsm in (select bsm from bgd where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"#) order by ID","data");

					serverobj.UploadDBData("tssb_jh",srctable);

					ShowMessage("正在上传<外贸企业申报数据：出口明细数据>，请稍候......");
				
					srctable=datasource.ExecuteDataTable(CommandType.Text,"SELECT * FROM tssb_ck where cpcode='"+cpcodeSql+"' and bsm in (select bsm from bgd where cpcode='"+cpcodeSql+"' and lj_date>=#"+this.StartDate.Value.ToString("yyyy-MM-dd")+"# and lj_date<=#"+this.EndDate.Value.ToString("yyyy-MM-dd")+"#) order by ID","data");

					serverobj.UploadDBData("tssb_ck",srctable);
				}
				#endregion
				#endregion
			}
			catch(Exception ex)
			{
				// Under the worker, the rethrown exception reaches RunWorkerCompleted as e.Error.
				throw ex;
			}
		}

		private void DownloadData()
		{
			///加载本地数据到内存中，准备执行同步操作
			JalteRel.Data.Database datasource=CreateDatabase(GetDatabaseFileName("data.mdb"));
			JalteRel.Data.CommandText.CommandTextBuilder CommandText=CreateCommandText();
			
			Belsadex.Common.Zip zipobj=new Belsadex.Common.Zip();
			
			// Single-quoted literals, unlike the # literals in UploadData, because these strings
			// go to DownloadDBData rather than to the local Access file. hwck, tssb and their
			// detail tables reuse BgdDateSql.
			string BgdDateSql="lj_date>='"+this.StartDate.Value.ToString("yyyy-MM-dd")+"' and lj_date<='"+this.EndDate.Value.ToString("yyyy-MM-dd")+"'";
			string ZyfpDateSql="kprq>='"+this.StartDate.Value.ToString("yyyy-MM-dd")+"' and kprq<='"+this.EndDate.Value.ToString("yyyy-MM-dd")+"'";
			
			try
			{
				ShowMessage("正在读取需要下载的数据表列表，请稍候......");

				#region 转换数据从云端至本地数据库

				DataTable table=null;

				// Every delete and insert below runs between this call and CommitTransaction. The
				// commit happens only after every checked category has been written.
				datasource.BeginTransaction();

				#region 币别汇率数据
		
				if(BicodeCheck.Checked)
				{
					ShowMessage("正在下载<币别汇率数据>，请稍候......");

					// An empty filter is passed for the rates table, so the date pickers do not
					// limit it.
					table=serverobj.DownloadDBData("bicode_sub","");

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						// Deleting by the key columns taken from the downloaded row, then
						// inserting that row, replaces an existing local row. When no row matches,
						// the delete removes nothing and the insert adds the row.
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("bicode_sub",dr,new string[]{"cpcode","sb_ym","code"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("bicode_sub",dr));
				
						StepProgress();
					}
				}
				#endregion

				#region 报关单数据
		
				if(BgdCheck.Checked)
				{
					ShowMessage("正在下载<报关单数据>，请稍候......");
				
					table=serverobj.DownloadDBData("bgd",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("bgd",dr,new string[]{"cpcode","bsm","bgd_no"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("bgd",dr));
				
						StepProgress();
					}
				}
				#endregion

				#region 专用发票数据
		
				if(ZyfpCheck.Checked)
				{
					ShowMessage("正在下载<专用发票数据>，请稍候......");
				
					table=serverobj.DownloadDBData("zyfp",ZyfpDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("zyfp",dr,new string[]{"cpcode","zyfp_no"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("zyfp",dr));
				
						StepProgress();
					}
				}
				#endregion

				#region 生产企业申报数据
					
				if(SCDataCheck.Checked)
				{
					ShowMessage("正在下载<生产企业申报数据：出口货物明细数据>，请稍候......");
				
					table=serverobj.DownloadDBData("hwck",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						// Removes the old hwck_sub and hwck_cj rows for each downloaded parent
						// before the two child loops below insert their downloaded rows. Running
						// the child loops first would let these deletes wipe the new children.
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("hwck",dr,new string[]{"hwck_ID"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("hwck_sub",dr,new string[]{"hwck_ID"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("hwck_cj",dr,new string[]{"hwck_ID"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("hwck",dr,new string[]{"ID"},false));
						
						StepProgress();
					}

					ShowMessage("正在下载<生产企业申报数据：出口货物明细数据>，请稍候......");
				
					table=serverobj.DownloadDBData("hwck_sub",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						// No per-row delete is needed: the hwck loop already cleared children with
						// this hwck_ID.
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("hwck_sub",dr,new string[]{"ID","cpcode"},false));
						
						StepProgress();
					}

					ShowMessage("正在下载<生产企业申报数据：出口货物冲减明细数据>，请稍候......");
				
					table=serverobj.DownloadDBData("hwck_cj",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("hwck_cj",dr,new string[]{"ID","cpcode"},false));
						
						StepProgress();
					}
				}
				#endregion
				
				#region 外贸企业申报数据

				if(WMDataCheck.Checked)
				{
					ShowMessage("正在下载<外贸企业申报数据>，请稍候......");
				
					table=serverobj.DownloadDBData("tssb",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						// The downloaded tssb children are deleted by cpcode and bsm before the
						// tssb_jh and tssb_ck loops insert their rows. This keeps the same
						// parent-first ordering as the hwck block. The receipt lines (tssb_sh) stay:
						// they are kept only locally and are neither uploaded nor downloaded.
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("tssb",dr,new string[]{"cpcode","bsm"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("tssb_ck",dr,new string[]{"cpcode","bsm"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateDeleteCommandText("tssb_jh",dr,new string[]{"cpcode","bsm"}));
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("tssb",dr,new string[]{"ID"},false));
						
						StepProgress();
					}

					ShowMessage("正在下载<外贸企业申报数据：进货明细数据>，请稍候......");
				
					table=serverobj.DownloadDBData("tssb_jh",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						// The tssb loop already deleted tssb_jh and tssb_ck rows by cpcode and
						// bsm, so these loops only insert.
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("tssb_jh",dr,new string[]{"ID"},false));
						
						StepProgress();
					}

					ShowMessage("正在下载<外贸企业申报数据：出口明细数据>，请稍候......");
				
					table=serverobj.DownloadDBData("tssb_ck",BgdDateSql);

					StartProgress(table.Rows.Count);

					foreach(DataRow dr in table.Rows)
					{
						datasource.ExecuteCommand(CommandType.Text,CommandText.CreateInsertCommandText("tssb_ck",dr,new string[]{"ID"},false));
						
						StepProgress();
					}
				}
				#endregion

				datasource.CommitTransaction();
				#endregion
			}
			catch(Exception ex)
			{
				// The rollback has its own empty catch so that a failing rollback cannot replace
				// the original exception, which is rethrown below.
				try
				{
					datasource.RollbackTransaction();
				}
				catch{}
				throw ex;
			}
		}

		/// <summary>
		/// 开始同步
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button3_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The panel is disabled while the worker runs, so the checkboxes, dates and mode
				// it reads cannot change mid-run.
				this.button2.Visible=false;
				this.button3.Visible=false;
				this.MessageLabel.Visible=true;
				this.progressBar1.Visible=true;
				this.panel1.Enabled=false;

				this.backgroundWorker1.RunWorkerAsync();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}			
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// DataMode0 is the local-to-cloud choice, so it uploads; otherwise, with DataMode1
			// checked, it downloads. An exception from either call ends up in e.Error.
			if(this.DataMode0.Checked)
				UploadData();
			else
				DownloadData();
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread, so the controls are set directly without Invoke.
			this.MessageLabel.Visible=false;
			this.progressBar1.Visible=false;
			this.button2.Visible=true;
			this.button3.Visible=true;
			this.panel1.Enabled=true;

			// Controls are restored in both cases so the user can retry after an error. Only
			// success closes the form.
			if(e.Error==null)
			{
				MessageBox.Show(this,"系统数据同步成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				
				System.GC.Collect();
	
				this.Close();
			}
			else
			{
				MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// The button is hidden, and its click runs UploadData on the UI thread. There the Invoke
		/// calls in ShowMessage run directly, and exceptions go to the caller rather than to
		/// e.Error.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			UploadData();
		}

		private void DatabaseSyncForm_Load(object sender, System.EventArgs e)
		{
			// Replaces the designer's fixed dates: on the 17th of a month, the range becomes the
			// 1st through the 17th of that month.
			this.StartDate.Value = new DateTime(DateTime.Now.Year, DateTime . Now.Month, 1);
			this.EndDate.Value = DateTime.Now.Date;
		}
	}
}
