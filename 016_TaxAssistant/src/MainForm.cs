/*
 * A borderless main window that lives next to a tray icon and launches the tool's feature windows,
 * opens web pages, starts an updater and downloads customs declarations. The constructor opens one
 * ServiceClient to the remote service, trying a signature-checking binding first and falling back
 * to a plain one. That client is then shared by Login, the cloud upload and download wrappers, and
 * BgdDownload. Most launchers call Login, refuse the Norvitec and Warmhouse version types, then
 * show a form. BgdDownload lists declarations for a date range and sends each one's text and PDFs
 * to the cloud service, a MinIO store loaded by reflection, or a local folder, depending on
 * configuration flags.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

using Belsadex.Service;
using Belsadex.Common;
using Belsadex.Business;
using Belsadex.Tssb;

using JalteRel.Security;
using JalteRel.WinForm;

using System.Text;
using System.IO;
using InvoiceAssistant.Business;


namespace TaxAssistant
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Cursor position inside the form when the left button went down; MainForm_MouseMove moves
        /// the window by the distance from this point.
        /// </summary>
        private Point MousePoint;
        /// <summary>
        /// True only between a left press on the form and its release or loss of capture, and
        /// dragging happens only while it is set.
        /// </summary>
        private bool isMouseDown=false;
        /// <summary>
        /// Read by the tray double-click handler: true means the next toggle shows the window,
        /// false means it hides it.
        /// </summary>
        private bool isShow=true;
        /// <summary>
        /// Opened once in the constructor and reused by every Login, upload and download call in
        /// this class.
        /// </summary>
        private ServiceClient client;

        /// <summary>
        /// Plain wrapper over isShow; the tray toggle, MainForm_Activated and QuitButton_Click all
        /// go through it.
        /// </summary>
        public bool IsShow
        {
            get
            {
                return isShow;
            }
            set
            {
                isShow = value;
            }
        }

        public MainForm()
        {
            InitializeComponent();

            // Each picture box keeps its hover bitmap in Tag, which Button_MouseEnter and
            // Button_MouseUp copy into Image; a box whose Tag is not set stays blank on hover.
            Button1.Tag = global::TaxAssistant.Properties.Resources.bgdgl;
            Button2.Tag = global::TaxAssistant.Properties.Resources.fprz;
            Button3.Tag = global::TaxAssistant.Properties.Resources.ydzgl;
            Button4.Tag = global::TaxAssistant.Properties.Resources.dzswj;
            Button5.Tag = global::TaxAssistant.Properties.Resources.dzka;
            Button6.Tag = global::TaxAssistant.Properties.Resources.other;

            // Set only when the signature-checking binding opens, and the identity check below
            // runs only in that case.
            bool newRemote = false;
            try
            {
                // If creating or opening this binding throws, the catch uses the older binding
                // instead; an exception from that fallback is not caught and leaves the
                // constructor.
                client = new ServiceClient("WSHttpBinding_VerifySignature_IService", Server.GetWebPage() + "Service.svc");
                client.Open();
                newRemote = true;
            }
            catch
            {
                client = new ServiceClient("WSHttpBinding_IService", Server.GetWebPage() + "Service.svc");
                client.Open();
            }

            if (newRemote)
            {
                // With no cached token, a server random is fetched, the secret is appended, and
                // the text is hashed by Server.StringToMD5Hash and upper-cased as the signature.
                // On success the returned token is stored in Server.AccessToken for later runs. On
                // failure only a message is shown and the form still opens.
                if (string.IsNullOrEmpty(Server.AccessToken))
                {
                    if (!client.VerifySignature("<APP_ID>", Server.StringToMD5Hash(client.GetServerRandom() + "<SIGNATURE_SECRET>", 0).ToUpper()))
                        MessageBox.Show("远程服务器连接失败：身份验证失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        Server.AccessToken = client.GetAccessToken();
                }
                else
                {
                    // A cached token is only checked, never renewed here; on failure the user is
                    // told to restart and log in again, but construction goes on.
                    if (!client.VerifyAccessToken("<APP_ID>", Server.AccessToken))
                        MessageBox.Show("远程服务器连接失败：用户令牌超时，请关闭系统重新登录！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
     
        }

        #region 私有函数

        /// <summary>
        /// Hands the string to the shell through Process.Start with a maximized window style, so
        /// the system's default handler for it opens it.
        /// </summary>
        private void OpenUrl(string url)
        {
            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = url;
            info.WindowStyle = ProcessWindowStyle.Maximized;
            Process.Start(info);
        }

        private void UpdateSoft()
        {
            string filePath = Application.StartupPath;
            if (!filePath.EndsWith("\\"))
                filePath += "\\";
            if (System.IO.File.Exists(filePath + "update.exe"))
                System.Diagnostics.Process.Start(filePath + "update.exe");
        }

        /// <summary>
        /// Shows the settings dialog modally with the configured user name, the same as
        /// SetupMenuItem_Click.
        /// </summary>
        private void SetupButton_Click(object sender, EventArgs e)
        {
            SetupForm form = new SetupForm((string)Server.GetConfiguration()["UserName"]);
            form.ShowDialog(this);
        }

        /// <summary>
        /// Reuses the tray toggle, so this button hides or shows the window and never closes it;
        /// the null MouseEventArgs is harmless because the handler never reads it.
        /// </summary>
        private void QuitButton_Click(object sender, EventArgs e)
        {
            notifyIcon1_MouseDoubleClick(sender,null);
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            UpdateSoft();
        }

        /// <summary>
        /// Hover shows the Tag bitmap, leaving or pressing clears it, and releasing restores it,
        /// which gives a pressed look. The as-casts expect a PictureBox sender, and these handlers
        /// are wired only to Button1 through Button6.
        /// </summary>
        private void Button_MouseEnter(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = (Bitmap)(sender as PictureBox).Tag;
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).Image = null;
        }

        private void Button_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = null;
        }

        private void Button_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as PictureBox).Image = (Bitmap)(sender as PictureBox).Tag;
        }

        /// <summary>
        /// Only the left button starts a drag; it records the press point in form coordinates.
        /// </summary>
        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = true;
                MousePoint = e.Location;
            }
        }

        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Moves the window by the cursor's offset from the press point. For example, pressed at
        /// (100,20) and now at (130,25), the window moves 30 right and 5 down; the window follows
        /// the cursor, so the next event measures only the new movement.
        /// </summary>
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
                Location = new Point(Location.X + e.X - MousePoint.X, Location.Y + e.Y - MousePoint.Y);
        }

        /// <summary>
        /// Ends a drag when the form loses mouse capture, so the window does not keep following the
        /// cursor if the release is never seen here.
        /// </summary>
        private void MainForm_MouseCaptureChanged(object sender, EventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// Spreads the message's fields into the proxy's positional parameters, so this order must
        /// match the service signature; the stream is passed as is and is not closed here.
        /// </summary>
        private void UploadCloudDocument(CloudDocumentMessage document)
        {
            client.UploadCloudDocument(
                document.Bsm,
                document.ContractNo,
                document.Cpcode,
                document.DocumentDate,
                document.DocumentID,
                document.DocumentName,
                document.DocumentType,
                document.FileName,
                document.FileSize,
                document.Nsrsbh,
                document.FileData);
        }

        /// <summary>
        /// The ref parameters overwrite every field, including the DocumentID set just above, with
        /// what the service returns.
        /// </summary>
        private CloudDocumentMessage DownloadCloudDocument(string documentID)
        {
            CloudDocumentMessage document = new CloudDocumentMessage();
            document.DocumentID = documentID;
            // Each field is passed by ref in the proxy's parameter order; a change to that order
            // on either side would fill the wrong fields.
            client.DownloadCloudDocument(
                ref document.Bsm,
                ref document.ContractNo,
                ref document.Cpcode,
                ref document.DocumentDate,
                ref document.DocumentID,
                ref document.DocumentName,
                ref document.DocumentType,
                ref document.FileName,
                ref document.FileSize,
                ref document.Nsrsbh,
                ref document.FileData);
            return document;
        }

        /// <summary>
        /// Reads the user name and password from configuration, encrypts the password with a
        /// CryptographyString built from the embedded key pair, and calls the service. It either
        /// returns the service's result or throws: when no user name is configured, when the
        /// service reports an error, or when a null result is dereferenced. Callers therefore never
        /// receive a failed login.
        /// </summary>
        private LoginResult Login()
        {
            const string publicKey = "<PUBLIC_KEY_BASE64>";
            const string privatekey = "<PRIVATE_KEY_BASE64>";

            DataRow row = Server.GetConfiguration();
            string userName = (string)row["UserName"];
            string userPass = (string)row["UserPassword"];

            // An empty UserName means no customs code has been configured, and the thrown message
            // says so.
            if (userName != "")
            {
                //获取共享密钥
                byte[] publicKeyBytes = Convert.FromBase64String(publicKey);
                byte[] privateKeyBytes = Convert.FromBase64String(privatekey);
                // Both keys are decoded from the base64 constants above and handed to
                // CryptographyString, which does the encryption.
                CryptographyString csp = new CryptographyString(privateKeyBytes, publicKeyBytes);

                //登录系统
                LoginResult result = client.Login(
                    userName,
                    csp.EncryptString(userPass));

                // A non-empty ErrorMessage becomes an exception, so each caller's catch shows the
                // service's own text in a message box.
                if (result.ErrorMessage != "") throw new Exception(result.ErrorMessage);

                return result;
            }
            else
            {
                throw new Exception("未配置海关代码！");
            }

        }

        /// <summary>
        /// Opens the export-refund ledger maximized, without blocking, and carrying the main
        /// window's icon. A failed login or a refused version type reaches the catch and is shown
        /// as a message.
        /// </summary>
        private void ShowBgdTzBrowseForm()
        {
            try
            {
                DataRow row = Server.GetConfiguration();
                string regCode = (string)row["UserName"];

                // Login is called here only to validate the credentials and get the VersionType;
                // the form itself takes regCode from configuration.
                LoginResult result = Login();
                BgdTzBrowseForm form = null;

                // Norvitec and Warmhouse versions are refused here. Note that this form and the
                // Dzba form take the reg code from configuration, not from the login result.
                switch (result.VersionType)
                {
                    case VersionType.Norvitec:
                    case VersionType.Warmhouse:
                        throw new Exception("代理版不支持该功能！");
                    default:
                        form = new BgdTzBrowseForm(regCode, result.VersionType);
                        form.Name = "出口退税台账管理";
                        form.Icon = this.Icon;
                        form.WindowState = FormWindowState.Maximized;
                        form.Show();
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Same flow as ShowBgdTzBrowseForm, except that the form's Name is left unchanged.
        /// </summary>
        private void ShowDzbaBrowseForm()
        {
            try
            {
                DataRow row = Server.GetConfiguration();
                string regCode = (string)row["UserName"];

                LoginResult result = Login();
                DzbaBrowseForm form = null;

                switch (result.VersionType)
                {
                    case VersionType.Norvitec:
                    case VersionType.Warmhouse:
                        throw new Exception("代理版不支持该功能！");
                    default:
                        form = new DzbaBrowseForm(regCode, result.VersionType);
                        form.Icon = this.Icon;
                        form.WindowState = FormWindowState.Maximized;
                        form.Show();
                        break;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Unlike the other launchers, this form opens at its default size and without the main
        /// window's icon.
        /// </summary>
        private void ShowRunZeroBrowseForm()
        {
            try
            {
                DataRow row = Server.GetConfiguration();
                string regCode = (string)row["UserName"];

                LoginResult result = Login();
                RunZeroBrowseForm form = null;

                switch (result.VersionType)
                {
                    case VersionType.Norvitec:
                    case VersionType.Warmhouse:
                        // For Norvitec and Warmhouse, only reg codes starting with "13303" may open
                        // this form, and then it opens with an empty reg code instead of the
                        // user's.
                        if(!regCode.StartsWith("13303"))
                            throw new Exception("代理版不支持该功能！");
                        form = new RunZeroBrowseForm("", result.VersionType);
                        break;
                    default:
                        form = new RunZeroBrowseForm(regCode, result.VersionType);
                        break;
                }
                // Every path through the switch that does not throw assigns form, so Show always
                // has a built window.
                form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Unlike the ledger and filing forms, this one takes its reg code from the login result
        /// rather than from configuration.
        /// </summary>
        private void ShowBgdBrowseForm()
        {
            try
            {
                LoginResult result = Login();
                BgdBrowseForm form;
                // The parameterless constructor is used only for a null result; Login as written
                // throws rather than returning null.
                if (result == null)
                {
                    form = new BgdBrowseForm();
                }
                else
                {
                    if (result.VersionType == VersionType.Norvitec || result.VersionType == VersionType.Warmhouse)
                        throw new Exception("代理版不支持该功能！");
                    form = new BgdBrowseForm(result.RegCode, result.VersionType);
                }
                form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same pattern as ShowBgdBrowseForm, applied to the cloud document browser.
        /// </summary>
        private void ShowCloudDocumentBrowseForm()
        {
            try
            {
                LoginResult result = Login();
                CloudDocumentBrowseForm form;

                if (result == null)
                {
                    form = new CloudDocumentBrowseForm();
                }
                else
                {
                    if (result.VersionType == VersionType.Norvitec || result.VersionType == VersionType.Warmhouse)
                        throw new Exception("代理版不支持该功能！");
                    form = new CloudDocumentBrowseForm(result.RegCode, result.VersionType);
                }

                form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// No null check here, so this relies on Login throwing rather than returning null; the
        /// invoice form opens maximized with the main icon.
        /// </summary>
        private void ShowZyfpRzBrowseForm()
        {
            try
            {
                LoginResult result = Login();
                if (result.VersionType == VersionType.Norvitec || result.VersionType == VersionType.Warmhouse)
                    throw new Exception("代理版用户不支持此功能！");

                InvoiceAssistant.Business.ZyfpAuthenticationForm form = new InvoiceAssistant.Business.ZyfpAuthenticationForm(result.RegCode, result.VersionType);
                    form.Icon = this.Icon;
                form.WindowState = FormWindowState.Maximized;
                    form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }




        /// <summary>
        /// Parses the declaration JSON and reads cardHeadVo.contrNo. For example,
        /// {"cardHeadVo":{"contrNo":"C1"}} gives "C1". A missing key, a null value, a missing
        /// cardHeadVo or malformed JSON all give "", the last two through the catch.
        /// </summary>
        private string ReadContractNo(string bgdData)
        {
            string contractNo = "";
            try
            {
                Newtonsoft.Json.Linq.JObject bgd = Newtonsoft.Json.Linq.JObject.Parse(bgdData);
                contractNo = bgd["cardHeadVo"].Value<string>("contrNo");
                if (contractNo == null)
                    contractNo = "";
            }
            catch
            {
                contractNo = "";
            }
            return contractNo;
        }

        /// <summary>
        /// Logs in again on every call and uploads only for the Normal and Premium version types;
        /// any other version returns with no upload and no message.
        /// </summary>
        private void UploadMinio(CloudDocumentMessage document)
        {
            LoginResult result = Login();
            if (result.VersionType == VersionType.Normal
                || result.VersionType == VersionType.Premium)
            {
                DataRow row = Server.GetConfiguration();
                string minio_endPoint = (string)row["MinioEndPoint"];
                string minio_accessKey = (string)row["MinioAccessKey"];
                string minio_secretKey = (string)row["MinioSecretKey"];
                string minio_bucketName = (string)row["MinioBucketName"];
                // Any empty MinIO setting throws; inside BgdDownload that exception is swallowed
                // by the per-document catch.
                if (minio_endPoint == "" || minio_accessKey == "" || minio_secretKey == "" || minio_bucketName == "")
                    throw new Exception("MINIO服务器参数配置错误！");

                string minio_objectName = "";
                // The object key is Cpcode/type name/file name; for example, Cpcode "X" with a
                // BgdPdf document "1.pdf" gives "X/BgdPdf/1.pdf".
                minio_objectName = document.Cpcode
                    + "/" + document.DocumentType.ToString()
                    + "/" + document.FileName;

                // This stream is rewound to position 0 before the upload, so FileData must be
                // seekable; the MemoryStreams BgdDownload passes are.
                Stream inputStream = document.FileData;
                string filePath = Application.StartupPath;
                if (!filePath.EndsWith("\\"))
                    filePath += "\\";
                if (!System.IO.File.Exists(filePath + "LocalFileService.dll"))
                    throw new Exception("文件存储组件加载失败！");

                //创建文件
                inputStream.Seek(0, SeekOrigin.Begin);

                //动态加载DLL
                Assembly fileServiceAssembly = Assembly.LoadFrom(filePath + "LocalFileService.dll");
                // The uploader is looked up by name: type LocalFileService.MinioFileUpload, built
                // from (endPoint, accessKey, secretKey), with UploadFile(bucket, objectName,
                // Stream). If the type or method is absent, the lookup yields null and the next
                // step throws NullReferenceException. Errors raised inside UploadFile arrive
                // wrapped in a TargetInvocationException.
                Type classType = fileServiceAssembly.GetType("LocalFileService.MinioFileUpload");
                MethodInfo methodUploadFile = classType.GetMethod("UploadFile",
                    new Type[] { typeof(string), typeof(string), typeof(Stream) });

                methodUploadFile.Invoke(
                    Activator.CreateInstance(classType, new object[] { minio_endPoint, minio_accessKey, minio_secretKey }),
                    new object[] { minio_bucketName, minio_objectName, inputStream });
            }

        }

        /// <summary>
        /// Writes the document to LocalSavePath\Cpcode\subfolder\FileName. For example, "D:\Docs",
        /// Cpcode "X", type BgdPdf and "1.pdf" give "D:\Docs\X\Bgd\1.pdf". FileMode.Create
        /// overwrites an existing file of the same name.
        /// </summary>
        private void SaveDocument(CloudDocumentMessage document)
        {
            DataRow row = Server.GetConfiguration();
            string storagePath = (string)row["LocalSavePath"];
            if (storagePath=="")
                throw new Exception("本地存储路径未配置！");
            if (!storagePath.EndsWith("\\"))
                storagePath += "\\";
            storagePath += document.Cpcode+"\\";

            // Only these three types get a subfolder; any other type is saved directly in the
            // Cpcode folder.
            switch (document.DocumentType)
            {
                case CloudDocumentType.BgdPdf:
                    storagePath += "Bgd\\";
                    break;
                case CloudDocumentType.BgdHwsbPdf:
                    storagePath += "BgdHwsb\\";
                    break;
                case CloudDocumentType.Notice:
                    storagePath += "Notice\\";
                    break;
            }
            // CreateDirectory also creates any missing parent folders, such as the Cpcode folder
            // on first use.
            if (!System.IO.Directory.Exists(storagePath))
                System.IO.Directory.CreateDirectory(storagePath);


            string filePath = storagePath + document.FileName;
            FileStream outputStream = null;


            //创建文件
            using (outputStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {

                // Copies from FileData's current position to its end in 4096-byte blocks, so
                // callers pass a fresh stream at position 0; the source stream is closed
                // afterwards.
                Byte[] buffer = new Byte[4096];
                int count = 0;
                while ((count = document.FileData.Read(buffer, 0, 4096)) > 0)
                {
                    outputStream.Write(buffer, 0, count);
                }

                outputStream.Close();
                document.FileData.Close();
            }

        }

        /// <summary>
        /// Copies a stream to its end into a new MemoryStream and closes the source. The returned
        /// stream is left positioned at its end, which is why callers take ToArray copies instead
        /// of reading it.
        /// </summary>
        private MemoryStream GetMemoryStream(Stream data)
        {
            MemoryStream outputStream = new MemoryStream();
            Byte[] buffer = new Byte[4096];
            int count = 0;
            while ((count = data.Read(buffer, 0, 4096)) > 0)
            {
                outputStream.Write(buffer, 0, count);
            }
            data.Close();
            return outputStream;
        }


        /// <summary>
        /// Delegate for the parameterless Login methods of ChinaPortService and SingleWindowTssb,
        /// so they can be run through this.Invoke.
        /// </summary>
        private delegate void DChinaPortLogin();
        /// <summary>
        /// Downloads the declarations in a date range from the electronic port card and stores each
        /// one in the enabled destinations. Errors before the row loop are shown once in a message
        /// box; errors for a single document are swallowed and the loop continues.
        /// </summary>
        private void BgdDownload(DateTime startDate,DateTime endDate)
        {
            try
            {
                // Filled from the card's Cpcode below rather than from the login result. The check
                // that follows rejects only a start later than the end, so equal dates pass.
                string regCode = "";

                //检查起始日期
                if (DateTime.Compare(startDate, endDate) > 0)
                    throw new Exception("截止日期必须大于起始日期！");

                DataRow config = Server.GetConfiguration();
                bool cloudMode = false;
                bool minioMode = false;
                bool localSaveMode = false;
                // The card password must be non-blank, and at least one of the three storage flags
                // must be exactly "1".
                if (((string)config["ChinaPortCAPassword"]).Trim() == "")
                    throw new Exception("未配置电子口岸卡密码！");
                if ((string)config["CloudMode"] == "1")
                    cloudMode = true;
                if ((string)config["MinioMode"] == "1")
                    minioMode = true;
                if ((string)config["LocalSaveMode"] == "1")
                    localSaveMode = true;
                if (!cloudMode && !minioMode && !localSaveMode)
                    throw new Exception("未配置存储模式！");


                // The login result is used here only for the card-versus-user check below.
                LoginResult result = Login();


                ChinaPortService chinaPort = new ChinaPortService((string)config["ChinaPortCAPassword"]);
                // Invoke runs the card login on the thread that owns this form; when called from
                // that same thread, it simply runs at once.
                this.Invoke(new DChinaPortLogin(chinaPort.Login));
                chinaPort.OpenChinaPort();

                // An empty RegCode skips the check; otherwise the card's code must equal the
                // logged-in user's code.
                if (result.RegCode != "")
                {
                    if (chinaPort.Cpcode != result.RegCode)
                        throw new Exception("电子口岸卡[" + chinaPort.Cpcode + "]与当前登录用户[" + result.RegCode + "]不一致！");
                }

                regCode = chinaPort.Cpcode;

                // A failed single-window login is ignored here; IsLogin then stays false, and the
                // three single-window steps are skipped for every row.
                SingleWindowTssb singlewindow = new SingleWindowTssb("", chinaPort);
                try
                {
                    this.Invoke(new DChinaPortLogin(singlewindow.Login));
                }
                catch
                {
                }
                // Each returned row must have entryId and iEDate columns, which every step below
                // reads.
                DataTable table = chinaPort.GetBgdList(startDate, endDate, 3);


                // Each row yields up to five documents, and each is built in its own try/catch, so
                // one failure skips only that document.
                foreach (DataRow row in table.Rows)
                {
                    string contents = "";
                    byte[] data;
                    MemoryStream memoryStream;

                    //缓存文件
                    CloudDocumentMessage document = new CloudDocumentMessage();
                    document.Bsm = (string)row["entryId"];
                    document.Cpcode = regCode;

                    //上传报关单
                    try
                    {
                        contents = chinaPort.GetBgdData((string)row["entryId"]);

                        memoryStream = new MemoryStream();
                        data = System.Text.Encoding.UTF8.GetBytes(contents);
                        memoryStream.Write(data, 0, data.Length);
                        memoryStream.Seek(0, SeekOrigin.Begin);

                        document = new CloudDocumentMessage();
                        document.Nsrsbh = "";
                        document.Bsm = (string)row["entryId"];
                        document.Cpcode = regCode;
                        document.ContractNo = this.ReadContractNo(contents);
                        document.DocumentID = Guid.NewGuid().ToString("N");
                        document.DocumentName = (string)row["entryId"];
                        document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                        document.DocumentType = CloudDocumentType.Bgd;
                        document.FileName = (string)row["entryId"] + ".txt";
                        // FileSize is sent as 0 and is not recalculated for the later documents.
                        document.FileSize = 0;
                        // Each destination gets its own copy taken from ToArray, so one consumer
                        // reading or closing its stream does not empty the next one's.
                        document.FileData = new MemoryStream(memoryStream.ToArray());
                        // The text version goes to the cloud service whatever cloudMode holds; the
                        // flags decide only the MinIO copy here.
                        this.UploadCloudDocument(document);

                        if (minioMode)
                        {
                            document.FileData = new MemoryStream(memoryStream.ToArray());
                            this.UploadMinio(document);
                        }
                        memoryStream.Close();
                    }
                    catch
                    { }

                    //上传报关单样式
                    try
                    {
                        // The returned stream sits at its end, so only ToArray copies are handed
                        // on below.
                        memoryStream = this.GetMemoryStream(chinaPort.GetBgdPdfData((string)row["entryId"]));
                        document.DocumentID = Guid.NewGuid().ToString("N");
                        document.DocumentName = (string)row["entryId"];
                        document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                        document.DocumentType = CloudDocumentType.BgdPdf;
                        document.FileName = (string)row["entryId"] + ".pdf";
                        if (cloudMode)
                        {
                            document.FileData = new MemoryStream(memoryStream.ToArray());
                            this.UploadCloudDocument(document);
                        }
                        if (minioMode)
                        {
                            document.FileData = new MemoryStream(memoryStream.ToArray());
                            this.UploadMinio(document);
                        }
                        if (localSaveMode)
                        {
                            document.FileData = new MemoryStream(memoryStream.ToArray());
                            this.SaveDocument(document);
                        }
                    }
                    catch
                    {
                    }
                    if (singlewindow != null)
                    {
                        // The three single-window documents are fetched only if the single-window
                        // login above succeeded.
                        if (singlewindow.IsLogin)
                        {
                            //上传报关单备案数据和PDF
                            try
                            {
                                contents = singlewindow.GetHwsbBgdData((string)row["entryId"]);
                                data = System.Text.Encoding.UTF8.GetBytes(contents);
                                memoryStream = new MemoryStream();
                                memoryStream.Write(data, 0, data.Length);
                                memoryStream.Seek(0, SeekOrigin.Begin);

                                document.DocumentID = Guid.NewGuid().ToString("N");
                                document.DocumentName = (string)row["entryId"];
                                document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                document.DocumentType = CloudDocumentType.BgdHwsb;
                                document.FileName = (string)row["entryId"] + ".txt";
                                // This step passes memoryStream itself rather than a copy, sends
                                // it to the cloud service whatever the flags hold, and stores it
                                // nowhere else.
                                document.FileData = memoryStream;
                                this.UploadCloudDocument(document);
                                memoryStream.Close();

                            }
                            catch
                            { }

                            //上传报关单备案样式
                            try
                            {
                                // Same fan-out as the declaration PDF: one ToArray copy for each
                                // enabled destination.
                                memoryStream = this.GetMemoryStream(singlewindow.DownloadBgdPDF((string)row["entryId"]));
                                document.DocumentID = Guid.NewGuid().ToString("N");
                                document.DocumentName = (string)row["entryId"];
                                document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                document.DocumentType = CloudDocumentType.BgdHwsbPdf;
                                document.FileName = (string)row["entryId"] + ".pdf";
                                if (cloudMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
                                    this.UploadCloudDocument(document);
                                }
                                if (minioMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
                                    this.UploadMinio(document);
                                }
                                if (localSaveMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
                                    this.SaveDocument(document);
                                }
                            }
                            catch
                            {
                            }

                            //上传回执单
                            try
                            {
                                // The receipt PDF follows the same pattern and is saved locally
                                // under the Notice subfolder.
                                memoryStream = this.GetMemoryStream(singlewindow.DownloadNoticePDF((string)row["entryId"]));
                                document.DocumentID = Guid.NewGuid().ToString("N");
                                document.DocumentName = (string)row["entryId"];
                                document.DocumentDate = Convert.ToDateTime(row["iEDate"]);
                                document.DocumentType = CloudDocumentType.Notice;
                                document.FileName = (string)row["entryId"] + ".pdf";
                                if (cloudMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
                                    this.UploadCloudDocument(document);
                                }
                                if (minioMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
                                    this.UploadMinio(document);
                                }
                                if (localSaveMode)
                                {
                                    document.FileData = new MemoryStream(memoryStream.ToArray());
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
            catch (Exception ex)
            {
                // Reached only for errors outside the per-document blocks, such as bad dates,
                // missing configuration, a failed login or a card mismatch.
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion


        #region 事件函数

        /// <summary>
        /// Shows and activates the window when IsShow is true and hides it otherwise, flipping the
        /// flag each time.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.IsShow)
            {
                this.Show();
                this.Activate();
                this.IsShow = false;
            }
            else
            {
                this.Hide();
                this.IsShow = true;
            }
        }

        #region SmallMenu Click

        private void SetupMenuItem_Click(object sender, EventArgs e)
        {
            SetupForm form = new SetupForm((string)Server.GetConfiguration()["UserName"]);
            form.ShowDialog(this);
        }

        /// <summary>
        /// Close raises the form's closing events first, and Dispose then releases the form and its
        /// components, including the tray icon.
        /// </summary>
        private void QuitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
            this.Dispose();
        }

        #endregion

        #region QuickMenu Click

        /// <summary>
        /// Takes the last seven days up to today's midnight; for example, if today is day 10 of a
        /// month, the start is day 3 at 00:00 and the end is day 10 at 00:00.
        /// </summary>
        private void WeekMenuItem_Click(object sender, EventArgs e)
        {
            DateTime startDate = System.DateTime.Now.Date.AddDays(-1 * 7);
            DateTime endDate = System.DateTime.Now.Date;

            this.BgdDownload(startDate, endDate);
        }

        private void MonthMenuItem_Click(object sender, EventArgs e)
        {
            // AddMonths clamps to the end of a shorter month, so starting from the 31st after a
            // 30-day month gives the 30th.
            DateTime startDate = System.DateTime.Now.Date.AddMonths(-1 * 1);
            DateTime endDate = System.DateTime.Now.Date;

            this.BgdDownload(startDate, endDate);
        }

        /// <summary>
        /// Downloads only if the dialog returns OK, using the dates it exposes.
        /// </summary>
        private void CustomMenuItem_Click(object sender, EventArgs e)
        {
            BgdDownloadMiniForm form = new BgdDownloadMiniForm();
            if (form.ShowDialog() == DialogResult.OK)
                this.BgdDownload(form.StartDate, form.EndDate);

        }

        #endregion

        #region Button Click

        private void Button1_Click(object sender, EventArgs e)
        {
            this.ShowBgdBrowseForm();
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            this.ShowZyfpRzBrowseForm();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            this.ShowCloudDocumentBrowseForm();
        }

        /// <summary>
        /// The address comes from configuration; an empty value makes Process.Start throw, and
        /// nothing in this handler catches it.
        /// </summary>
        private void Button4_Click(object sender, EventArgs e)
        {
            OpenUrl((string)Server.GetConfiguration()["NorroTorWebPage"]);
        }

        private void Button5_Click(object sender, EventArgs e)
        {
            OpenUrl((string)Server.GetConfiguration()["ChinaPortWebPage"]);
        }

        private void BgdBrowseMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowBgdBrowseForm();
        }

        /// <summary>
        /// Each activation clears IsShow, so the next tray toggle hides the window. If the form is
        /// activated while fully transparent, it is hidden at once and made opaque for later shows,
        /// and IsShow is set so the next toggle shows it.
        /// </summary>
        private void MainForm_Activated(object sender, EventArgs e)
        {
            this.IsShow = false;
            if(this.Opacity == 0)
            {
                this.Hide();
                this.Opacity = 1;
                this.IsShow = true;
            }
        }



        #endregion

        /// <summary>
        /// Passes the bare host name to the shell through OpenUrl.
        /// </summary>
        private void hlcxToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenUrl("www.safe.gov.cn");
        }

        /// <summary>
        /// Shows the extra-functions menu at the click point, in coordinates relative to Button6.
        /// </summary>
        private void Button6_MouseClick(object sender, MouseEventArgs e)
        {
            OtherFunMenu.Show(Button6, e.X,e.Y);
        }

        private void UpdateSoftMenuItem_Click(object sender, EventArgs e)
        {
            UpdateSoft();
        }

        /// <summary>
        /// Opens the invoice checking platform's address through the shell.
        /// </summary>
        private void fpcyMenuItem_Click(object sender, EventArgs e)
        {
            OpenUrl("https://inv-veri.chinatax.gov.cn/");
        }

        /// <summary>
        /// All checks happen in ShowRunZeroBrowseForm, including the reg code rule for the two
        /// refused version types.
        /// </summary>
        private void RunZeroMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowRunZeroBrowseForm();
        }

        /// <summary>
        /// Uploads a fixed local file to a fixed MinIO endpoint and bucket through the same
        /// reflection path as UploadMinio. The button is created hidden, so this runs only if the
        /// button is made visible.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                string minio_endPoint = "minio-dev.example";
                string minio_accessKey = "<MINIO_ACCESS_KEY>";
                string minio_secretKey = "<MINIO_SECRET_KEY>";
                string minio_bucketName = "";
                string minio_objectName = "";
                minio_bucketName = "my-bucket";
                minio_objectName = "dll.zip";
                Stream inputStream = File.OpenRead("d:\\test\\dll.zip");

                string filePath = Application.StartupPath;
                if (!filePath.EndsWith("\\"))
                    filePath += "\\";
                if (!System.IO.File.Exists(filePath + "LocalFileService.dll"))
                    throw new Exception("文件存储组件加载失败！");

                //动态加载DLL
                Assembly fileServiceAssembly = Assembly.LoadFrom(filePath + "LocalFileService.dll");
                Type classType = fileServiceAssembly.GetType("LocalFileService.MinioFileUpload");
                MethodInfo methodUploadFile = classType.GetMethod("UploadFile",
                    new Type[] { typeof(string), typeof(string), typeof(Stream) });

                methodUploadFile.Invoke(
                    Activator.CreateInstance(classType, new object[] { minio_endPoint, minio_accessKey, minio_secretKey }),
                    new object[] { minio_bucketName, minio_objectName, inputStream });


                inputStream.Close();

            }
            catch (Exception ex)
            {
                // Invoke wraps errors from UploadFile, so the inner message is shown first and the
                // outer one after it.
                if (ex.InnerException != null)
                    MessageBox.Show(this, ex.InnerException.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
        }


        #endregion

        /// <summary>
        /// Opens the ledger form through ShowBgdTzBrowseForm, which does the login and version
        /// check.
        /// </summary>
        private void BgdTzMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowBgdTzBrowseForm();
        }

        /// <summary>
        /// Opens the filing form through ShowDzbaBrowseForm, which refuses the same two version
        /// types.
        /// </summary>
        private void DzbaMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowDzbaBrowseForm();
        }
    }
}
