/*
 * Uploads an offline export tax refund declaration XML file to the single window service from a
 * modal dialog with one tab per enterprise type. The upload button starts a background worker
 * whose Upload method copies the chosen file into a temp folder, checks its company code against
 * the one given to the constructor, and logs in with a cached cookie or interactively. It then
 * reads the selected sheets into a DataSet and calls the web object's upload, create, submit and
 * check steps in order, with two-second pauses between them. A modal wait form blocks the dialog
 * until the worker completes, while a half-second timer closes any windows titled "文件下载" that
 * appear.
 */
using System;
using Belsadex.Service;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Belsadex.Common;

namespace Belsadex.Tssb
{

    /// <summary>
    /// 单一窗口上传窗体 
    /// </summary>
    public partial class SingleWindowTssbUploadForm : System.Windows.Forms.Form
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
        /// Customs code of the current company; Upload compares it with the code read from the
        /// file, and LoginSingleWindowTssb compares it with the code reported by the signing
        /// device.
        /// </summary>
        private string cpcode="";
        /// <summary>
        /// Built once from cpcode in the constructor; it supplies and stores the cached login
        /// cookie header and answers the name and declaration-form lookups used while building
        /// sheets.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Replaced by a fresh instance at the start of every Upload, and again inside
        /// LoginSingleWindowTssb when a cookie login reports a different company.
        /// </summary>
        private SingleWindowTssb webObj;
        /// <summary>
        /// Handed to every SingleWindowTssb instance this form creates.
        /// </summary>
        private string ChinaPortCAPassword = "";
        private System.Windows.Forms.Timer closeWindowTimer;
        /// <summary>
        /// Created just before each upload; Upload writes progress text to it, and disposing it
        /// ends the modal ShowDialog call in button8_Click.
        /// </summary>
        private WaitForm waitobj;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="qylx">企业类型</param>
        /// <param name="cpcode">企业海关代码</param>
        /// <param name="chinaPortCAPassword">电子口岸密码</param>
        public SingleWindowTssbUploadForm(QylxEnum qylx, string cpcode, string chinaPortCAPassword)
        {
            // Controls must exist before the tab selection below touches tabControl1.
            InitializeComponent();

            //保存变量
            this.cpcode = cpcode;
            this.ChinaPortCAPassword = chinaPortCAPassword;
            // Any qylx value other than the two cases below leaves the designer's default
            // selection, the first tab.
            serverobj = new Server(cpcode);
            //根据企业类型选择标签
            switch (qylx)
            {
                case QylxEnum.MasterCop: tabControl1.SelectedIndex = 0; break;
                case QylxEnum.TradeCop: tabControl1.SelectedIndex = 1; break;
            }
        }

        /// <summary>
        /// 发送窗口关闭命令
        /// </summary>
        private void CloseWindow(System.IntPtr hwnd)
        {
            // Sent synchronously, so this returns only after the target window has handled the
            // message.
            JalteRel.API.WinAPI.SendMessage(hwnd, 16, 0, 0);//WM_CLOSE
        }

        /// <summary>
        /// Logs webObj in, trying the cached cookie first and falling back to an interactive login.
        /// On success, webObj belongs to the company in cpcode, and the cookie header from any
        /// interactive login is saved for the next run.
        /// </summary>
        private void LoginSingleWindowTssb()
        {
            string cookieHeader = "";
            try
            {
                if (!webObj.IsLogin)
                {
                    // A cookie header of "" means nothing is cached, so the cookie login is
                    // skipped and the interactive path below runs.
                    cookieHeader = serverobj.GetTssbCookieHeader(TssbCookieType.SingleWindow);
                    if (cookieHeader != "") webObj.Login(cookieHeader);
                    // A cookie login that belongs to another company is discarded by starting over
                    // with a new instance, which the interactive path below then logs in.
                    if (webObj.Cpcode != cpcode) webObj=new SingleWindowTssb("", ChinaPortCAPassword);
                }
            }
            catch { }
            // Reached both when the cookie path failed or threw (its exceptions are swallowed) and
            // when it was skipped.
            if (!webObj.IsLogin)
            {
                webObj.Login();
                if (webObj.Cpcode != cpcode)
                {
                    // The message names the company found on the device, so the user can tell
                    // which certificate was inserted.
                    throw new Exception("电子口岸签名设备与当前企业信息不符。设备中企业信息为：" + webObj.Cpname + "(" + webObj.Cpcode + ")");
                }
                // Saved only after the company check passes, so a mismatched login is never
                // cached.
                serverobj.SaveTssbCookieHeader(webObj.GetCookieHeader(), TssbCookieType.SingleWindow);
            }
        }

