/*
 * Implements part of the Server class. It forwards company info, login, password and server-time
 * calls to the remote `client`, and compares local and remote code-version markers. It turns
 * configuration entries from GetConfiguration into normalized service addresses and credentials.
 * It answers code-to-name and name-to-code lookups with inline SQL against the local `db`. Static
 * helpers build and read tax-declaration XML: CreateTssbXMLHeader starts a `taxML` document, each
 * Create method adds one record of zeroed fields and saves it under a fixed file name, and
 * ReadTssbXMLDataTable loads such files back into DataTables.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.Windows.Forms;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelExport;
using JalteRel.Security;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 服务器函数定义类
    /// </summary>
    public partial class Server
    {

        /// <summary>
        /// 获取金三企业信息
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        /// <returns>金三企业信息</returns>
        public DataTable GetTssbCpinfo(string cpcode)
        {
            // Pure pass-through to the remote client. The caller chooses the company code;
            // GetYSUserName passes the current `Cpcode`.
            return client.GetCpinfo(cpcode);
        }
     
        /// <summary>
        /// 生成Filter表达式
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="filterSql">过滤条件</param>
        /// <returns>过滤表达式</returns>
        private string BuilderFilter(string tableName, string filterSql)
        {
            // The company clause always comes first and the caller's filter is ANDed after it. For
            // example, `("cmcode", "x=1")` gives ` where (cmcode.cpcode='C1') and (x=1)` when
            // Cpcode is C1. An empty filter gives only the company clause, with no trailing `and`.
            string result = " where ("+ tableName +".cpcode='" + this.Cpcode + "')";
            return result + (filterSql.Length > 0 ? " and (" + filterSql + ")" : "");
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal: `a'b`
            // becomes `a''b`. A null stays null, and C# string concatenation then inserts nothing,
            // so the lookup compares against `''`.
            return value == null ? null : value.Replace("'", "''");
        }

        private string CheckWebPage(string webPage)
        {
            // Lowercasing here means every address this method returns is lower case, including
            // the uppercase defaults. One fixed numeric host is rewritten to a named host before
            // any parsing.
            webPage = webPage.ToLower().Replace("203.0.113.10","www.vendor-service.example");
            string proto="";
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"http://(?<proto>.*)/invoice", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match mc = r.Match(webPage);
            if (mc.Success)
            {
                proto= mc.Result("${proto}");
                // Looks for a `:digits` port inside the captured host part.
                r = new System.Text.RegularExpressions.Regex(@":(?<proto>[0-9]{1,})", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                mc = r.Match(proto);
                if (mc.Success)
                {
                    if (mc.Result("${proto}") != "8558" && mc.Result("${proto}") != "8668")
                        return webPage.Replace(proto,r.Replace(proto,":8558"));
                    else
                        return webPage;
                }
                else
                    return webPage.Replace(proto, proto+":8558");
            }
            else
                //默认为测试服务器
                return "HTTP://www.vendor-service.example:8558/InvoiceAssistantService/";
        }

        /// <summary>
        /// 获取服务器网站地址
        /// </summary>
        /// <returns>服务器网站地址</returns>
        public string GetWebPage()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["WebPage"];
            if (webPage == "")
                //默认为测试服务器
                webPage = "HTTP://www.vendor-service.example:8558/InvoiceAssistantService/";
            else
            {
                webPage = webPage.ToLower();
                if (!webPage.StartsWith("http://"))
                    webPage = "http://" + webPage;
                if (!webPage.EndsWith("/"))
                    webPage += "/";
            }
            // Every result, the default included, goes through the port normalization in
            // CheckWebPage. The default already carries an accepted port, so it only comes back
            // lowercased.
            return CheckWebPage(webPage);
        }

        public string GetGSWebPage()
        {
            string webPage = "";
            // Same normalization as GetWebPage, but reads the `GSWebPage` setting. An empty value
            // falls back to the same default address.
            webPage = (string)GetConfiguration()["GSWebPage"];
            if (webPage == "")
                //默认为测试服务器
                webPage = "HTTP://www.vendor-service.example:8558/InvoiceAssistantService/";
            else
            {
                webPage = webPage.ToLower();
                if (!webPage.StartsWith("http://"))
                    webPage = "http://" + webPage;
                if (!webPage.EndsWith("/"))
                    webPage += "/";
            }
            return CheckWebPage(webPage);
        }

        /// <summary>
        /// 获取网上认证网址
        /// </summary>
        /// <returns>网上认证网址</returns>
        public string GetYSWebPage()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["YSWebPage"];

            //认证平台升级
            if (webPage.IndexOf("100.0.0") >= 0)
                return "https://norrotor.zhejiang.chinatax.gov.cn/";

            if (webPage == "")
                webPage = "http://norrotor.zhejiang.chinatax.gov.cn/";
            else
            {
                webPage = webPage.ToLower();
                // The value was already lowercased just above, so the extra ToLower calls do not
                // change the result.
                if (!webPage.ToLower().StartsWith("http://") && !webPage.ToLower().StartsWith("https://"))
                    webPage = "http://" + webPage;
                if (!webPage.EndsWith("/"))
                    webPage += "/";
            }
            return webPage;
        }

        /// <summary>
        /// 获取认证网址用户名
        /// </summary>
        /// <returns>认证网址用户名</returns>
        public string GetYSUserName()
        {
            // Asks the remote service about the current company. The first row's `shxy_no` column
            // becomes the user name; an empty result gives an empty string.
            DataTable dt=GetTssbCpinfo(Cpcode);
            if (dt.Rows.Count > 0)
                return (string)dt.Rows[0]["shxy_no"];
            else
                return "";
        }

        /// <summary>
        /// 获取认证网址口令
        /// </summary>
        /// <returns>认证网址口令</returns>
        public string GetYSPassword()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["YSPassword"];
            // A whitespace-only password is collapsed to an empty string, so callers can test for
            // `""`. Other values are returned untrimmed.
            if (webPage.Trim() == "")
                webPage = "";
           
            return webPage;
        }

        /// <summary>
        /// 获取CA口令
        /// </summary>
        /// <returns>认证网址口令</returns>
        public string GetCAPassword()
        {
            string webPage = "";
            // A blank or whitespace-only setting is replaced by a fixed default password, so this
            // method does not return an empty string.
            webPage = (string)GetConfiguration()["CAPassword"];
            if (webPage.Trim() == "")
                webPage = "12345678";

            return webPage;
        }
        /// <summary>
        /// 获取电子口岸用户名
        /// </summary>
        /// <returns>认证网址用户名</returns>
        public string GetChinaPortUserName()
        {
            string webPage = "";
            // Returned exactly as configured, with no blank check.
            webPage = (string)GetConfiguration()["ChinaPortUserName"];
            return webPage;
        }

        /// <summary>
        /// 获取电子口岸口令
        /// </summary>
        /// <returns>认证网址口令</returns>
        public string GetChinaPortPassword()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["ChinaPortPassword"];
            // Same blank-to-empty rule as GetYSPassword.
            if (webPage.Trim() == "")
                webPage = "";

            return webPage;
        }
        /// <summary>
        /// 获取电子口岸CA口令
        /// </summary>
        /// <returns>认证网址口令</returns>
        public string GetChinaPortCAPassword()
        {
            string webPage = "";
            // Same blank-to-empty rule as GetYSPassword.
            webPage = (string)GetConfiguration()["ChinaPortCAPassword"];
            if (webPage.Trim() == "")
                webPage = "";

            return webPage;
        }

        /// <summary>
        /// 获取服务器网站地址
        /// </summary>
        /// <returns>服务器网站地址</returns>
        public string GetWebTssbPage()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["WebTssbPage"];
            if (webPage == "")
                //默认为区局地址
                webPage = "https://norrotor.zhejiang.chinatax.gov.cn/bjts/";
            else
            {
                webPage = webPage.ToLower();
                if (!webPage.ToLower().StartsWith("http://") && !webPage.ToLower().StartsWith("https://"))
                    webPage = "https://" + webPage;
                if (!webPage.EndsWith("/"))
                    webPage += "/";
                // Any configured address containing this fragment is discarded in favour of the
                // fixed district address.
                if (webPage.IndexOf("tonlan") >= 0)
                    return "https://norrotor.zhejiang.chinatax.gov.cn/bjts/" ;
            }
            return webPage;
        }

        /// <summary>
        /// 检查本地数据库与程序是否匹配
        /// </summary>
        public void CheckDatabaseVersion()
        {
            // Login is refused with an exception whenever the version stored in the local database
            // differs from the program's `DatabaseVersion`. A database with no version row reads
            // as `""`.
            if (GetDatabaseVersion() != DatabaseVersion)
                throw new Exception("程序版本与数据库版本不匹配，登录失败！");
        }

        /// <summary>
        /// 检查商品码版本是否有更新
        /// </summary>
        /// <returns>
        /// 返回false，为不更新;
        /// 否则为更新;
        /// </returns>
        public bool CheckCmcodeVersion()
        {
            string s1 = "";
            string s2 = "";

            // Reads the local code table's version marker from the row whose code is 商品码版本, using
            // its `name` column.
            DataTable dt = GetAllCmcode("cmcode.code='商品码版本'");
            if (dt.Rows.Count > 0)
                s1 = (string)dt.Rows[0]["name"];
            // Reads the same marker from the server for the current company.
            dt = client.GetAllCmcode(Cpcode, "cmcode.code='商品码版本'");
            if (dt.Rows.Count > 0)
                s2 = (string)dt.Rows[0]["name"];
            // Any difference counts as an update, including a marker missing on only one side
            // (`""` versus a value). Both missing also compares equal and gives false.
            if (s1 == s2)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查商品码版本是否有更新
        /// </summary>
        /// <returns>
        /// 返回false，为不更新;
        /// 否则为更新;
        /// </returns>
        public bool CheckSwCmcodeVersion()
        {
            string s1 = "";
            string s2 = "";

            // The marker here is the `content` of the row coded `1`, read locally and then from
            // the server.
            DataTable dt = GetAllSwCmcode("swcmcode.code='1'");
            if (dt.Rows.Count > 0)
                s1 = (string)dt.Rows[0]["content"];
            dt = client.GetAllSwCmcode(Cpcode, "swcmcode.code='1'");
            if (dt.Rows.Count > 0)
                s2 = (string)dt.Rows[0]["content"];
            // An empty or missing server value always reports an update. False is returned only
            // when the server has a value and the local one equals it. For example, local `v1`
            // with server `""` gives true.
            if (s2 != "" && s1 == s2)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取数据据版本
        /// </summary>
        /// <returns>数据据的版本</returns>
        private string GetDatabaseVersion()
        {
            string s = "";
            // Reads the `value` of the `name='version'` row from the local `information` table.
            // With no such row the result is `""`, which CheckDatabaseVersion then compares like
            // any other value.
            DataTable dt = db.ExecuteDataTable(System.Data.CommandType.Text, "select * from information where name='version'", "version");
            if (dt.Rows.Count > 0)
                s = (string)dt.Rows[0]["value"];
            else
                s = "";
            return s;
        }

        /// <summary>
        /// 登录服务器
        /// </summary>
        /// <param name="regCode">注册码</param>
        /// <param name="password">密码</param>
        /// <returns>登录结果</returns>
        public LoginResult Login(string regCode, string password)
        {
            try
            {
                // The password is encrypted through `jmobj.EncryptString` before it leaves this
                // class; only the registration code goes to the server as given. The result object
                // comes from the server unchanged.
                LoginResult s = client.Login(regCode, jmobj.EncryptString(password));
                return s;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// 远程密码
        /// </summary>
        /// <param name="regCode">注册码</param>
        /// <param name="password">密码</param>
        public void ChangePassword(string regCode, string password)
        {
            try
            {
                // Uses the same encryption as Login, so the stored credential and later login
                // attempts are encrypted the same way.
                client.ChangePassword(regCode, jmobj.EncryptString(password));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <returns>服务器时间</returns>
        public DateTime GetServerDateTime()
        {
            // Returns the remote server's clock, not the local machine's.
            return client.GetServerDateTime();
        }

        /// <summary>
        /// 获取单位编码
        /// </summary>
        /// <param name="name">单位名称</param>
        /// <returns>单位编码</returns>
        public string Getdwcode(string name)
        {
            // Every lookup below follows one pattern: a single-column query on a small code table,
            // with the value escaped by EscapeSql. The `iif(isnull(..),'',..)` maps a stored null
            // in a matching row to an empty string before the string cast.
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from dwcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取单位名称
        /// </summary>
        /// <param name="code">单位编码</param>
        /// <returns>单位名称</returns>
        public string Getdwname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from dwcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取卡口编码
        /// </summary>
        /// <param name="name">卡口名称</param>
        /// <returns>卡口编码</returns>
        public string Getkacode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from kacode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取卡口名称
        /// </summary>
        /// <param name="code">卡口编码</param>
        /// <returns>卡口名称</returns>
        public string Getkaname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from kacode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取途径国编码
        /// </summary>
        /// <param name="name">途径国名称</param>
        /// <returns>途径国编码</returns>
        public string Gettdcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from tdcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取途径国名称
        /// </summary>
        /// <param name="code">途径国编码</param>
        /// <returns>途径国名称</returns>
        public string Gettdname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from tdcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取运输编码
        /// </summary>
        /// <param name="name">运输名称</param>
        /// <returns>运输编码</returns>
        public string Getyscode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from yscode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取运输名称
        /// </summary>
        /// <param name="code">运输编码</param>
        /// <returns>运输名称</returns>
        public string Getysname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from yscode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取监管方式关系名称
        /// </summary>
        /// <param name="code">监管方式关系编码</param>
        /// <returns>监管方式关系名称</returns>
        public string Getjhname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from jhcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取贸易方式编码
        /// </summary>
        /// <param name="name">贸易方式名称</param>
        /// <returns>贸易方式编码</returns>
        public string Getgkcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from gkcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取贸易方式名称
        /// </summary>
        /// <param name="code">贸易方式编码</param>
        /// <returns>贸易方式名称</returns>
        public string Getgkname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from gkcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取地区编码
        /// </summary>
        /// <param name="name">地区名称</param>
        /// <returns>地区编码</returns>
        public string Getdqcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from dqcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取地区名称
        /// </summary>
        /// <param name="code">地区编码</param>
        /// <returns>地区名称</returns>
        public string Getdqname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from dqcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取币制名称
        /// </summary>
        /// <param name="code">币制编码</param>
        /// <returns>币制名称</returns>
        public string Getbzname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from bzcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取国别编码
        /// </summary>
        /// <param name="name">国别名称</param>
        /// <returns>国别编码</returns>
        public string Getgbcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from gbcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取国别名称
        /// </summary>
        /// <param name="code">国别编码</param>
        /// <returns>国别名称</returns>
        public string Getgbname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from gbcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取成交方式编码
        /// </summary>
        /// <param name="name">成交方式名称</param>
        /// <returns>成交方式编码</returns>
        public string Getcjcode(string name)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from cjcode where name='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取成交方式名称
        /// </summary>
        /// <param name="code">成交方式编码</param>
        /// <returns>成交方式名称</returns>
        public string Getcjname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from cjcode where code='" + EscapeSql(code) + "'");
        }

        /// <summary>
        /// 获取费用标志编码
        /// </summary>
        /// <param name="name">费用标志名称</param>
        /// <returns>费用标志编码</returns>
        public string Getbicode(string name)
        {
            // 人民币元 is mapped to 人民币 before lookup. The query then matches either the full `name`
            // or the `shortname`, so both spellings resolve to the same code.
            if (name == "人民币元")
                name = "人民币";
             return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(code),'',code) as code from bicode where name='" + EscapeSql(name) + "' or shortname='" + EscapeSql(name) + "'");
        }

        /// <summary>
        /// 获取费用标志名称
        /// </summary>
        /// <param name="code">费用标志编码</param>
        /// <returns>费用标志名称</returns>
        public string Getbiname(string code)
        {
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(name),'',name) as name from bicode where code='" + EscapeSql(code) + "'");
        }
        /// <summary>
        /// 获取费用标志简称
        /// </summary>
        /// <param name="code">费用标志编码</param>
        /// <returns>费用标志简称</returns>
        public string Getbishortname(string code)
        {
            // Reads `shortname` but aliases it as `name`. ExecuteScalar takes the first column
            // either way.
            return (string)db.ExecuteScalar(CommandType.Text, "select iif(isnull(shortname),'',shortname) as name from bicode where code='" + EscapeSql(code) + "'");
        }

        public static string ConvertColumnName(string columnName)
        {
            // Converts between underscore and camel forms, and the direction depends on whether an
            // underscore is present. With an underscore, the text is lowercased, a letter after
            // `_` is uppercased, and the underscores are removed: `SHXY_NO` becomes `shxyNo`.
            // Without one, each character equal to its own uppercase form gets `_` before it and
            // is lowercased: `shxyNo` becomes `shxy_no`.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            char[] chName = columnName.ToCharArray();
            char[] chUpName = columnName.ToUpper().ToCharArray();
            char[] chLoName = columnName.ToLower().ToCharArray();
            if (columnName.IndexOf("_") >= 0)
            {
                for (int i = 0; i < chName.Length; i++)
                {
                    // The `i > 1` test means an underscore at index 0 does not uppercase the next
                    // character: `_ab` becomes `ab`.
                    if (i > 1 && chName[i - 1] == '_')
                        sb.Append(chUpName[i].ToString());
                    else
                        sb.Append(chLoName[i].ToString());
                }
                return sb.ToString().Replace("_", "");
            }
            else
            {
                for (int i = 0; i < chName.Length; i++)
                {
                    // Digits and other characters without case also equal their uppercase form, so
                    // they too get a leading underscore: `a1` becomes `a_1`.
                    if (chName[i] == chUpName[i])
                        sb.Append("_");
                    sb.Append(chLoName[i].ToString());
                }
                return sb.ToString();
            }
        }

        public static XmlDocument CreateTssbXMLHeader(string xsiType, string xsdName)
        {
            // Builds the shared skeleton of every declaration file: an XML declaration with UTF-8,
            // then a `taxML` root. The callers locate the root by the name `taxML` and append a
            // grid element under it.
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = d.CreateElement("taxML");
            // `xsi:type` is created in the XML Schema instance namespace and carries the caller's
            // record type name, such as `cktsmdtslnsbxxYwbw`.
            XmlAttribute xsiTypeAtt = d.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            xsiTypeAtt.Value = xsiType;
            root.Attributes.Append(xsiTypeAtt);
            // These three attributes are filled with the literal text `String`.
            root.SetAttribute("bbh", "String");
            root.SetAttribute("xmlbh", "String");
            root.SetAttribute("xmlmc", "String");
            XmlAttribute xsiSchemaLocation = d.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            // The schema location pairs the tax data namespace with the caller's file name,
            // separated by one space as the xsi:schemaLocation format requires.
            xsiSchemaLocation.Value = "http://www.chinatax.gov.cn/dataspec/ " + xsdName;
            root.Attributes.Append(xsiSchemaLocation);
            root.SetAttribute("xmlns", "http://www.chinatax.gov.cn/dataspec/");
            d.AppendChild(root);
            return d;
        }

        public static DataTable ReadTssbXMLDataTable(string xmlFileName)
        {
            // Reads one declaration file. The root, grid and record levels the Create methods
            // write give three nested element levels, and only a result with exactly three tables
            // is accepted.
            DataSet ds = new DataSet();
            try
            {
                ds.ReadXml(xmlFileName);
            }
            catch 
            {
                // A read that fails for any reason triggers DecryptSignedData on the same file,
                // then a second read of the same path. An exception from that second read
                // propagates to the caller.
                DecryptSignedData(xmlFileName);
                ds.ReadXml(xmlFileName);
            }
            if (ds.Tables.Count == 3)
            {
                // The third table, holding the record rows, is copied so the result does not
                // belong to the temporary DataSet. Its last column is removed before returning.
                // Any other table count returns null.
                DataTable dt=ds.Tables[2].Copy();
                dt.Columns.RemoveAt(ds.Tables[2].Columns.Count - 1);
                return dt;
            }
            else
            {
                return null;
            }
        }

        public static DataTable ReadTssbXMLDataTable(string path, string bzdsDm)
        {
            // Accepts a folder with or without a trailing separator and appends one when missing.
            if (path[path.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                path += System.IO.Path.DirectorySeparatorChar;
            DataTable d = null;
            DataSet ds = new DataSet();            
            try
            {
                // The index file has two possible names. The upper-case `.XML` name is used when
                // it exists, otherwise the other one. The failure path repeats that choice,
                // decrypts the chosen file, and reads it again.
                if (System.IO.File.Exists(path + "CKTSmdtslfbqd.XML"))
                    ds.ReadXml(path + "CKTSmdtslfbqd.XML");
                else
                    ds.ReadXml(path + "CKTSmtsslfbqd.xml");
            }
            catch
            {
                if (System.IO.File.Exists(path + "CKTSmdtslfbqd.XML"))
                {
                    DecryptSignedData(path + "CKTSmdtslfbqd.XML");
                    ds.ReadXml(path + "CKTSmdtslfbqd.XML");
                }
                else
                {
                    DecryptSignedData(path + "CKTSmtsslfbqd.XML");
                    ds.ReadXml(path + "CKTSmtsslfbqd.xml");
                }
            }
            // The index must parse into exactly four tables, and its fourth holds one row per data
            // file. Rows whose `bzdsDm` equals the requested value name a file in `wjm`, relative
            // to the same folder.
            if (ds.Tables.Count == 4)
            {
                DataRow[] drs=ds.Tables[3].Select("bzdsDm='" + bzdsDm + "'");
                foreach (DataRow dr in drs)
                {
                    // The first matching file supplies the result table and its columns. Rows from
                    // each later file are appended with ImportRow, which copies values into the
                    // first table's schema.
                    if (d == null)
                    {
                        d = ReadTssbXMLDataTable(path + (string)dr["wjm"]);
                    }
                    else
                    {
                        DataTable dtmp = ReadTssbXMLDataTable(path + (string)dr["wjm"]);
                        foreach (DataRow drmp in dtmp.Rows)
                        {
                            d.ImportRow(drmp);
                        }
                    }
                }
                // Null comes back when no index row matches, as well as when the table count is
                // wrong.
                return d;
            }
            else
            {
                return null;
            }
        }

        private static void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            // A null value leaves an empty element, while `""` sets empty inner text. Both
            // serialize as an element with no content.
            XmlElement e = document.CreateElement(name);
            if (value != null)
                e.InnerText = value;
            parentNode.AppendChild(e);
        }

        /// <summary>
        /// 创建进口增值税纳税(出口免)明细-下载(0305001012)xml
        /// </summary>
        private static void CreateNsbbXML(string path, DataRow sysinf)
        {
            // The fixed file name is appended to the folder, after a backslash is added if the
            // folder lacks one. An existing file of that name is overwritten by Save.
            if (!path.EndsWith("\\"))
                path += "\\";
            string fileName = path + "CKTS_0305001012_0001.xml";
            XmlDocument d = CreateTssbXMLHeader("cktsmdtslnsbxxYwbw", "CKTS_0305001012_0001.xsd");
            XmlNode root = d.SelectSingleNode("taxML");
            // The structure is `taxML` › grid › one record element, which is the three-level
            // layout ReadTssbXMLDataTable(string) expects. Apart from the month from
            // `sysinf["sb_ym"]`, every amount is written as `0`, the declaration flag as `R`, and
            // the remaining fields empty.
            XmlElement parentElement1 = d.CreateElement("cktsmdtslnsbxxGrid");

            XmlElement parentElement2 = d.CreateElement("cktsmdtslnsbxxGridlb");
            // The direct cast requires `sb_ym` to hold a string. A DBNull value throws an
            // InvalidCastException.
            AppendXmlNode(d, parentElement2, "sbYm", (string)sysinf["sb_ym"]);           //*税款所属月份 
            AppendXmlNode(d, parentElement2, "rmbAmt", "0");               //*本月限额减免税进口物资价值(人民币/元) 
            AppendXmlNode(d, parentElement2, "rmbAmtLj", "0");            //*累计限额减免税进口物资价值(人民币/元) 
            AppendXmlNode(d, parentElement2, "bmzdkse", "0");             //*补税保密资格对应退税额(本月) 
            AppendXmlNode(d, parentElement2, "bmzdkseLj", "0");           //*补税保密资格对应退税额(累计) 
            AppendXmlNode(d, parentElement2, "xxse", "0");                //*限额限制退税额 
            AppendXmlNode(d, parentElement2, "jxse", "0");                //*当月机电类商品可退税额 
            AppendXmlNode(d, parentElement2, "sqldse", "0");              //*本年度剩余退税额 
            AppendXmlNode(d, parentElement2, "jxsezc", "0");              //*同一保密资格当月机电类商品可退税额支持额 
            AppendXmlNode(d, parentElement2, "ytse", "0");                //*本月已退税额 
            AppendXmlNode(d, parentElement2, "cbse", "0");                //*已超本年度当月退税额度累计金额 
            AppendXmlNode(d, parentElement2, "ydkse", "0");               //*对应已退税额（本月） 
            AppendXmlNode(d, parentElement2, "sdkse", "0");               //*对应已退税额（累计） 
            AppendXmlNode(d, parentElement2, "ynse", "0");                //*本月应退税额(申报值) 
            AppendXmlNode(d, parentElement2, "qmldse", "0");              //*实际申报时免抵退已退余额（截至上次申报月份末） 
            AppendXmlNode(d, parentElement2, "sbFlag", "R");              //*申报标识（A-审核申报,S-申报减免,R-申报退税,B-审核变更,C-审核退税） 
            AppendXmlNode(d, parentElement2, "shFlag", "");               //审核标识（00-未审核，10-审核申报，11-审核变更，12-审核退库） 
            AppendXmlNode(d, parentElement2, "note", "");                   //备注 
            AppendXmlNode(d, parentElement2, "flag", "");                   //备用字段 
            parentElement1.AppendChild(parentElement2);
            root.AppendChild(parentElement1);
            d.Save(fileName);
        }
        /// <summary>
        /// 创建免抵退-特殊货物汇总表(0305001016)xml
        /// </summary>
        private static void CreateMdthzbXML(string path, DataRow sysinf)
        {
            // Same pattern as CreateNsbbXML for the summary form: one record of zeroed
            // current-month and cumulative amounts, saved over any existing file of the fixed
            // name.
            if (!path.EndsWith("\\"))
                path += "\\";
            string fileName = path + "CKTS_0305001016_0001.xml";
            XmlDocument d = CreateTssbXMLHeader("cktsmdtsltshzxxYwbw", "CKTS_0305001016_0001.xsd");
            XmlNode root = d.SelectSingleNode("taxML");
            XmlElement parentElement1 = d.CreateElement("cktsmdtsltshzxxGrid");

            XmlElement parentElement2 = d.CreateElement("cktsmdtsltshzxxGridlb");
            AppendXmlNode(d, parentElement2, "sbym", (string)sysinf["sb_ym"]);           //*税款所属月份
            AppendXmlNode(d, parentElement2, "usdAmtHw", "0");            //*免税购进料件、国内购进料件-合资格料件-合资格料件（美元本月） 
            AppendXmlNode(d, parentElement2, "usdAmtLw", "0");            //*免税购进料件、国内购进料件-合资格料件-履保料件（美元本月） 
            AppendXmlNode(d, parentElement2, "usdAmt", "0");              //*免税购进料件、国内购进料件-合资格料件-合计（美元本月） 
            AppendXmlNode(d, parentElement2, "rmbamthw", "0");             //*免税购进料件、国内购进料件-合资格料件-合资格料件（人民币本月） 
            AppendXmlNode(d, parentElement2, "rmbAmtLw", "0");            //*免税购进料件、国内购进料件-合资格料件-履保料件（人民币本月） 
            AppendXmlNode(d, parentElement2, "dqmdtckhwlwxse", "0");      //*当期出口特殊货物(履保料件、外保内)的进项税额 
            AppendXmlNode(d, parentElement2, "rmbAmtZf", "0");            //*免税购进料件、国内购进料件-暂免征税的料件（人民币本月） 
            AppendXmlNode(d, parentElement2, "rmbamt", "0");              //*免税购进料件、国内购进料件-合计（人民币本月） 
            AppendXmlNode(d, parentElement2, "rmbCe", "0");                //*免税购进料件、国内购进料件-差额（人民币本月） 
            AppendXmlNode(d, parentElement2, "dqdzbqAmt", "0");           //*当期保税区销售保税区外货物(美元本月)金额（上述专票对应清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzqqAmt", "0");           //*当期保税区销售保税区外货物(美元本月)金额（退税进度清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzbqLw", "0");            //*当期保税区销售保税区外货物(人民币本月)金额（上述专票对应清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzqqLw", "0");            //*当期保税区销售保税区外货物(人民币本月)金额（退税进度清单金额） 
            AppendXmlNode(d, parentElement2, "qqdzqqAmt", "0");           //*其他企业当期销售保税区外货物（美元本月） 
            AppendXmlNode(d, parentElement2, "qqdzqqLw", "0");            //*其他企业当期销售保税区外货物（人民币本月） 
            AppendXmlNode(d, parentElement2, "qqdzsqAmt", "0");           //*其他企业当期销售保税区外货物(退税进度清单上的金额) 
            AppendXmlNode(d, parentElement2, "qqxxsqAmt", "0");           //*其他企业当期销售保税区外货物上涉及的消项税额(前两项对应的清单上的进项税额) 
            AppendXmlNode(d, parentElement2, "qbdzxxqqckhwxse", "0");     //*前期包含对区外销售货物对应的进项税额 
            AppendXmlNode(d, parentElement2, "qbdzqqysfwmdtsjsje", "0");  //*前期对区外销售货物中应免抵退税计税金额 
            AppendXmlNode(d, parentElement2, "dzqqAmt", "0");             //*对保税区内企业销售货物（美元本月）金额（退税进度清单金额） 
            AppendXmlNode(d, parentElement2, "msUsdAmt", "0");            //*本月未收汇上月下半月出口额（美元） 
            AppendXmlNode(d, parentElement2, "msRmbAmt", "0");            //*本月未收汇上月下半月出口额（人民币元） 
            AppendXmlNode(d, parentElement2, "qbckUsdAmt", "0");          //*前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（美元） 
            AppendXmlNode(d, parentElement2, "qbckRmbAmt", "0");          //*前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（人民币） 
            AppendXmlNode(d, parentElement2, "bymdtAmt", "0");            //*本月剔除免抵退出口额（美元） 
            AppendXmlNode(d, parentElement2, "ztsceHw", "0");             //*总体差额（合资格料件） 
            AppendXmlNode(d, parentElement2, "ztsceLw", "0");             //*总体差额（履保料件） 
            AppendXmlNode(d, parentElement2, "ztsce", "0");               //*总体差额（合计） 
            AppendXmlNode(d, parentElement2, "sqbmzdkdje", "0");          //*本月补免抵退税额计税金额 
            AppendXmlNode(d, parentElement2, "bmzdkdje", "0");            //*本月补免抵退出口额 
            AppendXmlNode(d, parentElement2, "bmzdkse", "0");             //*本月补免抵退税额(申报值) 
            AppendXmlNode(d, parentElement2, "bmzdkseCe", "0");           //*本月补免抵退税额(差额) 
            AppendXmlNode(d, parentElement2, "jzbmzdkdje", "0");           //*本期计算补免抵退税额金额 
            AppendXmlNode(d, parentElement2, "tsAmtHw", "0");            //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（合资格料件） 
            AppendXmlNode(d, parentElement2, "tsAmtLw", "0");            //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（履保料件） 
            AppendXmlNode(d, parentElement2, "tsamt", "0");               //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（合计） 
            AppendXmlNode(d, parentElement2, "sqjzmdtdje", "0");          //*本期免抵退税额计税金额（同上期） 
            AppendXmlNode(d, parentElement2, "mdtdje", "0");              //*本期免抵退出口额 
            AppendXmlNode(d, parentElement2, "mdtse", "0");               //*本期免抵退税额(申报值) 
            AppendXmlNode(d, parentElement2, "jzmdtdje", "0");             //*本期计算免抵退税额金额 
            AppendXmlNode(d, parentElement2, "qmldse", "0");              //*实际申报时免抵退及补免抵退已退余额（截至上次申报月份末） 
            AppendXmlNode(d, parentElement2, "jsqmldse", "0");             //*计算的免抵退及补免抵退已退余额（截至上次申报月份末） 
            AppendXmlNode(d, parentElement2, "ytsehw", "0");               //*已退税额(合资格料件) 
            AppendXmlNode(d, parentElement2, "ytselw", "0");               //*已退税额(履保料件) 
            AppendXmlNode(d, parentElement2, "ytse", "0");                //*已退税额(合计) 
            AppendXmlNode(d, parentElement2, "mdseHw", "0");              //*免抵退税额（合资格料件） 
            AppendXmlNode(d, parentElement2, "mdseLw", "0");              //*免抵退税额（履保料件） 
            AppendXmlNode(d, parentElement2, "mdse", "0");                //*免抵退税额（合计） 
            AppendXmlNode(d, parentElement2, "sbFlag", "R");               //*申报标识（A-审核申报,S-申报减免,R-申报退税,B-审核变更,C-审核退税） 
            AppendXmlNode(d, parentElement2, "shFlag", "");               //审核标识（00-未审核，10-审核申报，11-审核变更，12-审核退库） 
            AppendXmlNode(d, parentElement2, "note", "");                   //备注 
            AppendXmlNode(d, parentElement2, "flag", "");                   //备用字段 
            AppendXmlNode(d, parentElement2, "usdAmtLj", "0");             //*累计免税购进料件、国内购进料件-合资格料件-合资格料件（美元） 
            AppendXmlNode(d, parentElement2, "usdAmtHwLj", "0");           //*累计免税购进料件、国内购进料件-合资格料件-履保料件（美元） 
            AppendXmlNode(d, parentElement2, "usdAmtLwLj", "0");           //*累计免税购进料件、国内购进料件-合资格料件-合计（美元） 
            AppendXmlNode(d, parentElement2, "mdtckxseLj", "0");           //*累计免抵退出口销售额（美元） 
            AppendXmlNode(d, parentElement2, "rmbAmtZfLj", "0");           //*累计免税购进料件、国内购进料件-暂免征税的料件 
            AppendXmlNode(d, parentElement2, "rmbAmtLj", "0");             //*累计免税购进料件、国内购进料件-合资格料件 
            AppendXmlNode(d, parentElement2, "dqdzbqAmtLj", "0");          //*累计当期保税区销售保税区外货物金额（美元）（上述专票对应清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzqqAmtLj", "0");          //*累计当期保税区销售保税区外货物金额（美元）（退税进度清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzqqLwLj", "0");           //*累计当期保税区销售保税区外货物金额（人民币）（退税进度清单金额） 
            AppendXmlNode(d, parentElement2, "dqdzbqLwLj", "0");           //*累计当期保税区销售保税区外货物金额（人民币）（上述专票对应清单金额） 
            AppendXmlNode(d, parentElement2, "QQDZSQAMTLj", "0");          //*累计其他企业当期销售保税区外货物（美元） 
            AppendXmlNode(d, parentElement2, "qqdzqqLwLj", "0");           //*累计其他企业当期销售保税区外货物（人民币） 
            AppendXmlNode(d, parentElement2, "dqdzqqAmtQbLj", "0");        //*累计对保税区内企业销售货物金额（上月留抵） 
            AppendXmlNode(d, parentElement2, "qbdzysjsAmtLj", "0");        //*累计前期对区外销售货物中应免抵退税计税金额 
            AppendXmlNode(d, parentElement2, "msUsdAmtLj", "0");           //*累计未收汇上月下半月出口额（美元） 
            AppendXmlNode(d, parentElement2, "msRmbAmtLj", "0");           //*累计未收汇上月下半月出口额（人民币元） 
            AppendXmlNode(d, parentElement2, "usdAmtQbLj", "0");           //*累计前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（美元） 
            AppendXmlNode(d, parentElement2, "rmbAmtQbLj", "0");           //*累计前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（人民币） 
            AppendXmlNode(d, parentElement2, "bymdtAmtLj", "0");           //*累计剔除免抵退出口额（美元） 
            AppendXmlNode(d, parentElement2, "ztsCeLj", "0");              //*累计总体差额（合计） 
            AppendXmlNode(d, parentElement2, "ztsceHwLj", "0");            //*累计总体差额（合资格料件） 
            AppendXmlNode(d, parentElement2, "ztsceLwLj", "0");            //*累计总体差额（履保料件） 
            AppendXmlNode(d, parentElement2, "sqbmzdkdjeLj", "0");         //*累计补免抵退税额计税金额 
            AppendXmlNode(d, parentElement2, "bmzdkdjeLj", "0");           //*累计补免抵退出口额 
            AppendXmlNode(d, parentElement2, "bmzdkseLj", "0");            //*累计补免抵退税额(申报值) 
            AppendXmlNode(d, parentElement2, "jzbmzdkdjeLj", "0");          //*累计计算补免抵退税额金额 
            AppendXmlNode(d, parentElement2, "tsAmtLj", "0");             //*累计按“统筹退税政策”在出口收入额度内申报的内销收入总计（合计） 
            AppendXmlNode(d, parentElement2, "tsAmtHwLj", "0");           //*累计按“统筹退税政策”在出口收入额度内申报的内销收入总计（合资格料件） 
            AppendXmlNode(d, parentElement2, "tsAmtLwLj", "0");           //*累计按“统筹退税政策”在出口收入额度内申报的内销收入总计（履保料件） 
            AppendXmlNode(d, parentElement2, "sqjzmdtdjeLj", "0");        //*累计免抵退税额计税金额（同上期） 
            AppendXmlNode(d, parentElement2, "mdtdjeLj", "0");            //*累计免抵退出口额 
            AppendXmlNode(d, parentElement2, "mdtseLj", "0");             //*累计免抵退税额(申报值) 
            AppendXmlNode(d, parentElement2, "jzmdtdjeLj", "0");           //*累计计算免抵退税额金额 
            AppendXmlNode(d, parentElement2, "qmldseLj", "0");            //*累计实际申报时免抵退及补免抵退已退余额（截至上次申报月份末） 
            AppendXmlNode(d, parentElement2, "jsqmldseLj", "0");           //*累计计算的免抵退及补免抵退已退余额（截至上次申报月份末） 
            AppendXmlNode(d, parentElement2, "ytseLj", "0");               //*累计已退税额 
            AppendXmlNode(d, parentElement2, "mdseLj", "0");               //*累计免抵退税额 
            parentElement1.AppendChild(parentElement2);
            root.AppendChild(parentElement1);
            d.Save(fileName);
        }

        /// <summary>
        /// 创建免抵退-特殊货物汇总表 带附表表 ……特殊货物本年度开具(0305001017)xml
        /// </summary>
        private static void CreateMdthzbFbXML(string path, DataRow sysinf)
        {
            if (!path.EndsWith("\\"))
                path += "\\";
            string fileName = path + "CKTS_0305001017_0001.xml";
            XmlDocument d = CreateTssbXMLHeader("cktsmdtsltshzfbxxYwbw", "CKTS_0305001017_0001.xsd");
            XmlNode root = d.SelectSingleNode("taxML");
            XmlElement parentElement1 = d.CreateElement("cktsmdtsltshzfbxxGrid");

            // The year is taken from the first four characters of `sb_ym`, so a value shorter than
            // four characters, or one whose first four characters are not digits, makes this
            // throw.
            int nowYear = int.Parse((sysinf["sb_ym"] as string).Substring(0, 4));

            // Writes exactly two records, one for the previous year and one for the current year.
            // Both carry the same `sbYm`; for example, `201103` produces `ssYear` 2010 and 2011.
            for (int i = nowYear - 1; i <= nowYear; i++)
            {
                XmlElement parentElement2 = d.CreateElement("cktsmdtsltshzfbxxGridlb");
                AppendXmlNode(d, parentElement2, "sbYm", (string)sysinf["sb_ym"]);       //*税款所属月份（格式：201103） 
                AppendXmlNode(d, parentElement2, "ssYear", i.ToString());         //*税款所属年份 
                AppendXmlNode(d, parentElement2, "usdAmtHw", "0");               //*免税购进料件、国内购进料件-合资格料件-合资格料件（美元） 
                AppendXmlNode(d, parentElement2, "usdAmtLw", "0");               //*免税购进料件、国内购进料件-合资格料件-履保料件（美元） 
                AppendXmlNode(d, parentElement2, "usdAmt", "0");                 //*免税购进料件、国内购进料件-合资格料件-合计（美元） 
                AppendXmlNode(d, parentElement2, "rmbAmtHw", "0");                //*免税购进料件、国内购进料件-合资格料件-合资格料件（人民币） 
                AppendXmlNode(d, parentElement2, "rmbAmtLw", "0");               //*免税购进料件、国内购进料件-合资格料件-履保料件（人民币） 
                AppendXmlNode(d, parentElement2, "dqmdtckhwlwxse", "0");         //*当期出口特殊货物(履保料件、外保内)的进项税额 
                AppendXmlNode(d, parentElement2, "rmbAmtZf", "0");               //*免税购进料件、国内购进料件-暂免征税的料件 
                AppendXmlNode(d, parentElement2, "rmbAmt", "0");                 //*免税购进料件、国内购进料件-合计 
                AppendXmlNode(d, parentElement2, "rmbCe", "0");                   //*免税购进料件、国内购进料件-差额 
                AppendXmlNode(d, parentElement2, "dqdzbqAmt", "0");              //*当期保税区销售保税区外货物(美元本月)金额（上述专票对应清单金额） 
                AppendXmlNode(d, parentElement2, "dqdzqqAmt", "0");              //*当期保税区销售保税区外货物(美元本月)金额（退税进度清单金额） 
                AppendXmlNode(d, parentElement2, "dqdzbqLw", "0");               //*当期保税区销售保税区外货物(人民币本月)金额（上述专票对应清单金额） 
                AppendXmlNode(d, parentElement2, "dqdzqqLw", "0");               //*当期保税区销售保税区外货物(人民币本月)金额（退税进度清单金额） 
                AppendXmlNode(d, parentElement2, "qqdzqqAmt", "0");              //*其他企业当期销售保税区外货物（美元本月） 
                AppendXmlNode(d, parentElement2, "qqdzqqLw", "0");               //*其他企业当期销售保税区外货物（人民币本月） 
                AppendXmlNode(d, parentElement2, "qqdzsqAmt", "0");              //*其他企业当期销售保税区外货物(退税进度清单上的金额) 
                AppendXmlNode(d, parentElement2, "qqxxsqAmt", "0");              //*其他企业当期销售保税区外货物上涉及的消项税额(前两项对应的清单上的进项税额) 
                AppendXmlNode(d, parentElement2, "qbdzxxqqckhwxse", "0");        //*前期包含对区外销售货物对应的进项税额 
                AppendXmlNode(d, parentElement2, "qbdzqqysfwmdtsjsje", "0");     //*前期对区外销售货物中应免抵退税计税金额 
                AppendXmlNode(d, parentElement2, "dzqqAmt", "0");                //*对保税区内企业销售货物（美元本月）金额（退税进度清单金额） 
                AppendXmlNode(d, parentElement2, "msUsdAmt", "0");               //*本月未收汇上月下半月出口额（美元） 
                AppendXmlNode(d, parentElement2, "msRmbAmt", "0");               //*本月未收汇上月下半月出口额（人民币元） 
                AppendXmlNode(d, parentElement2, "qbckUsdAmt", "0");             //*前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（美元） 
                AppendXmlNode(d, parentElement2, "qbckRmbAmt", "0");             //*前边未收汇上月下半月出口额转入本月“免抵退”计算的出口额（人民币） 
                AppendXmlNode(d, parentElement2, "bymdtAmt", "0");               //*本月剔除免抵退出口额（美元） 
                AppendXmlNode(d, parentElement2, "ztsceHw", "0");                //*总体差额（合资格料件） 
                AppendXmlNode(d, parentElement2, "ztsceLw", "0");                //*总体差额（履保料件） 
                AppendXmlNode(d, parentElement2, "ztsce", "0");                  //*总体差额（合计） 
                AppendXmlNode(d, parentElement2, "sqbmzdkdje", "0");             //*本月补免抵退税额计税金额 
                AppendXmlNode(d, parentElement2, "bmzdkdje", "0");               //*本月补免抵退出口额 
                AppendXmlNode(d, parentElement2, "bmzdkse", "0");                //*本月补免抵退税额(申报值) 
                AppendXmlNode(d, parentElement2, "bmzdkseCe", "0");              //*本月补免抵退税额(差额) 
                AppendXmlNode(d, parentElement2, "jzbmzdkdje", "0");             //*本期计算补免抵退税额金额 
                AppendXmlNode(d, parentElement2, "tsAmtHw", "0");                //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（合资格料件） 
                AppendXmlNode(d, parentElement2, "tsAmtLw", "0");                //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（履保料件） 
                AppendXmlNode(d, parentElement2, "tsAmt", "0");                  //*按“统筹退税政策”在出口收入额度内申报的内销收入总计（合计） 
                AppendXmlNode(d, parentElement2, "sqjzmdtdje", "0");             //*本期免抵退税额计税金额（同上期） 
                AppendXmlNode(d, parentElement2, "mdtdje", "0");                 //*本期免抵退出口额 
                AppendXmlNode(d, parentElement2, "mdtse", "0");                  //*本期免抵退税额(申报值) 
                AppendXmlNode(d, parentElement2, "jzmdtdje", "0");               //*本期计算免抵退税额金额 
                AppendXmlNode(d, parentElement2, "qmldse", "0");                 //*实际申报时免抵退及补免抵退已退余额（截至上次申报月份末） 
                AppendXmlNode(d, parentElement2, "jsqmldse", "0");               //*计算的免抵退及补免抵退已退余额（截至上次申报月份末） 
                AppendXmlNode(d, parentElement2, "ytseHw", "0");                 //*已退税额(合资格料件) 
                AppendXmlNode(d, parentElement2, "ytseLw", "0");                 //*已退税额(履保料件) 
                AppendXmlNode(d, parentElement2, "ytse", "0");                   //*已退税额(合计) 
                AppendXmlNode(d, parentElement2, "mdseHw", "0");                 //*免抵退税额（合资格料件） 
                AppendXmlNode(d, parentElement2, "mdseLw", "0");                 //*免抵退税额（履保料件） 
                AppendXmlNode(d, parentElement2, "mdse", "0");                   //*免抵退税额（合计） 
                AppendXmlNode(d, parentElement2, "sbFlag", "R");                 //*申报标识（A-审核申报,S-申报减免,R-申报退税,B-审核变更,C-审核退税） 
                AppendXmlNode(d, parentElement2, "shFlag", "");                 //审核标识（00-未审核，10-审核申报，11-审核变更，12-审核退库） 
                AppendXmlNode(d, parentElement2, "note", "");                   //备注 
                AppendXmlNode(d, parentElement2, "flag", "");                  //备用字段 
                parentElement1.AppendChild(parentElement2);
            }
            // The grid is attached to the root only after both yearly records are added, then the
            // document is saved over any existing file of the fixed name.
            root.AppendChild(parentElement1);
            d.Save(fileName);
        }
    }

}
