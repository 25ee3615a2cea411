// WebTaxDigitalAccount (the tax digital account on the e-invoice service platform) against a local
// stand-in of the platform and of its unified authentication: the logins, the invoice queries of 003's
// ZzsfpDownloadForm and 001's DzfpLogForm, and the file downloads.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using InvoiceAssistant.Authentication;
using Newtonsoft.Json.Linq;
using Xunit;

public class WebTaxDigitalAccountTests
{
    private const string Nsrsbh = "91330100MA2BBBBB1Y";

    private static readonly string[] Invoices =
    {
        "{\"Fphm\":\"24332000000012345678\",\"Zzfpdm\":\"\",\"Zzfphm\":\"\",\"Kprq\":\"2024-03-05 10:20:30\",\"Gmfmc\":\"杭州出口有限公司\",\"Gmfnsrsbh\":\"" + Nsrsbh + "\",\"Xsfmc\":\"义乌纺织厂\",\"Xsfnsrsbh\":\"91330782MA2CCCCC2Z\",\"Hjje\":1000.00,\"Hjse\":130.00,\"Jshj\":1130.00,\"Fppzdm\":\"81\",\"Fpztdm\":\"01\",\"Bz\":\"合同HT-01\",\"Kpr\":\"张三\"}",
        "{\"Fphm\":\"24332000000012345679\",\"Zzfpdm\":\"3300231130\",\"Zzfphm\":\"01234567\",\"Kprq\":\"2024-03-06 09:00:00\",\"Gmfmc\":\"杭州出口有限公司\",\"Gmfnsrsbh\":\"" + Nsrsbh + "\",\"Xsfmc\":\"绍兴印染厂\",\"Xsfnsrsbh\":\"91330600MA2DDDDD3X\",\"Hjje\":500.00,\"Hjse\":65.00,\"Jshj\":565.00,\"Fppzdm\":\"85\",\"Fpztdm\":\"01\",\"Bz\":null}",
        "{\"Fphm\":\"24332000000012345680\",\"Kprq\":\"2024-03-07 16:00:00\",\"Gmfmc\":\"杭州出口有限公司\",\"Gmfnsrsbh\":\"" + Nsrsbh + "\",\"Xsfmc\":\"义乌纺织厂\",\"Xsfnsrsbh\":\"91330782MA2CCCCC2Z\",\"Hjje\":200.00,\"Hjse\":26.00,\"Jshj\":226.00,\"Fppzdm\":\"81\",\"Fpztdm\":\"01\"}",
    };

    /// <summary>The platform: a session is the cookie SSO_TOKEN=abc; the invoice list comes two to a page.</summary>
    private static string Answer(FakePlatform platform, FakePlatform.Request request, HttpListenerResponse response)
    {
        string path = request.Path.Split('?')[0];
        switch (path)
        {
            case "/szzhzz/api/tpass/ssoLogin":
                response.StatusCode = 302;
                response.RedirectLocation = platform.Address + "oauth2/authorize?redirect_uri=" + HttpUtility.UrlEncode(platform.Address + "szzhzz/sso/callback") + "&client_id=CLIENT-1&response_type=code";
                return "";
            case "/sys-api/v1.0/auth/oauth2/login":
                JObject account = JObject.Parse(request.Body);
                if ((string)account["password"] != "secret") return "{\"code\":\"2001\",\"msg\":\"密码错误\"}";
                return "{\"code\":\"1000\",\"data\":{\"code\":\"AUTH-CODE\",\"newNorroTorFlag\":true}}";
            case "/szzhzz/sso/callback":
                if (HttpUtility.ParseQueryString(request.Path.Substring(request.Path.IndexOf('?')))["code"] != "AUTH-CODE") return "";
                response.AppendHeader("Set-Cookie", "SSO_TOKEN=abc; Path=/");
                response.StatusCode = 302;
                response.RedirectLocation = platform.Address + "szzhzz/index?ticket=T-1";
                return "";
            case "/szzhzz/index":
                return "<html></html>";
        }
        if (!request.Cookies.Contains("SSO_TOKEN=abc")) return "{\"msg\":\"登录信息失效\"}";
        switch (path)
        {
            case "/szzhzz/api/nsrxx/v1/queryNsrxx":
                return "{\"Response\":{\"Data\":{\"Nsrsbh\":\"" + Nsrsbh + "\"}}}";
            case "/szzhzz/api/v1/getPublicKey":
                return "{\"Response\":{\"Data\":{\"PublicKey\":\"04A1B2\"}}}";
            case "/szzhzz/qlfpcx/v1/queryFpjcxx":
                JObject filter = JObject.Parse(request.Body);
                var found = Invoices.Select(JObject.Parse).Where(i => (string)filter["Fphm"] == "" || (string)i["Fphm"] == (string)filter["Fphm"]).ToArray();
                int page = (int)filter["PageNumber"];
                return "{\"Response\":{\"Data\":{\"Total\":" + found.Length + ",\"List\":[" + string.Join(",", found.Skip((page - 1) * 2).Take(2).Select(i => i.ToString())) + "]}}}";
            case "/szzhzz/qlfpcx/v1/exportFile":
                response.ContentType = "application/pdf";
                return "%PDF-1.4 " + HttpUtility.ParseQueryString(request.Path.Substring(request.Path.IndexOf('?')))["Fphm"];
            case "/kpfw/plkj/v1/exportPlkjjg":
                response.ContentType = "application/json;charset=UTF-8";
                return "{\"Response\":{\"Error\":{\"Code\":\"404\",\"Message\":\"无批量开具记录\"}}}";
        }
        throw new Exception("unexpected request " + request.Path);
    }

