using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using Xunit;

namespace TaxAssistant.Tests
{
    /// <summary>
    /// The vendor service stand-in, hosted once for all tests on port 8668 (which Server.GetWebPage keeps).
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly string db = Path.GetTempFileName();
        private readonly ServiceHost host;

        public ServiceFixture()
        {
            host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:8668/belsadexservice/Service.svc", db);
        }

        public void Dispose()
        {
            host.Close();
            File.Delete(db);
        }
    }

    /// <summary>
    /// Each test begins behind the licence check: the main window is made with the LoginResult a login would have
    /// given, and each job is run as the page runs it, by a link with '*' through webBrowser1_Navigating.
    /// Configuration.XML sits in the program's folder (the runner's), pointing at the stand-in.
    /// </summary>
    public class TaxAssistantTests : IClassFixture<ServiceFixture>, IDisposable
    {
        private readonly string dir = Application.StartupPath + "/";
        private MainWebForm main;
        private readonly List<Form> seen = new List<Form>();

        public TaxAssistantTests()
        {
            File.WriteAllText(dir + "Configuration.XML", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../016_TaxAssistant/Configuration.XML")).Replace(":8558/", ":8668/"));
        }

        public void Dispose()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--) Application.OpenForms[i].Dispose();
            // a closed dialog left to the finalizer throws there under Mono (its owner's layout), ending the run
            foreach (Form form in seen) form.Dispose();
            foreach (string path in new[] { dir + "data.mdb", dir + "temp", dir + "update.exe", dir + "updated" })
            {
                if (Directory.Exists(path)) Directory.Delete(path, true);
                else if (File.Exists(path)) File.Delete(path);
            }
        }

        /// <summary>
        /// The main window, made with what a login of the company would have given.
        /// </summary>
        private void Open(string regCode)
        {
            main = new MainWebForm(new LoginResult { RegCode = regCode, RegName = "测试企业", VersionType = VersionType.Normal, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) });
            main.Show();
        }

        /// <summary>
        /// Sends the page's link for the job to the main window. Each window it opens is recorded by title (a message
        /// box with its text, answered Yes), handed once to work and closed when the work is done.
        /// </summary>
        private List<string> Run(string job, Action<Form> work)
        {
            List<string> titles = new List<string>();
            List<Form> done = new List<Form>();
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form form = Application.OpenForms[i];
                    if (form == main || !form.Visible) continue;
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                    {
                        titles.Add(form.Text + ": " + text.GetValue(form));
                        form.DialogResult = DialogResult.Yes;
                    }
                    else if (!seen.Contains(form))
                    {
                        seen.Add(form);
                        titles.Add(form.Text);
                        // posted, so that the windows the work opens meet the next ticks (Mono does not tick a timer whose tick is running)
                        form.BeginInvoke(new MethodInvoker(delegate
                        {
                            if (work != null) work(form);
                            done.Add(form);
                        }));
                    }
                    else if (done.Contains(form)) form.Close();
                    break;
                }
            };
            timer.Start();
            try { Call(main, "webBrowser1_Navigating", main.Controls[0], new WebBrowserNavigatingEventArgs(new Uri("http://127.0.0.1/TaxAssistantDefault.aspx*" + job), "")); }
            finally { timer.Stop(); timer.Dispose(); }
            return titles;
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static List<string> Rows(Form form)
        {
            List<string> rows = new List<string>();
            foreach (ListViewItem item in Field<ListView>(form, "listView1").Items)
            {
                List<string> cells = new List<string>();
                foreach (ListViewItem.ListViewSubItem cell in item.SubItems) cells.Add(cell.Text);
                rows.Add(string.Join(" | ", cells.ToArray()));
            }
            return rows;
        }

        private static void Upload(string cpcode, string bsm, CloudDocumentType type, string fileName, string contents)
        {
            CloudDocumentMessage document = new CloudDocumentMessage { Bsm = bsm, ContractNo = "HT" + bsm, Cpcode = cpcode, DocumentDate = new DateTime(2024, 3, 5),
                DocumentID = "", DocumentName = bsm, DocumentType = type, FileName = fileName, Nsrsbh = "", FileData = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(contents)) };
            new Server(cpcode).UploadCloudDocument(document);
        }

        [Fact]
        public void SwitchCompany_LoginFormShowsTheServicesRefusalAndKeepsTheCompany()
        {
            Open("3301960101");
            List<string> titles = Run("切换企业", delegate (Form form)
            {
                Field<TextBox>(form, "cpcodeTextBox").Text = "3301960102";
                Field<TextBox>(form, "passwordTextBox").Text = "123456";
                Call(form, "EnterButton_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "易特助手 - 企业登录", "错误: " + BelsadexServiceStandIn.Service.Refused }, titles.ToArray());
            Assert.Equal("易特助手【当前用户信息：测试企业(3301960101)】", main.Text);
        }

        [Fact]
        public void ChangePassword_SavesTheCompanysNewPasswordOnTheService()
        {
            Open("3301960101");
            List<string> titles = Run("修改密码", delegate (Form form)
            {
                Field<TextBox>(form, "passwordTextBox").Text = "新密码2024";
                Field<TextBox>(form, "confirmTextBox").Text = "新密码2024";
                Call(form, "okButton_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "修改密码【3301960101】", "提示: 密码修改成功！" }, titles.ToArray());
            DataRow user = BelsadexServiceStandIn.Service.Db.Select("user", new Dictionary<string, object> { { "regCode", "3301960101" } }, null, null).Rows[0];
            Assert.Equal("新密码2024", new JalteRel.Security.CryptographyString(Convert.FromBase64String(Server.strKey), Convert.FromBase64String(Server.strIV)).DecryptString((string)user["password"]));
        }

        [Fact]
        public void BgdBrowse_ListsTheCompanysDeclarationPdfs()
        {
            Open("3301960101");
            Upload("3301960101", "530120240000000011", CloudDocumentType.BgdPdf, "530120240000000011.pdf", "%PDF-1.4");
            Upload("3301960101", "530120240000000011", CloudDocumentType.Notice, "530120240000000011N.pdf", "%PDF-1.4");
            List<string> rows = null;
            List<string> titles = Run("报关单管理", delegate (Form form) { Call(form, "RunFunction", "刷新"); rows = Rows(form); });
            Assert.Equal(new[] { "报关单管理" }, titles.ToArray());
            Assert.StartsWith("530120240000000011 | HT530120240000000011 | 2024-03-05 | 530120240000000011.pdf | 8B | ", Assert.Single(rows));
        }

        [Fact]
        public void BgdBrowse_OpensADeclarationPdfFromTemp()
        {
            Open("3301960107");
            Upload("3301960107", "530120240000000031", CloudDocumentType.BgdPdf, "530120240000000031.pdf", "%PDF-1.4 31");
            List<string> titles = Run("报关单管理", delegate (Form form)
            {
                Call(form, "RunFunction", "刷新");
                Field<ListView>(form, "listView1").Items[0].Selected = true;
                Call(form, "listView1_DoubleClick", null, EventArgs.Empty);
            });
            // the file is handed to the program that opens its kind, which this machine lacks (Mono: "Access denied")
            Assert.Equal(new[] { "报关单管理", "错误: Access denied" }, titles.ToArray());
            Assert.Equal("%PDF-1.4 31", File.ReadAllText(dir + "temp/530120240000000031.pdf"));
        }

        [Fact]
        public void BgdBrowse_DownloadLogsInToTheEportWithTheStoredCardPassword()
        {
            Open("3301960107");
            Run("系统设置", delegate (Form form)
            {
                Field<TextBox>(form, "ChinaPortCAPassword").Text = "88888888";
                Call(form, "button3_Click", null, EventArgs.Empty);
            });
            // the e-port is a host this machine lacks: its requests go to a proxy here, which reads the first and hangs up
            TcpListener eport = new TcpListener(IPAddress.Loopback, 0);
            eport.Start();
            string request = null;
            System.Threading.Tasks.Task.Run(delegate
            {
                using (TcpClient client = eport.AcceptTcpClient()) request = new StreamReader(client.GetStream()).ReadLine();
            });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)eport.LocalEndpoint).Port + "/", true);
            List<string> titles;
            try
            {
                titles = Run("报关单管理", delegate (Form form)
                {
                    if (form is BgdBrowseForm) Call(form, "RunFunction", "下载");
                    else if (form is BgdDownloadMiniForm) Field<Button>(form, "okButton").PerformClick();
                    // the wait window stays until the job ends
                    else while (form.Visible && !form.IsDisposed) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
                });
            }
            finally { WebRequest.DefaultWebProxy = proxy; eport.Stop(); }
            // the login's first request left for the e-port (its failure comes back wrapped by Mono's Control.Invoke)
            Assert.Equal(new[] { "报关单管理", "报关单数据下载" }, titles.GetRange(0, 2).ToArray());
            Assert.Equal("CONNECT app.singlewindow.cn:443 HTTP/1.1", request);
        }

        [Fact]
        public void Dzba_ListsTheDeclaredBatchesFilesOneAndShowsAMonthsFilingDocuments()
        {
            DataTable tssb = new DataTable("tssb");
            foreach (string column in new[] { "cpcode", "bsm", "sb_ym", "sb_pc", "htxy_no", "inv_no" }) tssb.Columns.Add(column);
            tssb.Rows.Add("3301960103", "B1", "202403", "001", "HT1", "INV1");
            tssb.Rows.Add("3301960103", "B2", "202403", "001", "HT2", "INV2");
            tssb.Rows.Add("3301960103", "B3", "202404", "001", "HT3", "INV3");
            new Server("3301960103").UploadDBData("tssb", tssb);
            Open("3301960103");

            List<string> before = null, after = null;
            Assert.Equal(new[] { "单证备案管理" }, Run("单证备案", delegate (Form form)
            {
                before = Rows(form);
                Field<ListView>(form, "listView1").Items[0].Checked = true;
                Call(form, "RunFunction", "备案");
                after = Rows(form);
            }).ToArray());
            Assert.Equal(new[] { "202403 | 001 | 2 | 未备案", "202404 | 001 | 1 | 未备案" }, before.ToArray());
            Assert.Equal(new[] { "202403 | 001 | 2 | 已备案", "202404 | 001 | 1 | 未备案" }, after.ToArray());

            List<string> month = null, documents = null;
            List<string> titles = Run("单证备案=202403001", delegate (Form form)
            {
                if (form is DzbaBrowseForm)
                {
                    month = Rows(form);
                    Field<ListView>(form, "listView1").Items[0].Selected = true;
                    Call(form, "RunFunction", "备案单证");
                }
                else documents = Rows(form);
            });
            Assert.Equal(new[] { "单证备案管理(202403-001)", "备案单证(202403-001)" }, titles.ToArray());
            Assert.Equal(new[] { "202403 | 001 | 2 | 已备案" }, month.ToArray());
            Assert.Equal(2, documents.Count);
            Assert.Contains("HT2", documents[1]);
        }

        [Fact]
        public void CloudDocuments_ListsOpensAndDeletesTheCompanysDocuments()
        {
            Upload("3301960104", "530120240000000021", CloudDocumentType.BgdPdf, "530120240000000021.pdf", "%PDF-1.4 21");
            Upload("3301960104", "530120240000000022", CloudDocumentType.BgConsignContract, "530120240000000022.pdf", "%PDF-1.4 22");
            Open("3301960104");

            List<string> before = null, after = null;
            List<string> titles = Run("云单证管理", delegate (Form form)
            {
                before = Rows(form);
                ListView list = Field<ListView>(form, "listView1");
                list.Items[0].Selected = true;
                Call(form, "RunFunction", "打开");
                list.Items[1].Selected = true;
                Call(form, "RunFunction", "删除");
                after = Rows(form);
            });
            // the file is handed to the program that opens its kind, which this machine lacks (Mono: "Access denied")
            Assert.Equal(new[] { "云单证管理", "错误: Access denied", "询问: 确定要删除？" }, titles.ToArray());
            Assert.Equal(2, before.Count);
            Assert.StartsWith("530120240000000021 | 报关单 | HT530120240000000021 | 2024-03-05 | 530120240000000021.pdf | 11 | ", before[0]);
            Assert.StartsWith("530120240000000022 | 委托报关协议 | ", before[1]);
            Assert.Equal("%PDF-1.4 21", File.ReadAllText(dir + "temp/530120240000000021.pdf"));
            Assert.Equal(before[0], Assert.Single(after));
        }

        [Fact]
        public void BgdTz_ListsTheLedgerAndEditsARowInTheLedgerDialog()
        {
            Open("3301960101");
            Server server = new Server("3301960101");
            DataTable property = server.CreateBgdPropertyTable();
            property.Rows.Add("3301960101", "B9", new DateTime(2024, 3, 31), "WT9", "INV9", "", 7.1, 7.1, "");
            server.SaveBgdProperty(property);
            DataTable lines = server.CreateBgdTzTable();
            lines.Rows.Add("3301960101", "B9", "530120240000000099001", new DateTime(2024, 3, 5), "8517120010", "HT9", "502", 1000.0, 1000.0, "", "", "", "202403001", 1);
            server.UploadBgdTz(lines);

            List<string> before = null, after = null;
            List<string> titles = Run("报关单台账", delegate (Form form)
            {
                if (form is BgdTzBrowseForm)
                {
                    before = Rows(form);
                    Field<ListView>(form, "listView1").Items[0].Selected = true;
                    Call(form, "RunFunction", "修改");
                    after = Rows(form);
                }
                else
                {
                    Field<TextBox>(form, "inv_no").Text = "INV9-2";
                    Call(form, "button1_Click", null, EventArgs.Empty);
                }
            });
            Assert.Equal(new[] { "出口退税台账管理", "报关单台账维护", "提示: 报关单台账数据修改成功！" }, titles.ToArray());
            Assert.Equal(new[] { "B9 | 530120240000000099 | 2024-03-05 | HT9 | INV9 | WT9 |  | 7.1 | 7.1 | " }, before.ToArray());
            Assert.Equal(new[] { "B9 | 530120240000000099 | 2024-03-05 | HT9 | INV9-2 | WT9 |  | 7.1 | 7.1 | " }, after.ToArray());
        }

        [Fact]
        public void Setup_SavesTheSettingsIntoConfigurationXml()
        {
            Open("3301960105");
            List<string> titles = Run("系统设置", delegate (Form form)
            {
                Field<TextBox>(form, "QyxxNsrmc").Text = "杭州出口有限公司";
                Field<TextBox>(form, "CAPassword").Text = "88888888";
                Call(form, "button3_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "系统配置" }, titles.ToArray());
            Assert.Contains("<Property Name=\"QyxxNsrmc\" Value=\"杭州出口有限公司\" />", File.ReadAllText(dir + "Configuration.XML"));
            Assert.Equal("88888888", Server.GetConfiguration()["CAPassword"]);
        }

        [Fact]
        public void Setup_CloudSettingsOfANewCompanyLoadAndTheFirstSaveStoresThemOnTheService()
        {
            Open("3301960107");
            List<string> titles = Run("系统设置", delegate (Form form)
            {
                Field<CheckBox>(form, "ConfigMode").Checked = true;
                Call(form, "button9_Click", null, EventArgs.Empty);
                Field<TextBox>(form, "QyxxNsrmc").Text = "宁波出口有限公司";
                Call(form, "button3_Click", null, EventArgs.Empty);
            });
            Assert.Equal(new[] { "系统配置" }, titles.ToArray());
            DataRow cloud = new Server("3301960107").GetCloudConfiguration();
            Assert.Equal(new object[] { "宁波出口有限公司", "1" }, new[] { cloud["FpNsrmc"], cloud["ConfigMode"] });
        }

        [Fact]
        public void ZyfpAuthentication_QueriesTheInvoicePlatformWithTheCompanysDevicePassword()
        {
            File.WriteAllText(dir + "Configuration.XML", File.ReadAllText(dir + "Configuration.XML").Replace("\"ZyfpWebPage\" Value=\"\"", "\"ZyfpWebPage\" Value=\"http://127.0.0.1:8669/\""));
            Open("3301960106");
            List<string> titles = Run("发票认证", delegate (Form form)
            {
                ToolStrip bar = Field<ToolStrip>(form, "toolStrip1");
                foreach (ToolStripItem item in bar.Items)
                    if (item.Text == "查询可勾选发票") Call(form, "toolStrip1_ItemClicked", bar, new ToolStripItemClickedEventArgs(item));
            });
            // the platform is a host this machine lacks: the query goes to the configured address and stops there
            Assert.Equal(new[] { "增值税专用发票认证", "错误: Error: ConnectFailure (Connection refused)" }, titles.ToArray());
        }

        [Fact]
        public void UpdateAndQuit_StartUpdateExeAndCloseTheWindowOnceConfirmed()
        {
            Open("3301960101");
            File.WriteAllText(dir + "update.exe", "#!/bin/sh\ntouch \"$(dirname \"$0\")/updated\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + dir + "update.exe").WaitForExit();
            Assert.Empty(Run("软件升级", null));
            for (int i = 0; i < 50 && !File.Exists(dir + "updated"); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(dir + "updated"));

            Assert.Equal(new[] { "询问: 确定要退出系统？" }, Run("退出系统", null).ToArray());
            Assert.False(main.Visible);
        }
    }
}
