// Tests of the vendor-service stand-in (stubs/BelsadexService), hosted here and called
// through Belsadex.Common.Server in cloud mode (DataMode 1) and 012's ServiceClient. Configuration.XML
// sits in Application.StartupPath (the runner's folder); it is restored after.
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows.Forms;
using Belsadex.Common;
using Belsadex.Service;
using BelsadexServiceStandIn;
using Xunit;

public class StandIn : IDisposable
{
    public const string Cpcode = "3302960123";
    public readonly Server Server;
    public readonly ServiceClient Client;
    private readonly ServiceHost host;
    private readonly string configFile = Path.Combine(Application.StartupPath, "Configuration.XML");
    private readonly string savedConfig;

    public StandIn()
    {
        // Server.GetWebPage() lets a service address carry only port 8558 or 8668: the first that is free.
        int port = Array.Find(new[] { 8668, 8558 }, p =>
        {
            try { TcpListener probe = new TcpListener(IPAddress.Loopback, p); probe.Start(); probe.Stop(); return true; }
            catch (SocketException) { return false; }
        });
        string dir = AppDomain.CurrentDomain.BaseDirectory, serviceDb = Path.Combine(dir, "standin.db"), localDb = Path.Combine(dir, "local.db");
        File.Delete(serviceDb);
        if (!File.Exists(localDb)) SQLiteConnection.CreateFile(localDb);
        host = BelsadexServiceStandIn.Program.Start("http://127.0.0.1:" + port + "/belsadexservice/Service.svc", serviceDb);

        savedConfig = File.Exists(configFile) ? File.ReadAllText(configFile) : null;
        DataRow row = Server.CreateConfigurationTable().NewRow();
        row["DatabaseProviderName"] = "JalteRel.Data.AccessStandIn.AccessDatabase, JalteRel.Data.AccessStandIn";
        row["Database"] = localDb;
        row["DataMode"] = "1";
        row["WebPage"] = "127.0.0.1:" + port + "/belsadexservice";
        Server.SaveConfiguration(row);
        Server = new Server(Cpcode);
        Client = new ServiceClient(new BasicHttpBinding(), new EndpointAddress(Server.GetWebPage() + "Service.svc"));
    }

    public void Dispose()
    {
        Client.Abort();
        host.Close();
        if (savedConfig != null) File.WriteAllText(configFile, savedConfig);
        else File.Delete(configFile);
    }
}

public class StandInTests : IClassFixture<StandIn>
{
    private readonly StandIn standIn;

    public StandInTests(StandIn standIn)
    {
        this.standIn = standIn;
    }

    [Fact]
    public void HandshakeGivesATokenForTheKeysBothSidesHold()
    {
        Assert.NotEqual("", Server.AccessToken);
        Assert.True(standIn.Client.VerifyAccessToken(Server.AccessKey, Server.AccessToken));
        Assert.False(standIn.Client.VerifyAccessToken("another key", Server.AccessToken));
    }

    [Fact]
    public void SignatureWithAWrongSecretOrAUsedRandomIsRefused()
    {
        ServiceClient client = standIn.Client;
        string random = client.GetServerRandom();
        Assert.False(client.VerifySignature(Server.AccessKey, Server.StringToMD5Hash(random + Server.AccessKey + "not the secret", 0).ToUpper()));
        string sign = Server.StringToMD5Hash(random + Server.AccessKey + Server.SecretKey, 0).ToUpper();
        Assert.True(client.VerifySignature(Server.AccessKey, sign));
        Assert.False(client.VerifySignature(Server.AccessKey, sign));
    }

    [Fact]
    public void LoginIsRefused()
    {
        LoginResult result = standIn.Server.Login("BX2024000001", "password");
        Assert.Equal(Service.Refused, result.ErrorMessage);
        Assert.Equal(default(DateTime), result.EndDate);
    }

