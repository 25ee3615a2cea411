/*
 * Downloads VAT invoice data for one company code from one of two sources, chosen by the selected
 * tab, and saves it through Server. For zero-tax invoices of the second type group, it also
 * records the invoice number against an 18-digit entry_id found in the remark text. The download
 * button starts backgroundWorker1, whose DoWork runs DownloadZyfp, which dispatches to
 * DownloadZlbp or DownloadDppt. Meanwhile a modal WaitForm blocks the dialog until
 * RunWorkerCompleted disposes it and reports success or the exception message. Both paths read the
 * same company record, limit the date span to 30 days and share the type filters and the entry_id
 * matching.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using Belsadex.Tssb;

namespace Belsadex.Business
{
    public class ZzsfpDownloadForm : Form
    {
        /// <summary>
        /// Created in downloadbutton_Click and disposed in the completed handler, so it holds the
        /// wait dialog of the current run only.
        /// </summary>
        private WaitForm waitobj;
        private Button cancelbutton;
        private Button downloadbutton;
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Company code given to every Server built here and to GetTssbCpinfo; the two credential
        /// fields are used only by DownloadDppt, and only when the server reports no agent user
        /// name.
        /// </summary>
        private string cpcode = "";
        private string BsyUserName = "";
        private string BsyPassword = "";
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button button1;
        private TabPage tabPage3;
        private DateTimePicker ZlbpEndDate;
        private Label label4;
        private DateTimePicker ZlbpStartDate;
        private Label label6;
        private DateTimePicker DpptEndDate;
        private Label label1;
        private DateTimePicker DpptStartDate;
        private Label label7;
        private Panel DownloadModePanel;
        private Label label14;
        private CheckBox zyfpCheck;
        private CheckBox ptfpCheck;
        private Panel panel1;
        private RadioButton FpModeRadio2;
        private RadioButton FpModeRadio1;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The credentials are trimmed before they are stored; cpcode is kept as given.
        /// </summary>
        public ZzsfpDownloadForm(string cpcode, string bsyUserName, string bsyPassword)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.BsyUserName = bsyUserName.Trim();
            this.BsyPassword = bsyPassword.Trim();
        }

        //下载增值税发票
        void DownloadZyfp()
        {
            // Exceptions thrown on this path surface as e.Error in
            // backgroundWorker1_RunWorkerCompleted and are shown to the user there.
            if (!zyfpCheck.Checked && !ptfpCheck.Checked)
                throw new Exception("请勾选下载发票类型！");

            // Index 0 is tabPage3 (浙里办票) and index 1 is tabPage1, because tabPage3 is added to
            // tabControl1 first; any other index downloads nothing yet still reports success.
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.DownloadZlbp();
                    break;
                case 1:
                    this.DownloadDppt();
                    break;
            }
        }

        private void DownloadDppt()
        {
            // Days counts whole days between the picker values, so 1 January to 31 January (30)
            // passes and 1 January to 1 February (31) is rejected.
            if (this.DpptEndDate.Value.Subtract(this.DpptStartDate.Value).Days > 30)
                throw new Exception("日期跨度不能超过30天！");

            Regex re = new Regex(@"\d{18}");
            DataRow config = Server.GetConfiguration();
            Server server = new Server(cpcode);
            string cookieHeader = "";

            string shxy_no = "";
            // Only the first row of the company record is read, and an empty table stops the run
            // before any login is attempted.
            DataTable Tssb_qydmxx_priority = server.GetTssbCpinfo(cpcode);
            if (Tssb_qydmxx_priority.Rows.Count == 0)
                throw new Exception("获取企业配置文件错误！");
            shxy_no = (string)Tssb_qydmxx_priority.Rows[0]["shxy_no"];
            if (shxy_no == "")
                throw new Exception("社会信用代码不能为空！");

            //设置连接属性
            InvoiceAssistant.Authentication.WebTaxDigitalAccount webtaxda = new InvoiceAssistant.Authentication.WebTaxDigitalAccount();
            webtaxda.Nsrsbh = shxy_no;
            // When the server has an agent user name, the agent's credentials replace the ones
            // passed to the constructor.
            if (server.GetAgentUserName() != "")
            {
                webtaxda.AgentUserName = server.GetAgentUserName();
                webtaxda.BsyUserName = server.GetAgentBsyUserName();
                webtaxda.BsyPassword = server.GetAgentBsyPassword();
            }
            else
            {
                webtaxda.BsyUserName = this.BsyUserName;
                webtaxda.BsyPassword = this.BsyPassword;
            }
            webtaxda.Address = (string)config["DpptWebPage"];
            webtaxda.WebBrowser = Server.WebBrowser as Belsadex.Tssb.ITssbWebBrowser;

            //登陆
            cookieHeader = server.GetTssbCookieHeader(TssbCookieType.Zzsfpcy3_0);
            // A stored cookie is tried first, and any error from that attempt is ignored; IsLogin
            // below then decides whether a password login is needed.
            try
            {
                if (cookieHeader != "")
                    webtaxda.Login(cookieHeader);
            }
            catch
            { }
            //用上述Cookile去登录失败
            if (!webtaxda.IsLogin)
            {
                //用帐号密码重新登陆
                webtaxda.Login();
                // After a password login, the fresh cookie header is saved under the same cookie
                // type so the next run can reuse it; GetPublicKey is called only on this path.
                cookieHeader = webtaxda.GetCookieHeader();
                server.SaveTssbCookieHeader(cookieHeader, TssbCookieType.Zzsfpcy3_0);

                webtaxda.GetPublicKey();
            }

            //按开票日期查询增值税专用发票
            DataSet dsinvoice;
            string fplx = "";
            // The type list is the union of both groups when both boxes are ticked, otherwise the
            // group of the ticked box. The final else means ptfpCheck alone, since DownloadZyfp
            // has already rejected the case where neither box is ticked. FpModeRadio2 sends mode 2
            // to GetAllInvoice; otherwise mode 1 is sent.
            if (zyfpCheck.Checked && ptfpCheck.Checked)
                fplx = "01,04,08,10,81,82,85,86";
            else if (zyfpCheck.Checked)
                fplx = "01,08,81,85";
            else
                fplx = "04,10,82,86";
            //按发票成功开具
            if (FpModeRadio2.Checked)
                dsinvoice = webtaxda.GetAllInvoice(2, fplx, "01", "", "", this.DpptStartDate.Value.Date, this.DpptEndDate.Value.Date, "");
            else
                dsinvoice = webtaxda.GetAllInvoice(1, fplx, "01", "", "", this.DpptStartDate.Value.Date, this.DpptEndDate.Value.Date, "");
            // A null result skips both saving and the entry_id scan without error, so the run
            // still reports success.
            if (dsinvoice != null)
            {
                //将增值税专用发票信息保存到数据库
                server.SaveZyfpData(dsinvoice);

                //将作废发票信息同步到报关单状态调整
                foreach (DataRow dr in dsinvoice.Tables[0].Rows)
                {
                    // Here the whole DataSet is saved first, and then every row of its first table
                    // is checked one by one.
                    string fplx2 = (string)dr["fplx"];
                    //只有红字发票才处理
                    if (fplx2 == "04" || fplx2 == "10" || fplx2 == "82" || fplx2 == "86")
                    {
                        // Only rows whose se converts to exactly zero are linked to an entry_id.
                        if (Convert.ToDouble(dr["se"]) == 0.0)
                        {
                            string fpdm = (string)dr["fpdm"];
                            string fphm = (string)dr["fphm"];
                            string bz = (string)dr["bz"];
                            DateTime kprq = Convert.ToDateTime(dr["kprq"]);
                            //获取报关单编号
                            string entry_id = "";
                            // Each 18-digit run counts as an entry_id when its characters 4 to 7
                            // form a year from 2000 to 2050; for example, "123420241234567890"
                            // gives 2024 and is kept. When several runs match, the last one wins.
                            foreach (Match mc in re.Matches(bz))
                            {
                                if (mc.Success)
                                {
                                    int year = Int32.Parse(mc.Value.Substring(4, 4));
                                    if (year >= 2000 && year <= 2050)
                                        entry_id = mc.Value;
                                }
                            }
                            //在报关单状态调整保存红字发票号码
                            try
                            {
                                // A failure to save is swallowed, so one bad row does not stop the
                                // remaining rows or fail the download.
                                if (entry_id != "" && fpdm + fphm != "")
                                    server.SaveBgdProperty(entry_id, fpdm + fphm, kprq);
                            }
                            catch
                            { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Needs a private key and password in the company record and queries one day at a time,
        /// paging through each day's packages.
        /// </summary>
        private void DownloadZlbp()
        {
            //按开票日期查询增值税专用发票
            if (this.ZlbpEndDate.Value.Subtract(this.ZlbpStartDate.Value).Days > 30)
                throw new Exception("日期跨度不能超过30天！");

            Regex re = new Regex(@"\d{18}");
            Server server = new Server(cpcode);
            DataTable Tssb_qydmxx_priority = server.GetTssbCpinfo(cpcode);
            if (Tssb_qydmxx_priority.Rows.Count == 0)
                throw new Exception("获取企业配置文件错误！");

            string shxy_no = "";
            string PrivateKey = "";
            string PrivateKeyPassword = "";

            shxy_no = (string)Tssb_qydmxx_priority.Rows[0]["shxy_no"];
            PrivateKey = (string)Tssb_qydmxx_priority.Rows[0]["ZlbpPrivateKey"];
            PrivateKeyPassword = (string)Tssb_qydmxx_priority.Rows[0]["ZlbpPrivateKeyPassword"];

            // Both key fields must be non-empty before any request is sent.
            if (PrivateKey == "" || PrivateKeyPassword == "")
                throw new Exception("请配置浙里办票企业密钥和密码！");
            //设置连接属性
            InvoiceAssistant.Authentication.ZlbpElectronicInvoice zlbp = new InvoiceAssistant.Authentication.ZlbpElectronicInvoice();
            zlbp.Nsrsbh = shxy_no;
            zlbp.PrivateKey = PrivateKey;
            zlbp.Password = PrivateKeyPassword;

            //只能按一天一天的查询
            for (DateTime i = this.ZlbpStartDate.Value.Date; i.CompareTo(this.ZlbpEndDate.Value.Date) <= 0; i = i.AddDays(1))
            {
                // Each calendar day from the start date to the end date is requested, both ends
                // included, so the 1st to the 3rd gives three PackageCount calls. FpModeRadio2
                // sends mode 1; otherwise mode 0 is sent.
                Newtonsoft.Json.Linq.JObject jo;
                try
                {
                    if (this.FpModeRadio2.Checked)
                        jo = Newtonsoft.Json.Linq.JObject.Parse(zlbp.PackageCount(i.ToString("yyyy-MM-dd"),1));
                    else
                        jo = Newtonsoft.Json.Linq.JObject.Parse(zlbp.PackageCount(i.ToString("yyyy-MM-dd"),0));
                }
                catch (Exception exc)
                {
                    // A day whose error message contains "该日期无数据" is skipped; any other error ends
                    // the whole download.
                    if (exc.Message.IndexOf("该日期无数据") >= 0)
                        continue;
                    else
                        throw exc;
                }

                // Pages are numbered from 1, and a totalPage of 0 fetches nothing for that day.
                string requestId = jo["requestId"].Value<string>();
                int totalPage = jo["totalPage"].Value<int>();
                for (int j = 1; j <= totalPage; j++)
                {
                    Newtonsoft.Json.Linq.JObject jo2 = Newtonsoft.Json.Linq.JObject.Parse(zlbp.PackageInfo(requestId, j));
                    Newtonsoft.Json.Linq.JArray jarray = (Newtonsoft.Json.Linq.JArray)jo2["data"];
                    for (int k = 0; k < jarray.Count; k++)
                    {
                        string envelope = jarray[k]["envelope"].Value<string>();
                        string documentFile = jarray[k]["layoutFile"].Value<string>();
                        DataSet ds = zlbp.GetZyfpData(envelope, documentFile);

                        // Each package is read as a single invoice: only the first row of the
                        // first table is used, and an empty result is skipped.
                        if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            //1.专用发票保存到数据库
                            string fplx = (string)ds.Tables[0].Rows[0]["fplx"];
                            // A package is saved only when its type belongs to the group of a
                            // ticked box.
                            if ((this.zyfpCheck.Checked && (fplx == "01" || fplx == "08" || fplx == "81" || fplx == "85")) || (this.ptfpCheck.Checked && (fplx == "04" || fplx == "10" || fplx == "82" || fplx == "86")))
                                server.SaveZyfpData(ds);
                            //2.作废发票信息同步到报关单
                            if(fplx == "04" || fplx == "10" || fplx == "82" || fplx == "86")
                            {
                                //只有红字发票才处理
                                if (Convert.ToDouble(ds.Tables[0].Rows[0]["se"]) == 0.0)
                                {
                                    // The zero-tax linking below uses the same rules as in
                                    // DownloadDppt and runs even when ptfpCheck is unticked and
                                    // the package was not saved.
                                    string fpdm = (string)ds.Tables[0].Rows[0]["fpdm"];
                                    string fphm = (string)ds.Tables[0].Rows[0]["fphm"];
                                    string bz = (string)ds.Tables[0].Rows[0]["bz"];
                                    DateTime kprq = Convert.ToDateTime(ds.Tables[0].Rows[0]["kprq"]);
                                    //获取报关单编号
                                    string entry_id = "";
                                    foreach (Match mc in re.Matches(bz))
                                    {
                                        if (mc.Success)
                                        {
                                            int year = Int32.Parse(mc.Value.Substring(4, 4));
                                            if (year >= 2000 && year <= 2050)
                                                entry_id = mc.Value;
                                        }
                                    }
                                    //在报关单状态调整保存红字发票号码
                                    try
                                    {
                                        if (entry_id != "" && fpdm + fphm != "")
                                            server.SaveBgdProperty(entry_id, fpdm + fphm, kprq);
                                    }
                                    catch
                                    { }
                                }
                                
                            }
                            

                            
                        }
                    }
                }
            }
        }

        #region Dispose
        //释放资源
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the worker and controls are not held
            // in it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        /// <summary>
        /// ptfpCheck and FpModeRadio1 start checked. AcceptButton and CancelButton map Enter to the
        /// download button and Escape to cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelbutton = new System.Windows.Forms.Button();
            this.downloadbutton = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.ZlbpEndDate = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.ZlbpStartDate = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.DpptEndDate = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.DpptStartDate = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.DownloadModePanel = new System.Windows.Forms.Panel();
            this.zyfpCheck = new System.Windows.Forms.CheckBox();
            this.ptfpCheck = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.FpModeRadio2 = new System.Windows.Forms.RadioButton();
            this.FpModeRadio1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.DownloadModePanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(312, 216);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(64, 24);
            this.cancelbutton.TabIndex = 8;
            this.cancelbutton.Text = "取消";
            this.cancelbutton.UseVisualStyleBackColor = true;
            // 
            // downloadbutton
            // 
            this.downloadbutton.Location = new System.Drawing.Point(232, 216);
            this.downloadbutton.Name = "downloadbutton";
            this.downloadbutton.Size = new System.Drawing.Size(64, 24);
            this.downloadbutton.TabIndex = 7;
            this.downloadbutton.Text = "下载";
            this.downloadbutton.UseVisualStyleBackColor = true;
            this.downloadbutton.Click += new System.EventHandler(this.downloadbutton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(16, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(360, 112);
            this.tabControl1.TabIndex = 13;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.ZlbpEndDate);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.ZlbpStartDate);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(352, 86);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "浙里办票数据";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // ZlbpEndDate
            // 
            this.ZlbpEndDate.CustomFormat = "yyyy-MM-dd";
            this.ZlbpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ZlbpEndDate.Location = new System.Drawing.Point(232, 32);
            this.ZlbpEndDate.Name = "ZlbpEndDate";
            this.ZlbpEndDate.Size = new System.Drawing.Size(88, 21);
            this.ZlbpEndDate.TabIndex = 8;
            this.ZlbpEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(200, 36);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "至";
            // 
            // ZlbpStartDate
            // 
            this.ZlbpStartDate.CustomFormat = "yyyy-MM-dd";
            this.ZlbpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ZlbpStartDate.Location = new System.Drawing.Point(96, 32);
            this.ZlbpStartDate.Name = "ZlbpStartDate";
            this.ZlbpStartDate.Size = new System.Drawing.Size(88, 21);
            this.ZlbpStartDate.TabIndex = 7;
            this.ZlbpStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "开票日期：";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.DpptEndDate);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.DpptStartDate);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(352, 86);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "税务数字账户数据";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // DpptEndDate
            // 
            this.DpptEndDate.CustomFormat = "yyyy-MM-dd";
            this.DpptEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DpptEndDate.Location = new System.Drawing.Point(232, 32);
            this.DpptEndDate.Name = "DpptEndDate";
            this.DpptEndDate.Size = new System.Drawing.Size(88, 21);
            this.DpptEndDate.TabIndex = 9;
            this.DpptEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(200, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "至";
            // 
            // DpptStartDate
            // 
            this.DpptStartDate.CustomFormat = "yyyy-MM-dd";
            this.DpptStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DpptStartDate.Location = new System.Drawing.Point(96, 32);
            this.DpptStartDate.Name = "DpptStartDate";
            this.DpptStartDate.Size = new System.Drawing.Size(88, 21);
            this.DpptStartDate.TabIndex = 8;
            this.DpptStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "开票日期：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(88, 234);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // DownloadModePanel
            // 
            this.DownloadModePanel.Controls.Add(this.zyfpCheck);
            this.DownloadModePanel.Controls.Add(this.ptfpCheck);
            this.DownloadModePanel.Controls.Add(this.label14);
            this.DownloadModePanel.Location = new System.Drawing.Point(20, 160);
            this.DownloadModePanel.Name = "DownloadModePanel";
            this.DownloadModePanel.Size = new System.Drawing.Size(356, 40);
            this.DownloadModePanel.TabIndex = 18;
            // 
            // zyfpCheck
            // 
            this.zyfpCheck.AutoSize = true;
            this.zyfpCheck.Location = new System.Drawing.Point(72, 14);
            this.zyfpCheck.Name = "zyfpCheck";
            this.zyfpCheck.Size = new System.Drawing.Size(108, 16);
            this.zyfpCheck.TabIndex = 17;
            this.zyfpCheck.Text = "增值税专用发票";
            this.zyfpCheck.UseVisualStyleBackColor = true;
            // 
            // ptfpCheck
            // 
            this.ptfpCheck.AutoSize = true;
            this.ptfpCheck.Checked = true;
            this.ptfpCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ptfpCheck.Location = new System.Drawing.Point(248, 16);
            this.ptfpCheck.Name = "ptfpCheck";
            this.ptfpCheck.Size = new System.Drawing.Size(108, 16);
            this.ptfpCheck.TabIndex = 18;
            this.ptfpCheck.Text = "增值税普通发票";
            this.ptfpCheck.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "发票类型：";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.FpModeRadio2);
            this.panel1.Controls.Add(this.FpModeRadio1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Location = new System.Drawing.Point(20, 126);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 44);
            this.panel1.TabIndex = 19;
            // 
            // FpModeRadio2
            // 
            this.FpModeRadio2.AutoSize = true;
            this.FpModeRadio2.Location = new System.Drawing.Point(248, 14);
            this.FpModeRadio2.Name = "FpModeRadio2";
            this.FpModeRadio2.Size = new System.Drawing.Size(71, 16);
            this.FpModeRadio2.TabIndex = 6;
            this.FpModeRadio2.Text = "取得发票";
            this.FpModeRadio2.UseVisualStyleBackColor = true;
            // 
            // FpModeRadio1
            // 
            this.FpModeRadio1.AutoSize = true;
            this.FpModeRadio1.Checked = true;
            this.FpModeRadio1.Location = new System.Drawing.Point(72, 14);
            this.FpModeRadio1.Name = "FpModeRadio1";
            this.FpModeRadio1.Size = new System.Drawing.Size(71, 16);
            this.FpModeRadio1.TabIndex = 7;
            this.FpModeRadio1.TabStop = true;
            this.FpModeRadio1.Text = "开具发票";
            this.FpModeRadio1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "开具类型：";
            // 
            // ZzsfpDownloadForm
            // 
            this.AcceptButton = this.downloadbutton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new System.Drawing.Size(393, 257);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.DownloadModePanel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cancelbutton);
            this.Controls.Add(this.downloadbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZzsfpDownloadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "增值税发票数据下载";
            this.Load += new System.EventHandler(this.ZyfpDownloadForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.DownloadModePanel.ResumeLayout(false);
            this.DownloadModePanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region 事件处理

        //字段初始化设置
        private void ZyfpDownloadForm_Load(object sender, EventArgs e)
        {
            // The designer dates are replaced on load: both start pickers get the first day of the
            // current month and both end pickers get today.
            DateTime newDate = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1);
            this.ZlbpStartDate.Value = newDate;
            this.DpptStartDate.Value = newDate;

            this.DpptEndDate.Value = this.ZlbpEndDate.Value = System.DateTime.Now.Date;
        }

        //下载
        private void downloadbutton_Click(object sender, EventArgs e)
        {
            //启动后台下载
            this.backgroundWorker1.RunWorkerAsync();
            // The worker starts before ShowDialog, which blocks this handler until the completed
            // handler disposes the wait form.
            waitobj = new WaitForm("正在下载增值税发票信息，请稍候……");
            waitobj.ShowDialog(this);
        }

        //开始下载
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.DownloadZyfp();
        }

        //完成下载
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disposing the wait form ends its ShowDialog, which returns control to the download
            // button handler.
            this.waitobj.Dispose();
            if (e.Error == null)
            {
                MessageBox.Show(this, "增值税发票信息下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Setting DialogResult closes this dialog when it was shown with ShowDialog; after
                // an error it stays open, so the user can try again.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary>
        /// The button is invisible. Its handler runs DownloadDppt on the UI thread, with no wait
        /// form and no tab or type check.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.DownloadDppt();
        }
    }
}
