// ZlbpElectronicInvoice.GetZyfpData: an invoice package of 003's ZzsfpDownloadForm opened here, without
// the platform: the digital envelope (the type code and the file key, under the company's public key) is
// opened with the company's key file and password, and the encrypted OFD invoice is read. The key file is
// a test key made for these tests (PKCS#12, password 123456).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using InvoiceAssistant.Authentication;
using Xunit;

public class ZlbpElectronicInvoiceTests
{
    private const string KeyFile = "MIIGAQIBAzCCBccGCSqGSIb3DQEHAaCCBbgEggW0MIIFsDCCAq8GCSqGSIb3DQEHBqCCAqAwggKcAgEAMIIClQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQYwDgQIST8Y1mIFxDkCAggAgIICaG1dnWV+GABl+KeXr5xBz3z4P/SoLHnOtwLycLmZlz1JtN5tNZimaZ31/Uyakq0FkHw4qBns0cyJFopve2nyxphLQNbvphZGeuzsp4Lir13VpBAEQuawwIfNZpXxqefwxYYHAulFMV/0nMpcQHUVBPQk/huHdB0eh5rRbRPTm1JEfdroplW5ARL/UQLUvEzMZH2QT39LzNahIMS49OBm8g8pUTu/IK/XpCmpPL6y0ZjjAXmqfxG/mssjZSMzK0+2ays+zLSAuaXHtYN2MCDYc7ZNSNQ2KsJ19oedSVc4i7kSmKsJMQaw6PH2OoTq5SzAoYyr8PIAxNc5LiF91a1ktJi9JBu4YzJNzN5nlObDbFTQu74DHPpGMGp9K6eJJ8ciBNCf/l8TeeXYgIm+hMXnqZkWsF3HNWSM7Pc7SBiH0ybntIR4sflicNDL0LFM5fSHl0crdXCZ/l1MafD/Q5ARJ26wOqU5gkuPMzJeYCgo/l7vv3TUqf1ibxfP5Si84UDgaZapm5g+nX7D7KkD/S6cYlQ5AXzqs2Bw6SETZ/3mhz8Lsd0eYtX43zZvzQvaGMKEyM3OHhbODS47FfodB6Cgaxh3mLWqVgQD0Fs9dPlCNc/bBVBzB1dtLjBFYV8lwZQv80tJt0FG4DBcV7PuQ61M6u4zU1veq5Rl5Op1Nr5ieuTF7QCP8UBm0NvRYJsINS2K1TgB6FZ1jCi+4wZRMdFRPNGDRgalsU7FULLqsLvIqg1pPW//8CPgZy3Qv3N8yPRD0ItDpJkcpQrg+alHbgErHjz77w9SqK94Dvja8+6RMYBMkdNsjVvRmIIwggL5BgkqhkiG9w0BBwGgggLqBIIC5jCCAuIwggLeBgsqhkiG9w0BDAoBAqCCAqYwggKiMBwGCiqGSIb3DQEMAQMwDgQIih5UBsPfgUQCAggABIICgHASTTbem8XdQiHYBJiXYPGA3fn8jpViAmzHUB9iIUYkQw680C7a39icPrnu40eUoNOgKpJVkXAgcvca2yzcCPxAp1Pawl1RYsws/ZgEe5pHSfXe3Ym7s/m+jwAE7Xl0P++TOGEzS3nR6oLVqGw+49iIhB5FA3yhG2NzrQgYjQv0bD/179EH3dFlAUKUxfYrsiDYOle6hb6zEu8CnnrXZSytZYztbKJ0BhiPAZuXP5iPUOvlGmKITG/mbmHpWehFFB51Ul3nk1GGHz+Q1QVVGDC1oemCsKxNq8ZvC43kE+GLnF36uE38bIFXnVPQbEJnuWRZ24hyq0Lcg5kzRrZUOt+OAyXpSdtFZF2qCYSRSWby9ZYdUdztHnSERtnBGp2vU69t8RxxBKDcKfLcA8ymF4zShLDEaX/GLmwEzYOSB8aoOIKFQc/sFGXV32J8RDtmzSPF+KbubBx27pBGcHj8ZT0qVYtQEYW7Y6HAjV6clsw7Fsn1lto6CX56YoWc8NFzBb825zjYcZMsUd8gQwtudk5MSxRQqHhZzX6n1HJgARl5/UNClgSl9WHkgTih6sPnChyD1Y4Zo+5UxiAGQrscths9CHUZbkaRD+1I0KpVyOZxme0VMqvFZ5hjIyZwvp3blGDq/hTReybQIIHvKjLrPG6y5Ta+lsTYhBgn4X4GqeCMhWFhzXma/gl09CHATqH1tKMuA8M6BgCM9S5aXgcKPVze4pfo6VeA3u3pAYllYT7Duif6lZ4jWZhZftEfr2LvT/97Y7JL4ajb8Lca0f9W3cvPrt2ZjYoSPWcJ875hXJIHV+XyrMImjuS8+vV+bvxAY8z5ssu81ajUtXd94Esm+K0xJTAjBgkqhkiG9w0BCRUxFgQUTbX2I6YXmshFBXB9nQS1Cj+qRrowMTAhMAkGBSsOAwIaBQAEFMzGDHdi2oRIK5DzJXFnc15NTN5rBAidTEdPXBk2uAICCAA=";