        /// <summary>
        /// Runs on the background worker thread when started from button8_Click. Any exception
        /// thrown here reaches backgroundWorker1_RunWorkerCompleted as e.Error and is shown to the
        /// user.
        /// </summary>
        private void Upload()
        {
            webObj = new SingleWindowTssb("", ChinaPortCAPassword);
            string dir = "";
            string dname = "";
            string fname = "";
            dir = Application.StartupPath;
            //确认目录
            if (dir[dir.Length - 1] != System.IO.Path.DirectorySeparatorChar) dir += System.IO.Path.DirectorySeparatorChar;
            dir += "temp" + System.IO.Path.DirectorySeparatorChar;
            //确认是否存在
            if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir,true);
            System.Threading.Thread.Sleep(2000);//延时等待删除完毕
            if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);
            // The selected tab decides which read-only path box supplies the source file; those
            // boxes are filled only by the "…" buttons.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    fname = this.scFileName.Text;
                    break;
                case 1:
                    fname = this.wmFileName.Text;
                    break;
                case 2:
                    fname = this.wzfFileName.Text;
                    break;
            }
            dname = dir + Path.GetFileName(fname);
            // An empty path, for example when no file was chosen on the selected tab, makes
            // File.Copy throw, and the upload stops with that error.
            System.IO.File.Copy(fname, dname);
            //校验企业信息
            DataTable dt = OfflineTssb.ReadTssbXMLDataTable(dname,OfflineTssb.TssbTableName.Cpinfo);
            if (dt == null) throw new Exception("企业信息表数据为空！");
            // Only the first row of the company table is checked; the file must carry the same
            // customs code as the current company.
            if (cpcode != (string)dt.Rows[0]["hgqyDm"]) throw new Exception("上传文件[海关代码："+(string)dt.Rows[0]["hgqyDm"]+"]与当前企业信息不符。");
            //登陆单一窗口
            LoginSingleWindowTssb();
            // Both values below come from that same first row, from the ssq and sbpc columns.
            string taxrefNo = "";//退税专管员注册号
            string sbpc = "";//批次
            string payeeBankItemSeqNo="";//退税银行项目序号－外贸企业专用
            taxrefNo = (string)dt.Rows[0]["ssq"];
            sbpc = (string)dt.Rows[0]["sbpc"];
            //上传 生产企业
            if (this.tabControl1.SelectedIndex == 0)
            {
                //读取汇总表数据
                DataSet reportdata = new DataSet();
                DataTable sheetdt = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MdtSbhz);
                decimal thzzseHj=0.00M;//退税金额合计
                decimal thzzseYe=0.00M;
                // Unlike the optional sheets, the summary sheet is required, because its first row
                // supplies the two amounts later passed to CreateMdtSb.
                if (sheetdt == null || sheetdt.Rows.Count == 0) throw new Exception("出口退税汇总表数据为空！");
                thzzseHj = System.Convert.ToDecimal(sheetdt.Rows[0]["bnljmdtsbdmzhdkse"]);
                thzzseYe = System.Convert.ToDecimal(sheetdt.Rows[0]["zzsnssbbqmldse"]);
                sheetdt.TableName = "MdtSbhz";
                reportdata.Tables.Add(sheetdt);
                // Each optional sheet follows the same rule: when the box is ticked and the sheet
                // exists, it is added under a fixed name; otherwise an empty table with that name
                // is added. So the DataSet always holds MdtSbhz, MdtTssb, MdtHgsptz and MdtCksh.
                if (HwckCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MdtTssb);
                    if (dtSheet != null)
                    {
                        // Adds a name column next to each code, filled per row by a server lookup
                        // on cjhbzmDm.
                        dtSheet.Columns.Add("cjhbzmMc", typeof(string));
                        foreach (DataRow dr in dtSheet.Rows)
                        {
                            dr["cjhbzmMc"] = serverobj.Getbiname((string)dr["cjhbzmDm"]);
                        }
                    }
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MdtTssb";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MdtTssb"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MdtTssb"));
                }
                if (this.SCCksptzCheckBox.Checked)
                {
                    sheetdt = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MdtHgsptz);
                    if (sheetdt != null)
                    {
                        sheetdt.TableName = "MdtHgsptz";
                        reportdata.Tables.Add(sheetdt);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MdtHgsptz"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MdtHgsptz"));
                }
                if (this.SCShCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MdtCksh);
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MdtCksh";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MdtCksh"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MdtCksh"));
                }
                //生成草稿
                this.webObj.UploadMdtTssb(taxrefNo,reportdata);
                waitobj.MessageText = "正在生成汇总表数据，请稍候……";
                System.Threading.Thread.Sleep(2000);
                //创建待自检数据
                this.webObj.CreateMdtSb(taxrefNo, thzzseHj, thzzseYe);
                waitobj.MessageText = "正在生成待自检数据，请稍候……";
                System.Threading.Thread.Sleep(2000);
                //商提交自检请求
                this.webObj.SubmitMdtSb(taxrefNo);
                waitobj.MessageText = "正在提交数据自检，请稍候……";
                System.Threading.Thread.Sleep(2000);
                //轮询查询自检结果
                this.webObj.CheckMdtSb(taxrefNo);
            }
            //上传 外贸企业
            if (this.tabControl1.SelectedIndex == 1)
            {
                //读取汇总表数据
                DataSet reportdata = new DataSet();
                // Same fixed-name rule as the producer branch; the DataSet always holds MtsTsjh,
                // MtsTssb, MtsHgsptz, MtsTzsb and MtsCksh.
                if (this.JhCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MtsTsjh);
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MtsTsjh";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MtsTsjh"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MtsTsjh"));
                }
                if (this.CkCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MtsTssb);
                    if ((dtSheet != null)&&(dtSheet.Rows.Count>0))
                    {
                        string cghth = "";
                        string note = "";
                        // Fills empty note cells from a server lookup keyed on the first 18
                        // characters of bgd_no. Consecutive rows sharing that prefix reuse the
                        // last result: two rows whose bgd_no begin with the same 18 characters
                        // cost one lookup. If the lookup returns no rows, note stays "" for that
                        // group.
                        foreach (DataRow dr1 in dtSheet.Rows)
                        {
                            try
                            {
                                // A null note or a bgd_no shorter than 18 characters throws here;
                                // the empty catch leaves that row unchanged and moves on to the
                                // next.
                                if ((string)dr1["note"] == "")
                                {
                                    if (cghth == (dr1["bgd_no"] as string).Substring(0, 18))
                                    {
                                        dr1["note"] = note;
                                    }
                                    else
                                    {
                                        cghth = (dr1["bgd_no"] as string).Substring(0, 18);
                                        note = "";
                                        var bgdTable = serverobj.GetBgdProperty(cghth);
                                        if (bgdTable.Rows.Count > 0)
                                        {
                                            var dr2 = bgdTable.Rows[0];
                                            note = (string)dr2["IDNumber"];
                                            dr1["note"] = (string)dr2["IDNumber"];
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MtsTssb";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MtsTssb"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MtsTssb"));
                }
                if (this.CksptzCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MtsHgsptz);
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MtsHgsptz";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MtsHgsptz"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MtsHgsptz"));
                }
                if (this.CjsbCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MtsTzsb);
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MtsTzsb";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MtsTzsb"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MtsTzsb"));
                }
                if (this.ShCheckBox.Checked)
                {
                    DataTable dtSheet = OfflineTssb.ReadTssbXMLDataTable(dname, OfflineTssb.TssbTableName.MtsCksh);
                    if (dtSheet != null)
                    {
                        dtSheet.TableName = "MtsCksh";
                        reportdata.Tables.Add(dtSheet);
                    }
                    else
                    {
                        reportdata.Tables.Add(new DataTable("MtsCksh"));
                    }
                }
                else
                {
                    reportdata.Tables.Add(new DataTable("MtsCksh"));
                }
                //生成草稿
                payeeBankItemSeqNo=this.webObj.UploadMtsTssb(taxrefNo,sbpc,reportdata);
                waitobj.MessageText = "正在生成申报数据，请稍候……";
                System.Threading.Thread.Sleep(2000);
                //创建待自检数据
                this.webObj.CreateMtsSb(taxrefNo,sbpc,payeeBankItemSeqNo);
                //收汇申报表，需要单独上传
                if ((reportdata.Tables["MtsCksh"] != null) && (reportdata.Tables["MtsCksh"].Rows.Count > 0))
                {
                    waitobj.MessageText = "正在上传出口收汇申报表数据，请稍候……";
                    System.Threading.Thread.Sleep(2000);
                    this.webObj.UploadMtsCKsh(taxrefNo, sbpc, reportdata.Tables["MtsCksh"]);
                }
                //商提交自检请求
                waitobj.MessageText = "正在提交数据自检，请稍候……";
                System.Threading.Thread.Sleep(2000);
                this.webObj.CheckMtsSb(taxrefNo,sbpc);
            }

            // Stops the timer that closes download windows once the upload steps have finished
            // without throwing.
            closeWindowTimer.Enabled = false;
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            // Prefills the shared dialog with the current path so it reopens at the last chosen
            // file.
            if (this.scFileName.Text != "") this.openFileDialog1.FileName = this.scFileName.Text;
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.scFileName.Text = this.openFileDialog1.FileName;
            }
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            if (wmFileName.Text != "") this.openFileDialog1.FileName = this.wmFileName.Text;
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.wmFileName.Text = this.openFileDialog1.FileName;
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On success, setting DialogResult closes this modally shown form; on error the form
            // stays open so the user can retry.
            if (e.Error == null)
            {
                MessageBox.Show(this, "数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Disposing the wait form ends its ShowDialog call in button8_Click.
            this.waitobj.Dispose();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Upload();
        }

        /// <summary>
        /// Also triggered by Enter, since this button is the form's AcceptButton.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e)
        {
            // Starts the timer before the worker, so download windows are watched from the first
            // step of the upload.
            this.closeWindowTimer.Enabled = true;
            backgroundWorker1.RunWorkerAsync();
            waitobj = new WaitForm("正在上传申报数据，请稍候……");
            // Blocks this dialog modally until RunWorkerCompleted disposes the wait form.
            this.waitobj.ShowDialog(this);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // This runs Upload on the UI thread with a wait form that is not shown.
            waitobj = new WaitForm("正在上传申报数据，请稍候……");
            try
            {
                this.Upload();
            }
            finally
            {
                this.waitobj.Dispose();
            }
        }
        private void button2_Click(object sender, System.EventArgs e)
        {
            if (this.wzfFileName.Text != "") this.openFileDialog1.FileName = this.wzfFileName.Text;
            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.wzfFileName.Text = this.openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Stops itself on each tick and restarts only when no matching window was found, so
        /// polling ends after the first batch of windows is closed. Any exception from the search
        /// is ignored and polling continues.
        /// </summary>
        private void closeWindowTimer_Tick(object sender, System.EventArgs e)
        {
            IntPtr[] hwnds;
            closeWindowTimer.Enabled = false;
            try
            {
                // Collects the handles the helper finds for that class name and title.
                hwnds = JalteRel.API.WinAPI.FindWindow(IntPtr.Zero, "#32770", "文件下载");
                foreach (IntPtr hwnd in hwnds)
                {
                    //关闭窗口
                    CloseWindow(hwnd);
                }
                if (hwnds.Length > 0) return;
            }
            catch { }
            closeWindowTimer.Enabled = true;
        }
    }
}
