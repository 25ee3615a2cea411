/*
 * Implements the invoice-title, dzfp_log and export invoice (ckfp/ckfp_sub) data operations of
 * Server. Most public methods first ask IsCloudDataMode whether to forward the call to the remote
 * client or to run SQL against the local db. Local writes wrap their statements in one transaction
 * and roll back on any exception before rethrowing it. Local reads splice a caller's or a fixed
 * filter through BuilderFilter into hand-written join queries. GetCkfpFactory builds on
 * GetConfiguration and GetCkfpData to turn one stored export invoice into an InvoiceFactory
 * holding a single Invoice, with ordered items and a filled-in note.
 */
using System;
using System.Data;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using System.Windows.Forms;
using Belsadex.Service;
using Belsadex.Tssb;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Deletes one invoice title by ID, either through the cloud client or as a single local
        /// DELETE outside any transaction.
        /// </summary>
        public void DelInvoiceTitle(int ID)
        {
            if (IsCloudDataMode())
                client.DelInvoiceTitle(ID);
            else
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("InvoiceTitle", new string[] { "ID" }, new object[] { ID }));
        }

        /// <summary>
        /// Returns dzfp_log rows matching FilterSql, ordered by op_date then ID. In cloud mode the
        /// filter is sent with Cpcode; locally it goes through BuilderFilter for the dzfp_log
        /// table.
        /// </summary>
        public DataTable GetAllDzfpLog(string FilterSql)
        {
            if (IsCloudDataMode())
                return client.GetAllDzfpLog(Cpcode, FilterSql);
            else
                return db.ExecuteDataTable(CommandType.Text, "select dzfp_log.* from dzfp_log " + BuilderFilter("dzfp_log", FilterSql) + " order by dzfp_log.op_date,dzfp_log.ID", "dzfp_log");
        }

        /// <summary>
        /// Stores each row of table into dzfp_log. Locally every row is first deleted by its
        /// cpcode, bsm, fpqqlsh, fp_dm and inv_no values and then inserted, so resaving a row
        /// replaces it rather than adding a second copy.
        /// </summary>
        public void SaveDzfpLog(DataTable table)
        {
            if (IsCloudDataMode())
                client.SaveDzfpLog(table);
            else
            {
                try
                {
                    // One transaction covers the whole table, so a failing row undoes the rows
                    // saved before it.
                    db.BeginTransaction();
                    foreach (DataRow dr in table.Rows)
                    {
                        //如果递增发票流水记录里有重复的再把它先删除
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("dzfp_log", dr,
                            new string[] { "cpcode", "bsm", "fpqqlsh", "fp_dm", "inv_no" }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("dzfp_log", dr));
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // Rollback failures are swallowed so the caller sees the original exception
                    // rather than the rollback error.
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Updates dzfp_log rows one by one from table, all inside one transaction. The column
        /// lists and the false flag are passed unchanged to the command builder.
        /// </summary>
        public void UpdateDzfpLog(DataTable table)
        {
            if (IsCloudDataMode())
                client.UpdateDzfpLog(table);
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow dr in table.Rows)
                        db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("dzfp_log", dr,
                            new string[] { "cpcode", "bsm", "fpqqlsh" },
                            new string[] { "cpcode", "bsm", "fpqqlsh", "op_date" }, false));
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Deletes dzfp_log entries by ID under the current Cpcode. With an empty array nothing is
        /// deleted.
        /// </summary>
        public void DelDzfpLog(int[] log_ID)
        {
            if (IsCloudDataMode())
            {
                // The cloud path issues one remote call per ID with no shared transaction. An
                // exception part way through leaves the earlier deletions in place.
                for (int i = 0; i < log_ID.Length; i++)
                    client.DelDzfpLog(Cpcode, log_ID[i]);
            }
            else
            {
                try
                {
                    // Locally all deletions commit together or roll back together.
                    db.BeginTransaction();
                    for (int i = 0; i < log_ID.Length; i++)
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("dzfp_log",
                            new string[] { "cpcode", "ID" }, new object[] { Cpcode, log_ID[i] }));
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Returns export invoices grouped by the ckfp header columns plus ckfp_sub.hxd_no and
        /// bgd.ht_no, summing the line amounts of each group.
        /// </summary>
        public DataTable GetAllCkfp(string FilterSql)
        {
            if (IsCloudDataMode())
                return client.GetAllCkfp(Cpcode, FilterSql);
            else
            {
                // rmb_amt rounds each line's yb_amt*yb_hl/100 to two decimals before summing, e.g.
                // 1000 at yb_hl 712.5 gives 7125.00. usd_amt divides that rounded value by usd_hl,
                // multiplies by 100 and rounds again, and is 0 when usd_hl is 0. Lines reach bgd
                // through the last 12 characters of bgd_no, and the inner joins drop invoices
                // without a matching ckfp_sub, bicode or bgd row.
                return db.ExecuteDataTable(CommandType.Text, "select ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,bgd.ht_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,bicode.name as biname,yb_hl,sum(ckfp_sub.yb_amt) as yb_amt,sum(val(format(ckfp_sub.yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(ckfp_sub.yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join bgd on ckfp.cpcode=bgd.cpcode and ckfp.bsm=bgd.bsm and right(ckfp_sub.bgd_no,12)=bgd.bgd_no) " + BuilderFilter("ckfp", FilterSql) + " group by ckfp.ckfp_ID,ckfp.cpcode,ckfp.bsm,ckfp_sub.hxd_no,bgd.ht_no,ckfp.lj_date,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.jhfpl,bicode.name,yb_hl,usd_hl,[note],ckfp.sb_flag,ckfp.bgdxx_flag,ckfp.bd_date,ckfp.op_date,ckfp.ID order by sb_ym,ckfp.op_date,ckfp.ID", "ckfp");
            }
        }

        /// <summary>
        /// Returns the distinct gfnsrmc values among the filtered export invoices, sorted, in a
        /// table named ckfpclient.
        /// </summary>
        public DataTable GetAllCkfpClient(string FilterSql)
        {
            if (IsCloudDataMode())
                return client.GetAllCkfpClient(Cpcode, FilterSql);
            else
                return db.ExecuteDataTable(CommandType.Text, "select ckfp.gfnsrmc from ckfp " + BuilderFilter("ckfp", FilterSql) + " group by ckfp.gfnsrmc order by ckfp.gfnsrmc", "ckfpclient");
        }

        /// <summary>
        /// Loads one export invoice into a CkfpTssb. Header fields come from the first result row,
        /// and every row adds one TssbData line. An unknown ID yields an empty CkfpTssb rather than
        /// null.
        /// </summary>
        public CkfpTssb GetCkfp(string ckfp_ID)
        {
            GetConfiguration();
            CkfpTssb ckfp = new CkfpTssb();
            DataTable dt_ckfp;

            // The local query keeps only lines whose cmcode entry is valid on lj_date (st_date to
            // end_date). swcmname becomes '*name*fullname', or '' when no swcmcode row matches.
            // The ID is escaped with QuoteSqlValue before it is embedded.
            if (IsCloudDataMode())
                dt_ckfp = client.GetCkfp(Cpcode, ckfp_ID);
            else
                dt_ckfp = db.ExecuteDataTable(CommandType.Text, "select ckfp.*,cmcode.name as cmname,cmcode.unit as cmunit,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp_sub.swcmcode,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.cmcode,iif(isnull(swcmcode.name),'','*' + swcmcode.name + '*' + swcmcode.fullname) as swcmname,ckfp_sub.qnt,ckfp_sub.yb_amt,ckfp_sub.sb_flag as sub_sb_flag,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join cmcode on cmcode.code=ckfp_sub.cmcode) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp.ckfp_ID='" + QuoteSqlValue(ckfp_ID) + "'") + " order by ckfp_sub.ID", "ckfp");

            if (dt_ckfp.Rows.Count > 0)
            {
                // Each direct string cast needs a non-null column; a DBNull in any of these throws
                // InvalidCastException. Only fpnote is checked for DBNull.
                ckfp.ckfp_ID = (string)dt_ckfp.Rows[0]["ckfp_ID"];
                ckfp.gfnsrmc = (string)dt_ckfp.Rows[0]["gfnsrmc"];
                ckfp.gfnsrsbh = (string)dt_ckfp.Rows[0]["gfnsrsbh"];
                ckfp.gfdzdh = (string)dt_ckfp.Rows[0]["gfdzdh"];
                ckfp.gfyhzh = (string)dt_ckfp.Rows[0]["gfyhzh"];
                ckfp.bsm = (string)dt_ckfp.Rows[0]["bsm"];
                ckfp.lj_date = Convert.ToDateTime(dt_ckfp.Rows[0]["lj_date"]);
                ckfp.hgdjc_no = (string)dt_ckfp.Rows[0]["hgdjc_no"];
                ckfp.inv_no = (string)dt_ckfp.Rows[0]["inv_no"];
                ckfp.note = (string)dt_ckfp.Rows[0]["note"];
                if (dt_ckfp.Rows[0]["fpnote"] != DBNull.Value)
                    ckfp.fpnote = (string)dt_ckfp.Rows[0]["fpnote"];
                ckfp.salesMan = (string)dt_ckfp.Rows[0]["salesMan"];
                ckfp.sb_ym = (string)dt_ckfp.Rows[0]["sb_ym"];
                ckfp.jxs_date = Convert.ToDateTime(dt_ckfp.Rows[0]["jxs_date"]);
                ckfp.ss_year = (string)dt_ckfp.Rows[0]["ss_year"];
                ckfp.dzbq_flag = (string)dt_ckfp.Rows[0]["dzbq_flag"];
                ckfp.jhfpl = Convert.ToDouble(dt_ckfp.Rows[0]["jhfpl"]);
                ckfp.bicode = (string)dt_ckfp.Rows[0]["bicode"];
                ckfp.yb_hl = Convert.ToDouble(dt_ckfp.Rows[0]["yb_hl"]);
                ckfp.usd_hl = Convert.ToDouble(dt_ckfp.Rows[0]["usd_hl"]);

                TssbData tssb;
                foreach (DataRow row_tssb in dt_ckfp.Rows)
                {
                    tssb = new TssbData();
                    tssb.bgd_no = (string)row_tssb["bgd_no"];
                    tssb.hxd_no = (string)row_tssb["hxd_no"];
                    tssb.dlzm_no = (string)row_tssb["dlzm_no"];
                    tssb.swcmcode = (string)row_tssb["swcmcode"];
                    tssb.swcmname = (string)row_tssb["swcmname"];
                    tssb.hgcmname = (string)row_tssb["hgcmname"];
                    tssb.ggxh = (string)row_tssb["ggxh"];
                    tssb.cmcode = (string)row_tssb["cmcode"];
                    tssb.cmname = (string)row_tssb["cmname"];
                    tssb.cmunit = (string)row_tssb["cmunit"];
                    tssb.qnt = Convert.ToDouble(row_tssb["qnt"]);
                    tssb.amt = Convert.ToDouble(row_tssb["yb_amt"]);
                    // sub_sb_flag must come back as a 32-bit integer for this unboxing cast to
                    // succeed.
                    tssb.sb_flag = (int)row_tssb["sub_sb_flag"];
                    tssb.ywlxcode = (string)row_tssb["ywlxcode"];
                    tssb.ywlxname = (string)row_tssb["ywlx"];
                    ckfp.TssbList.Add(tssb);
                }
            }
            return ckfp;
        }

        /// <summary>
        /// Returns the flat line-level data GetCkfpFactory needs: header, buyer, commodity and
        /// currency fields, plus customs details from v_bgdmx. Missing optional lookup names become
        /// ''. Lines without a matching v_bgdmx row, a cmcode entry valid on lj_date, or a bicode
        /// row are dropped by the inner joins.
        /// </summary>
        public DataTable GetCkfpData(string ckfp_ID)
        {
            if (IsCloudDataMode())
                return client.GetCkfpData(Cpcode, ckfp_ID);
            else
                return db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,bicode.name as biname,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp.fpnote,ckfp.gfnsrmc,ckfp.gfnsrsbh,ckfp.gfdzdh,ckfp.gfyhzh,ckfp_sub.swcmcode,iif(isnull(swcmcode.name),'',swcmcode.name) as swcmname,iif(isnull(swcmcode.fullname),'',swcmcode.fullname) as swcmfullname,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.ywlxcode,ckfp_sub.ywlx,ckfp_sub.sb_flag,v_bgdmx.dwname as sbjldw,v_bgdmx.bg_qnt as sb_qnt,v_bgdmx.dwname2,v_bgdmx.bg_qnt2,v_bgdmx.dwname3,v_bgdmx.bg_qnt3,v_bgdmx.ht_no,v_bgdmx.yd_no,v_bgdmx.yf_amt,v_bgdmx.bf_amt,iif(isnull(gbcode.name),'',gbcode.name) as gbname,iif(isnull(cjcode.name),'',cjcode.name) as cjname,iif(isnull(tdcode.name),'',tdcode.name) as tdname from ((((((((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) inner join v_bgdmx on v_bgdmx.cpcode=ckfp.cpcode and v_bgdmx.bsm=ckfp.bsm and v_bgdmx.bgd_no=right(ckfp_sub.bgd_no,12)) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) left join gbcode on gbcode.code=v_bgdmx.gbcode) left join cjcode on cjcode.code=v_bgdmx.cjcode) left join tdcode on tdcode.code=v_bgdmx.tdcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp.ckfp_ID='" + QuoteSqlValue(ckfp_ID) + "'") + " order by ckfp_sub.ID", "ckfp");
        }

        /// <summary>
        /// Builds an InvoiceFactory for one export invoice, or returns null when GetCkfpData finds
        /// no rows. The factory type, limits, seller data and note template come from
        /// configuration, and buyer data comes from the first row. Each row becomes one InvoiceItem
        /// of the single Invoice added to InvoiceList.
        /// </summary>
        public InvoiceFactory GetCkfpFactory(string ckfp_ID)
        {
            InvoiceFactory factory = null;
            try
            {
                DataRow dr_config = GetConfiguration();
                DataTable dt_result = GetCkfpData(ckfp_ID);

                if (dt_result.Rows.Count > 0)
                {
                    // CkfpType "0" selects a paper invoice factory; any other value gives an
                    // electronic one.
                    if ((string)dr_config["CkfpType"] == "0")
                        factory = new PaperInvoiceFactory();
                    else
                        factory = new ElectronicInvoiceFactory();
                    // CkfpUpperLimit must be integer text; any other text makes int.Parse throw.
                    factory.AmountUpperLimit = (decimal)int.Parse((string)dr_config["CkfpUpperLimit"]);
                    if ((string)dr_config["CkfpListFlag"] == "1")
                        factory.IsSupportList = true;
                    else
                        factory.IsSupportList = false;
                    if ((string)dr_config["CkfpAllTaxRateFlag"] == "1")
                        factory.IsSupportAllTaxRate = true;
                    else
                        factory.IsSupportAllTaxRate = false;

                    Invoice invoice_data = new Invoice();
                    invoice_data.Xfsh = (string)dr_config["QyxxNsrsbh"];
                    invoice_data.Xfmc = (string)dr_config["QyxxNsrmc"];
                    invoice_data.XfAddress = (string)dr_config["QyxxAddress"];
                    invoice_data.XfTel = (string)dr_config["QyxxTel"];
                    // Xfdzdh and Xfyhzh are plain concatenations, with no separator between
                    // address and phone or between bank name and account.
                    invoice_data.Xfdzdh = (string)dr_config["QyxxAddress"] + (string)dr_config["QyxxTel"];
                    invoice_data.Xfyhzh = (string)dr_config["QyxxBankName"] + (string)dr_config["QyxxAccount"];
                    invoice_data.Spbmbbh = (string)dr_config["CkfpSpbmbbh"];
                    invoice_data.Gfsh = (string)dt_result.Rows[0]["gfnsrsbh"];
                    invoice_data.Gfmc = (string)dt_result.Rows[0]["gfnsrmc"];
                    invoice_data.Gfdzdh = (string)dt_result.Rows[0]["gfdzdh"];
                    invoice_data.Gfyhzh = (string)dt_result.Rows[0]["gfyhzh"];
                    invoice_data.Kpr = (string)dr_config["QyxxKpr"];
                    invoice_data.Skr = (string)dr_config["QyxxSkr"];
                    invoice_data.Fhr = (string)dr_config["QyxxFhr"];
                    invoice_data.Hsbz = "0";

                    // total_amount adds up yb_amt in the original currency, each value rounded to
                    // two decimals. It only feeds the note placeholders.
                    decimal total_amount = new decimal(0.00);
                    InvoiceItem item_data;
                    int insert;
                    foreach (DataRow dr in dt_result.Rows)
                    {
                        item_data = new InvoiceItem();
                        item_data.Spmc = (string)dr["hgcmname"];
                        item_data.Spbm = (string)dr["swcmcode"];
                        item_data.Spbmjc = (string)dr["swcmname"];
                        item_data.Spbmmc = (string)dr["swcmfullname"];
                        item_data.Ggxh = (string)dr["ggxh"];
                        // Je is the local amount: yb_amt*yb_hl/100 rounded to two places, e.g.
                        // 250.5 at yb_hl 700 gives 1753.50.
                        item_data.Je = (decimal)Round(Convert.ToDouble(dr["yb_amt"]) * Convert.ToDouble(dr["yb_hl"]) / 100d, 2);
                        total_amount += ((decimal)Round(Convert.ToDouble(dr["yb_amt"]), 2));

                        // These defaults remain in place when CkfpUnitMode is unrecognised, or
                        // when mode 2 or 3 finds an empty unit name.
                        item_data.Jldw = (string)dr["cmunit"];
                        item_data.Sl = Convert.ToDecimal(dr["qnt"]);
                        switch ((string)dr_config["CkfpUnitMode"])
                        {
                            case "0":  //订舱计量单位
                                item_data.Jldw = (string)dr["cmunit"];
                                item_data.Sl = Convert.ToDecimal(dr["qnt"]);
                                break;
                            case "1":  //申报计量单位
                                item_data.Jldw = (string)dr["sbjldw"];
                                item_data.Sl = Convert.ToDecimal(dr["sb_qnt"]);
                                break;
                            case "2":  //成交第二计量单位
                                if ((string)dr["dwname2"] != "")
                                {
                                    item_data.Jldw = (string)dr["dwname2"];
                                    item_data.Sl = Convert.ToDecimal(dr["bg_qnt2"]);
                                }
                                break;
                            case "3":  //成交第三计量单位
                                if ((string)dr["dwname3"] != "")
                                {
                                    item_data.Jldw = (string)dr["dwname3"];
                                    item_data.Sl = Convert.ToDecimal(dr["bg_qnt3"]);
                                }
                                break;
                        }
                        // Unit price is the local amount divided by the chosen quantity. A zero
                        // quantity makes this decimal division throw, which ends the whole method
                        // with that exception.
                        item_data.Dj = item_data.Je / item_data.Sl;

                        // Lines with sb_flag 2 take the tax rate GetCmzsl returns for their cmcode
                        // and lj_date. All other lines get rate 0, with Syyhzcbz and Lslbz set to
                        // "1" and a fixed Yhzcsm text.
                        if ((int)dr["sb_flag"] == 2)
                        {
                            item_data.Slv = (decimal)GetCmzsl((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));
                            item_data.Syyhzcbz = "";
                            item_data.Lslbz = "";
                            item_data.Yhzcsm = "";
                        }
                        else
                        {
                            item_data.Slv = new decimal(0.00);
                            item_data.Syyhzcbz = "1";
                            item_data.Lslbz = "1";
                            item_data.Yhzcsm = "免税";
                        }

                        // Without all-rate support, items are kept in ascending Slv order. The
                        // scan stops at the first higher rate and inserts the item there, after
                        // any equal rates, so equal rates keep row order. With rates [0, 0, 0.13],
                        // a new 0 goes to index 2 and a new 0.13 to index 3.
                        if (!factory.IsSupportAllTaxRate)
                        {
                            insert = 0;
                            for (int k = 0; k < invoice_data.Spxx.Count; k++)
                            {
                                if (item_data.Slv >= invoice_data.Spxx[k].Slv)
                                    insert = k + 1;
                                else
                                    break;
                            }
                            invoice_data.Spxx.Insert(insert, item_data);
                        }
                        else
                            invoice_data.Spxx.Add(item_data);
                    }
                    // A non-empty fpnote on the first row is used as the note verbatim. Otherwise
                    // the CkfpNote template is filled by replacing its placeholders with values
                    // from the first row.
                    if (dt_result.Rows[0]["fpnote"] != DBNull.Value && (string)dt_result.Rows[0]["fpnote"] != "")
                        invoice_data.Bz = (string)dt_result.Rows[0]["fpnote"];
                    else
                    {
                        invoice_data.Bz = (string)dr_config["CkfpNote"];
                        double fawb = 0.00;
                        // The grand-total placeholder adds the first row's yf_amt and bf_amt to
                        // total_amount, e.g. 1000 + 50 + 5 gives "1055.00".
                        fawb = Convert.ToDouble(total_amount) + Convert.ToDouble(dt_result.Rows[0]["yf_amt"]) + Convert.ToDouble(dt_result.Rows[0]["bf_amt"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{报关单编号}", (string)dt_result.Rows[0]["bsm"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{出口额}", total_amount.ToString("0.00"));
                        invoice_data.Bz = invoice_data.Bz.Replace("{出口总额}", fawb.ToString("0.00"));
                        // The exchange-rate placeholder keeps two to six decimals, so 712.5 prints
                        // as "712.50" and 6.123456 as "6.123456".
                        invoice_data.Bz = invoice_data.Bz.Replace("{汇率}", Convert.ToDouble(dt_result.Rows[0]["yb_hl"]).ToString("0.00####"));
                        invoice_data.Bz = invoice_data.Bz.Replace("{币种}", (string)dt_result.Rows[0]["biname"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{币种简称}", (string)dt_result.Rows[0]["bicode"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{合同号}", (string)dt_result.Rows[0]["ht_no"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{运单号}", (string)dt_result.Rows[0]["yd_no"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{目的国}", (string)dt_result.Rows[0]["gbname"]);
                        invoice_data.Bz = invoice_data.Bz.Replace("{手册号}", (string)dt_result.Rows[0]["hgdjc_no"]);
                        // Spaces are removed from tdname, and "C&F" in cjname becomes "CNF",
                        // before each value is substituted.
                        invoice_data.Bz = invoice_data.Bz.Replace("{贸易方式}", (dt_result.Rows[0]["tdname"] as string).Replace(" ", ""));
                        invoice_data.Bz = invoice_data.Bz.Replace("{成交方式}", (dt_result.Rows[0]["cjname"] as string).Replace("C&F", "CNF"));
                        invoice_data.Bz = invoice_data.Bz.Replace("{运费}", Convert.ToDouble(dt_result.Rows[0]["yf_amt"]).ToString("0.00"));
                        invoice_data.Bz = invoice_data.Bz.Replace("{保费}", Convert.ToDouble(dt_result.Rows[0]["bf_amt"]).ToString("0.00"));
                    }
                    factory.InvoiceList.Add(invoice_data);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return factory;
        }

        /// <summary>
        /// A lighter version of GetCkfpData: it has fewer columns, no v_bgdmx or lookup joins, and
        /// returns only lines whose ckfp_sub.sb_flag is 1.
        /// </summary>
        public DataTable GetCkfp_sc_cd(string ckfp_ID)
        {
            if (IsCloudDataMode())
                return client.GetCkfp_sc_cd(Cpcode, ckfp_ID);
            else
                return db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp_sub.sb_flag=1 and ckfp.ckfp_ID='" + QuoteSqlValue(ckfp_ID) + "'") + " order by ckfp_sub.ID", "ckfp");
        }

        /// <summary>
        /// Replaces a stored export invoice. The old header and lines are deleted first, then the
        /// header and lines from value are inserted, in that order.
        /// </summary>
        public void SaveCkfp(CkfpTssb value)
        {
            if (IsCloudDataMode())
            {
                //出口发票
                string sql = "";
                // Cloud mode builds the whole replacement with sqlctb as newline-separated SQL.
                // Its deletes match on Cpcode as well as ckfp_ID.
                sql += sqlctb.CreateDeleteCommandText("ckfp", new string[] { "cpcode", "ckfp_ID" }, new object[] { Cpcode, value.ckfp_ID }) + "\n";
                sql += sqlctb.CreateDeleteCommandText("ckfp_sub", new string[] { "cpcode", "ckfp_ID" }, new object[] { Cpcode, value.ckfp_ID }) + "\n";
                sql += sqlctb.CreateInsertCommandText("ckfp", new string[] { "ckfp_ID", "cpcode", "bsm", "sb_ym", "lj_date",
					"jxs_date", "ss_year", "hgdjc_no", "inv_no", "dzbq_flag", "bicode", "yb_hl", "usd_hl", "note", "fpnote", "salesMan",
					"gfnsrmc", "gfnsrsbh", "gfdzdh", "gfyhzh" },
                    new object[] { value.ckfp_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no,
				    value.inv_no, value.dzbq_flag, value.bicode, value.yb_hl, value.usd_hl, value.note, value.fpnote, value.salesMan, 
					value.gfnsrmc, value.gfnsrsbh, value.gfdzdh, value.gfyhzh }) + "\n";
                //出口发票表体
                TssbData ckfp_sub;
                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    ckfp_sub = value.TssbList[i];
                    sql += sqlctb.CreateInsertCommandText("ckfp_sub", new string[] { "cpcode", "ckfp_ID", "bgd_no", "hxd_no", "dlzm_no", "swcmcode", "hgcmname", "ggxh", 
						"cmcode", "qnt", "yb_amt", "sb_flag", "ywlxcode", "ywlx" },
                        new object[] { Cpcode, value.ckfp_ID, ckfp_sub.bgd_no, ckfp_sub.hxd_no, ckfp_sub.dlzm_no, ckfp_sub.swcmcode, ckfp_sub.hgcmname, ckfp_sub.ggxh,
						ckfp_sub.cmcode, ckfp_sub.qnt, ckfp_sub.amt, ckfp_sub.sb_flag, ckfp_sub.ywlxcode, ckfp_sub.ywlxname }) + "\n";
                }
                // The batch is encoded with EncodeCBCstr under Three_DES_Crypt_Key and sent in one
                // ExecuteCommand call.
                client.ExecuteCommand(EncodeCBCstr(sql, Three_DES_Crypt_Key));
            }
            else
            {
                try
                {
                    // Locally the deletes match on ckfp_ID alone and the line inserts carry no
                    // cpcode column. Every statement runs inside this one transaction.
                    db.BeginTransaction();
                    //出口发票
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, new object[] { value.ckfp_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, new object[] { value.ckfp_ID }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp", new string[] { "ckfp_ID", "cpcode", "bsm", "sb_ym", "lj_date", "jxs_date", 
						"ss_year", "hgdjc_no", "inv_no", "dzbq_flag", "bicode", "yb_hl", "usd_hl", "note", "fpnote", "salesMan", "gfnsrmc", "gfnsrsbh", "gfdzdh", "gfyhzh" },
                        new object[] { value.ckfp_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no, value.inv_no, 
						value.dzbq_flag, value.bicode, value.yb_hl, value.usd_hl, value.note, value.fpnote, value.salesMan, value.gfnsrmc, 
						value.gfnsrsbh, value.gfdzdh, value.gfyhzh }));

                    //出口发票表体
                    TssbData ckfp_sub;
                    for (int i = 0; i < value.TssbList.Count - 1; i++)
                    {
                        ckfp_sub = value.TssbList[i];
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp_sub", new string[] { "ckfp_ID", "bgd_no", "hxd_no",
							"dlzm_no", "swcmcode", "hgcmname","ggxh", "cmcode", "qnt", "yb_amt", "sb_flag", "ywlxcode", "ywlx" },
                            new object[] { value.ckfp_ID, ckfp_sub.bgd_no, ckfp_sub.hxd_no,ckfp_sub.dlzm_no, ckfp_sub.swcmcode, 
							ckfp_sub.hgcmname, ckfp_sub.ggxh, ckfp_sub.cmcode, ckfp_sub.qnt, ckfp_sub.amt, ckfp_sub.sb_flag, 
							ckfp_sub.ywlxcode, ckfp_sub.ywlxname }));
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b. Null becomes an empty string.
        /// </summary>
        private static string QuoteSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
