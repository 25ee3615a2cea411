using System;


using System.Data;



using JalteRel.Data;


using System.Windows.Forms;

namespace InvoiceAssistant.Common

{
    /// <summary>

    /// 服务端

    /// </summary>

    public partial class Server

    {

        /// <summary>

        /// 获取出口发票

        /// </summary>

        public CkfpTssb GetCkfp(string ckfp_ID)

        {

            DataRow configuration = GetConfiguration();



            CkfpTssb ckfpTssb = new CkfpTssb();

            DataTable dt;





            // Cloud mode reads both tables from a single DataSet: table 0 holds header-plus-goods
            // rows and table 1 holds receipt rows. The local branch below must fill the same
            // fields in the same way.
            if (IsCloudDataMode())

            {
                /*--------------------------------------开始：前置服务器代码----------------------------------------------*/

                DataSet dtst = client.GetCkfp(Cpcode, ckfp_ID);
                dt = dtst.Tables[0];



                // Header fields are taken from the first row only. Every joined row repeats the
                // same ckfp columns, and each row also adds one goods line.
                if (dt.Rows.Count > 0)

                {

                    ckfpTssb.ckfp_ID       = (string)dt.Rows[0]["ckfp_ID"];

                    ckfpTssb.gfnsrmc       = (string)dt.Rows[0]["gfnsrmc"];

                    ckfpTssb.gfnsrsbh      = (string)dt.Rows[0]["gfnsrsbh"];  

                    ckfpTssb.gfdzdh        = (string)dt.Rows[0]["gfdzdh"];

                    ckfpTssb.gfyhzh        = (string)dt.Rows[0]["gfyhzh"];

                    ckfpTssb.bsm           = (string)dt.Rows[0]["bsm"];         

                    ckfpTssb.lj_date       = Convert.ToDateTime(dt.Rows[0]["lj_date"]);

                    ckfpTssb.hgdjc_no      = (string)dt.Rows[0]["hgdjc_no"];

                    ckfpTssb.inv_no        = (string)dt.Rows[0]["inv_no"];

                    ckfpTssb.note          = (string)dt.Rows[0]["note"];

                    // fpnote is the only header column checked for DBNull. Every other column is
                    // cast directly, so a null there throws InvalidCastException.
                    if (dt.Rows[0]["fpnote"] != DBNull.Value)

                    {

                        ckfpTssb.fpnote    = (string)dt.Rows[0]["fpnote"];

                    }

                    ckfpTssb.salesMan      = (string)dt.Rows[0]["salesMan"];

                    ckfpTssb.sb_ym         = (string)dt.Rows[0]["sb_ym"];

                    ckfpTssb.jxs_date      = Convert.ToDateTime(dt.Rows[0]["jxs_date"]);

                    ckfpTssb.ss_year       = (string)dt.Rows[0]["ss_year"];

                    ckfpTssb.dzbq_flag     = (string)dt.Rows[0]["dzbq_flag"];

                    ckfpTssb.jhfpl         = Convert.ToDouble(dt.Rows[0]["jhfpl"]);

                    ckfpTssb.bicode        = (string)dt.Rows[0]["bicode"];

                    ckfpTssb.yb_hl         = Convert.ToDouble(dt.Rows[0]["yb_hl"]);

                    ckfpTssb.usd_hl        = Convert.ToDouble(dt.Rows[0]["usd_hl"]);



                    foreach (DataRow row2 in dt.Rows)

                    {

                        TssbData bgd = new TssbData();

                        bgd.bgd_no      = (string)row2["bgd_no"];

                        bgd.hxd_no      = (string)row2["hxd_no"];

                        bgd.dlzm_no     = (string)row2["dlzm_no"];

                        bgd.swcmcode    = (string)row2["swcmcode"];

                        bgd.swcmname    = (string)row2["swcmname"];

                        bgd.hgcmname    = (string)row2["hgcmname"];

                        bgd.ggxh        = (string)row2["ggxh"];

                        bgd.cmcode      = (string)row2["cmcode"];

                        bgd.cmname      = (string)row2["cmname"];

                        bgd.cmunit      = (string)row2["cmunit"];

                        bgd.qnt         = Convert.ToDouble(row2["qnt"]);

                        bgd.amt         = Convert.ToDouble(row2["yb_amt"]);

                        // The column is aliased sub_sb_flag in the query so it does not clash with
                        // any sb_flag column from ckfp.*.
                        bgd.sb_flag     = (int)row2["sub_sb_flag"];

                        bgd.ywlxcode    = (string)row2["ywlxcode"];

                        bgd.ywlxname    = (string)row2["ywlx"];



                        ckfpTssb.TssbList.Add(bgd);

                    }

                }



                // Receipt rows are read even when table 0 has no rows, so CkshList can be filled
                // while the header fields stay unset.
                dt = dtst.Tables[1];

                foreach (DataRow row3 in dt.Rows)

                {

                    TssbData data2 = new TssbData();

                    data2.bgd_no        = (string)row3["bgd_no"];

                    data2.sb_no          = (string)row3["sb_no"];

                    data2.busicode      = (string)row3["busicode"];

                    data2.srpz_no       = (string)row3["srpz_no"];

                    data2.sh_date       = Convert.ToDateTime(row3["sh_date"]);

                    data2.bicode        = (string)row3["bicode"];

                    data2.biname        = (string)row3["biname"];          //增加：币种名称需要获取

                    data2.sh_yb_amt     = Convert.ToDouble(row3["sh_yb_amt"]);

                    data2.yb_amt        = Convert.ToDouble(row3["yb_amt"]);

                    data2.yb_hl         = Convert.ToDouble(row3["yb_hl"]);

                    // Rates are quoted per 100 units of foreign currency, so the product is
                    // divided by 100. For example, 500 at 650.00 gives 3,250.00 RMB.
                    data2.rmb_amt       = Round(data2.yb_amt * data2.yb_hl / 100.0, 2);

                    data2.fh_user       = (string)row3["fh_user"];

                    data2.fjksfh_yy     = (string)row3["fjksfh_yy"];

                    data2.stsh_yycd     = (string)row3["stsh_yycd"];

                    data2.stsh_yysm     = (string)row3["stsh_yysm"];

                    data2.stsh_jzclzl   = (string)row3["stsh_jzclzl"];

                    data2.stsh_jzclmc   = (string)row3["stsh_jzclmc"];

                    data2.stsh_rmb_amt  = Convert.ToDouble(row3["stsh_rmb_amt"]);

                    data2.htsh_date     = Convert.ToDateTime(row3["htsh_date"]);

                    data2.ht_no         = (string)row3["ht_no"];

                    data2.note          = (string)row3["note"];



                    ckfpTssb.CkshList.Add(data2);

                }

            }

            else

            {
            /*--------------------------------------结束：前置服务器代码----------------------------------------------*/



                dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.*,cmcode.name as cmname,cmcode.unit as cmunit,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp_sub.swcmcode,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.cmcode,iif(isnull(swcmcode.name),'','*' + swcmcode.name + '*' + swcmcode.fullname) as swcmname,ckfp_sub.qnt,ckfp_sub.yb_amt,ckfp_sub.sb_flag as sub_sb_flag,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join cmcode on cmcode.code=ckfp_sub.cmcode) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");



                if (dt.Rows.Count > 0)

                {

                    ckfpTssb.ckfp_ID       = (string)dt.Rows[0]["ckfp_ID"];

                    ckfpTssb.gfnsrmc       = (string)dt.Rows[0]["gfnsrmc"];

                    ckfpTssb.gfnsrsbh      = (string)dt.Rows[0]["gfnsrsbh"];

                    ckfpTssb.gfdzdh        = (string)dt.Rows[0]["gfdzdh"];

                    ckfpTssb.gfyhzh        = (string)dt.Rows[0]["gfyhzh"];

                    ckfpTssb.bsm           = (string)dt.Rows[0]["bsm"];          

                    ckfpTssb.lj_date       = Convert.ToDateTime(dt.Rows[0]["lj_date"]);

                    ckfpTssb.hgdjc_no      = (string)dt.Rows[0]["hgdjc_no"];

                    ckfpTssb.inv_no        = (string)dt.Rows[0]["inv_no"];

                    ckfpTssb.note          = (string)dt.Rows[0]["note"];

                    if (dt.Rows[0]["fpnote"] != DBNull.Value)

                    {

                        ckfpTssb.fpnote    = (string)dt.Rows[0]["fpnote"];

                    }

                    ckfpTssb.salesMan      = (string)dt.Rows[0]["salesMan"];

                    ckfpTssb.sb_ym         = (string)dt.Rows[0]["sb_ym"];

                    ckfpTssb.jxs_date      = Convert.ToDateTime(dt.Rows[0]["jxs_date"]);

                    ckfpTssb.ss_year       = (string)dt.Rows[0]["ss_year"];

                    ckfpTssb.dzbq_flag     = (string)dt.Rows[0]["dzbq_flag"];

                    ckfpTssb.jhfpl         = Convert.ToDouble(dt.Rows[0]["jhfpl"]);

                    ckfpTssb.bicode        = (string)dt.Rows[0]["bicode"];

                    ckfpTssb.yb_hl         = Convert.ToDouble(dt.Rows[0]["yb_hl"]);

                    ckfpTssb.usd_hl        = Convert.ToDouble(dt.Rows[0]["usd_hl"]);



                    foreach (DataRow row2 in dt.Rows)

                    {

                        TssbData info = new TssbData();

                        info.bgd_no      = (string)row2["bgd_no"];

                        info.hxd_no      = (string)row2["hxd_no"];

                        info.dlzm_no     = (string)row2["dlzm_no"];

                        info.swcmcode    = (string)row2["swcmcode"];

                        info.swcmname    = (string)row2["swcmname"];

                        info.hgcmname    = (string)row2["hgcmname"];

                        info.ggxh        = (string)row2["ggxh"];

                        info.cmcode      = (string)row2["cmcode"];

                        info.cmname      = (string)row2["cmname"];

                        info.cmunit      = (string)row2["cmunit"];

                        info.qnt         = Convert.ToDouble(row2["qnt"]);

                        info.amt         = Convert.ToDouble(row2["yb_amt"]);

                        info.sb_flag     = (int)row2["sub_sb_flag"];

                        info.ywlxcode    = (string)row2["ywlxcode"];

                        info.ywlxname    = (string)row2["ywlx"];



                        ckfpTssb.TssbList.Add(info);

                    }

                }



                // Receipt rows use the currency name from bicode, which fills biname the same way
                // the cloud table supplies it.
                dt = db.ExecuteDataTable(CommandType.Text, "select ckfp_sh.*,bicode.name as biname from (ckfp inner join ckfp_sh on ckfp.ckfp_ID=ckfp_sh.ckfp_ID) inner join bicode on bicode.code=ckfp_sh.bicode " + BuilderFilter("ckfp", "ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sh.ID", "ckfp_sh");

                foreach (DataRow row3 in dt.Rows)

                {

                    TssbData data2 = new TssbData();

                    data2.bgd_no        = (string)row3["bgd_no"];

                    data2.sb_no          = (string)row3["sb_no"];

                    data2.busicode      = (string)row3["busicode"];

                    data2.srpz_no       = (string)row3["srpz_no"];

                    data2.sh_date       = Convert.ToDateTime(row3["sh_date"]);

                    data2.bicode        = (string)row3["bicode"];

                    data2.biname        = (string)row3["biname"];

                    data2.sh_yb_amt     = Convert.ToDouble(row3["sh_yb_amt"]);

                    data2.yb_amt        = Convert.ToDouble(row3["yb_amt"]);

                    data2.yb_hl         = Convert.ToDouble(row3["yb_hl"]);

                    // Same per-100 rate conversion as in the cloud branch; both branches must give
                    // the same rmb_amt.
                    data2.rmb_amt       = Round(data2.yb_amt * data2.yb_hl / 100.0, 2);

                    data2.fh_user       = (string)row3["fh_user"];

                    data2.fjksfh_yy     = (string)row3["fjksfh_yy"];

                    data2.stsh_yycd     = (string)row3["stsh_yycd"];

                    data2.stsh_yysm     = (string)row3["stsh_yysm"];

                    data2.stsh_jzclzl   = (string)row3["stsh_jzclzl"];

                    data2.stsh_jzclmc   = (string)row3["stsh_jzclmc"];

                    data2.stsh_rmb_amt  = Convert.ToDouble(row3["stsh_rmb_amt"]);

                    data2.htsh_date     = Convert.ToDateTime(row3["htsh_date"]);

                    data2.ht_no         = (string)row3["ht_no"];

                    data2.note          = (string)row3["note"];



                    ckfpTssb.CkshList.Add(data2);

                }

            }



            return ckfpTssb;

        }



