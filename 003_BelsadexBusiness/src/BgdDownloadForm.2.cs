/*
 * A dialog that gathers customs declaration numbers and downloads the matching declarations,
 * saving each through Server.SaveBgd. In the data mode it also uploads the raw declaration text
 * and optional PDFs as cloud documents. The download button checks the chosen tab, starts
 * backgroundWorker1 and shows a modal wait form. DoWork sends the work to DownloadByList,
 * DownloadByFilter, DownloadByGS, DownloadByCloudDocument or DownloadByUserList, and
 * RunWorkerCompleted closes the wait form and reports the outcome. BgdListView is the shared work
 * queue: batch paths add numbers to it, DownloadByList drains it, and failed entries stay behind
 * with their error text, always changed from the worker through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Belsadex.Tssb;

// {{ 导入命名空间
using Newtonsoft.Json.Linq;
using System.Data;
using System.Net;
using Belsadex.Common;
using Belsadex.Service;
// }}}

namespace Belsadex.Business
{
	/// <summary> 
	/// 报关单下载
	/// </summary>
	public class BgdDownloadForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created in downloadbutton_Click just before the modal wait starts, and disposed in
        /// backgroundWorker1_RunWorkerCompleted, which ends that wait; it is null until the first
        /// download begins.
        /// </summary>
        private WaitForm waitobj;
        // {{ 添加私有字段
        private SingleWindowTssb singleObj;
        /// <summary>
        /// Session built by DownloadByFilter for the chosen login way. After a successful login it
        /// is also published as the static ChinaPortService.Value, which DownloadByList and the
        /// constructor read.
        /// </summary>
        private ChinaPortService chinaPortService;
        // }}}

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
        /// <summary>
        /// Doubles as the work queue: column 0 holds a declaration number and column 1 a status.
        /// Rows are removed once saved, so whatever remains after a run marks a failure or a
        /// warning.
        /// </summary>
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
        // {{ 添加控件字段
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
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.DateTimePicker UserEndDate;
        private System.Windows.Forms.DateTimePicker UserStartDate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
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
        /// <summary>
        /// Drop-down list of whole numbers whose first item is "30". DownloadByFilter parses its
        /// text with int.Parse and passes it to GetBgdList; the list style keeps the text limited
        /// to those items.
        /// </summary>
        private System.Windows.Forms.ComboBox Rate;
        private System.Windows.Forms.CheckBox consignContractCheck;
        // }}}

        // {{ 添加字段
        string defaultURL = "http://www1.chinaport.gov.cn/";
        /// <summary>
        /// Replaced in the constructor by the current shared service's WebSubmit, or by null when
        /// ChinaPortService.Value is null at that moment.
        /// </summary>
        WebSubmit submit = new WebSubmit();
        System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();
        string ca_verify = "";
        private string strRandom = "";
        private string certSeqNo1 = "";
        private string QyICCode = "";
        private string QyCode = "";
        private string indexPage = "";
        private string userID = "";
        private string cpcode = "";
        private string endFlag = "";
        private string actionPage = "";
        private string lt = "";
        // }}}

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Matches the parameterless Login methods, so DownloadByFilter can pass them to
        /// Control.Invoke and run them on the form's thread while the worker waits.
        /// </summary>
        private delegate void DChinaPortLogin();

        /// <summary>
        /// 初始化报关单下载窗体
        /// </summary>
        /// <param name="cpcode">企业代码</param>
        /// <param name="chinaPortUserName">电子口岸用户名</param>
        /// <param name="chinaPortPassword">电子口岸密码</param>
        /// <param name="chinaPortCAPassword">电子口岸IC卡密码</param>
        public BgdDownloadForm(String cpcode, String chinaPortUserName, String chinaPortPassword, String chinaPortCAPassword)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            // Every Server instance is built from this company code, and DownloadByFilter rejects
            // a login whose session reports a different code.
            this.cpcode = cpcode;
            // {{ 根据用户填写的登录密码初始化登录界面
            DataRow dr0 = Server.GetConfiguration();
            // Saved credentials prefill both login tabs; the user can still edit them before
            // downloading.
            pwd.Text = chinaPortCAPassword;
            ChinaPortUserName.Text = chinaPortUserName;
            ChinaPortPassword.Text = chinaPortPassword;
            // }}}
            defaultURL = (string)dr0["ChinaPortWebPage"];
            // An empty configured address falls back to the built-in default; any other value is
            // normalised below.
            if (defaultURL == "")
                defaultURL = "http://www1.chinaport.gov.cn/";
            else
            {
                defaultURL = defaultURL.ToLower();
                if (!defaultURL.StartsWith("http://"))
                    defaultURL = "http://" + defaultURL;
                if (!defaultURL.EndsWith("/"))
                    defaultURL = defaultURL + "/";
            }
            // }}}

            submit = ChinaPortService.Value == null ? null : ChinaPortService.Value.GetWebSubmit();
		}
    
		/// <summary>
		/// Maps to the data-mode radio. Setting it true unchecks the file-mode radio, because both
		/// sit in DownloadModePanel; setting it false checks neither radio.
		/// </summary>
		public bool DataDownloadMode
		{
			get
			{
				return this.DataModeRadio2.Checked;
			}
			set
			{
				this.DataModeRadio2.Checked = value;
			}
		}

		/// <summary>
		/// Maps to the file-mode radio, which the designer checks by default. In this mode
		/// DownloadByFilter imports XML directly and never adds rows to BgdListView.
		/// </summary>
		public bool FileDownloadMode
		{
			get
			{
				return this.DataModeRadio1.Checked;
			}
			set
			{
				this.DataModeRadio1.Checked = value;
			}
		}

		/// <summary>
		/// Hides only the panel; whichever radio is checked still decides the mode DownloadByFilter
		/// uses, so callers set DataDownloadMode or FileDownloadMode first when they need a given
		/// mode.
		/// </summary>
		public void HideDownloadMode()
		{
			this.DownloadModePanel.Visible = false;
		}

        #region 导出到EXCEL
        /// <summary>
        /// Hands the list view to Server.TableToExcel; any failure is shown in an error box and not
        /// rethrown.
        /// </summary>
        private void Export(ListView lv)
        {
            try
            {
                Server.TableToExcel(lv);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }			
        }
        #endregion
        #region 保存布控列表
        /// <summary>
        /// 保存布控列表
        /// </summary>
        /// <param name="requestString">布控列表，状态为已完成，电子口岸登录界面报关入库管理->报关单进口（出口）整合申报->已发送接单回执</param>
        private void SaveBgdList(string requestString)
        {
            // Expects a JSON object with respCode and a result array. On the matching code, each
            // element's entryId becomes a list row with an empty status; any other code throws so
            // the caller sees the failure. Rows are added without Invoke, so this must run on the
            // form's thread.
            JObject jo = JObject.Parse(requestString);
            if (jo.Value<String>("respCode") == "0000")
            {
                for (int i = 0; i < (jo["result"] as JArray).Count; i++)
                {
                    BgdListView.Items.Add(new ListViewItem(
                                                new String[] {
                                                    jo["result"][i].Value<String>("entryId"), ""
                                                }));
                }
            }
            else
            {
                throw new Exception("列表读取失败！");               
            }
        }
        #endregion

		private void DownloadByList()
		{
            // The worker paths call this from the background thread, so every control access goes
            // through Invoke; the list tab is brought forward so the rows being processed are on
            // screen.
            this.Invoke((MethodInvoker)delegate { this.tabControl1.SelectedIndex = 0; });
			IBgdDownload bdDownload;
            // The downloader follows the static ChinaPortIsNewVersion flag that DownloadByFilter
            // sets. When this runs straight from the list tab, it uses whatever value an earlier
            // run left. The new-version path takes ChinaPortService.Value as it stands; the other
            // takes the singleObj session.
            if (Server.ChinaPortIsNewVersion)
                bdDownload = new BgdDownload(cpcode, ChinaPortService.Value);
            else
                bdDownload = new BgdDownloadHwsb(cpcode, singleObj);
			Server server = new Server(cpcode);
			int count = 0;
			this.Invoke((MethodInvoker)delegate { count = BgdListView.Items.Count; });
			// Walks from the last row to the first because a saved row is removed, and removing at
			// the end keeps the indexes of unvisited rows valid. Example: with 3 rows, once row 2
			// is removed, i=1 and i=0 still point at the original rows.
			for (int i=count-1; i>=0; i--)
			{
				ListViewItem lvi = null;
				this.Invoke((MethodInvoker)delegate { lvi = BgdListView.Items[i]; });
				try
				{
					// FobJsMode is read from the configuration for each declaration and passed to
					// the downloader with the number from column 0.
					DataTable dt = bdDownload.Download(lvi.SubItems[0].Text, (string)Server.GetConfiguration()["FobJsMode"]);
                    // {{ 横版报关单补充收货人
                    try
                    {
                        // Only when the first row has an empty consignee and a logged-in singleObj
                        // exists is consigneeEname, taken from that session's JSON, copied onto
                        // every row. Any failure in this block, including a non-string cell, is
                        // swallowed, so the declaration is still saved.
                        if (dt.Rows.Count > 0 && (string)dt.Rows[0]["consignee"] == "")
                        {
                            if (singleObj != null && singleObj.IsLogin) //横版报关单补充收货人
                            {
                                String consigneeName = JObject.Parse(singleObj.GetHwsbBgdData(lvi.SubItems[0].Text))["consigneeEname"].Value<string>();
                                foreach (DataRow r in dt.Rows)
                                {
                                    r["consignee"] = consigneeName;
                                }
                            }
                        }
                    }
                    catch { }
                    // }}}
					server.SaveBgd(dt);
					// A row leaves the list only after SaveBgd returns, so the list ends holding
					// exactly the declarations that failed.
					this.Invoke((MethodInvoker)delegate { lvi.Remove(); });
				}
				catch(System.Exception ex)
				{
					// A failure keeps the row and writes the message into the status column. Only
					// an inner exception's message is logged through SaveErrorMessage, and only
					// when one exists.
					this.Invoke((MethodInvoker)delegate { lvi.SubItems[1].Text = ex.Message; });
                    if (ex.InnerException != null)
                        server.SaveErrorMessage(ex.InnerException.Message);
				}
			}
		}

		private void DownloadByUserList()
		{
			Server server = new Server(cpcode);
			// bgd.lj_date is compared with both dates, formatted yyyy-MM-dd, using >= and <=. The
			// fetched table is saved in one SaveBgd call without touching the list view.
			DataTable dt = server.DownloadDBData("bgd", "bgd.lj_date>='" + UserStartDate.Value.ToString("yyyy-MM-dd") + "' and bgd.lj_date<='" + UserEndDate.Value.ToString("yyyy-MM-dd") + "'");
			server.SaveBgd(dt);
		}

        private void DownloadByFilter(DateTime StartDate, DateTime EndDate)
		{
            Server server = null;
            // This check also covers button8, which calls in without downloadbutton_Click's
            // validation. The return is normal, so the completion handler reports no error.
            if (System.DateTime.Compare(StartDate, EndDate) > 0)
            {
                this.Invoke((MethodInvoker)delegate { MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); });
                return;
            }
            try
            {
                // The version radio sets the static flag read here and by DownloadByList; the
                // user-name login below forces it back to false.
                if (VersionRadio1.Checked) //电子口岸
                    Server.ChinaPortIsNewVersion = true;
                else
                    Server.ChinaPortIsNewVersion = false;
                // tabControl4 picks the login way. Index 0 uses the IC card password in pwd, logs
                // in on the form's thread and opens two menu pages before the session is
                // published.
                if (tabControl4.SelectedIndex == 0) //IC卡密码登录电子口岸
                {
                    chinaPortService = new ChinaPortService(this.pwd.Text);
                    this.Invoke(new DChinaPortLogin(this.chinaPortService.Login));
                    chinaPortService.OpenChinaPort(ChinaPortService.MenuItem.报关单发送接收管理1_0);
                    chinaPortService.OpenChinaPort(ChinaPortService.MenuItem.报关单发送接收管理2_0);
                    ChinaPortService.Value = chinaPortService;
                }
                else //用户名密码登录
                {
                    // An empty user name or password shows a message and returns normally, so the
                    // worker reports no error.
                    if (ChinaPortUserName.Text == "" || ChinaPortPassword.Text == "")
                    {
                        this.Invoke((MethodInvoker)delegate { MessageBox.Show(this, "请输入用户名和密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); });
                        return;
                    }
                    chinaPortService = new ChinaPortService(ChinaPortUserName.Text, ChinaPortPassword.Text);
                    this.Invoke(new DChinaPortLogin(this.chinaPortService.Login));
                    ChinaPortService.Value = chinaPortService;
                    Server.ChinaPortIsNewVersion = false;
                }

                // The session's company must equal this form's cpcode. A mismatch throws with the
                // session's company name and code, and the catch below rethrows it to the
                // completion handler.
                if (cpcode != chinaPortService.Cpcode)
                    throw new Exception("电子口岸设备与当前企业信息不符。设备中企业信息为：" + chinaPortService.Cpname + "(" + chinaPortService.Cpcode + ")");

                // File mode: each XML string for the range is imported by BgdImport and saved at
                // once. Rows already in the list are left as they are and are not downloaded by
                // this path.
                if (this.DataModeRadio1.Checked) // 文件模式
                {                   
                    server = new Server(cpcode);
                    string[] bgdList = chinaPortService.GetBgdXmlData(StartDate, EndDate);
                    BgdImport bgdImport = new BgdImport(cpcode);
                    foreach (string bgdXml in bgdList)
                    {
                        DataTable bgdData = bgdImport.ImportXML(bgdXml, (string)Server.GetConfiguration()["FobJsMode"]);
                        server.SaveBgd(bgdData);
                    }
                }
                else  // 数据模式
                {
                    // 初始化横版报关单对象
                    if (singleObj == null || !singleObj.IsLogin)
                    {
                        // The single-window session is created once and reused while IsLogin
                        // holds. A failed login is swallowed, leaving singleObj null or logged
                        // out, so the optional uploads that need it are skipped.
                        try
                        {
                            singleObj = new SingleWindowTssb("", chinaPortService);
                            this.Invoke(new DChinaPortLogin(this.singleObj.Login));
                        }
                        catch
                        {
                        }
                    }
                    // 获取报关单列表
                    DataTable bgdList = null;
                    // With the new-version flag the list comes from chinaPortService using the
                    // Rate period; otherwise it comes from singleObj. The loop below reads the
                    // entryId and iEDate columns of each row.
                    if (Server.ChinaPortIsNewVersion)
                        bgdList = chinaPortService.GetBgdList(StartDate, EndDate, int.Parse(this.Rate.Text));
                    else
                        bgdList = singleObj.GetHwsbBgdList(StartDate, EndDate);
                    // For each declaration, its entryId is first queued in the list for the
                    // closing DownloadByList, then its documents are uploaded. Each upload failure
                    // is logged and does not stop the loop.
                    foreach (DataRow row in bgdList.Rows)
                    {
                        this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(new ListViewItem(new String[] {
                                                row["entryId"].ToString(), ""
                                              })); });

                        server = new Server(cpcode);
                        string filePath = "";
                        string bgdData = "";
                        // One message object serves every upload of this declaration. Each upload
                        // sets a fresh GUID DocumentID, a type and a file name, while Nsrsbh,
                        // ContractNo and FileSize from the first upload carry over. If the first
                        // try fails before those assignments, later uploads start from this blank
                        // object.
                        CloudDocumentMessage msg = new CloudDocumentMessage();
                        try
                        {
                            filePath = "bgd\\" + cpcode;
                            bgdData = chinaPortService.GetBgdData(row["entryId"].ToString());
                            // The JSON text is sent as UTF-8 bytes; the stream is rewound to
                            // position 0 so the upload reads from the start, and it is closed
                            // after UploadCloudDocument returns.
                            MemoryStream ms = new MemoryStream();
                            byte[] memBuffer = Encoding.UTF8.GetBytes(bgdData);
                            ms.Write(memBuffer, 0, memBuffer.Length);
                            ms.Seek(0, SeekOrigin.Begin);

                            msg = new CloudDocumentMessage();
                            msg.Nsrsbh = "";
                            // ReadContractNo returns "" when cardHeadVo.contrNo is missing or the
                            // text is not JSON.
                            msg.ContractNo = ReadContractNo(bgdData);
                            msg.Cpcode = cpcode;
                            msg.Bsm = row["entryId"].ToString();
                            msg.DocumentID = System.Guid.NewGuid().ToString("N");
                            msg.DocumentName = row["entryId"].ToString();
                            msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                            msg.DocumentType = CloudDocumentType.报关单申报XML;
                            msg.FileName = row["entryId"].ToString() + ".txt";
                            msg.FileData = ms;
                            msg.FileSize = 0;
                            server.UploadCloudDocument(msg);
                            ms.Close();
                        }
                        catch (Exception ex)
                        {
                            server.SaveErrorMessage(ex.Message);
                        }
                        // Optional PDF of the declaration, fetched from chinaPortService and
                        // uploaded under the same entryId with a .pdf name.
                        if (bgdCheck.Checked) //报关单PDF
                        {
                            try
                            {
                                msg.Cpcode = cpcode;
                                msg.Bsm = row["entryId"].ToString();
                                msg.DocumentID = System.Guid.NewGuid().ToString("N");
                                msg.DocumentName = row["entryId"].ToString();
                                msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                msg.DocumentType = CloudDocumentType.报关单申报PDF;
                                msg.FileName = row["entryId"].ToString() + ".pdf";
                                msg.FileData = chinaPortService.DownloadBgdPDF(row["entryId"].ToString());
                                server.UploadCloudDocument(msg);
                            }
                            catch (Exception ex)
                            {
                                server.SaveErrorMessage(ex.Message);
                            }
                        }
                        // The remaining uploads need a logged-in single-window session; without
                        // one they are skipped even when their boxes are ticked.
                        if (this.singleObj != null && this.singleObj.IsLogin)
                        {
                            String contractNo = "";
                            try
                            {
                                bgdData = this.singleObj.GetHwsbBgdData(row["entryId"].ToString());
                                byte[] memBuffer = Encoding.UTF8.GetBytes(bgdData);
                                MemoryStream ms = new MemoryStream();
                                ms.Write(memBuffer, 0, memBuffer.Length);
                                ms.Seek(0, SeekOrigin.Begin);
                                msg.Cpcode = cpcode;
                                msg.Bsm = row["entryId"].ToString();
                                msg.DocumentID = System.Guid.NewGuid().ToString("N");
                                msg.DocumentName = row["entryId"].ToString();
                                msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                msg.DocumentType = CloudDocumentType.报关单申报横版XML;
                                msg.FileName = row["entryId"].ToString() + ".txt";
                                msg.FileData = ms;
                                server.UploadCloudDocument(msg);
                                ms.Close();
                                try
                                {
                                    // preDecDocVo holds a JSON array encoded as a string, so it is
                                    // read as a string and parsed again. The first element whose
                                    // attTypeCode equals the fixed code supplies the agreement
                                    // number. A parse failure is logged with its own prefix and
                                    // leaves contractNo empty.
                                    JArray array = JArray.Parse(JObject.Parse(bgdData)["preDecDocVo"].Value<string>());
                                    for (int i = 0; i < array.Count; i++)
                                    {
                                        if ((array[i]["attTypeCode"]).Value<string>() == "10000001")
                                        {
                                            contractNo = array[i]["attEdocNo"].Value<string>();
                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    server.SaveErrorMessage("读取委托协议编号：" + ex.Message);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                server.SaveErrorMessage(ex.Message);
                            }
                            // Agreement PDFs are fetched only when the box is ticked and a number
                            // was found above. Each consign row is uploaded separately, all under
                            // the same entryId.pdf file name.
                            if (this.consignContractCheck.Checked && contractNo != "") //委托报关协议
                            {
                                try
                                {
                                    DataTable dtConsign = chinaPortService.GetConsignList(contractNo);
                                    foreach (DataRow consignRow in dtConsign.Rows)
                                    {
                                        msg.Cpcode = cpcode;
                                        msg.Bsm = row["entryId"].ToString();
                                        msg.DocumentID = System.Guid.NewGuid().ToString("N");
                                        msg.DocumentName = row["entryId"].ToString();
                                        msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                        msg.DocumentType = CloudDocumentType.报关委托协议;
                                        msg.FileName = row["entryId"].ToString() + ".pdf";
                                        msg.FileData = chinaPortService.DownloadConsignPDF((String)consignRow["seqNoString"]);
                                        server.UploadCloudDocument(msg);
                                    }
                                }
                                catch (System.Exception ex)
                                { server.SaveErrorMessage("下载委托协议：" + ex.Message); }
                            }
                            // This PDF and the release notice PDF below both come from singleObj;
                            // each is uploaded independently and logs its own failure.
                            if (this.bgdhwsbCheck.Checked) //横版报关单PDF
                            {
                                try
                                {
                                    msg.Cpcode = cpcode;
                                    msg.Bsm = row["entryId"].ToString();
                                    msg.DocumentID = System.Guid.NewGuid().ToString("N");
                                    msg.DocumentName = row["entryId"].ToString();
                                    msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                    msg.DocumentType = CloudDocumentType.报关单申报横版PDF;
                                    msg.FileName = row["entryId"].ToString() + ".pdf";
                                    msg.FileData = singleObj.DownloadBgdPDF(row["entryId"].ToString());
                                    server.UploadCloudDocument(msg);
                                }
                                catch (System.Exception ex)
                                { server.SaveErrorMessage(ex.Message); }
                            }
                            if (this.noticeCheck.Checked) //放行通知单PDF
                            {
                                try
                                {
                                    msg.Cpcode = cpcode;
                                    msg.Bsm = row["entryId"].ToString();
                                    msg.DocumentID = System.Guid.NewGuid().ToString("N");
                                    msg.DocumentName = row["entryId"].ToString();
                                    msg.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                    msg.DocumentType = CloudDocumentType.放行通知单申请;
                                    msg.FileName = row["entryId"].ToString() + ".pdf";
                                    msg.FileData = singleObj.DownloadNoticePDF(row["entryId"].ToString());
                                    server.UploadCloudDocument(msg);
                                }
                                catch (System.Exception ex)
                                {
                                    server.SaveErrorMessage(ex.Message);
                                }
                            }
                        }
                    }
                    // Every listed entryId has now been queued, so DownloadByList downloads and
                    // saves each one and leaves only failures in the list.
                    DownloadByList();
                }
            }
            catch (System.Exception ex)
            {
                // On failure the shared session is cleared, so later list downloads and newly
                // built forms see no session. The message is logged only when an inner exception
                // exists and a Server was created, then the exception is rethrown so the worker
                // reports it.
                ChinaPortService.Value = null;
                if (ex.InnerException != null && server != null)
                    server.SaveErrorMessage(ex.Message);
                throw ex;
            }			
		}
        /// <summary>
        /// Loads the text as XML and returns the inner text of the first element named nodeName
        /// anywhere in the document, or null when there is none; malformed XML throws from LoadXml.
        /// Example: "&lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;/a&gt;" with "b" returns "1".
        /// </summary>
        private string GetXmlNodeValue(string xml, string nodeName)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(xml);
            XmlNode xn = xdoc.SelectSingleNode("//" + nodeName);
            if (xn == null) return null;
            return xn.InnerText;
        }
        private string ReadContractNo(string bgdData)
        {
            // Any failure, including a missing cardHeadVo object, gives "", so callers can store
            // the result without null checks.
            string contractNo = "";
            try
            {
                JObject bgdObj = JObject.Parse(bgdData);
                contractNo = (string)bgdObj["cardHeadVo"].Value<string>("contrNo");
                if (contractNo == null) contractNo = "";
            }
            catch
            {
                contractNo = "";
            }
            return contractNo;
        }

        /// <summary>
        /// Replaces only DBNull.Value with newValue; a plain null or any other value comes back
        /// unchanged. Example: DBNull with 0 gives 0, and 5 with 0 gives 5.
        /// </summary>
        private object SetDefaultValue(Object dataObj, Object newValue)
        {
            if (dataObj == DBNull.Value)
                return newValue;
            else
                return dataObj;
        }
        /// <summary>
        /// Builds the empty table that DownloadByGS fills: ids, dates, codes, up to three units
        /// with quantities, the currency and four amounts, named "bgd". AcceptChanges on the empty
        /// table leaves no rows, so every row added later is in the Added state.
        /// </summary>
        private DataTable CreateBgdTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(String));
            dt.Columns.Add("bsm", typeof(String));
            dt.Columns.Add("bgd_no", typeof(String));
            dt.Columns.Add("hxd_no", typeof(String));
            dt.Columns.Add("hgdjc_no", typeof(String));
            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns.Add("jz_date", typeof(DateTime));
            dt.Columns.Add("kacode", typeof(String));
            dt.Columns.Add("ht_no", typeof(String));
            dt.Columns.Add("yd_no", typeof(String));
            dt.Columns.Add("gbcode", typeof(String));
            dt.Columns.Add("hzdwdqdm", typeof(String));
            dt.Columns.Add("tdcode", typeof(String));
            dt.Columns.Add("cjcode", typeof(String));
            dt.Columns.Add("cmcode", typeof(String));
            dt.Columns.Add("hgcmname", typeof(String));
            dt.Columns.Add("dwcode", typeof(String));
            dt.Columns.Add("bg_qnt", typeof(double));
            dt.Columns.Add("dwcode2", typeof(String));
            dt.Columns.Add("bg_qnt2", typeof(double));
            dt.Columns.Add("dwcode3", typeof(String));
            dt.Columns.Add("bg_qnt3", typeof(double));
            dt.Columns.Add("bicode", typeof(String));
            dt.Columns.Add("yf_amt", typeof(double));
            dt.Columns.Add("bf_amt", typeof(double));
            dt.Columns.Add("yb_amt", typeof(double));
            dt.Columns.Add("usd_amt", typeof(double));
            dt.TableName = "bgd";
            dt.AcceptChanges();
            return dt;
        }
        #region DownloadByCloudDocument(通过云单证下载)
        /// <summary>
        /// Lists cloud documents of the declaration-XML type, cast to its integer for the filter,
        /// whose DocumentDate lies in the range. It replaces the list contents with their
        /// DocumentName values and drains them through DownloadByList; the Clear drops anything
        /// queued by hand before.
        /// </summary>
        private void DownloadByCloudDocument(DateTime StartDate, DateTime EndDate)
        {
            Server server = new Server(cpcode);
            DataTable dt = server.GetAllCloudDocument("CloudDocument.type=" + ((int)CloudDocumentType.报关单申报XML).ToString()
                + " and CloudDocument.DocumentDate>='" + StartDate.ToString("yyyy-MM-dd") + "' and CloudDocument.DocumentDate<='" + EndDate.ToString("yyyy-MM-dd") + "'");
            this.Invoke((MethodInvoker)delegate { this.BgdListView.Items.Clear(); });
            foreach (DataRow row in dt.Rows)
            {
                this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(new ListViewItem(new String[] { (string)row["DocumentName"], "" })); });
            }
            DownloadByList();
        }
        #endregion
        #region DownloadByGS(通过海关数据库下载)
        /// <summary>
        /// Pulls declaration heads (Tables[0]) and goods lines (Tables[1]) from the source chosen
        /// by DataSourceRadio1 (0 when checked, otherwise 1). It derives insurance, freight and a
        /// declared amount per head, spreads that amount over the goods lines and saves all lines
        /// together. Currency problems do not stop the run; they add warning rows to the list,
        /// which makes the completion handler report a partial result.
        /// </summary>
        private void DownloadByGS(DateTime StartDate, DateTime EndDate)
        {
            Server server = new Server(cpcode);

            // FobJsMode "1" turns on the rounding correction applied at the end of each head.
            String fobJsMode = (String)Server.GetConfiguration()["FobJsMode"];

            // Currency table used to convert a fixed insurance or freight amount into the
            // transaction currency; only rows with a nonzero hl are matched, and the first match
            // is used.
            DataTable dtBi = server.GetAllBi("");
            DataSet ds = null;
            if (this.DataSourceRadio1.Checked)
                ds = server.DownloadBgd(0, StartDate, EndDate);
            else
                ds = server.DownloadBgd(1, StartDate, EndDate);

            DataTable dtBgd = CreateBgdTable();
            foreach (DataRow bgdRow in ds.Tables[0].Rows)
            {
                String cjbz = (bgdRow["cjbz"] as string).Trim();
                Double yb = 0, cj = 0, yf = 0, bf = 0;
                // cj keeps the original total cjzj as the divisor for spreading, while yb starts
                // equal and is then adjusted. When cjfs is "3", neither adjustment runs, bf and yf
                // stay 0, and yb equals cjzj.
                cj = Convert.ToDouble(bgdRow["cjzj"]);
                yb = Convert.ToDouble(bgdRow["cjzj"]);
                if ((String)bgdRow["cjfs"] != "3")
                {
                    // With bf_flag "1", bf is yb × bfl ÷ 1,000,000; with "3", bfl is taken as the
                    // amount itself. Example: yb 10000 and bfl 3000 give bf 30. Any other flag, or
                    // a bfl not above 0, leaves bf at 0.
                    if (Convert.ToDouble(bgdRow["bfl"]) > 0)
                    {
                        switch ((bgdRow["bf_flag"] as string).Trim())
                        {
                            case "1": //率
                                bf = yb * Convert.ToDouble(bgdRow["bfl"]) / 1000.0 / 1000.0;
                                break;
                            case "3": //值
                                String bfbz = (bgdRow["bfbz"] as string).Trim();
                                bf = Convert.ToDouble(bgdRow["bfl"]);
                                if (bfbz == cjbz) break; // 保费和成交相同不需要折算
                                // An amount in another currency is converted as amount × hl(bfbz)
                                // ÷ hl(cjbz) and rounded to 2 places; for example, 100 at hl 7
                                // into a currency at hl 1 gives 700. When either rate is missing,
                                // a warning row is queued and bf keeps the unconverted amount.
                                DataRow[] bfbiRows = dtBi.Select("hl<>0 and code='" + bfbz + "'");
                                DataRow[] cjbiRows = dtBi.Select("hl<>0 and code='" + cjbz + "'");
                                if (bfbiRows.Length == 0 || cjbiRows.Length == 0)
                                {
                                    ListViewItem item = new ListViewItem(new String[]{
                                    	(String)bgdRow["bsm"],
                                        "保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！"
                                    });
                                    this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(item); });
                                }
                                else
                                    bf = Server.Round(bf * Convert.ToDouble(bfbiRows[0]["hl"]) / Convert.ToDouble(cjbiRows[0]["hl"]), 2);
                                break;
                        }
                    }
                    // Insurance is rounded to 2 places, then added to yb when cjfs is "7" and
                    // subtracted for any other code. This happens before freight is computed, so a
                    // freight rate applies to the already adjusted yb.
                    bf = Server.Round(bf, 2);
                    if ((String)bgdRow["cjfs"] == "7") yb += bf;
                    else yb -= bf;

                    // Freight repeats the insurance steps using yfl, yf_flag and yfbz.
                    if (Convert.ToDouble(bgdRow["yfl"]) > 0)
                    {
                        switch ((bgdRow["yf_flag"] as string).Trim())
                        {
                            case "1": //率
                                yf = yb * Convert.ToDouble(bgdRow["yfl"]) / 1000.0 / 1000.0;
                                break;
                            case "3": //值
                                String yfbz = (bgdRow["yfbz"] as string).Trim();
                                yf = Convert.ToDouble(bgdRow["yfl"]);
                                if (yfbz == cjbz) break; // 运费和成交相同不需要折算
                                DataRow[] yfbiRows = dtBi.Select("hl<>0 and code='" + yfbz + "'");
                                DataRow[] cjbiRows = dtBi.Select("hl<>0 and code='" + cjbz + "'");
                                if (yfbiRows.Length == 0 || cjbiRows.Length == 0)
                                {
                                    ListViewItem item = new ListViewItem(new String[]{
                                    	(String)bgdRow["bsm"],
                                        "运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！"
                                    });
                                    this.Invoke((MethodInvoker)delegate { BgdListView.Items.Add(item); });
                                }
                                else
                                    yf = Server.Round(yf * Convert.ToDouble(yfbiRows[0]["hl"]) / Convert.ToDouble(cjbiRows[0]["hl"]), 2);
                                break;
                        }
                    }
                    yf = Server.Round(yf, 2);
                    if ((String)bgdRow["cjfs"] == "7") yb += yf;
                    else yb -= yf;
                }

                Double total = 0;
                DataRow dtBgdRow = null;// 暂时保留商品信息中最高的一条记录，方法如果遇到舍位误差，调整到最高的一个里
                // A goods line belongs to a head when the first 18 characters of its bsm equal the
                // head's bsm; each becomes one row carrying the head's freight and insurance.
                foreach (DataRow gsRow in ds.Tables[1].Select("substring(bsm,1,18)='" + (String)bgdRow["bsm"] + "'"))
                {
                    DataRow row = dtBgd.NewRow();
                    row["cpcode"] = gsRow["cpcode"];
                    row["bsm"] = Convert.ToString(gsRow["bsm"]).Substring(0, 18);
                    row["bgd_no"] = gsRow["bgd_no"];
                    row["hxd_no"] = gsRow["hxd_no"];
                    row["hgdjc_no"] = gsRow["ba_no"];
                    row["lj_date"] = gsRow["lj_date"];
                    row["kacode"] = gsRow["kacode"];
                    row["ht_no"] = gsRow["htxy_no"];
                    row["yd_no"] = gsRow["tydh"];
                    row["gbcode"] = gsRow["gbcode"];
                    row["hzdwdqdm"] = gsRow["hzdwdqdm"];
                    row["tdcode"] = gsRow["tdcode"];
                    row["cjcode"] = gsRow["cjfs"];
                    row["cmcode"] = gsRow["cmcode"];
                    row["hgcmname"] = gsRow["hgcmname"];
                    // Getdwcode maps each unit. For the second and third units and the third
                    // quantity, a failure gives "" or 0; the first unit has no such fallback.
                    row["dwcode"] = server.Getdwcode((String)gsRow["unit"]);
                    row["bg_qnt"] = gsRow["bg_qnt"];
                    try { row["dwcode2"] = server.Getdwcode((String)gsRow["unit2"]); }
                    catch { row["dwcode2"] = ""; }
                    row["bg_qnt2"] = gsRow["bg_qnt2"];
                    try { row["dwcode3"] = server.Getdwcode((String)gsRow["unit3"]); }
                    catch { row["dwcode3"] = ""; }
                    try { row["bg_qnt3"] = gsRow["bg_qnt3"]; }
                    catch { row["bg_qnt3"] = 0; }
                    row["bicode"] = gsRow["cjbz"]; // 币制
                    row["yf_amt"] = yf;
                    row["bf_amt"] = bf;
                    // Each line's yb_amt is its cjzj share of yb: round(cjzj × yb ÷ cj, 2).
                    // Example: cjzj 10000, less insurance 30 and freight 200, gives yb 9770; lines
                    // of 3333.33, 3333.33 and 3333.34 give 3256.66, 3256.66 and 3256.67, a total
                    // of 9769.99.
                    row["yb_amt"] = Server.Round(Convert.ToDouble(gsRow["cjzj"]) * yb / cj, 2);
                    row["usd_amt"] = gsRow["usd_amt"];
                    // 修改舍入误差，保证申报总价和商品总价一致。
                    total += Convert.ToDouble(row["yb_amt"]);
                    // dtBgdRow tracks the line with the largest yb_amt and keeps the first one on
                    // ties; in the example it is the third line.
                    if (dtBgdRow == null)
                    {
                        dtBgdRow = row;
                    }
                    else
                    {
                        if (Convert.ToDouble(row["yb_amt"]) > Convert.ToDouble(dtBgdRow["yb_amt"]))
                            dtBgdRow = row;
                    }
                    dtBgd.Rows.Add(row);
                }
                // 如果有舍位误差，修正
                if (fobJsMode == "1" && dtBgdRow != null) //1：应报价=应报价自动计算（成交总价-运费+保费+垫款保证金），自动平衡误差
                {
                    // With FobJsMode "1", the gap yb − total is added to that largest line so the
                    // lines sum to yb: 3256.67 + 0.01 = 3256.68, and the sum becomes 9770.00.
                    // Other modes keep the rounded values.
                    dtBgdRow["yb_amt"] = Convert.ToDouble(dtBgdRow["yb_amt"])
                                        + yb - total;
                }
            }
            // Every head is saved in this single call after the loop; an exception anywhere in the
            // loop leaves before SaveBgd runs.
            server.SaveBgd(dtBgd);
            // Brings the list tab forward, where the currency warnings added above appear.
            this.tabControl1.SelectedIndex = 0;
        }
		#endregion

        private void AddBgd()
        {
            // Exactly 18 characters after trimming are required; the box's MaxLength of 18 blocks
            // longer input. No duplicate check is made, so the same number can be queued twice.
            if (bgd_no.Text.Trim().Length != 18)
            {
                MessageBox.Show(this, "报关单号码必须为18位！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bgd_no.Focus();
                return;
            }
            ListViewItem item = new ListViewItem(new String[]{
                bgd_no.Text.Trim(), ""
            });
            BgdListView.Items.Add(item);
            bgd_no.Text = "";
            bgd_no.Focus();
        }

        private void DelBgd()
        {
            // MultiSelect is off, so at most one row is selected and removed.
            if(BgdListView.SelectedItems.Count > 0)
                BgdListView.SelectedItems[0].Remove();
        }
         
        private void ClearBgd()
        {
            BgdListView.Items.Clear();
        }

        private void BgdDownloadForm_Load(object sender, System.EventArgs e)
        {
            // Rate starts at its first item, "30". All three date ranges start at the first day of
            // the current month and end now.
            Rate.SelectedIndex = 0;
            this.StartDate.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            this.EndDate.Value = DateTime.Now;
            this.GSStartDate.Value = this.StartDate.Value;
            this.GSEndDate.Value = this.EndDate.Value;
            this.UserStartDate.Value = this.StartDate.Value;
            this.UserEndDate.Value = this.EndDate.Value;
        }

        private void bgdaddbutton_Click(object sender, System.EventArgs e)
        {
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
            // Only the batch tab is validated here. The list tab downloads whatever rows it holds;
            // an empty list finishes at once and is reported as success.
            if (this.tabControl1.SelectedIndex == 1)
            {
                switch (this.tabControl3.SelectedIndex)
                {
                    case 0: //按时间段下载
                        if (this.tabControl4.SelectedIndex == 0)
                        {
                            if (this.pwd.Text.Trim() == "")
                            {
                                this.pwd.Focus();
                                MessageBox.Show(this, "请输入IC卡密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        else
                        {
                            // In the user-name branch the break leaves the switch before the date
                            // check below; DownloadByFilter repeats that check on the worker.
                            if (this.ChinaPortUserName.Text == "" || this.ChinaPortPassword.Text == "")
                            {
                                this.ChinaPortUserName.Focus();
                                MessageBox.Show(this, "请输入用户名和密码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                            break;
                        }
                        if (System.DateTime.Compare(this.StartDate.Value, this.EndDate.Value) > 0)
                        {
                            MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        break;
                    case 1:
                        if (System.DateTime.Compare(this.GSStartDate.Value, this.GSEndDate.Value) > 0)
                        {
                            MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        break;
                    case 2:
                        if (System.DateTime.Compare(this.UserStartDate.Value, this.UserEndDate.Value) > 0)
                        {
                            MessageBox.Show(this, "截止日期必须大于起始日期！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        break;
                }
            }
			// The worker starts before ShowDialog because the modal wait form blocks this handler
			// until RunWorkerCompleted disposes it; the modal form also stops a second click while
			// the worker is busy.
			this.backgroundWorker1.RunWorkerAsync();
            waitobj = new WaitForm("正在下载报关单信息，请稍候……");
            waitobj.ShowDialog(this); 		
		}

		private void bgd_no_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the number box queues the number just as the add button does.
			if (e.KeyCode == Keys.Return)
				AddBgd();
		}

		private void BgdDownloadForm_Activated(object sender, System.EventArgs e)
		{
			bgd_no.Focus();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			InputTextForm dialog = new InputTextForm();
			if (dialog.ShowDialog(this) == DialogResult.OK)
			{
				String text = dialog.ResultText;
				// The dialog text is split on line feeds and each line trimmed, which also drops a
				// carriage return. Lines shorter than 18 characters are skipped and longer ones
				// are cut to their first 18; for example, an 18-digit number followed by a note
				// queues just the number.
				String[] nos = text.Split('\n');
				if (nos.Length > 0)
				{
					for (int i=0; i<nos.Length; i++)
					{
						if (nos[i].Trim().Length >= 18)
						{
                            ListViewItem item = new ListViewItem(new String[]{
                                nos[i].Trim().Substring(0,18), ""
                            });
                            BgdListView.Items.Add(item);
						}
					}
				}
			}
		}

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the background thread; the tab indexes pick the path, and an exception from
            // any path reaches RunWorkerCompleted as e.Error. On the server tab, DataSourceRadio1
            // chooses between DownloadByGS and DownloadByCloudDocument.
            int selIndex = this.tabControl1.SelectedIndex;
            switch (selIndex)
            {
                case 0: // 指定数据下载
                    DownloadByList();
                    break;
                case 1: // 网上数据下载
                    switch (this.tabControl3.SelectedIndex)
                    {
                        case 0: //按时间段下载
                            DownloadByFilter(this.StartDate.Value, this.EndDate.Value);
                            break;
                        case 1: //从服务器下载
                            if (this.DataSourceRadio1.Checked)
                                DownloadByGS(this.GSStartDate.Value, this.GSEndDate.Value);
                            else	//从云单证下载
                                DownloadByCloudDocument(this.GSStartDate.Value, this.GSEndDate.Value);
                            break;
                        case 2: //从用户服务器下载
                            DownloadByUserList();
                            break;
                    }
                    break;
            }

        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the form's thread after the worker ends, and closes the wait form first.
            // Success means no error and an empty list, which sets DialogResult OK and closes this
            // dialog. Rows left by failed downloads or currency warnings give the partial message
            // and keep the form open.
            waitobj.Dispose();
            if (e.Error == null)
            {
                if (BgdListView.Items.Count == 0)
                {
                    MessageBox.Show(this, "报关单信息下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.OK;
                }
                else
                    MessageBox.Show(this, "报关单信息下载完成，但部分报关单信息未下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }		
		
        }
        #region 上下文菜单
        private void 导出至EXCELOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Export is offered only for the list tab; on the batch tab the menu click does
            // nothing.
            int selIndex = this.tabControl1.SelectedIndex;
            switch (selIndex)
            {
                case 0: // 指定数据下载
                    Export(BgdListView);
                    break;
            }
        }
        #endregion

        private void button8_Click(object sender, EventArgs e)
        {
            // Calls DownloadByFilter on the form's thread with the main date range, without the
            // wait form or the background worker; its exceptions propagate out of this handler.
            DownloadByFilter(this.StartDate.Value, this.EndDate.Value);
        }

        private void DataSourceRadio1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DataSourceRadio1.Checked)
                this.label10.Text = "出口日期：";
            else
                this.label10.Text = "出口日期：";
        }

        private void BgdDataRadio1_CheckedChanged(object sender, EventArgs e)
        {
            // The hidden declaration-type radios only switch the date label between the
            // export-date and declaration-date captions.
            if (this.BgdDataRadio1.Checked)
                this.label3.Text = "出口日期：";
            else
                this.label3.Text = "申报日期：";
        }

        private void ShowHidePassword(TextBox textBox)
        {
            // Flips masking on the given box; both eye icons share this helper.
            if (textBox.UseSystemPasswordChar)
                textBox.UseSystemPasswordChar = false;
            else
                textBox.UseSystemPasswordChar = true;
        }

        private void pwdpictureBox1_Click(object sender, EventArgs e)
        {
            this.ShowHidePassword(this.pwd);
        }

        private void pwdpictureBox2_Click(object sender, EventArgs e)
        {
            this.ShowHidePassword(this.ChinaPortPassword);
        }

        private void VersionRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing VersionRadio2 forces data mode and locks both mode radios; checking
            // DataModeRadio2 unchecks DataModeRadio1, whose CheckedChanged then enables the
            // document boxes. Choosing VersionRadio1 only unlocks the radios and keeps the current
            // mode.
            if (this.VersionRadio2.Checked)
            {
                this.DataModeRadio2.Enabled = this.DataModeRadio1.Enabled = false;
                this.DataModeRadio2.Checked = true;
            }
            else
            {
                this.DataModeRadio2.Enabled = this.DataModeRadio1.Enabled = true;
            }
        }

        private void DataModeRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to DataModeRadio1, which fires both when it is checked and when it is
            // unchecked. File mode never uploads documents, so the four boxes are cleared and
            // disabled; data mode re-enables them without ticking any. The designer starts in file
            // mode with the boxes disabled, matching this state.
            if (this.DataModeRadio1.Checked)
            {
                this.bgdCheck.Checked = false;
                this.bgdCheck.Enabled = false;
                this.consignContractCheck.Checked = false;
                this.consignContractCheck.Enabled = false;
                this.noticeCheck.Checked = false;
                this.noticeCheck.Enabled = false;
                this.bgdhwsbCheck.Checked = false;
                this.bgdhwsbCheck.Enabled = false;
            }
            else
            {
                this.bgdCheck.Enabled = true;
                this.consignContractCheck.Enabled = true;
                this.noticeCheck.Enabled = true;
                this.bgdhwsbCheck.Enabled = true;
            }
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when called from Dispose(), so the component container holding the
			// tooltip, image list and menu is released; the base call runs in both cases.
			if( disposing )
			{
				if (components != null)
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
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.downloadbutton = new System.Windows.Forms.Button();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.bgdclearbutton = new System.Windows.Forms.Button();
            this.bgddelbutton = new System.Windows.Forms.Button();
            this.bgdaddbutton = new System.Windows.Forms.Button();
            this.BgdListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.导出至EXCELOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.tabControl4 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pwdpictureBox1 = new System.Windows.Forms.PictureBox();
            this.pwd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label13 = new System.Windows.Forms.Label();
            this.pwdpictureBox2 = new System.Windows.Forms.PictureBox();
            this.ChinaPortPassword = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.ChinaPortUserName = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.consignContractCheck = new System.Windows.Forms.CheckBox();
            this.Rate = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.DownloadModePanel = new System.Windows.Forms.Panel();
            this.DataModeRadio2 = new System.Windows.Forms.RadioButton();
            this.DataModeRadio1 = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.bgdhwsbCheck = new System.Windows.Forms.CheckBox();
            this.noticeCheck = new System.Windows.Forms.CheckBox();
            this.bgdCheck = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.VersionRadio2 = new System.Windows.Forms.RadioButton();
            this.VersionRadio1 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.BgdDataRadio1 = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.EndDate = new System.Windows.Forms.DateTimePicker();
            this.StartDate = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.BgdDataRadio2 = new System.Windows.Forms.RadioButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.DataSourceRadio2 = new System.Windows.Forms.RadioButton();
            this.DataSourceRadio1 = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.GSEndDate = new System.Windows.Forms.DateTimePicker();
            this.GSStartDate = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.UserEndDate = new System.Windows.Forms.DateTimePicker();
            this.UserStartDate = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button8 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl3.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabControl4.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox2)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.DownloadModePanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(456, 352);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.bgd_no);
            this.tabPage1.Controls.Add(this.bgdclearbutton);
            this.tabPage1.Controls.Add(this.bgddelbutton);
            this.tabPage1.Controls.Add(this.bgdaddbutton);
            this.tabPage1.Controls.Add(this.BgdListView);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(448, 326);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "指定数据下载";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(240, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bgd_no
            // 
            this.bgd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bgd_no.Location = new System.Drawing.Point(120, 8);
            this.bgd_no.MaxLength = 18;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.Size = new System.Drawing.Size(120, 21);
            this.bgd_no.TabIndex = 2;
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bgd_no_KeyDown);
            // 
            // bgdclearbutton
            // 
            this.bgdclearbutton.Location = new System.Drawing.Point(392, 8);
            this.bgdclearbutton.Name = "bgdclearbutton";
            this.bgdclearbutton.Size = new System.Drawing.Size(48, 24);
            this.bgdclearbutton.TabIndex = 5;
            this.bgdclearbutton.Text = "清空";
            this.bgdclearbutton.UseVisualStyleBackColor = true;
            this.bgdclearbutton.Click += new System.EventHandler(this.bgdclearbutton_Click);
            // 
            // bgddelbutton
            // 
            this.bgddelbutton.Location = new System.Drawing.Point(336, 8);
            this.bgddelbutton.Name = "bgddelbutton";
            this.bgddelbutton.Size = new System.Drawing.Size(48, 24);
            this.bgddelbutton.TabIndex = 4;
            this.bgddelbutton.Text = "删除";
            this.bgddelbutton.UseVisualStyleBackColor = true;
            this.bgddelbutton.Click += new System.EventHandler(this.bgddelbutton_Click);
            // 
            // bgdaddbutton
            // 
            this.bgdaddbutton.Location = new System.Drawing.Point(280, 8);
            this.bgdaddbutton.Name = "bgdaddbutton";
            this.bgdaddbutton.Size = new System.Drawing.Size(48, 24);
            this.bgdaddbutton.TabIndex = 3;
            this.bgdaddbutton.Text = "添加";
            this.bgdaddbutton.UseVisualStyleBackColor = true;
            this.bgdaddbutton.Click += new System.EventHandler(this.bgdaddbutton_Click);
            // 
            // BgdListView
            // 
            this.BgdListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader7});
            this.BgdListView.ContextMenuStrip = this.contextMenuStrip1;
            this.BgdListView.FullRowSelect = true;
            this.BgdListView.GridLines = true;
            this.BgdListView.HideSelection = false;
            this.BgdListView.Location = new System.Drawing.Point(8, 40);
            this.BgdListView.MultiSelect = false;
            this.BgdListView.Name = "BgdListView";
            this.BgdListView.Size = new System.Drawing.Size(432, 280);
            this.BgdListView.SmallImageList = this.imageList1;
            this.BgdListView.TabIndex = 0;
            this.BgdListView.UseCompatibleStateImageBehavior = false;
            this.BgdListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "状态";
            this.columnHeader7.Width = 150;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出至EXCELOToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(167, 26);
            // 
            // 导出至EXCELOToolStripMenuItem
            // 
            this.导出至EXCELOToolStripMenuItem.Name = "导出至EXCELOToolStripMenuItem";
            this.导出至EXCELOToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.导出至EXCELOToolStripMenuItem.Text = "导出至EXCEL(&O)";
            this.导出至EXCELOToolStripMenuItem.Click += new System.EventHandler(this.导出至EXCELOToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "报关单号码(18位)：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(448, 326);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "批量数据下载";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage7);
            this.tabControl3.Controls.Add(this.tabPage8);
            this.tabControl3.Controls.Add(this.tabPage6);
            this.tabControl3.Location = new System.Drawing.Point(8, 8);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(432, 312);
            this.tabControl3.TabIndex = 9;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.tabControl4);
            this.tabPage7.Controls.Add(this.tabControl2);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(424, 286);
            this.tabPage7.TabIndex = 0;
            this.tabPage7.Text = "电子口岸数据";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPage4);
            this.tabControl4.Controls.Add(this.tabPage5);
            this.tabControl4.Location = new System.Drawing.Point(8, 8);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(408, 88);
            this.tabControl4.TabIndex = 10;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.pwdpictureBox1);
            this.tabPage4.Controls.Add(this.pwd);
            this.tabPage4.Controls.Add(this.label2);
            this.tabPage4.Controls.Add(this.label1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(400, 62);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "IC卡登录";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // pwdpictureBox1
            // 
            this.pwdpictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pwdpictureBox1.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
            this.pwdpictureBox1.Location = new System.Drawing.Point(228, 30);
            this.pwdpictureBox1.Name = "pwdpictureBox1";
            this.pwdpictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pwdpictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pwdpictureBox1.TabIndex = 2;
            this.pwdpictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pwdpictureBox1, "显示/隐藏密码");
            this.pwdpictureBox1.Click += new System.EventHandler(this.pwdpictureBox1_Click);
            // 
            // pwd
            // 
            this.pwd.Location = new System.Drawing.Point(104, 32);
            this.pwd.MaxLength = 8;
            this.pwd.Name = "pwd";
            this.pwd.Size = new System.Drawing.Size(120, 21);
            this.pwd.TabIndex = 0;
            this.pwd.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "请先插入IC卡，在输入框中输入密码。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请输入IC卡密码： ";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label13);
            this.tabPage5.Controls.Add(this.pwdpictureBox2);
            this.tabPage5.Controls.Add(this.ChinaPortPassword);
            this.tabPage5.Controls.Add(this.label38);
            this.tabPage5.Controls.Add(this.ChinaPortUserName);
            this.tabPage5.Controls.Add(this.label39);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(400, 62);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "用户密码登录";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(257, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "请输入用户名和密码，并在弹窗中录入验证码。";
            // 
            // pwdpictureBox2
            // 
            this.pwdpictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pwdpictureBox2.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
            this.pwdpictureBox2.Location = new System.Drawing.Point(364, 30);
            this.pwdpictureBox2.Name = "pwdpictureBox2";
            this.pwdpictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pwdpictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pwdpictureBox2.TabIndex = 4;
            this.pwdpictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pwdpictureBox2, "显示/隐藏密码");
            this.pwdpictureBox2.Click += new System.EventHandler(this.pwdpictureBox2_Click);
            // 
            // ChinaPortPassword
            // 
            this.ChinaPortPassword.Location = new System.Drawing.Point(232, 32);
            this.ChinaPortPassword.Name = "ChinaPortPassword";
            this.ChinaPortPassword.Size = new System.Drawing.Size(128, 21);
            this.ChinaPortPassword.TabIndex = 3;
            this.ChinaPortPassword.UseSystemPasswordChar = true;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(192, 36);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 12);
            this.label38.TabIndex = 2;
            this.label38.Text = "密码：";
            // 
            // ChinaPortUserName
            // 
            this.ChinaPortUserName.Location = new System.Drawing.Point(56, 32);
            this.ChinaPortUserName.Name = "ChinaPortUserName";
            this.ChinaPortUserName.Size = new System.Drawing.Size(120, 21);
            this.ChinaPortUserName.TabIndex = 1;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(8, 36);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(53, 12);
            this.label39.TabIndex = 0;
            this.label39.Text = "用户名：";
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage3);
            this.tabControl2.Location = new System.Drawing.Point(8, 104);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(408, 176);
            this.tabControl2.TabIndex = 8;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.consignContractCheck);
            this.tabPage3.Controls.Add(this.Rate);
            this.tabPage3.Controls.Add(this.label15);
            this.tabPage3.Controls.Add(this.DownloadModePanel);
            this.tabPage3.Controls.Add(this.bgdhwsbCheck);
            this.tabPage3.Controls.Add(this.noticeCheck);
            this.tabPage3.Controls.Add(this.bgdCheck);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.BgdDataRadio1);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.EndDate);
            this.tabPage3.Controls.Add(this.StartDate);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.BgdDataRadio2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(400, 150);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "时间段";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // consignContractCheck
            // 
            this.consignContractCheck.AutoSize = true;
            this.consignContractCheck.Enabled = false;
            this.consignContractCheck.Location = new System.Drawing.Point(88, 120);
            this.consignContractCheck.Name = "consignContractCheck";
            this.consignContractCheck.Size = new System.Drawing.Size(96, 16);
            this.consignContractCheck.TabIndex = 20;
            this.consignContractCheck.Text = "委托报关协议";
            this.consignContractCheck.UseVisualStyleBackColor = true;
            // 
            // Rate
            // 
            this.Rate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Rate.FormattingEnabled = true;
            this.Rate.Items.AddRange(new object[] {
            "30",
            "15",
            "7",
            "5",
            "3",
            "2",
            "1"});
            this.Rate.Location = new System.Drawing.Point(352, 16);
            this.Rate.Name = "Rate";
            this.Rate.Size = new System.Drawing.Size(40, 20);
            this.Rate.TabIndex = 19;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(312, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 18;
            this.label15.Text = "周期：";
            // 
            // DownloadModePanel
            // 
            this.DownloadModePanel.Controls.Add(this.DataModeRadio2);
            this.DownloadModePanel.Controls.Add(this.DataModeRadio1);
            this.DownloadModePanel.Controls.Add(this.label14);
            this.DownloadModePanel.Location = new System.Drawing.Point(51, 72);
            this.DownloadModePanel.Name = "DownloadModePanel";
            this.DownloadModePanel.Size = new System.Drawing.Size(277, 44);
            this.DownloadModePanel.TabIndex = 17;
            // 
            // DataModeRadio2
            // 
            this.DataModeRadio2.AutoSize = true;
            this.DataModeRadio2.Location = new System.Drawing.Point(181, 14);
            this.DataModeRadio2.Name = "DataModeRadio2";
            this.DataModeRadio2.Size = new System.Drawing.Size(95, 16);
            this.DataModeRadio2.TabIndex = 6;
            this.DataModeRadio2.TabStop = true;
            this.DataModeRadio2.Text = "数据模式(慢)";
            this.DataModeRadio2.UseVisualStyleBackColor = true;
            // 
            // DataModeRadio1
            // 
            this.DataModeRadio1.AutoSize = true;
            this.DataModeRadio1.Checked = true;
            this.DataModeRadio1.Location = new System.Drawing.Point(69, 14);
            this.DataModeRadio1.Name = "DataModeRadio1";
            this.DataModeRadio1.Size = new System.Drawing.Size(95, 16);
            this.DataModeRadio1.TabIndex = 7;
            this.DataModeRadio1.TabStop = true;
            this.DataModeRadio1.Text = "文件模式(快)";
            this.DataModeRadio1.UseVisualStyleBackColor = true;
            this.DataModeRadio1.CheckedChanged += new System.EventHandler(this.DataModeRadio_CheckedChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 15);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "下载模式：";
            // 
            // bgdhwsbCheck
            // 
            this.bgdhwsbCheck.AutoSize = true;
            this.bgdhwsbCheck.Enabled = false;
            this.bgdhwsbCheck.Location = new System.Drawing.Point(296, 120);
            this.bgdhwsbCheck.Name = "bgdhwsbCheck";
            this.bgdhwsbCheck.Size = new System.Drawing.Size(102, 16);
            this.bgdhwsbCheck.TabIndex = 16;
            this.bgdhwsbCheck.Text = "横版报关单PDF";
            this.bgdhwsbCheck.UseVisualStyleBackColor = true;
            // 
            // noticeCheck
            // 
            this.noticeCheck.AutoSize = true;
            this.noticeCheck.Enabled = false;
            this.noticeCheck.Location = new System.Drawing.Point(192, 120);
            this.noticeCheck.Name = "noticeCheck";
            this.noticeCheck.Size = new System.Drawing.Size(102, 16);
            this.noticeCheck.TabIndex = 15;
            this.noticeCheck.Text = "放行通知单PDF";
            this.noticeCheck.UseVisualStyleBackColor = true;
            // 
            // bgdCheck
            // 
            this.bgdCheck.AutoSize = true;
            this.bgdCheck.Enabled = false;
            this.bgdCheck.Location = new System.Drawing.Point(8, 120);
            this.bgdCheck.Name = "bgdCheck";
            this.bgdCheck.Size = new System.Drawing.Size(78, 16);
            this.bgdCheck.TabIndex = 14;
            this.bgdCheck.Text = "报关单PDF";
            this.bgdCheck.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.VersionRadio2);
            this.panel1.Controls.Add(this.VersionRadio1);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Location = new System.Drawing.Point(51, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(277, 40);
            this.panel1.TabIndex = 5;
            // 
            // VersionRadio2
            // 
            this.VersionRadio2.AutoSize = true;
            this.VersionRadio2.Location = new System.Drawing.Point(181, 14);
            this.VersionRadio2.Name = "VersionRadio2";
            this.VersionRadio2.Size = new System.Drawing.Size(95, 16);
            this.VersionRadio2.TabIndex = 6;
            this.VersionRadio2.TabStop = true;
            this.VersionRadio2.Text = "单一窗口系统";
            this.VersionRadio2.UseVisualStyleBackColor = true;
            this.VersionRadio2.CheckedChanged += new System.EventHandler(this.VersionRadio_CheckedChanged);
            // 
            // VersionRadio1
            // 
            this.VersionRadio1.AutoSize = true;
            this.VersionRadio1.Checked = true;
            this.VersionRadio1.Location = new System.Drawing.Point(69, 14);
            this.VersionRadio1.Name = "VersionRadio1";
            this.VersionRadio1.Size = new System.Drawing.Size(95, 16);
            this.VersionRadio1.TabIndex = 7;
            this.VersionRadio1.TabStop = true;
            this.VersionRadio1.Text = "电子口岸系统";
            this.VersionRadio1.UseVisualStyleBackColor = true;
            this.VersionRadio1.CheckedChanged += new System.EventHandler(this.VersionRadio_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 5;
            this.label6.Text = "数据来源：";
            // 
            // BgdDataRadio1
            // 
            this.BgdDataRadio1.AutoSize = true;
            this.BgdDataRadio1.Checked = true;
            this.BgdDataRadio1.Location = new System.Drawing.Point(120, 8);
            this.BgdDataRadio1.Name = "BgdDataRadio1";
            this.BgdDataRadio1.Size = new System.Drawing.Size(83, 16);
            this.BgdDataRadio1.TabIndex = 4;
            this.BgdDataRadio1.TabStop = true;
            this.BgdDataRadio1.Text = "出口报关单";
            this.BgdDataRadio1.UseVisualStyleBackColor = true;
            this.BgdDataRadio1.Visible = false;
            this.BgdDataRadio1.CheckedChanged += new System.EventHandler(this.BgdDataRadio1_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(56, 9);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 3;
            this.label11.Text = "数据类型：";
            this.label11.Visible = false;
            // 
            // EndDate
            // 
            this.EndDate.CustomFormat = "yyyy-MM-dd";
            this.EndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.EndDate.Location = new System.Drawing.Point(224, 16);
            this.EndDate.Name = "EndDate";
            this.EndDate.Size = new System.Drawing.Size(80, 21);
            this.EndDate.TabIndex = 1;
            this.EndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // StartDate
            // 
            this.StartDate.CustomFormat = "yyyy-MM-dd";
            this.StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.StartDate.Location = new System.Drawing.Point(120, 16);
            this.StartDate.Name = "StartDate";
            this.StartDate.Size = new System.Drawing.Size(80, 21);
            this.StartDate.TabIndex = 0;
            this.StartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(204, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "至";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(56, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "出口日期：";
            // 
            // BgdDataRadio2
            // 
            this.BgdDataRadio2.AutoSize = true;
            this.BgdDataRadio2.Location = new System.Drawing.Point(232, 8);
            this.BgdDataRadio2.Name = "BgdDataRadio2";
            this.BgdDataRadio2.Size = new System.Drawing.Size(83, 16);
            this.BgdDataRadio2.TabIndex = 4;
            this.BgdDataRadio2.TabStop = true;
            this.BgdDataRadio2.Text = "进口报关单";
            this.BgdDataRadio2.UseVisualStyleBackColor = true;
            this.BgdDataRadio2.Visible = false;
            this.BgdDataRadio2.CheckedChanged += new System.EventHandler(this.BgdDataRadio1_CheckedChanged);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.DataSourceRadio2);
            this.tabPage8.Controls.Add(this.DataSourceRadio1);
            this.tabPage8.Controls.Add(this.label12);
            this.tabPage8.Controls.Add(this.GSEndDate);
            this.tabPage8.Controls.Add(this.GSStartDate);
            this.tabPage8.Controls.Add(this.label9);
            this.tabPage8.Controls.Add(this.label10);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(424, 286);
            this.tabPage8.TabIndex = 1;
            this.tabPage8.Text = "云端服务器数据";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // DataSourceRadio2
            // 
            this.DataSourceRadio2.AutoSize = true;
            this.DataSourceRadio2.Location = new System.Drawing.Point(240, 96);
            this.DataSourceRadio2.Name = "DataSourceRadio2";
            this.DataSourceRadio2.Size = new System.Drawing.Size(83, 16);
            this.DataSourceRadio2.TabIndex = 13;
            this.DataSourceRadio2.Text = "云单证数据";
            this.DataSourceRadio2.UseVisualStyleBackColor = true;
            // 
            // DataSourceRadio1
            // 
            this.DataSourceRadio1.AutoSize = true;
            this.DataSourceRadio1.Checked = true;
            this.DataSourceRadio1.Location = new System.Drawing.Point(128, 96);
            this.DataSourceRadio1.Name = "DataSourceRadio1";
            this.DataSourceRadio1.Size = new System.Drawing.Size(83, 16);
            this.DataSourceRadio1.TabIndex = 14;
            this.DataSourceRadio1.TabStop = true;
            this.DataSourceRadio1.Text = "服务器数据";
            this.DataSourceRadio1.UseVisualStyleBackColor = true;
            this.DataSourceRadio1.CheckedChanged += new System.EventHandler(this.DataSourceRadio1_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(64, 97);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 12;
            this.label12.Text = "数 据 源：";
            // 
            // GSEndDate
            // 
            this.GSEndDate.CustomFormat = "yyyy-MM-dd";
            this.GSEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GSEndDate.Location = new System.Drawing.Point(240, 128);
            this.GSEndDate.Name = "GSEndDate";
            this.GSEndDate.Size = new System.Drawing.Size(88, 21);
            this.GSEndDate.TabIndex = 4;
            this.GSEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // GSStartDate
            // 
            this.GSStartDate.CustomFormat = "yyyy-MM-dd";
            this.GSStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.GSStartDate.Location = new System.Drawing.Point(128, 128);
            this.GSStartDate.Name = "GSStartDate";
            this.GSStartDate.Size = new System.Drawing.Size(88, 21);
            this.GSStartDate.TabIndex = 3;
            this.GSStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(220, 132);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 6;
            this.label9.Text = "至";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(64, 132);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 5;
            this.label10.Text = "出口日期：";
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.UserEndDate);
            this.tabPage6.Controls.Add(this.UserStartDate);
            this.tabPage6.Controls.Add(this.label7);
            this.tabPage6.Controls.Add(this.label8);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(424, 286);
            this.tabPage6.TabIndex = 4;
            this.tabPage6.Text = "用户上传数据";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // UserEndDate
            // 
            this.UserEndDate.CustomFormat = "yyyy-MM-dd";
            this.UserEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.UserEndDate.Location = new System.Drawing.Point(240, 128);
            this.UserEndDate.Name = "UserEndDate";
            this.UserEndDate.Size = new System.Drawing.Size(88, 21);
            this.UserEndDate.TabIndex = 4;
            this.UserEndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // UserStartDate
            // 
            this.UserStartDate.CustomFormat = "yyyy-MM-dd";
            this.UserStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.UserStartDate.Location = new System.Drawing.Point(128, 128);
            this.UserStartDate.Name = "UserStartDate";
            this.UserStartDate.Size = new System.Drawing.Size(88, 21);
            this.UserStartDate.TabIndex = 3;
            this.UserStartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(220, 132);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "至";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(64, 132);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "出口日期：";
            // 
            // cancelbutton
            // 
            this.cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelbutton.Location = new System.Drawing.Point(400, 368);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(64, 24);
            this.cancelbutton.TabIndex = 2;
            this.cancelbutton.Text = "取消";
            this.cancelbutton.UseVisualStyleBackColor = true;
            // 
            // downloadbutton
            // 
            this.downloadbutton.Location = new System.Drawing.Point(328, 368);
            this.downloadbutton.Name = "downloadbutton";
            this.downloadbutton.Size = new System.Drawing.Size(64, 24);
            this.downloadbutton.TabIndex = 1;
            this.downloadbutton.Text = "下载";
            this.downloadbutton.UseVisualStyleBackColor = true;
            this.downloadbutton.Click += new System.EventHandler(this.downloadbutton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(232, 368);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(75, 23);
            this.button8.TabIndex = 4;
            this.button8.Text = "下载测试";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(4, 366);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(220, 21);
            this.textBox2.TabIndex = 8;
            this.textBox2.Visible = false;
            // 
            // BgdDownloadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelbutton;
            this.ClientSize = new System.Drawing.Size(473, 401);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.downloadbutton);
            this.Controls.Add(this.cancelbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdDownloadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报关单数据下载";
            this.Load += new System.EventHandler(this.BgdDownloadForm_Load);
            this.Activated += new System.EventHandler(this.BgdDownloadForm_Activated);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl3.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox2)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.DownloadModePanel.ResumeLayout(false);
            this.DownloadModePanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}
}
