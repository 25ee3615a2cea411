/*
 * Server methods that read and change export declaration records (the tssb and hwck table
 * families) in the local database through db, and that pass invoice, signing, salesman,
 * cloud-document and scan-code requests on to client and gsServer. Writes made of several
 * statements run between BeginTransaction and CommitTransaction; on an exception they roll back
 * and rethrow, so a batch is applied whole or not at all. Values from callers are escaped with
 * SqlText before going into quoted SQL literals, while Cpcode scopes many statements to the
 * current company. Deleting a tssb record first subtracts the amounts its child rows added to zyfp
 * and cksh, then removes the header and child rows.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using JalteRel.Common;
using JalteRel.Data;
using JalteRel.Data.SqlClient;
using JalteRel.Data.CommandText.SqlClient;
using JalteRel.Data.OleDb;
using JalteRel.Data.CommandText;
using JalteRel.Security;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Static, so a single value is shared by every Server instance in the process; it starts
        /// as an empty string.
        /// </summary>
        public static string AccessToken = "";
        public static Belsadex.Tssb.ChinaPortService ChinaPortService = null;
        public static bool ChinaPortIsNewVersion = false; 

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, which concatenation then renders as an empty literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Removes the tssb records keyed by each bsm in one transaction, so a failure on any bsm
        /// rolls back the whole array; an empty array commits without changes.
        /// </summary>
        public void DelTssb(string[] bsm)
        {
            try
            {
                db.BeginTransaction();
                for (int i = 0; i < bsm.Length; i++)
                {
                    // The tssb_jh rows must be read before they are deleted further down, since
                    // their amt and se are needed to reverse the totals in zyfp.
                    DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from tssb_jh where cpcode='" + Cpcode + "' and bsm='" + SqlText(bsm[i]) + "'", "tssb_jh");
                    foreach (DataRow rw in dt.Rows)
                    {
                        // Subtracts this row's amount and tax from the invoice's declared totals;
                        // values are formatted to two decimals, e.g. 1234.567 becomes 1234.57, and
                        // the sb_je>0 guard skips invoices whose declared amount is already zero
                        // or less.
                        db.ExecuteCommand(CommandType.Text, "update zyfp set sb_je=sb_je - " + Convert.ToDouble(rw["amt"]).ToString("0.00") + ",sb_se=sb_se - " + Convert.ToDouble(rw["se"]).ToString("0.00") + " where sb_je>0 and cpcode='" + Cpcode + "' and zyfp_no='"+SqlText((string)rw["zyfp_no"])+"'");
                    }

                    dt = db.ExecuteDataTable(CommandType.Text, "select * from tssb_sh where cpcode='" + Cpcode + "' and bsm='" + SqlText(bsm[i]) + "'", "tssb_sh");
                    foreach (DataRow rw in dt.Rows)
                    {
                        // Same reversal for the tssb_sh rows: their foreign-currency amount is
                        // taken off cksh.sb_yb_amt for the matching sb_no and busicode.
                        db.ExecuteCommand(CommandType.Text, "update cksh set sb_yb_amt=sb_yb_amt - " + Convert.ToDouble(rw["yb_amt"]).ToString("0.00") + " where sb_yb_amt>0 and cpcode='" + Cpcode + "' and sb_no='" + SqlText((string)rw["sb_no"]) + "' and busicode='" + SqlText((string)rw["busicode"]) + "'");
                    }

                    // Header and child rows are deleted only after both reversals, so the rows
                    // read above are still present when their amounts are needed.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_jh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_ck", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("tssb_sh", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm[i] }));
                }
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    // The rollback is wrapped so that a failure while rolling back does not
                    // replace the original exception that is rethrown below.
                    db.RollbackTransaction();
                }
                catch { }
                throw ex;
            }
        }

        /// <summary>
        /// Marks each row's tssb record as declared (sb_flag=1), using the cpcode stored in the row
        /// rather than Cpcode, all in one transaction.
        /// </summary>
        public void SaveTssbFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=1 where cpcode='" + SqlText((string)rw["cpcode"]) + "' and bsm='" + SqlText((string)rw["bsm"]) + "'");
                }
                db.CommitTransaction();

            }
            catch (Exception ex)
            {
                db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Counterpart of SaveTssbFlag: resets sb_flag to 0 for the cpcode and bsm in each row.
        /// </summary>
        public void DelTssbFlag(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update tssb set sb_flag=0 where cpcode='" + SqlText((string)rw["cpcode"]) + "' and bsm='" + SqlText((string)rw["bsm"]) + "'");
                }
                db.CommitTransaction();

            }
            catch (Exception ex)
            {
                db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Stores feedback error levels for one declaration batch (sb_ym plus sb_pc) of the current
        /// company.
        /// </summary>
        public void FshydCl(string sb_ym, string sb_pc, DataTable table)
        {
            try
            {
                db.BeginTransaction();
                // Clears err_lev on every record of the batch first, so records missing from the
                // table, or listed with any level other than W or E, end up blank instead of
                // keeping an earlier level.
                db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='' where cpcode='" + Cpcode + "' and sb_ym='" + SqlText(sb_ym) + "' and sb_pc='" + SqlText(sb_pc) + "'");

                foreach (DataRow rw in table.Rows)
                {
                    // Only the trimmed values W and E are written; for example "E " becomes E,
                    // while "" or "X" leaves the record cleared.
                    if (Convert.ToString(rw["err_lev"]).Trim() == "W" || Convert.ToString(rw["err_lev"]).Trim() == "E")
                    {

                        db.ExecuteCommand(CommandType.Text, "update tssb set err_lev='" + Convert.ToString(rw["err_lev"]).Trim() + "' where cpcode='" + Cpcode + "' and sb_ym='" + SqlText(sb_ym) + "' and sb_pc='" + SqlText(sb_pc) + "' and ldlp_no='" + SqlText((string)rw["ldlp_no"]) + "'");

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

        public DataTable GetZyfpHdInfo(string zyfp_no)
        {
            // Left joins keep the invoice even when it has no buyer info, declaration line or
            // customs record; iif(isnull(...)) then puts in '' or 0, and lj_date falls back to
            // date(), the current date. The parenthesized join chain and the iif/isnull/date
            // functions are Access (Jet) SQL syntax.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select zyfp.xfswsbh,zyfp.kprq,iif(isnull(tssb_jh.bsm),'',tssb_jh.bsm) as bgd_no,iif(isnull(bgd.lj_date),date(),bgd.lj_date) as lj_date,iif(isnull(ghqyxx.nsrmc),'',ghqyxx.nsrmc) AS nsrmc,iif(isnull(ghqyxx.swjgmc),'',ghqyxx.swjgmc) AS swjgmc,iif(isnull(tssb_jh.cmcode),'',tssb_jh.cmcode) AS cmcode,iif(isnull(tssb_jh.qnt),0,tssb_jh.qnt) AS qnt,zyfp.je AS amt,zyfp.se from (((zyfp left join ghqyxx on ghqyxx.nsrsbh=zyfp.xfswsbh) left join tssb_jh on zyfp.cpcode=tssb_jh.cpcode and zyfp.zyfp_no=tssb_jh.zyfp_no) left join bgd on bgd.cpcode=tssb_jh.cpcode and bgd.bsm=tssb_jh.bsm) " + BuilderFilter("zyfp", "zyfp.zyfp_no='" + SqlText(zyfp_no) + "'") + " order by zyfp.zyfp_no", "zyfp");
            return dt;
        }

        public DataTable GetAllGhQyxx(string FilterSql)
        {
            // An empty FilterSql leaves out the where clause and returns every row; the text is
            // used as given, so callers must supply valid SQL.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select * from ghqyxx " + (FilterSql.Length > 0 ? " where " + FilterSql : "") + " order by cpcode", "qyxx");
            return dt;
        }

        public WssbResult AddFphd(DataRow rw, string userName, string password)
        {
            DataTable dt = rw.Table;
            // The whole table that owns rw is sent, not only rw, so every row in rw.Table reaches
            // gsServer.AddFphd.
            return gsServer.AddFphd(userName, password, dt);
        }

        public void SaveGhQyxx(DataRow rw)
        {
            try
            {
                db.BeginTransaction();
                // Insert-or-replace by nsrsbh: deleting the existing row first keeps the insert
                // from leaving a second row with the same taxpayer number.
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ghqyxx", rw, new string[] { "nsrsbh" }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("ghqyxx", rw));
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

        public DataTable GetAllTssb_sc(string FilterSql)
        {
            // Rows are grouped per header and hxd_no. rmb_amt rounds yb_amt*yb_hl/100 to two
            // decimals for each sub-row before summing, e.g. yb_amt 1000 at yb_hl 700 gives
            // 7000.00; usd_amt divides that rounded value by usd_hl and multiplies by 100, so
            // usd_hl 690 gives 1014.49, and a zero usd_hl contributes 0 rather than dividing by
            // zero.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,bicode.name as biname,yb_hl,sum(yb_amt) as yb_amt,sum(val(format(yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],hwck.sb_flag,hwck.bgdxx_flag,hwck.bd_date,hwck.op_date from ((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) " + BuilderFilter("hwck", FilterSql) + " group by hwck.hwck_ID,hwck.cpcode,hwck.bsm,hwck_sub.hxd_no,hwck.lj_date,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,bicode.name,yb_hl,usd_hl,[note],hwck.sb_flag,hwck.bgdxx_flag,hwck.bd_date,hwck.op_date,hwck.ID order by sb_ym,hwck.op_date,hwck.ID", "hwck");
            return dt;
        }

        /// <summary>
        /// Builds an HwckTssb from one hwck header, its sub-rows and its hwck_cj rows; if no
        /// sub-row matches, the object is returned with its default field values and empty lists.
        /// </summary>
        public HwckTssb GetTssb_sc(string hwck_ID)
        {
            HwckTssb tssb = new HwckTssb();

            // The inner join on cmcode, together with the date-range filter, keeps only sub-rows
            // whose commodity code is valid on lj_date, so sub-rows with an expired or missing
            // code do not appear.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select hwck.*,cmcode.name as cmname,cmcode.unit as cmunit,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck_sub.cmcode,hwck_sub.qnt,hwck_sub.yb_amt,hwck_sub.sb_flag as sub_sb_flag,hwck_sub.ywlxcode,hwck_sub.ywlx from ((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join cmcode on cmcode.code=hwck_sub.cmcode) " + BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck.hwck_ID='" + SqlText(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
            if (dt.Rows.Count > 0)
            {
                // Header columns repeat on every joined row, so the first row supplies them; the
                // direct string casts need these columns to be non-null, since DBNull raises
                // InvalidCastException.
                tssb.hwck_ID = (string)dt.Rows[0]["hwck_ID"];
                tssb.bsm = (string)dt.Rows[0]["bsm"];
                tssb.lj_date = Convert.ToDateTime(dt.Rows[0]["lj_date"]);
                tssb.hgdjc_no = (string)dt.Rows[0]["hgdjc_no"];
                tssb.inv_no = (string)dt.Rows[0]["inv_no"];
                tssb.note = (string)dt.Rows[0]["note"];
                tssb.sb_ym = (string)dt.Rows[0]["sb_ym"];
                tssb.jxs_date = Convert.ToDateTime(dt.Rows[0]["jxs_date"]);
                tssb.ss_year = (string)dt.Rows[0]["ss_year"];
                tssb.dzbq_flag = (string)dt.Rows[0]["dzbq_flag"];
                tssb.bicode = (string)dt.Rows[0]["bicode"];
                tssb.yb_hl = Convert.ToDouble(dt.Rows[0]["yb_hl"]);
                tssb.usd_hl = Convert.ToDouble(dt.Rows[0]["usd_hl"]);

                foreach (DataRow rw in dt.Rows)
                {
                    TssbData tssbData = new TssbData();
                    tssbData.bgd_no = (string)rw["bgd_no"];
                    tssbData.hxd_no = (string)rw["hxd_no"];
                    tssbData.dlzm_no = (string)rw["dlzm_no"];
                    tssbData.cmcode = (string)rw["cmcode"];
                    tssbData.cmname = (string)rw["cmname"];
                    tssbData.cmunit = (string)rw["cmunit"];
                    tssbData.qnt = Convert.ToDouble(rw["qnt"]);
                    tssbData.amt = Convert.ToDouble(rw["yb_amt"]);
                    // The alias sub_sb_flag separates the sub-row flag from hwck.sb_flag, which
                    // hwck.* also returns.
                    tssbData.sb_flag = (int)rw["sub_sb_flag"];
                    tssbData.ywlxcode = (string)rw["ywlxcode"];
                    tssbData.ywlxname = (string)rw["ywlx"];

                    tssb.TssbList.Add(tssbData);
                }

                // The hwck_cj rows are loaded only when the first query found sub-rows; each fills
                // just ysb_ym and ysb_no of a fresh TssbData.
                dt = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + BuilderFilter("hwck", "hwck.hwck_ID='" + SqlText(hwck_ID) + "'") + "  order by hwck_cj.ID", "hwck_cj");
                foreach (DataRow rw in dt.Rows)
                {
                    TssbData tssbData = new TssbData();
                    tssbData.ysb_ym = (string)rw["ysb_ym"];
                    tssbData.ysb_no = (string)rw["ysb_no"];

                    tssb.TssbCjList.Add(tssbData);
                }
            }
            return tssb;
        }

        /// <summary>
        /// Unlike GetTssb_sc, this returns raw tables, keeps only sub-rows with sb_flag=1, and
        /// loads the hwck_cj table even when the first table is empty.
        /// </summary>
        public DataSet GetTssb_sc_cd(string hwck_ID)
        {
            DataSet ds = new DataSet();

            // bicode.shortname is aliased as bicode, so the bicode column here holds the short
            // name, not the code stored on hwck.
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select hwck.bsm,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck.lj_date,hwck_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,hwck_sub.qnt,hwck_sub.yb_amt,bicode.shortname as bicode,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,hwck.yb_hl,hwck.usd_hl,hwck.note,hwck_sub.ywlxcode,hwck_sub.ywlx from (((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) inner join cmcode on cmcode.code=hwck_sub.cmcode) " + BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck_sub.sb_flag=1 and hwck.hwck_ID='" + SqlText(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
            ds.Tables.Add(dt);

            // Added second, so callers find the sub-rows at Tables[0] ("hwck") and the hwck_cj
            // rows at Tables[1].
            dt = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + BuilderFilter("hwck", "hwck.hwck_ID='" + SqlText(hwck_ID) + "'") + " order by hwck_cj.ID", "hwck_cj");
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Replaces the stored record with value: header, sub-rows and hwck_cj rows are deleted by
        /// hwck_ID and written again inside one transaction.
        /// </summary>
        public void SaveTssb_sc(HwckTssb value)
        {
            try
            {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                // cpcode comes from Cpcode, not from value, so a saved header always belongs to
                // the current company.
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck", new string[] { "hwck_ID", "cpcode", "bsm", "sb_ym", "lj_date", "jxs_date", "ss_year", "hgdjc_no", "inv_no", "dzbq_flag", "bicode", "yb_hl", "usd_hl", "note" }, new object[] { value.hwck_ID, Cpcode, value.bsm, value.sb_ym, value.lj_date, value.jxs_date, value.ss_year, value.hgdjc_no, value.inv_no, value.dzbq_flag, value.bicode, value.yb_hl, value.usd_hl, value.note }));

                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    TssbData tssbData = value.TssbList[i];
                    // amt goes into yb_amt and ywlxname into ywlx, the reverse of the mapping
                    // GetTssb_sc uses when loading.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck_sub", new string[] { "hwck_ID", "bgd_no", "hxd_no", "dlzm_no", "cmcode", "qnt", "yb_amt", "sb_flag", "ywlxcode", "ywlx" }, new object[] { value.hwck_ID, tssbData.bgd_no, tssbData.hxd_no, tssbData.dlzm_no, tssbData.cmcode, tssbData.qnt, tssbData.amt, tssbData.sb_flag, tssbData.ywlxcode, tssbData.ywlxname }));
                }

                for (int i = 0; i < value.TssbCjList.Count; i++)
                {
                    TssbData tssbData = value.TssbCjList[i];
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hwck_cj", new string[] { "hwck_ID", "ysb_ym", "ysb_no" }, new object[] { value.hwck_ID, tssbData.ysb_ym, tssbData.ysb_no }));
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

        /// <summary>
        /// Updates only the listed header columns of the hwck row identified by hwck_ID, as a
        /// single statement with no transaction.
        /// </summary>
        public void SaveTssb_sc(DataRow row)
        {
            try
            {
                // Writes Cpcode into the caller's row before the update text is built, so the row
                // itself is changed.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hwck", row, new string[] { "hwck_ID" }, new string[] { "sb_ym", "jxs_date", "ss_year", "dzbq_flag", "inv_no", "yb_hl", "usd_hl", "note" }, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one record's header, sub-rows and hwck_cj rows together; an id that matches
        /// nothing commits without changes.
        /// </summary>
        public void DelTssb_sc(string hwck_ID)
        {
            try
            {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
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

        /// <summary>
        /// Batch form: all ids are deleted in one transaction, so a failure on any id rolls back
        /// the deletions already made for the others.
        /// </summary>
        public void DelTssb_sc(string[] hwck_ID)
        {
            try
            {
                db.BeginTransaction();
                for (int i = 0; i < hwck_ID.Length; i++)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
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

        /// <summary>
        /// Flags each row's hwck record as declared, matching on hwck_ID alone with no cpcode
        /// condition.
        /// </summary>
        public void SaveTssbFlag_sc(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=1 where hwck_ID='" + SqlText((string)rw["hwck_ID"]) + "'");
                }
                db.CommitTransaction();

            }
            catch (Exception ex)
            {
                db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// Counterpart of SaveTssbFlag_sc: sets sb_flag back to 0 for each hwck_ID in the table.
        /// </summary>
        public void DelTssbFlag_sc(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=0 where hwck_ID='" + SqlText((string)rw["hwck_ID"]) + "'");
                }
                db.CommitTransaction();

            }
            catch (Exception ex)
            {
                db.RollbackTransaction();
                throw ex;
            }
        }

        public DataTable GetAllZyfpCA(string filterSql)
        {
            // The wrappers below that call client pass Cpcode as the company scope, so callers
            // give only the filter or key.
            return client.GetAllZyfpCA(Cpcode, filterSql);
        }

        public void SaveZyfpCAStatus(string zyfp_no, int type, bool isSigned)
        {
            client.SaveZyfpCAStatus(Cpcode, zyfp_no, type, isSigned);
        }

        public void DelZyfpCA(string zyfp_no, int type)
        {
            client.DelZyfpCA(Cpcode, zyfp_no, type);
        }

        public void SaveZyfpData(DataSet data)
        {
            client.SaveZyfpData(data);
        }

        public DataSet GetAllDocumentMatch(string filterSql)
        {
            return client.GetAllDocumentMatch(Cpcode, filterSql);
        }

        public DataTable GetAllSalesMan(string cpcode, string filterSql)
        {
            // Unlike the client wrappers, the company code here is taken from the caller instead
            // of Cpcode.
            return gsServer.GetAllSalesMan(cpcode, filterSql);
        }

        public void SaveSalesMan(DataTable table)
        {
            gsServer.SaveSalesMan(table);
        }

        public void DelSalesMan(string uuid)
        {
            gsServer.DelSalesMan(uuid);
        }

        public void UploadCloudDocument(CloudDocumentMessage document)
        {
            // The message is passed as positional arguments, so their order has to match the
            // parameter order of client.UploadCloudDocument.
            client.UploadCloudDocument(document.Bsm, document.ContractNo, document.Cpcode, document.DocumentDate, document.DocumentID, document.DocumentName, document.DocumentType, document.FileName, document.FileSize, document.Nsrsbh, document.FileData);
        }

        public string WxApp_GetScanCode(string cpcode)
        {
            return client.WxApp_GetScanCode(cpcode);
        }
    }
}
