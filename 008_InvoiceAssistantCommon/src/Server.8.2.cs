/*
 * Maintains export declarations in tssb and its detail tables tssb_jh, tssb_ck and tssb_sh,
 * keeping the running totals in zyfp (sb_je, sb_se) and cksh (sb_yb_amt) in step with the detail
 * lines that point at them. Both DelTssb overloads and SaveTssb(WMTssb) first read the stored
 * tssb_jh and tssb_sh lines and subtract their amounts from those totals, then remove the header
 * and details. A save then adds the new amounts back while inserting the new lines.
 * Multi-statement writes run in a transaction on the shared db and are rolled back before the
 * exception is rethrown. The remaining methods read invoices, company records and export goods
 * through SQL built as strings, and pass invoice headers to gsServer.
 */
namespace InvoiceAssistant.Common
{
    using JalteRel.Data;
    using JalteRel.Data.CommandText;
    using System;
    using System.Data;
    using System.ServiceModel;
    using Belsadex.Tax.AutomaticInvoicing;

    public partial class Server
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value">字符串值</param>
        /// <returns></returns>
        private static string QuoteSqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal; for example
            // O'Neil becomes O''Neil. Null passes through, and concatenating null into the SQL
            // gives an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除报关单
        /// </summary>
        /// <param name="bsm">报关单编号</param>
        public void DelTssb(string bsm)
        {
            try
            {
                // All reversals and deletes share one transaction, so a failure at any step leaves
                // the totals and detail rows as they were.
                this.db.BeginTransaction();            
                    // tssb_jh must be read before its rows are deleted below, because the stored
                    // amt and se are what get subtracted from the invoice totals.
                    DataTable zyfpTable = this.db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(bsm) + "'", "tssb_jh");
                    foreach (DataRow row in zyfpTable.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(row["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(row["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and zyfp_no='" + QuoteSqlValue((string) row["zyfp_no"]) + "'");
                    }
                    // Does the same reversal for export receipts: tssb_sh lines hold the yb_amt
                    // that was earlier added to cksh.sb_yb_amt.
                    DataTable cksh_Table = this.db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(bsm) + "'", "tssb_sh");
                    foreach (DataRow row2 in cksh_Table.Rows)
                    {
                        // Matches on both sb_no and busicode; rows whose sb_yb_amt is 0 or less
                        // are left unchanged.
                        this.db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row2["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_no='" + QuoteSqlValue((string) row2["sb_no"]) + "' and busicode='" + QuoteSqlValue((string) row2["busicode"]) + "'");
                    }
                    // The header and the three detail tables are removed only after both
                    // reversals, keyed on company code and bsm.
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm }));
                    this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                try
                {
                    // A failing rollback is swallowed, so the caller sees the original exception
                    // rather than the rollback error.
                    this.db.RollbackTransaction();
                }
                catch
                {
                }
                throw exception;
            }
        }

        /// <summary>
        /// 删除报关单
        /// </summary>
        /// <param name="bsm">报关单编号数组</param>
        public void DelTssb(string[] bsm)
        {
            try
            {
                // One transaction covers the whole array, so an error on any bsm also rolls back
                // the ones already processed. An empty array commits with no changes, and a null
                // array throws inside the try and is rolled back.
                this.db.BeginTransaction();
                for (int i = 0; i < bsm.Length; i++)
                {
                    // For each bsm, runs the same read, reverse and delete sequence as the
                    // single-value overload.
                    DataTable zyfpTable = this.db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(bsm[i]) + "'", "tssb_jh");
                    foreach (DataRow row in zyfpTable.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(row["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(row["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and zyfp_no='" + QuoteSqlValue((string) row["zyfp_no"]) + "'");
                    }
                    DataTable cksh_Table = this.db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(bsm[i]) + "'", "tssb_sh");
                    foreach (DataRow row2 in cksh_Table.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row2["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_no='" + QuoteSqlValue((string) row2["sb_no"]) + "' and busicode='" + QuoteSqlValue((string) row2["busicode"]) + "'");
                    }
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm[i] }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm[i] }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm[i] }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, bsm[i] }));
                }
                this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch
                {
                }
                throw exception;
            }
        }

 

        /// <summary>
        /// 保存报关单
        /// </summary>
        public void SaveTssb(WMTssb value)
        {
            try
            {
                // Saving replaces the declaration: its old lines are reversed and deleted, then
                // the header and new lines are inserted, all in one transaction.
                this.db.BeginTransaction();                 
                    DataTable zyfpTable = this.db.ExecuteDataTable(System.Data.CommandType.Text, "select * from tssb_jh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(value.bsm) + "'", "tssb_jh");
                    foreach (DataRow row in zyfpTable.Rows)
                    {
                        // Reversing before the reinsert stops a re-saved declaration from being
                        // counted twice. For example, sb_je 500 holding an old line of 200 drops
                        // to 300, and a new line of 250 then brings it to 550.
                        this.db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(row["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(row["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and zyfp_no='" + QuoteSqlValue((string) row["zyfp_no"]) + "'");
                    }
                    DataTable cksh_Table = this.db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and bsm='" + QuoteSqlValue(value.bsm) + "'", "tssb_sh");
                    foreach (DataRow row2 in cksh_Table.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(row2["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_no='" + QuoteSqlValue((string) row2["sb_no"]) + "' and busicode='" + QuoteSqlValue((string) row2["busicode"]) + "'");
                    }

                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, value.bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, value.bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, value.bsm }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { this.Cpcode, value.bsm }));
                   
                    // Header values come from the WMTssb, but cpcode comes from this server's
                    // Cpcode, not from the value.
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("tssb", new string[] { "cpcode", "bsm", "sb_ym", "sb_pc", "ldlp_no", "jxs_date", "hgdjc_no", "inv_no", "dlzm_no", "yqshzm_no", "note", "yb_hl", "usd_hl" }, new object[] { this.Cpcode, value.bsm, value.sb_ym, value.sb_pc, value.ldlp_no, value.jxs_date, value.hgdjc_no, value.inv_no, value.dlzm_no, value.yqshzm_no, value.note, value.yb_hl, value.usd_hl }));
                    for (int i = 0; i < (value.TsjhList.Count - 1); i++)
                    {
                        TssbData data = value.TsjhList[i];
                        // Adds the new line's amt and se to its invoice. Unlike the reversal there
                        // is no sb_je>0 condition, so the invoice is updated whatever its current
                        // total. Amounts are written with two decimals, so 1234.5 becomes 1234.50.
                        this.db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je+" + data.amt.ToString("0.00") + ",sb_se=sb_se+" + data.se.ToString("0.00") + " where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and zyfp_no='" + QuoteSqlValue(data.zyfp_no) + "'");
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("tssb_jh", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "sz", "zyfp_no", "fp_flag", "qnt", "amt", "se", "note" }, new object[] { this.Cpcode, value.bsm, data.bgd_no, data.cmcode, data.sz, data.zyfp_no, data.fp, data.qnt, data.amt, data.se, data.note }));
                    }
                    for (int j = 0; j < value.TssbList.Count; j++)
                    {
                        TssbData data2 = value.TssbList[j];
                        // tssb_ck lines are only inserted and change no running totals, which is
                        // why the reversal step never reads them; ywlxname is stored in column
                        // ywlx.
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("tssb_ck", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "qnt", "note", "sb_flag", "ywlxcode", "ywlx" }, new object[] { this.Cpcode, value.bsm, data2.bgd_no, data2.cmcode, data2.qnt, data2.note, data2.sb_flag, data2.ywlxcode, data2.ywlxname }));
                    }
                    for (int k = 0; k < (value.CkshList.Count - 1); k++)
                    {
                        TssbData data3 = value.CkshList[k];
                        // Adds the receipt amount to cksh.sb_yb_amt for the matching sb_no and
                        // busicode. The same amount is stored as yb_amt in tssb_sh so that a later
                        // delete or re-save can subtract it.
                        this.db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt+" + data3.amt.ToString("0.00") + " where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_no='" + QuoteSqlValue(data3.sb_no) + "' and busicode='" + QuoteSqlValue(data3.busicode) + "'");
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("tssb_sh", new string[] { "cpcode", "bsm", "bgd_no", "sb_no", "busicode", "srpz_no", "yb_amt", "yb_hl", "note" }, new object[] { this.Cpcode, value.bsm, data3.bgd_no, data3.sb_no, data3.busicode, data3.srpz_no, data3.amt, data3.yb_hl, data3.note }));
                    }
                    this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch
                {
                }
                throw exception;
            }
        }

        /// <summary>
        /// 保存报关单
        /// </summary>
        public void SaveTssb(DataRow row)
        {
            try
            {
                // Overwrites the row's cpcode so the update targets this server's company; the
                // caller's DataRow is changed as a side effect.
                row["cpcode"] = this.Cpcode;
                // Updates only the listed columns of the tssb row matched by cpcode and bsm. This
                // single statement runs without a transaction and touches no zyfp or cksh totals.
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" }, new string[] { "sb_ym", "sb_pc", "ldlp_no", "err_lev", "yb_hl", "usd_hl", "note" }, true));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// 设置报关单标记
        /// </summary>
        /// <param name="table">表</param>
        public void SaveTssbFlag(DataTable table)
        {
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // cpcode is taken from each row rather than from Cpcode, so the table must
                    // carry both cpcode and bsm columns. A DBNull in either makes the cast throw
                    // and rolls back every flag set so far.
                    this.db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=1 where cpcode='" + QuoteSqlValue((string) row["cpcode"]) + "' and bsm='" + QuoteSqlValue((string) row["bsm"]) + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                this.db.RollbackTransaction();
                throw exception;
            }
        }

        /// <summary>
        /// 取消报关单标记
        /// </summary>
        /// <param name="table">表</param>
        public void DelTssbFlag(DataTable table)
        {
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // Mirrors SaveTssbFlag but sets sb_flag back to 0 for each listed cpcode and
                    // bsm.
                    this.db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=0 where cpcode='" + QuoteSqlValue((string) row["cpcode"]) + "' and bsm='" + QuoteSqlValue((string) row["bsm"]) + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                this.db.RollbackTransaction();
                throw exception;
            }
        }

        /// <summary>
        /// 错误处理
        /// </summary>
        public void FshydCl(string sb_ym, string sb_pc, DataTable table)
        {
            try
            {
                this.db.BeginTransaction();
                // Clears err_lev for every declaration in the sb_ym/sb_pc batch first, so any
                // ldlp_no that is missing from the table, or listed with another level, ends up
                // blank.
                this.db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='' where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_ym='" + QuoteSqlValue(sb_ym) + "' and sb_pc='" + QuoteSqlValue(sb_pc) + "'");
                foreach (DataRow row in table.Rows)
                {
                    // Only a trimmed W or E is written back: " W " writes W, while "" or "X"
                    // leaves the value cleared above. Convert.ToString turns DBNull into an empty
                    // string, so null levels are skipped rather than failing.
                    if ((Convert.ToString(row["err_lev"]).Trim() == "W") || (Convert.ToString(row["err_lev"]).Trim() == "E"))
                    {
                        // The level is concatenated without quoting because the check above lets
                        // only W or E through.
                        this.db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='" + Convert.ToString(row["err_lev"]).Trim() + "' where cpcode='" + QuoteSqlValue(this.Cpcode) + "' and sb_ym='" + QuoteSqlValue(sb_ym) + "' and sb_pc='" + QuoteSqlValue(sb_pc) + "' and ldlp_no='" + QuoteSqlValue((string) row["ldlp_no"]) + "'");
                    }
                }
                this.db.CommitTransaction();
            }
            catch (Exception exception)
            {
                this.db.RollbackTransaction();
                throw exception;
            }
        }

        #region 专用发票
        /// <summary>
        /// 读取专用发票
        /// </summary>
        /// <param name="zyfp_no">发票流水号</param>
        public DataTable GetZyfpHdInfo(string zyfp_no)
        {
            // The left joins keep the invoice row even when it has no declaration line or company
            // record; iif/isnull then supply '' for text, 0 for qnt and the current date for
            // lj_date. An invoice referenced by several tssb_jh lines returns one row per line.
            DataTable hTable = db.ExecuteDataTable(System.Data.CommandType.Text,
                "select " +
                    "zyfp.xfswsbh," +
                    "zyfp.kprq," +
                    "iif(isnull(tssb_jh.bsm),'',tssb_jh.bsm) as bgd_no," +
                    "iif(isnull(bgd.lj_date),date(),bgd.lj_date) as lj_date," +
                    "iif(isnull(ghqyxx.nsrmc),'',ghqyxx.nsrmc) AS nsrmc," +
                    "iif(isnull(ghqyxx.swjgmc),'',ghqyxx.swjgmc) AS swjgmc," +
                    "iif(isnull(tssb_jh.cmcode),'',tssb_jh.cmcode) AS cmcode," +
                    "iif(isnull(tssb_jh.qnt),0,tssb_jh.qnt) AS qnt," +
                    "zyfp.je AS amt," +
                    "zyfp.se " +
                "from (((zyfp left join ghqyxx on ghqyxx.nsrsbh=zyfp.xfswsbh) " +
                    "left join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no) " +
                    "left join bgd on bgd.cpcode=tssb_jh.cpcode and bgd.bsm=tssb_jh.bsm) "+
                BuilderFilter("zyfp","zyfp.zyfp_no='"+QuoteSqlValue(zyfp_no)+"'")+" " +
                "order by zyfp.zyfp_no", "zyfp");
            return hTable;
        }

        /// <summary>
        /// 调用国税接口添加专用发票
        /// </summary>
        /// <param name="rw">专用发票头</param>
        public WssbResult AddFphd(DataRow rw,string userName,string password)
        {
            DataTable table = rw.Table;
            // The whole DataTable that rw belongs to is sent, so every row in it goes to gsServer,
            // not just rw. The result of that call is returned unchanged.
            return gsServer.AddFphd(userName,password,table);
        }
        #endregion

        #region 公司信息
        /// <summary>
        /// 读取公司信息
        /// </summary>
        /// <param name="FilterSql">过略条件</param>
        public DataTable GetAllGhQyxx(string FilterSql)
        {

            // FilterSql is inserted verbatim after where; an empty string returns all companies,
            // and null throws at Length.
            DataTable table = db.ExecuteDataTable(System.Data.CommandType.Text,
                "select * from ghqyxx " +
                    (FilterSql.Length > 0 ? " where " + FilterSql : "") + 
                " order by cpcode", "qyxx");
            return table;
        }

        /// <summary>
        /// 保存公司信息
        /// </summary>
        public void SaveGhQyxx(DataRow rw)
        {
            try
            {
                db.BeginTransaction();
                // Deletes by nsrsbh and then inserts the row, so saving replaces or adds the
                // record keyed on nsrsbh. The transaction restores the old record if the insert
                // fails.
                db.ExecuteCommand(System.Data.CommandType.Text,this.ctb.CreateDeleteCommandText("ghqyxx",rw,new string[]{"nsrsbh"}));
                db.ExecuteCommand(System.Data.CommandType.Text, this.ctb.CreateInsertCommandText("ghqyxx", rw));
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch
                {
                    
                }
                throw ex;
            }
        }
        #endregion

        #region 出口货物查询
        public DataTable GetAllTssb_sc(string FilterSql)
        {
            // Groups by hwck header and hxd_no and sums amounts over the joined rows. rmb_amt
            // rounds each yb_amt*yb_hl/100 to two decimals before summing, and usd_amt converts
            // that rounded value by /usd_hl*100. For example, yb_amt 1000 with yb_hl 650 gives
            // 6500.00, and usd_hl 650 then gives 1000.00. A usd_hl of 0 yields 0 instead of
            // dividing, and the bicode inner join drops headers with no matching bicode.
            DataTable table = db.ExecuteDataTable(System.Data.CommandType.Text,
                "select hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no," +
                    "hwck.dzbq_flag,bicode.name as biname,yb_hl,sum(yb_amt) as yb_amt,sum(val(format(yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt," +
                    "[note],hwck.sb_flag,hwck.bgdxx_flag,hwck.bd_date,hwck.op_date from " +
                "((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) " +
                BuilderFilter("hwck", FilterSql) + " group by hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,bicode.name,yb_hl,usd_hl,[note],hwck.sb_flag," +
                    "hwck.bgdxx_flag,hwck.bd_date,hwck.op_date,hwck.ID order by sb_ym,hwck.op_date,hwck.ID", "hwck");
            return table;
        }
        #endregion
    }
}
