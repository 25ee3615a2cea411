/*
 * Converts export declaration line items from an XML message, three Excel sheet layouts and an
 * already loaded DataTable into rows of the single table layout built by CreateBgdTable. Every
 * public method creates a Server for the company code given to the constructor and uses it to turn
 * names into codes; the XML path and two of the Excel paths also use it for exchange rates looked
 * up by currency and yyyyMM month. Those three paths group item lines by the first 18 characters
 * of bsm and total each declaration's amount. They deduct insurance and freight from that total
 * (the XML path adds them for EXW) and share the net out over the lines in proportion to each
 * line's own amount. When fobJsMode is "1", they also move the rounding remainder onto the largest
 * line. The only state kept between calls is cpcode, so the methods can be called in any order,
 * and each one throws when it ends up with no rows.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Belsadex.Common;
using System.Xml;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 报关单导入接口
    /// </summary>
    public class BgdImport
    {
        /// <summary>
        /// Company code written into the cpcode column by every method except
        /// ImportElectronicTaxDlzm, which takes it from each row. It is passed to each Server
        /// instance, and ImportTaxExcel also uses it to keep only the sheet rows whose own company
        /// code matches.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="cpcode">操作企业代码</param>
        public BgdImport(string cpcode)
        {
            this.cpcode = cpcode;
        }
        /// <summary>
        /// 创建报关单格式
        /// </summary>
        /// <returns></returns>
        private DataTable CreateBgdTable()
        {
            // Every import method starts from this layout, so a column added here appears in all
            // results, and a renamed column breaks each method that assigns it by name. Assigning
            // into the double and DateTime columns converts the value to that type, and a value
            // that cannot be converted throws.
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string)); //海关代码
            table.Columns.Add("bsm", typeof(string));  //报关单预录入号
            table.Columns.Add("bgd_no", typeof(string));    //报关单号
            table.Columns.Add("hxd_no", typeof(string));       //核销单号
            table.Columns.Add("hgdjc_no", typeof(string)); //备案号
            table.Columns.Add("lj_date", typeof(DateTime));   //离境日期
            table.Columns.Add("jz_date", typeof(DateTime));   //结至日期                       
            table.Columns.Add("kacode", typeof(string)); //口岸
            table.Columns.Add("kaname", typeof(string)); //口岸
            table.Columns.Add("ht_no", typeof(string));   //合同号
            table.Columns.Add("yd_no", typeof(string));   //运单号
            table.Columns.Add("consignee", typeof(string)); //收货方
            table.Columns.Add("gbcode", typeof(string));  //目的国
            table.Columns.Add("gbname", typeof(string));  //目的国
            table.Columns.Add("hzdwdqdm", typeof(string));  //境内货源地
            table.Columns.Add("hzdwdqname", typeof(string));  //境内货源地
            table.Columns.Add("tdcode", typeof(string)); //贸易方式
            table.Columns.Add("tdname", typeof(string)); //贸易方式
            table.Columns.Add("cjcode", typeof(string)); //成交方式
            table.Columns.Add("cjname", typeof(string)); //成交方式
            table.Columns.Add("yscode", typeof(string)); //运输方式
            table.Columns.Add("ysname", typeof(string)); //运输方式
            table.Columns.Add("cmcode", typeof(string)); //海关商品编码
            table.Columns.Add("hgcmname", typeof(string));  //海关商品名称
            table.Columns.Add("dwcode", typeof(string));  //报关计量单位
            table.Columns.Add("dwname", typeof(string));  //报关计量单位
            table.Columns.Add("bg_qnt", typeof(double));  //商品数量
            table.Columns.Add("dwcode2", typeof(string));  //法定单位
            table.Columns.Add("dwname2", typeof(string));  //法定单位
            table.Columns.Add("bg_qnt2", typeof(double));  //法定数量
            table.Columns.Add("dwcode3", typeof(string));  //第二单位
            table.Columns.Add("dwname3", typeof(string));  //第二单位
            table.Columns.Add("bg_qnt3", typeof(double));  //第二数量
            table.Columns.Add("bicode", typeof(string));   //成交币制
            table.Columns.Add("biname", typeof(string));   //成交币种
            table.Columns.Add("yf_amt", typeof(double));   //运费
            table.Columns.Add("bf_amt", typeof(double));   //保费
            table.Columns.Add("yb_amt", typeof(double));   //成交价
            table.Columns.Add("usd_amt", typeof(double));  //美元价
            table.TableName = "bgddata"; //表名用于区别是以提取已审核的实际出口数据
            table.AcceptChanges();
            return table;
        }
        /// <summary>
        /// 设置默认值
        /// </summary>
        /// <param name="dataObj"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            // Only DBNull is replaced; null, an empty string or zero pass through unchanged. For
            // example, an empty Excel cell read as DBNull becomes "", while a cell holding text
            // keeps it.
            if (dataObj == DBNull.Value)
                return newValue;
            else
                return dataObj;
        }
        /// <summary>
        /// XML导入接口
        /// </summary>
        /// <param name="xmlOrFileName">XML或文件名</param>
        /// <param name="fobJsMode">CIF按FOB结算方式0正则1倒</param>
        /// <returns></returns>
        public DataTable ImportXML(string xmlOrFileName, string fobJsMode)
        {
            // One Server serves the whole call, for currency code lookups and monthly rates across
            // every declaration in the message.
            Server server = new Server(cpcode);
            DataTable dtNew = CreateBgdTable();
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external resources named by the document, such as a DTD, are
            // not fetched while it loads.
            doc.XmlResolver = null;
            // The argument is first parsed as XML text; if that throws, it is treated as a file
            // path. Malformed XML text therefore surfaces as the error from Load (for example,
            // file not found) rather than the parse error.
            try
            {
                doc.LoadXml(xmlOrFileName);
            }
            catch
            {
                doc.Load(xmlOrFileName);
            }
            // The root element must be named RtxMessage, or xn_Root is null and the loop throws.
            // Each child is one declaration holding a DecHead element and a DecLists element with
            // one child per item line.
            XmlNode xn_Root = doc["RtxMessage"];
            foreach (XmlNode xn in xn_Root.ChildNodes)
            {
                string bzCode = "";
                XmlNode xn_DecHead = xn["DecHead"];
                XmlNode xn_DecLists = xn["DecLists"];
                // The first six characters of the yyyyMMdd departure date give the yyyyMM month
                // that every rate lookup for this declaration uses.
                string bhl_yjrq = xn_DecHead["lj_date"].InnerText.Substring(0, 6);
                // zyb keeps the gross total of the item amounts, zcjzj becomes the net after fees,
                // and zbf and zyf hold the insurance and freight in the transaction currency. They
                // are reset for each declaration.
                double zcjzj = 0, zyf = 0, zbf = 0, zyb = 0;
                //统计成交价
                foreach (XmlNode xn_Item in xn_DecLists.ChildNodes)
                {
                    // bzCode ends up holding the last item's currency, and that single code is
                    // used for all fee and USD conversions of the declaration.
                    bzCode = xn_Item["Yb_bz"].InnerText;
                    zcjzj += Convert.ToDouble(xn_Item["yb_amt"].InnerText);
                }
                //离岸价
                zyb = zcjzj;

                // Code "7" is rewritten inside the XML node itself, so the later EXW checks and
                // the cjname column both see "EXW".
                if (xn_DecHead["cj_type"].InnerText == "7") xn_DecHead["cj_type"].InnerText = "EXW";

                // Only non-FOB terms are adjusted. For EXW the fees are added to the total; for
                // every other term they are subtracted.
                if (xn_DecHead["cj_type"].InnerText != "FOB")
                {
                    //转换费用
                    if (Convert.ToDouble(xn_DecHead["bf"].InnerText) > 0)
                    {
                        switch (xn_DecHead["Bf_type"].InnerText)
                        {
                            case "1":
                                // Mode "1" treats bf as a rate scaled by one million over the
                                // gross. For example, gross 10000 and bf 3000 give 10000 * 3000 /
                                // 1000 / 1000 = 30.
                                zbf = zyb * Convert.ToDouble(xn_DecHead["bf"].InnerText) / 1000 / 1000;
                                break;
                            // Mode "3" treats bf as a fixed amount in its own currency. Any other
                            // mode leaves zbf at 0, so no insurance is applied.
                            case "3":
                                string bf_Bz = xn_DecHead["Bf_bz"].InnerText;
                                zbf = Convert.ToDouble(xn_DecHead["bf"].InnerText);
                                if (bf_Bz != bzCode)
                                {
                                    // Both currencies go through Getbicode before Gethl. A zero
                                    // rate from either lookup stops the whole import with an
                                    // exception rather than converting with a missing rate. For
                                    // example, 100 at rate 7 into a currency at rate 1 gives 100 *
                                    // 7 / 1 = 700.
                                    double hl1 = server.Gethl(server.Getbicode(bf_Bz), bhl_yjrq);
                                    double hl2 = server.Gethl(server.Getbicode(bzCode), bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zbf = Server.Round(zbf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    // The insurance is rounded to 2 decimals before it changes the total, so the
                    // amount stored in bf_amt is exactly the amount applied.
                    zbf = Server.Round(zbf, 2);
                    if (xn_DecHead["cj_type"].InnerText == "EXW")
                        zcjzj += zbf;
                    else
                        zcjzj -= zbf;
                    //转换运费
                    if (Convert.ToDouble(xn_DecHead["yf"].InnerText) > 0)
                    {
                        // Freight is computed after insurance has already adjusted zcjzj, so rate
                        // mode "1" here applies to the post-insurance total, not to the gross.
                        // Mode "2" leaves zyf at 0.
                        switch (xn_DecHead["yf_type"].InnerText)
                        {
                            case "1":
                                zyf = zcjzj * Convert.ToDouble(xn_DecHead["yf"].InnerText) / 1000 / 1000;
                                break;
                            case "2":
                                break;
                            case "3":
                                string yf_Bz = xn_DecHead["Yf_bz"].InnerText;
                                zyf = Convert.ToDouble(xn_DecHead["yf"].InnerText);
                                if (yf_Bz != bzCode)
                                {
                                    double hl1 = server.Gethl(server.Getbicode(yf_Bz), bhl_yjrq);
                                    double hl2 = server.Gethl(server.Getbicode(bzCode), bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zyf = Server.Round(zyf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    // The freight is rounded to 2 decimals before it is applied, so yf_amt matches
                    // the deduction exactly.
                    zyf = Server.Round(zyf, 2);
                    if (xn_DecHead["cj_type"].InnerText == "EXW")
                        zcjzj += zyf;
                    else
                        zcjzj -= zyf;
                }
                // consigneeName is never changed from empty, so every row's consignee is "".
                string consigneeName = "";
                // tmpZje totals the rounded line amounts, and drybMax tracks the line with the
                // largest amount, so that mode "1" can correct the total afterwards.
                double tmpZje = 0;
                DataRow drybMax = null;
                for (int i = 0; i < xn_DecLists.ChildNodes.Count; i++)
                {
                    XmlNode xn_Item = xn_DecLists.ChildNodes[i];
                    DataRow newDr = dtNew.NewRow();
                    newDr["cpcode"] = cpcode;
                    // bsm keeps the full declaration number, which the USD step below matches on
                    // its first 18 characters.
                    newDr["bsm"] = xn_DecHead["bgd_no"].InnerText;
                    newDr["hgdjc_no"] = xn_DecHead["hgdjc_no"].InnerText;
                    // The item number is characters 9 to 17 of the declaration number followed by
                    // the 1-based position of the item, padded to three digits; the third item
                    // ends in "003". A declaration number shorter than 18 characters makes
                    // Substring throw.
                    newDr["bgd_no"] = xn_DecHead["bgd_no"].InnerText.Substring(9, 9) + (i + 1).ToString("000");
                    newDr["hxd_no"] = "";
                    // A date that is not exactly yyyyMMdd throws a FormatException. The null
                    // provider means the current culture is used.
                    newDr["lj_date"] = DateTime.ParseExact(xn_DecHead["lj_date"].InnerText, "yyyyMMdd", null);
                    newDr["kacode"] = "";
                    newDr["ht_no"] = xn_DecHead["ht_no"].InnerText;
                    newDr["yd_no"] = "";
                    newDr["consignee"] = consigneeName;
                    newDr["gbcode"] = "";
                    newDr["hzdwdqdm"] = "";
                    newDr["tdcode"] = xn_DecHead["my_type"].InnerText;
                    newDr["cjname"] = xn_DecHead["cj_type"].InnerText;
                    newDr["cmcode"] = xn_Item["cmcode"].InnerText;
                    newDr["hgcmname"] = xn_Item["cm_name"].InnerText;
                    newDr["dwcode"] = xn_Item["Cj_unit"].InnerText;
                    // When the unit is empty the quantity is stored as 0 without being parsed, so
                    // an empty or missing quantity text is accepted there. The same rule applies
                    // to the second and third unit pairs below.
                    if (xn_Item["Cj_unit"].InnerText == "")
                        newDr["bg_qnt"] = 0;
                    else
                        newDr["bg_qnt"] = Convert.ToDouble(xn_Item["Cj_qnt"].InnerText);
                    newDr["dwcode2"] = xn_Item["Fd_unit"].InnerText;
                    if (xn_Item["Fd_unit"].InnerText == "")
                        newDr["bg_qnt2"] = 0;
                    else
                        newDr["bg_qnt2"] = Convert.ToDouble(xn_Item["Fd_qnt"].InnerText);
                    newDr["dwcode3"] = xn_Item["No2_Fd_unit"].InnerText;
                    if (xn_Item["No2_Fd_unit"].InnerText == "")
                        newDr["bg_qnt3"] = 0;
                    else
                        newDr["bg_qnt3"] = Convert.ToDouble(xn_Item["No2_Fd_qnt"].InnerText);
                    newDr["biname"] = xn_Item["Yb_bz"].InnerText;
                    newDr["yf_amt"] = zyf;    //运费
                    newDr["bf_amt"] = zbf;    //保费
                    // Each line gets its share of the net, in proportion to its own amount over
                    // the gross. For example, lines of 600 and 400 with gross 1000 and net 950
                    // become 570.00 and 380.00. A gross of 0 leaves no usable share.
                    newDr["yb_amt"] = Server.Round(Convert.ToDouble(xn_Item["yb_amt"].InnerText) * zcjzj / zyb, 2);
                    tmpZje += Convert.ToDouble(newDr["yb_amt"]);
                    // Only a strictly larger amount replaces the current maximum, so on a tie the
                    // earliest line keeps the rounding remainder.
                    if (drybMax == null) drybMax = newDr;
                    else
                    {
                        if (Convert.ToDouble(newDr["yb_amt"]) > Convert.ToDouble(drybMax["yb_amt"])) drybMax = newDr;
                    }
                    dtNew.Rows.Add(newDr);
                }
                // Mode "1" moves the gap between the rounded net and the sum of the rounded lines
                // onto the largest line, so the lines add up exactly. For example, three lines of
                // 100 with net 299.99 each round to 100.00, and the first line becomes 99.99.
                if (fobJsMode == "1")
                {
                    drybMax["yb_amt"] = Convert.ToDouble(drybMax["yb_amt"]) + Server.Round(zcjzj, 2) - Server.Round(tmpZje, 2);
                }
                // dtNew collects the rows of every declaration processed so far, so this filter
                // (substring is 1-based in DataTable expressions) picks out only the current
                // declaration's lines. It runs after the remainder adjustment, so the USD value
                // reflects the final amount.
                foreach (DataRow drtmp in dtNew.Select("substring(bsm,1,18)='" + xn_DecHead["bgd_no"].InnerText + "'"))
                {
                    if (bzCode == "USD")
                    {
                        drtmp["usd_amt"] = drtmp["yb_amt"];
                    }
                    else
                    {
                        // For a non-USD currency, the line amount is multiplied by its own
                        // currency's rate and divided by the rate found under the fixed code
                        // passed here. A zero rate for that code throws.
                        double usdhl = server.Gethl("502", bhl_yjrq);
                        if (usdhl == 0) throw new Exception("报关单的成交币别不是美元，需要设置美元汇率！");
                        drtmp["usd_amt"] = Server.Round(Convert.ToDouble(drtmp["yb_amt"]) * server.Gethl(server.Getbicode(bzCode), bhl_yjrq) / usdhl, 2);
                    }
                }
            }
            // An empty result is reported as an exception rather than an empty table, so callers
            // must handle the exception to detect a message with no items.
            if (dtNew.Rows.Count > 0)
                return dtNew;
            else
                throw new Exception("报关单数据读取失败！");
        }
        /// <summary>
        /// TAXExcel导入接口
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="fobJsMode">CIF出口按FOG结算方式 0正则 1倒减</param>
        /// <returns></returns>
        public DataTable ImportTaxExcel(string fileName, string fobJsMode)
        {
            string strCon = "";
            // Only the .xlsx extension (in any case) selects the ACE provider; every other
            // extension goes to the Jet provider. HDR=Yes takes column names from the first sheet
            // row, and IMEX=1 reads mixed columns as text.
            if (System.IO.Path.GetExtension(fileName).ToLower() == ".xlsx")
                strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
            else
                strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";

            // Only the sheet named Sheet1 is read. The adapter builds its own connection from
            // strCon, so objConn is opened and closed around Fill without being passed to it.
            OleDbConnection objConn = new OleDbConnection(strCon);
            objConn.Open();
            string strExcel = "";
            OleDbDataAdapter myCommand = null;
            strExcel = "select * from [Sheet1$]";
            myCommand = new OleDbDataAdapter(strExcel, strCon);
            DataTable dtTmp = new DataTable();
            myCommand.Fill(dtTmp);
            objConn.Close();
            Server server = new Server(cpcode);
            // Sheet headers are renamed to the internal names used below. A header missing from
            // the sheet makes the indexer return null, so the rename throws
            // NullReferenceException.
            dtTmp.Columns["海关企业代码"].ColumnName = "cpcode";
            dtTmp.Columns["标识码"].ColumnName = "bsm";
            dtTmp.Columns["提运单号"].ColumnName = "yd_no";
            dtTmp.Columns["出口日期"].ColumnName = "lj_date";
            dtTmp.Columns["海关出口货物报关单申报日期"].ColumnName = "sb_date";
            dtTmp.Columns["贸易国（地区）"].ColumnName = "gbcode";
            dtTmp.Columns["海关关区（口岸）代码"].ColumnName = "kacode";
            dtTmp.Columns["出口合同号"].ColumnName = "ht_no";
            dtTmp.Columns["海关成交方式代码"].ColumnName = "cjfs";
            dtTmp.Columns["货主单位地区代码"].ColumnName = "hzdwdqdm";
            dtTmp.Columns["监管方式代码"].ColumnName = "tdcode";
            dtTmp.Columns["备案号"].ColumnName = "hgdjc_no";
            dtTmp.Columns["海关商品名称"].ColumnName = "hgcmname";
            dtTmp.Columns["出口商品代码"].ColumnName = "cmcode";
            dtTmp.Columns["申报数量"].ColumnName = "bg_qnt";
            dtTmp.Columns["申报计量单位代码"].ColumnName = "dwcode";
            dtTmp.Columns["出口数量"].ColumnName = "bg_qnt2";
            dtTmp.Columns["第一计量单位代码"].ColumnName = "dwcode2";
            dtTmp.Columns["第二出口数量"].ColumnName = "bg_qnt3";
            dtTmp.Columns["第二计量单位代码"].ColumnName = "dwcode3";
            dtTmp.Columns["美元离岸价"].ColumnName = "usd_amt";
            dtTmp.Columns["成交海关货币数字名称"].ColumnName = "cjbz";
            dtTmp.Columns["成交总价"].ColumnName = "cjzj";
            dtTmp.Columns["运费计算方式名称"].ColumnName = "yf_flag";
            dtTmp.Columns["运费海关货币数字代码"].ColumnName = "yfbz";
            dtTmp.Columns["运费汇率"].ColumnName = "yfl";
            dtTmp.Columns["保费计算方式代码"].ColumnName = "bf_flag";
            dtTmp.Columns["保费海关货币数字代码"].ColumnName = "bfbz";
            dtTmp.Columns["保费汇率"].ColumnName = "bfl";
            dtTmp.Columns["出口报关单号"].ColumnName = "bgd_no";

            // Clone copies the column schema only. dt receives one row per declaration and holds
            // that declaration's summed total.
            DataTable dt = dtTmp.Clone();
            foreach (DataRow drTmp in dtTmp.Rows)
            {
                // Names are replaced by codes in place in dtTmp, so the item rows copied later
                // already carry the converted codes. The string casts require these cells to be
                // non-empty, while hzdwdqdm and hgdjc_no are blanked instead.
                drTmp["gbcode"] = server.Getgbcode((string)drTmp["gbcode"]);
                drTmp["kacode"] = server.Getkacode((string)drTmp["kacode"]);
                drTmp["cjfs"] = server.Getcjcode((string)drTmp["cjfs"]);
                drTmp["tdcode"] = server.Gettdcode((string)drTmp["tdcode"]);
                if (drTmp["hzdwdqdm"] == DBNull.Value) drTmp["hzdwdqdm"] = "";
                if (drTmp["hgdjc_no"] == DBNull.Value) drTmp["hgdjc_no"] = "";
                drTmp["dwcode"] = server.Getdwcode((string)drTmp["dwcode"]);
                if (drTmp["dwcode2"] != DBNull.Value)
                    drTmp["dwcode2"] = server.Getdwcode((string)drTmp["dwcode2"]);
                if (drTmp["dwcode3"] != DBNull.Value)
                    drTmp["dwcode3"] = server.Getdwcode((string)drTmp["dwcode3"]);
                // The currencies are converted to codes here, which is why the rate lookups
                // further down pass them to Gethl directly, without Getbicode.
                drTmp["cjbz"] = server.Getbicode((string)drTmp["cjbz"]);
                if (drTmp["yfbz"] != DBNull.Value)
                    drTmp["yfbz"] = server.Getbicode((string)drTmp["yfbz"]);
                if (drTmp["bfbz"] != DBNull.Value)
                    drTmp["bfbz"] = server.Getbicode((string)drTmp["bfbz"]);
                // bsm is cut to its first 18 characters and bgd_no to 12 characters starting at
                // index 9; shorter values make Substring throw.
                drTmp["bsm"] = (drTmp["bsm"] as string).Substring(0, 18);
                drTmp["bgd_no"] = (drTmp["bgd_no"] as string).Substring(9, 12);
                // Only rows for this company's code take part in the declaration totals. The item
                // rows are pulled later by bsm alone, without this filter.
                if ((string)drTmp["cpcode"] == cpcode)
                {
                    DataRow[] drs = dt.Select("substring(bsm,1,18)='" + (string)drTmp["bsm"] + "'");
                    if (drs.Length > 0)
                    {
                        // Later rows of an already seen declaration add their amount into that
                        // declaration's first row, stored as text with two decimals. For example,
                        // 100.5 plus 200.25 gives "300.75". The item rows in dtTmp keep their own
                        // amounts.
                        drs[0]["cjzj"] = Server.Round(Convert.ToDouble(drs[0]["cjzj"]) + Convert.ToDouble(drTmp["cjzj"]), 2).ToString("0.00");
                    }
                    else
                    {
                        dt.ImportRow(drTmp);
                    }
                }
            }

            DataTable dtNew = CreateBgdTable();
            foreach (DataRow dr in dt.Rows)
            {
                // The rate month comes from the export date, formatted as yyyyMM.
                string bhl_yjrq = Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM");
                string bzCode = (dr["cjbz"] as string).Trim();
                double zcjzj = 0, zyf = 0, zbf = 0, zyb = 0;
                //统计成交价
                zcjzj = Convert.ToDouble(dr["cjzj"]);

                //离岸价
                zyb = Convert.ToDouble(dr["cjzj"]);

                // Code "3" skips all fee handling. For every other code the fees are always
                // subtracted; there is no EXW branch that adds them.
                if ((string)dr["cjfs"] != "3")
                {
                    //转换费用
                    if (Convert.ToDouble(dr["bfl"]) > 0)
                    {
                        string bf_type = (dr["bf_flag"] as string).Trim();
                        switch (bf_type)
                        {
                            case "保险费率":
                                zbf = zyb * Convert.ToDouble(dr["bfl"]) / 1000 / 1000;
                                break;
                            case "保险费总价":
                                string bf_Bz = (dr["bfbz"] as string).Trim();
                                zbf = Convert.ToDouble(dr["bfl"]);
                                if (bf_Bz != bzCode)
                                {
                                    double hl1 = server.Gethl(bf_Bz, bhl_yjrq);
                                    double hl2 = server.Gethl(bzCode, bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zbf = Server.Round(zbf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    zbf = Server.Round(zbf, 2);
                    zcjzj -= zbf;
                    //转换运费
                    if (Convert.ToDouble(dr["yfl"]) > 0)
                    {
                        string yf_type = (dr["yf_flag"] as string).Trim();
                        switch (yf_type)
                        {
                            case "运费率":
                                zyf = zcjzj * Convert.ToDouble(dr["yfl"]) / 1000 / 1000;
                                break;
                            case "每吨货物的运费单价":
                                break;
                            case "运费总价":
                                string yf_Bz = (dr["yfbz"] as string).Trim();
                                zyf = Convert.ToDouble(dr["yfl"]);
                                if (yf_Bz != bzCode)
                                {
                                    double hl1 = server.Gethl(yf_Bz, bhl_yjrq);
                                    double hl2 = server.Gethl(bzCode, bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zyf = Server.Round(zyf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    zyf = Server.Round(zyf, 2);
                    zcjzj -= zyf;
                }
                double tmpZje = 0;
                DataRow drybMax = null;
                // The item rows come from dtTmp, where each still has its own cjzj, so the share
                // below uses each line's own amount over the summed gross.
                foreach (DataRow drItem in dtTmp.Select("substring(bsm,1,18)='" + (string)dr["bsm"] + "'"))
                {
                    DataRow newDr = dtNew.NewRow();
                    newDr["cpcode"] = cpcode;
                    newDr["bsm"] = Convert.ToString(drItem["bsm"]).Substring(0, 18);
                    newDr["bgd_no"] = drItem["bgd_no"];
                    newDr["hxd_no"] = "";
                    newDr["hgdjc_no"] = SetDefaultValue(drItem["hgdjc_no"], "");
                    newDr["lj_date"] = drItem["lj_date"];
                    newDr["kacode"] = SetDefaultValue(drItem["kacode"], "");
                    newDr["ht_no"] = SetDefaultValue(drItem["ht_no"], "");
                    newDr["yd_no"] = SetDefaultValue(drItem["yd_no"], "");
                    newDr["gbcode"] = SetDefaultValue(drItem["gbcode"], "");
                    newDr["tdcode"] = SetDefaultValue(drItem["tdcode"], "");
                    newDr["cjcode"] = SetDefaultValue(drItem["cjfs"], "");
                    newDr["hzdwdqdm"] = SetDefaultValue(drItem["hzdwdqdm"], "");
                    newDr["cmcode"] = SetDefaultValue(drItem["cmcode"], "");
                    newDr["hgcmname"] = SetDefaultValue(drItem["hgcmname"], "");
                    newDr["dwcode"] = SetDefaultValue(drItem["dwcode"], "");
                    newDr["bg_qnt"] = drItem["bg_qnt"];
                    // An exception while copying the optional second and third unit fields leaves
                    // an empty code or a zero quantity instead of stopping the import.
                    try
                    {
                        newDr["dwcode2"] = SetDefaultValue(drItem["dwcode2"], "");
                    }
                    catch
                    {
                        newDr["dwcode2"] = "";
                    }
                    newDr["bg_qnt2"] = drItem["bg_qnt2"];
                    try
                    {
                        newDr["dwcode3"] = SetDefaultValue(drItem["dwcode3"], "");
                    }
                    catch
                    {
                        newDr["dwcode3"] = "";
                    }
                    try
                    {
                        newDr["bg_qnt3"] = drItem["bg_qnt3"];
                    }
                    catch
                    {
                        newDr["bg_qnt3"] = 0;
                    }
                    newDr["bicode"] = drItem["cjbz"];
                    newDr["yf_amt"] = zyf;    //运费
                    newDr["bf_amt"] = zbf;    //保费
                    newDr["yb_amt"] = Server.Round(Convert.ToDouble(drItem["cjzj"]) * zcjzj / zyb, 2);    //离岸价
                    // The USD value is copied from the sheet rather than recomputed from the
                    // adjusted amount.
                    newDr["usd_amt"] = drItem["usd_amt"];
                    tmpZje += Convert.ToDouble(newDr["yb_amt"]);
                    if (drybMax == null) drybMax = newDr;
                    else
                    {
                        if (Convert.ToDouble(newDr["yb_amt"]) > Convert.ToDouble(drybMax["yb_amt"])) drybMax = newDr;
                    }
                    dtNew.Rows.Add(newDr);
                }
                if (fobJsMode == "1")
                {
                    // Unlike the XML path, neither the net nor the line sum is rounded before the
                    // difference is added to the largest line.
                    drybMax["yb_amt"] = Convert.ToDouble(drybMax["yb_amt"]) + zcjzj - tmpZje;
                }
            }

            if (dtNew.Rows.Count > 0)
                return dtNew;
            else
                throw new Exception("报关单数据读取失败！");
        }
        /// <summary>
        /// DLZMExcel导入接口
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="fobJsMode">CIF出口按FOG结算方式 0正则 1倒减</param>
        /// <returns></returns>
        public DataTable ImportDlzmExcel(string fileName, string fobJsMode)
        {
            string strCon = "";
            if (System.IO.Path.GetExtension(fileName).ToLower() == ".xlsx")
                strCon = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
            else
                strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";

            OleDbConnection objConn = new OleDbConnection(strCon);
            objConn.Open();
            string strExcel = "";
            OleDbDataAdapter myCommand = null;
            strExcel = "select * from [Sheet1$]";
            myCommand = new OleDbDataAdapter(strExcel, strCon);
            DataTable dtTmp = new DataTable();
            myCommand.Fill(dtTmp);
            objConn.Close();
            Server server = new Server(cpcode);

            DataTable dtNew = CreateBgdTable();
            // With HDR=Yes the first sheet row becomes the column names, so Rows[3] is the fifth
            // sheet row. It must hold the header text in its first cell, with the data starting on
            // the next row. Otherwise nothing is read and the method throws at the end.
            if (dtTmp.Rows.Count >= 5 && (string)dtTmp.Rows[3][0] == "报关单号")
            {
                // Columns are mapped by position rather than by header name; column 1 is not
                // mapped.
                dtTmp.Columns[0].ColumnName = "bgd_no";
                dtTmp.Columns[2].ColumnName = "lj_date";
                dtTmp.Columns[3].ColumnName = "tdcode";
                dtTmp.Columns[4].ColumnName = "cmcode";
                dtTmp.Columns[5].ColumnName = "hgcmname";
                dtTmp.Columns[6].ColumnName = "dwname";
                dtTmp.Columns[7].ColumnName = "bg_qnt";
                dtTmp.Columns[8].ColumnName = "biname";
                dtTmp.Columns[9].ColumnName = "usd_amt";
                dtTmp.Columns[10].ColumnName = "ht_no";

                for (int i = 4; i < dtTmp.Rows.Count; i++)
                {
                    DataRow drTmp = dtTmp.Rows[i];
                    // Reading stops at the first row with an empty first column, so rows after a
                    // gap are ignored.
                    if (drTmp["bgd_no"] == DBNull.Value)
                    {
                        break;
                    }
                    string bhl_yjrq = Convert.ToDateTime(drTmp["lj_date"]).ToString("yyyyMM");
                    DataRow newDr = dtNew.NewRow();
                    newDr["cpcode"] = cpcode;
                    // bsm is the first 18 characters of the first column and bgd_no the 12
                    // characters from index 9, the same slicing as the tax sheet.
                    newDr["bsm"] = Convert.ToString(drTmp["bgd_no"]).Substring(0, 18);
                    newDr["bgd_no"] = Convert.ToString(drTmp["bgd_no"]).Substring(9, 12);
                    newDr["hxd_no"] = "";
                    newDr["hgdjc_no"] = "";
                    newDr["lj_date"] = drTmp["lj_date"];
                    newDr["kacode"] = "";
                    newDr["ht_no"] = SetDefaultValue(drTmp["ht_no"], "");
                    newDr["yd_no"] = "";
                    newDr["gbcode"] = "";
                    newDr["tdcode"] = SetDefaultValue(drTmp["tdcode"], "");
                    // This layout carries no terms, currency or fees, so fixed codes are written.
                    // Both yb_amt and usd_amt take the sheet's amount as it is, with no
                    // apportioning.
                    newDr["cjcode"] = "3";
                    newDr["hzdwdqdm"] = "";
                    newDr["cmcode"] = SetDefaultValue(drTmp["cmcode"], "");
                    newDr["hgcmname"] = SetDefaultValue(drTmp["hgcmname"], "");
                    // The unit name is converted to a code through Server. The cast requires the
                    // cell to be non-empty.
                    newDr["dwcode"] = SetDefaultValue(server.Getdwcode((string)drTmp["dwname"]), "");
                    newDr["bg_qnt"] = Convert.ToDouble(drTmp["bg_qnt"]);
                    newDr["dwcode2"] = "";
                    newDr["bg_qnt2"] = 0;
                    newDr["dwcode3"] = "";
                    newDr["bg_qnt3"] = 0;
                    newDr["bicode"] = "502";
                    newDr["yf_amt"] = 0;    //运费
                    newDr["bf_amt"] = 0;    //保费
                    newDr["yb_amt"] = Convert.ToDouble(drTmp["usd_amt"]);
                    newDr["usd_amt"] = Convert.ToDouble(drTmp["usd_amt"]);
                    dtNew.Rows.Add(newDr);
                }
            }

            if (dtNew.Rows.Count > 0)
                return dtNew;
            else
                throw new Exception("报关单数据读取失败！");
        }
        /// <summary>
        /// 电子账册导出的海关EXCEL转出口报关单格式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public DataTable ImportElectronicTaxDlzm(DataTable data, string fobJsMode)
        {
            // The input table must already have the columns read below, such as dlzm_no,
            // wt_cpcode, bgd_no, htxy_no, cmunit and usd_amt.
            Server server = new Server(cpcode);
            DataTable dtNew = CreateBgdTable();

            foreach (DataRow drTmp in data.Rows)
            {
                string bhl_yjrq = Convert.ToDateTime(drTmp["lj_date"]).ToString("yyyyMM");
                DataRow newDr = dtNew.NewRow();
                // Only rows whose dlzm_no is exactly 20 characters are converted; a DBNull value
                // converts to "" and is skipped. The row created above is simply never added.
                if (Convert.ToString(drTmp["dlzm_no"]).Length != 20) continue;
                // The company code comes from each input row rather than from the cpcode field, so
                // one call can produce rows for several companies.
                newDr["cpcode"] = (string)drTmp["wt_cpcode"];
                newDr["bsm"] = Convert.ToString(drTmp["bgd_no"]).Substring(0, 18);
                newDr["bgd_no"] = Convert.ToString(drTmp["bgd_no"]).Substring(9, 12);
                newDr["hxd_no"] = "";
                newDr["hgdjc_no"] = "";
                newDr["lj_date"] = drTmp["lj_date"];
                newDr["kacode"] = "";
                newDr["ht_no"] = SetDefaultValue(drTmp["htxy_no"], "");
                newDr["yd_no"] = "";
                newDr["gbcode"] = "";
                newDr["tdcode"] = "";
                newDr["cjcode"] = "3";
                newDr["hzdwdqdm"] = "";
                newDr["cmcode"] = SetDefaultValue(drTmp["cmcode"], "");
                newDr["hgcmname"] = SetDefaultValue(drTmp["hgcmname"], "");
                newDr["dwcode"] = SetDefaultValue(server.Getdwcode((string)drTmp["cmunit"]), "");
                newDr["bg_qnt"] = Convert.ToDouble(drTmp["bg_qnt"]);
                newDr["dwcode2"] = "";
                newDr["bg_qnt2"] = 0;
                newDr["dwcode3"] = "";
                newDr["bg_qnt3"] = 0;
                newDr["bicode"] = "502";
                newDr["yf_amt"] = 0;    //运费
                newDr["bf_amt"] = 0;    //保费
                newDr["yb_amt"] = Convert.ToDouble(drTmp["usd_amt"]);
                newDr["usd_amt"] = Convert.ToDouble(drTmp["usd_amt"]);
                dtNew.Rows.Add(newDr);
            }
            if (dtNew.Rows.Count > 0)
                return dtNew;
            else
                throw new Exception("报关单数据读取失败！");
        }
        /// <summary>
        /// Excel文件导入接口
        /// </summary>
        /// <param name="fileName">文件</param>
        /// <returns></returns>
        public DataTable ImportExcel(string fileName, string fobJsMode)
        {
            // This layout always uses the Jet provider with Excel 8 properties, whatever the
            // file's extension.
            string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
            OleDbConnection objConn = new OleDbConnection(strCon);
            objConn.Open();
            string strExcel = "";
            OleDbDataAdapter myCommand = null;
            strExcel = "select * from [Sheet1$]";
            myCommand = new OleDbDataAdapter(strExcel, strCon);
            DataTable dtTmp = new DataTable();
            myCommand.Fill(dtTmp);
            objConn.Close();
            Server server = new Server(cpcode);
            // This layout has no company code column, so, unlike the tax sheet, every row is kept
            // for the totals.
            dtTmp.Columns["报关单号"].ColumnName = "bsm";
            dtTmp.Columns["提运单号码"].ColumnName = "yd_no";
            dtTmp.Columns["进出口日期"].ColumnName = "lj_date";
            dtTmp.Columns["申报日期"].ColumnName = "sb_date";
            dtTmp.Columns["运抵国(地区)"].ColumnName = "gbcode";
            dtTmp.Columns["进出口岸"].ColumnName = "kacode";
            dtTmp.Columns["合同协议号"].ColumnName = "ht_no";
            dtTmp.Columns["成交方式"].ColumnName = "cjfs";
            dtTmp.Columns["境内货源地/境内目的地"].ColumnName = "hzdwdqname";
            dtTmp.Columns["贸易方式/监管方式"].ColumnName = "tdcode";
            dtTmp.Columns["备案号"].ColumnName = "hgdjc_no";
            dtTmp.Columns["物料名称"].ColumnName = "hgcmname";
            dtTmp.Columns["HS编码"].ColumnName = "cmcode";
            dtTmp.Columns["申报数量"].ColumnName = "bg_qnt";
            dtTmp.Columns["申报单位"].ColumnName = "dwcode";
            dtTmp.Columns["法定数量"].ColumnName = "bg_qnt2";
            dtTmp.Columns["法定单位"].ColumnName = "dwcode2";
            dtTmp.Columns["第二数量"].ColumnName = "bg_qnt3";
            dtTmp.Columns["第二单位"].ColumnName = "dwcode3";
            dtTmp.Columns["统计美元价"].ColumnName = "usd_amt";
            dtTmp.Columns["币制"].ColumnName = "cjbz";
            dtTmp.Columns["总价"].ColumnName = "cjzj";
            dtTmp.Columns["运费标记"].ColumnName = "yf_flag";
            dtTmp.Columns["运费币制"].ColumnName = "yfbz";
            dtTmp.Columns["运费／率"].ColumnName = "yfl";
            dtTmp.Columns["保险费标记"].ColumnName = "bf_flag";
            dtTmp.Columns["保险费币制"].ColumnName = "bfbz";
            dtTmp.Columns["保险费／率"].ColumnName = "bfl";
            dtTmp.Columns["报关单项号"].ColumnName = "bgd_no";

            DataTable dt = dtTmp.Clone();
            foreach (DataRow drTmp in dtTmp.Rows)
            {
                drTmp["gbcode"] = server.Getgbcode((string)drTmp["gbcode"]);
                drTmp["kacode"] = server.Getkacode((string)drTmp["kacode"]);
                drTmp["cjfs"] = server.Getcjcode((string)drTmp["cjfs"]);
                drTmp["tdcode"] = server.Gettdcode((string)drTmp["tdcode"]);
                drTmp["dwcode"] = server.Getdwcode((string)drTmp["dwcode"]);
                if (drTmp["dwcode2"] != DBNull.Value)
                    drTmp["dwcode2"] = server.Getdwcode((string)drTmp["dwcode2"]);
                if (drTmp["dwcode3"] != DBNull.Value)
                    drTmp["dwcode3"] = server.Getdwcode((string)drTmp["dwcode3"]);
                // When the export date cell is empty, the declaration date is used, so the rate
                // month and lj_date still have a value.
                if (drTmp["lj_date"] == DBNull.Value || Convert.ToString(drTmp["lj_date"]) == "") drTmp["lj_date"] = drTmp["sb_date"];
                drTmp["cjbz"] = server.Getbicode((string)drTmp["cjbz"]);
                // Freight and insurance currencies are converted only when present, since an empty
                // cell reads as DBNull.
                if (drTmp["yfbz"] != DBNull.Value)
                    drTmp["yfbz"] = server.Getbicode((string)drTmp["yfbz"]);
                if (drTmp["bfbz"] != DBNull.Value)
                    drTmp["bfbz"] = server.Getbicode((string)drTmp["bfbz"]);
                drTmp["bgd_no"] = (drTmp["bsm"] as string).Substring(9, 9) + Convert.ToDouble(drTmp["bgd_no"]).ToString("000");

                // The first row seen for each declaration is imported, and later rows add their
                // amounts into it, the same grouping as the tax sheet. bsm is not truncated here,
                // so the match uses its first 18 characters.
                Object[] o = dt.Select("substring(bsm,1,18)='" + (string)drTmp["bsm"] + "'");
                if (o.Length > 0)
                {
                    DataRow drTmp1 = (DataRow)o[0];
                    drTmp1["cjzj"] = Server.Round(Convert.ToDouble(drTmp1["cjzj"]) + Convert.ToDouble(drTmp["cjzj"]), 2).ToString("0.00");
                }
                else
                {
                    dt.ImportRow(drTmp);
                }
            }

            DataTable dtNew = CreateBgdTable();
            foreach (DataRow dr in dt.Rows)
            {
                string bhl_yjrq = Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM");
                string bzCode = (dr["cjbz"] as string).Trim();
                double zcjzj = 0, zyf = 0, zbf = 0, zyb = 0;
                //统计成交价
                zcjzj = Convert.ToDouble(dr["cjzj"]);

                //离岸价
                zyb = Convert.ToDouble(dr["cjzj"]);

                // Fee types use the codes "1", "2" and "3" as in the XML path, but the fees are
                // always subtracted, and code "3" skips the adjustment entirely.
                if ((string)dr["cjfs"] != "3")
                {
                    //转换费用
                    if (Convert.ToDouble(dr["bfl"]) > 0)
                    {
                        string bf_type = (dr["bf_flag"] as string).Trim();
                        switch (bf_type)
                        {
                            case "1":
                                zbf = zyb * Convert.ToDouble(dr["bfl"]) / 1000 / 1000;
                                break;
                            case "3":
                                string bf_Bz = (dr["bfbz"] as string).Trim();
                                zbf = Convert.ToDouble(dr["bfl"]);
                                if (bf_Bz != bzCode)
                                {
                                    double hl1 = server.Gethl(bf_Bz, bhl_yjrq);
                                    double hl2 = server.Gethl(bzCode, bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zbf = Server.Round(zbf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    zbf = Server.Round(zbf, 2);
                    zcjzj -= zbf;
                    //转换运费
                    if (Convert.ToDouble(dr["yfl"]) > 0)
                    {
                        string yf_type = (dr["yf_flag"] as string).Trim();
                        switch (yf_type)
                        {
                            case "1":
                                zyf = zcjzj * Convert.ToDouble(dr["yfl"]) / 1000 / 1000;
                                break;
                            case "2":
                                break;
                            case "3":
                                string yf_Bz = (dr["yfbz"] as string).Trim();
                                zyf = Convert.ToDouble(dr["yfl"]);
                                if (yf_Bz != bzCode)
                                {
                                    double hl1 = server.Gethl(yf_Bz, bhl_yjrq);
                                    double hl2 = server.Gethl(bzCode, bhl_yjrq);
                                    if (hl1 == 0 || hl2 == 0) throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    zyf = Server.Round(zyf * hl1 / hl2, 2);
                                }
                                break;
                        }
                    }
                    zyf = Server.Round(zyf, 2);
                    zcjzj -= zyf;
                }
                double tmpZje = 0;
                DataRow drybMax = null;
                // Item rows are taken from dtTmp by their 18-character prefix, and each uses its
                // own amount for its share of the net.
                foreach (DataRow drItem in dtTmp.Select("substring(bsm,1,18)='" + (string)dr["bsm"] + "'"))
                {
                    DataRow newDr = dtNew.NewRow();
                    newDr["cpcode"] = cpcode;
                    newDr["bsm"] = Convert.ToString(drItem["bsm"]).Substring(0, 18);
                    newDr["bgd_no"] = drItem["bgd_no"];
                    newDr["hxd_no"] = "";
                    newDr["hgdjc_no"] = SetDefaultValue(drItem["hgdjc_no"], "");
                    newDr["lj_date"] = drItem["lj_date"];
                    newDr["kacode"] = SetDefaultValue(drItem["kacode"], "");
                    newDr["ht_no"] = SetDefaultValue(drItem["ht_no"], "");
                    newDr["yd_no"] = SetDefaultValue(drItem["yd_no"], "");
                    newDr["gbcode"] = SetDefaultValue(drItem["gbcode"], "");
                    newDr["tdcode"] = SetDefaultValue(drItem["tdcode"], "");
                    newDr["cjcode"] = SetDefaultValue(drItem["cjfs"], "");
                    newDr["cmcode"] = SetDefaultValue(drItem["cmcode"], "");
                    newDr["hgcmname"] = SetDefaultValue(drItem["hgcmname"], "");
                    newDr["dwcode"] = SetDefaultValue(drItem["dwcode"], "");
                    newDr["bg_qnt"] = drItem["bg_qnt"];
                    try
                    {
                        newDr["dwcode2"] = SetDefaultValue(drItem["dwcode2"], "");
                    }
                    catch
                    {
                        newDr["dwcode2"] = "";
                    }
                    newDr["bg_qnt2"] = drItem["bg_qnt2"];
                    try
                    {
                        newDr["dwcode3"] = SetDefaultValue(drItem["dwcode3"], "");
                    }
                    catch
                    {
                        newDr["dwcode3"] = "";
                    }
                    try
                    {
                        newDr["bg_qnt3"] = drItem["bg_qnt3"];
                    }
                    catch
                    {
                        newDr["bg_qnt3"] = 0;
                    }
                    newDr["bicode"] = drItem["cjbz"];
                    newDr["yf_amt"] = zyf;    //运费
                    newDr["bf_amt"] = zbf;    //保费
                    // Each line's share is its own amount times net over gross. For example, 250
                    // of a 1000 gross with a 960 net becomes 240.00.
                    newDr["yb_amt"] = Server.Round(Convert.ToDouble(drItem["cjzj"]) * zcjzj / zyb, 2);    //离岸价
                    newDr["usd_amt"] = drItem["usd_amt"];
                    tmpZje += Convert.ToDouble(newDr["yb_amt"]);
                    if (drybMax == null) drybMax = newDr;
                    else
                    {
                        if (Convert.ToDouble(newDr["yb_amt"]) > Convert.ToDouble(drybMax["yb_amt"])) drybMax = newDr;
                    }
                    dtNew.Rows.Add(newDr);
                }
                // Mode "1" adds the unrounded gap between net and line sum to the largest line,
                // the same way as the tax sheet.
                if (fobJsMode == "1")
                {
                    drybMax["yb_amt"] = Convert.ToDouble(drybMax["yb_amt"]) + zcjzj - tmpZje;
                }
            }

            // An empty result throws, so a sheet whose declarations produce no item rows is
            // reported as a read failure.
            if (dtNew.Rows.Count > 0)
                return dtNew;
            else
                throw new Exception("报关单数据读取失败！");
        }
    }
}
