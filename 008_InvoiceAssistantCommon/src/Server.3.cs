/*
 * Builds the XML files of a declaration package from a DataRow or DataTable and decrypts a
 * finished package file. Each generator makes sure the target directory ends in a backslash and
 * gets a document from CreateTssbXMLHeader, passing a root element name and a schema name. It then
 * finds the document's taxML node, fills Gridlb record elements through AppendXmlNode, puts them
 * under one Grid element under taxML, and saves. The summary generator writes one file with one
 * record, while the purchase and sales generators split their rows into numbered files of at most
 * 500 records each and return how many files they wrote. Decryption tries the key in
 * Three_DES_Crypt_Key_Old first and then Three_DES_Crypt_Key.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using ThoughtWorks.QRCode.Codec;
using ICSharpCode.SharpZipLib.Checksums;
using ICSharpCode.SharpZipLib.Zip;

using Belsadex.Tssb;
using JalteRel.Data;
using JalteRel.Security;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 为公共方法提供外部调用的共享方法。
    /// 一般情况下内部方法为私有方法，只有在特殊情况下，外部才可以调用这些内部方法。
    /// </summary>
    public partial class Server
    {
        #region 申报数据XML文件生成相关

        /// <summary>
        /// 生成"申报汇总信息（CKTS_0301001008_0001.xml）"文件
        /// </summary>
        /// <param name="path">生成路径</param>
        /// <param name="sysinf">系统配置信息</param>
        private static void CreateMtshzbXML(string path, DataRow sysinf)
        {
            // The backslash is added only when missing, so a directory may be passed with or
            // without a trailing separator; without this step "C:\out" would become
            // "C:\outCKTS_0301001008_0001.xml", a file in the parent folder.
            if (!path.EndsWith("\\"))
                path += "\\";
            // The summary is always a single file with suffix 0001, and an existing file of that
            // name is overwritten when the document is saved.
            string fileName = path + "CKTS_0301001008_0001.xml";

            // The returned document must have a top-level taxML node; otherwise SelectSingleNode
            // returns null and the AppendChild that attaches the grid throws.
            XmlDocument doc = CreateTssbXMLHeader("cktsmtssltshzbxxYwbw", "CKTS_0301001008_0001.xsd");
            XmlNode taxMLNode = doc.SelectSingleNode("taxML");

            XmlElement gridNode = doc.CreateElement("cktsmtssltshzbxxGrid");
            XmlElement gridlbNode = doc.CreateElement("cktsmtssltshzbxxGridlb");

            // Period and batch come from the sb_ym and sb_pc columns of the configuration row and
            // must be strings, because a direct cast throws InvalidCastException on DBNull or on a
            // value of another type.
            AppendXmlNode(doc, gridlbNode, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(doc, gridlbNode, "sbPc", (string)sysinf["sb_pc"]);
            // Every count and amount from here on is the fixed text "0", and note and flag are
            // empty, so the summary carries only the period and batch, whatever the purchase and
            // sales data contain.
            AppendXmlNode(doc, gridlbNode, "cksqbNum", "0");
            AppendXmlNode(doc, gridlbNode, "ckjlNum", "0");
            AppendXmlNode(doc, gridlbNode, "invNum", "0");
            AppendXmlNode(doc, gridlbNode, "ckAmt", "0");
            AppendXmlNode(doc, gridlbNode, "bgdNum", "0");
            AppendXmlNode(doc, gridlbNode, "dlzmNum", "0");
            AppendXmlNode(doc, gridlbNode, "hxdNum", "0");
            AppendXmlNode(doc, gridlbNode, "shAmt", "0");
            AppendXmlNode(doc, gridlbNode, "yqNum", "0");
            AppendXmlNode(doc, gridlbNode, "qtckNum", "0");
            AppendXmlNode(doc, gridlbNode, "jhsqbNum", "0");
            AppendXmlNode(doc, gridlbNode, "jhjlNum", "0");
            AppendXmlNode(doc, gridlbNode, "zyfpNum", "0");
            AppendXmlNode(doc, gridlbNode, "zzjkNum", "0");
            AppendXmlNode(doc, gridlbNode, "xfjkNum", "0");
            AppendXmlNode(doc, gridlbNode, "fpdNum", "0");
            AppendXmlNode(doc, gridlbNode, "fskfpNum", "0");
            AppendXmlNode(doc, gridlbNode, "ptfpNum", "0");
            AppendXmlNode(doc, gridlbNode, "zyspNum", "0");
            AppendXmlNode(doc, gridlbNode, "qtjhNum", "0");
            AppendXmlNode(doc, gridlbNode, "amt", "0");
            AppendXmlNode(doc, gridlbNode, "se", "0");
            AppendXmlNode(doc, gridlbNode, "zzsSe", "0");
            AppendXmlNode(doc, gridlbNode, "xfsse", "0");
            AppendXmlNode(doc, gridlbNode, "tsAmt", "0");
            AppendXmlNode(doc, gridlbNode, "zzstsamt", "0");
            AppendXmlNode(doc, gridlbNode, "xfstsamt", "0");
            AppendXmlNode(doc, gridlbNode, "nxdkfpNum", "0");
            AppendXmlNode(doc, gridlbNode, "btsfpNum", "0");
            AppendXmlNode(doc, gridlbNode, "byzzAmt", "0");
            AppendXmlNode(doc, gridlbNode, "byxfAmt", "0");
            AppendXmlNode(doc, gridlbNode, "byssAmt", "0");
            AppendXmlNode(doc, gridlbNode, "bnzzAmt", "0");
            AppendXmlNode(doc, gridlbNode, "bnxfAmt", "0");
            AppendXmlNode(doc, gridlbNode, "bnssAmt", "0");
            AppendXmlNode(doc, gridlbNode, "dlckNum", "0");
            AppendXmlNode(doc, gridlbNode, "dlckRec", "0");
            AppendXmlNode(doc, gridlbNode, "dljkNum", "0");
            AppendXmlNode(doc, gridlbNode, "dljkRec", "0");
            AppendXmlNode(doc, gridlbNode, "jljgNum", "0");
            AppendXmlNode(doc, gridlbNode, "jljgRec", "0");
            AppendXmlNode(doc, gridlbNode, "ydkAmt", "0");
            AppendXmlNode(doc, gridlbNode, "znxNum", "0");
            AppendXmlNode(doc, gridlbNode, "znxRec", "0");
            AppendXmlNode(doc, gridlbNode, "lljgNum", "0");
            AppendXmlNode(doc, gridlbNode, "lljgRec", "0");
            AppendXmlNode(doc, gridlbNode, "lljghxNum", "0");
            AppendXmlNode(doc, gridlbNode, "lljghxRec", "0");
            AppendXmlNode(doc, gridlbNode, "tgbsNum", "0");
            AppendXmlNode(doc, gridlbNode, "tgbsRec", "0");
            AppendXmlNode(doc, gridlbNode, "bbgdNum", "0");
            AppendXmlNode(doc, gridlbNode, "bbgdRec", "0");
            AppendXmlNode(doc, gridlbNode, "bhxdNum", "0");
            AppendXmlNode(doc, gridlbNode, "bhxdRec", "0");
            AppendXmlNode(doc, gridlbNode, "bdlzmNum", "0");
            AppendXmlNode(doc, gridlbNode, "bdlzmRec", "0");
            AppendXmlNode(doc, gridlbNode, "hjcpNum", "0");
            AppendXmlNode(doc, gridlbNode, "hjcpRec", "0");
            AppendXmlNode(doc, gridlbNode, "dz1Num", "0");
            AppendXmlNode(doc, gridlbNode, "dz1Rec", "0");
            AppendXmlNode(doc, gridlbNode, "dz2Num", "0");
            AppendXmlNode(doc, gridlbNode, "dz2Rec", "0");
            AppendXmlNode(doc, gridlbNode, "note", "");
            AppendXmlNode(doc, gridlbNode, "flag", "");
            AppendXmlNode(doc, gridlbNode, "amtHw", "0");
            AppendXmlNode(doc, gridlbNode, "amtFw", "0");
            AppendXmlNode(doc, gridlbNode, "zzsSeHw", "0");
            AppendXmlNode(doc, gridlbNode, "zzsSeFw", "0");
            AppendXmlNode(doc, gridlbNode, "zzstshw", "0");
            AppendXmlNode(doc, gridlbNode, "zzstsfw", "0");
            AppendXmlNode(doc, gridlbNode, "byzzHw", "0");
            AppendXmlNode(doc, gridlbNode, "byzzFw", "0");
            AppendXmlNode(doc, gridlbNode, "bnzzHw", "0");
            AppendXmlNode(doc, gridlbNode, "bnzzFw", "0");

            // Child elements appear in the file in the order of the AppendXmlNode calls above, so
            // reordering those calls changes the output layout.
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);
        }

        /// <summary>
        /// 生成"进货申报信息（CKTS_0301001009_0001.xml）"文件
        /// </summary>
        /// <param name="path">生成路径</param>
        /// <param name="data">进货信息</param>
        /// <returns>返回文件个数</returns>
        /// <remarks>每个XML文件最多包含500条记录</remarks>
        private static int CreateTsjhbXML(string path, DataTable data)
        {
            // This is ceiling division by the 500-record limit, e.g. 1200 rows gives 1200 % 500 =
            // 200, so 1200 / 500 + 1 = 3 files, while 1000 rows gives exactly 2.
            int FileCount = 0;
            if (data.Rows.Count % 500 == 0)
                FileCount = data.Rows.Count / 500;
            else
                FileCount = data.Rows.Count / 500 + 1;

            // An empty table yields 0 from the division, and forcing 1 here makes the method still
            // write one file holding a single empty record.
            if (FileCount == 0)
                FileCount = 1;

            // The same backslash rule as the summary file applies, so a bare directory name still
            // puts each file inside that directory.
            if (!path.EndsWith("\\"))
                path += "\\";
            for (int n = 0; n < FileCount; n++)
            {
                // Part numbers are 1-based and padded to four digits, so n = 0 writes
                // CKTS_0301001009_0001.xml and n = 2 writes CKTS_0301001009_0003.xml.
                string fileName = path + "CKTS_0301001009_" + (n + 1).ToString("0000") + ".xml";

                // Every part names the same schema, the one ending in _0001, and only the file
                // name carries the part number.
                XmlDocument doc = CreateTssbXMLHeader("cktsmtssltsjhxxYwbw", "CKTS_0301001009_0001.xsd");
                XmlNode taxMLNode = doc.SelectSingleNode("taxML");
                XmlElement gridNode = doc.CreateElement("cktsmtssltsjhxxGrid");
                XmlElement gridlbNode;

                //增加空节点
                if (data == null || data.Rows.Count == 0)
                {
                    // With zero rows, the record loop below breaks at i = 0 and adds nothing, so
                    // this empty Gridlb keeps the grid from being empty.
                    gridlbNode = doc.CreateElement("cktsmtssltsjhxxGridlb");
                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                // Part n covers rows n*500 up to n*500+499, e.g. part 1 holds rows 500 to 999; for
                // 1200 rows, part 2 starts at 1000 and the break stops it at 1200.
                for (int i = n * 500; i < (n + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count)
                        break;

                    DataRow row = data.Rows[i];
                    gridlbNode = doc.CreateElement("cktsmtssltsjhxxGridlb");
                    // Text columns are cast directly, so DBNull in any of them throws
                    // InvalidCastException and ends the run with earlier parts already saved on
                    // disk.
                    AppendXmlNode(doc, gridlbNode, "ldlpNo", (string)row["ldlp_no"]);
                    AppendXmlNode(doc, gridlbNode, "sz", (string)row["sz"]);
                    AppendXmlNode(doc, gridlbNode, "dpcode", (string)row["dpcode"]);
                    AppendXmlNode(doc, gridlbNode, "dpname", (string)row["dpname"]);
                    AppendXmlNode(doc, gridlbNode, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(doc, gridlbNode, "sbpc", (string)row["sb_pc"]);
                    AppendXmlNode(doc, gridlbNode, "sbNo", (string)row["sb_no"]);
                    AppendXmlNode(doc, gridlbNode, "fpNo", (string)row["fp_no"]);
                    AppendXmlNode(doc, gridlbNode, "fpDm", (string)row["fp_dm"]);
                    AppendXmlNode(doc, gridlbNode, "zyfpno", (string)row["zyfp_no"]);
                    AppendXmlNode(doc, gridlbNode, "fpFlag", (string)row["fp_flag"]);
                    AppendXmlNode(doc, gridlbNode, "ghfnsno", (string)row["ghfns_no"]);
                    // Convert.ToDateTime accepts a DateTime value or a parseable string, but
                    // throws on DBNull; the date is written as yyyy-MM-dd, e.g. 2 March becomes
                    // the -03-02 form.
                    AppendXmlNode(doc, gridlbNode, "kpdate", Convert.ToDateTime(row["kpdate"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(doc, gridlbNode, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(doc, gridlbNode, "cmname", (string)row["cmname"]);
                    AppendXmlNode(doc, gridlbNode, "cmunit", (string)row["cmunit"]);
                    // Numeric columns go through Convert.ToString, which turns DBNull into an
                    // empty string and formats numbers with the current culture, so the decimal
                    // separator depends on the machine's regional settings.
                    AppendXmlNode(doc, gridlbNode, "qnt", Convert.ToString(row["qnt"]));
                    AppendXmlNode(doc, gridlbNode, "amt", Convert.ToString(row["amt"]));
                    AppendXmlNode(doc, gridlbNode, "sl", Convert.ToString(row["sl"]));
                    AppendXmlNode(doc, gridlbNode, "zsl", Convert.ToString(row["zsl"]));
                    AppendXmlNode(doc, gridlbNode, "se", Convert.ToString(row["se"]));
                    AppendXmlNode(doc, gridlbNode, "tsl", Convert.ToString(row["tsl"]));
                    AppendXmlNode(doc, gridlbNode, "tsamt", Convert.ToString(row["ts_amt"]));
                    AppendXmlNode(doc, gridlbNode, "zyspNo", (string)row["zysp_no"]);
                    AppendXmlNode(doc, gridlbNode, "ywlxcode", (string)row["ywlxcode"]);
                    AppendXmlNode(doc, gridlbNode, "ywlx", (string)row["ywlx"]);
                    AppendXmlNode(doc, gridlbNode, "note", (string)row["note"]);
                    AppendXmlNode(doc, gridlbNode, "sbRsv", "");
                    // flag and sbFlag are written as "R" for every record instead of being read
                    // from the row.
                    AppendXmlNode(doc, gridlbNode, "flag", "R");
                    AppendXmlNode(doc, gridlbNode, "sbFlag", "R");
                    AppendXmlNode(doc, gridlbNode, "tzFlag", "");
                    AppendXmlNode(doc, gridlbNode, "shFlag", "");
                    // shTime is the local date at generation time, so regenerating the same rows
                    // on another day gives different files.
                    AppendXmlNode(doc, gridlbNode, "shTime", DateTime.Now.ToString("yyyy-MM-dd"));
                    AppendXmlNode(doc, gridlbNode, "zhFlag", "");
                    AppendXmlNode(doc, gridlbNode, "byFlag", "");

                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                taxMLNode.AppendChild((XmlNode)gridNode);
                doc.Save(fileName);
            }

            // The count is at least 1, even for an empty table, and matches the number of files
            // written.
            return FileCount;
        }

        /// <summary>
        /// 生成"销售申报信息（CKTS_0301001010_0001.xml）"文件
        /// </summary>
        /// <param name="path">生成路径</param>
        /// <param name="data">申报数据</param>
        /// <returns>返回文件个数</returns>
        /// <remarks>每个XML文件最多包含500条记录</remarks>
        private static int CreateTssbXML(string path, DataTable data)
        {
            // The file count uses the same ceiling division as the purchase files, e.g. 501 rows
            // gives 501 / 500 + 1 = 2 files, the second holding one record.
            int FileCount = 0;
            if (data.Rows.Count % 500 == 0)
                FileCount = data.Rows.Count / 500;
            else
                FileCount = data.Rows.Count / 500 + 1;

            if (FileCount == 0)
                FileCount = 1;

            // The trailing backslash is added here too, so callers can pass either form of the
            // directory path.
            if (!path.EndsWith("\\"))
                path += "\\";
            for (int n = 0; n < FileCount; n++)
            {
                // Sales parts follow the same 1-based, four-digit numbering, with the
                // CKTS_0301001010_ prefix.
                string fileName = path + "CKTS_0301001010_" + (n + 1).ToString("0000") + ".xml";

                XmlDocument doc = CreateTssbXMLHeader("cktsmtssltssbxxYwbw", "CKTS_0301001010_0001.xsd");
                XmlNode taxMLNode = doc.SelectSingleNode("taxML");
                XmlElement gridNode = doc.CreateElement("cktsmtssltssbxxGrid");
                XmlElement gridlbNode;

                //增加空节点
                if (data == null || data.Rows.Count == 0)
                {
                    // This is the same empty-record case as for purchases: a table with no rows
                    // still produces one Gridlb under the grid.
                    gridlbNode = doc.CreateElement("cktsmtssltssbxxGridlb");
                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                // Windows of 500 rows are taken in order, so a row's index alone decides which
                // numbered file it lands in.
                for (int i = n * 500; i < (n + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count)
                        break;

                    DataRow row = data.Rows[i];
                    gridlbNode = doc.CreateElement("cktsmtssltssbxxGridlb");
                    // As with purchases, text columns are cast directly and fail on DBNull, while
                    // numeric columns such as usd_amt use Convert.ToString and tolerate it.
                    AppendXmlNode(doc, gridlbNode, "ldlpNo", (string)row["ldlp_no"]);
                    AppendXmlNode(doc, gridlbNode, "dpcode", (string)row["dpcode"]);
                    AppendXmlNode(doc, gridlbNode, "dpname", (string)row["dpname"]);
                    AppendXmlNode(doc, gridlbNode, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(doc, gridlbNode, "sbPc", (string)row["sb_pc"]);
                    AppendXmlNode(doc, gridlbNode, "sbNo", (string)row["sb_no"]);
                    AppendXmlNode(doc, gridlbNode, "hgdjcNo", (string)row["hgdjc_no"]);
                    AppendXmlNode(doc, gridlbNode, "invNo", (string)row["inv_no"]);
                    // lj_date goes through the same date conversion and yyyy-MM-dd formatting as
                    // kpdate in the purchase records.
                    AppendXmlNode(doc, gridlbNode, "ljDate", Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(doc, gridlbNode, "bgdNo", (string)row["bgd_no"]);
                    AppendXmlNode(doc, gridlbNode, "usdAmt", Convert.ToString(row["usd_amt"]));
                    AppendXmlNode(doc, gridlbNode, "hxdNo", (string)row["hxd_no"]);
                    AppendXmlNode(doc, gridlbNode, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(doc, gridlbNode, "cmname", (string)row["cmname"]);
                    AppendXmlNode(doc, gridlbNode, "hgcmname", (string)row["hgcmname"]);
                    AppendXmlNode(doc, gridlbNode, "cmunit", (string)row["cmunit"]);
                    AppendXmlNode(doc, gridlbNode, "sbcmcode", (string)row["sbcmcode"]);
                    AppendXmlNode(doc, gridlbNode, "sbcmname", (string)row["sbcmname"]);
                    AppendXmlNode(doc, gridlbNode, "qnt", Convert.ToString(row["qnt"]));
                    AppendXmlNode(doc, gridlbNode, "tsQnt", Convert.ToString(row["ts_qnt"]));
                    AppendXmlNode(doc, gridlbNode, "tsPri", Convert.ToString(row["ts_pri"]));
                    AppendXmlNode(doc, gridlbNode, "ckjhAmt", Convert.ToString(row["ckjh_amt"]));
                    AppendXmlNode(doc, gridlbNode, "tsl", Convert.ToString(row["tsl"]));
                    AppendXmlNode(doc, gridlbNode, "zzsTsAmt", Convert.ToString(row["zzs_ts_amt"]));
                    AppendXmlNode(doc, gridlbNode, "xfsTsAmt", Convert.ToString(row["xfs_ts_amt"]));
                    AppendXmlNode(doc, gridlbNode, "ywlxcode", (string)row["ywlxcode"]);
                    AppendXmlNode(doc, gridlbNode, "ywlx", (string)row["ywlx"]);
                    AppendXmlNode(doc, gridlbNode, "dlzmNo", (string)row["dlzm_no"]);
                    // yqshzmNo, dzbqFlag and xxbqFlag are always written empty and are not read
                    // from the row.
                    AppendXmlNode(doc, gridlbNode, "yqshzmNo", "");
                    AppendXmlNode(doc, gridlbNode, "dzbqFlag", "");
                    AppendXmlNode(doc, gridlbNode, "xxbqFlag", "");
                    AppendXmlNode(doc, gridlbNode, "note", (string)row["note"]);
                    AppendXmlNode(doc, gridlbNode, "sbRsv", "");
                    // Both status flags are written as "R" for every record, as in the purchase
                    // file.
                    AppendXmlNode(doc, gridlbNode, "flag", "R");
                    AppendXmlNode(doc, gridlbNode, "sbFlag", "R");
                    AppendXmlNode(doc, gridlbNode, "tzFlag", "");
                    AppendXmlNode(doc, gridlbNode, "shFlag", "");
                    AppendXmlNode(doc, gridlbNode, "htNo", "");
                    // itemNo is the constant "01" for every record, and htNo and bhtba stay empty.
                    AppendXmlNode(doc, gridlbNode, "itemNo", "01");
                    AppendXmlNode(doc, gridlbNode, "bhtba", "");
                    AppendXmlNode(doc, gridlbNode, "zhFlag", "");
                    AppendXmlNode(doc, gridlbNode, "byFlag", "");
                    // rmb_amt is appended last, so it is the final child of each record, after the
                    // flag fields.
                    AppendXmlNode(doc, gridlbNode, "rmbAmt", Convert.ToString(row["rmb_amt"]));

                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                taxMLNode.AppendChild((XmlNode)gridNode);
                doc.Save(fileName);
            }

            return FileCount;
        }
        #endregion

        #region 申报数据文件生成相关

        /// <summary>
        /// 解密申报文件
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void DencryptTssbZipFile(string fileName)
        {
            // The key in Three_DES_Crypt_Key_Old is tried first, and the key in
            // Three_DES_Crypt_Key only if that call returns false. The exception is thrown only
            // when both calls return false, and exceptions raised inside DecodeCBCFile pass
            // straight through to the caller. The caller is not told which key worked.
            if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key_Old))
                if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key))
                    throw new Exception("正式申报文件解密失败！");
        }
        #endregion

        #region 签名设备接口
        #endregion
    }
}
