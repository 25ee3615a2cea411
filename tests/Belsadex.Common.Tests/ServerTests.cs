// Tests of Belsadex.Common (015) and Belsadex.Robot (007) on the Access stand-in (stubs/AccessDatabase) and
// the vendor-service stand-in (stubs/BelsadexService), hosted here. Configuration.XML sits in
// Application.StartupPath (the runner's folder); it is restored after.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Robot;
using JalteRel.Data;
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
        string dbFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test.db");
        File.Delete(dbFile);
        DataRow row = Server.CreateConfigurationTable().NewRow();
        row["DatabaseProviderName"] = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn";
        row["Database"] = dbFile;
        row["UserPassword"] = "口令-secret";
        row["CAPassword"] = "87654321";
        row["WebPage"] = "127.0.0.1:8558/belsadexservice";
        Server.SaveConfiguration(row);

        host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:8558/belsadexservice/Service.svc", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "service.db"));
        Server = new Server(Cpcode);
        Db = (Database)typeof(Server).GetField("db", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);

        // the schema holds USD (502)
        Exec("insert into bicode_sub(cpcode, sb_ym, code, hl) values(@p0, @p1, @p2, @p3)", Cpcode, "202403", "502", 710.5);
        Exec("insert into dwcode(code, name) values(@p0, @p1)", "001", "台");
        Exec("insert into dwcode(code, name) values(@p0, @p1)", "035", "千克");
        Exec("insert into cmcode(code, st_date, end_date, name, unit, bcflag) values(@p0, @p1, @p2, @p3, @p4, @p5)",
            "8517120010", "2020-01-01 00:00:00", "2099-12-31 00:00:00", "手机", "台", "*");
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

public class ServerTests : IClassFixture<LocalServer>
{
    private readonly LocalServer local;
    private readonly Server server;

    public ServerTests(LocalServer local)
    {
        this.local = local;
        server = local.Server;
        local.Exec("delete from bgd"); local.Exec("delete from zyfp");
    }

    [Fact]
    public void ConfigurationKeepsPasswordsEncryptedOnDisk()
    {
        string xml = File.ReadAllText(Path.Combine(Application.StartupPath, "Configuration.XML"));
        Assert.DoesNotContain("secret", xml);
        Assert.DoesNotContain("87654321", xml);
        DataRow config = Server.GetConfiguration();
        Assert.Equal("口令-secret", config["UserPassword"]);
        Assert.Equal("87654321", config["CAPassword"]);
        Assert.Equal("", config["DpptWebPage"]);
    }

    [Fact]
    public void ServerConnectsAndGetsAnAccessToken()
    {
        // The constructor shows a message box on any failure; here it passed the handshake.
        Assert.False(string.IsNullOrEmpty(Server.AccessToken));
        // Login is the licence check: the stand-in refuses it.
        Assert.False(string.IsNullOrEmpty(server.Login(LocalServer.Cpcode, "000000").ErrorMessage));
    }

    [Fact]
    public void CodeLookupsReadTheLocalTables()
    {
        local.Exec("insert into gbcode(code, name) values(@p0, @p1)", "502", "美国");
        Assert.Equal("千克", server.Getdwname("035"));
        Assert.Equal("035", server.Getdwcode("千克"));
        Assert.Equal("美国", server.Getgbname("502"));
        Assert.Null(server.Getgbname("999"));
    }

    [Fact]
    public void BgdSaveListDelete()
    {
        SaveBgd("330120240000000001", 2);
        DataTable list = server.GetAllBgd("bgd.bsm='330120240000000001'");
        Assert.Single(list.Rows);
        Assert.Equal(3000d, Convert.ToDouble(list.Rows[0]["yb_amt"]));
        Assert.Equal(new DateTime(2025, 4, 15), Convert.ToDateTime(list.Rows[0]["jz_date"]));
        Assert.Equal(2, server.GetBgdMX("330120240000000001").Rows.Count);
        server.DelBgd("330120240000000001");
        Assert.Empty(server.GetAllBgd("bgd.bsm='330120240000000001'").Rows);
    }

