/*
 * Reads, saves and deletes several kinds of records for the current Cpcode: code tables, zyfp
 * rows, bgd lines and their related tables, dzxx entries and cksh rows. Most methods first call
 * IsCloudDataMode and then either pass the call to client with Cpcode added or build SQL text and
 * run it through db; some methods always go to client or always to db. Local writes run inside
 * BeginTransaction/CommitTransaction, roll back on any exception and rethrow it, so a batch is
 * stored either whole or not at all. Saves of zyfp and bgd rows delete the matching key first and
 * then insert, so saving an existing key replaces it. The Download methods only pass Cpcode and a
 * date range or filter on to gsServer.
 */
using System;
using System.Data;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Security;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.GZip;
using System.Security.Cryptography;

namespace Belsadex.Common
{
    public partial class Server
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal without ending it:
        /// a'b becomes a''b. A null input comes back as null, and string concatenation turns that
        /// into an empty literal such as bicode.code=''.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 本地数据处理函数
        /// <summary>
        /// Returns the local hl for bicode only when a GetAllBi row exists and its hl is non-zero;
        /// a missing row or a zero value falls through to client.Gethl with an empty period
        /// argument. In cloud mode the local lookup is skipped.
        /// </summary>
        public double Gethl(string bicode)
        {
            if (IsCloudDataMode()) return client.Gethl(Cpcode, bicode, "");

            DataTable hl = GetAllBi("bicode.code='" + EscapeSqlText(bicode) + "'");
            if ((hl.Rows.Count > 0) && (Convert.ToDouble(hl.Rows[0]["hl"]) != 0)) return Convert.ToDouble(hl.Rows[0]["hl"]);
            return client.Gethl(Cpcode, bicode, "");
        }

        /// <summary>
        /// Works like the one-argument overload, but passes sb_ym both to GetAllBi and to the
        /// client fallback, so local and remote lookups use the same period.
        /// </summary>
        public double Gethl(string bicode, string sb_ym)
        {
            if (IsCloudDataMode()) return client.Gethl(Cpcode, bicode, sb_ym);
            DataTable hl = GetAllBi("bicode.code='" + EscapeSqlText(bicode) + "'", sb_ym);
            if ((hl.Rows.Count > 0) && (Convert.ToDouble(hl.Rows[0]["hl"]) != 0)) return Convert.ToDouble(hl.Rows[0]["hl"]);
            return client.Gethl(Cpcode, bicode, sb_ym);
        }
        #endregion

