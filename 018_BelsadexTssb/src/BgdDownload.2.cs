/*
 * Fetches customs declaration data from a cloud download service over HTTP POST and prepares a
 * DataTable schema for holding declaration rows. The three request methods reuse one WebSubmit
 * object and one cookie store, so each call resets every request setting before submitting. Each
 * request differs only in its documentID prefix ("bgddata", "bgdhwsbdata" or "bgdpdf") and in
 * whether the reply is read as a string or a stream. CreateBgdTable builds the empty "bgd" table,
 * and SetDefaultValue swaps DBNull values for a caller-supplied default.
 */
using System;
using System.Text;

using Belsadex.Common;
using Belsadex.Service;

using System.Data;
using System.Net;
using System.IO;

using Newtonsoft.Json.Linq;
using JalteRel.WinForm;
using JalteRel.API;

//联网下载报关单
namespace Belsadex.Tssb
{
    public class BgdDownload : IBgdDownload
    {
        /// <summary>
        /// Sent as the "cpcode" form field with every cloud request; it is not part of the signed
        /// text.
        /// </summary>
        private String cpcode = "";
        private ChinaPortService chinaPortService = null;

        private String cloudURL = "HTTP://cloud-service.example:8558/TaxAssistantService/";
        /// <summary>
        /// Shared by all request methods, so a call overwrites whatever settings the previous call
        /// left on it.
        /// </summary>
        private WebSubmit cloudSubmit = new WebSubmit();
        /// <summary>
        /// Assigned to every request, so all requests from one instance share a single cookie
        /// store.
        /// </summary>
        private CookieContainer cloudCookieContainer = new CookieContainer();

        public BgdDownload(String cpcode)
        {
            this.cpcode = cpcode;
        }

        /// <summary>
        /// Chains to the single-argument constructor to set cpcode, then also keeps the service
        /// reference.
        /// </summary>
        public BgdDownload(String cpcode, ChinaPortService chinaPortService)
            : this(cpcode)
        {
            this.chinaPortService = chinaPortService;
        }

