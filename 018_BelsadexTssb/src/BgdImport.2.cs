/*
 * Turns export declaration data from an XML message, or from one of two Excel sheet layouts, into
 * rows of one fixed-shape table from CreateBgdTable, with one row per goods item. Each import
 * groups items under their declaration and takes the declaration's total transaction amount.
 * Unless the trade term rules it out, it adjusts that total by insurance and then freight, and
 * spreads the adjusted total over the items in proportion to their own amounts. Code lookups and
 * exchange rates come from a Server built with the instance's company code, which is also stamped
 * on every output row. A needed rate of zero throws, and so does an import that produces no rows.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Data.OleDb;
using Belsadex.Common;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 导入申报书
    /// </summary>
    public class BgdImport
    {
        /// <summary>
        /// Company code set by the constructor. It is passed to each Server and written to every
        /// output row, and ImportTaxExcel uses it to decide which sheet rows form declarations.
        /// </summary>
        private string cpcode = "";

        public BgdImport(string cpcode)
        {
            this.cpcode = cpcode;
        }

        /// <summary>
        /// 创建报关单数据表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateBgdTable()
        {
            // Starts an empty table with a fixed set of columns that all three importers fill. Any
            // column name they write must exist here, since assigning to an unknown column of a
            // DataRow throws, and a column added here appears in every result.
            DataTable t = new DataTable();
            t.Columns.Add("cpcode", typeof(string));
            t.Columns.Add("bsm", typeof(string));
            t.Columns.Add("bgd_no", typeof(string));
            t.Columns.Add("hxd_no", typeof(string));
            t.Columns.Add("hgdjc_no", typeof(string));
            t.Columns.Add("lj_date", typeof(DateTime));
            t.Columns.Add("jz_date", typeof(DateTime));
            t.Columns.Add("kacode", typeof(string));
            t.Columns.Add("kaname", typeof(string));
            t.Columns.Add("ht_no", typeof(string));
            t.Columns.Add("yd_no", typeof(string));
            t.Columns.Add("consignee", typeof(string));
            t.Columns.Add("gbcode", typeof(string));
            t.Columns.Add("gbname", typeof(string));
            t.Columns.Add("hzdwdqdm", typeof(string));
            t.Columns.Add("hzdwdqname", typeof(string));
            t.Columns.Add("tdcode", typeof(string));
            t.Columns.Add("tdname", typeof(string));
            t.Columns.Add("cjcode", typeof(string));
            t.Columns.Add("cjname", typeof(string));
            t.Columns.Add("cmcode", typeof(string));
            t.Columns.Add("hgcmname", typeof(string));
            t.Columns.Add("dwcode", typeof(string));
            t.Columns.Add("dwname", typeof(string));
            t.Columns.Add("bg_qnt", typeof(double));
            t.Columns.Add("dwcode2", typeof(string));
            t.Columns.Add("dwname2", typeof(string));
            t.Columns.Add("bg_qnt2", typeof(double));
            t.Columns.Add("dwcode3", typeof(string));
            t.Columns.Add("dwname3", typeof(string));
            t.Columns.Add("bg_qnt3", typeof(double));
            t.Columns.Add("bicode", typeof(string));
            t.Columns.Add("biname", typeof(string));
            t.Columns.Add("yf_amt", typeof(double));
            t.Columns.Add("bf_amt", typeof(double));
            t.Columns.Add("yb_amt", typeof(double));
            t.Columns.Add("usd_amt", typeof(double));
            // After the table gets its name, AcceptChanges runs on it while it is still empty, so
            // rows added later by the importers stay in the Added state.
            t.TableName = "bgddata";
            t.AcceptChanges();
            return t;
        }

        /// <summary>
        /// Returns newValue only when dataObj is DBNull.Value, which is how empty cells come back
        /// from the OLE DB adapter. Any other value, including null or an empty string, passes
        /// through unchanged.
        /// </summary>
        private object SetDefaultValue(object dataObj, object newValue)
        {
            if (dataObj == DBNull.Value)
                return newValue;
            return dataObj;
        }

        /// <summary>
        /// Reads a document whose RtxMessage root holds one child per declaration, each with a
        /// DecHead and a DecLists of items, and returns one row per item. A missing element shows
        /// up as a NullReferenceException from InnerText. fobJsMode "1" moves the rounding
        /// remainder onto the largest item.
        /// </summary>
        public DataTable ImportXML(string xmlOrFileName, string fobJsMode)
        {
            // A single Server serves every declaration in the message for currency codes and
            // monthly exchange rates.
            Server svr = new Server(cpcode);
            DataTable minfo = CreateBgdTable();

            XmlDocument xmlDoc = new XmlDocument();
            // With XmlResolver set to null, loading does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(xmlOrFileName);
            }
            catch
            {
                // Any exception from parsing the argument as XML text, not only malformed markup,
                // leads here, where it is loaded as a file path instead. If that also fails, the
                // exception propagates.
                xmlDoc.Load(xmlOrFileName);
            }
            // Every child of RtxMessage is treated as a declaration, and the loop assumes each has
            // DecHead and DecLists children.
            XmlNode willDecAr = xmlDoc["RtxMessage"];
            foreach (XmlNode willDec in willDecAr.ChildNodes)
            {
                // bzdm ends up holding the currency of the last item in DecLists. Fees are
                // converted into it, and it is the value compared with USD at the end.
                string bzdm = "";
                XmlNode DecHead = willDec["DecHead"];
                XmlNode DecLists = willDec["DecLists"];

                #region 计算保费和运费
                // Rate period: the first six characters of the yyyyMMdd date, that is year and
                // month, used for every Gethl call on this declaration.
                string hzsj = DecHead["lj_date"].InnerText.Substring(0, 6);

                // ybzj is the plain sum of the item amounts and stays unchanged as the denominator
                // of the per-item split. cjzj starts equal to it and absorbs the fees.
                double ybzj = 0;
                foreach (XmlNode DecList in DecLists.ChildNodes)
                {
                    bzdm = DecList["Yb_bz"].InnerText;
                    ybzj += Convert.ToDouble(DecList["yb_amt"].InnerText);
                }

                double cjzj = ybzj;
                double yf = 0, bf = 0;
                // Code "7" is rewritten to EXW inside the loaded document, so both the EXW
                // branches below and the cjname value written later see EXW.
                if (DecHead["cj_type"].InnerText == "7")
                    DecHead["cj_type"].InnerText = "EXW";
                // For FOB no fees are derived, so yf and bf stay 0 and cjzj equals ybzj.
                if (DecHead["cj_type"].InnerText != "FOB")
                {
                    string type = "";
                    double amt = 0;
                    // Insurance is only computed when the bf value is positive. A Bf_type other
                    // than "1" or "3" leaves bf at 0.
                    if (Convert.ToDouble(DecHead["bf"].InnerText) > 0)
                    {
                        type = DecHead["Bf_type"].InnerText;
                        switch (type)
                        {
                            case "1":
                                // Type "1" treats bf as a rate scaled by one million. For cjzj
                                // 10000 and bf 3000 this gives 10000 * 3000 / 1000 / 1000 = 30.
                                bf = cjzj * Convert.ToDouble(DecHead["bf"].InnerText) / 1000d / 1000d;
                                break;
                            case "3":
                                string bfbz = DecHead["Bf_bz"].InnerText;
                                amt = Convert.ToDouble(DecHead["bf"].InnerText);
                                // Type "3" treats bf as an amount. When its currency differs from
                                // bzdm, both currencies go through Getbicode and then Gethl for
                                // the month, and the amount is scaled by their ratio. For example,
                                // 100 at rate 7.0 over rate 6.5 becomes 107.69.
                                if (bfbz != bzdm)
                                {
                                    double bfhl = svr.Gethl(svr.Getbicode(bfbz), hzsj);
                                    double ybhl = svr.Gethl(svr.Getbicode(bzdm), hzsj);
                                    // A zero from either lookup counts as a missing rate and
                                    // aborts the whole import, so no partly filled table is
                                    // returned.
                                    if (!(bfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * bfhl / ybhl, 2);
                                }
                                bf = amt;
                                break;
                        }
                    }
                    bf = Server.Round(bf, 2);
                    // EXW adds the fee to the total, and every other term except FOB subtracts it.
                    // Insurance is settled first, so a freight rate below applies to the total
                    // already adjusted by bf.
                    if (DecHead["cj_type"].InnerText == "EXW")
                        cjzj += bf;
                    else
                        cjzj -= bf;

                    if (Convert.ToDouble(DecHead["yf"].InnerText) > 0)
                    {
                        type = DecHead["yf_type"].InnerText;
                        switch (type)
                        {
                            case "1":
                                // Freight type "1" is a rate on the adjusted cjzj, scaled like
                                // insurance. Type "2" contributes nothing, so yf stays 0.
                                yf = cjzj * Convert.ToDouble(DecHead["yf"].InnerText) / 1000d / 1000d;
                                break;
                            case "2":
                                break;
                            case "3":
                                string yfbz = DecHead["Yf_bz"].InnerText;
                                amt = Convert.ToDouble(DecHead["yf"].InnerText);
                                // Same currency conversion and zero-rate check as for insurance,
                                // using the Yf_bz currency.
                                if (yfbz != bzdm)
                                {
                                    double yfhl = svr.Gethl(svr.Getbicode(yfbz), hzsj);
                                    double ybhl = svr.Gethl(svr.Getbicode(bzdm), hzsj);
                                    if (!(yfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * yfhl / ybhl, 2);
                                }
                                yf = amt;
                                break;
                        }
                    }
                    yf = Server.Round(yf, 2);
                    if (DecHead["cj_type"].InnerText == "EXW")
                        cjzj += yf;
                    else
                        cjzj -= yf;
                }
                #endregion

                // hgdw is never assigned, so every row gets an empty consignee.
                string hgdw = "";
                // yfhj sums the rounded item shares. maxRow tracks the item with the largest share
                // for the remainder step after the loop.
                double yfhj = 0;
                DataRow maxRow = null;
                for (int i = 0; i < DecLists.ChildNodes.Count; i++)
                {
                    XmlNode DecList = DecLists.ChildNodes[i];
                    DataRow r = minfo.NewRow();
                    r["cpcode"] = cpcode;
                    // bsm keeps the full declaration number, and the currency pass after this loop
                    // selects rows by it.
                    r["bsm"] = willDec["DecHead"]["bgd_no"].InnerText;
                    r["hgdjc_no"] = willDec["DecHead"]["hgdjc_no"].InnerText;
                    // Item number: characters 10 to 18 of the declaration number, followed by the
                    // 1-based index padded to three digits, so the second item ends in 002. The
                    // declaration number needs at least 18 characters or Substring throws.
                    r["bgd_no"] = willDec["DecHead"]["bgd_no"].InnerText.Substring(9, 9) + (i + 1).ToString("000");
                    r["hxd_no"] = "";
                    // ParseExact accepts only the yyyyMMdd layout and throws on anything else.
                    r["lj_date"] = DateTime.ParseExact(willDec["DecHead"]["lj_date"].InnerText, "yyyyMMdd", null);
                    r["kacode"] = "";
                    r["ht_no"] = willDec["DecHead"]["ht_no"].InnerText;
                    r["yd_no"] = "";
                    r["consignee"] = hgdw;
                    r["gbcode"] = "";
                    r["hzdwdqdm"] = "";
                    r["tdcode"] = willDec["DecHead"]["my_type"].InnerText;
                    r["cjname"] = willDec["DecHead"]["cj_type"].InnerText;
                    r["cmcode"] = DecList["cmcode"].InnerText;
                    r["hgcmname"] = DecList["cm_name"].InnerText;
                    r["dwcode"] = DecList["Cj_unit"].InnerText;
                    // An empty unit code forces the quantity to 0 without reading it. Otherwise
                    // the quantity text must parse as a double. The second and third units below
                    // follow the same rule.
                    if (DecList["Cj_unit"].InnerText == "")
                        r["bg_qnt"] = 0;
                    else
                        r["bg_qnt"] = Convert.ToDouble(DecList["Cj_qnt"].InnerText);
                    r["dwcode2"] = DecList["Fd_unit"].InnerText;
                    if (DecList["Fd_unit"].InnerText == "")
                        r["bg_qnt2"] = 0;
                    else
                        r["bg_qnt2"] = Convert.ToDouble(DecList["Fd_qnt"].InnerText);
                    r["dwcode3"] = DecList["No2_Fd_unit"].InnerText;
                    if (DecList["No2_Fd_unit"].InnerText == "")
                        r["bg_qnt3"] = 0;
                    else
                        r["bg_qnt3"] = Convert.ToDouble(DecList["No2_Fd_qnt"].InnerText);
                    r["biname"] = DecList["Yb_bz"].InnerText;
                    // Every item of a declaration carries the declaration's full freight and
                    // insurance, not a share of them.
                    r["yf_amt"] = yf;
                    r["bf_amt"] = bf;
                    // Each item gets the adjusted total in proportion to its own amount. With ybzj
                    // 1000 and cjzj 940, an item of 400 gets 400 * 940 / 1000 = 376.00.
                    r["yb_amt"] = Server.Round(Convert.ToDouble(DecList["yb_amt"].InnerText) * cjzj / ybzj, 2);
                    yfhj += Convert.ToDouble(r["yb_amt"]);
                    if (maxRow == null)
                    {
                        maxRow = r;
                    }
                    else
                    {
                        // Strict greater-than keeps the first of several equally large items.
                        if (Convert.ToDouble(r["yb_amt"]) > Convert.ToDouble(maxRow["yb_amt"]))
                            maxRow = r;
                    }

                    minfo.Rows.Add(r);
                }

                // Mode "1" adds the gap between the rounded total and the sum of rounded shares to
                // the largest item so the shares add up exactly. Three items of 100 with cjzj 100
                // each round to 33.33, the sum is 99.99, and the first item becomes 33.34.
                if (fobJsMode == "1")
                {
                    maxRow["yb_amt"] = Convert.ToDouble(maxRow["yb_amt"]) + Server.Round(cjzj, 2) - Server.Round(yfhj, 2);
                }

                // Picks this declaration's rows by comparing the first 18 characters of bsm with
                // the declaration number, then fills usd_amt on each.
                foreach (DataRow r in minfo.Select("substring(bsm,1,18)='" + willDec["DecHead"]["bgd_no"].InnerText + "'"))
                {
                    // Amounts in USD are copied as they are. Otherwise yb_amt is scaled by the
                    // bzdm rate over the rate looked up under "502", and a zero "502" rate stops
                    // the import.
                    if (bzdm == "USD")
                    {
                        r["usd_amt"] = r["yb_amt"];
                    }
                    else
                    {
                        double usdhl = svr.Gethl("502", hzsj);
                        if (usdhl == 0)
                        {
                            throw new Exception("报关单的成交币别不是美元，需要设置美元汇率！");
                        }
                        r["usd_amt"] = Server.Round(Convert.ToDouble(r["yb_amt"]) * svr.Gethl(svr.Getbicode(bzdm), hzsj)
                             / usdhl, 2);
                    }
                }

            }
            // An import that yields no rows throws instead of returning an empty table.
            if (minfo.Rows.Count > 0)
            {
                return minfo;
            }
            else
            {
                throw new Exception("报关单数据读取失败！");
            }
        }

        /// <summary>
        /// 导入报关单EXCEL
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public DataTable ImportTaxExcel(string fileName, string fobJsMode)
        {
            // Reads Sheet1 in one column layout and keeps the rows of this company. It groups them
            // by the 18-character bsm to get one total per declaration, derives fees, then splits
            // each total back onto the item rows. Unlike ImportXML, fees are always subtracted and
            // usd_amt is copied from the sheet.
            string strCon = "";
            // An .xlsx file opens through the ACE 12.0 provider and any other extension through
            // Jet 4.0. HDR=Yes takes column names from the first row, and IMEX=1 reads mixed-type
            // columns as text.
            if(Path.GetExtension(fileName).ToLower() == ".xlsx")
                strCon  = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + fileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
            else
                strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
            OleDbConnection myConn = new OleDbConnection(strCon);
            myConn.Open();
            string strCom = "";
            OleDbDataAdapter ada = null;
            strCom = "select * from [Sheet1$]";
            ada = new OleDbDataAdapter(strCom, strCon);

            DataTable rscsv = new DataTable();
            // The whole sheet is loaded into memory before any row is processed.
            ada.Fill(rscsv);

            myConn.Close();

            Server svr = new Server(cpcode);
            // Headers are renamed to the names used below and in CreateBgdTable. If a header is
            // missing from the sheet, the column indexer returns null and the rename throws
            // NullReferenceException.
            rscsv.Columns["海关企业代码"].ColumnName = "cpcode";
            rscsv.Columns["标识码"].ColumnName = "bsm";
            rscsv.Columns["提运单号"].ColumnName = "yd_no";
            rscsv.Columns["出口日期"].ColumnName = "lj_date";
            rscsv.Columns["海关出口货物报关单申报日期"].ColumnName = "sb_date";
            rscsv.Columns["贸易国（地区）"].ColumnName = "gbcode";
            rscsv.Columns["海关关区（口岸）代码"].ColumnName = "kacode";
            rscsv.Columns["出口合同号"].ColumnName = "ht_no";
            rscsv.Columns["海关成交方式代码"].ColumnName = "cjfs";
            rscsv.Columns["货主单位地区代码"].ColumnName = "hzdwdqdm";
            rscsv.Columns["监管方式代码"].ColumnName = "tdcode";
            rscsv.Columns["备案号"].ColumnName = "hgdjc_no";
            rscsv.Columns["海关商品名称"].ColumnName = "hgcmname";
            rscsv.Columns["出口商品代码"].ColumnName = "cmcode";
            rscsv.Columns["申报数量"].ColumnName = "bg_qnt";
            rscsv.Columns["申报计量单位代码"].ColumnName = "dwcode";
            rscsv.Columns["出口数量"].ColumnName = "bg_qnt2";
            rscsv.Columns["第一计量单位代码"].ColumnName = "dwcode2";
            rscsv.Columns["第二出口数量"].ColumnName = "bg_qnt3";
            rscsv.Columns["第二计量单位代码"].ColumnName = "dwcode3";
            rscsv.Columns["美元离岸价"].ColumnName = "usd_amt";
            rscsv.Columns["成交海关货币数字名称"].ColumnName = "cjbz";
            rscsv.Columns["成交总价"].ColumnName = "cjzj";
            rscsv.Columns["运费计算方式名称"].ColumnName = "yf_flag";
            rscsv.Columns["运费海关货币数字代码"].ColumnName = "yfbz";
            rscsv.Columns["运费汇率"].ColumnName = "yfl";
            rscsv.Columns["保费计算方式代码"].ColumnName = "bf_flag";
            rscsv.Columns["保费海关货币数字代码"].ColumnName = "bfbz";
            rscsv.Columns["保费汇率"].ColumnName = "bfl";
            rscsv.Columns["出口报关单号"].ColumnName = "bgd_no";

            // dt gets the same columns but no rows. It collects one row per declaration, and that
            // row's cjzj becomes the sum of all its items.
            DataTable dt = rscsv.Clone();
            foreach (DataRow dr in rscsv.Rows)
            {
                // Codes are translated in place on rscsv itself, so the item rows read again later
                // already hold translated values. The currency columns then hold codes that Gethl
                // takes directly. Cells cast with (string) must not be empty, because DBNull
                // cannot be cast; optional cells are tested first.
                dr["gbcode"] = svr.Getgbcode((string)dr["gbcode"]);
                dr["kacode"] = svr.Getkacode((string)dr["kacode"]);
                dr["cjfs"] = svr.Getcjcode((string)dr["cjfs"]);
                dr["tdcode"] = svr.Gettdcode((string)dr["tdcode"]);
                if (dr["hzdwdqdm"] == DBNull.Value)
                    dr["hzdwdqdm"] = "";
                if (dr["hgdjc_no"] == DBNull.Value)
                    dr["hgdjc_no"] = "";
                dr["dwcode"] = svr.Getdwcode((string)dr["dwcode"]);
                if (dr["dwcode2"] != DBNull.Value)
                    dr["dwcode2"] = svr.Getdwcode((string)dr["dwcode2"]);
                if (dr["dwcode3"] != DBNull.Value)
                    dr["dwcode3"] = svr.Getdwcode((string)dr["dwcode3"]);
                dr["cjbz"] = svr.Getbicode((string)dr["cjbz"]);
                if (dr["yfbz"] != DBNull.Value)
                    dr["yfbz"] = svr.Getbicode((string)dr["yfbz"]);
                if (dr["bfbz"] != DBNull.Value)
                    dr["bfbz"] = svr.Getbicode((string)dr["bfbz"]);
                // bsm is cut to its first 18 characters, and bgd_no to 12 characters starting at
                // the tenth. Shorter cells make Substring throw.
                dr["bsm"] = (dr["bsm"] as string).Substring(0, 18);
                dr["bgd_no"] = (dr["bgd_no"] as string).Substring(9, 12);
                // Rows whose company code differs from cpcode never enter dt, so no declaration is
                // formed from them.
                if ((string)dr["cpcode"] == cpcode)
                {
                    DataRow[] drs = dt.Select("substring(bsm,1,18)='" + (string)dr["bsm"] + "'");
                    if (drs.Length > 0)
                    {
                        // A repeated declaration adds its item total to the first row's cjzj,
                        // rounded to two places. The first row found for each bsm keeps its own
                        // dates and fee fields.
                        drs[0]["cjzj"] = Server.Round(Convert.ToDouble(drs[0]["cjzj"]) + Convert.ToDouble(dr["cjzj"]),2).ToString("0.00");
                    }
                    else
                    {
                        dt.ImportRow(dr);
                    }
                }
            }

            DataTable minfo = CreateBgdTable();
            foreach (DataRow row in dt.Rows)
            {
                // The rate period is the year and month of the export date, as in ImportXML.
                string hzsj = Convert.ToDateTime(row["lj_date"]).ToString("yyyyMM");
                string bzdm = (row["cjbz"] as string).Trim();
                double ybzj = 0;
                double cjzj = 0;
                double yf = 0, bf = 0;
                ybzj = Convert.ToDouble(row["cjzj"]);
                cjzj = Convert.ToDouble(row["cjzj"]);
                // Trade term code "3" skips fee derivation entirely, leaving cjzj equal to ybzj.
                // Other codes subtract insurance and then freight.
                if ((string)row["cjfs"] != "3")
                {
                    string type = "";
                    double amt = 0;
                    // The insurance type is a text label here. The rate label scales bfl by one
                    // million as in ImportXML, the total label treats bfl as an amount and
                    // converts it when the currency differs, and any other label leaves bf at 0.
                    if (Convert.ToDouble(row["bfl"]) > 0)
                    {
                        type = (row["bf_flag"] as string).Trim();
                        switch (type)
                        {
                            case "保险费率":
                                bf = cjzj * Convert.ToDouble(row["bfl"]) / 1000d / 1000d;
                                break;
                            case "保险费总价":
                                string bfbz = (row["bfbz"] as string).Trim();
                                amt = Convert.ToDouble(row["bfl"]);
                                if (bfbz != bzdm)
                                {
                                    // No Getbicode call is needed, because bfbz and bzdm were
                                    // already turned into codes in the first pass.
                                    double bfhl = svr.Gethl(bfbz, hzsj);
                                    double ybhl = svr.Gethl(bzdm, hzsj);
                                    if (!(bfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * bfhl / ybhl,2);
                                }
                                bf = amt;
                                break;
                        }
                    }
                    bf = Server.Round(bf, 2);
                    cjzj -= bf;
                    // Freight labels follow the same pattern, applied to the total already reduced
                    // by bf. The per-ton unit price label adds nothing, so yf stays 0.
                    if (Convert.ToDouble(row["yfl"]) > 0)
                    {
                        type = (row["yf_flag"] as string).Trim();
                        switch (type)
                        {
                            case "运费率":
                                yf = cjzj * Convert.ToDouble(row["yfl"]) / 1000d / 1000d;
                                break;
                            case "每吨货物的运费单价":
                                break;
                            case "运费总价":
                                string yfbz = (row["yfbz"] as string).Trim();
                                amt = Convert.ToDouble(row["yfl"]);
                                if (yfbz != bzdm)
                                {
                                    double yfhl = svr.Gethl(yfbz, hzsj);
                                    double ybhl = svr.Gethl(bzdm, hzsj);
                                    if (!(yfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * yfhl / ybhl,2);
                                }
                                yf = amt;
                                break;
                        }
                    }
                    yf = Server.Round(yf, 2);
                    cjzj -= yf;
                }

                double yfhj = 0;
                DataRow maxRow = null;
                // Item rows are taken again from the full rscsv, matched on the 18-character bsm,
                // so every item of the declaration gets its own output row.
                foreach (DataRow dr in rscsv.Select("substring(bsm,1,18)='" + (string)row["bsm"] + "'"))
                {
                    DataRow r = minfo.NewRow();
                    r["cpcode"] = cpcode;
                    r["bsm"] = (Convert.ToString(dr["bsm"])).Substring(0, 18);
                    r["bgd_no"] = dr["bgd_no"];
                    r["hxd_no"] = "";
                    // SetDefaultValue turns empty cells into empty strings for the text columns.
                    // Dates and the first quantity are copied as read.
                    r["hgdjc_no"] = SetDefaultValue(dr["hgdjc_no"], "");
                    r["lj_date"] = dr["lj_date"];
                    r["kacode"] = SetDefaultValue(dr["kacode"], "");
                    r["ht_no"] = SetDefaultValue(dr["ht_no"], "");
                    r["yd_no"] = SetDefaultValue(dr["yd_no"], "");
                    r["gbcode"] = SetDefaultValue(dr["gbcode"], "");
                    r["tdcode"] = SetDefaultValue(dr["tdcode"], "");
                    r["cjcode"] = SetDefaultValue(dr["cjfs"], "");
                    r["hzdwdqdm"] = SetDefaultValue(dr["hzdwdqdm"], "");
                    r["cmcode"] = SetDefaultValue(dr["cmcode"], "");
                    r["hgcmname"] = SetDefaultValue(dr["hgcmname"], "");
                    r["dwcode"] = SetDefaultValue(dr["dwcode"], "");
                    r["bg_qnt"] = dr["bg_qnt"];
                    // If copying the second or third unit or quantity throws, that column falls
                    // back to an empty string or 0 and the import continues.
                    try
                    {
                        r["dwcode2"] = SetDefaultValue(dr["dwcode2"], "");
                    }
                    catch
                    {
                        r["dwcode2"] = "";
                    }
                    r["bg_qnt2"] = dr["bg_qnt2"];
                    try
                    {
                        r["dwcode3"] = SetDefaultValue(dr["dwcode3"], "");
                    }
                    catch
                    {
                        r["dwcode3"] = "";
                    }
                    try
                    {
                        r["bg_qnt3"] = dr["bg_qnt3"];
                    }
                    catch
                    {
                        r["bg_qnt3"] = 0;
                    }
                    r["bicode"] = dr["cjbz"];
                    r["yf_amt"] = yf;
                    r["bf_amt"] = bf;
                    // Share of the adjusted total in proportion to the item's own cjzj cell, where
                    // ybzj is the declaration's summed total, as in the worked example in
                    // ImportXML.
                    r["yb_amt"] = Server.Round(Convert.ToDouble(dr["cjzj"]) * cjzj / ybzj,2);
                    // The USD value comes straight from the sheet and is not recomputed from the
                    // share.
                    r["usd_amt"] = dr["usd_amt"];

                    yfhj += Convert.ToDouble(r["yb_amt"]);
                    if (maxRow == null)
                    {
                        maxRow = r;
                    }
                    else
                    {
                        if (Convert.ToDouble(r["yb_amt"]) > Convert.ToDouble(maxRow["yb_amt"]))
                            maxRow = r;
                    }

                    minfo.Rows.Add(r);
                }

                // Same remainder step as in ImportXML, but cjzj and yfhj are not rounded before
                // taking their difference.
                if (fobJsMode == "1")
                {
                    maxRow["yb_amt"] = Convert.ToDouble(maxRow["yb_amt"]) + cjzj - yfhj;
                }
            }
            if (minfo.Rows.Count > 0)
            {
                return minfo;
            }
            else
            {
                throw new Exception("报关单数据读取失败！");
            }
        }

        /// <summary>
        /// 导入报关单EXCEL
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public DataTable ImportExcel(string fileName, string fobJsMode)
        {
            // Second sheet layout, always opened with the Jet 4.0 provider whatever the extension.
            // Unlike ImportTaxExcel, rows are not filtered by company code, and bsm is used as
            // read, not cut to 18 characters.
            string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
            OleDbConnection myConn = new OleDbConnection(strCon);
            myConn.Open();
            string strCom = "";
            OleDbDataAdapter ada = null;
            strCom = "select * from [Sheet1$]";
            ada = new OleDbDataAdapter(strCom, strCon);

            DataTable rscsv = new DataTable();
            ada.Fill(rscsv);

            myConn.Close();

            Server svr = new Server(cpcode);
            // These headers differ from the other layout. A missing one throws on rename in the
            // same way.
            rscsv.Columns["报关单号"].ColumnName = "bsm";
            rscsv.Columns["提运单号码"].ColumnName = "yd_no";
            rscsv.Columns["进出口日期"].ColumnName = "lj_date";
            rscsv.Columns["申报日期"].ColumnName = "sb_date";
            rscsv.Columns["运抵国(地区)"].ColumnName = "gbcode";
            rscsv.Columns["进出口岸"].ColumnName = "kacode";
            rscsv.Columns["合同协议号"].ColumnName = "ht_no";
            rscsv.Columns["成交方式"].ColumnName = "cjfs";
            rscsv.Columns["境内货源地"].ColumnName = "hzdwdqname";
            rscsv.Columns["贸易方式/监管方式"].ColumnName = "tdcode";
            rscsv.Columns["备案号"].ColumnName = "hgdjc_no";
            rscsv.Columns["物料名称"].ColumnName = "hgcmname";
            rscsv.Columns["HS编码"].ColumnName = "cmcode";
            rscsv.Columns["申报数量"].ColumnName = "bg_qnt";
            rscsv.Columns["申报单位"].ColumnName = "dwcode";
            rscsv.Columns["法定数量"].ColumnName = "bg_qnt2";
            rscsv.Columns["法定单位"].ColumnName = "dwcode2";
            rscsv.Columns["第二数量"].ColumnName = "bg_qnt3";
            rscsv.Columns["第二单位"].ColumnName = "dwcode3";
            rscsv.Columns["统计美元价"].ColumnName = "usd_amt";
            rscsv.Columns["币制"].ColumnName = "cjbz";
            rscsv.Columns["总价"].ColumnName = "cjzj";
            rscsv.Columns["运费标记"].ColumnName = "yf_flag";
            rscsv.Columns["运费币制"].ColumnName = "yfbz";
            rscsv.Columns["运费／率"].ColumnName = "yfl";
            rscsv.Columns["保险费标记"].ColumnName = "bf_flag";
            rscsv.Columns["保险费币制"].ColumnName = "bfbz";
            rscsv.Columns["保险费／率"].ColumnName = "bfl";
            rscsv.Columns["报关单项号"].ColumnName = "bgd_no";

            DataTable dt = rscsv.Clone();
            foreach (DataRow dr in rscsv.Rows)
            {
                dr["gbcode"] = svr.Getgbcode((string)dr["gbcode"]);
                dr["kacode"] = svr.Getkacode((string)dr["kacode"]);
                dr["cjfs"] = svr.Getcjcode((string)dr["cjfs"]);
                dr["tdcode"] = svr.Gettdcode((string)dr["tdcode"]);
                dr["dwcode"] = svr.Getdwcode((string)dr["dwcode"]);
                if (dr["dwcode2"] != DBNull.Value)
                    dr["dwcode2"] = svr.Getdwcode((string)dr["dwcode2"]);
                if (dr["dwcode3"] != DBNull.Value)
                    dr["dwcode3"] = svr.Getdwcode((string)dr["dwcode3"]);
                // An empty or DBNull export date falls back to the declaration date, so the rate
                // period below can still be derived when sb_date is filled.
                if (dr["lj_date"] == DBNull.Value || Convert.ToString(dr["lj_date"]) =="")
                    dr["lj_date"] = dr["sb_date"];
                dr["cjbz"] = svr.Getbicode((string)dr["cjbz"]);
                // As in the other sheet layout, an empty freight or insurance currency is left
                // as it is.
                if (dr["yfbz"] != DBNull.Value)
                    dr["yfbz"] = svr.Getbicode((string)dr["yfbz"]);
                if (dr["bfbz"] != DBNull.Value)
                    dr["bfbz"] = svr.Getbicode((string)dr["bfbz"]);

                // bgd_no becomes characters 10 to 18 of bsm plus the item number cell read as a
                // number and padded to three digits, so a cell holding 2 gives the suffix 002.
                dr["bgd_no"] = ((dr["bsm"] as string).Substring(9, 9) + Convert.ToDouble(dr["bgd_no"]).ToString("000"));
                // Grouping works as in ImportTaxExcel: the first row per bsm is kept, and later
                // rows add their cjzj to it.
                DataRow[] drs = dt.Select("substring(bsm,1,18)='" + (string)dr["bsm"] + "'");
                if (drs.Length > 0)
                {
                    drs[0]["cjzj"] = Server.Round(Convert.ToDouble(drs[0]["cjzj"]) + Convert.ToDouble(dr["cjzj"]),2).ToString("0.00");
                }
                else
                {
                    dt.ImportRow(dr);
                }
            }

            DataTable minfo = CreateBgdTable();
            foreach (DataRow row in dt.Rows)
            {
                string hzsj = Convert.ToDateTime(row["lj_date"]).ToString("yyyyMM");
                string bzdm = (row["cjbz"] as string).Trim();
                double ybzj = 0;
                double cjzj = 0;
                double yf = 0, bf = 0;
                ybzj = Convert.ToDouble(row["cjzj"]);
                cjzj = Convert.ToDouble(row["cjzj"]);
                // Fee derivation matches ImportTaxExcel, except that the fee type cells hold the
                // codes "1", "2" and "3" used in ImportXML instead of text labels.
                if ((string)row["cjfs"] != "3")
                {
                    string type = "";
                    double amt = 0;
                    if (Convert.ToDouble(row["bfl"]) > 0)
                    {
                        type = (row["bf_flag"] as string).Trim();
                        switch (type)
                        {
                            case "1":
                                bf = cjzj * Convert.ToDouble(row["bfl"]) / 1000d / 1000d;
                                break;
                            case "3":
                                string bfbz = (row["bfbz"] as string).Trim();
                                amt = Convert.ToDouble(row["bfl"]);
                                if (bfbz != bzdm)
                                {
                                    double bfhl = svr.Gethl(bfbz, hzsj);
                                    double ybhl = svr.Gethl(bzdm, hzsj);
                                    if (!(bfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("保险费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * bfhl / ybhl, 2);
                                }
                                bf = amt;
                                break;
                        }
                    }
                    bf = Server.Round(bf, 2);
                    cjzj -= bf;
                    if (Convert.ToDouble(row["yfl"]) > 0)
                    {
                        type = (row["yf_flag"] as string).Trim();
                        switch (type)
                        {
                            case "1":
                                yf = cjzj * Convert.ToDouble(row["yfl"]) / 1000d / 1000d;
                                break;
                            case "2":
                                break;
                            case "3":
                                string yfbz = (row["yfbz"] as string).Trim();
                                amt = Convert.ToDouble(row["yfl"]);
                                if (yfbz != bzdm)
                                {
                                    double yfhl = svr.Gethl(yfbz, hzsj);
                                    double ybhl = svr.Gethl(bzdm, hzsj);
                                    if (!(yfhl != 0 && ybhl != 0))
                                    {
                                        throw new Exception("运费的币别与报关单的成交币别不一致，需要设置对应的币别汇率！");
                                    }
                                    amt = Server.Round(amt * yfhl / ybhl, 2);
                                }
                                yf = amt;
                                break;
                        }
                    }
                    yf = Server.Round(yf, 2);
                    cjzj -= yf;
                }

                double yfhj = 0;
                DataRow maxRow = null;
                // Items are reselected from rscsv by bsm, so each grouped declaration expands back
                // into one output row per item.
                foreach (DataRow dr in rscsv.Select("substring(bsm,1,18)='" + (string)row["bsm"] + "'"))
                {
                    DataRow r = minfo.NewRow();
                    r["cpcode"] = cpcode;
                    r["bsm"] = (Convert.ToString(dr["bsm"])).Substring(0, 18);
                    r["bgd_no"] = dr["bgd_no"];
                    r["hxd_no"] = "";
                    r["hgdjc_no"] = SetDefaultValue(dr["hgdjc_no"], "");
                    r["lj_date"] = dr["lj_date"];
                    r["kacode"] = SetDefaultValue(dr["kacode"], "");
                    r["ht_no"] = SetDefaultValue(dr["ht_no"], "");
                    r["yd_no"] = SetDefaultValue(dr["yd_no"], "");
                    r["gbcode"] = SetDefaultValue(dr["gbcode"], "");
                    r["tdcode"] = SetDefaultValue(dr["tdcode"], "");
                    r["cjcode"] = SetDefaultValue(dr["cjfs"], "");
                    r["cmcode"] = SetDefaultValue(dr["cmcode"], "");
                    r["hgcmname"] = SetDefaultValue(dr["hgcmname"], "");
                    r["dwcode"] = SetDefaultValue(dr["dwcode"], "");
                    r["bg_qnt"] = dr["bg_qnt"];
                    try
                    {
                        r["dwcode2"] = SetDefaultValue(dr["dwcode2"], "");
                    }
                    catch
                    {
                        r["dwcode2"] = "";
                    }
                    r["bg_qnt2"] = dr["bg_qnt2"];
                    try
                    {
                        r["dwcode3"] = SetDefaultValue(dr["dwcode3"], "");
                    }
                    catch
                    {
                        r["dwcode3"] = "";
                    }
                    try
                    {
                        r["bg_qnt3"] = dr["bg_qnt3"];
                    }
                    catch
                    {
                        r["bg_qnt3"] = 0;
                    }
                    r["bicode"] = dr["cjbz"];
                    r["yf_amt"] = yf;
                    r["bf_amt"] = bf;
                    r["yb_amt"] = Server.Round(Convert.ToDouble(dr["cjzj"]) * cjzj / ybzj, 2);
                    // usd_amt is copied from the sheet, not converted from the share.
                    r["usd_amt"] = dr["usd_amt"];

                    yfhj += Convert.ToDouble(r["yb_amt"]);
                    if (maxRow == null)
                    {
                        maxRow = r;
                    }
                    else
                    {
                        if (Convert.ToDouble(r["yb_amt"]) > Convert.ToDouble(maxRow["yb_amt"]))
                            maxRow = r;
                    }

                    minfo.Rows.Add(r);
                }

                // Remainder step without rounding, as in ImportTaxExcel.
                if (fobJsMode == "1")
                {
                    maxRow["yb_amt"] = Convert.ToDouble(maxRow["yb_amt"]) + cjzj - yfhj;
                }
            }
            // An empty sheet produces no rows and ends in the same exception as the other
            // importers.
            if (minfo.Rows.Count > 0)
            {
                return minfo;
            }
            else
            {
                throw new Exception("报关单数据读取失败！");
            }
        }
    }
}