        /// <summary>

        /// 获取出口发票数据表

        /// </summary>

        public DataTable GetCkfpData(string ckfp_ID)

        {
            if (IsCloudDataMode())
            {
                return client.GetCkfpData(Cpcode, ckfp_ID);
            }
            else
            {
                // The join to v_bgdmx matches on the last 12 characters of bgd_no. The
                // iif(isnull(...),'',...) wrappers turn missing lookups into empty strings, so the
                // string casts in GetCkfpFactory do not fail on those columns.
                DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,bicode.name as biname,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp.fpnote,ckfp.gfnsrmc,ckfp.gfnsrsbh,ckfp.gfdzdh,ckfp.gfyhzh,ckfp_sub.swcmcode,iif(isnull(swcmcode.name),'',swcmcode.name) as swcmname,iif(isnull(swcmcode.fullname),'',swcmcode.fullname) as swcmfullname,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.ywlxcode,ckfp_sub.ywlx,ckfp_sub.sb_flag,v_bgdmx.dwname as sbjldw,v_bgdmx.bg_qnt as sb_qnt,v_bgdmx.dwname2,v_bgdmx.bg_qnt2,v_bgdmx.dwname3,v_bgdmx.bg_qnt3,v_bgdmx.ht_no,v_bgdmx.yd_no,v_bgdmx.yf_amt,v_bgdmx.bf_amt,iif(isnull(gbcode.name),'',gbcode.name) as gbname,iif(isnull(cjcode.name),'',cjcode.name) as cjname,iif(isnull(tdcode.name),'',tdcode.name) as tdname from ((((((((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) inner join v_bgdmx on v_bgdmx.cpcode=ckfp.cpcode and v_bgdmx.bsm=ckfp.bsm and v_bgdmx.bgd_no=right(ckfp_sub.bgd_no,12)) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) left join gbcode on gbcode.code=v_bgdmx.gbcode) left join cjcode on cjcode.code=v_bgdmx.cjcode) left join tdcode on tdcode.code=v_bgdmx.tdcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");



                return dt;
            }
        }



        /// <summary>

        /// 获取出口发票发票工厂

        /// </summary>

        public InvoiceAssistant.AutomaticInvoicing.InvoiceFactory GetCkfpFactory(string ckfp_ID)

        {

            // Stays null when the invoice has no rows, so callers get null rather than an empty
            // factory; any failure inside the try is rethrown to the caller.
            AutomaticInvoicing.InvoiceFactory factory = null;

            try

            {

                DataRow configuration = GetConfiguration();

                DataTable dt = GetCkfpData(ckfp_ID);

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
                    decimal d = new decimal(0, 0, 0, false, 2);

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
                        item.Je = (decimal)Round(Convert.ToDouble(row["yb_amt"]) * Convert.ToDouble(row["yb_hl"]) / 100.0, 2);

                        // d totals the foreign-currency amounts, not the RMB amounts, because the
                        // remark placeholders {出口额} and {出口总额} report the export value in the
                        // invoice currency.
                        d += (decimal)Round(Convert.ToDouble(row["yb_amt"]), 2);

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

                            item.Slv = (decimal)GetCmzsl((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));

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
                        yf_bf_amt = Convert.ToDouble(d) + Convert.ToDouble(dt.Rows[0]["yf_amt"]) + Convert.ToDouble(dt.Rows[0]["bf_amt"]);

                        // Each placeholder is replaced only where the template contains it. Values
                        // are read from the first row only, since these fields belong to the
                        // invoice header.
                        invoice.Bz = invoice.Bz.Replace("{报关单编号}", (string)dt.Rows[0]["bsm"]);

                        invoice.Bz = invoice.Bz.Replace("{出口日期}", Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd"));

                        invoice.Bz = invoice.Bz.Replace("{出口额}", d.ToString("0.00"));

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



        /// <summary>

        /// 获取审查出口发票

        /// </summary>

        /// <param name="ckfp_ID"></param>

        public DataTable GetCkfp_sc_cd(string ckfp_ID)

        {
            if (IsCloudDataMode())
            {
                return client.GetCkfp_sc_cd(Cpcode, ckfp_ID);
            }
            else
            {

                // Only lines with sb_flag 1 are returned for review.
                DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp_sub.sb_flag=1 and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");



                return dt;
            }
        }



        /// <summary>

        /// 获取审查出口实货发票

        /// </summary>

        /// <param name="ckfp_ID"></param>

        public DataTable GetCkfp_Cksh_sc_cd(string ckfp_ID)

        {

            if (IsCloudDataMode())
            {
                return client.GetCkfp_Cksh_sc_cd(Cpcode, ckfp_ID);
            }

            else
            {

            // The goods and receipt rows are joined on both ckfp_ID and bgd_no. Currency columns
            // are aliased so that the invoice currency (bicode) and the receipt currency
            // (sh_bicode) can be told apart.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp.jxs_date,bicode.shortname as bicode,ckfp_sub.yb_amt,ckfp.yb_hl,ckfp.sb_ym,ckfp.inv_no,ckfp_sub.dlzm_no,ckfp_sh.busicode,ckfp_sh.srpz_no,ckfp_sh.sh_date,ckfp_sh.fh_user,sh_bicode.shortname as sh_bicode,ckfp_sh.sh_yb_amt as ysh_yb_amt,ckfp_sh.yb_amt as sh_yb_amt,ckfp_sh.yb_hl as sh_yb_hl,ckfp_sh.fjksfh_yy,ckfp_sh.stsh_yycd,ckfp_sh.stsh_yysm,ckfp_sh.stsh_jzclzl as stshjzclzl,ckfp_sh.stsh_jzclmc as stshjzclmc,ckfp_sh.stsh_rmb_amt as stsh_rmbje,ckfp_sh.htsh_date,ckfp_sh.ht_no,ckfp_sh.note from ((((ckfp_sh inner join ckfp_sub on ckfp_sh.ckfp_ID=ckfp_sub.ckfp_ID and ckfp_sh.bgd_no=ckfp_sub.bgd_no) inner join ckfp on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on bicode.code=ckfp.bicode) inner join bicode sh_bicode on sh_bicode.code=ckfp_sh.bicode) " + BuilderFilter("ckfp", "ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sh.ID", "bgd");



            return dt;
            }
        }

    }

}
