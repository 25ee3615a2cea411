using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using InvoiceAssistant.AutomaticInvoicing;
using Xunit;

namespace InvoiceAssistant.AutomaticInvoicing.Tests
{
    public class InvoiceFactoryTests
    {
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A line as the Server's GetCkfpFactory makes it: tax-inclusive amount, price = amount / quantity.
        private static InvoiceItem Item(string name, decimal je, decimal sl, decimal slv)
        {
            InvoiceItem item = new InvoiceItem();
            item.Spmc = name;
            item.Spbm = "1010101";
            item.Jldw = "件";
            item.Je = je;
            item.Sl = sl;
            item.Dj = je / sl;
            item.Slv = slv;
            if (slv == 0)
            {
                item.Syyhzcbz = "1";
                item.Lslbz = "1";
                item.Yhzcsm = "免税";
            }
            return item;
        }

        private static Invoice NewInvoice(params InvoiceItem[] items)
        {
            Invoice invoice = new Invoice();
            invoice.Gfmc = "海外贸易有限公司";
            invoice.Gfsh = "91330100MA2AAAAA0X";
            invoice.Xfmc = "杭州出口有限公司";
            invoice.Xfsh = "91330100MA2BBBBB1Y";
            invoice.XfAddress = "杭州市文三路1号";
            invoice.XfTel = "0571-88888888";
            invoice.Xfdzdh = invoice.XfAddress + invoice.XfTel;
            invoice.Hsbz = "0";
            invoice.Bz = "出口业务";
            foreach (InvoiceItem item in items) invoice.Spxx.Add(item);
            return invoice;
        }

        // Each written invoice (Fpsj) of the paper files, as its rows (Je + Se, Sl).
        private static List<List<decimal[]>> PaperInvoices(string[] files)
        {
            List<List<decimal[]>> invoices = new List<List<decimal[]>>();
            foreach (string file in files)
            {
                XmlDocument document = new XmlDocument();
                document.Load(file);
                foreach (XmlNode fpsj in document.SelectNodes("/Kp/Fpxx/Fpsj"))
                    invoices.Add(fpsj.SelectNodes("Fp/Spxx/Sph").Cast<XmlNode>().Select(sph => new[] {
                        decimal.Parse(sph["Je"].InnerText) + decimal.Parse(sph["Se"].InnerText), decimal.Parse(sph["Sl"].InnerText) }).ToList());
            }
            return invoices;
        }

        private static List<List<decimal[]>> OutputPaper(decimal limit, bool supportList, params InvoiceItem[] items)
        {
            PaperInvoiceFactory factory = new PaperInvoiceFactory();
            factory.AmountUpperLimit = limit;
            factory.IsSupportList = supportList;
            factory.InvoiceList.Add(NewInvoice(items));
            return PaperInvoices(factory.OutputMultipleXmlFile(Path.Combine(NewFolder(), "IA_310120230512345678.xml")));
        }

        [Fact]
        public void PaperFactoryWritesOneInvoicePerTaxRate()
        {
            PaperInvoiceFactory factory = new PaperInvoiceFactory();
            factory.AmountUpperLimit = 100000;
            factory.IsSupportAllTaxRate = false;
            factory.InvoiceList.Add(NewInvoice(Item("棉布", 1130.00M, 10, 0.13M), Item("丝巾", 500.00M, 5, 0), Item("毛巾", 226.00M, 2, 0.13M)));
            string folder = NewFolder();
            string[] files = factory.OutputMultipleXmlFile(Path.Combine(folder, "IA_310120230512345678.xml"));

            Assert.Equal(new[] { "IA_310120230512345678_1.xml", "IA_310120230512345678_2.xml" }, files.Select(Path.GetFileName));
            XmlDocument first = new XmlDocument();
            first.Load(files[0]);
            Assert.Equal("GBK", ((XmlDeclaration)first.FirstChild).Encoding);
            Assert.Equal("1", first.SelectSingleNode("/Kp/Fpxx/Zsl").InnerText);
            Assert.Equal("海外贸易有限公司", first.SelectSingleNode("/Kp/Fpxx/Fpsj/Fp/Gfmc").InnerText);
            XmlNodeList rows = first.SelectNodes("/Kp/Fpxx/Fpsj/Fp/Spxx/Sph");
            Assert.Equal(new[] { "棉布", "毛巾" }, rows.Cast<XmlNode>().Select(r => r["Spmc"].InnerText));
            Assert.Equal(new[] { "1", "2" }, rows.Cast<XmlNode>().Select(r => r["Xh"].InnerText));
            // 1130.00 at 13% is 1000.00 + 130.00; the price is the net price.
            Assert.Equal(1000.00M, decimal.Parse(rows[0]["Je"].InnerText));
            Assert.Equal(130.00M, decimal.Parse(rows[0]["Se"].InnerText));
            Assert.Equal(100M, decimal.Parse(rows[0]["Dj"].InnerText));

            XmlDocument second = new XmlDocument();
            second.Load(files[1]);
            XmlNode exempt = second.SelectSingleNode("/Kp/Fpxx/Fpsj/Fp/Spxx/Sph");
            Assert.Equal("丝巾", exempt["Spmc"].InnerText);
            Assert.Equal(500.00M, decimal.Parse(exempt["Je"].InnerText));
            Assert.Equal(0M, decimal.Parse(exempt["Se"].InnerText));
            Assert.Equal("免税", exempt["Yhzcsm"].InnerText);
        }

