/*
 * Serves as the application entry point. It first promotes a pending update_new.exe to update.exe.
 * If data_new.mdb exists and its version differs from the working database, it runs
 * DatabaseUpdateForm, but refuses to do so when another instance of the process is running. It
 * then optionally shows the one-key form and deletes data_new.mdb. Finally it shows the login form
 * and opens the main form with the login result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Belsadex.Common;
using JalteRel.Data;

namespace TaxRefundTools
{
	/// <summary>
	/// 应用程序的主入口点。
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Uses the same name-to-path mapping as the form's version, e.g. data_new.mdb always
		/// resolves to the startup folder.
		/// </summary>
		private static string GetDatabaseFileName(string database)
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

		private static Database CreateDatabase(string database)
		{
			DataRow configuration = Server.GetConfiguration();

			return DatabaseFactory.CreateDatabase((string)configuration["DatabaseProviderName"],
				(string)configuration["Server"],
				GetDatabaseFileName(database),
				(string)configuration["UserID"],
				(string)configuration["Password"],
				DatabaseType.Access);
		}

		/// <summary>
		/// Reads the value of the information row named 'version'; a missing row gives an empty
		/// string.
		/// </summary>
		private static string GetDatabaseVersion(string database)
		{
			string version = "";
			Database db = CreateDatabase(database);
			DataTable table = db.ExecuteDataTable(CommandType.Text,"select * from information where name='version'", "version");
			if(table.Rows.Count>0) version  = (string)table.Rows[0]["value"];
			else version = "" ;
			return version;
		}

		/// <summary>
		/// Returns true only when the working database is on a fixed drive, or has no directory
		/// part, and the two files report different versions.
		/// </summary>
		private static bool IsUpdateDatabase()
		{
			DataRow configuration = Server.GetConfiguration();
			// A relative setting such as "data.mdb" has an empty directory, so the drive check is
			// skipped; "D:\data\data.mdb" checks drive "D".
			string path = Path.GetDirectoryName((string)configuration["Database"]);
			if(path != "")
			{
				try
				{
					DriveInfo info = new DriveInfo(path.Substring(0, 1));
					if(info.DriveType != DriveType.Fixed) return false;
				}
				catch
				{
					return false;
				}
			}

            //检查2个文件数据库版本是否一致
			try 
			{
				// Any failure opening or reading either database counts as "no update needed".
				if(GetDatabaseVersion("data.mdb") == GetDatabaseVersion("data_new.mdb")) return false;
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				string path = System.Windows.Forms.Application.StartupPath;
				if(!path.EndsWith(@"\")) path += @"\";
				try 
				{
					// Errors are ignored so that a missing update_new.exe does not stop startup.
					File.Copy(path + "update_new.exe", path + "update.exe", true);
					File.Delete(path + "update_new.exe");
				}
				catch{}

				String Name = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

				System.Diagnostics.Process[] pr = System.Diagnostics.Process.GetProcessesByName(Name);

				// More than one process with this name means another instance is open, so the
				// database update cannot run safely and startup stops.
				if (pr.Length>1 &&  File.Exists(path + "data_new.mdb") && IsUpdateDatabase())
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					MessageBox.Show("程序需要更新数据库，不能同时打开多个程序！","警告",
						MessageBoxButtons.OK,MessageBoxIcon.Warning);
                
					return ;
				}

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
			
				// Visual styles are enabled before this point so the update dialog and later forms
				// use them.
				if (File.Exists(path + "data_new.mdb") && IsUpdateDatabase())
				{
					DatabaseUpdateForm form = new DatabaseUpdateForm();
					form.ShowDialog();
				}

				if(args.Length > 0)
				{
					if(args[0].ToUpper() == "ONEKEY")
					{
						OneKeyForm formOneKey = new OneKeyForm();
						// Cancelling the one-key form ends the program before login.
						if(formOneKey.ShowDialog() != DialogResult.OK) return;
					}
				}
				try
				{
					// data_new.mdb is deleted after the update check, so the comparison runs only
					// on the start that finds it.
					if (File.Exists(path + "data_new.mdb"))
						File.Delete(path + "data_new.mdb");
				}
				catch{}
				LoginForm frmLogin = new LoginForm();
				if(frmLogin.ShowDialog() == DialogResult.OK)
				{
					MainForm form = new MainForm(frmLogin.LoginResult);
					Application.Run(form);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
