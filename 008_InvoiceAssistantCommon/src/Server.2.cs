/*
 * Builds a folder of XML declaration files from a DataSet, reading header values from the first
 * row of table 0 and detail rows from table 5. CreateMdtXML is the public entry. It writes a
 * series of files that each hold a single empty row element, hands some files to separate
 * builders, splits the detail rows into pages of 500 through CreateHwckXML, then writes a
 * company-info file and finally a manifest that lists the files with a running sequence number.
 * Every file is built the same way: CreateTssbXMLHeader makes the document, children are appended
 * under its taxML element, and Save writes it to the folder. The manifest comes last because its
 * file count and its page entries depend on the page count CreateHwckXML returns.
 */
using System;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using System.ServiceModel;

using ThoughtWorks.QRCode.Codec;

using Belsadex.Service;

namespace InvoiceAssistant.Common
{
    public partial class Server
	{
        #region 创建税收通知书.xml

        /// <summary>
        /// Writes the single file CKTS_0305001018_0001.xml with one row element. Only sbYm comes
        /// from the header row; every counter is the literal "0", note, shFlag and flag are empty,
        /// and sbFlag is "R", so the content never depends on the detail data. CreateMdtXML calls
        /// it, and the manifest lists this file under code 0305001018.
        /// </summary>
        static void CreateTszlbXML(string path, DataRow sysinf)
        {
            // File names are joined to the folder by plain string concatenation. Without the
            // trailing backslash, a folder of C:\out would give C:\outCKTS_0305001018_0001.xml, a
            // sibling file instead of one inside the folder.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName = path + "CKTS_0305001018_0001.xml";
            // The first argument becomes the document's business name and the second names the
            // schema file the document refers to. Every file in this document is started through
            // this helper.
            XmlDocument Xmldoc = CreateTssbXMLHeader("cktsmdtsltszlxxYwbw", "CKTS_0305001018_0001.xsd");
            // The helper's document must contain a taxML element for this lookup. If the element
            // is missing, SelectSingleNode returns null and the AppendChild near the end of the
            // method throws NullReferenceException.
            XmlNode TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslfbqdGrid = Xmldoc.CreateElement("cktsmdtsltszlxxGrid");
            XmlElement cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsmdtsltszlxxGridlb");

            // The direct cast requires sb_ym to hold a string. A DBNull value throws
            // InvalidCastException before anything is saved.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "sbYm", (string)sysinf["sb_ym"]);
            // Each value from here to jkUsdAmt and ssYtse is the fixed string "0", whatever the
            // period's actual data is.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "dqckNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "dqckRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "qqckNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "qqckRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "gjysNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "gjysRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "syykNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "syykRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "tshzNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "invNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ckUsdAmt", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ckbgdNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "dlckNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "hxdNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yqzmNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "qtpzNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjdjNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjhtNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjfpNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "yfsjpzNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ljjkNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ljjkRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "scdjNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "scdjRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "schxNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "schxRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bsljNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bsljRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "msycNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "msycRec", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "jkUsdAmt", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "jkbgdNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "dljkNum", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ssYtse", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "ssYtseLj", "0");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "note", "");
            // The same literal "R" is written to sbFlag in every detail row built by
            // CreateHwckXML.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "sbFlag", "R");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "shFlag", "");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "flag", "");
            // The row goes inside the grid and the grid under taxML. Save runs only after both
            // appends, so the file on disk is written once, complete.
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            TaxML.AppendChild(cktsmdtslfbqdGrid);
            // XmlDocument.Save replaces any existing file with the same name in the folder.
            Xmldoc.Save(fileName);
        }

        #endregion

        #region 创建海外出口XML

