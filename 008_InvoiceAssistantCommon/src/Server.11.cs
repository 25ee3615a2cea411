/*
 * Checks that the program and database versions match and whether the commodity-code version is
 * current, sends login and password changes to the remote client, maps codes to names through
 * lookup tables in the local database, and reads and writes tax-declaration XML files. The version
 * checks compare the version row of the local information table with Server.DatabaseVersion, and
 * compare the commodity-code version row held locally with the same row fetched through client.
 * Each code/name lookup runs one scalar query, with the argument's single quotes first doubled by
 * EscapeSql. Each XML writer starts from CreateTssbXMLHeader, adds one Grid element holding Gridlb
 * rows, and saves under a fixed or numbered file name in the given folder. The readers load such
 * files into a DataSet, run DecryptSignedData and read again when the first read throws, and
 * return the innermost table, merged across files for the indexed variant.
 */
using System;
using System.Text;
using JalteRel.Data;
using System.Xml;
using System.Data;
using System.IO;
using JalteRel.Security;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;
using InvoiceAssistant.Common;
using Belsadex.Tssb;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Throws rather than returning a flag, so a caller's login path stops on a mismatch. The
        /// comparison is an exact string match, and a database without a version row yields "" from
        /// GetDatabaseVersion, which is then compared like any other value.
        /// </summary>
        public void CheckDatabaseVersion()
        {
            if (this.GetDatabaseVersion() != Server.DatabaseVersion)
            {
                // The message says the program and database versions do not match and login has
                // failed; callers see it as Exception.Message.
                throw new Exception("程序版本与数据库版本不匹配，登录失败！");
            }
        }

        /// <summary>
        /// 检查商品码是否需要更新.
        /// </summary>
        /// <returns>true需要更新</returns>
        public Boolean CheckCmcodeVersion()
        {
            // Both sides default to "", so a row present on only one side counts as different,
            // while a row missing on both sides counts as equal and returns false.
            String strBbb = "";
            String strBbs = "";

            DataTable dt;

            // Local copy: the name column of the row whose code is 商品码版本 holds the version text,
            // and only the first matching row is read.
            dt = this.GetAllCmcode("cmcode.code='商品码版本'");
            if (dt.Rows.Count > 0)
            {
                strBbb = (string)dt.Rows[0]["name"];
            }

            // Remote copy through client, scoped by Cpcode; it uses the same filter and column, so
            // the two strings can be compared directly.
            dt = client.GetAllCmcode(Cpcode, "cmcode.code='商品码版本'");
            if (dt.Rows.Count > 0)
            {
                strBbs = (string)dt.Rows[0]["name"];
            }

            // Any textual difference, including case or whitespace, reports that an update is
            // needed. Versions are not ordered, so an older remote value also returns true.
            if (strBbb == strBbs)
                return false;
            return true;
        }

        /// <summary>
        /// Reads the value column of the information row named version. With several such rows the
        /// first returned row wins, and no row gives "".
        /// </summary>
        string GetDatabaseVersion()
        {
            string result = "";
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from information where name='version'", "version");

            if (dt.Rows.Count > 0)
            {
                result = (string)dt.Rows[0]["value"];
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// The password is passed through jmobj.EncryptString before client.Login sees it, while
        /// the registration code goes over as given. An exception from either call reaches the
        /// caller.
        /// </summary>
        public LoginResult Login(string regCode, string password)
        {
            try
            {
                LoginResult lrResult = this.client.Login(regCode, this.jmobj.EncryptString(password));
                return lrResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same jmobj.EncryptString step as Login before handing the result to
        /// client.ChangePassword. Nothing is returned, so failure shows only as an exception.
        /// </summary>
        public void ChangePassword(string regCode, string password)
        {
            try
            {
                string strPassword = this.jmobj.EncryptString(password);
                this.client.ChangePassword(regCode, strPassword);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the '...' literal it is pasted into;
        /// O'Neil becomes O''Neil. Null stays null, and string concatenation then turns it into an
        /// empty literal ''.
        /// </summary>
        static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The lookups from here to Getbishortname share one shape: a scalar query on the named
        /// table that maps one column to the other. The iif(isnull(x),'',x) expression turns a null
        /// column in a matching row into "", and the result is cast straight to string.
        /// </summary>
        public string Getdwcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from dwcode where name='" + EscapeSql(name) + "'");
        }

        public string Getdwname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from dwcode where code='" + EscapeSql(code) + "'");
        }

        public string Getkacode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from kacode where name='" + EscapeSql(name) + "'");
        }

        public string Getkaname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from kacode where code='" + EscapeSql(code) + "'");
        }

        public string Gettdcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from tdcode where name='" + EscapeSql(name) + "'");
        }

        public string Gettdname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from tdcode where code='" + EscapeSql(code) + "'");
        }

        public string Getysname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from yscode where code='" + EscapeSql(code) + "'");
        }

        public string Getjhname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from jhcode where code='" + EscapeSql(code) + "'");
        }

        public string Getgkcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from gkcode where name='" + EscapeSql(name) + "'");
        }

        public string Getgkname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from gkcode where code='" + EscapeSql(code) + "'");
        }

        public string Getdqcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from dqcode where name='" + EscapeSql(name) + "'");
        }

        public string Getdqname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from dqcode where code='" + EscapeSql(code) + "'");
        }

        public string Getbzname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from bzcode where code='" + EscapeSql(code) + "'");
        }

        public string Getgbcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from gbcode where name='" + EscapeSql(name) + "'");
        }

        public string Getgbname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from gbcode where code='" + EscapeSql(code) + "'");
        }

        public string Getcjcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from cjcode where name='" + EscapeSql(name) + "'");
        }

        public string Getcjname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from cjcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// Maps the full name 人民币元 to 人民币 before the lookup, so both spellings find the same bicode
        /// row. Any other name is looked up as given.
        /// </summary>
        public string Getbicode(string name)
        {
            if (name == "人民币元")
            {
                name = "人民币";
            }
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from bicode where name='" + EscapeSql(name) + "'");
        }

        public string Getbiname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from bicode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// Returns the shortname column, aliased as name, of the bicode row with that code. A null
        /// shortname comes back as "".
        /// </summary>
        public string Getbishortname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(shortname),'',shortname) as name from bicode where code='" + EscapeSql(code) + "'");
        }

        #region private method
        /// <summary>
        /// Convert数据库字段名为通常字段名
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static string ConvertColumnName(string columnName)
        {
            // Works in two directions depending on whether an underscore is present:
            // underscore-separated names become camelCase, and other names go back to underscore
            // form. upper and lower are index-aligned copies of name, used to pick the case of
            // each character.
            StringBuilder sb = new StringBuilder();
            char[] name = columnName.ToCharArray();
            char[] upper = columnName.ToUpper().ToCharArray();
            char[] lower = columnName.ToLower().ToCharArray();

            if (columnName.IndexOf("_") >= 0)
            {
                for (int i = 0; i < name.Length; i++)
                {
                    // A character is upper-cased only when the previous character is an underscore
                    // and its index is at least 2. Everything else, the underscores included, is
                    // lower-cased, and the underscores are stripped afterwards. Example: sb_ym
                    // gives s,b,_,Y,m and then sbYm.
                    if (i > 1 && name[i - 1] == "_"[0])
                    {
                        sb.Append(upper[i].ToString());
                    }
                    else
                    {
                        sb.Append(lower[i].ToString());
                    }
                }
                return sb.ToString().Replace("_", "");
            }
            else
            {
                // Any character equal to its upper-case form gets an underscore in front, and
                // every character is then lower-cased: sbYm becomes sb_ym. Digits equal their
                // upper-case form too, so ab1 becomes ab_1, and a leading capital gives a leading
                // underscore (Ab becomes _ab).
                for (int i = 0; i < name.Length; i++)
                {
                    if (name[i] == upper[i])
                        sb.Append("_");
                    sb.Append(lower[i].ToString());
                }
            }

            return sb.ToString();
        }

        public static XmlDocument CreateTssbXMLHeader(string xsiType, string xsdName)
        {
            // Builds the empty taxML document that every writer below fills in. The root carries a
            // UTF-8 declaration, xsi:type, the attributes bbh, xmlbh and xmlmc set to the literal
            // text String, xsi:schemaLocation and a default xmlns attribute.
            XmlDocument document = new XmlDocument();

            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
            // The root is created without a namespace URI, which lets the writers fetch it with
            // SelectSingleNode("taxML") and no namespace manager. The xmlns value is added later
            // only as an attribute.
            XmlElement root = document.CreateElement("taxML");

            // Bound to the XML Schema instance namespace under the prefix xsi. xsiType is whatever
            // the writer passes, for example cktsmdtslnsbxxYwbw from CreateNsbbXML.
            XmlAttribute xsi_type = document.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            xsi_type.Value = xsiType;
            root.Attributes.Append(xsi_type);

            root.SetAttribute("bbh", "String");
            root.SetAttribute("xmlbh", "String");
            root.SetAttribute("xmlmc", "String");

            XmlAttribute xsi_schemaLocation = document.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            // schemaLocation holds a namespace URI, a space and then the schema file name, the
            // pair form defined by XML Schema instance.
            xsi_schemaLocation.Value = "http://www.chinatax.gov.cn/dataspec/ " + xsdName;
            root.Attributes.Append(xsi_schemaLocation);

            root.SetAttribute("xmlns", "http://www.chinatax.gov.cn/dataspec/");


            document.AppendChild(root);

            return document;
        }

        /// <summary>
        /// Loads a tax XML file with schema inference and returns a copy of its third table.
        /// Returns null when the file does not yield exactly three tables.
        /// </summary>
        public static DataTable ReadTssbXMLDataTable(string xmlFileName)
        {
            DataSet ds = new DataSet();
            // Any read failure is treated as a sign the file needs DecryptSignedData first. The
            // retry reads the same path, so it relies on that call leaving readable XML there, and
            // a second failure propagates.
            try
            {
                ds.ReadXml(xmlFileName);
            }
            catch
            {
                Server.DecryptSignedData(xmlFileName);
                ds.ReadXml(xmlFileName);
            }

            if (ds.Tables.Count == 3)
            {
                // Copy detaches the result from ds, so callers can change it or import rows into
                // it. The last column is removed from the copy only; the index comes from the
                // original table, which has the same column count at this point.
                DataTable dt = ds.Tables[2].Copy();
                dt.Columns.RemoveAt(ds.Tables[2].Columns.Count - 1);
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads an index file in the folder and keeps its entries whose bzdsDm matches. It then
        /// merges the tables of all listed files into one table, or returns null when the index
        /// does not yield four tables.
        /// </summary>
        public static DataTable ReadTssbXMLDataTable(string path, string bzdsDm)
        {
            // Ensures path ends with the platform separator, so file names can be appended
            // directly.
            if (path[path.Length - 1] != Path.DirectorySeparatorChar)
                path += Path.DirectorySeparatorChar;
            DataTable result = null;
            DataSet ds = new DataSet();
            try
            {
                // CKTSmdtslfbqd.XML is preferred; the other name is read only when the first is
                // absent. A missing second file makes ReadXml throw into the catch.
                if (File.Exists(path + "CKTSmdtslfbqd.XML"))
                    ds.ReadXml(path + "CKTSmdtslfbqd.XML");
                else
                    ds.ReadXml(path + "CKTSmtsslfbqd.xml");
            }
            catch
            {
                // Makes the same choice of file as above, but runs DecryptSignedData on it before
                // the second read. An exception here is not caught.
                if (File.Exists(path + "CKTSmdtslfbqd.XML"))
                {
                    Server.DecryptSignedData(path + "CKTSmdtslfbqd.XML");
                    ds.ReadXml(path + "CKTSmdtslfbqd.XML");
                }
                else
                {
                    Server.DecryptSignedData(path + "CKTSmtsslfbqd.XML");
                    ds.ReadXml(path + "CKTSmtsslfbqd.xml");
                }
            }

            if (ds.Tables.Count == 4)
            {
                // The fourth table holds the file list. The filter value is quoted, with its
                // single quotes doubled for the DataTable.Select expression, and each matching
                // row's wjm names a file relative to path.
                DataRow[] rows = ds.Tables[3].Select("bzdsDm='" + EscapeSql(bzdsDm) + "'");
                foreach (DataRow row in rows)
                {
                    // The first non-null table becomes the accumulator. A file that returns null
                    // leaves result null, so the next row is tried in this branch again. Example:
                    // rows for A (null), B (10 rows) and C (5 rows) give B's table with C's 5 rows
                    // appended, 15 in total.
                    if (result == null)
                    {
                        result = ReadTssbXMLDataTable(path + (string)row["wjm"]);
                    }
                    else
                    {
                        DataTable dt = ReadTssbXMLDataTable(path + (string)row["wjm"]);
                        if (dt == null)
                            continue;
                        foreach (DataRow dr in dt.Rows)
                        {
                            // ImportRow copies each row of the later file into result, which keeps
                            // the first file's columns.
                            result.ImportRow(dr);
                        }
                    }
                }
                // Null when no row matched bzdsDm or no listed file produced a three-table result.
                return result;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Adds one child element called name under parentNode. A null value leaves the element
        /// empty instead of omitting it, and children appear in the file in call order.
        /// </summary>
        static void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            XmlElement element = document.CreateElement(name);
            if (value != null)
            {
                element.InnerText = value;
            }
            parentNode.AppendChild(element);
        }

        /// <summary>
        /// Writes CKTS_0305001012_0001.xml in path with a single Gridlb row. The row holds the
        /// sb_ym month from sysinf, every amount field as 0, sbFlag R, and empty shFlag, note and
        /// flag. XmlDocument.Save replaces any existing file of that name.
        /// </summary>
        static void CreateNsbbXML(string path, DataRow sysinf)
        {
            // Appends a backslash when missing, so these writers build Windows-style paths, unlike
            // the reader above, which uses Path.DirectorySeparatorChar.
            if (!path.EndsWith("\\")) { path += "\\"; }
            string p = path + "CKTS_0305001012_0001.xml";
            XmlDocument document = Server.CreateTssbXMLHeader("cktsmdtslnsbxxYwbw", "CKTS_0305001012_0001.xsd");

            XmlNode root = document.SelectSingleNode("taxML");

            XmlElement grid = document.CreateElement("cktsmdtslnsbxxGrid");

            XmlElement meta = document.CreateElement("cktsmdtslnsbxxGridlb");

            // The (string) cast requires sb_ym to hold a string. A DBNull or another type throws
            // InvalidCastException before anything is saved.
            AppendXmlNode(document, meta, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(document, meta, "rmbAmt", "0");
            AppendXmlNode(document, meta, "rmbAmtLj", "0");
            AppendXmlNode(document, meta, "bmzdkse", "0");
            AppendXmlNode(document, meta, "bmzdkseLj", "0");
            AppendXmlNode(document, meta, "xxse", "0");
            AppendXmlNode(document, meta, "jxse", "0");
            AppendXmlNode(document, meta, "sqldse", "0");
            AppendXmlNode(document, meta, "jxsezc", "0");
            AppendXmlNode(document, meta, "ytse", "0");
            AppendXmlNode(document, meta, "cbse", "0");
            AppendXmlNode(document, meta, "ydkse", "0");
            AppendXmlNode(document, meta, "sdkse", "0");
            AppendXmlNode(document, meta, "ynse", "0");
            AppendXmlNode(document, meta, "qmldse", "0");
            AppendXmlNode(document, meta, "sbFlag", "R");
            AppendXmlNode(document, meta, "shFlag", "");
            AppendXmlNode(document, meta, "note", "");
            AppendXmlNode(document, meta, "flag", "");

            grid.AppendChild(meta);
            root.AppendChild(grid);

            document.Save(p);
        }

        /// <summary>
        /// Follows the same single-row pattern as CreateNsbbXML for CKTS_0305001016_0001.xml. It
        /// writes a longer list of zeroed totals, then a second block of totals whose names end in
        /// Lj.
        /// </summary>
        static void CreateMdthzbXML(string path, DataRow sysinf)
        {
            if (!path.EndsWith("\\")) { path += "\\"; }
            string p = path + "CKTS_0305001016_0001.xml";
            XmlDocument document = Server.CreateTssbXMLHeader("cktsmdtsltshzxxYwbw", "CKTS_0305001016_0001.xsd");

            XmlNode root = document.SelectSingleNode("taxML");

            XmlElement grid = document.CreateElement("cktsmdtsltshzxxGrid");

            XmlElement meta = document.CreateElement("cktsmdtsltshzxxGridlb");

            // Element names are emitted exactly as written, and XML names are case-sensitive. So
            // sbym here, sbYm in the other writers, and mixed casing such as rmbamthw or
            // QQDZSQAMTLj have to be kept as they are when editing.
            AppendXmlNode(document, meta, "sbym", (string)sysinf["sb_ym"]);
            AppendXmlNode(document, meta, "usdAmtHw", "0");
            AppendXmlNode(document, meta, "usdAmtLw", "0");
            AppendXmlNode(document, meta, "usdAmt", "0");
            AppendXmlNode(document, meta, "rmbamthw", "0");
            AppendXmlNode(document, meta, "rmbAmtLw", "0");
            AppendXmlNode(document, meta, "dqmdtckhwlwxse", "0");
            AppendXmlNode(document, meta, "rmbAmtZf", "0");
            AppendXmlNode(document, meta, "rmbamt", "0");
            AppendXmlNode(document, meta, "rmbCe", "0");
            AppendXmlNode(document, meta, "dqdzbqAmt", "0");
            AppendXmlNode(document, meta, "dqdzqqAmt", "0");
            AppendXmlNode(document, meta, "dqdzbqLw", "0");
            AppendXmlNode(document, meta, "dqdzqqLw", "0");
            AppendXmlNode(document, meta, "qqdzqqAmt", "0");
            AppendXmlNode(document, meta, "qqdzqqLw", "0");
            AppendXmlNode(document, meta, "qqdzsqAmt", "0");
            AppendXmlNode(document, meta, "qqxxsqAmt", "0");
            AppendXmlNode(document, meta, "qbdzxxqqckhwxse", "0");
            AppendXmlNode(document, meta, "qbdzqqysfwmdtsjsje", "0");
            AppendXmlNode(document, meta, "dzqqAmt", "0");
            AppendXmlNode(document, meta, "msUsdAmt", "0");
            AppendXmlNode(document, meta, "msRmbAmt", "0");
            AppendXmlNode(document, meta, "qbckUsdAmt", "0");
            AppendXmlNode(document, meta, "qbckRmbAmt", "0");
            AppendXmlNode(document, meta, "bymdtAmt", "0");
            AppendXmlNode(document, meta, "ztsceHw", "0");
            AppendXmlNode(document, meta, "ztsceLw", "0");
            AppendXmlNode(document, meta, "ztsce", "0");
            AppendXmlNode(document, meta, "sqbmzdkdje", "0");
            AppendXmlNode(document, meta, "bmzdkdje", "0");
            AppendXmlNode(document, meta, "bmzdkse", "0");
            AppendXmlNode(document, meta, "bmzdkseCe", "0");
            AppendXmlNode(document, meta, "jzbmzdkdje", "0");
            AppendXmlNode(document, meta, "tsAmtHw", "0");
            AppendXmlNode(document, meta, "tsAmtLw", "0");
            AppendXmlNode(document, meta, "tsamt", "0");
            AppendXmlNode(document, meta, "sqjzmdtdje", "0");
            AppendXmlNode(document, meta, "mdtdje", "0");
            AppendXmlNode(document, meta, "mdtse", "0");
            AppendXmlNode(document, meta, "jzmdtdje", "0");
            AppendXmlNode(document, meta, "qmldse", "0");
            AppendXmlNode(document, meta, "jsqmldse", "0");
            AppendXmlNode(document, meta, "ytsehw", "0");
            AppendXmlNode(document, meta, "ytselw", "0");
            AppendXmlNode(document, meta, "ytse", "0");
            AppendXmlNode(document, meta, "mdseHw", "0");
            AppendXmlNode(document, meta, "mdseLw", "0");
            AppendXmlNode(document, meta, "mdse", "0");
            AppendXmlNode(document, meta, "sbFlag", "R");
            AppendXmlNode(document, meta, "shFlag", "");
            AppendXmlNode(document, meta, "note", "");
            AppendXmlNode(document, meta, "flag", "");

            // Everything from here on lands in the same Gridlb element after flag, so the order of
            // the two blocks is their order in the file.
            AppendXmlNode(document, meta, "usdAmtLj", "0");
            AppendXmlNode(document, meta, "usdAmtHwLj", "0");
            AppendXmlNode(document, meta, "usdAmtLwLj", "0");
            AppendXmlNode(document, meta, "mdtckxseLj", "0");
            AppendXmlNode(document, meta, "rmbAmtZfLj", "0");
            AppendXmlNode(document, meta, "rmbAmtLj", "0");
            AppendXmlNode(document, meta, "dqdzbqAmtLj", "0");
            AppendXmlNode(document, meta, "dqdzqqAmtLj", "0");
            AppendXmlNode(document, meta, "dqdzqqLwLj", "0");
            AppendXmlNode(document, meta, "dqdzbqLwLj", "0");
            AppendXmlNode(document, meta, "QQDZSQAMTLj", "0");
            AppendXmlNode(document, meta, "qqdzqqLwLj", "0");
            AppendXmlNode(document, meta, "dqdzqqAmtQbLj", "0");
            AppendXmlNode(document, meta, "qbdzysjsAmtLj", "0");
            AppendXmlNode(document, meta, "msUsdAmtLj", "0");
            AppendXmlNode(document, meta, "msRmbAmtLj", "0");
            AppendXmlNode(document, meta, "usdAmtQbLj", "0");
            AppendXmlNode(document, meta, "rmbAmtQbLj", "0");
            AppendXmlNode(document, meta, "bymdtAmtLj", "0");
            AppendXmlNode(document, meta, "ztsCeLj", "0");
            AppendXmlNode(document, meta, "ztsceHwLj", "0");
            AppendXmlNode(document, meta, "ztsceLwLj", "0");
            AppendXmlNode(document, meta, "sqbmzdkdjeLj", "0");
            AppendXmlNode(document, meta, "bmzdkdjeLj", "0");
            AppendXmlNode(document, meta, "bmzdkseLj", "0");
            AppendXmlNode(document, meta, "jzbmzdkdjeLj", "0");
            AppendXmlNode(document, meta, "tsAmtLj", "0");
            AppendXmlNode(document, meta, "tsAmtHwLj", "0");
            AppendXmlNode(document, meta, "tsAmtLwLj", "0");
            AppendXmlNode(document, meta, "sqjzmdtdjeLj", "0");
            AppendXmlNode(document, meta, "mdtdjeLj", "0");
            AppendXmlNode(document, meta, "mdtseLj", "0");
            AppendXmlNode(document, meta, "jzmdtdjeLj", "0");
            AppendXmlNode(document, meta, "qmldseLj", "0");
            AppendXmlNode(document, meta, "jsqmldseLj", "0");
            AppendXmlNode(document, meta, "ytseLj", "0");
            AppendXmlNode(document, meta, "mdseLj", "0");

            grid.AppendChild(meta);
            root.AppendChild(grid);

            document.Save(p);
        }

        /// <summary>
        /// Writes CKTS_0305001017_0001.xml with two Gridlb rows, one per ssYear. Each row is
        /// otherwise zeroed, like the first block of CreateMdthzbXML.
        /// </summary>
        static void CreateMdthzbFbXML(string path, DataRow sysinf)
        {
            if (!path.EndsWith("\\")) { path += "\\"; }
            string p = path + "CKTS_0305001017_0001.xml";
            XmlDocument document = Server.CreateTssbXMLHeader("cktsmdtsltshzfbxxYwbw", "CKTS_0305001017_0001.xsd");

            XmlNode root = document.SelectSingleNode("taxML");

            XmlElement grid = document.CreateElement("cktsmdtsltshzfbxxGrid");
            // The year is the first four characters of sb_ym. The as-cast turns a non-string value
            // into null, and Substring then throws NullReferenceException. A value shorter than
            // four characters throws ArgumentOutOfRangeException, and non-digits make int.Parse
            // throw FormatException.
            int year = int.Parse((sysinf["sb_ym"] as string).Substring(0, 4));

            // Runs twice, previous year first: if the first four characters parse to Y, rows are
            // written for Y-1 and then Y. Every row keeps the full sb_ym in sbYm.
            for (int i = year - 1; i <= year; i++)
            {
                XmlElement meta = document.CreateElement("cktsmdtsltshzfbxxGridlb");

                AppendXmlNode(document, meta, "sbYm", (string)sysinf["sb_ym"]);
                AppendXmlNode(document, meta, "ssYear", i.ToString());
                AppendXmlNode(document, meta, "usdAmtHw", "0");
                AppendXmlNode(document, meta, "usdAmtLw", "0");
                AppendXmlNode(document, meta, "usdAmt", "0");
                AppendXmlNode(document, meta, "rmbAmtHw", "0");
                AppendXmlNode(document, meta, "rmbAmtLw", "0");
                AppendXmlNode(document, meta, "dqmdtckhwlwxse", "0");
                AppendXmlNode(document, meta, "rmbAmtZf", "0");
                AppendXmlNode(document, meta, "rmbAmt", "0");
                AppendXmlNode(document, meta, "rmbCe", "0");
                AppendXmlNode(document, meta, "dqdzbqAmt", "0");
                AppendXmlNode(document, meta, "dqdzqqAmt", "0");
                AppendXmlNode(document, meta, "dqdzbqLw", "0");
                AppendXmlNode(document, meta, "dqdzqqLw", "0");
                AppendXmlNode(document, meta, "qqdzqqAmt", "0");
                AppendXmlNode(document, meta, "qqdzqqLw", "0");
                AppendXmlNode(document, meta, "qqdzsqAmt", "0");
                AppendXmlNode(document, meta, "qqxxsqAmt", "0");
                AppendXmlNode(document, meta, "qbdzxxqqckhwxse", "0");
                AppendXmlNode(document, meta, "qbdzqqysfwmdtsjsje", "0");
                AppendXmlNode(document, meta, "dzqqAmt", "0");
                AppendXmlNode(document, meta, "msUsdAmt", "0");
                AppendXmlNode(document, meta, "msRmbAmt", "0");
                AppendXmlNode(document, meta, "qbckUsdAmt", "0");
                AppendXmlNode(document, meta, "qbckRmbAmt", "0");
                AppendXmlNode(document, meta, "bymdtAmt", "0");
                AppendXmlNode(document, meta, "ztsceHw", "0");
                AppendXmlNode(document, meta, "ztsceLw", "0");
                AppendXmlNode(document, meta, "ztsce", "0");
                AppendXmlNode(document, meta, "sqbmzdkdje", "0");
                AppendXmlNode(document, meta, "bmzdkdje", "0");
                AppendXmlNode(document, meta, "bmzdkse", "0");
                AppendXmlNode(document, meta, "bmzdkseCe", "0");
                AppendXmlNode(document, meta, "jzbmzdkdje", "0");
                AppendXmlNode(document, meta, "tsAmtHw", "0");
                AppendXmlNode(document, meta, "tsAmtLw", "0");
                AppendXmlNode(document, meta, "tsAmt", "0");
                AppendXmlNode(document, meta, "sqjzmdtdje", "0");
                AppendXmlNode(document, meta, "mdtdje", "0");
                AppendXmlNode(document, meta, "mdtse", "0");
                AppendXmlNode(document, meta, "jzmdtdje", "0");
                AppendXmlNode(document, meta, "qmldse", "0");
                AppendXmlNode(document, meta, "jsqmldse", "0");
                AppendXmlNode(document, meta, "ytseHw", "0");
                AppendXmlNode(document, meta, "ytseLw", "0");
                AppendXmlNode(document, meta, "ytse", "0");
                AppendXmlNode(document, meta, "mdseHw", "0");
                AppendXmlNode(document, meta, "mdseLw", "0");
                AppendXmlNode(document, meta, "mdse", "0");
                AppendXmlNode(document, meta, "sbFlag", "R");
                AppendXmlNode(document, meta, "shFlag", "");
                AppendXmlNode(document, meta, "note", "");
                AppendXmlNode(document, meta, "flag", "");

                grid.AppendChild(meta);
            }
            // The grid is attached once, after both rows are built.
            root.AppendChild(grid);

            document.Save(p);
        }

        /// <summary>
        /// Writes CKTS_0305001018_0001.xml with one zeroed Gridlb row of Num/Rec count pairs and
        /// amounts, plus the sb_ym month. Unlike the other writers, note comes before sbFlag here.
        /// </summary>
        static void CreateTszlbXML(string path, DataRow sysinf)
        {
            if (!path.EndsWith("\\")) { path += "\\"; }
            string p = path + "CKTS_0305001018_0001.xml";
            XmlDocument document = Server.CreateTssbXMLHeader("cktsmdtsltszlxxYwbw", "CKTS_0305001018_0001.xsd");

            XmlNode root = document.SelectSingleNode("taxML");

            XmlElement grid = document.CreateElement("cktsmdtsltszlxxGrid");

            XmlElement meta = document.CreateElement("cktsmdtsltszlxxGridlb");

            AppendXmlNode(document, meta, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(document, meta, "dqckNum", "0");
            AppendXmlNode(document, meta, "dqckRec", "0");
            AppendXmlNode(document, meta, "qqckNum", "0");
            AppendXmlNode(document, meta, "qqckRec", "0");
            AppendXmlNode(document, meta, "gjysNum", "0");
            AppendXmlNode(document, meta, "gjysRec", "0");
            AppendXmlNode(document, meta, "yfsjNum", "0");
            AppendXmlNode(document, meta, "yfsjRec", "0");
            AppendXmlNode(document, meta, "syykNum", "0");
            AppendXmlNode(document, meta, "syykRec", "0");
            AppendXmlNode(document, meta, "tshzNum", "0");
            AppendXmlNode(document, meta, "invNum", "0");
            AppendXmlNode(document, meta, "ckUsdAmt", "0");
            AppendXmlNode(document, meta, "ckbgdNum", "0");
            AppendXmlNode(document, meta, "dlckNum", "0");
            AppendXmlNode(document, meta, "hxdNum", "0");
            AppendXmlNode(document, meta, "yqzmNum", "0");
            AppendXmlNode(document, meta, "qtpzNum", "0");
            AppendXmlNode(document, meta, "yfsjdjNum", "0");
            AppendXmlNode(document, meta, "yfsjhtNum", "0");
            AppendXmlNode(document, meta, "yfsjfpNum", "0");
            AppendXmlNode(document, meta, "yfsjpzNum", "0");
            AppendXmlNode(document, meta, "ljjkNum", "0");
            AppendXmlNode(document, meta, "ljjkRec", "0");
            AppendXmlNode(document, meta, "scdjNum", "0");
            AppendXmlNode(document, meta, "scdjRec", "0");
            AppendXmlNode(document, meta, "schxNum", "0");
            AppendXmlNode(document, meta, "schxRec", "0");
            AppendXmlNode(document, meta, "bsljNum", "0");
            AppendXmlNode(document, meta, "bsljRec", "0");
            AppendXmlNode(document, meta, "msycNum", "0");
            AppendXmlNode(document, meta, "msycRec", "0");
            AppendXmlNode(document, meta, "jkUsdAmt", "0");
            AppendXmlNode(document, meta, "jkbgdNum", "0");
            AppendXmlNode(document, meta, "dljkNum", "0");
            AppendXmlNode(document, meta, "ssYtse", "0");
            AppendXmlNode(document, meta, "ssYtseLj", "0");
            AppendXmlNode(document, meta, "note", "");
            AppendXmlNode(document, meta, "sbFlag", "R");
            AppendXmlNode(document, meta, "shFlag", "");
            AppendXmlNode(document, meta, "flag", "");

            grid.AppendChild(meta);
            root.AppendChild(grid);

            document.Save(p);
        }

        /// <summary>
        /// Writes the rows of data into numbered files of at most 500 Gridlb entries each and
        /// returns how many files were written. Every part names CKTS_0305001010_0001.xsd as its
        /// schema, whatever its own number.
        /// </summary>
        static int CreateHwckXML(string path, DataTable data)
        {
            int fileCount = 0;
            // Ceiling division by 500: 1000 rows give 2 files, and 1001 rows give 3 files, the
            // last holding only row index 1000.
            if (data.Rows.Count % 500 == 0)
            {
                fileCount = data.Rows.Count / 500;
            }
            else
            {
                fileCount = data.Rows.Count / 500 + 1;
            }

            // Zero rows give zero from the division, so this raises the count to 1 and one file,
            // _0001, is still written.
            if (fileCount == 0) { fileCount = 1; }

            if (!path.EndsWith("\\")) { path += "\\"; }

            for (int y = 0; y < fileCount; y++)
            {
                // ToString("0000") pads the 1-based part number: y = 0 gives
                // CKTS_0305001010_0001.xml and y = 11 gives _0012.
                string p = path + "CKTS_0305001010_" + (y + 1).ToString("0000") + ".xml";
                XmlDocument document = Server.CreateTssbXMLHeader("cktsmdtslhwckxxYwbw", "CKTS_0305001010_0001.xsd");

                XmlNode root = document.SelectSingleNode("taxML");

                XmlElement grid = document.CreateElement("cktsmdtslhwckxxGrid");

                // With no rows the grid gets one empty Gridlb element, so the grid is never
                // written empty.
                if (data == null || data.Rows.Count == 0)
                {
                    XmlElement meta = document.CreateElement("cktsmdtslhwckxxGridlb");
                    grid.AppendChild(meta);
                }

                // Each part covers indexes y*500 through y*500+499, and the break ends the last,
                // partial part at the end of the table.
                for (int i = y * 500; i < (y + 1) * 500; i++)
                {
                    if (i >= data.Rows.Count) { break; }

                    DataRow drHwhj = data.Rows[i];

                    XmlElement meta = document.CreateElement("cktsmdtslhwckxxGridlb");

                    // Text columns are cast with (string), which throws InvalidCastException on
                    // DBNull. Numeric columns go through Convert.ToString, which returns "" for
                    // DBNull. Dates are converted with Convert.ToDateTime and written as
                    // yyyy-MM-dd.
                    AppendXmlNode(document, meta, "sbYm", (string)drHwhj["sb_ym"]);
                    AppendXmlNode(document, meta, "sbNo", (string)drHwhj["sb_no"]);
                    AppendXmlNode(document, meta, "jxsDate", Convert.ToDateTime(drHwhj["jxs_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(document, meta, "ssYear", (string)drHwhj["ss_year"]);
                    AppendXmlNode(document, meta, "ljDate", Convert.ToDateTime(drHwhj["lj_date"]).ToString("yyyy-MM-dd"));
                    AppendXmlNode(document, meta, "hgdjcNo", (string)drHwhj["hgdjc_no"]);
                    AppendXmlNode(document, meta, "bgdNo", (string)drHwhj["bgd_no"]);
                    AppendXmlNode(document, meta, "hxdNo", (string)drHwhj["hxd_no"]);
                    AppendXmlNode(document, meta, "dlzmNo", (string)drHwhj["dlzm_no"]);
                    AppendXmlNode(document, meta, "dzbqFlag", (string)drHwhj["dzbq_flag"]);
                    AppendXmlNode(document, meta, "cmcode", (string)drHwhj["cmcode"]);
                    AppendXmlNode(document, meta, "cmname", (string)drHwhj["cmname"]);
                    AppendXmlNode(document, meta, "hgcmname", (string)drHwhj["hgcmname"]);
                    AppendXmlNode(document, meta, "sbcmcode", (string)drHwhj["sbcmcode"]);
                    AppendXmlNode(document, meta, "sbcmname", (string)drHwhj["sbcmname"]);
                    AppendXmlNode(document, meta, "cmunit", (string)drHwhj["cmunit"]);
                    AppendXmlNode(document, meta, "qnt", Convert.ToString(drHwhj["qnt"]));
                    AppendXmlNode(document, meta, "bicode", (string)drHwhj["bicode"]);
                    AppendXmlNode(document, meta, "biname", (string)drHwhj["biname"]);
                    AppendXmlNode(document, meta, "ybAmt", Convert.ToString(drHwhj["yb_amt"]));
                    AppendXmlNode(document, meta, "ybHl", Convert.ToString(drHwhj["yb_hl"]));
                    AppendXmlNode(document, meta, "rmbAmt", Convert.ToString(drHwhj["rmb_amt"]));
                    AppendXmlNode(document, meta, "usdHl", Convert.ToString(drHwhj["usd_hl"]));
                    AppendXmlNode(document, meta, "usdAmt", Convert.ToString(drHwhj["usd_amt"]));
                    AppendXmlNode(document, meta, "zssl", Convert.ToString(drHwhj["zssl"]));
                    AppendXmlNode(document, meta, "tsl", Convert.ToString(drHwhj["tsl"]));
                    AppendXmlNode(document, meta, "ztsce", Convert.ToString(drHwhj["ztsce"]));
                    AppendXmlNode(document, meta, "tsAmt", Convert.ToString(drHwhj["ts_amt"]));
                    AppendXmlNode(document, meta, "invNo", (string)drHwhj["inv_no"]);
                    AppendXmlNode(document, meta, "zyspNo", (string)drHwhj["zysp_no"]);
                    AppendXmlNode(document, meta, "ywlxcode", (string)drHwhj["ywlxcode"]);
                    AppendXmlNode(document, meta, "ywlx", (string)drHwhj["ywlx"]);
                    // From here on the fields are fixed values rather than row data, except
                    // mdtsYm, which repeats the row's sb_ym, and note, which comes from the row.
                    // itemNo is always 01 and sbFlag is R.
                    AppendXmlNode(document, meta, "xxbqFlag", "");
                    AppendXmlNode(document, meta, "dzsqYm", "");
                    AppendXmlNode(document, meta, "dzsqNo", "");
                    AppendXmlNode(document, meta, "dzsqFlag", "");
                    AppendXmlNode(document, meta, "mdtsYm", (string)drHwhj["sb_ym"]);
                    AppendXmlNode(document, meta, "sbFlag", "R");
                    AppendXmlNode(document, meta, "shFlag", "");
                    AppendXmlNode(document, meta, "note", (string)drHwhj["note"]);
                    AppendXmlNode(document, meta, "htNo", "");
                    AppendXmlNode(document, meta, "itemNo", "01");
                    AppendXmlNode(document, meta, "flag", "");
                    AppendXmlNode(document, meta, "bbFlag", "");
                    AppendXmlNode(document, meta, "zhshFlag", "");
                    AppendXmlNode(document, meta, "zhFlag", "");
                    AppendXmlNode(document, meta, "byFlag", "");

                    grid.AppendChild(meta);
                }

                // The grid is appended after its rows, and each part is saved before the next
                // part's document is built. Parts already written stay on disk if a later row
                // throws.
                root.AppendChild(grid);

                document.Save(p);
            }
            // The count includes the placeholder file written for an empty table, so it is at
            // least 1.
            return fileCount;
        }
        #endregion
    }
}
