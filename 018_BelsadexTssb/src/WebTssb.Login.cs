/*
 * Runs a logged-in session against the refund web service and keeps it in the shared submit object
 * and cookie container. Login takes a ticket from the electronic tax login, or reuses
 * Server.NorroTorTicket when it is already set. It swaps the ticket for a tokenCode through a
 * redirect, reads more values from the modal login page, posts the token, and then lets
 * ReadLoginQyxx decide the enterprise type. The cookie overload skips this handshake and builds
 * the session from a supplied cookie string. Queries post JSON wrapped under an svc_ key to
 * fnService.srv with a MakeSign signature, and throw the server's retmsg when retcode is not
 * "000".
 */
using Newtonsoft.Json.Linq;
using System;
using Belsadex.Service;
using System.Data;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public partial class WebTssb
    {
        /// <summary>
        /// Each step feeds the next: the ticket goes to validate.action, whose redirect carries the
        /// tokenCode. That tokenCode goes to modalLogin.action, which gives the token posted to
        /// srv=4. The method ends with isLogin true, or with an exception.
        /// </summary>
        public void Login()
        {
            string retdata = "";
            string nsrsbh = "";
            string SKR_SHXYDM = "";
            string signmsg = "";
            string clientVer = "";
            JObject jso;
            Regex regex;
            Match match;

            //先登录电子税务局
            string ticket = "";
            // The ticket is cached on Server, so a non-empty value skips the electronic tax login
            // and reuses the cached ticket.
            if (Server.NorroTorTicket == "")
            {
                ElectronicTax norrotor = new ElectronicTax();

                norrotor.Address = Address.Replace("/bjts", "");
                norrotor.AgentUserName = AgentUserName;
                norrotor.UserName = UserName;
                norrotor.Password = Password;
                norrotor.BsyUserName = BsyUserName;
                norrotor.BsyPassword = BsyPassword;
                norrotor.CAPassword = CAPassword;
                norrotor.Login();
                // NewNorroTorFlag aborts the whole login with the message that new-system pilot
                // enterprises must upload to the electronic tax bureau. Because the throw comes
                // first, no ticket is cached in that case.
                if (norrotor.NewNorroTorFlag) throw new Exception("新版电子税务局试点企业，不再兼容互联网+便捷退税系统，请将数据上传至电子税务局！");
                ticket = norrotor.Token;
                Server.NorroTorTicket = norrotor.Token;
            }
            else
            {
                ticket = Server.NorroTorTicket;
            }

            // A fresh submit and cookie container drop any earlier session, so a repeated Login
            // starts without old cookies.
            submit = new WebSubmit();

            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + $"tax/validate.action?ticket={ticket}";
            // Redirects are turned off so that this response's Location header stays readable for
            // the tokenCode regex below.
            submit.AllowAutoRedirect = false;
            submit.Method = "GET";
            retdata = submit.Submit();

            // The greedy capture takes everything after "tokenCode=" to the end of the Location
            // value, e.g. ".../modalLogin.action?tokenCode=abc123" yields "abc123".
            regex = new Regex("tokenCode=(?<result>.*)", RegexOptions.IgnoreCase);
            match = regex.Match(submit.GetResponseHeader()[HttpResponseHeader.Location].ToString());
            if (match.Success) token = match.Result("${result}");
            // The Set-Cookie header is split on ';' and each name=value piece is added again for
            // Address into a new container. Pieces without '=' are dropped, and so are values that
            // contain '=', because they split into more than two parts.
            string cookieHeader = submit.GetResponseHeader()[HttpResponseHeader.SetCookie].ToString();
            if (cookieHeader != "")
            {
                string[] Cookies = cookieHeader.Split(';');
                submit.CookieContainer = new CookieContainer();
                for (int i = 0; i < Cookies.Length; i++)
                {
                    string[] s1 = Cookies[i].Split('=');
                    if (s1.Length == 2) submit.AddCookieHeader(new Uri(Address), s1[0].Trim(), s1[1].Trim());
                }
            }

            // modalLogin returns script text. The three regexes pick out the quoted values
            // assigned to tokenCode, random and nsrsbh, and each variable changes only when its
            // pattern matches.
            submit.ActionPageString = Address + $"external/modalLogin.action?tokenCode={token}";
            submit.AllowAutoRedirect = false;
            submit.Method = "GET";
            retdata = submit.Submit();
            regex = new Regex("tokenCode = \"(?<result>.*)\";", RegexOptions.IgnoreCase);
            match = regex.Match(retdata);
            if (match.Success) token = match.Result("${result}");
            regex = new Regex("random = \"(?<result>.*)\";", RegexOptions.IgnoreCase);
            match = regex.Match(retdata);
            if (match.Success) signmsg = match.Result("${result}");
            regex = new Regex("nsrsbh = \"(?<result>.*)\";", RegexOptions.IgnoreCase);
            match = regex.Match(retdata);
            if (match.Success) nsrsbh = match.Result("${result}");

            // The srv=4 body carries the token from modalLogin, the sign field and a fixed client
            // version string. The retcode of the reply decides whether login goes on.
            clientVer = "4.0.0.0";
            jso = new JObject();
            jso["token"] = token;
            jso["sign"] = SKR_SHXYDM;
            jso["clientVer"] = clientVer;
            submit.Parameters.Clear();
            // The JSON text is sent as a single parameter with an empty name, the same pattern
            // every posting method in this file uses for its body.
            submit.Parameters.Add(new Parameter("", jso.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.nlv?srv=4";
            retdata = submit.Submit();

            jso = JObject.Parse(retdata);
            if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());

            submit.Method = "GET";
            // The main page is fetched as GB2312, while the JSON endpoints use UTF-8. Login itself
            // does not read this response.
            submit.Encoding = Encoding.GetEncoding("GB2312");
            submit.ActionPageString = Address + "core/mainPage.page";
            retdata = submit.Submit();

            ReadLoginQyxx();

            // The switch reads qylx after ReadLoginQyxx has run. Only 一般企业 and 代理记账企业 count as
            // logged in. Any other value, QylxEnum.None included, clears isLogin and throws.
            switch (qylx)
            {
                case QylxEnum.一般企业:
                case QylxEnum.代理记账企业:
                    isLogin = true;
                    break;
                default:
                    isLogin = false;
                    throw new Exception("未知企业类型或登录不成功！");
            }
        }

        /// <summary>
        /// 补录cookie登录服务器
        /// </summary>
        /// <param name="cookieHeader"></param>
        public void Login(string cookieHeader)
        {
            string retdata = "";
            // submit must already exist, as set up by Login or Logout, because this overload only
            // replaces its cookie container. Only cookies whose upper-cased name contains
            // SESSIONID are kept. For example, "JSESSIONID=ab12; Path=/" keeps JSESSIONID and
            // drops Path.
            string[] Cookies = cookieHeader.Split(';');
            submit.CookieContainer = new CookieContainer();
            for (int i = 0; i < Cookies.Length; i++)
            {
                string[] s1 = Cookies[i].Split('=');
                if (s1.Length == 2) if (s1[0].Trim().ToUpper().IndexOf("SESSIONID") >= 0) submit.AddCookieHeader(new Uri(Address), s1[0].Trim(), s1[1].Trim());
            }

            // From here the steps match the end of Login: fetch the main page, read the enterprise
            // info, then accept or reject by qylx.
            submit.Method = "GET";
            submit.Encoding = Encoding.GetEncoding("GB2312");
            submit.ActionPageString = Address + "core/mainPage.page";
            retdata = submit.Submit();

            ReadLoginQyxx();

            switch (qylx)
            {
                case QylxEnum.一般企业:
                case QylxEnum.代理记账企业:
                    isLogin = true;
                    break;
                default:
                    isLogin = false;
                    throw new Exception("未知企业类型或登录不成功！");
            }
        }

        public void Logout()
        {
            // Only local state is reset and no request goes to the server. Server.NorroTorTicket
            // is left as it is, so the next Login reuses that ticket.
            isLogin = false;

            submit = new WebSubmit();

            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }

        private void CheckLogin(QylxEnum qylx)
        {
            // The checks read the Qylx property, while the parameter named qylx hides the field of
            // the same name inside this method. None throws the login-failure message, and any
            // other mismatch throws "不支持该企业类型！".
            if (Qylx == QylxEnum.None) throw new Exception("未知企业类型或登录不成功！");
            if (Qylx != qylx) throw new Exception("不支持该企业类型！");
        }

        private string GetSignTs()
        {
            // Posts with no parameters to srv=193 and returns the ts field of the reply. The
            // status key read here is retCode, and JObject's indexer matches keys
            // case-sensitively.
            string retdata = "";
            submit.Parameters.Clear();
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=193";
            retdata = submit.Submit();
            JObject jso = JObject.Parse(retdata);
            if (jso["retCode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());
            return jso["ts"].Value<string>();
        }

        private string GetSignScript()
        {
            // A separate WebClient downloads the signing script as UTF-8 text, outside the session
            // cookies held by submit.
            WebClient wc = new WebClient();
            wc.Encoding = Encoding.UTF8;
            string script = wc.DownloadString("http://www.signhost.example/webtssb/sign.js");
            return script;
        }

        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="fnid"></param>
        /// <returns></returns>
        private string MakeSign(string fnid)
        {
            try
            {
                // The script is downloaded only when SignScript is empty, and is reused
                // afterwards. It is then evaluated as Sign('shxy_no','SignTs','fnid'), with the
                // values placed inside single quotes; e.g. fnid "fn=10136" produces a call ending
                // in ,'fn=10136'). An empty result counts as failure. Every error, download errors
                // included, is rethrown with the "签名值生成失败：" prefix.
                if (SignScript == "") SignScript = GetSignScript();
                string sign = RunJavaScript.JavaScriptEval(SignScript, string.Format("Sign('{0}','{1}','{2}')", shxy_no, SignTs, fnid));
                if (sign == "") throw new Exception("签名值不能为空！");
                return sign;
            }
            catch (Exception ex)
            {
                throw new Exception("签名值生成失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取专用发票信息
        /// </summary>
        /// <param name="sdate">开始日期</param>
        /// <param name="edate">结束日期</param>
        /// <returns></returns>
        public DataTable GetAllZyfp(DateTime sdate, DateTime edate)
        {
            // Only 一般企业 sessions may call this; CheckLogin throws for any other type.
            CheckLogin(QylxEnum.一般企业);
            JObject jso1;
            string retdata = "";
            JObject jso;
            int k = 1;
            int pagecount = 1;

            // The table gets one row per invoice line. zyfp_no joins fpdm and fphm, e.g. code
            // "1234567890" and number "12345678" give "123456789012345678". cpcode is declared but
            // not filled here.
            DataTable dt = new DataTable();
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("zyfp_no", typeof(string));
            dt.Columns.Add("xfswsbh", typeof(string));
            dt.Columns.Add("kprq", typeof(DateTime));
            dt.Columns.Add("jldw", typeof(string));
            dt.Columns.Add("sl", typeof(double));
            dt.Columns.Add("spmc", typeof(string));
            dt.Columns.Add("spmcmask", typeof(string));
            dt.Columns.Add("xh", typeof(string));
            dt.AcceptChanges();

            // Pages of 20 are requested from page 1. pagecount is reread from the total field
            // after every page, and the loop stops once k goes past it.
            while (k <= pagecount)
            {
                jso1 = new JObject();
                jso1["stat__"] = "Y";
                jso1["pageno__"] = k.ToString().Trim();
                jso1["pagesize__"] = "20";
                jso1["sortname__"] = "";
                jso1["sortorder__"] = "asc";
                jso1["kprqE"] = edate.ToString("yyyy-MM-dd");
                jso1["kprqS"] = sdate.ToString("yyyy-MM-dd");
                jso1["dfdwsh"] = "";
                jso1["fphm"] = "";
                jso1["spmc"] = "";
                jso1["fpdm"] = "";

                jso = new JObject();
                jso.Add("svc_10062", new JArray() { jso1 });
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jso.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                // The signature is computed for each request from the fn value, so every page
                // makes its own MakeSign call.
                submit.ActionPageString = Address + "core/fnService.srv?fn=10136&sign=" + MakeSign("fn=10136");
                retdata = submit.Submit();

                jso = JObject.Parse(retdata);
                if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());
                JArray jsa = (JArray)jso["data"]["svc_10062"][0]["rows"];
                for (int i = 0; i < jsa.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["zyfp_no"] = jsa[i]["gs_jxfp_fpdm"].Value<string>() + jsa[i]["gs_jxfp_fphm"].Value<string>();
                    dr["xfswsbh"] = jsa[i]["gs_jxfp_dfdwsh"].Value<string>();
                    dr["kprq"] = Convert.ToDateTime(jsa[i]["gs_jxfp_kprq"].Value<string>());
                    dr["jldw"] = jsa[i]["gs_jxfp_mx_jldw"].Value<string>();
                    dr["sl"] = Convert.ToDouble(jsa[i]["gs_jxfp_mx_sl"].Value<string>());
                    dr["spmc"] = jsa[i]["gs_jxfp_mx_spmc"].Value<string>();
                    dr["spmcmask"] = jsa[i]["gs_jxfp_mx_spmcHidden"].Value<string>();
                    dr["xh"] = jsa[i]["gs_jxfp_mx_xh"].Value<string>();
                    dt.Rows.Add(dr);
                }
                pagecount = int.Parse(jso["data"]["svc_10062"][0]["total"].Value<string>());
                k++;
            }

            return dt;
        }

        /// <summary>
        /// 返回电子信息合格否 4为接收成功，2为免抵，1为认证 -1发生错误
        /// </summary>
        /// <param name="dzxx_type"></param>
        /// <param name="dzxx_no"></param>
        /// <returns></returns>
        public int BdDzxx(string dzxx_type, string dzxx_no)
        {
            JObject jso;
            JObject jso1;
            string retdata = "";
            JArray jsa;

            jso1 = new JObject();
            int rzbz, jhbz, bdbz;
            // "01" and "03" return 1 when their query finds any row and 0 otherwise. "02" returns
            // a bit set, and any other type falls through to -1.
            switch (dzxx_type)
            {
                case "01":   //缴款书
                    jso1["pageno__"] = "1";
                    jso1["pagesize__"] = "20";
                    jso1["sortname__"] = "";
                    jso1["sortorder__"] = "asc";
                    jso1["hgbgdh"] = dzxx_no;
                    jso1["ckrqS"] = "";
                    jso1["ckrqE"] = "";
                    jso = new JObject();
                    jso.Add("svc_10066", new JArray() { jso1 });
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", jso.ToString()));
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10141&sign=" + MakeSign("fn=10141");
                    retdata = submit.Submit();

                    jso = JObject.Parse(retdata);
                    if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());

                    jsa = (JArray)jso["data"]["svc_10066"][0]["rows"];
                    if (jsa.Count > 0) return 1;
                    return 0;
                case "02":   //专票
                    jso1["pageno__"] = "1";
                    jso1["pagesize__"] = "20";
                    jso1["sortname__"] = "";
                    jso1["sortorder__"] = "asc";
                    // An 18-character value splits as a 10-character code and an 8-character
                    // number. Any other length splits as 12 + 8, e.g. "12345678901234567890" gives
                    // fpdm "123456789012" and fphm "34567890". Values shorter than 20 characters
                    // in that branch throw from Substring.
                    if (dzxx_no.Length == 18)
                    {
                        jso1["fpdm"] = dzxx_no.Substring(0, 10);
                        jso1["fphm"] = dzxx_no.Substring(10, 8);
                    }
                    else
                    {
                        jso1["fpdm"] = dzxx_no.Substring(0, 12);
                        jso1["fphm"] = dzxx_no.Substring(12, 8);
                    }
                    jso1["kprqS"] = "";
                    jso1["kprqE"] = "";
                    jso = new JObject();
                    jso.Add("svc_10414", new JArray() { jso1 });
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", jso.ToString()));
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10728&sign=" + MakeSign("fn=10728");
                    retdata = submit.Submit();

                    jso = JObject.Parse(retdata);
                    if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());

                    jsa = (JArray)jso["data"]["svc_10414"][0]["rows"];

                    // rzbz and jhbz come from the first row only, where "Y" sets the flag. With no
                    // rows, both stay 0.
                    rzbz = 0;
                    jhbz = 0;
                    bdbz = 0;
                    if (jsa.Count > 0)
                    {
                        if (jsa[0]["gs_ktsfp_rzbz"].Value<string>() == "Y") rzbz = 1;
                        if (jsa[0]["gs_ktsfp_jhbz"].Value<string>() == "Y") jhbz = 1;
                    }

                    jso1 = new JObject();
                    jso1["mask__"] = dzxx_no;
                    jso1["attachData__"] = "";
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", jso1.ToString()));
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/getComboItems.do?svcid=10059&valF=fphm&textF=fphmshow&acparam=fphm";
                    retdata = submit.Submit();
                    // bdbz is set when dzxx_no appears anywhere in the raw combo response after
                    // its first character. A match at index 0 is not counted.
                    if (retdata.IndexOf(dzxx_no) > 0) bdbz = 1;
                    // Shifts bind tighter than |, so the result is bdbz*4 + jhbz*2 + rzbz. For
                    // example, found in the combo with rzbz "Y" and jhbz not set gives 4 | 0 | 1 =
                    // 5.
                    return bdbz << 2 | jhbz << 1 | rzbz;
                case "03":   //通用缴款书
                    jso1["pageno__"] = "1";
                    jso1["pagesize__"] = "20";
                    jso1["sortname__"] = "";
                    jso1["sortorder__"] = "asc";
                    jso1["dlzmh"] = dzxx_no;
                    jso1["hgbgdh"] = "";
                    jso1["ckrqS"] = "";
                    jso1["ckrqE"] = "";
                    jso = new JObject();
                    jso.Add("svc_10413", new JArray() { jso1 });
                    submit.Parameters.Clear();
                    submit.Parameters.Add(new Parameter("", jso.ToString()));
                    submit.Method = "POST";
                    submit.Encoding = Encoding.UTF8;
                    submit.ActionPageString = Address + "core/fnService.srv?fn=10726&sign=" + MakeSign("fn=10726");
                    retdata = submit.Submit();

                    jso = JObject.Parse(retdata);
                    if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());

                    jsa = (JArray)jso["data"]["svc_10413"][0]["rows"];
                    if (jsa.Count > 0) return 1;
                    return 0;
            }
            return -1;
        }

        /// <summary>
        /// 刷新企业信息
        /// </summary>
        public void SyncQyxx()
        {
            string retdata = "";
            // The empty JObject is sent as "{}" to srv=149. Success means only that retcode
            // passes; nothing from the reply is stored.
            JObject jso = new JObject();
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jso.ToString()));
            submit.Method = "POST";
            submit.Encoding = Encoding.UTF8;
            submit.ActionPageString = Address + "apps/netRefundYun/netRefundYunAction.do?srv=149";
            retdata = submit.Submit();

            jso = JObject.Parse(retdata);
            if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());
        }

        /// <summary>
        /// 获取已申报数据列表
        /// </summary>
        /// <param name="sbywb_dm">申报业务分类，为空则按企业类型取默认值</param>
        /// <param name="sb_ym">申报月份</param>
        /// <param name="sb_pc">申报批次</param>
        /// <returns>包含申报月份、申报批次等字段的列表</returns>
        public DataTable GetYtsSbList(string sbywb_dm, string sb_ym, string sb_pc)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("lcslid", typeof(string));
            dt.Columns.Add("firing", typeof(string));
            dt.Columns.Add("finish_date", typeof(string));
            dt.Columns.Add("lc_id", typeof(string));
            dt.Columns.Add("lc_name", typeof(string));
            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns.Add("sb_pc", typeof(string));
            dt.AcceptChanges();

            if (sbywb_dm == "")
            {
                // An empty sbywb_dm defaults by Qylx: A0301001 for 一般企业 and A0305001 for every
                // other type.
                if (Qylx == QylxEnum.一般企业) sbywb_dm = "A0301001"; else sbywb_dm = "A0305001";
            }

            // Clearing sb_pc here is what lets the A0305001 branch of the match below succeed,
            // since that branch needs an empty sb_pc.
            if (Qylx == QylxEnum.代理记账企业 && sbywb_dm == "A0305001") sb_pc = "";  //如果是代理记账申报，则批次号为空

            JObject jso, jso1, jso2;
            string retdata = "";
            string strlc_id = "";   // sbywb_dm
            string strlcslid = "";
            string strsb_ym = "";
            string strsb_pc = "";
            string strfiring = "";
            int k = 1;
            int pagecount = 1;

            // The do loop always requests page 1, even when the server later reports a total of
            // zero.
            do
            {
                jso1 = new JObject();
                jso1["pageno__"] = k.ToString();
                jso1["pagesize__"] = "20";
                jso1["sortname__"] = "";
                jso1["sortorder__"] = "asc";
                jso1["lc_id"] = sbywb_dm;
                jso2 = new JObject();
                jso2.Add("svc_10412", new JArray() { jso1 });  //退(免)抵详细申报信息
                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jso2.ToString()));
                submit.Method = "POST";
                submit.Encoding = Encoding.UTF8;
                submit.ActionPageString = Address + "core/fnService.srv?fn=10722&sign=" + MakeSign("fn=10722");
                retdata = submit.Submit();

                jso = JObject.Parse(retdata);
                if (jso["retcode"].Value<string>() != "000") throw new Exception(jso["retmsg"].Value<string>());

                // Unlike GetAllZyfp, total is read as an int and before the rows. The loop
                // condition then compares k with it after each page.
                pagecount = jso["data"]["svc_10412"][0]["total"].Value<int>();
                JArray jsa = (JArray)jso["data"]["svc_10412"][0]["rows"];
                for (int i = 0; i < jsa.Count; i++)
                {
                    strlc_id = jsa[i]["gc_ywlc_info_his_lc_id"].Value<string>();
                    strlcslid = jsa[i]["gc_ywlc_info_his_lcslid"].Value<string>();
                    strsb_ym = jsa[i]["gc_ywlc_info_his_sb_ym"].Value<string>();
                    strsb_pc = jsa[i]["gs_ywlc_info_his_sb_pc"].Value<string>();
                    strfiring = jsa[i]["gc_ywlc_info_his_firing"].Value<string>();

                    // Entries with a blank finish_date are skipped before matching.
                    if (jsa[i]["gc_ywlc_info_his_finish_date"].Value<string>().Trim() == "") continue;

                    // A0301001 matches when the months are equal and both batches parse to the
                    // same integer, e.g. sb_pc "1" matches "01". int.Parse throws when either
                    // batch is empty or not numeric. A0305001 matches only with an empty sb_pc and
                    // a row batch that is empty or "01". Any other sbywb_dm never matches.
                    if ((sbywb_dm == "A0301001" && sb_ym == strsb_ym && int.Parse(sb_pc) == int.Parse(strsb_pc))
                        || (sbywb_dm == "A0305001" && sb_ym == strsb_ym && sb_pc == "" && (strsb_pc == "" || strsb_pc == "01")))
                    {
                        DataRow dr = dt.NewRow();
                        dr["lcslid"] = jsa[i]["gc_ywlc_info_his_lcslid"].Value<string>();
                        dr["firing"] = jsa[i]["gc_ywlc_info_his_firing"].Value<string>();
                        dr["finish_date"] = jsa[i]["gc_ywlc_info_his_finish_date"].Value<string>();
                        dr["lc_id"] = jsa[i]["gc_ywlc_info_his_lc_id"].Value<string>();
                        dr["lc_name"] = jsa[i]["gc_ywlc_info_his_lc_name"].Value<string>();
                        dr["sb_ym"] = jsa[i]["gc_ywlc_info_his_sb_ym"].Value<string>();
                        dr["sb_pc"] = jsa[i]["gs_ywlc_info_his_sb_pc"].Value<string>();
                        dt.Rows.Add(dr);
                        // The method returns as soon as the first match is added, so the table
                        // holds at most one row.
                        return dt;
                    }
                }
                k++;
            } while (k <= pagecount);
            return dt;
        }
    }
}