        /// <summary>
        /// Writes the detail rows into files of at most 500 rows each, named
        /// CKTS_0305001010_0001.xml, _0002 and so on. It returns the number of files written, which
        /// CreateMdtXML uses both for the manifest's file count and for its page entries. The
        /// return value is at least 1, even for an empty table.
        /// </summary>
        static int CreateHwckXML(string path, DataTable data)
        {
            // Page count is the row count divided by 500, rounded up. For 1000 rows, 1000 % 500 is
            // 0, giving 2 pages. For 1001 rows the remainder is 1, giving 1001 / 500 + 1 = 3
            // pages, and the last page holds only row 1000.
            int XmlCount = 0;
            if (data.Rows.Count % 500 == 0) XmlCount = data.Rows.Count / 500;
            else XmlCount = data.Rows.Count / 500 + 1;
            // With zero rows the division gives 0. Forcing 1 makes sure one file is still written
            // and still counted in the manifest.
            if (XmlCount == 0) XmlCount = 1;
            if (!path.EndsWith("\\")) path += "\\";
            for (int page = 0; page < XmlCount; page++)
            {
                // The page number is 1-based and padded to at least four digits: page 0 writes
                // _0001 and page 2 writes _0003. The manifest rebuilds these exact names in its
                // own loop.
                string fileName = path + "CKTS_0305001010_" + (page + 1).ToString("0000") + ".xml";
                // Every page names the _0001 schema, whatever its page number.
                XmlDocument Xmldoc = CreateTssbXMLHeader("cktsmdtslhwckxxYwbw", "CKTS_0305001010_0001.xsd");
                XmlNode TaxML = Xmldoc.SelectSingleNode("taxML");
                XmlElement cktsmdtslhwckxxGrid = Xmldoc.CreateElement("cktsmdtslhwckxxGrid");

                // When the table has no rows, the single page gets one empty row element, the same
                // shape as the other files of this package that carry no data.
                if (data == null || data.Rows.Count == 0)
                {
                    XmlElement cktsmdtslhwckxxGridlb_org = Xmldoc.CreateElement("cktsmdtslhwckxxGridlb");
                    cktsmdtslhwckxxGrid.AppendChild(cktsmdtslhwckxxGridlb_org);
                }

                // Page p covers rows p*500 through p*500+499. The break stops the last, partial
                // page at the final row. For example, on page 2 of 1001 rows the loop stops after
                // i = 1000.
                for (int i = page * 500; i < (page + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count) break;
                    DataRow row = data.Rows[i];
                    XmlElement cktsmdtslhwckxxGridlb = Xmldoc.CreateElement("cktsmdtslhwckxxGridlb");

                    // The direct string casts need each of these columns to hold a string. A
                    // DBNull in any of them throws InvalidCastException partway through. Any pages
                    // already saved stay on disk, and the manifest is never written.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "sbNo", (string)row["sb_no"]);
                    // Convert.ToDateTime accepts a DateTime or a parsable string. Only the date
                    // part is kept, in yyyy-MM-dd form, so the time of day is dropped.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "jxsDate", Convert.ToDateTime(row["jxs_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ssYear", (string)row["ss_year"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ljDate", Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "hgdjcNo", (string)row["hgdjc_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "bgdNo", (string)row["bgd_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "hxdNo", (string)row["hxd_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "dlzmNo", (string)row["dlzm_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "dzbqFlag", (string)row["dzbq_flag"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "cmname", (string)row["cmname"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "hgcmname", (string)row["hgcmname"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "sbcmcode", (string)row["sbcmcode"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "sbcmname", (string)row["sbcmname"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "cmunit", (string)row["cmunit"]);
                    // Numeric columns go through Convert.ToString, which turns DBNull into an
                    // empty string rather than throwing, and formats numbers with the current
                    // thread culture.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "qnt", Convert.ToString(row["qnt"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "bicode", (string)row["bicode"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "biname", (string)row["biname"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ybAmt", Convert.ToString(row["yb_amt"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ybHl", Convert.ToString(row["yb_hl"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "rmbAmt", Convert.ToString(row["rmb_amt"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "usdHl", Convert.ToString(row["usd_hl"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "usdAmt", Convert.ToString(row["usd_amt"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "zssl", Convert.ToString(row["zssl"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "tsl", Convert.ToString(row["tsl"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ztsce", Convert.ToString(row["ztsce"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "tsAmt", Convert.ToString(row["ts_amt"]));
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "invNo", (string)row["inv_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "zyspNo", (string)row["zysp_no"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ywlxcode", (string)row["ywlxcode"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "ywlx", (string)row["ywlx"]);
                    // These four elements are always written empty. They exist only so that every
                    // row has the same set of children.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "xxbqFlag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "dzsqYm", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "dzsqNo", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "dzsqFlag", "");
                    // mdtsYm repeats the row's own sb_ym value, so the two elements always match
                    // within a row.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "mdtsYm", (string)row["sb_ym"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "sbFlag", "R");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "shFlag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "note", (string)row["note"]);
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "htNo", "");
                    // Every row gets the fixed value "01" here, whatever its position in the page.
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "itemNo", "01");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "flag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "bbFlag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "zhshFlag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "zhFlag", "");
                    AppendXmlNode(Xmldoc, cktsmdtslhwckxxGridlb, "byFlag", "");
                    // Each row is appended as soon as it is built. The grid is attached to taxML
                    // once per page, after the row loop ends.
                    cktsmdtslhwckxxGrid.AppendChild(cktsmdtslhwckxxGridlb);
                }
                TaxML.AppendChild(cktsmdtslhwckxxGrid);
                Xmldoc.Save(fileName);
            }
            // This is the page count computed before the loop, not the row count. For 1001 rows it
            // returns 3.
            return XmlCount;
        }

