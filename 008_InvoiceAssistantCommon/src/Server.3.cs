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
            // path must not be null. A trailing backslash is added so file names can be appended
            // directly.
            if (!path.EndsWith("\\"))
                path += "\\";
            string fileName = path + "CKTS_0301001008_0001.xml";

            XmlDocument doc = CreateTssbXMLHeader("cktsmtssltshzbxxYwbw", "CKTS_0301001008_0001.xsd");
            XmlNode taxMLNode = doc.SelectSingleNode("taxML");

            XmlElement gridNode = doc.CreateElement("cktsmtssltshzbxxGrid");
            XmlElement gridlbNode = doc.CreateElement("cktsmtssltshzbxxGridlb");

            // Only the declaration month and batch come from the settings row. Every count and
            // amount is written as "0" whatever the purchase and sales tables hold.
            AppendXmlNode(doc, gridlbNode, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(doc, gridlbNode, "sbPc", (string)sysinf["sb_pc"]);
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
            int FileCount = 0;
            // The file count is the row count divided by 500, rounded up, with a minimum of one: 0
            // rows give 1, 500 give 1, 501 give 2, 1200 give 3. CreateMtsXML builds the manifest
            // from the returned count, so it must match the files written.
            if (data.Rows.Count % 500 == 0)
                FileCount = data.Rows.Count / 500;
            else
                FileCount = data.Rows.Count / 500 + 1;

            if (FileCount == 0)
                FileCount = 1;

            if (!path.EndsWith("\\"))
                path += "\\";
            for (int n = 0; n < FileCount; n++)
            {
                // Files are numbered with four digits from 0001, while the schema reference stays
                // the _0001 name for every file.
                string fileName = path + "CKTS_0301001009_" + (n + 1).ToString("0000") + ".xml";

                XmlDocument doc = CreateTssbXMLHeader("cktsmtssltsjhxxYwbw", "CKTS_0301001009_0001.xsd");
                XmlNode taxMLNode = doc.SelectSingleNode("taxML");
                XmlElement gridNode = doc.CreateElement("cktsmtssltsjhxxGrid");
                XmlElement gridlbNode;

                //增加空节点
                if (data == null || data.Rows.Count == 0)
                {
                    // Only when the table has no rows: the single file still holds one empty
                    // record element.
                    gridlbNode = doc.CreateElement("cktsmtssltsjhxxGridlb");
                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                // File n takes rows n*500 through n*500+499. The last file stops at the final row.
                for (int i = n * 500; i < (n + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count)
                        break;

                    DataRow row = data.Rows[i];
                    gridlbNode = doc.CreateElement("cktsmtssltsjhxxGridlb");
                    // Columns read with a string cast must hold strings, or DBNull or another type
                    // throws InvalidCastException. Numeric columns go through Convert.ToString,
                    // which gives an empty string for DBNull and uses the current culture's number
                    // format.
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
                    // Convert.ToDateTime throws on DBNull, so kpdate must be set on every row.
                    AppendXmlNode(doc, gridlbNode, "kpdate", Convert.ToDateTime(row["kpdate"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(doc, gridlbNode, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(doc, gridlbNode, "cmname", (string)row["cmname"]);
                    AppendXmlNode(doc, gridlbNode, "cmunit", (string)row["cmunit"]);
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
                    AppendXmlNode(doc, gridlbNode, "flag", "R");
                    AppendXmlNode(doc, gridlbNode, "sbFlag", "R");
                    AppendXmlNode(doc, gridlbNode, "tzFlag", "");
                    AppendXmlNode(doc, gridlbNode, "shFlag", "");
                    // shTime is the local date of generation, not a value from the row.
                    AppendXmlNode(doc, gridlbNode, "shTime", DateTime.Now.ToString("yyyy-MM-dd"));
                    AppendXmlNode(doc, gridlbNode, "zhFlag", "");
                    AppendXmlNode(doc, gridlbNode, "byFlag", "");

                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                taxMLNode.AppendChild((XmlNode)gridNode);
                doc.Save(fileName);
            }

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
            int FileCount = 0;
            // Same split as the purchase form: rows divided by 500, rounded up, at least one file.
            // 0 rows give 1 and 1001 give 3.
            if (data.Rows.Count % 500 == 0)
                FileCount = data.Rows.Count / 500;
            else
                FileCount = data.Rows.Count / 500 + 1;

            if (FileCount == 0)
                FileCount = 1;

            if (!path.EndsWith("\\"))
                path += "\\";
            for (int n = 0; n < FileCount; n++)
            {
                string fileName = path + "CKTS_0301001010_" + (n + 1).ToString("0000") + ".xml";

                XmlDocument doc = CreateTssbXMLHeader("cktsmtssltssbxxYwbw", "CKTS_0301001010_0001.xsd");
                XmlNode taxMLNode = doc.SelectSingleNode("taxML");
                XmlElement gridNode = doc.CreateElement("cktsmtssltssbxxGrid");
                XmlElement gridlbNode;

                //增加空节点
                if (data == null || data.Rows.Count == 0)
                {
                    gridlbNode = doc.CreateElement("cktsmtssltssbxxGridlb");
                    gridNode.AppendChild((XmlNode)gridlbNode);
                }

                // File n takes rows n*500 through n*500+499. The last file stops at the final row.
                for (int i = n * 500; i < (n + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count)
                        break;

                    DataRow row = data.Rows[i];
                    gridlbNode = doc.CreateElement("cktsmtssltssbxxGridlb");
                    // String-cast columns must hold strings, or DBNull throws
                    // InvalidCastException. Numeric columns use Convert.ToString, which yields an
                    // empty string for DBNull and follows the current culture.
                    AppendXmlNode(doc, gridlbNode, "ldlpNo", (string)row["ldlp_no"]);
                    AppendXmlNode(doc, gridlbNode, "dpcode", (string)row["dpcode"]);
                    AppendXmlNode(doc, gridlbNode, "dpname", (string)row["dpname"]);
                    AppendXmlNode(doc, gridlbNode, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(doc, gridlbNode, "sbPc", (string)row["sb_pc"]);
                    AppendXmlNode(doc, gridlbNode, "sbNo", (string)row["sb_no"]);
                    AppendXmlNode(doc, gridlbNode, "hgdjcNo", (string)row["hgdjc_no"]);
                    AppendXmlNode(doc, gridlbNode, "invNo", (string)row["inv_no"]);
                    // lj_date must be set on every row, because Convert.ToDateTime throws on
                    // DBNull.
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
                    AppendXmlNode(doc, gridlbNode, "yqshzmNo", "");
                    AppendXmlNode(doc, gridlbNode, "dzbqFlag", "");
                    AppendXmlNode(doc, gridlbNode, "xxbqFlag", "");
                    AppendXmlNode(doc, gridlbNode, "note", (string)row["note"]);
                    AppendXmlNode(doc, gridlbNode, "sbRsv", "");
                    AppendXmlNode(doc, gridlbNode, "flag", "R");
                    AppendXmlNode(doc, gridlbNode, "sbFlag", "R");
                    AppendXmlNode(doc, gridlbNode, "tzFlag", "");
                    AppendXmlNode(doc, gridlbNode, "shFlag", "");
                    AppendXmlNode(doc, gridlbNode, "htNo", "");
                    AppendXmlNode(doc, gridlbNode, "itemNo", "01");
                    AppendXmlNode(doc, gridlbNode, "bhtba", "");
                    AppendXmlNode(doc, gridlbNode, "zhFlag", "");
                    AppendXmlNode(doc, gridlbNode, "byFlag", "");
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
        /// 生成全部申报XML文件
        /// </summary>
        /// <param name="path">生成路径</param>
        /// <param name="ysdata">申报数据</param>
        public static void CreateMtsXML(string path, DataSet ysdata)
        {
            // Table 0, row 0 holds the company settings, table 2 the purchase rows and table 3 the
            // sales rows. Table 1 is not read here. An empty table 0 makes this line throw.
            DataRow rowSys = ysdata.Tables[0].Rows[0];
            int FileCount_Jh = 0;
            int FileCount_Xs = 0;
            int seq = 0;
            if (!path.EndsWith("\\"))
                path += "\\";

            string fileName = path + "CKTS_0301001001_0001.xml";
            // This form and the other forms written here without data each carry a single empty
            // record element.
            XmlDocument doc = CreateTssbXMLHeader("cktsmtsslbnshxxYwbw", "CKTS_0301001001_0001.xsd");
            XmlNode taxMLNode = doc.SelectSingleNode("taxML");
            XmlElement gridNode = doc.CreateElement("cktsmtsslbnshxxGrid");
            XmlElement gridlbNode = doc.CreateElement("cktsmtsslbnshxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001002_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslcjsbxxYwbw", "CKTS_0301001002_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslcjsbxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslcjsbxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001003_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslckshxxYwbw", "CKTS_0301001003_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslckshxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslckshxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001004_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslcmdyxxYwbw", "CKTS_0301001004_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslcmdyxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslcmdyxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001005_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssllsckxxYwbw", "CKTS_0301001005_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssllsckxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssllsckxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001006_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssllsjhxxYwbw", "CKTS_0301001006_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssllsjhxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssllsjhxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001007_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslsdskxxYwbw", "CKTS_0301001007_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslsdskxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslsdskxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成申报汇总信息文件
            CreateMtshzbXML(path, rowSys);
            //生成进货申报信息文件
            FileCount_Jh = CreateTsjhbXML(path, ysdata.Tables[2]);
            //生成销售申报信息文件
            FileCount_Xs = CreateTssbXML(path, ysdata.Tables[3]);

            fileName = path + "CKTS_0301001011_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssltssbbaxxYwbw", "CKTS_0301001011_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssltssbbaxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssltssbbaxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001012_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslqksmxxYwbw", "CKTS_0301001012_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslqksmxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslqksmxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001020_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslhdqkfxYwbw", "CKTS_0301001020_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslhdqkfxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslhdqkfxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成企业信息文件
            fileName = path + "CKTSCpinfo.xml";
            doc = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("commonslxx");
            gridlbNode = doc.CreateElement("head");
            AppendXmlNode(doc, gridlbNode, "cpcode", (string)rowSys["cpcode"]);
            AppendXmlNode(doc, gridlbNode, "nsrdjNo", (string)rowSys["nsrdj_no"]);
            AppendXmlNode(doc, gridlbNode, "cpname", (string)rowSys["cpname"]);
            AppendXmlNode(doc, gridlbNode, "sbVersion", (string)rowSys["sb_version"]);
            AppendXmlNode(doc, gridlbNode, "shVersion", (string)rowSys["sh_version"]);
            AppendXmlNode(doc, gridlbNode, "sbYm", (string)rowSys["sb_ym"]);
            AppendXmlNode(doc, gridlbNode, "cmVersion", (string)rowSys["cm_version"]);
            AppendXmlNode(doc, gridlbNode, "wzhqy", (string)rowSys["wzhqy"]);
            AppendXmlNode(doc, gridlbNode, "shxyNo", (string)rowSys["shxy_no"]);
            AppendXmlNode(doc, gridlbNode, "ewm", ReturnEwmcode((string)rowSys["cpcode"]));

            // Despite the variable name, this is the StringToMD5Hash result of the taxpayer number
            // with "0.00" appended, upper-cased and capped at 100 characters.
            string Crc32Str = (string)rowSys["nsrdj_no"] + "0.00";
            Crc32Str = StringToMD5Hash(Crc32Str, 0).ToUpper();
            Crc32Str = Crc32Str.Length > 100 ? Crc32Str.Substring(0, 100) : Crc32Str;
            AppendXmlNode(doc, gridlbNode, "sbCaptcha", Crc32Str);

            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成文件清单文件
            fileName = path + "CKTSmtsslfbqd.xml";
            // The manifest is written last because its file count and its entries depend on how
            // many purchase and sales files were produced.
            doc = CreateTssbXMLHeader("cktsmtsslfbqdYwbw", "CKTSmtsslfbqd.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridlbNode = doc.CreateElement("head");
            AppendXmlNode(doc, gridlbNode, "blsh", "1");
            // fbs is 10 plus the split file counts of the purchase and sales forms. For example,
            // 1200 sales rows (3 files) and 0 purchase rows (1 file) give 14. Changing how many
            // files a form is split into changes this value.
            AppendXmlNode(doc, gridlbNode, "fbs", (10 + FileCount_Jh + FileCount_Xs).ToString());
            AppendXmlNode(doc, gridlbNode, "nsrsbh", (string)rowSys["nsrdj_no"]);
            AppendXmlNode(doc, gridlbNode, "nsrmc", (string)rowSys["cpname"]);
            // sbrq is the local date on which the package is built.
            AppendXmlNode(doc, gridlbNode, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            string ym = (string)rowSys["sb_ym"];
            // sb_ym must be six characters in yyyyMM form. This check runs only after every form
            // file and CKTSCpinfo.xml have been saved, so a bad value leaves them on disk without
            // a manifest. Non-digits make int.Parse throw, and a month outside 1 to 12 makes the
            // DateTime constructor throw.
            if (ym.Length != 6)
                throw new Exception("申报年月不符合规范！");
            DateTime dtStart = new DateTime(int.Parse(ym.Substring(0, 4)), int.Parse(ym.Substring(4, 2)), 1);
            // The period ends on the last day of the declared month: one month after the first
            // day, minus one day, so February ends on the 28th or 29th.
            DateTime dtEnd = dtStart.AddMonths(1).AddDays(-1.0);
            AppendXmlNode(doc, gridlbNode, "sssqq", dtStart.ToString("yyyy-MM-dd"));
            AppendXmlNode(doc, gridlbNode, "sssqz", dtEnd.ToString("yyyy-MM-dd"));
            AppendXmlNode(doc, gridlbNode, "bypc", (string)rowSys["sb_pc"]);
            AppendXmlNode(doc, gridlbNode, "cpcode", "");
            taxMLNode.AppendChild((XmlNode)gridlbNode);
            // In the manifest, gridlbNode holds the grid and gridNode holds each entry, the
            // reverse of the form files above.
            gridlbNode = doc.CreateElement("cktsfbqdGrid");
            //销售申报信息添加
            for (int i = 0; i < FileCount_Xs; i++)
            {
                // xh numbers all entries in one sequence from 0001: sales files first, then
                // purchase files, then the single-file forms in the fixed order below. zblsh
                // restarts at 1 for each form code and equals that file's four-digit suffix.
                seq = seq + 1;
                gridNode = doc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
                AppendXmlNode(doc, gridNode, "bzdsDm", "0301001010");
                AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001010_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(doc, gridNode, "zblsh", (i + 1).ToString());
                gridlbNode.AppendChild((XmlNode)gridNode);
            }

            //进货发票申报信息添加
            for (int i = 0; i < FileCount_Jh; i++)
            {
                seq = seq + 1;
                gridNode = doc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
                AppendXmlNode(doc, gridNode, "bzdsDm", "0301001009");
                AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001009_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(doc, gridNode, "zblsh", (i + 1).ToString());
                gridlbNode.AppendChild((XmlNode)gridNode);
            }

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001004");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001004_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001003");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001003_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001001");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001001_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001005");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001005_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001006");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001006_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001002");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001002_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001008");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001008_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001007");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001007_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001011");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001011_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001012");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001012_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001020");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001020_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            taxMLNode.AppendChild((XmlNode)gridlbNode);
            doc.Save(fileName);

        }

        /// <summary>
        /// 创建申报文件Zip压缩包
        /// </summary>
        /// <param name="source">申报文件路径</param>
        /// <param name="destFile">生成文件名</param>
        /// <param name="isEncrypt">是否加密</param>
        public static void CreateTssbZipFile(string source, string destFile, bool isEncrypt)
        {
            // Signing happens only when a CA password is configured. With an empty or whitespace
            // password the files are zipped as they are. A missing configuration entry makes the
            // cast or Trim throw.
            if (((string)GetConfiguration()["CAPassword"]).Trim() != "")
            {
                // On Windows this pattern matches regardless of case, and a three-letter extension
                // pattern also matches longer extensions that begin with those letters.
                string[] files = Directory.GetFiles(source, "*.XML");
                foreach (string strFile in files)
                {
                    try
                    {
                        // A file that is not signed makes DecryptSignedData fail, and the
                        // exception is swallowed so plain files pass straight on to signing.
                        // Decryption must come before the edit below so the element is changed in
                        // readable XML.
                        DecryptSignedData(strFile);
                    }
                    catch
                    {
                    }
                    if (Path.GetFileName(strFile).ToLower() == "cktscpinfo.xml")
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        // Without a resolver, Load does not fetch external DTDs or entities
                        // referenced by the file.
                        doc.Load(strFile);
                        XmlNamespaceManager xmlns = new XmlNamespaceManager(doc.NameTable);
                        xmlns.AddNamespace("ns", "http://www.chinatax.gov.cn/dataspec/");
                        // Throws NullReferenceException if the file has no wzhqy element in that
                        // namespace. The value set here replaces whatever CreateMtsXML took from
                        // the wzhqy column.
                        doc.SelectSingleNode("//ns:wzhqy", xmlns).InnerText = "1";
                        doc.Save(strFile);
                    }
                    // Every XML file in the folder is signed again after any edit, so the
                    // signature covers the final content.
                    EncryptSignedData(strFile);
                }
            }
            try
            {
                Zip ZipTools = new Zip();
                // The archive takes every XML file in the folder, not only those named in the
                // manifest. Any exception here is replaced by one with a fixed message.
                ZipTools.ZipFile(Directory.GetFiles(source, "*.XML"), destFile);
            }
            catch
            {
                throw new Exception("创建压缩文件出错！");
            }
            // Encryption runs on the finished archive, after signing and zipping.
            if (isEncrypt)
                EncryptTssbZipFile(destFile);
        }

        /// <summary>
        /// 加密申报文件
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void EncryptTssbZipFile(string fileName)
        {
            // Only the current key is used for encrypting.
            if (!EncodeCBCFile(fileName, Three_DES_Crypt_Key))
                throw new Exception("正式申报文件加密失败！");
        }

        /// <summary>
        /// 解密申报文件
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void DencryptTssbZipFile(string fileName)
        {
            // The older key is tried first, and the current key only if that fails. The exception
            // is thrown only when both fail. Packages made by EncryptTssbZipFile use the current
            // key, so they decode on the second attempt.
            if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key_Old))
                if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key))
                    throw new Exception("正式申报文件解密失败！");
        }
        #endregion

        #region 签名设备接口
        /// <summary>
        /// 验证签名数据
        /// </summary>
        /// <param name="originalData">签名的原文</param>
        /// <param name="signedValue">签名值</param>
        /// <param name="errorMessage">错误描述</param>
        /// <returns>返回错误码，0表示验证成功</returns>
        private static int VerificationSignedData(string originalData, string signedValue, out string errorMessage)
        {
            int result = 0;
            errorMessage = string.Empty;
            // The device is opened with the configured CA password on each verification and closed
            // before returning.
            Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
            cryptCtl.OpenDevice("", "", 1, (string)GetConfiguration()["CAPassword"]);
            result = cryptCtl.ErrCode;
            // VerifySign runs only if opening the device reported code 0. Otherwise the open error
            // code and message are returned.
            if (result == 0)
            {
                cryptCtl.VerifySign(originalData, signedValue, signedValue.Length, "");
                result = cryptCtl.ErrCode;
            }
            // The message is read before CloseDevice runs, so it comes from the open or verify
            // step.
            errorMessage = cryptCtl.ErrMsg;
            cryptCtl.CloseDevice();
            return result;
        }
        #endregion
    }
}
