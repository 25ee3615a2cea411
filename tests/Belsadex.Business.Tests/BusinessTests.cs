// Tests of Belsadex.Business (003) on the Access stand-in (local database), the vendor-service stand-in (hosted
// here, with its cloud download page taken as the HTTP proxy, as a run does) and the Excel stand-in, whose
// printer writes each printout into the folder App.config names. Configuration.XML sits in
// Application.StartupPath (the runner's folder); it is restored after.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Belsadex.Business;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;
using JalteRel.Data;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

public class LocalServer : IDisposable
{
    public const string Cpcode = "3301960001";
    public readonly Server Server;
    public readonly Database Db;
    private readonly string configFile = Path.Combine(Application.StartupPath, "Configuration.XML");
    private readonly string savedConfig;
    private readonly System.ServiceModel.ServiceHost host;
    private readonly HttpListener cloud;

    public LocalServer()
    {
        savedConfig = File.Exists(configFile) ? File.ReadAllText(configFile) : null;
        string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "business.db"), serviceDb = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "business-service.db");
        File.Delete(dbFile);
        File.Delete(serviceDb);
        DataRow row = Server.CreateConfigurationTable().NewRow();
        row["DatabaseProviderName"] = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn";
        row["Database"] = dbFile;
        row["WebPage"] = "127.0.0.1:8558/belsadexservice";
        Server.SaveConfiguration(row);

        host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:8558/belsadexservice/Service.svc", serviceDb);
        cloud = BelsadexServiceStandIn.CloudPage.Start("http://*:8559/");
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8559/", true);
        Server = new Server(Cpcode);
        Db = (Database)typeof(Server).GetField("db", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);

        Exec("insert into tdcode(code, name) values(@p0, @p1)", "0110", "一般贸易");
        Exec("insert into gbcode(code, name) values(@p0, @p1)", "110", "香港");
        // the schema holds USD (502)
        Exec("insert into bicode_sub(cpcode, sb_ym, code, hl) values(@p0, @p1, @p2, @p3)", Cpcode, "202403", "502", 710.5);
    }

    public void Exec(string sql, params object[] values)
    {
        var ps = new System.Data.Common.DbParameter[values.Length];
        for (int i = 0; i < values.Length; i++) ps[i] = Db.CreateParameter("@p" + i, values[i]);
        Db.ExecuteCommand(Db.CreateCommand(CommandType.Text, sql, ps));
    }

    public void Dispose()
    {
        cloud.Stop();
        host.Close();
        if (savedConfig != null) File.WriteAllText(configFile, savedConfig);
        else File.Delete(configFile);
    }
}

public class BusinessTests : IClassFixture<LocalServer>
{
    private readonly LocalServer local;

    public BusinessTests(LocalServer local)
    {
        this.local = local;
    }