        #endregion  

        #region 创建免税申报XML

        /// <summary>
        /// Writes the complete package into one folder. Table 0 must have at least one row, and
        /// only its first row is used as header data. Table 5 must exist and supplies the detail
        /// rows. Most files get one empty row element. The 0305001010 pages, the 0305001018 file
        /// and the company-info file carry data, and three more outputs come from separate builder
        /// calls. The manifest CKTSmdtslfbqd.xml is written last.
        /// </summary>
        public static void CreateMdtXML(string path, DataSet ysdata)
        {
            // With no row in table 0 this throws IndexOutOfRangeException before any file is
            // written. The same row is passed to each builder that needs header values.
            DataRow sysinf = ysdata.Tables[0].Rows[0];
            // The page count returned by CreateHwckXML, kept until the manifest needs it for its
            // file count and page entries.
            int HWCKXMLNUM = 0;
            // The running sequence number for manifest entries. It is incremented before each
            // entry, so the first entry gets 0001.
            int nodeNum = 0;
            // The folder is normalized once here. The helpers check again, but the path already
            // ends with a backslash, so their check changes nothing.
            if (!path.EndsWith("\\")) path += "\\";
            #region 创建采购使用清单XML
            // Placeholder pattern used for most files below: header, one grid, one empty row
            // element, save. Adding a file of this kind means copying the block and also adding a
            // manifest entry and raising the fixed count in fbs.
            string fileName = path + "CKTS_0305001001_0001.xml";
            XmlDocument Xmldoc = CreateTssbXMLHeader("cktsmdtslbnshxxYwbw", "CKTS_0305001001_0001.xsd");
            XmlNode TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslbnshxxGrid = Xmldoc.CreateElement("cktsmdtslbnshxxGrid");
            XmlElement cktsmdtslbnshxxGridlb = Xmldoc.CreateElement("cktsmdtslbnshxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            TaxML.AppendChild(cktsmdtslbnshxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建出口使用清单.xml
            // The same Xmldoc, TaxML and fileName variables are reused for every file. Each block
            // reassigns all three before using them, so no content carries over from the previous
            // file.
            fileName = path + "CKTS_0305001002_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslckshxxYwbw", "CKTS_0305001002_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslckshxx1Grid = Xmldoc.CreateElement("cktsmdtslckshxxGrid");
            XmlElement cktsmdtslckshxxGridlb = Xmldoc.CreateElement("cktsmdtslckshxxGridlb");
            cktsmdtslckshxx1Grid.AppendChild(cktsmdtslckshxxGridlb);
            TaxML.AppendChild(cktsmdtslckshxx1Grid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建出口对应原材料清单.xml
            fileName = path + "CKTS_0305001003_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslcmdyxxYwbw", "CKTS_0305001003_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslcmdyxxGrid = Xmldoc.CreateElement("cktsmdtslcmdyxxGrid");
            XmlElement cktsmdtslcmdyxxGridlb = Xmldoc.CreateElement("cktsmdtslcmdyxxGridlb");
            cktsmdtslcmdyxxGrid.AppendChild(cktsmdtslcmdyxxGridlb);
            TaxML.AppendChild(cktsmdtslcmdyxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建采购原始散证清单.xml
            fileName = path + "CKTS_0305001004_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslcysmxxYwbw", "CKTS_0305001004_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslcysmxx1Grid = Xmldoc.CreateElement("cktsmdtslcysmxxGrid");
            XmlElement cktsmdtslcysmxxGridlb = Xmldoc.CreateElement("cktsmdtslcysmxxGridlb");
            cktsmdtslcysmxx1Grid.AppendChild(cktsmdtslcysmxxGridlb);
            TaxML.AppendChild(cktsmdtslcysmxx1Grid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建国际运输.xml
            fileName = path + "CKTS_0305001005_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslgjysxxYwbw", "CKTS_0305001005_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslgjysxxGrid = Xmldoc.CreateElement("cktsmdtslgjysxxGrid");
            XmlElement cktsmdtslgjysxxGridlb = Xmldoc.CreateElement("cktsmdtslgjysxxGridlb");
            cktsmdtslgjysxxGrid.AppendChild(cktsmdtslgjysxxGridlb);
            TaxML.AppendChild(cktsmdtslgjysxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建航空运输单.xml
            fileName = path + "CKTS_0305001006_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslhkysxxYwbw", "CKTS_0305001006_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslhkysxxGrid = Xmldoc.CreateElement("cktsmdtslhkysxxGrid");
            XmlElement cktsmdtslhkysxxGridlb = Xmldoc.CreateElement("cktsmdtslhkysxxGridlb");
            cktsmdtslhkysxxGrid.AppendChild(cktsmdtslhkysxxGridlb);
            TaxML.AppendChild(cktsmdtslhkysxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建货物退库.xml
            fileName = path + "CKTS_0305001007_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslhtskxxYwbw", "CKTS_0305001007_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslhtskxxGrid = Xmldoc.CreateElement("cktsmdtslhtskxxGrid");
            XmlElement cktsmdtslhtskxxGridlb = Xmldoc.CreateElement("cktsmdtslhtskxxGridlb");
            cktsmdtslhtskxxGrid.AppendChild(cktsmdtslhtskxxGridlb);
            TaxML.AppendChild(cktsmdtslhtskxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建货物退运.xml
            fileName = path + "CKTS_0305001008_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslhtysxxYwbw", "CKTS_0305001008_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslhtysxxGrid = Xmldoc.CreateElement("cktsmdtslhtysxxGrid");
            XmlElement cktsmdtslhtysxxGridlb = Xmldoc.CreateElement("cktsmdtslhtysxxGridlb");
            cktsmdtslhtysxxGrid.AppendChild(cktsmdtslhtysxxGridlb);
            TaxML.AppendChild(cktsmdtslhtysxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建海外仓库入库.xml
            fileName = path + "CKTS_0305001009_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslhwbaxxYwbw", "CKTS_0305001009_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslhwbaxxGrid = Xmldoc.CreateElement("cktsmdtslhwbaxxGrid");
            XmlElement cktsmdtslhwbaxxGridlb = Xmldoc.CreateElement("cktsmdtslhwbaxxGridlb");
            cktsmdtslhwbaxxGrid.AppendChild(cktsmdtslhwbaxxGridlb);
            TaxML.AppendChild(cktsmdtslhwbaxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建海外出口.xml

            // Table 5 supplies the detail rows. The returned page count has to be captured here,
            // because the manifest's fbs value and its page loop both depend on it.
            HWCKXMLNUM = CreateHwckXML(path, ysdata.Tables[5]);

            #endregion
            #region 创建卖断留两头
            fileName = path + "CKTS_0305001011_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslmsycxxYwbw", "CKTS_0305001011_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslmsycxxGrid = Xmldoc.CreateElement("cktsmdtslmsycxxGrid");
            XmlElement cktsmdtslmsycxxGridlb = Xmldoc.CreateElement("cktsmdtslmsycxxGridlb");
            cktsmdtslmsycxxGrid.AppendChild(cktsmdtslmsycxxGridlb);
            TaxML.AppendChild(cktsmdtslmsycxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建内销申报表
            // This builder gets the normalized folder and the header row. Its output is not listed
            // in this method's manifest under a code written here.
            CreateNsbbXML(path, sysinf);
            #endregion
            #region 创建深度审核.xml
            fileName = path + "CKTS_0305001013_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslsdskxxYwbw", "CKTS_0305001013_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslsdskxxGrid = Xmldoc.CreateElement("cktsmdtslsdskxxGrid");
            XmlElement cktsmdtslsdskxxGridlb = Xmldoc.CreateElement("cktsmdtslsdskxxGridlb");
            cktsmdtslsdskxxGrid.AppendChild(cktsmdtslsdskxxGridlb);
            TaxML.AppendChild(cktsmdtslsdskxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建生产用原材料.xml
            fileName = path + "CKTS_0305001014_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslsyykxxYwbw", "CKTS_0305001014_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslsyykxxGrid = Xmldoc.CreateElement("cktsmdtslsyykxxGrid");
            XmlElement cktsmdtslsyykxxGridlb = Xmldoc.CreateElement("cktsmdtslsyykxxGridlb");
            cktsmdtslsyykxxGrid.AppendChild(cktsmdtslsyykxxGridlb);
            TaxML.AppendChild(cktsmdtslsyykxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建免抵退汇总表
            // Receives the same folder and header row as the other builders.
            CreateMdthzbXML(path, sysinf);
            #endregion
            #region 创建免抵退附表.xml
            // Receives the same folder and header row. The manifest entries for codes 0305001012,
            // 0305001016 and 0305001017 name files that this method does not write itself.
            CreateMdthzbFbXML(path, sysinf);
            #endregion
            #region 创建税收通知书.xml
            // Writes CKTS_0305001018_0001.xml, which the manifest lists under code 0305001018.
            CreateTszlbXML(path, sysinf);
            #endregion
            #region 创建携带货物汇总表.xml
            fileName = path + "CKTS_0305001019_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslxthhfbxxYwbw", "CKTS_0305001019_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslxthhfbxxGrid = Xmldoc.CreateElement("cktsmdtslxthhfbxxGrid");
            XmlElement cktsmdtslxthhfbxxGridlb = Xmldoc.CreateElement("cktsmdtslxthhfbxxGridlb");
            cktsmdtslxthhfbxxGrid.AppendChild(cktsmdtslxthhfbxxGridlb);
            TaxML.AppendChild(cktsmdtslxthhfbxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建应付税金表.xml
            fileName = path + "CKTS_0305001020_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslyfsjxxYwbw", "CKTS_0305001020_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslyfsjxxGrid = Xmldoc.CreateElement("cktsmdtslyfsjxxGrid");
            XmlElement cktsmdtslyfsjxxGridlb = Xmldoc.CreateElement("cktsmdtslyfsjxxGridlb");
            cktsmdtslyfsjxxGrid.AppendChild(cktsmdtslyfsjxxGridlb);
            TaxML.AppendChild(cktsmdtslyfsjxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建跨月勾选.xml
            fileName = path + "CKTS_0305001023_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslkyqdxxYwbw", "CKTS_0305001023_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslky1qdxxGrid = Xmldoc.CreateElement("cktsmdtslkyqdxxGrid");
            XmlElement cktsmdtslky1qdxxGridlb = Xmldoc.CreateElement("cktsmdtslkyqdxxGridlb");
            cktsmdtslky1qdxxGrid.AppendChild(cktsmdtslky1qdxxGridlb);
            TaxML.AppendChild(cktsmdtslky1qdxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建退以前年度外销收入申请表.xml
            fileName = path + "CKTS_0305001024_0001.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtsltlhyxxYwbw", "CKTS_0305001024_0001.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtsltlhyxxGrid = Xmldoc.CreateElement("cktsmdtsltlhyxxGrid");
            XmlElement cktsmdtsltlhyxxGridlb = Xmldoc.CreateElement("cktsmdtsltlhyxxGridlb");
            cktsmdtsltlhyxxGrid.AppendChild(cktsmdtsltlhyxxGridlb);
            TaxML.AppendChild(cktsmdtsltlhyxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建CKTSCpinfo.xml
            // The company-info file carries values from the header row, is wrapped in a commonslxx
            // element, and is not listed among the manifest entries.
            fileName = path + "CKTSCpinfo.xml";
            Xmldoc = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement comminslxxGrid = Xmldoc.CreateElement("commonslxx");
            XmlElement head = Xmldoc.CreateElement("head");
            // Each of these columns is cast directly, so each must hold a string. A DBNull throws
            // InvalidCastException after every file before this point has already been saved.
            AppendXmlNode(Xmldoc, head, "cpcode", (string)sysinf["cpcode"]);
            AppendXmlNode(Xmldoc, head, "nsrdjNo", (string)sysinf["nsrdj_no"]);
            AppendXmlNode(Xmldoc, head, "cpname", (string)sysinf["cpname"]);
            AppendXmlNode(Xmldoc, head, "sbVersion", (string)sysinf["sb_version"]);
            AppendXmlNode(Xmldoc, head, "shVersion", (string)sysinf["sh_version"]);
            AppendXmlNode(Xmldoc, head, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(Xmldoc, head, "cmVersion", (string)sysinf["cm_version"]);
            AppendXmlNode(Xmldoc, head, "wzhqy", (string)sysinf["wzhqy"]);
            AppendXmlNode(Xmldoc, head, "shxyNo", (string)sysinf["shxy_no"]);
            // The ewm element holds whatever ReturnEwmcode returns for the company's cpcode.
            AppendXmlNode(Xmldoc, head, "ewm", ReturnEwmcode((string)sysinf["cpcode"]));
            // The sbCaptcha value is built in three steps: nsrdj_no followed by the literal "0.00"
            // is hashed by StringToMD5Hash with argument 0, the result is upper-cased, and it is
            // then cut to at most 100 characters. A result of 100 characters or fewer passes
            // through unchanged.
            string strCaptcha = (string)sysinf["nsrdj_no"] + "0.00";
            strCaptcha = StringToMD5Hash(strCaptcha, 0).ToUpper();
            strCaptcha = strCaptcha.Length > 100 ? strCaptcha.Substring(0, 100) : strCaptcha;
            AppendXmlNode(Xmldoc, head, "sbCaptcha", strCaptcha);
            comminslxxGrid.AppendChild(head);
            TaxML.AppendChild(comminslxxGrid);
            Xmldoc.Save(fileName);
            #endregion
            #region 创建CKTSmdtslfbqd.xml
            // The manifest must be written after every file it lists, because it records their
            // names and the count of CreateHwckXML pages.
            fileName = path + "CKTSmdtslfbqd.xml";
            Xmldoc = CreateTssbXMLHeader("cktsmdtslfbqdYwbw", "CKTSmdtslfbqd.xsd");
            TaxML = Xmldoc.SelectSingleNode("taxML");
            XmlElement cktsmdtslfbqdGrid;
            XmlElement cktsmdtslfbqdGridlb;
            // Unlike the company-info file, this head element is appended directly under taxML,
            // with no wrapper element. It is appended before the grid, so it comes first in the
            // document.
            head = Xmldoc.CreateElement("head");
            AppendXmlNode(Xmldoc, head, "blsh", "1");//业务办理请求序列号
            // fbs is the number of manifest entries. The fixed entries below number 20, and one
            // entry is added per detail page. For example, 1001 detail rows give 3 pages, so fbs
            // is "23" and the entries run from xh 0001 to 0023. Adding or removing a fixed entry
            // requires changing the 20.
            AppendXmlNode(Xmldoc, head, "fbs", (20 + HWCKXMLNUM).ToString());
            AppendXmlNode(Xmldoc, head, "nsrsbh", (string)sysinf["nsrdj_no"]);
            AppendXmlNode(Xmldoc, head, "nsrmc", (string)sysinf["cpname"]);
            // sbrq is the machine's local date at run time, independent of the declaration period
            // in sb_ym.
            AppendXmlNode(Xmldoc, head, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            // Only the length is checked. A six-character value with non-digits still passes this
            // check and then fails in int.Parse with FormatException. A month part above 12 fails
            // in the DateTime constructor with ArgumentOutOfRangeException. Any of these failures
            // comes after every other file has already been saved, and the manifest is not
            // written.
            string ym = (string)sysinf["sb_ym"];
            if (ym.Length != 6)
                throw new Exception("申报年月不符合规范！");
            // The first four characters are read as the year and the next two as the month. The
            // period starts on day 1 of that month.
            DateTime beginDate = new DateTime(int.Parse(ym.Substring(0, 4)), int.Parse(ym.Substring(4, 2)), 1);
            // Adding one month and subtracting one day gives the last day of the month. For month
            // 02 of a leap year that is the 29th, and for month 04 it is the 30th.
            DateTime endDate = beginDate.AddMonths(1).AddDays(-1);
            AppendXmlNode(Xmldoc, head, "sssqq", beginDate.ToString("yyyy-MM-dd"));
            AppendXmlNode(Xmldoc, head, "sssqz", endDate.ToString("yyyy-MM-dd"));
            AppendXmlNode(Xmldoc, head, "bypc", "01");
            AppendXmlNode(Xmldoc, head, "cpcode", "");
            TaxML.AppendChild(head);
            // The first entry is code 0305001011, numbered 0001.
            nodeNum++;
            cktsmdtslfbqdGrid = Xmldoc.CreateElement("cktsfbqdGrid");
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001011");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001011_0001.xml");
            // zblsh is "1" for every single-file entry. Only the detail pages use their page
            // number here.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            // One entry per detail page, numbered after the 0305001011 entry. The wjm name and the
            // 1-based zblsh rebuild exactly the names CreateHwckXML used, so the loop bound must
            // be its return value. With 3 pages this loop produces xh 0002 to 0004 and zblsh 1 to
            // 3.
            for (int i = 0; i < HWCKXMLNUM; i++)
            {
                nodeNum++;
                cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
                AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001010");
                AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001010_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", (i + 1).ToString());
                cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            }
            // The remaining fixed entries follow in the order written here, not in numeric code
            // order. Their xh values continue on from the last page entry.
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001005");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001005_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001006");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001006_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001023");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001023_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001024");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001024_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001008");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001008_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001007");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001007_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001020");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001020_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001014");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001014_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001002");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001002_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001001");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001001_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001004");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001004_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001003");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001003_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001019");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001019_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            // This entry names CKTS_0305001012_0001.xml, which is not written by a block in this
            // method.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001012");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001012_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            // Code 0305001016 is listed with its _0001 file name, which is also not written
            // directly in this method.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001016");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001016_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            // Code 0305001017 is listed with its _0001 file name, which is likewise not written
            // directly in this method.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001017");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001017_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            // Lists the file written earlier by CreateTszlbXML.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001018");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001018_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001013");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001013_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            nodeNum++;
            cktsmdtslfbqdGridlb = Xmldoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "xh", nodeNum.ToString("0000"));
            // Code 0305001009 is the last fixed entry. With zero or one detail page it is numbered
            // 0021, since the page count is forced to at least 1.
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "bzdsDm", "0305001009");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "wjm", "CKTS_0305001009_0001.xml");
            AppendXmlNode(Xmldoc, cktsmdtslfbqdGridlb, "zblsh", "1");
            cktsmdtslfbqdGrid.AppendChild(cktsmdtslfbqdGridlb);
            // The grid is attached after the head, so the file holds head first and then the entry
            // grid.
            TaxML.AppendChild(cktsmdtslfbqdGrid);
            // The manifest is saved last. An exception in any earlier step leaves the folder
            // without an updated manifest.
            Xmldoc.Save(fileName);
            #endregion
        }

        #endregion
    }
}
