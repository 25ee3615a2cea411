using System;
using System.Data;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using InvoiceAssistant.AutomaticInvoicing;
using Newtonsoft.Json.Linq;

namespace InvoiceAssistant.Authentication
{
    /// <summary>
    /// 浙里办票：按开票日期分包取得企业开具或取得的发票。
    /// 企业密钥（PrivateKey）为企业证书文件（PKCS#12）的Base64，以Password打开；请求以企业私钥签名，
    /// 每张发票的数字信封（envelope）以企业公钥加密，内含票种代码和版式文件的AES密钥，版式文件为OFD。
    /// 平台回复JSON：code为"0000"时成功，否则msg为出错信息（如“该日期无数据”）。
    /// </summary>
    public class ZlbpElectronicInvoice
    {
        private const string Address = "https://zlbp.zhejiang.chinatax.gov.cn/";
        private WebSubmit submit;

        public ZlbpElectronicInvoice()
        {
            submit = new WebSubmit();
            submit.CookieContainer = new CookieContainer();
            submit.Encoding = Encoding.UTF8;
            Nsrsbh = "";
            Password = "";
            PrivateKey = "";
        }

        /// <summary>
        /// 纳税人识别号（社会信用代码）
        /// </summary>
        public string Nsrsbh { get; set; }

        /// <summary>
        /// 企业密钥密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 企业密钥（企业证书文件的Base64）
        /// </summary>
        public string PrivateKey { get; set; }

        /// <summary>
        /// 打开企业密钥，取得私钥
        /// </summary>
        private RSA GetPrivateKey()
        {
            X509Certificate2 cert;
            try
            {
                cert = new X509Certificate2(Convert.FromBase64String(PrivateKey), Password, X509KeyStorageFlags.Exportable);
            }
            catch (Exception)
            {
                throw new Exception("浙里办票企业密钥或密码错误！");
            }
            if (!cert.HasPrivateKey) throw new Exception("浙里办票企业密钥不含私钥！");
            return (RSA)cert.PrivateKey;
        }

