/*
 * Builds taxML XML documents from DataRow and DataSet data, and reads such documents and their
 * feedback files back into DataTables. On the write side, each Create*TssbXML method (and
 * CreateTssb) builds an envelope with a cpinfo section of company fields, a ywxx element and an
 * empty expand element, then saves it to disk. The ywxx text is an inner taxML document produced
 * by the matching *YwxxXML builder; when a public key is supplied it is first passed through
 * Server.EncryptGZIPData. On the read side, ReadTssbXMLDataTable finds a named table either
 * directly in a file or inside its ywxx text. ReadTssbFkXMLDataTable uses the list file
 * cktsfbqd.XML to pick and merge the feedback files for one kind of table, and ReadTssbFkxx
 * collects all of these into one DataSet.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Data;

using ICSharpCode.SharpZipLib.Zip;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 单机版生成XML
    /// </summary>
    public class OfflineTssb
    {
        /// <summary>
        /// Selects which table ReadTssbXMLDataTable returns. Cpinfo and the Fk* members map to
        /// fixed names; every other member becomes "cktsSb" + member name + "Gridlb", so MdtCksh
        /// looks for "cktsSbMdtCkshGridlb". Renaming a member changes the table it finds. GetBzdsDm
        /// also gives a list-file code to four of the members.
        /// </summary>
        public enum TssbTableName
        {
            Cpinfo,
            MtsTssb,
            MtsTsjh,
            MtsHgsptz,
            MtsCksh,
            MtsBnsh,
            MtsYsfwck,
            MtsTzsb,
            DbTssb,
            DbHgsptz,
            DbCkhwsh,
            DbCkhwbnsh,
            MdtSbhz,
            MdtTssb,
            MdtCksh,
            MdtBnsh,
            MdtHgsptz,
            MdtCysm,
            FkHead,
            FkFbqd,
            FkShyd,
            FkBgd,
            FkZyfp,
            FkDzdz
        }
        /// <summary>
        /// 生成XML文件头
        /// </summary>
        /// <param name="xsiType">xsi类型：cktsSbMtsTssbYwbw/cktsSbMtsJhpzxxhtYwbw/cktsSbMtsTsjhYwbw</param>
        /// <returns>XmlDocument文件xml</returns>
        private static XmlDocument CreateTssbXMLHeader(string xsiType, string xsdName)
        {
            // Every builder starts here and then calls SelectSingleNode("taxML"). That lookup
            // works without a namespace manager because the root is created in no namespace; the
            // xmlns value further down is only an ordinary attribute on it.
            XmlDocument xmldoc = new XmlDocument();
            // The declaration is written as "UTF-8". Because XmlDocument.OuterXml includes the
            // declaration node, every string returned by the *YwxxXML builders starts with it.
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null));
            //创建XmlElement  
            XmlElement xmlelem_taxML = xmldoc.CreateElement("taxML");
            // Adds the xsi:type attribute in the XMLSchema-instance namespace under the xsi
            // prefix. Envelopes pass "cktsSbsjscQqYwbw"; inner documents pass a grid-specific type
            // such as "cktsSbMdtTssbYwbw".
            XmlAttribute un_xsiType = xmldoc.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            un_xsiType.Value = xsiType;
            xmlelem_taxML.Attributes.Append(un_xsiType);
            // bbh, xmlbh and xmlmc are written as the literal word "String" in every document this
            // class builds.
            xmlelem_taxML.SetAttribute("bbh", "String");
            xmlelem_taxML.SetAttribute("xmlbh", "String");
            xmlelem_taxML.SetAttribute("xmlmc", "String");
            // schemaLocation takes xsdName as given. Envelope callers pass "" and inner-document
            // callers pass ".xsd".
            XmlAttribute un_xsdName = xmldoc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            un_xsdName.Value = xsdName;
            xmlelem_taxML.Attributes.Append(un_xsdName);
            // Setting xmlns with SetAttribute only adds an attribute to the serialized text.
            // Elements created afterwards with CreateElement(name) still have an empty namespace
            // inside the DOM.
            xmlelem_taxML.SetAttribute("xmlns", "http://www.chinatax.gov.cn/dataspec/");
            xmldoc.AppendChild(xmlelem_taxML);
            return xmldoc;
        }
        /// <summary>
        /// 生成XML文件子节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="name">节点名称</param>
        /// <param name="value">节点内容</param>
        private static void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            // A null value leaves the element without any text node, which is how the always-blank
            // fields such as tsswjgDm are produced. Children appear in their parent in call order,
            // so the order of AppendXmlNode calls is the field order of the output.
            XmlElement element = document.CreateElement(name);
            if (value != null) element.InnerText = value;
            parentNode.AppendChild(element);
        }
        /// <summary>
        /// 读取XML文件到DataSet（不解析外部实体）
        /// </summary>
        private static void ReadXmlFile(DataSet ds, string fileName)
        {
            // Reads a file into a DataSet with DTD processing set to Ignore and no XmlResolver, so
            // DOCTYPE content and external references are not followed. IgnoreWhitespace keeps
            // indentation out of the data. DataSet.ReadXml infers the schema, making each repeated
            // element (for example every cktsfbqdGridlb) a table named after that element. The
            // lookups in ReadTssbXMLDataTable and ReadTssbFkxx depend on this.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
                ds.ReadXml(reader);
        }
        /// <summary>
        /// 生成TSSB数据
        /// </summary>
        /// <param name="filename">生成文件名称</param>
        /// <param name="cpinfo">企业信息</param>
        /// <param name="ywxx">业务信息</param>
        /// <param name="publicKey">加密公钥</param>
        static public void CreateTssb(string filename, DataRow cpinfo, string ywxx, string publicKey)
        {
            // Builds the same envelope as CreateMtsTssbXML, but takes the ywxx text ready-made
            // (for example from CreateQychsbsjslYwxx) and an explicit file name instead of a
            // directory.
            string cpcode = "", sb_ym = "", sb_pc = "";
            cpcode = (string)cpinfo["cpcode"];
            sb_ym = (string)cpinfo["sb_ym"];

            // sb_pc is optional here. A numeric string is padded to three digits ("7" becomes
            // "007"). DBNull or "" gives null, so sbpc is written with no text. A non-numeric
            // value makes int.Parse throw FormatException.
            if (cpinfo["sb_pc"] != DBNull.Value && (string)cpinfo["sb_pc"] != "")
                sb_pc = int.Parse((string)cpinfo["sb_pc"]).ToString("000");
            else
                sb_pc = null;

            // Uses the envelope type "cktsSbsjscQqYwbw" with an empty schemaLocation, the same as
            // the three Create*TssbXML methods.
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");
            XmlElement xmlelment = xmldoc.CreateElement("cpinfo");
            XmlElement xml_ywxx = xmldoc.CreateElement("ywxx");
            XmlElement xml_expand = xmldoc.CreateElement("expand");
            // tsswjgDm is always written empty. Each (string) cast below throws
            // InvalidCastException if its column holds DBNull, so cpname, cpcode, shxy_no,
            // sb_version, sh_version and cm_version must all be filled.
            AppendXmlNode(xmldoc, xmlelment, "tsswjgDm", null);
            AppendXmlNode(xmldoc, xmlelment, "nsrmc", (string)cpinfo["cpname"]);
            AppendXmlNode(xmldoc, xmlelment, "hgqyDm", (string)cpinfo["cpcode"]);
            AppendXmlNode(xmldoc, xmlelment, "nsrsbh", (string)cpinfo["shxy_no"]);
            // nsrsbh and shxydm both come from the same shxy_no column.
            AppendXmlNode(xmldoc, xmlelment, "shxydm", (string)cpinfo["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "sbVersion", (string)cpinfo["sb_version"]);
            AppendXmlNode(xmldoc, xmlelment, "shVersion", (string)cpinfo["sh_version"]);
            AppendXmlNode(xmldoc, xmlelment, "ssq", sb_ym);
            AppendXmlNode(xmldoc, xmlelment, "sbpc", sb_pc);
            AppendXmlNode(xmldoc, xmlelment, "cmVersion", (string)cpinfo["cm_version"]);

            // Only an empty string sends ywxx as plain text. A null key does not equal "" and so
            // goes to Server.EncryptGZIPData. Either way the text is XML-escaped when saved,
            // because it is assigned through InnerText.
            if (publicKey == "")
                xml_ywxx.InnerText = ywxx;
            else
                xml_ywxx.InnerText = Server.EncryptGZIPData(ywxx, publicKey);

            // The root children are appended in the order cpinfo, ywxx, expand; expand stays
            // empty.
            xmlnode.AppendChild(xmlelment);
            xmlnode.AppendChild(xml_ywxx);
            xmlnode.AppendChild(xml_expand);

            // XmlDocument.Save writes the file and replaces any existing file with the same name.
            xmldoc.Save(filename);
        }


        /// <summary>
        /// 生成企业撤回申报数据业务信息XML
        /// </summary>
        /// <param name="ysb_ym"></param>
        /// <param name="ysb_pc"></param>
        public static string CreateQychsbsjslYwxx(string ysb_ym, string ysb_pc)
        {
            // Builds a one-row inner document and returns it as a string rather than saving it.
            // Its xsi:type is the same "cktsSbMtsTssbYwbw" used by CreateMtsYwxxXML. The result
            // can be passed as the ywxx argument of CreateTssb.
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbMtsTssbYwbw", ".xsd");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            // Nesting is GridVO > Grid > Gridlb, the same three levels every grid in this class
            // uses.
            XmlElement xmlelment = xmldoc.CreateElement("cktsSbQychsbsjslGridVO");
            XmlElement xmlGrid = xmldoc.CreateElement("cktsSbQychsbsjslGrid");
            XmlElement xmlGridlb = xmldoc.CreateElement("cktsSbQychsbsjslGridlb");

            // There is a single row, so its sequence number is fixed at 00000001 in the same
            // eight-digit form the other builders produce from sb_no.
            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", "00000001");
            // The only branch is chywlxDm: a null or empty ysb_pc selects "101", anything else
            // selects "102". Both branches write sbchyssq and sbchysbpc the same way. With a null
            // ysb_pc, sbchysbpc gets no text.
            if (ysb_pc == null || ysb_pc == "")
            {
                AppendXmlNode(xmldoc, xmlGridlb, "chywlxDm", "101");
                AppendXmlNode(xmldoc, xmlGridlb, "sbchyssq", ysb_ym);
                AppendXmlNode(xmldoc, xmlGridlb, "sbchysbpc", ysb_pc);
            }
            else
            {
                AppendXmlNode(xmldoc, xmlGridlb, "chywlxDm", "102");
                AppendXmlNode(xmldoc, xmlGridlb, "sbchyssq", ysb_ym);
                AppendXmlNode(xmldoc, xmlGridlb, "sbchysbpc", ysb_pc);
            }
            AppendXmlNode(xmldoc, xmlGridlb, "chyyDm", "100");         //100:采购付汇 417200:退运
            // These three fields are always written with empty text, whatever the arguments.
            AppendXmlNode(xmldoc, xmlGridlb, "cktmspzlxDm", "");
            AppendXmlNode(xmldoc, xmlGridlb, "yglh", "");
            AppendXmlNode(xmldoc, xmlGridlb, "jhpzh", "");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlnode.AppendChild(xmlelment);

            return xmldoc.OuterXml;
        }
        /// <summary>
        /// 生成进货凭证信息回填XML
        /// </summary>
        /// <param name="data">申报数据</param>
        public static string CreateMtsJhpzxxht(DataTable data)
        {
            // Writes one Gridlb per DataTable row. The row's position is the only thing taken from
            // the table; the remaining fields are written as empty strings.
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbMtsJhpzxxhtYwbw", ".xsd");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            XmlElement xmlelment = xmldoc.CreateElement("cktsSbMtsJhpzxxhtGridVO");
            XmlElement xmlGrid = xmldoc.CreateElement("cktsSbMtsJhpzxxhtGrid");

            // A table with zero rows gives a Grid with no Gridlb children. The Mts/Dbts/Mdt
            // builders instead add one empty row in that case.
            for (int k = 0; k < data.Rows.Count; k++)
            {
                DataRow dr = data.Rows[k];
                XmlElement xmlGridlb = xmldoc.CreateElement("cktsSbMtsJhpzxxhtGridlb");
                // sbxh is the 1-based row position padded to eight digits, so the third row (k =
                // 2) gets "00000003".
                AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((k + 1)).ToString("00000000"));
                AppendXmlNode(xmldoc, xmlGridlb, "fpDm", "");
                AppendXmlNode(xmldoc, xmlGridlb, "fphm", "");
                AppendXmlNode(xmldoc, xmlGridlb, "hgzyjkshm", "");
                AppendXmlNode(xmldoc, xmlGridlb, "ghfshxydm", "");
                AppendXmlNode(xmldoc, xmlGridlb, "xhfshxydm", "");
                xmlGrid.AppendChild(xmlGridlb);
            }
            xmlelment.AppendChild(xmlGrid);
            xmlnode.AppendChild(xmlelment);

            return xmldoc.OuterXml;
        }
        /// <summary>
        /// 生成外贸企业申报业务信息
        /// </summary>
        /// <param name="data">数据源</param>
        /// <returns></returns>
        public static string CreateMtsYwxxXML(DataSet data)
        {
            // rows is the chunk size: each Grid element holds at most 10000 Gridlb rows. The table
            // indexes are fixed. Table 0 holds the cpinfo row read by CreateMtsTssbXML. Tables 1,
            // 2 and 3 feed the Tsjh, Tssb and Cksh grids in that order.
            int intiption = 0;
            int rows = 10000;
            int data_tablen = 1, data_tabsh = 2, data_tabbnsh = 3;
            XmlElement xmlGrid, xmlGridlb;

            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbMtsTssbYwbw", ".xsd");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            XmlElement xmlelment = xmldoc.CreateElement("cktsSbMtsTssbGridVO");

            // When there are no rows (null DataSet, no tables, or an empty table 1), one Grid with
            // one empty Gridlb is still written, so the section is present either way. The null
            // test comes first, so the other tests never run on a null DataSet.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tablen].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbMtsTsjhGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbMtsTsjhGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                // Chunk count is the ceiling of rows / 10000. For 25000 rows, 25000 % 10000 =
                // 5000, so intiption = 2 + 1 = 3 grids holding 10000, 10000 and 5000 rows. Exactly
                // 20000 rows gives 2.
                if (data.Tables[data_tablen].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tablen].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tablen].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbMtsTsjhGrid");
                    // Each pass covers indexes i*10000 up to (i+1)*10000 - 1. In the last chunk
                    // the index runs past the row count, and the break ends that chunk. With 25000
                    // rows, chunk 2 stops at k = 25000.
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tablen].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tablen].Rows[k];

                            xmlGridlb = xmldoc.CreateElement("cktsSbMtsTsjhGridlb");
                            // Numeric columns go through Convert.ToString, which turns DBNull into
                            // an empty string. The (string) casts on text columns throw
                            // InvalidCastException on DBNull instead.
                            AppendXmlNode(xmldoc, xmlGridlb, "sl", System.Convert.ToString(dr["qnt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "jsje", System.Convert.ToString(dr["amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "sbhgspmc", (string)dr["cmname"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "zssl", System.Convert.ToString(dr["zsl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "tsl", System.Convert.ToString(dr["tsl"]));
                            // sb_no must be a numeric string. It is re-padded to eight digits, so
                            // "12" becomes "00000012", and a non-numeric value throws
                            // FormatException.
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "glh", (string)dr["ldlp_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sz", (string)dr["sz"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "jhpzh", (string)dr["zyfp_no"]);
                            // Convert.ToDateTime throws on DBNull, so kpdate must be filled. The
                            // value is written as yyyy-MM-dd.
                            AppendXmlNode(xmldoc, xmlGridlb, "kprq", Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckspDm", (string)dr["cmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "hgjldwmc", (string)dr["cmunit"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "tse", System.Convert.ToString(dr["ts_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ghfnsrsbh1", (string)dr["ghfns_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "zysph", (string)dr["zysp_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmspzlxDm", (string)dr["pzzl_dm"]);
                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }

            // The second section works like the first but reads table 2 into cktsSbMtsTssbGrid
            // elements, again as at most 10000 rows per Grid.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tabsh].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbMtsTssbGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbMtsTssbGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tabsh].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tabsh].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tabsh].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbMtsTssbGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tabsh].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tabsh].Rows[k];
                            xmlGridlb = xmldoc.CreateElement("cktsSbMtsTssbGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "glh", (string)dr["ldlp_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckfph", (string)dr["inv_no"]);
                            // ckbgdh and dlzmh take turns. If dlzm_no is non-empty, ckbgdh is
                            // written empty and dlzm_no fills dlzmh. If dlzm_no is "", ckbgdh
                            // takes bgd_no and dlzmh is empty.
                            if ((string)dr["dlzm_no"] != "")
                                AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", "");
                            else
                                AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "dlzmh", (string)dr["dlzm_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckrq1", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckspDm", (string)dr["cmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sbhgspmc", (string)dr["cmname"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "hgjldwmc", (string)dr["cmunit"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cksl", System.Convert.ToString(dr["qnt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "mylaj", System.Convert.ToString(dr["usd_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckjhje", System.Convert.ToString(dr["ckjh_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "sbspDm", (string)dr["sbcmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sbspmc", (string)dr["sbcmname"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);
                            // Strips the KJ entry from a comma-separated code list. The
                            // comma-attached forms go first so no double comma is left behind.
                            // "A,KJ,B" loses ",KJ" and becomes "A,B". "KJ,A" becomes "A" through
                            // the second replace. A lone "KJ" becomes "" through the third.
                            string strywlxdmjh = "";
                            string strywlxmcjh = "";
                            strywlxdmjh = (string)dr["ywlxcode"];
                            strywlxdmjh = strywlxdmjh.Replace(",KJ", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ,", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ", "");

                            // The name list gets the same three-step removal of 跨境贸易, so it stays
                            // aligned with the code list: "X,跨境贸易" becomes "X".
                            strywlxmcjh = (string)dr["ywlx"];
                            strywlxmcjh = strywlxmcjh.Replace(",跨境贸易", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易,", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxdmjh", strywlxdmjh);
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxmcjh", strywlxmcjh);
                            // gnqyfsDm and hgzsrzqylxDm are always written empty.
                            AppendXmlNode(xmldoc, xmlGridlb, "gnqyfsDm", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "hgzsrzqylxDm", "");
                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }

            // Table 3 (data_tabbnsh) feeds the Cksh grid, in the same chunks of 10000.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tabbnsh].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbMtsCkshGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbMtsCkshGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tabbnsh].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tabbnsh].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tabbnsh].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbMtsCkshGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tabbnsh].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tabbnsh].Rows[k];
                            xmlGridlb = xmldoc.CreateElement("cktsSbMtsCkshGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckfph", (string)dr["inv_no"]);
                            // jxs_date, sh_date and tbrq go through Convert.ToDateTime, so a
                            // DBNull in any of them throws InvalidCastException and stops the
                            // whole build.
                            AppendXmlNode(xmldoc, xmlGridlb, "jckxszrq", Convert.ToDateTime(dr["jxs_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbzmDm", (string)dr["bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cjzj", System.Convert.ToString(dr["yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbhl", System.Convert.ToString(dr["yb_hl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckxsermb", System.Convert.ToString(dr["rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "pzhm2", (string)dr["srpz_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshrq", Convert.ToDateTime(dr["sh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "jhfsDm", (string)dr["jhfscode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "jrjgdm", (string)dr["bkcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yhywbh", (string)dr["busicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshhbzmDm", (string)dr["sh_bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshje", System.Convert.ToString(dr["sh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshhbhl", System.Convert.ToString(dr["sh_yb_hl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshjermb", System.Convert.ToString(dr["sh_rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "fhr", (string)dr["fh_user"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fhgjdq", (string)dr["fh_addr"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjksfhYy", (string)dr["fjksfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjkgjdqfhyy", (string)dr["fjkdfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "tbrq1", Convert.ToDateTime(dr["tbrq"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "dlckhwzmhm", (string)dr["dlzm_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yshqkpzzje", System.Convert.ToString(dr["ysh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyy", (string)dr["stsh_yycd"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyyjtsm", (string)dr["stsh_yysm"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkjzclzl", (string)dr["stshjzclzl"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkjzclzlmc", (string)dr["stshjzclmc"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkzrmbje", System.Convert.ToString(dr["stsh_rmbje"]));
                            // htsh_date is the only date in this row that may be DBNull; it is
                            // then written as an empty element instead of throwing.
                            if (dr["htsh_date"] == DBNull.Value)
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", "");
                            else
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", Convert.ToDateTime(dr["htsh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkckhth", (string)dr["ht_no"]);
                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }


            // The Hgsptz, Ysfwck and Tzsb grids read no data. Each is always emitted with one
            // empty Gridlb.
            xmlGrid = xmldoc.CreateElement("cktsSbMtsHgsptzGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMtsHgsptzGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMtsYsfwckGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMtsYsfwckGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMtsTzsbGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMtsTzsbGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);


            // GridVO is attached to the root only after all grids are built, so the grid order
            // inside it is the order of the sections above.
            xmlnode.AppendChild(xmlelment);


            // The returned string starts with the XML declaration. That is the text the reader
            // later looks for when it decodes ywxx.
            return xmldoc.OuterXml;
        }
        /// <summary>
        /// 生成贸通申报数据
        /// </summary>
        /// <param name="path">申报目录</param>
        /// <param name="data">申报数据</param>
        /// <returns>申报文件名称</returns>
        public static string CreateMtsTssbXML(string path, DataSet data, string publicKey)
        {
            // Row 0 of table 0 supplies every cpinfo value; an empty table 0 throws before any
            // file is written. The same DataSet is then given whole to CreateMtsYwxxXML, which
            // reads tables 1 to 3.
            DataRow dr = data.Tables[0].Rows[0];
            // Only a backslash is checked as the trailing separator, so "C:\out" becomes "C:\out\"
            // before the file name is added.
            if (!path.EndsWith("\\"))
                path += "\\";
            string filename;

            string cpcode = "", sb_ym = "", sb_pc = "";
            cpcode = (string)dr["cpcode"];
            sb_ym = (string)dr["sb_ym"];
            // Unlike CreateTssb, sb_pc is required here. DBNull fails the cast and "" fails
            // int.Parse, so either throws before the file name is built.
            sb_pc = int.Parse((string)dr["sb_pc"]).ToString("000");

            // With cpcode "X", sb_ym "M" and sb_pc "3", the file name is path +
            // "X_M_003_wmsb.xml". The same company, period and batch always map to the same file.
            filename = path + string.Format("{0}_{1}_{2}_wmsb.xml", cpcode, sb_ym, sb_pc);
            //创建一个xml文件格式
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            //创建cpinfo结点
            XmlElement xmlelment = xmldoc.CreateElement("cpinfo");
            //为cpinfo结点添加子结点tsswjgDm等
            AppendXmlNode(xmldoc, xmlelment, "tsswjgDm", null);
            AppendXmlNode(xmldoc, xmlelment, "nsrmc", (string)dr["cpname"]);
            AppendXmlNode(xmldoc, xmlelment, "hgqyDm", (string)dr["cpcode"]);
            AppendXmlNode(xmldoc, xmlelment, "nsrsbh", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "shxydm", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "sbVersion", (string)dr["sb_version"]);
            AppendXmlNode(xmldoc, xmlelment, "shVersion", (string)dr["sh_version"]);
            AppendXmlNode(xmldoc, xmlelment, "ssq", sb_ym);
            AppendXmlNode(xmldoc, xmlelment, "sbpc", sb_pc);
            AppendXmlNode(xmldoc, xmlelment, "cmVersion", (string)dr["cm_version"]);

            //创建ywxx结点
            XmlElement xmlYmxx = xmldoc.CreateElement("ywxx");
            // The whole inner document from CreateMtsYwxxXML becomes the text of ywxx. When
            // publicKey is not "", it first goes through Server.EncryptGZIPData with that key.
            if (publicKey == "")
                xmlYmxx.InnerText = CreateMtsYwxxXML(data);
            else
                xmlYmxx.InnerText = Server.EncryptGZIPData(CreateMtsYwxxXML(data), publicKey);

            // expand is written with no content.
            XmlElement xmlExpand = xmldoc.CreateElement("expand");

            xmlnode.AppendChild(xmlelment);
            xmlnode.AppendChild(xmlYmxx);
            xmlnode.AppendChild(xmlExpand);

            //保存成xml文件
            xmldoc.Save(filename);
            // The full path is returned so the caller can find or send the saved file.
            return filename;
        }


        /// <summary>
        /// 生成单证备案申报业务信息
        /// </summary>
        /// <param name="data">数据源</param>
        /// <returns></returns>
        public static string CreateDbtsYwxxXML(DataSet data)
        {
            // Same chunking as the Mts builder, but only tables 1 and 2 are read. They feed the
            // DbTssb grid and the DbCkhwsh grid.
            int intiption = 0;
            int rows = 10000;
            int data_tablen = 1, data_tabsh = 2;
            XmlElement xmlGrid, xmlGridlb;

            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbDbTssbYwbw", ".xsd");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            XmlElement xmlelment = xmldoc.CreateElement("cktsSbDbTssbGridVO");

            // When table 1 has no rows, the section is still written as one empty Gridlb inside
            // cktsSbDbTssbGrid.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tablen].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbDbTssbGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbDbTssbGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tablen].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tablen].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tablen].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbDbTssbGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tablen].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tablen].Rows[k];

                            xmlGridlb = xmldoc.CreateElement("cktsSbDbTssbGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckrq1", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckspDm", (string)dr["cmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "hgspmc", (string)dr["cmname"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sbspDm", (string)dr["sbcmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sbspmc", (string)dr["sbcmname"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "hgjldwmc", (string)dr["cmunit"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cksl", System.Convert.ToString(dr["qnt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "mylaj", System.Convert.ToString(dr["usd_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "dbtswspzhm", (string)dr["zyfp_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "wtdbtsscqynsrsbh", (string)dr["wt_nsrdj_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "kprq", Convert.ToDateTime(dr["kpdate"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "jsje", System.Convert.ToString(dr["amt"]));
                            // zssl is read from the column "sl" here, while the Mts builder reads
                            // "zsl" and the Mdt builder reads "zssl".
                            AppendXmlNode(xmldoc, xmlGridlb, "zssl", System.Convert.ToString(dr["sl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "tsl", System.Convert.ToString(dr["tsl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "tse", System.Convert.ToString(dr["ts_amt"]));
                            string strywlxdmjh = "";
                            string strywlxmcjh = "";
                            // The KJ code and the 跨境贸易 name are removed in the same order as in
                            // CreateMtsYwxxXML, for example "STZC,KJ" becomes "STZC".
                            strywlxdmjh = (string)dr["ywlxcode"];
                            strywlxdmjh = strywlxdmjh.Replace(",KJ", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ,", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ", "");

                            strywlxmcjh = (string)dr["ywlx"];
                            strywlxmcjh = strywlxmcjh.Replace(",跨境贸易", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易,", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxdmjh", strywlxdmjh);
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxmcjh", strywlxmcjh);
                            // The type is chosen from the cleaned code list: any list containing
                            // STZC gets STZC / 视同自产, everything else gets ZCHW / 自产货物. "STZC,KJ"
                            // becomes "STZC" and takes the first branch; an empty list takes the
                            // second.
                            if (strywlxdmjh.IndexOf("STZC") >= 0)
                            {
                                AppendXmlNode(xmldoc, xmlGridlb, "dbtsywlxDm", "STZC");
                                AppendXmlNode(xmldoc, xmlGridlb, "dbtsywlxmc", "视同自产");
                            }
                            else
                            {
                                AppendXmlNode(xmldoc, xmlGridlb, "dbtsywlxDm", "ZCHW");
                                AppendXmlNode(xmldoc, xmlGridlb, "dbtsywlxmc", "自产货物");
                            }
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);

                            // gnqyfsDm and hgzsrzqylxDm are always empty, as in the other
                            // builders.
                            AppendXmlNode(xmldoc, xmlGridlb, "gnqyfsDm", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "hgzsrzqylxDm", "");

                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }

            // Table 2 feeds cktsSbDbCkhwshGrid. An empty table 2 gives one empty Gridlb.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tabsh].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbDbCkhwshGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbDbCkhwshGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tabsh].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tabsh].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tabsh].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbDbCkhwshGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tabsh].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tabsh].Rows[k];
                            xmlGridlb = xmldoc.CreateElement("cktsSbDbCkhwshGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            // jxs_date, sh_date and tbrq must be non-null dates. Only htsh_date
                            // below is allowed to be DBNull.
                            AppendXmlNode(xmldoc, xmlGridlb, "jckxszrq", Convert.ToDateTime(dr["jxs_date"]).ToString("yyyy-MM-dd"));

                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbzmDm", (string)dr["bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cjzj", System.Convert.ToString(dr["yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckxsermb", System.Convert.ToString(dr["rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "pzhm2", (string)dr["srpz_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshrq", Convert.ToDateTime(dr["sh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "jhfsDm", (string)dr["jhfscode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "jrjgdm", (string)dr["bkcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yhywbh", (string)dr["busicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshhbzmDm", (string)dr["sh_bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshje", System.Convert.ToString(dr["sh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshjermb", System.Convert.ToString(dr["sh_rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "fhr", (string)dr["fh_user"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fhgjdq", (string)dr["fh_addr"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjksfhYy", (string)dr["fjksfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjkgjdqfhyy", (string)dr["fjkdfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "tbrq1", Convert.ToDateTime(dr["tbrq"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "dlckhwzmhm", (string)dr["dlzm_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yshqkpzzje", System.Convert.ToString(dr["ysh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyy", (string)dr["stsh_yycd"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyyjtsm", (string)dr["stsh_yysm"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkjzclzl", (string)dr["stshjzclzl"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkzrmbje", System.Convert.ToString(dr["stsh_rmbje"]));
                            if (dr["htsh_date"] == DBNull.Value)
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", "");
                            else
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", Convert.ToDateTime(dr["htsh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkckhth", (string)dr["ht_no"]);
                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }


            // The Hgsptz grid reads no data and is always one empty row. It is added last, just
            // before GridVO is attached to the root.
            xmlGrid = xmldoc.CreateElement("cktsSbDbHgsptzGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbDbHgsptzGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);
            xmlnode.AppendChild(xmlelment);


            return xmldoc.OuterXml;
        }
        /// <summary>
        /// 生成贸通申报数据
        /// </summary>
        /// <param name="path">申报目录</param>
        /// <param name="data">申报数据</param>
        /// <returns>申报文件名称</returns>
        public static string CreateDbtsTssbXML(string path, DataSet data, string publicKey)
        {
            // Same flow as CreateMtsTssbXML: cpinfo comes from row 0 of table 0, sb_pc is required
            // and padded to three digits, and the inner document is built by CreateDbtsYwxxXML.
            DataRow dr = data.Tables[0].Rows[0];
            if (!path.EndsWith("\\"))
                path += "\\";
            string filename;

            string cpcode = "", sb_ym = "", sb_pc = "";
            cpcode = (string)dr["cpcode"];
            sb_ym = (string)dr["sb_ym"];
            sb_pc = int.Parse((string)dr["sb_pc"]).ToString("000");

            // The suffix is _dbtssb.xml, so a Dbts file never collides with the _wmsb.xml file for
            // the same cpcode, period and batch.
            filename = path + string.Format("{0}_{1}_{2}_dbtssb.xml", cpcode, sb_ym, sb_pc);
            //创建一个xml文件格式
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            //创建cpinfo结点
            XmlElement xmlelment = xmldoc.CreateElement("cpinfo");
            //为cpinfo结点添加子结点tsswjgDm等
            AppendXmlNode(xmldoc, xmlelment, "tsswjgDm", null);
            AppendXmlNode(xmldoc, xmlelment, "nsrmc", (string)dr["cpname"]);
            AppendXmlNode(xmldoc, xmlelment, "hgqyDm", (string)dr["cpcode"]);
            AppendXmlNode(xmldoc, xmlelment, "nsrsbh", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "shxydm", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "sbVersion", (string)dr["sb_version"]);
            AppendXmlNode(xmldoc, xmlelment, "shVersion", (string)dr["sh_version"]);
            AppendXmlNode(xmldoc, xmlelment, "ssq", sb_ym);
            AppendXmlNode(xmldoc, xmlelment, "sbpc", sb_pc);
            AppendXmlNode(xmldoc, xmlelment, "cmVersion", (string)dr["cm_version"]);

            //创建ywxx结点
            XmlElement xmlYmxx = xmldoc.CreateElement("ywxx");
            // An empty key stores the inner document as plain escaped text; any other value, null
            // included, goes through Server.EncryptGZIPData.
            if (publicKey == "")
                xmlYmxx.InnerText = CreateDbtsYwxxXML(data);
            else
                xmlYmxx.InnerText = Server.EncryptGZIPData(CreateDbtsYwxxXML(data), publicKey);

            XmlElement xmlExpand = xmldoc.CreateElement("expand");
            xmlnode.AppendChild(xmlelment);
            xmlnode.AppendChild(xmlYmxx);
            xmlnode.AppendChild(xmlExpand);

            //保存成xml文件
            xmldoc.Save(filename);
            return filename;
        }

        /// <summary>
        /// 生成免抵退申报业务信息
        /// </summary>
        /// <param name="data">数据源</param>
        /// <returns></returns>
        public static string CreateMdtYwxxXML(DataSet data)
        {
            // Tables 1 and 2 feed the MdtTssb and MdtCksh grids, in chunks of at most 10000 rows
            // per Grid.
            int intiption = 0;
            int rows = 10000;
            int data_tablen = 1, data_tabsh = 2;
            XmlElement xmlGrid, xmlGridlb;

            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbMdtTssbYwbw", ".xsd");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            XmlElement xmlelment = xmldoc.CreateElement("cktsSbMdtTssbGridVO");

            // When table 1 is empty, the section is still written as one empty Gridlb.
            if (data == null || data.Tables.Count == 0 || data.Tables[data_tablen].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbMdtTssbGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbMdtTssbGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tablen].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tablen].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tablen].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbMdtTssbGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tablen].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tablen].Rows[k];

                            xmlGridlb = xmldoc.CreateElement("cktsSbMdtTssbGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckfph", (string)dr["inv_no"]);
                            // Same rule as the other builders: a non-empty dlzm_no blanks ckbgdh,
                            // and dlzm_no itself goes to dlckhwzmhm.
                            if ((string)dr["dlzm_no"] != "")
                                AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", "");
                            else
                                AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckrq1", Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "dlckhwzmhm", (string)dr["dlzm_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckspDm", (string)dr["cmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "hgjldwmc", (string)dr["cmunit"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cksl", System.Convert.ToString(dr["qnt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "mylaj", System.Convert.ToString(dr["usd_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "rmblaj", System.Convert.ToString(dr["rmb_amt"]));
                            // The amounts and rates in this block go through Convert.ToString, so
                            // a DBNull value is written as an empty element rather than failing.
                            AppendXmlNode(xmldoc, xmlGridlb, "zssl", System.Convert.ToString(dr["zssl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "tsl", System.Convert.ToString(dr["tsl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "tzhjhfpl", System.Convert.ToString(dr["tzhjhfpl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "jljgbsjkljzcjsjg", System.Convert.ToString(dr["jljgbsjkljzcjsjg"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "gngjmsycljg", System.Convert.ToString(dr["gngjmsycljg"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "mdtsbdmzhdkse", System.Convert.ToString(dr["mdtsbdmzhdkse"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "mdtse", System.Convert.ToString(dr["mdtse"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "jljgszch", (string)dr["hgdjc_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckhth", (string)dr["ckhth"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);

                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbzmDm", (string)dr["bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cjzj", System.Convert.ToString(dr["yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbhl", System.Convert.ToString(dr["yb_hl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "myhl", System.Convert.ToString(dr["usd_hl"]));
                            string strywlxdmjh = "";
                            string strywlxmcjh = "";
                            // Same KJ and 跨境贸易 removal as the other builders, so "A,KJ" becomes
                            // "A".
                            strywlxdmjh = (string)dr["ywlxcode"];
                            strywlxdmjh = strywlxdmjh.Replace(",KJ", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ,", "");
                            strywlxdmjh = strywlxdmjh.Replace("KJ", "");

                            strywlxmcjh = (string)dr["ywlx"];
                            strywlxmcjh = strywlxmcjh.Replace(",跨境贸易", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易,", "");
                            strywlxmcjh = strywlxmcjh.Replace("跨境贸易", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxdmjh", strywlxdmjh);
                            AppendXmlNode(xmldoc, xmlGridlb, "cktmsywlxmcjh", strywlxmcjh);

                            AppendXmlNode(xmldoc, xmlGridlb, "sbhgspmc", (string)dr["cmname"]);
                            // mdtsny takes sb_ym from each detail row, not from the cpinfo row in
                            // table 0.
                            AppendXmlNode(xmldoc, xmlGridlb, "mdtsny", (string)dr["sb_ym"]);

                            AppendXmlNode(xmldoc, xmlGridlb, "sbspDm", (string)dr["sbcmcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "sbspmc", (string)dr["sbcmname"]);

                            AppendXmlNode(xmldoc, xmlGridlb, "gnqyfsDm", "");
                            AppendXmlNode(xmldoc, xmlGridlb, "hgzsrzqylxDm", "");

                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }

            // This check tests Tables.Count < 3 rather than == 0. A DataSet with only tables 0 and
            // 1 therefore gets an empty Cksh grid instead of an index error on Tables[2].
            if (data == null || data.Tables.Count < 3 || data.Tables[data_tabsh].Rows.Count == 0)
            {
                xmlGrid = xmldoc.CreateElement("cktsSbMdtCkshGrid");
                xmlGridlb = xmldoc.CreateElement("cktsSbMdtCkshGridlb");
                xmlGrid.AppendChild(xmlGridlb);
                xmlelment.AppendChild(xmlGrid);
            }
            else
            {
                if (data.Tables[data_tabsh].Rows.Count % rows == 0)
                    intiption = data.Tables[data_tabsh].Rows.Count / rows;
                else
                    intiption = data.Tables[data_tabsh].Rows.Count / rows + 1;
                if (intiption == 0) intiption = 1;
                for (int i = 0; i < intiption; i++)
                {
                    xmlGrid = xmldoc.CreateElement("cktsSbMdtCkshGrid");
                    for (int k = i * rows; k < ((i + 1) * rows); k++)
                    {
                        if (k < data.Tables[data_tabsh].Rows.Count)
                        {
                            DataRow dr = data.Tables[data_tabsh].Rows[k];
                            xmlGridlb = xmldoc.CreateElement("cktsSbMdtCkshGridlb");
                            AppendXmlNode(xmldoc, xmlGridlb, "sbxh", ((int.Parse((string)dr["sb_no"]))).ToString("00000000"));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckbgdh", (string)dr["bgd_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckfph", (string)dr["inv_no"]);
                            // Dates other than htsh_date must be present, or Convert.ToDateTime
                            // throws.
                            AppendXmlNode(xmldoc, xmlGridlb, "jckxszrq", Convert.ToDateTime(dr["jxs_date"]).ToString("yyyy-MM-dd"));

                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbzmDm", (string)dr["bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "cjzj", System.Convert.ToString(dr["yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "cjhbhl", System.Convert.ToString(dr["yb_hl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckxsermb", System.Convert.ToString(dr["rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "pzhm2", (string)dr["srpz_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshrq", Convert.ToDateTime(dr["sh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "jhfsDm", (string)dr["jhfscode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "jrjgdm", (string)dr["bkcode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yhywbh", (string)dr["busicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshhbzmDm", (string)dr["sh_bicode"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshje", System.Convert.ToString(dr["sh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshhbhl", System.Convert.ToString(dr["sh_yb_hl"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "ckshjermb", System.Convert.ToString(dr["sh_rmb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "fhr", (string)dr["fh_user"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fhgjdq", (string)dr["fh_addr"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjksfhYy", (string)dr["fjksfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "fjkgjdqfhyy", (string)dr["fjkdfh_yy"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "bz", (string)dr["note"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "tbrq1", Convert.ToDateTime(dr["tbrq"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "dlckhwzmhm", (string)dr["dlzm_no"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "yshqkpzzje", System.Convert.ToString(dr["ysh_yb_amt"]));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyy", (string)dr["stsh_yycd"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkyyjtsm", (string)dr["stsh_yysm"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkjzclzl", (string)dr["stshjzclzl"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkjzclzlmc", (string)dr["stshjzclmc"]);
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkzrmbje", System.Convert.ToString(dr["stsh_rmbje"]));
                            if (dr["htsh_date"] == DBNull.Value)
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", "");
                            else
                                AppendXmlNode(xmldoc, xmlGridlb, "stshqkhtydqbshzzrq", Convert.ToDateTime(dr["htsh_date"]).ToString("yyyy-MM-dd"));
                            AppendXmlNode(xmldoc, xmlGridlb, "stshqkckhth", (string)dr["ht_no"]);
                            xmlGrid.AppendChild(xmlGridlb);
                        }
                        else
                            break;
                    }
                    xmlelment.AppendChild(xmlGrid);
                }
            }


            // Ten grids follow, from Hgsptz to Syyk. They read no data, and each is emitted with
            // one empty Gridlb.
            xmlGrid = xmldoc.CreateElement("cktsSbMdtHgsptzGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtHgsptzGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtCysmGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtCysmGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtStzcqdGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtStzcqdGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtXthhGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtXthhGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtGjysGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtGjysGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtHkysQsGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtHkysQsGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtKyhjGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtKyhjGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtTlhyGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtTlhyGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtYfsjGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtYfsjGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);

            xmlGrid = xmldoc.CreateElement("cktsSbMdtSyykGrid");
            xmlGridlb = xmldoc.CreateElement("cktsSbMdtSyykGridlb");
            xmlGrid.AppendChild(xmlGridlb);
            xmlelment.AppendChild(xmlGrid);


            // The Sbhz summary row is not computed from the detail rows above; every field is
            // written as the literal "0".
            XmlElement xmlGridsbhz = xmldoc.CreateElement("cktsSbMdtSbhzGrid");
            XmlElement xmlGridlbsbhz = xmldoc.CreateElement("cktsSbMdtSbhzGridlb");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ckxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ckhwxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ysfwxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ckxsermb", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "mdtsbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ckhwbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ysfwbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "jljghxytzbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "mdtsbdmzhdksehj", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "mdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ckhwmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ysfwmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "sqjzmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "jljghxytzmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "mdtsehj", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "jzxqmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "zzsnssbbqmldse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ytse1", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "mdse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtckxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljckhwxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljysfwxsemy", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtckxsermb", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtsbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljckhwbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljysfwbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljjljghxytzbdmzhdkse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtsbdmzhdksehj", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljckhwmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljysfwmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljjljghxytzmdtse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdtsehj", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljytse", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bnljmdse", "0");

            // These last two summary fields are also fixed at "0". They are appended after the
            // running-total fields, so they come last in the row.
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "bdmzdkseynsbce", "0");
            AppendXmlNode(xmldoc, xmlGridlbsbhz, "ytzbdmzhdkseyzzsnssbbce", "0");
            xmlGridsbhz.AppendChild(xmlGridlbsbhz);
            xmlelment.AppendChild(xmlGridsbhz);

            // GridVO is attached only after the summary grid, so Sbhz is the last grid in the
            // document.
            xmlnode.AppendChild(xmlelment);

            return xmldoc.OuterXml;
        }
        /// <summary>
        /// 生成贸通申报数据
        /// </summary>
        /// <param name="path">申报目录</param>
        /// <param name="data">申报数据</param>
        /// <returns>申报文件名称</returns>
        public static string CreateMdtTssbXML(string path, DataSet data, string publicKey)
        {
            // Like the other envelope builders, cpinfo comes from row 0 of table 0. Here the batch
            // is not used: sbpc is written empty and the file name carries no batch number.
            DataRow dr = data.Tables[0].Rows[0];
            if (!path.EndsWith("\\"))
                path += "\\";
            string filename;

            string cpcode = "", sb_ym = "", sb_pc = "";
            cpcode = (string)dr["cpcode"];
            sb_ym = (string)dr["sb_ym"];
            sb_pc = "";

            // With cpcode "X" and sb_ym "M", the file is path + "X_M_scsb.xml". Each company and
            // period has one file, and a later build overwrites it.
            filename = path + string.Format("{0}_{1}_scsb.xml", cpcode, sb_ym);
            //创建一个xml文件格式
            XmlDocument xmldoc = CreateTssbXMLHeader("cktsSbsjscQqYwbw", "");
            XmlNode xmlnode = xmldoc.SelectSingleNode("taxML");

            //创建cpinfo结点
            XmlElement xmlelment = xmldoc.CreateElement("cpinfo");
            //为cpinfo结点添加子结点tsswjgDm等
            AppendXmlNode(xmldoc, xmlelment, "tsswjgDm", null);
            AppendXmlNode(xmldoc, xmlelment, "nsrmc", (string)dr["cpname"]);
            AppendXmlNode(xmldoc, xmlelment, "hgqyDm", (string)dr["cpcode"]);
            AppendXmlNode(xmldoc, xmlelment, "nsrsbh", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "shxydm", (string)dr["shxy_no"]);
            AppendXmlNode(xmldoc, xmlelment, "sbVersion", (string)dr["sb_version"]);
            AppendXmlNode(xmldoc, xmlelment, "shVersion", (string)dr["sh_version"]);
            AppendXmlNode(xmldoc, xmlelment, "ssq", sb_ym);
            // The null value leaves sbpc with no text, the same as CreateTssb with an empty sb_pc.
            AppendXmlNode(xmldoc, xmlelment, "sbpc", null);
            AppendXmlNode(xmldoc, xmlelment, "cmVersion", (string)dr["cm_version"]);

            //创建ywxx结点
            XmlElement xmlYmxx = xmldoc.CreateElement("ywxx");
            // The inner document from CreateMdtYwxxXML is encrypted only when publicKey is not "".
            if (publicKey == "")
                xmlYmxx.InnerText = CreateMdtYwxxXML(data);
            else
                xmlYmxx.InnerText = Server.EncryptGZIPData(CreateMdtYwxxXML(data), publicKey);

            XmlElement xmlExpand = xmldoc.CreateElement("expand");
            xmlnode.AppendChild(xmlelment);
            xmlnode.AppendChild(xmlYmxx);
            xmlnode.AppendChild(xmlExpand);

            //保存成xml文件
            xmldoc.Save(filename);
            return filename;
        }

        /// <summary>
        /// 读取单机版申报数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="tssbTableName"></param>
        /// <returns></returns>
        public static DataTable ReadTssbXMLDataTable(string fileName, TssbTableName tssbTableName)
        {
            // The enum is first turned into the element name that DataSet.ReadXml will have used
            // as a table name.
            DataSet dsTssb = new DataSet();
            string tableName = "";
            switch (tssbTableName)
            {
                case TssbTableName.Cpinfo:
                    tableName = "cpinfo";
                    break;
                case TssbTableName.FkHead:
                    tableName = "head";
                    break;
                case TssbTableName.FkFbqd:
                    tableName = "cktsfbqdGridlb";
                    break;
                case TssbTableName.FkShyd:
                    tableName = "cktsBlShydGridlb";
                    break;
                case TssbTableName.FkBgd:
                    tableName = "cktsBgdGridlb";
                    break;
                case TssbTableName.FkZyfp:
                    tableName = "cktsZyfpGridlb";
                    break;
                case TssbTableName.FkDzdz:
                    tableName = "cktsDzdzGridlb";
                    break;
                default:
                    // Default case: MtsTsjh becomes "cktsSbMtsTsjhGridlb", which is the Gridlb
                    // element written by CreateMtsYwxxXML.
                    tableName = "cktsSb" + tssbTableName.ToString() + "Gridlb";
                    break;
            }
            try
            {
                // First pass: look for the table directly in the file. This finds tables in
                // feedback files and in list files such as cktsfbqd.XML.
                ReadXmlFile(dsTssb, fileName);
                DataTable taxML = null;
                for (int k = 0; k < dsTssb.Tables.Count; k++)
                {
                    if (dsTssb.Tables[k].TableName == tableName)
                    {
                        // Copy returns a table that belongs to no DataSet. A table still owned by
                        // dsTssb could not be added to another DataSet's Tables.
                        return dsTssb.Tables[k].Copy();
                    }
                    else if (dsTssb.Tables[k].TableName == "taxML")
                    {
                        // The root taxML is inferred as a table of its own because it has child
                        // elements. Its simple ywxx child becomes a column, which the fallback
                        // below reads.
                        taxML = dsTssb.Tables[k].Copy();
                    }
                }
                if (taxML != null)
                {
                    // Takes ywxx from the first taxML row. If the column is missing, the lookup
                    // throws and the outer catch returns null.
                    string ywxx = (string)taxML.Rows[0]["ywxx"];
                    if (ywxx != "")
                    {
                        XmlDocument xmlY = new XmlDocument();
                        xmlY.XmlResolver = null;
                        string destr;
                        try
                        {
                            //解密
                            destr = Server.DecryptGZIPData(ywxx, "");
                            destr = destr.Substring(destr.IndexOf("<?xml version=\"1.0\" encoding=\"utf-8\"?>", StringComparison.OrdinalIgnoreCase));
                            ywxx = destr;
                        }
                        catch
                        {
                        }
                        // The inner text must itself be well-formed XML, or LoadXml throws and the
                        // method returns null.
                        xmlY.LoadXml(ywxx);
                        // The inner document is saved to memory and read into a fresh DataSet, so
                        // its Gridlb elements become tables the second search can match by name.
                        MemoryStream ms = new MemoryStream();
                        xmlY.Save(ms);
                        ms.Seek(0L, SeekOrigin.Begin);
                        dsTssb = new DataSet();
                        dsTssb.ReadXml(ms);
                        for (int k = 0; k < dsTssb.Tables.Count; k++)
                        {
                            if (dsTssb.Tables[k].TableName == tableName)
                            {
                                return dsTssb.Tables[k].Copy();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Returns the bzdsDm value that picks feedback files of one kind out of the list file.
        /// Members other than the four listed get "", which then matches list rows whose bzdsDm is
        /// empty.
        /// </summary>
        private static string GetBzdsDm(TssbTableName tssbTableName)
        {
            string bzdsDm = "";
            switch(tssbTableName)
            {
                case TssbTableName.MtsTsjh:
                    bzdsDm = "0610555";
                    break;
                case TssbTableName.MtsTssb:
                    bzdsDm = "0610556";
                    break;
                case TssbTableName.MdtTssb:
                    bzdsDm = "0810066";
                    break;
                case TssbTableName.FkShyd:
                    bzdsDm = "ydfkxx";
                    break;
            }
            return bzdsDm;
        }
        public static DataTable ReadTssbFkXMLDataTable(string path, TssbTableName tssbTableName)
        {
            string bzdsDm = GetBzdsDm(tssbTableName);
            // Adds the platform separator if it is missing. An empty path fails on path[-1] with
            // IndexOutOfRangeException before the existence check.
            if (path[path.Length-1] != Path.DirectorySeparatorChar) 
                path += Path.DirectorySeparatorChar;
            DataTable dtRet = null;
            string fbqdFile = path + "cktsfbqd.XML";
            // The list file is required: without it, every call throws, including each of the four
            // calls made by ReadTssbFkxx.
            if (!File.Exists(fbqdFile)) throw new Exception("反馈清单文件不存在！");
            try
            {
                // The list file is read as table cktsfbqdGridlb. Each row gives a file name in wjm
                // and a code in bzdsDm.
                DataTable dtfbqd = ReadTssbXMLDataTable(fbqdFile, TssbTableName.FkFbqd);
                if (dtfbqd != null)
                {
                    // Keeps only the list rows whose code matches. The filter string is built by
                    // concatenation from the fixed codes of GetBzdsDm.
                    DataRow[] rows = dtfbqd.Select("bzdsDm='" + bzdsDm + "'");
                    DataTable dtTmp;
                    foreach(DataRow row in rows)
                    {
                        // The first file that yields a table becomes the result. If it yields
                        // null, dtRet stays null and the next file tries again.
                        if (dtRet == null)
                        {
                            dtRet = ReadTssbXMLDataTable(path + (string)row["wjm"], tssbTableName);

                        }
                        else
                        {
                            // Later files are merged into the first table with ImportRow, so rows
                            // from every matching file end up in one table under the first table's
                            // schema.
                            dtTmp = ReadTssbXMLDataTable(path + (string)row["wjm"], tssbTableName);
                            if (dtTmp == null) continue;
                            foreach (DataRow r in dtTmp.Rows)
                            {
                                dtRet.ImportRow(r);
                            }
                        }
                    }
                    // Returns null when no list row matched, or when no matching file gave a
                    // table.
                    return dtRet;
                }
                return null;
            }
            catch
            {
                // Any error in this block is replaced by a generic exception. Most read problems
                // never reach it, because ReadTssbXMLDataTable returns null instead of throwing.
                throw new Exception("反馈文件读取失败！");
            }
        }
        /// <summary>
        /// 读取反馈文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static DataSet ReadTssbFkxx(string path)
        {
            // Unlike ReadTssbFkXMLDataTable, only a backslash is added as the separator here.
            if (!path.EndsWith("\\")) path += "\\";
            DataSet ds = null;
            DataSet dt = new DataSet();
            DataTable odt = null;
            // The two single files are optional. If a file exists but lacks the expected table,
            // the null lookup makes .Copy() throw NullReferenceException.
            if (File.Exists(path + "CKTS_cktsBaBaxx_0001.xml"))
            {
                ds = new DataSet();
                ReadXmlFile(ds, path + "CKTS_cktsBaBaxx_0001.xml");
                // The copy is needed because the original table still belongs to ds, and a table
                // can only be in one DataSet.
                dt.Tables.Add(ds.Tables["head"].Copy());
            }
            if (File.Exists(path + "CKTS_cktsBaKz_0001.xml"))
            {
                ds = new DataSet();
                ReadXmlFile(ds, path + "CKTS_cktsBaKz_0001.xml");
                dt.Tables.Add(ds.Tables["cktsBaKzGridlb"].Copy());
            }
            // Each call re-reads cktsfbqd.XML and throws if it is missing. A table is added only
            // when it has rows. The names added (cktsSbMtsTsjhGridlb, cktsSbMtsTssbGridlb,
            // cktsSbMdtTssbGridlb, cktsBlShydGridlb) are all different, so Tables.Add does not hit
            // a duplicate name.
            odt = ReadTssbFkXMLDataTable(path, TssbTableName.MtsTsjh); if (odt != null && odt.Rows.Count > 0) dt.Tables.Add(odt.Copy());
            odt = ReadTssbFkXMLDataTable(path, TssbTableName.MtsTssb); if (odt != null && odt.Rows.Count > 0) dt.Tables.Add(odt.Copy());
            odt = ReadTssbFkXMLDataTable(path, TssbTableName.MdtTssb); if (odt != null && odt.Rows.Count > 0) dt.Tables.Add(odt.Copy());
            odt = ReadTssbFkXMLDataTable(path, TssbTableName.FkShyd); if (odt != null && odt.Rows.Count > 0) dt.Tables.Add(odt.Copy());
            // The returned DataSet is never null but may hold no tables. Callers should look
            // tables up by the names above rather than by position, since absent tables shift the
            // indexes.
            return dt;
        }
    }
}
