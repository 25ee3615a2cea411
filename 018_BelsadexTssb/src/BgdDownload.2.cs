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
        private String cpcode = "";
        private ChinaPortService chinaPortService = null;

        private String cloudURL = "HTTP://cloud-service.example:8558/TaxAssistantService/";
        private WebSubmit cloudSubmit = new WebSubmit();
        private CookieContainer cloudCookieContainer = new CookieContainer();

        public BgdDownload(String cpcode)
        {
            this.cpcode = cpcode;
        }

        public BgdDownload(String cpcode, ChinaPortService chinaPortService)
            : this(cpcode)
        {
            this.chinaPortService = chinaPortService;
        }

        //获取Json格式的报关单信息
        private String GetCloudBgdInfo(String bgd_no)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", cpcode));
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("documentID", "bgddata" + bgd_no));
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("sign", Server.StringToMD5Hash("YOUR_SIGN_KEY" + "bgddata" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;

            return cloudSubmit.Submit();
        }

        //获取Json格式的商品信息
        private String GetCloudBgdHwsbInfo(String bsm)
        {
            cloudSubmit.ActionPageString = cloudURL + "download.aspx";
            cloudSubmit.Parameters.Clear();
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("cpcode", cpcode));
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
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("documentID", "bgdpdf" + bgd_no));
            cloudSubmit.Parameters.Add(new Belsadex.Common.Parameter("sign", Server.StringToMD5Hash("YOUR_SIGN_KEY" + "bgdpdf" + bgd_no, 0)));
            cloudSubmit.Method = "POST";
            cloudSubmit.AllowAutoRedirect = false;
            cloudSubmit.CookieContainer = cloudCookieContainer;
            cloudSubmit.ContentType = "application/x-www-form-urlencoded";
            cloudSubmit.Encoding = Encoding.UTF8;

            return cloudSubmit.ReadStreamSubmit();
        }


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



        //创建报关单的默认表结构
        private static DataTable CreateBgdTable()
        {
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

            bgdTable.TableName = "bgd";
            bgdTable.AcceptChanges();
            return bgdTable;
        }


        private Object SetDefaultValue(Object dataObj, Object newValue)
        {
            if (dataObj == DBNull.Value) return newValue;
            return dataObj;
        }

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
                    if ((String)(printBodyRow["bg_qnt"]) != "")
                        printBodyRow["price"] = (Convert.ToDouble(printBodyRow["yb_amt"]) / Convert.ToDouble(printBodyRow["bg_qnt"])).ToString("0.####");
                    else
                        printBodyRow["price"] = "";

                    printBodyTable.Rows.Add(printBodyRow);
                }

                printHeadTable.AcceptChanges();
                printBodyTable.AcceptChanges();
            }


            printBgdDataset.Tables.Add(printHeadTable);
            printBgdDataset.Tables.Add(printBodyTable);

            printBgdDataset.AcceptChanges();
            return printBgdDataset;
        }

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




        public DataTable Download(String bgd_no, String fobJsMode)
        {
            String bgdDataStr = "";

            try
            {
                //结果表
                DataTable bgdTable = CreateBgdTable();

                //获取报关单数据

                String bgdData = GetBgdInfo(bgd_no);
                JObject bgdJson = null;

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
                        curr = cgoodObjects[mxqr].Value<String>("tradeCurr");
                        goodSumTradeTotal = goodSumTradeTotal + Convert.ToDouble(cgoodObjects[mxqr].Value<String>("declTotal"));
                    }

                    FOBTotal = goodSumTradeTotal;

                    if (bgdJson["cardHeadVo"].Value<String>("transMode") != "FOB")
                    {
                        if (Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate")) > 0)
                        {
                            switch (bgdJson["cardHeadVo"].Value<String>("insurMark"))
                            {
                                case "率":
                                    insurTotal = FOBTotal * Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate")) / 100;
                                    break;
                                case "总价":
                                    String insurCurr = bgdJson["cardHeadVo"].Value<String>("insurCurr");
                                    insurTotal = Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("insurRate"));
                                    if (insurCurr != curr)
                                    {
                                        Double insurhl = myServer.Gethl(myServer.Getbicode(insurCurr), entryYMD);
                                        Double goodhl = myServer.Gethl(myServer.Getbicode(curr), entryYMD);
                                        if (insurhl == 0 || goodhl == 0)
                                        {
                                            throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                        }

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
                                    feeTotal = FOBTotal * Convert.ToDouble(bgdJson["cardHeadVo"].Value<String>("feeRate")) / 100;
                                    break;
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

                        bgdRow["yf_amt"] = feeTotal;
                        bgdRow["yf_amt"] = SetDefaultValue(bgdRow["yf_amt"], 0);
                        bgdRow["bf_amt"] = insurTotal;
                        bgdRow["bf_amt"] = SetDefaultValue(bgdRow["bf_amt"], 0);
                        bgdRow["yb_amt"] = Server.Round(Convert.ToDouble(cgoodObjects[mxqr].Value<String>("declTotal").Trim()) * FOBTotal / goodSumTradeTotal, 2);
                        bgdRow["usd_amt"] = Server.Round(Convert.ToDouble(cgoodObjects[mxqr].Value<String>("usdPrice").Trim()), 2);

                        newSum = newSum + Convert.ToDouble(bgdRow["yb_amt"]);
                        bgdTable.Rows.Add(bgdRow);
                    }


                    if (fobJsMode == "1")
                    {
                        int tmp = 0;
                        for (mxqr = 0; mxqr < bgdTable.Rows.Count; mxqr++)
                        {
                            if (Convert.ToDouble(bgdTable.Rows[mxqr]["yb_amt"]) > Convert.ToDouble(bgdTable.Rows[tmp]["yb_amt"]))
                                tmp = mxqr;
                        }

                        bgdTable.Rows[tmp]["yb_amt"] = Convert.ToDouble(bgdTable.Rows[tmp]["yb_amt"]) + Server.Round(FOBTotal, 2) - Server.Round(newSum, 2);
                    }

                    return bgdTable;
                }


                try
                {
                    DeclarationDownloader declarationDownloader = new DeclarationDownloader(cpcode);
                    return declarationDownloader.Download(bgd_no, fobJsMode);
                }
                catch (Exception ex)
                {
                    if (bgdDataStr != "")
                        throw new Exception(ex.Message, new Exception(bgdDataStr));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    DeclarationDownloader declarationDownloader = new DeclarationDownloader(cpcode);
                    return declarationDownloader.Download(bgd_no, fobJsMode);
                }
                catch (Exception ex1)
                {
                    if (bgdDataStr != "")
                        throw new Exception(ex1.Message, new Exception(bgdDataStr));

                    throw new Exception(ex1.Message, ex);
                }
            }
        }
    }
}
