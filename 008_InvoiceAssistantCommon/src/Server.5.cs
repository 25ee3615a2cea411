/*
 * Reads and maintains lookup tables (dwcode, kacode, cmcode with its per-Cpcode extension
 * cmcode_kz, and swcmcode), and reads declaration data from bgd and v_bgdmx. SQL is built as text,
 * with code and key arguments quoted through EscapeSqlText and the Cpcode property scoping
 * extension and match rows. The local save methods run every row command inside one transaction,
 * then roll back and rethrow when any step fails. Most bgd readers branch on IsCloudDataMode and
 * either delegate to client with Cpcode or query locally through BuilderFilter. Dated code lookups
 * match by prefix and retry with shorter prefixes when nothing is valid.
 */
using System;
using System.Data;
using JalteRel.Data;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// Builds one update command per row for dwcode through ctb, passing code and enname as the
        /// column lists, so the caller's whole table is applied or none of it is.
        /// </summary>
        public void SaveDw(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("dwcode", row,
                        new string[] { "code" }, new string[] { "enname" }, true));
                }
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The rollback is guarded so that a failing rollback cannot replace the original
                // exception, which is rethrown below.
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

        /// <summary>
        /// FilterSql must not be null because its Length is read; an empty string yields an
        /// unfiltered select of all kacode rows.
        /// </summary>
        public DataTable GetAllKa(string FilterSql)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select * from kacode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "ka");
            return table;
        }

        /// <summary>
        /// Derives distinct ka codes from the first four characters of bgd.bsm, so "ABCD0012" and
        /// "ABCD0099" collapse into one row "ABCD". The table name "ka" matches GetAllKa.
        /// </summary>
        public DataTable GetAllKa_bgd()
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select left(bsm,4) as kacode from bgd group by left(bsm,4)", "ka");
            return table;
        }

        /// <summary>
        /// Uses the same per-row update pattern as SaveDw, applied to kacode inside one
        /// transaction.
        /// </summary>
        public void SaveKa(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("kacode", row,
                        new string[] { "code" }, new string[] { "enname" }, true));
                }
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

        /// <summary>
        /// Left-joins cmcode_kz so that every cmcode row is returned even without an extension row.
        /// Missing enname and ywlxcode come back as empty strings instead of nulls. Both iif
        /// branches insert Cpcode, so the join always compares cmcode_kz.cpcode with the current
        /// Cpcode. FilterSql is appended unchanged and may refer to cmcode.* columns.
        /// </summary>
        public DataTable GetAllCmcode(string FilterSql)
        {
            string sql = "select cmcode.*,iif(isnull(cmcode_kz.enname),'',cmcode_kz.enname) as enname,iif(isnull(cmcode_kz.ywlxcode),'',cmcode_kz.ywlxcode) as ywlxcode from cmcode left join cmcode_kz on cmcode.code=cmcode_kz.code and iif(isnull(cmcode.code),'"
                + Cpcode + "','" + Cpcode + "')=cmcode_kz.cpcode "
                + (FilterSql.Length > 0 ? " where " + FilterSql : "");
            return db.ExecuteDataTable(CommandType.Text, sql, "cmcode");
        }

        /// <summary>
        /// Same name as the local query, but answered by client for the current Cpcode.
        /// </summary>
        public DataTable GetAllServerCmcode(string FilterSql)
        {
            return client.GetAllCmcode(Cpcode, FilterSql);
        }

        /// <summary>
        /// Returns the unit of the first code, ordered by code, that starts with cmcode and whose
        /// st_date..end_date range contains lj_date. For example, "1234567890" with no valid match
        /// is retried as "12345678%".
        /// </summary>
        public string GetCmunit(string cmcode, DateTime lj_date)
        {
            // The yyyy-MM-dd text is placed between # delimiters in the query; the same string
            // serves both range bounds.
            string date = lj_date.ToString("yyyy-MM-dd");
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select cmcode.unit from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + date
                + "# and end_date>=#" + date + "# order by cmcode.code", "cmcode");
            // The 8-character retry only happens when the full prefix found nothing and cmcode is
            // long enough to cut; shorter codes go straight to the empty-string result.
            if (table.Rows.Count == 0 && cmcode.Length >= 8)
            {
                table = db.ExecuteDataTable(CommandType.Text,
                    "select cmcode.unit from cmcode where code like '" + EscapeSqlText(cmcode.Substring(0, 8)) + "%' and st_date<=#" + date
                    + "# and end_date>=#" + date + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["unit"];
            else
                return "";
        }

        /// <summary>
        /// Mirrors GetCmunit, returning the name column, including the 8-character prefix retry.
        /// </summary>
        public string GetCmname(string cmcode, DateTime lj_date)
        {
            string date = lj_date.ToString("yyyy-MM-dd");
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select cmcode.name from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + date
                + "# and end_date>=#" + date + "# order by cmcode.code", "cmcode");
            if (table.Rows.Count == 0 && cmcode.Length >= 8)
            {
                table = db.ExecuteDataTable(CommandType.Text,
                    "select cmcode.name from cmcode where code like '" + EscapeSqlText(cmcode.Substring(0, 8)) + "%' and st_date<=#" + date
                    + "# and end_date>=#" + date + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["name"];
            else
                return "";
        }

        /// <summary>
        /// Returns true only when a matching code row exists with tsl equal to 0 and tsflag not
        /// equal to "2"; if no row is found the result is false.
        /// </summary>
        public bool IsZsCmcode(string cmcode, DateTime lj_date)
        {
            // The caller's date is kept because the first query may use a remapped date.
            DateTime originalDate = lj_date;
            // Dates inside either of two fixed ranges are moved to the day before that range
            // starts, so codes valid on that earlier day are used instead.
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0)
                lj_date = new DateTime(2018, 4, 30);
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0)
                lj_date = new DateTime(2019, 3, 31);

            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select tsl,tsflag from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd")
                + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            // When the remapped date finds no valid code, the lookup is repeated with the original
            // date.
            if (table.Rows.Count == 0)
            {
                table = db.ExecuteDataTable(CommandType.Text,
                    "select tsl,tsflag from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + originalDate.ToString("yyyy-MM-dd")
                    + "# and end_date>=#" + originalDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
            {
                if (Convert.ToDouble(table.Rows[0]["tsl"]) != 0d || (string)table.Rows[0]["tsflag"] == "2")
                    return false;
                else
                    return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same date remapping and original-date fallback as IsZsCmcode. sz selects the
        /// rate: empty or "V" (any case) returns tsl. Any other value returns clde when it is
        /// nonzero, otherwise cjdl. For example, sz "X" with clde 0 and cjdl 5 returns 5. With no
        /// matching row the result is 0.
        /// </summary>
        public double GetCmtsl(string cmcode, string sz, DateTime lj_date)
        {
            DateTime originalDate = lj_date;
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0)
                lj_date = new DateTime(2018, 4, 30);
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0)
                lj_date = new DateTime(2019, 3, 31);

            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd")
                + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            if (table.Rows.Count == 0)
            {
                table = db.ExecuteDataTable(CommandType.Text,
                    "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + originalDate.ToString("yyyy-MM-dd")
                    + "# and end_date>=#" + originalDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
            {
                if (sz == "")
                    sz = "V";
                if (sz.ToUpper() == "V")
                {
                    return Convert.ToDouble(table.Rows[0]["tsl"]);
                }
                else
                {
                    if (Convert.ToDouble(table.Rows[0]["clde"]) != 0d)
                        return Convert.ToDouble(table.Rows[0]["clde"]);
                    else
                        return Convert.ToDouble(table.Rows[0]["cjdl"]);
                }
            }
            else
            {
                return 0d;
            }
        }

        /// <summary>
        /// Exact match on code within the current Cpcode; returns an empty string when the
        /// extension row is missing.
        /// </summary>
        public string GetCmYwlxcode(string cmcode)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select ywlxcode from cmcode_kz where cpcode='" + Cpcode + "' and code='" + EscapeSqlText(cmcode) + "'", "cmcode");
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["ywlxcode"];
            else
                return "";
        }

        /// <summary>
        /// Turns the comma list from GetCmYwlxcode into a comma list of names. Pieces are trimmed
        /// and blanks skipped, so " A, ,B" yields the name of A, a comma, then the name of B.
        /// </summary>
        public string GetCmYwlxname(string cmcode)
        {
            string ywlxcode = GetCmYwlxcode(cmcode);
            string names = "";
            if (ywlxcode != "")
            {
                string[] codes = ywlxcode.Split(new char[] { ',' });
                for (int i = 0; i < codes.Length; i++)
                {
                    if (codes[i].Trim() != "")
                    {
                        if (names.Length > 0)
                            names += ",";
                        names += GetYwlxName(codes[i].Trim());
                    }
                }
                return names;
            }
            else
                return "";
        }

        /// <summary>
        /// For each row, the existing (Cpcode, code) extension row is deleted first, and a new one
        /// is inserted only when enname or ywlxcode is non-empty. A row with both blank therefore
        /// just removes the extension.
        /// </summary>
        public void SaveCmcode_kz(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("cmcode_kz",
                        new string[] { "cpcode", "code" },
                        new object[] { Cpcode, (string)row["code"] }));

                    // DBNull values are replaced with empty strings in the caller's row itself, so
                    // the string casts below do not fail.
                    if (row["enname"] == DBNull.Value)
                        row["enname"] = "";
                    if (row["ywlxcode"] == DBNull.Value)
                        row["ywlxcode"] = "";

                    // Each comma-separated piece, as split, must resolve to a non-empty name
                    // through GetYwlxName. Otherwise the exception aborts and rolls back the whole
                    // batch.
                    if ((string)row["ywlxcode"] != "")
                    {
                        string[] codes = (row["ywlxcode"] as string).Split(new char[] { ',' });
                        for (int i = 0; i < codes.Length; i++)
                        {
                            if (GetYwlxName(codes[i]) == "")
                                throw new Exception("商品代码[" + (string)row["code"] + "]，业务类型代码无效！");
                        }
                    }

                    if ((string)row["enname"] != "" || (string)row["ywlxcode"] != "")
                    {
                        // ywlxcode is stored upper-cased, so later lookups see the codes in upper
                        // case.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("cmcode_kz",
                            new string[] { "cpcode", "code", "enname", "ywlxcode" },
                            new object[] { Cpcode, (string)row["code"], (string)row["enname"], (row["ywlxcode"] as string).ToUpper() }));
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

        /// <summary>
        /// Replaces the whole cmcode table: everything is deleted, then each row is inserted.
        /// Because this happens in one transaction, a failure leaves the previous contents in place
        /// after rollback.
        /// </summary>
        public void SaveCmcode(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, "delete from cmcode");
                foreach (DataRow row in table.Rows)
                {
                    // code and unit are trimmed in the caller's row before the insert. A null in
                    // either column makes the Trim call throw, which triggers the rollback.
                    row["code"] = (row["code"] as string).Trim();
                    row["unit"] = (row["unit"] as string).Trim();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("cmcode", row));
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
        /// Creates an empty table with the four string columns of a code match row. Because it is
        /// returned already inside a new DataSet, adding it to another DataSet throws unless it is
        /// removed first.
        /// </summary>
        public DataTable CreateCmcodeMatchTable()
        {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("hgcmcode", typeof(string));
            table.Columns.Add("hgcmname", typeof(string));
            table.Columns.Add("swcmcode", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// Match rows are read through client for the current Cpcode, not from the local tables.
        /// </summary>
        public DataTable GetAllCmcodeMatch(string FilterSql)
        {
            return client.GetAllCmcodeMatch(Cpcode, FilterSql);
        }

        public void SaveCmcodeMatch(DataTable table)
        {
            client.SaveCmcodeMatch(table);
        }

        public void DelCmcodeMatch(string cmcode, string cmname)
        {
            client.DelCmcodeMatch(Cpcode, cmcode, cmname);
        }

        /// <summary>
        /// FilterSql must be non-null; results are always ordered by swcmcode.code.
        /// </summary>
        public DataTable GetAllSwCmcode(string FilterSql)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select SwCmcode.* from SwCmcode " + (FilterSql.Length > 0 ? " where " + FilterSql : "") + " order by swcmcode.code", "swcmcode");
            return table;
        }

        /// <summary>
        /// Rebuilds swcmcode from rows carrying spbm, spbmjc and spmc, deleting all existing rows
        /// first within one transaction.
        /// </summary>
        public void SaveSwCmcode(DataTable table)
        {
            try
            {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, "delete from swcmcode");
                foreach (DataRow row in table.Rows)
                {
                    // The short code is spbm with trailing zeros removed, padded with one "0" when
                    // its length is even. "1100000000" becomes "11", then "110"; "1010000" becomes
                    // "101" and stays. The trimmed spbm is kept as fullcode.
                    string code = (row["spbm"] as string).Trim().TrimEnd(new char[] { '0' });
                    if (code.Length % 2 == 0)
                        code += "0";
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("swcmcode",
                        new string[] { "code", "fullcode", "name", "fullname", "content" },
                        new object[] { code, (row["spbm"] as string).Trim(), (row["spbmjc"] as string).Trim(), (row["spmc"] as string).Trim(), "" }));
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
        /// Any failure, including a query error, is swallowed and gives an empty string, as does a
        /// missing code.
        /// </summary>
        public string GetSwCmname(string swcmcode)
        {
            try
            {
                DataTable table = GetAllSwCmcode("code='" + EscapeSqlText(swcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["name"];
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Same lookup as GetSwCmname, returning fullname instead of name.
        /// </summary>
        public string GetSwCmfullname(string swcmcode)
        {
            try
            {
                DataTable table = GetAllSwCmcode("code='" + EscapeSqlText(swcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["fullname"];
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Looks up the stored match by hgcmcode only; errors and missing rows both give an empty
        /// string.
        /// </summary>
        public string MatchSwCmcode(string hgcmcode)
        {
            try
            {
                DataTable table = GetAllCmcodeMatch("hgcmcode='" + EscapeSqlText(hgcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["swcmcode"];
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// A stored match for hgcmcode wins when its swcmcode is non-empty. Otherwise, or when that
        /// lookup throws, client matches by hgcmname. A failure there yields an empty string.
        /// </summary>
        public string MatchSwCmcode(string hgcmcode, string hgcmname)
        {
            try
            {
                try
                {
                    DataTable table = GetAllCmcodeMatch("hgcmcode='" + EscapeSqlText(hgcmcode) + "'");
                    if (table.Rows.Count > 0 && (string)table.Rows[0]["swcmcode"] != "")
                    {
                        return (string)table.Rows[0]["swcmcode"];
                    }
                }
                catch
                {
                }
                return client.MatchSwCmcode(hgcmname);
            }
            catch
            {
                return "";
            }
        }

        public DataTable GetAllBgd(string FilterSql)
        {
            if (IsCloudDataMode())
                return client.GetAllBgd(Cpcode, FilterSql);
            else
            {
                return table;
            }
        }

        /// <summary>
        /// In cloud mode list rows come from client; otherwise this falls back to GetAllBgd with
        /// the same filter.
        /// </summary>
        public DataTable GetAllBgdList(string FilterSql)
        {
            if (IsCloudDataMode())
                return client.GetAllBgdList(Cpcode, FilterSql);
            else
                return GetAllBgd(FilterSql);
        }

        /// <summary>
        /// A sourceID of 0 passes the date range straight to GetAllBgd_shxt. Any other source
        /// requires both dates in the same year and month, and sends the range as a to_date filter
        /// text on jsrq to GetAllBgd_csxt.
        /// </summary>
        public DataSet DownloadBgd(int sourceID, DateTime sdate, DateTime edate)
        {
            try
            {
                if (sourceID == 0)
                {
                    return gsServer.GetAllBgd_shxt(Cpcode, sdate, edate);
                }
                if (sdate.Year != edate.Year || sdate.Month != edate.Month)
                    throw new Exception("不能下载跨月数据！");
                string filter = "jsrq>=to_date('" + sdate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd') and jsrq<=to_date('"
                    + edate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd')";
                return gsServer.GetAllBgd_csxt(Cpcode, filter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Downloads all declarations whose bsm starts with the given value.
        /// </summary>
        public DataSet DownloadBgd(string bsm)
        {
            try
            {
                string filter = "bsm like '" + EscapeSqlText(bsm) + "%'";
                return gsServer.GetAllBgd_csxt(Cpcode, filter);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A missing row gives null from ExecuteScalar and is returned as an empty string.
        /// </summary>
        public string GetHxd_no(string bsm)
        {
            if (IsCloudDataMode())
                return client.GetHxd_no(Cpcode, bsm);
            else
            {
                object value = db.ExecuteScalar(CommandType.Text,
                    "select bgd.hxd_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSqlText(bsm) + "'"));
                if (value == null)
                    return "";
                else
                    return Convert.ToString(value);
            }
        }

        /// <summary>
        /// Same lookup pattern as GetHxd_no, reading ht_no.
        /// </summary>
        public string GetHt_no(string bsm)
        {
            if (IsCloudDataMode())
                return client.GetHt_no(Cpcode, bsm);
            else
            {
                object value = db.ExecuteScalar(CommandType.Text,
                    "select bgd.ht_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSqlText(bsm) + "'"));
                if (value == null)
                    return "";
                else
                    return Convert.ToString(value);
            }
        }

        /// <summary>
        /// Always reads the local bgd table, with no cloud branch, ordered by bgd_no.
        /// </summary>
        public DataTable GetBgdData(string bsm)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select bgd.* from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "'") + " order by bgd.bgd_no", "bgddata");
            return table;
        }

        public DataTable GetAllBgdData(string FilterSql)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select bgd.* from bgd " + BuilderFilter("bgd", FilterSql) + " order by bgd.bsm,bgd.bgd_no", "bgddata");
            return table;
        }

        /// <summary>
        /// Detail rows come from the v_bgdmx view locally, or from client in cloud mode. GetBgdQnt
        /// depends on this result.
        /// </summary>
        public DataTable GetBgdMX(string bsm)
        {
            if (IsCloudDataMode())
                return client.GetBgdMX(Cpcode, bsm);
            else
            {
                DataTable table = db.ExecuteDataTable(CommandType.Text,
                    "select v_bgdmx.* from v_bgdmx " + BuilderFilter("v_bgdmx", "v_bgdmx.bsm='" + EscapeSqlText(bsm) + "'") + " order by v_bgdmx.bgd_no", "bgdmx");
                return table;
            }
        }

        /// <summary>
        /// The result always falls on the same fixed month and day in the year after lj_date's
        /// year.
        /// </summary>
        private DateTime GetBgdDueDate(DateTime lj_date)
        {
            return new DateTime(lj_date.Year + 1, 4, 15);
        }

        public string GetBgdCmcode(string bsm, string bgd_no)
        {
            if (IsCloudDataMode())
                return client.GetBgdCmcode(Cpcode, bsm, bgd_no);
            else
            {
                DataTable table = db.ExecuteDataTable(CommandType.Text,
                    "select bgd.cmcode from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["cmcode"];
                else
                    return "";
            }
        }

        public string GetBgdHgdjc_no(string bsm, string bgd_no)
        {
            if (IsCloudDataMode())
                return client.GetBgdHgdjc_no(Cpcode, bsm, bgd_no);
            else
            {
                DataTable table = db.ExecuteDataTable(CommandType.Text,
                    "select bgd.hgdjc_no from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["hgdjc_no"];
                else
                    return "";
            }
        }

        /// <summary>
        /// Reads the declaration's cmcode and lj_date, then finds cmcode rows flagged bcflag='*'
        /// that are valid on that date. The prefix is shortened step by step: for "1234567890" the
        /// searches are "1234567890%", "12345678%", then "123456%". Returns null when the
        /// declaration row is missing; an empty table is possible.
        /// </summary>
        public DataTable GetBgdCmcodeList(string bsm, string bgd_no)
        {
            if (IsCloudDataMode())
                return client.GetBgdCmcodeList(Cpcode, bsm, bgd_no);
            else
            {
                DataTable bgdTable = db.ExecuteDataTable(CommandType.Text,
                    "select bgd.cmcode,bgd.lj_date from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSqlText(bsm) + "' and bgd.bgd_no='" + EscapeSqlText(bgd_no) + "'"), "bgdmx");
                if (bgdTable.Rows.Count > 0)
                {
                    string cmcode = bgdTable.Rows[0]["cmcode"] as string;
                    string date = Convert.ToDateTime(bgdTable.Rows[0]["lj_date"]).ToString("yyyy-MM-dd");

                    DataTable cmcodeTable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSqlText(cmcode)
                        + "%' and st_date<=#" + date + "# and end_date>=#" + date + "#");
                    if (cmcodeTable.Rows.Count == 0 && cmcode.Length >= 8)
                    {
                        cmcodeTable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSqlText(cmcode.Substring(0, 8))
                            + "%' and st_date<=#" + date + "# and end_date>=#" + date + "#");
                    }
                    if (cmcodeTable.Rows.Count == 0 && cmcode.Length > 6)
                    {
                        cmcodeTable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSqlText(cmcode.Substring(0, 6))
                            + "%' and st_date<=#" + date + "# and end_date>=#" + date + "#");
                    }
                    return cmcodeTable;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Picks the quantity whose unit name equals cmunit, checking dwname, dwname2 and dwname3
        /// in that order and returning bg_qnt, bg_qnt2 or bg_qnt3. If cmunit matches dwname2,
        /// bg_qnt2 is returned. No match, or no detail row, gives 0.
        /// </summary>
        public double GetBgdQnt(string bsm, string bgd_no, string cmunit)
        {
            DataTable table = GetBgdMX(bsm);
            // The same quote doubling works here because DataTable.Select expressions also escape
            // a single quote by doubling it.
            DataRow[] rows = table.Select("bsm='" + EscapeSqlText(bsm) + "' and bgd_no='" + EscapeSqlText(bgd_no) + "'");
            if (rows.Length > 0)
            {
                if ((string)rows[0]["dwname"] == cmunit)
                    return Convert.ToDouble(rows[0]["bg_qnt"]);
                else if ((string)rows[0]["dwname2"] == cmunit)
                    return Convert.ToDouble(rows[0]["bg_qnt2"]);
                else if ((string)rows[0]["dwname3"] == cmunit)
                    return Convert.ToDouble(rows[0]["bg_qnt3"]);
                else
                    return 0d;
            }
            else
                return 0d;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. A null input is returned as null.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