    /// <summary>
    /// A declaration as the e-port gives it (what BgdDownloadForm uploads as the cloud document of its data):
    /// goods lines of 10 pieces each, in USD, FOB.
    /// </summary>
    private void UploadDeclaration(string bsm, string date, params double[] amounts)
    {
        JObject head = new JObject
        {
            ["entryId"] = bsm, ["preEntryId"] = "", ["iEDate"] = date, ["dDate"] = date, ["iePort"] = "杭州海关", ["contrNo"] = "HT-" + bsm.Substring(12),
            ["tradeCo"] = LocalServer.Cpcode, ["tradeName"] = "测试企业", ["ownerCode"] = LocalServer.Cpcode, ["ownerName"] = "测试企业", ["agentCode"] = "3301980001",
            ["agentName"] = "报关行", ["districtCode"] = "杭州", ["tradeCountry"] = "香港", ["tradeMode"] = "一般贸易", ["destinatePort"] = "香港", ["transMode"] = "FOB",
            ["feeRate"] = "0", ["insurRate"] = "0", ["otherRate"] = "0",
        };
        JArray goods = new JArray(amounts.Select((a, i) => new JObject
        {
            ["codeT"] = "85171200" + i.ToString("00"), ["gName"] = "手机" + (i + 1), ["gQty"] = "10", ["gUnit"] = "台", ["originCountry"] = "中国", ["tradeCurr"] = "美元",
            ["declTotal"] = a.ToString(), ["usdPrice"] = a.ToString(),
        }));
        byte[] data = Encoding.UTF8.GetBytes(new JObject { ["cardHeadVo"] = head, ["cardList"] = goods }.ToString());
        local.Server.UploadCloudDocument(new CloudDocumentMessage { Cpcode = LocalServer.Cpcode, Bsm = bsm, DocumentID = Guid.NewGuid().ToString("N"), DocumentName = bsm, Nsrsbh = "",
            ContractNo = "HT-" + bsm.Substring(12), DocumentDate = DateTime.ParseExact(date, "yyyyMMdd", null), DocumentType = CloudDocumentType.Bgd, FileName = bsm + ".txt", FileData = new MemoryStream(data) });
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// Runs the action while a timer records the text of each message box it opens and closes it on the next tick.
    /// </summary>
    private static List<string> Answering(Action action)
    {
        return Answering(action, false);
    }

    /// <summary>
    /// As Answering; with workers, the action runs with the UI thread's context of a WinForms program, on which
    /// the screens' background workers report back.
    /// </summary>
    private static List<string> Answering(Action action, bool workers)
    {
        System.Threading.SynchronizationContext plain = System.Threading.SynchronizationContext.Current;
        if (workers) System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        List<string> texts = new List<string>();
        Form seen = null;
        Timer timer = new Timer { Interval = 300 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text == null || !form.Visible) continue;
                if (form == seen) form.Close();
                else texts.Add((string)text.GetValue(seen = form));
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); System.Threading.SynchronizationContext.SetSynchronizationContext(plain); }
        return texts;
    }

    /// <summary>
    /// The ledger dialog (报关单台账维护) of a declaration whose ledger 011's upload and the header save made: it shows
    /// them, the user edits the invoice number and a line's certificate number and flag, and Save stores both, as
    /// GetAllBgdTz reads back.
    /// </summary>
    [Fact]
    public void BgdTzEditFormSavesTheLedgerThatGetAllBgdTzReadsBack()
    {
        const string bsm = "330120240000777001";
        DataTable header = local.Server.CreateBgdPropertyTable();
        header.Rows.Add(LocalServer.Cpcode, bsm, new DateTime(2024, 3, 31), "WT1", "", "", 7.1, 1.0, "");
        local.Server.SaveBgdProperty(header);
        DataTable lines = local.Server.CreateBgdTzTable();
        foreach (string n in new[] { "001", "002" })
        {
            DataRow line = lines.Rows.Add(LocalServer.Cpcode, bsm, bsm + n, new DateTime(2024, 3, 15), "8517120000", "HT-1", "502", 600.0, 600.0, LocalServer.Cpcode, LocalServer.Cpcode);
            line["dlzm_no"] = "";
            line["sb_ym_no"] = "";
            line["sb_flag"] = 0;
        }
        local.Server.UploadBgdTz(lines);

        BgdTzEditForm form = new BgdTzEditForm(LocalServer.Cpcode, bsm);
        form.Show();
        Assert.Equal("WT1", Field<TextBox>(form, "bgwt_no").Text);
        ListView table = Field<ListView>(form, "BgdTable");
        Assert.Equal(new[] { "001", "002" }, table.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        Field<TextBox>(form, "inv_no").Text = "00012345";
        table.Items[1].Selected = true;
        typeof(BgdTzEditForm).GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 1);
        typeof(BgdTzEditForm).GetMethod("ShowControl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        Field<TextBox>(form, "dlzm_no").Text = "DL2024000001";
        typeof(BgdTzEditForm).GetField("ColIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, 2);
        typeof(BgdTzEditForm).GetMethod("ShowControl", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        Field<JalteRel.WinForm.ComboBox>(form, "sb_flag").SelectedIndex = 2;

        List<string> said = Answering(Field<Button>(form, "button1").PerformClick);

        Assert.Equal(new[] { "报关单台账数据修改成功！" }, said.ToArray());
        Assert.Equal(DialogResult.OK, form.DialogResult);
        form.Dispose();
        DataSet saved = local.Server.GetAllBgdTz(LocalServer.Cpcode, "jk_bgd.bsm='" + bsm + "'");
        Assert.Equal("00012345", (string)saved.Tables[0].Rows[0]["inv_no"]);
        Assert.Equal("WT1", (string)saved.Tables[0].Rows[0]["bgwt_no"]);
        DataRow[] savedLines = saved.Tables[1].Select("", "bgd_no");
        Assert.Equal(new object[] { "", 0 }, new[] { savedLines[0]["dlzm_no"], savedLines[0]["sb_flag"] });
        Assert.Equal(new object[] { "DL2024000001", 1 }, new[] { savedLines[1]["dlzm_no"], savedLines[1]["sb_flag"] });
    }

    /// <summary>
    /// 报关单打印 in Excel form: each checked declaration, read from the cloud, fills the bgdreport template and is
    /// printed, eight goods lines a sheet with the item numbers running on; the printed list is cleared.
    /// </summary>
    [Fact]
    public void PrintBgdFormPrintsEachDeclarationOnTheBgdreportTemplate()
    {
        UploadDeclaration("330120240000888001", "20240315", 600);
        UploadDeclaration("330120240000888002", "20240316", 100, 101, 102, 103, 104, 105, 106, 107, 108);
        string printed = Path.GetFullPath("printed");
        if (Directory.Exists(printed)) Directory.Delete(printed, true);
        ListView list = new ListView();
        DataTable bgd = new DataTable();
        bgd.Columns.Add("bsm");
        bgd.Columns.Add("lj_date", typeof(DateTime));
        bgd.Columns.Add("ht_no");
        foreach (DataRow row in new[] { bgd.Rows.Add("330120240000888001", new DateTime(2024, 3, 15), "HT-888001"), bgd.Rows.Add("330120240000888002", new DateTime(2024, 3, 16), "HT-888002") })
            list.Items.Add(new ListViewItem((string)row["bsm"]) { Tag = row, Checked = true });

        PrintBgdForm form = new PrintBgdForm(LocalServer.Cpcode, list, "", "", "");
        form.Show();
        Field<ToolStripComboBox>(form, "FileTypeName").SelectedIndex = 0;
        Field<ToolStripButton>(form, "PrintButton").PerformClick();

        ListView shown = Field<ListView>(form, "listView1");
        Assert.All(shown.Items.Cast<ListViewItem>(), i => Assert.Equal(new object[] { false, "" }, new object[] { i.Checked, i.SubItems[3].Text }));
        form.Dispose();
        ISheet[] sheets = Directory.GetFiles(printed).OrderBy(f => f).Select(f => { using (FileStream fs = File.OpenRead(f)) return new HSSFWorkbook(fs).GetSheetAt(0); }).ToArray();
        Assert.Equal(3, sheets.Length);
        Func<ISheet, int, int, string> cell = (s, r, c) => s.GetRow(r)?.GetCell(c)?.ToString() ?? "";
        Assert.Equal(new[] { "330120240000888001", "测试企业", "(0110)", "一般贸易", "HT-888001", "1", "8517120000", "600", "USD" },
            new[] { cell(sheets[0], 1, 7), cell(sheets[0], 5, 0), cell(sheets[0], 6, 4), cell(sheets[0], 7, 3), cell(sheets[0], 13, 0), cell(sheets[0], 20, 0), cell(sheets[0], 20, 1), cell(sheets[0], 20, 7), cell(sheets[0], 20, 8) });
        Assert.Equal(new[] { "330120240000888002", "8", "107" }, new[] { cell(sheets[1], 1, 7), cell(sheets[1], 41, 0), cell(sheets[1], 41, 7) });
        Assert.Equal(new[] { "330120240000888002", "9", "108", "" }, new[] { cell(sheets[2], 1, 7), cell(sheets[2], 20, 0), cell(sheets[2], 20, 7), cell(sheets[2], 23, 0) });
    }

    /// <summary>
    /// 报关单数据下载 from the cloud server's documents (批量数据下载 / 云端服务器数据): the declarations uploaded in the
    /// date range are read from the cloud page and saved into the local database.
    /// </summary>
    [Fact]
    public void BgdDownloadFormSavesTheCloudDeclarationsOfTheRangeLocally()
    {
        DataTable cpinfo = new DataTable("cpinfo");
        cpinfo.Columns.Add("cpcode");
        cpinfo.Columns.Add("OldCpcode");
        cpinfo.Rows.Add(LocalServer.Cpcode, "");
        local.Server.SaveTssbCpinfo(cpinfo);
        UploadDeclaration("330120240000999001", "20240310", 600, 400);
        UploadDeclaration("330120240000999002", "20240420", 500);

        BgdDownloadForm form = new BgdDownloadForm(LocalServer.Cpcode, "", "", "");
        form.Show();
        Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
        Field<TabControl>(form, "tabControl3").SelectedIndex = 1;
        Field<RadioButton>(form, "DataSourceRadio2").Checked = true;
        Field<DateTimePicker>(form, "GSStartDate").Value = new DateTime(2024, 3, 1);
        Field<DateTimePicker>(form, "GSEndDate").Value = new DateTime(2024, 3, 31);
        List<string> said = Answering(Field<Button>(form, "downloadbutton").PerformClick, true);

        Assert.Equal(new[] { "报关单信息下载成功！" }, said.Select(t => t.Substring(0, Math.Min(t.Length, 400))).ToArray());
        form.Dispose();
        DataRow[] lines = local.Server.GetBgdMX("330120240000999001").Select("", "bgd_no");
        Assert.Equal(new[] { "000999001001", "000999001002" }, lines.Select(r => (string)r["bgd_no"]).ToArray());
        Assert.Equal(new[] { 600d, 400d }, lines.Select(r => Convert.ToDouble(r["yb_amt"])).ToArray());
        Assert.Empty(local.Server.GetBgdMX("330120240000999002").Rows);
    }

    /// <summary>
    /// The same download with cross-thread checks on (as under a debugger): the worker changes the list and the tab
    /// on the window's thread, so the download still succeeds.
    /// </summary>
    [Fact]
    public void BgdDownloadFormChangesItsListOnTheWindowsThread()
    {
        Control.CheckForIllegalCrossThreadCalls = true;
        try { BgdDownloadFormSavesTheCloudDeclarationsOfTheRangeLocally(); }
        finally { Control.CheckForIllegalCrossThreadCalls = false; }
    }

    /// <summary>
    /// 报关单相关文档补充下载 lists each declaration among the cloud documents with a mark for each kind already there,
    /// whichever screen's name for the kind uploaded it.
    /// </summary>
    [Fact]
    public void BgdDownloadFullFormMarksTheDocumentsEachDeclarationHas()
    {
        foreach (var doc in new[] { ("330120240000666001", CloudDocumentType.BgdData), ("330120240000666001", CloudDocumentType.PDF), ("330120240000666001", CloudDocumentType.NoticePdf),
            ("330120240000666002", CloudDocumentType.WinXml), ("330120240000666002", CloudDocumentType.HorizontalVisionBgdPdf), ("330120240000666002", CloudDocumentType.委托报关协议) })
            local.Server.UploadCloudDocument(new CloudDocumentMessage { Cpcode = LocalServer.Cpcode, Bsm = doc.Item1, DocumentID = Guid.NewGuid().ToString("N"), DocumentName = doc.Item1,
                ContractNo = "HT-" + doc.Item1.Substring(15), Nsrsbh = "", DocumentDate = new DateTime(2024, 5, 6), DocumentType = doc.Item2, FileName = doc.Item1 + ".pdf", FileData = new MemoryStream(new byte[] { 1 }) });

        BgdDownloadFullForm form = new BgdDownloadFullForm(LocalServer.Cpcode, "");
        form.Show();
        List<string> said = Answering(Field<ToolStripButton>(form, "RefreshButton").PerformClick, true);

        Assert.Empty(said);
        ListView list = Field<ListView>(form, "listView1");
        string[][] rows = list.Items.Cast<ListViewItem>().Where(i => i.Text.StartsWith("330120240000666")).Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(8).Select(s => s.Text).ToArray()).ToArray();
        form.Dispose();
        // bsm, contract, data, horizontal data, declaration PDF, consignment contract, release notice, horizontal PDF
        Assert.Equal(new[] { "330120240000666001", "HT-001", "√", "", "√", "", "√", "" }, rows[0]);
        Assert.Equal(new[] { "330120240000666002", "HT-002", "", "√", "", "√", "", "√" }, rows[1]);
    }

    /// <summary>
    /// 增值税发票数据下载 from the tax digital account (its session saved by an earlier login): the invoices are saved,
    /// and a zero-tax ordinary invoice whose note names a declaration becomes that declaration's invoice in the ledger;
    /// an invoice with tax is not linked.
    /// </summary>
    [Fact]
    public void ZzsfpDownloadFormLinksAZeroTaxInvoiceToTheDeclarationItsNoteNames()
    {
        const string shxy = "91330100MA2BBBBB1Y";
        DataTable cpinfo = new DataTable("cpinfo");
        cpinfo.Columns.Add("cpcode");
        cpinfo.Columns.Add("OldCpcode");
        cpinfo.Columns.Add("shxy_no");
        cpinfo.Rows.Add(LocalServer.Cpcode, "", shxy);
        local.Server.SaveTssbCpinfo(cpinfo);
        local.Server.SaveTssbCookieHeader("SSO_TOKEN=abc", TssbCookieType.Zzsfpcy3_0);
        DataTable header = local.Server.CreateBgdPropertyTable();
        header.Rows.Add(LocalServer.Cpcode, "330120240000555001", new DateTime(2024, 3, 31), "WT5", "", "", 7.1, 1.0, "");
        local.Server.SaveBgdProperty(header);
        string[] invoices =
        {
            "{\"Fphm\":\"24332000000000000082\",\"Kprq\":\"2024-03-07 16:00:00\",\"Hjje\":900.00,\"Hjse\":0,\"Jshj\":900.00,\"Fppzdm\":\"82\",\"Fpztdm\":\"01\",\"Bz\":\"出口报关单号330120240000555001\"}",
            "{\"Fphm\":\"24332000000000000081\",\"Kprq\":\"2024-03-08 10:00:00\",\"Hjje\":1000.00,\"Hjse\":130.00,\"Jshj\":1130.00,\"Fppzdm\":\"81\",\"Fpztdm\":\"01\",\"Bz\":\"330120240000555002\"}",
        };
        HttpListener platform = new HttpListener();
        string address = "http://127.0.0.1:" + new Random().Next(20000, 30000) + "/";
        platform.Prefixes.Add(address);
        platform.Start();
        new System.Threading.Thread(() =>
        {
            while (platform.IsListening)
            {
                HttpListenerContext context;
                try { context = platform.GetContext(); } catch { return; }
                string body = !(context.Request.Headers["Cookie"] ?? "").Contains("SSO_TOKEN=abc") ? "{\"msg\":\"登录信息失效\"}"
                    : context.Request.Url.AbsolutePath.EndsWith("/queryNsrxx") ? "{\"Response\":{\"Data\":{\"Nsrsbh\":\"" + shxy + "\"}}}"
                    : "{\"Response\":{\"Data\":{\"Total\":2,\"List\":[" + string.Join(",", invoices) + "]}}}";
                byte[] data = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        DataRow config = Server.GetConfiguration();
        config["DpptWebPage"] = address;
        Server.SaveConfiguration(config);

        ZzsfpDownloadForm form = new ZzsfpDownloadForm(LocalServer.Cpcode, "13800000000", "secret");
        form.Show();
        Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
        Field<CheckBox>(form, "zyfpCheck").Checked = true;
        Field<DateTimePicker>(form, "DpptStartDate").Value = new DateTime(2024, 3, 1);
        Field<DateTimePicker>(form, "DpptEndDate").Value = new DateTime(2024, 3, 31);
        List<string> said = Answering(Field<Button>(form, "downloadbutton").PerformClick, true);
        platform.Close();

        Assert.Equal(new[] { "增值税发票信息下载成功！" }, said.ToArray());
        form.Dispose();
        DataRow linked = local.Server.GetAllBgdTz(LocalServer.Cpcode, "jk_bgd.bsm='330120240000555001'").Tables[0].Rows[0];
        Assert.Equal(new object[] { "24332000000000000082", new DateTime(2024, 3, 7, 16, 0, 0), "WT5" }, new[] { linked["inv_no"], Convert.ToDateTime(linked["jxs_date"]), linked["bgwt_no"] });
        Assert.Empty(local.Server.GetAllBgdTz(LocalServer.Cpcode, "jk_bgd.bsm='330120240000555002'").Tables[0].Rows);
    }

    /// <summary>
    /// 企业信息维护 (QyxxEditForm, a library screen): a company saved with its 办税员 account, opened again on its row of
    /// GetAllQyxx as its callers open it, shows that account with the rest.
    /// </summary>
    [Fact]
    public void QyxxEditFormReopensASavedCompanyWithItsBsyAccount()
    {
        LoginResult login = new LoginResult { RegCode = LocalServer.Cpcode, RegName = "测试企业", VersionType = VersionType.Agent, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
        QyxxEditForm form = new QyxxEditForm(login);
        form.Show();
        Field<TextBox>(form, "cpcode").Text = "3301961031";
        Field<TextBox>(form, "bsy").Text = "张三";
        Field<TextBox>(form, "BsyUserName").Text = "13800000001";
        Field<TextBox>(form, "BsyPassword").Text = "bsy-secret";
        Assert.Equal(new[] { "企业信息保存成功！" }, Answering(Field<Button>(form, "button1").PerformClick).ToArray());
        form.Dispose();

        DataRow row = local.Server.GetAllQyxx("regdlinfo.cpcode='3301961031'").Rows[0];
        Assert.Empty(Answering(() => form = new QyxxEditForm(login, row)));
        Assert.Equal(new[] { "3301961031", "张三", "13800000001", "bsy-secret" },
            new[] { "cpcode", "bsy", "BsyUserName", "BsyPassword" }.Select(n => Field<TextBox>(form, n).Text).ToArray());
        form.Dispose();
    }

    /// <summary>
    /// 保存并添加 in 企业信息维护 clears the screen for the next company: the company entered next is saved without the
    /// first one's 办税员, contacts and e-port account.
    /// </summary>
    [Fact]
    public void QyxxEditFormSaveAndAddStartsTheNextCompanyEmpty()
    {
        LoginResult login = new LoginResult { RegCode = LocalServer.Cpcode, RegName = "测试企业", VersionType = VersionType.Agent, Version = "", ErrorMessage = "", ServerDate = DateTime.Today, EndDate = DateTime.Today.AddYears(1) };
        QyxxEditForm form = new QyxxEditForm(login);
        form.Show();
        Field<TextBox>(form, "cpcode").Text = "3301961041";
        Field<TextBox>(form, "bsy").Text = "李四";
        Field<TextBox>(form, "bsy_mobile").Text = "13900000002";
        Field<TextBox>(form, "ChinaPortUserName").Text = "port-user";
        Field<TextBox>(form, "ChinaPortPassword").Text = "port-secret";
        Assert.Equal(new[] { "企业信息保存成功！" }, Answering(Field<Button>(form, "button4").PerformClick).ToArray());
        Field<TextBox>(form, "cpcode").Text = "3301961042";
        Assert.Equal(new[] { "企业信息保存成功！" }, Answering(Field<Button>(form, "button1").PerformClick).ToArray());
        form.Dispose();

        DataRow first = local.Server.GetAllQyxx("regdlinfo.cpcode='3301961041'").Rows[0], next = local.Server.GetAllQyxx("regdlinfo.cpcode='3301961042'").Rows[0];
        Assert.Equal(new[] { "李四", "13900000002", "port-user" }, new[] { "bsy", "bsy_mobile", "chinaportusername" }.Select(c => (string)first[c]).ToArray());
        Assert.Equal(new[] { "", "", "" }, new[] { "bsy", "bsy_mobile", "chinaportusername" }.Select(c => (string)next[c]).ToArray());
    }
}
