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
        private string cpcode = "";
        private string oldcpcode = "";
        private ChinaPortService chinaPortService = null;
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        public BgdDownload(string cpcode)
        {
            this.cpcode = cpcode;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        public BgdDownload(string cpcode, ChinaPortService chinaPortService)
            : this(cpcode)
        {
            this.chinaPortService = chinaPortService;
        }

        private string cloudURL = "HTTP://cloud.example:8558/TaxAssistantService/";
        private WebSubmit cloudSubmit = new WebSubmit();
        private CookieContainer cloudCookieContainer = new CookieContainer();
        #endregion

        #region 属性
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
            // cloudSubmit and its cookie container are shared by all three requests. Parameters
            // are cleared first so none carry over from the last call. Because of this sharing,
            // concurrent calls on one instance would overwrite each other's settings.
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgddata" + bgd_no));
            // The sign is an MD5 of a fixed prefix plus the documentID, so it must always be built
            // from the same string as documentID. The prefixes "bgddata", "bgdhwsbdata" and
            // "bgdpdf" select what the service returns.
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDERbgddata" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            // Redirects are not followed, so the reply from download.aspx itself is what gets
            // returned.
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = @"application/x-www-form-urlencoded";
            cloudSubmit.Encoding = System.Text.Encoding.UTF8;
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
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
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
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", this.cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDERbgdpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = @"application/x-www-form-urlencoded";
            cloudSubmit.Encoding = System.Text.Encoding.UTF8;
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
            // The cloud service is tried first. Any exception falls back to the port service.
            // Without a port service the result is "", which callers treat as "no form".
            try
            {
                return GetCloudBgdInfo(bgd_no);
            }
            catch
            {
                // The type code (0 import, 1 export) is used only by the port service; the cloud
                // request never sends it.
                if (chinaPortService == null) return "";
                return chinaPortService.GetBgdData(bgd_no, type);
            }
        }

        /// <summary>
        /// 创建报关单数据表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateBgdTable()
        {
            DataTable BgdTable = new DataTable();
            BgdTable.Columns.Add("cpcode", typeof(String));//企业编码
            BgdTable.Columns.Add("bsm", typeof(String));//报送唯一标识码
            BgdTable.Columns.Add("bgd_no", typeof(String));//报关单编号
            BgdTable.Columns.Add("hxd_no", typeof(String));//核销单编号
            BgdTable.Columns.Add("hgdjc_no", typeof(String));//海关单据编码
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
            BgdTable.Columns.Add("bg_qnt", typeof(Double));//报关单数量
            BgdTable.Columns.Add("dwcode2", typeof(String));//报关第二数量单位代码
            BgdTable.Columns.Add("dwname2", typeof(String));//报关第二数量单位名称
            BgdTable.Columns.Add("bg_qnt2", typeof(Double));//报关第二数量
            BgdTable.Columns.Add("dwcode3", typeof(String));//报关第三数量单位代码
            BgdTable.Columns.Add("dwname3", typeof(String));//报关第三数量单位名称
            BgdTable.Columns.Add("bg_qnt3", typeof(Double));//报关第三数量
            BgdTable.Columns.Add("bicode", typeof(String));//币制代码
            BgdTable.Columns.Add("biname", typeof(String));//币制名称
            BgdTable.Columns.Add("yf_amt", typeof(Double));//运费金额
            BgdTable.Columns.Add("bf_amt", typeof(Double));//保费金额
            BgdTable.Columns.Add("zf_amt", typeof(Double));//杂费金额
            BgdTable.Columns.Add("yb_amt", typeof(Double));//原币金额
            BgdTable.Columns.Add("usd_amt", typeof(Double));//美元单价
            BgdTable.Columns.Add("tradeCode", typeof(String));//经营单位代码
            BgdTable.Columns.Add("ownerCode", typeof(String));//货主单位代码


            // Empty defaults mean name and code columns that are not set on a row read as ""
            // instead of DBNull.
            BgdTable.Columns["tradeCode"].DefaultValue = "";//经营单位代码
            BgdTable.Columns["ownerCode"].DefaultValue = "";//货主单位代码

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

            // AcceptChanges leaves a schema-only table with no pending changes, so callers see
            // just the rows added afterwards as changes.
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
            // Only DBNull is replaced. A row cell that was never set reads as DBNull, and a null
            // JSON value stored into a row also reads back as DBNull. An empty string is kept as
            // is.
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
            printBgdbodyTable.AcceptChanges();

            //取得服务端报关单信息
            String bgdInfoXml = GetBgdInfo(bgd_no, type);
            JObject jso = null;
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
                JArray cardList = jso["cardList"] as JArray;
                // The form is shown only when the company is its trade or owner code; otherwise it
                // is reported as not found. An empty or unparsable reply skips this and gives
                // empty head and body tables.
                if (jso["cardHeadVo"].Value<String>("tradeCo") != cpcode && jso["cardHeadVo"].Value<String>("ownerCode") != cpcode) throw new Exception("该条报关单不存在，建议用电子口岸卡重新下载！");
                DataRow headTr = printBgdheadTable.NewRow();
                headTr["bsm"] = jso["cardHeadVo"].Value<String>("entryId");//报送唯一编码
                headTr["prebsm"] = jso["cardHeadVo"].Value<String>("preEntryId");//关联编号
                headTr["hgdjc_no"] = jso["cardHeadVo"].Value<String>("manualNo");//海关单据编码
                headTr["hgdjc_no"] = SetDefaultValue(headTr["hgdjc_no"], "");//海关单据编码
                headTr["hxd_no"] = "";//核销单编号
                headTr["lj_date"] = DateTime.ParseExact(jso["cardHeadVo"].Value<String>("iEDate"), "yyyyMMdd", null);//放行日期
                headTr["sb_date"] = DateTime.ParseExact(jso["cardHeadVo"].Value<String>("dDate"), "yyyyMMdd", null);//申报日期
                // kacode is never filled from the form, so it always ends up as an empty string.
                headTr["kacode"] = SetDefaultValue(headTr["kacode"], "");//口岸代码
                headTr["kaname"] = jso["cardHeadVo"].Value<String>("iePort");//口岸名称
                headTr["kaname"] = SetDefaultValue(headTr["kaname"], "");//口岸名称
                headTr["ht_no"] = jso["cardHeadVo"].Value<String>("contrNo");//合同编号
                headTr["ht_no"] = SetDefaultValue(headTr["ht_no"], "");//合同编号
                headTr["yd_no"] = jso["cardHeadVo"].Value<String>("billNo");//运单编号
                headTr["yd_no"] = SetDefaultValue(headTr["yd_no"], "");//运单编号
                headTr["ysname"] = jso["cardHeadVo"].Value<String>("trafMode");//运输方式名称
                headTr["ysname"] = SetDefaultValue(headTr["ysname"], "");//运输方式名称
                headTr["ystoolname"] = jso["cardHeadVo"].Value<String>("trafName");//运输工具名称
                headTr["ystoolname"] = SetDefaultValue(headTr["ystoolname"], "");//运输工具名称
                // The voyage number is added after the transport name with "/" between them, only
                // when it is present.
                if (jso["cardHeadVo"].Value<String>("voyageNo") != null)
                    headTr["ystoolname"] = headTr["ystoolname"] + "/" + jso["cardHeadVo"].Value<String>("voyageNo");
                headTr["jhname"] = jso["cardHeadVo"].Value<String>("payWay");//成交方式名称
                headTr["jhname"] = SetDefaultValue(headTr["jhname"], "");//成交方式名称
                headTr["cpcode"] = jso["cardHeadVo"].Value<String>("tradeCo");//经营单位代码
                headTr["cpname"] = jso["cardHeadVo"].Value<String>("tradeName");//经营单位名称
                headTr["fhcode"] = jso["cardHeadVo"].Value<String>("ownerCode");//发货单位代码
                headTr["fhname"] = jso["cardHeadVo"].Value<String>("ownerName");//发货单位名称
                headTr["sbcode"] = jso["cardHeadVo"].Value<String>("agentCode");//申报单位代码
                headTr["sbname"] = jso["cardHeadVo"].Value<String>("agentName");//申报单位名称
                headTr["hzdwdqname"] = jso["cardHeadVo"].Value<String>("districtCode");//合作地区名称
                headTr["gbname"] = jso["cardHeadVo"].Value<String>("tradeCountry");//国别名称
                headTr["tdname"] = jso["cardHeadVo"].Value<String>("tradeMode");//贸易方式名称
                headTr["gkname"] = jso["cardHeadVo"].Value<String>("destinatePort");//境内目的地（港口）名称
                headTr["cjname"] = jso["cardHeadVo"].Value<String>("transMode");//征免形式名称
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
                    bodyTr["gbname"] = cardList[i].Value<String>("originCountry");//原产国名称
                    bodyTr["biname"] = cardList[i].Value<String>("tradeCurr");//币制名称
                    bodyTr["yb_amt"] = cardList[i].Value<String>("declTotal");//金额
                    // A unit price is worked out only when a quantity is present. A quantity of
                    // "0" is not caught here, so the division gives infinity, not an empty price.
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
                printBgdheadTable.AcceptChanges();
                printBgdbodyTable.AcceptChanges();
            }
            printBgdDataSet.Tables.Add(printBgdheadTable);
            printBgdDataSet.Tables.Add(printBgdbodyTable);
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
            // Same cloud-first fallback as GetBgdInfo. This returns null when neither source is
            // available.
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
            String xmlSource = ""; //报文内容
            try
            {
            DataTable BgdTable = CreateBgdTable();

            //取得服务端报关单信息
            String bgdInfoXml = GetBgdInfo(bgd_no, type);
            JObject jso = null;
            try
            {

                if (bgdInfoXml != "")
                    jso = JObject.Parse(bgdInfoXml);
            }
            catch
            {
                // Unparsable text is kept so that later errors can carry it. An empty reply leaves
                // xmlSource blank.
                xmlSource = bgdInfoXml;
            }


            if (jso != null)
            {
                Server server = new Server(cpcode);
                // This assumes iEDate starts with yyyyMM. A shorter or missing value throws, and
                // the outer catch rethrows it.
                String yearmonth = jso["cardHeadVo"].Value<String>("iEDate").Substring(0, 6); ;
                String yzhmcode = "";                   //原币种
                JArray cardList = jso["cardList"] as JArray;

                // When OldCpcode is set, a form filed under the old company code is accepted as
                // well as one under the current code. In either case the form must belong to the
                // company as trade or owner code.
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

                    // The deal currency is taken from the last line. The code assumes every line
                    // uses the same currency; differing currencies are never converted.
                    yzhmcode = cardList[i].Value<String>("tradeCurr");
                    fh_amt = fh_amt + Convert.ToDouble(cardList[i].Value<String>("declTotal"));//计算发货总额
                }

                yb_amt = fh_amt;//原币金额

                //cif方式
                if (jso["cardHeadVo"].Value<String>("transMode") != "FOB")
                {
                    //计算保费
                    if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate")) > 0)
                    {
                        String flag = jso["cardHeadVo"].Value<String>("insurMark");
                        switch (flag)
                        {
                            case "率": //按比例，倒求保费总额
                                bf_amt = yb_amt * Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate")) / 100;
                                break;
                            case "总价": //按总价填写
                                       //如果是多种币种时，则先把保费 按指定币种换算到成交方式的币处 再相加
                                String dj_bicode = jso["cardHeadVo"].Value<String>("insurCurr");
                                bf_amt = Convert.ToDouble(jso["cardHeadVo"].Value<String>("insurRate"));
                                if (dj_bicode != yzhmcode)
                                {
                                    // Rates are looked up for the release month (yyyyMM from
                                    // iEDate), so the same form always converts at the same rates.
                                    double demj_hl = server.Gethl(server.Getbicode(dj_bicode), yearmonth);
                                    double yb_hl = server.Gethl(server.Getbicode(yzhmcode), yearmonth);
                                    if (demj_hl == 0 || yb_hl == 0)
                                    {
                                        throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    // A fee in another currency is converted through the month's
                                    // rates of both currencies: amount × fee-currency rate /
                                    // deal-currency rate, rounded to 2 places. Example: 100 × 6.9
                                    // / 7.8 = 88.46. A zero rate for either currency stops the
                                    // download with an error instead of dividing by zero.
                                    bf_amt = Server.Round((bf_amt * demj_hl) / yb_hl, 2);
                                }

                                break;
                        }
                    }
                    bf_amt = Server.Round(bf_amt, 2);
                    // For EXW the insurance is added onto the goods value; for every other non-FOB
                    // mode it is taken off. This turns the declared total into the deal amount.
                    // Insurance is worked out before freight, so a rate-based freight is charged
                    // on the total after insurance has been added or removed.
                    if (jso["cardHeadVo"].Value<String>("transMode") == "EXW") yb_amt = yb_amt + bf_amt; else yb_amt = yb_amt - bf_amt;

                    //计算运费，运费换算为成交币种
                    if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate")) > 0)
                    {
                        String bg_feebz = "";
                        String flag = jso["cardHeadVo"].Value<String>("feeMark");
                        switch (flag)
                        {
                            case "率": //按比例，倒求运费总额
                                // A rate is a percentage of the current running total, not of the
                                // original fh_amt. Example: running total 1000 and rate 2 give a
                                // freight of 20.
                                yf_amt = yb_amt * Convert.ToDouble(jso["cardHeadVo"].Value<String>("feeRate")) / 100;
                                break;
                            case "单价": //按单价计算
                                bg_feebz = jso["cardHeadVo"].Value<String>("feeCurr");
                                // A unit freight rate is charged per tonne of gross weight, so the
                                // rate is multiplied by grossWt and divided by 1000. Example: rate
                                // 50 and grossWt 2000 give a freight of 100.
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
                    if (jso["cardHeadVo"].Value<String>("transMode") == "EXW") yb_amt = yb_amt + yf_amt; else yb_amt = yb_amt - yf_amt;
                }

                //计算杂费
                if (Convert.ToDouble(jso["cardHeadVo"].Value<String>("otherRate")) != 0)
                {
                    String bg_bz = "";
                    String flag = jso["cardHeadVo"].Value<String>("otherMark");
                    switch (flag)
                    {
                        case "率": //按比例，倒求杂费总额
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

                                zf_amt = Server.Round((zf_amt * zf_hl) / yb_hl, 2);
                            }
                            break;
                    }
                }
                zf_amt = Server.Round(zf_amt, 2);
                // Fees are never subtracted here. Only in EXW with exwJsMode "1" are they added to
                // the goods value; otherwise they are recorded on each row and leave yb_amt
                // unchanged.
                if (jso["cardHeadVo"].Value<String>("transMode") == "EXW" && exwJsMode == "1") yb_amt = yb_amt + zf_amt;

                String consignee = "";//收货单位
                // The consignee comes only from the cloud goods-and-tax record. Any failure,
                // network or JSON, leaves it blank and does not stop the download.
                try
                {
                    consignee = JObject.Parse(GetCloudBgdHwsbInfo(bgd_no))["consigneeEname"].Value<String>();
                }
                catch { }

                Double zj_amt = 0;//总金额
                for (i = 0; i < cardList.Count; i++)
                {
                    DataRow bgdRow = BgdTable.NewRow();
                    bgdRow["cpcode"] = jso["cardHeadVo"].Value<String>("tradeCo");
                    bgdRow["tradeCode"] = jso["cardHeadVo"].Value<String>("tradeCo");
                    bgdRow["ownerCode"] = jso["cardHeadVo"].Value<String>("ownerCode");
                    // When ownerCode is missing, the trade code is used in its place, so the
                    // column is never null.
                    if (bgdRow["ownerCode"] == System.DBNull.Value) bgdRow["ownerCode"] = bgdRow["tradeCode"];

                    bgdRow["bsm"] = jso["cardHeadVo"].Value<String>("entryId"); ;//报送唯一标识码
                    bgdRow["hgdjc_no"] = jso["cardHeadVo"].Value<String>("manualNo");//海关单据编码
                    bgdRow["hgdjc_no"] = SetDefaultValue(bgdRow["hgdjc_no"], "");//海关单据编码

                    // Row numbers are the last 9 characters of entryId followed by a 3-digit line
                    // number starting at 001. Example: entryId ending in 123456789 gives
                    // 123456789001 for the first line. An entryId shorter than 9 characters
                    // throws.
                    bgdRow["bgd_no"] = jso["cardHeadVo"].Value<String>("entryId").Substring(jso["cardHeadVo"].Value<String>("entryId").Length - 9, 9) + (i + 1).ToString("000");//报关单编号
                    bgdRow["hxd_no"] = "";//核销单编号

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
                    bgdRow["yf_amt"] = yf_amt;//运费金额
                    bgdRow["yf_amt"] = SetDefaultValue(bgdRow["yf_amt"], 0);//运费金额
                    bgdRow["bf_amt"] = bf_amt;//保费金额
                    bgdRow["bf_amt"] = SetDefaultValue(bgdRow["bf_amt"], 0);//保费金额
                    bgdRow["zf_amt"] = zf_amt;//杂费金额
                    bgdRow["zf_amt"] = SetDefaultValue(bgdRow["zf_amt"], 0);//杂费金额
                    // Each line's share of the adjusted total is declTotal × yb_amt / fh_amt, so
                    // freight, insurance and fees are spread in proportion to the declared value.
                    // Example: lines 600 and 400 (fh_amt 1000), adjusted yb_amt 950, give 570 and
                    // 380. If fh_amt is zero the division gives NaN or infinity rather than an
                    // exception.
                    bgdRow["yb_amt"] = Server.Round(Convert.ToDouble(cardList[i].Value<String>("declTotal").Trim()) * yb_amt / fh_amt, 2);//原币金额
                    bgdRow["usd_amt"] = Server.Round(Convert.ToDouble(cardList[i].Value<String>("usdPrice").Trim()), 2); ;//美元单价

                    zj_amt = zj_amt + Convert.ToDouble(bgdRow["yb_amt"]);
                    BgdTable.Rows.Add(bgdRow);
                }
                // In any mode other than "1" the rounding difference is left as is, so the line
                // amounts may not add up exactly to yb_amt.
                if (fobJsMode == "1")
                {
                    Int32 j = 0;
                    for (i = 0; i < BgdTable.Rows.Count; i++)
                    {
                        // The comparison is strict, so among equal largest amounts the first one
                        // keeps j. j starts at 0, which gives row 0 when all amounts are equal.
                        // When there are no rows, Rows[0] is still read at the adjustment below.
                        if (Convert.ToDouble(BgdTable.Rows[i]["yb_amt"]) > Convert.ToDouble(BgdTable.Rows[j]["yb_amt"])) j = i;
                    }
                    // Rounding each line to 2 places can leave the sum a few cents off the
                    // adjusted total. In mode "1" the whole difference goes onto the line with the
                    // largest amount. Example: a total of 100.00 split three ways rounds to 33.33
                    // each, sum 99.99, so 0.01 is added to the first of the equal largest lines.
                    BgdTable.Rows[j]["yb_amt"] = Convert.ToDouble(BgdTable.Rows[j]["yb_amt"]) + Server.Round(yb_amt, 2) - Server.Round(zj_amt, 2);//原币金额
                }
                return BgdTable;
            }
            // This path is reached only when the form text was empty or could not be parsed. The
            // work then passes to BgdDownloadHwsb with the same arguments.
            try
            {
                BgdDownloadHwsb BgdHwsbObj = new BgdDownloadHwsb(cpcode);
                return BgdHwsbObj.Download(bgd_no, type, fobJsMode, exwJsMode);
            }
            catch (Exception e2)
            {
                // When the service returned text that could not be parsed, that text is kept as
                // the inner exception's message so the raw reply can be seen along with the error.
                if (xmlSource != "") throw (new Exception(e2.Message, new Exception(xmlSource)));
                else throw (e2);
            }
            }
            catch (Exception e1)
            {
                if (xmlSource != "") throw (new Exception(e1.Message, new Exception(xmlSource)));
                else throw (e1);
            }
        }
        #endregion
    }
}
