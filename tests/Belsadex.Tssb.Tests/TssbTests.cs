// Tests of Belsadex.Tssb (018) on the Access stand-in (stubs/AccessDatabase), the vendor-service stand-in
// (stubs/BelsadexService, hosted here), the Microsoft.JScript stand-in and the Excel stand-in, whose printer
// writes each printout into the folder App.config names. Configuration.XML sits in Application.StartupPath
// (the runner's folder); it is restored after.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Belsadex.Common;
using Belsadex.Tssb;
using JalteRel.Data;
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

    public LocalServer()
    {
        savedConfig = File.Exists(configFile) ? File.ReadAllText(configFile) : null;
        string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tssb.db"), serviceDb = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tssb-service.db");
        File.Delete(dbFile);
        File.Delete(serviceDb);
        DataRow row = Server.CreateConfigurationTable().NewRow();
        row["DatabaseProviderName"] = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn";
        row["Database"] = dbFile;
        row["WebPage"] = "127.0.0.1:8558/belsadexservice";
        Server.SaveConfiguration(row);

        host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:8558/belsadexservice/Service.svc", serviceDb);
        Server = new Server(Cpcode);
        Db = (Database)typeof(Server).GetField("db", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);

        // the schema holds USD (502)
        Exec("insert into bicode(code, name, shortname) values(@p0, @p1, @p2)", "300", "欧元", "EUR");
        Exec("insert into bicode_sub(cpcode, sb_ym, code, hl) values(@p0, @p1, @p2, @p3)", Cpcode, "202403", "502", 710.5);
        Exec("insert into bicode_sub(cpcode, sb_ym, code, hl) values(@p0, @p1, @p2, @p3)", Cpcode, "202403", "300", 775.0);
    }

    public void Exec(string sql, params object[] values)
    {
        var ps = new System.Data.Common.DbParameter[values.Length];
        for (int i = 0; i < values.Length; i++) ps[i] = Db.CreateParameter("@p" + i, values[i]);
        Db.ExecuteCommand(Db.CreateCommand(CommandType.Text, sql, ps));
    }

    public void Dispose()
    {
        host.Close();
        if (savedConfig != null) File.WriteAllText(configFile, savedConfig);
        else File.Delete(configFile);
    }
}

public class TssbTests : IClassFixture<LocalServer>
{
    private readonly LocalServer local;