    [Fact]
    public void ZyfpSaveListDelete()
    {
        DataTable table = server.CreateZyfpTable();
        DataRow row = table.NewRow();
        foreach (DataColumn c in table.Columns) row[c] = c.DataType == typeof(string) ? (object)"" : c.DataType == typeof(DateTime) ? (object)new DateTime(2024, 3, 1) : 0;
        row["zyfp_no"] = "3300241130_01234567"; row["xfswsbh"] = "91330100MA0000000X"; row["je"] = 1000d; row["se"] = 130d;
        table.Rows.Add(row);
        server.SaveZyfp(table);
        DataTable found = server.GetZyfp("3300241130_01234567");
        Assert.Single(found.Rows);
        Assert.Equal(LocalServer.Cpcode, found.Rows[0]["cpcode"]);
        Assert.Equal(130d, Convert.ToDouble(found.Rows[0]["se"]));
        server.DelZyfp("3300241130_01234567");
        Assert.Empty(server.GetZyfp("3300241130_01234567").Rows);
    }

    [Fact]
    public void EwmcodeImageDecodesToItsText()
    {
        string code = Server.ReturnEwmcode(LocalServer.Cpcode);
        using (Bitmap image = Server.GetEwmcodeImage(code))
            Assert.Equal(code, new ZXing.BarcodeReader().Decode(image).Text);
    }

    [Fact]
    public void HwckRobotBuildsDeclarationFromSavedBgd()
    {
        SaveBgd("330120240000000002", 1);

        HwckRobot robot = new HwckRobot(LocalServer.Cpcode);

        HwckTssb tssb = robot.CreateData("330120240000000002");
        Assert.Equal(new DateTime(2024, 3, 31), tssb.jxs_date);
        Assert.Equal(710.5, tssb.yb_hl);
        Assert.Equal("INV-1", tssb.inv_no);
        Assert.Equal(2, tssb.TssbList.Count);
        TssbData line = tssb.TssbList[0];
        Assert.Equal("330120240202400000001", line.bgd_no);
        Assert.Equal("8517120010", line.cmcode);
        Assert.Equal("台", line.cmunit);
        Assert.Equal(5d, line.qnt);
        Assert.Equal(1500d, line.amt);
    }

    [Fact]
    public void TssbZipFileHoldsTheSignedDeclarationFiles()
    {
        string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tssb");
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "CKTSCpinfo.xml"), "<taxML xmlns=\"http://www.chinatax.gov.cn/dataspec/\"><wzhqy>0</wzhqy></taxML>");
        Server.CreateTssbZipFile(dir, Path.Combine(dir, "ys.zip"), false);
        new Zip().UnZipFile(Path.Combine(dir, "ys.zip"), Path.Combine(dir, "out"));
        string file = Path.Combine(dir, "out", "CKTSCpinfo.xml");
        Assert.EndsWith("000000", File.ReadAllText(file));
        Server.DecryptSignedData(file);
        Assert.Contains("<wzhqy>1</wzhqy>", File.ReadAllText(file));
    }

    /// <summary>
    /// 011's 反馈信息处理 saves the company row (cpinfo) of a downloaded feedback file; GetTssbCpinfo reads it back.
    /// </summary>
    [Fact]
    public void FeedbackFileCpinfoReachesTheService()
    {
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fk.xml");
        File.WriteAllText(file, "<taxML xmlns=\"http://www.chinatax.gov.cn/dataspec/\"><cpinfo><hgqyDm>" + LocalServer.Cpcode +
            "</hgqyDm><nsrmc>测试企业</nsrmc></cpinfo><ywxx>UEsFBgAAAAAAAAAAAAAAAAAAAAAAAA==</ywxx></taxML>");
        server.SaveTssbCpinfo(file);
        Assert.Equal("测试企业", ((DataRow)Assert.Single(server.GetTssbCpinfo(LocalServer.Cpcode).Rows))["nsrmc"]);
    }

    private void SaveBgd(string bsm, int lines)
    {
        DataTable table = new DataTable("bgd");
        foreach (string c in "cpcode bsm bgd_no hxd_no hgdjc_no cmcode hgcmname dwcode dwcode2 dwcode3 bicode inv_no cjname kaname gbname hzdwdqname tdname dwname dwname2 dwname3 biname".Split(' '))
            table.Columns.Add(c, typeof(string));
        foreach (string c in "bg_qnt bg_qnt2 bg_qnt3 yb_amt usd_amt".Split(' ')) table.Columns.Add(c, typeof(double));
        table.Columns.Add("lj_date", typeof(DateTime)); table.Columns.Add("jz_date", typeof(DateTime));
        for (int i = 1; i <= lines; i++)
            table.Rows.Add(null, bsm, "2024000000" + i.ToString("00"), "", "", "8517120010", "手机", "", "", "", "502", "INV-1",
                "", "", "", "", "", "台", "千克", "", "", 5, 2, 0, 1500, 210, new DateTime(2024, 3, 5), DateTime.Today);
        server.SaveBgd(table);
    }
}
