/*
 * Builds a set of XML filing files from a DataSet, packs them into a zip, and signs and encrypts
 * them. CreateMtsXML writes fixed files that each hold one empty grid row, calls the chunked
 * writers CreateTssbXML and CreateTsjhbXML, fills CKTSCpinfo.xml from the first row of the first
 * table, and ends with a manifest that lists the written files under a running sequence number.
 * CreateTssbZipFile then, when a CA password is configured, strips any old signature trailer from
 * each XML, patches CKTSCpinfo.xml and signs again through a COM crypto device, before zipping and
 * optionally encrypting the zip in place. A signed file ends with the signature text and then its
 * length as six zero-padded digits, which DecryptSignedData reads back. The Triple DES helpers use
 * CBC with PKCS7 padding, Base64 keys and one fixed IV, and most of them report failure by
 * returning their input, null or false instead of throwing.
 */
namespace InvoiceAssistant.Common
{
    using ICSharpCode.SharpZipLib;
    using ICSharpCode.SharpZipLib.Zip;
    using InvoiceAssistant.AutomaticInvoicing;
    using JalteRel.Data;
    using JalteRel.Excel2003.ExcelExport;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using ThoughtWorks.QRCode.Codec;

    public partial class Server
    {
        /// <summary>
        /// Splits the rows of data into files of at most 500 rows each, named
        /// CKTS_0301001010_NNNN.xml, and returns how many files it wrote so the manifest can list
        /// each one.
        /// </summary>
        private static int CreateTssbXML(string path, DataTable data)
        {
            // Number of files is the row count divided by 500, rounded up: 1000 rows gives 1000 %
            // 500 == 0, so 2 files; 1234 rows gives 1234 / 500 + 1 = 3 files, the last holding
            // rows 1000 to 1233.
            int i = 0;
            if ((data.Rows.Count % 500) == 0)
            {
                i = data.Rows.Count / 500;
            }
            else
            {
                i = (data.Rows.Count / 500) + 1;
            }
            // With zero rows the division gives 0, so the count is forced to 1 and an empty file
            // is still produced for the manifest to reference.
            if (i == 0)
            {
                i = 1;
            }
            // File names are built by plain concatenation, so a trailing backslash is added if the
            // caller left it off.
            if (!path.EndsWith(@"\"))
            {
                path = path + @"\";
            }
            for (int k = 0; k < i; k++)
            {
                // The chunk number is 1-based and padded to four digits, e.g. chunk index k = 2
                // becomes _0003.xml.
                string str = path + "CKTS_0301001010_" + (k + 1).ToString("0000") + ".xml";
                // CreateTssbXMLHeader must return a document whose root element is taxML;
                // otherwise SelectSingleNode returns null and the later AppendChild on newChild
                // throws.
                XmlDocument document = CreateTssbXMLHeader("cktsmtssltssbxxYwbw", "CKTS_0301001010_0001.xsd");
                XmlNode newChild = document.SelectSingleNode("taxML");
                XmlElement data2 = document.CreateElement("cktsmtssltssbxxGrid");
                // An empty table still gets one empty Gridlb element, so the grid is never written
                // without children.
                if ((data == null) || (data.Rows.Count == 0))
                {
                    XmlElement newElem = document.CreateElement("cktsmtssltssbxxGridlb");
                    data2.AppendChild(newElem);
                }
                // Rows k*500 up to (k+1)*500 - 1 go into chunk k; the break stops the last, partly
                // filled chunk at the real row count.
                for (int j = k * 500; j < (((k + 1) * 500)); j++)
                {
                    if (j >= data.Rows.Count)
                    {
                        break;
                    }
                    DataRow row = data.Rows[j];
                    XmlElement element2 = document.CreateElement("cktsmtssltssbxxGridlb");
                    // The direct (string) casts require these columns to hold strings; a DBNull or
                    // any non-string value makes the cast throw InvalidCastException and no
                    // further files are written.
                    AppendXmlNode(document, element2, "ldlpNo", (string)row["ldlp_no"]);
                    AppendXmlNode(document, element2, "dpcode", (string)row["dpcode"]);
                    AppendXmlNode(document, element2, "dpname", (string)row["dpname"]);
                    AppendXmlNode(document, element2, "sbYm", (string)row["sb_ym"]);
                    AppendXmlNode(document, element2, "sbPc", (string)row["sb_pc"]);
                    AppendXmlNode(document, element2, "sbNo", (string)row["sb_no"]);
                    AppendXmlNode(document, element2, "hgdjcNo", (string)row["hgdjc_no"]);
                    AppendXmlNode(document, element2, "invNo", (string)row["inv_no"]);
                    // The date is written in yyyy-MM-dd form whatever type the column holds, as
                    // long as Convert.ToDateTime accepts it.
                    AppendXmlNode(document, element2, "ljDate", Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(document, element2, "bgdNo", (string)row["bgd_no"]);
                    // Numeric columns go through Convert.ToString, which uses the current culture
                    // and turns DBNull into an empty string instead of throwing.
                    AppendXmlNode(document, element2, "usdAmt", Convert.ToString(row["usd_amt"]));
                    AppendXmlNode(document, element2, "hxdNo", (string)row["hxd_no"]);
                    AppendXmlNode(document, element2, "cmcode", (string)row["cmcode"]);
                    AppendXmlNode(document, element2, "cmname", (string)row["cmname"]);
                    AppendXmlNode(document, element2, "hgcmname", (string)row["hgcmname"]);
                    AppendXmlNode(document, element2, "cmunit", (string)row["cmunit"]);
                    AppendXmlNode(document, element2, "sbcmcode", (string)row["sbcmcode"]);
                    AppendXmlNode(document, element2, "sbcmname", (string)row["sbcmname"]);
                    AppendXmlNode(document, element2, "qnt", Convert.ToString(row["qnt"]));
                    AppendXmlNode(document, element2, "tsQnt", Convert.ToString(row["ts_qnt"]));
                    AppendXmlNode(document, element2, "tsPri", Convert.ToString(row["ts_pri"]));
                    AppendXmlNode(document, element2, "ckjhAmt", Convert.ToString(row["ckjh_amt"]));
                    AppendXmlNode(document, element2, "tsl", Convert.ToString(row["tsl"]));
                    AppendXmlNode(document, element2, "zzsTsAmt", Convert.ToString(row["zzs_ts_amt"]));
                    AppendXmlNode(document, element2, "xfsTsAmt", Convert.ToString(row["xfs_ts_amt"]));
                    AppendXmlNode(document, element2, "ywlxcode", (string)row["ywlxcode"]);
                    AppendXmlNode(document, element2, "ywlx", (string)row["ywlx"]);
                    AppendXmlNode(document, element2, "dlzmNo", (string)row["dlzm_no"]);
                    // These elements are always written, with fixed values or left empty, so every
                    // row carries the same set of child elements in the same order.
                    AppendXmlNode(document, element2, "yqshzmNo", "");
                    AppendXmlNode(document, element2, "dzbqFlag", "");
                    AppendXmlNode(document, element2, "xxbqFlag", "");
                    AppendXmlNode(document, element2, "note", (string)row["note"]);
                    AppendXmlNode(document, element2, "sbRsv", "");
                    AppendXmlNode(document, element2, "flag", "R");
                    AppendXmlNode(document, element2, "sbFlag", "R");
                    AppendXmlNode(document, element2, "tzFlag", "");
                    AppendXmlNode(document, element2, "shFlag", "");
                    AppendXmlNode(document, element2, "htNo", "");
                    AppendXmlNode(document, element2, "itemNo", "01");
                    AppendXmlNode(document, element2, "bhtba", "");
                    AppendXmlNode(document, element2, "zhFlag", "");
                    AppendXmlNode(document, element2, "byFlag", "");
                    AppendXmlNode(document, element2, "rmbAmt", Convert.ToString(row["rmb_amt"]));
                    data2.AppendChild(element2);
                }
                newChild.AppendChild(data2);
                // XmlDocument.Save overwrites any file of the same name left by an earlier run.
                document.Save(str);
            }
            return i;
        }

        /// <summary>
        /// Writes the full set of filing files into path. Tables[0] supplies the single header row,
        /// Tables[2] feeds CreateTsjhbXML and Tables[3] feeds CreateTssbXML; the manifest is
        /// written last because it needs the file counts those two calls return.
        /// </summary>
        public static void CreateMtsXML(string path, DataSet ysdata)
        {
            // The header row is the first row of the first table; an empty first table throws
            // IndexOutOfRangeException before any file is written.
            DataRow dr = ysdata.Tables[0].Rows[0];
            int tsjhrowcount = 0;
            int tssbrowcount = 0;
            int index = 0;
            if (!path.EndsWith(@"\"))
            {
                path = path + @"\";
            }
            // Files 0301001001 to 0301001007 are written the same way: a taxML root holding one
            // grid that holds a single empty Gridlb row.
            string fileName = path + "CKTS_0301001001_0001.xml";
            XmlDocument tslbnshdoc = CreateTssbXMLHeader("cktsmtsslbnshxxYwbw", "CKTS_0301001001_0001.xsd");
            XmlNode tslbnshroot = tslbnshdoc.SelectSingleNode("taxML");
            XmlElement tslbnshgrid = tslbnshdoc.CreateElement("cktsmtsslbnshxxGrid");
            XmlElement tslbnshheader = tslbnshdoc.CreateElement("cktsmtsslbnshxxGridlb");
            tslbnshgrid.AppendChild(tslbnshheader);
            tslbnshroot.AppendChild(tslbnshgrid);
            tslbnshdoc.Save(fileName);
            fileName = path + "CKTS_0301001002_0001.xml";
            XmlDocument tscjsbdoc = CreateTssbXMLHeader("cktsmtsslcjsbxxYwbw", "CKTS_0301001002_0001.xsd");
            XmlNode tscjsbroot = tscjsbdoc.SelectSingleNode("taxML");
            XmlElement tscjsbgrid = tscjsbdoc.CreateElement("cktsmtsslcjsbxxGrid");
            XmlElement tscjsbheader = tscjsbdoc.CreateElement("cktsmtsslcjsbxxGridlb");
            tscjsbgrid.AppendChild(tscjsbheader);
            tscjsbroot.AppendChild(tscjsbgrid);
            tscjsbdoc.Save(fileName);
            fileName = path + "CKTS_0301001003_0001.xml";
            XmlDocument tsckshzbdoc = CreateTssbXMLHeader("cktsmtsslckshxxYwbw", "CKTS_0301001003_0001.xsd");
            XmlNode tsckshzbroot = tsckshzbdoc.SelectSingleNode("taxML");
            XmlElement tsckshzbgrid = tsckshzbdoc.CreateElement("cktsmtsslckshxxGrid");
            XmlElement tsckshzbheader = tsckshzbdoc.CreateElement("cktsmtsslckshxxGridlb");
            tsckshzbgrid.AppendChild(tsckshzbheader);
            tsckshzbroot.AppendChild(tsckshzbgrid);
            tsckshzbdoc.Save(fileName);
            fileName = path + "CKTS_0301001004_0001.xml";
            XmlDocument tscmdyzbdoc = CreateTssbXMLHeader("cktsmtsslcmdyxxYwbw", "CKTS_0301001004_0001.xsd");
            XmlNode tscmdyzbroot = tscmdyzbdoc.SelectSingleNode("taxML");
            XmlElement tscmdyzbgrid = tscmdyzbdoc.CreateElement("cktsmtsslcmdyxxGrid");
            XmlElement tscmdyzbheader = tscmdyzbdoc.CreateElement("cktsmtsslcmdyxxGridlb");
            tscmdyzbgrid.AppendChild(tscmdyzbheader);
            tscmdyzbroot.AppendChild(tscmdyzbgrid);
            tscmdyzbdoc.Save(fileName);
            fileName = path + "CKTS_0301001005_0001.xml";
            XmlDocument tslsckzbdoc = CreateTssbXMLHeader("cktsmtssllsckxxYwbw", "CKTS_0301001005_0001.xsd");
            XmlNode tslsckzbroot = tslsckzbdoc.SelectSingleNode("taxML");
            XmlElement tslsckzbgrid = tslsckzbdoc.CreateElement("cktsmtssllsckxxGrid");
            XmlElement tslsckzbheader = tslsckzbdoc.CreateElement("cktsmtssllsckxxGridlb");
            tslsckzbgrid.AppendChild(tslsckzbheader);
            tslsckzbroot.AppendChild(tslsckzbgrid);
            tslsckzbdoc.Save(fileName);
            fileName = path + "CKTS_0301001006_0001.xml";
            XmlDocument tslsjhzbdoc = CreateTssbXMLHeader("cktsmtssllsjhxxYwbw", "CKTS_0301001006_0001.xsd");
            XmlNode tslsjhzbroot = tslsjhzbdoc.SelectSingleNode("taxML");
            XmlElement tslsjhzbgrid = tslsjhzbdoc.CreateElement("cktsmtssllsjhxxGrid");
            XmlElement tslsjhzbheader = tslsjhzbdoc.CreateElement("cktsmtssllsjhxxGridlb");
            tslsjhzbgrid.AppendChild(tslsjhzbheader);
            tslsjhzbroot.AppendChild(tslsjhzbgrid);
            tslsjhzbdoc.Save(fileName);
            fileName = path + "CKTS_0301001007_0001.xml";
            XmlDocument tsslsdskzbdoc = CreateTssbXMLHeader("cktsmtsslsdskxxYwbw", "CKTS_0301001007_0001.xsd");
            XmlNode tsslsdskzbroot = tsslsdskzbdoc.SelectSingleNode("taxML");
            XmlElement tsslsdskzbgrid = tsslsdskzbdoc.CreateElement("cktsmtsslsdskxxGrid");
            XmlElement tsslsdskzbheader = tsslsdskzbdoc.CreateElement("cktsmtsslsdskxxGridlb");
            tsslsdskzbgrid.AppendChild(tsslsdskzbheader);
            tsslsdskzbroot.AppendChild(tsslsdskzbgrid);
            tsslsdskzbdoc.Save(fileName);
            // CreateMtshzbXML gets the header row, and the two chunked writers return how many
            // files they wrote; those counts drive the fbs total and the manifest rows below.
            CreateMtshzbXML(path, dr);
            tsjhrowcount = CreateTsjhbXML(path, ysdata.Tables[2]);
            tssbrowcount = CreateTssbXML(path, ysdata.Tables[3]);
            fileName = path + "CKTS_0301001011_0001.xml";
            // Files 0301001011, 0301001012 and 0301001020 repeat the single-empty-row pattern used
            // above.
            XmlDocument tssbbadoc = CreateTssbXMLHeader("cktsmtssltssbbaxxYwbw", "CKTS_0301001011_0001.xsd");
            XmlNode tssbbaroot = tssbbadoc.SelectSingleNode("taxML");
            XmlElement tssbbagrid = tssbbadoc.CreateElement("cktsmtssltssbbaxxGrid");
            XmlElement tssbbaheader = tssbbadoc.CreateElement("cktsmtssltssbbaxxGridlb");
            tssbbagrid.AppendChild(tssbbaheader);
            tssbbaroot.AppendChild(tssbbagrid);
            tssbbadoc.Save(fileName);
            fileName = path + "CKTS_0301001012_0001.xml";
            XmlDocument tsqksmdoc = CreateTssbXMLHeader("cktsmtsslqksmxxYwbw", "CKTS_0301001012_0001.xsd");
            XmlNode tsqksmroot = tsqksmdoc.SelectSingleNode("taxML");
            XmlElement tsqksmgrid = tsqksmdoc.CreateElement("cktsmtsslqksmxxGrid");
            XmlElement tsqksmheader = tsqksmdoc.CreateElement("cktsmtsslqksmxxGridlb");
            tsqksmgrid.AppendChild(tsqksmheader);
            tsqksmroot.AppendChild(tsqksmgrid);
            tsqksmdoc.Save(fileName);
            fileName = path + "CKTS_0301001020_0001.xml";
            XmlDocument tshdqkdoc = CreateTssbXMLHeader("cktsmtsslhdqkfxYwbw", "CKTS_0301001020_0001.xsd");
            XmlNode tshdqkroot = tshdqkdoc.SelectSingleNode("taxML");
            XmlElement tshdqkgrid = tshdqkdoc.CreateElement("cktsmtsslhdqkfxGrid");
            XmlElement tshdqkheader = tshdqkdoc.CreateElement("cktsmtsslhdqkfxGridlb");
            tshdqkgrid.AppendChild(tshdqkheader);
            tshdqkroot.AppendChild(tshdqkgrid);
            tshdqkdoc.Save(fileName);
            fileName = path + "CKTSCpinfo.xml";
            XmlDocument cpdoc = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            XmlNode cproot = cpdoc.SelectSingleNode("taxML");
            XmlElement cpgrid = cpdoc.CreateElement("commonslxx");
            XmlElement cpheader = cpdoc.CreateElement("head");
            // CKTSCpinfo.xml carries fields copied from the header row, so each of these columns
            // must hold a string for the casts to succeed.
            AppendXmlNode(cpdoc, cpheader, "cpcode", (string)dr["cpcode"]);
            AppendXmlNode(cpdoc, cpheader, "nsrdjNo", (string)dr["nsrdj_no"]);
            AppendXmlNode(cpdoc, cpheader, "cpname", (string)dr["cpname"]);
            AppendXmlNode(cpdoc, cpheader, "sbVersion", (string)dr["sb_version"]);
            AppendXmlNode(cpdoc, cpheader, "shVersion", (string)dr["sh_version"]);
            AppendXmlNode(cpdoc, cpheader, "sbYm", (string)dr["sb_ym"]);
            AppendXmlNode(cpdoc, cpheader, "cmVersion", (string)dr["cm_version"]);
            AppendXmlNode(cpdoc, cpheader, "wzhqy", (string)dr["wzhqy"]);
            AppendXmlNode(cpdoc, cpheader, "shxyNo", (string)dr["shxy_no"]);
            // The ewm value comes from ReturnEwmcode applied to the cpcode column.
            AppendXmlNode(cpdoc, cpheader, "ewm", ReturnEwmcode((string)dr["cpcode"]));
            // sbCaptcha is StringToMD5Hash applied to nsrdj_no with the literal "0.00" appended,
            // then upper-cased.
            string tscpinfoEr = (string)dr["nsrdj_no"] + "0.00";
            tscpinfoEr = StringToMD5Hash(tscpinfoEr, 0).ToUpper();
            // The value is cut to its first 100 characters if the hash helper returns anything
            // longer.
            if (tscpinfoEr.Length > 100)
            {
                tscpinfoEr = tscpinfoEr.Substring(0, 100);
            }
            AppendXmlNode(cpdoc, cpheader, "sbCaptcha", tscpinfoEr);
            cpgrid.AppendChild(cpheader);
            cproot.AppendChild(cpgrid);
            cpdoc.Save(fileName);
            fileName = path + "CKTSmtsslfbqd.xml";
            XmlDocument fbqddoc = CreateTssbXMLHeader("cktsmtsslfbqdYwbw", "CKTSmtsslfbqd.xsd");
            XmlNode fbqdroot = fbqddoc.SelectSingleNode("taxML");
            XmlElement fbqdheader = fbqddoc.CreateElement("head");
            AppendXmlNode(fbqddoc, fbqdheader, "blsh", "1");
            // fbs is 10 plus the file counts returned by the two chunked writers; with 3 tssb
            // files and 2 tsjh files it is 15.
            AppendXmlNode(fbqddoc, fbqdheader, "fbs", (10 + tsjhrowcount + tssbrowcount).ToString());
            AppendXmlNode(fbqddoc, fbqdheader, "nsrsbh", (string)dr["nsrdj_no"]);
            AppendXmlNode(fbqddoc, fbqdheader, "nsrmc", (string)dr["cpname"]);
            // The filing date is the local machine's current date.
            AppendXmlNode(fbqddoc, fbqdheader, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            // sb_ym must be exactly six characters; anything else throws before the manifest is
            // saved, although the other files are already on disk by then.
            string ssbym = (string)dr["sb_ym"];
            if (ssbym.Length != 6)
            {
                throw new Exception("申报年月不符合规范！");
            }
            // The first four characters are parsed as the year and the last two as the month. The
            // period runs from day 1 to one month later minus a day, so a month 02 in a leap year
            // ends on the 29th. Non-digits make int.Parse throw, and a month outside 1 to 12 makes
            // the DateTime constructor throw.
            DateTime sstbdate = new DateTime(int.Parse(ssbym.Substring(0, 4)), int.Parse(ssbym.Substring(4, 2)), 1);
            DateTime sstedate = sstbdate.AddMonths(1).AddDays(-1.0);
            AppendXmlNode(fbqddoc, fbqdheader, "sssqq", sstbdate.ToString("yyyy-MM-dd"));
            AppendXmlNode(fbqddoc, fbqdheader, "sssqz", sstedate.ToString("yyyy-MM-dd"));
            AppendXmlNode(fbqddoc, fbqdheader, "bypc", (string)dr["sb_pc"]);
            AppendXmlNode(fbqddoc, fbqdheader, "cpcode", "");
            fbqdroot.AppendChild(fbqdheader);
            // The head element has already been appended, so the variable is reused here to hold
            // the grid that collects the manifest rows.
            fbqdheader = fbqddoc.CreateElement("cktsfbqdGrid");
            // index runs across every manifest row, while zblsh restarts at 1 for each file type.
            // With 3 tssb and 2 tsjh files, xh takes 0001 to 0003 for the 0301001010 files, 0004
            // and 0005 for the 0301001009 files, and 0006 onward for the fixed entries.
            for (int i = 0; i < tssbrowcount; i++)
            {
                index++;
                XmlElement fbqdrow = fbqddoc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(fbqddoc, fbqdrow, "xh", index.ToString("0000"));
                AppendXmlNode(fbqddoc, fbqdrow, "bzdsDm", "0301001010");
                // The file name is rebuilt with the same numbering CreateTssbXML used, so both
                // must stay in step.
                AppendXmlNode(fbqddoc, fbqdrow, "wjm", "CKTS_0301001010_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(fbqddoc, fbqdrow, "zblsh", (i + 1).ToString());
                fbqdheader.AppendChild(fbqdrow);
            }
            for (int i = 0; i < tsjhrowcount; i++)
            {
                index++;
                XmlElement fbqdrow = fbqddoc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(fbqddoc, fbqdrow, "xh", index.ToString("0000"));
                AppendXmlNode(fbqddoc, fbqdrow, "bzdsDm", "0301001009");
                AppendXmlNode(fbqddoc, fbqdrow, "wjm", "CKTS_0301001009_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(fbqddoc, fbqdrow, "zblsh", (i + 1).ToString());
                fbqdheader.AppendChild(fbqdrow);
            }
            // The single-file entries follow in this fixed order, each with zblsh 1 and the next
            // xh value.
            index++;
            XmlElement element30 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element30, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element30, "bzdsDm", "0301001004");
            AppendXmlNode(fbqddoc, element30, "wjm", "CKTS_0301001004_0001.xml");
            AppendXmlNode(fbqddoc, element30, "zblsh", "1");
            fbqdheader.AppendChild(element30);
            index++;
            XmlElement fbqdrow2 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, fbqdrow2, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, fbqdrow2, "bzdsDm", "0301001003");
            AppendXmlNode(fbqddoc, fbqdrow2, "wjm", "CKTS_0301001003_0001.xml");
            AppendXmlNode(fbqddoc, fbqdrow2, "zblsh", "1");
            fbqdheader.AppendChild(fbqdrow2);
            index++;
            XmlElement element32 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element32, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element32, "bzdsDm", "0301001001");
            AppendXmlNode(fbqddoc, element32, "wjm", "CKTS_0301001001_0001.xml");
            AppendXmlNode(fbqddoc, element32, "zblsh", "1");
            fbqdheader.AppendChild(element32);
            index++;
            XmlElement element33 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element33, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element33, "bzdsDm", "0301001005");
            AppendXmlNode(fbqddoc, element33, "wjm", "CKTS_0301001005_0001.xml");
            AppendXmlNode(fbqddoc, element33, "zblsh", "1");
            fbqdheader.AppendChild(element33);
            index++;
            XmlElement element34 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element34, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element34, "bzdsDm", "0301001006");
            AppendXmlNode(fbqddoc, element34, "wjm", "CKTS_0301001006_0001.xml");
            AppendXmlNode(fbqddoc, element34, "zblsh", "1");
            fbqdheader.AppendChild(element34);
            index++;
            XmlElement element35 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element35, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element35, "bzdsDm", "0301001002");
            AppendXmlNode(fbqddoc, element35, "wjm", "CKTS_0301001002_0001.xml");
            AppendXmlNode(fbqddoc, element35, "zblsh", "1");
            fbqdheader.AppendChild(element35);
            index++;
            XmlElement element36 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element36, "xh", index.ToString("0000"));
            // This row lists CKTS_0301001008_0001.xml, which none of the code above writes
            // directly.
            AppendXmlNode(fbqddoc, element36, "bzdsDm", "0301001008");
            AppendXmlNode(fbqddoc, element36, "wjm", "CKTS_0301001008_0001.xml");
            AppendXmlNode(fbqddoc, element36, "zblsh", "1");
            fbqdheader.AppendChild(element36);
            index++;
            XmlElement element37 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element37, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element37, "bzdsDm", "0301001007");
            AppendXmlNode(fbqddoc, element37, "wjm", "CKTS_0301001007_0001.xml");
            AppendXmlNode(fbqddoc, element37, "zblsh", "1");
            fbqdheader.AppendChild(element37);
            index++;
            XmlElement element38 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element38, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element38, "bzdsDm", "0301001011");
            AppendXmlNode(fbqddoc, element38, "wjm", "CKTS_0301001011_0001.xml");
            AppendXmlNode(fbqddoc, element38, "zblsh", "1");
            fbqdheader.AppendChild(element38);
            index++;
            XmlElement element39 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element39, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element39, "bzdsDm", "0301001012");
            AppendXmlNode(fbqddoc, element39, "wjm", "CKTS_0301001012_0001.xml");
            AppendXmlNode(fbqddoc, element39, "zblsh", "1");
            fbqdheader.AppendChild(element39);
            index++;
            XmlElement element40 = fbqddoc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(fbqddoc, element40, "xh", index.ToString("0000"));
            AppendXmlNode(fbqddoc, element40, "bzdsDm", "0301001020");
            AppendXmlNode(fbqddoc, element40, "wjm", "CKTS_0301001020_0001.xml");
            AppendXmlNode(fbqddoc, element40, "zblsh", "1");
            fbqdheader.AppendChild(element40);
            // The grid is attached only after every row is added, and then the manifest is saved
            // as CKTSmtsslfbqd.xml.
            fbqdroot.AppendChild(fbqdheader);
            fbqddoc.Save(fileName);
        }

        /// <summary>
        /// Packs every *.XML in source into destFile. If a CA password is configured it first
        /// re-signs each file, and if isEncrypt is set it encrypts the finished zip in place.
        /// </summary>
        public static void CreateTssbZipFile(string source, string destFile, bool isEncrypt)
        {
            // Signing runs only when the configured CAPassword is non-blank after trimming.
            if (((GetConfiguration()["CAPassword"] as string).Trim() as string) != "")
            {
                // On Windows the *.XML pattern matches regardless of case, so files written as
                // .xml are included.
                string[] xmlFiles = Directory.GetFiles(source, "*.XML");
                
                XmlDocument doc;
                XmlNamespaceManager nsMgr;
                foreach (string file in xmlFiles)
                {
                    // Any earlier signature trailer is stripped first so the file is not signed
                    // twice. For a file that has no trailer, DecryptSignedData throws before it
                    // writes anything, the file is left as it was, and the failure is ignored
                    // here.
                    try
                    {
                        DecryptSignedData(file);
                    }
                    catch{}

                    // CKTSCpinfo.xml has its wzhqy element set to "1". The element is looked up
                    // through the "ns" prefix in the document's namespace, and this must happen
                    // after the trailer is stripped, or the trailing bytes would stop the XML from
                    // loading.
                    if (Path.GetFileName(file).ToLower() == "cktscpinfo.xml")
                    {
                        doc = new XmlDocument();
                        doc.Load(file);
                        nsMgr = new XmlNamespaceManager(doc.NameTable);
                        nsMgr.AddNamespace("ns", "http://www.chinatax.gov.cn/dataspec/");
                        doc.SelectSingleNode("//ns:wzhqy", nsMgr).InnerText = "1";
                        doc.Save(file);
                    }

                    // Signing comes last so the signature covers the patched content; a signing
                    // failure throws and stops the whole run.
                    EncryptSignedData(file); 
                }
            }

            // Any failure while zipping is rethrown as a generic exception, and the original
            // message is lost.
            try
            {
                Zip zip = new Zip();
                zip.ZipFile(Directory.GetFiles(source, "*.XML"), destFile);
            }
            catch
            {
                throw new Exception("创建压缩文件出错！");
            }

            // Encryption works on the finished zip, so the signatures inside it are sealed as
            // well.
            if (isEncrypt)
            {
                EncryptTssbZipFile(destFile);
            }
        }

        /// <summary>
        /// 加密申报文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void EncryptTssbZipFile(string fileName)
        {
            // Encrypts the file in place with the current Triple DES key and turns a false result
            // into an exception.
            if (!EncodeCBCFile(fileName, Three_DES_Crypt_Key))
            {
                throw new Exception("正式申报文件加密失败！");
            }
        }

        /// <summary>
        /// 解密申报文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void DencryptTssbZipFile(string fileName)
        {
            // Tries the old key first and then the current one. DecodeCBCFile writes the original
            // bytes back when decryption fails, so the second attempt reads the untouched file.
            if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key_Old))
            {
                if (!DecodeCBCFile(fileName, Three_DES_Crypt_Key))
                {
                    throw new Exception("正式申报文件解密失败！");
                }
            }
        }

        /// <summary>
        /// Opens the crypto device with the configured CA password and checks signedData against
        /// originalString. It returns the device ErrCode, where 0 means success, and fills
        /// infoMessage with the device ErrMsg. The device is closed in every case where no
        /// exception is thrown.
        /// </summary>
        private static int VerificationSignedData(string signedData, string originalString, out string infoMessage)
        {
            int ret = 0;
            infoMessage = string.Empty;
            Cryp_Ctl.CryptCtl crypt = (Cryp_Ctl.CryptCtl)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("3C474273-7F8B-4690-8C34-855C4528658D")));
            crypt.OpenDevice("", "", 1, GetConfiguration()["CAPassword"] as string);
            // If opening the device fails, its error code is returned and no verification is
            // tried.
            ret = crypt.ErrCode;
            if (ret == 0)
            {
                //使用设备公钥验证签名是否正确
                crypt.VerifySign(signedData, originalString, originalString.Length, "");
                ret = crypt.ErrCode;
            }
            infoMessage = crypt.ErrMsg;
            crypt.CloseDevice();

            return ret;
        }

        /// <summary>
        /// 字符串进行Base64编码
        /// </summary>
        /// <param name="encoding">指定字符编码方式</param>
        /// <param name="str">原始字符</param>
        /// <returns>经base64编码后的字符</returns>
        public static string EncodeBase64(Encoding encoding, string str)
        {
            // A null str makes GetBytes throw here, outside the try.
            byte[] bytes = encoding.GetBytes(str);

            string encoded = "";

            try
            {
                encoded = Convert.ToBase64String(bytes);
            }
            catch
            {
                // If Base64 conversion fails, the unchanged input is returned instead, so callers
                // cannot tell the two results apart.
                encoded = str;
            }

            return encoded;
        }

        /// <summary>
        /// 字符串进行Base64解码
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecodeBase64(Encoding encoding, string str)
        {
            string decoded = "";

            try
            {
                // Input that is not valid Base64, such as "abc" (length not a multiple of 4),
                // throws FormatException and is returned unchanged by the catch below.
                byte[] bytes = Convert.FromBase64String(str);
                decoded = encoding.GetString(bytes);
            }
            catch
            {
                decoded = str;
            }

            return decoded;
        }

        /// <summary>   
        /// 读数据流，获取文件的MD5数据   
        /// </summary>   
        /// <param name="fs">数据流</param>   
        private static string ReadMD5Data(byte[] fs)
        {
            try
            {
                // Hashes the bytes with MD5 and renders the 16-byte digest as 32 lowercase hex
                // digits, two per byte.
                byte[] fileBuff = (new MD5CryptoServiceProvider()).ComputeHash(fs);

                StringBuilder sb1 = new StringBuilder();
                foreach (byte strByte in fileBuff)
                {
                    int iStr = Convert.ToInt32(strByte);
                    //获取高4位的16进制数
                    int head = iStr >> 4;
                    // Convert.ToString(value, 16) gives one lowercase digit for each nibble, so no
                    // padding is needed: the byte 0xA7 (167) gives head 10, written "a".
                    sb1.Append(Convert.ToString(head, 16));
                    //获取低4位16进制数字
                    int end = ((iStr << 4) & 0xff) >> 4;
                    sb1.Append(Convert.ToString(end, 16));
                }
                string md5 = sb1.ToString();

                return md5;
            }
            catch
            {
                // Any hashing failure becomes a generic exception without the original message.
                throw new Exception("获取文件MD5值失败！");
            }
        }

        /// <summary>
        /// 对申报文件进行签名
        /// </summary>
        /// <param name="fileName">文件名称</param>
        public static void EncryptSignedData(string fileName)
        {
            //如果文件不存在，抛出异常
            if (!File.Exists(fileName))
            {
                throw new Exception("指定需要签名的文件不存在！");
            }

            //定义一些参数
            Cryp_Ctl.CryptCtl crypt = null;
            // ret holds the device error code, where 0 means success.
            int ret = 0;
            FileStream fs = null;
            string signature = string.Empty;
            string infoMessage = string.Empty;
            string md5 = string.Empty;

            try
            {
                //初始化CA控件CryptCtl
                crypt = (Cryp_Ctl.CryptCtl)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("3C474273-7F8B-4690-8C34-855C4528658D")));
                // The device is opened with the configured CA password; if CreateInstance fails,
                // crypt stays null and the finally block's CloseDevice call fails silently.
                crypt.OpenDevice("", "", 1, GetConfiguration()["CAPassword"] as string);               
                
                //初始化文件读写流
                fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);

                //读出文件的所有内容
                byte[] buff = new byte[fs.Length];
                // After this read the stream position is at the end of the file, which is why the
                // later Write appends instead of overwriting.
                fs.Read(buff, 0, (int)fs.Length);

                //获取文件的MD5信息
                md5 = ReadMD5Data(buff);

                //对文件内容中的MD5信息进行签名
                crypt.SignData(md5, md5.Length, "SHA1withRSA", "", 0x400003);
                signature = crypt.strResult;
                // The signature text, error code and message are all read from the control's
                // properties after SignData.
                ret = crypt.ErrCode;
                infoMessage = crypt.ErrMsg;

                
                if (ret == 0)
                {
                    // Each new signature is checked at once through a separate open of the device,
                    // and a verification error replaces the signing result.
                    ret = VerificationSignedData(signature, md5, out infoMessage);                    
                }

                //如果签名成功，则将签名信息写入文件
                //否则抛出异常
                if (ret == 0)
                {
                    // The trailer is the signature followed by its character count padded to six
                    // digits: a 172-character signature ends with "000172". DecryptSignedData
                    // relies on this layout.
                    signature = signature + signature.Length.ToString().PadLeft(6, '0');
                    byte[] sign = Encoding.Default.GetBytes(signature);
                    // The signature is appended to the existing content while the same stream
                    // stays open, so the file becomes the original bytes followed by the trailer.
                    fs.Write(sign, 0, sign.Length);
                    fs.Close();
                    fs = null;
                }
                else
                {
                    // An empty device message is replaced by a generic text that carries the error
                    // code.
                    if (string.IsNullOrEmpty(infoMessage))
                    {
                        infoMessage = string.Format("签名设备未知错误！\n\r错误号：{0}", ret);
                    }
                    else if (ret >= 940598209 && ret <= 940598223)
                    {
                        infoMessage = string.Format("{0}，请设置正确的签名设备密码！\n\r错误号：{1}", infoMessage, ret);
                    }
                    else
                    {
                        infoMessage = string.Format("{0}\n\r错误号：{1}", infoMessage, ret);
                    }

                    // This exception is caught by the general handler below and wrapped again, so
                    // the caller sees the device text nested inside a second message.
                    throw new Exception(infoMessage);
                }
            }
            catch (COMException ex)
            {
                // Each handler closes the stream if it is still open and rethrows with a message
                // that depends on whether the failure came from COM, file I/O or anything else.
                if (fs != null) fs.Close();
                throw new Exception("签名异常，请确认驱动程序是否正确安装【" + ex.Message + "】");
            }
            catch (IOException ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("签名时文件损坏或占用，签名失败【" + ex.Message + "】");
            }
            catch (Exception ex)
            {
                if (fs != null) fs.Close(); 
                throw new Exception("申报文件签名失败，签名设备异常【" + ex.Message + "】");
            }
            finally
            {
                try
                {
                    // The device is closed whether signing succeeded or not; errors while closing
                    // are ignored.
                    crypt.CloseDevice();
                }
                catch { }
            }
        }

        /// <summary>
        /// 将是申报文件验签，校验通过后，去掉已签名的信息
        /// </summary>
        /// <param name="fileName"></param>
        public static void DecryptSignedData(string fileName)
        {
            // Removes the trailer written by EncryptSignedData and rewrites the file with only the
            // original content. The signature bytes are copied into SignBuff but not checked
            // anywhere below.
            int len = 0;
            FileStream InFile = null;
            FileStream OutFile = null;

            byte[] InBuff = null;
            byte[] OutBuff = null;
            byte[] SignBuff = null;
            byte[] lenBuff = new byte[6];

            try
            {
                if (File.Exists(fileName))
                {
                    //初始化文件读写流
                    InFile = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);

                    //读出文件的所有内容
                    InBuff = new byte[InFile.Length];
                    InFile.Read(InBuff, 0, (int)InFile.Length);

                    // The last six bytes are read as the decimal length of the signature.
                    Buffer.BlockCopy(InBuff, (int)(InFile.Length - 6), lenBuff, 0, 6);

                    // A file with no trailer usually ends in non-digit XML text, so int.Parse
                    // throws here before anything is written, and the file is left as it was.
                    len = int.Parse(Encoding.Default.GetString(lenBuff));

                    // Content length is the file length minus the signature length minus 6: for a
                    // 10000-byte file ending in "000172", 9822 bytes are kept and bytes 9822 to
                    // 9993 are the signature. A length larger than the file gives a negative array
                    // size and throws before the file is touched.
                    OutBuff = new byte[InFile.Length - len - 6];
                    SignBuff = new byte[len];

                    Buffer.BlockCopy(InBuff, 0, OutBuff, 0, (int)(InFile.Length - len - 6));
                    Buffer.BlockCopy(InBuff, (int)(InFile.Length - len - 6), SignBuff, 0, len);
                    // The input is closed before the file is reopened with FileMode.Create, which
                    // truncates it and writes back only the content.
                    InFile.Close();
                    InFile = null;

                    OutFile = new FileStream(fileName, FileMode.Create, FileAccess.Write);

                    OutFile.Write(OutBuff, 0, OutBuff.Length);
                    OutFile.Close();
                    OutFile = null;
                }
                else
                {
                    throw new Exception("文件不存在！");
                }
            }
            catch (Exception e)
            {
                // Every failure is rethrown to the caller; the finally block closes whichever
                // stream is still open.
                throw e;
            }
            finally
            {
                if (InFile != null)
                {
                    InFile.Close();
                    InFile = null;
                }

                if (OutFile != null)
                {
                    OutFile.Close();
                    OutFile = null;
                }
            }
        }

        /// <summary>   
        /// Des3解密
        /// </summary>  
        public static string DecodeCBCstr(string str, string skey)
        {
            try
            {
                // Base64-decodes both key and ciphertext, decrypts with the fixed IV and decodes
                // the result as UTF-8, removing any NUL characters.
                Encoding encoding = System.Text.Encoding.UTF8;
                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] entext = Convert.FromBase64String(str);
                // A failed decryption returns null here, which makes GetString throw, so the catch
                // below returns the input unchanged.
                byte[] detext = Des3DecodeCBC(key, iv, entext);

                return encoding.GetString(detext).Replace("\0", "");
            }
            catch (Exception ex)
            {
                // Any failure, including a bad Base64 key or ciphertext, returns str as it was, so
                // callers cannot tell failure from plaintext.
                return str;
            }
        }

        /// <summary>
        /// Des3解密
        /// </summary>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Des3DecodeCBC(byte[] key, byte[] iv, byte[] data)
        {
            try
            {
                MemoryStream mStream = new MemoryStream(data);
                // CBC with PKCS7 padding; TripleDES accepts 16- or 24-byte keys, and any other key
                // size makes CreateDecryptor throw, which ends in null.
                TripleDESCryptoServiceProvider tdsp = new TripleDESCryptoServiceProvider() { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 };
                CryptoStream cStream = new CryptoStream(mStream, tdsp.CreateDecryptor(key, iv), CryptoStreamMode.Read);
                // The buffer is sized to the ciphertext because PKCS7 plaintext is always shorter:
                // 24 bytes of ciphertext decrypt to between 16 and 23 bytes.
                byte[] tmp = new byte[data.Length];
                int total = 0, n;
                while ((n = cStream.Read(tmp, total, tmp.Length - total)) > 0) total += n;
                // The buffer is trimmed to the bytes actually produced.
                Array.Resize(ref tmp, total);
                return tmp;
            }
            catch(Exception ex)
            {
                // Any error, such as a wrong key giving bad padding, gives null instead of an
                // exception.
                return null;
            }
        }

        /// <summary>
        /// Des3解密
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="skey"></param>
        /// <returns></returns>
        public static bool DecodeCBCFile(string filepath, string skey)
        {
            FileStream fsInput = null;
            FileStream fsOutput = null;

            try
            {
                // The whole file is read into memory and the input closed before the same path is
                // reopened for writing.
                fsInput = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] data = new byte[fsInput.Length];

                fsInput.Read(data, 0, data.Length);
                fsInput.Close();

                // FileMode.Create truncates the file before decryption is tried, so the original
                // bytes in data are the only copy from here on.
                fsOutput = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                byte[] temp = Des3DecodeCBC(key, iv, data);
                // On failure the original bytes are written back before throwing, so the file is
                // left as it was and DencryptTssbZipFile can retry with another key.
                if (temp == null)
                {
                    fsOutput.Write(data, 0, data.Length);
                    fsOutput.Close();
                    throw new Exception("解密失败！");
                }

                fsOutput.Write(temp, 0, temp.Length);
                fsOutput.Close();

                return true;
            }
            catch(Exception ex)
            {
                if (fsInput != null) fsInput.Close();
                if (fsOutput != null) fsOutput.Close();

                // Any failure, including a bad Base64 key or an unreadable file, is reported only
                // as false.
                return false;
            }
            
        }

        /// <summary>
        /// Des3加密
        /// </summary>
        /// <param name="str"></param>
        /// <param name="skey"></param>
        /// <returns></returns>
        public static string EncodeCBCstr(string str, string skey)
        {
            try
            {
                // Encodes str as UTF-8, encrypts it with the Base64-decoded key and the same fixed
                // IV used for decryption, and returns the result as Base64.
                Encoding encoding = System.Text.Encoding.UTF8;
                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] detext = encoding.GetBytes(str);
                byte[] entext = Des3EncodeCBC(key, iv, detext);
                return Convert.ToBase64String(entext);
            }
            catch (Exception ex)
            {
                // On any failure the plaintext input is returned unchanged.
                return str;
            }
        }

        /// <summary>
        /// Des3加密
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="skey"></param>
        /// <returns></returns>
        public static bool EncodeCBCFile(string filepath, string skey)
        {
            // Reads the whole file, truncates it, and writes the Triple DES ciphertext in its
            // place, using the same key form and fixed IV as DecodeCBCFile.
            try
            {
                FileStream fsInput = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
                byte[] data = new byte[fsInput.Length];

                fsInput.Read(data, 0, data.Length);
                fsInput.Close();
                
                FileStream fsOutput = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                byte[] temp = Des3EncodeCBC(key, iv, data);
                fsOutput.Write(temp, 0, temp.Length);
                fsOutput.Close();

                return true;
            }
            catch(Exception ex)
            {
                // Any exception gives false; EncryptTssbZipFile turns that into an error for its
                // caller.
                return false;
            }
        }
    }
}