        /// <summary>
        /// 以企业私钥签名提交请求，返回平台的回复
        /// </summary>
        private string Submit(string path, JObject jo)
        {
            jo["nsrsbh"] = Nsrsbh;
            jo["timestamp"] = DateTime.Now.ToString("yyyyMMddHHmmss");
            string body = jo.ToString(Newtonsoft.Json.Formatting.None);
            byte[] sign = GetPrivateKey().SignData(Encoding.UTF8.GetBytes(body), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

            submit.Headers.Clear();
            submit.Headers.Add(new Parameter("sign", Convert.ToBase64String(sign)));
            submit.Parameters.Clear();
            submit.Parameters.Add(new Parameter("", body));
            submit.Method = "POST";
            submit.ContentType = "application/json";
            submit.ActionPageString = Address + path;

            string html = submit.Submit();
            JObject result = JObject.Parse(html);
            if (result["code"] == null || result["code"].Value<string>() != "0000")
                throw new Exception(result["msg"] != null ? result["msg"].Value<string>() : "浙里办票返回数据错误！");
            return html;
        }

        /// <summary>
        /// 申请一天的发票数据包
        /// </summary>
        /// <param name="kprq">开票日期 yyyy-MM-dd</param>
        /// <param name="type">0开具的发票，1取得的发票</param>
        /// <returns>{"requestId":…,"totalPage":…}</returns>
        public string PackageCount(string kprq, int type)
        {
            JObject jo = new JObject();
            jo["kprq"] = kprq;
            jo["type"] = type;
            return Submit("api/invoice/v1/packageCount", jo);
        }

        /// <summary>
        /// 读取数据包的一页
        /// </summary>
        /// <param name="requestId">PackageCount返回的请求号</param>
        /// <param name="page">页号，从1开始</param>
        /// <returns>{"data":[{"envelope":…,"layoutFile":…}]}</returns>
        public string PackageInfo(string requestId, int page)
        {
            JObject jo = new JObject();
            jo["requestId"] = requestId;
            jo["pageNo"] = page;
            return Submit("api/invoice/v1/packageInfo", jo);
        }

        /// <summary>
        /// 打开数字信封，解密并读取版式文件（OFD），返回与专用发票数据相同结构的数据集：hz发票表头，mx明细
        /// </summary>
        /// <param name="envelope">数字信封（Base64）</param>
        /// <param name="layoutFile">加密的版式文件（Base64）</param>
        public DataSet GetZyfpData(string envelope, string layoutFile)
        {
            JObject jo;
            try
            {
                byte[] envelopeData = GetPrivateKey().Decrypt(Convert.FromBase64String(envelope), RSAEncryptionPadding.Pkcs1);
                jo = JObject.Parse(Encoding.UTF8.GetString(envelopeData));
            }
            catch (CryptographicException)
            {
                throw new Exception("数字信封打开失败，请检查浙里办票企业密钥！");
            }

            byte[] encrypted = Convert.FromBase64String(layoutFile);
            byte[] ofdData;
            using (RijndaelManaged rm = new RijndaelManaged { Key = Convert.FromBase64String(jo["key"].Value<string>()), Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7 })
            {
                ofdData = rm.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
            }

            string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ofd");
            Invoice invoice;
            try
            {
                File.WriteAllBytes(fileName, ofdData);
                invoice = InvoiceAnalysisFactory.Analysis(fileName);
            }
            finally
            {
                if (File.Exists(fileName)) File.Delete(fileName);
            }

            DataSet ds = new DataSet("ZyfpData");

            DataTable dtInvoices = new DataTable("hz");
            foreach (string name in new string[] { "fpdm", "fphm", "gfmc", "gfsbh", "gfdzdh", "gfyhzh", "xfmc", "xfsbh", "xfdzdh", "xfyhzh", "bz", "kpr", "fplx" })
                dtInvoices.Columns.Add(name, typeof(string));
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

            DataRow drInvoice = dtInvoices.NewRow();
            drInvoice["fpdm"] = invoice.Fpdm;
            drInvoice["fphm"] = invoice.Fphm;
            drInvoice["kprq"] = invoice.Kprq;
            drInvoice["gfmc"] = invoice.Gfmc;
            drInvoice["gfsbh"] = invoice.Gfsh;
            drInvoice["gfdzdh"] = invoice.Gfdzdh;
            drInvoice["gfyhzh"] = invoice.Gfyhzh;
            drInvoice["xfmc"] = invoice.Xfmc;
            drInvoice["xfsbh"] = invoice.Xfsh;
            drInvoice["xfdzdh"] = invoice.Xfdzdh;
            drInvoice["xfyhzh"] = invoice.Xfyhzh;
            drInvoice["je"] = invoice.Je;
            drInvoice["se"] = invoice.Se;
            drInvoice["jshj"] = invoice.Jshj;
            drInvoice["bz"] = invoice.Bz;
            drInvoice["kpr"] = invoice.Kpr;
            drInvoice["fplx"] = jo["fplx"].Value<string>();
            dtInvoices.Rows.Add(drInvoice);

            int id = 0;
            foreach (InvoiceItem item in invoice.Spxx)
            {
                DataRow drDetail = dtDetails.NewRow();
                drDetail["fpdm"] = invoice.Fpdm;
                drDetail["fphm"] = invoice.Fphm;
                drDetail["id"] = ++id;
                drDetail["hwmc"] = item.Spmc;
                drDetail["ggxh"] = item.Ggxh;
                drDetail["dw"] = item.Jldw;
                drDetail["sl"] = item.Sl;
                drDetail["dj"] = item.Dj;
                drDetail["je"] = item.Je;
                drDetail["slv"] = item.Slv;
                drDetail["se"] = item.Se;
                drDetail["spbm"] = item.Spbm;
                drDetail["qyspbm"] = "";
                dtDetails.Rows.Add(drDetail);
            }

            ds.AcceptChanges();
            return ds;
        }
    }
}
