using System;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace InvoiceAssistant.Authentication
{
    /// <summary>
    /// 电子发票服务平台（航天信息）账号方式：没有开放平台授权时，以平台的用户名和密码登录，
    /// 按发票代码、号码取得电子发票文件的链接。平台回复JSON：code为"0000"时成功，否则msg为出错信息。
    /// </summary>
    public class WebElectronicInvoice
    {
        /// <summary>
        /// 构造函数的地址为空时使用。各请求地址都是Address加相对路径，所以以"/"结尾。
        /// </summary>
        private const string defaultAddress = "https://www.jss.com.cn/";
        private WebSubmit submit;
        private CookieContainer cookieContainer;
        private string address;
        private string userName;
        private string password;
        /// <summary>
        /// 登录取得的令牌，首次取发票时登录
        /// </summary>
        private string token = "";

        public WebElectronicInvoice(string address, string userName, string password)
        {
            if (address == null || address == "")
                this.address = defaultAddress;
            else
                this.address = address;
            if (!this.address.EndsWith("/"))
                this.address += "/";

            this.userName = userName;
            this.password = password;

            submit = new WebSubmit();
            cookieContainer = new CookieContainer();
            submit.CookieContainer = cookieContainer;
            submit.Encoding = Encoding.UTF8;
        }

        /// <summary>
        /// 提交表单并检查平台的回复
        /// </summary>
        private JObject Submit(string path)
        {
            submit.Method = "POST";
            submit.ContentType = "application/x-www-form-urlencoded";
            submit.ActionPageString = address + path;
            JObject jo = JObject.Parse(submit.Submit());
            if (jo["code"] == null || jo["code"].Value<string>() != "0000")
                throw new Exception(jo["msg"] != null ? jo["msg"].Value<string>() : "电子发票服务平台返回数据错误！");
            return jo;
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        private void Login()
        {
            if (userName == "" || password == "")
                throw new Exception("请设置电子发票服务平台用户名和密码！");
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("username", Uri.EscapeDataString(userName)));
            submit.Parameters.Add(new Parameter("password", Uri.EscapeDataString(password)));
            JObject jo = Submit("api/user/login");
            token = jo["data"]["token"].Value<string>();
        }

        /// <summary>
        /// 取得电子发票文件的链接
        /// </summary>
        /// <param name="fpdm">发票代码</param>
        /// <param name="fphm">发票号码</param>
        /// <param name="kprq">开票日期</param>
        /// <param name="je">金额，为0时平台不按金额核对</param>
        /// <param name="se">税额</param>
        /// <returns>PDF文件链接</returns>
        public string DownloadElectronicInvoice(string fpdm, string fphm, DateTime kprq, decimal je, decimal se)
        {
            if (token == "") Login();

            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("token", Uri.EscapeDataString(token)));
            submit.Parameters.Add(new Parameter("fpdm", fpdm));
            submit.Parameters.Add(new Parameter("fphm", fphm));
            submit.Parameters.Add(new Parameter("kprq", kprq.ToString("yyyy-MM-dd")));
            submit.Parameters.Add(new Parameter("jshj", (je + se).ToString("0.00")));
            JObject jo = Submit("api/invoice/getPdfUrl");
            return jo["data"]["pdfUrl"].Value<string>();
        }
    }
}
