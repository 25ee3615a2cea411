/*
 * Shows the stored customs declaration documents for one port code, fetched from a remote service,
 * and lets the user filter, sort, open, print, delete and export them, or download new ones. The
 * constructor opens the service client and authenticates, then sets up the filter. ShowData
 * combines filterSql with the selected document type and refills listView1, putting each DataRow
 * in its item's Tag; every open, print and delete action reads DocumentID from there. The download
 * action copies the dialog's choices into fields and starts DownloadBgdWorker while a modal wait
 * form is shown; DownloadBgd then pulls each declaration from the port services and stores its
 * parts in the cloud service, the object store and/or a local folder. cpcode is shared by all
 * calls, and is filled from the port card login when it is still empty.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using JalteRel.WinForm;
using Newtonsoft.Json.Linq;
using Spire.Pdf;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;

namespace TaxAssistant
{
    public partial class BgdBrowseForm : Form
    {
        #region --- 构造函数 ---

        /// <summary>
        /// Builds the controls, opens the service client and authenticates it, then selects the
        /// first document type and builds the filter fields, so both exist before any other
        /// constructor runs.
        /// </summary>
        public BgdBrowseForm()
        {
            InitializeComponent();
            // isUpdate is true only when the signature-verifying binding opened; the token checks
            // below run only in that case.
            bool isUpdate = false;
            try
            {
                // The endpoint address is the configured web base plus Service.svc. The
                // signature-verifying binding is tried first.
                this.client = new ServiceClient("WSHttpBinding_VerifySignature_IService", Server.GetWebPage() + "Service.svc");
                this.client.Open();
                isUpdate = true;
            }
            catch
            {
                // If opening the first binding throws, the plain binding is used and no signature
                // or token check follows. A failure here is not caught and leaves the constructor.
                this.client = new ServiceClient("WSHttpBinding_IService", Server.GetWebPage() + "Service.svc");
                this.client.Open();
            }
            if (isUpdate)
            {
                // With no cached token, the client signs a random value issued by the server: the
                // MD5 of that value joined to the app secret, in upper case. On success the
                // returned token is kept in the shared Server.AccessToken, so later instances skip
                // this step.
                if (string.IsNullOrEmpty(Server.AccessToken))
                {
                    if (!this.client.VerifySignature("YOUR_APP_ID", Server.StringToMD5Hash(this.client.GetServerRandom() + "YOUR_APP_SECRET", 0).ToUpper()))
                    {
                        // A failed check only shows a message. The form still finishes
                        // constructing and the client stays open.
                        MessageBox.Show("远程服务器连接失败：身份验证失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        Server.AccessToken = this.client.GetAccessToken();
                    }
                }
                else
                {
                    // An existing token is checked again. If it has expired the user is told, but
                    // the token is not cleared.
                    if (!this.client.VerifyAccessToken("YOUR_APP_ID", Server.AccessToken))
                    {
                        MessageBox.Show("远程服务器连接失败：用户令牌超时，请关闭系统重新登录！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            // Setting index 0 raises FileTypeName_SelectedIndexChanged, which only clears the
            // list. It also makes ShowData filter on the PDF type by default.
            this.FileTypeName.SelectedIndex = 0;
            this.InitFilter();
        }

        /// <summary>
        /// Used when the caller already knows the port code. The parameterless constructor runs
        /// first, so the client and filter are ready before these fields are set.
        /// </summary>
        public BgdBrowseForm(string cpcode, VersionType versionType)
            : this()
        {
            // 执行构造函数
            try
            {
                this.cpcode = cpcode;
                this.VersionType = versionType;
                // Batch print and batch delete stay hidden only for BlzznwVersion. Every other
                // version shows them.
                if (this.VersionType != VersionType.BlzznwVersion)
                {
                    this.BgdPrintButton.Visible = true;
                    this.DelAllButton.Visible = true;
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 初始化筛选
        private void InitFilter()
        {
            // Builds a new filter object each time it is called, so an earlier field list is
            // discarded. Each Field links a caption in the filter dialog to a CloudDocument
            // column. RunFunction later stores the where text from GetWhereSQL in filterSql.
            try
            {
                this.filterObj = new HighSearch(HighSearch.DatabaseType.MsSql);
                this.filterObj.ProjectName = this.Text;
                Field field;
                field = new Field("报关单编号", "CloudDocument.DocumentName", "", DataType.Chars, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("合同协议号", "CloudDocument.ContractNo", "", DataType.Chars, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("出口日期", "CloudDocument.DocumentDate", "", DataType.Date, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("文件名", "CloudDocument.FileName", "", DataType.Chars, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("操作日期", "CloudDocument.op_date", "", DataType.Date, true, false);
                this.filterObj.Fields.Add(field);
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 判断是不是图标上操作
        private bool IsImage(ListView lv, Point point)
        {
            // Returns true when the point lies within 16 pixels of the left edge of the first
            // item's rectangle. An empty list always gives false. Example: with the rectangle at X
            // 0, a click at X 12 gives true and a click at X 40 gives false.
            if (lv.Items.Count == 0)
            {
                return false;
            }
            // The offset is measured from the first row's rectangle, so a horizontal scroll that
            // moves the rows also moves the 16-pixel band.
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            if (point.X <= 16)
            {
                return true;
            }
            return false;
        }

        // 选择类型
        private void SelectItem(int type)
        {
            // Type 1 checks every row, 2 flips each row's check and 3 clears all checks; any other
            // value changes nothing. The three selection toolbar buttons call this.
            foreach (ListViewItem item in this.listView1.Items)
            {
                switch (type)
                {
                    case 1:
                        item.Checked = true;
                        break;
                    case 2:
                        item.Checked = !item.Checked;
                        break;
                    case 3:
                        item.Checked = false;
                        break;
                }
            }
        }

        // 获取文件大小
        private string GetSizeString(long size)
        {
            // Integer division picks the largest unit with at least one whole unit, then float
            // division keeps two decimals. Example: 1,572,864 bytes divided by 1,073,741,824 is 0,
            // divided by 1,048,576 is 1, so the result is 1.5MB.
            if (size / (1024 * 1024 * 1024) >= 1)
            {
                // The 1024f factor makes the division floating point, so 3,221,225,472 bytes gives
                // 3GB and not a truncated integer.
                return Math.Round((double)(size / (1024f * 1024 * 1024)), 2) + "GB";
            }
            else if (size / (1024 * 1024) >= 1)
            {
                return Math.Round((double)(size / (1024f * 1024)), 2) + "MB";
            }
            else if (size / 1024 >= 1)
            {
                return Math.Round((double)(size / 1024f), 2) + "KB";
            }
            else
            {
                // Below 1024 the raw count is returned with a B suffix, for example 512B; 0 gives
                // 0B.
                return size + "B";
            }
        }

        // 显示数据
        private void ShowData()
        {
            // Builds the where text, finds cpcode if it is empty, fetches the rows from the
            // service and fills listView1. Any exception, including a failed port login, is shown
            // in a message box and not passed on.
            try
            {
                String strWhere = filterSql;
                // An empty filter becomes 1=1 so it can always be wrapped in the type condition
                // below.
                if (strWhere == "")
                {
                    strWhere = "1=1";
                }
                // The three combo entries map in order to PDF, Notice and HwsbBgd. Example: index
                // 1 with filter X gives CloudDocument.type=<Notice value> and (X). Any other index
                // leaves the type unconstrained.
                switch (this.FileTypeName.SelectedIndex)
                {
                    case 0:
                        strWhere = "CloudDocument.type=" + ((int)CloudDocumentType.PDF).ToString() + " and (" + strWhere + ")";
                        break;
                    case 1:
                        strWhere = "CloudDocument.type=" + ((int)CloudDocumentType.Notice).ToString() + " and (" + strWhere + ")";
                        break;
                    case 2:
                        strWhere = "CloudDocument.type=" + ((int)CloudDocumentType.HwsbBgd).ToString() + " and (" + strWhere + ")";
                        break;
                }
                DataTable dt = new DataTable();
                // With no port code yet, the code logs in with the configured card password. Login
                // runs on the UI thread through Invoke, and the code the card reports is kept in
                // cpcode for all later calls.
                if (cpcode == "")
                {
                    DataRow cfg = Belsadex.Common.Server.GetConfiguration();
                    // An empty or whitespace-only password stops the refresh with an error before
                    // any login attempt.
                    if ((cfg["ChinaPortCAPassword"] as string).Trim() == "")
                    {
                        throw new Exception("未配置电子口岸卡密码！");
                    }
                    ChinaPortService server = new ChinaPortService((string)cfg["ChinaPortCAPassword"]);
                    this.Invoke(new DChinaPortLogin(server.Login));
                    server.OpenChinaPort();
                    cpcode = server.Cpcode;
                }
                // The where text goes to the service as a plain string together with cpcode. The
                // service returns the matching rows as a DataTable.
                dt = this.client.GetAllCloudDocument(cpcode, strWhere);
                // The whole table goes in listView1.Tag and each DataRow in its item's Tag.
                // Delete, print and open read DocumentID from these Tags.
                this.listView1.Tag = dt;
                this.listView1.Items.Clear();
                this.statusStrip1.Items[0].Text = "总共" + dt.Rows.Count.ToString() + "条记录";
                this.listView1.BeginUpdate();
                foreach (DataRow row in dt.Rows)
                {
                    // The array length follows the six columns, and positions 0 to 5 match the
                    // header order set in the designer.
                    String[] array = new String[this.listView1.Columns.Count];
                    array[0] = (string)row["DocumentName"];
                    array[1] = (string)row["ContractNo"];
                    // The export date is written as yyyy-MM-dd and the operation date below also
                    // includes the time.
                    array[2] = Convert.ToDateTime(row["DocumentDate"]).ToString("yyyy-MM-dd");
                    array[3] = (string)row["FileName"];
                    array[4] = GetSizeString(Convert.ToInt64(row["FileSize"]));
                    array[5] = Convert.ToDateTime(row["op_date"]).ToString("yyyy-MM-dd HH:mm:ss");
                    ListViewItem item = new ListViewItem(array);
                    // Count is read before Add, so the first, third and fifth rows get WhiteSmoke.
                    // listView1_ColumnClick applies the same pattern again after a sort.
                    if (this.listView1.Items.Count % 2 == 0)
                    {
                        item.BackColor = Color.WhiteSmoke;
                    }
                    item.Tag = row;
                    item.ImageIndex = 0;
                    this.listView1.Items.Add(item);
                }
                this.listView1.EndUpdate();
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 删除云文档
        private void DelCloudDocument(CloudDocumentMessage document)
        {
            // Callers set only Cpcode and DocumentID. An empty stream is attached for FileData and
            // the other fields keep their defaults. Errors from the service pass to the caller.
            document.FileData = new MemoryStream();
            this.client.DelCloudDocument(
            document.Bsm
                , document.ContractNo
                , document.Cpcode
                , document.DocumentDate
                , document.DocumentID
                , document.DocumentName
                , document.DocumentType
                , document.FileName
                , document.FileSize
                , document.Nsrsbh
                , document.FileData
            );
        }

        // 下载云文档
        private CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage document)
        {
            // Every field is passed by ref, so the service fills the message, including FileData,
            // during the call, and the filled message is returned.
            document.FileData = new MemoryStream();
            this.client.DownloadCloudDocument(
            ref document.Bsm
                , ref document.ContractNo
                , ref document.Cpcode
                , ref document.DocumentDate
                , ref document.DocumentID
                , ref document.DocumentName
                , ref document.DocumentType
                , ref document.FileName
                , ref document.FileSize
                , ref document.Nsrsbh
                , ref document.FileData
            );
            return document;
        }

        // 上传云文档
        private void UploadCloudDocument(CloudDocumentMessage document)
        {
            // Sends the message exactly as given. DownloadBgd passes a fresh MemoryStream each
            // time, positioned at its start.
            this.client.UploadCloudDocument(
            document.Bsm
                , document.ContractNo
                , document.Cpcode
                , document.DocumentDate
                , document.DocumentID
                , document.DocumentName
                , document.DocumentType
                , document.FileName
                , document.FileSize
                , document.Nsrsbh
                , document.FileData
            );
        }

        // 打开云文档
        private void OpenCloudDocument(CloudDocumentMessage document)
        {
            // Downloads one document into a temp folder under the startup path and opens it with
            // the program that Windows links to its extension. Any exception is passed to
            // listView1_DoubleClick, which shows it.
            try
            {
                String filePath = Application.StartupPath;
                if (!filePath.EndsWith("\\"))
                {
                    filePath += "\\";
                }
                filePath += "temp";
                // The temp folder is removed on every open, so only the last opened file stays on
                // disk. If a file inside is still in use, Delete throws and the error reaches the
                // catch below.
                if (Directory.Exists(filePath))
                {
                    Directory.Delete(filePath, true);
                }
                // The calling UI thread waits two seconds here on every open.
                System.Threading.Thread.Sleep(2000);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                document.FileData = new MemoryStream();
                this.client.DownloadCloudDocument(
                    ref document.Bsm
                    , ref document.ContractNo
                    , ref document.Cpcode
                    , ref document.DocumentDate
                    , ref document.DocumentID
                    , ref document.DocumentName
                    , ref document.DocumentType
                    , ref document.FileName
                    , ref document.FileSize
                    , ref document.Nsrsbh
                    , ref document.FileData
                );
                // The file name comes from the service, so the combined path is checked with
                // IsInsideFolder. A name such as ..\x.pdf resolves outside temp and is refused.
                String targetFile = Path.Combine(filePath, document.FileName);
                if (!this.IsInsideFolder(filePath, targetFile))
                {
                    throw new Exception("文件名无效！");
                }
                FileStream targetStream = null;
                using (targetStream = new FileStream(targetFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] buffer = new byte[1024 * 4];
                    int n = 0;
                    long fileSize = 0;
                    // Copies in 4 KB blocks. fileSize ends as the written length, so 0 means the
                    // service sent no bytes for this DocumentID.
                    while ((n = document.FileData.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        targetStream.Write(buffer, 0, n);
                        fileSize = targetStream.Length;
                    }
                    targetStream.Close();
                    document.FileData.Close();
                    // This check runs after both streams are closed, so an empty file is still
                    // left in temp.
                    if (fileSize == 0)
                    {
                        throw new Exception("该条报关单不存在！");
                    }
                    // Process.Start with a file path opens it through its shell association, and
                    // WindowStyle asks for a maximized window.
                    ProcessStartInfo psi = new ProcessStartInfo();
                    psi.FileName = targetFile;
                    psi.WindowStyle = ProcessWindowStyle.Maximized;
                    System.Diagnostics.Process.Start(psi);
                }
            }
            catch (Exception error)
            {
                // Closes the downloaded stream if one exists, ignoring any error from that close,
                // then throws the original error again.
                try
                {
                    if (document.FileData != null)
                        document.FileData.Close();
                }
                catch
                {
                }
                throw error;
            }
        }

        // 删除数据
        private void DelData()
        {
            try
            {
                if (this.listView1.SelectedItems.Count > 0)
                {
                    if (this.listView1.SelectedItems[0].Tag == null)
                    {
                        return;
                    }
                    if (MessageBox.Show(this, "确定要删除？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        CloudDocumentMessage document = new CloudDocumentMessage();
                        document.Cpcode = cpcode;
                        document.DocumentID = (string)(this.listView1.SelectedItems[0].Tag as DataRow)["DocumentID"];
                        this.DelCloudDocument(document);
                        MessageBox.Show(this, "报关单文档删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.ShowData();
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 批量删除数据
        private void DelAllData()
        {
            try
            {
                if (MessageBox.Show(this, "确定要批量删除打勾数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    CloudDocumentMessage document = new CloudDocumentMessage();
                    foreach (ListViewItem item in this.listView1.Items)
                    {
                        if (item.Checked)
                        {
                            document.Cpcode = cpcode;
                            document.DocumentID = (string)(item.Tag as DataRow)["DocumentID"];
                            this.DelCloudDocument(document);
                        }
                    }
                    MessageBox.Show(this, "报关单文档删除成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.ShowData();
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 打印PDF
        private void PrintPDF(Stream sourceStream)
        {
            // Copies the stream into memory, closes the source and prints it as a PDF. An empty
            // stream raises the not-found error. Every exception is passed to the caller.
            try
            {
                if (!sourceStream.CanRead)
                {
                    throw new Exception("数据流读取失败！");
                }
                MemoryStream ms = new MemoryStream();
                byte[] buffer = new byte[1024 * 4];
                int n = 0;
                long fileSize = 0;
                while ((n = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, n);
                    fileSize = ms.Length;
                }
                sourceStream.Close();
                if (fileSize == 0)
                {
                    throw new Exception("该条报关单不存在！");
                }
                using (PdfDocument doc = new PdfDocument())
                {
                    // Writing left the position at the end, so it is moved back to the start
                    // before the PDF is loaded.
                    ms.Seek(0, SeekOrigin.Begin);
                    doc.LoadFromStream(ms);
                    doc.Print();
                }
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        // 打印报关单
        private void PrintBgd()
        {
            // Prints only the first selected row. With no selection nothing happens. A download or
            // print error is shown in a message box.
            try
            {
                CloudDocumentMessage document = new CloudDocumentMessage();
                if (this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
                {
                    document.Cpcode = cpcode;
                    document.DocumentID = (string)(this.listView1.SelectedItems[0].Tag as DataRow)["DocumentID"];
                    document = this.DownloadCloudDocument(document);
                    this.PrintPDF(document.FileData);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 批量打印报关单
        private void PrintAllBgd()
        {
            // Downloads and prints every checked row in list order, unchecking each one after it
            // prints. The first failure ends the loop and is shown, so rows still checked are the
            // ones that did not print.
            try
            {
                // One message object is reused. Each pass overwrites Cpcode and DocumentID, and
                // the download replaces FileData.
                CloudDocumentMessage document = new CloudDocumentMessage();
                foreach (ListViewItem item in listView1.Items)
                {
                    if (item.Checked)
                    {
                        document.Cpcode = cpcode;
                        document.DocumentID = (string)(item.Tag as DataRow)["DocumentID"];
                        document = this.DownloadCloudDocument(document);
                        this.PrintPDF(document.FileData);
                        item.Checked = false;
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 根据列表批量打印报关单
        private void PrintListBgd()
        {
            // Prints from pasted text. Each line's trimmed first 18 characters are matched against
            // the first column, and every matching row is printed.
            try
            {
                InputTextForm inputForm = new InputTextForm();
                if (inputForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Splitting on \n leaves a trailing \r on Windows line breaks; Trim below
                    // removes it.
                    String[] listText = inputForm.ResultText.Split('\n');
                    if (listText.Length > 0)
                    {
                        String currentBgd = "";
                        CloudDocumentMessage document = new CloudDocumentMessage();
                        for (int i = 0; i < listText.Length; i++)
                        {
                            // Lines shorter than 18 characters after trimming are skipped. A
                            // prefix equal to the previous one is skipped too, so only
                            // back-to-back repeats print once. Example: lines A, A, B, A print A,
                            // B, A.
                            if (listText[i].Trim().Length >= 18 && listText[i].Trim().Substring(0, 18) != currentBgd)
                            {
                                currentBgd = listText[i].Trim().Substring(0, 18);
                                foreach (ListViewItem item in listView1.Items)
                                {
                                    // The inner loop does not stop at a match, so every row with
                                    // that number is printed.
                                    if (item.SubItems[0].Text == currentBgd)
                                    {
                                        try
                                        {
                                            document.Cpcode = cpcode;
                                            document.DocumentID = (string)(item.Tag as DataRow)["DocumentID"];
                                            document = this.DownloadCloudDocument(document);
                                            this.PrintPDF(document.FileData);
                                        }
                                        catch
                                        {
                                            // A row that fails is checked and shown in red, and
                                            // the loop continues. Afterwards the red checked rows
                                            // mark what did not print, and they can be passed to
                                            // the batch print.
                                            item.Checked = true;
                                            item.ForeColor = Color.Red;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 读取报关单合同协议号
        /// </summary>
        /// <param name="bgdData"></param>
        /// <returns></returns>
        private string ReadContractNo(string bgdData)
        {
            // Any parse error, a missing cardHeadVo object or a null contrNo gives an empty
            // string, so the caller always gets a non-null value.
            string result = "";
            try
            {
                Newtonsoft.Json.Linq.JObject bgd = Newtonsoft.Json.Linq.JObject.Parse(bgdData);
                result = bgd["cardHeadVo"].Value<string>("contrNo");
                if (result == null)
                {
                    result = "";
                }
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// 上传Minio
        /// </summary>
        /// <param name="document"></param>
        private void UploadMinio(CloudDocumentMessage document)
        {
            // Only DeclarationTaxVersion and InvoiceVersion upload. For any other version the call
            // does nothing.
            if (this.VersionType == VersionType.DeclarationTaxVersion || this.VersionType == VersionType.InvoiceVersion)
            {
                DataRow configuration = Server.GetConfiguration();
                string endPoint = (string)configuration["MinioEndPoint"];
                string accessKey = (string)configuration["MinioAccessKey"];
                string secretKey = (string)configuration["MinioSecretKey"];
                string bucketName = (string)configuration["MinioBucketName"];
                // All four settings must be non-empty, or the upload fails before any file or
                // network use.
                if (endPoint == "" || accessKey == "" || secretKey == "" || bucketName == "")
                {
                    throw new Exception("MINIO服务器参数配置错误！");
                }
                String objectName = "";
                // The object key is cpcode, then the enum name of the type, then the file name.
                // Example: C1/PDF/E1.pdf.
                objectName = document.Cpcode + "/" + document.DocumentType.ToString() + "/" + document.FileName;
                Stream dataStream = document.FileData;
                String serviceFile = Application.StartupPath;
                if (!serviceFile.EndsWith("\\")) serviceFile += "\\";
                // The upload class is loaded by reflection from LocalFileService.dll in the
                // startup folder. Without that file the upload fails here.
                if (!File.Exists(serviceFile + "LocalFileService.dll")) throw new Exception("文件存储组件加载失败！");
                // The stream is moved back to the start so the upload reads the whole content.
                dataStream.Seek(0, SeekOrigin.Begin);
                System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(serviceFile + "LocalFileService.dll");
                Type type = assembly.GetType("LocalFileService.MinioFileUpload");
                // UploadFile is found by its (string, string, Stream) signature. The class is
                // built with the endpoint, access key and secret key, and errors thrown inside it
                // arrive wrapped in TargetInvocationException.
                System.Reflection.MethodInfo mi = type.GetMethod("UploadFile", new Type[3] { typeof(string), typeof(string), typeof(Stream) });
                object obj = Activator.CreateInstance(type, new Object[] { endPoint, accessKey, secretKey });
                mi.Invoke(obj, new Object[] { bucketName, objectName, dataStream });
            }
        }

        /// <summary>
        /// 保存到本地
        /// </summary>
        /// <param name="document"></param>
        private void SaveDocument(CloudDocumentMessage document)
        {
            // Writes the document under LocalSavePath, in a subfolder for cpcode and then one for
            // the document type, and closes FileData when done.
            DataRow cfg = Belsadex.Common.Server.GetConfiguration();
            String saveFolder = (string)cfg["LocalSavePath"];
            // An empty path stops the save with an error, and DownloadBgd ignores that error for
            // this item.
            if (saveFolder == "")
            {
                throw new Exception("本地存储路径未配置！");
            }
            if (!saveFolder.EndsWith("\\"))
            {
                saveFolder += "\\";
            }
            saveFolder += document.Cpcode + "\\";
            // PDF goes to Bgd, HwsbBgd to BgdHwsb and Notice to Notice; any other type lands
            // directly in the cpcode folder. Example: D:\Save, C1 and PDF give D:\Save\C1\Bgd\.
            switch (document.DocumentType)
            {
                case CloudDocumentType.PDF:
                    saveFolder += "Bgd\\";
                    break;
                case CloudDocumentType.HwsbBgd:
                    saveFolder += "BgdHwsb\\";
                    break;
                case CloudDocumentType.Notice:
                    saveFolder += "Notice\\";
                    break;
            }
            // CreateDirectory also creates any missing parent folders along the path.
            if (!Directory.Exists(saveFolder))
            {
                Directory.CreateDirectory(saveFolder);
            }

            String targetFile = saveFolder + document.FileName;
            // The file name comes from the service, so a name that resolves outside saveFolder is
            // refused.
            if (!this.IsInsideFolder(saveFolder, targetFile))
            {
                throw new Exception("文件名无效！");
            }
            // FileMode.Create overwrites an existing file with the same name, so downloading the
            // same declaration again replaces its local copy.
            FileStream targetStream = null;
            using (targetStream = new FileStream(targetFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                byte[] buffer = new byte[1024 * 4];
                int n = 0;
                while ((n = document.FileData.Read(buffer, 0, buffer.Length)) > 0)
                {
                    targetStream.Write(buffer, 0, n);
                }
                targetStream.Close();
                document.FileData.Close();
            }
        }

        // 判断文件是否位于指定目录内
        private bool IsInsideFolder(string folder, string file)
        {
            // The callers' backslashes are read as this system's separator. The trailing separator
            // stops a sibling folder from passing as inside: C:\a\temp2\x.pdf does not start with
            // C:\a\temp\. GetFullPath resolves .., so C:\a\temp\..\x.pdf becomes C:\a\x.pdf and is refused.
            string baseFolder = Path.GetFullPath(folder.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullFile = Path.GetFullPath(file.Replace('\\', Path.DirectorySeparatorChar));
            // The length test refuses a target that is the folder itself, and case is ignored to
            // match Windows paths.
            return fullFile.Length > baseFolder.Length && fullFile.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 获取内存流
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private MemoryStream GetMemoryStream(Stream data)
        {
            // Copies the source into a new MemoryStream and closes the source. The result is left
            // positioned at its end, and callers use ToArray instead of reading it.
            MemoryStream ms = new MemoryStream();
            byte[] buffer = new byte[1024 * 4];
            int n = 0;
            while ((n = data.Read(buffer, 0, buffer.Length)) > 0)
            {
                ms.Write(buffer, 0, n);
            }
            data.Close();
            return ms;
        }

        // 下载报关单数据
        private void DownloadBgd(DateTime startDate, DateTime endDate, int rate, bool includeBgd, bool includeNotice, bool includeBgdHwsb)
        {
            // Runs on DownloadBgdWorker's thread. It checks the inputs and settings, logs in to
            // both port services, then stores the parts of each declaration in the date range.
            // Errors in one item are ignored so the rest continue. Setup errors reach the
            // completion handler as e.Error.
            try
            {
                DataRow cfg = Belsadex.Common.Server.GetConfiguration();
                bool cloudmode = false;
                bool minioMode = false;
                bool localmode = false;
                // Equal dates are allowed; only a start after the end is refused.
                if (DateTime.Compare(startDate, endDate) > 0)
                {
                    throw new Exception("截止日期必须大于起始日期！");
                }
                if ((cfg["ChinaPortCAPassword"] as string).Trim() == "")
                {
                    throw new Exception("未配置电子口岸卡密码！");
                }
                // Each storage flag is on only when its setting is exactly "1", and at least one
                // of the three must be on.
                if ((string)cfg["CloudMode"] == "1")
                {
                    cloudmode = true;
                }
                if ((string)cfg["MinioMode"] == "1")
                {
                    minioMode = true;
                }
                if ((string)cfg["LocalSaveMode"] == "1")
                {
                    localmode = true;
                }
                if (!cloudmode && !minioMode && !localmode)
                {
                    throw new Exception("未配置存储模式！");
                }
                ChinaPortService cpserver = new ChinaPortService((string)cfg["ChinaPortCAPassword"]);
                // Login runs on the UI thread through Invoke while this worker waits for it to
                // finish.
                this.Invoke(new DChinaPortLogin(cpserver.Login));
                cpserver.OpenChinaPort();
                // If the form already has a port code, the card must report the same one.
                // Otherwise the card's code is adopted for the rest of the form's life.
                if (cpcode != "" && cpserver.Cpcode != cpcode)
                {
                    throw new Exception("电子口岸卡[" + cpserver.Cpcode + "]与当前登录用户[" + cpcode + "]不一致！");
                }
                cpcode = cpserver.Cpcode;
                SingleWindowTssb sserver = new SingleWindowTssb("", cpserver);
                // A failed single-window login is ignored. sserver.IsLogin is then false and all
                // single-window steps below are skipped.
                try
                {
                    this.Invoke(new DChinaPortLogin(sserver.Login));
                }
                catch
                {

                }
                // bgd_rate is 30 unless the download dialog changed it, and it goes to the list
                // query unchanged.
                DataTable dt = cpserver.GetBgdList(startDate, endDate, rate);
                foreach (DataRow row in dt.Rows)
                {
                    // IndexOf is zero-based, so the third of ten rows shows (3/10).
                    this.waitobj.MessageText = string.Format("正在下载报关单数据({0}/{1})，请稍候……", dt.Rows.IndexOf(row) + 1, dt.Rows.Count);
                    String bgddata = "";
                    byte[] byteArray = null;
                    MemoryStream ms = null;
                    CloudDocumentMessage document = new CloudDocumentMessage();
                    document.Bsm = (String)row["entryId"];
                    document.Cpcode = cpcode;
                    // 保存报关单明细
                    try
                    {
                        // The detail text is always uploaded as a TXT document to the cloud
                        // service, and to the object store only when minioMode is on. It is never
                        // saved locally.
                        bgddata = cpserver.GetBgdData((String)row["entryId"]);
                        ms = new MemoryStream();
                        byteArray = System.Text.Encoding.UTF8.GetBytes(bgddata);
                        ms.Write(byteArray, 0, byteArray.Length);
                        ms.Seek(0, System.IO.SeekOrigin.Begin);
                        // A new message replaces the first one, and later steps reuse it by
                        // overwriting its ID, type, name and data. If this step throws before this
                        // line, later steps send the first message, which has only Bsm and Cpcode
                        // set.
                        document = new CloudDocumentMessage();
                        document.Nsrsbh = "";
                        document.Bsm = (String)row["entryId"];
                        document.Cpcode = cpcode;
                        document.ContractNo = this.ReadContractNo(bgddata);
                        // Each stored part gets a new GUID in "N" format, 32 hex digits with no
                        // dashes.
                        document.DocumentID = System.Guid.NewGuid().ToString("N");
                        document.DocumentName = (String)row["entryId"];
                        document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                        document.DocumentType = CloudDocumentType.TXT;
                        document.FileName = (String)row["entryId"] + ".txt";
                        document.FileSize = 0;
                        // Each destination gets its own MemoryStream over a copy of the bytes,
                        // since an upload or save may read to the end, and SaveDocument closes the
                        // stream.
                        document.FileData = new MemoryStream(ms.ToArray());
                        this.UploadCloudDocument(document);
                        if (minioMode)
                        {
                            document.FileData = new MemoryStream(ms.ToArray());
                            this.UploadMinio(document);
                        }
                        ms.Close();
                    }
                    catch
                    {
                    }
                    // 保存报关单PDF
                    if (includeBgd)
                    {
                        try
                        {
                            // The PDF bytes are buffered once in ms, then copied for each enabled
                            // storage mode below.
                            ms = (MemoryStream)this.GetMemoryStream(cpserver.GetBgdPdfData((String)row["entryId"]));
                            document.DocumentID = System.Guid.NewGuid().ToString("N");
                            document.DocumentName = (String)row["entryId"];
                            document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                            document.DocumentType = CloudDocumentType.PDF;
                            document.FileName = (String)row["entryId"] + ".pdf";
                            if (cloudmode)
                            {
                                document.FileData = new MemoryStream(ms.ToArray());
                                this.UploadCloudDocument(document);
                            }
                            if (minioMode)
                            {
                                document.FileData = new MemoryStream(ms.ToArray());
                                this.UploadMinio(document);
                            }
                            if (localmode)
                            {
                                document.FileData = new MemoryStream(ms.ToArray());
                                this.SaveDocument(document);
                            }
                        }
                        catch
                        {
                        }
                    }
                    // 保存横版报关单XML
                    if (sserver != null && sserver.IsLogin)
                    {
                        try
                        {
                            // The single-window detail text is stored as WinXml under a .txt name,
                            // in the cloud service only.
                            bgddata = sserver.GetHwsbBgdData((String)row["entryId"]);
                            byteArray = System.Text.Encoding.UTF8.GetBytes(bgddata);
                            ms = new MemoryStream();
                            ms.Write(byteArray, 0, byteArray.Length);
                            ms.Seek(0, System.IO.SeekOrigin.Begin);
                            document.DocumentID = System.Guid.NewGuid().ToString("N");
                            document.DocumentName = (String)row["entryId"];
                            document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                            document.DocumentType = CloudDocumentType.WinXml;
                            document.FileName = (String)row["entryId"] + ".txt";
                            // Here ms itself is passed and closed after the upload, not a copy.
                            document.FileData = ms;
                            this.UploadCloudDocument(document);
                            ms.Close();
                        }
                        catch
                        {
                        }
                        // 保存横版报关单PDF
                        if (includeBgdHwsb)
                        {
                            try
                            {
                                // The horizontal PDF is stored as HwsbBgd. It sits inside the
                                // login check, so includeBgdHwsb has no effect without a
                                // single-window login.
                                ms = (MemoryStream)this.GetMemoryStream(sserver.DownloadBgdPDF((String)row["entryId"]));
                                document.DocumentID = System.Guid.NewGuid().ToString("N");
                                document.DocumentName = (String)row["entryId"];
                                document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                document.DocumentType = CloudDocumentType.HwsbBgd;
                                document.FileName = (String)row["entryId"] + ".pdf";
                                if (cloudmode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.UploadCloudDocument(document);
                                }
                                if (minioMode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.UploadMinio(document);
                                }
                                if (localmode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.SaveDocument(document);
                                }
                            }
                            catch
                            {
                            }
                        }
                        // 保存放行通知单PDF
                        if (includeNotice)
                        {
                            try
                            {
                                // The release notice is stored as Notice. Like the step above it
                                // depends on the single-window login, whatever includeNotice says.
                                ms = (MemoryStream)this.GetMemoryStream(sserver.DownloadNoticePDF((String)row["entryId"]));
                                document.DocumentID = System.Guid.NewGuid().ToString("N");
                                document.DocumentName = (String)row["entryId"];
                                document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                document.DocumentType = CloudDocumentType.Notice;
                                document.FileName = (String)row["entryId"] + ".pdf";
                                if (cloudmode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.UploadCloudDocument(document);
                                }
                                if (minioMode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.UploadMinio(document);
                                }
                                if (localmode)
                                {
                                    document.FileData = new MemoryStream(ms.ToArray());
                                    this.SaveDocument(document);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Throws the error again so DownloadBgdWorker_RunWorkerCompleted receives it in
                // e.Error.
                throw error;
            }
        }

        // 导出
        private void Export()
        {
            try
            {
                // Sends the list control as it is to the Excel export, with the current sort and
                // filter. Errors are shown in a message box.
                Belsadex.Common.Server.TableToExcel(this.listView1);
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 运行功能
        private void RunFunction(string functionName)
        {
            // Chooses the action by the button's caption, so changing a button's Text in the
            // designer cuts it off from its action. A caption with no case does nothing.
            switch (functionName)
            {
                case "筛选":
                    // Only OK from the filter dialog replaces filterSql and reloads the list.
                    // Cancel keeps the old filter.
                    if (this.filterObj.ShowDialog(this) == DialogResult.OK)
                    {
                        this.filterSql = this.filterObj.GetWhereSQL();
                        this.ShowData();
                    }
                    break;
                case "刷新":
                    this.ShowData();
                    break;
                case "删除":
                    this.DelData();
                    break;
                case "下载":
                    // The dialog's values are copied into fields first because
                    // DownloadBgdWorker_DoWork reads them on the worker thread.
                    BgdDownloadMiniForm form = new BgdDownloadMiniForm();
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        this.bgd_startDate = form.StartDate;
                        this.bgd_endDate = form.EndDate;
                        this.bgd_rate = form.Rate;
                        this.includeBgd = form.BgdCheck;
                        this.includeNotice = form.NoticeCheck;
                        this.includeBgdHwsb = form.BgdHwsbCheck;
                        // The worker starts before the modal wait form is shown. ShowDialog blocks
                        // here until the completion handler disposes the wait form. The list is
                        // not reloaded afterwards.
                        this.DownloadBgdWorker.RunWorkerAsync();
                        this.waitobj = new WaitForm("正在下载报关单数据，请稍候……");
                        this.waitobj.ShowDialog(this);
                    }
                    break;
                case "导出":
                    this.Export();
                    break;
                case "选择所有":
                    this.SelectItem(1);
                    break;
                case "选择反选":
                    this.SelectItem(2);
                    break;
                case "清除选择":
                    this.SelectItem(3);
                    break;
                case "批量删除":
                    this.DelAllData();
                    break;
                case "批量打印":
                    this.PrintAllBgd();
                    break;
                case "打印":
                    this.PrintBgd();
                    break;
            }
        }
        #endregion --- 构造函数 ---

        #region --- 公共变量 ---
        // 等待窗口对象
        private Belsadex.Tssb.WaitForm waitobj;
        // 数据库服务对象
        private ServiceClient client;
        // 电子口岸过滤数据
        private string cpcode = "";
        // 过滤数据对象
        private JalteRel.WinForm.HighSearch filterObj;
        // 过滤SQL字符串
        private string filterSql = "";
        // 排序列
        private ListViewItemCompare sortobj = new ListViewItemCompare();
        // 下载起始日期
        private DateTime bgd_startDate;
        // 下载截止日期
        private DateTime bgd_endDate;
        // 下载汇率
        private int bgd_rate = 30;
        // 包括报关单
        private bool includeBgd = true;
        // 包括放行通知单
        private bool includeNotice = true;
        // 包括报关单横版
        private bool includeBgdHwsb = true;
        // 程序版本类型
        private VersionType VersionType;
        // 电子口岸登录委托
        private delegate void DChinaPortLogin();
        #endregion --- 公共变量 ---

        // 界面初始化
        #region --- 界面初始化 ---

        // 窗口函数
        private void BgdBrowseForm_Load(object sender, EventArgs e)
        {
            // Toolbar icons are drawn at 16x16 pixels once the form loads.
            this.toolStrip1.ImageScalingSize = new Size(16, 16);
        }

        // 双击选项
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Opens the first selected row through OpenCloudDocument, building a message from
            // cpcode and that row's DocumentID. Any error, including a failed download, is shown
            // in a message box.
            try
            {
                if (this.listView1.SelectedItems.Count > 0)
                {
                    CloudDocumentMessage document = new CloudDocumentMessage();
                    document.Cpcode = cpcode;
                    document.DocumentID = (string)(this.listView1.SelectedItems[0].Tag as DataRow)["DocumentID"];
                    this.OpenCloudDocument(document);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        // 按钮事件
        private void ToolStripButton_Click(object sender, EventArgs e)
        {
            // Every plain toolbar button shares this handler and passes its caption to
            // RunFunction. The batch print split button has its own handlers.
            this.RunFunction((sender as ToolStripButton).Text);
        }

        // 标题栏排序
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The comparer is attached only for this sort and removed at the end, so rows added
            // later by ShowData keep their order.
            ListView senderObj = (ListView)this.listView1;
            senderObj.ListViewItemSorter = this.sortobj;
            this.sortobj.ColumnIndex = e.Column;
            // Columns 2 and 5 are dates compared as times, column 4 holds size text compared as
            // numbers, and the rest are compared as strings.
            switch (e.Column)
            {
                case 2:
                case 5:
                    this.sortobj.CompareType = ListViewItemCompareType.Time;
                    break;
                case 4:
                    this.sortobj.CompareType = ListViewItemCompareType.Number;
                    break;
                default:
                    this.sortobj.CompareType = ListViewItemCompareType.String;
                    break;
            }
            this.sortobj.ConvertSortType();
            senderObj.Sort();
            // Sorting moves the rows, so the stripes are painted again by new position. Odd rows
            // are set to White so no old WhiteSmoke is left.
            for (int i = 0; i < senderObj.Items.Count; i++)
            {
                if (i % 2 == 0)
                {
                    senderObj.Items[i].BackColor = Color.WhiteSmoke;
                }
                else
                {
                    senderObj.Items[i].BackColor = Color.White;
                }
            }
            senderObj.ListViewItemSorter = null;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Disposes the wait form, then shows either the success message or the error held in
            // e.Error.
            this.waitobj.Dispose();
            if (e.Error == null)
            {
                MessageBox.Show(this, "报关单数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion --- 界面初始化 ---

        private void FileTypeName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the type only clears the rows. They load again when the user refreshes or
            // filters.
            this.listView1.Items.Clear();
        }

        private void DownloadBgdWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. An exception from DownloadBgd appears as e.Error in
            // DownloadBgdWorker_RunWorkerCompleted.
            this.DownloadBgd(this.bgd_startDate, this.bgd_endDate, this.bgd_rate,
                this.includeBgd, this.includeNotice, this.includeBgdHwsb
            );
        }

        private void DownloadBgdWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. Disposing the wait form closes it and lets the ShowDialog
            // call in RunFunction return.
            this.waitobj.Dispose();
            if (e.Error == null)
            {
                MessageBox.Show(this, "报关单数据下载成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void BgdPrintButton_ButtonClick(object sender, EventArgs e)
        {
            // The main part of the split button prints all checked rows through PrintAllBgd.
            this.RunFunction("批量打印");
        }

        private void BgdListPrintButton_Click(object sender, EventArgs e)
        {
            // The dropdown item prints from a pasted list of declaration numbers and does not use
            // the checked rows.
            this.PrintListBgd();
        }
    }
}