        [Fact]
        public void PaperFactoryKeepsEachInvoiceUnderTheAmountLimit()
        {
            // A row above the limit is cut into whole units: 9900 (99 units), 9900, then the rest.
            List<List<decimal[]>> invoices = OutputPaper(10000, true, Item("棉布", 25000.00M, 250, 0));
            Assert.Equal(new[] { 9900M, 9900M, 5200M }, invoices.Select(i => i.Sum(r => r[0])));
            Assert.Equal(new[] { 99M, 99M, 52M }, invoices.Select(i => i.Sum(r => r[1])));

            // A running total between limit - 1 and the limit takes no further row: 9999.50 + 100 goes on two invoices.
            invoices = OutputPaper(10000, true, Item("棉布", 5000.00M, 1, 0), Item("丝巾", 4999.50M, 1, 0), Item("毛巾", 100.00M, 1, 0));
            Assert.Equal(new[] { 9999.50M, 100M }, invoices.Select(i => i.Sum(r => r[0])));
        }

        [Fact]
        public void PaperFactoryWithoutListStartsANewInvoiceAfterEightRows()
        {
            // The ninth row opens a new invoice, which takes it whole: the limit counts from the new invoice.
            InvoiceItem[] items = Enumerable.Range(1, 8).Select(i => Item("棉布" + i, 1000.00M, 10, 0)).Concat(new[] { Item("丝巾", 5000.00M, 1, 0) }).ToArray();
            List<List<decimal[]>> invoices = OutputPaper(10000, false, items);
            Assert.Equal(new[] { 8, 1 }, invoices.Select(i => i.Count));
            Assert.Equal(5000M, invoices[1][0][0]);
        }

        [Fact]
        public void FactoriesWriteABareFileNameIntoTheCurrentFolder()
        {
            string current = Environment.CurrentDirectory;
            string folder = NewFolder();
            Environment.CurrentDirectory = folder;
            try
            {
                InvoiceFactory[] factories = { new PaperInvoiceFactory(), new ElectronicInvoiceFactory() };
                for (int i = 0; i < factories.Length; i++)
                {
                    factories[i].AmountUpperLimit = 100000;
                    factories[i].InvoiceList.Add(NewInvoice(Item("棉布", 1130.00M, 10, 0.13M)));
                    factories[i].OutputMultipleXmlFile("IA_" + (i + 1) + ".xml");
                }
            }
            finally { Environment.CurrentDirectory = current; }
            Assert.Equal(new[] { "IA_1_1.xml", "IA_2_1.xml" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void ElectronicFactoryWritesTheRequestTheLocalLogReads()
        {
            ElectronicInvoiceFactory factory = new ElectronicInvoiceFactory();
            factory.AmountUpperLimit = 1000;
            factory.IsSupportAllTaxRate = true;
            factory.InvoiceList.Add(NewInvoice(Item("棉布", 1130.00M, 10, 0.13M), Item("丝巾", 500.00M, 5, 0)));
            string[] files = factory.OutputMultipleXmlFile(Path.Combine(NewFolder(), "IA_310120230512345678.xml"));

            // 1130 + 500 under a limit of 1000: 904 (8 units), then 226 + 500 on the second invoice.
            Assert.Equal(2, files.Length);
            DataSet first = new DataSet();
            first.ReadXml(files[0]);
            Assert.Equal(5, first.Tables.Count);
            DataRow header = first.Tables[2].Rows[0];
            Assert.Equal("海外贸易有限公司", (string)header["GMF_MC"]);
            Assert.Equal("91330100MA2AAAAA0X", (string)header["GMF_NSRSBH"]);
            Assert.Equal("杭州市文三路1号0571-88888888", (string)header["XSF_DZDH"]);
            Assert.Equal(20, ((string)header["FPQQLSH"]).Length);
            Assert.Equal("800.00", (string)header["HJJE"]);
            Assert.Equal("104.00", (string)header["HJSE"]);
            Assert.Equal("8", (string)first.Tables[4].Rows[0]["XMSL"]);

            DataSet second = new DataSet();
            second.ReadXml(files[1]);
            Assert.Equal(new[] { "棉布", "丝巾" }, second.Tables[4].Rows.Cast<DataRow>().Select(r => (string)r["XMMC"]));
            Assert.Equal("700.00", (string)second.Tables[2].Rows[0]["HJJE"]);
            Assert.Equal("26.00", (string)second.Tables[2].Rows[0]["HJSE"]);
            Assert.NotEqual(header["FPQQLSH"], second.Tables[2].Rows[0]["FPQQLSH"]);
        }

        [Fact]
        public void DigitalFactorySplitsSellerAddressAndNamesItemsByTaxCode()
        {
            DigitalElectronicInvoiceFactory factory = new DigitalElectronicInvoiceFactory();
            factory.AmountUpperLimit = 100000;
            InvoiceItem item = Item("棉布", 1130.00M, 10, 0.13M);
            item.Spbmjc = "纺织产品";
            factory.InvoiceList.Add(NewInvoice(item));
            string[] files = factory.OutputMultipleXmlFile(Path.Combine(NewFolder(), "IA_310120230512345678.xml"));

            DataSet request = new DataSet();
            request.ReadXml(Assert.Single(files));
            DataRow header = request.Tables[2].Rows[0];
            Assert.Equal("杭州市文三路1号", (string)header["XSF_DZ"]);
            Assert.Equal("0571-88888888", (string)header["XSF_DH"]);
            Assert.False(request.Tables[2].Columns.Contains("XSF_DZDH"));
            Assert.Equal("*纺织产品*棉布", (string)request.Tables[4].Rows[0]["XMMC"]);
        }
    }
}
