/*
 * Drives a tax refund web system over HTTP through one shared WebSubmit whose cookie container
 * keeps the session across calls. ReadQyxx reads enterprise details as JSONP from a service on the
 * local machine. Login posts those details to the configured address, stores the pageToken found
 * in the returned page as dataToken, and then sets the enterprise type from a second request. The
 * upload methods check that state through CheckLogin and post one form per DataTable row, sending
 * dataToken both in the URL and as a cookie. GetAllCmcodeDetail walks a remote commodity code tree
 * into a DataTable by recursing through GetCmcodeList.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using Belsadex.Service;
using System.Net;

namespace Belsadex.Tssb
{
    /// <summary>
    /// Every method reconfigures the same submit object's method, URL, content type, encoding and
    /// parameters before calling Submit, so calls on one instance must not overlap.
    /// </summary>
    public class CloudTssb
    {
        private WebSubmit submit;        //客户端连接服务端控制
        /// <summary>
        /// The same container is handed to submit, so cookies set by the login responses are sent
        /// again on the later data requests.
        /// </summary>
        private CookieContainer cookieContainer;         //连接外网cookie
        /// <summary>
        /// Always ends with "/" because relative paths such as "login4zj.do" are appended to it
        /// directly.
        /// </summary>
        private string address;   
        private string username;
        private string password;
        // 企业类型
        private QylxEnum qylx = QylxEnum.NONE;
        // 系统登录认证token
        private string token = "";
        // 领导落票认证guid
        private string guid = "";
        // 企业ID
        private string qyid = "";
        // 数据验证token值
        private string dataToken = "";

        public CloudTssb(string address, string userName, string password)
        {
			this.address = address;
			if (!this.address.EndsWith("/")) this.address += "/";
            this.username = userName;
            this.password = password;
            this.submit = new WebSubmit();

            this.cookieContainer = new CookieContainer();
            this.submit.CookieContainer = this.cookieContainer;
            this.submit.Encoding = System.Text.Encoding.UTF8;
        }

        public string Address
        {
            get { return this.address; } 
            set
            {
                this.address = value;
                // The setter applies the same trailing-slash rule as the constructor, so changing
                // the address after construction still yields valid concatenated URLs.
                if (!this.address.EndsWith("/")) this.address += "/";
            } 
        }

        public string UserName
        {
            get { return this.username; }
            set { this.username = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        public QylxEnum Qylx
        {
            // Read-only. It stays NONE until Login maps the server's qyLxDm, and CheckLogin
            // compares against it.
            get { return this.qylx; }
        }

        /// <summary>
        /// 获取cookie头
        /// </summary>
        /// <returns></returns>
        public string GetCookieHeader()
        {
            // Returns the cookies the shared submit object currently holds, including those
            // gathered during Login.
            return this.submit.GetCookieHeader();
        }

        /// <summary>
        /// 生成JS回调方法
        /// </summary>
        /// <returns></returns>
        private string GetCallBackCode()
        {
            string jsCode = "\"jQuery\"+(\"1.8.3\"+Math.random()).replace(/\\D/g,\"\") + \"_\" + (new Date).getTime() + \"&_=\" + (new Date).getTime();";
            Microsoft.JScript.Vsa.VsaEngine jsEngine = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();
            // The trailing "&_=<ms>" becomes a second query parameter once this string is appended
            // after "jsoncallback=".
            string callbackCode = Convert.ToString(Microsoft.JScript.Eval.JScriptEvaluate(jsCode, jsEngine));
            return callbackCode;
        }

        /// <summary>
        /// 将结果字符串转换为JObject对象
        /// </summary>
        /// <param name="resultString"></param>
        /// <returns></returns>
        private Newtonsoft.Json.Linq.JObject ResultStringToJObject(string resultString)
        {
            // Captures everything from the first `("` to the last `")` on one line, because the
            // greedy .+ does not cross newlines. This unwraps a JSONP reply of the form
            // callback("...").
            Regex regex = new Regex("[(]\"(?<proto>.+)\"[)]");
            Match m = regex.Match(resultString);
            if (m.Success)
            {
                // All backslashes are removed, so escaped quotes inside the payload become plain
                // quotes. For example, cb("{\"code\":\"200\"}") parses as {"code":"200"}.
                resultString = m.Result("${proto}").Replace("\\", "");
                return Newtonsoft.Json.Linq.JObject.Parse(resultString);
            }
            else
            {
                // Callers receive null when the reply has no ("...") wrapper.
                return null;
            }
        }

        /// <summary>
        /// 读企业信息（本地）
        /// </summary>
        /// <returns></returns>
        public Newtonsoft.Json.Linq.JObject ReadQyxx()
        {
            this.submit.Parameters.Clear();
            this.submit.Method = "GET";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            // The GET goes to a fixed local endpoint, not to Address. The generated callback name
            // and cache-busting timestamp are appended to the query.
            this.submit.ActionPageString = string.Format("http://127.0.0.1:8080/LocalhostService/LocalhostInterfaceService/Jweb/LoginCheck?jsoncallback={0}", this.GetCallBackCode());
            this.submit.ContentType = "text/HTML";
            string resultString = this.submit.Submit();

            Newtonsoft.Json.Linq.JObject m = ResultStringToJObject(resultString);
            // Only a "code" of "200" is accepted. Any other value aborts before Login can use the
            // returned object.
            if (m["code"].Value<string>() != "200") throw new Exception("企业信息获取失败，请确认税控盘是否插入电脑！");
            return m;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <returns></returns>
        public bool Login(Newtonsoft.Json.Linq.JObject qyxx)
        {
            #region 根据nsrno获取网页cookie
            // The first request posts the fields ReadQyxx returned. "cpcode" is sent both as
            // userName and as cpcode, and auto=Y is fixed.
            this.submit.Parameters.Clear();
            this.submit.Parameters.Add(new Parameter("mac", qyxx["mac"].Value<string>()));
            this.submit.Parameters.Add(new Parameter("userName", qyxx["cpcode"].Value<string>()));
            this.submit.Parameters.Add(new Parameter("cpcode", qyxx["cpcode"].Value<string>()));
            this.submit.Parameters.Add(new Parameter("token", qyxx["token"].Value<string>()));
            this.submit.Parameters.Add(new Parameter("auto", "Y"));
            this.submit.Parameters.Add(new Parameter("nsrNo", qyxx["nsrNo"].Value<string>()));
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "login4zj.do";
            this.submit.ContentType = "application/x-www-form-urlencoded";
            string resultString = this.submit.Submit();

            // 正则表达式
            Regex regex = new Regex("\r\n\tdocument.cookie=\"pageToken=(?<proto>.+)\"; \r\n", RegexOptions.Compiled);

            // The token is taken from a script line in the returned HTML. The match needs the
            // exact "\r\n\t" prefix and "; \r\n" suffix, so a change in the page's whitespace
            // leaves dataToken unset.
            Match m = regex.Match(resultString);
            if (m.Success)
                this.dataToken = m.Result("${proto}");
            // An empty dataToken means no pageToken could be extracted, and the login is reported
            // as failed before any type lookup.
            if (this.dataToken == "") throw new Exception("系统登录失败！");
            #endregion

            #region 根据安全代码获取强一般取企业类型
            // The second request carries the token both in the query string and, through
            // AddCookieHeader, as a pageToken cookie.
            this.submit.ActionPageString = this.Address + "gg/jk/gtgn/getQyInfo.do?&token=" + this.dataToken;
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ContentType = "application/x-www-form-urlencoded";
            this.submit.Parameters.Clear();
            this.submit.AddCookieHeader(new Uri(this.Address), "pageToken", this.dataToken);
            resultString = this.submit.Submit();

            // Unlike ReadQyxx, this reply is parsed as plain JSON with no JSONP unwrapping.
            Newtonsoft.Json.Linq.JObject m2 = Newtonsoft.Json.Linq.JObject.Parse(resultString);
            // "11" and "12" both map to YBNSR, and "21" maps to QYJPB. Any other code throws, so a
            // true return always means a known type was set.
            switch (m2["qyLxDm"].Value<string>())
            {
                case "11"://一般纳税人
                case "12":
                    this.qylx = QylxEnum.YBNSR;
                    break;
                case "21"://企业金盘
                    this.qylx = QylxEnum.QYJPB;
                    break;
                default:
                    throw new Exception("未知企业类型或登录不成功！");
            }
            #endregion

            return true;
        }

        /// <summary>
        /// 登录验证
        /// </summary>
        /// <param name="qylx">检查的类型</param>
        private void CheckLogin(QylxEnum qylx)
        {
            // Checks run in a fixed order. Not logged in is reported first, then a missing token,
            // then a type other than the one the caller requires.
            if (this.Qylx == QylxEnum.NONE) throw new Exception("未知企业类型或登录不成功！");
            if (this.dataToken == "") throw new Exception("数据验证Token值为空！");
            if (this.Qylx != qylx) throw new Exception("不支持该企业类型！");
        }

        /// <summary>
        /// 获取海关商品编码明细
        /// </summary>
        /// <param name="treeId">代码</param>
        /// <param name="flag">标志(120表示到品目层)</param>
        /// <returns>HS编码表</returns>
        private DataTable GetCmcodeList(string treeId, string flag)
        {
            // Every table built here has the same five string columns and name, which
            // DataTable.Merge needs to line rows up when child tables are merged in.
            DataRow dr = null;
            DataTable dt = new DataTable();
            dt.Columns.Add("code", typeof(string));//商品编码
            dt.Columns.Add("fullname", typeof(string));//商品名称
            dt.Columns.Add("flag", typeof(string));//标志
            dt.Columns.Add("minClassId", typeof(string));//最小海关编码
            dt.Columns.Add("maxClassId", typeof(string));//最大海关编码
            dt.TableName = "CmcodeDetail";
            dt.AcceptChanges();

            #region 获取参数
            string resultString = "";
            Random rnd = new Random();
            // cookieId is a random double in [0,1) sent in the request body alongside treeId and
            // flag.
            double cookieId = rnd.NextDouble();
            Newtonsoft.Json.Linq.JObject m = null;
            Newtonsoft.Json.Linq.JObject requestJason = new Newtonsoft.Json.Linq.JObject();
            requestJason["treeId"] = treeId;
            requestJason["flag"] = flag;
            requestJason["cookieId"] = cookieId;

            this.submit.Parameters.Clear();
            // The whole request is one parameter with an empty name that holds the serialized
            // JSON, sent with a JSON content type.
            this.submit.Parameters.Add(new Parameter("", requestJason.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ActionPageString = "https://cess.tax360.com.cn/ucys/v1/search/shjg/initShjgZjd";
            this.submit.ContentType = "application/json; charset=UTF-8";
            resultString = this.submit.Submit();

            m = Newtonsoft.Json.Linq.JObject.Parse(resultString);
            // A non-"200" code throws with the server's "desc" text, and that exception also ends
            // any enclosing recursive call.
            if (m["code"].Value<string>() != "200") throw new Exception(m["desc"].Value<string>());
            #endregion
            #region 取得HS编码表
            // Each node becomes one row with empty min/max class ids, and only the top-level rows
            // added by GetAllCmcodeDetail fill those columns.
            Newtonsoft.Json.Linq.JArray ja = (Newtonsoft.Json.Linq.JArray)m["body"]["shjgTree"];
            for (int i = 0; i < ja.Count; i++)
            {
                string code = "";//当前商品编码
                string fullname = "";//商品名称
                string flags = "";//标志

                flags = ja[i]["flag"].Value<string>();
                code = ja[i]["treeId"].Value<string>();
                fullname = ja[i]["treeName"].Value<string>();
                dr = dt.NewRow();
                dr["code"] = code;
                dr["fullname"] = fullname;
                dr["flag"] = flags;
                dr["minClassId"] = "";
                dr["maxClassId"] = "";
                dt.Rows.Add(dr);
                // A node whose isHaveZjd is not "0" has children. The method waits 3 seconds and
                // then recurses with that node's treeId and flag, so rows come out depth-first
                // with each parent ahead of its subtree.
                if (ja[i]["isHaveZjd"].Value<string>() != "0")
                {
                    System.Threading.Thread.Sleep(3000);
                    // The table has no primary key, so Merge appends the child rows rather than
                    // matching them with existing ones.
                    dt.Merge(GetCmcodeList(code, flags));
                }
            }
            #endregion

            // For a node list with no children this holds exactly one row per node returned by the
            // request.
            return dt;
        }

        /// <summary>
        /// 获取海关商品编码明细（递归）
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllCmcodeDetail()
        {
            DataTable cmcodeData = null;
            DataRow dr = null;

            #region 获取参数
            string resultString = "";
            double cookieId = new Random().NextDouble();
            Newtonsoft.Json.Linq.JObject m = null;
            Newtonsoft.Json.Linq.JObject requestJason = new Newtonsoft.Json.Linq.JObject();
            this.submit.Parameters.Clear();
            // The request body is an empty JSON object "{}", which asks for the top-level classes.
            this.submit.Parameters.Add(new Parameter("", requestJason.ToString()));
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ActionPageString = "https://cess.tax360.com.cn/ucys/v1/search/shjg/initShjgBigClass";
            this.submit.ContentType = "application/json; charset=UTF-8";
            resultString = this.submit.Submit();

            m = Newtonsoft.Json.Linq.JObject.Parse(resultString);
            if (m["code"].Value<string>() != "200") throw new Exception(m["desc"].Value<string>());
            #endregion

            #region 获取大类别参数
            // Each top-level entry, unlike deeper nodes, carries minClassId and maxClassId, which
            // are copied into its row.
            Newtonsoft.Json.Linq.JArray ja = (Newtonsoft.Json.Linq.JArray)m["body"]["shjgTree"];
            for (int i = 0; i < ja.Count; i++)
            {
                // Waits 1 second before each class. For example, 20 classes add 20 seconds, on top
                // of the 3-second waits inside GetCmcodeList for every node that has children.
                System.Threading.Thread.Sleep(1000);
                string minClassId = "";//下级最小编码
                string maxClassId = "";//下级最大编码
                string code = "";//当前商品编码
                string fullname = "";//商品名称
                string flag = "";//标志

                minClassId = ja[i]["minClassId"].Value<string>();
                maxClassId = ja[i]["maxClassId"].Value<string>();
                flag = ja[i]["flag"].Value<string>();
                code = ja[i]["treeId"].Value<string>();
                fullname = ja[i]["treeName"].Value<string>();
                // The class row is added after GetCmcodeList returns, so it ends up behind all
                // its descendants in the table.
                DataTable list = GetCmcodeList(code, flag);
                // The first class's table becomes the result itself, and later class tables are
                // appended to it.
                if (cmcodeData == null) cmcodeData = list; else cmcodeData.Merge(list);
                dr = cmcodeData.NewRow();
                dr["code"] = code;
                dr["fullname"] = fullname;
                dr["flag"] = flag;
                dr["minClassId"] = minClassId;
                dr["maxClassId"] = maxClassId;
                cmcodeData.Rows.Add(dr);
            }
            #endregion

            // This stays null when the server returns an empty shjgTree array.
            return cmcodeData;
        }

        #region 企业金盘相关API
        /// <summary>
        /// 企业金盘 退税计划备案(新版) 
        /// </summary>
        /// <param name="data"></param>
        public void UploadTsjhb(DataTable data)
        {
            // Upload is refused unless Login succeeded with type QYJPB. CheckLogin runs even when
            // data has no rows.
            this.CheckLogin(QylxEnum.QYJPB);
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "gg/jk/wm/hw/jhmxBdUpdate.do?&token=" + this.dataToken + "&token=" + this.dataToken;
            this.submit.ContentType = "application/x-www-form-urlencoded";

            // One POST is sent per row, and the form is rebuilt from scratch each time. Fields not
            // taken from the row are sent as empty strings, or as "T" for flag_s.
            foreach (DataRow r in data.Rows)
            {
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("sbId", ""));
                this.submit.Parameters.Add(new Parameter("flag_s", "T"));
                // Row columns read with a (string) cast must hold strings. A DBNull or a
                // non-string value throws InvalidCastException.
                this.submit.Parameters.Add(new Parameter("sbYm", (string)r["sbym"]));
                this.submit.Parameters.Add(new Parameter("sbPc", (string)r["sbpc"]));
                this.submit.Parameters.Add(new Parameter("sbNo", (string)r["sbno"]));
                this.submit.Parameters.Add(new Parameter("ldlpNo", (string)r["ldlpno"]));
                this.submit.Parameters.Add(new Parameter("sz", (string)r["sz"]));
                // kpdate may hold any value Convert.ToDateTime accepts and is sent as yyyy-MM-dd.
                this.submit.Parameters.Add(new Parameter("kpdate", Convert.ToDateTime(r["kpdate"]).ToString("yyyy-MM-dd")));
                this.submit.Parameters.Add(new Parameter("fpDm", ""));
                this.submit.Parameters.Add(new Parameter("fpNo", ""));
                this.submit.Parameters.Add(new Parameter("zyfpNo", (string)r["zyfpno"]));
                this.submit.Parameters.Add(new Parameter("ghfnsNo", (string)r["ghfnsno"]));
                this.submit.Parameters.Add(new Parameter("cmcode", (string)r["cmcode"]));
                this.submit.Parameters.Add(new Parameter("cmname", (string)r["cmname"]));
                this.submit.Parameters.Add(new Parameter("cmunit", (string)r["cmunit"]));
                this.submit.Parameters.Add(new Parameter("qnt", (string)r["qnt"]));
                this.submit.Parameters.Add(new Parameter("amt", (string)r["amt"]));
                this.submit.Parameters.Add(new Parameter("zsl", (string)r["zsl"]));
                this.submit.Parameters.Add(new Parameter("se", (string)r["se"]));
                this.submit.Parameters.Add(new Parameter("tsl", (string)r["tsl"]));
                this.submit.Parameters.Add(new Parameter("tsAmt", (string)r["tsamt"]));
                this.submit.Parameters.Add(new Parameter("zyspNo", ""));
                this.submit.Parameters.Add(new Parameter("fppc", ""));
                this.submit.Parameters.Add(new Parameter("ywlx", (string)r["ywlx"]));
                this.submit.Parameters.Add(new Parameter("flag", ""));
                this.submit.Parameters.Add(new Parameter("zhFlag", ""));
                this.submit.Parameters.Add(new Parameter("byFlag", ""));
                this.submit.Parameters.Add(new Parameter("sbFlag", ""));
                this.submit.Parameters.Add(new Parameter("sbRsv", ""));
                this.submit.Parameters.Add(new Parameter("shFlag", ""));
                this.submit.Parameters.Add(new Parameter("note", (string)r["note"]));
                // The pageToken cookie is added again for every row before Submit.
                this.submit.AddCookieHeader(new Uri(this.Address), "pageToken", this.dataToken);
                
                string resultString = this.submit.Submit();

                Newtonsoft.Json.Linq.JObject m = Newtonsoft.Json.Linq.JObject.Parse(resultString);
                // The first row not answered with msgKey "saveSuccess" throws with the server's
                // msgInfo. Rows posted before it have already been sent, and later rows are not
                // attempted.
                if (m["msgKey"].Value<string>() != "saveSuccess") throw new Exception(m["msgInfo"].Value<string>());
            }
        }

        /// <summary>
        /// 企业金盘 出口退税报表
        /// </summary>
        /// <param name="data"></param>
        public void UploadTssb(DataTable data)
        {
            // Same preconditions and per-row posting scheme as UploadTsjhb, aimed at a different
            // endpoint with a different field set.
            this.CheckLogin(QylxEnum.QYJPB);
            this.submit.Method = "POST";
            this.submit.Encoding = System.Text.Encoding.UTF8;
            this.submit.ActionPageString = this.Address + "gg/jk/wm/hw/ckmxBdUpdate.do?&token=" + this.dataToken + "&token=" + this.dataToken;
            this.submit.ContentType = "application/x-www-form-urlencoded";

            foreach (DataRow r in data.Rows)
            {
                this.submit.Parameters.Clear();
                this.submit.Parameters.Add(new Parameter("sbId", ""));
                this.submit.Parameters.Add(new Parameter("sbYm", (string)r["sbym"]));
                this.submit.Parameters.Add(new Parameter("sbPc", (string)r["sbpc"]));
                this.submit.Parameters.Add(new Parameter("sbNo", (string)r["sbno"]));
                this.submit.Parameters.Add(new Parameter("ldlpNo", (string)r["ldlpno"]));
                this.submit.Parameters.Add(new Parameter("bgdNo", (string)r["bgdno"]));
                // ljdate must be convertible by Convert.ToDateTime and is sent as yyyy-MM-dd.
                this.submit.Parameters.Add(new Parameter("ljDate", Convert.ToDateTime(r["ljdate"]).ToString("yyyy-MM-dd")));
                this.submit.Parameters.Add(new Parameter("dlzmNo", (string)r["dlzmno"]));
                this.submit.Parameters.Add(new Parameter("usdAmt", (string)r["usdamt"]));
                // Derived rather than read from the row: (rmbamt / usdamt) * 100, passed to
                // Server.Round with 5 and formatted with five decimals. For example, rmbamt 690
                // and usdamt 100 give 6.9 * 100 = 690, sent as "690.00000".
                this.submit.Parameters.Add(new Parameter("usdHl", Server.Round((Convert.ToDouble(r["rmbamt"]) / Convert.ToDouble(r["usdamt"])) * 100, 5).ToString("0.00000")));
                this.submit.Parameters.Add(new Parameter("rmbAmt", (string)r["rmbamt"]));
                this.submit.Parameters.Add(new Parameter("cmcode", (string)r["cmcode"]));
                this.submit.Parameters.Add(new Parameter("cmname", (string)r["cmname"]));
                this.submit.Parameters.Add(new Parameter("cmunit", (string)r["cmunit"]));
                this.submit.Parameters.Add(new Parameter("sbcmcode", (string)r["sbcmcode"]));
                this.submit.Parameters.Add(new Parameter("sbcmname", (string)r["sbcmname"]));
                this.submit.Parameters.Add(new Parameter("qnt", (string)r["qnt"]));
                this.submit.Parameters.Add(new Parameter("hgdjcNo", (string)r["hgdjcno"]));
                this.submit.Parameters.Add(new Parameter("invNo", (string)r["invno"]));
                this.submit.Parameters.Add(new Parameter("tsQnt", (string)r["tsqnt"]));
                this.submit.Parameters.Add(new Parameter("ckjhAmt", (string)r["ckjhamt"]));
                this.submit.Parameters.Add(new Parameter("tsl", (string)r["tsl"]));
                this.submit.Parameters.Add(new Parameter("zzsTsAmt", (string)r["zzstsamt"]));
                this.submit.Parameters.Add(new Parameter("xfsTsAmt", (string)r["xfstsamt"]));
                this.submit.Parameters.Add(new Parameter("ywlx", (string)r["ywlx"]));
                this.submit.Parameters.Add(new Parameter("hxdNo", (string)r["hxdno"]));
                this.submit.Parameters.Add(new Parameter("yqshzmNo", ""));
                this.submit.Parameters.Add(new Parameter("htNo", ""));
                this.submit.Parameters.Add(new Parameter("flag", ""));
                this.submit.Parameters.Add(new Parameter("zhFlag", ""));
                this.submit.Parameters.Add(new Parameter("byFlag", ""));
                this.submit.Parameters.Add(new Parameter("sbFlag", ""));
                this.submit.Parameters.Add(new Parameter("sbRsv", ""));
                this.submit.Parameters.Add(new Parameter("shFlag", ""));
                this.submit.Parameters.Add(new Parameter("note", (string)r["note"]));
                // The token cookie is attached for each row, as in UploadTsjhb.
                this.submit.AddCookieHeader(new Uri(this.Address), "pageToken", this.dataToken);

                string resultString = this.submit.Submit();

                Newtonsoft.Json.Linq.JObject m = Newtonsoft.Json.Linq.JObject.Parse(resultString);
                // Stops at the first rejected row and throws its msgInfo, leaving the rows already
                // posted in place.
                if (m["msgKey"].Value<string>() != "saveSuccess") throw new Exception(m["msgInfo"].Value<string>());
            }
        }
        #endregion
    }
}
