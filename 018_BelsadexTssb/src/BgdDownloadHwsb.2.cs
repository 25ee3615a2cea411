/*
 * Fetches customs declaration data and PDF copies for one company code from a cloud service, and
 * builds an empty table layout for declaration summaries. Both cloud calls reuse one shared
 * WebSubmit and one cookie container, so each call resets the parameters before filling them, and
 * calls must not overlap. GetBgdInfo wraps the text request and, when it throws, asks the optional
 * SingleWindowTssb object instead. CreateBgdTable gives callers a typed "bgd" DataTable to fill.
 * SetDefaultValue lets them replace DBNull cells with their own values.
 */
using System;
using System.Data;
using System.Net;
using System.Text;
using System.IO;
using Newtonsoft.Json.Linq;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    public class BgdDownloadHwsb : IBgdDownload
    {
        /// <summary>
        /// Sent as the "cpcode" form field in every cloud request; set only by the constructors.
        /// </summary>
        string cpcode = "";
        /// <summary>
        /// Optional fallback source; while it stays null, a failed cloud request makes GetBgdInfo
        /// return an empty string.
        /// </summary>
        SingleWindowTssb singleWindowTssb = null;
        #region 成员
        /// <summary>
        /// 云服务器地址
        /// </summary>
        string cloudURL = "HTTP://cloud.example:8558/TaxAssistantService/";

        /// <summary>
        /// 提交数据给云服务器的类
        /// </summary>
        WebSubmit cloudSubmit = new WebSubmit();

        /// <summary>
        /// 云服务器的Cookie容器
        /// </summary>
        CookieContainer cloudCookieContainer = new CookieContainer();
        /// <summary>
        /// 海关提交的地址
        /// </summary>
        string defaultURL = "https://e.chinaport.gov.cn/";

        /// <summary>
        /// 提交数据给海关的类
        /// </summary>
        WebSubmit submit = new WebSubmit();

        /// <summary>
        /// 海关提交的Cookie容器
        /// </summary>
        CookieContainer cookieContainer = new CookieContainer();
        #endregion
        /// <summary>
        /// Leaves singleWindowTssb null, so declarations built this way have no fallback when the
        /// cloud fails.
        /// </summary>
        public BgdDownloadHwsb(string cpcode)
        {
            this.cpcode = cpcode;
        }
        /// <summary>
        /// Chains to the single-argument constructor so cpcode is set before the fallback object is
        /// stored.
        /// </summary>
        public BgdDownloadHwsb(string cpcode, SingleWindowTssb singleWindowTssb)
            : this(cpcode)
        {
            this.singleWindowTssb = singleWindowTssb;
        }
        #region 获取海关报关单提要数据
        /// <summary>
        /// 从云服务器获取报关单
        /// </summary>
        /// <param name="bsm">报关单号</param>
        /// <returns></returns>
        string getBGD_Result_Cloud(string bsm)
        {
            // The documentID is "bgdhwsbdata" followed by the declaration id, e.g. "123" gives
            // "bgdhwsbdata123". The sign is the MD5 of a fixed key string followed by that same
            // documentID, so it differs for each document.
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // cloudSubmit is shared with DownloadCloudPDF, so without this clear the fields of an
            // earlier request would be posted again with this one.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDER" + "bgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            // Redirects are not followed, so the text returned is the direct response of
            // download.aspx.
            cloudSubmit.AllowAutoRedirect = false;
            // Reusing one container keeps any session cookie set by the cloud server across both
            // cloud methods.
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;
            return cloudSubmit.Submit();
        }

        /// <summary>
        /// 从云服务器下载报关单的PDF格式文档
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <returns></returns>
        Stream DownloadCloudPDF(string bgd_no)
        {
            // Builds the same signed request as getBGD_Result_Cloud; only the prefix "bgdhwsbpdf"
            // differs, and the response is read as a stream instead of text.
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDER" + "bgdhwsbpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;
            return cloudSubmit.ReadStreamSubmit();
        }

        /// <summary>
        /// 获取报关单数据，云服务器获取失败时从单一窗口获取
        /// </summary>
        /// <param name="bsm">报关单号</param>
        /// <returns></returns>
        string GetBgdInfo(string bsm)
        {
            string result;
            try
            {
                // Only an exception triggers the fallback; an empty or error text returned by the
                // cloud is passed on unchanged.
                result = getBGD_Result_Cloud(bsm);
            }
            catch
            {
                // With no fallback object the caller gets "" rather than an exception, so callers
                // must treat an empty string as "not found".
                if (singleWindowTssb == null) result = "";
                else result = singleWindowTssb.GetHwsbBgdData(bsm);
            }
            return result;
        }
        #endregion
        #region 从服务器2获取报关单，然后生成报关单提要
        /// <summary>
        /// 创建报关单表。
        /// 创建用来储存报关单一般信息的DataTable。
        /// </summary>
        DataTable CreateBgdTable()
        {
            // Dates are typed DateTime and quantities and amounts double, so values written into
            // those columns must convert to those types.
            DataTable bgdTable = new DataTable();
            bgdTable.Columns.Add("cpcode", typeof(string));         // 经营单位编码
            bgdTable.Columns.Add("bsm", typeof(string));            // 报关单表ID
            bgdTable.Columns.Add("bgd_no", typeof(string));         // 报关单号
            bgdTable.Columns.Add("hxd_no", typeof(string));         // 核销单号
            bgdTable.Columns.Add("hgdjc_no", typeof(string));       // 海关统一编号
            bgdTable.Columns.Add("lj_date", typeof(DateTime));     // 入境日期
            bgdTable.Columns.Add("jz_date", typeof(DateTime));     // 离境日期
            bgdTable.Columns.Add("kacode", typeof(string));         // 口岸编码
            bgdTable.Columns.Add("kaname", typeof(string));         // 口岸名称
            bgdTable.Columns.Add("ht_no", typeof(string));          // 合同号
            bgdTable.Columns.Add("yd_no", typeof(string));          // 运单号
            bgdTable.Columns.Add("consignee", typeof(string));       // 收货单位
            bgdTable.Columns.Add("gbcode", typeof(string));         // 贸易国别编码
            bgdTable.Columns.Add("gbname", typeof(string));         // 贸易国别名称
            bgdTable.Columns.Add("hzdwdqdm", typeof(string));       // 货主单位地区编码
            bgdTable.Columns.Add("hzdwdqname", typeof(string));       // 货主单位地区名称
            bgdTable.Columns.Add("tdcode", typeof(string));         // 贸易方式编码
            bgdTable.Columns.Add("tdname", typeof(string));         // 贸易方式名称
            bgdTable.Columns.Add("cjcode", typeof(string));         // 成交方式编码
            bgdTable.Columns.Add("cjname", typeof(string));         // 成交方式名称
            bgdTable.Columns.Add("cmcode", typeof(string));         // 海关商品编码
            bgdTable.Columns.Add("hgcmname", typeof(string));      // 商品名称
            bgdTable.Columns.Add("dwcode", typeof(string));         // 海关法定计量单位编码
            bgdTable.Columns.Add("dwname", typeof(string));         // 海关法定计量单位名称
            bgdTable.Columns.Add("bg_qnt", typeof(double));        // 申报数量
            bgdTable.Columns.Add("dwcode2", typeof(string));        // 法定第二计量单位编码
            bgdTable.Columns.Add("dwname2", typeof(string));        // 法定第二计量单位名称
            bgdTable.Columns.Add("bg_qnt2", typeof(double));       // 第二申报数量
            bgdTable.Columns.Add("dwcode3", typeof(string));        // 法定第三计量单位编码
            bgdTable.Columns.Add("dwname3", typeof(string));        // 法定第三计量单位名称
            bgdTable.Columns.Add("bg_qnt3", typeof(double));       // 第三申报数量
            bgdTable.Columns.Add("bicode", typeof(string));            // 币别编码
            bgdTable.Columns.Add("biname", typeof(string));            // 币别名称
            bgdTable.Columns.Add("yf_amt", typeof(double));        // 运费
            bgdTable.Columns.Add("bf_amt", typeof(double));        // 保费
            bgdTable.Columns.Add("yb_amt", typeof(double));        // 成交金额
            bgdTable.Columns.Add("usd_amt", typeof(double));        // 美元金额
            bgdTable.Columns.Add("tradeCode", typeof(string));      // 经营单位编码
            bgdTable.Columns.Add("ownerCode", typeof(string));      // 收发货单位编码

            // Rows made with NewRow get "" in these name and code columns instead of DBNull.
            // Columns without a default, such as bg_qnt or lj_date, still start as DBNull.
            bgdTable.Columns["tradeCode"].DefaultValue = "";
            bgdTable.Columns["ownerCode"].DefaultValue = "";
            bgdTable.Columns["cjname"].DefaultValue = "";
            bgdTable.Columns["dwname2"].DefaultValue = "";
            bgdTable.Columns["dwname3"].DefaultValue = "";
            bgdTable.Columns["kaname"].DefaultValue="";
            bgdTable.Columns["gbname"].DefaultValue = "";
            bgdTable.Columns["hzdwdqname"].DefaultValue = "";
            bgdTable.Columns["tdname"].DefaultValue = "";
            bgdTable.Columns["dwname"].DefaultValue = "";
            bgdTable.Columns["biname"].DefaultValue = "";
            // Names the table "bgd", the name it carries if it is later added to a DataSet or
            // serialized.
            bgdTable.TableName = "bgd";

            // The table has no rows at this point, so this only leaves the schema in an unchanged
            // state for callers to fill.
            bgdTable.AcceptChanges();
            return bgdTable;
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="dataObj"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        object SetDefaultValue(object dataObj,object newValue)
        {
            // Only DBNull.Value is replaced; a C# null or any other value passes through. For
            // example, (DBNull.Value, 0.0) returns 0.0, while ("X", 0.0) returns "X".
            if (dataObj == DBNull.Value) return newValue;
            return dataObj;
        }

        #endregion
    }
}
