// WebAuthentication (the VAT-invoice confirmation site) against a local stand-in of the site: the login
// handshake and one invoice's header and lines, as 011's ZyfpBrowseForm downloads them. The signing
// device is the Cryp_Ctl stand-in (no card: empty hello and auth codes).
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web;
using InvoiceAssistant.Authentication;
using Xunit;

public class WebAuthenticationTests
{
    private static string Jsonp(string path, string json)
    {
        string callback = HttpUtility.ParseQueryString(path.Substring(path.IndexOf('?') + 1))["callback"];
        return callback + "(" + json + ")";
    }

    private static string Answer(FakePlatform.Request request)
    {
        NameValueCollection form = HttpUtility.ParseQueryString(request.Body);
        if (request.Method == "GET" && request.Path == "/")
            return "<html><script>var ymbb = \"4.1.01\";</script></html>";
        if (request.Path.StartsWith("/NSbsqWW/login.do") && form["type"] == "CLIENT-HELLO")
            return Jsonp(request.Path, "{\"key1\":\"01\",\"key2\":\"server-hello\",\"key3\":\"server-random\"}");
        if (request.Path.StartsWith("/NSbsqWW/querymm.do"))
            return Jsonp(request.Path, "{\"ts\":\"1700000000\",\"page\":\"\"}");
        if (request.Path.StartsWith("/NSbsqWW/login.do") && form["type"] == "CLIENT-AUTH")
            return Jsonp(request.Path, "{\"key1\":\"01\",\"key2\":\"TOKEN-1\",\"key4\":\"2024-03-20\"}");
        if (request.Path.StartsWith("/NSbsqWW/qrgycx.do"))
            return Jsonp(request.Path, "{\"key1\":\"200\",\"key5\":\"202403\",\"key6\":\"20240101-20240331\"}");
        if (request.Path.StartsWith("/NFpxzWW/fpcx.do") && form["id"] == "cxpmxx")
            return Jsonp(request.Path, "{\"fpdm\":\"3300231130\",\"fphm\":\"01234567\",\"kprq\":\"2024-03-05\",\"gfmc\":\"杭州出口有限公司\",\"gfsh\":\"91330100MA2BBBBB1Y\",\"gfdzdh\":\"杭州\",\"gfyhzh\":\"工行\",\"xfmc\":\"义乌纺织厂\",\"xfsh\":\"91330782MA2CCCCC2Z\",\"xfdzdh\":\"义乌\",\"xfyhzh\":\"农行\",\"je\":\"1500.00\",\"se\":\"195.00\",\"jshj\":\"1695.00\",\"kpr\":\"张三\"}");
        if (request.Path.StartsWith("/NFpxzWW/fpcx.do") && form["id"] == "cxhwxx" && form["sjly"] == "1")
            return Jsonp(request.Path, "{\"key1\":\"200\",\"key3\":{\"iTotalRecords\":0,\"aaData\":[]}}");
        if (request.Path.StartsWith("/NFpxzWW/fpcx.do") && form["id"] == "cxhwxx" && form["sjly"] == "2")
            return Jsonp(request.Path, "{\"key1\":\"200\",\"key3\":{\"iTotalRecords\":3,\"aaData\":[" +
                "[\"1\",\"明细不全未查询到明细数据\",\"\",\"\",\"\",\"\",\"\",\"0\",\"0\",\"0\"]," +
                "[\"2\",\"*纺织产品*棉布\",\"1040201\",\"1.5米\",\"米\",\"10\",\"100\",\"1000.00\",\"0.13\",\"130.00\"]," +
                "[\"3\",\"*纺织产品*丝巾\",\"1040202\",\"\",\"条\",\"\",\"\",\"500.00\",\"0.13\",\"65.00\"]]}}");
        throw new Exception("unexpected request " + request.Path);
    }

    [Fact]
    public void LoginAndGetZyfpDataReadTheInvoiceFromTheSite()
    {
        using (FakePlatform site = new FakePlatform((request, response) => Answer(request)))
        {
            WebAuthentication web = new WebAuthentication(site.Address.TrimEnd('/'), "123456");
            web.Login();
            DataSet ds = web.GetZyfpData("330023113001234567", new DateTime(2024, 3, 5));

            DataRow hz = ds.Tables["hz"].Rows.Cast<DataRow>().Single();
            Assert.Equal("3300231130", hz["fpdm"]);
            Assert.Equal("01234567", hz["fphm"]);
            Assert.Equal(new DateTime(2024, 3, 5), hz["kprq"]);
            Assert.Equal("91330782MA2CCCCC2Z", hz["xfsbh"]);
            Assert.Equal(1695.00M, hz["jshj"]);
            // The lines come from the second source; its placeholder first line is dropped and the rest renumbered.
            DataRow[] mx = ds.Tables["mx"].Rows.Cast<DataRow>().ToArray();
            Assert.Equal(2, mx.Length);
            Assert.Equal(1M, mx[0]["id"]);
            Assert.Equal("*纺织产品*棉布", mx[0]["hwmc"]);
            Assert.Equal(10M, mx[0]["sl"]);
            Assert.Equal(2M, mx[1]["id"]);
            Assert.Equal(DBNull.Value, mx[1]["sl"]);
            Assert.Equal(65.00M, mx[1]["se"]);

            // The queries carry the session the handshake gave and the page version the site declared.
            NameValueCollection query = HttpUtility.ParseQueryString(site.Requests.First(r => r.Path.StartsWith("/NFpxzWW/fpcx.do")).Body);
            Assert.Equal("TOKEN-1", query["token"]);
            Assert.Equal("4.1.01", query["ymbb"]);
            Assert.Equal("1", query["fplx"]);
            NameValueCollection auth = HttpUtility.ParseQueryString(site.Requests.Single(r => r.Body.Contains("CLIENT-AUTH")).Body);
            Assert.Equal("server-random", auth["serverRandom"]);
            Assert.Equal("1700000000", auth["ts"]);
        }
    }

    [Fact]
    public void GetZyfpDataReadsNoLineTwiceWhenTheNextPageOfLinesCannotBeFetched()
    {
        // 12 lines come 10 a page; every try at the second page fails.
        string page = string.Join(",", Enumerable.Range(1, 10).Select(i => "[\"" + i + "\",\"*纺织产品*棉布\",\"1040201\",\"\",\"米\",\"10\",\"100\",\"1000.00\",\"0.13\",\"130.00\"]"));
        using (FakePlatform site = new FakePlatform((request, response) =>
        {
            NameValueCollection form = HttpUtility.ParseQueryString(request.Body);
            if (!request.Path.StartsWith("/NFpxzWW/fpcx.do") || form["id"] != "cxhwxx")
                return Answer(request);
            if (form["aoData"].Contains("\"iDisplayStart\",\"value\":0}"))
                return Jsonp(request.Path, "{\"key1\":\"200\",\"key3\":{\"iTotalRecords\":12,\"aaData\":[" + page + "]}}");
            throw new Exception("site busy");
        }))
        {
            WebAuthentication web = new WebAuthentication(site.Address.TrimEnd('/'), "123456");
            web.Login();
            DataSet ds = web.GetZyfpData("330023113001234567", new DateTime(2024, 3, 5));

            Assert.Equal("01234567", ds.Tables["hz"].Rows.Cast<DataRow>().Single()["fphm"]);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => (decimal)i), ds.Tables["mx"].Rows.Cast<DataRow>().Select(r => (decimal)r["id"]));
        }
    }
}