    private static FakePlatform StartPlatform()
    {
        FakePlatform platform = null;
        platform = new FakePlatform((request, response) => Answer(platform, request, response));
        return platform;
    }

    [Fact]
    public void LoginThroughTheUnifiedAuthenticationAndGetAllInvoiceReadEveryPage()
    {
        using (FakePlatform platform = StartPlatform())
        {
            WebTaxDigitalAccount web = new WebTaxDigitalAccount();
            web.Address = platform.Address;
            web.Nsrsbh = Nsrsbh;
            web.BsyUserName = "13800000000";
            web.BsyPassword = "secret";
            web.Login();
            Assert.True(web.IsLogin);
            Assert.Contains("SSO_TOKEN=abc", web.GetCookieHeader());
            Assert.Equal("04A1B2", web.GetPublicKey());

            DataSet ds = web.GetAllInvoice(2, "01,08,81,85", "01", "", "", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), "");

            DataRow[] hz = ds.Tables["hz"].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(3, hz.Length);
            Assert.Equal(0, ds.Tables["mx"].Rows.Count);
            // A fully digital invoice has no code and its 20-digit number; a paper one keeps its code and number.
            Assert.Equal("", hz[0]["fpdm"]);
            Assert.Equal("24332000000012345678", hz[0]["fphm"]);
            Assert.Equal("3300231130", hz[1]["fpdm"]);
            Assert.Equal("01234567", hz[1]["fphm"]);
            Assert.Equal("85", hz[1]["fplx"]);
            Assert.Equal("", hz[1]["bz"]);
            Assert.Equal(new DateTime(2024, 3, 5, 10, 20, 30), hz[0]["kprq"]);
            Assert.Equal("义乌纺织厂", hz[0]["xfmc"]);
            Assert.Equal(130.00M, hz[0]["se"]);

            var queries = platform.Requests.Where(r => r.Path.StartsWith("/szzhzz/qlfpcx/v1/queryFpjcxx")).Select(r => JObject.Parse(r.Body)).ToArray();
            Assert.Equal(new[] { 1, 2 }, queries.Select(q => (int)q["PageNumber"]));
            Assert.Equal("2", (string)queries[0]["Gjbq"]);
            Assert.Equal(new[] { "01", "08", "81", "85" }, queries[0]["Fppzdm"].Values<string>());
            Assert.Equal("2024-03-31", (string)queries[0]["Kprqz"]);
            JObject account = JObject.Parse(platform.Requests.Single(r => r.Path.StartsWith("/sys-api/")).Body);
            Assert.Equal("CLIENT-1", (string)account["client_id"]);
            Assert.Equal(Nsrsbh, (string)account["nsrsbh"]);
            Assert.Equal("13800000000", (string)account["account"]);
        }
    }

    [Fact]
    public void SavedCookieLoginFindsTheIssuedInvoiceAndDownloadsItsFile()
    {
        using (FakePlatform platform = StartPlatform())
        {
            WebTaxDigitalAccount web = new WebTaxDigitalAccount();
            web.Address = platform.Address;
            web.Nsrsbh = Nsrsbh;
            // An expired session leaves the object logged out, so the callers log in anew.
            Assert.Equal("登录信息失效", Assert.Throws<Exception>(() => web.Login("SSO_TOKEN=old")).Message);
            Assert.False(web.IsLogin);
            Assert.Throws<Exception>(() => web.GetAllInvoiceList(1, "", "", "", "", DateTime.Today, DateTime.Today, ""));

            web.Login("SSO_TOKEN=abc; path=/");
            Assert.True(web.IsLogin);
            DataTable list = web.GetAllInvoiceList(1, "", "", "", "24332000000012345679", new DateTime(2024, 3, 6), new DateTime(2024, 3, 6), "");
            DataRow row = list.Rows.Cast<DataRow>().Single();
            // For issued invoices the other side is the buyer.
            Assert.Equal("杭州出口有限公司", row["nsrmc"]);
            Assert.Equal(Nsrsbh, row["nsrsbh"]);
            Assert.Equal(new DateTime(2024, 3, 6, 9, 0, 0), row["kprq"]);

            using (Stream pdf = web.DownloadInvoice("24332000000012345679", (DateTime)row["kprq"], "PDF"))
                Assert.Equal("%PDF-1.4 24332000000012345679", new StreamReader(pdf).ReadToEnd());
            Assert.Contains("Jslx=PDF", platform.Requests.Last().Path);

            // A platform error in place of the file is reported, not handed on as the file.
            Assert.Equal("[批量开具结果下载]无批量开具记录", Assert.Throws<Exception>(() => web.DownloadBatchInvoiceRecord(new DateTime(2024, 3, 1), new DateTime(2024, 3, 31))).Message);
        }
    }
}
