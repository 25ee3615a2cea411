/*
 * Builds export tax refund declaration files as nested XML and reads named tables back out of
 * declaration and feedback files. CreateMtsTssbXML and CreateMdtTssbXML take the first row of the
 * DataSet's first table as company header data. Each then calls its matching Create…YwxxXML to
 * turn the detail tables into an inner XML string. That string is stored, as is or after
 * Server.EncryptGZIPData, as the text of an outer ywxx element, and the outer document is saved
 * under a name built from the header. Both layers start from CreateTssbXMLHeader and add fields
 * through AppendXmlNode. On the reading side, ReadTssbXMLDataTable maps a TssbTableName to a row
 * element name and loads it with DataSet.ReadXml, unpacking the ywxx text when needed, and
 * ReadTssbFkXMLDataTable uses it to merge rows from every file named in a feedback list.
 */
using System;
using System.Linq;
using System.Data;
using System.Web;
using Belsadex.Common;
using System.Xml;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 报文类
    /// </summary>
    public class OfflineTssb
    {
        #region 枚举类型变量
        /// <summary>
        /// 报文表代码
        /// </summary>
        public enum TssbTableName
        {
            /// <summary>
            /// The switch in ReadTssbXMLDataTable turns each member into the repeated row element
            /// name whose table it returns. A member added without a case falls to that switch's
            /// default branch, which builds cktsSb{member name}Gridlb.
            /// </summary>
            Cpinfo,
            MtsDeclaration,
            MtsRefundPlan,
            MtsCustomsNotice,
            MtsExportReview,
            MtsDomesticReview,
            MtsServiceExport,
            MtsAdjustmentDeclaration,
            DbDeclaration,
            DbCustomsNotice,
            DbExportGoodsReview,
            DbExportGoodsDomesticReview,
            MdtDeclarationSummary,
            MdtDeclaration,
            MdtExportReview,
            MdtDomesticReview,
            MdtCustomsNotice,
            FkHead,
            FeedbackList,
            FkShyd,
            FeedbackReportDetail,
            FeedbackInvoice,
            FeedbackElectronicAddress
        }

        /// <summary>
        /// 创建报文XML头部，并返回相关报文信息
        /// </summary>
        private static XmlDocument CreateTssbXMLHeader(string xsiType, string xsdName)
        {
            //创建XML文档
            XmlDocument doc = new XmlDocument();

            //在xml文档中添加声明节点
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            //添加根节点
            XmlElement xmlRoot = doc.CreateElement("taxML");
            // xsi:type and xsi:schemaLocation are created in the XML Schema instance namespace so
            // they serialize with the xsi prefix. xsiType names the message kind; callers pass
            // ".xsd" as xsdName for inner messages and an empty string for the outer wrapper.
            XmlAttribute xmlAttr = doc.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            xmlAttr.Value = xsiType;
            xmlRoot.Attributes.Append(xmlAttr);
            // bbh, xmlbh and xmlmc get the literal text String in every message, never values from
            // data.
            xmlRoot.SetAttribute("bbh", "String");
            xmlRoot.SetAttribute("xmlbh", "String");
            xmlRoot.SetAttribute("xmlmc", "String");
            XmlAttribute attrXSD = doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            attrXSD.Value = xsdName;
            xmlRoot.Attributes.Append(attrXSD);
            // The default namespace is added as an ordinary attribute, so in the DOM the root and
            // every child later made with CreateElement(name) stay in no namespace. That is why
            // callers can find the root with SelectSingleNode("taxML") without a namespace
            // manager.
            xmlRoot.SetAttribute("xmlns", "http://www.chinatax.gov.cn/dataspec/");
            // The declaration was appended first, so the serialized text starts with it and taxML
            // is the document's only element.
            doc.AppendChild(xmlRoot);
            return doc;
        }
        #endregion

        #region "内部函数，添加节点"
        /// <summary>
        /// Creates an element named name in document and sets its text only when value is non-null.
        /// It then appends the element as parentNode's last child, so the order of calls fixes the
        /// order of fields in the message. Passing null gives an element with no text node, used
        /// for header fields such as tsswjgDm and sbpc.
        /// </summary>
        private static void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            XmlElement node = document.CreateElement(name);
            if (value != null) node.InnerText = value;
            parentNode.AppendChild(node);
        }
        #endregion

        #region "外贸企业生成报文相关"
        /// <summary>
        /// 生成外贸企业退税申报业务报文XML
        /// </summary>
        /// <param name="data">存放表数据</param>
        /// <returns>返回报文XML字符串</returns>
        public static string CreateMtsYwxxXML(DataSet data)
        {
            // pageCount is recomputed for each data grid. pageSize caps the rows placed in one
            // grid element, so a larger table produces several sibling grid elements with the same
            // name.
            int pageCount = 0;
            int pageSize = 10000;
            // DataSet table indexes: table 1 feeds cktsSbMtsTsjhGrid, table 2 feeds
            // cktsSbMtsTssbGrid and table 3 feeds cktsSbMtsCkshGrid. Table 0 is the header row
            // read by CreateMtsTssbXML and is not used here.
            int preTssb = 2;
            int preTsjh = 1;
            int preCksh = 3;

            // xmlTable and xmlRow are reused for every grid. Each assignment creates a new
            // element, so grids already attached to xmlData are not touched.
            XmlElement xmlTable, xmlRow;
            // The inner root gets xsi:type cktsSbMtsTssbYwbw. Every grid is collected under one
            // cktsSbMtsTssbGridVO element, which is attached to taxML only at the end.
            XmlDocument document = CreateTssbXMLHeader("cktsSbMtsTssbYwbw", ".xsd");
            XmlNode taxML = document.SelectSingleNode("taxML");
            XmlElement xmlData = document.CreateElement("cktsSbMtsTssbGridVO");

            //退税进货节点
            if ((data == null) || (data.Tables.Count == 0) || (data.Tables[preTsjh].Rows.Count == 0))
            {
                // With no DataSet, no tables or an empty table 1, one grid holding a single empty
                // row element is written, so the grid is present even without data.
                xmlTable = document.CreateElement("cktsSbMtsTsjhGrid");
                xmlRow = document.CreateElement("cktsSbMtsTsjhGridlb");
                xmlTable.AppendChild(xmlRow);
                xmlData.AppendChild(xmlTable);
            }
            else
            {
                //分页处理
                if (data.Tables[preTsjh].Rows.Count % pageSize == 0)
                    pageCount = data.Tables[preTsjh].Rows.Count / pageSize;
                else
                    pageCount = data.Tables[preTsjh].Rows.Count / pageSize + 1;
                // pageCount now holds the row count divided by pageSize, rounded up. For 25000
                // rows, 25000 / 10000 = 2 with remainder 5000, so there are 3 pages; 20000 rows
                // give exactly 2.
                if (pageCount == 0) pageCount = 1;
                // Each page becomes its own cktsSbMtsTsjhGrid element, appended in page order.
                for (int i = 0; i < pageCount; i++)
                {
                    xmlTable = document.CreateElement("cktsSbMtsTsjhGrid");
                    // j walks the page's slice from i*pageSize up to (i+1)*pageSize. The break
                    // below ends the last, partial page at the final row; for 25000 rows the third
                    // page covers rows 20000 to 24999.
                    for (int j = i * pageSize; j < (i + 1) * pageSize; j++)
                    {
                        if (j >= data.Tables[preTsjh].Rows.Count) break;
                        DataRow dr = data.Tables[preTsjh].Rows[j];
                        xmlRow = document.CreateElement("cktsSbMtsTsjhGridlb");

                        // Numeric and date columns go through Convert. Columns read with a
                        // (string) cast must hold strings, because a DBNull or other type throws
                        // InvalidCastException and ends the whole build, since this method catches
                        // nothing.
                        AppendXmlNode(document, xmlRow, "sl", Convert.ToString(dr["qnt"]));
                        AppendXmlNode(document, xmlRow, "jsje", Convert.ToString(dr["amt"]));
                        AppendXmlNode(document, xmlRow, "sbhgspmc", (string)dr["cmname"]);
                        AppendXmlNode(document, xmlRow, "zssl", Convert.ToString(dr["zsl"]));
                        AppendXmlNode(document, xmlRow, "tsl", Convert.ToString(dr["tsl"]));
                        // sb_no must be a numeric string. It is parsed and zero-padded to eight
                        // digits, so "123" becomes "00000123"; a non-numeric value throws
                        // FormatException.
                        AppendXmlNode(document, xmlRow, "sbxh", int.Parse((string)dr["sb_no"]).ToString("00000000"));
                        AppendXmlNode(document, xmlRow, "glh", (string)dr["ldlp_no"]);
                        AppendXmlNode(document, xmlRow, "sz", (string)dr["sz"]);
                        AppendXmlNode(document, xmlRow, "jhpzh", (string)dr["zyfp_no"]);
                        // Dates are written as yyyy-MM-dd whatever type kpdate holds.
                        // Convert.ToDateTime accepts a DateTime or a parseable string and throws
                        // on DBNull.
                        AppendXmlNode(document, xmlRow, "kprq", Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd"));
                        AppendXmlNode(document, xmlRow, "ckspDm", (string)dr["cmcode"]);
                        AppendXmlNode(document, xmlRow, "hgjldwmc", (string)dr["cmunit"]);
                        AppendXmlNode(document, xmlRow, "tse", Convert.ToString(dr["ts_amt"]));
                        AppendXmlNode(document, xmlRow, "bz", (string)dr["note"]);
                        AppendXmlNode(document, xmlRow, "ghfnsrsbh1", (string)dr["ghfns_no"]);
                        AppendXmlNode(document, xmlRow, "zysph", (string)dr["zysp_no"]);
                        AppendXmlNode(document, xmlRow, "cktmspzlxDm", (string)dr["pzzl_dm"]);

                        xmlTable.AppendChild(xmlRow);
                    }
                    // A page's grid is appended after all of its rows, so grids appear in row
                    // order inside cktsSbMtsTssbGridVO.
                    xmlData.AppendChild(xmlTable);
                }
            }

            //退税申报节点
            if ((data == null) || (data.Tables.Count == 0) || (data.Tables[preTssb].Rows.Count == 0))
            {
                // Same fallback as the first grid: missing data or an empty table 2 gives one grid
                // with one empty row.
                xmlTable = document.CreateElement("cktsSbMtsTssbGrid");
                xmlRow = document.CreateElement("cktsSbMtsTssbGridlb");
                xmlTable.AppendChild(xmlRow);
                xmlData.AppendChild(xmlTable);
            }
            else
            {
                //分页处理
                if (data.Tables[preTssb].Rows.Count % pageSize == 0)
                    pageCount = data.Tables[preTssb].Rows.Count / pageSize;
                else
                    pageCount = data.Tables[preTssb].Rows.Count / pageSize + 1;
                if (pageCount == 0) pageCount = 1;
                for (int i = 0; i < pageCount; i++)
                {
                    xmlTable = document.CreateElement("cktsSbMtsTssbGrid");
                    for (int j = i * pageSize; j < (i + 1) * pageSize; j++)
                    {
                        if (j >= data.Tables[preTssb].Rows.Count) break;
                        DataRow dr = data.Tables[preTssb].Rows[j];
                        xmlRow = document.CreateElement("cktsSbMtsTssbGridlb");

                        AppendXmlNode(document, xmlRow, "sbxh", int.Parse((string)dr["sb_no"]).ToString("00000000"));
                        AppendXmlNode(document, xmlRow, "glh", (string)dr["ldlp_no"]);
                        AppendXmlNode(document, xmlRow, "ckfph", (string)dr["inv_no"]);
                        // When dlzm_no is non-empty, ckbgdh is written empty and the number goes
                        // to dlzmh instead. bgd_no is used only when dlzm_no is an empty string.
                        if (((string)dr["dlzm_no"]) != "")
                            AppendXmlNode(document, xmlRow, "ckbgdh", "");
                        else
                            AppendXmlNode(document, xmlRow, "ckbgdh", (string)dr["bgd_no"]);
                        AppendXmlNode(document, xmlRow, "dlzmh", (string)dr["dlzm_no"]);
                        AppendXmlNode(document, xmlRow, "ckrq1", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                        AppendXmlNode(document, xmlRow, "ckspDm", (string)dr["cmcode"]);
                        AppendXmlNode(document, xmlRow, "sbhgspmc", (string)dr["cmname"]);
                        AppendXmlNode(document, xmlRow, "hgjldwmc", (string)dr["cmunit"]);
                        AppendXmlNode(document, xmlRow, "cksl", Convert.ToString(dr["qnt"]));
                        // Amounts are written through Convert.ToString, so their text follows the
                        // current culture's number format.
                        AppendXmlNode(document, xmlRow, "mylaj", Convert.ToString(dr["usd_amt"]));
                        AppendXmlNode(document, xmlRow, "ckjhje", Convert.ToString(dr["ckjh_amt"]));
                        AppendXmlNode(document, xmlRow, "sbspDm", (string)dr["sbcmcode"]);
                        AppendXmlNode(document, xmlRow, "sbspmc", (string)dr["sbcmname"]);
                        AppendXmlNode(document, xmlRow, "bz", (string)dr["note"]);

                        // KJ entries are stripped from the code list and 跨境贸易 entries from the
                        // name list. ",KJ" is removed first, then "KJ,", then a bare "KJ", so the
                        // rest of the list keeps single commas. For example, "01,KJ,02" becomes
                        // "01,02", "KJ,03" becomes "03" and "KJ" becomes empty.
                        string ywlxdm = "";
                        string ywlx = "";
                        ywlxdm = (string)dr["ywlxcode"];
                        ywlxdm = ywlxdm.Replace(",KJ", "");
                        ywlxdm = ywlxdm.Replace("KJ,", "");
                        ywlxdm = ywlxdm.Replace("KJ", "");
                        ywlx = (string)dr["ywlx"];
                        ywlx = ywlx.Replace(",跨境贸易", "");
                        ywlx = ywlx.Replace("跨境贸易,", "");
                        ywlx = ywlx.Replace("跨境贸易", "");
                        AppendXmlNode(document, xmlRow, "cktmsywlxdmjh", ywlxdm);
                        AppendXmlNode(document, xmlRow, "cktmsywlxmcjh", ywlx);
                        // gnqyfsDm and hgzsrzqylxDm are written with empty text in every
                        // declaration row.
                        AppendXmlNode(document, xmlRow, "gnqyfsDm", "");
                        AppendXmlNode(document, xmlRow, "hgzsrzqylxDm", "");

                        xmlTable.AppendChild(xmlRow);
                    }
                    xmlData.AppendChild(xmlTable);
                }
            }

            //出口收汇节点
            if ((data == null) || (data.Tables.Count == 0) || (data.Tables[preCksh].Rows.Count == 0))
            {
                // Same fallback for table 3: missing data or no rows gives one grid with one empty
                // row.
                xmlTable = document.CreateElement("cktsSbMtsCkshGrid");
                xmlRow = document.CreateElement("cktsSbMtsCkshGridlb");
                xmlTable.AppendChild(xmlRow);
                xmlData.AppendChild(xmlTable);
            }
            else
            {
                //分页处理
                if (data.Tables[preCksh].Rows.Count % pageSize == 0)
                    pageCount = data.Tables[preCksh].Rows.Count / pageSize;
                else
                    pageCount = data.Tables[preCksh].Rows.Count / pageSize + 1;
                if (pageCount == 0) pageCount = 1;
                for (int i = 0; i < pageCount; i++)
                {
                    xmlTable = document.CreateElement("cktsSbMtsCkshGrid");
                    for (int j = i * pageSize; j < (i + 1) * pageSize; j++)
                    {
                        if (j >= data.Tables[preCksh].Rows.Count) break;
                        DataRow dr = data.Tables[preCksh].Rows[j];
                        xmlRow = document.CreateElement("cktsSbMtsCkshGridlb");

                        AppendXmlNode(document, xmlRow, "sbxh", int.Parse((string)dr["sb_no"]).ToString("00000000"));
                        AppendXmlNode(document, xmlRow, "ckbgdh", (string)dr["bgd_no"]);
                        AppendXmlNode(document, xmlRow, "ckfph", (string)dr["inv_no"]);
                        // jxs_date, sh_date and tbrq all go through Convert.ToDateTime and are
                        // written as yyyy-MM-dd; a DBNull in any of them throws
                        // InvalidCastException.
                        AppendXmlNode(document, xmlRow, "jckxszrq", Convert.ToDateTime(dr["jxs_date"]).ToString("yyyy-MM-dd"));
                        AppendXmlNode(document, xmlRow, "cjhbzmDm", (string)dr["bicode"]);
                        AppendXmlNode(document, xmlRow, "cjzj", Convert.ToString(dr["yb_amt"]));
                        AppendXmlNode(document, xmlRow, "ckxsermb", Convert.ToString(dr["rmb_amt"]));
                        AppendXmlNode(document, xmlRow, "pzhm2", (string)dr["srpz_no"]);
                        AppendXmlNode(document, xmlRow, "ckshrq", Convert.ToDateTime(dr["sh_date"]).ToString("yyyy-MM-dd"));
                        AppendXmlNode(document, xmlRow, "jhfsDm", (string)dr["jhfscode"]);
                        AppendXmlNode(document, xmlRow, "jrjgdm", (string)dr["bkcode"]);
                        AppendXmlNode(document, xmlRow, "yhywbh", (string)dr["busicode"]);
                        AppendXmlNode(document, xmlRow, "ckshhbzmDm", (string)dr["sh_bicode"]);
                        AppendXmlNode(document, xmlRow, "ckshje", Convert.ToString(dr["sh_yb_amt"]));
                        AppendXmlNode(document, xmlRow, "ckshjermb", Convert.ToString(dr["sh_rmb_amt"]));
                        AppendXmlNode(document, xmlRow, "fhr", (string)dr["fh_user"]);
                        AppendXmlNode(document, xmlRow, "fhgjdq", (string)dr["fh_addr"]);
                        AppendXmlNode(document, xmlRow, "fjksfhYy", (string)dr["fjksfh_yy"]);
                        AppendXmlNode(document, xmlRow, "fjkgjdqfhyy", (string)dr["fjkdfh_yy"]);
                        AppendXmlNode(document, xmlRow, "bz", (string)dr["note"]);
                        AppendXmlNode(document, xmlRow, "tbrq1", Convert.ToDateTime(dr["tbrq"]).ToString("yyyy-MM-dd"));

                        xmlTable.AppendChild(xmlRow);
                    }
                    xmlData.AppendChild(xmlTable);
                }
            }

            //添加空节点: 商品调整
            xmlTable = document.CreateElement("cktsSbMtsHgsptzGrid");
            // No DataSet table feeds this grid or the three after it. Each is written with exactly
            // one empty row, and the element names and their order are fixed here.
            xmlRow = document.CreateElement("cktsSbMtsHgsptzGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMtsBnshGrid");
            xmlRow = document.CreateElement("cktsSbMtsBnshGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMtsYsfwckGrid");
            xmlRow = document.CreateElement("cktsSbMtsYsfwckGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMtsTzsbGrid");
            xmlRow = document.CreateElement("cktsSbMtsTzsbGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            // The grid container joins the root only after every grid is built. OuterXml on the
            // document returns the whole inner message, including its XML declaration.
            taxML.AppendChild(xmlData);
            return document.OuterXml;
        }
        /// <summary>
        /// 创建外贸企业退税申报文件
        /// </summary>
        /// <param name="path">报文存放的物理路径</param>
        /// <param name="data">数据</param>
        public static string CreateMtsTssbXML(string path, DataSet data, string publicKey)
        {
            // Table 0, row 0 supplies every header value. An empty table 0 throws
            // IndexOutOfRangeException before any file is written.
            DataRow dr = data.Tables[0].Rows[0];

            //报文路径
            if (!path.EndsWith("\\")) path += "\\";

            string fileName, cpcode, ssq, sbpc;
            cpcode = ssq = sbpc = "";
            cpcode = (string)dr["cpcode"];
            ssq = (string)dr["sb_ym"];
            sbpc = int.Parse((string)dr["sb_pc"]).ToString("000");
            // sb_pc is parsed and padded to three digits, so "5" becomes "005". The file name is
            // then path plus {cpcode}_{sb_ym}_005_wmsb.xml, after a backslash has been added to
            // path if it lacked one.
            fileName = path + string.Format("{0}_{1}_{2}_wmsb.xml", cpcode, ssq, sbpc);

            // The outer wrapper uses xsi:type cktsSbsjscQqYwbw with an empty schemaLocation. It
            // holds cpinfo, ywxx and expand in that order.
            XmlDocument document = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode taxML = document.SelectSingleNode("taxML");

            XmlElement xmlCpinfo = document.CreateElement("cpinfo");
            XmlElement xmlYwxx = document.CreateElement("ywxx");
            XmlElement xmlExpand = document.CreateElement("expand");

            // tsswjgDm is written with no text, and nsrsbh and shxydm both take shxy_no. ssq and
            // sbpc reuse the values put into the file name, so the name and the header agree.
            AppendXmlNode(document, xmlCpinfo, "tsswjgDm", null);
            AppendXmlNode(document, xmlCpinfo, "nsrmc", (string)dr["cpname"]);
            AppendXmlNode(document, xmlCpinfo, "hgqyDm", (string)dr["cpcode"]);
            AppendXmlNode(document, xmlCpinfo, "nsrsbh", (string)dr["shxy_no"]);
            AppendXmlNode(document, xmlCpinfo, "shxydm", (string)dr["shxy_no"]);
            AppendXmlNode(document, xmlCpinfo, "sbVersion", (string)dr["sb_version"]);
            AppendXmlNode(document, xmlCpinfo, "shVersion", (string)dr["sh_version"]);
            AppendXmlNode(document, xmlCpinfo, "ssq", ssq);         //税款属期
            AppendXmlNode(document, xmlCpinfo, "sbpc", sbpc);       //申报批次
            AppendXmlNode(document, xmlCpinfo, "cmVersion", (string)dr["cm_version"]);  //商品版本


            // The inner message becomes the text of ywxx, so its markup is escaped when written
            // rather than nested as elements. With a publicKey other than "", the string returned
            // by Server.EncryptGZIPData for the message and key is stored instead.
            if (publicKey == "")
                xmlYwxx.InnerText = CreateMtsYwxxXML(data);
            else
                xmlYwxx.InnerText = Server.EncryptGZIPData(CreateMtsYwxxXML(data), publicKey);


            // ywxx already holds its text when the three children are appended in cpinfo, ywxx,
            // expand order; expand stays empty.
            taxML.AppendChild(xmlCpinfo);
            taxML.AppendChild(xmlYwxx);
            taxML.AppendChild(xmlExpand);

            // XmlDocument.Save creates the file or overwrites one with the same name, and the full
            // path is returned.
            document.Save(fileName);
            return fileName;
        }
        #endregion

        #region "免抵退生成报文相关"
        /// <summary>
        /// 生成免抵退申报业务报文XML
        /// </summary>
        /// <param name="data">存放表数据</param>
        /// <returns>返回报文XML字符串</returns>
        public static string CreateMdtYwxxXML(DataSet data)
        {
            int pageCount = 0;
            int pageSize = 10000;
            // Only table 1 feeds a data grid in this message. Table 0 is the header row read by
            // CreateMdtTssbXML.
            int preSbhz = 1;

            XmlElement xmlTable, xmlRow;
            // The inner root gets xsi:type cktsSbMdtTssbYwbw, and every grid is collected under
            // cktsSbMdtTssbGridVO.
            XmlDocument document = CreateTssbXMLHeader("cktsSbMdtTssbYwbw", ".xsd");
            XmlNode taxML = document.SelectSingleNode("taxML");
            XmlElement xmlData = document.CreateElement("cktsSbMdtTssbGridVO");

            //免抵退申报节点
            if ((data == null) || (data.Tables.Count == 0) || (data.Tables[preSbhz].Rows.Count == 0))
            {
                // Missing data or an empty table 1 gives one cktsSbMdtTssbGrid holding a single
                // empty row.
                xmlTable = document.CreateElement("cktsSbMdtTssbGrid");
                xmlRow = document.CreateElement("cktsSbMdtTssbGridlb");
                xmlTable.AppendChild(xmlRow);
                xmlData.AppendChild(xmlTable);
            }
            else
            {
                //分页处理
                if (data.Tables[preSbhz].Rows.Count % pageSize == 0)
                    pageCount = data.Tables[preSbhz].Rows.Count / pageSize;
                else
                    pageCount = data.Tables[preSbhz].Rows.Count / pageSize + 1;
                // Paging works as in CreateMtsYwxxXML: at most 10000 rows per cktsSbMdtTssbGrid
                // element, with the page count rounded up.
                if (pageCount == 0) pageCount = 1;
                for (int i = 0; i < pageCount; i++)
                {
                    xmlTable = document.CreateElement("cktsSbMdtTssbGrid");
                    for (int j = i * pageSize; j < (i + 1) * pageSize; j++)
                    {
                        if (j >= data.Tables[preSbhz].Rows.Count) break;
                        DataRow dr = data.Tables[preSbhz].Rows[j];
                        xmlRow = document.CreateElement("cktsSbMdtTssbGridlb");

                        // sb_no must parse as an integer and is padded to eight digits, so "42"
                        // becomes "00000042".
                        AppendXmlNode(document, xmlRow, "sbxh", int.Parse((string)dr["sb_no"]).ToString("00000000"));
                        AppendXmlNode(document, xmlRow, "ckfph", (string)dr["inv_no"]);
                        // When dlzm_no is non-empty, ckbgdh is left empty and the number is
                        // written to dlckhwzmhm; otherwise ckbgdh takes bgd_no.
                        if (((string)dr["dlzm_no"]) != "")
                            AppendXmlNode(document, xmlRow, "ckbgdh", "");
                        else
                            AppendXmlNode(document, xmlRow, "ckbgdh", (string)dr["bgd_no"]);
                        AppendXmlNode(document, xmlRow, "ckrq1", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                        AppendXmlNode(document, xmlRow, "dlckhwzmhm", (string)dr["dlzm_no"]);
                        AppendXmlNode(document, xmlRow, "ckspDm", (string)dr["cmcode"]);
                        AppendXmlNode(document, xmlRow, "hgjldwmc", (string)dr["cmunit"]);
                        AppendXmlNode(document, xmlRow, "cksl", Convert.ToString(dr["qnt"]));
                        AppendXmlNode(document, xmlRow, "mylaj", Convert.ToString(dr["usd_amt"]));
                        AppendXmlNode(document, xmlRow, "rmblaj", Convert.ToString(dr["rmb_amt"]));
                        // Rates and computed tax amounts are copied from the row through
                        // Convert.ToString; nothing is calculated here.
                        AppendXmlNode(document, xmlRow, "zssl", Convert.ToString(dr["zssl"]));
                        AppendXmlNode(document, xmlRow, "tsl", Convert.ToString(dr["tsl"]));
                        AppendXmlNode(document, xmlRow, "tzhjhfpl", Convert.ToString(dr["tzhjhfpl"]));
                        AppendXmlNode(document, xmlRow, "jljgbsjkljzcjsjg", Convert.ToString(dr["jljgbsjkljzcjsjg"]));
                        AppendXmlNode(document, xmlRow, "gngjmsycljg", Convert.ToString(dr["gngjmsycljg"]));
                        AppendXmlNode(document, xmlRow, "mdtsbdmzhdkse", Convert.ToString(dr["mdtsbdmzhdkse"]));
                        AppendXmlNode(document, xmlRow, "mdtse", Convert.ToString(dr["mdtse"]));
                        // jljgszch takes its value from hgdjc_no. Further down, mdtsny comes from
                        // the row's own sb_ym, not the header row's.
                        AppendXmlNode(document, xmlRow, "jljgszch", (string)dr["hgdjc_no"]);
                        AppendXmlNode(document, xmlRow, "ckhth", (string)dr["ckhth"]);
                        AppendXmlNode(document, xmlRow, "bz", (string)dr["note"]);
                        AppendXmlNode(document, xmlRow, "cjhbzmDm", (string)dr["bicode"]);
                        AppendXmlNode(document, xmlRow, "cjzj", Convert.ToString(dr["yb_amt"]));
                        AppendXmlNode(document, xmlRow, "cjhbhl", Convert.ToString(dr["yb_hl"]));
                        AppendXmlNode(document, xmlRow, "myhl", Convert.ToString(dr["usd_hl"]));

                        string ywlxdm = "";
                        string ywlx = "";
                        // Same stripping as the Mts declaration grid: ",KJ", then "KJ,", then "KJ"
                        // are removed, so "KJ,01" becomes "01".
                        ywlxdm = (string)dr["ywlxcode"];
                        ywlxdm = ywlxdm.Replace(",KJ", "");
                        ywlxdm = ywlxdm.Replace("KJ,", "");
                        ywlxdm = ywlxdm.Replace("KJ", "");
                        ywlx = (string)dr["ywlx"];
                        ywlx = ywlx.Replace(",跨境贸易", "");
                        ywlx = ywlx.Replace("跨境贸易,", "");
                        ywlx = ywlx.Replace("跨境贸易", "");
                        AppendXmlNode(document, xmlRow, "cktmsywlxdmjh", ywlxdm);
                        AppendXmlNode(document, xmlRow, "cktmsywlxmcjh", ywlx);

                        AppendXmlNode(document, xmlRow, "sbhgspmc", (string)dr["cmname"]);
                        AppendXmlNode(document, xmlRow, "mdtsny", (string)dr["sb_ym"]);
                        AppendXmlNode(document, xmlRow, "sbspDm", (string)dr["sbcmcode"]);
                        AppendXmlNode(document, xmlRow, "sbspmc", (string)dr["sbcmname"]);
                        AppendXmlNode(document, xmlRow, "gnqyfsDm", "");
                        AppendXmlNode(document, xmlRow, "hgzsrzqylxDm", "");

                        xmlTable.AppendChild(xmlRow);
                    }
                    xmlData.AppendChild(xmlTable);
                }
            }

            //添加空节点: 商品调整
            xmlTable = document.CreateElement("cktsSbMdtHgsptzGrid");
            // This grid and the eleven after it are written with one empty row each, and none is
            // fed from the DataSet.
            xmlRow = document.CreateElement("cktsSbMdtHgsptzGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点: 出口收汇
            xmlTable = document.CreateElement("cktsSbMdtCkshGrid");
            xmlRow = document.CreateElement("cktsSbMdtCkshGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtBnshGrid");
            xmlRow = document.CreateElement("cktsSbMdtBnshGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtCysmGrid");
            xmlRow = document.CreateElement("cktsSbMdtCysmGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtStzcqdGrid");
            xmlRow = document.CreateElement("cktsSbMdtStzcqdGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtXthhGrid");
            xmlRow = document.CreateElement("cktsSbMdtXthhGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtGjysGrid");
            xmlRow = document.CreateElement("cktsSbMdtGjysGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtHkysQsGrid");
            xmlRow = document.CreateElement("cktsSbMdtHkysQsGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtKyhjGrid");
            xmlRow = document.CreateElement("cktsSbMdtKyhjGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtTlhyGrid");
            xmlRow = document.CreateElement("cktsSbMdtTlhyGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtYfsjGrid");
            xmlRow = document.CreateElement("cktsSbMdtYfsjGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //添加空节点
            xmlTable = document.CreateElement("cktsSbMdtSyykGrid");
            xmlRow = document.CreateElement("cktsSbMdtSyykGridlb");
            xmlTable.AppendChild(xmlRow);
            xmlData.AppendChild(xmlTable);

            //汇总数据
            XmlElement xmlHzData = document.CreateElement("cktsSbMdtSbhzGrid");
            // The summary grid has exactly one row, and every field is the literal "0"; nothing is
            // totalled from the detail rows.
            XmlElement xmlHz = document.CreateElement("cktsSbMdtSbhzGridlb");
            AppendXmlNode(document, xmlHz, "ckxsemy", "0");
            AppendXmlNode(document, xmlHz, "ckhwxsemy", "0");
            AppendXmlNode(document, xmlHz, "ysfwxsemy", "0");
            AppendXmlNode(document, xmlHz, "ckxsermb", "0");
            AppendXmlNode(document, xmlHz, "mdtsbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "ckhwbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "ysfwbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "jljghxytzbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "mdtsbdmzhdksehj", "0");
            AppendXmlNode(document, xmlHz, "mdtse", "0");
            AppendXmlNode(document, xmlHz, "ckhwmdtse", "0");
            AppendXmlNode(document, xmlHz, "ysfwmdtse", "0");
            AppendXmlNode(document, xmlHz, "sqjzmdtse", "0");
            AppendXmlNode(document, xmlHz, "jljghxytzmdtse", "0");
            AppendXmlNode(document, xmlHz, "mdtsehj", "0");
            AppendXmlNode(document, xmlHz, "jzxqmdtse", "0");
            AppendXmlNode(document, xmlHz, "zzsnssbbqmldse", "0");
            AppendXmlNode(document, xmlHz, "ytse1", "0");
            AppendXmlNode(document, xmlHz, "mdse", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtckxsemy", "0");
            AppendXmlNode(document, xmlHz, "bnljckhwxsemy", "0");
            AppendXmlNode(document, xmlHz, "bnljysfwxsemy", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtckxsermb", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtsbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "bnljckhwbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "bnljysfwbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "bnljjljghxytzbdmzhdkse", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtsbdmzhdksehj", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtse", "0");
            AppendXmlNode(document, xmlHz, "bnljckhwmdtse", "0");
            AppendXmlNode(document, xmlHz, "bnljysfwmdtse", "0");
            AppendXmlNode(document, xmlHz, "bnljjljghxytzmdtse", "0");
            AppendXmlNode(document, xmlHz, "bnljmdtsehj", "0");
            AppendXmlNode(document, xmlHz, "bnljytse", "0");
            AppendXmlNode(document, xmlHz, "bnljmdse", "0");
            AppendXmlNode(document, xmlHz, "bdmzdkseynsbce", "0");
            AppendXmlNode(document, xmlHz, "ytzbdmzhdkseyzzsnssbbce", "0");
            xmlHzData.AppendChild(xmlHz);
            xmlData.AppendChild(xmlHzData);

            // xmlData is attached last, and the inner message is returned with its declaration.
            taxML.AppendChild(xmlData);
            return document.OuterXml;
        }
        /// <summary>
        /// 创建免抵退申报文件
        /// </summary>
        /// <param name="path">报文存放的物理路径</param>
        /// <param name="data">数据</param>
        public static string CreateMdtTssbXML(string path, DataSet data, string publicKey)
        {
            // Header values come from table 0, row 0, and an empty table 0 throws before any file
            // is written.
            DataRow dr = data.Tables[0].Rows[0];

            //报文路径
            if (!path.EndsWith("\\")) path += "\\";

            string fileName, cpcode, ssq, sbpc;
            cpcode = ssq = sbpc = "";
            cpcode = (string)dr["cpcode"];
            ssq = (string)dr["sb_ym"];
            sbpc = "";
            // The name has no batch part, being path plus {cpcode}_{sb_ym}_scsb.xml. A second save
            // for the same company and period therefore overwrites the earlier file.
            fileName = path + string.Format("{0}_{1}_scsb.xml"  , cpcode, ssq);

            XmlDocument document = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode taxML = document.SelectSingleNode("taxML");

            XmlElement xmlCpinfo = document.CreateElement("cpinfo");
            XmlElement xmlYwxx = document.CreateElement("ywxx");
            XmlElement xmlExpand = document.CreateElement("expand");

            AppendXmlNode(document, xmlCpinfo, "tsswjgDm", null);           //税务机关代码
            AppendXmlNode(document, xmlCpinfo, "nsrmc", (string)dr["cpname"]);             //纳税人名称
            AppendXmlNode(document, xmlCpinfo, "hgqyDm", (string)dr["cpcode"]);             //海关企业代码
            AppendXmlNode(document, xmlCpinfo, "nsrsbh", (string)dr["shxy_no"]);            //纳税人识别号
            AppendXmlNode(document, xmlCpinfo, "shxydm", (string)dr["shxy_no"]);            //纳税人识别号
            AppendXmlNode(document, xmlCpinfo, "sbVersion", (string)dr["sb_version"]);     //申报版本
            AppendXmlNode(document, xmlCpinfo, "shVersion", (string)dr["sh_version"]);     //审核版本
            AppendXmlNode(document, xmlCpinfo, "ssq", ssq);                                 //税款属期
            AppendXmlNode(document, xmlCpinfo, "sbpc", null);       //申报批次
            AppendXmlNode(document, xmlCpinfo, "cmVersion", (string)dr["cm_version"]);  //商品版本

            // The inner message is stored in ywxx either as plain text or as the output of
            // Server.EncryptGZIPData, as in CreateMtsTssbXML.
            if (publicKey == "")
                xmlYwxx.InnerText = CreateMdtYwxxXML(data);
            else
                xmlYwxx.InnerText = Server.EncryptGZIPData(CreateMdtYwxxXML(data), publicKey);

            taxML.AppendChild(xmlCpinfo);
            taxML.AppendChild(xmlYwxx);
            taxML.AppendChild(xmlExpand);

            // Save overwrites an existing file of the same name, and the path is returned.
            document.Save(fileName);
            return fileName;
        }
        #endregion

        #region 读取申报反馈报文的通用函数
        /// <summary>
        /// Returns a copy of the table that DataSet.ReadXml infers for the requested row element,
        /// looking first at the file's own tables and then inside the root's ywxx text. Any
        /// failure, such as a missing file, malformed XML or an absent table, ends in null.
        /// </summary>
        public static DataTable ReadTssbXMLDataTable(string fileName, TssbTableName tssbTableName)
        {
            DataSet ds = new DataSet();
            string tableName = "";
            // Every named member has a case. The default is reached only by an integer cast to the
            // enum with no named member, for example (TssbTableName)99 gives cktsSb99Gridlb.
            switch (tssbTableName)
            {
                case TssbTableName.Cpinfo:
                    tableName = "cpinfo";
                    break;
                case TssbTableName.MtsDeclaration:
                    tableName = "cktsSbMtsTssbGridlb";
                    break;
                case TssbTableName.MtsRefundPlan:
                    tableName = "cktsSbMtsTsjhGridlb";
                    break;
                case TssbTableName.MtsCustomsNotice:
                    tableName = "cktsSbMtsHgsptzGridlb";
                    break;
                case TssbTableName.MtsExportReview:
                    tableName = "cktsSbMtsCkshGridlb";
                    break;
                case TssbTableName.MtsDomesticReview:
                    tableName = "cktsSbMtsBnshGridlb";
                    break;
                case TssbTableName.MtsServiceExport:
                    tableName = "cktsSbMtsYsfwckGridlb";
                    break;
                case TssbTableName.MtsAdjustmentDeclaration:
                    tableName = "cktsSbMtsTzsbGridlb";
                    break;
                case TssbTableName.DbDeclaration:
                    tableName = "cktsSbDbTssbGridlb";
                    break;
                case TssbTableName.DbCustomsNotice:
                    tableName = "cktsSbDbHgsptzGridlb";
                    break;
                case TssbTableName.DbExportGoodsReview:
                    tableName = "cktsSbDbCkhwshGridlb";
                    break;
                case TssbTableName.DbExportGoodsDomesticReview:
                    tableName = "cktsSbDbCkhwbnshGridlb";
                    break;
                case TssbTableName.MdtDeclarationSummary:
                    tableName = "cktsSbMdtSbhzGridlb";
                    break;
                case TssbTableName.MdtDeclaration:
                    tableName = "cktsSbMdtTssbGridlb";
                    break;
                case TssbTableName.MdtExportReview:
                    tableName = "cktsSbMdtCkshGridlb";
                    break;
                case TssbTableName.MdtDomesticReview:
                    tableName = "cktsSbMdtBnshGridlb";
                    break;
                case TssbTableName.MdtCustomsNotice:
                    tableName = "cktsSbMdtHgsptzGridlb";
                    break;
                case TssbTableName.FkHead:
                    tableName = "head";
                    break;
                case TssbTableName.FeedbackList:
                    tableName = "cktsfbqdGridlb";
                    break;
                case TssbTableName.FkShyd:
                    tableName = "cktsBlShydGridlb";
                    break;
                case TssbTableName.FeedbackReportDetail:
                    tableName = "cktsBgdGridlb";
                    break;
                case TssbTableName.FeedbackInvoice:
                    tableName = "cktsZyfpGridlb";
                    break;
                case TssbTableName.FeedbackElectronicAddress:
                    tableName = "cktsDzdzGridlb";
                    break;
                default:
                    tableName = "cktsSb" + tssbTableName.ToString() + "Gridlb";
                    break;
            }

            try
            {
                // ReadXml infers one table per repeated element, with one row per occurrence. For
                // a wrapper file the root shows up as a taxML table whose ywxx column is read
                // below.
                using (XmlReader reader = XmlReader.Create(fileName))
                    ds.ReadXml(reader);

                DataTable taxML = null;
                // One pass both returns a direct match and remembers taxML, so a file that holds
                // the target table at top level is never unpacked.
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    // Copy detaches the table from ds, so the caller gets a standalone table.
                    if (ds.Tables[i].TableName == tableName) return ds.Tables[i].Copy();
                    if (ds.Tables[i].TableName == "taxML") taxML = ds.Tables[i].Copy();
                }
                if (taxML != null)
                {
                    // Only the first taxML row's ywxx is read. An empty value leaves nothing to
                    // search, and the method falls through to null.
                    string ywxx = (string)taxML.Rows[0]["ywxx"];
                    if (ywxx != "")
                    {
                        XmlDocument doc = new XmlDocument();
                        // Without a resolver, LoadXml does not fetch external DTDs or entities
                        // referenced by the payload.
                        doc.XmlResolver = null;
                        string value;
                        try
                        {
                            //解密加密的报文
                            value = Server.DecryptGZIPData(ywxx, "");
                            // The decrypted text is cut to start at the UTF-8 declaration, matched
                            // without regard to case, so encoding="UTF-8" as CreateTssbXMLHeader
                            // writes it also matches. If decryption throws, or the declaration is
                            // absent (IndexOf gives -1 and Substring throws
                            // ArgumentOutOfRangeException), the empty catch keeps ywxx as read.
                            value = value.Substring(value.IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\"?>", StringComparison.OrdinalIgnoreCase));
                            ywxx = value;
                        }
                        catch { }
                        // Text that is not well-formed XML throws here, and the outer catch turns
                        // that into a null result.
                        doc.LoadXml(ywxx);
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        // The parsed document is written to a memory stream and rewound to
                        // position 0, so a fresh DataSet can infer the inner tables from it.
                        doc.Save(stream);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        ds = new DataSet();
                        using (XmlReader reader = XmlReader.Create(stream))
                            ds.ReadXml(reader);
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            // Only the inner message's tables are searched; if none has tableName,
                            // the method returns null.
                            if (ds.Tables[i].TableName == tableName) return ds.Tables[i].Copy();
                        }
                    }
                }
            }
            catch { }
            return null;
        }
        #endregion

        #region 读取反馈报文字集文件相关函数
        // 读取申报反馈的报文字集,返回Table
        public static DataTable ReadTssbFkXMLDataTable(string path, string bzdsDm)
        {
            try
            {
                // A separator for the current platform is appended when missing. An empty path
                // throws IndexOutOfRangeException here, which the catch below also converts.
                if (path[path.Length - 1] != System.IO.Path.DirectorySeparatorChar) path += System.IO.Path.DirectorySeparatorChar;
                DataTable dt = null;
                //报文字集文件名
                string fileName = path + "cktsfbqd.XML";
                // Because the catch at the end rethrows every failure with its own text, callers
                // see the read-failure message even when the list file is missing.
                if (!System.IO.File.Exists(fileName)) throw new System.Exception("反馈清单文件不存在！");
                // The list file's cktsfbqdGridlb rows name the detail files: bzdsDm selects rows,
                // and wjm gives each file name relative to path.
                DataTable fbqd = ReadTssbXMLDataTable(fileName, TssbTableName.FeedbackList);
                if (fbqd != null)
                {
                    // Single quotes are doubled so the value stays a valid filter literal, so a'b
                    // becomes 'a''b'. A null bzdsDm is treated as an empty string.
                    DataRow[] rows = fbqd.Select("bzdsDm='" + (bzdsDm ?? "").Replace("'", "''") + "'");
                    DataTable temp;
                    foreach (DataRow row in rows)
                    {
                        if (dt == null)
                        {
                            // The first file that yields a table becomes dt and fixes its columns;
                            // if it yields null, the next listed file is tried as the first. For
                            // ydfkxx, a first table above 500 rows is returned alone, and the 500
                            // check is made only on that first table.
                            dt = ReadTssbXMLDataTable(path + (string)row["wjm"], TssbTableName.FkShyd);
                            //读取错误信息时检查数据是否大于500条
                            if (bzdsDm == "ydfkxx" && dt != null && dt.Rows.Count > 500) return dt;
                        }
                        else
                        {
                            temp = ReadTssbXMLDataTable(path + (string)row["wjm"], TssbTableName.FkShyd);
                            // Later files that fail to read are skipped, and each row of the
                            // others is added to dt with ImportRow.
                            if (temp == null) continue;
                            foreach (DataRow dr in temp.Rows)
                            {
                                dt.ImportRow(dr);
                            }
                        }
                    }
                    // Null means no list row matched bzdsDm or no listed file could be read.
                    return dt;
                }
                return null;
            }
            catch
            {
                // Every exception from the block above is replaced by this one, and the original
                // is not attached as an inner exception.
                throw new System.Exception("反馈文件读取失败！");
            }
        }
        #endregion
    }
}
