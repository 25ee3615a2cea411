using System;
using System.Data;
using System.IO;
using System.Threading;

namespace InvoiceAssistant.AutomaticInvoicing
{
    /// <summary>
    /// 自动开票：本机开票软件导入发票工厂输出的发票文件后，读取它写回的开票结果
    /// </summary>
    /// <remarks>
    /// 开票软件把结果写在发票文件所在目录，文件名为“发票文件名_开票结果.XML”（或 .TXT），内容为 XML；
    /// 按 DataSet 读取时最后一张表的最后一行是本次开具结果：RETURNCODE（0000 为成功）、RETURNMSG、
    /// FP_DM、FP_HM、KPRQ，同电子发票自动开票日志读取的回写文件。早于发票文件的结果是以前开具的，不读。
    /// </remarks>
    public class AutomaticInvoicing
    {
        /// <summary>
        /// 等待开票结果的最长时间（毫秒）
        /// </summary>
        private const int ResultTimeout = 120000;

        private string invoiceNumber = "";

        /// <summary>
        /// 最近一次导入开具的发票号码
        /// </summary>
        public string InvoiceNumber
        {
            get { return invoiceNumber; }
        }

        /// <summary>
        /// 导入发票文件：等待开票软件写回开票结果，读取开具的发票号码
        /// </summary>
        /// <param name="xmlFileName">发票工厂输出的发票文件</param>
        public void ImportXmlFile(string xmlFileName)
        {
            invoiceNumber = "";
            if (!File.Exists(xmlFileName)) throw new Exception("发票文件不存在！");
            DateTime fileTime = File.GetLastWriteTime(xmlFileName);
            string resultName = Path.Combine(Path.GetDirectoryName(xmlFileName), Path.GetFileNameWithoutExtension(xmlFileName) + "_开票结果");
            string resultFileName = null;
            DateTime endTime = DateTime.Now.AddMilliseconds(ResultTimeout);
            while (true)
            {
                foreach (string ext in new string[] { ".XML", ".TXT" })
                {
                    if (File.Exists(resultName + ext) && File.GetLastWriteTime(resultName + ext) >= fileTime)
                        resultFileName = resultName + ext;
                }
                if (resultFileName != null) break;
                if (DateTime.Now > endTime) throw new Exception("等待开票软件的开票结果超时！");
                Thread.Sleep(500);
            }

            DataSet dsResult = new DataSet();
            dsResult.ReadXml(resultFileName);
            DataTable resultTable = dsResult.Tables[dsResult.Tables.Count - 1];
            DataRow drResultInfo = resultTable.Rows[resultTable.Rows.Count - 1];
            if ((string)drResultInfo["RETURNCODE"] != "0000")
                throw new Exception("开票失败：" + (string)drResultInfo["RETURNMSG"]);
            invoiceNumber = (string)drResultInfo["FP_HM"];
        }
    }
}
