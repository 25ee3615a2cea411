// WebElectronicInvoice against a local stand-in of the e-invoice service platform: the file link that
// 001's DzfpLogForm and DzfpLocalLogForm fetch with the platform account when there is no app token.
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using InvoiceAssistant.Authentication;
using Xunit;

public class WebElectronicInvoiceTests
{
    [Fact]
    public void DownloadElectronicInvoiceLogsInOnceAndReturnsTheFileLink()
    {
        using (FakePlatform platform = new FakePlatform((request, response) =>
        {
            NameValueCollection form = HttpUtility.ParseQueryString(request.Body);
            if (request.Path == "/api/user/login")
                return form["password"] == "pa ss" ? "{\"code\":\"0000\",\"data\":{\"token\":\"T-9\"}}" : "{\"code\":\"1001\",\"msg\":\"用户名或密码错误\"}";
            if (request.Path == "/api/invoice/getPdfUrl" && form["token"] == "T-9")
                return "{\"code\":\"0000\",\"data\":{\"pdfUrl\":\"https://files.example/" + form["fpdm"] + form["fphm"] + ".pdf\"}}";
            return "{\"code\":\"1002\",\"msg\":\"未登录\"}";
        }))
        {
            WebElectronicInvoice web = new WebElectronicInvoice(platform.Address, "user", "pa ss");
            Assert.Equal("https://files.example/03300210011197512573.pdf", web.DownloadElectronicInvoice("033002100111", "97512573", new DateTime(2021, 12, 25), 4690.27m, 609.73m));
            Assert.Equal("https://files.example/03300210011197512574.pdf", web.DownloadElectronicInvoice("033002100111", "97512574", new DateTime(2021, 12, 25), 0m, 0m));

            Assert.Single(platform.Requests, r => r.Path == "/api/user/login");
            NameValueCollection query = HttpUtility.ParseQueryString(platform.Requests[1].Body);
            Assert.Equal("2021-12-25", query["kprq"]);
            Assert.Equal("5300.00", query["jshj"]);

            Exception refused = Assert.Throws<Exception>(() => new WebElectronicInvoice(platform.Address, "user", "wrong").DownloadElectronicInvoice("033002100111", "97512573", new DateTime(2021, 12, 25), 0m, 0m));
            Assert.Equal("用户名或密码错误", refused.Message);
        }
    }
}