        //获取Json格式的报关单信息
        private String GetCloudBgdInfo(String bgd_no)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // Clearing first stops fields from an earlier request on the shared submitter from
            // being sent again.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", cpcode));
            // The documentID is the prefix plus the identifier, e.g. bgd_no "123" gives
            // "bgddata123".
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("documentID", "bgddata" + bgd_no));
            // The sign is an MD5 hash of a fixed string followed by the same prefix and identifier
            // used in documentID, so the two must change together.
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("sign", Server.StringToMD5Hash("YOUR_SIGN_KEY" + "bgddata" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;

            // Returns the response body as a string; the comment above says this is declaration
            // data in JSON.
            return cloudSubmit.Submit();
        }

        //获取Json格式的商品信息
        private String GetCloudBgdHwsbInfo(String bsm)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", cpcode));
            // Keyed by bsm rather than bgd_no, with the "bgdhwsbdata" prefix used in both
            // documentID and the sign.
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("documentID", "bgdhwsbdata" + bsm));
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("sign", Server.StringToMD5Hash("YOUR_SIGN_KEY" + "bgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;

            return cloudSubmit.Submit();
        }

        //下载PDF文件流
        private Stream DownloadCloudPDF(String bgd_no)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", cpcode));
            // Uses the "bgdpdf" prefix; the form fields and settings otherwise match the two JSON
            // requests.
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("documentID", "bgdpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("sign", Server.StringToMD5Hash("YOUR_SIGN_KEY" + "bgdpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;

            // Returns the response as a Stream instead of a string, since the reply is a PDF file.
            return cloudSubmit.ReadStreamSubmit();
        }




        //创建报关单的默认表结构
        private static DataTable CreateBgdTable()
        {
            // Builds an empty table whose column names and types define the row layout for
            // declarations; no rows are added here.
            DataTable bgdTable = new DataTable();
            bgdTable.Columns.Add("cpcode", typeof(String));
            bgdTable.Columns.Add("bsm", typeof(String));
            bgdTable.Columns.Add("bgd_no", typeof(String));
            bgdTable.Columns.Add("hxd_no", typeof(String));
            bgdTable.Columns.Add("hgdjc_no", typeof(String));
            bgdTable.Columns.Add("lj_date", typeof(DateTime));
            bgdTable.Columns.Add("jz_date", typeof(DateTime));
            bgdTable.Columns.Add("kacode", typeof(String));
            bgdTable.Columns.Add("kaname", typeof(String));
            bgdTable.Columns.Add("ht_no", typeof(String));
            bgdTable.Columns.Add("yd_no", typeof(String));
            bgdTable.Columns.Add("consignee", typeof(String));
            bgdTable.Columns.Add("gbcode", typeof(String));
            bgdTable.Columns.Add("gbname", typeof(String));
            bgdTable.Columns.Add("hzdwdqdm", typeof(String));
            bgdTable.Columns.Add("hzdwdqname", typeof(String));
            bgdTable.Columns.Add("tdcode", typeof(String));
            bgdTable.Columns.Add("tdname", typeof(String));
            bgdTable.Columns.Add("cjcode", typeof(String));
            bgdTable.Columns.Add("cjname", typeof(String));
            bgdTable.Columns.Add("cmcode", typeof(String));
            bgdTable.Columns.Add("hgcmname", typeof(String));
            bgdTable.Columns.Add("dwcode", typeof(String));
            bgdTable.Columns.Add("dwname", typeof(String));
            // Quantity and amount columns are typed Double and have no default set, so new rows
            // hold DBNull in them until assigned.
            bgdTable.Columns.Add("bg_qnt", typeof(Double));
            bgdTable.Columns.Add("dwcode2", typeof(String));
            bgdTable.Columns.Add("dwname2", typeof(String));
            bgdTable.Columns.Add("bg_qnt2", typeof(Double));
            bgdTable.Columns.Add("dwcode3", typeof(String));
            bgdTable.Columns.Add("dwname3", typeof(String));
            bgdTable.Columns.Add("bg_qnt3", typeof(Double));
            bgdTable.Columns.Add("bicode", typeof(String));
            bgdTable.Columns.Add("biname", typeof(String));
            bgdTable.Columns.Add("yf_amt", typeof(Double));
            bgdTable.Columns.Add("bf_amt", typeof(Double));
            bgdTable.Columns.Add("yb_amt", typeof(Double));
            bgdTable.Columns.Add("usd_amt", typeof(Double));
            bgdTable.Columns.Add("tradeCode", typeof(String));
            bgdTable.Columns.Add("ownerCode", typeof(String));
            // Only the name columns plus tradeCode and ownerCode get an empty-string default; code
            // columns such as kacode stay DBNull in new rows.
            bgdTable.Columns["tradeCode"].DefaultValue ="";
            bgdTable.Columns["ownerCode"].DefaultValue = "";
            bgdTable.Columns["cjname"].DefaultValue = "";
            bgdTable.Columns["kaname"].DefaultValue = "";
            bgdTable.Columns["gbname"].DefaultValue = "";
            bgdTable.Columns["hzdwdqname"].DefaultValue = "";
            bgdTable.Columns["tdname"].DefaultValue = "";
            bgdTable.Columns["dwname"].DefaultValue ="";
            bgdTable.Columns["dwname2"].DefaultValue = "";
            bgdTable.Columns["dwname3"].DefaultValue = "";
            bgdTable.Columns["biname"].DefaultValue = "";

            // Named "bgd" so the table can be identified by name, for example inside a DataSet.
            bgdTable.TableName = "bgd";
            bgdTable.AcceptChanges();
            return bgdTable;
        }


        /// <summary>
        /// Returns newValue only when dataObj is DBNull.Value, otherwise dataObj unchanged; e.g.
        /// (DBNull.Value, 0.0) gives 0.0 and ("abc", "") gives "abc". A C# null is not DBNull, so
        /// it is passed through as null.
        /// </summary>
        private Object SetDefaultValue(Object dataObj, Object newValue)
        {
            if (dataObj == DBNull.Value) return newValue;
            return dataObj;
        }




    }
}