    private const string OriginalInvoice = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<eInvoice xmlns:fp=""http://www.edrm.org.cn/schema/e-invoice/2019"">
  <fp:InvoiceCode></fp:InvoiceCode>
  <fp:InvoiceNo>24332000000012345678</fp:InvoiceNo>
  <fp:InvoiceCheckCode></fp:InvoiceCheckCode>
  <fp:IssueDate>2024年03月05日</fp:IssueDate>
  <fp:Buyer><fp:BuyerName>杭州出口有限公司</fp:BuyerName><fp:BuyerTaxID>91330100MA2BBBBB1Y</fp:BuyerTaxID><fp:BuyerAddrTel></fp:BuyerAddrTel><fp:BuyerFinancialAccount></fp:BuyerFinancialAccount></fp:Buyer>
  <fp:Seller><fp:SellerName>义乌纺织厂</fp:SellerName><fp:SellerTaxID>91330782MA2CCCCC2Z</fp:SellerTaxID><fp:SellerAddrTel>义乌</fp:SellerAddrTel><fp:SellerFinancialAccount>农行</fp:SellerFinancialAccount></fp:Seller>
  <fp:TaxExclusiveTotalAmount>1500.00</fp:TaxExclusiveTotalAmount>
  <fp:TaxTotalAmount>195.00</fp:TaxTotalAmount>
  <fp:Note>报关单330120240000012345</fp:Note>
  <fp:InvoiceClerk>张三</fp:InvoiceClerk>
  <fp:Checker></fp:Checker>
  <fp:Payee></fp:Payee>
  <fp:GoodsInfos>
    <fp:GoodsInfo><fp:Item>*纺织产品*棉布</fp:Item><fp:Specification>1.5米</fp:Specification><fp:MeasurementDimension>米</fp:MeasurementDimension><fp:Price>100</fp:Price><fp:Quantity>10</fp:Quantity><fp:Amount>1000.00</fp:Amount><fp:TaxScheme>13%</fp:TaxScheme><fp:TaxAmount>130.00</fp:TaxAmount></fp:GoodsInfo>
    <fp:GoodsInfo><fp:Item>*纺织产品*丝巾</fp:Item><fp:Specification></fp:Specification><fp:MeasurementDimension>条</fp:MeasurementDimension><fp:Price>100</fp:Price><fp:Quantity>5</fp:Quantity><fp:Amount>500.00</fp:Amount><fp:TaxScheme>13%</fp:TaxScheme><fp:TaxAmount>65.00</fp:TaxAmount></fp:GoodsInfo>
  </fp:GoodsInfos>
</eInvoice>";

    /// <summary>What the platform sends for one invoice: the envelope and the encrypted OFD, both Base64.</summary>
    private static string[] MakePackage(string fplx)
    {
        MemoryStream ofd = new MemoryStream();
        using (ZipOutputStream zip = new ZipOutputStream(ofd))
        {
            zip.PutNextEntry(new ZipEntry("Doc_0/Attachs/original_invoice.xml"));
            byte[] bytes = Encoding.UTF8.GetBytes(OriginalInvoice);
            zip.Write(bytes, 0, bytes.Length);
        }
        byte[] data = ofd.ToArray();
        using (RijndaelManaged aes = new RijndaelManaged { KeySize = 128, Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
        {
            aes.GenerateKey();
            byte[] layoutFile = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
            string envelope = "{\"fplx\":\"" + fplx + "\",\"key\":\"" + Convert.ToBase64String(aes.Key) + "\"}";
            RSA publicKey = (RSA)new X509Certificate2(Convert.FromBase64String(KeyFile), "123456").PublicKey.Key;
            byte[] sealedEnvelope = publicKey.Encrypt(Encoding.UTF8.GetBytes(envelope), RSAEncryptionPadding.Pkcs1);
            return new[] { Convert.ToBase64String(sealedEnvelope), Convert.ToBase64String(layoutFile) };
        }
    }

    [Fact]
    public void GetZyfpDataOpensTheEnvelopeAndReadsTheInvoice()
    {
        string[] package = MakePackage("81");
        ZlbpElectronicInvoice zlbp = new ZlbpElectronicInvoice();
        zlbp.Nsrsbh = "91330100MA2BBBBB1Y";
        zlbp.PrivateKey = KeyFile;
        zlbp.Password = "123456";

        DataSet ds = zlbp.GetZyfpData(package[0], package[1]);

        DataRow hz = ds.Tables[0].Rows.Cast<DataRow>().Single();
        Assert.Equal("81", hz["fplx"]);
        Assert.Equal("", hz["fpdm"]);
        Assert.Equal("24332000000012345678", hz["fphm"]);
        Assert.Equal(new DateTime(2024, 3, 5), hz["kprq"]);
        Assert.Equal("91330782MA2CCCCC2Z", hz["xfsbh"]);
        Assert.Equal(195.00M, hz["se"]);
        Assert.Equal(1695.00M, hz["jshj"]);
        Assert.Equal("报关单330120240000012345", hz["bz"]);
        DataRow[] mx = ds.Tables["mx"].Rows.Cast<DataRow>().ToArray();
        Assert.Equal(new[] { 1M, 2M }, mx.Select(r => (decimal)r["id"]));
        Assert.Equal("*纺织产品*丝巾", mx[1]["hwmc"]);
        Assert.Equal(0.13M, mx[1]["slv"]);

        // A wrong password does not open the key file.
        zlbp.Password = "654321";
        Assert.Equal("浙里办票企业密钥或密码错误！", Assert.Throws<Exception>(() => zlbp.GetZyfpData(package[0], package[1])).Message);
    }
}
