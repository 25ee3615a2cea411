using System;
using System.IO;
using System.Threading;
using InvoiceAssistant.AutomaticInvoicing;
using Xunit;

namespace InvoiceAssistant.AutomaticInvoicing.Tests
{
    public class AutomaticInvoicingTests
    {
        // The request file the factories write, and the result the local invoicing software writes beside it.
        private static string NewRequest()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "IA_310120230512345678_1.xml");
            File.WriteAllText(file, "<business id=\"FPKJ\"/>");
            return file;
        }

        private static string WriteResult(string request, string code, string message, string number)
        {
            string file = Path.Combine(Path.GetDirectoryName(request), Path.GetFileNameWithoutExtension(request) + "_开票结果.XML");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><business id=\"FPKJ\" comment=\"发票开具\"><RESPONSE_COMMON_FPKJ>"
                + "<FPQQLSH>20230512101010123001</FPQQLSH><FP_DM>033001900111</FP_DM><FP_HM>" + number + "</FP_HM><KPRQ>20230512101530</KPRQ>"
                + "<RETURNCODE>" + code + "</RETURNCODE><RETURNMSG>" + message + "</RETURNMSG></RESPONSE_COMMON_FPKJ></business>");
            return file;
        }

        [Fact]
        public void ImportXmlFileReadsTheInvoiceNumberOfTheResult()
        {
            string request = NewRequest();
            WriteResult(request, "0000", "开具成功", "12345678");
            AutomaticInvoicing importer = new AutomaticInvoicing();
            importer.ImportXmlFile(request);
            Assert.Equal("12345678", importer.InvoiceNumber);
        }

        [Fact]
        public void ImportXmlFileRefusesFailedAndEarlierResults()
        {
            AutomaticInvoicing importer = new AutomaticInvoicing();
            string request = NewRequest();
            WriteResult(request, "0000", "开具成功", "12345678");
            importer.ImportXmlFile(request);

            // A failed result throws with the software's message and leaves no number.
            request = NewRequest();
            WriteResult(request, "9999", "购方税号错误", "");
            Assert.Equal("开票失败：购方税号错误", Assert.Throws<Exception>(() => importer.ImportXmlFile(request)).Message);
            Assert.Equal("", importer.InvoiceNumber);

            // A result older than the request is from an earlier issue: the importer waits for the new one.
            request = NewRequest();
            File.SetLastWriteTime(WriteResult(request, "0000", "开具成功", "11111111"), DateTime.Now.AddHours(-1));
            Thread writer = new Thread(() => { Thread.Sleep(1500); WriteResult(request, "0000", "开具成功", "22222222"); });
            writer.Start();
            importer.ImportXmlFile(request);
            writer.Join();
            Assert.Equal("22222222", importer.InvoiceNumber);
        }
    }
}
