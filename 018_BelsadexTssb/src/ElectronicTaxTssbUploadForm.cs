/*
 * Takes a formal declaration XML file, checks that its company code matches the current company,
 * logs in to the online tax service and uploads the tables chosen on the selected tab. The Upload
 * button, and Load when a file name was given to the constructor, call UploadAsync. UploadAsync
 * starts the timer and the background worker, then blocks on a wait dialog. The worker runs
 * Upload, and RunWorkerCompleted reports the result, sets DialogResult on success and disposes the
 * wait dialog. While uploading, the timer looks for download prompt windows and closes them.
 * tssbObj is shared state that login may replace, and waitobj is shared state that Upload may
 * update from the worker thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.IO;
using System.Web;

using Belsadex.Service;
using Belsadex.Common; 

using JalteRel;
using JalteRel.API;
using JalteRel.WinForm;
using System.Timers;

namespace Belsadex.Tssb
{
	/// <summary>
	/// 电子税务局退税申报数据上传窗口。
	/// </summary>
    public partial class ElectronicTaxTssbUploadForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Server object bound to cpcode; it supplies the saved cookie header, code-name lookups,
        /// tax rates and declaration properties used during upload.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Company code of the current company; Upload compares it with hgqyDm from the file, and
        /// login compares it with tssbObj.Cpcode.
        /// </summary>
        private string cpcode="";
        /// <summary>
        /// Session object for the online service; LoginElectronicTaxTssb replaces it with a new
        /// instance whenever the logged-in company code does not match cpcode.
        /// </summary>
        private ElectronicTaxTssb tssbObj;
        /// <summary>
        /// Wait dialog shown modally by UploadAsync; it stays null until the first async upload and
        /// is disposed in RunWorkerCompleted.
        /// </summary>
        private WaitForm waitobj;

        /// <summary>
        /// These five values are kept so LoginElectronicTaxTssb can build a new session object with
        /// the same arguments the constructor used.
        /// </summary>
        private string Address = "";
        private string AgentUserName = "";
        private string Nsrsbh = "";
        private string BsyUserName = "";
        private string BsyPassword = "";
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
        private System.Windows.Forms.CheckBox CkCheckBox;
        private System.Windows.Forms.CheckBox JhCheckBox;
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
        private System.Windows.Forms.CheckBox SCCysmCheckBox;

        /// <summary>
        /// Builds the session and server objects from the arguments and selects the tab for the
        /// company type: SC selects index 0 and WM selects index 1. Any other value leaves the
        /// designer default, index 0.
        /// </summary>
        public ElectronicTaxTssbUploadForm(QylxEnum qylx, string cpcode, string address, string agentUserName, string nsrsbh, string bsyUserName, string bsyPassword)
        {
            InitializeComponent();
    
            this.cpcode=cpcode;

            Address = address;
            AgentUserName = agentUserName;
            Nsrsbh = nsrsbh;
            BsyUserName = bsyUserName;
            BsyPassword = bsyPassword;

            tssbObj = new ElectronicTaxTssb(address, agentUserName, nsrsbh, bsyUserName, bsyPassword);

            serverobj = new Server(cpcode);


            switch (qylx)
            {
                case QylxEnum.SC:
                    tabControl1.SelectedIndex = 0;
                    break;
                case QylxEnum.WM:
                    tabControl1.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// Chains to the other constructor, then writes fileName into the SC or WM file box. A
        /// non-empty name makes Load start the upload at once; for other types the name is not
        /// stored anywhere.
        /// </summary>
        public ElectronicTaxTssbUploadForm(QylxEnum qylx, string fileName,string cpcode, string address, string agentUserName, string nsrsbh, string bsyUserName, string bsyPassword)
            : this(qylx, cpcode, address, agentUserName, nsrsbh, bsyUserName, bsyPassword)
        {
            switch (qylx)
            {
                case QylxEnum.SC:
                    scFileName.Text = fileName;
                    break;
                case QylxEnum.WM:
                    wmFileName.Text = fileName;
                    break;
            }
        }

        #region 关闭窗口
        private void CloseWindow(IntPtr hwnd)
        {
            // SendMessage is synchronous, so this returns only after the target window has
            // processed message 0x0010.
            WinAPI.SendMessage(hwnd, 0x0010, 0, 0);
        }
        #endregion
        #region 登陆
        /// <summary>
        /// Makes sure tssbObj is logged in as cpcode. If it is not, it first tries the cookie
        /// header saved for Electronic_Export and swallows any exception from that stage, so
        /// control falls through to a full Login. If the full login lands on a different company,
        /// it resets the session and throws; otherwise it saves the new cookie header for later
        /// calls.
        /// </summary>
        private void LoginElectronicTaxTssb()
        {
            string cookieHeader = "";
            try
            {
                if (!tssbObj.IsLogin)
                {
                    // An empty string means no header was saved, and the cookie login is skipped.
                    cookieHeader = serverobj.GetTssbCookieHeader(TssbCookieType.Electronic_Export);

                    if (cookieHeader != "")
                        tssbObj.Login(cookieHeader);


                    // A cookie that logs in as another company discards the session object, so the
                    // IsLogin check below runs on the new object.
                    if (tssbObj.Cpcode != this.cpcode)
                        tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    else
                    {
                        try
                        {
                            // Errors from TaskService are ignored so that a successful cookie
                            // login still stands.
                            tssbObj.TaskService("all");
                        }
                        catch { }
                    }
                }
            }
            catch
            {

            }

            // Reached whenever the cookie stage did not leave a logged-in session, including when
            // that stage threw.
            if (!tssbObj.IsLogin)
            {
                tssbObj.Login();
                if (tssbObj.Cpcode != cpcode)
                {
                    string loginMsg = "用户配置的登录信息与当前企业信息不符。登录企业信息为："+tssbObj.Cpname+"("+tssbObj.Cpcode+")";
                    tssbObj = new ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                    // The session is replaced before throwing, so the next call starts from a new
                    // object rather than from the other company's session; the message names the
                    // company that actually logged in.
                    throw new Exception(loginMsg);
                }

                //获取tssb登陆的cookieHeader并保存
                serverobj.SaveTssbCookieHeader(tssbObj.GetCookieHeader(), TssbCookieType.Electronic_Export);

                try
                {
                    // A failure here does not undo the login or the saved cookie header.
                    tssbObj.TaskService("all");
                }
                catch { }

            }
        }
        #endregion

        #region 上传数据（异步执行）
        /// <summary>
        /// Enables the close-window timer and starts the worker, then blocks the UI thread in
        /// ShowDialog until RunWorkerCompleted disposes waitobj. The worker starts before waitobj
        /// is assigned, so Upload checks for both null and disposed before touching it.
        /// </summary>
        private void UploadAsync()
        {
            closeWindowTimer.Enabled = true;

            backgroundWorker1.RunWorkerAsync();
            waitobj = new WaitForm("正在上传申报数据，请稍候……");
            waitobj.ShowDialog(this);

        }
        #endregion
        #region 上传数据
        /// <summary>
        /// Copies the chosen file into a fresh temp folder, reads its company table and rejects a
        /// file whose hgqyDm differs from cpcode. It then logs in, builds a DataSet of fixed table
        /// names for the selected tab and uploads it. An unticked or missing table is added as an
        /// empty table of the same name, so each handled tab always sends the same set of names.
        /// Exceptions propagate to RunWorkerCompleted as e.Error.
        /// </summary>
        private void Upload()
        {
            string tempPath = "";
            string newFileName = "";
            string fileName = "";
			
                
            tempPath = System.Windows.Forms.Application.StartupPath;
            // A separator is added only when missing; for example, "C:\App" becomes
            // "C:\App\temp\".
            if (tempPath[tempPath.Length - 1] != Path.DirectorySeparatorChar)
                tempPath += Path.DirectorySeparatorChar;

            tempPath += @"temp" + Path.DirectorySeparatorChar;
            // Clearing the temp folder first means the File.Copy below never finds an existing
            // file of the same name, which would throw.
            if (Directory.Exists(tempPath))
                Directory.Delete(tempPath, true);
            //休眠2s
            Thread.Sleep(2000);
            // The folder is recreated after the pause.
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);



            // The selected tab picks the file box: 0 is the production company, 1 is foreign trade
            // and 2 is the comprehensive service company.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    fileName = scFileName.Text;
                    break;
                case 1:
                    fileName = wmFileName.Text;
                    break;
                case 2:
                    fileName = wzfFileName.Text;
                    break;
            }


            // When the box is empty, fileName stays "" and this check fails with the missing-file
            // message.
            if (!File.Exists(fileName))
                throw new Exception("正式申报文件不存在！");
            //临时文件名
            newFileName = tempPath + Path.GetFileName(fileName);


            // All later reads use this copy, not the user's original file.
            File.Copy(fileName, newFileName);
            DataTable cp = OfflineTssb.ReadTssbXMLDataTable(newFileName,OfflineTssb.TssbTableName.Cpinfo);

            if (cp == null)
                throw new Exception("企业信息表数据为空！");

            // Only the first row of the company table is used, here and for ssq and sbpc.
            if (cpcode!= (string)cp.Rows[0]["hgqyDm"])
                throw new Exception("上传文件[海关代码：" + (string)cp.Rows[0]["hgqyDm"] + "]与当前企业信息不符。");

            // Login runs only after the file has passed its checks.
            LoginElectronicTaxTssb();
            string ssq = "";//所属期
            string sbpc = "";//申报批次
            string nsrsbh = "";//纳税人识别号
            // ssq is the period passed to every upload call; sbpc is passed only to the
            // foreign-trade upload.
            ssq = (string)cp.Rows[0]["ssq"];
            sbpc = (string)cp.Rows[0]["sbpc"];

            switch (tabControl1.SelectedIndex)
            {
                //生产企业
                case 0:
					//读取主文件表
                    DataSet ds = new DataSet();
                    // The summary table is mandatory, and null or zero rows abort the upload. Its
                    // two amounts go through Convert.ToDecimal, which throws on a DBNull or
                    // non-numeric value.
                    DataTable hz = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MdtSbhz);
                    decimal bnljmdtsbdmzhdkse = 0.00M;
                    decimal zzsnssbbqmldse = 0.00M;
                    if ((hz == null) || (hz.Rows.Count == 0))
                        throw new Exception("出口退税汇总表数据为空！");
                    bnljmdtsbdmzhdkse = Convert.ToDecimal(hz.Rows[0]["bnljmdtsbdmzhdkse"]);
                    zzsnssbbqmldse = Convert.ToDecimal(hz.Rows[0]["zzsnssbbqmldse"]);
					if (hz != null)
					{
						hz.TableName = "MdtSbhz";
						ds.Tables.Add(hz);
					}
                    //读取出口货物明细表
                    if (HwckCheckBox.Checked)
                    {
                        DataTable ckhwmx = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MdtTssb);
                        if (ckhwmx != null)
                        {
                            // Adds a name column, filled per row by looking up cjhbzmDm through
                            // the server object; a non-string cjhbzmDm makes the cast throw.
                            ckhwmx.Columns.Add("cjhbzmMc", typeof(string));
                            foreach (DataRow dr in ckhwmx.Rows)
                            {
                                dr["cjhbzmMc"] = serverobj.Getbiname((string)dr["cjhbzmDm"]);
                            }
                            ckhwmx.TableName = "MdtTssb";
                            ds.Tables.Add(ckhwmx);
                        }
                        else
                            ds.Tables.Add(new DataTable("MdtTssb"));
                    }
                    else
                        ds.Tables.Add(new DataTable("MdtTssb"));
                    // 读取从表出口商品调整表
                    if (SCCksptzCheckBox.Checked)
                    {
                        DataTable hgsptz = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MdtHgsptz);
                        if (hgsptz != null)
                        {
                            hgsptz.TableName = "MdtHgsptz";
                            ds.Tables.Add(hgsptz);
                        }
                        else
                            ds.Tables.Add(new DataTable("MdtHgsptz"));
                    }
                    else
                        ds.Tables.Add(new DataTable("MdtHgsptz"));
                    //读取出口收汇
                    if (SCShCheckBox.Checked)
                    {
                        DataTable cksh = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MdtCksh);
                        if (cksh != null)
                        {
                            cksh.TableName = "MdtCksh";
                            ds.Tables.Add(cksh);
                        }
                        else
                            ds.Tables.Add(new DataTable("MdtCksh"));
                    }
                    else
                        ds.Tables.Add(new DataTable("MdtCksh"));
                    //读取差异说明
                    if (SCCysmCheckBox.Checked)
                    {
                        DataTable cysm = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MdtCysm);
                        if (cysm != null)
                        {
                            cysm.TableName = "MdtCysm";
                            ds.Tables.Add(cysm);
                        }
                        else
                            ds.Tables.Add(new DataTable("MdtCysm"));
                    }
                    else
                        ds.Tables.Add(new DataTable("MdtCysm"));
                    //上传免抵退申报数据
                    tssbObj.UploadMdtTssb(ssq, ds);
                    //是否生成汇总表数据
                    if (MakeAllCheckBox.Checked)
                    {
                        // This text is set from the worker thread, and the 2-second pause after it
                        // comes before MakeMdtTshzb runs.
                        if (waitobj != null && !waitobj.IsDisposed)
                            waitobj.MessageText = "正在生成汇总表数据，请稍候……";
                        Thread.Sleep(2000);
                        // Called only after UploadMdtTssb has returned for the same ssq.
                        tssbObj.MakeMdtTshzb(ssq);
                    }
                break;
                //外贸企业
                case 1:
                    DataSet dsWm = new DataSet();
                    //读取进货明细
                    if (JhCheckBox.Checked)
                    {
                        DataTable jh = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MtsTsjh);
                        if (jh != null)
                        {
                            jh.TableName = "MtsTsjh";
                            dsWm.Tables.Add(jh);
                        }
                        else
                            dsWm.Tables.Add(new DataTable("MtsTsjh"));
                    }
                    else
                        dsWm.Tables.Add(new DataTable("MtsTsjh"));
                    if (CkCheckBox.Checked)
                    {
                        DataTable wmhwmx = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MtsTssb);
                        // Rates and notes are filled only when the table has rows; an empty table
                        // is still added below as read.
                        if (wmhwmx != null && wmhwmx.Rows.Count >0)
                        {
                            wmhwmx.Columns.Add("tsl", typeof(string));
                            wmhwmx.Columns.Add("zssl", typeof(string));
                            string oldbgd = "", newidnumber = "";
                            foreach (DataRow dr in wmhwmx.Rows)
                            {
                                // For each row, both rates for ckspDm as of ckrq1 are looked up
                                // and stored as strings.
                                dr["tsl"] = serverobj.GetCmtsl((string)dr["ckspDm"], "V", Convert.ToDateTime(dr["ckrq1"])).ToString();
                                dr["zssl"] = serverobj.GetCmzsl((string)dr["ckspDm"], Convert.ToDateTime(dr["ckrq1"])).ToString();

                                //回读备注
                                try
                                {
                                    // Rows with an empty note get the IDNumber looked up by the
                                    // first 18 characters of bgd_no. Two rows whose bgd_no shares
                                    // those 18 characters cost one GetBgdProperty call. A lookup
                                    // with no rows leaves the note empty and caches "". Any
                                    // exception, such as a bgd_no shorter than 18 characters,
                                    // skips only that row's note.
                                    if ((string)dr["note"] == "")
                                    {
                                        // The cache holds one key, so it helps only when rows with
                                        // the same key follow each other; rows in between that
                                        // already have a note do not reset it.
                                        if (oldbgd == (dr["bgd_no"] as string).Substring(0, 18))
                                        {
                                            dr["note"] = newidnumber;
                                            continue;
                                        }
                                        oldbgd = (dr["bgd_no"] as string).Substring(0, 18);
                                        newidnumber = "";
                                        DataTable dt = serverobj.GetBgdProperty(oldbgd);
                                        if (dt.Rows.Count > 0)
                                        {
                                            DataRow dr2 = dt.Rows[0];

                                            newidnumber = (string)dr2["IDNumber"];
                                            dr["note"] = (string)dr2["IDNumber"];
                                        }
                                    }
                                }
                                catch
                                {

                                }

                            }

                        }
                        // The table is added even when it has zero rows.
                        if (wmhwmx != null)
                        {
                            wmhwmx.TableName = "MtsTssb";
                            dsWm.Tables.Add(wmhwmx);
                        }
                        else
                            dsWm.Tables.Add(new DataTable("MtsTssb"));
                    }
                    else
                        dsWm.Tables.Add(new DataTable("MtsTssb"));
                    //读取出口调整表
                    if (CksptzCheckBox.Checked)
                    {
                        DataTable hgsptz = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MtsHgsptz);
                        if (hgsptz != null)
                        {
                            hgsptz.TableName = "MtsHgsptz";
                            dsWm.Tables.Add(hgsptz);
                        }
                        else
                            dsWm.Tables.Add(new DataTable("MtsHgsptz"));
                    }
                    else
                        dsWm.Tables.Add(new DataTable("MtsHgsptz"));
                    //读取冲减
                    if (CjsbCheckBox.Checked)
                    {
                        DataTable tzsb = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MtsTzsb);
                        if (tzsb != null)
                        {
                            tzsb.TableName = "MtsTzsb";
                            dsWm.Tables.Add(tzsb);
                        }
                        else
                            dsWm.Tables.Add(new DataTable("MtsTzsb"));
                    }
                    else
                        dsWm.Tables.Add(new DataTable("MtsTzsb"));
                    //读取出口收汇
                    if (ShCheckBox.Checked)
                    {
                        DataTable cksh = OfflineTssb.ReadTssbXMLDataTable(newFileName, OfflineTssb.TssbTableName.MtsCksh);
                        if (cksh != null)
                        {
                            cksh.TableName = "MtsCksh";
                            dsWm.Tables.Add(cksh);
                        }
                        else
                            dsWm.Tables.Add(new DataTable("MtsCksh"));
                    }
                    else
                        dsWm.Tables.Add(new DataTable("MtsCksh"));

                    //上传外贸企业申报数据
                    tssbObj.UploadMtsTssbAsync(ssq, sbpc,dsWm);
                    break;
            }
            // Reached only when nothing above threw; it stops the timer that UploadAsync started.
            closeWindowTimer.Enabled = false;
        }
        #endregion


        /// <summary>
        /// Lets the user browse for the production tab's file, starting from the current name if
        /// there is one. The dialog and its XML filter are shared by all three tabs. The box is
        /// read-only, so this and the constructor are the only ways to set it.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            if (scFileName.Text != "")
                openFileDialog1.FileName = scFileName.Text;
            if(openFileDialog1.ShowDialog(this)==DialogResult.OK)
                scFileName.Text=openFileDialog1.FileName;
        }

        /// <summary>
        /// Same browse step for the foreign-trade tab's file box.
        /// </summary>
        private void button5_Click(object sender, System.EventArgs e)
        {
            if(wmFileName.Text!="")
                openFileDialog1.FileName = wmFileName.Text;

            if(openFileDialog1.ShowDialog(this)==DialogResult.OK)
                wmFileName.Text=openFileDialog1.FileName;		
        }

        /// <summary>
        /// Runs on the UI thread after Upload returns or throws. On success it shows a message and
        /// sets DialogResult to OK, which closes the form when it is shown modally. On error it
        /// shows e.Error.Message and leaves the form open. Disposing waitobj ends its ShowDialog,
        /// so UploadAsync returns.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if(e.Error==null)
            {
			    MessageBox.Show(this,"数据上传成功！","提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			    this.DialogResult =DialogResult.OK ;	
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            waitobj.Dispose();
        }




        /// <summary>
        /// Any exception from Upload reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Upload();
        }




        /// <summary>
        /// This button is the form's AcceptButton, so pressing Enter also starts the upload.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e)
        {
            UploadAsync();
        }

        /// <summary>
        /// This button runs Upload synchronously on the UI thread, with no wait dialog. Upload sets
        /// waitobj.MessageText when the summary is generated only if a wait dialog exists.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            Upload();
        }

        /// <summary>
        /// Same browse step for the comprehensive service tab's file box.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            if (wzfFileName.Text != "")
                openFileDialog1.FileName = wzfFileName.Text;

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
                wzfFileName.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Disables itself while searching, then closes each window that WinAPI.FindWindow returns
        /// for class "#32770" and the download-prompt title. If it closed any window, the timer
        /// stays off. Otherwise, or if the search throws, it is re-enabled and tries again 500 ms
        /// later.
        /// </summary>
        private void closeWindowTimer_Tick(object sender, System.EventArgs e)
        {
            closeWindowTimer.Enabled = false;
            try
            {
                //文件下载提示
                IntPtr[] hwnds = WinAPI.FindWindow(IntPtr.Zero, "#32770", "文件下载");
                foreach (IntPtr hwnd in hwnds)
                {
                    CloseWindow(hwnd);
                }
                if (hwnds.Length > 0)
                    return;
            }
            catch { }
            closeWindowTimer.Enabled = true;
        }


        /// <summary>
        /// Starts the upload right away when a constructor pre-filled any file box; the designer
        /// leaves all three empty.
        /// </summary>
        private void ElectronicTaxTssbUploadForm_Load(object sender, System.EventArgs e)
        {
            if (scFileName.Text != "" || wmFileName.Text != "" || wzfFileName.Text != "")
                UploadAsync();
        }
    }


}