    public TssbTests(LocalServer local)
    {
        this.local = local;
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    /// <summary>
    /// Runs the action while a timer records the title (and a message box's text) of each window it opens and
    /// closes it on the next tick; a window that drive takes (returns true for) is worked by it instead; keep stays open.
    /// </summary>
    private static List<string> Closing(Form keep, Action action, Func<Form, bool> drive)
    {
        List<string> titles = new List<string>();
        Form seen = null;
        Timer timer = new Timer { Interval = 300 };
        timer.Tick += delegate
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form form = Application.OpenForms[i];
                if (form == keep || !form.Visible) continue;
                if (drive != null && drive(form)) break;
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (form == seen) form.Close();
                else titles.Add(text == null ? form.Text : form.Text + ": " + text.GetValue(seen = form));
                break;
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return titles;
    }

    /// <summary>
    /// The user prints the workbook that Excel shows; the printout (the Excel stand-in's print folder) read back.
    /// </summary>
    private static ISheet PrintShown()
    {
        string printed = Path.GetFullPath("printed");
        if (Directory.Exists(printed)) Directory.Delete(printed, true);
        ((Microsoft.Office.Interop.Excel.Worksheet)Microsoft.Office.Interop.Excel.Application.Active.Workbooks[1].Worksheets[1]).PrintOut();
        using (FileStream fs = File.OpenRead(Directory.GetFiles(printed).Single())) return new HSSFWorkbook(fs).GetSheetAt(0);
    }

    private static string Cell(ISheet sheet, int row, int column)
    {
        return sheet.GetRow(row)?.GetCell(column)?.ToString() ?? "";
    }

    /// <summary>
    /// The company row the service keeps, as the declaration system's feedback gives it (no batch).
    /// </summary>
    private void SaveCpinfo()
    {
        DataTable cpinfo = new DataTable("cpinfo");
        foreach (string c in "cpcode cpname shxy_no sb_version sh_version cm_version sb_ym".Split(' ')) cpinfo.Columns.Add(c);
        cpinfo.Rows.Add(LocalServer.Cpcode, "测试企业", "91330100000000000X", "1.0", "1.0", "2024A", "202402");
        local.Server.SaveTssbCpinfo(cpinfo);
    }

    /// <summary>
    /// 上传 (ElectronicTaxTssbUploadForm, as ElectronicTaxMdtSbForm opens it) of a manufacturer's declaration file
    /// that holds no goods detail table, the session already logged in for the company: an empty detail table takes
    /// its place and the upload goes on to the bureau (UploadMdtTssb; there is no bureau here, so it fails there).
    /// </summary>
    [Fact]
    public void ElectronicTaxUploadWithoutGoodsDetailGoesOnToTheBureau()
    {
        DataSet file = new DataSet();
        DataTable cpinfo = file.Tables.Add("cpinfo");
        foreach (string column in new[] { "hgqyDm", "ssq", "sbpc" }) cpinfo.Columns.Add(column);
        cpinfo.Rows.Add(LocalServer.Cpcode, "202403", "001");
        DataTable hz = file.Tables.Add("cktsSbMdtSbhzGridlb");
        foreach (string column in new[] { "bnljmdtsbdmzhdkse", "zzsnssbbqmldse" }) hz.Columns.Add(column);
        hz.Rows.Add("0", "0");
        string fileName = Path.GetFullPath("mdt-without-detail.xml");
        file.WriteXml(fileName);

        ElectronicTaxTssbUploadForm form = new ElectronicTaxTssbUploadForm(Belsadex.Service.QylxEnum.SC, fileName, LocalServer.Cpcode, "http://127.0.0.1", "", "", "", "");
        ElectronicTaxTssb tssb = Field<ElectronicTaxTssb>(form, "tssbObj");
        typeof(ElectronicTaxTssb).GetField("isLogin", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tssb, true);
        typeof(ElectronicTaxTssb).GetField("cpcode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tssb, LocalServer.Cpcode);
        Exception error = Assert.ThrowsAny<TargetInvocationException>(() => typeof(ElectronicTaxTssbUploadForm).GetMethod("Upload", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null)).InnerException;
        form.Dispose();

        Assert.Contains("UploadMdtTssb", error.StackTrace);
    }

    /// <summary>
    /// 备案单证 (as 016 DzbaBrowseForm and ElectronicTaxZssbControl open it) lists the batch's declarations from
    /// the service; 打印 hands the list to Excel, whose printout holds the header and the listed rows.
    /// </summary>
    [Fact]
    public void PrintDzbaFormPrintsTheListedDeclarations()
    {
        DataTable tssb = new DataTable("tssb");
        foreach (string column in new[] { "cpcode", "bsm", "sb_ym", "sb_pc", "htxy_no", "inv_no" }) tssb.Columns.Add(column);
        tssb.Rows.Add(LocalServer.Cpcode, "B1", "202403", "001", "HT1", "INV1");
        tssb.Rows.Add(LocalServer.Cpcode, "B2", "202403", "001", "HT2", "INV2");
        tssb.Rows.Add(LocalServer.Cpcode, "B3", "202403", "002", "HT3", "INV3");
        local.Server.UploadDBData("tssb", tssb);

        PrintDzbaForm form = new PrintDzbaForm(LocalServer.Cpcode, "202403", "001", Belsadex.Service.VersionType.Professional);
        form.Show();
        List<string> said = Closing(form, Field<Button>(form, "printButton").PerformClick, null);
        form.Dispose();

        Assert.Empty(said);
        ISheet sheet = PrintShown();
        Assert.Equal(new[] { "bsm", "B1", "B2", "" }, new[] { Cell(sheet, 0, 1), Cell(sheet, 1, 1), Cell(sheet, 2, 1), Cell(sheet, 3, 1) });
        Assert.Equal("INV2", Cell(sheet, 2, 5));
    }

    /// <summary>
    /// 生成企业撤回退（免）税申报 on a filing of the list (ElectronicTaxZssbControl in ElectronicTaxMdtSbForm): the
    /// period and batch typed in the dialog head the withdrawal file, with the company row the service keeps.
    /// </summary>
    [Fact]
    public void ZssbControlWritesTheWithdrawalFile()
    {
        SaveCpinfo();
        ElectronicTaxMdtSbForm form = new ElectronicTaxMdtSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional);
        form.Show();
        ElectronicTaxZssbControl control = Field<ElectronicTaxZssbControl>(form, "electronicTaxZssbControl1");
        DataTable zssb = new DataTable();
        foreach (string c in "swsxMc sqrq sb_ym sb_pc sxblztMc sblx ycxxms operateCols swsxDm sxblztDm sqxh lcslid".Split(' ')) zssb.Columns.Add(c);
        DataRow row = zssb.Rows.Add("外贸企业免退税申报", "2024-04-10", "202403", "001", "审核通过", "1", "", "[]", "SXN022002301", "201", "SQ1", "LC1");
        ListView list = Field<ListView>(control, "listView2");
        list.Items.Add(new ListViewItem("外贸企业免退税申报") { Tag = row }).Selected = true;
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "chsb");
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        SaveFileDialog save = Field<SaveFileDialog>(control, "saveFileDialog1");

        List<string> said = Closing(form, Field<ToolStripMenuItem>(control, "qychsbMenuItem").PerformClick, delegate (Form shown)
        {
            if (shown is SbYmPcForm)
            {
                Field<TextBox>(shown, "sbYmText").Text = "202404";
                Field<TextBox>(shown, "sbPcText").Text = "2";
                Field<Button>(shown, "button1").PerformClick();
                return true;
            }
            if (shown.GetType().Name != "DialogForm") return false;
            // Mono's save dialog: the user saves the file, under the name offered, into the folder
            Func<string, Control> part = name => (Control)typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(save);
            part("fileNameComboBox").Text = Path.Combine(dir, save.FileName);
            ((Button)part("openSaveButton")).PerformClick();
            return true;
        });
        form.Dispose();

        Assert.Equal(new[] { "提示: 企业撤回退（免）税申报文件生成成功！" }, said.ToArray());
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(dir, LocalServer.Cpcode + "_202404_002_chsbsj.xml"));
        Assert.Equal(new[] { "测试企业", "202404", "002" }, new[] { "nsrmc", "ssq", "sbpc" }.Select(n => doc.GetElementsByTagName(n)[0].InnerText));
    }

    /// <summary>
    /// 导出疑点 of the production company's (Mdt) and the trading company's (Mts) declarations: the doubtful points
    /// the list shows, under the company row, are the report Excel shows (Reports\scshyd.XML, Reports\wmshyd.XML).
    /// </summary>
    [Fact]
    public void ExportShydShowsTheDoubtfulPointsReport()
    {
        SaveCpinfo();
        Func<Form, ISheet> export = delegate (Form form)
        {
            DataTable shyd = new DataTable("shyd");
            foreach (string c in "sb_ym sb_pc ldlp_no sb_no ydcode err_obj err_lev err_msg pass_flag".Split(' ')) shyd.Columns.Add(c);
            shyd.Rows.Add("202403", form is ElectronicTaxMtsSbForm ? "001" : "", "L1", "00000001", "Y101", "出口明细", "E", "报关单信息不存在", "N");
            shyd.Rows.Add("202403", form is ElectronicTaxMtsSbForm ? "001" : "", "L2", "00000002", "Y202", "出口明细", "W", "商品代码不符", "Y");
            form.Show();
            ListView view = Field<ListView>(form, "WmYdView");
            view.Tag = shyd;
            foreach (DataRow r in shyd.Rows) view.Items.Add(new ListViewItem((string)r["err_obj"]) { Tag = r });
            List<string> said = Closing(form, Field<ToolStripButton>(form, "ExportButton").PerformClick, null);
            form.Dispose();
            Assert.Empty(said);
            return PrintShown();
        };

        ISheet mdt = export(new ElectronicTaxMdtSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional));
        ISheet mts = export(new ElectronicTaxMtsSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional));

        Assert.Equal(new[] { "测试企业", "202403", "00000002", "Y202", "商品代码不符" }, new[] { Cell(mdt, 1, 1), Cell(mdt, 1, 5), Cell(mdt, 4, 2), Cell(mdt, 4, 3), Cell(mdt, 4, 5) });
        Assert.Equal(new[] { "测试企业", "202403", "001", "L1", "报关单信息不存在", "L2" }, new[] { Cell(mts, 1, 1), Cell(mts, 1, 5), Cell(mts, 1, 7), Cell(mts, 3, 3), Cell(mts, 3, 7), Cell(mts, 4, 3) });
    }

    /// <summary>
    /// 正式申报 of a filing whose self-check succeeded, on the offline, the production (Mdt) and the trading (Mts)
    /// company's screens, when the login to the bureau fails (no login details): the error is shown and the filing
    /// stays in the list, still to be filed.
    /// </summary>
    [Fact]
    public void FailedFormalFilingKeepsTheFilingInTheList()
    {
        ElectronicTaxOfflineSbForm offline = null;
        // the offline screen reads the bureau's business types as it opens; that failed login is shown and closed
        Closing(null, () => offline = new ElectronicTaxOfflineSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional), null);
        foreach (Form form in new Form[] { offline, new ElectronicTaxMdtSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional),
            new ElectronicTaxMtsSbForm(LocalServer.Cpcode, "", "", "", "", "", Belsadex.Service.VersionType.Professional) })
        {
            DataTable sb = new DataTable();
            foreach (string c in "sb_ym sb_pc fkztDm sjzjztMc swsxDm sbwjuuid".Split(' ')) sb.Columns.Add(c);
            ListView list = Field<ListView>(form, "listView1");
            ListViewItem item = list.Items.Add(new ListViewItem(new[] { "202403", "001" }) { Tag = sb.Rows.Add("202403", "001", "3", "自检成功", "SXN022002301", "U1") });
            form.Show();
            // the selection shows the filing's doubtful points, which needs the bureau
            Closing(form, () => item.Selected = true, null);
            List<string> said = Closing(form, () => form.GetType().GetMethod("DataZssb", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null), delegate (Form shown)
            {
                if (shown.Text != "询问") return false;
                shown.DialogResult = DialogResult.Yes;
                return true;
            });
            int left = list.Items.Count;
            form.Dispose();

            Assert.Equal(new[] { "错误: 未配置企业的登录信息！" }, said.ToArray());
            Assert.Equal(1, left);
        }
    }

    /// <summary>
    /// An E-port declaration (decrypted XML) as 011's BgdBrowseForm imports it: BgdImport.ImportXML, then
    /// Server.SaveBgd into the local database. CIF: insurance by rate and freight in another currency come
    /// off the total, the lines share the rest, the USD amounts use the month's rates.
    /// </summary>
    [Fact]
    public void ImportXmlSavesTheDeclarationIntoTheLocalDatabase()
    {
        string xml = "<RtxMessage><Dec><DecHead><bgd_no>330120240000123456</bgd_no><hgdjc_no></hgdjc_no><lj_date>20240315</lj_date>" +
            "<ht_no>HT-01</ht_no><my_type>0110</my_type><cj_type>CIF</cj_type><bf>3000</bf><Bf_type>1</Bf_type><Bf_bz></Bf_bz>" +
            "<yf>200</yf><yf_type>3</yf_type><Yf_bz>USD</Yf_bz></DecHead><DecLists>" +
            Item("8517120010", "手机", 1000) + Item("8471300000", "电脑", 3000) + "</DecLists></Dec></RtxMessage>";
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bgd.xml");
        File.WriteAllText(file, xml);

        DataTable imported = new BgdImport(LocalServer.Cpcode).ImportXML(file, "1");
        local.Server.SaveBgd(imported);

        DataRow[] lines = local.Server.GetBgdMX("330120240000123456").Select("", "bgd_no");
        Assert.Equal(2, lines.Length);
        Assert.Equal("000123456001", (string)lines[0]["bgd_no"]);
        Assert.Equal("300", (string)lines[0]["bicode"]);
        Assert.Equal(new DateTime(2024, 3, 15), Convert.ToDateTime(lines[0]["lj_date"]));
        // insurance 4000 * 3000 / 1e6 = 12; freight 200 USD = 200 * 710.5 / 775 = 183.35 EUR; FOB 3804.65
        Assert.Equal(12d, Convert.ToDouble(lines[0]["bf_amt"]), 2);
        Assert.Equal(183.35, Convert.ToDouble(lines[0]["yf_amt"]), 2);
        Assert.Equal(951.16, Convert.ToDouble(lines[0]["yb_amt"]), 2);
        Assert.Equal(3804.65, lines.Sum(r => Convert.ToDouble(r["yb_amt"])), 2);
        Assert.Equal(Math.Round(951.16 * 775 / 710.5, 2), Convert.ToDouble(lines[0]["usd_amt"]), 2);
    }

    private static string Item(string cmcode, string name, double amount)
    {
        return "<Item><cmcode>" + cmcode + "</cmcode><cm_name>" + name + "</cm_name><Cj_unit>001</Cj_unit><Cj_qnt>10</Cj_qnt>" +
            "<Fd_unit>001</Fd_unit><Fd_qnt>10</Fd_qnt><No2_Fd_unit></No2_Fd_unit><No2_Fd_qnt></No2_Fd_qnt><Yb_bz>EUR</Yb_bz><yb_amt>" + amount + "</yb_amt></Item>";
    }

    /// <summary>
    /// The production company's declaration file as 011's GTMakeYsDataForm writes it: company row, detail rows,
    /// the business XML gzipped and RSA-encrypted with the bureau's public key.
    /// </summary>
    [Fact]
    public void OfflineTssbWritesTheEncryptedMdtDeclarationFile()
    {
        DataSet data = new DataSet();
        DataTable cpinfo = data.Tables.Add("cpinfo");
        foreach (string c in "cpcode cpname shxy_no sb_version sh_version cm_version sb_ym sb_pc".Split(' ')) cpinfo.Columns.Add(c);
        cpinfo.Rows.Add(LocalServer.Cpcode, "测试企业", "91330100000000000X", "1.0", "1.0", "2024A", "202403", "");
        DataTable tssb = data.Tables.Add("tssb");
        string[] columns = ("sb_no inv_no dlzm_no bgd_no lj_date cmcode cmunit qnt usd_amt rmb_amt zssl tsl tzhjhfpl jljgbsjkljzcjsjg gngjmsycljg " +
            "mdtsbdmzhdkse mdtse hgdjc_no ckhth note bicode yb_amt yb_hl usd_hl ywlxcode ywlx cmname sb_ym sbcmcode sbcmname").Split(' ');
        foreach (string c in columns) tssb.Columns.Add(c);
        tssb.Rows.Add(Row(columns, "sb_no=1", "inv_no=00012345", "dlzm_no=", "bgd_no=330120240000123456001", "lj_date=2024-03-15"));
        tssb.Rows.Add(Row(columns, "sb_no=2", "inv_no=00012346", "dlzm_no=DL2024001", "bgd_no=330120240000123457001", "lj_date=2024-03-16"));
        data.Tables.Add("cksh");

        RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024);
        string publicKey = Convert.ToBase64String(SubjectPublicKeyInfo(rsa.ExportParameters(false)));
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mdt");
        Directory.CreateDirectory(dir);

        string file = OfflineTssb.CreateMdtTssbXML(dir, data, publicKey);

        Assert.EndsWith(LocalServer.Cpcode + "_202403_scsb.xml", file);
        XmlDocument doc = new XmlDocument();
        doc.Load(file);
        XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
        ns.AddNamespace("t", "http://www.chinatax.gov.cn/dataspec/");
        Assert.Equal("测试企业", doc.SelectSingleNode("/t:taxML/t:cpinfo/t:nsrmc", ns).InnerText);
        Assert.Equal("202403", doc.SelectSingleNode("/t:taxML/t:cpinfo/t:ssq", ns).InnerText);
        string ywxx = Server.DecryptGZIPData(doc.SelectSingleNode("/t:taxML/t:ywxx", ns).InnerText, rsa.ToXmlString(true));
        XmlDocument business = new XmlDocument();
        business.LoadXml(ywxx);
        XmlNodeList rows = business.GetElementsByTagName("cktsSbMdtTssbGridlb");
        Assert.Equal(2, rows.Count);
        Assert.Equal("00000001", rows[0]["sbxh"].InnerText);
        Assert.Equal("330120240000123456001", rows[0]["ckbgdh"].InnerText);
        Assert.Equal("2024-03-15", rows[0]["ckrq1"].InnerText);
        // A row with an agency-export certificate names the certificate, not the declaration.
        Assert.Equal("", rows[1]["ckbgdh"].InnerText);
        Assert.Equal("DL2024001", rows[1]["dlckhwzmhm"].InnerText);
    }

    /// <summary>
    /// The bureau's feedback folder lists two files of doubtful points (cktsfbqd.XML); the later one holds none: the
    /// points of the first are read.
    /// </summary>
    [Fact]
    public void FeedbackReadSkipsAListedFileWithoutDoubtfulPoints()
    {
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fk");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "cktsfbqd.XML"), "<taxML><cktsfbqdGridlb><bzdsDm>ydfkxx</bzdsDm><wjm>yd1.xml</wjm></cktsfbqdGridlb>" +
            "<cktsfbqdGridlb><bzdsDm>ydfkxx</bzdsDm><wjm>yd2.xml</wjm></cktsfbqdGridlb></taxML>");
        File.WriteAllText(Path.Combine(dir, "yd1.xml"), "<taxML><cktsBlShydGridlb><ydcode>A0017</ydcode><err_msg>报关单信息不存在</err_msg></cktsBlShydGridlb></taxML>");
        File.WriteAllText(Path.Combine(dir, "yd2.xml"), "<taxML><cpinfo><hgqyDm>" + LocalServer.Cpcode + "</hgqyDm><ssq>202403</ssq></cpinfo></taxML>");

        DataTable shyd = OfflineTssb.ReadTssbFkXMLDataTable(dir, OfflineTssb.TssbTableName.FkShyd);

        Assert.Equal("A0017", (string)shyd.Rows.Cast<DataRow>().Single()["ydcode"]);
    }

    private static object[] Row(string[] columns, params string[] values)
    {
        object[] row = columns.Select(c => (object)(c.EndsWith("amt") || c.EndsWith("hl") || c == "qnt" || c.EndsWith("sl") || c.StartsWith("mdt") ? "0" : "x")).ToArray();
        foreach (string v in values) row[Array.IndexOf(columns, v.Substring(0, v.IndexOf('=')))] = v.Substring(v.IndexOf('=') + 1);
        return row;
    }

    // DER SubjectPublicKeyInfo of an RSA key, the form the bureau's public key is given in.
    private static byte[] SubjectPublicKeyInfo(RSAParameters p)
    {
        Func<byte, byte[], byte[]> der = (tag, body) =>
        {
            byte[] length = body.Length < 0x80 ? new[] { (byte)body.Length } : body.Length < 0x100 ? new byte[] { 0x81, (byte)body.Length } : new byte[] { 0x82, (byte)(body.Length >> 8), (byte)body.Length };
            return new[] { tag }.Concat(length).Concat(body).ToArray();
        };
        byte[] modulus = der(0x02, new byte[] { 0 }.Concat(p.Modulus).ToArray()), exponent = der(0x02, p.Exponent);
        byte[] algorithm = der(0x30, new byte[] { 0x06, 0x09, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x01, 0x01, 0x01, 0x05, 0x00 });
        return der(0x30, algorithm.Concat(der(0x03, new byte[] { 0 }.Concat(der(0x30, modulus.Concat(exponent).ToArray())).ToArray())).ToArray());
    }

    /// <summary>
    /// The code's own JScript expressions, evaluated by the Microsoft.JScript stand-in: the millisecond
    /// timestamp of WebTssb's unique codes, and SingleWindowTssb's uuid function through RunJavaScript.
    /// </summary>
    [Fact]
    public void JScriptEvaluatesTheCodesTimestampAndUuidScripts()
    {
        long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        string code = (string)typeof(WebTssb).GetMethod("GetUniqueCode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new WebTssb(), new object[] { -7 });
        long after = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        Match match = Regex.Match(code, @"^(\d{13})\.7$");
        Assert.True(match.Success, code);
        Assert.InRange(long.Parse(match.Groups[1].Value), before, after);

        string uuid = (string)typeof(SingleWindowTssb).GetMethod("GetUuid", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new SingleWindowTssb(), null);
        Assert.Matches("^[0-9a-f]{12}4[0-9a-f]{3}[89ab][0-9a-f]{15}$", uuid);
    }
}