        #region 申报备案服务
        /// <summary>
        /// FilterSql must not be null, because .Length is read on it; an empty string returns the
        /// whole gbcode table. A non-empty filter is inserted after where exactly as given.
        /// </summary>
        public DataTable GetAllGb(string FilterSql)
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select * from gbcode " + ((FilterSql.Length > 0) ? " where " + FilterSql : ""), "bi");
            return list;
        }

        /// <summary>
        /// Updates every row keyed on code inside one transaction. If RollbackTransaction itself
        /// fails, that error is swallowed so the caller still receives the exception that stopped
        /// the batch.
        /// </summary>
        public void SaveGb(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("gbcode", rw, new string[] { "code" }, new string[] { "enname" }, true));
                db.CommitTransaction();
            }
            catch (Exception e)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw e;
            }
        }

        /// <summary>
        /// Same rules as GetAllGb, against dwcode: a non-null FilterSql is required, and an empty
        /// filter returns all rows.
        /// </summary>
        public DataTable GetAllDw(string FilterSql)
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select * from dwcode " + ((FilterSql.Length > 0) ? " where " + FilterSql : ""), "bi");
            return list;
        }

        /// <summary>
        /// Same transaction and rollback pattern as SaveGb, writing to dwcode keyed on code.
        /// </summary>
        public void SaveDw(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("dwcode", rw, new string[] { "code" }, new string[] { "enname" }, true));
                db.CommitTransaction();
            }
            catch (Exception e)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw e;
            }
        }

        /// <summary>
        /// Same rules as GetAllGb, reading kacode; the result table is named ka.
        /// </summary>
        public DataTable GetAllKa(string FilterSql)
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select * from kacode " + ((FilterSql.Length > 0) ? " where " + FilterSql : ""), "ka");
            return list;
        }

        /// <summary>
        /// Lists the distinct first four characters of bsm found in bgd, returned as a column
        /// called kacode. For example, bsm values ABCD001 and ABCD002 collapse into one row ABCD.
        /// </summary>
        public DataTable GetAllKa_bgd()
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select left(bsm,4) as kacode from bgd group by left(bsm,4)", "ka");
            return list;
        }

        /// <summary>
        /// Same transaction and rollback pattern as SaveGb, writing to kacode keyed on code.
        /// </summary>
        public void SaveKa(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("kacode", rw, new string[] { "code" }, new string[] { "enname" }, true));
                db.CommitTransaction();
            }
            catch (Exception e)
            {
                try
                {
                    db.RollbackTransaction();
                }
                catch { }
                throw e;
            }
        }
        #endregion

        #region 运费发票处理
        /// <summary>
        /// Builds an empty table with the six columns that SaveZyfp(DataRow) fills. Its name is
        /// zyfp, and AcceptChanges leaves it with no pending changes.
        /// </summary>
        public DataTable CreateZyfpTable()
        {
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("zyfp_no", typeof(string));
            tb.Columns.Add("xfswsbh", typeof(string));
            tb.Columns.Add("kprq", typeof(DateTime));
            tb.Columns.Add("je", typeof(double));
            tb.Columns.Add("se", typeof(double));
            tb.TableName = "zyfp";
            tb.AcceptChanges();
            return tb;
        }

        /// <summary>
        /// In local mode BuilderFilter turns FilterSql into the where part, and the rows are sorted
        /// by zyfp_no.
        /// </summary>
        public DataTable GetAllZyfp(string FilterSql)
        {
            if (IsCloudDataMode()) return client.GetAllZyfp(Cpcode, FilterSql);
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select * from zyfp " + BuilderFilter("zyfp", FilterSql) + " order by zyfp_no", "zyfp");
            return list;
        }

        /// <summary>
        /// Returns a table rather than a single row: it is empty when the number is unknown, and
        /// GetAllZyfp decides whether it comes from client or db.
        /// </summary>
        public DataTable GetZyfp(string zyfp_no)
        {
            return GetAllZyfp("zyfp.zyfp_no='" + EscapeSqlText(zyfp_no) + "'");
        }

        /// <summary>
        /// Copies only the five data fields from rw into a fresh zyfp table and sets cpcode from
        /// Cpcode, so extra columns in rw are ignored. rw must contain all five named columns, or
        /// the indexer throws before anything is saved.
        /// </summary>
        public void SaveZyfp(DataRow rw)
        {
            DataTable table = CreateZyfpTable();
            DataRow row = table.NewRow();
            row["cpcode"] = Cpcode;
            row["zyfp_no"] = rw["zyfp_no"];
            row["xfswsbh"] = rw["xfswsbh"];
            row["kprq"] = rw["kprq"];
            row["je"] = rw["je"];
            row["se"] = rw["se"];
            table.Rows.Add(row);
            SaveZyfp(table);
        }

        /// <summary>
        /// cpcode is overwritten on every row of the caller's table in both branches, so rows from
        /// another cpcode are stored under the current one.
        /// </summary>
        public void SaveZyfp(DataTable table)
        {
            if (IsCloudDataMode())
            {
                foreach (DataRow rw in table.Rows)
                    rw["cpcode"] = Cpcode;
                client.SaveZyfp(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    // Each row deletes its (cpcode, zyfp_no) key and then inserts itself, so
                    // saving an existing number replaces it. When the same number appears twice in
                    // one table, the second delete removes the first insert and the last row wins.
                    foreach (DataRow rw in table.Rows)
                    {
                        rw["cpcode"] = Cpcode;
                        // zyfp_no is cast straight to string, so a DBNull number throws and the
                        // whole transaction is rolled back.
                        DelZyfp((string)rw["zyfp_no"]);
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("zyfp", rw));
                    }
                    db.CommitTransaction();
                }
                catch (Exception e)
                {
                    db.RollbackTransaction();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Deletes by Cpcode plus number. In SaveZyfp's local loop this takes the db branch because
        /// cloud mode has already been ruled out.
        /// </summary>
        public void DelZyfp(string zyfp_no)
        {
            if (IsCloudDataMode())
            {
                client.DelZyfp(Cpcode, zyfp_no);
            }
            else
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("zyfp", new string[] { "cpcode", "zyfp_no" }, new object[] { Cpcode, zyfp_no }));
        }

        /// <summary>
        /// Returns whatever gsServer.GetAllZyfp_shxt yields for Cpcode between sdate and edate. The
        /// catch rethrows, so errors reach the caller unchanged in kind.
        /// </summary>
        public DataTable DownloadZyfp(DateTime sdate, DateTime edate)
        {
            try
            {
                return gsServer.GetAllZyfp_shxt(Cpcode, sdate, edate);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Same pass-through as DownloadZyfp, using the fwsk source.
        /// </summary>
        public DataTable DownloadZyfp_fwsk(DateTime sdate, DateTime edate)
        {
            try
            {
                return gsServer.GetAllZyfp_fwsk(Cpcode, sdate, edate);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Same pass-through as DownloadZyfp, using the dzdz source.
        /// </summary>
        public DataTable DownloadZyfp_dzdz(DateTime sdate, DateTime edate)
        {
            try
            {
                return gsServer.GetAllZyfp_dzdz(Cpcode, sdate, edate);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Looks up kprq from the stored invoice first so gsServer receives its issue date. An
        /// invoice that is not stored falls back to the fixed date in the else branch, and the
        /// request is still made.
        /// </summary>
        public DataSet DownloadZyfpData(string zyfp_no)
        {
            DataTable zyfp = GetZyfp(zyfp_no);
            if (zyfp.Rows.Count > 0) return gsServer.GetZyfpData(Cpcode, zyfp_no, Convert.ToDateTime(zyfp.Rows[0]["kprq"]));
            else return gsServer.GetZyfpData(Cpcode, zyfp_no, new DateTime(1900, 1, 1));
        }

        /// <summary>
        /// Always goes to client, whatever the data mode.
        /// </summary>
        public void SaveZyfpData(DataSet data)
        {
            client.SaveZyfpData(data);
        }
        #endregion

        #region 报关单处理
        /// <summary>
        /// FilterSql is applied through BuilderFilter before the group by, so it can only test
        /// columns on the joined rows and not the summed amounts.
        /// </summary>
        public DataTable GetAllBgd(string FilterSql)
        {
            if (IsCloudDataMode()) return client.GetAllBgd(Cpcode, FilterSql);
            // Amounts are summed per declaration header, so the result has one row per bsm group
            // rather than one row per bgd_no line. The inner join drops rows whose bicode has no
            // currency entry, while the other code names fall back to ''.
            // kp_flag is 1 when the declaration has an export invoice (ckfp), which the invoice assistant shows.
            DataTable list = db.ExecuteDataTable(CommandType.Text,
                "select bgd.cpcode,bgd.bsm,bgd.bicode,bgd.hxd_no,bgd.hgdjc_no,bgd.lj_date,bgd.jz_date,bgd.inv_no,bgd.ht_no,bgd.yd_no,bgd.consignee,bgd.yf_amt,bgd.bf_amt,bgd.zf_amt,sum(yb_amt) as yb_amt,sum(usd_amt) as usd_amt,iif(isnull(kacode.name),'',kacode.name) as kaname,iif(isnull(gbcode.name),'',gbcode.name) as gbname,iif(isnull(dqcode.name),'',dqcode.name) as hzdwdqname,iif(isnull(tdcode.name),'',tdcode.name) as tdname,iif(isnull(cjcode.name),'',cjcode.name) as cjname,bicode.name as biname,iif(isnull(ckfp.bsm),0,1) as kp_flag from (((((((bgd left join kacode on kacode.code=bgd.kacode) left join gbcode on gbcode.code=bgd.gbcode) left join dqcode on dqcode.code=bgd.hzdwdqdm) left join tdcode on tdcode.code=bgd.tdcode) left join cjcode on cjcode.code=bgd.cjcode) inner join bicode on bicode.code=bgd.bicode) left join ckfp on ckfp.cpcode=bgd.cpcode and ckfp.bsm=bgd.bsm) "
                + BuilderFilter("bgd", FilterSql)
                + " group by bgd.cpcode,bgd.bsm,bgd.bicode,bgd.hxd_no,bgd.hgdjc_no,bgd.lj_date,bgd.jz_date,bgd.inv_no,bgd.ht_no,bgd.yd_no,bgd.consignee,bgd.yf_amt,bgd.bf_amt,bgd.zf_amt,iif(isnull(kacode.name),'',kacode.name),iif(isnull(gbcode.name),'',gbcode.name),iif(isnull(dqcode.name),'',dqcode.name),iif(isnull(tdcode.name),'',tdcode.name),iif(isnull(cjcode.name),'',cjcode.name),bicode.name,iif(isnull(ckfp.bsm),0,1)",
                "bgd");
            return list;
        }

        /// <summary>
        /// In local mode there is no separate list query, so this returns exactly the grouped rows
        /// of GetAllBgd.
        /// </summary>
        public DataTable GetAllBgdList(string FilterSql)
        {
            if (IsCloudDataMode()) return client.GetAllBgdList(Cpcode, FilterSql);
            else return GetAllBgd(FilterSql);
        }

        /// <summary>
        /// sourceID 0 downloads by date range from the shxt source, and any other value uses the
        /// csxt source with a jsrq filter. The csxt path rejects a range whose start and end fall
        /// in different months or years: the 1st to the 28th of one month passes, while the 28th of
        /// one month to the 3rd of the next throws.
        /// </summary>
        public DataSet DownloadBgd(int sourceID, DateTime sdate, DateTime edate)
        {
            try
            {
                if (sourceID == 0)
                {
                    return gsServer.GetAllBgd_shxt(Cpcode, sdate, edate);
                }
                else
                {
                    if ((sdate.Year != edate.Year) || (sdate.Month != edate.Month)) throw new Exception("不能下载跨月数据！");
                    // Both bounds are inclusive and written as yyyy-MM-dd strings inside to_date
                    // calls. The time of day in sdate and edate is dropped.
                    string FilterSql = "jsrq>=to_date('" + sdate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd') and jsrq<=to_date('" + edate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd')";
                    return gsServer.GetAllBgd_csxt(Cpcode, FilterSql);
                }
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// Matches bsm as a prefix with like, so every declaration whose bsm starts with the given
        /// text is downloaded. A % or _ inside bsm still acts as a wildcard, because only quotes
        /// are escaped.
        /// </summary>
        public DataSet DownloadBgd(string bsm)
        {
            try
            {
                string FilterSql = "bsm like '" + EscapeSqlText(bsm) + "%'";
                return gsServer.GetAllBgd_csxt(Cpcode, FilterSql);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// ExecuteScalar gives the first matching line's hxd_no when several bgd lines share the
        /// bsm. No row yields null and so an empty string, and a DBNull value also becomes empty
        /// through Convert.ToString.
        /// </summary>
        public string GetHxd_no(string bsm)
        {
            if (IsCloudDataMode()) return client.GetHxd_no(Cpcode, bsm);
            object hxdNo = db.ExecuteScalar(CommandType.Text, "select bgd.hxd_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSqlText(bsm) + "'"));
            if (hxdNo == null) return ""; else return Convert.ToString(hxdNo);
        }

        /// <summary>
        /// Same lookup and empty-string rules as GetHxd_no, for ht_no.
        /// </summary>
        public string GetHt_no(string bsm)
        {
            if (IsCloudDataMode()) return client.GetHt_no(Cpcode, bsm);
            object htNo = db.ExecuteScalar(CommandType.Text, "select bgd.ht_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSqlText(bsm) + "'"));
            if (htNo == null) return ""; else return Convert.ToString(htNo);
        }

        /// <summary>
        /// Only reads db, with no cloud branch. It returns every line of one bsm, ordered by
        /// bgd_no.
        /// </summary>
        public DataTable GetBgdData(string bsm)
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select bgd.* from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "'") + " order by bgd.bgd_no", "bgddata");
            return list;
        }

        /// <summary>
        /// Like GetBgdData, but for any filter; rows are ordered by bsm and then bgd_no so the
        /// lines of each declaration stay together.
        /// </summary>
        public DataTable GetAllBgdData(string FilterSql)
        {
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select bgd.* from bgd " + BuilderFilter("bgd", FilterSql) + " order by bgd.bsm,bgd.bgd_no", "bgddata");
            return list;
        }

        /// <summary>
        /// Reads the v_bgdmx view, which carries the unit names and quantities that GetBgdQnt and
        /// GetBgdYb_amt pick from.
        /// </summary>
        public DataTable GetBgdMX(string bsm)
        {
            if (IsCloudDataMode()) return client.GetBgdMX(Cpcode, bsm);
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select v_bgdmx.* from v_bgdmx " + BuilderFilter("v_bgdmx", "v_bgdmx.bsm='" + EscapeSqlText(bsm) + "'") + " order by v_bgdmx.bgd_no", "bgdmx");
            return list;
        }

        /// <summary>
        /// Only the year of lj_date is used: any lj_date in year Y gives April 15 of year Y+1, and
        /// its month and day have no effect.
        /// </summary>
        private DateTime GetBgdDueDate(DateTime lj_date)
        {
            lj_date = new DateTime(lj_date.Year + 1, 4, 15);
            return lj_date;
        }

        /// <summary>
        /// Returns an empty string when no line matches bsm and bgd_no.
        /// </summary>
        public string GetBgdCmcode(string bsm, string bgd_no)
        {
            if (IsCloudDataMode()) return client.GetBgdCmcode(Cpcode, bsm, bgd_no);
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select bgd.cmcode from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
            if (dt.Rows.Count > 0) return (string)dt.Rows[0]["cmcode"];
            return "";
        }

        /// <summary>
        /// Same lookup pattern as GetBgdCmcode, returning hgdjc_no or an empty string.
        /// </summary>
        public string GetBgdHgdjc_no(string bsm, string bgd_no)
        {
            if (IsCloudDataMode()) return client.GetBgdHgdjc_no(Cpcode, bsm, bgd_no);
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select bgd.hgdjc_no from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
            if (dt.Rows.Count > 0) return (string)dt.Rows[0]["hgdjc_no"];
            return "";
        }

        /// <summary>
        /// Returns null when the line does not exist. Otherwise it returns the cmcode rows with
        /// bcflag '*' whose st_date to end_date range contains the line's lj_date, which may be an
        /// empty table.
        /// </summary>
        public DataTable GetBgdCmcodeList(string bsm, string bgd_no)
        {
            if (IsCloudDataMode()) return client.GetBgdCmcodeList(Cpcode, bsm, bgd_no);
            DataTable dt = db.ExecuteDataTable(CommandType.Text, "select bgd.cmcode,bgd.lj_date from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
            if (dt.Rows.Count > 0)
            {
                // The search widens in up to three steps while nothing is found: the full stored
                // code as a prefix, then its first 8 characters, then its first 6. For 1234567890
                // the prefixes tried are 1234567890, 12345678 and 123456; an 8-character code
                // repeats the same prefix in step two, and a 6-character code skips step three.
                // Dates are written as #yyyy-MM-dd# literals for GetAllCmcode.
                DataTable cmt = GetAllCmcode("bcflag='*' and cmcode.code like '" + (string)dt.Rows[0]["cmcode"] + "%' and st_date<=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                if (cmt.Rows.Count == 0 && ((dt.Rows[0]["cmcode"] as string).Length >= 8))
                    cmt = GetAllCmcode("bcflag='*' and cmcode.code like '" + (dt.Rows[0]["cmcode"] as string).Substring(0, 8) + "%' and st_date<=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                if (cmt.Rows.Count == 0 && ((dt.Rows[0]["cmcode"] as string).Length > 6))
                    cmt = GetAllCmcode("bcflag='*' and cmcode.code like '" + (dt.Rows[0]["cmcode"] as string).Substring(0, 6) + "%' and st_date<=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                return cmt;
            }
            return null;
        }

        /// <summary>
        /// Loads every line of bsm and then picks bgd_no with DataTable.Select. The first of
        /// dwname, dwname2 or dwname3 equal to cmunit decides which quantity is returned; no
        /// matching line or no matching unit gives 0.
        /// </summary>
        public double GetBgdQnt(string bsm, string bgd_no, string cmunit)
        {
            DataTable mx = GetBgdMX(bsm);
            DataRow[] rows = mx.Select("bsm='" + EscapeSqlText(bsm) + "' and bgd_no='" + EscapeSqlText(bgd_no) + "'");
            if (rows.Length > 0)
            {
                if ((string)rows[0]["dwname"] == cmunit) return Convert.ToDouble(rows[0]["bg_qnt"]);
                if ((string)rows[0]["dwname2"] == cmunit) return Convert.ToDouble(rows[0]["bg_qnt2"]);
                if ((string)rows[0]["dwname3"] == cmunit) return Convert.ToDouble(rows[0]["bg_qnt3"]);
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 when the line is absent. Like GetBgdQnt, it fetches all lines of the
        /// declaration through GetBgdMX on each call.
        /// </summary>
        public double GetBgdYb_amt(string bsm, string bgd_no)
        {
            DataTable mx = GetBgdMX(bsm);
            DataRow[] rows = mx.Select("bsm='" + EscapeSqlText(bsm) + "' and bgd_no='" + EscapeSqlText(bgd_no) + "'");
            if (rows.Length > 0)
            {
                return Convert.ToDouble(rows[0]["yb_amt"]);
            }
            return 0;
        }

        /// <summary>
        /// Every row gets cpcode and a jz_date derived from lj_date before saving; a missing
        /// lj_date throws outside the inner try.
        /// </summary>
        public void SaveBgd(DataTable table)
        {
            if (IsCloudDataMode())
            {
                foreach (DataRow row in table.Rows)
                {
                    row["cpcode"] = Cpcode;
                    row["jz_date"] = GetBgdDueDate(Convert.ToDateTime(row["lj_date"]));
                    // The name-to-code lookups share one try. The first lookup that throws skips
                    // all the lookups after it for that row without any error, and the row is
                    // still saved with whatever codes it already had. A name that is DBNull or
                    // empty leaves its code column unchanged.
                    try
                    {
                        if ((row["cjname"] != DBNull.Value) && (row["cjname"] as string != "")) row["cjcode"] = Getcjcode((string)row["cjname"]);
                        if ((row["kaname"] != DBNull.Value) && (row["kaname"] as string != "")) row["kacode"] = Getkacode((string)row["kaname"]);
                        if ((row["gbname"] != DBNull.Value) && (row["gbname"] as string != "")) row["gbcode"] = Getgbcode((string)row["gbname"]);
                        if ((row["hzdwdqname"] != DBNull.Value) && (row["hzdwdqname"] as string != "")) row["hzdwdqdm"] = Getdqcode((string)row["hzdwdqname"]);
                        if ((row["tdname"] != DBNull.Value) && (row["tdname"] as string != "")) row["tdcode"] = Gettdcode((string)row["tdname"]);
                        if ((row["dwname"] != DBNull.Value) && (row["dwname"] as string != "")) row["dwcode"] = Getdwcode((string)row["dwname"]);
                        if ((row["dwname2"] != DBNull.Value) && (row["dwname2"] as string != "")) row["dwcode2"] = Getdwcode((string)row["dwname2"]);
                        if ((row["dwname3"] != DBNull.Value) && (row["dwname3"] as string != "")) row["dwcode3"] = Getdwcode((string)row["dwname3"]);
                        if ((row["biname"] != DBNull.Value) && (row["biname"] as string != "")) row["bicode"] = Getbicode((string)row["biname"]);
                    }
                    catch { }
                }
                client.SaveBgd(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow row in table.Rows)
                    {
                        // cpcode must be set before DelBgd(row), because that delete keys on
                        // cpcode, bsm and bgd_no taken from the row itself. Deleting first makes a
                        // repeated save replace the line instead of duplicating it.
                        row["cpcode"] = Cpcode;
                        row["jz_date"] = GetBgdDueDate(Convert.ToDateTime(row["lj_date"]));
                        DelBgd(row);
                        try
                        {
                            if ((row["cjname"] != DBNull.Value) && (row["cjname"] as string != "")) row["cjcode"] = Getcjcode((string)row["cjname"]);
                            if ((row["kaname"] != DBNull.Value) && (row["kaname"] as string != "")) row["kacode"] = Getkacode((string)row["kaname"]);
                            if ((row["gbname"] != DBNull.Value) && (row["gbname"] as string != "")) row["gbcode"] = Getgbcode((string)row["gbname"]);
                            if ((row["hzdwdqname"] != DBNull.Value) && (row["hzdwdqname"] as string != "")) row["hzdwdqdm"] = Getdqcode((string)row["hzdwdqname"]);
                            if ((row["tdname"] != DBNull.Value) && (row["tdname"] as string != "")) row["tdcode"] = Gettdcode((string)row["tdname"]);
                            if ((row["dwname"] != DBNull.Value) && (row["dwname"] as string != "")) row["dwcode"] = Getdwcode((string)row["dwname"]);
                            if ((row["dwname2"] != DBNull.Value) && (row["dwname2"] as string != "")) row["dwcode2"] = Getdwcode((string)row["dwname2"]);
                            if ((row["dwname3"] != DBNull.Value) && (row["dwname3"] as string != "")) row["dwcode3"] = Getdwcode((string)row["dwname3"]);
                            if ((row["biname"] != DBNull.Value) && (row["biname"] as string != "")) row["bicode"] = Getbicode((string)row["biname"]);
                        }
                        catch { }
                        // The nine name columns read by the lookups above are handed to the insert
                        // builder along with the row.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bgd", row, new string[] { "cjname", "kaname", "gbname", "hzdwdqname", "tdname", "dwname", "dwname2", "dwname3", "biname" }, false));
                    }
                    db.CommitTransaction();
                }
                catch (Exception er)
                {
                    db.RollbackTransaction();
                    throw er;
                }
            }
        }

        /// <summary>
        /// Updates lines by cpcode, bsm and bgd_no. Unlike SaveBgd, it sets no cpcode or jz_date
        /// and resolves no names, so the rows must already carry their final values.
        /// </summary>
        public void UpdateBgd(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.UpdateBgd(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                        db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }, new string[] { "cpcode", "bsm", "bgd_no" }, false));
                    db.CommitTransaction();
                }
                catch (Exception er)
                {
                    db.RollbackTransaction();
                    throw er;
                }
            }
        }

        /// <summary>
        /// Removes one line, using the key values held in the row.
        /// </summary>
        private void DelBgd(DataRow rw)
        {
            db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }));
        }

        /// <summary>
        /// Deletes every line of one declaration for the current Cpcode, because bgd_no is not part
        /// of the key.
        /// </summary>
        public void DelBgd(string bsm)
        {
            if (IsCloudDataMode())
            {
                client.DelBgd(Cpcode, bsm);
            }
            else
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bgd", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));
        }
        #endregion

        #region 报关单上传表
        /// <summary>
        /// The table is added to a new DataSet before it is returned, so its DataSet property is
        /// set. Adding it to another DataSet needs it removed from this one first, because a table
        /// can belong to only one set.
        /// </summary>
        public DataTable CreateUploadBgdTable()
        {
            DataSet ds = new DataSet();
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("bsm", typeof(string));
            tb.Columns.Add("bgd_no", typeof(string));
            tb.Columns.Add("hxd_no", typeof(string));
            tb.Columns.Add("lj_date", typeof(DateTime));
            tb.Columns.Add("type", typeof(int));
            tb.Columns.Add("memo", typeof(string));
            tb.TableName = "bgd";
            tb.AcceptChanges();
            ds.Tables.Add(tb);
            return tb;
        }

        /// <summary>
        /// Only valid in local mode; in cloud mode the data already lives with client, so the call
        /// throws. It sends the table to client.SaveBgd without filling cpcode.
        /// </summary>
        public void UploadBgd(DataTable table)
        {
            if (IsCloudDataMode()) throw new Exception("云数据存储模式，无需再上传报关单数据！");
            client.SaveBgd(table);
        }

        /// <summary>
        /// No TableName is set, so adding the table to its DataSet gives it the set's default
        /// generated name.
        /// </summary>
        public DataTable CreateBgdTzTable()
        {
            DataSet ds = new DataSet();
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("bsm", typeof(string));
            tb.Columns.Add("bgd_no", typeof(string));
            tb.Columns.Add("lj_date", typeof(DateTime));
            tb.Columns.Add("cmcode", typeof(string));
            tb.Columns.Add("htxy_no", typeof(string));
            tb.Columns.Add("bicode", typeof(string));
            tb.Columns.Add("yb_amt", typeof(double));
            tb.Columns.Add("usd_amt", typeof(double));
            tb.Columns.Add("tradeCode", typeof(string));
            tb.Columns.Add("ownerCode", typeof(string));
            tb.Columns.Add("dlzm_no", typeof(string));
            tb.Columns.Add("sb_ym_no", typeof(string));
            tb.Columns.Add("sb_flag", typeof(int));
            tb.AcceptChanges();
            ds.Tables.Add(tb);
            return tb;
        }

        /// <summary>
        /// Same construction as CreateBgdTzTable: an empty, unnamed table that is owned by a new
        /// DataSet.
        /// </summary>
        public DataTable CreateBgdPropertyTable()
        {
            DataSet ds = new DataSet();
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("bsm", typeof(string));
            tb.Columns.Add("jxs_date", typeof(DateTime));
            tb.Columns.Add("bgwt_no", typeof(string));
            tb.Columns.Add("inv_no", typeof(string));
            tb.Columns.Add("IDNumber", typeof(string));
            tb.Columns.Add("yb_hl", typeof(double));
            tb.Columns.Add("usd_hl", typeof(double));
            tb.Columns.Add("memo", typeof(string));
            tb.AcceptChanges();
            ds.Tables.Add(tb);
            return tb;
        }

        /// <summary>
        /// This and the next four methods go to client with no mode check, so they behave the same
        /// in local and cloud mode.
        /// </summary>
        public DataSet GetAllBgdTz(string FilterSql)
        {
            return client.GetAllBgdTz(Cpcode, FilterSql);
        }

        public void SaveBgdProperty(DataTable table)
        {
            client.SaveBgdProperty(table);
        }

        public DataTable GetBgdProperty(string bsm)
        {
            return client.GetBgdProperty(Cpcode, bsm);
        }

        public void UploadBgdTz(DataTable table)
        {
            client.UploadBgdTz(table);
        }

        public void SaveBgdTzFlag(DataTable table)
        {
            client.SaveBgdTzFlag(table);
        }
        #endregion

        #region 电子信息
        /// <summary>
        /// Same construction as the other upload tables: a table owned by a new DataSet, with no
        /// TableName set.
        /// </summary>
        public DataTable CreateUploadDzxxTable()
        {
            DataSet ds = new DataSet();
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("DZXX_TYPE", typeof(string));
            tb.Columns.Add("DZXX_NO", typeof(string));
            tb.Columns.Add("DZXX_DATE", typeof(DateTime));
            tb.Columns.Add("memo", typeof(string));
            tb.AcceptChanges();
            ds.Tables.Add(tb);
            return tb;
        }

        /// <summary>
        /// UploadDzxx, DelUploadDzxx and GetUploadDzxxList pass straight to client; there is no
        /// local dzxx storage here.
        /// </summary>
        public void UploadDzxx(DataTable table)
        {
            client.SaveDzxx(table);
        }

        public void DelUploadDzxx(DataTable table)
        {
            client.DelDzxx(table);
        }

        public DataTable GetUploadDzxxList(string FilterSql)
        {
            return client.GetAllDzxxList(Cpcode, FilterSql);
        }
        #endregion

        #region 出口申报处理
        /// <summary>
        /// An empty unnamed table with the cksh columns; GetAllCksh does not use it.
        /// </summary>
        public DataTable CreateCkshTable()
        {
            DataTable tb = new DataTable();
            tb.Columns.Add("cpcode", typeof(string));
            tb.Columns.Add("sb_no", typeof(string));
            tb.Columns.Add("busicode", typeof(string));
            tb.Columns.Add("sb_date", typeof(DateTime));
            tb.Columns.Add("sh_date", typeof(DateTime));
            tb.Columns.Add("fh_user", typeof(string));
            tb.Columns.Add("gbcode", typeof(string));
            tb.Columns.Add("jhfsname", typeof(string));
            tb.Columns.Add("bicode", typeof(string));
            tb.Columns.Add("yb_amt", typeof(double));
            tb.AcceptChanges();
            return tb;
        }

        public DataTable GetAllCksh(string FilterSql)
        {
            // The left join keeps every cksh row; fh_addr is the gbcode_wg name when one matches
            // and otherwise the raw gbcode. Rows are sorted by sb_no, and there is no cloud
            // branch.
            DataTable list = db.ExecuteDataTable(CommandType.Text, "select cksh.*,iif(isnull(gbcode_wg.name),cksh.gbcode,gbcode_wg.name) as fh_addr from cksh left join gbcode_wg on gbcode_wg.code=cksh.gbcode " + BuilderFilter("cksh", FilterSql) + " order by cksh.sb_no", "cksh");
            return list;
        }
        #endregion
    }
}
