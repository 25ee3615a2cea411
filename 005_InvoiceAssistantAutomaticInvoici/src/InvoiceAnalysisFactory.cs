/*
 * Turns an invoice file into an Invoice by dispatching on the file extension. For OFD input,
 * ReadXmlFile reads the file as a zip package and pulls one embedded XML entry out as bytes.
 * AnalysisOFD then maps that XML's fp:-prefixed elements onto Invoice header properties and builds
 * one InvoiceItem per goods entry. All methods are static and share no state. A missing file, a
 * missing entry, an unsupported extension or malformed values each surface as an exception to the
 * caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;

namespace InvoiceAssistant.AutomaticInvoicing
{
    /// <summary>
    /// 发票解析工厂，按后缀名解析PDF、OFD文件内容为发票Invoice类
    /// </summary>
    public class InvoiceAnalysisFactory
    {

        /// <summary>
        /// 读取zip包内文件并返回字节流
        /// </summary>
        /// <param name="ofdFileName">OFD文件名</param>
        /// <param name="entryName">条目字符串(目录/文件名)</param>
        /// <returns></returns>
        private static byte[] ReadXmlFile(string ofdFileName, string entryName)
        {
            // Checked before opening so a missing path fails with this message rather than a
            // file-open exception.
            if (!File.Exists(ofdFileName))
                throw new Exception("源文件不存在！");

            // ZipInputStream reads the archive forward only, entry by entry; the using block
            // disposes it, and with it the opened file stream, on return or throw.
            using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(ofdFileName)))
            {
                ZipEntry zipEntry;

                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    // Compares the full entry path, ignoring case; the first matching entry wins
                    // and later duplicates are never read.
                    if (entryName.Equals(zipEntry.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        int bufLen = 2048;
                        byte[] buffer = new byte[2048];
                        // Read returns 0 at the end of the current entry, not the whole archive,
                        // so the buffer ends up holding exactly this entry's bytes.
                        while (true)
                        {
                            bufLen = zipInputStream.Read(buffer, 0, buffer.Length);

                            if (bufLen > 0)
                            {
                                memoryStream.Write(buffer, 0, bufLen);
                            }
                            else
                            {
                                return memoryStream.ToArray();
                            }
                        }
                    }
                }
            }

            // Reached only when every entry was scanned and none matched entryName.
            throw new Exception("XML文件读取失败！");
        }

        /// <summary>
        /// 解析PDF文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        private static Invoice AnalysisPDF(string fileName)
        {
            Invoice invoice = new Invoice();
            string startPath = Application.StartupPath;
            if (!startPath.EndsWith("\\")) startPath += "\\";

            string tempDirectory = startPath + "temp";
            if (Directory.Exists(tempDirectory)) Directory.Delete(tempDirectory, true);

            return invoice;
        }

        /// <summary>
        /// 解析OFD文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        private static Invoice AnalysisOFD(string fileName)
        {
            // Throws from ReadXmlFile if the package lacks this exact entry path, so nothing below
            // runs for such files.
            byte[] xmlBytes = ReadXmlFile(fileName, "Doc_0/Attachs/original_invoice.xml");

            Invoice invoice = new Invoice();

            XmlDocument xmlDoc = new XmlDocument();
            // The bytes are decoded as UTF-8 before parsing, whatever encoding the XML declaration
            // names.
            xmlDoc.LoadXml(Encoding.UTF8.GetString(xmlBytes));

            // If this finds no node, the method returns an Invoice holding only constructor
            // defaults and no items.
            XmlNode xmlEinvoice = xmlDoc.SelectSingleNode("eInvoice");

            if (xmlEinvoice != null)
            {
                // The XmlNode indexer matches a child element by its qualified name, so the prefix
                // must literally be "fp". A missing element yields null, and reading InnerText
                // then throws, aborting the whole parse.
                invoice.Fpdm = xmlEinvoice["fp:InvoiceCode"].InnerText;
                invoice.Fphm = xmlEinvoice["fp:InvoiceNo"].InnerText;
                invoice.Jym = xmlEinvoice["fp:InvoiceCheckCode"].InnerText;
                // A null provider means the current culture; text not matching the year-month-day
                // pattern with Chinese unit characters throws FormatException.
                invoice.Kprq = DateTime.ParseExact(xmlEinvoice["fp:IssueDate"].InnerText, "yyyy年MM月dd日", null);
                invoice.Gfmc = xmlEinvoice["fp:Buyer"]["fp:BuyerName"].InnerText;
                invoice.Gfsh = xmlEinvoice["fp:Buyer"]["fp:BuyerTaxID"].InnerText;
                invoice.Gfdzdh = xmlEinvoice["fp:Buyer"]["fp:BuyerAddrTel"].InnerText;
                invoice.Gfyhzh = xmlEinvoice["fp:Buyer"]["fp:BuyerFinancialAccount"].InnerText;
                invoice.Xfmc = xmlEinvoice["fp:Seller"]["fp:SellerName"].InnerText;
                invoice.Xfsh = xmlEinvoice["fp:Seller"]["fp:SellerTaxID"].InnerText;
                invoice.Xfdzdh = xmlEinvoice["fp:Seller"]["fp:SellerAddrTel"].InnerText;
                invoice.Xfyhzh = xmlEinvoice["fp:Seller"]["fp:SellerFinancialAccount"].InnerText;
                // Convert.ToDecimal parses with the current culture's number format.
                invoice.Je = Convert.ToDecimal(xmlEinvoice["fp:TaxExclusiveTotalAmount"].InnerText);
                // "***" marks a masked tax amount, which is stored as zero instead of failing the
                // decimal parse.
                if (xmlEinvoice["fp:TaxTotalAmount"].InnerText == "***")
                    invoice.Se = 0.00M;
                else
                    invoice.Se = Convert.ToDecimal(xmlEinvoice["fp:TaxTotalAmount"].InnerText);
                // The total is derived, not read from the XML: for example, 100.00 + 13.00 gives
                // 113.00.
                invoice.Jshj = invoice.Je + invoice.Se;
                invoice.Bz = xmlEinvoice["fp:Note"].InnerText;
                invoice.Kpr = xmlEinvoice["fp:InvoiceClerk"].InnerText;
                invoice.Fhr = xmlEinvoice["fp:Checker"].InnerText;
                invoice.Skr = xmlEinvoice["fp:Payee"].InnerText;


                foreach (XmlNode xmlGoodInfo in xmlEinvoice["fp:GoodsInfos"].ChildNodes)
                {
                    InvoiceItem item = new InvoiceItem();

                    item.Spmc = xmlGoodInfo["fp:Item"].InnerText;
                    item.Ggxh = xmlGoodInfo["fp:Specification"].InnerText;
                    item.Jldw = xmlGoodInfo["fp:MeasurementDimension"].InnerText;
                    item.Dj = Convert.ToDecimal(xmlGoodInfo["fp:Price"].InnerText);
                    item.Sl = Convert.ToDecimal(xmlGoodInfo["fp:Quantity"].InnerText);
                    // The InvoiceItem.Je setter rounds to two decimals, away from zero.
                    item.Je = Convert.ToDecimal(xmlGoodInfo["fp:Amount"].InnerText);

                    // Masked tax gives rate 0 and tax 0. The exemption flags are set only when the
                    // scheme text is exactly 免税; any other scheme leaves them empty.
                    if (xmlGoodInfo["fp:TaxAmount"].InnerText == "***")
                    {
                        item.Slv = 0.00M;
                        item.Se = 0.00M;
                        if (xmlGoodInfo["fp:TaxScheme"].InnerText == "免税")
                        {
                            item.Lslbz = "1";
                            item.Syyhzcbz = "1";
                            item.Yhzcsm = "免税";
                        }
                    }
                    else
                    {
                        string taxScheme = xmlGoodInfo["fp:TaxScheme"].InnerText;

                        // With a percent sign the value is scaled, so "13%" becomes 13 / 100 =
                        // 0.13. Without one it is taken as the rate itself, so "0.13" stays 0.13.
                        item.Slv = taxScheme.IndexOf("%") >= 0 ? Convert.ToDecimal(taxScheme.Replace("%", "")) / 100 : Convert.ToDecimal(taxScheme);
                        item.Se = Convert.ToDecimal(xmlGoodInfo["fp:TaxAmount"].InnerText);
                    }

                    invoice.Spxx.Add(item);
                }
            }

            return invoice;

        }


        /// <summary>
        /// 解析发票
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public static Invoice Analysis(string fileName)
        {
            // Lowercased so ".OFD" and ".ofd" route the same way; a name without an extension
            // gives "" and falls to the default branch.
            string ext = Path.GetExtension(fileName).ToLower();
            switch (ext)
            {
                case ".ofd":
                    return AnalysisOFD(fileName);
                case ".pdf":
                    return AnalysisPDF(fileName);
                default:
                    throw new Exception("不支持该类型的发票！");
            }
        }
    }
}
