/*
 * Saves, deletes and flags records in tssb and its child tables, and reads hwck, zyfp and ghqyxx
 * data for display. Most methods branch on IsCloudDataMode(): in cloud mode they hand the work to
 * client, otherwise they build SQL text and run it through db. Local writes that touch several
 * rows or tables sit inside one db transaction and are rolled back before the exception is
 * rethrown. Cpcode limits nearly every query and is written into rows before they are saved.
 * GetZyfpHdInfo, GetAllGhQyxx and SaveGhQyxx use db without checking the mode, and AddFphd passes
 * the row's whole table on to gsServer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Resources;
using System.Data.Common;
using System.Security.Cryptography;
using JalteRel.Data.CommandText;
using Belsadex.Service;

namespace Belsadex.Common
{
    public partial class Server
    {
        //保存退税申报单
        public void SaveTssb(DataRow row)
        {
            try
            {
                // Cpcode overwrites whatever the caller put in the row, so the update command
                // built from it, which names cpcode and bsm, is aimed at the record under the
                // current Cpcode.
                row["cpcode"] = Cpcode;
                if (IsCloudDataMode())
                {
                    // The cloud path builds the same update with sqlctb instead of ctb and passes
                    // the text through EncodeCBCstr with Three_DES_Crypt_Key before
                    // client.ExecuteCommand runs it. The local path sends the plain text from ctb.
                    client.ExecuteCommand(EncodeCBCstr(sqlctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" }, new string[] { "sb_ym", "sb_pc", "ldlp_no", "err_lev", "yb_hl", "usd_hl", "note", "inv_no" }, true), Three_DES_Crypt_Key));
                }
                else
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" }, new string[] { "sb_ym", "sb_pc", "ldlp_no", "err_lev", "yb_hl", "usd_hl", "note", "inv_no" }, true));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //删除退税申报单
        public void DelTssb(string bsm)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode client.DelTssb does the whole deletion. Everything below is the
                // local equivalent.
                client.DelTssb(Cpcode, bsm);
            }
            else
            {
                try
                {
                    // The transaction opens before anything is read, so the total reversals and
                    // the four deletes commit or roll back together.
                    db.BeginTransaction();
                    // The tssb_jh lines are read before they are deleted because their amt and se
                    // values are needed to take the amounts back out of zyfp.
                    DataTable td = db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + EscapeSqlValue(Cpcode) + "' and bsm='" + EscapeSqlValue(bsm) + "'", "tssb_jh");
                    foreach (DataRow rw in td.Rows)
                    {
                        // Each tssb_jh line subtracts its amt from zyfp.sb_je and its se from
                        // sb_se for the matching zyfp_no, using values formatted to two decimals.
                        // For example, an amt of 1234.567 is written as 1234.57. The sb_je>0
                        // condition leaves zyfp rows at or below zero untouched. When several
                        // lines share a zyfp_no, each subtracts in turn.
                        db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(rw["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(rw["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + EscapeSqlValue(Cpcode) + "' and zyfp_no='" + EscapeSqlValue((string)rw["zyfp_no"]) + "'");
                    }
                    DataTable th = db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + EscapeSqlValue(Cpcode) + "' and bsm='" + EscapeSqlValue(bsm) + "'", "tssb_sh");
                    foreach (DataRow rw in th.Rows)
                    {
                        // This is the same reversal for tssb_sh lines: yb_amt is taken from
                        // cksh.sb_yb_amt for the row matched on sb_no and busicode, and only while
                        // sb_yb_amt is above zero.
                        db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(rw["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + EscapeSqlValue(Cpcode) + "' and sb_no='" + EscapeSqlValue((string)rw["sb_no"]) + "' and busicode='" + EscapeSqlValue((string)rw["busicode"]) + "'");
                    }
                    // The header and all three child tables are deleted by cpcode and bsm. tssb_ck
                    // rows are removed without changing any totals.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // The rollback has its own try so that a failure while rolling back cannot
                    // replace the original exception, which is rethrown next.
                    try { db.RollbackTransaction(); }
                    catch { }
                    throw ex;
                }
            }
        }

        //删除退税申报单
        public void DelTssb(string[] bsm)
        {
            if (IsCloudDataMode())
            {
                // Each bsm is a separate client call. The loop stops at the first call that
                // throws, and calls already made are not undone here.
                foreach (string s in bsm)
                {
                    client.DelTssb(Cpcode, s);
                }
            }
            else
            {
                try
                {
                    // A single transaction covers the whole array, so a failure on any bsm rolls
                    // back the reversals and deletes for every earlier one as well. An empty array
                    // commits nothing.
                    db.BeginTransaction();
                    foreach (string s in bsm)
                    {
                        // Per bsm, the steps are the same as in the single-key overload: read
                        // lines, reverse the zyfp and cksh totals, then delete the header and
                        // child rows.
                        DataTable td = db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + EscapeSqlValue(Cpcode) + "' and bsm='" + EscapeSqlValue(s) + "'", "tssb_jh");
                        foreach (DataRow rw in td.Rows)
                        {
                            db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(rw["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(rw["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + EscapeSqlValue(Cpcode) + "' and zyfp_no='" + EscapeSqlValue((string)rw["zyfp_no"]) + "'");
                        }
                        DataTable th = db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + EscapeSqlValue(Cpcode) + "' and bsm='" + EscapeSqlValue(s) + "'", "tssb_sh");
                        foreach (DataRow rw in th.Rows)
                        {
                            db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(rw["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + EscapeSqlValue(Cpcode) + "' and sb_no='" + EscapeSqlValue((string)rw["sb_no"]) + "' and busicode='" + EscapeSqlValue((string)rw["busicode"]) + "'");
                        }
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, s }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, s }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, s }));
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, s }));
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    try { db.RollbackTransaction(); }
                    catch { }
                    throw ex;
                }
            }
        }

        //保存退税申报单标志
        public void SaveTssbFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode the whole table goes to client.SaveTssbFlag.
                client.SaveTssbFlag(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        // Each row is matched by its own cpcode and bsm columns rather than by
                        // Cpcode, so rows from the table can reach records under another cpcode. A
                        // row whose cpcode or bsm is DBNull makes the string cast throw, which
                        // rolls back every row.
                        db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=1 where cpcode='" + EscapeSqlValue((string)rw["cpcode"]) + "' and bsm='" + EscapeSqlValue((string)rw["bsm"]) + "'");
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        //删除退税申报单标志
        public void DelTssbFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode the whole table goes to client.DelTssbFlag.
                client.DelTssbFlag(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        // This mirrors SaveTssbFlag and sets sb_flag back to 0 for each row's
                        // cpcode and bsm.
                        db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=0 where cpcode='" + EscapeSqlValue((string)rw["cpcode"]) + "' and bsm='" + EscapeSqlValue((string)rw["bsm"]) + "'");
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        //非税普单处理
        public void FshydCl(string sb_ym, string sb_pc, DataTable table)
        {
            if (IsCloudDataMode())
            {
                // In cloud mode the whole table goes to client.FshydCl along with Cpcode and the
                // batch keys.
                client.FshydCl(Cpcode, sb_ym, sb_pc, table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    // First err_lev is cleared for every tssb record in the batch given by sb_ym
                    // and sb_pc. Only the rows named in the table below then get a level back, so
                    // records missing from the table end up with ''.
                    db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='' where cpcode='" + EscapeSqlValue(Cpcode) + "' and sb_ym='" + EscapeSqlValue(sb_ym) + "' and sb_pc='" + EscapeSqlValue(sb_pc) + "'");
                    foreach (DataRow rw in table.Rows)
                    {
                        // Only a trimmed value of W or E is written back. Convert.ToString turns
                        // DBNull into "", so null or other values leave the record cleared. For
                        // example, rows (ldlp_no A, " W") and (B, "X") leave A with 'W' and B with
                        // ''.
                        if (Convert.ToString(rw["err_lev"]).Trim() == "W" || Convert.ToString(rw["err_lev"]).Trim() == "E")
                        {
                            // The value put into the SQL text is already known to be W or E, and
                            // the record is matched within the batch by ldlp_no.
                            db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='" + Convert.ToString(rw["err_lev"]).Trim() + "' where cpcode='" + EscapeSqlValue(Cpcode) + "' and sb_ym='" + EscapeSqlValue(sb_ym) + "' and sb_pc='" + EscapeSqlValue(sb_pc) + "' and ldlp_no='" + EscapeSqlValue((string)rw["ldlp_no"]) + "'");
                        }
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        //获取出口发票汇单信息
        public DataTable GetZyfpHdInfo(string zyfp_no)
        {
            // Left joins keep each matching zyfp row even when ghqyxx, tssb_jh or bgd have no
            // match. iif(isnull(...)) then supplies '' or 0, or date() for a missing lj_date. A
            // zyfp_no referenced by several tssb_jh lines yields one row per line. The zyfp_no
            // condition is passed through BuilderFilter with table name zyfp.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select zyfp.xfswsbh,zyfp.kprq,iif(isnull(tssb_jh.bsm),'',tssb_jh.bsm) as bgd_no,iif(isnull(bgd.lj_date),date(),bgd.lj_date) as lj_date,iif(isnull(ghqyxx.nsrmc),'',ghqyxx.nsrmc) AS nsrmc,iif(isnull(ghqyxx.swjgmc),'',ghqyxx.swjgmc) AS swjgmc,iif(isnull(tssb_jh.cmcode),'',tssb_jh.cmcode) AS cmcode,iif(isnull(tssb_jh.qnt),0,tssb_jh.qnt) AS qnt,zyfp.je AS amt,zyfp.se from (((zyfp left join ghqyxx on ghqyxx.nsrsbh=zyfp.xfswsbh) left join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no) left join bgd on bgd.cpcode=tssb_jh.cpcode and bgd.bsm=tssb_jh.bsm) " + this.BuilderFilter("zyfp", "zyfp.zyfp_no='" + EscapeSqlValue(zyfp_no) + "'") + " order by zyfp.zyfp_no", "zyfp");
            return table;
        }
        //获取所有供货企业信息
        public DataTable GetAllGhQyxx(string FilterSql)
        {
            // An empty FilterSql adds no where clause and returns every ghqyxx row. A null
            // FilterSql throws on .Length.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select * from ghqyxx " + (FilterSql.Length > 0 ? " where " + FilterSql : "") + " order by cpcode", "qyxx");
            return table;
        }

        public WssbResult AddFphd(DataRow rw, string userName, string password)
        {
            // Every row of the table that owns rw, not only rw itself, is passed to
            // gsServer.AddFphd together with the credentials.
            DataTable Sourcetable = rw.Table;
            return gsServer.AddFphd(userName, password, Sourcetable);
        }

        //保存供货企业信息
        public void SaveGhQyxx(DataRow rw)
        {
            try
            {
                db.BeginTransaction();
                // Saving is a delete by nsrsbh followed by an insert inside one transaction. An
                // existing record with that nsrsbh is replaced entirely, a new one is simply
                // inserted, and a failed insert rolls the delete back.
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ghqyxx", rw, new string[] { "nsrsbh" }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ghqyxx", rw));
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try { db.RollbackTransaction(); }
                catch { }
                throw ex;
            }
        }

        //获取所有退税申报单列表
        public DataTable GetAllTssb_sc(string FilterSql)
        {
            // In cloud mode the list comes from client.GetAllTssb_sc with Cpcode and the same
            // filter text.
            if (IsCloudDataMode()) return client.GetAllTssb_sc(Cpcode, FilterSql);
            else
            {
                // Rows are grouped per hwck header and hxd_no. rmb_amt rounds each line's
                // yb_amt*yb_hl/100 to two places before summing, and usd_amt converts each rounded
                // value with /usd_hl*100 and rounds again, giving 0 when usd_hl is 0. For example,
                // yb_amt 1000 with yb_hl 700 and usd_hl 700 gives rmb 7000.00 and usd 1000.00. bgd
                // is matched on the last 12 characters of hwck_sub.bgd_no.
                DataTable tabled = db.ExecuteDataTable(CommandType.Text, "select hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,bgd.ht_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,hwck.jhfpl,bicode.name as biname,yb_hl,sum(hwck_sub.yb_amt) as yb_amt,sum(val(format(hwck_sub.yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(hwck_sub.yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],hwck.sb_flag,hwck.bgdxx_flag,hwck.bd_date,hwck.op_date from (((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) inner join bgd on hwck.cpcode=bgd.cpcode and hwck.bsm=bgd.bsm and right(hwck_sub.bgd_no,12)=bgd.bgd_no) " + this.BuilderFilter("hwck", FilterSql) + " group by hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,bgd.ht_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,hwck.jhfpl,bicode.name,yb_hl,usd_hl,[note],hwck.sb_flag,hwck.bgdxx_flag,hwck.bd_date,hwck.op_date,hwck.ID order by sb_ym,hwck.op_date,hwck.ID", "hwck");
                return tabled;
            }
        }

        //获取退税申报单(申请退税)
        public HwckTssb GetTssb_sc(string hwck_ID)
        {
            // When no rows are found, the new HwckTssb is returned with its fields left at their
            // initial values.
            HwckTssb t_Tssb = new HwckTssb();
            DataTable table = null;
            if (IsCloudDataMode())
            {
                DataSet ds = client.GetTssb_sc(Cpcode, hwck_ID);
                // The cloud DataSet is read by position: Tables[0] holds the joined header and
                // line rows, and Tables[1] holds the ysb_ym/ysb_no rows, with the same columns the
                // local queries below produce.
                table = ds.Tables[0];
                if (table.Rows.Count > 0)
                {
                    // Header fields are taken from the first row only, since each joined row
                    // repeats the hwck columns. The direct string casts throw if any of these
                    // columns is DBNull.
                    t_Tssb.hwck_ID = (string)table.Rows[0]["hwck_ID"];
                    t_Tssb.bsm = (string)table.Rows[0]["bsm"];
                    t_Tssb.lj_date = Convert.ToDateTime(table.Rows[0]["lj_date"]);
                    t_Tssb.hgdjc_no = (string)table.Rows[0]["hgdjc_no"];
                    t_Tssb.inv_no = (string)table.Rows[0]["inv_no"];
                    t_Tssb.note = (string)table.Rows[0]["note"];
                    t_Tssb.sb_ym = (string)table.Rows[0]["sb_ym"];
                    t_Tssb.jxs_date = Convert.ToDateTime(table.Rows[0]["jxs_date"]);
                    t_Tssb.ss_year = (string)table.Rows[0]["ss_year"];
                    t_Tssb.dzbq_flag = (string)table.Rows[0]["dzbq_flag"];
                    t_Tssb.jhfpl = Convert.ToDouble(table.Rows[0]["jhfpl"]);
                    t_Tssb.bicode = (string)table.Rows[0]["bicode"];
                    t_Tssb.yb_hl = Convert.ToDouble(table.Rows[0]["yb_hl"]);
                    t_Tssb.usd_hl = Convert.ToDouble(table.Rows[0]["usd_hl"]);
                    foreach (DataRow rw in table.Rows)
                    {
                        TssbData t_Data = new TssbData();
                        t_Data.bgd_no = (string)rw["bgd_no"];
                        t_Data.hxd_no = (string)rw["hxd_no"];
                        t_Data.dlzm_no = (string)rw["dlzm_no"];
                        t_Data.cmcode = (string)rw["cmcode"];
                        t_Data.cmname = (string)rw["cmname"];
                        t_Data.cmunit = (string)rw["cmunit"];
                        t_Data.qnt = Convert.ToDouble(rw["qnt"]);
                        t_Data.amt = Convert.ToDouble(rw["yb_amt"]);
                        // The unboxing cast requires sub_sb_flag to arrive as an Int32. Any other
                        // numeric type or DBNull throws.
                        t_Data.sb_flag = (int)rw["sub_sb_flag"];
                        t_Data.ywlxcode = (string)rw["ywlxcode"];
                        t_Data.ywlxname = (string)rw["ywlx"];
                        t_Tssb.TssbList.Add(t_Data);
                    }
                    table = ds.Tables[1];
                    foreach (DataRow rw in table.Rows)
                    {
                        TssbData t_Data = new TssbData();
                        t_Data.ysb_ym = (string)rw["ysb_ym"];
                        t_Data.ysb_no = (string)rw["ysb_no"];
                        t_Tssb.TssbCjList.Add(t_Data);
                    }
                }
            }
            else
            {
                // cmcode is joined only where hwck.lj_date falls between its st_date and end_date.
                // A line whose cmcode has no such range is dropped, and a line matching two
                // overlapping ranges appears twice. Lines keep their hwck_sub.ID order.
                table = db.ExecuteDataTable(CommandType.Text, "select hwck.*,cmcode.name as cmname,cmcode.unit as cmunit,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck_sub.cmcode,hwck_sub.qnt,hwck_sub.yb_amt,hwck_sub.sb_flag as sub_sb_flag,hwck_sub.ywlxcode,hwck_sub.ywlx from ((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join cmcode on cmcode.code=hwck_sub.cmcode) " + BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
                if (table.Rows.Count > 0)
                {
                    t_Tssb.hwck_ID = (string)table.Rows[0]["hwck_ID"];
                    t_Tssb.bsm = (string)table.Rows[0]["bsm"];
                    t_Tssb.lj_date = Convert.ToDateTime(table.Rows[0]["lj_date"]);
                    t_Tssb.hgdjc_no = (string)table.Rows[0]["hgdjc_no"];
                    t_Tssb.inv_no = (string)table.Rows[0]["inv_no"];
                    t_Tssb.note = (string)table.Rows[0]["note"];
                    t_Tssb.sb_ym = (string)table.Rows[0]["sb_ym"];
                    t_Tssb.jxs_date = Convert.ToDateTime(table.Rows[0]["jxs_date"]);
                    t_Tssb.ss_year = (string)table.Rows[0]["ss_year"];
                    t_Tssb.dzbq_flag = (string)table.Rows[0]["dzbq_flag"];
                    t_Tssb.jhfpl = Convert.ToDouble(table.Rows[0]["jhfpl"]);
                    t_Tssb.bicode = (string)table.Rows[0]["bicode"];
                    t_Tssb.yb_hl = Convert.ToDouble(table.Rows[0]["yb_hl"]);
                    t_Tssb.usd_hl = Convert.ToDouble(table.Rows[0]["usd_hl"]);
                    foreach (DataRow rw in table.Rows)
                    {
                        TssbData t_Data = new TssbData();
                        t_Data.bgd_no = (string)rw["bgd_no"];
                        t_Data.hxd_no = (string)rw["hxd_no"];
                        t_Data.dlzm_no = (string)rw["dlzm_no"];
                        t_Data.cmcode = (string)rw["cmcode"];
                        t_Data.cmname = (string)rw["cmname"];
                        t_Data.cmunit = (string)rw["cmunit"];
                        t_Data.qnt = Convert.ToDouble(rw["qnt"]);
                        t_Data.amt = Convert.ToDouble(rw["yb_amt"]);
                        t_Data.sb_flag = (int)rw["sub_sb_flag"];
                        t_Data.ywlxcode = (string)rw["ywlxcode"];
                        t_Data.ywlxname = (string)rw["ywlx"];
                        t_Tssb.TssbList.Add(t_Data);
                    }
                    // The hwck_cj query runs only when the first query found rows. Each entry
                    // becomes a TssbData with only ysb_ym and ysb_no set, added to TssbCjList.
                    table = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + BuilderFilter("hwck", "hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + "  order by hwck_cj.ID", "hwck_cj");
                    foreach (DataRow rw in table.Rows)
                    {
                        TssbData t_Data = new TssbData();
                        t_Data.ysb_ym = (string)rw["ysb_ym"];
                        t_Data.ysb_no = (string)rw["ysb_no"];
                        t_Tssb.TssbCjList.Add(t_Data);
                    }
                }
            }
            return t_Tssb;
        }

        //获取退税申报单
        public DataSet GetTssb_sc_cd(string hwck_ID)
        {
            // In cloud mode the DataSet comes straight from client.GetTssb_sc_cd.
            if (IsCloudDataMode()) return client.GetTssb_sc_cd(Cpcode, hwck_ID);
            else
            {
                DataSet ds = new DataSet();
                // Unlike GetTssb_sc, only lines with hwck_sub.sb_flag=1 are returned, bicode holds
                // bicode.shortname, and bgd is matched on the 12 characters of hwck_sub.bgd_no
                // starting at position 10 instead of the last 12. The cmcode date-range join drops
                // or repeats lines in the same way as in GetTssb_sc.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select hwck.bsm,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck.lj_date,hwck_sub.cmcode,cmcode.name as cmname,bgd.hgcmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,hwck_sub.qnt,hwck_sub.yb_amt,bicode.shortname as bicode,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,hwck.jhfpl,hwck.yb_hl,hwck.usd_hl,hwck.note,hwck_sub.ywlxcode,hwck_sub.ywlx from ((((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) inner join cmcode on cmcode.code=hwck_sub.cmcode) inner join bgd on bgd.cpcode=hwck.cpcode and bgd.bsm=hwck.bsm and bgd.bgd_no=mid(hwck_sub.bgd_no,10,12)) " + BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck_sub.sb_flag=1 and hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
                ds.Tables.Add(table);
                // The hwck_cj table is added even when the first table is empty, so the returned
                // DataSet always holds "hwck" then "hwck_cj" at indexes 0 and 1.
                table = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + BuilderFilter("hwck", "hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_cj.ID", "hwck_cj");
                ds.Tables.Add(table);
                return ds;
            }
        }
    }
}
