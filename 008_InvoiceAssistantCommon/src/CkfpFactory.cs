using System;
using System.Data;
using Belsadex.Common;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 出口发票的开票文件工厂，由 Belsadex.Common.Server 的出口发票数据生成（InvoiceAssistant.AutomaticInvoicing
    /// 在 Belsadex.Common 之上，所以它不在 Server 类里，而是 Server 的扩展方法）
    /// </summary>
    public static class CkfpFactory
    {
        /// <summary>

        /// 获取出口发票发票工厂

        /// </summary>

        public static InvoiceAssistant.AutomaticInvoicing.InvoiceFactory GetCkfpFactory(this Server server, string ckfp_ID)

        {

            // Stays null when the invoice has no rows, so callers get null rather than an empty
            // factory; any failure inside the try is rethrown to the caller.
            AutomaticInvoicing.InvoiceFactory factory = null;

            try

            {

                DataRow configuration = Server.GetConfiguration();

                DataTable dt = server.GetCkfpData(ckfp_ID);

                if (dt.Rows.Count > 0)

                {

                    // CkfpType "0" selects paper invoices; any other value selects fully digital
                    // electronic invoices.
                    if ((string)configuration["CkfpType"] == "0")

                    {

                        factory = new AutomaticInvoicing.PaperInvoiceFactory();

                    }

                    else

                    {

                        factory = new AutomaticInvoicing.DigitalElectronicInvoiceFactory();

                    }

                    // CkfpUpperLimit must be a whole-number string, otherwise int.Parse throws.
                    factory.AmountUpperLimit = int.Parse((string)configuration["CkfpUpperLimit"]);

                    if ((string)configuration["CkfpListFlag"] == "1")

                        factory.IsSupportList = true;

                    else

                        factory.IsSupportList = false;

                    if ((string)configuration["CkfpAllTaxRateFlag"] == "1")

                        factory.IsSupportAllTaxRate = true;

                    else

                        factory.IsSupportAllTaxRate = false;



                    AutomaticInvoicing.Invoice invoice = new AutomaticInvoicing.Invoice();

                    invoice.Xfsh = (string)configuration["QyxxNsrsbh"];

                    invoice.Xfmc = (string)configuration["QyxxNsrmc"];

                    invoice.XfAddress = (string)configuration["QyxxAddress"];

                    invoice.XfTel = (string)configuration["QyxxTel"];

                    invoice.Xfdzdh = (string)configuration["QyxxAddress"] + (string)configuration["QyxxTel"];

                    invoice.Xfyhzh = (string)configuration["QyxxBankName"] + (string)configuration["QyxxAccount"];

                    invoice.Spbmbbh = (string)configuration["CkfpSpbmbbh"];

                    invoice.Gfsh = (string)dt.Rows[0]["gfnsrsbh"];

                    invoice.Gfmc = (string)dt.Rows[0]["gfnsrmc"];

                    invoice.Gfdzdh = (string)dt.Rows[0]["gfdzdh"];

                    invoice.Gfyhzh = (string)dt.Rows[0]["gfyhzh"];

                    invoice.Kpr = (string)configuration["QyxxKpr"];

                    invoice.Skr = (string)configuration["QyxxSkr"];

                    invoice.Fhr = (string)configuration["QyxxFhr"];

                    invoice.Hsbz = "0";

                    // A zero decimal with scale 2, so the total keeps two decimal places when it
                    // is added to and formatted.
                    decimal ybAmtTotal = new decimal(0, 0, 0, false, 2);

                    foreach (DataRow row in dt.Rows)

                    {

                        AutomaticInvoicing.InvoiceItem item = new AutomaticInvoicing.InvoiceItem();

                        item.Spmc = (string)row["hgcmname"];

                        item.Spbm = (string)row["swcmcode"];

                        item.Spbmjc = (string)row["swcmname"];

                        item.Spbmmc = (string)row["swcmfullname"];

                        item.Ggxh = (string)row["ggxh"];

                        // Je is in RMB: the foreign amount times a rate quoted per 100 units,
                        // rounded to 2 places. For example, 1,000.00 at a rate of 710.50 gives
                        // 7,105.00.
                        item.Je = (decimal)Server.Round(Convert.ToDouble(row["yb_amt"]) * Convert.ToDouble(row["yb_hl"]) / 100.0, 2);

                        // ybAmtTotal totals the foreign-currency amounts, not the RMB amounts, because the
                        // remark placeholders {出口额} and {出口总额} report the export value in the
                        // invoice currency.
                        ybAmtTotal += (decimal)Server.Round(Convert.ToDouble(row["yb_amt"]), 2);

                        item.Jldw = (string)row["cmunit"];

                        item.Sl = Convert.ToDecimal(row["qnt"]);

                        // The configured unit mode decides which unit and quantity go on the line.
                        // For "2" and "3", an empty second or third declared unit leaves the
                        // defaults set just above in place. Any other mode value also keeps those
                        // defaults.
                        switch (((string)configuration["CkfpUnitMode"]))

                        {

                            case "0":

                                item.Jldw = (string)row["cmunit"];

                                item.Sl = Convert.ToDecimal(row["qnt"]);

                                break;

                            case "1":

                                item.Jldw = (string)row["sbjldw"];

                                item.Sl = Convert.ToDecimal(row["sb_qnt"]);

                                break;

                            case "2":

                                if ((string)row["dwname2"] != "")

                                {

                                    item.Jldw = (string)row["dwname2"];

                                    item.Sl = Convert.ToDecimal(row["bg_qnt2"]);

                                }

                                break;

                            case "3":

                                if ((string)row["dwname3"] != "")

                                {

                                    item.Jldw = (string)row["dwname3"];

                                    item.Sl = Convert.ToDecimal(row["bg_qnt3"]);

                                }

                                break;

                        }

                        // sb_flag 2 lines take the goods tax rate valid on the export date. Every
                        // other value is treated as a zero-rate line marked with the
                        // preferential-policy flags, unless the configured tax rate is 零税率, which
                        // clears those flags again.
                        if ((int)row["sb_flag"] == 2)

                        {

                            item.Slv = (decimal)server.GetCmzsl((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));

                            item.Syyhzcbz = "";

                            item.Lslbz = "";

                            item.Yhzcsm = "";

                        }

                        else

                        {

                            item.Slv = 0;

                            item.Syyhzcbz = "1";

                            item.Lslbz = "1";

                            item.Yhzcsm = "免税";

                            if ((string)configuration["CkfpTaxRate"] == "零税率")

                            {

                                item.Syyhzcbz = "";

                                item.Lslbz = "";

                                item.Yhzcsm = "";

                            }

                        }

                        // Unit price is the line amount divided by the quantity; a quantity of
                        // zero here makes the decimal division throw, and the try block rethrows
                        // it.
                        item.Dj = item.Je / item.Sl; 

                        if (!factory.IsSupportAllTaxRate)

                        {

                            // When mixed tax rates are not allowed, items are kept in ascending
                            // order of Slv by inserting after every existing item with a rate less
                            // than or equal to the new one. Equal rates keep their arrival order,
                            // so rates 0, 13, 0 end up as 0, 0, 13.
                            int insertPosition = 0;

                            for (int i = 0; i < invoice.Spxx.Count; i++)

                            {

                                if (item.Slv >= invoice.Spxx[i].Slv)

                                    insertPosition = i + 1;

                                else

                                {

                                    break;

                                }

                            }

                            invoice.Spxx.Insert(insertPosition, item);

                        }

                        else

                        {

                            invoice.Spxx.Add(item);

                        }

                    }

                   

                    // A non-empty fpnote on the first row is used as the remark as it is. Only
                    // otherwise is the configured template filled in, so an fpnote bypasses all
                    // placeholder substitution.
                    if(dt.Rows[0]["fpnote"]!=DBNull.Value && (string)dt.Rows[0]["fpnote"] != "")

                    {

                        invoice.Bz = (string)dt.Rows[0]["fpnote"];

                    }

                    else

                    {

                        invoice.Bz = (string)configuration["CkfpNote"];

                        double yf_bf_amt = 0;

                        // The export total adds freight and insurance from the first row to the
                        // summed foreign amount. For example, 10,000.00 + 300.00 + 50.00 gives
                        // 10,350.00.
                        yf_bf_amt = Convert.ToDouble(ybAmtTotal) + Convert.ToDouble(dt.Rows[0]["yf_amt"]) + Convert.ToDouble(dt.Rows[0]["bf_amt"]);

                        // Each placeholder is replaced only where the template contains it. Values
                        // are read from the first row only, since these fields belong to the
                        // invoice header.
                        invoice.Bz = invoice.Bz.Replace("{报关单编号}", (string)dt.Rows[0]["bsm"]);

                        invoice.Bz = invoice.Bz.Replace("{出口日期}", Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd"));

                        invoice.Bz = invoice.Bz.Replace("{出口额}", ybAmtTotal.ToString("0.00"));

                        invoice.Bz = invoice.Bz.Replace("{出口总额}", yf_bf_amt.ToString("0.00"));

                        // Keeps at least 2 and up to 6 decimals, so a rate like 650.1234 is not
                        // cut to 650.12.
                        invoice.Bz = invoice.Bz.Replace("{汇率}", Convert.ToDouble(dt.Rows[0]["yb_hl"]).ToString("0.00####"));

                        invoice.Bz = invoice.Bz.Replace("{币种}", (string)dt.Rows[0]["biname"]);

                        invoice.Bz = invoice.Bz.Replace("{币种简称}", (string)dt.Rows[0]["bicode"]);

                        invoice.Bz = invoice.Bz.Replace("{合同号}", (string)dt.Rows[0]["ht_no"]);

                        invoice.Bz = invoice.Bz.Replace("{运单号}", (string)dt.Rows[0]["yd_no"]);

                        invoice.Bz = invoice.Bz.Replace("{目的国}", (string)dt.Rows[0]["gbname"]);

                        invoice.Bz = invoice.Bz.Replace("{手册号}", (string)dt.Rows[0]["hgdjc_no"]);

                        // Spaces are stripped from the trade mode name. The joined name is '' when
                        // no code matches, so Replace is called on a string rather than on null.
                        invoice.Bz = invoice.Bz.Replace("{贸易方式}", (dt.Rows[0]["tdname"] as string).Replace(" ", ""));

                        // C&F is written as CNF in the remark.
                        invoice.Bz = invoice.Bz.Replace("{成交方式}", (dt.Rows[0]["cjname"] as string).Replace("C&F", "CNF"));

                        invoice.Bz = invoice.Bz.Replace("{运费}", Convert.ToDouble(dt.Rows[0]["yf_amt"]).ToString("0.00"));

                        invoice.Bz = invoice.Bz.Replace("{保费}", Convert.ToDouble(dt.Rows[0]["bf_amt"]).ToString("0.00"));

                    }

                    factory.InvoiceList.Add(invoice);

                }

            }

            catch (Exception ex)

            {

                throw ex;

            }

            return factory;

        }
    }
}
