/*
 * Reads, writes and deletes export invoices (ckfp with its ckfp_sub lines and ckfp_sh receipt
 * rows) and missing-document records (bbgd with bbgd_sub lines) in the local database. It also
 * forwards budget-table (Ysb) and binding calls, plus file uploads, to the remote client. The
 * loaders turn query rows into CkfpTssb or BBgdDzsb objects: the header comes from the first row,
 * and the list holds one TssbData per row. The object-based Save methods replace a record by
 * deleting its rows and inserting the object's fields again. The transactional methods roll back
 * and rethrow on any exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using System.IO;

namespace Belsadex.Common
{
    /// <summary>
    /// 与企业服务器通讯
    /// </summary>
    public partial class Server
    {
        /// <summary>
        /// 获取出口发票对象
        /// </summary>
        /// <param name="ckfp_ID">出口发票编码</param>
        /// <returns>CkfpTssb</returns>
        public CkfpTssb GetCkfp(string ckfp_ID)
        {
            // An empty CkfpTssb is created up front so that the receipt query below can still fill
            // CkshList even when the invoice query yields no rows.
            CkfpTssb data = new CkfpTssb();
            // Only sub-lines whose product code is valid on the invoice's lj_date come back,
            // because of the cmcode date-range join; lines with no matching period are dropped.
            // Lines with no product code (a domestic invoice's) come back with an empty name and
            // unit. If nothing matches, an empty CkfpTssb is returned rather than null.
            DataTable table = db.ExecuteDataTable(CommandType.Text, @"select ckfp.*,iif(isnull(cmcode.name),'',cmcode.name) as cmname,iif(isnull(cmcode.unit),'',cmcode.unit) as cmunit,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp_sub.swcmcode,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.cmcode,iif(isnull(swcmcode.name),'','*' + swcmcode.name + '*' + swcmcode.fullname) as swcmname,ckfp_sub.qnt,ckfp_sub.yb_amt,ckfp_sub.sb_flag as sub_sb_flag,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) left join cmcode on cmcode.code=ckfp_sub.cmcode) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) " + BuilderFilter("ckfp", "(ckfp_sub.cmcode='' or ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date) and ckfp.ckfp_ID='" + EscapeSqlText(ckfp_ID) + "'") + " order by ckfp_sub.ID", "ckfp");
            // Header fields come from the first row only; every joined row repeats the same ckfp
            // columns, so any row would give the same values.
            if (table.Rows.Count > 0)
            {
                // Apart from fpnote, every header string is cast directly, so a DBNull in any of
                // these columns throws InvalidCastException; the dates and numbers go through
                // Convert, which also throws on DBNull.
                data.ckfp_ID = (string)table.Rows[0]["ckfp_ID"];
                data.gfnsrmc = (string)table.Rows[0]["gfnsrmc"];
                data.gfnsrsbh = (string)table.Rows[0]["gfnsrsbh"];
                data.gfdzdh = (string)table.Rows[0]["gfdzdh"];
                data.gfyhzh = (string)table.Rows[0]["gfyhzh"];
                data.bsm = (string)table.Rows[0]["bsm"];
                data.lj_date = Convert.ToDateTime(table.Rows[0]["lj_date"]);
                data.hgdjc_no = (string)table.Rows[0]["hgdjc_no"];
                data.inv_no = (string)table.Rows[0]["inv_no"];
                data.note = (string)table.Rows[0]["note"];
                data.sb_ym = (string)table.Rows[0]["sb_ym"];
                data.jxs_date = Convert.ToDateTime(table.Rows[0]["jxs_date"]);
                data.ss_year = (string)table.Rows[0]["ss_year"];
                data.dzbq_flag = (string)table.Rows[0]["dzbq_flag"];
                data.bicode = (string)table.Rows[0]["bicode"];
                data.yb_hl = Convert.ToDouble(table.Rows[0]["yb_hl"]);
                data.usd_hl = Convert.ToDouble(table.Rows[0]["usd_hl"]);
                // fpnote is the only header column checked for DBNull; when it is null the
                // property keeps whatever value CkfpTssb starts with.
                if (table.Rows[0]["fpnote"] != DBNull.Value)
                    data.fpnote = (string)table.Rows[0]["fpnote"];
                data.salesMan = (string)table.Rows[0]["salesMan"];
                data.jhfpl = Convert.ToDouble(table.Rows[0]["jhfpl"]);
                TssbData row;
                // Builds one TssbData per joined sub-line, in the ckfp_sub.ID order set by the
                // query.
                foreach (DataRow dataRow in table.Rows)
                {
                    row = new TssbData();
                    row.bgd_no = (string)dataRow["bgd_no"];
                    row.hxd_no = (string)dataRow["hxd_no"];
                    row.dlzm_no = (string)dataRow["dlzm_no"];
                    row.swcmcode = (string)dataRow["swcmcode"];
                    // swcmname arrives already formatted by the query as '*name*fullname', or ''
                    // when there is no swcmcode match; for example, name A and fullname B give
                    // '*A*B'.
                    row.swcmname = (string)dataRow["swcmname"];
                    row.hgcmname = (string)dataRow["hgcmname"];
                    row.ggxh = (string)dataRow["ggxh"];
                    row.cmcode = (string)dataRow["cmcode"];
                    row.cmname = (string)dataRow["cmname"];
                    row.cmunit = (string)dataRow["cmunit"];
                    row.qnt = Convert.ToDouble(dataRow["qnt"]);
                    row.amt = Convert.ToDouble(dataRow["yb_amt"]);
                    // The unboxing cast needs sub_sb_flag to come back as a 32-bit integer;
                    // another numeric type or DBNull throws InvalidCastException.
                    row.sb_flag = (int)dataRow["sub_sb_flag"];
                    row.ywlxcode = (string)dataRow["ywlxcode"];
                    row.ywlxname = (string)dataRow["ywlx"];
                    data.TssbList.Add(row);
                }
            }
            // Receipt rows, with the currency name from bicode.
            table = db.ExecuteDataTable(CommandType.Text, "select ckfp_sh.*,bicode.name as biname from (ckfp inner join ckfp_sh on ckfp.ckfp_ID=ckfp_sh.ckfp_ID) inner join bicode on bicode.code=ckfp_sh.bicode " + BuilderFilter("ckfp", "ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sh.ID", "ckfp_sh");
            // Each receipt row becomes a TssbData in CkshList, in ckfp_sh.ID order. Because bicode
            // is inner-joined, a receipt whose currency code has no bicode row is not returned.
            // This loop runs whether or not the invoice query found rows.
            foreach (DataRow shRow in table.Rows)
            {
                TssbData cksh = new TssbData();
                cksh.bgd_no        = (string)shRow["bgd_no"];
                cksh.sb_no          = (string)shRow["sb_no"];
                cksh.busicode      = (string)shRow["busicode"];
                cksh.srpz_no       = (string)shRow["srpz_no"];
                cksh.sh_date       = Convert.ToDateTime(shRow["sh_date"]);
                cksh.bicode        = (string)shRow["bicode"];
                cksh.biname        = (string)shRow["biname"];
                cksh.sh_yb_amt     = Convert.ToDouble(shRow["sh_yb_amt"]);
                cksh.yb_amt        = Convert.ToDouble(shRow["yb_amt"]);
                cksh.yb_hl         = Convert.ToDouble(shRow["yb_hl"]);
                // Rates are per 100 units of foreign currency.
                cksh.rmb_amt       = Round(cksh.yb_amt * cksh.yb_hl / 100.0, 2);
                cksh.fh_user       = (string)shRow["fh_user"];
                cksh.fjksfh_yy     = (string)shRow["fjksfh_yy"];
                cksh.stsh_yycd     = (string)shRow["stsh_yycd"];
                cksh.stsh_yysm     = (string)shRow["stsh_yysm"];
                cksh.stsh_jzclzl   = (string)shRow["stsh_jzclzl"];
                cksh.stsh_jzclmc   = (string)shRow["stsh_jzclmc"];
                cksh.stsh_rmb_amt  = Convert.ToDouble(shRow["stsh_rmb_amt"]);
                cksh.htsh_date     = Convert.ToDateTime(shRow["htsh_date"]);
                cksh.ht_no         = (string)shRow["ht_no"];
                cksh.note          = (string)shRow["note"];
                data.CkshList.Add(cksh);
            }
            return data;
        }
        /// <summary>
        /// 获取出口发票对象数据
        /// </summary>
        /// <param name="ckfp_ID">出口发票编码</param>
        /// <returns>DataTable</returns>
        public DataTable GetCkfpData(string ckfp_ID)
        {
            // The join to v_bgdmx matches on the last 12 characters of bgd_no. The
            // iif(isnull(...),'',...) wrappers turn missing lookups into empty strings, so the
            // string casts in GetCkfpFactory do not fail on those columns. A line with no
            // declaration or product code (a domestic invoice's) comes with its own quantity.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,iif(isnull(cmcode.name),'',cmcode.name) as cmname,iif(isnull(cmcode.unit),'',cmcode.unit) as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,bicode.name as biname,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp.fpnote,ckfp.gfnsrmc,ckfp.gfnsrsbh,ckfp.gfdzdh,ckfp.gfyhzh,ckfp_sub.swcmcode,iif(isnull(swcmcode.name),'',swcmcode.name) as swcmname,iif(isnull(swcmcode.fullname),'',swcmcode.fullname) as swcmfullname,ckfp_sub.hgcmname,ckfp_sub.ggxh,ckfp_sub.ywlxcode,ckfp_sub.ywlx,ckfp_sub.sb_flag,iif(isnull(v_bgdmx.dwname),'',v_bgdmx.dwname) as sbjldw,iif(isnull(v_bgdmx.bg_qnt),ckfp_sub.qnt,v_bgdmx.bg_qnt) as sb_qnt,iif(isnull(v_bgdmx.dwname2),'',v_bgdmx.dwname2) as dwname2,v_bgdmx.bg_qnt2,iif(isnull(v_bgdmx.dwname3),'',v_bgdmx.dwname3) as dwname3,v_bgdmx.bg_qnt3,iif(isnull(v_bgdmx.ht_no),'',v_bgdmx.ht_no) as ht_no,iif(isnull(v_bgdmx.yd_no),'',v_bgdmx.yd_no) as yd_no,iif(isnull(v_bgdmx.yf_amt),0,v_bgdmx.yf_amt) as yf_amt,iif(isnull(v_bgdmx.bf_amt),0,v_bgdmx.bf_amt) as bf_amt,iif(isnull(gbcode.name),'',gbcode.name) as gbname,iif(isnull(cjcode.name),'',cjcode.name) as cjname,iif(isnull(tdcode.name),'',tdcode.name) as tdname from ((((((((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) left join cmcode on cmcode.code=ckfp_sub.cmcode) left join v_bgdmx on v_bgdmx.cpcode=ckfp.cpcode and v_bgdmx.bsm=ckfp.bsm and v_bgdmx.bgd_no=right(ckfp_sub.bgd_no,12)) left join swcmcode on swcmcode.code=ckfp_sub.swcmcode) left join gbcode on gbcode.code=v_bgdmx.gbcode) left join cjcode on cjcode.code=v_bgdmx.cjcode) left join tdcode on tdcode.code=v_bgdmx.tdcode) " + BuilderFilter("ckfp", "(ckfp_sub.cmcode='' or ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date) and ckfp.ckfp_ID='" + (ckfp_ID ?? "").Replace("'", "''") + "'") + " order by ckfp_sub.ID", "ckfp");
            // Unlike the string columns, zssl_set, tsl, bg_qnt2 and bg_qnt3 are not wrapped in
            // iif, so they come back as DBNull when the cmcode or v_bgdmx lookup finds nothing.
            return table;
        }
        /// <summary>
        /// 获取生产出口发票导出数据
        /// </summary>
        /// <param name="ckfp_ID">出口发票编码</param>
        /// <returns>DataTable</returns>
        public DataTable GetCkfp_sc_cd(string ckfp_ID)
        {
            // Because of the inner join to cmcode, only lines that have a cmcode row valid on
            // lj_date are kept. Only sub-lines with sb_flag=1 are returned, in ckfp_sub.ID order.
            // Since cmcode is inner-joined, cmname and cmunit are read directly, without the iif
            // wrappers used in GetCkfpData.
            DataTable table = db.ExecuteDataTable(CommandType.Text, @"select ckfp.bsm,ckfp_sub.bgd_no,ckfp_sub.hxd_no,ckfp_sub.dlzm_no,ckfp.lj_date,ckfp_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,ckfp_sub.qnt,ckfp_sub.yb_amt,bicode.shortname as bicode,ckfp.sb_ym,ckfp.jxs_date,ckfp.ss_year,ckfp.hgdjc_no,ckfp.inv_no,ckfp.dzbq_flag,ckfp.yb_hl,ckfp.usd_hl,ckfp.note,ckfp_sub.ywlxcode,ckfp_sub.ywlx from (((ckfp inner join ckfp_sub on ckfp.ckfp_ID=ckfp_sub.ckfp_ID) inner join bicode on ckfp.bicode=bicode.code) inner join cmcode on cmcode.code=ckfp_sub.cmcode) " + BuilderFilter("ckfp", "ckfp.lj_date>=cmcode.st_date and ckfp.lj_date<=cmcode.end_date and ckfp_sub.sb_flag=1 and ckfp.ckfp_ID='" + EscapeSqlText(ckfp_ID) + "'") + " order by ckfp_sub.ID", "ckfp");
            return table;
        }
        /// <summary>
        /// 保存出口发票
        /// </summary>
        /// <param name="value">发票对象</param>
        public void SaveCkfp(CkfpTssb value)
        {
            try
            {
                // Everything up to CommitTransaction forms one transaction: the reversal of old
                // receipt claims, the deletes and the inserts all land together or are rolled back
                // together.
                db.BeginTransaction();
                // The receipt amounts the old record claimed are given back to their export receipts (cksh).
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from ckfp_sh where ckfp_ID='" + EscapeSqlText(value.ckfp_ID) + "'", "ckfp_sh");
                // The reversal must run before ckfp_sh is deleted below, because these old rows
                // are the only record of how much each receipt was claimed by this invoice.
                foreach (DataRow shRow in table.Rows)
                {
                    // Amounts are written into the SQL with two decimals, so 1234.5 becomes
                    // 1234.50. The sb_yb_amt>0 condition leaves rows whose total is already 0 or
                    // less unchanged. Matching is by the current company, sb_no and busicode.
                    db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(shRow["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + EscapeSqlText(Cpcode) + "' and sb_no='" + EscapeSqlText((string)shRow["sb_no"]) + "' and busicode='" + EscapeSqlText((string)shRow["busicode"]) + "'");
                }
                // The header, sub-lines and receipt rows are deleted by ckfp_ID and then inserted
                // from value, so a save fully replaces the stored invoice; for a new ckfp_ID the
                // deletes simply match nothing.
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, new object[] { value.ckfp_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, new object[] { value.ckfp_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sh", new string[] { "ckfp_ID" }, new object[] { value.ckfp_ID }));
                // cpcode is taken from the current Cpcode, not from value, so the invoice is
                // stored under the company this Server object carries.
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp", new string[] { "ckfp_ID", "cpcode", "bsm", "sb_ym", "lj_date", "jxs_date", "ss_year", "hgdjc_no", "inv_no", "dzbq_flag", "bicode", "yb_hl", "usd_hl", "note", "gfnsrmc", "gfnsrsbh", "gfdzdh", "gfyhzh", "fpnote", "salesMan", "jhfpl" }, new object[] { value.ckfp_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag, value.bicode, value.yb_hl, value.usd_hl, value.note, value.gfnsrmc, value.gfnsrsbh, value.gfdzdh, value.gfyhzh, value.fpnote, value.salesMan, value.jhfpl }));
                TssbData row;
                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    row = value.TssbList[i];
                    // TssbData.amt is stored in the yb_amt column and ywlxname in ywlx, the same
                    // mapping GetCkfp uses when reading them back.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp_sub", new string[] { "ckfp_ID", "bgd_no", "hxd_no", "dlzm_no", "swcmcode", "hgcmname", "cmcode", "qnt", "yb_amt", "sb_flag", "ywlxcode", "ywlx", "ggxh" }, new object[] { value.ckfp_ID, row.bgd_no, row.hxd_no, row.dlzm_no, row.swcmcode, row.hgcmname, row.cmcode, row.qnt, row.amt, row.sb_flag, row.ywlxcode, row.ywlxname, row.ggxh }));
                }
                for (int i = 0; i < value.CkshList.Count - 1; i++)
                {
                    var item = value.CkshList[i];
                    // Each receipt first adds its yb_amt to the matching cksh.sb_yb_amt, the
                    // counterpart of the subtraction made for the old rows above. After a save,
                    // cksh therefore reflects the new claims instead of the old ones.
                    db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt+" + item.yb_amt.ToString("0.00") + " where cpcode='" + EscapeSqlText(Cpcode) + "' and sb_no='" + EscapeSqlText(item.sb_no) + "' and busicode='" + EscapeSqlText(item.busicode) + "'");
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ckfp_sh",
                               new string[] {"ckfp_ID","bgd_no", "sb_no", "busicode", "srpz_no", "sh_date", "bicode", "sh_yb_amt", "yb_amt", "yb_hl",
                   "fh_user","fjksfh_yy","stsh_yycd","stsh_yysm","stsh_jzclzl","stsh_jzclmc","stsh_rmb_amt","htsh_date","ht_no","note"}, new object[] {
                               value.ckfp_ID, item.bgd_no, item.sb_no, item.busicode, item.srpz_no, item.sh_date, item.bicode, item.sh_yb_amt, item.yb_amt, item.yb_hl,
                               item.fh_user, item.fjksfh_yy, item.stsh_yycd, item.stsh_yysm, item.stsh_jzclzl, item.stsh_jzclmc, item.stsh_rmb_amt, item.htsh_date, item.ht_no, item.note }));
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                // A failing rollback is swallowed so that the exception from the transaction body
                // is the one rethrown.
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw err;
            }
        }
        /// <summary>
        /// 保存出口发票
        /// </summary>
        /// <param name="row">行</param>
        public void SaveCkfp(DataRow row)
        {
            try
            {
                // Writing Cpcode into the row also changes the caller's DataRow; the row must have
                // a cpcode column or the indexer throws.
                row["cpcode"] = Cpcode;
                // Runs as a single statement outside any transaction, keyed on ckfp_ID.
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("ckfp", row, new string[] { "ckfp_ID" }, new string[] { "sb_ym", "jxs_date", "ss_year", "dzbq_flag", "inv_no", "yb_hl", "usd_hl", "note" }, true));
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 删除出口发票
        /// </summary>
        /// <param name="ckfp_ID">出口发票编码</param>
        public void DelCkfp(string ckfp_ID)
        {
            try
            {
                // The header and sub-lines are deleted together; if either delete fails, both are
                // rolled back.
                db.BeginTransaction();
                //删除出口发票
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, new object[] { ckfp_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, new object[] { ckfp_ID }));
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw err;
            }
        }
        /// <summary>
        /// 删除多个出口发票
        /// </summary>
        /// <param name="ckfp_ID">多个出口发票编码</param>
        public void DelCkfp(string[] ckfp_ID)
        {
            try
            {
                db.BeginTransaction();
                // All ids are deleted in one transaction, so one failing id also rolls back the
                // deletes already made for earlier ids. A null array throws inside the try and
                // goes through the rollback path too.
                for (int i = 0; i < ckfp_ID.Length; i++)
                {
                    //删除出口发票
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" }, new object[] { ckfp_ID[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" }, new object[] { ckfp_ID[i] }));
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw err;
            }
        }
        /// <summary>
        /// 设置出口发票申报数据标志
        /// </summary>
        /// <param name="table">出口发票</param>
        public void SaveCkfpFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                // Each row must carry a string ckfp_ID. Every listed invoice is marked declared
                // (sb_flag=1) in one transaction, so a failure on any row undoes the rows already
                // updated.
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=1 where ckfp_ID='" + EscapeSqlText((string)row["ckfp_ID"]) + "'");
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                db.RollbackTransaction();
                throw err;
            }
        }
        /// <summary>
        /// 撤销出口发票申报数据标志
        /// </summary>
        /// <param name="table">出口发票</param>
        public void DelCkfpFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                // Mirrors SaveCkfpFlag: sb_flag goes back to 0 for each listed invoice, for all of
                // them or for none.
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=0 where ckfp_ID='" + EscapeSqlText((string)row["ckfp_ID"]) + "'");
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                db.RollbackTransaction();
                throw err;
            }
        }
        /// <summary>
        /// 获取所有手账册电子账信息
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllBdDzxx()
        {
            // In cloud data mode the method returns null instead of a DataSet, so callers must
            // check for null before reading Tables.
            if (IsCloudDataMode()) return null;
            DataSet ds = new DataSet();
            // Table 0 holds hwck records that are undeclared, dated on or after the fixed start
            // date, have bgdxx_flag unset (null counts as 0), and were never bound or bound before
            // today. The # signs delimit date literals, and today is written as yyyy-MM-dd.
            ds.Tables.Add(GetAllTssb_sc("hwck.sb_flag=0 and hwck.lj_date>=#2014-01-01# and iif(isnull(hwck.bgdxx_flag),0,hwck.bgdxx_flag)=0 and (hwck.bd_date is null or hwck.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            // Table 1 holds tssb records under the same sb_flag, date and bd_date rules, picked
            // when any one of bgdxx_flag, rzxx_flag or jhxx_flag is still 0 or null. Because of
            // the bd_date check, a record stamped with today's date drops out of both lists until
            // the next day.
            ds.Tables.Add(GetAllTssb("tssb.sb_flag=0 and bgd.lj_date>=#2014-01-01# and (iif(isnull(tssb.bgdxx_flag),0,tssb.bgdxx_flag)=0 or iif(isnull(tssb.rzxx_flag),0,tssb.rzxx_flag)=0 or iif(isnull(tssb.jhxx_flag),0,tssb.jhxx_flag)=0) and (tssb.bd_date is null or tssb.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            return ds;
        }
        /// <summary>
        /// 绑定服务器数据
        /// </summary>
        /// <param name="dzxx_type">类型</param>
        /// <param name="dzxx_no">编码</param>
        /// <returns>数量</returns>
        public int BdDzxx(string dzxx_type, string dzxx_no)
        {
            // The call goes to the remote client with the current Cpcode, and the count it returns
            // is passed through unchanged.
            return client.BdDzxx(Cpcode, dzxx_type, dzxx_no);
        }
        /// <summary>
        /// 保存手账册电子账信息
        /// </summary>
        /// <param name="row">行</param>
        public void SaveTssbDzxx(DataRow row)
        {
            try
            {
                // As in SaveCkfp(DataRow), the caller's row gets the current Cpcode written into
                // it. The update is keyed on cpcode and bsm, so the row's bsm must identify the
                // tssb record.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" }, new string[] { "bgdxx_flag", "rzxx_flag", "jhxx_flag", "bd_date" }, true));
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 保存生产手账册电子账信息
        /// </summary>
        /// <param name="row">行</param>
        public void SaveTssbDzxx_sc(DataRow row)
        {
            try
            {
                row["cpcode"] = Cpcode;
                // The production counterpart of SaveTssbDzxx targets hwck, keyed on hwck_ID alone.
                // It names only bgdxx_flag and bd_date, matching the single flag that GetAllBdDzxx
                // checks for hwck.
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hwck", row, new string[] { "hwck_ID" }, new string[] { "bgdxx_flag", "bd_date" }, true));
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 获取全部不见日志
        /// </summary>
        /// <param name="FilterSql">条件</param>
        /// <returns>DataTable</returns>
        public DataTable GetAllBBgd(string FilterSql)
        {
            // The join to bgd can give several identical rows for one missing-document record, and
            // grouping by every selected column folds them into one. FilterSql goes into
            // BuilderFilter as given, and results are ordered by ss_ym, then bsm.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bbgd.cpcode,bbgd.bsm,bgd.hxd_no,bgd.lj_date,ss_ym,[no],bbgd.reason,bgd.yd_no,bbgd.inv_no,[note],bbgd.sb_flag,bbgd.op_date from bbgd inner join bgd on bbgd.cpcode=bgd.cpcode and bbgd.bsm=bgd.bsm " + BuilderFilter("bbgd", FilterSql) + " group by bbgd.cpcode,bbgd.bsm,bgd.hxd_no,bgd.lj_date,ss_ym,[no],bbgd.reason,bgd.yd_no,bbgd.inv_no,[note],bbgd.sb_flag,bbgd.op_date order by bbgd.ss_ym,bbgd.bsm", "bbgd");
            return table;
        }
        /// <summary>
        /// 不见日志电子账申报信息
        /// </summary>
        /// <param name="bsm">不见日志备案申请</param>
        /// <returns>BBgdDzsb</returns>
        public BBgdDzsb GetBBgd(string bsm)
        {
            // As with GetCkfp, an empty BBgdDzsb comes back when nothing matches.
            BBgdDzsb data = new BBgdDzsb();
            // All joins are inner, so a line is left out if its bgd row or cmcode row is missing,
            // or if its cmcode is not valid on bgd.lj_date. Each line's amt is the declaration's
            // yb_amt from bgd, not a value stored on bbgd_sub.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bbgd.*,cmcode.name as cmname,cmcode.unit as cmunit,bbgd_sub.bgd_no,bbgd_sub.cmcode,bbgd_sub.qnt,bgd.yb_amt from (((bbgd inner join bbgd_sub on bbgd.cpcode=bbgd_sub.cpcode and bbgd.bsm=bbgd_sub.bsm) inner join bgd on bgd.cpcode=bbgd_sub.cpcode and bgd.bsm=bbgd_sub.bsm and bgd.bgd_no=bbgd_sub.bgd_no) inner join cmcode on cmcode.code=bbgd_sub.cmcode) " + BuilderFilter("bbgd", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and bbgd.bsm='" + EscapeSqlText(bsm) + "'"), "bbgd");
            if (table.Rows.Count > 0)
            {
                // Header fields are read from the first row and cast directly, so a DBNull in any
                // of them throws.
                data.bsm = (string)table.Rows[0]["bsm"];
                data.no = (string)table.Rows[0]["no"];
                data.reason = (string)table.Rows[0]["reason"];
                data.inv_no = (string)table.Rows[0]["inv_no"];
                data.note = (string)table.Rows[0]["note"];
                data.ss_ym = (string)table.Rows[0]["ss_ym"];
                data.yb_hl = Convert.ToDouble(table.Rows[0]["yb_hl"]);
                data.usd_hl = Convert.ToDouble(table.Rows[0]["usd_hl"]);
                TssbData row;
                foreach (DataRow dataRow in table.Rows)
                {
                    row = new TssbData();
                    row.bgd_no = (string)dataRow["bgd_no"];
                    row.cmcode = (string)dataRow["cmcode"];
                    row.cmname = (string)dataRow["cmname"];
                    row.cmunit = (string)dataRow["cmunit"];
                    row.qnt = Convert.ToDouble(dataRow["qnt"]);
                    row.amt = Convert.ToDouble(dataRow["yb_amt"]);
                    data.TssbList.Add(row);
                }
            }
            return data;
        }
        /// <summary>
        /// 不见日志导出数据
        /// </summary>
        /// <param name="bsm">不见日志单</param>
        /// <returns>DataTable</returns>
        public DataTable GetBBgd_cd(string bsm)
        {
            // Here bgd is v_bgdmx. Worked example: bgd_no 123456789001 gives bgd_bh 123456789 and
            // item_no 01. usd_amt is yb_amt when bicode is '502'. Otherwise, with both rates
            // nonzero, it is yb_amt × yb_hl / usd_hl; for example, 1000 × 680 / 700 ≈ 971.43. If
            // either rate is 0, the stored usd_amt is used, which avoids dividing by zero. hgcode
            // and hgdm both hold the first four characters of kacode.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.bsm,left(bgd.bgd_no,9) as bgd_bh,bgd.hxd_no,bgd.lj_date,bgd.yd_no,bbgd_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,bbgd_sub.qnt,iif(bgd.bicode='502',bgd.yb_amt,iif(bbgd.yb_hl=0 or bbgd.usd_hl=0,bgd.usd_amt,bgd.yb_amt*bbgd.yb_hl/bbgd.usd_hl)) as usd_amt,bbgd.ss_ym,left(bgd.kacode,4) as hgcode,left(bgd.kacode,4) as hgdm,bgd.tdcode,right(bgd.bgd_no,2) as item_no,bbgd.no,bbgd.reason,bbgd.inv_no,bbgd.note from (((bbgd inner join bbgd_sub on bbgd.cpcode=bbgd_sub.cpcode and bbgd.bsm=bbgd_sub.bsm) inner join v_bgdmx as bgd on bgd.cpcode=bbgd_sub.cpcode and bgd.bsm=bbgd_sub.bsm and bgd.bgd_no=bbgd_sub.bgd_no) inner join cmcode on cmcode.code=bbgd_sub.cmcode) " + BuilderFilter("bgd", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and bgd.bsm='" + EscapeSqlText(bsm) + "'") + " order by bgd.bgd_no", "bgd");
            return table;
        }
        /// <summary>
        /// 保存手账册不见日志单
        /// </summary>
        /// <param name="value">不见日志单</param>
        public void SaveBBgd(BBgdDzsb value)
        {
            try
            {
                // The header and lines are replaced inside one transaction, scoped to the current
                // Cpcode and value.bsm.
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bbgd", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bbgd_sub", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, value.bsm }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bbgd", new string[] { "cpcode", "bsm", "ss_ym", "no", "reason", "inv_no", "yb_hl", "usd_hl", "note" }, new object[] { Cpcode, value.bsm, value.ss_ym, value.no, value.reason, value.inv_no, value.yb_hl, value.usd_hl, value.note }));
                TssbData row;
                // Every TssbData in TssbList becomes a bbgd_sub row, but only bgd_no, cmcode and
                // qnt are stored; GetBBgd reads amounts back from bgd.
                for (int i = 0; i < value.TssbList.Count; i++)
                {
                    row = value.TssbList[i];
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bbgd_sub", new string[] { "cpcode", "bsm", "bgd_no", "cmcode", "qnt" }, new object[] { Cpcode, value.bsm, row.bgd_no, row.cmcode, row.qnt }));
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw err;
            }
        }
        /// <summary>
        /// 保存手账册不见日志单
        /// </summary>
        /// <param name="row">行</param>
        public void SaveBBgd(DataRow row)
        {
            try
            {
                db.BeginTransaction();
                // Only the bbgd header is replaced here, and bbgd_sub lines stay as they are. The
                // delete uses the row's cpcode and bsm after cpcode has been overwritten with the
                // current Cpcode.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bbgd", row, new string[] { "cpcode", "bsm" }));
                // hxd_no, lj_date and biname are named apart from the other columns; in
                // GetAllBBgd's rows, hxd_no and lj_date come from the joined bgd table rather than
                // from bbgd.
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bbgd", row, new string[] { "hxd_no", "lj_date", "biname" }, false));
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                db.RollbackTransaction();
                throw err;
            }
        }
        /// <summary>
        /// 删除手账册不见日志单
        /// </summary>
        /// <param name="bsm">不见日志编码</param>
        public void DelBBgd(string bsm)
        {
            try
            {
                db.BeginTransaction();
                // The header and lines of one record are deleted together, within the current
                // Cpcode only; a bsm with no rows deletes nothing and still commits.
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bbgd", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bbgd_sub", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw err;
            }
        }
        /// <summary>
        /// 设置手账册不见日志单申报数据标志
        /// </summary>
        /// <param name="table">不见日志单</param>
        public void SaveBBgdFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // The company code comes from each row's own cpcode column, not from Cpcode,
                    // so rows as returned by GetAllBBgd, which carry both cpcode and bsm, fit this
                    // loop.
                    db.ExecuteCommand(CommandType.Text, "update bbgd set sb_flag=1 where cpcode='" + EscapeSqlText((string)row["cpcode"]) + "' and bsm='" + EscapeSqlText((string)row["bsm"]) + "'");
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                db.RollbackTransaction();
                throw err;
            }
        }
        /// <summary>
        /// 撤销手账册不见日志单申报数据标志
        /// </summary>
        /// <param name="table">不见日志单</param>
        public void DelBBgdFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // Same as SaveBBgdFlag but sets sb_flag to 0; every listed record changes or
                    // none does.
                    db.ExecuteCommand(CommandType.Text, "update bbgd set sb_flag=0 where cpcode='" + EscapeSqlText((string)row["cpcode"]) + "' and bsm='" + EscapeSqlText((string)row["bsm"]) + "'");
                }
                db.CommitTransaction();
            }
            catch (Exception err)
            {
                db.RollbackTransaction();
                throw err;
            }
        }
        /// <summary>
        /// 获取所有预算表
        /// </summary>
        /// <param name="filterSql">表达式</param>
        /// <returns>预算表</returns>
        public DataTable GetAllYsb(string filterSql)
        {
            // Remote call; filterSql is sent as given, together with the current Cpcode.
            return client.GetAllYsb(Cpcode, filterSql);
        }
        /// <summary>
        /// 获取预算表审核疑点
        /// </summary>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <returns>DataTable</returns>
        public DataTable GetYsbShyd(string sb_ym, string sb_pc)
        {
            return client.GetYsbShyd(Cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// 保存预算表
        /// </summary>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">预算文件路径</param>
        /// <param name="type">类型</param>
        public void SaveYsb(string sb_ym, string sb_pc, string path, int type)
        {
            // The file upload runs first; if it throws, for example because path does not exist,
            // client.SaveYsb is never called.
            UploadYsbFile(Cpcode, sb_ym, sb_pc, path);
            client.SaveYsb(Cpcode, sb_ym, sb_pc, type);
        }
        /// <summary>
        /// 重置预算表
        /// </summary>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        public void ResetYsb(string sb_ym, string sb_pc)
        {
            // Forwards to the remote client for the current Cpcode; nothing in the local database
            // changes.
            client.ResetYsb(Cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// 删除预算表
        /// </summary>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        public void DelYsb(string sb_ym, string sb_pc)
        {
            client.DelYsb(Cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// 上传预算表文件
        /// </summary>
        public void UploadYsbFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            string folder = "";
            // The server-side file name is cpcode, sb_ym and sb_pc joined with no separator, plus
            // .XML.
            string fileName = cpcode + sb_ym + sb_pc + ".XML";
            if (!File.Exists(path)) throw new Exception("指定申报文件不存在！");
            // The folder is ysb, then cpcode, then the first four characters of sb_ym. sb_ym must
            // be at least four characters long, or Substring throws ArgumentOutOfRangeException.
            folder = "ysb\\" + cpcode + "\\" + sb_ym.Substring(0, 4);
            // Because of the File.Exists check above, a bad path raises an Exception with its own
            // message before FileStream is reached.
            FileStream stream = new FileStream(path, FileMode.Open);
            client.UploadYsbFile(fileName, folder, stream);
            stream.Close();
        }
        /// <summary>
        /// 上传疑点反馈文件
        /// </summary>
        public void UploadYdFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            string folder = "";
            string fileName = cpcode + sb_ym + sb_pc + ".XML";
            if (!File.Exists(path)) throw new Exception("指定疑点反馈文件不存在！");
            // Uses the same naming and folder rules as UploadYsbFile, with its own missing-file
            // message.
            folder = "ysb\\" + cpcode + "\\" + sb_ym.Substring(0, 4);
            FileStream stream = new FileStream(path, FileMode.Open);
            client.UploadYsbFile(fileName, folder, stream);
            stream.Close();
        }
    }
}
