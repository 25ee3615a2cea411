using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using InvoiceAssistant.AutomaticInvoicing;
using Xunit;

namespace InvoiceAssistant.AutomaticInvoicing.Tests
{
    public class InvoiceAnalysisFactoryTests
    {
        private const string OriginalInvoice = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<eInvoice xmlns:fp=""http://www.edrm.org.cn/schema/e-invoice/2019"">
  <fp:InvoiceCode>033001900111</fp:InvoiceCode>
  <fp:InvoiceNo>12345678</fp:InvoiceNo>
  <fp:InvoiceCheckCode>12345678901234567890</fp:InvoiceCheckCode>
  <fp:IssueDate>2023年05月12日</fp:IssueDate>
  <fp:Buyer><fp:BuyerName>杭州出口有限公司</fp:BuyerName><fp:BuyerTaxID>91330100MA2BBBBB1Y</fp:BuyerTaxID><fp:BuyerAddrTel>杭州市文三路1号0571-88888888</fp:BuyerAddrTel><fp:BuyerFinancialAccount>工商银行1202</fp:BuyerFinancialAccount></fp:Buyer>
  <fp:Seller><fp:SellerName>义乌纺织厂</fp:SellerName><fp:SellerTaxID>91330782MA2CCCCC2Z</fp:SellerTaxID><fp:SellerAddrTel>义乌市稠州路2号0579-8555</fp:SellerAddrTel><fp:SellerFinancialAccount>农业银行3303</fp:SellerFinancialAccount></fp:Seller>
  <fp:TaxExclusiveTotalAmount>1500.00</fp:TaxExclusiveTotalAmount>
  <fp:TaxTotalAmount>130.00</fp:TaxTotalAmount>
  <fp:Note>合同HT-01</fp:Note>
  <fp:InvoiceClerk>张三</fp:InvoiceClerk>
  <fp:Checker>李四</fp:Checker>
  <fp:Payee>王五</fp:Payee>
  <fp:GoodsInfos>
    <fp:GoodsInfo><fp:Item>*纺织产品*棉布</fp:Item><fp:Specification>1.5米</fp:Specification><fp:MeasurementDimension>米</fp:MeasurementDimension><fp:Price>100</fp:Price><fp:Quantity>10</fp:Quantity><fp:Amount>1000.00</fp:Amount><fp:TaxScheme>13%</fp:TaxScheme><fp:TaxAmount>130.00</fp:TaxAmount></fp:GoodsInfo>
    <fp:GoodsInfo><fp:Item>*纺织产品*丝巾</fp:Item><fp:Specification></fp:Specification><fp:MeasurementDimension>条</fp:MeasurementDimension><fp:Price>100</fp:Price><fp:Quantity>5</fp:Quantity><fp:Amount>500.00</fp:Amount><fp:TaxScheme>免税</fp:TaxScheme><fp:TaxAmount>***</fp:TaxAmount></fp:GoodsInfo>
  </fp:GoodsInfos>
</eInvoice>";

        private static string MakeOfd(string attachment)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ofd");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(file)))
            {
                foreach (string[] entry in new[] { new[] { "OFD.xml", "<ofd:OFD/>" }, new[] { attachment, OriginalInvoice } })
                {
                    zip.PutNextEntry(new ZipEntry(entry[0]));
                    byte[] bytes = Encoding.UTF8.GetBytes(entry[1]);
                    zip.Write(bytes, 0, bytes.Length);
                }
            }
            return file;
        }

        [Fact]
        public void AnalysisReadsTheInvoiceOfAnOfdPackage()
        {
            Invoice invoice = InvoiceAnalysisFactory.Analysis(MakeOfd("Doc_0/Attachs/original_invoice.xml"));

            Assert.Equal("033001900111", invoice.Fpdm);
            Assert.Equal("12345678", invoice.Fphm);
            Assert.Equal(new DateTime(2023, 5, 12), invoice.Kprq);
            Assert.Equal("杭州出口有限公司", invoice.Gfmc);
            Assert.Equal("91330782MA2CCCCC2Z", invoice.Xfsh);
            Assert.Equal(1630.00M, invoice.Jshj);
            Assert.Equal("张三", invoice.Kpr);
            Assert.Equal(2, invoice.Spxx.Count);
            Assert.Equal(0.13M, invoice.Spxx[0].Slv);
            Assert.Equal(130.00M, invoice.Spxx[0].Se);
            // A masked tax (***) under 免税 is a zero rate with the exemption flags.
            Assert.Equal(0M, invoice.Spxx[1].Slv);
            Assert.Equal("1", invoice.Spxx[1].Lslbz);
            Assert.Equal("免税", invoice.Spxx[1].Yhzcsm);
        }

        [Fact]
        public void AnalysisRefusesPackagesWithoutTheInvoiceAndOtherFileTypes()
        {
            Exception missing = Assert.Throws<Exception>(() => InvoiceAnalysisFactory.Analysis(MakeOfd("Doc_0/Attachs/other.xml")));
            Assert.Equal("XML文件读取失败！", missing.Message);
            Assert.Equal("不支持该类型的发票！", Assert.Throws<Exception>(() => InvoiceAnalysisFactory.Analysis("a.jpg")).Message);
        }
    }
}
