/*
 * Writes tax-declaration XML files into a folder from ADO.NET data. One method fills a single
 * fixed row from a DataRow, and the other three turn each DataTable row into a grid entry. Every
 * method normalises the folder path and asks CreateTssbXMLHeader for a document whose taxML node
 * receives one Grid element. It then fills that grid with Gridlb row elements and saves it. The
 * three table-driven methods split their rows into files of at most 500 entries, number the files
 * from 0001 upward and return how many they wrote; no state is shared between calls.
 */
using System;
using System.Data;
using System.Xml;


namespace Belsadex.Common
{
    public partial class Server
    {
        /// <summary>
        /// Produces exactly one file with exactly one row. The row takes its sbYm and sbPc values
        /// from sysinf and fills every other field with a literal zero or empty string, so no other
        /// column of sysinf is read.
        /// </summary>
        private static void CreateMtshzbXML(string path, DataRow sysinf)
        {
            // Ensures the folder ends with a backslash before a file name is concatenated. For
            // example "C:\out" becomes "C:\out\", while an empty path becomes just a backslash.
            if (!path.EndsWith(@"\")) path += @"\";

            // The name carries a fixed _0001 suffix because this method never writes more than one
            // file; a file already at that path is overwritten when the document is saved.
            string uri = path + "CKTS_0301001008_0001.xml";

            // Each of the four methods passes CreateTssbXMLHeader an element name ending in Ywbw
            // and a schema file name. The stem of that element name matches the Grid and Gridlb
            // element names the method creates, so a rename has to touch all three.
            XmlDocument doc = Server.CreateTssbXMLHeader("cktsmtssltshzbxxYwbw", "CKTS_0301001008_0001.xsd");

            // The header document must contain a top-level taxML node, because SelectSingleNode
            // returns null otherwise and the AppendChild at the end would then throw.
            XmlNode taxML = doc.SelectSingleNode("taxML");

            XmlElement grid = doc.CreateElement("cktsmtssltshzbxxGrid");
            // Only one Gridlb element is built here, whereas the table-driven methods build one
            // per DataRow.
            XmlElement eCkgpxx = doc.CreateElement("cktsmtssltshzbxxGridlb");

            // The sb_ym and sb_pc columns must hold strings; the direct cast throws
            // InvalidCastException for DBNull or any other type.
            AppendXmlNode(doc, eCkgpxx, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(doc, eCkgpxx, "sbPc", (string)sysinf["sb_pc"]);
            // From here on every value is a literal "0", except note and flag, which are empty
            // strings; nothing in sysinf affects them.
            AppendXmlNode(doc, eCkgpxx, "cksqbNum", "0");
            AppendXmlNode(doc, eCkgpxx, "ckjlNum", "0");
            AppendXmlNode(doc, eCkgpxx, "invNum", "0");
            AppendXmlNode(doc, eCkgpxx, "ckAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "bgdNum", "0");
            AppendXmlNode(doc, eCkgpxx, "dlzmNum", "0");
            AppendXmlNode(doc, eCkgpxx, "hxdNum", "0");
            AppendXmlNode(doc, eCkgpxx, "shAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "yqNum", "0");
            AppendXmlNode(doc, eCkgpxx, "qtckNum", "0");
            AppendXmlNode(doc, eCkgpxx, "jhsqbNum", "0");
            AppendXmlNode(doc, eCkgpxx, "jhjlNum", "0");
            AppendXmlNode(doc, eCkgpxx, "zyfpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "zzjkNum", "0");
            AppendXmlNode(doc, eCkgpxx, "xfjkNum", "0");
            AppendXmlNode(doc, eCkgpxx, "fpdNum", "0");
            AppendXmlNode(doc, eCkgpxx, "fskfpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "ptfpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "zyspNum", "0");
            AppendXmlNode(doc, eCkgpxx, "qtjhNum", "0");
            AppendXmlNode(doc, eCkgpxx, "amt", "0");
            AppendXmlNode(doc, eCkgpxx, "se", "0");
            AppendXmlNode(doc, eCkgpxx, "zzsSe", "0");
            AppendXmlNode(doc, eCkgpxx, "xfsse", "0");
            AppendXmlNode(doc, eCkgpxx, "tsAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "zzstsamt", "0");
            AppendXmlNode(doc, eCkgpxx, "xfstsamt", "0");
            AppendXmlNode(doc, eCkgpxx, "nxdkfpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "btsfpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "byzzAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "byxfAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "byssAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "bnzzAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "bnxfAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "bnssAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "dlckNum", "0");
            AppendXmlNode(doc, eCkgpxx, "dlckRec", "0");
            AppendXmlNode(doc, eCkgpxx, "dljkNum", "0");
            AppendXmlNode(doc, eCkgpxx, "dljkRec", "0");
            AppendXmlNode(doc, eCkgpxx, "jljgNum", "0");
            AppendXmlNode(doc, eCkgpxx, "jljgRec", "0");
            AppendXmlNode(doc, eCkgpxx, "ydkAmt", "0");
            AppendXmlNode(doc, eCkgpxx, "znxNum", "0");
            AppendXmlNode(doc, eCkgpxx, "znxRec", "0");
            AppendXmlNode(doc, eCkgpxx, "lljgNum", "0");
            AppendXmlNode(doc, eCkgpxx, "lljgRec", "0");
            AppendXmlNode(doc, eCkgpxx, "lljghxNum", "0");
            AppendXmlNode(doc, eCkgpxx, "lljghxRec", "0");
            AppendXmlNode(doc, eCkgpxx, "tgbsNum", "0");
            AppendXmlNode(doc, eCkgpxx, "tgbsRec", "0");
            AppendXmlNode(doc, eCkgpxx, "bbgdNum", "0");
            AppendXmlNode(doc, eCkgpxx, "bbgdRec", "0");
            AppendXmlNode(doc, eCkgpxx, "bhxdNum", "0");
            AppendXmlNode(doc, eCkgpxx, "bhxdRec", "0");
            AppendXmlNode(doc, eCkgpxx, "bdlzmNum", "0");
            AppendXmlNode(doc, eCkgpxx, "bdlzmRec", "0");
            AppendXmlNode(doc, eCkgpxx, "hjcpNum", "0");
            AppendXmlNode(doc, eCkgpxx, "hjcpRec", "0");
            AppendXmlNode(doc, eCkgpxx, "dz1Num", "0");
            AppendXmlNode(doc, eCkgpxx, "dz1Rec", "0");
            AppendXmlNode(doc, eCkgpxx, "dz2Num", "0");
            AppendXmlNode(doc, eCkgpxx, "dz2Rec", "0");
            AppendXmlNode(doc, eCkgpxx, "note", "");
            AppendXmlNode(doc, eCkgpxx, "flag", "");
            AppendXmlNode(doc, eCkgpxx, "amtHw", "0");
            AppendXmlNode(doc, eCkgpxx, "amtFw", "0");
            AppendXmlNode(doc, eCkgpxx, "zzsSeHw", "0");
            AppendXmlNode(doc, eCkgpxx, "zzsSeFw", "0");
            AppendXmlNode(doc, eCkgpxx, "zzstshw", "0");
            AppendXmlNode(doc, eCkgpxx, "zzstsfw", "0");
            AppendXmlNode(doc, eCkgpxx, "byzzHw", "0");
            AppendXmlNode(doc, eCkgpxx, "byzzFw", "0");
            AppendXmlNode(doc, eCkgpxx, "bnzzHw", "0");
            AppendXmlNode(doc, eCkgpxx, "bnzzFw", "0");
            // The row is attached to the grid, and the grid to taxML, only after all fields are
            // filled, so the grid appears once under taxML.
            grid.AppendChild(eCkgpxx);
            taxML.AppendChild(grid);

            // Save writes to the path built above; a missing folder makes it throw, and the method
            // does not catch the exception.
            doc.Save(uri);
        }

        /// <summary>
        /// 生成CKTS_0301001009申报XML文件
        /// </summary>
        /// <param name="path">XML文件路径</param>
        /// <param name="data">CKTS_0301001009数据</param>
        /// <returns>文件总数</returns>
        private static int CreateTsjhbXML(string path, DataTable data)
        {
            // fileCount is the row count divided by 500, rounded up: 1200 rows gives 1200 / 500 =
            // 2 with remainder 200, so 3 files, while exactly 1000 rows gives 2. The 500 also
            // appears in the loop bounds below, so all occurrences must change together.
            int fileCount = 0;

            if (data.Rows.Count % 500 == 0) fileCount = data.Rows.Count / 500;
            else fileCount = data.Rows.Count / 500 + 1;
            // Zero rows would give zero files, so the count is raised to 1 and a single file
            // holding an empty row is still written.
            if (fileCount == 0) fileCount = 1;

            if (!path.EndsWith(@"\")) path += @"\";

            for (int iFile = 0; iFile < fileCount; iFile++)
            {
                // Files are numbered from 1 with four-digit padding, giving
                // CKTS_0301001009_0001.xml, _0002 and so on; a number above 9999 simply grows to
                // five digits.
                string uri = path + "CKTS_0301001009_" + (iFile + 1).ToString("0000") + ".xml";

                // Every file in the batch names the same _0001 schema, unlike the file name, which
                // changes per batch.
                XmlDocument doc = Server.CreateTssbXMLHeader("cktsmtssltsjhxxYwbw", "CKTS_0301001009_0001.xsd");

                XmlNode taxML = doc.SelectSingleNode("taxML");

                XmlElement grid = doc.CreateElement("cktsmtssltsjhxxGrid");

                XmlElement eCkgpxx;

                // With no rows, the grid still gets one empty Gridlb element, so the saved file
                // contains at least one row element.
                if (data == null || data.Rows.Count == 0)
                {
                    eCkgpxx = doc.CreateElement("cktsmtssltsjhxxGridlb");
                    grid.AppendChild(eCkgpxx);
                }

                // Batch iFile covers rows iFile*500 up to (iFile+1)*500 - 1. For 1200 rows the
                // third batch starts at 1000, and the break below stops it after row 1199.
                for (int i = iFile * 500; i < (iFile + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count) break;

                    DataRow row = data.Rows[i];

                    eCkgpxx = doc.CreateElement("cktsmtssltsjhxxGridlb");

                    // Text columns are cast straight to string, so each of them must contain a
                    // string value; DBNull in any of them throws and aborts the run.
                    Server.AppendXmlNode(doc, eCkgpxx, "ldlpNo", (string)row["ldlp_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sz", (string)row["sz"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "dpcode", (string)row["dpcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "dpname", (string)row["dpname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbYm", (string)row["sb_ym"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbpc", (string)row["sb_pc"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbNo", (string)row["sb_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fpNo", (string)row["fp_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fpDm", (string)row["fp_dm"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "zyfpno", (string)row["zyfp_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fpFlag", (string)row["fp_flag"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "ghfnsno", (string)row["ghfns_no"]);
                    // Dates are converted and written as yyyy-MM-dd with no time part;
                    // Convert.ToDateTime throws on DBNull, so kpdate must be filled.
                    Server.AppendXmlNode(doc, eCkgpxx, "kpdate", Convert.ToDateTime(row["kpdate"]).ToString("yyyy-MM-dd"));
                    Server.AppendXmlNode(doc, eCkgpxx, "cmcode", (string)row["cmcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "cmname", (string)row["cmname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "cmunit", (string)row["cmunit"]);
                    // Numeric columns go through Convert.ToString, which yields an empty string
                    // for DBNull and formats numbers using the current culture's settings.
                    Server.AppendXmlNode(doc, eCkgpxx, "qnt", Convert.ToString(row["qnt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "amt", Convert.ToString(row["amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "sl", Convert.ToString(row["sl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "zsl", Convert.ToString(row["zsl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "se", Convert.ToString(row["se"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "tsl", Convert.ToString(row["tsl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "tsamt", Convert.ToString(row["ts_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "zyspNo", (string)row["zysp_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "ywlxcode", (string)row["ywlxcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "ywlx", (string)row["ywlx"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "note", (string)row["note"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbRsv", "");
                    // flag and sbFlag are written as "R" for every row, whatever the row holds.
                    Server.AppendXmlNode(doc, eCkgpxx, "flag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "sbFlag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "tzFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "shFlag", "");
                    // shTime is the date on which the file is generated, taken from the local
                    // clock, not from a column of the row.
                    Server.AppendXmlNode(doc, eCkgpxx, "shTime", DateTime.Now.ToString("yyyy-MM-dd"));
                    Server.AppendXmlNode(doc, eCkgpxx, "zhFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "byFlag", "");

                    // Row elements join the grid in table order, so file content follows the
                    // DataTable's row order.
                    grid.AppendChild(eCkgpxx);
                }

                taxML.AppendChild(grid);

                // Each batch is saved before the next is built, so an exception part-way leaves
                // the earlier numbered files on disk.
                doc.Save(uri);
            }

            // The returned count includes the placeholder file written for an empty table, so it
            // is at least 1.
            return fileCount;
        }

        /// <summary>
        /// 生成CKTS_0301001010申报XML文件
        /// </summary>
        /// <param name="path">XML文件路径</param>
        /// <param name="data">CKTS_0301001010数据</param>
        /// <returns>文件总数</returns>
        private static int CreateTssbXML(string path, DataTable data)
        {
            // Same 500-row batching as CreateTsjhbXML: 501 rows gives 501 / 500 = 1 with remainder
            // 1, so 2 files, the second holding a single row.
            int fileCount = 0;

            if (data.Rows.Count % 500 == 0) fileCount = data.Rows.Count / 500;
            else fileCount = data.Rows.Count / 500 + 1;
            if (fileCount == 0) fileCount = 1;

            if (!path.EndsWith(@"\")) path += @"\";

            for (int iFile = 0; iFile < fileCount; iFile++)
            {
                // Numbered CKTS_0301001010 files start at 0001 and all share the _0001 schema name
                // passed to the header below.
                string uri = path + "CKTS_0301001010_" + (iFile + 1).ToString("0000") + ".xml";

                XmlDocument doc = Server.CreateTssbXMLHeader("cktsmtssltssbxxYwbw", "CKTS_0301001010_0001.xsd");

                XmlNode taxML = doc.SelectSingleNode("taxML");

                XmlElement grid = doc.CreateElement("cktsmtssltssbxxGrid");

                XmlElement eCkgpxx;

                if (data == null || data.Rows.Count == 0)
                {
                    eCkgpxx = doc.CreateElement("cktsmtssltssbxxGridlb");
                    grid.AppendChild(eCkgpxx);
                }

                for (int i = iFile * 500; i < (iFile + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count) break;

                    DataRow row = data.Rows[i];

                    eCkgpxx = doc.CreateElement("cktsmtssltssbxxGridlb");

                    Server.AppendXmlNode(doc, eCkgpxx, "ldlpNo", (string)row["ldlp_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "dpcode", (string)row["dpcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "dpname", (string)row["dpname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbYm", (string)row["sb_ym"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbPc", (string)row["sb_pc"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbNo", (string)row["sb_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "hgdjcNo", (string)row["hgdjc_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "invNo", (string)row["inv_no"]);
                    // lj_date must hold a value convertible to a date; it is written as
                    // yyyy-MM-dd.
                    Server.AppendXmlNode(doc, eCkgpxx, "ljDate", Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd"));
                    Server.AppendXmlNode(doc, eCkgpxx, "bgdNo", (string)row["bgd_no"]);
                    // Amount and quantity columns are written with Convert.ToString, so DBNull
                    // becomes an empty string rather than an error.
                    Server.AppendXmlNode(doc, eCkgpxx, "usdAmt", Convert.ToString(row["usd_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "hxdNo", (string)row["hxd_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "cmcode", (string)row["cmcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "cmname", (string)row["cmname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "hgcmname", (string)row["hgcmname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "cmunit", (string)row["cmunit"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbcmcode", (string)row["sbcmcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbcmname", (string)row["sbcmname"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "qnt", Convert.ToString(row["qnt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "tsQnt", Convert.ToString(row["ts_qnt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "tsPri", Convert.ToString(row["ts_pri"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "ckjhAmt", Convert.ToString(row["ckjh_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "tsl", Convert.ToString(row["tsl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "zzsTsAmt", Convert.ToString(row["zzs_ts_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "xfsTsAmt", Convert.ToString(row["xfs_ts_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "ywlxcode", (string)row["ywlxcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "ywlx", (string)row["ywlx"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "dlzmNo", (string)row["dlzm_no"]);
                    // yqshzmNo, dzbqFlag and xxbqFlag are never read from the row; they are always
                    // empty.
                    Server.AppendXmlNode(doc, eCkgpxx, "yqshzmNo", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "dzbqFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "xxbqFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "note", (string)row["note"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbRsv", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "flag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "sbFlag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "tzFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "shFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "htNo", "");
                    // itemNo is the constant "01" for every row, and htNo and bhtba are always
                    // empty.
                    Server.AppendXmlNode(doc, eCkgpxx, "itemNo", "01");
                    Server.AppendXmlNode(doc, eCkgpxx, "bhtba", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "zhFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "byFlag", "");
                    // rmbAmt is passed last, after the constant fields, so its place in the call
                    // sequence differs from the other amount fields.
                    Server.AppendXmlNode(doc, eCkgpxx, "rmbAmt", Convert.ToString(row["rmb_amt"]));

                    grid.AppendChild(eCkgpxx);
                }

                taxML.AppendChild(grid);

                // A file already at this name, for example from an earlier run with more batches,
                // is overwritten. Files with higher numbers left by that run are not removed.
                doc.Save(uri);
            }

            return fileCount;
        }

        /// <summary>
        /// 生成出口收汇信息XML文件
        /// </summary>
        /// <returns>生成文件总数</returns>
        private static int CreateCkshXML(string path, DataTable data)
        {
            // Uses the same ceiling division by 500, with a minimum of one file, as the two
            // methods above: 0 rows gives 1 file, 500 rows gives 1, and 1001 rows gives 3.
            int fileCount = 0;

            if (data.Rows.Count % 500 == 0) fileCount = data.Rows.Count / 500;
            else fileCount = data.Rows.Count / 500 + 1;
            if (fileCount == 0) fileCount = 1;

            if (!path.EndsWith(@"\")) path += @"\";

            for (int iFile = 0; iFile < fileCount; iFile++)
            {
                string uri = path + "CKTS_0301001003_" + (iFile + 1).ToString("0000") + ".xml";

                XmlDocument doc = Server.CreateTssbXMLHeader("cktsmtsslckshxxYwbw", "CKTS_0301001003_0001.xsd");

                XmlNode taxML = doc.SelectSingleNode("taxML");

                XmlElement grid = doc.CreateElement("cktsmtsslckshxxGrid");
                XmlElement eCkgpxx;

                if (data == null || data.Rows.Count == 0)
                {
                    eCkgpxx = doc.CreateElement("cktsmtsslckshxxGridlb");
                    grid.AppendChild(eCkgpxx);
                }

                for (int i = iFile * 500; i < (iFile + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count) break;

                    DataRow row = data.Rows[i];

                    eCkgpxx = doc.CreateElement("cktsmtsslckshxxGridlb");

                    Server.AppendXmlNode(doc, eCkgpxx, "sbYm", (string)row["sb_ym"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbPc", (string)row["sb_pc"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "sbNo", (string)row["sb_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "bgdNo", (string)row["bgd_no"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "invNo", (string)row["inv_no"]);
                    // Both jxs_date and sh_date are written as yyyy-MM-dd and need a convertible
                    // value in every row.
                    Server.AppendXmlNode(doc, eCkgpxx, "jxsDate", Convert.ToDateTime(row["jxs_date"]).ToString("yyyy-MM-dd"));
                    Server.AppendXmlNode(doc, eCkgpxx, "bicode", (string)row["bicode"]);
                    // The numeric columns here and below are converted with Convert.ToString,
                    // which returns an empty string for DBNull.
                    Server.AppendXmlNode(doc, eCkgpxx, "ybAmt", Convert.ToString(row["yb_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "ybHl", Convert.ToString(row["yb_hl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "rmbAmt", Convert.ToString(row["rmb_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "shDate", Convert.ToDateTime(row["sh_date"]).ToString("yyyy-MM-dd"));
                    Server.AppendXmlNode(doc, eCkgpxx, "jhType", (string)row["jh_type"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "bkcode", (string)row["bkcode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "busicode", (string)row["busicode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "shBicode", (string)row["sh_bicode"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "shYbAmt", Convert.ToString(row["sh_yb_amt"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "shYbHl", Convert.ToString(row["sh_yb_hl"]));
                    Server.AppendXmlNode(doc, eCkgpxx, "shRmbAmt", Convert.ToString(row["sh_rmb_amt"]));         

                    // The text fields from fh_user to note, and srpz_no at the end, are direct
                    // string casts and must not be DBNull.
                    Server.AppendXmlNode(doc, eCkgpxx, "fhUser", (string)row["fh_user"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fhAddr", (string)row["fh_addr"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fjksfhYy", (string)row["fjksfh_yy"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "fjkdfhYy", (string)row["fjkdfh_yy"]);
                    Server.AppendXmlNode(doc, eCkgpxx, "note", (string)row["note"]);
                    // flag and sbFlag are fixed at "R", and shFlag is left empty for every row.
                    Server.AppendXmlNode(doc, eCkgpxx, "flag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "sbFlag", "R");
                    Server.AppendXmlNode(doc, eCkgpxx, "shFlag", "");
                    Server.AppendXmlNode(doc, eCkgpxx, "srpzNo", (string)row["srpz_no"]);

                    grid.AppendChild(eCkgpxx);
                }

                taxML.AppendChild(grid);

                doc.Save(uri);
            }

            return fileCount;
        }
    }
}
