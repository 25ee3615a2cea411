using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Belsadex.Tssb;
using Newtonsoft.Json.Linq;

namespace InvoiceAssistant.Authentication
{
    /// <summary>
    /// 税务数字账户（电子发票服务平台）：办税员账号经统一身份认证登录，或以保存的Cookie登录；
    /// 登录后查询开具/取得的发票、下载发票文件和批量开具结果。
    /// 平台的回复与电子税务局相同：{"Response":{"Data":...,"Error":...}}，会话失效时为{"msg":...}。
    /// </summary>
    public class WebTaxDigitalAccount
    {
        private WebSubmit submit;
        private CookieContainer cookieContainer;
        private string address = "";
        private bool isLogin = false;

        /// <summary>
        /// 每页读取的发票数
        /// </summary>
        private const int PageSize = 50;

        public WebTaxDigitalAccount()
        {
            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
            Address = "https://dppt.zhejiang.chinatax.gov.cn:8443/";
            Nsrsbh = "";
            AgentUserName = "";
            BsyUserName = "";
            BsyPassword = "";
        }

        /// <summary>
        /// 平台地址，如 https://dppt.zhejiang.chinatax.gov.cn:8443/
        /// </summary>
        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                if (!address.EndsWith("/")) address += "/";
            }
        }

        /// <summary>
        /// 纳税人识别号（社会信用代码）
        /// </summary>
        public string Nsrsbh { get; set; }

        /// <summary>
        /// 代理人用户名
        /// </summary>
        public string AgentUserName { get; set; }

        /// <summary>
        /// 办税员用户名
        /// </summary>
        public string BsyUserName { get; set; }

        /// <summary>
        /// 办税员密码
        /// </summary>
        public string BsyPassword { get; set; }

        /// <summary>
        /// 承载平台网页的浏览器
        /// </summary>
        public ITssbWebBrowser WebBrowser { get; set; }

        /// <summary>
        /// 是否已登录
        /// </summary>
        public bool IsLogin
        {
            get { return isLogin; }
        }

        public string GetCookieHeader()
        {
            return cookieContainer.GetCookieHeader(new Uri(Address));
        }

        /// <summary>
        /// 毫秒时间戳，加在请求地址后使每次请求地址不同
        /// </summary>
        private string GetTimestamp()
        {
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds).ToString();
        }

        /// <summary>
        /// 检查平台返回的错误：会话失效时清除登录状态
        /// </summary>
        private void CheckResultError(string functionName, JObject result)
        {
            if (result["msg"] != null)
            {
                isLogin = false;
                throw new Exception(result["msg"].Value<string>());
            }
            if (result["Response"] == null)
                throw new Exception(string.Format("[{0}]平台返回数据错误！", functionName));
            JToken error = result["Response"]["Error"];
            if (error != null && error.Type != JTokenType.Null)
                throw new Exception(string.Format("[{0}]{1}", functionName, error["Message"] != null ? error["Message"].Value<string>() : error.ToString(Newtonsoft.Json.Formatting.None)));
        }

        /// <summary>
        /// 登录系统（Cookie）
        /// </summary>
        /// <param name="cookieHeader">name=value; name2=value2</param>
        public void Login(string cookieHeader)
        {
            isLogin = false;
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            foreach (string item in cookieHeader.Split(';'))
            {
                string[] ckvalue = item.Split('=');
                if (ckvalue.Length == 2)
                    submit.AddCookieHeader(new Uri(Address), ckvalue[0].Trim(), ckvalue[1].Trim());
            }
            ReadLoginNsrxx();
        }

        /// <summary>
        /// 登录系统：办税员账号经统一身份认证（TPass）单点登录
        /// </summary>
        public void Login()
        {
            isLogin = false;
            if (AgentUserName == "" && (Nsrsbh == "" || BsyUserName == ""))
                throw new Exception("未配置企业的登录信息！");

            ChinaTaxAuthentication authentication = new ChinaTaxAuthentication();

            // 单点登录地址跳转到统一身份认证，跳转地址带有客户端ID和回调地址
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ActionPageString = Address + "szzhzz/api/tpass/ssoLogin?_=" + GetTimestamp();
            submit.Submit();
            Match m = Regex.Match(submit.GetResponseHeader()["Location"] ?? "", @"redirect_uri=(?<redirect_uri>[^&]*)&client_id=(?<client_id>[^&]*)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                authentication.App_Client_Id = m.Result("${client_id}");
                authentication.Redirect = HttpUtility.UrlDecode(m.Result("${redirect_uri}"));
            }

            Uri uri = new Uri(Address);
            authentication.Address = string.Format("{0}://{1}/", uri.Scheme, uri.Authority.ToLower().Replace("dppt.", "tpass."));
            authentication.AgentUserName = AgentUserName;
            authentication.Nsrsbh = Nsrsbh;
            authentication.BsyUserName = BsyUserName;
            authentication.BsyPassword = BsyPassword;
            authentication.Login();
            authentication.OpenDzswj();

            cookieContainer = authentication.GetCookieContainer();
            submit.CookieContainer = cookieContainer;

            ReadLoginNsrxx();
        }

        /// <summary>
        /// 读取登录纳税人信息，校验会话属于当前企业
        /// </summary>
        private void ReadLoginNsrxx()
        {
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ActionPageString = Address + "szzhzz/api/nsrxx/v1/queryNsrxx?_=" + GetTimestamp();
            JObject result = JObject.Parse(submit.Submit());
            CheckResultError("纳税人信息", result);

            string nsrsbh = result["Response"]["Data"]["Nsrsbh"].Value<string>();
            if (Nsrsbh != "" && nsrsbh != Nsrsbh)
                throw new Exception("登录企业与社会信用代码" + Nsrsbh + "不符！");
            isLogin = true;
        }

        /// <summary>
        /// 取得平台公钥（新登录的会话须先取得公钥，平台才受理发票查询和下载）
        /// </summary>
        public string GetPublicKey()
        {
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ActionPageString = Address + "szzhzz/api/v1/getPublicKey?_=" + GetTimestamp();
            JObject result = JObject.Parse(submit.Submit());
            CheckResultError("平台公钥", result);
            return result["Response"]["Data"]["PublicKey"].Value<string>();
        }

        /// <summary>
        /// 分页查询发票，返回平台的全部发票记录
        /// </summary>
        private List<JToken> QueryInvoice(int gjbq, string fplx, string fpzt, string fpdm, string fphm, DateTime kprqq, DateTime kprqz, string dfnsrsbh)
        {
            if (!IsLogin) throw new Exception("未登录税务数字账户！");

            List<JToken> list = new List<JToken>();
            int total = 0;
            int pageNumber = 1;
            do
            {
                JObject jo = new JObject();
                jo["Gjbq"] = gjbq.ToString();
                jo["Fppzdm"] = new JArray(fplx.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                jo["Fpztdm"] = new JArray(fpzt.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                jo["Zzfpdm"] = fpdm;
                jo["Fphm"] = fphm;
                jo["Kprqq"] = kprqq.ToString("yyyy-MM-dd");
                jo["Kprqz"] = kprqz.ToString("yyyy-MM-dd");
                jo["Dfnsrsbh"] = dfnsrsbh;
                jo["PageNumber"] = pageNumber;
                jo["PageSize"] = PageSize;

                submit.Parameters.Clear();
                submit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
                submit.Method = "POST";
                submit.ContentType = "application/json";
                submit.ActionPageString = Address + "szzhzz/qlfpcx/v1/queryFpjcxx?_=" + GetTimestamp();
                JObject result = JObject.Parse(submit.Submit());
                CheckResultError("发票查询", result);

                total = result["Response"]["Data"]["Total"].Value<int>();
                JArray page = result["Response"]["Data"]["List"] as JArray;
                // 空页说明平台已无更多记录，避免总数与实际不符时反复请求
                if (page == null || page.Count == 0) break;
                list.AddRange(page);
                pageNumber++;
            } while (list.Count < total);

            return list;
        }

        /// <summary>
        /// 发票代码：数电票没有代码，纸质发票为其代码
        /// </summary>
        private static string GetFpdm(JToken item)
        {
            return item["Zzfpdm"] == null ? "" : item["Zzfpdm"].Value<string>() ?? "";
        }

        /// <summary>
        /// 发票号码：纸质发票为其号码，数电票为20位号码
        /// </summary>
        private static string GetFphm(JToken item)
        {
            string zzfphm = item["Zzfphm"] == null ? "" : item["Zzfphm"].Value<string>() ?? "";
            return zzfphm != "" ? zzfphm : item["Fphm"].Value<string>();
        }

        private static string GetString(JToken item, string name)
        {
            return item[name] == null ? "" : item[name].Value<string>() ?? "";
        }

        /// <summary>
        /// 查询发票列表
        /// </summary>
        /// <param name="gjbq">1开具的发票，2取得的发票</param>
        /// <param name="fplx">票种代码，多个以逗号分隔，空为全部</param>
        /// <param name="fpzt">发票状态代码，多个以逗号分隔，空为全部</param>
        /// <param name="fpdm">发票代码</param>
        /// <param name="fphm">发票号码</param>
        /// <param name="kprqq">开票日期起</param>
        /// <param name="kprqz">开票日期止</param>
        /// <param name="dfnsrsbh">对方纳税人识别号</param>
        /// <returns>每张发票一行，nsrmc/nsrsbh为对方（开具的发票为购买方，取得的发票为销售方）</returns>
        public DataTable GetAllInvoiceList(int gjbq, string fplx, string fpzt, string fpdm, string fphm, DateTime kprqq, DateTime kprqz, string dfnsrsbh)
        {
            DataTable dt = new DataTable("fpxx");
            foreach (string name in new string[] { "fpdm", "fphm", "nsrmc", "nsrsbh", "fplx", "fpzt", "bz" })
            {
                dt.Columns.Add(name, typeof(string));
                dt.Columns[name].DefaultValue = "";
            }
            dt.Columns.Add("kprq", typeof(DateTime));
            dt.Columns.Add("je", typeof(Decimal));
            dt.Columns.Add("se", typeof(Decimal));
            dt.Columns.Add("jshj", typeof(Decimal));
            dt.AcceptChanges();

            string dfmc = gjbq == 2 ? "Xsfmc" : "Gmfmc";
            string dfsbh = gjbq == 2 ? "Xsfnsrsbh" : "Gmfnsrsbh";
            foreach (JToken item in QueryInvoice(gjbq, fplx, fpzt, fpdm, fphm, kprqq, kprqz, dfnsrsbh))
            {
                DataRow dr = dt.NewRow();
                dr["fpdm"] = GetFpdm(item);
                dr["fphm"] = GetFphm(item);
                dr["kprq"] = Convert.ToDateTime(item["Kprq"].Value<string>());
                dr["nsrmc"] = GetString(item, dfmc);
                dr["nsrsbh"] = GetString(item, dfsbh);
                dr["je"] = item["Hjje"].Value<decimal>();
                dr["se"] = item["Hjse"].Value<decimal>();
                dr["jshj"] = item["Jshj"].Value<decimal>();
                dr["fplx"] = GetString(item, "Fppzdm");
                dr["fpzt"] = GetString(item, "Fpztdm");
                dr["bz"] = GetString(item, "Bz");
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 查询发票，返回与专用发票数据相同结构的数据集：hz为发票表头，mx为明细（列表查询不含明细）
        /// </summary>
        public DataSet GetAllInvoice(int gjbq, string fplx, string fpzt, string fpdm, string fphm, DateTime kprqq, DateTime kprqz, string dfnsrsbh)
        {
            DataSet ds = new DataSet("ZyfpData");

            DataTable dtInvoices = new DataTable("hz");
            foreach (string name in new string[] { "fpdm", "fphm", "gfmc", "gfsbh", "gfdzdh", "gfyhzh", "xfmc", "xfsbh", "xfdzdh", "xfyhzh", "bz", "kpr", "fplx", "fpzt" })
            {
                dtInvoices.Columns.Add(name, typeof(string));
                dtInvoices.Columns[name].DefaultValue = "";
            }
            dtInvoices.Columns.Add("kprq", typeof(DateTime));
            dtInvoices.Columns.Add("je", typeof(Decimal));
            dtInvoices.Columns.Add("se", typeof(Decimal));
            dtInvoices.Columns.Add("jshj", typeof(Decimal));

            DataTable dtDetails = new DataTable("mx");
            foreach (string name in new string[] { "fpdm", "fphm", "hwmc", "ggxh", "dw", "spbm", "qyspbm" })
                dtDetails.Columns.Add(name, typeof(string));
            foreach (string name in new string[] { "id", "sl", "dj", "je", "slv", "se" })
                dtDetails.Columns.Add(name, typeof(Decimal));

            ds.Tables.Add(dtInvoices);
            ds.Tables.Add(dtDetails);

            foreach (JToken item in QueryInvoice(gjbq, fplx, fpzt, fpdm, fphm, kprqq, kprqz, dfnsrsbh))
            {
                DataRow dr = dtInvoices.NewRow();
                dr["fpdm"] = GetFpdm(item);
                dr["fphm"] = GetFphm(item);
                dr["kprq"] = Convert.ToDateTime(item["Kprq"].Value<string>());
                dr["gfmc"] = GetString(item, "Gmfmc");
                dr["gfsbh"] = GetString(item, "Gmfnsrsbh");
                dr["xfmc"] = GetString(item, "Xsfmc");
                dr["xfsbh"] = GetString(item, "Xsfnsrsbh");
                dr["je"] = item["Hjje"].Value<decimal>();
                dr["se"] = item["Hjse"].Value<decimal>();
                dr["jshj"] = item["Jshj"].Value<decimal>();
                dr["bz"] = GetString(item, "Bz");
                dr["kpr"] = GetString(item, "Kpr");
                dr["fplx"] = GetString(item, "Fppzdm");
                dr["fpzt"] = GetString(item, "Fpztdm");
                dtInvoices.Rows.Add(dr);
            }

            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// 下载发票文件
        /// </summary>
        /// <param name="fphm">发票号码</param>
        /// <param name="kprq">开票日期</param>
        /// <param name="fileType">PDF、OFD或XML</param>
        /// <returns>文件流，由调用者关闭</returns>
        public Stream DownloadInvoice(string fphm, DateTime kprq, string fileType)
        {
            if (!IsLogin) throw new Exception("未登录税务数字账户！");
            submit.Parameters.Clear();
            submit.Method = "GET";
            submit.ActionPageString = Address + "szzhzz/qlfpcx/v1/exportFile?Fphm=" + Uri.EscapeDataString(fphm) +
                "&Kprq=" + kprq.ToString("yyyy-MM-dd") + "&Jslx=" + fileType.ToUpper() + "&_=" + GetTimestamp();
            return ReadFileStream("发票下载");
        }

        /// <summary>
        /// 下载批量开具结果（Excel，工作表“批量开具结果”）
        /// </summary>
        public Stream DownloadBatchInvoiceRecord(DateTime sdate, DateTime edate)
        {
            if (!IsLogin) throw new Exception("未登录税务数字账户！");
            JObject jo = new JObject();
            jo["Kprqq"] = sdate.ToString("yyyy-MM-dd");
            jo["Kprqz"] = edate.ToString("yyyy-MM-dd");
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", jo.ToString(Newtonsoft.Json.Formatting.None)));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.ActionPageString = Address + "kpfw/plkj/v1/exportPlkjjg?_=" + GetTimestamp();
            return ReadFileStream("批量开具结果下载");
        }

        /// <summary>
        /// 读取文件下载的回复：平台出错时回复JSON，否则为文件内容
        /// </summary>
        private Stream ReadFileStream(string functionName)
        {
            MemoryStream ms = new MemoryStream();
            using (Stream sr = submit.ReadStreamSubmit())
            {
                sr.CopyTo(ms);
            }
            ms.Position = 0;
            string contentType = submit.GetResponseHeader()["Content-Type"] ?? "";
            if (contentType.ToLower().IndexOf("json") >= 0)
                CheckResultError(functionName, JObject.Parse(Encoding.UTF8.GetString(ms.ToArray())));
            return ms;
        }
    }
}
