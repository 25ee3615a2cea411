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
        string cpcode = "";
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
        public BgdDownloadHwsb(string cpcode)
        {
            this.cpcode = cpcode;
        }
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
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Parameter("documentID", "bgdhwsbdata" + bsm));
            cloudSubmit.Parameters.Add(new Parameter("sign", Server.StringToMD5Hash("SIGN_KEY_PLACEHOLDER" + "bgdhwsbdata" + bsm, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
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
                result = getBGD_Result_Cloud(bsm);
            }
            catch
            {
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
            bgdTable.TableName = "bgd";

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
            if (dataObj == DBNull.Value) return newValue;
            return dataObj;
        }

        /// <summary>
        /// 打印报关单时使用的
        /// </summary>
        /// <param name="bgd_no">报关单号</param>
        /// <returns></returns>
        public DataSet PrintDownload(string bgd_no)
        {
            #region 设置返回的DataSet数据集
            DataSet ds = new DataSet();

            #region 报关单表头
            DataTable dt0 = new DataTable("head");
            dt0.Columns.Add("cpcode", typeof(string));  //经营单位编码 
            dt0.Columns.Add("cpname", typeof(string));  //经营单位
            dt0.Columns.Add("fhcode", typeof(string));  //收发货单位编码(代码
            dt0.Columns.Add("fhname", typeof(string));  //收发货单位
            dt0.Columns.Add("sbcode", typeof(string));  //申报单位编码
            dt0.Columns.Add("sbname", typeof(string));  //申报单位
            dt0.Columns.Add("bsm", typeof(string));     //报关单表ID
            dt0.Columns.Add("prebsm", typeof(string));     //预录入编号
            dt0.Columns.Add("hxd_no", typeof(string));  //核销单号
            dt0.Columns.Add("hgdjc_no", typeof(string));    //海关统一编号
            dt0.Columns.Add("lj_date", typeof(DateTime));   //入境日期
            dt0.Columns.Add("sb_date", typeof(DateTime));  //申报日期
            dt0.Columns.Add("kacode", typeof(string));  //口岸编码
            dt0.Columns.Add("kaname", typeof(string));  //口岸名称 
            dt0.Columns.Add("yscode", typeof(string));
            dt0.Columns.Add("ysname", typeof(string));
            dt0.Columns.Add("ystoolname", typeof(string)); //进口运输工具名称 
            dt0.Columns.Add("ht_no", typeof(string));   //合同号
            dt0.Columns.Add("yd_no", typeof(string));   //运单号
            dt0.Columns.Add("cjcode", typeof(string));  //运输方式编码
            dt0.Columns.Add("cjname", typeof(string));  //运输方式
            dt0.Columns.Add("tdcode", typeof(string));  //贸易方式编码
            dt0.Columns.Add("tdname", typeof(string));  //贸易方式
            dt0.Columns.Add("zmcode", typeof(string));  
            dt0.Columns.Add("zmname", typeof(string));
            dt0.Columns.Add("jhcode", typeof(string));  //集货方式编码
            dt0.Columns.Add("jhname", typeof(string));  //集货方式
            dt0.Columns.Add("gbcode", typeof(string));  //贸易国别编码
            dt0.Columns.Add("gbname", typeof(string));  //贸易国别
            dt0.Columns.Add("gkcode", typeof(string));  
            dt0.Columns.Add("gkname", typeof(string));
            dt0.Columns.Add("hzdwdqcode", typeof(string)); //货主单位地区编码
            dt0.Columns.Add("hzdwdqname", typeof(string)); //货主单位地区 
            dt0.Columns.Add("yf_amt", typeof(string));  //运费
            dt0.Columns.Add("bf_amt", typeof(string));  //保费
            dt0.Columns.Add("zf_amt", typeof(string));  //杂费
            dt0.Columns.Add("bzcode", typeof(string));  
            dt0.Columns.Add("bzname", typeof(string));  //包装种类
            dt0.Columns.Add("number", typeof(string));  //件数
            dt0.Columns.Add("GrossWeight", typeof(string));    //毛重
            dt0.Columns.Add("NetWeight", typeof(string));      //净重
            dt0.Columns.Add("memo", typeof(string));    //备注
            dt0.Columns.Add("ContainerNumber", typeof(string));//集装箱数
        
            dt0.AcceptChanges();
            #endregion

            #region 报关单表体
            DataTable dt1 = new DataTable("body");
            dt1.Columns.Add("cmcode", typeof(string));  //海关商品代码
            dt1.Columns.Add("cmname", typeof(string));  //商品名称
            dt1.Columns.Add("cmname1", typeof(string)); //申报要素
            dt1.Columns.Add("dwcode", typeof(string));  //海关法定计量单位编码
            dt1.Columns.Add("dwname", typeof(string));  //海关法定计量单位名称
            dt1.Columns.Add("bg_qnt", typeof(string)); //申报数量
            dt1.Columns.Add("dwcode2",typeof(string));     //法定第二计量单位编码
            dt1.Columns.Add("dwname2",typeof(string));     //法定第二计量单位名称
            dt1.Columns.Add("bg_qnt2",typeof(string));    //第二申报数量
            dt1.Columns.Add("dwcode3",typeof(string));     //法定第三计量单位编码
            dt1.Columns.Add("dwname3",typeof(string));     //法定第三计量单位名称
            dt1.Columns.Add("bg_qnt3",typeof(string));    //第三申报数量    
            dt1.Columns.Add("gbcode", typeof(string));  //原产国(地区)编码
            dt1.Columns.Add("gbname", typeof(string));  //原产国(地区)
            dt1.Columns.Add("bicode", typeof(string));  //币别编码
            dt1.Columns.Add("biname", typeof(string));  //币别名称 
            dt1.Columns.Add("price", typeof(string));  //单价
            dt1.Columns.Add("yb_amt", typeof(string)); //成交总价(元)
            dt1.AcceptChanges();
            #endregion
            #endregion

            string bgdJson = GetBgdInfo(bgd_no);


            JObject mainObj = null;
            try
            {
                if (bgdJson != "") mainObj = JObject.Parse(bgdJson);
            }
            catch { }
            if (mainObj != null)
            {
                JArray containerArray = mainObj["cardList"] as JArray;

                if (mainObj["cardHeadVo"].Value<string>("tradeCo") != cpcode
                    && mainObj["cardHeadVo"].Value<string>("ownerCode") != cpcode)
                {
                    throw new Exception("该条报关单不存在！");
                }

                #region 表头数据的读取和赋值
                DataRow drHead = dt0.NewRow();
                drHead["bsm"] = mainObj["cardHeadVo"].Value<string>("entryId");
                drHead["prebsm"] = mainObj["cardHeadVo"].Value<string>("preEntryId");
                drHead["hgdjc_no"] = mainObj["cardHeadVo"].Value<string>("manualNo");
                drHead["hgdjc_no"] = SetDefaultValue(drHead["hgdjc_no"], "");

                drHead["hxd_no"] = "";     //核销单号
                drHead["lj_date"] = DateTime.ParseExact(mainObj["cardHeadVo"].Value<string>("iEDate"), "yyyyMMdd", null); //入境日期
                drHead["sb_date"] = DateTime.ParseExact(mainObj["cardHeadVo"].Value<string>("dDate"), "yyyyMMdd", null);  //申报日期
                drHead["kaname"] = mainObj["cardHeadVo"].Value<string>("iePort"); //口岸名称  
                drHead["ht_no"] = mainObj["cardHeadVo"].Value<string>("contrNo");      //合同号
                drHead["ht_no"] = SetDefaultValue(drHead["ht_no"], "");
                drHead["yd_no"] = mainObj["cardHeadVo"].Value<string>("billNo");      //运单号
                drHead["yd_no"] = SetDefaultValue(drHead["yd_no"], "");
                drHead["ysname"] = mainObj["cardHeadVo"].Value<string>("trafMode");
                drHead["ysname"] = SetDefaultValue(drHead["ysname"], "");
                drHead["ystoolname"] = mainObj["cardHeadVo"].Value<string>("trafName"); //进口运输工具名称 
                drHead["ystoolname"] = SetDefaultValue(drHead["ystoolname"], "");
                if (mainObj["cardHeadVo"].Value<string>("voyageNo") != null)
                    drHead["ystoolname"] = drHead["ystoolname"] + "/" + mainObj["cardHeadVo"].Value<string>("voyageNo"); //进口运输工具名称 
                drHead["jhname"] = mainObj["cardHeadVo"].Value<string>("payWay"); //集货方式
                drHead["jhname"] = SetDefaultValue(drHead["jhname"], "");
                drHead["cpcode"] = mainObj["cardHeadVo"].Value<string>("tradeCo"); //经营单位编码 
                drHead["cpname"] = mainObj["cardHeadVo"].Value<string>("tradeName"); //经营单位
                drHead["fhcode"] = mainObj["cardHeadVo"].Value<string>("ownerCode"); //收发货单位编码(代码
                drHead["fhname"] = mainObj["cardHeadVo"].Value<string>("ownerName"); //收发货单位
                drHead["sbcode"] = mainObj["cardHeadVo"].Value<string>("agentCode"); //申报单位编码
                drHead["sbname"] = mainObj["cardHeadVo"].Value<string>("agentName"); //申报单位

                drHead["hzdwdqname"] = mainObj["cardHeadVo"].Value<string>("districtCode"); //货主单位地区编码
                drHead["gbname"] = mainObj["cardHeadVo"].Value<string>("tradeCountry");     //贸易国别编码
                drHead["tdname"] = mainObj["cardHeadVo"].Value<string>("tradeMode");     //贸易方式编码
                drHead["gkname"] =  mainObj["cardHeadVo"].Value<string>("destinatePort");
                drHead["cjname"] = mainObj["cardHeadVo"].Value<string>("transMode");     //运输方式编码

                drHead["yf_amt"] = mainObj["cardHeadVo"].Value<string>("feeRate"); //运费
                drHead["yf_amt"] = SetDefaultValue(drHead["yf_amt"], "/0/");
                drHead["bf_amt"] = mainObj["cardHeadVo"].Value<string>("insurRate"); //保费
                drHead["bf_amt"] = SetDefaultValue(drHead["bf_amt"], "/0/");
                drHead["zf_amt"] = mainObj["cardHeadVo"].Value<string>("otherRate"); //杂费
                drHead["zf_amt"] = SetDefaultValue(drHead["zf_amt"], "/0/");
                drHead["bzname"] = mainObj["cardHeadVo"].Value<string>("wrapType"); //包装种类
                drHead["bzname"] = SetDefaultValue(drHead["bzname"], "");
                drHead["number"] = mainObj["cardHeadVo"].Value<string>("packNo");
                drHead["number"] = SetDefaultValue(drHead["number"], "");
                drHead["GrossWeight"] = mainObj["cardHeadVo"].Value<string>("grossWt");
                drHead["GrossWeight"] = SetDefaultValue(drHead["GrossWeight"], "");
                drHead["NetWeight"] = mainObj["cardHeadVo"].Value<string>("netWt");
                drHead["NetWeight"] = SetDefaultValue(drHead["NetWeight"], "");
                drHead["memo"] = mainObj["cardHeadVo"].Value<string>("noteS");
                drHead["memo"] = SetDefaultValue(drHead["memo"], "");
                drHead["ContainerNumber"] = mainObj["cardHeadVo"].Value<string>("contaId");
                drHead["ContainerNumber"] = SetDefaultValue(drHead["ContainerNumber"], "");

                dt0.Rows.Add(drHead);
                #endregion
                for (int i = 0; i < containerArray.Count; i++)
                {
                    #region 表体数据读取和赋值
                    DataRow newRow = dt1.NewRow();
                    newRow["cmcode"] = containerArray[i].Value<string>("codeT");
                    newRow["cmname"] = containerArray[i].Value<string>("gName");
                    newRow["cmname1"] = containerArray[i].Value<string>("gModel");
                    newRow["cmname1"] = SetDefaultValue(newRow["cmname1"], "");

                    newRow["bg_qnt"] = containerArray[i].Value<string>("gQty");
                    newRow["bg_qnt"] = SetDefaultValue(newRow["bg_qnt"], "");

                    newRow["dwname"] = containerArray[i].Value<string>("gUnit");
                    newRow["dwname"] = SetDefaultValue(newRow["dwname"], "");

                    newRow["bg_qnt2"] = containerArray[i].Value<string>("qty1");
                    newRow["bg_qnt2"] = SetDefaultValue(newRow["bg_qnt2"], "");

                    newRow["dwname2"] = containerArray[i].Value<string>("unit1");
                    newRow["dwname2"] = SetDefaultValue(newRow["dwname2"], "");

                    newRow["bg_qnt3"] = containerArray[i].Value<string>("qty2");
                    newRow["bg_qnt3"] = SetDefaultValue(newRow["bg_qnt3"], "");

                    newRow["dwname3"] = containerArray[i].Value<string>("unit2");
                    newRow["dwname3"] = SetDefaultValue(newRow["dwname3"], "");

                    newRow["gbname"] = containerArray[i].Value<string>("originCountry");
                    newRow["biname"] = containerArray[i].Value<string>("tradeCurr");
                    newRow["yb_amt"] = containerArray[i].Value<string>("declTotal");       //成交总价
                    if ((string)(newRow["bg_qnt"]) != "")
                        newRow["price"] = (Convert.ToDouble(newRow["yb_amt"]) / Convert.ToDouble(newRow["bg_qnt"])).ToString("0.####");
                    else
                        newRow["price"] = "";


                    dt1.Rows.Add(newRow);
                    #endregion
                }
                dt0.AcceptChanges();
                dt1.AcceptChanges();

            }
            ds.Tables.Add(dt0);
            ds.Tables.Add(dt1);
            ds.AcceptChanges();
            return ds;
        }
        #endregion
        /// <summary>
        /// 下载报关单的PDF格式文档
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <returns></returns>
        public Stream DownloadPDF(string bgd_no)
        {
            Stream pdfStream;
            try
            {
                pdfStream = DownloadCloudPDF(bgd_no);
            }
            catch
            {
                if (singleWindowTssb == null) pdfStream = null;
                else pdfStream = singleWindowTssb.DownloadDeclarationPdf(bgd_no);
            }
            return pdfStream;
        }
        /// <summary>
        /// 下载报关单内容
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <param name="fobJsMode">调整算法</param>
        /// <returns></returns>
        public DataTable Download(string bgd_no,string fobJsMode)
        {
            string noJsonStr = "";
            try
            {
                #region setting dt0Format
                DataTable dt0Format;

                dt0Format = CreateBgdTable();
                #endregion
                string bgdJson = GetBgdInfo(bgd_no);
                JObject mainObj = null;
                try
                {
                    if (bgdJson != "") mainObj = JObject.Parse(bgdJson);
                }
                catch { noJsonStr = bgdJson; }
                #region 生成报关单提要数据集
                if (mainObj != null)
                {
                    Server server = new Server(cpcode);
                    string dateStr = "";
                    if (mainObj["iEDate"] != null)
                        dateStr = DateTime.ParseExact(mainObj["iEDate"].Value<string>(), "yyyyMMdd", null).ToString("yyyyMM");
                    else
                        dateStr = DateTime.ParseExact(mainObj["declDate"].Value<string>(), "yyyy-MM-dd", null).ToString("yyyyMM");
                    string BicodeStr = "";
                    JArray containerArray = JArray.Parse(mainObj["decMergeListVo"].Value<string>());
                    if (mainObj["cnsnTradeCode"].Value<string>() != cpcode && mainObj["ownerCode"].Value<string>() != cpcode)
                    {
                        throw new Exception("该条报关单不存在！");
                    }
                    #region 计算保险费、运费
                    // 计算合计
                    double totalTotal = 0d;
                    double yft = 0d;
                    double bft = 0d;

                    for (int i = 0; i < containerArray.Count; i++)
                    {
                        BicodeStr = containerArray[i].Value<string>("tradeCurrName");

                        totalTotal += Convert.ToDouble(containerArray[i].Value<string>("declTotal"));
                    }
                    double dnumberTotal = totalTotal;
                    if (mainObj["transModeName"].Value<string>() != "FOB")           //成交方式
                    {
                        #region 计算保费
                        if (mainObj["insurRate"] != null && Convert.ToDouble(mainObj["insurRate"].Value<string>()) > 0d)
                        {
                            switch (mainObj["insurMark"].Value<string>())
                            {
                                case "1":
                                    bft = totalTotal * Convert.ToDouble(mainObj["insurRate"].Value<string>()) / 100d;
                                    break;
                                case "3":
                                    string BicodeStr1 = mainObj["insurCurrName"].Value<string>();
                                    bft = Convert.ToDouble(mainObj["insurRate"].Value<string>());
                                    if (BicodeStr1 != BicodeStr)
                                    {
                                        double hlfrom = server.Gethl(server.Getbicode(BicodeStr1), dateStr);
                                        double hlto = server.Gethl(server.Getbicode(BicodeStr), dateStr);
                                        if (hlfrom == 0d || hlto == 0d)
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        bft = Server.Round(bft * hlfrom / hlto, 2);
                                    }
                                    break;
                            }
                        }
                        bft = Server.Round(bft, 2);
                        if (mainObj["transModeName"].Value<string>() == "EXW") totalTotal = totalTotal + bft; else totalTotal = totalTotal - bft;
                        #endregion

                        #region 计算运费
                        if (mainObj["feeRate"] != null && Convert.ToDouble(mainObj["feeRate"].Value<string>()) > 0d)
                        {
                            switch (mainObj["feeMark"].Value<string>())
                            {
                                case "1":
                                    yft = totalTotal * Convert.ToDouble(mainObj["feeRate"].Value<string>()) / 100d;
                                    break;
                                case "3":
                                    string yfrBicodeStr = mainObj["feeCurrName"].Value<string>();
                                    yft = Convert.ToDouble(mainObj["feeRate"].Value<string>());
                                    if (yfrBicodeStr != BicodeStr)
                                    {
                                        double hlfrom = server.Gethl(server.Getbicode(yfrBicodeStr), dateStr);
                                        double hlto = server.Gethl(server.Getbicode(BicodeStr), dateStr);
                                        if (hlfrom == 0d || hlto == 0d)
                                            throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        yft = Server.Round(yft * hlfrom / hlto, 2);
                                    }
                                    break;
                            }
                        }
                        yft = Server.Round(yft, 2); if (mainObj["transModeName"].Value<string>() == "EXW") totalTotal = totalTotal + yft; else totalTotal = totalTotal - yft;
                        #endregion
                    }
                    #endregion


                    #region 表体数据读取和赋值
                    DataRow newRow;
                    double yb_amt = 0d;

                    for (int i = 0; i < containerArray.Count; i++)
                    {
                        newRow = dt0Format.NewRow();
                        newRow["cpcode"] = mainObj["cnsnTradeCode"].Value<string>();
                        newRow["tradeCode"] = mainObj["cnsnTradeCode"].Value<string>();
                        newRow["ownerCode"] = mainObj["ownerCode"].Value<string>();
                        newRow["bsm"] = mainObj["entryId"].Value<string>();
                        if(mainObj["manualNo"]!=null)newRow["hgdjc_no"] = mainObj["manualNo"].Value<string>();
                        newRow["hgdjc_no"] = SetDefaultValue(newRow["hgdjc_no"], "");
                        //申报编号
                        newRow["bgd_no"] = mainObj["entryId"].Value<string>().Substring(mainObj["entryId"].Value<string>().Length - 9, 9) + (i + 1).ToString("000");
                        newRow["hxd_no"] = "";     //核销单号
                        if (mainObj["iEDate"] != null)
                            newRow["lj_date"] = DateTime.ParseExact(mainObj["iEDate"].Value<string>(), "yyyyMMdd", null); //入境日期
                        else 
                            newRow["lj_date"] = DateTime.ParseExact(mainObj["declDate"].Value<string>(), "yyyy-MM-dd", null); //入境日期
                        newRow["kacode"] = mainObj["iEPort"].Value<string>(); //口岸编码
                        newRow["kacode"] = SetDefaultValue(newRow["kacode"], "");
                        newRow["ht_no"] = mainObj["contrNo"].Value<string>();      //合同号
                        newRow["ht_no"] = SetDefaultValue(newRow["ht_no"], "");
                        newRow["yd_no"] = mainObj["billNo"].Value<string>();      //运单号
                        newRow["yd_no"] = SetDefaultValue(newRow["yd_no"], "");

                        newRow["consignee"] = mainObj["consigneeEname"].Value<string>();
                        newRow["consignee"] = SetDefaultValue(newRow["consignee"], "");
                        newRow["gbname"] = mainObj["cusTradeCountryName"].Value<string>();     //贸易国别
                        newRow["hzdwdqdm"] = mainObj["districtCode"].Value<string>(); //货主单位地区编码
                        newRow["tdcode"] =  mainObj["tradeModeCode"].Value<string>();     //贸易方式
                        newRow["cjcode"] = mainObj["transMode"].Value<string>();     //运输方式

                        newRow["cmcode"] = containerArray[i].Value<string>("codeTs");
                        newRow["hgcmname"] = containerArray[i].Value<string>("gName");

                        newRow["bg_qnt"] = Convert.ToDouble(containerArray[i].Value<string>("gQty"));
                        newRow["bg_qnt"] = SetDefaultValue(newRow["bg_qnt"], 0);

                        newRow["dwname"] = containerArray[i].Value<string>("gUnitName");
                        newRow["dwname"] = SetDefaultValue(newRow["dwname"], "");

                        newRow["bg_qnt2"] = Convert.ToDouble(containerArray[i].Value<string>("qty1"));
                        newRow["bg_qnt2"] = SetDefaultValue(newRow["bg_qnt2"], 0);

                        newRow["dwname2"] = containerArray[i].Value<string>("unit1Name");
                        newRow["dwname2"] = SetDefaultValue(newRow["dwname2"], "");

                        newRow["bg_qnt3"] = Convert.ToDouble(containerArray[i].Value<string>("qty2"));
                        newRow["bg_qnt3"] = SetDefaultValue(newRow["bg_qnt3"], 0);

                        newRow["dwname3"] = containerArray[i].Value<string>("unit2Name");
                        newRow["dwname3"] = SetDefaultValue(newRow["dwname3"], "");

                        newRow["biname"] = containerArray[i].Value<string>("tradeCurrName");
                        newRow["yf_amt"] = yft;
                        newRow["yf_amt"] = SetDefaultValue(newRow["yf_amt"], 0);
                        newRow["bf_amt"] = bft;
                        newRow["bf_amt"] = SetDefaultValue(newRow["bf_amt"], 0);
                        newRow["yb_amt"] = Server.Round(Convert.ToDouble(containerArray[i].Value<string>("declTotal").Trim()) * totalTotal / dnumberTotal, 2);

                        yb_amt += Convert.ToDouble(newRow["yb_amt"]);
                        dt0Format.Rows.Add(newRow);
                    }
                    #endregion

                    if (fobJsMode == "1")
                    {
                        #region setting yb_amt
                        int j = 0;
                        for (int i = 0; i < dt0Format.Rows.Count; i++)
                        {
                            if (Convert.ToDouble(dt0Format.Rows[i]["yb_amt"]) > Convert.ToDouble(dt0Format.Rows[j]["yb_amt"])) j = i;
                        }
                        dt0Format.Rows[j]["yb_amt"] = Convert.ToDouble(dt0Format.Rows[j]["yb_amt"]) + Server.Round(totalTotal, 2) - Server.Round(yb_amt, 2);
                        #endregion
                    }
                    //取得美元报总价
                    for (int i = 0; i < dt0Format.Rows.Count; i++)
                    {
                        if(BicodeStr=="美元"){
                            dt0Format.Rows[i]["usd_amt"] = dt0Format.Rows[i]["yb_amt"];
                        }
                        else
                        {
                            dt0Format.Rows[i]["usd_amt"] = Server.Round(Convert.ToDouble(dt0Format.Rows[i]["yb_amt"]) * server.Gethl(server.Getbicode(BicodeStr), dateStr) / server.Gethl("502", dateStr), 2);
                        }
                    }
                    return dt0Format;
                }
                #endregion
                try
                {
                    DeclarationDownloader bgdDownloadCsxt = new DeclarationDownloader(cpcode);
                    return bgdDownloadCsxt.Download(bgd_no, fobJsMode);
                }
                catch (Exception ee)
                {
                    if (noJsonStr != "") throw new Exception(ee.Message, new Exception(noJsonStr));
                    throw ee;
                }
            }
            catch (Exception e)
            {
                try
                {
                    DeclarationDownloader bgdDownloadCsxt = new DeclarationDownloader(cpcode);
                    return bgdDownloadCsxt.Download(bgd_no, fobJsMode);
                }
                catch(Exception ee)
                {
                    if (noJsonStr != "") throw new Exception(ee.Message, new Exception(noJsonStr));
                    else throw new Exception(ee.Message, e);
                }
            }
        }
    }
}
