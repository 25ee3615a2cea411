/*
 * Downloads customs declaration data for one company (cpcode) and saves it through Server, from
 * four sources: a list of declaration numbers, a China Port login (IC card or user name) over a
 * date range, the cloud server, or the electronic tax service's agency-certificate list.
 * downloadbutton_Click checks the inputs, starts backgroundWorker1 and shows a modal WaitForm.
 * DoWork picks the download method from the selected tabs, and RunWorkerCompleted closes the wait
 * form and reports the result. BgdListView is the shared work queue: several paths fill it and
 * then call DownloadByList, which removes each number it saves, so any rows left over mark
 * failures. The static ChinaPortService.Value and Server.ChinaPortIsNewVersion carry the login
 * session and the system choice into DownloadByList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Net;
using Belsadex.Common;
using Belsadex.Service;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using Belsadex.Tssb;


namespace Belsadex.Business
{
	public partial class BgdDownloadForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Matches the parameterless void Login methods of ChinaPortService and SingleWindowTssb,
        /// so the worker thread can pass them to Invoke and have them run on the UI thread.
        /// </summary>
        private delegate void DChinaPortLogin();
        /// <summary>
        /// Base address of the China Port web page; the constructor replaces it with the normalized
        /// ChinaPortWebPage setting when that setting is not empty.
        /// </summary>
        private string defaultURL = "http://www1.chinaport.gov.cn/";
        /// <summary>
        /// Modal wait dialog shown by downloadbutton_Click and disposed in
        /// backgroundWorker1_RunWorkerCompleted, which closes it.
        /// </summary>
        private WaitForm waitobj;
        private Belsadex.Common.WebSubmit submit = new WebSubmit();
        //登录后的Cookie
        private System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();
        private string ca_verify = "";
        private string strRandom = "";
        private string certSeqNo1 = "";
        private string QyICCode = "";
        private string QyCode = "";
        private string indexPage = "";
        private string userID = "";
        private string cpcode = "";
        private string endFlag = "";
        private string actionPage = "";
        /// <summary>
        /// The string fields above hold no values set anywhere in this class apart from cpcode,
        /// which the constructor assigns and every Server, importer and downloader here is built
        /// with.
        /// </summary>
        private string lt = "";
        //单一窗口税友云服务
        private Belsadex.Tssb.SingleWindowTssb singleObj;
        //云提供的电子口岸代码
        private Belsadex.Tssb.ChinaPortService chinaPortService;

        //单一窗口自建口岸服务
        private Belsadex.Tssb.ElectronicTaxTssb tssbObj;
        //单一窗口服务器地址
        private string Address = "";
        //代理企业用户名
        private string AgentUserName = "";
        //企业识别号
        private string Nsrsbh = "";
        //办税员用户名
        private string BsyUserName = "";
        //办税员密码
        private string BsyPassword = "";

        private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox pwd;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button cancelbutton;
		private System.Windows.Forms.Button downloadbutton;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button bgdaddbutton;
		internal System.Windows.Forms.ListView BgdListView;
		internal System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.Button bgdclearbutton;
		private System.Windows.Forms.Button bgddelbutton;
		private System.Windows.Forms.TextBox bgd_no;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.DateTimePicker EndDate;
		private System.Windows.Forms.DateTimePicker StartDate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button1;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 导出至EXCELOToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl3;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.DateTimePicker GSEndDate;
        private System.Windows.Forms.DateTimePicker GSStartDate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton BgdDataRadio2;
        private System.Windows.Forms.RadioButton BgdDataRadio1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.RadioButton DataSourceRadio2;
        private System.Windows.Forms.RadioButton DataSourceRadio1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton VersionRadio2;
        private System.Windows.Forms.RadioButton VersionRadio1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabControl4;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox ChinaPortPassword;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox ChinaPortUserName;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.PictureBox pwdpictureBox1;
        private System.Windows.Forms.PictureBox pwdpictureBox2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox bgdhwsbCheck;
        private System.Windows.Forms.CheckBox noticeCheck;
        private System.Windows.Forms.CheckBox bgdCheck;
        private System.Windows.Forms.Panel DownloadModePanel;
        private System.Windows.Forms.RadioButton DataModeRadio2;
        private System.Windows.Forms.RadioButton DataModeRadio1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox Rate;
        private System.Windows.Forms.CheckBox consignContractCheck;
        private System.Windows.Forms.ComboBox DataType;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.DateTimePicker DlzmEndDate;
        private System.Windows.Forms.DateTimePicker DlzmStartDate;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel CheckPanel;
        private System.Windows.Forms.Panel ExportPanel;
        private System.Windows.Forms.Button pathbutton;
        private System.Windows.Forms.TextBox XmlSavePath;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Loads the saved China Port credentials into the two login tabs and reads the configured
		/// page address, so the form opens ready to download for the company given by cpcode.
		/// </summary>
		public BgdDownloadForm(string cpcode,string chinaPortUserName,string chinaPortPassword,string chinaPortCAPassword)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            this.cpcode = cpcode;
            DataRow config = Server.GetConfiguration();
			pwd.Text = chinaPortCAPassword;
            ChinaPortUserName.Text = chinaPortUserName;
            ChinaPortPassword.Text = chinaPortPassword;
            defaultURL = (string)config["ChinaPortWebPage"];
            if (defaultURL == ""
                ) defaultURL = "http://www1.chinaport.gov.cn/";
            else
            {
                defaultURL = defaultURL.ToLower();
                if (!defaultURL.StartsWith("http://")) defaultURL = "http://" + defaultURL;
                if (!defaultURL.EndsWith("/")) defaultURL += "/";
            }
            // Takes the web submitter from the shared ChinaPortService session when one exists;
            // with no session, submit is null.
            submit = Belsadex.Tssb.ChinaPortService.Value == null ? null : Belsadex.Tssb.ChinaPortService.Value.GetWebSubmit();
        }
        //构造函数增加通过税友云登录口岸的参数
        public BgdDownloadForm(string cpcode, string chinaPortUserName, string chinaPortPassword, string chinaPortCAPassword,string address, string agentUserName, string nsrsbh, string bsyUserName, string bsyPassword)
            : this(cpcode, chinaPortUserName, chinaPortPassword, chinaPortCAPassword)
        {
            // Stores the tax-service login data so LoginElectronicTaxTssb can rebuild tssbObj with
            // the same values. Only this constructor creates tssbObj, which DownloadByDlzmList
            // needs.
            Address = address;
            AgentUserName = agentUserName;
            Nsrsbh = nsrsbh;
            BsyUserName = bsyUserName;
            BsyPassword = bsyPassword;
            tssbObj = new Belsadex.Tssb.ElectronicTaxTssb(address,agentUserName,nsrsbh,bsyUserName,bsyPassword);
        }
        /// <summary>
        /// Reads or sets "data mode" through DataModeRadio2. Both radios sit in DownloadModePanel,
        /// so setting one to true unchecks the other.
        /// </summary>
        public bool DataDownloadMode
        {
            get
            {
                return DataModeRadio2.Checked;
            }
            set
            {
                DataModeRadio2.Checked = value;
            }
        }
        /// <summary>
        /// Reads or sets "file mode" through DataModeRadio1. When checked, DownloadByFilter imports
        /// XML batches instead of fetching and downloading each declaration.
        /// </summary>
        public bool FileDownloadMode
        {
            get
            {
                return DataModeRadio1.Checked;
            }
            set
            {
                DataModeRadio1.Checked = value;
            }
        }
        /// <summary>
        /// Only hides the mode choice; the radios keep their state, so DownloadByFilter still
        /// follows whichever mode was last checked.
        /// </summary>
        public void HideDownloadMode()
        {
            DownloadModePanel.Visible = false;
        }
		/// <summary>
		/// Passes the list view to Server.TableToExcel and shows any exception as an error box, so
		/// a failed export does not end the form.
		/// </summary>
		private void Export(ListView lv)
		{
			try
			{
				Belsadex.Common.Server.TableToExcel(lv);
			}
			catch(System.Exception e)
			{
				MessageBox.Show(this,e.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        #region 基于列表方式下载
        /// <summary>
        /// 保存报关单列表信息
        /// </summary>
        private void SaveBgdList(string requestString)
        {
            //返回结果
            JObject result = JObject.Parse(requestString);
            // Only the response code "0000" adds rows. Each element of the "result" array adds one
            // row with its entryId and an empty status column. Any other code throws.
            if (result.Value<string>("respCode") == "0000")
            {
                for (int i = 0; i < ((JArray)result["result"]).Count; i++)
                {
                    ListViewItem Item = new ListViewItem(new String[] { result["result"][i].Value<string>("entryId"), "" });
                    BgdListView.Items.Add(Item);
                }
            }
            else
            {
                throw new Exception("列表读取失败！");
            }
        }
        //按指定列表方式下载
        private void DownloadByList()
        {
            // Switches to the first tab through Invoke, since this runs on the worker thread, so
            // the queue and its status column are visible while items are processed.
            this.Invoke((MethodInvoker)delegate { tabControl1.SelectedIndex = 0; });
            Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
            Belsadex.Tssb.IBgdDownload downloader;
            // The static flag set in DownloadByFilter picks the downloader: BgdDownload uses the
            // shared China Port session, and BgdDownloadHwsb uses singleObj, which only data-mode
            // DownloadByFilter creates.
            if (Belsadex.Common.Server.ChinaPortIsNewVersion) downloader = new Belsadex.Tssb.BgdDownload(cpcode, Belsadex.Tssb.ChinaPortService.Value);
            else downloader = new Belsadex.Tssb.BgdDownloadHwsb(cpcode, singleObj);
            // Reads OldCpcode from the first row of the company's tax-service record. An empty
            // result throws here, before any item is processed.
            downloader.OldCpcode = (string)server.GetTssbCpinfo(cpcode).Rows[0]["OldCpcode"];
          
            // Walks the list from the end because successful items are removed. Removing at index
            // i leaves the indexes below it unchanged, so each remaining item is still visited
            // once.
            for (int i = BgdListView.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem Item = BgdListView.Items[i];
                try
                {
                    // DataType.SelectedIndex + 1 turns the combo position into the code the
                    // downloader expects: index 0 gives 1, index 1 gives 2. The FOB and EXW
                    // settings are read again for each item.
                    DataTable bgdTable = downloader.Download(Item.SubItems[0].Text, DataType.SelectedIndex + 1, (string)Server.GetConfiguration()["FobJsMode"],(string)Server.GetConfiguration()["ExwJsMode"]);
                    try
                    {
                        // When the first row has an empty consignee and the single-window session
                        // is logged in, the English consignee name from that service is written
                        // into every row of the table.
                        if (bgdTable.Rows.Count > 0 && (string)bgdTable.Rows[0]["consignee"] == "")
                        {
                            if (singleObj != null && singleObj.IsLogin)
                            {
                                string consigneeEname= JObject.Parse(singleObj.GetHwsbBgdData(Item.SubItems[0].Text))["consigneeEname"].Value<string>();
                                foreach (DataRow row in bgdTable.Rows)
                                {
                                    row["consignee"] = consigneeEname;
                                }
                            }
                        }
                    }
                    catch { }
                    // Saving comes before removal, so an item leaves the list only after its data
                    // is stored. RunWorkerCompleted relies on this to treat an empty list as full
                    // success.
                    server.SaveBgd(bgdTable);
                    this.Invoke((MethodInvoker)delegate { Item.Remove(); });
                }
                catch (System.Exception e)
                {
                    // A failed item stays in the list with the exception text as its status. Only
                    // an inner exception's message goes to the server error log.
                    this.Invoke((MethodInvoker)delegate { Item.SubItems[1].Text = e.Message; });
                    if (e.InnerException != null) server.SaveErrorMessage(e.InnerException.Message);
                }
            }
        }
        /// <summary>
        /// Fetches the company's saved declarations whose lj_date lies in the inclusive date range,
        /// compared as yyyy-MM-dd text, and saves them again. This path leaves BgdListView
        /// untouched.
        /// </summary>
        private void DownloadByUserList(DateTime StartDate,DateTime EndDate)
        {
            Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
            DataTable table = server.DownloadDBData("bgd", "bgd.lj_date>='" + StartDate.ToString("yyyy-MM-dd") + "' and bgd.lj_date<='" + EndDate.ToString("yyyy-MM-dd") + "'");
            server.SaveBgd(table);
        }
        /// <summary>
        /// Logs tssbObj in, first by reusing a stored agent cookie and then by a full login. Either
        /// way it ends with tssbObj logged in as the current company, or it throws.
        /// </summary>
        private void LoginElectronicTaxTssb()
        {
            Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
            string cookieHeader = "";
            try
            {
                if (!tssbObj.IsLogin)
                {
                    // The cookie attempt is best effort. Errors are swallowed so a full login
                    // follows. If the cookie session belongs to another company, tssbObj is
                    // rebuilt so the full login below starts fresh.
                    cookieHeader = server.GetTssbCookieHeader(TssbCookieType.TssbAgent);
                    if (cookieHeader != "") tssbObj.Login(cookieHeader);
                    if (tssbObj.Cpcode != cpcode) tssbObj = new Belsadex.Tssb.ElectronicTaxTssb(Address, AgentUserName, Nsrsbh, BsyUserName, BsyPassword);
                }
            }
            catch { }
            // After a full login the company code must match cpcode. Only a matching session's
            // cookie is stored for the next call.
            if (!tssbObj.IsLogin)
            {
                tssbObj.Login();
                if (tssbObj.Cpcode != cpcode)
                {
                    throw new System.Exception("用户配置的登录信息与当前企业信息不符。登录企业信息为："+tssbObj.Cpname+"("+tssbObj.Cpcode+")");
                }
                server.SaveTssbCookieHeader(tssbObj.GetCookieHeader(), TssbCookieType.TssbAgent);
            }
        }
        /// <summary>
        /// Logs in to the tax service, fetches the agency-certificate list for the date-only range,
        /// uploads the raw rows to history_zjdlzm_mini, and saves the declarations built from them
        /// using the FOB setting.
        /// </summary>
        private void DownloadByDlzmList()
        {
            LoginElectronicTaxTssb();
            Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
            DataTable dt = tssbObj.GetDlzmList(DlzmStartDate.Value.Date, DlzmEndDate.Value.Date);
            server.UploadDBData("history_zjdlzm_mini", dt);
            Belsadex.Tssb.BgdImport importer = new Belsadex.Tssb.BgdImport(cpcode);
            string FobCeshui = (string)Server.GetConfiguration()["FobJsMode"];
            DataTable bgdTable = importer.ImportElectronicTaxDlzm(dt,FobCeshui);
            server.SaveBgd(bgdTable);
           
        }

        #endregion
        #region 指定条件下载报关单
        /// <summary>
        /// Runs on the worker thread for the China Port tab. It logs in with the IC card or with
        /// user name and password, checks that the session's company is cpcode, then either imports
        /// XML batches (file mode) or queues every listed declaration, uploads its attachments and
        /// processes the queue through DownloadByList (data mode).
        /// </summary>
        private void DownloadByFilter(DateTime StartDate,DateTime EndDate)
		{
            Belsadex.Common.Server server = null;
            if (DateTime.Compare(StartDate, EndDate) > 0)
            {
                // A reversed range shows a message and returns without an error, so
                // RunWorkerCompleted still reports by how many list items remain.
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); });
            }
            else
            {
                try
                {
                    // Sets the process-wide flag that DownloadByList reads: true for the China
                    // Port system radio, false for the single-window radio.
                    if (VersionRadio1.Checked) Belsadex.Common.Server.ChinaPortIsNewVersion = true;
                    else Belsadex.Common.Server.ChinaPortIsNewVersion = false;
                    // Tab 0 is IC-card login. After it, both menus are opened on the session
                    // before it is published in the static Value that later downloads use.
                    if (tabControl4.SelectedIndex == 0)
                    {
                        chinaPortService = new Belsadex.Tssb.ChinaPortService(pwd.Text);
                        this.Invoke(new DChinaPortLogin(chinaPortService.Login));
                        chinaPortService.OpenChinaPort(Belsadex.Tssb.ChinaPortService.MenuItem.bgd);
                        chinaPortService.OpenChinaPort(Belsadex.Tssb.ChinaPortService.MenuItem.hwsb);
                        Belsadex.Tssb.ChinaPortService.Value = chinaPortService;
                    }
                    else
                    {
                        // User-name login always forces the flag to false, whatever system radio
                        // is selected, so DownloadByList then uses the single-window downloader.
                        chinaPortService = new Belsadex.Tssb.ChinaPortService(ChinaPortUserName.Text, ChinaPortPassword.Text);
                        this.Invoke(new DChinaPortLogin(chinaPortService.Login));
                        Belsadex.Tssb.ChinaPortService.Value = chinaPortService;
                        Belsadex.Common.Server.ChinaPortIsNewVersion = false;

                    }
                    // The logged-in company must be the form's company, so data is never saved
                    // under another cpcode.
                    if (cpcode != chinaPortService.Cpcode)
                    {
                        throw new Exception("电子口岸设备与当前企业信息不符。设备中企业信息为："+chinaPortService.Cpname+"("+chinaPortService.Cpcode+")");
                    }
                    // File mode: each XML document returned for the range is imported with the FOB
                    // setting and saved, one document at a time.
                    if(DataModeRadio1.Checked)
                    {
                        server = new Belsadex.Common.Server(cpcode);
                        
                            //下载XML
                        string[]  xmlArray = chinaPortService.GetBgdXmlData(StartDate, EndDate, DataType.SelectedIndex + 1);
                        Belsadex.Tssb.BgdImport importer = new Belsadex.Tssb.BgdImport(cpcode);
                        for (int i = 0; i < xmlArray.Length; i++)
                        {
                            string xml = xmlArray[i];
                            DataTable bgdTable = importer.ImportXML(xml, (string)Server.GetConfiguration()["FobJsMode"]);
                            server.SaveBgd(bgdTable);
                            try
                            {
                                // Keeping a copy is optional and happens only when a path is
                                // entered. The folder is created if missing, and files are named
                                // startyyyyMMdd_endyyyyMMdd_n.xml, with n counting from 1, in
                                // GB2312. Write errors are ignored so the import goes on.
                                if (XmlSavePath.Text.Trim() != "")
                                {
                                    if (!Directory.Exists(XmlSavePath.Text.Trim()))
                                        Directory.CreateDirectory(XmlSavePath.Text.Trim());
                                    string saveFileName = XmlSavePath.Text.Trim();
                                    if (!saveFileName.EndsWith("\\")) saveFileName += "\\";
                                    saveFileName += string.Format("{0}_{1}_{2}.xml", StartDate.ToString("yyyyMMdd"), EndDate.ToString("yyyyMMdd"), (i + 1).ToString());
                                    File.WriteAllText(saveFileName, xml, Encoding.GetEncoding("gb2312"));
                                }
                            }
                            catch { }

                        }
                    }
                    else
                    {
                        // Data mode: the single-window login is attempted on the UI thread. Its
                        // cookie is stored only if the login succeeds. A login failure is
                        // swallowed, and the single-window attachments below are then skipped.
                        server = new Belsadex.Common.Server(cpcode); 
                        try
                        {
                            singleObj = new Belsadex.Tssb.SingleWindowTssb("", chinaPortService);

                            this.Invoke(new DChinaPortLogin(singleObj.Login));
                            if(singleObj.IsLogin)  server.SaveTssbCookieHeader(singleObj.GetCookieHeader(), TssbCookieType.Single);
                        }
                        catch { }
                        DataTable listTable = null;
                        // With the China Port system flag set, the list comes from the China Port
                        // session, filtered by the numeric period from Rate (default "30", set in
                        // Load) and the type code. Otherwise singleObj lists by the raw
                        // SelectedIndex, with no +1.
                        if (Belsadex.Common.Server.ChinaPortIsNewVersion) listTable = chinaPortService.GetBgdList(StartDate, EndDate, int.Parse(Rate.Text), DataType.SelectedIndex + 1);
                        else listTable = singleObj.GetHwsbBgdList(StartDate, EndDate, DataType.SelectedIndex);
                        foreach (DataRow dr in listTable.Rows)
                        {
                            // Each listed entryId is added to the shared queue so DownloadByList
                            // downloads it after the attachments are uploaded.
                            this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(new ListViewItem(new String[] { (string)dr["entryId"], "" })); });

                            #region 获取附件
                            string xmlString = "", txtString = "";
                            // A single doc object is reused for every upload of this row. Each
                            // block resets the ID, type, file name and stream, while ContractNo
                            // and Nsrsbh set in the first block carry over.
                            CloudDocumentMessage doc = new CloudDocumentMessage();
                            try
                            {
                                //保存报关数据
                                xmlString = string.Format(@"bgd\{0}", cpcode);
                                xmlString = chinaPortService.GetBgdData((string)dr["entryId"], DataType.SelectedIndex + 1);
                                MemoryStream bgdXmlFileStream = new MemoryStream();
                                Byte[] byteArray = Encoding.UTF8.GetBytes(xmlString);
                                bgdXmlFileStream.Write(byteArray, 0, byteArray.Length);
                                // The stream is rewound after writing so the upload reads the
                                // content from the start.
                                bgdXmlFileStream.Seek(0, SeekOrigin.Begin); //设置当前读取位置为开头 
                                doc = new CloudDocumentMessage();
                                doc.Nsrsbh = "";
                                // ReadContractNo gives "" when the data is not JSON or has no
                                // contract number, so the upload still goes ahead.
                                doc.ContractNo = ReadContractNo(xmlString);
                                doc.Cpcode = cpcode;
                                doc.Bsm = (string)dr["entryId"];
                                doc.DocumentID = Guid.NewGuid().ToString("N");
                                doc.DocumentName = (string)dr["entryId"];
                                doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                doc.DocumentType = CloudDocumentType.Bgd;
                                doc.FileName = ((string)dr["entryId"]) + ".txt";
                                doc.FileData = bgdXmlFileStream;
                                doc.FileSize = 0;
                                server.UploadCloudDocument(doc);
                                bgdXmlFileStream.Close();
                            }
                            catch (Exception e)
                            {
                                // Each attachment step logs its own error and goes on, so one
                                // failed file does not stop the others or the queue.
                                server.SaveErrorMessage(e.Message);
                            }
                          
                            //下载报关单PDF
                            if (bgdCheck.Checked)
                            {
                                try
                                {
                                    doc.Cpcode = cpcode;
                                    doc.Bsm = (string)dr["entryId"];
                                    doc.DocumentID = Guid.NewGuid().ToString("N");
                                    doc.DocumentName = (string)dr["entryId"];
                                    doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                    doc.DocumentType = CloudDocumentType.BgdPdf;
                                    doc.FileName = ((string)dr["entryId"]) + ".pdf";
                                    // The PDF stream comes straight from the China Port session,
                                    // using the same type code as the data download.
                                    doc.FileData = chinaPortService.DownloadBgdPDF((string)dr["entryId"], DataType.SelectedIndex + 1);
                                    server.UploadCloudDocument(doc);
                                }
                                catch (Exception e)
                                {
                                    server.SaveErrorMessage(e.Message);
                                }
                            }
                            // The single-window attachments need a successful single-window login.
                            // Their text data also supplies the contract number and attachment ID
                            // read below.
                            if (singleObj != null && singleObj.IsLogin)
                            {
                                string consignContractNo = "", edocId = "";
                                try
                                { 
                                    xmlString = singleObj.GetHwsbBgdData((string)dr["entryId"]);

                                    Byte[] byteArray = Encoding.UTF8.GetBytes(xmlString);
                                    MemoryStream bgdXmlFileStream = new MemoryStream();
                                    bgdXmlFileStream.Write(byteArray, 0, byteArray.Length);
                                    bgdXmlFileStream.Seek(0, SeekOrigin.Begin); //设置当前读取位置为开头 
                                    doc.Cpcode = cpcode;
                                    doc.Bsm = (string)dr["entryId"];
                                    doc.DocumentID = Guid.NewGuid().ToString("N");
                                    doc.DocumentName = (string)dr["entryId"];
                                    doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                    doc.DocumentType = CloudDocumentType.HwdzBgdTxt;
                                    doc.FileName = ((string)dr["entryId"]) + ".txt";
                                    doc.FileData = bgdXmlFileStream;
                                    server.UploadCloudDocument(doc);
                                    bgdXmlFileStream.Close();
                                    try
                                    {
                                        // preDecDocVo holds a JSON array stored as a string, so it
                                        // is parsed a second time. The loop keeps the last match
                                        // for each of the two attachment type codes.
                                        JArray mList = JArray.Parse(JObject.Parse(xmlString)["preDecDocVo"].Value<string>());

                                        for (int i = 0; i < mList.Count; i++)
                                        {
                                            if (mList[i]["attTypeCode"].Value<string>() == "10000001")    //委托协议编号
                                            {
                                                consignContractNo = mList[i]["attEdocNo"].Value<string>();

                                            }
                                            if (mList[i]["attTypeCode"].Value<string>() == "00000008")    //报关单XML附件ID
                                            {
                                                edocId = mList[i]["attEdocId"].Value<string>();
                                            }
                                        }
                                    }
                                    catch(Exception e)
                                    {
                                        server.SaveErrorMessage("读取委托协议编号：" + e.Message);
                                    }
                                }
                                catch (Exception e)
                                {
                                    server.SaveErrorMessage(e.Message);
                                }
                                // The agreement PDF is fetched only when it was requested and a
                                // contract number was found in the attachment list.
                                if (consignContractCheck.Checked && consignContractNo != "")
                                {
                                    try
                                    {
                                        //下载电子报关委托协议
                                        doc.Cpcode = cpcode;
                                        doc.Bsm = (string)dr["entryId"];
                                        doc.DocumentID = Guid.NewGuid().ToString("N");
                                        doc.DocumentName = (string)dr["entryId"];
                                        doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                        doc.DocumentType = CloudDocumentType.OnlineConsignContractPdf;
                                        doc.FileName = ((string)dr["entryId"]) + ".pdf";
                                        doc.FileData = singleObj.DownloadConsignPDF(consignContractNo);
                                        server.UploadCloudDocument(doc);
                                    }
                                    catch(Exception e)
                                    {
                                        server.SaveErrorMessage("下载电子委托协议："+e.Message);
                                    }
                                }
                                if (bgdhwsbCheck.Checked)
                                {
                                    try
                                    {
                                        //下载横版报关单
                                        doc.Cpcode = cpcode;
                                        doc.Bsm = (string)dr["entryId"];
                                        doc.DocumentID = Guid.NewGuid().ToString("N");
                                        doc.DocumentName = (string)dr["entryId"];
                                        doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                        doc.DocumentType = CloudDocumentType.HorizontalVisionBgdPdf;
                                        doc.FileName = ((string)dr["entryId"]) + ".pdf";
                                        doc.FileData = singleObj.DownloadHwsbBgdPDF((string)dr["entryId"]);
                                        server.UploadCloudDocument(doc);
                                    }
                                    catch (Exception e)
                                    {
                                        server.SaveErrorMessage(e.Message); 
                                    }
                                }
                                if (noticeCheck.Checked)
                                {
                                    try
                                    {
                                        //下载放行通知书
                                        doc.Cpcode = cpcode;
                                        doc.Bsm = (string)dr["entryId"];
                                        doc.DocumentID = Guid.NewGuid().ToString("N");
                                        doc.DocumentName = (string)dr["entryId"];
                                        doc.DocumentDate = Convert.ToDateTime(dr["iEDate"]);
                                        doc.DocumentType = CloudDocumentType.NoticePdf;
                                        doc.FileName = ((string)dr["entryId"]) + ".pdf";
                                        doc.FileData = singleObj.DownloadNoticePDF((string)dr["entryId"]);
                                        server.UploadCloudDocument(doc);
                                    }
                                    catch (Exception e)
                                    {
                                        server.SaveErrorMessage(e.Message);
                                    }
                                }
                            }
                            #endregion
                        }
                        // Processes the queue built above, plus any numbers already in the list,
                        // with the downloader chosen by the version flag.
                        DownloadByList();
                       
                    }
                }
                catch(System.Exception e)
                {
                    // Any failure clears the shared session so later downloads cannot reuse a
                    // half-opened login. The exception is rethrown so RunWorkerCompleted shows it.
                    Belsadex.Tssb.ChinaPortService.Value = null;
                    if (e.InnerException != null && server != null) server.SaveErrorMessage(e.Message);
                    throw e;
                }
            }
		}
        #endregion

        #region 实用函数
        //从xml中读取节点值
        private string GetXmlNodeValue(string xml,string nodeName)
        {
            // External resources are not resolved while parsing. The "//" query returns the first
            // matching node in document order, or null when none exists.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            System.Xml.XmlNode node = doc.SelectSingleNode("//"+nodeName);
            if (node == null) return null;
            else return node.InnerText;
        }
        //从报关单中读取合同编号
        private string ReadContractNo(string bgdData)
        {
            // Reads cardHeadVo.contrNo from the declaration JSON. A missing value, invalid JSON or
            // a missing cardHeadVo all give "".
            string result = "";
            try
            {
                JObject bgdObj = JObject.Parse(bgdData);
                result = bgdObj["cardHeadVo"].Value<string>("contrNo");
                if (result == null) result = "";
            }
            catch { result = ""; }
            return result;
        }
        /// <summary>
        /// Returns newValue only for DBNull. Any other value, null included, is returned as it is.
        /// </summary>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == DBNull.Value) return newValue;
            else return dataObj;
        }
        //生成报关单表
        private DataTable CreateBgdTable()
        {
            // Builds an empty table named "bgd" with fixed column names and types: strings for
            // codes and numbers, DateTime for the two dates, Double for quantities and amounts.
            DataTable bgdTable = new DataTable();
            bgdTable.Columns.Add("cpcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("bsm", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("bgd_no", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("hxd_no", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("hgdjc_no",System.Type.GetType("System.String"));
            bgdTable.Columns.Add("lj_date", System.Type.GetType("System.DateTime"));
            bgdTable.Columns.Add("jz_date", System.Type.GetType("System.DateTime"));
            bgdTable.Columns.Add("kacode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("ht_no", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("yd_no", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("gbcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("hzdwdqdm", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("tdcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("cjcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("cmcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("hgcmname", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("dwcode", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("bg_qnt", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("dwcode2", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("bg_qnt2", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("dwcode3", System.Type.GetType("System.String"));
            bgdTable.Columns.Add("bg_qnt3", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("bicode",System.Type.GetType("System.String"));
            bgdTable.Columns.Add("yf_amt", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("bf_amt", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("yb_amt", System.Type.GetType("System.Double"));
            bgdTable.Columns.Add("usd_amt",System.Type.GetType("System.Double"));
            bgdTable.TableName = "bgd";
            bgdTable.AcceptChanges();   
            return bgdTable;
        }
	
        /// <summary>
        /// 通过云报关单下载报关单
        /// </summary>
        private void DownloadByCloudDocument(DateTime StartDate,DateTime EndDate)
        {
            // Selects cloud documents of the declaration type whose DocumentDate lies in the
            // inclusive range. Their DocumentName values, which hold the entryId in the data-mode
            // uploads, replace the queue, and DownloadByList then processes them.
            Belsadex.Common.Server server = new Belsadex.Common.Server(cpcode);
            DataTable cloudTable = server.GetAllCloudDocument("CloudDocument.type=" + ((int)CloudDocumentType.Bgd) + " and CloudDocument.DocumentDate>='" + StartDate.ToString("yyyy-MM-dd") + "' and CloudDocument.DocumentDate<='" + EndDate.ToString("yyyy-MM-dd") + "'");
            this.Invoke((MethodInvoker)delegate { BgdListView.Items.Clear(); });
            foreach (DataRow dr in cloudTable.Rows)
            {
                this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(new ListViewItem(new String[] { (string)dr["DocumentName"], "" })); });
            }
            DownloadByList();
        }
        #endregion

        //添加报关单号码
        private void AddBgd()
        {
            // The trimmed number must be exactly 18 characters. Otherwise the box keeps its text
            // and focus, and nothing is added. Duplicates are not checked.
            if (bgd_no.Text.Trim().Length != 18)
            {
                MessageBox.Show(this, "报关单号码必须为18位！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bgd_no.Focus();
            }
            else
            {
                ListViewItem Item = new ListViewItem(new String[] { bgd_no.Text.Trim(), "" });
                BgdListView.Items.Add(Item);
                bgd_no.Text = "";
                bgd_no.Focus();
            }
        }
        //删除选中的报关单号码
        private void DelBgd()
        {
            // MultiSelect is off in the designer, so at most one row is selected; with none
            // selected, nothing happens.
            if (BgdListView.SelectedItems.Count > 0)
                BgdListView.SelectedItems[0].Remove();
        }
        //清空报关单号码
        private void ClearBgd()
        {
            BgdListView.Items.Clear();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary> 
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only on an explicit Dispose; the base
			// class then releases the form itself.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void BgdDownloadForm_Load(object sender, System.EventArgs e)
		{
            // Defaults every date range to the first day of this month through today, Rate to its
            // first entry, and the type list to the China Port system choices.
            Rate.SelectedIndex = 0;
            StartDate.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            EndDate.Value = DateTime.Now;
            GSStartDate.Value = StartDate.Value;
            GSEndDate.Value = EndDate.Value;
            DlzmStartDate.Value = StartDate.Value;
            DlzmEndDate.Value = EndDate.Value;
            DataType.Items.Clear();
            DataType.Items.Add("已结关");
            DataType.Items.Add("启运港");
            DataType.Text = "已结关";

		}

		private void bgdaddbutton_Click(object sender, System.EventArgs e)
		{
			//添加
			AddBgd();
		}

		private void bgddelbutton_Click(object sender, System.EventArgs e)
		{
			DelBgd();
		}

		private void bgdclearbutton_Click(object sender, System.EventArgs e)
		{
			ClearBgd();
		}

		private void downloadbutton_Click(object sender, System.EventArgs e)
		{
			// Only the batch tab needs checks. Tab 0 goes straight to the worker with whatever the
			// list holds.
			if(tabControl1.SelectedIndex==1)
			{
                switch (tabControl3.SelectedIndex)
                {
                    case 0:
                        {
                            // IC-card login needs a non-blank password.
                            if (tabControl4.SelectedIndex == 0)
                            {
                                if (pwd.Text.Trim() == "")
                                {
                                    pwd.Focus();
                                    MessageBox.Show(this, "请输入IC卡密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            else
                            {
                                if (ChinaPortUserName.Text == "" || ChinaPortPassword.Text == "")
                                {
                                    ChinaPortUserName.Focus();
                                    MessageBox.Show(this, "请输入用户名和密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                                // For user-name login this break leaves the switch before the date
                                // check below. DownloadByFilter checks the range again on the
                                // worker thread.
                                break;
                            }
                            if (DateTime.Compare(StartDate.Value, EndDate.Value) > 0)
                            {
                                MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            } 
                        }
                        break;
                    case 1:
                        {
                            if (DateTime.Compare(GSStartDate.Value, GSEndDate.Value) > 0)
                            {
                                MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (DateTime.Compare(DlzmStartDate.Value, DlzmEndDate.Value) > 0)
                            {
                                MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        break;
                }
			}
			// The worker starts before ShowDialog, which blocks. RunWorkerCompleted is delivered
			// through the dialog's message loop, so waitobj is assigned before the handler can
			// dispose it.
			backgroundWorker1.RunWorkerAsync();
			waitobj = new WaitForm("正在下载报关单信息，请稍候……");
			waitobj.ShowDialog(this);
		}
		
		//增加回车功能
		private void bgd_no_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the number box adds the number like the Add button does.
			if(e.KeyCode == Keys.Return)
				AddBgd();
		}

		private void BgdDownloadForm_Activated(object sender, System.EventArgs e)
		{
			// Activating the form puts the cursor in the number box, ready to type the next
			// number.
			bgd_no.Focus();
		}

        private void button1_Click(object sender, EventArgs e)
        {
            InputTextForm frm = new InputTextForm();
            if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                string bgdNoList = frm.ResultText;
                // Lines are split on '\n'. Trim removes a trailing '\r'. Lines shorter than 18
                // characters are skipped, and longer ones keep their first 18; for example, a
                // 20-character line adds its first 18 characters.
                string[] bgdNos = bgdNoList.Split('\n');
                if (bgdNos.Length > 0)
                {
                    for (int i = 0; i < bgdNos.Length; i++)
                    {
                        if (bgdNos[i].Trim().Length >= 18)
                        {
                            ListViewItem Item = new ListViewItem(new String[] { bgdNos[i].Trim().Substring(0, 18), "" });
                            BgdListView.Items.Add(Item);
                        }
                    }
                }
            }

        }

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
            // The outer tab chooses list or batch download, and the inner batch tab chooses China
            // Port, cloud server or agency-certificate data. Exceptions thrown here reach
            // RunWorkerCompleted as e.Error.
            int tabIndex = this.tabControl1.SelectedIndex;
            switch (tabIndex)
            {
                case 0:
                    //指定数据下载
                    DownloadByList();
                    break;
                case 1:
                    //批量数据下载
                    tabIndex = this.tabControl3.SelectedIndex;
                    switch (tabIndex)
                    {
                        case 0:
                            //电子口岸数据,
                            DownloadByFilter(StartDate.Value, EndDate.Value);
                            break;
                        case 1:
                            //云端服务器数据
                            if(this.DataSourceRadio1.Checked)
                                DownloadByUserList(GSStartDate.Value, GSEndDate.Value);
                            else DownloadByCloudDocument(GSStartDate.Value, GSEndDate.Value);
                            break;
                        case 2:
                            DownloadByDlzmList();
                            break;
                        
                    }
                    break;
            }
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Disposing the wait form closes the modal dialog opened in downloadbutton_Click,
			// before any message is shown.
			waitobj.Dispose();
			if(e.Error==null)
			{
                // An empty queue counts as full success and closes the form with OK. Leftover
                // items are failures that DownloadByList left in the list with their error text.
                if (this.BgdListView.Items.Count == 0)
                {
                    MessageBox.Show(this, "报关单信息下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(this, "报关单信息下载完成，但部分报关单信息未下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
			}
			else
			{
				MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The context menu exports only while the list tab is selected.
		/// </summary>
		private void 导出至EXCELOToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			//导出至EXCEL
			if(tabControl1.SelectedIndex!=0)
				return;
			
			Export(BgdListView); 
		}

        private void button8_Click(object sender, EventArgs e)
        {
            // Runs the China Port range download directly on the UI thread with the current dates;
            // the button is hidden in the designer.
            DownloadByFilter(StartDate.Value, EndDate.Value);
        }

        private void ShowHidePassword(TextBox textBox)
        {
            // Flips the password mask, so each click switches between hidden and shown text.
            textBox.UseSystemPasswordChar = textBox.UseSystemPasswordChar == true ? false : true;
        }
        
        private void pwdpictureBox1_Click(object sender, EventArgs e)
        {
            ShowHidePassword(pwd);
        }

        private void pwdpictureBox2_Click(object sender, EventArgs e)
        {
            ShowHidePassword(ChinaPortPassword);
        }

        /// <summary>
        /// Both system radios share this handler, so it runs twice per switch. Each run reads
        /// VersionRadio2 and so sets the same final state.
        /// </summary>
        private void VersionRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (VersionRadio2.Checked)
            {
                // Single-window mode forces data mode and locks the mode radios. The type list
                // becomes two other choices, so SelectedIndex + 1 then means a different status
                // than for the China Port system.
                DataModeRadio1.Enabled=DataModeRadio2.Enabled = false;
                DataModeRadio2.Checked = true;
                DataType.Items.Clear();
                DataType.Items.Add("未结关");
                DataType.Items.Add("已结关");
                DataType.Text = "已结关";
            }
            else
            {
                DataModeRadio1.Enabled = DataModeRadio2.Enabled = true;
                DataType.Items.Clear();
                DataType.Items.Add("已结关");
                DataType.Items.Add("启运港");
                DataType.Text = "已结关";
            }
        }

        /// <summary>
        /// Only DataModeRadio1 is wired here, but it fires on both checking and unchecking, which
        /// covers both modes.
        /// </summary>
        private void DataModeRadio_CheckedChanged(object sender, EventArgs e)
        {

            // File mode clears and disables every attachment option and shows the XML output path.
            // Data mode enables the options and hides the path, matching what DownloadByFilter
            // reads in each mode.
            if (DataModeRadio1.Checked)
            {
                bgdCheck.Checked = false;
                bgdCheck.Enabled = false;
                consignContractCheck.Checked = false;
                consignContractCheck.Enabled = false;
                noticeCheck.Checked = false;
                noticeCheck.Enabled = false;
                bgdhwsbCheck.Checked = false;
                bgdhwsbCheck.Enabled = false;
                CheckPanel.Visible = false;
                ExportPanel.Visible = true;
            }
            else
            {
                bgdCheck.Enabled = true;
                consignContractCheck.Enabled = true;
                noticeCheck.Enabled = true;
                bgdhwsbCheck.Enabled = true;
                CheckPanel.Visible = true;
                ExportPanel.Visible = false;
            }
        }

        private void pathbutton_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "请选择报关单XML文件存储路径";
            // The dialog starts at the current path, and the box changes only when the user
            // confirms with OK.
            folderBrowserDialog1.SelectedPath = XmlSavePath.Text;
            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
                XmlSavePath.Text = folderBrowserDialog1.SelectedPath;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/DownloadEportClientSetup.html");
        }

        /// <summary>
        /// Both declaration-type radios use this handler. The date label follows whichever radio is
        /// checked.
        /// </summary>
        private void BgdDataRadio1_CheckedChanged(object sender, EventArgs e)
        {
            if (BgdDataRadio1.Checked)
                this.label3.Text = "出口日期：";
            else this.label3.Text = "申报日期：";
        }

        private void DataSourceRadio1_CheckedChanged(object sender, EventArgs e)
        {
            if (DataSourceRadio1.Checked)
                this.label10.Text = "出口日期：";
            else this.label10.Text = "出口日期：";
        }
    }
}
