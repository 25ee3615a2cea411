/*
 * Fetches a customs declaration by number and turns it into ADO.NET tables: either a head/body
 * DataSet for printing, or a flat table with one row per goods line whose original-currency
 * amounts are adjusted for insurance, freight and other fees. Declaration data and PDFs are first
 * requested from the cloud service as signed form posts through one shared WebSubmit and
 * CookieContainer. If that call throws, the optional ChinaPortService is used instead. The JSON
 * reply is parsed with Newtonsoft.Json, checked against cpcode (and OldCpcode in one overload),
 * and mapped column by column, with SetDefaultValue filling DBNull cells. When no usable JSON
 * arrives, Download hands over to BgdDownloadHwsb or DeclarationDownloader and attaches any
 * unparsable reply to the resulting exception.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsadex.Common;


namespace Belsadex.Tssb
{
    /// <summary>
    /// 报关单实时下载
    /// </summary>
    public class BgdDownload : IBgdDownload
    {
        #region 变量
        /// <summary>
        /// Code that the JSON's tradeCo or ownerCode must match before a declaration is mapped. It
        /// is also sent as a form parameter on every cloud request and passed to Server,
        /// BgdDownloadHwsb and DeclarationDownloader.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Second accepted code, empty until set through OldCpcode. Only the four-argument Download
        /// consults it; the print paths and the two-argument Download ignore it.
        /// </summary>
        private string oldcpcode = "";
        /// <summary>
        /// Fallback source used when a cloud request throws. With the one-argument constructor it
        /// stays null, and the fallback then yields an empty string or a null stream instead of
        /// data.
        /// </summary>
        private ChinaPortService chinaPortService = null;
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        public BgdDownload(string cpcode)
        {
            // Only the code is stored here. The cloud connection objects come from their field
            // initializers, so nothing else has to be called before downloading.
            this.cpcode = cpcode;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        public BgdDownload(string cpcode, ChinaPortService chinaPortService)
            : this(cpcode)
        {
            // Chaining to the one-argument constructor sets cpcode first, so both constructors
            // leave the object in the same state apart from this service.
            this.chinaPortService = chinaPortService;
        }

        /// <summary>
        /// Base address for every cloud call. Each request appends download.aspx, and the kind of
        /// document is selected only by the documentID parameter.
        /// </summary>
        private string cloudURL = "HTTP://cloud.example:8558/TaxAssistantService/";
        /// <summary>
        /// One WebSubmit instance is reused by all three cloud methods. Each method overwrites its
        /// settings, so calls on one BgdDownload object have to run one after another for those
        /// settings to belong to the right request.
        /// </summary>
        private WebSubmit cloudSubmit = new WebSubmit();
        /// <summary>
        /// WebSubmit is handed this same container on every cloud request, so any cookies kept in
        /// it are shared by this object's later requests.
        /// </summary>
        private CookieContainer cloudCookieContainer = new CookieContainer();
        #endregion

        #region 属性
        /// <summary>
        /// Lets a caller add a second code accepted by the four-argument Download ownership check.
        /// Setting it back to an empty string turns that extra check off.
        /// </summary>
        public string OldCpcode
        {
            get { return oldcpcode; }
            set { oldcpcode = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 获取报关单信息（云端服务）
        /// </summary>
        /// <param name="bgd_no">报关单编号</param>
        /// <returns></returns>
        private string GetCloudBgdInfo(String bgd_no)
        {
            // 连接服务端
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // Clearing is required because Parameters still holds whatever the previous cloud call
            // added. Without it the form would carry duplicate cpcode, documentID and sign
            // entries.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            // documentID joins the prefix bgddata with the declaration number, e.g. number 123
            // gives bgddata123. The other two cloud methods build theirs the same way with
            // bgdhwsbdata and bgdpdf.
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgddata" + bgd_no));
            // The sign is an MD5 hash from Server.StringToMD5Hash over a fixed prefix followed by
            // the same documentID text that is sent. Changing how documentID is built therefore
            // means changing both lines together.
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDERbgddata" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = @"application/x-www-form-urlencoded";
            cloudSubmit.Encoding = System.Text.Encoding.UTF8;
            // Submit's result is converted to a string and returned as is. Any exception raised
            // here propagates to GetBgdInfo, which is what triggers the ChinaPortService fallback.
            return cloudSubmit.Submit().ToString();
        }

        /// <summary>
        /// 获取报关单货税表信息（云端服务）
        /// </summary>
        /// <param name="bsm">报文唯一编号</param>
        /// <returns></returns>
        private string GetCloudBgdHwsbInfo(String bsm)
        {
            // 连接服务端
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // Same reset as in GetCloudBgdInfo. This request has no fallback; both Download
            // overloads call it inside an empty catch, so a failure only leaves consignee empty.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
            // Signed over the bgdhwsbdata prefix plus the value passed in. Both Download overloads
            // pass the declaration number here.
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDERbgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = @"application/x-www-form-urlencoded";
            cloudSubmit.Encoding = System.Text.Encoding.UTF8;
            return cloudSubmit.Submit().ToString();
        }

        /// <summary>
        /// 获取PDF文件流（云端服务）
        /// </summary>
        /// <param name="bgd_no">报关单编号</param>
        /// <returns></returns>
        private System.IO.Stream DownloadCloudPDF(String bgd_no)
        {
            // 连接服务端
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            // Builds the same signed form as the other cloud calls with the bgdpdf prefix, but
            // reads the reply as a stream rather than text.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDERbgdpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = @"application/x-www-form-urlencoded";
            cloudSubmit.Encoding = System.Text.Encoding.UTF8;
            // The stream from ReadStreamSubmit goes straight back through DownloadPDF to its
            // caller. Nothing in this class closes it, so that caller handles it.
            return cloudSubmit.ReadStreamSubmit();
        }

        /// <summary>
        /// 获取报关单信息
        /// </summary>
        /// <param name="bgd_no">报关单编号</param>
        /// <param name="type">报文类型：0：进口 1：出口</param>
        /// <returns></returns>
        private string GetBgdInfo(String bgd_no, Int32 type)
        {
            // Any exception from the cloud request, whatever its cause, switches to
            // ChinaPortService. A reply that arrives without throwing is returned unchanged even
            // if it is not JSON, and the callers deal with that when they parse it.
            try
            {
                return GetCloudBgdInfo(bgd_no);
            }
            catch
            {
                // Returning an empty string rather than null lets callers test for "" and skip
                // parsing. PrintDownload then yields empty tables and Download moves on to its
                // fallback downloader.
                if (chinaPortService == null) return "";
                // Only the fallback receives type; the cloud request identifies the declaration by
                // its number alone.
                return chinaPortService.GetBgdData(bgd_no, type);
            }
        }

        /// <summary>
        /// 创建报关单数据表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateBgdTable()
        {
            // Builds the empty schema that both Download overloads fill. There is one row per
            // goods line, header fields are repeated on every row, and amounts and quantities are
            // held as Double.
            DataTable BgdTable = new DataTable();
            BgdTable.Columns.Add("cpcode", typeof(String));//企业编码
            BgdTable.Columns.Add("bsm", typeof(String));//报送唯一标识码
            BgdTable.Columns.Add("bgd_no", typeof(String));//报关单编号
            BgdTable.Columns.Add("hxd_no", typeof(String));//核销单编号
            BgdTable.Columns.Add("hgdjc_no", typeof(String));//海关单据编码
            // Download sets only lj_date, so jz_date stays DBNull in every returned row.
            BgdTable.Columns.Add("lj_date", typeof(DateTime));//放行日期
            BgdTable.Columns.Add("jz_date", typeof(DateTime));//解制日期 
            BgdTable.Columns.Add("kacode", typeof(String));//口岸代码
            BgdTable.Columns.Add("kaname", typeof(String));//口岸名称
            BgdTable.Columns.Add("ht_no", typeof(String));//合同编号
            BgdTable.Columns.Add("yd_no", typeof(String));//运单编号
            BgdTable.Columns.Add("consignee", typeof(String));//收货单位
            BgdTable.Columns.Add("gbcode", typeof(String));//国别代码
            BgdTable.Columns.Add("gbname", typeof(String));//国别名称
            BgdTable.Columns.Add("hzdwdqdm", typeof(String));//合作地区代码
            BgdTable.Columns.Add("hzdwdqname", typeof(String));//合作地区名称
            BgdTable.Columns.Add("tdcode", typeof(String));//贸易方式代码
            BgdTable.Columns.Add("tdname", typeof(String));//贸易方式名称
            BgdTable.Columns.Add("cjcode", typeof(String));//征免形式代码
            BgdTable.Columns.Add("cjname", typeof(String));//征免形式名称
            BgdTable.Columns.Add("yscode", typeof(String));//运输方式代码
            BgdTable.Columns.Add("ysname", typeof(String));//运输方式名称
            BgdTable.Columns.Add("cmcode", typeof(String));//报关商品编码
            BgdTable.Columns.Add("hgcmname", typeof(String));//海关商品名称
            BgdTable.Columns.Add("dwcode", typeof(String));//报关第一数量单位代码
            BgdTable.Columns.Add("dwname", typeof(String));//报关第一数量单位名称
            // Quantities here are Double columns, unlike the print tables, where quantities stay
            // as text.
            BgdTable.Columns.Add("bg_qnt", typeof(Double));//报关单数量
            BgdTable.Columns.Add("dwcode2", typeof(String));//报关第二数量单位代码
            BgdTable.Columns.Add("dwname2", typeof(String));//报关第二数量单位名称
            BgdTable.Columns.Add("bg_qnt2", typeof(Double));//报关第二数量
            BgdTable.Columns.Add("dwcode3", typeof(String));//报关第三数量单位代码
            BgdTable.Columns.Add("dwname3", typeof(String));//报关第三数量单位名称
            BgdTable.Columns.Add("bg_qnt3", typeof(Double));//报关第三数量
            BgdTable.Columns.Add("bicode", typeof(String));//币制代码
            BgdTable.Columns.Add("biname", typeof(String));//币制名称
            // yf_amt and bf_amt (and zf_amt in the four-argument Download) receive the whole
            // declaration's fee totals on every row rather than a per-line share. yb_amt holds the
            // line's adjusted amount.
            BgdTable.Columns.Add("yf_amt", typeof(Double));//运费金额
            BgdTable.Columns.Add("bf_amt", typeof(Double));//保费金额
            BgdTable.Columns.Add("zf_amt", typeof(Double));//杂费金额
            BgdTable.Columns.Add("yb_amt", typeof(Double));//原币金额
            // Download fills usd_amt from each line's usdPrice value, rounded to two places.
            BgdTable.Columns.Add("usd_amt", typeof(Double));//美元单价
            BgdTable.Columns.Add("tradeCode", typeof(String));//经营单位代码
            BgdTable.Columns.Add("ownerCode", typeof(String));//货主单位代码


            // DefaultValue only seeds rows made by NewRow; an explicit assignment replaces it.
            // That is why Download still tests ownerCode for DBNull after copying it from the
            // JSON.
            BgdTable.Columns["tradeCode"].DefaultValue = "";//经营单位代码
            BgdTable.Columns["ownerCode"].DefaultValue = "";//货主单位代码

            // These empty-string defaults matter where a column is not assigned. For example, the
            // two-argument Download never sets ysname, so its rows keep this empty string.
            BgdTable.Columns["cjname"].DefaultValue = "";//征免形式名称
            BgdTable.Columns["kaname"].DefaultValue = "";//口岸名称
            BgdTable.Columns["gbname"].DefaultValue = "";//国别名称
            BgdTable.Columns["hzdwdqname"].DefaultValue = "";//合作地区名称
            BgdTable.Columns["tdname"].DefaultValue = "";//贸易方式名称
            BgdTable.Columns["ysname"].DefaultValue = "";//运输方式名称
            BgdTable.Columns["dwname"].DefaultValue = "";//报关第一数量单位名称
            BgdTable.Columns["dwname2"].DefaultValue = "";//报关第二数量单位名称
            BgdTable.Columns["dwname3"].DefaultValue = "";//报关第三数量单位名称
            BgdTable.Columns["biname"].DefaultValue = "";//币制名称
            BgdTable.TableName = "bgd";

            // Accepting changes on a table with no rows only settles the schema. The rows Download
            // adds later are not accepted, so they reach the caller in the Added state.
            BgdTable.AcceptChanges();
            return BgdTable;
        }

        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="dataObj">数据对象</param>
        /// <param name="newValue">新的值</param>
        /// <returns></returns>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            // Only DBNull triggers the replacement; any other value, including an empty string or
            // 0, is kept. Calling this right after an assignment therefore fills in just the cells
            // that came back as DBNull.
            if (dataObj == System.DBNull.Value) return newValue;
            return dataObj;
        }

        /// <summary>
        /// 下载报关单用于打印
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <param name="type">报文类型：0：进口 1：出口</param>
        /// <returns>获取的报关单</returns>
        public DataSet PrintDownload(String bgd_no, Int32 type)
        {
            // Returns a DataSet with a one-row head table and a body table with one row per goods
            // line. Amounts and quantities stay as the JSON text, the two dates are parsed, and
            // the unit price is the only computed value.
            DataSet printBgdDataSet = new DataSet();
            DataTable printBgdheadTable = new DataTable("head");
            printBgdheadTable.Columns.Add("cpcode", typeof(String));//经营单位代码
            printBgdheadTable.Columns.Add("cpname", typeof(String));//经营单位名称
            printBgdheadTable.Columns.Add("fhcode", typeof(String));//发货单位代码
            printBgdheadTable.Columns.Add("fhname", typeof(String));//发货单位名称
            printBgdheadTable.Columns.Add("sbcode", typeof(String));//申报单位代码
            printBgdheadTable.Columns.Add("sbname", typeof(String));//申报单位名称
            printBgdheadTable.Columns.Add("bsm", typeof(String));//报送唯一编码
            printBgdheadTable.Columns.Add("prebsm", typeof(String));//关联编号
            printBgdheadTable.Columns.Add("hxd_no", typeof(String));//核销单编号
            printBgdheadTable.Columns.Add("hgdjc_no", typeof(String));//海关单据编码
            printBgdheadTable.Columns.Add("lj_date", typeof(DateTime));//放行日期
            printBgdheadTable.Columns.Add("sb_date", typeof(DateTime));//申报日期
            printBgdheadTable.Columns.Add("kacode", typeof(String));//口岸代码
            printBgdheadTable.Columns.Add("kaname", typeof(String));//口岸名称
            printBgdheadTable.Columns.Add("yscode", typeof(String));//运输方式代码
            printBgdheadTable.Columns.Add("ysname", typeof(String));//运输方式名称
            printBgdheadTable.Columns.Add("ystoolname", typeof(String));//运输工具名称
            printBgdheadTable.Columns.Add("ht_no", typeof(String));//合同编号
            printBgdheadTable.Columns.Add("yd_no", typeof(String));//运单编号
            printBgdheadTable.Columns.Add("cjcode", typeof(String));//征免形式代码
            printBgdheadTable.Columns.Add("cjname", typeof(String));//征免形式名称
            printBgdheadTable.Columns.Add("tdcode", typeof(String));//贸易方式代码
            printBgdheadTable.Columns.Add("tdname", typeof(String));//贸易方式名称
            printBgdheadTable.Columns.Add("zmcode", typeof(String));//征免性质代码
            printBgdheadTable.Columns.Add("zmname", typeof(String));//征免性质名称
            printBgdheadTable.Columns.Add("jhcode", typeof(String));//成交方式代码
            printBgdheadTable.Columns.Add("jhname", typeof(String));//成交方式名称
            printBgdheadTable.Columns.Add("gbcode", typeof(String));//国别代码
            printBgdheadTable.Columns.Add("gbname", typeof(String));//国别名称
            printBgdheadTable.Columns.Add("gkcode", typeof(String));//境内目的地（港口）代码
            printBgdheadTable.Columns.Add("gkname", typeof(String));//境内目的地（港口）名称
            printBgdheadTable.Columns.Add("hzdwdqcode", typeof(String));//合作地区代码
            printBgdheadTable.Columns.Add("hzdwdqname", typeof(String));//合作地区名称
            printBgdheadTable.Columns.Add("yf_amt", typeof(String));//运费金额
            printBgdheadTable.Columns.Add("yf_flag", typeof(String));//运费标识
            printBgdheadTable.Columns.Add("yfbz", typeof(String));//运费币种
            printBgdheadTable.Columns.Add("bf_amt", typeof(String));//保费金额
            printBgdheadTable.Columns.Add("bf_flag", typeof(String));//保费标识
            printBgdheadTable.Columns.Add("bfbz", typeof(String));//保费币种
            printBgdheadTable.Columns.Add("zf_amt", typeof(String));//杂费金额
            printBgdheadTable.Columns.Add("zf_flag", typeof(String));//杂费标识
            printBgdheadTable.Columns.Add("zfbz", typeof(String));//杂费币种
            printBgdheadTable.Columns.Add("bzcode", typeof(String));//包装种类代码
            printBgdheadTable.Columns.Add("bzname", typeof(String));//包装种类名称
            printBgdheadTable.Columns.Add("number", typeof(String));//件数
            printBgdheadTable.Columns.Add("GrossWeight", typeof(String));//毛重
            printBgdheadTable.Columns.Add("NetWeight", typeof(String));//净重
            printBgdheadTable.Columns.Add("memo", typeof(String));//备注
            printBgdheadTable.Columns.Add("ContainerNumber", typeof(String));//集装箱号
            // Several print columns are not filled below: kacode is set to an empty string, while
            // yscode, cjcode, tdcode, zmcode, zmname, jhcode, gbcode, gkcode, hzdwdqcode and
            // bzcode stay DBNull.
            printBgdheadTable.AcceptChanges();

            DataTable printBgdbodyTable = new DataTable("body");
            printBgdbodyTable.Columns.Add("cmcode", typeof(String));//编码
            printBgdbodyTable.Columns.Add("cmname", typeof(String));//商品名称
            printBgdbodyTable.Columns.Add("cmname1", typeof(String));//规格型号
            printBgdbodyTable.Columns.Add("dwcode", typeof(String));//数量单位代码
            printBgdbodyTable.Columns.Add("dwname", typeof(String));//数量单位名称
            printBgdbodyTable.Columns.Add("bg_qnt", typeof(String));//数量
            printBgdbodyTable.Columns.Add("dwcode2", typeof(String));//法定单位代码
            printBgdbodyTable.Columns.Add("dwname2", typeof(String));//法定单位名称
            printBgdbodyTable.Columns.Add("bg_qnt2", typeof(String));//法定数量
            printBgdbodyTable.Columns.Add("dwcode3", typeof(String));//第二法定单位代码
            printBgdbodyTable.Columns.Add("dwname3", typeof(String));//第二法定单位名称
            printBgdbodyTable.Columns.Add("bg_qnt3", typeof(String));//第二法定数量
            printBgdbodyTable.Columns.Add("gbcode", typeof(String));//原产国代码
            printBgdbodyTable.Columns.Add("gbname", typeof(String));//原产国名称
            printBgdbodyTable.Columns.Add("bicode", typeof(String));//币制代码
            printBgdbodyTable.Columns.Add("biname", typeof(String));//币制名称
            printBgdbodyTable.Columns.Add("price", typeof(String));//单价
            printBgdbodyTable.Columns.Add("yb_amt", typeof(String));//金额
            // Only name, quantity and amount columns are filled from cardList. dwcode, dwcode2,
            // dwcode3, gbcode and bicode stay DBNull.
            printBgdbodyTable.AcceptChanges();

            //取得服务端报关单信息
            String bgdInfoXml = GetBgdInfo(bgd_no, type);
            JObject jso = null;
            // A parse failure is swallowed and jso stays null. An empty or unparsable reply
            // therefore produces a DataSet whose head and body tables have no rows, instead of an
            // exception.
            try
            {

                if (bgdInfoXml != "")
                    jso = JObject.Parse(bgdInfoXml);
            }
            catch
            {
            }


            if (jso != null)
            {
                // The as-cast turns a cardList value that is not a JSON array into null.
                JArray cardList = jso["cardList"] as JArray;
                // The declaration is accepted when either tradeCo or ownerCode equals cpcode.
                // OldCpcode is not considered on this path, and a mismatch throws before any row
                // is added.
                if (jso["cardHeadVo"].Value<String>("tradeCo") != cpcode && jso["cardHeadVo"].Value<String>("ownerCode") != cpcode) throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                DataRow headTr = printBgdheadTable.NewRow();
                // bsm and prebsm are not passed through SetDefaultValue, so a missing key is not
                // turned into an empty string.
                headTr["bsm"] = jso["cardHeadVo"].Value<String>("entryId");//报送唯一编码
                headTr["prebsm"] = jso["cardHeadVo"].Value<String>("preEntryId");//关联编号
                headTr["hgdjc_no"] = jso["cardHeadVo"].Value<String>("manualNo");//海关单据编码
                headTr["hgdjc_no"] = SetDefaultValue(headTr["hgdjc_no"], "");//海关单据编码
                headTr["hxd_no"] = "";//核销单编号
                // Both dates must be eight characters in yyyyMMdd form. DateTime.ParseExact throws
                // FormatException otherwise, and ArgumentNullException when the key is missing;
                // neither is caught in this method.
                headTr["lj_date"] = DateTime.ParseExact(jso["cardHeadVo"].Value<String>("iEDate"), "yyyyMMdd", null);//放行日期
                headTr["sb_date"] = DateTime.ParseExact(jso["cardHeadVo"].Value<String>("dDate"), "yyyyMMdd", null);//申报日期
                // kacode is not read from the JSON at all; this only turns its initial DBNull into
                // an empty string.
                headTr["kacode"] = SetDefaultValue(headTr["kacode"], "");//口岸代码
                headTr["kaname"] = jso["cardHeadVo"].Value<String>("iePort");//口岸名称
                headTr["kaname"] = SetDefaultValue(headTr["kaname"], "");//口岸名称
                headTr["ht_no"] = jso["cardHeadVo"].Value<String>("contrNo");//合同编号
                headTr["ht_no"] = SetDefaultValue(headTr["ht_no"], "");//合同编号
                headTr["yd_no"] = jso["cardHeadVo"].Value<String>("billNo");//运单编号
                headTr["yd_no"] = SetDefaultValue(headTr["yd_no"], "");//运单编号
                // The trafMode text goes into the name column ysname; the code column yscode is
                // left unset.
                headTr["ysname"] = jso["cardHeadVo"].Value<String>("trafMode");//运输方式名称
                headTr["ysname"] = SetDefaultValue(headTr["ysname"], "");//运输方式名称
                headTr["ystoolname"] = jso["cardHeadVo"].Value<String>("trafName");//运输工具名称
                headTr["ystoolname"] = SetDefaultValue(headTr["ystoolname"], "");//运输工具名称
                // When voyageNo is present it is appended after a slash, e.g. trafName VESSEL and
                // voyageNo 01 give VESSEL/01. With trafName missing, the empty default just above
                // makes the result /01.
                if (jso["cardHeadVo"].Value<String>("voyageNo") != null)
                    headTr["ystoolname"] = headTr["ystoolname"] + "/" + jso["cardHeadVo"].Value<String>("voyageNo");
                headTr["jhname"] = jso["cardHeadVo"].Value<String>("payWay");//成交方式名称
                headTr["jhname"] = SetDefaultValue(headTr["jhname"], "");//成交方式名称
                // Party codes and names are copied without defaults, so a missing key here is not
                // replaced by an empty string.
                headTr["cpcode"] = jso["cardHeadVo"].Value<String>("tradeCo");//经营单位代码
                headTr["cpname"] = jso["cardHeadVo"].Value<String>("tradeName");//经营单位名称
                headTr["fhcode"] = jso["cardHeadVo"].Value<String>("ownerCode");//发货单位代码
                headTr["fhname"] = jso["cardHeadVo"].Value<String>("ownerName");//发货单位名称
                headTr["sbcode"] = jso["cardHeadVo"].Value<String>("agentCode");//申报单位代码
                headTr["sbname"] = jso["cardHeadVo"].Value<String>("agentName");//申报单位名称
                // The JSON values for district, country, trade mode, destination port and
                // transMode go straight into the name columns; the matching code columns are not
                // filled.
                headTr["hzdwdqname"] = jso["cardHeadVo"].Value<String>("districtCode");//合作地区名称
                headTr["gbname"] = jso["cardHeadVo"].Value<String>("tradeCountry");//国别名称
                headTr["tdname"] = jso["cardHeadVo"].Value<String>("tradeMode");//贸易方式名称
                headTr["gkname"] = jso["cardHeadVo"].Value<String>("destinatePort");//境内目的地（港口）名称
                headTr["cjname"] = jso["cardHeadVo"].Value<String>("transMode");//征免形式名称
                // Fee fields are copied as text and default to "0" when missing, while their mark
                // and currency fields default to an empty string. No conversion or calculation
                // happens on the print path.
                headTr["yf_amt"] = jso["cardHeadVo"].Value<String>("feeRate");//运费金额
                headTr["yf_amt"] = SetDefaultValue(headTr["yf_amt"], "0");//运费金额
                headTr["yf_flag"] = jso["cardHeadVo"].Value<String>("feeMark");//运费标识
                headTr["yf_flag"] = SetDefaultValue(headTr["yf_flag"], "");//运费标识
                headTr["yfbz"] = jso["cardHeadVo"].Value<String>("feeCurr");//运费币种
                headTr["yfbz"] = SetDefaultValue(headTr["yfbz"], "");//运费币种
                headTr["bf_amt"] = jso["cardHeadVo"].Value<String>("insurRate");//保费金额
                headTr["bf_amt"] = SetDefaultValue(headTr["bf_amt"], "0");//保费金额
                headTr["bf_flag"] = jso["cardHeadVo"].Value<String>("insurMark");//保费标识
                headTr["bf_flag"] = SetDefaultValue(headTr["bf_flag"], "");//保费标识
                headTr["bfbz"] = jso["cardHeadVo"].Value<String>("insurCurr");//保费币种
                headTr["bfbz"] = SetDefaultValue(headTr["bfbz"], "");//保费币种
                headTr["zf_amt"] = jso["cardHeadVo"].Value<String>("otherRate");//杂费金额
                headTr["zf_amt"] = SetDefaultValue(headTr["zf_amt"], "0");//杂费金额
                headTr["zf_flag"] = jso["cardHeadVo"].Value<String>("otherMark");//杂费标识
                headTr["zf_flag"] = SetDefaultValue(headTr["zf_flag"], "");//杂费标识
                headTr["zfbz"] = jso["cardHeadVo"].Value<String>("otherCurr");//杂费币种
                headTr["zfbz"] = SetDefaultValue(headTr["zfbz"], "");//杂费币种
                headTr["bzname"] = jso["cardHeadVo"].Value<String>("wrapType");//包装种类名称
                headTr["bzname"] = SetDefaultValue(headTr["bzname"], "");//包装种类名称
                headTr["number"] = jso["cardHeadVo"].Value<String>("packNo");//件数
                headTr["number"] = SetDefaultValue(headTr["number"], "");//件数
                headTr["GrossWeight"] = jso["cardHeadVo"].Value<String>("grossWt");//毛重
                headTr["GrossWeight"] = SetDefaultValue(headTr["GrossWeight"], "");//毛重
                headTr["NetWeight"] = jso["cardHeadVo"].Value<String>("netWt");//净重
                headTr["NetWeight"] = SetDefaultValue(headTr["NetWeight"], "");//净重
                headTr["memo"] = jso["cardHeadVo"].Value<String>("noteS");//备注
                headTr["memo"] = SetDefaultValue(headTr["memo"], "");//备注
                headTr["ContainerNumber"] = jso["cardHeadVo"].Value<String>("contaId");//集装箱号
                headTr["ContainerNumber"] = SetDefaultValue(headTr["ContainerNumber"], "");//集装箱号
                printBgdheadTable.Rows.Add(headTr);
                // Adds one body row per cardList element, in array order. An empty array leaves
                // the body table without rows, but the head row has already been added.
                for (Int32 i = 0; i < cardList.Count; i++)
                {
                    DataRow bodyTr = printBgdbodyTable.NewRow();
                    bodyTr["cmcode"] = cardList[i].Value<String>("codeT");
                    bodyTr["cmname"] = cardList[i].Value<String>("gName");
                    bodyTr["cmname1"] = cardList[i].Value<String>("gModel");//规格型号
                    bodyTr["cmname1"] = SetDefaultValue(bodyTr["cmname1"], "");//规格型号
                    bodyTr["bg_qnt"] = cardList[i].Value<String>("gQty");
                    bodyTr["bg_qnt"] = SetDefaultValue(bodyTr["bg_qnt"], "");//数量
                    bodyTr["dwname"] = cardList[i].Value<String>("gUnit");
                    bodyTr["dwname"] = SetDefaultValue(bodyTr["dwname"], "");//数量单位名称
                    bodyTr["bg_qnt2"] = cardList[i].Value<String>("qty1");
                    bodyTr["bg_qnt2"] = SetDefaultValue(bodyTr["bg_qnt2"], "");//法定数量
                    bodyTr["dwname2"] = cardList[i].Value<String>("unit1");
                    bodyTr["dwname2"] = SetDefaultValue(bodyTr["dwname2"], "");//法定单位名称
                    bodyTr["bg_qnt3"] = cardList[i].Value<String>("qty2");
                    bodyTr["bg_qnt3"] = SetDefaultValue(bodyTr["bg_qnt3"], "");//第二法定数量
                    bodyTr["dwname3"] = cardList[i].Value<String>("unit2");
                    bodyTr["dwname3"] = SetDefaultValue(bodyTr["dwname3"], "");//第二法定单位名称
                    // originCountry, tradeCurr and declTotal are copied without defaults.
                    // declTotal is also the numerator of the price below.
                    bodyTr["gbname"] = cardList[i].Value<String>("originCountry");//原产国名称
                    bodyTr["biname"] = cardList[i].Value<String>("tradeCurr");//币制名称
                    bodyTr["yb_amt"] = cardList[i].Value<String>("declTotal");//金额
                    // Price is declTotal divided by gQty, formatted to at most four decimals: 1000
                    // / 3 gives 333.3333 and 1000 / 4 gives 250. When gQty was missing,
                    // SetDefaultValue made it empty, and price is left empty instead of dividing.
                    if ((String)bodyTr["bg_qnt"] != "")
                    {
                        bodyTr["price"] = (Convert.ToDouble(bodyTr["yb_amt"]) / Convert.ToDouble(bodyTr["bg_qnt"])).ToString("0.####");
                    }
                    else
                    {
                        bodyTr["price"] = "";
                    }
                    printBgdbodyTable.Rows.Add(bodyTr);
                }
                // Accepting changes marks the new rows Unchanged, so the caller receives both
                // tables with no pending edits.
                printBgdheadTable.AcceptChanges();
                printBgdbodyTable.AcceptChanges();
            }
            printBgdDataSet.Tables.Add(printBgdheadTable);
            printBgdDataSet.Tables.Add(printBgdbodyTable);
            // Both tables are attached even when jso was null, so callers can index head and body
            // without checking that they exist.
            printBgdDataSet.AcceptChanges();
            return printBgdDataSet;

        }

        /// <summary>
        /// 下载报关单pdf文件
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <param name="type">报文类型：0：进口 1：出口</param>
        /// <returns>pdf流</returns>
        public System.IO.Stream DownloadPDF(String bgd_no, Int32 type)
        {
            // Any exception from the cloud stream request switches to ChinaPortService with type.
            // With no service configured, the caller gets null and has to check for it.
            try
            {
                return DownloadCloudPDF(bgd_no);
            }
            catch
            {
                if (chinaPortService == null) return null;
                return chinaPortService.DownloadBgdPDF(bgd_no, type);
            }
        }

        /// <summary>
        /// 实时下载报关单
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <param name="type">报文类型：0：进口 1：出口</param>
        /// <param name="fobJsMode">FOB总成交计算方式：0：报关单价格之和与原币成交总价的差额按比例计入各行商品 1：报关单价格之和与原币成交总价的差额计入最贵的一行</param>
        /// <param name="exwJsMode">EXW杂费计入方式：0：报关单价格之和不包含杂费 1：报关单价格之和包含杂费</param>
        /// <returns></returns>
        public DataTable Download(String bgd_no, Int32 type, String fobJsMode, string exwJsMode)
        {
            // Returns one row per goods line in the original currency, with each line's share of
            // the declared total scaled down by insurance, freight and possibly other fees, or
            // scaled up for EXW. xmlSource holds the raw reply only when JSON parsing fails. Both
            // catch blocks then attach it as the inner exception so the caller can see what the
            // service actually returned.
            String xmlSource = ""; //报文内容
            try
            {
            DataTable BgdTable = CreateBgdTable();

            //取得服务端报关单信息
            String bgdInfoXml = GetBgdInfo(bgd_no, type);
            JObject jso = null;
            // An empty reply leaves jso null without touching xmlSource, so a later error carries
            // no raw text. A reply that fails to parse is kept in xmlSource.
            try
            {

                if (bgdInfoXml != "")
                    jso = JObject.Parse(bgdInfoXml);
            }
            catch
            {
                xmlSource = bgdInfoXml;
            }


            if (jso != null)
            {
                // Server is created per call for cpcode. It supplies the Getbicode and Gethl
                // lookups, which are used only when a fee currency differs from the goods
                // currency.
                Server server = new Server(cpcode);
                // yearmonth is the first six characters of iEDate, the yyyyMM part of a yyyyMMdd
                // value, and is passed with every Gethl lookup below.
                String yearmonth = jso["cardHeadVo"].Value<String>("iEDate").Substring(0, 6); ;
                String yzhmcode = "";                   //原币种
                JArray cardList = jso["cardList"] as JArray;

                // With OldCpcode empty, the declaration must belong to cpcode through tradeCo or
                // ownerCode. Otherwise either code may also match OldCpcode, so any of four
                // comparisons accepts it.
                if (oldcpcode == "")
                {
                    if (jso["cardHeadVo"].Value<String>("tradeCo") != cpcode && jso["cardHeadVo"].Value<String>("ownerCode") != cpcode) throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                }
                else
                {
                    if (jso["cardHeadVo"].Value<String>("tradeCo") != cpcode && jso["cardHeadVo"].Value<String>("ownerCode") != cpcode && jso["cardHeadVo"].Value<String>("tradeCo") != oldcpcode && jso["cardHeadVo"].Value<String>("ownerCode") != oldcpcode) throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                }

                Double fh_amt = 0;//发货金额
                Double yb_amt = 0;//原币金额
                Double yf_amt = 0;//运费金额
                Double bf_amt = 0;//保费金额
                Double zf_amt = 0;//杂费金额
                Int32 i;
                for (i = 0; i < cardList.Count; i++)
                {

                    // Each iteration overwrites yzhmcode, so it ends up as the tradeCurr of the
                    // last goods line. The fee conversions below compare fee currencies against
                    // this one value.
                    yzhmcode = cardList[i].Value<String>("tradeCurr");
                    fh_amt = fh_amt + Convert.ToDouble(cardList[i].Value<String>("declTotal"));//计算发货总额
                }

                // yb_amt starts at the goods total. Unless transMode is FOB, insurance and then
                // freight are subtracted from it, or added for EXW. Each fee given as a rate is
                // computed from yb_amt as it stands at that moment.
                yb_amt = fh_amt;//原币金额

                //cif方式
                if (jso["cardHeadVo"].Value<String>("transMode") != "FOB")
                {
                    //计算保费
                    if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate")) > 0)
                    {
                        // Only reached when insurRate parses to a positive number. The mark
                        // decides how insurRate is read, and a mark with no matching case leaves
                        // bf_amt at 0.
                        String flag = jso["cardHeadVo"].Value<String>("insurMark");
                        switch (flag)
                        {
                            case "率": //按比例，倒求保费总额
                                // In the rate case insurance is a percentage of the
                                // still-unreduced goods total, e.g. 10000 at rate 0.3 gives 30.
                                bf_amt = yb_amt * Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate")) / 100;
                                break;
                            case "总价": //按总价填写
                                       //如果是多种币种时，则先把保费 按指定币种换算到成交方式的币处 再相加
                                String dj_bicode = jso["cardHeadVo"].Value<String>("insurCurr");
                                // In the total case insurRate is the amount itself in insurCurr.
                                // It is used as is when insurCurr equals yzhmcode and converted
                                // otherwise.
                                bf_amt = Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate"));
                                if (dj_bicode != yzhmcode)
                                {
                                    double demj_hl = server.Gethl(server.Getbicode(dj_bicode), yearmonth);
                                    double yb_hl = server.Gethl(server.Getbicode(yzhmcode), yearmonth);
                                    // A rate of 0 from either lookup aborts the download.
                                    // Converting with it would otherwise zero out the fee or
                                    // divide by zero.
                                    if (demj_hl == 0 || yb_hl == 0)
                                    {
                                        throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    // Conversion is fee × fee-currency rate ÷ goods-currency rate,
                                    // rounded to two places. For example, 100 at rate 6.5 against
                                    // a goods rate of 1.3 gives 500.
                                    bf_amt = Server.Round((bf_amt * demj_hl) / yb_hl, 2);
                                }

                                break;
                        }
                    }
                    bf_amt = Server.Round(bf_amt, 2);
                    // Insurance is rounded first, so yb_amt changes by exactly the two-place
                    // amount. In the example, 10000 becomes 9970 for a transMode other than FOB or
                    // EXW, and 10030 for EXW.
                    if (jso["cardHeadVo"].Value<String>("transMode") == "EXW") yb_amt = yb_amt + bf_amt; else yb_amt = yb_amt - bf_amt;

                    //计算运费，运费换算为成交币种
                    if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate")) > 0)
                    {
                        String bg_feebz = "";
                        String flag = jso["cardHeadVo"].Value<String>("feeMark");
                        switch (flag)
                        {
                            // Freight follows the same pattern, but a rate is now applied to
                            // yb_amt after insurance, e.g. 5 percent of 9970 gives 498.5.
                            case "率": //按比例，倒求运费总额
                                yf_amt = yb_amt * Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate")) / 100;
                                break;
                            case "单价": //按单价计算
                                bg_feebz = jso["cardHeadVo"].Value<String>("feeCurr");
                                // In the unit-price case freight is feeRate times grossWt divided
                                // by 1000, e.g. feeRate 2 and grossWt 1500 give 3. The result is
                                // converted to the goods currency if feeCurr differs.
                                yf_amt = Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate")) * Convert.ToDouble(jso["cardHeadVo"].Value<String>("grossWt")) / 1000; ;
                                if (bg_feebz != yzhmcode)
                                {
                                    double yf_hl = server.Gethl(server.Getbicode(bg_feebz), yearmonth);
                                    double yb_hl = server.Gethl(server.Getbicode(yzhmcode), yearmonth);
                                    if (yf_hl == 0 || yb_hl == 0)
                                    {
                                        throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    yf_amt = Server.Round((yf_amt * yf_hl) / yb_hl, 2);
                                }
                                break;
                            case "总价": //按总价计算
                                bg_feebz = jso["cardHeadVo"].Value<String>("feeCurr");
                                // The total case mirrors insurance: feeRate is the freight amount
                                // in feeCurr, converted through both Gethl rates for yearmonth
                                // when feeCurr differs from yzhmcode.
                                yf_amt = Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate"));
                                if (bg_feebz != yzhmcode)
                                {
                                    double yf_hl = server.Gethl(server.Getbicode(bg_feebz), yearmonth);
                                    double yb_hl = server.Gethl(server.Getbicode(yzhmcode), yearmonth);
                                    if (yf_hl == 0 || yb_hl == 0)
                                    {
                                        throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }

                                    yf_amt = Server.Round((yf_amt * yf_hl) / yb_hl, 2);
                                }
                                break;
                        }
                    }
                    yf_amt = Server.Round(yf_amt, 2);
                    // After rounding, freight moves yb_amt the same way insurance did. Continuing
                    // the example with a freight total of 500, 9970 becomes 9470.
                    if (jso["cardHeadVo"].Value<String>("transMode") == "EXW") yb_amt = yb_amt + yf_amt; else yb_amt = yb_amt - yf_amt;
                }

                //计算杂费
                if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("otherRate")) != 0)
                {
                    // Other fees are handled for every transMode, FOB included. The test is != 0
                    // rather than > 0, so a negative otherRate also enters the switch. A
                    // unit-price mark has no case here and leaves zf_amt at 0.
                    String bg_bz = "";
                    String flag = jso["cardHeadVo"].Value<String>("otherMark");
                    switch (flag)
                    {
                        case "率": //按比例，倒求杂费总额
                            // In the rate case the percentage is taken of yb_amt after insurance
                            // and freight, e.g. rate 1 on 9470 gives 94.7.
                            zf_amt = yb_amt * Convert.ToDouble(jso["cardHeadVo"].Value<String>("otherRate")) / 100;
                            break;
                        case "总价": //按总价
                            bg_bz = jso["cardHeadVo"].Value<String>("otherCurr");
                            zf_amt = Convert.ToDouble(jso["cardHeadVo"].Value<String>("otherRate"));
                            if (bg_bz != yzhmcode)
                            {
                                double zf_hl = server.Gethl(server.Getbicode(bg_bz), yearmonth);
                                double yb_hl = server.Gethl(server.Getbicode(yzhmcode), yearmonth);
                                if (zf_hl == 0 || yb_hl == 0)
                                {
                                    throw new Exception("杂费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                }

                                // Same two-rate conversion as for insurance and freight, rounded
                                // to two places.
                                zf_amt = Server.Round((zf_amt * zf_hl) / yb_hl, 2);
                            }
                            break;
                    }
                }
                zf_amt = Server.Round(zf_amt, 2);
                // Other fees change yb_amt only for EXW with exwJsMode "1". In every other case
                // zf_amt is only recorded on each row, and the line amounts ignore it.
                if (jso["cardHeadVo"].Value<String>("transMode") == "EXW" && exwJsMode == "1") yb_amt = yb_amt + zf_amt;

                String consignee = "";//收货单位
                // Consignee comes from a separate cloud document with no ChinaPortService
                // fallback. Any failure in fetching or reading it is swallowed and leaves every
                // row's consignee empty.
                try
                {
                    consignee = JObject.Parse(GetCloudBgdHwsbInfo(bgd_no))["consigneeEname"].Value<String>();
                }
                catch { }

                // zj_amt collects the rounded line amounts so the rounding gap against yb_amt can
                // be measured after the loop.
                Double zj_amt = 0;//总金额
                for (i = 0; i < cardList.Count; i++)
                {
                    DataRow bgdRow = BgdTable.NewRow();
                    // cpcode and tradeCode both take tradeCo from the JSON, not this object's
                    // cpcode. A row accepted through ownerCode therefore still shows the trading
                    // company's code.
                    bgdRow["cpcode"] = jso["cardHeadVo"].Value<String>("tradeCo");
                    bgdRow["tradeCode"] = jso["cardHeadVo"].Value<String>("tradeCo");
                    bgdRow["ownerCode"] = jso["cardHeadVo"].Value<String>("ownerCode");
                    // A missing ownerCode is replaced by tradeCode, so the column holds tradeCo
                    // whenever the JSON has no owner.
                    if (bgdRow["ownerCode"] == System.DBNull.Value) bgdRow["ownerCode"] = bgdRow["tradeCode"];

                    bgdRow["bsm"] = jso["cardHeadVo"].Value<String>("entryId"); ;//报送唯一标识码
                    bgdRow["hgdjc_no"] = jso["cardHeadVo"].Value<String>("manualNo");//海关单据编码
                    bgdRow["hgdjc_no"] = SetDefaultValue(bgdRow["hgdjc_no"], "");//海关单据编码

                    // bgd_no is built per line from the last nine characters of entryId plus a
                    // three-digit line number. An entryId ending 123456789 gives 123456789001,
                    // 123456789002 and so on, and a thousandth line would get four digits. An
                    // entryId shorter than nine characters makes Substring throw.
                    bgdRow["bgd_no"] = jso["cardHeadVo"].Value<String>("entryId").Substring(jso["cardHeadVo"].Value<String>("entryId").Length - 9, 9) + (i + 1).ToString("000");//报关单编号
                    bgdRow["hxd_no"] = "";//核销单编号

                    // lj_date must parse as yyyyMMdd; the same value supplied yearmonth above.
                    bgdRow["lj_date"] = DateTime.ParseExact(jso["cardHeadVo"].Value<String>("iEDate"), "yyyyMMdd", null);//放行日期
                    bgdRow["kaname"] = jso["cardHeadVo"].Value<String>("iePort");
                    bgdRow["kaname"] = SetDefaultValue(bgdRow["kaname"], "");
                    bgdRow["ht_no"] = jso["cardHeadVo"].Value<String>("contrNo");
                    bgdRow["ht_no"] = SetDefaultValue(bgdRow["ht_no"], "");
                    bgdRow["yd_no"] = jso["cardHeadVo"].Value<String>("billNo");//运单编号
                    bgdRow["yd_no"] = SetDefaultValue(bgdRow["yd_no"], "");//运单编号
                    bgdRow["consignee"] = consignee;//收货单位
                    bgdRow["gbname"] = jso["cardHeadVo"].Value<String>("tradeCountry");
                    bgdRow["hzdwdqname"] = jso["cardHeadVo"].Value<String>("districtCode");//合作地区名称
                    bgdRow["tdname"] = jso["cardHeadVo"].Value<String>("tradeMode");//贸易方式名称
                    bgdRow["cjname"] = jso["cardHeadVo"].Value<String>("transMode");//征免形式名称
                    bgdRow["ysname"] = jso["cardHeadVo"].Value<String>("trafMode");//运输方式名称
                    bgdRow["cmcode"] = cardList[i].Value<String>("codeT");//商品编码
                    bgdRow["hgcmname"] = cardList[i].Value<String>("gName");//海关商品名称
                    bgdRow["bg_qnt"] = Convert.ToDouble(cardList[i].Value<String>("gQty"));//报关单数量
                    bgdRow["bg_qnt"] = SetDefaultValue(bgdRow["bg_qnt"], 0);//报关单数量
                    bgdRow["dwname"] = cardList[i].Value<String>("gUnit");//报关第一数量单位名称
                    bgdRow["dwname"] = SetDefaultValue(bgdRow["dwname"], "");//报关第一数量单位名称
                    bgdRow["bg_qnt2"] = Convert.ToDouble(cardList[i].Value<String>("qty1"));//报关第二数量
                    bgdRow["bg_qnt2"] = SetDefaultValue(bgdRow["bg_qnt2"], 0);//报关第二数量
                    bgdRow["dwname2"] = cardList[i].Value<String>("unit1");//报关第二数量单位名称
                    bgdRow["dwname2"] = SetDefaultValue(bgdRow["dwname2"], "");//报关第二数量单位名称
                    bgdRow["bg_qnt3"] = Convert.ToDouble(cardList[i].Value<String>("qty2"));//报关第三数量
                    bgdRow["bg_qnt3"] = SetDefaultValue(bgdRow["bg_qnt3"], 0);//报关第三数量
                    bgdRow["dwname3"] = cardList[i].Value<String>("unit2");//报关第三数量单位名称
                    bgdRow["dwname3"] = SetDefaultValue(bgdRow["dwname3"], "");//报关第三数量单位名称
                    bgdRow["biname"] = cardList[i].Value<String>("tradeCurr");
                    // The header-level fee totals are copied onto every line, so summing yf_amt,
                    // bf_amt or zf_amt across rows counts each total once per line.
                    bgdRow["yf_amt"] = yf_amt;//运费金额
                    bgdRow["yf_amt"] = SetDefaultValue(bgdRow["yf_amt"], 0);//运费金额
                    bgdRow["bf_amt"] = bf_amt;//保费金额
                    bgdRow["bf_amt"] = SetDefaultValue(bgdRow["bf_amt"], 0);//保费金额
                    bgdRow["zf_amt"] = zf_amt;//杂费金额
                    bgdRow["zf_amt"] = SetDefaultValue(bgdRow["zf_amt"], 0);//杂费金额
                    // Each line's amount is its trimmed declTotal scaled by yb_amt / fh_amt and
                    // rounded to two places. With yb_amt 9470 and fh_amt 10000, lines of 4000 and
                    // 6000 become 3788 and 5682.
                    bgdRow["yb_amt"] = Server.Round(Convert.ToDouble(cardList[i].Value<String>("declTotal").Trim()) * yb_amt / fh_amt, 2);//原币金额
                    // declTotal and usdPrice have Trim called on them directly, so both are
                    // expected on every goods line.
                    bgdRow["usd_amt"] = Server.Round(Convert.ToDouble(cardList[i].Value<String>("usdPrice").Trim()), 2); ;//美元单价

                    zj_amt = zj_amt + Convert.ToDouble(bgdRow["yb_amt"]);
                    BgdTable.Rows.Add(bgdRow);
                }
                // Mode "1" puts the whole rounding difference on the line with the largest amount.
                // Any other value leaves the proportional amounts as they are.
                if (fobJsMode == "1")
                {
                    Int32 j = 0;
                    for (i = 0; i < BgdTable.Rows.Count; i++)
                    {
                        // Strict > keeps the earliest row on ties: three rows of 33.33 from a
                        // total of 100 leave row 0 selected.
                        if (Convert.ToDouble(BgdTable.Rows[i]["yb_amt"]) > Convert.ToDouble(BgdTable.Rows[j]["yb_amt"])) j = i;
                    }
                    // The gap is yb_amt minus the summed lines, each rounded to two places. In the
                    // example 100 − 99.99 = 0.01, so row 0 becomes 33.34 and the lines add up to
                    // 100.
                    BgdTable.Rows[j]["yb_amt"] = Convert.ToDouble(BgdTable.Rows[j]["yb_amt"]) + Server.Round(yb_amt, 2) - Server.Round(zj_amt, 2);//原币金额
                }
                return BgdTable;
            }
            // Reached only when jso is null, meaning the reply was empty or not JSON.
            // BgdDownloadHwsb takes over with the same arguments, and its result is returned
            // directly.
            try
            {
                BgdDownloadHwsb BgdHwsbObj = new BgdDownloadHwsb(cpcode);
                return BgdHwsbObj.Download(bgd_no, type, fobJsMode, exwJsMode);
            }
            catch (Exception e2)
            {
                // When raw text was captured, the fallback's message is kept and the reply becomes
                // the inner exception. This exception then also passes through the outer catch,
                // which rebuilds it the same way.
                if (xmlSource != "") throw (new Exception(e2.Message, new Exception(xmlSource)));
                else throw (e2);
            }
            }
            catch (Exception e1)
            {
                // Every failure in the method ends here, including the ownership check,
                // missing-rate errors and date or number parsing. With raw text captured, the
                // caller gets the original message plus the reply as inner exception; otherwise
                // the original exception is rethrown.
                if (xmlSource != "") throw (new Exception(e1.Message, new Exception(xmlSource)));
                else throw (e1);
            }
        }
        #endregion

        /// <summary>
        /// Same cloud-first lookup without a type. The ChinaPortService fallback uses its
        /// single-argument GetBgdData, and an empty string comes back when no service is set.
        /// </summary>
        private String GetBgdInfo(String bgd_no)
        {
            try
            {
                return GetCloudBgdInfo(bgd_no);
            }
            catch
            {
                if (chinaPortService == null) return "";
                return chinaPortService.GetBgdData(bgd_no);
            }
        }

        /// <summary>
        /// Builds the same head and body print DataSet as the overload with a type, using the
        /// type-less GetBgdInfo. Column filling, defaults and price calculation match that
        /// overload.
        /// </summary>
        public DataSet PrintDownload(String bgd_no)
        {
            DataSet printBgdDataset = new DataSet();
            //创建head表
            DataTable printHeadTable = new DataTable("head");
            printHeadTable.Columns.Add("cpcode", typeof(String));
            printHeadTable.Columns.Add("cpname", typeof(String));
            printHeadTable.Columns.Add("fhcode", typeof(String));
            printHeadTable.Columns.Add("fhname", typeof(String));
            printHeadTable.Columns.Add("sbcode", typeof(String));
            printHeadTable.Columns.Add("sbname", typeof(String));
            printHeadTable.Columns.Add("bsm", typeof(String));
            printHeadTable.Columns.Add("prebsm", typeof(String));
            printHeadTable.Columns.Add("hxd_no", typeof(String));
            printHeadTable.Columns.Add("hgdjc_no", typeof(String));
            printHeadTable.Columns.Add("lj_date", typeof(DateTime));
            printHeadTable.Columns.Add("sb_date", typeof(DateTime));
            printHeadTable.Columns.Add("kacode", typeof(String));
            printHeadTable.Columns.Add("kaname", typeof(String));
            printHeadTable.Columns.Add("yscode", typeof(String));
            printHeadTable.Columns.Add("ysname", typeof(String));
            printHeadTable.Columns.Add("ystoolname", typeof(String));
            printHeadTable.Columns.Add("ht_no", typeof(String));
            printHeadTable.Columns.Add("yd_no", typeof(String));
            printHeadTable.Columns.Add("cjcode", typeof(String));
            printHeadTable.Columns.Add("cjname", typeof(String));
            printHeadTable.Columns.Add("tdcode", typeof(String));
            printHeadTable.Columns.Add("tdname", typeof(String));
            printHeadTable.Columns.Add("zmcode", typeof(String));
            printHeadTable.Columns.Add("zmname", typeof(String));
            printHeadTable.Columns.Add("jhcode", typeof(String));
            printHeadTable.Columns.Add("jhname", typeof(String));
            printHeadTable.Columns.Add("gbcode", typeof(String));
            printHeadTable.Columns.Add("gbname", typeof(String));
            printHeadTable.Columns.Add("gkcode", typeof(String));
            printHeadTable.Columns.Add("gkname", typeof(String));
            printHeadTable.Columns.Add("hzdwdqcode", typeof(String));
            printHeadTable.Columns.Add("hzdwdqname", typeof(String));
            printHeadTable.Columns.Add("yf_amt", typeof(String));
            printHeadTable.Columns.Add("yf_flag", typeof(String));
            printHeadTable.Columns.Add("yfbz", typeof(String));
            printHeadTable.Columns.Add("bf_amt", typeof(String));
            printHeadTable.Columns.Add("bf_flag", typeof(String));
            printHeadTable.Columns.Add("bfbz", typeof(String));
            printHeadTable.Columns.Add("zf_amt", typeof(String));
            printHeadTable.Columns.Add("zf_flag", typeof(String));
            printHeadTable.Columns.Add("zfbz", typeof(String));
            printHeadTable.Columns.Add("bzcode", typeof(String));
            printHeadTable.Columns.Add("bzname", typeof(String));
            printHeadTable.Columns.Add("number", typeof(String));
            printHeadTable.Columns.Add("GrossWeight", typeof(String));
            printHeadTable.Columns.Add("NetWeight", typeof(String));
            printHeadTable.Columns.Add("memo", typeof(String));
            printHeadTable.Columns.Add("ContainerNumber", typeof(String));
            printHeadTable.AcceptChanges();
            //创建body表
            DataTable printBodyTable = new DataTable("body");
            printBodyTable.Columns.Add("cmcode", typeof(String));
            printBodyTable.Columns.Add("cmname", typeof(String));
            printBodyTable.Columns.Add("cmname1", typeof(String));
            printBodyTable.Columns.Add("dwcode", typeof(String));
            printBodyTable.Columns.Add("dwname", typeof(String));
            printBodyTable.Columns.Add("bg_qnt", typeof(String));
            printBodyTable.Columns.Add("dwcode2", typeof(String));
            printBodyTable.Columns.Add("dwname2", typeof(String));
            printBodyTable.Columns.Add("bg_qnt2", typeof(String));
            printBodyTable.Columns.Add("dwcode3", typeof(String));
            printBodyTable.Columns.Add("dwname3", typeof(String));
            printBodyTable.Columns.Add("bg_qnt3", typeof(String));
            printBodyTable.Columns.Add("gbcode", typeof(String));
            printBodyTable.Columns.Add("gbname", typeof(String));
            printBodyTable.Columns.Add("bicode", typeof(String));
            printBodyTable.Columns.Add("biname", typeof(String));
            printBodyTable.Columns.Add("price", typeof(String));
            printBodyTable.Columns.Add("yb_amt", typeof(String));
            printBodyTable.AcceptChanges();

            String bgdData = GetBgdInfo(bgd_no);
            JObject bgdJson = null;

            // As in the other print overload, an empty or unparsable reply is swallowed, and the
            // DataSet comes back with two empty tables.
            try
            {
                if (bgdData != "")
                    bgdJson = JObject.Parse(bgdData);
            }
            catch
            {
                
            }

            if (bgdJson != null)
            {
                JArray cgoodObjects = bgdJson["cardList"] as JArray;

                // Only cpcode is accepted here, and the shorter message is thrown before any row
                // is created, so the caller gets no partly filled DataSet.
                if (bgdJson["cardHeadVo"].Value<String>("tradeCo") != cpcode && bgdJson["cardHeadVo"].Value<String>("ownerCode") != cpcode)
                    throw new Exception("该条报关单不存在！");


                DataRow printHeadRow = printHeadTable.NewRow();

                printHeadRow["bsm"] = bgdJson["cardHeadVo"].Value<String>("entryId");
                printHeadRow["prebsm"] = bgdJson["cardHeadVo"].Value<String>("preEntryId");
                printHeadRow["hgdjc_no"] = bgdJson["cardHeadVo"].Value<String>("manualNo");
                printHeadRow["hgdjc_no"] = SetDefaultValue(printHeadRow["hgdjc_no"], "");
                printHeadRow["hxd_no"] = "";
                printHeadRow["lj_date"] = DateTime.ParseExact(bgdJson["cardHeadVo"].Value<String>("iEDate"), "yyyyMMdd", null);
                printHeadRow["sb_date"] = DateTime.ParseExact(bgdJson["cardHeadVo"].Value<String>("dDate"), "yyyyMMdd", null);
                printHeadRow["kacode"] = SetDefaultValue(printHeadRow["kacode"], "");
                printHeadRow["kaname"] = bgdJson["cardHeadVo"].Value<String>("iePort");
                printHeadRow["kaname"] = SetDefaultValue(printHeadRow["kaname"], "");
                printHeadRow["ht_no"] = bgdJson["cardHeadVo"].Value<String>("contrNo");
                printHeadRow["ht_no"] = SetDefaultValue(printHeadRow["ht_no"], "");
                printHeadRow["yd_no"] = bgdJson["cardHeadVo"].Value<String>("billNo");
                printHeadRow["yd_no"] = SetDefaultValue(printHeadRow["yd_no"], "");
                printHeadRow["ysname"] = bgdJson["cardHeadVo"].Value<String>("trafMode");
                printHeadRow["ysname"] = SetDefaultValue(printHeadRow["ysname"], "");
                printHeadRow["ystoolname"] = bgdJson["cardHeadVo"].Value<String>("trafName");
                printHeadRow["ystoolname"] = SetDefaultValue(printHeadRow["ystoolname"], "");
                // Same slash join as in the other print overload, e.g. VESSEL and 01 give
                // VESSEL/01.
                if (bgdJson["cardHeadVo"].Value<String>("voyageNo") != null)
                    printHeadRow["ystoolname"] = printHeadRow["ystoolname"] + "/" + bgdJson["cardHeadVo"].Value<String>("voyageNo");
                printHeadRow["jhname"] = bgdJson["cardHeadVo"].Value<String>("payWay");
                printHeadRow["jhname"] = SetDefaultValue(printHeadRow["jhname"], "");
                printHeadRow["cpcode"] = bgdJson["cardHeadVo"].Value<String>("tradeCo");
                printHeadRow["cpname"] = bgdJson["cardHeadVo"].Value<String>("tradeName");
                printHeadRow["fhcode"] = bgdJson["cardHeadVo"].Value<String>("ownerCode");
                printHeadRow["fhname"] = bgdJson["cardHeadVo"].Value<String>("ownerName");
                printHeadRow["sbcode"] = bgdJson["cardHeadVo"].Value<String>("agentCode");
                printHeadRow["sbname"] = bgdJson["cardHeadVo"].Value<String>("agentName");
                printHeadRow["hzdwdqname"] = bgdJson["cardHeadVo"].Value<String>("districtCode");
                printHeadRow["gbname"] = bgdJson["cardHeadVo"].Value<String>("tradeCountry");
                printHeadRow["tdname"] = bgdJson["cardHeadVo"].Value<String>("tradeMode");
                printHeadRow["gkname"] = bgdJson["cardHeadVo"].Value<String>("destinatePort");
                printHeadRow["cjname"] = bgdJson["cardHeadVo"].Value<String>("transMode");
                // Fee amounts default to "0" and their marks and currencies to an empty string;
                // the values are shown as given, with no conversion.
                printHeadRow["yf_amt"] = bgdJson["cardHeadVo"].Value<String>("feeRate");
                printHeadRow["yf_amt"] = SetDefaultValue(printHeadRow["yf_amt"], "0");
                printHeadRow["yf_flag"] = bgdJson["cardHeadVo"].Value<String>("feeMark");
                printHeadRow["yf_flag"] = SetDefaultValue(printHeadRow["yf_flag"], "");
                printHeadRow["yfbz"] = bgdJson["cardHeadVo"].Value<String>("feeCurr");
                printHeadRow["yfbz"] = SetDefaultValue(printHeadRow["yfbz"], "");
                printHeadRow["bf_amt"] = bgdJson["cardHeadVo"].Value<String>("insurRate");
                printHeadRow["bf_amt"] = SetDefaultValue(printHeadRow["bf_amt"], "0");
                printHeadRow["bf_flag"] = bgdJson["cardHeadVo"].Value<String>("insurMark");
                printHeadRow["bf_flag"] = SetDefaultValue(printHeadRow["bf_flag"], "");
                printHeadRow["bfbz"] = bgdJson["cardHeadVo"].Value<String>("insurCurr");
                printHeadRow["bfbz"] = SetDefaultValue(printHeadRow["bfbz"], "");
                printHeadRow["zf_amt"] = bgdJson["cardHeadVo"].Value<String>("otherRate");
                printHeadRow["zf_amt"] = SetDefaultValue(printHeadRow["zf_amt"], "0");
                printHeadRow["zf_flag"] = bgdJson["cardHeadVo"].Value<String>("otherMark");
                printHeadRow["zf_flag"] = SetDefaultValue(printHeadRow["zf_flag"], "");
                printHeadRow["zfbz"] = bgdJson["cardHeadVo"].Value<String>("otherCurr");
                printHeadRow["zfbz"] = SetDefaultValue(printHeadRow["zfbz"], "");
                printHeadRow["bzname"] = bgdJson["cardHeadVo"].Value<String>("wrapType");
                printHeadRow["bzname"] = SetDefaultValue(printHeadRow["bzname"], "");
                printHeadRow["number"] = bgdJson["cardHeadVo"].Value<String>("packNo");
                printHeadRow["number"] = SetDefaultValue(printHeadRow["number"], "");
                printHeadRow["GrossWeight"] = bgdJson["cardHeadVo"].Value<String>("grossWt");
                printHeadRow["GrossWeight"] = SetDefaultValue(printHeadRow["GrossWeight"], "");
                printHeadRow["NetWeight"] = bgdJson["cardHeadVo"].Value<String>("netWt");
                printHeadRow["NetWeight"] = SetDefaultValue(printHeadRow["NetWeight"], "");
                printHeadRow["memo"] = bgdJson["cardHeadVo"].Value<String>("noteS");
                printHeadRow["memo"] = SetDefaultValue(printHeadRow["memo"], "");
                printHeadRow["ContainerNumber"] = bgdJson["cardHeadVo"].Value<String>("contaId");
                printHeadRow["ContainerNumber"] = SetDefaultValue(printHeadRow["ContainerNumber"], "");

                printHeadTable.Rows.Add(printHeadRow);

                for (int i = 0; i < cgoodObjects.Count; i++)
                {
                    DataRow printBodyRow = printBodyTable.NewRow();

                    printBodyRow["cmcode"] = cgoodObjects[i].Value<String>("codeT");
                    printBodyRow["cmname"] = cgoodObjects[i].Value<String>("gName");
                    printBodyRow["cmname1"] = cgoodObjects[i].Value<String>("gModel");
                    printBodyRow["cmname1"] = SetDefaultValue(printBodyRow["cmname1"], "");
                    printBodyRow["bg_qnt"] = cgoodObjects[i].Value<String>("gQty");
                    printBodyRow["bg_qnt"] = SetDefaultValue(printBodyRow["bg_qnt"], "");
                    printBodyRow["dwname"] = cgoodObjects[i].Value<String>("gUnit");
                    printBodyRow["dwname"] = SetDefaultValue(printBodyRow["dwname"], "");
                    printBodyRow["bg_qnt2"] = cgoodObjects[i].Value<String>("qty1");
                    printBodyRow["bg_qnt2"] = SetDefaultValue(printBodyRow["bg_qnt2"], "");
                    printBodyRow["dwname2"] = cgoodObjects[i].Value<String>("unit1");
                    printBodyRow["dwname2"] = SetDefaultValue(printBodyRow["dwname2"], "");
                    printBodyRow["bg_qnt3"] = cgoodObjects[i].Value<String>("qty2");
                    printBodyRow["bg_qnt3"] = SetDefaultValue(printBodyRow["bg_qnt3"], "");
                    printBodyRow["dwname3"] = cgoodObjects[i].Value<String>("unit2");
                    printBodyRow["dwname3"] = SetDefaultValue(printBodyRow["dwname3"], "");
                    printBodyRow["gbname"] = cgoodObjects[i].Value<String>("originCountry");
                    printBodyRow["biname"] = cgoodObjects[i].Value<String>("tradeCurr");
                    printBodyRow["yb_amt"] = cgoodObjects[i].Value<String>("declTotal");
                    // Price is declTotal / gQty to at most four decimals, e.g. 250 / 8 gives
                    // 31.25. An empty gQty leaves price empty.
                    if ((String)(printBodyRow["bg_qnt"]) != "")
                        printBodyRow["price"] = (Convert.ToDouble(printBodyRow["yb_amt"]) / Convert.ToDouble(printBodyRow["bg_qnt"])).ToString("0.####");
                    else
                        printBodyRow["price"] = "";

                    printBodyTable.Rows.Add(printBodyRow);
                }

                printHeadTable.AcceptChanges();
                printBodyTable.AcceptChanges();
            }


            // Both tables are attached whether or not any JSON was parsed.
            printBgdDataset.Tables.Add(printHeadTable);
            printBgdDataset.Tables.Add(printBodyTable);

            printBgdDataset.AcceptChanges();
            return printBgdDataset;
        }

        /// <summary>
        /// Type-less PDF download: cloud first, then ChinaPortService.DownloadBgdPDF without a
        /// type, or null when no service was supplied.
        /// </summary>
        public Stream DownloadPDF(String bgd_no)
        {
            try
            {
                return DownloadCloudPDF(bgd_no);
            }
            catch
            {
                if (chinaPortService == null) return null;
                return chinaPortService.DownloadBgdPDF(bgd_no);
            }
        }

        /// <summary>
        /// Scales lines for insurance and freight like the four-argument Download, with these
        /// differences: no other-fee step and no exwJsMode, an ownership check that ignores
        /// OldCpcode, and DeclarationDownloader as fallback. zf_amt and ysname are not assigned, so
        /// zf_amt stays DBNull and ysname keeps its empty default.
        /// </summary>
        public DataTable Download(String bgd_no, String fobJsMode)
        {
            // Holds the reply only when it failed to parse, so it can be attached as the inner
            // exception of a final failure.
            String bgdDataStr = "";

            try
            {
                //结果表
                DataTable bgdTable = CreateBgdTable();

                //获取报关单数据

                String bgdData = GetBgdInfo(bgd_no);
                JObject bgdJson = null;

                // An empty reply skips parsing without recording anything; a parse failure records
                // the reply in bgdDataStr.
                try
                {
                    if (bgdData != "")
                        bgdJson = JObject.Parse(bgdData);
                }
                catch
                {
                    bgdDataStr = bgdData;
                }

                if (bgdJson != null)
                {
                    Server myServer = new Server(cpcode);
                    // entryYMD is the yyyyMM prefix of iEDate and is passed with every Gethl
                    // lookup below.
                    String entryYMD = bgdJson["cardHeadVo"].Value<String>("iEDate").Substring(0, 6);
                    String curr = "";

                    JArray cgoodObjects = bgdJson["cardList"] as JArray;

                    if (bgdJson["cardHeadVo"].Value<String>("tradeCo") != cpcode && bgdJson["cardHeadVo"].Value<String>("ownerCode") != cpcode)
                        throw new Exception("该条报关单不存在！");

                    Double goodSumTradeTotal = 0.0;
                    Double FOBTotal = 0.0, feeTotal = 0.0, insurTotal = 0.0;
                    int mxqr = 0;

                    //计算成交总价

                    for (mxqr = 0; mxqr < cgoodObjects.Count; mxqr++)
                    {
                        // curr ends as the last line's tradeCurr and is the currency that
                        // insurance and freight are converted into.
                        curr = cgoodObjects[mxqr].Value<String>("tradeCurr");
                        goodSumTradeTotal = goodSumTradeTotal + Convert.ToDouble(cgoodObjects[mxqr].Value<String>("declTotal"));
                    }

                    FOBTotal = goodSumTradeTotal;

                    // FOB skips insurance and freight. EXW adds them to FOBTotal and other modes
                    // subtract them, the same as in the four-argument Download.
                    if (bgdJson["cardHeadVo"].Value<String>("transMode") != "FOB")
                    {
                        if (Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate")) > 0)
                        {
                            switch (bgdJson["cardHeadVo"].Value<String>("insurMark"))
                            {
                                case "率":
                                    // In the rate case insurance is a percentage of the goods
                                    // total, e.g. 0.3 on 10000 gives 30.
                                    insurTotal = FOBTotal * Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate")) / 100;
                                    break;
                                case "总价":
                                    String insurCurr = bgdJson["cardHeadVo"].Value<String>("insurCurr");
                                    insurTotal = Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate"));
                                    if (insurCurr != curr)
                                    {
                                        Double insurhl = myServer.Gethl(myServer.Getbicode(insurCurr), entryYMD);
                                        Double goodhl = myServer.Gethl(myServer.Getbicode(curr), entryYMD);
                                        // A zero rate from either lookup aborts with an exception,
                                        // which then reaches the outer catch and its fallback.
                                        if (insurhl == 0 || goodhl == 0)
                                        {
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }

                                        // fee × insurance-currency rate ÷ goods-currency rate,
                                        // e.g. 100 × 6.5 ÷ 1.3 = 500, rounded to two places.
                                        insurTotal = Server.Round(insurTotal * insurhl / goodhl, 2);
                                    }
                                    break;
                            }
                        }
                        insurTotal = Server.Round(insurTotal, 2);



                        if (bgdJson["cardHeadVo"].Value<String>("transMode") == "EXW")
                            FOBTotal = FOBTotal + insurTotal;
                        else
                            FOBTotal = FOBTotal - insurTotal;

                        if (Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("feeRate")) > 0)
                        {
                            switch (bgdJson["cardHeadVo"].Value<String>("feeMark"))
                            {
                                case "率":
                                    // In the rate case freight is a percentage of FOBTotal after
                                    // insurance, e.g. 5 percent of 9970 gives 498.5.
                                    feeTotal = FOBTotal * Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("feeRate")) / 100;
                                    break;
                                // The unit-price mark is matched but computes nothing, so feeTotal
                                // stays 0 and FOBTotal is not reduced for freight on this path.
                                case "单价":
                                    break;
                                case "总价":
                                    String feeCurr = bgdJson["cardHeadVo"].Value<String>("feeCurr");
                                    feeTotal = Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("feeRate"));
                                    if (feeCurr != curr)
                                    {
                                        Double feehl = myServer.Gethl(myServer.Getbicode(feeCurr), entryYMD);
                                        Double goodhl = myServer.Gethl(myServer.Getbicode(curr), entryYMD);
                                        if (feehl == 0 || goodhl == 0)
                                        {
                                            throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }

                                        feeTotal = Server.Round(feeTotal * feehl / goodhl, 2);
                                    }
                                    break;
                            }
                        }


                        feeTotal = Server.Round(feeTotal, 2);

                        if (bgdJson["cardHeadVo"].Value<String>("transMode") == "EXW")
                            FOBTotal = FOBTotal + feeTotal;
                        else
                            FOBTotal = FOBTotal - feeTotal;

                    }


                    String consignee = "";

                    // The consignee comes from the separate cloud document. Any failure is
                    // swallowed and leaves consignee empty on every row.
                    try
                    {
                        JObject bgdHwsbJson = JObject.Parse(GetCloudBgdHwsbInfo(bgd_no));
                        consignee = bgdHwsbJson["consigneeEname"].Value<string>();
                    }
                    catch { }

                    Double newSum = 0;

                    for (mxqr = 0; mxqr < cgoodObjects.Count; mxqr++)
                    {
                        DataRow bgdRow = bgdTable.NewRow();

                        bgdRow["cpcode"] = bgdJson["cardHeadVo"].Value<String>("tradeCo");
                        bgdRow["tradeCode"] = bgdJson["cardHeadVo"].Value<String>("tradeCo");
                        // Unlike the four-argument Download, a missing ownerCode is not replaced
                        // by tradeCode here.
                        bgdRow["ownerCode"] = bgdJson["cardHeadVo"].Value<String>("ownerCode");
                        bgdRow["bsm"] = bgdJson["cardHeadVo"].Value<String>("entryId");
                        bgdRow["hgdjc_no"] = bgdJson["cardHeadVo"].Value<String>("manualNo");
                        bgdRow["hgdjc_no"] = SetDefaultValue(bgdRow["hgdjc_no"], "");
                        bgdRow["bgd_no"] = bgdJson["cardHeadVo"].Value<String>("entryId").Substring(bgdJson["cardHeadVo"].Value<String>("entryId").Length - 9, 9) + (mxqr + 1).ToString("000");
                        bgdRow["hxd_no"] = "";
                        bgdRow["lj_date"] = DateTime.ParseExact(bgdJson["cardHeadVo"].Value<String>("iEDate"), "yyyyMMdd", null);
                        bgdRow["kaname"] = bgdJson["cardHeadVo"].Value<String>("iePort");
                        bgdRow["kaname"] = SetDefaultValue(bgdRow["kaname"], "");
                        bgdRow["ht_no"] = bgdJson["cardHeadVo"].Value<String>("contrNo");
                        bgdRow["ht_no"] = SetDefaultValue(bgdRow["ht_no"], "");
                        bgdRow["yd_no"] = bgdJson["cardHeadVo"].Value<String>("billNo");
                        bgdRow["yd_no"] = SetDefaultValue(bgdRow["yd_no"], "");
                        bgdRow["consignee"] = consignee;

                        bgdRow["gbname"] = bgdJson["cardHeadVo"].Value<String>("tradeCountry");
                        bgdRow["hzdwdqname"] = bgdJson["cardHeadVo"].Value<String>("districtCode");
                        bgdRow["tdname"] = bgdJson["cardHeadVo"].Value<String>("tradeMode");
                        bgdRow["cjname"] = bgdJson["cardHeadVo"].Value<String>("transMode");

                        bgdRow["cmcode"] = cgoodObjects[mxqr].Value<String>("codeT");
                        bgdRow["hgcmname"] = cgoodObjects[mxqr].Value<String>("gName");
                        bgdRow["bg_qnt"] = Convert.ToDouble(cgoodObjects[mxqr].Value<String>("gQty"));
                        bgdRow["bg_qnt"] = SetDefaultValue(bgdRow["bg_qnt"], 0);
                        bgdRow["dwname"] = cgoodObjects[mxqr].Value<String>("gUnit");
                        bgdRow["dwname"] = SetDefaultValue(bgdRow["dwname"], "");
                        bgdRow["bg_qnt2"] = Convert.ToDouble(cgoodObjects[mxqr].Value<String>("qty1"));
                        bgdRow["bg_qnt2"] = SetDefaultValue(bgdRow["bg_qnt2"], 0);
                        bgdRow["dwname2"] = cgoodObjects[mxqr].Value<String>("unit1");
                        bgdRow["dwname2"] = SetDefaultValue(bgdRow["dwname2"], "");
                        bgdRow["bg_qnt3"] = Convert.ToDouble(cgoodObjects[mxqr].Value<String>("qty2"));
                        bgdRow["bg_qnt3"] = SetDefaultValue(bgdRow["bg_qnt3"], 0);
                        bgdRow["dwname3"] = cgoodObjects[mxqr].Value<String>("unit2");
                        bgdRow["dwname3"] = SetDefaultValue(bgdRow["dwname3"], "");
                        bgdRow["biname"] = cgoodObjects[mxqr].Value<String>("tradeCurr");

                        // Only the freight and insurance totals are written, and every row gets
                        // the full totals.
                        bgdRow["yf_amt"] = feeTotal;
                        bgdRow["yf_amt"] = SetDefaultValue(bgdRow["yf_amt"], 0);
                        bgdRow["bf_amt"] = insurTotal;
                        bgdRow["bf_amt"] = SetDefaultValue(bgdRow["bf_amt"], 0);
                        // Line amount = trimmed declTotal × FOBTotal ÷ goodSumTradeTotal, rounded
                        // to two places, e.g. 4000 × 9470 ÷ 10000 = 3788.
                        bgdRow["yb_amt"] = Server.Round(Convert.ToDouble(cgoodObjects[mxqr].Value<String>("declTotal").Trim()) * FOBTotal / goodSumTradeTotal, 2);
                        bgdRow["usd_amt"] = Server.Round(Convert.ToDouble(cgoodObjects[mxqr].Value<String>("usdPrice").Trim()), 2);

                        newSum = newSum + Convert.ToDouble(bgdRow["yb_amt"]);
                        bgdTable.Rows.Add(bgdRow);
                    }


                    // Mode "1" moves the rounding gap onto the largest line; strict > keeps the
                    // earliest row on ties.
                    if (fobJsMode == "1")
                    {
                        int tmp = 0;
                        for (mxqr = 0; mxqr < bgdTable.Rows.Count; mxqr++)
                        {
                            if (Convert.ToDouble(bgdTable.Rows[mxqr]["yb_amt"]) > Convert.ToDouble(bgdTable.Rows[tmp]["yb_amt"]))
                                tmp = mxqr;
                        }

                        // The gap between the rounded FOBTotal and the rounded sum of lines goes
                        // entirely to that line, e.g. 0.01 onto the first of three 33.33 rows.
                        bgdTable.Rows[tmp]["yb_amt"] = Convert.ToDouble(bgdTable.Rows[tmp]["yb_amt"]) + Server.Round(FOBTotal, 2) - Server.Round(newSum, 2);
                    }

                    return bgdTable;
                }


                try
                {
                    // Reached when bgdJson is null. DeclarationDownloader handles the declaration
                    // number and fobJsMode, and its result is returned directly.
                    DeclarationDownloader declarationDownloader = new DeclarationDownloader(cpcode);
                    return declarationDownloader.Download(bgd_no, fobJsMode);
                }
                catch (Exception ex)
                {
                    // When the reply could not be parsed, the fallback's message is kept and the
                    // raw text becomes the inner exception.
                    if (bgdDataStr != "")
                        throw new Exception(ex.Message, new Exception(bgdDataStr));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the try block arrives here: the ownership check, missing-rate
                // errors, parsing errors, and a failure of the first DeclarationDownloader call.
                // DeclarationDownloader is tried again, so in that last case it runs twice.
                try
                {
                    DeclarationDownloader declarationDownloader = new DeclarationDownloader(cpcode);
                    return declarationDownloader.Download(bgd_no, fobJsMode);
                }
                catch (Exception ex1)
                {
                    if (bgdDataStr != "")
                        throw new Exception(ex1.Message, new Exception(bgdDataStr));

                    // With no raw text, the second fallback's message is used and the exception
                    // that led here becomes the inner exception, keeping both causes visible.
                    throw new Exception(ex1.Message, ex);
                }
            }
        }
    }
}
