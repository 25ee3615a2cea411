/*
 * On load, a background worker zips the Access database file into a timestamped backup, reads a
 * list of clean-up statements from the SoftInit table and runs each one inside a single
 * transaction. While it works, the worker thread updates the label and progress bar through
 * Invoke. The completion handler then shows either success or the error message, and disposes the
 * form. The database path comes from the configuration row, and a bare "data.mdb" is resolved
 * against the startup folder.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 数据库初始化程序
    /// </summary>
    public partial class DatabaseInitForm : Form
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DatabaseInitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取数据库文件全路径名称
        /// </summary>
        /// <param name="database">数据库名称</param>
        /// <returns></returns>
        private string GetDatabaseFileName(string database)
        {
            string cookedDatabaseName = "";
            DataRow config;

            string tmp;
            // Only "data.mdb" is handled, compared case-insensitively; any other name falls
            // through and returns the empty string.
            switch (database.ToLower())
            {
                case "data.mdb":
                    config = Belsadex.Common.Server.GetConfiguration();
                    // A configured value of just "data.mdb" is made relative to the startup
                    // folder, so a startup path of C:\App gives C:\App\data.mdb; the result is
                    // written back into the row that GetConfiguration returned.
                    if(Convert.ToString(config["Database"]).ToLower()=="data.mdb")
                    {
                     tmp = Application.StartupPath;
                     if (!tmp.EndsWith("\\")) tmp += "\\";
                     config["Database"] = tmp+(string)config["Database"];
                    }
                    cookedDatabaseName = (string)config["Database"];
                    break;
            }

            return cookedDatabaseName;
        }

        /// <summary>
        /// 创建数据库连接
        /// </summary>
        /// <param name="database">数据库名称</param>
        /// <returns></returns>
        private JalteRel.Data.Database CreateDatabase(string database)
        {
            DataRow config;
            config = Belsadex.Common.Server.GetConfiguration();
            
            // Provider, server and credentials come from the configuration row, the file name is
            // resolved through GetDatabaseFileName, and the database type is always Access.
            return JalteRel.Data.DatabaseFactory.CreateDatabase((string)config["DatabaseProviderName"], (string)config["Server"], GetDatabaseFileName(database), (string)config["UserID"], (string)config["Password"],
                 JalteRel.Data.DatabaseType.Access);
        }

        /// <summary>
        /// 创建SQL命令文本创建器
        /// </summary>
        /// <returns></returns>
        private JalteRel.Data.CommandText.CommandTextBuilder CreateCommandText()
        {
            return new JalteRel.Data.CommandText.AccessCommandTextBuilder();
        }

        /// <summary>
        /// 处理异步调用
        /// </summary>
        /// <param name="result"></param>
        private void CallBack(IAsyncResult result)
        {
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void ClearData()
        {
            JalteRel.Data.Database db;
            JalteRel.Data.CommandText.CommandTextBuilder ctb;
            db = this.CreateDatabase("data.mdb");
            ctb = this.CreateCommandText();

            //生成备份文件
            Belsadex.Common.Zip zip;
            zip = new Belsadex.Common.Zip();

            try
            {
                // This runs on the worker thread: the label and progress bar are set through Invoke.
                Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在备份数据库，请稍候......"; MessageLabel.Refresh(); });

                string backupFileName;
                // The backup goes into a "backup" subfolder beside the database file and is named
                // from the current time down to the second.
                backupFileName = Path.GetDirectoryName(this.GetDatabaseFileName("data.mdb"));
                if (!backupFileName.EndsWith("\\")) backupFileName += "\\";
                backupFileName = backupFileName + "backup\\" + System.DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".zip";
                if (!Directory.Exists(Path.GetDirectoryName(backupFileName))) Directory.CreateDirectory(Path.GetDirectoryName(backupFileName));
                // The zip is made before any data is touched, so a failure here throws before the
                // transaction starts and nothing is cleared.
                zip.ZipFile(this.GetDatabaseFileName("data.mdb"), backupFileName);

                Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在读取需要清空的数据表列表，请稍候......"; MessageLabel.Refresh(); });
                DataTable softInitTable;
                // Each SoftInit row supplies a TableName, used only for the message, and a
                // CommandText that is executed as stored; ordering by ID fixes the execution
                // order.
                softInitTable = db.ExecuteDataTable(CommandType.Text, "SELECT * FROM SoftInit order by ID", "list");
                // The transaction starts after the list is read, so all the commands commit
                // together or are rolled back in the catch block.
                db.BeginTransaction();
                // Setting Maximum to the row count makes the bar full once every command has run;
                // with zero rows the loop does nothing and the empty transaction is committed.
                Invoke((MethodInvoker)delegate { progressBar1.Maximum = softInitTable.Rows.Count; });

                foreach (DataRow temp in softInitTable.Rows)
                {
                    string tableName;
                    tableName = (string)temp["TableName"];

                    // Invoke blocks until the UI thread has run the delegate, so the label names
                    // each table before its command executes.
                    Invoke((MethodInvoker)delegate { MessageLabel.Text = "正在清空<" + tableName + ">表数据，请稍候......"; MessageLabel.Refresh(); });

                    db.ExecuteCommand(CommandType.Text, (string)temp["CommandText"]);

                    Invoke((MethodInvoker)delegate { progressBar1.Value += 1; });
                }

                db.CommitTransaction();

                db = null;
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any failure during rollback is swallowed, so the exception rethrown below is the
                // one caught from the main block.
                try
                {
                db.RollbackTransaction();
                db = null;
                GC.Collect();
                }
                catch { }
                // The rethrown exception reaches RunWorkerCompleted as e.Error.
                throw ex;
            }
        }

        /// <summary>
        /// 更新数据库
        /// </summary>
        private delegate void DUpdateDatabase();

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateDatabaseForm_Load(object sender, EventArgs e)
        {
            // ClearData runs on a worker thread so the form keeps repainting; the form has no
            // control box, so the user cannot close it while the work runs.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// 执行后台操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            ClearData();
        }

        /// <summary>
        /// 后台操作完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Error carries any exception thrown by ClearData; in either case the form is
            // disposed afterwards, which closes it.
            if (e.Error == null)
            {
                MessageBox.Show(this, "系统初始化成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            base.Dispose();
        }
    }
}
