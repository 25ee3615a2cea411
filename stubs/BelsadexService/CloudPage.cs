// Part of the stand-in for the vendor's web service: its cloud download page (TaxAssistantService/download.aspx).
// Given cpcode, documentID (a kind's prefix and the declaration number) and sign = MD5(sign key + documentID), it
// answers the file of the latest cloud document of that kind and declaration that UploadCloudDocument keeps; else 404.
// The clients name the page on the vendor's host (cloud.example:8558); a run reaches it by taking this listener as
// its HTTP proxy (http_proxy=http://127.0.0.1:8559 no_proxy=127.0.0.1, or WebRequest.DefaultWebProxy), so any host is
// answered here.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Belsadex.Service;

namespace BelsadexServiceStandIn
{
    public static class CloudPage
    {
        /// <summary>
        /// The sign keys the clients hold (003 PrintBgdForm, 018 BgdDownload and BgdDownloadHwsb); the .config may give others.
        /// </summary>
        public static string[] SignKeys = (ConfigurationManager.AppSettings["CloudSignKeys"] ?? "YOUR_CLOUD_SIGN_KEY|SIGN_KEY_PLACEHOLDER|YOUR_SECRET_KEY").Split('|');

        private static readonly Dictionary<string, CloudDocumentType> Prefixes = new Dictionary<string, CloudDocumentType>
        {
            { "bgddata", CloudDocumentType.Bgd }, { "bgdhwsbdata", CloudDocumentType.HwdzBgdTxt }, { "bgdpdf", CloudDocumentType.BgdPdf },
            { "bgdhwsbpdf", CloudDocumentType.BgdHwsbPdf }, { "notice", CloudDocumentType.Notice }, { "consignpdf", CloudDocumentType.BgConsignContract },
        };

        /// <summary>
        /// Listens at the prefix (e.g. http://*:8559/) until the listener is stopped.
        /// </summary>
        public static HttpListener Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(Serve, listener);
            return listener;
        }

        private static void Serve(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Serve, listener);
            }
            catch (Exception) { return; }
            using (HttpListenerResponse response = context.Response)
            {
                byte[] file = Find(context.Request);
                response.StatusCode = file == null ? 404 : 200;
                if (file != null) response.OutputStream.Write(file, 0, file.Length);
            }
        }

        private static byte[] Find(HttpListenerRequest request)
        {
            if (!request.Url.AbsolutePath.EndsWith("/download.aspx", StringComparison.OrdinalIgnoreCase)) return null;
            // Parsed here, not by System.Web's HttpUtility: under Mono that turns the process's configuration into a web one.
            string query = request.Url.Query.TrimStart('?');
            if (request.HasEntityBody)
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) query += "&" + reader.ReadToEnd();
            NameValueCollection form = new NameValueCollection();
            foreach (string pair in query.Split('&').Where(p => p.Contains("=")))
                form[WebUtility.UrlDecode(pair.Substring(0, pair.IndexOf('=')))] = WebUtility.UrlDecode(pair.Substring(pair.IndexOf('=') + 1));
            string id = form["documentID"] ?? "", sign = form["sign"] ?? "";
            if (!SignKeys.Any(k => string.Equals(Md5(k + id), sign, StringComparison.OrdinalIgnoreCase))) return null;
            string prefix = Prefixes.Keys.OrderByDescending(p => p.Length).FirstOrDefault(p => id.StartsWith(p, StringComparison.OrdinalIgnoreCase));
            if (prefix == null) return null;
            lock (Service.Gate)
            {
                DataTable found = Service.Db.Select("CloudDocument", new Dictionary<string, object> { { "Cpcode", form["cpcode"] ?? "" }, { "Bsm", id.Substring(prefix.Length) }, { "type", (int)Prefixes[prefix] } }, null, "FileData, op_date");
                return found.Rows.Cast<DataRow>().OrderByDescending(r => Convert.ToDateTime(r["op_date"])).Select(r => r["FileData"] as byte[]).FirstOrDefault();
            }
        }

        private static string Md5(string text)
        {
            return string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }
}
