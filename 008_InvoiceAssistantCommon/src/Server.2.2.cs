/*
 * Writes a set of tax-declaration XML files into one folder and a manifest that lists them by
 * code, file name and sequence number. CreateMdtXML reads one settings row from table 0 of the
 * DataSet and hands table 5 to CreateHwckXML, which returns how many paged files it wrote. Most
 * tables are written as empty templates: a schema header, one grid element and one empty row
 * element. The product-info file is filled from the settings row. The manifest is written last
 * because its file count and its entry list both depend on the page count returned earlier.
 * CreateMtshzbXML and CreateTsjhbXML build single-row and 500-row-per-file variants with the same
 * header and grid layout.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;
using JalteRel.Data;
using Belsadex.Service;
using Belsadex.Tssb;
using ICSharpCode.SharpZipLib.Zip;
using InvoiceAssistant.AutomaticInvoicing;
using JalteRel.Excel2003.ExcelExport;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {


        /// <summary>
        /// Every output file goes to the folder given by path, and any file already there with the
        /// same name is overwritten by XmlDocument.Save. The DataSet must hold at least six tables,
        /// and table 0 must hold at least one row; otherwise the indexers throw before any file is
        /// written.
        /// </summary>
        public static void CreateMdtXML(string path, DataSet ysdata)
        {
            // Only the first row of table 0 is read. It supplies every header value below through
            // string casts, so each column used must hold a string; a DBNull there makes the cast
            // throw InvalidCastException partway through, after some files are already saved.
            DataRow sysinf = ysdata.Tables[0].Rows[0];
            // Holds the number of paged files reported by CreateHwckXML. The manifest uses it for
            // the fbs total and for one manifest entry per page, so that call must run before the
            // manifest is built.
            int totalQdCount = 0;
            // Running manifest sequence number. It starts at 0 and is incremented before each
            // entry, so the first entry is numbered 0001.
            int blsh = 0;
            // File names below are joined to path by plain string concatenation, so a trailing
            // backslash is added when missing; for example, a path of C:\out becomes C:\out\
            // before a file name is appended.
            if (!path.EndsWith("\\"))
            { path = path + "\\"; }

            string wjPath = "";
            XmlDocument document;

            //进销存地面通税（0305001001）
            wjPath = path + "CKTS_0305001001_0001.xml";
            // Each blank table follows the same four steps: build a header document from a root
            // element name and a schema file name, find taxML, add a Grid element holding one
            // empty Gridlb row, and save under the table's fixed file name.
            document = CreateTssbXMLHeader("cktsmdtslbnshxxYwbw", "CKTS_0305001001_0001.xsd");
            // This relies on the document from CreateTssbXMLHeader having a top-level element
            // named taxML. If it does not, SelectSingleNode returns null and the AppendChild call
            // below throws NullReferenceException.
            XmlNode taxML = document.SelectSingleNode("taxML");
            XmlElement cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslbnshxxGrid");
            XmlElement cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslbnshxxGridlb");
            // The single empty row element is kept so the Grid is never empty even when the table
            // has no data.
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            // The first of the template files is written here. Later blocks reuse the same
            // document and element variables and give them new elements, so a block's element
            // names come from its own CreateElement calls, not from the variable names.
            document.Save(wjPath);

            //进销存出库表（0305001002）
            wjPath = path + "CKTS_0305001002_0001.xml";
            // Same template pattern, with names changed to the ckshxx variant and the file
            // numbered 0305001002.
            document = CreateTssbXMLHeader("cktsmdtslckshxxYwbw", "CKTS_0305001002_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslckshxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslckshxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存成品表（0305001003）
            wjPath = path + "CKTS_0305001003_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslcmdyxxYwbw", "CKTS_0305001003_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslcmdyxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslcmdyxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存采样明细表（0305001004）
            wjPath = path + "CKTS_0305001004_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslcysmxxYwbw", "CKTS_0305001004_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslcysmxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslcysmxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存购进运输发票入库情况报告表（0305001005）
            wjPath = path + "CKTS_0305001005_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslgjysxxYwbw", "CKTS_0305001005_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslgjysxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslgjysxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存货物运输发票开出情况报告表（0305001006）
            wjPath = path + "CKTS_0305001006_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslhkysxxYwbw", "CKTS_0305001006_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslhkysxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslhkysxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存合同开出表（0305001007）
            wjPath = path + "CKTS_0305001007_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslhtskxxYwbw", "CKTS_0305001007_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslhtskxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslhtskxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存合同运输发票预计缴纳税额情况表（0305001008）
            wjPath = path + "CKTS_0305001008_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslhtysxxYwbw", "CKTS_0305001008_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslhtysxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslhtysxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存货物入账凭证开票情况明细表（0305001009）
            wjPath = path + "CKTS_0305001009_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslhwbaxxYwbw", "CKTS_0305001009_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslhwbaxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslhwbaxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //自主代开程序生成的货物出库表
            totalQdCount = CreateHwckXML(path, ysdata.Tables[5]);

            //进销存免税进项明细表（0305001011）
            wjPath = path + "CKTS_0305001011_0001.xml";
            // By this point CreateHwckXML has already run for table 5 and written its own paged
            // files, and its return value is stored in totalQdCount.
            document = CreateTssbXMLHeader("cktsmdtslmsycxxYwbw", "CKTS_0305001011_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslmsycxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslmsycxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);
            

            //增值税纳税申报及附表（0305001012）
            CreateNsbbXML(path, sysinf);

            //进销存收到税控票种购进情况表（0305001013）
            wjPath = path + "CKTS_0305001013_0001.xml";
            // The 0305001012 file is produced by CreateNsbbXML just before this block and is read
            // from the settings row, not built as an empty template here.
            document = CreateTssbXMLHeader("cktsmdtslsdskxxYwbw", "CKTS_0305001013_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslsdskxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslsdskxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存税源异常情况表（0305001014）
            wjPath = path + "CKTS_0305001014_0001.xml";
            // After this file, CreateMdthzbXML, CreateMdthzbFbXML and CreateTszlbXML write the
            // 0305001016, 0305001017 and 0305001018 files, which the manifest lists by those fixed
            // names.
            document = CreateTssbXMLHeader("cktsmdtslsyykxxYwbw", "CKTS_0305001014_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslsyykxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslsyykxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存明细汇总表（0305001016）
            CreateMdthzbXML(path, sysinf);

            //进销存明细汇总表-附表（0305001017）
            CreateMdthzbFbXML(path, sysinf);

            //进销存商品类别（0305001018）
            CreateTszlbXML(path, sysinf);

            //进销存销退货发表信息（0305001019）
            wjPath = path + "CKTS_0305001019_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslxthhfbxxYwbw", "CKTS_0305001019_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslxthhfbxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslxthhfbxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进销存运费计算信息（0305001020）
            wjPath = path + "CKTS_0305001020_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslyfsjxxYwbw", "CKTS_0305001020_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslyfsjxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslyfsjxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //进项税额抵扣情况表（0305001023）
            wjPath = path + "CKTS_0305001023_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtslkyqdxxYwbw", "CKTS_0305001023_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtslkyqdxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtslkyqdxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //通联汇原始数据表（0305001024）
            wjPath = path + "CKTS_0305001024_0001.xml";
            document = CreateTssbXMLHeader("cktsmdtsltlhyxxYwbw", "CKTS_0305001024_0001.xsd");
            taxML = document.SelectSingleNode("taxML");
            cktsmdtslbnshxxGrid = document.CreateElement("cktsmdtsltlhyxxGrid");
            cktsmdtslbnshxxGridlb = document.CreateElement("cktsmdtsltlhyxxGridlb");
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);

            //产品基本信息（CKTSCpinfo））
            wjPath = path + "CKTSCpinfo.xml";
            // The product-info file is the only file in this method whose header is filled from
            // the settings row. It is saved as CKTSCpinfo.xml and is not listed in the manifest
            // below.
            document = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            taxML = document.SelectSingleNode("taxML");
            XmlElement commonslxx = document.CreateElement("commonslxx");
            XmlElement head = document.CreateElement("head");
            // Each AppendXmlNode call adds a named child element with the given text under head,
            // in this order. The casts require each of these settings columns to hold a string.
            AppendXmlNode(document, head, "cpcode", (string)sysinf["cpcode"]);          //产品编码
            AppendXmlNode(document, head, "nsrdjNo", (string)sysinf["nsrdj_no"]);      //纳税人登记号码
            AppendXmlNode(document, head, "cpname", (string)sysinf["cpname"]);          //产品名称
            AppendXmlNode(document, head, "sbVersion", (string)sysinf["sb_version"]);    //申报版本号
            AppendXmlNode(document, head, "shVersion", (string)sysinf["sh_version"]);    //税盘版本号
            AppendXmlNode(document, head, "sbYm", (string)sysinf["sb_ym"]);             //申报年月
            AppendXmlNode(document, head, "cmVersion", (string)sysinf["cm_version"]);    //商品库版本号
            AppendXmlNode(document, head, "wzhqy", (string)sysinf["wzhqy"]);            //未知函企业-1是一般企业0是未知函
            AppendXmlNode(document, head, "shxyNo", (string)sysinf["shxy_no"]);         //纳税人税号

            // The ewm value is whatever ReturnEwmcode returns for the cpcode column.
            AppendXmlNode(document, head, "ewm", ReturnEwmcode((string)sysinf["cpcode"])); //二位码

            // The sbCaptcha input is the nsrdj_no value with the fixed text 0.00 appended. The
            // same column also fills nsrdjNo above and nsrsbh in the manifest.
            string strCaptcha = (string)sysinf["nsrdj_no"] + "0.00";

            // The combined string is passed to Server.StringToMD5Hash with a second argument of 0,
            // and the result is uppercased.
            strCaptcha = Server.StringToMD5Hash(strCaptcha, 0).ToUpper();
            // Keeps at most the first 100 characters; a shorter result is used unchanged.
            strCaptcha = strCaptcha.Length > 100 ? strCaptcha.Substring(0, 100) : strCaptcha;

            AppendXmlNode(document, head, "sbCaptcha", strCaptcha);
            commonslxx.AppendChild(head);
            taxML.AppendChild(commonslxx);
            document.Save(wjPath);




            //进销存分包清单（0305001000））
            wjPath = path + "CKTSmdtslfbqd.xml";
            // The manifest is written last. It lists each CKTS_ file by code and file name under a
            // head that carries totals and the declaration period.
            document = CreateTssbXMLHeader("cktsmdtslfbqdYwbw", "CKTSmdtslfbqd.xsd");
            taxML = document.SelectSingleNode("taxML");
            head = document.CreateElement("head");
            // This blsh element always carries the fixed text 1 and is separate from the blsh
            // counter used for the entry sequence numbers.
            AppendXmlNode(document, head, "blsh", "1");
            // fbs matches the number of manifest entries: 20 fixed entries plus one per paged
            // file. For example, if CreateHwckXML returned 3, fbs is 23 and the entries are
            // numbered 0001 to 0023.
            AppendXmlNode(document, head, "fbs", (20 + totalQdCount).ToString());
            AppendXmlNode(document, head, "nsrsbh", (string)sysinf["nsrdj_no"]);
            AppendXmlNode(document, head, "nsrmc", (string)sysinf["cpname"]);
            // The filing date is the local date at run time, formatted as yyyy-MM-dd, so two runs
            // on different days give different manifests.
            AppendXmlNode(document, head, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            //申报期
            string sbyf = (string)sysinf["sb_ym"];
            // sb_ym must be exactly six characters, read as a four-digit year followed by a
            // two-digit month. Any other length throws before the manifest is saved, although all
            // the other files are already written by this point.
            if (sbyf.Length != 6)
            {
                throw new Exception("申报年月不符合规范！");
            }
            // The period start is day 1 of that month. int.Parse throws FormatException on
            // non-digits, and a month outside 1 to 12 makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            DateTime sbdate = new DateTime(int.Parse(sbyf.Substring(0, 4)), int.Parse(sbyf.Substring(4, 2)), 1);
            // Moving to day 1 of the next month and then back one day gives the last day of the
            // declared month, so 28, 29, 30 and 31-day months all resolve without a lookup table.
            DateTime sbdate2 = sbdate.AddMonths(1).AddDays(-1);
            AppendXmlNode(document, head, "sssqq", sbdate.ToString("yyyy-MM-dd"));
            AppendXmlNode(document, head, "sssqz", sbdate2.ToString("yyyy-MM-dd"));
            //申报批次
            AppendXmlNode(document, head, "bypc", "01");
            // cpcode is written as an empty element in the manifest, even though the product-info
            // file carries the real cpcode value.
            AppendXmlNode(document, head, "cpcode", "");


            taxML.AppendChild(head);

            // The first entry is always the 0305001011 table and gets sequence number 0001.
            blsh++;
            // commonslxx is reused here to hold the manifest grid, cktsfbqdGrid, and all entry
            // elements are added to it before it is attached to taxML.
            commonslxx = document.CreateElement("cktsfbqdGrid");

            XmlElement childNode = document.CreateElement("cktsfbqdGridlb");
            // The format string 0000 pads the sequence number to four digits, so 1 becomes 0001
            // and 12 becomes 0012.
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001011");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001011_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            // One entry is added for each paged file reported by CreateHwckXML. With a count of 0
            // the loop is skipped, and the next fixed entry takes number 0002.
            for (int i = 0; i < totalQdCount; i++)
            {
                blsh++;
                childNode = document.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
                AppendXmlNode(document, childNode, "bzdsDm", "0305001010");
                // The file names assume that the paged files are named CKTS_0305001010_ followed
                // by a four-digit page number starting at 0001, because the manifest names each
                // page this way. For example, i = 1 gives CKTS_0305001010_0002.xml.
                AppendXmlNode(document, childNode, "wjm", "CKTS_0305001010_" + (i + 1).ToString("0000") + ".xml");
                // zblsh is the one-based page number without padding, while every fixed entry
                // below uses the constant 1.
                AppendXmlNode(document, childNode, "zblsh", (i + 1).ToString());
                commonslxx.AppendChild(childNode);
            }

            // The 19 fixed entries from here to the end are listed in a set order, not in code
            // order, and each gets the next sequence number. Changing their order renumbers every
            // later xh value, but fbs is unaffected.
            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001005");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001005_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001006");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001006_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001023");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001023_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001024");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001024_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001008");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001008_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001007");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001007_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001020");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001020_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001014");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001014_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001002");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001002_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001001");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001001_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001004");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001004_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001003");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001003_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001019");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001019_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001012");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001012_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001016");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001016_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001017");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001017_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001018");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001018_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001013");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001013_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);

            blsh++;
            childNode = document.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(document, childNode, "xh", blsh.ToString("0000"));
            AppendXmlNode(document, childNode, "bzdsDm", "0305001009");
            AppendXmlNode(document, childNode, "wjm", "CKTS_0305001009_0001.xml");
            AppendXmlNode(document, childNode, "zblsh", "1");
            commonslxx.AppendChild(childNode);


            // The grid is attached after head, so in the saved manifest head comes before
            // cktsfbqdGrid under taxML.
            taxML.AppendChild(commonslxx);
            // wjPath still points to CKTSmdtslfbqd.xml, set when the manifest document was
            // created.
            document.Save(wjPath);

            return;

        }

        //进销存申报明细汇总表
        private static void CreateMtshzbXML(string path, DataRow sysinf)
        {
            // Same path rule as CreateMdtXML: a backslash is appended when missing before the file
            // name is joined.
            if (!path.EndsWith("\\")) { path = path + "\\"; }
            string wjPath = "";
            XmlDocument document;

            wjPath = path + "CKTS_0301001008_0001.xml";
            // Writes a single file, CKTS_0301001008_0001.xml, with a root element name and schema
            // from the 0301001008 family, unlike the 0305001 files above.
            document = CreateTssbXMLHeader("cktsmtssltshzbxxYwbw", "CKTS_0301001008_0001.xsd");
            XmlNode taxML = document.SelectSingleNode("taxML");
            XmlElement cktsmdtslbnshxxGrid = document.CreateElement("cktsmtssltshzbxxGrid");
            XmlElement cktsmdtslbnshxxGridlb = document.CreateElement("cktsmtssltshzbxxGridlb");
            //进销存明细
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "sbYm", (string)sysinf["sb_ym"]);
            // Only sbYm and sbPc are taken from the settings row, and both must be strings. Every
            // field from cksqbNum onward is written as the fixed text 0, except note and flag.
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "sbPc", (string)sysinf["sb_pc"]);
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "cksqbNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "ckjlNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "invNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "ckAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bgdNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dlzmNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "hxdNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "shAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "yqNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "qtckNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "jhsqbNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "jhjlNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zyfpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzjkNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "xfjkNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "fpdNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "fskfpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "ptfpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zyspNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "qtjhNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "amt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "se", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzsSe", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "xfsse", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "tsAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzstsamt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "xfstsamt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "nxdkfpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "btsfpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "byzzAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "byxfAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "byssAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bnzzAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bnxfAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bnssAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dlckNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dlckRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dljkNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dljkRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "jljgNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "jljgRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "ydkAmt", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "znxNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "znxRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "lljgNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "lljgRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "lljghxNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "lljghxRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "tgbsNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "tgbsRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bbgdNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bbgdRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bhxdNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bhxdRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bdlzmNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bdlzmRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "hjcpNum", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "hjcpRec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dz1Num", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dz1Rec", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dz2Num", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "dz2Rec", "0");
            // note and flag are written as empty elements, not 0.
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "note", "");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "flag", "");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "amtHw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "amtFw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzsSeHw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzsSeFw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzstshw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "zzstsfw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "byzzHw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "byzzFw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bnzzHw", "0");
            AppendXmlNode(document, cktsmdtslbnshxxGridlb, "bnzzFw", "0");
            // The grid holds exactly one filled row, unlike the empty-template files, which hold
            // one empty row.
            cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb);
            taxML.AppendChild(cktsmdtslbnshxxGrid);
            document.Save(wjPath);
        }



        //进销存通税接口部分运输电子清单
        private static int CreateTsjhbXML(string path, DataTable data)
        {
            // Returns how many files were written, splitting the rows into files of at most 500
            // rows. The count is the ceiling of the row count divided by 500: 1000 rows give 2
            // files, and 1001 rows give 1001 / 500 + 1 = 3 files.
            int intTotalCount = 0;
            // An exact multiple of 500 takes the plain quotient; any remainder adds one more file
            // for the leftover rows.
            if (data.Rows.Count % 500 == 0)
            {
                intTotalCount = data.Rows.Count / 500;
            }
            else
            {
                intTotalCount = data.Rows.Count / 500 + 1;
            }

            // Zero rows give a quotient of 0, so the count is raised to 1 and one file is still
            // written.
            if (intTotalCount == 0)
            {
                intTotalCount = 1;
            }

            // Same trailing-backslash rule as the other writers, applied once before the page
            // loop.
            if (!path.EndsWith("\\")) { path = path + "\\"; }

            // Each pass writes one page file; jj is zero-based and is used both for the file
            // number and for the row window.
            for (int jj = 0; jj < intTotalCount; jj++)
            {
                // Page files are numbered from 0001 with four-digit padding, so jj = 2 gives
                // CKTS_0301001009_0003.xml.
                string wjPath = path + "CKTS_0301001009_" + (jj + 1).ToString("0000") + ".xml";
                // Every page uses the same schema name, CKTS_0301001009_0001.xsd, whatever its own
                // page number is.
                XmlDocument document = CreateTssbXMLHeader("cktsmtssltsjhxxYwbw", "CKTS_0301001009_0001.xsd");
                XmlNode taxML = document.SelectSingleNode("taxML");
                XmlElement cktsmdtslbnshxxGrid = document.CreateElement("cktsmtssltsjhxxGrid");
                XmlElement cktsmdtslbnshxxGridlb1;

                // For an empty table, the single page gets one empty row element, matching the
                // empty-template layout used elsewhere.
                if (data == null || data.Rows.Count == 0)
                {
                    cktsmdtslbnshxxGridlb1 = document.CreateElement("cktsmtssltsjhxxGridlb");
                    cktsmdtslbnshxxGrid.AppendChild(cktsmdtslbnshxxGridlb1);
                }


                // Page jj covers rows jj*500 through jj*500+499. For page 2 of 1001 rows, that is
                // 1000 to 1499, and the check below stops after row 1000.
                for (int j = jj * 500; j < (jj + 1) * 500; j++)
                {
                    // This stops the last, partial page at the real row count instead of indexing
                    // past the end.
                    if (j >= data.Rows.Count)
                    {
                        break;
                    }

                    DataRow row = data.Rows[j];
                    // Each data row becomes one row element. The (string) casts require those
                    // columns to hold strings, and a DBNull there throws InvalidCastException.
                    XmlElement childNode = document.CreateElement("cktsmtssltsjhxxGridlb");
                    AppendXmlNode(document, childNode, "ldlpNo", (string)row["ldlp_no"]);
                    AppendXmlNode(document, childNode, "sz", (string)row["sz"]);
                    AppendXmlNode(document, childNode, "dpcode", (string)row["dpcode"]);
                    AppendXmlNode(document, childNode, "dpname", (string)row["dpname"]);
                    AppendXmlNode(document, childNode, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(document, childNode, "sbpc", (string)row["sb_pc"]);
                    AppendXmlNode(document, childNode, "sbNo", (string)row["sb_no"]);
                    AppendXmlNode(document, childNode, "fpNo", (string)row["fp_no"]);
                    AppendXmlNode(document, childNode, "fpDm", (string)row["fp_dm"]);
                    AppendXmlNode(document, childNode, "zyfpno", (string)row["zyfp_no"]);
                    AppendXmlNode(document, childNode, "fpFlag", (string)row["fp_flag"]);
                    AppendXmlNode(document, childNode, "ghfnsno", (string)row["ghfns_no"]);
                    // kpdate is converted with Convert.ToDateTime and written as yyyy-MM-dd, so
                    // the column may hold a DateTime or a string that can be parsed as one.
                    AppendXmlNode(document, childNode, "kpdate", Convert.ToDateTime(row["kpdate"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(document, childNode, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(document, childNode, "cmname", (string)row["cmname"]);
                    AppendXmlNode(document, childNode, "cmunit", (string)row["cmunit"]);
                    // The numeric columns use Convert.ToString, so any column type is accepted and
                    // is formatted with the current culture's default string form.
                    AppendXmlNode(document, childNode, "qnt", Convert.ToString(row["qnt"]));
                    AppendXmlNode(document, childNode, "amt", Convert.ToString(row["amt"]));
                    AppendXmlNode(document, childNode, "sl", Convert.ToString(row["sl"]));
                    AppendXmlNode(document, childNode, "zsl", Convert.ToString(row["zsl"]));
                    AppendXmlNode(document, childNode, "se", Convert.ToString(row["se"]));
                    AppendXmlNode(document, childNode, "tsl", Convert.ToString(row["tsl"]));
                    AppendXmlNode(document, childNode, "tsamt", Convert.ToString(row["ts_amt"]));
                    AppendXmlNode(document, childNode, "zyspNo", (string)row["zysp_no"]);
                    AppendXmlNode(document, childNode, "ywlxcode", (string)row["ywlxcode"]);
                    AppendXmlNode(document, childNode, "ywlx", (string)row["ywlx"]);
                    AppendXmlNode(document, childNode, "note", (string)row["note"]);
                    // The remaining fields do not come from the row: sbRsv, tzFlag, shFlag, zhFlag
                    // and byFlag are empty, and flag and sbFlag are always R.
                    AppendXmlNode(document, childNode, "sbRsv", "");
                    AppendXmlNode(document, childNode, "flag", "R");
                    AppendXmlNode(document, childNode, "sbFlag", "R");
                    AppendXmlNode(document, childNode, "tzFlag", "");
                    AppendXmlNode(document, childNode, "shFlag", "");
                    // shTime is the local date at the time the file is written, not a value from
                    // the data.
                    AppendXmlNode(document, childNode, "shTime", DateTime.Now.ToString("yyyy-MM-dd"));
                    AppendXmlNode(document, childNode, "zhFlag", "");
                    AppendXmlNode(document, childNode, "byFlag", "");

                    cktsmdtslbnshxxGrid.AppendChild(childNode);
                }

                // The grid is attached after all of this page's rows are added, and the page is
                // saved before the next page's document is built.
                taxML.AppendChild(cktsmdtslbnshxxGrid);
                document.Save(wjPath);
            }

            // The caller receives the number of page files written, which is at least 1 even for
            // an empty table.
            return intTotalCount;
        }
    }
}
