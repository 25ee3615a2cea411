/*
 * Builds a folder of export tax-refund XML files from a DataSet. CreateMdtXML is the entry point:
 * it reads one system row from table 0 and export detail rows from table 5, then writes a fixed
 * series of CKTS_0305001xxx files, most of them holding a single empty record. Every file starts
 * from CreateTssbXMLHeader, which is given a root business name and an xsd name, and its records
 * are attached under the taxML element through AppendXmlNode. CreateHwckXML splits the export rows
 * into files of at most 500 records and returns how many files it wrote; that count feeds the fbqd
 * manifest written last, which lists data files with running sequence numbers. Files are saved
 * straight into the given folder, so earlier files with the same names are overwritten.
 */
using System;
using System.Data;

using JalteRel.Data;

using ICSharpCode.SharpZipLib.Zip;

using System.ServiceModel;
using Belsadex.Common;
using JalteRel.Security;
using System.Management;
using System.Xml;
using System.Web;

using ThoughtWorks.QRCode.Codec;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;


namespace Belsadex.Common
{
    public partial class Server
    {

        /// <summary>
        /// 退税指令包
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sysinf"></param>
        private static void CreateTszlbXML(string path, DataRow sysinf)
        {
            // Callers may pass a folder with or without a trailing backslash, and adding one lets
            // file names be joined by plain concatenation. A path that ends in a forward slash
            // still gets a backslash added.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName;
            XmlDocument xmlDoc;
            XmlNode node;
            XmlElement xmlGrid;
            XmlElement xmlGridlb;

            //生成退税指令包XML
            fileName = path + "CKTS_0305001018_0001.xml";
            // The code below needs the returned document to have a top-level taxML element. If it
            // is missing, SelectSingleNode returns null and the AppendChild at the end throws.
            xmlDoc = CreateTssbXMLHeader("cktsmdtsltszlxxYwbw", "CKTS_0305001018_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtsltszlxxGrid");
            // File 18 holds exactly one Gridlb record: the declaration month from the system row,
            // then every count and amount field as the text "0".
            xmlGridlb = xmlDoc.CreateElement("cktsmdtsltszlxxGridlb");
            // The (string) cast needs sb_ym to hold a string. A DBNull or non-string value throws
            // InvalidCastException before anything is saved.
            AppendXmlNode(xmlDoc, xmlGridlb, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(xmlDoc, xmlGridlb, "dqckNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "dqckRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "qqckNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "qqckRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "gjysNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "gjysRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "syykNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "syykRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "tshzNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "invNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ckUsdAmt", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ckbgdNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "dlckNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "hxdNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yqzmNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "qtpzNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjdjNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjhtNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjfpNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "yfsjpzNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ljjkNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ljjkRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "scdjNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "scdjRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "schxNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "schxRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "bsljNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "bsljRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "msycNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "msycRec", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "jkUsdAmt", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "jkbgdNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "dljkNum", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ssYtse", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "ssYtseLj", "0");
            AppendXmlNode(xmlDoc, xmlGridlb, "note", "");
            // sbFlag is fixed to "R" here and on every export record in CreateHwckXML, while
            // shFlag and flag stay empty.
            AppendXmlNode(xmlDoc, xmlGridlb, "sbFlag", "R");
            AppendXmlNode(xmlDoc, xmlGridlb, "shFlag", "");
            AppendXmlNode(xmlDoc, xmlGridlb, "flag", "");
            // The record joins the grid, and the grid joins taxML, only after all fields are
            // added. Save then writes the whole tree in one call and replaces any file of the same
            // name.
            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

        }


        /// <summary>
        /// 退税申报包
        /// </summary>
        /// <param name="path"></param>
        /// <param name="data"></param>
        private static int CreateHwckXML(string path, DataTable data)
        {
            // The file count is the row count divided by 500, rounded up. For 1200 rows, 1200 %
            // 500 is 200, so the result is 1200 / 500 + 1 = 3. For exactly 1000 rows it is 2.
            int tsqqsl;
            if (data.Rows.Count % 500 == 0)
                tsqqsl = data.Rows.Count / 500;
            else
                tsqqsl = data.Rows.Count / 500 + 1;
            // Zero rows give zero from the division, but one file is still written, so
            // CKTS_0305001010_0001.xml always exists. The returned count, and with it the number
            // of manifest entries for file 10, is then 1.
            if (tsqqsl == 0) tsqqsl = 1;

            // This check does nothing when CreateMdtXML has already added the backslash.
            if (!path.EndsWith("\\")) path += "\\";
            for (int i = 0; i < tsqqsl; i++)
            {
                string fileName;
                XmlDocument xmlDoc;
                XmlNode node;
                XmlElement xmlGrid;
                XmlElement xmlGridlb;
                // The four-digit suffix runs upward from 0001 and matches the wjm names the
                // manifest builds in CreateMdtXML with the same format. The two must stay in step.
                fileName = path + "CKTS_0305001010_" + (i + 1).ToString("0000") + ".xml";
                // Every batch file uses the 0001 xsd name, whatever its own suffix is.
                xmlDoc = CreateTssbXMLHeader("cktsmdtslhwckxxYwbw", "CKTS_0305001010_0001.xsd");
                node = xmlDoc.SelectSingleNode("taxML");
                xmlGrid = xmlDoc.CreateElement("cktsmdtslhwckxxGrid");

                //生成货物出口board
                if (data == null || data.Rows.Count == 0)
                {
                    // With no rows the loop below adds nothing. One empty Gridlb is added so the
                    // grid is not empty, as in the placeholder files.
                    xmlGridlb = xmlDoc.CreateElement("cktsmdtslhwckxxGridlb");
                    xmlGrid.AppendChild(xmlGridlb);
                }

                // Batch i covers rows i*500 through i*500+499. For 1200 rows, the third pass (i =
                // 2) starts at row 1000, and the break below stops it at 1200.
                for (int j = i * 500; j < (i + 1) * 500; j++)
                {
                    // Only the last batch can be short, and this break ends it at the last row
                    // instead of indexing past the table.
                    if (j >= data.Rows.Count) break;
                    DataRow dr = data.Rows[j];
                    xmlGridlb = xmlDoc.CreateElement("cktsmdtslhwckxxGridlb");
                    // Text columns are read with a direct (string) cast, which throws on DBNull.
                    // Numeric columns go through Convert.ToString, which turns DBNull into an
                    // empty string and formats numbers with the current culture.
                    AppendXmlNode(xmlDoc, xmlGridlb, "sbYm", (string)dr["sb_ym"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "sbNo", (string)dr["sb_no"]);
                    // Date columns are written as yyyy-MM-dd, dropping any time part. A DBNull
                    // value here makes Convert.ToDateTime throw.
                    AppendXmlNode(xmlDoc, xmlGridlb, "jxsDate", Convert.ToDateTime(dr["jxs_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(xmlDoc, xmlGridlb, "ssYear", (string)dr["ss_year"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "ljDate", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(xmlDoc, xmlGridlb, "hgdjcNo", (string)dr["hgdjc_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "bgdNo", (string)dr["bgd_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "hxdNo", (string)dr["hxd_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "dlzmNo", (string)dr["dlzm_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "dzbqFlag", (string)dr["dzbq_flag"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "cmcode", (string)dr["cmcode"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "cmname", (string)dr["cmname"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "hgcmname", (string)dr["hgcmname"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "sbcmcode", (string)dr["sbcmcode"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "sbcmname", (string)dr["sbcmname"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "cmunit", (string)dr["cmunit"]);
                    // Quantity, amounts, exchange rates and tax rates are written as text without
                    // fixed decimal formatting, so the column's own value decides how many digits
                    // appear.
                    AppendXmlNode(xmlDoc, xmlGridlb, "qnt", Convert.ToString(dr["qnt"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "bicode", (string)dr["bicode"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "biname", (string)dr["biname"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "ybAmt", Convert.ToString(dr["yb_amt"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "ybHl", Convert.ToString(dr["yb_hl"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "rmbAmt", Convert.ToString(dr["rmb_amt"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "usdHl", Convert.ToString(dr["usd_hl"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "usdAmt", Convert.ToString(dr["usd_amt"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "zssl", Convert.ToString(dr["zssl"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "tsl", Convert.ToString(dr["tsl"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "ztsce", Convert.ToString(dr["ztsce"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "tsAmt", Convert.ToString(dr["ts_amt"]));
                    AppendXmlNode(xmlDoc, xmlGridlb, "invNo", (string)dr["inv_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "zyspNo", (string)dr["zysp_no"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "ywlxcode", (string)dr["ywlxcode"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "ywlx", (string)dr["ywlx"]);
                    // These fields have no source column and are always written empty.
                    AppendXmlNode(xmlDoc, xmlGridlb, "xxbqFlag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "dzsqYm", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "dzsqNo", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "dzsqFlag", "");
                    // mdtsYm repeats the record's own sb_ym rather than reading a separate column.
                    AppendXmlNode(xmlDoc, xmlGridlb, "mdtsYm", (string)dr["sb_ym"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "sbFlag", "R");
                    AppendXmlNode(xmlDoc, xmlGridlb, "shFlag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "note", (string)dr["note"]);
                    AppendXmlNode(xmlDoc, xmlGridlb, "htNo", "");
                    // Every record gets item number 01 and an empty htNo.
                    AppendXmlNode(xmlDoc, xmlGridlb, "itemNo", "01");
                    AppendXmlNode(xmlDoc, xmlGridlb, "flag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "bbFlag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "zhshFlag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "zhFlag", "");
                    AppendXmlNode(xmlDoc, xmlGridlb, "byFlag", "");
                    // Records are appended in table row order, so the order of rows in table 5 is
                    // the order in the files.
                    xmlGrid.AppendChild(xmlGridlb);

                }
                // The grid is attached and saved once per batch, so each file holds at most 500
                // Gridlb records.
                node.AppendChild(xmlGrid);
                xmlDoc.Save(fileName);
            }
            // CreateMdtXML uses this file count for both the fbs total and the manifest's entries
            // for file 10.
            return tsqqsl;
        }



        /// <summary>
        /// 生成所有项目的XML
        /// </summary>
        /// <param name="path"></param>
        /// <param name="ysdata"></param>
        public static void CreateMdtXML(string path, DataSet ysdata)
        {
            // Row 0 of table 0 supplies the company and declaration fields used throughout. If
            // table 0 is empty, Rows[0] throws before any file is written.
            DataRow sysinfo = ysdata.Tables[0].Rows[0];
            // hwSl is set from CreateHwckXML's return value and read while the manifest is built,
            // so the file-10 batch must be written before the manifest.
            int hwSl = 0;
            // Running sequence number for manifest entries. It is incremented before each entry,
            // so numbering starts at 0001.
            int count = 0;
            // After this the path ends in a backslash, and every helper called below receives the
            // normalised path.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName;
            XmlDocument xmlDoc;
            XmlNode node;
            XmlElement xmlGrid;
            XmlElement xmlGridlb;
            //生成01xml
            fileName = path + "CKTS_0305001001_0001.xml";
            // Files 01 to 09 share one skeleton: a grid holding a single Gridlb with no child
            // fields, under the root and xsd names passed to the header helper.
            xmlDoc = CreateTssbXMLHeader("cktsmdtslbnshxxYwbw", "CKTS_0305001001_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslbnshxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslbnshxxGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成02xml
            fileName = path + "CKTS_0305001002_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslckshxxYwbw", "CKTS_0305001002_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslckshxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslckshxxGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成03xml
            fileName = path + "CKTS_0305001003_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslcmdyxxYwbw", "CKTS_0305001003_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslcmdyxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslcmdyxxGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);
            //生成04xml
            fileName = path + "CKTS_0305001004_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslcysmxxYwbw", "CKTS_0305001004_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslcysmxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslcysmxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);
            //生成05xml
            fileName = path + "CKTS_0305001005_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslgjysxxYwbw", "CKTS_0305001005_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslgjysxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslgjysxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成06xml
            fileName = path + "CKTS_0305001006_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslhkysxxYwbw", "CKTS_0305001006_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslhkysxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslhkysxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成07xml
            fileName = path + "CKTS_0305001007_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslhtskxxYwbw", "CKTS_0305001007_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslhtskxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslhtskxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成08xml
            fileName = path + "CKTS_0305001008_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslhtysxxYwbw", "CKTS_0305001008_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslhtysxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslhtysxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成09xml
            fileName = path + "CKTS_0305001009_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslhwbaxxYwbw", "CKTS_0305001009_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslhwbaxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslhwbaxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成10_XML
            hwSl = CreateHwckXML(path, ysdata.Tables[5]);






            //生成11xml
            fileName = path + "CKTS_0305001011_0001.xml";
            // File 10 was written just above by CreateHwckXML from table 5, and hwSl now holds its
            // file count. Files 11, 13 and 14 return to the empty skeleton.
            xmlDoc = CreateTssbXMLHeader("cktsmdtslmsycxxYwbw", "CKTS_0305001011_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslmsycxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslmsycxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成13xml
            fileName = path + "CKTS_0305001013_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslsdskxxYwbw", "CKTS_0305001013_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslsdskxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslsdskxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成14xml
            fileName = path + "CKTS_0305001014_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslsyykxxYwbw", "CKTS_0305001014_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslsyykxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslsyykxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            // These two calls, followed by CreateTszlbXML for file 18, get the normalised path and
            // the system row from table 0.
            CreateMdthzbXML(path, sysinfo);
            CreateMdthzbFbXML(path, sysinfo);


            //生成18xml
            CreateTszlbXML(path, sysinfo);

            //生成19xml
            fileName = path + "CKTS_0305001019_0001.xml";
            // Files 19, 20, 23 and 24 use the same empty skeleton as 01 to 09.
            xmlDoc = CreateTssbXMLHeader("cktsmdtslxthhfbxxYwbw", "CKTS_0305001019_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslxthhfbxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslxthhfbxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成20xml
            fileName = path + "CKTS_0305001020_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslyfsjxxYwbw", "CKTS_0305001020_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslyfsjxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslyfsjxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成23xml
            fileName = path + "CKTS_0305001023_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtslkyqdxxYwbw", "CKTS_0305001023_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtslkyqdxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtslkyqdxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成24xml
            fileName = path + "CKTS_0305001024_0001.xml";
            xmlDoc = CreateTssbXMLHeader("cktsmdtsltlhyxxYwbw", "CKTS_0305001024_0001.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            xmlGrid = xmlDoc.CreateElement("cktsmdtsltlhyxxGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsmdtsltlhyxxGridlb");

            xmlGrid.AppendChild(xmlGridlb);
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);

            //生成单证XML
            fileName = path + "CKTSCpinfo.xml";
            // The company file is named without a number and has its own root and xsd names.
            xmlDoc = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            node = xmlDoc.SelectSingleNode("taxML");
            XmlNode head;
            // Unlike the numbered files, the company file holds a commonslxx element with a head
            // child instead of a grid.
            head = xmlDoc.CreateElement("commonslxx");
            XmlElement headsub;
            headsub = xmlDoc.CreateElement("head");

            // All header values come from table 0 as strings. Each cast throws if its column holds
            // DBNull or another type.
            AppendXmlNode(xmlDoc, headsub, "cpcode", (string)sysinfo["cpcode"]);
            AppendXmlNode(xmlDoc, headsub, "nsrdjNo", (string)sysinfo["nsrdj_no"]);
            AppendXmlNode(xmlDoc, headsub, "cpname", (string)sysinfo["cpname"]);
            AppendXmlNode(xmlDoc, headsub, "sbVersion", (string)sysinfo["sb_version"]);
            AppendXmlNode(xmlDoc, headsub, "shVersion", (string)sysinfo["sh_version"]);
            AppendXmlNode(xmlDoc, headsub, "sbYm", (string)sysinfo["sb_ym"]);
            AppendXmlNode(xmlDoc, headsub, "cmVersion", (string)sysinfo["cm_version"]);
            AppendXmlNode(xmlDoc, headsub, "wzhqy", (string)sysinfo["wzhqy"]);
            AppendXmlNode(xmlDoc, headsub, "shxyNo", (string)sysinfo["shxy_no"]);
            // ewm is not read from the row. ReturnEwmcode computes it from the company code.
            AppendXmlNode(xmlDoc, headsub, "ewm", ReturnEwmcode((string)sysinfo["cpcode"]));
            AppendXmlNode(xmlDoc, headsub, "sbCaptcha", (string)sysinfo["sb_captcha"]);


            // The head is nested inside commonslxx before the wrapper is attached under taxML.
            head.AppendChild(headsub);
            node.AppendChild(head);


            xmlDoc.Save(fileName);



            //生成fbqd XML
            fileName = path + "CKTSmdtslfbqd.xml";
            // The fbqd manifest comes last because it needs hwSl and names the files written
            // above.
            xmlDoc = CreateTssbXMLHeader("cktsmdtslfbqdYwbw", "CKTSmdtslfbqd.xsd");
            node = xmlDoc.SelectSingleNode("taxML");

            // In the manifest, head goes straight under taxML, without the commonslxx wrapper used
            // in the company file.
            headsub = xmlDoc.CreateElement("head");
            AppendXmlNode(xmlDoc, headsub, "blsh", "1");
            // fbs is 20 plus the number of file-10 batches. With 1200 export rows, hwSl is 3 and
            // fbs is "23".
            AppendXmlNode(xmlDoc, headsub, "fbs", (20 + hwSl).ToString());//总数
            AppendXmlNode(xmlDoc, headsub, "nsrsbh", (string)sysinfo["nsrdj_no"]);
            AppendXmlNode(xmlDoc, headsub, "nsrmc", (string)sysinfo["cpname"]);
            // sbrq is the local machine's date when the manifest is built, not a value from the
            // data.
            AppendXmlNode(xmlDoc, headsub, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            string sb_ym = (string)sysinfo["sb_ym"];
            // sb_ym must be six characters in yyyyMM form. This check runs only after every other
            // file has been saved, so a bad value leaves those files in the folder without a
            // manifest. Non-digits make int.Parse throw, and a month outside 01 to 12 makes the
            // DateTime constructor throw.
            if (sb_ym.Length != 6) throw new Exception("申报年月不符合规范！");
            DateTime monthStart = new DateTime(int.Parse(sb_ym.Substring(0, 4)), int.Parse(sb_ym.Substring(4, 2)), 1);
            // Adding one month to the first day and stepping back one day gives the month's last
            // day, so months of 28, 29, 30 and 31 days all come out right. For a month 04 the
            // range is day 1 to day 30.
            DateTime monthEnd = monthStart.AddMonths(1).AddDays(-1);
            AppendXmlNode(xmlDoc, headsub, "sssqq", monthStart.ToString("yyyy-MM-dd"));
            AppendXmlNode(xmlDoc, headsub, "sssqz", monthEnd.ToString("yyyy-MM-dd"));
            AppendXmlNode(xmlDoc, headsub, "bypc", "01");
            AppendXmlNode(xmlDoc, headsub, "cpcode", "");
            // The head is attached to taxML before the grid, which is attached only at the very
            // end.
            node.AppendChild(headsub);
            // The first entry, numbered 0001, is file 11.
            count++;
            xmlGrid = xmlDoc.CreateElement("cktsfbqdGrid");
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            // xh is the running count formatted as four digits. zblsh is the batch number within a
            // file type, so it is 1 for every single-file entry.
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001011");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001011_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            // There is one entry per file-10 batch, in the order and with the names CreateHwckXML
            // used. zblsh runs 1, 2, 3 and so on.
            for (int i = 0; i < hwSl; i++)
            {
                count++;
                xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
                AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001010");
                AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001010_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", (i + 1).ToString());
                xmlGrid.AppendChild(xmlGridlb);
            }
            // The remaining entries follow in a fixed order unrelated to file numbers. With hwSl =
            // 3 the file-05 entry here is 0005, and the last entry, for file 09, is 0022.
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001005");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001005_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);

            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001006");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001006_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);

            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001023");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001023_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001024");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001024_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001008");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001008_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001007");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001007_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001020");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001020_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);

            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001014");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001014_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001002");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001002_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001001");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001001_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001004");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001004_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001003");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001003_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001019");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001019_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            // Entries 16 and 17 are listed by name only. This method's own file blocks do not
            // write those two files.
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001016");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001016_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001017");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001017_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001018");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001018_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001013");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001013_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            count++;
            xmlGridlb = xmlDoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(xmlDoc, xmlGridlb, "xh", count.ToString("0000"));
            AppendXmlNode(xmlDoc, xmlGridlb, "bzdsDm", "0305001009");
            AppendXmlNode(xmlDoc, xmlGridlb, "wjm", "CKTS_0305001009_0001.xml");
            AppendXmlNode(xmlDoc, xmlGridlb, "zblsh", "1");
            xmlGrid.AppendChild(xmlGridlb);
            // The grid goes under taxML after the head, and Save overwrites any earlier manifest
            // in the folder.
            node.AppendChild(xmlGrid);
            xmlDoc.Save(fileName);
        }

    }
}