    [Fact]
    public void BgdIsSavedListedReplacedAndDeleted()
    {
        DataTable table = new DataTable("bgd");
        foreach (string column in new[] { "cpcode", "bsm", "bgd_no", "cmcode" }) table.Columns.Add(column);
        table.Columns.Add("lj_date", typeof(DateTime));
        table.Columns.Add("jz_date", typeof(DateTime));
        table.Columns.Add("qnt", typeof(double));
        table.Rows.Add(null, "530120240000001", "1", "8517120010", new DateTime(2024, 3, 5), null, 10.0);
        table.Rows.Add(null, "530120240000001", "2", "8517120020", new DateTime(2024, 3, 5), null, 4.5);
        standIn.Server.SaveBgd(table);
        table.Rows[1]["qnt"] = 6.0;
        standIn.Server.SaveBgd(table);

        DataTable list = standIn.Server.GetAllBgd("bgd.bsm='530120240000001'");
        Assert.Equal(2, list.Rows.Count);
        Assert.Equal(16.0, (double)list.Compute("sum(qnt)", ""));
        Assert.Equal(StandIn.Cpcode, list.Rows[0]["cpcode"]);
        Assert.Equal(new DateTime(2024, 3, 5), list.Rows[0]["lj_date"]);

        standIn.Server.DelBgd("530120240000001");
        Assert.Empty(standIn.Server.GetAllBgd("bgd.bsm='530120240000001'").Rows);
    }

    [Fact]
    public void CloudDocumentComesBackWithItsBytes()
    {
        byte[] bytes = { 37, 80, 68, 70, 0, 255, 13, 10 };
        standIn.Server.UploadCloudDocument(new CloudDocumentMessage { Bsm = "530120240000002", ContractNo = "HT-1", Cpcode = StandIn.Cpcode, Nsrsbh = "", DocumentID = "",
            DocumentName = "530120240000002", DocumentDate = new DateTime(2024, 3, 6), DocumentType = CloudDocumentType.放行通知单, FileName = "fx.pdf", FileData = new MemoryStream(bytes) });
        DataTable list = standIn.Server.GetAllCloudDocument("CloudDocument.type=" + (int)CloudDocumentType.放行通知单 + " and CloudDocument.DocumentDate>='2024-03-06'");
        Assert.Single(list.Rows);

        CloudDocumentMessage document = standIn.Server.DownloadCloudDocument(new CloudDocumentMessage { DocumentID = (string)list.Rows[0]["DocumentID"], FileData = new MemoryStream() });
        MemoryStream data = new MemoryStream();
        document.FileData.CopyTo(data);
        Assert.Equal(bytes, data.ToArray());
        Assert.Equal(new object[] { "fx.pdf", (long)bytes.Length, CloudDocumentType.放行通知单, "HT-1" }, new object[] { document.FileName, document.FileSize, document.DocumentType, document.ContractNo });

        standIn.Server.DelCloudDocument(new CloudDocumentMessage { Cpcode = StandIn.Cpcode, DocumentID = document.DocumentID, FileData = new MemoryStream() });
        Assert.Throws<FaultException<ExceptionDetail>>(() => standIn.Server.DownloadCloudDocument(new CloudDocumentMessage { DocumentID = document.DocumentID, FileData = new MemoryStream() }));
    }

    [Fact]
    public void CompanyListQueryThatFailsReachesTheClientAsAFault()
    {
        Assert.Empty(standIn.Server.GetAllSelectQyxx("").Rows);
        FaultException fault = Assert.ThrowsAny<FaultException>(() => standIn.Server.GetAllSelectQyxx("RegDlInfo.no_such_column=1"));
        Assert.Contains("no such column", fault.Message);
    }

    [Fact]
    public void EncryptedSqlServerCommandsRunOnTheStore()
    {
        string key = Convert.ToBase64String(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 });
        Service.DesKeys = new[] { key };
        string sql = "INSERT INTO zyfp([cpcode],[zyfp_no],[sb_je]) VALUES ('" + StandIn.Cpcode + "','0001',100)\n"
            + "INSERT INTO tssb_jh([cpcode],[bsm],[zyfp_no],[amt]) VALUES ('" + StandIn.Cpcode + "','b1','0001',25.5)\n"
            + "update zyfp set sb_je=sb_je+cast(tssb_jh.amt as decimal(18,2)) from zyfp inner join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no where tssb_jh.cpcode='" + StandIn.Cpcode + "' and tssb_jh.bsm='b1'";
        standIn.Client.ExecuteCommand(Server.EncodeCBCstr(sql, key));
        Assert.Equal(125.5, Convert.ToDouble(standIn.Client.GetAllZyfp(StandIn.Cpcode, "zyfp.zyfp_no='0001'").Rows[0]["sb_je"]));
    }
}
