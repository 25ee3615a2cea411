/*
 * Reads and saves company data: commodity code tables, the SwCmcode list, the code-match list, bgd
 * header and line rows, their receipt, property and document tables, and InvoiceTitle rows. Most
 * public methods first check IsCloudDataMode(). When it is true they hand the work to client,
 * usually along with Cpcode. Otherwise they build SQL text and run it on db. Local writes run
 * their per-row commands between BeginTransaction and CommitTransaction; on any exception they
 * call RollbackTransaction and rethrow. The Create*Table methods return empty, fixed-column tables
 * for callers to fill and pass to the matching save, upload or delete method. Most lookup methods
 * return "" rather than throwing when nothing matches.
 */
using System;
using System.Windows.Forms;
using System.Data;
using JalteRel.Data;
using System.Data.OleDb;
using JalteRel.Data.CommandText;
using System.ServiceModel;
using InvoiceAssistant.Common.DataAgentService;

namespace InvoiceAssistant.Common {
    public partial class Server {

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal (O'Neil
        /// becomes O''Neil); null passes through as null.
        /// </summary>
        private static string EscapeSql(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 企业商品HS编码代码对应表

        /// <summary>
        /// In cloud mode the whole table goes to client and nothing local runs. Otherwise each
        /// row's cmcode_kz entry for (Cpcode, code) is deleted first, and a new entry is inserted
        /// only when enname or ywlxcode is non-empty, so a row with both blank just removes its
        /// entry.
        /// </summary>
        public void SaveCmcode_kz(DataTable table) {
            if (IsCloudDataMode()) {
                client.SaveCmcode_kz(Cpcode,table);
                return;
            }
            try {
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows) {
                    // The delete comes before the insert below so that saving a code again
                    // replaces its entry instead of adding a second row with the same cpcode and
                    // code.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("cmcode_kz", new string[]{"cpcode","code"} ,new object[]{Cpcode,(string)rw["code"]}));
                    // DBNull is turned into "" here, in the caller's row, because the (string)
                    // casts below would throw InvalidCastException on DBNull.
                    if (rw["enname"] == DBNull.Value) {
                        rw["enname"] = "";
                    }
                    if (rw["ywlxcode"] == DBNull.Value)
                    {
                        rw["ywlxcode"] = "";
                    }
                    // ywlxcode is a comma-separated list, so "A,B" is checked as "A" and then "B";
                    // one unknown piece throws, which reaches the catch below and rolls back every
                    // row of this call.
                    if ((string)rw["ywlxcode"] != "")
                    {
                        //验证业务类型代码
                        string[] ywlxlist = (rw["ywlxcode"] as string).Split(',');
                        for (int i = 0; i < ywlxlist.Length; i++)
                        {
                            if (GetYwlxName(ywlxlist[i]) == "")
                            {
                                throw new Exception("商品代码["+(string)rw["code"]+"]，业务类型代码无效！");
                            }
                        }
                    }
                    if ((string)rw["enname"] != "" || (string)rw["ywlxcode"] != "") {
                        // Only the inserted ywlxcode is upper-cased; the GetYwlxName check above
                        // ran on the text as the caller gave it.
                        db.ExecuteCommand(CommandType.Text,ctb.CreateInsertCommandText("cmcode_kz",
                            new string[] { "cpcode", "code", "enname","ywlxcode" }, new object[] { Cpcode,(string)rw["code"],(string)rw["enname"], (rw["ywlxcode"] as string).ToUpper()}));
                    }
                }
                db.CommitTransaction();
            } catch (Exception ex) {
                // Any failure, including the invalid-ywlxcode exception above, lands here and is
                // rethrown after the rollback call.
                db.RollbackTransaction();
                throw ex;
            } 
        }

        #endregion

        #region HS编码维护

        /// <summary>
        /// Has no cloud branch and always writes locally. It empties cmcode first and then inserts
        /// every row, so the table passed in must be the complete list. Any code not in it is gone
        /// after commit.
        /// </summary>
        public void SaveCmcode(DataTable table) {
            try {
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, "delete from cmcode");
                foreach (DataRow rw in table.Rows) {
                    // Trimming happens in place on the caller's row before the insert text is
                    // built. A DBNull code or unit gives null from "as string", so Trim throws and
                    // the call ends in the rollback path.
                    rw["code"] = (rw["code"] as string).Trim();
                    rw["unit"] = (rw["unit"] as string).Trim();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("cmcode", rw));
                }
                db.CommitTransaction();
            } catch (Exception ex) {
                db.RollbackTransaction();
                throw ex;
            }
        }

        #endregion

        #region 内部海关九位商品编码与进出口商品编码对照表

        /// <summary>
        /// Returns an empty four-column table placed inside a new DataSet, so table.DataSet is set
        /// for the caller.
        /// </summary>
        public DataTable CreateCmcodeMatchTable() {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode",typeof(string));
            table.Columns.Add("hgcmcode", typeof(string));
            table.Columns.Add("hgcmname", typeof(string));
            table.Columns.Add("swcmcode", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// 获取编码匹配信息
        /// </summary>
        public DataTable GetAllCmcodeMatch(string FilterSql) {
            // Has no local branch; the filter text and Cpcode always go to client.
            return client.GetAllCmcodeMatch(Cpcode, FilterSql);
        }

        /// <summary>
        /// 保存编码匹配
        /// </summary>
        public void SaveCmcodeMatch(DataTable table) {
            client.SaveCmcodeMatch(table);
        }

        public void DelCmcodeMatch(string cmcode,string cmname) {
            client.DelCmcodeMatch(Cpcode,cmcode,cmname);
        }

        #endregion

        #region 申报系统 10位商品海关统一商品代码表 SwCmcode
        /// <summary>
        /// 获取10位HS编码名称及其它基本信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        public DataTable GetAllSwCmcode(string FilterSql) {
            // " where " is added only when FilterSql is non-empty; for example, "code='0101'"
            // yields "select SwCmcode.* from SwCmcode  where code='0101'". A null FilterSql throws
            // on .Length.
            DataTable swtable = db.ExecuteDataTable(CommandType.Text, "select SwCmcode.* from SwCmcode " + (FilterSql.Length>0?" where " + FilterSql:""), "swcmcode");
            return swtable;
        }
        public bool CheckSwCmcode(string swcmcode) {
            // Each "_" in LIKE matches exactly one character, so this finds a code that is
            // swcmcode plus two more characters, such as "01012100" finding "0101210010". It
            // returns false when such a row exists and true when none does; "top 1" is enough
            // because only existence is tested.
            DataTable swtable = db.ExecuteDataTable(CommandType.Text, "select top 1 SwCmcode.* from SwCmcode where code like '" + EscapeSql(swcmcode) + "__'", "swcmcode");
            if (swtable.Rows.Count > 0) {
                return false;
            } 
            return true;
        }

        /// <summary>
        /// 获取十位编码对应的申报系统的法定第一单位里面的名称
        /// </summary>
        /// <param name="swcmcode">十位编码</param>
        /// <returns></returns>
        public string GetSwCmname(string swcmcode) {
            // Only the first matching row is read. Any error, including a DBNull name failing the
            // cast, is swallowed, and the result is "".
            try {
                DataTable swtable = GetAllSwCmcode("code='"+EscapeSql(swcmcode)+"'");
                if (swtable.Rows.Count > 0) {
                    return (string)swtable.Rows[0]["name"];
                }
            } catch { }
            return "";
        }

        /// <summary>
        /// 获取十位编码对应的申报系统的法定第一单位里面的名称+申报单位里面的名称
        /// </summary>
        /// <param name="swcmcode">十位编码</param>
        public string GetSwCmfullname(string swcmcode) {
            // Works like GetSwCmname but reads the fullname column of the first matching row.
            try {
                DataTable swtable = GetAllSwCmcode("code='" + EscapeSql(swcmcode) + "'");
                if (swtable.Rows.Count > 0) {
                    return (string)swtable.Rows[0]["fullname"];
                }
            } catch { }
            return "";
        }

        /// <summary>
        /// 根据用户输入的海关九位商品编码从商品匹配表里面获取对应的十位申报系统的编码
        /// </summary>
        /// <param name="hgcmcode">海关九位编码</param>
        /// <returns>对应的海关十位编码，如果没有匹配则返回空字符串</returns>
        public string MatchSwCmcode(string hgcmcode) {
            // Goes through GetAllCmcodeMatch, so the lookup runs on client. A match whose swcmcode
            // is "" returns "", the same as no match.
            try {
                DataTable swtable = GetAllCmcodeMatch("hgcmcode='"+EscapeSql(hgcmcode)+"'");
                if (swtable.Rows.Count > 0) {
                    return (string)swtable.Rows[0]["swcmcode"];
                }
            } catch { }
            return "";
        }

        /// <summary>
        /// 得到根据海关商品编码和名称对应的申报系统的商品编码
        /// </summary>
        /// <param name="hgcmcode">海关9位商品编号</param>
        /// <param name="hgcmname">海关商品名称</param>
        /// <returns>对应的海关十位编码，如果没有匹配则返回空字符串</returns>
        public string MatchSwCmcode(string hgcmcode, string hgcmname) {
            // Two steps: a code match is used only when its swcmcode is non-empty. Otherwise the
            // name lookup on client runs. That includes no row, an empty value, or an error caught
            // by the inner try. The outer catch turns a failing name lookup into "".
            try {
                //先根据商品编码查，如果查不到再根据商品名称判断
                try {
                    DataTable swtable = GetAllCmcodeMatch("hgcmcode='" + EscapeSql(hgcmcode) + "'");
                    if (swtable.Rows.Count > 0 && (string)swtable.Rows[0]["swcmcode"] != "") {
                        return (string)swtable.Rows[0]["swcmcode"];
                    }
                } catch { }
                return client.MatchSwCmcode(hgcmname);
            } catch {
                return "";
            }
        }
        #endregion

        #region 报关单
        /// <summary>
        /// 获取所有报关单主表记录
        /// </summary>
        public DataTable GetAllBgd(string FilterSql)
        {
            if (IsCloudDataMode())
            {
                return client.GetAllBgd(Cpcode, FilterSql);
            }
            else
            {
                // Uses Access SQL: iif/isnull map a missing lookup name to '', and the joins are
                // nested in parentheses. The left joins keep bgd rows with no lookup match, but
                // the inner join on bicode drops rows whose bicode is not in bicode. Grouping
                // collapses rows that share all the listed header columns into one, summing yb_amt
                // and usd_amt. kp_flag is 1 when ckfp has a row with the same cpcode and bsm, else
                // 0. Any column added to the select list must also be added to the group by list.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.cpcode,bgd.bsm,bgd.bicode,bgd.hxd_no,bgd.hgdjc_no,bgd.lj_date,bgd.jz_date,bgd.inv_no,bgd.ht_no,bgd.yd_no,bgd.consignee,bgd.yf_amt,bgd.bf_amt,sum(yb_amt) as yb_amt,sum(usd_amt) as usd_amt,iif(isnull(kacode.name),'',kacode.name) as kaname,iif(isnull(gbcode.name),'',gbcode.name) as gbname,iif(isnull(dqcode.name),'',dqcode.name) as hzdwdqname,iif(isnull(tdcode.name),'',tdcode.name) as tdname,iif(isnull(cjcode.name),'',cjcode.name) as cjname,bicode.name as biname,iif(isnull(ckfp.bsm),0,1) as kp_flag from (((((((bgd left join kacode on kacode.code=bgd.kacode) left join gbcode on gbcode.code=bgd.gbcode) left join dqcode on dqcode.code=bgd.hzdwdqdm) left join tdcode on tdcode.code=bgd.tdcode) left join cjcode on cjcode.code=bgd.cjcode) inner join bicode on bicode.code=bgd.bicode) left join ckfp on ckfp.cpcode=bgd.cpcode and ckfp.bsm=bgd.bsm) " + BuilderFilter("bgd", FilterSql) + " group by bgd.cpcode,bgd.bsm,bgd.bicode,bgd.hxd_no,bgd.hgdjc_no,bgd.lj_date,bgd.jz_date,bgd.inv_no,bgd.ht_no,bgd.yd_no,bgd.consignee,bgd.yf_amt,bgd.bf_amt,iif(isnull(kacode.name),'',kacode.name),iif(isnull(gbcode.name),'',gbcode.name),iif(isnull(dqcode.name),'',dqcode.name),iif(isnull(tdcode.name),'',tdcode.name),iif(isnull(cjcode.name),'',cjcode.name),bicode.name,iif(isnull(ckfp.bsm),0,1)", "bgd");
                return table;
            }
        }

        /// <summary>
        /// 获取所有报关单主表简略信息记录
        /// </summary>
        public DataTable GetAllBgdList(string FilterSql) {
            if (IsCloudDataMode()) {
                return client.GetAllBgdList(Cpcode, FilterSql);
            } else {
                // Locally the list view is the full GetAllBgd result; only cloud mode has a
                // separate list call.
                return GetAllBgd(FilterSql);
            }
        }

        /// <summary>
        /// 从报关系统下载数据。
        /// </summary>
        /// <param name="sourceID"></param>
        /// <param name="sdate"></param>
        /// <param name="edate"></param>
        public DataSet DownloadBgd(int sourceID, DateTime sdate, DateTime edate) {
            // sourceID 0 passes the dates to gsServer.GetAllBgd_shxt unchanged. Any other value
            // goes to GetAllBgd_csxt with a jsrq condition, and only for dates in the same
            // calendar month.
            try {
                if (sourceID == 0) {
                    return gsServer.GetAllBgd_shxt(Cpcode, sdate, edate);
                } else {
                    // Both year and month must match, so the 28th of one month to the 2nd of the
                    // next throws, and so does the same month in different years.
                    if (sdate.Year != edate.Year || sdate.Month != edate.Month) {
                        throw new Exception("不能下载跨月数据！");
                    }
                    // The dates are written with .NET "yyyy-MM-dd" and read back by to_date with
                    // mask 'yyyy-mm-dd', where "MM" and "mm" each stand for the month in their own
                    // format.
                    string sql = "jsrq>=to_date('" + sdate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd') and jsrq<=to_date('" + edate.ToString("yyyy-MM-dd") + "','yyyy-mm-dd')";
                    return gsServer.GetAllBgd_csxt(Cpcode, sql);
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// 从报关系统下载单条数据。
        /// </summary>
        /// <param name="bsm"></param>
        public DataSet DownloadBgd(string bsm) {
            try {
                // The trailing % makes this a prefix match, so "ABC" also returns rows for
                // "ABC123".
                string strWhere = "bsm like '" + EscapeSql(bsm) + "%'";
                return gsServer.GetAllBgd_csxt(Cpcode, strWhere);
            } catch (Exception ex) {
                throw ex;
            }
        }
        /// <summary>
        /// 报关系统
        /// </summary>
        public string GetHxd_no(string bsm) {
            if (IsCloudDataMode()) {
                return client.GetHxd_no(Cpcode, bsm);
            } else {
                // BuilderFilter wraps the bsm condition, and its output is placed after "from
                // bgd". No row gives null and returns "". A DBNull value also comes back as ""
                // through Convert.ToString.
                object val = db.ExecuteScalar(CommandType.Text, "select bgd.hxd_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSql(bsm) + "'"));
                if (val == null) {
                    return "";
                }
                return Convert.ToString(val);
            }
        }

        /// <summary>
        /// Same pattern as GetHxd_no, but reads ht_no.
        /// </summary>
        public string GetHt_no(string bsm) {
            if (IsCloudDataMode()) {
                return client.GetHt_no(Cpcode, bsm);
            } else {
                object val = db.ExecuteScalar(CommandType.Text, "select bgd.ht_no from bgd " + BuilderFilter("bgd", "bsm='" + EscapeSql(bsm) + "'"));
                if (val == null) {
                    return "";
                }
                return Convert.ToString(val);
            }
        }
        #region 报关单表体数据
        /// <summary>
        /// Has no cloud branch, so it always reads the local bgd table, ordered by bgd_no.
        /// </summary>
        public DataTable GetBgdData(string bsm) {
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.* from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSql(bsm) + "'") + " order by bgd.bgd_no", "bgddata");
            return table;
        }

        /// <summary>
        /// 获取满足条件的所有报关单表体数据
        /// </summary>
        public DataTable GetAllBgdData(string FilterSql) {
            // Also local only; rows are ordered by bsm and then bgd_no, so lines of one bsm stay
            // together.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.* from bgd " + BuilderFilter("bgd", FilterSql) + " order by bgd.bsm,bgd.bgd_no", "bgddata");
            return table;
        }

        /// <summary>
        /// 获取报关单明细记录
        /// </summary>
        public DataTable GetBgdMX(string bsm) {
            if (IsCloudDataMode()) {
                return client.GetBgdMX(Cpcode, bsm);
            } else {
                // GetBgdQnt, GetBgdCmunit and GetBgdYb_amt all call this and then filter its rows
                // in memory.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select v_bgdmx.* from v_bgdmx " + BuilderFilter("v_bgdmx", "v_bgdmx.bsm='" + EscapeSql(bsm) + "'") + " order by v_bgdmx.bgd_no", "bgdmx");
                return table;
            }
        }

        /// <summary>
        /// The due date is April 15 of the year after lj_date, whatever the month or time of day;
        /// any date in year Y gives April 15 of Y+1. SaveBgd stores it in jz_date.
        /// </summary>
        private DateTime GetBgdDueDate(DateTime lj_date) {
            return new DateTime(lj_date.Year + 1, 4, 15);
        }
        #endregion


        /// <summary>
        /// 获取报关单商品编码
        /// </summary>
        public string GetBgdCmcode(string bsm, string bgd_no)
        {
            if (IsCloudDataMode())
            {
                return client.GetBgdCmcode(Cpcode, bsm, bgd_no);
            }
            else
            {
                // Only the first row's cmcode is returned. A DBNull cmcode makes the cast throw,
                // and nothing here catches it.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.cmcode from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSql(bsm) + "' and bgd.bgd_no='" + EscapeSql(bgd_no) + "'"), "bgdmx");
                if (table.Rows.Count > 0)
                {
                    return (string)table.Rows[0]["cmcode"];
                }
                return "";
            }
        }

        public string GetBgdHgdjc_no(string bsm, string bgd_no)
        {
            if (IsCloudDataMode())
            {
                return client.GetBgdHgdjc_no(Cpcode, bsm, bgd_no);
            }
            else
            {
                // Same as GetBgdCmcode, but reads hgdjc_no.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.hgdjc_no from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSql(bsm) + "' and bgd.bgd_no='" + EscapeSql(bgd_no) + "'"), "bgdmx");
                if (table.Rows.Count > 0)
                {
                    return (string)table.Rows[0]["hgdjc_no"];
                }
                return "";
            }
        }
        public DataTable GetBgdCmcodeList(string bsm, string bgd_no) {
            if (IsCloudDataMode()) {
                return client.GetBgdCmcodeList(Cpcode,bsm,bgd_no);
            } else {
                // Reads the line's cmcode and lj_date, then searches GetAllCmcode for rows flagged
                // bcflag='*' whose code starts with that cmcode and whose st_date..end_date range
                // holds lj_date, written as Access #yyyy-MM-dd# literals.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select bgd.cmcode,bgd.lj_date from bgd " + BuilderFilter("bgd", "bgd.bsm='" + EscapeSql(bsm) + "' and bgd.bgd_no='" + EscapeSql(bgd_no) + "'"), "bgdmx");
                if (table.Rows.Count > 0) {
                    DataTable cmtable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSql((string)table.Rows[0]["cmcode"]) + "%' and st_date<=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                    // The prefix is shortened only while nothing is found. For "0101210010" the
                    // searches are "0101210010%", then "01012100%", then "010121%". A 7-character
                    // code skips the 8-character step, and a code of 6 or fewer characters gets
                    // only the full-code search.
                    if (cmtable.Rows.Count == 0 && (table.Rows[0]["cmcode"] as string).Length >= 8) {
                        cmtable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSql((table.Rows[0]["cmcode"] as string).Substring(0, 8)) + "%' and st_date<=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                    }
                    if (cmtable.Rows.Count == 0 && (table.Rows[0]["cmcode"] as string).Length > 6) {
                        cmtable = GetAllCmcode("bcflag='*' and cmcode.code like '" + EscapeSql((table.Rows[0]["cmcode"] as string).Substring(0, 6)) + "%' and st_date<=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "# and end_date>=#" + Convert.ToDateTime(table.Rows[0]["lj_date"]).ToString("yyyy-MM-dd") + "#");
                    }
                    // The result can be an empty table when no prefix matched; null is returned
                    // only when the bsm and bgd_no line itself is missing.
                    return cmtable;
                }
                return null;
            }
        }

        /// <summary>
        /// The unit names are checked in order dwname, dwname2, dwname3, and the quantity beside
        /// the first exact match is returned. Case and spaces count. No matching line, or no
        /// matching unit, gives 0.
        /// </summary>
        public double GetBgdQnt(string bsm, string bgd_no,string cmunit) {
            DataRow[] tables = GetBgdMX(bsm).Select("bsm='" + EscapeSql(bsm) + "' and bgd_no='" + EscapeSql(bgd_no) + "'");
            if (tables.Length > 0) {
                if ((string)tables[0]["dwname"]==cmunit) {
                    return Convert.ToDouble(tables[0]["bg_qnt"]);
                } else if ((string)tables[0]["dwname2"]==cmunit) {
                    return Convert.ToDouble(tables[0]["bg_qnt2"]);
                } else if ((string)tables[0]["dwname3"]==cmunit) {
                    return Convert.ToDouble(tables[0]["bg_qnt3"]);
                }
                return 0;
            }
            return 0;
        }
        public string GetBgdCmunit(string bsm, string bgd_no,int index) {
            DataTable bgdmx = GetBgdMX(bsm);
            // An over-long bgd_no is cut to the 12 characters starting at index 9, so it must be
            // at least 21 characters long. Lengths 13 to 20 make Substring throw
            // ArgumentOutOfRangeException.
            if (bgd_no.Length > 12) {
                bgd_no = bgd_no.Substring(9, 12);
            }
            DataRow[] tables = bgdmx.Select("bsm='" + EscapeSql(bsm) + "' and bgd_no='" + EscapeSql(bgd_no) + "'");
            if (tables.Length > 0) {
                // Index 0 asks GetCmunit using the line's cmcode and lj_date; 1 to 3 return the
                // line's own unit names; any other index returns "".
                switch (index) {
                    case 0:
                        return GetCmunit((string)tables[0]["cmcode"], Convert.ToDateTime(tables[0]["lj_date"]));
                    case 1:
                        return (string)tables[0]["dwname"];
                    case 2:
                        return (string)tables[0]["dwname2"];
                    case 3:
                        return (string)tables[0]["dwname3"];
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// Returns the first matching line's yb_amt as a double, or 0 when the bsm and bgd_no line
        /// is not found.
        /// </summary>
        public double GetBgdYb_amt(string bsm, string bgd_no)
        {
            DataRow[] tables = GetBgdMX(bsm).Select("bsm='" + EscapeSql(bsm) + "' and bgd_no='" + EscapeSql(bgd_no) + "'");
            if (tables.Length > 0)
            {
                return Convert.ToDouble(tables[0]["yb_amt"]);
            }
            return 0;
        }

        /// <summary>
        /// Both branches stamp Cpcode and a jz_date derived from lj_date, then turn each non-empty
        /// name column into its code through the Get*code lookups. This changes the caller's rows.
        /// Cloud mode sends the prepared table to client.SaveBgd. Local mode deletes each row's
        /// existing line and inserts it again inside one transaction.
        /// </summary>
        public void SaveBgd(DataTable table) {
            if (IsCloudDataMode()) {
                foreach (DataRow rw in table.Rows) {
                    rw["cpcode"] = Cpcode;
                    // A DBNull lj_date makes Convert.ToDateTime throw. In local mode that ends in
                    // the rollback path.
                    rw["jz_date"] = GetBgdDueDate(Convert.ToDateTime(rw["lj_date"]));
                    // All lookups share one empty catch. The first failing lookup skips the rest
                    // for that row, and the row is still saved with whatever codes it already
                    // held.
                    try {
                        if (rw["cjname"] != DBNull.Value && (string)rw["cjname"] != "") {
                            rw["cjcode"] = Getcjcode((string)rw["cjname"]);
                        }
                        if (rw["kaname"] != DBNull.Value && (string)rw["kaname"] != "") {
                            rw["kacode"] = Getkacode((string)rw["kaname"]);
                        }
                        if (rw["gbname"] != DBNull.Value && (string)rw["gbname"] != "") {
                            rw["gbcode"] = Getgbcode((string)rw["gbname"]);
                        }
                        if (rw["hzdwdqname"] != DBNull.Value && (string)rw["hzdwdqname"] != "") {
                            rw["hzdwdqdm"] = Getdqcode((string)rw["hzdwdqname"]);
                        }
                        if (rw["tdname"] != DBNull.Value && (string)rw["tdname"] != "") {
                            rw["tdcode"] = Gettdcode((string)rw["tdname"]);
                        }
                        if (rw["dwname"] != DBNull.Value && (string)rw["dwname"] != "") {
                            rw["dwcode"] = Getdwcode((string)rw["dwname"]);
                        }
                        if (rw["dwname2"] != DBNull.Value && (string)rw["dwname2"] != "") {
                            rw["dwcode2"] = Getdwcode((string)rw["dwname2"]);
                        }
                        if (rw["dwname3"] != DBNull.Value && (string)rw["dwname3"] != "") {
                            rw["dwcode3"] = Getdwcode((string)rw["dwname3"]);
                        }
                        if (rw["biname"] != DBNull.Value && (string)rw["biname"] != "") {
                            rw["bicode"] = Getbicode((string)rw["biname"]);
                        }
                    } catch {
                    }
                }
                client.SaveBgd(table);
            } else {
                try {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows) {
                        // cpcode must be set before DelBgd, because that delete takes cpcode, bsm
                        // and bgd_no from this row.
                        rw["cpcode"] = Cpcode;
                        rw["jz_date"] = GetBgdDueDate(Convert.ToDateTime(rw["lj_date"]));
                        DelBgd(rw);
                        try {
                            if (rw["cjname"] != DBNull.Value && (string)rw["cjname"] != "") {
                                rw["cjcode"] = Getcjcode((string)rw["cjname"]);
                            }
                            if (rw["kaname"] != DBNull.Value && (string)rw["kaname"] != "") {
                                rw["kacode"] = Getkacode((string)rw["kaname"]);
                            }
                            if (rw["gbname"] != DBNull.Value && (string)rw["gbname"] != "") {
                                rw["gbcode"] = Getgbcode((string)rw["gbname"]);
                            }
                            if (rw["hzdwdqname"] != DBNull.Value && (string)rw["hzdwdqname"] != "") {
                                rw["hzdwdqdm"] = Getdqcode((string)rw["hzdwdqname"]);
                            }
                            if (rw["tdname"] != DBNull.Value && (string)rw["tdname"] != "") {
                                rw["tdcode"] = Gettdcode((string)rw["tdname"]);
                            }
                            if (rw["dwname"] != DBNull.Value && (string)rw["dwname"] != "") {
                                rw["dwcode"] = Getdwcode((string)rw["dwname"]);
                            }
                            if (rw["dwname2"] != DBNull.Value && (string)rw["dwname2"] != "") {
                                rw["dwcode2"] = Getdwcode((string)rw["dwname2"]);
                            }
                            if (rw["dwname3"] != DBNull.Value && (string)rw["dwname3"] != "") {
                                rw["dwcode3"] = Getdwcode((string)rw["dwname3"]);
                            }
                            if (rw["biname"] != DBNull.Value && (string)rw["biname"] != "") {
                                rw["bicode"] = Getbicode((string)rw["biname"]);
                            }
                        } catch {
                        }
                        // The nine name columns resolved above are passed as the column list to
                        // CreateInsertCommandText.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("bgd", rw, new string[] { "cjname", "kaname", "gbname", "hzdwdqname", "tdname", "dwname", "dwname2", "dwname3","biname"}, false));
                    }
                    db.CommitTransaction();
                } catch (Exception ex) {
                    db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 本地录入更新
        /// </summary>
        /// <param name="table"></param>
        public void UpdateBgd(DataTable table) {
            if (IsCloudDataMode()) {
                client.UpdateBgd(table);
            } else {
                try {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows) {
                        // Each row updates the bgd line matched by its cpcode, bsm and bgd_no. No
                        // jz_date or code lookups are done, unlike SaveBgd.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }, new string[] { "cpcode", "bsm", "bgd_no" }, false));
                    }
                    db.CommitTransaction();
                } catch (Exception ex) {
                    db.RollbackTransaction();
                    throw ex;
                }
            }
        }

        private void DelBgd(DataRow rw) {
            db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bgd", rw, new string[] { "cpcode", "bsm", "bgd_no" }));//根据主键删除，避免报关单经过修改
        }

        /// <summary>
        /// Removes every line of one bsm for the current Cpcode in a single command, without a
        /// transaction.
        /// </summary>
        public void DelBgd(string bsm) {
            if (IsCloudDataMode()) {
                client.DelBgd(Cpcode,bsm);
            } else {
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("bgd", new string[] { "cpcode", "bsm" }, new object[] { Cpcode, bsm }));//根据主键删除，避免报关单经过修改
            }
        }

        /// <summary>
        /// Valid only outside cloud mode. It calls the same client.SaveBgd as cloud-mode SaveBgd
        /// but skips the Cpcode, jz_date and code preparation, so the table must already carry
        /// them.
        /// </summary>
        public void UploadBgd(DataTable table) {
            if (IsCloudDataMode()) {
                throw new Exception("云数据存储模式，无需再上传报关单数据！");
            } else {
                client.SaveBgd(table);
            }
        }
        #endregion

        #region 回执信息反馈

        /// <summary>
        /// Returns an empty eleven-column table inside a new DataSet, ready for rows to be added.
        /// </summary>
        public DataTable CreateBgdTzTable() {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("bsm",typeof(string));
            table.Columns.Add("bgd_no",typeof(string));
            table.Columns.Add("lj_date",typeof(DateTime));
            table.Columns.Add("cmcode",typeof(string));
            table.Columns.Add("htxy_no",typeof(string));
            table.Columns.Add("bicode",typeof(string));
            table.Columns.Add("yb_amt",typeof(double));
            table.Columns.Add("usd_amt",typeof(double));
            table.Columns.Add("tradeCode", typeof(string));
            table.Columns.Add("ownerCode", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// Returns an empty nine-column table inside a new DataSet; SaveBgdProperty takes tables of
        /// this kind.
        /// </summary>
        public DataTable CreateBgdPropertyTable() {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("bsm",typeof(string));
            table.Columns.Add("jxs_date",typeof(DateTime));
            table.Columns.Add("bgwt_no",typeof(string));
            table.Columns.Add("inv_no",typeof(string));
            table.Columns.Add("IDNumber", typeof(string));
            table.Columns.Add("yb_hl",typeof(double));
            table.Columns.Add("usd_hl",typeof(double));
            table.Columns.Add("memo",typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        /// <summary>
        /// Returns a DataSet from client, not a single table, filtered by Cpcode and FilterSql.
        /// </summary>
        public DataSet GetAllBgdTz(string FilterSql)
        {
            return client.GetAllBgdTz(Cpcode,FilterSql);
        }

        public void SaveBgdProperty(DataTable table)
        {
            client.SaveBgdProperty(table); 
        }

        /// <summary>
        /// Builds a one-row table with only cpcode, bsm and inv_no and hands it to the table
        /// overload, so only those three columns are sent.
        /// </summary>
        public void SaveBgdProperty(string bsm, string inv_no)
        {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("bsm", typeof(string));
            table.Columns.Add("inv_no", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            DataRow rw = table.NewRow();
            rw["cpcode"] = Cpcode;
            rw["bsm"] = bsm;
            rw["inv_no"] = inv_no;
            table.Rows.Add(rw);
            SaveBgdProperty(table);
        }

        public void UploadBgdTz(DataTable table) {
            client.UploadBgdTz(table);
        }

        #endregion

        #region 单证信息反馈

        /// <summary>
        /// Returns an empty five-column table inside a new DataSet, for UploadDzxx or
        /// DelUploadDzxx.
        /// </summary>
        public DataTable CreateUploadDzxxTable() {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("DZXX_TYPE", typeof(string));
            table.Columns.Add("DZXX_NO", typeof(string));
            table.Columns.Add("DZXX_DATE",typeof(DateTime));
            table.Columns.Add("memo", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        public void UploadDzxx(DataTable table) {
            client.SaveDzxx(table);
        }

        /// <summary>
        /// Deletion is driven by the rows of the table passed in, not by a key argument.
        /// </summary>
        public void DelUploadDzxx(DataTable table) {
            client.DelDzxx(table);
        }

        public DataTable GetUploadDzxxList(string FilterSql) {
            return client.GetAllDzxxList(Cpcode,FilterSql);
        }

        #endregion

        #region 发票抬头资料
        /// <summary>
        /// SaveInvoiceTitle reads ID with an (int) cast to choose between insert and update. New
        /// rows must set ID to 0, because a NewRow leaves it DBNull and the cast would throw.
        /// </summary>
        public DataTable CreateInvoiceTitleTable()
        {
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("code", typeof(string));
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("nsrmc", typeof(string));
            table.Columns.Add("nsrsbh", typeof(string));
            table.Columns.Add("dzdh", typeof(string));
            table.Columns.Add("yhzh", typeof(string));
            table.Columns.Add("memo", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }

        public DataTable GetAllInvoiceTitle(string FilterSql)
        {
            if (IsCloudDataMode())
            {
                return client.GetAllInvoiceTitle(Cpcode,FilterSql);
            }
            else
            {
                // Rows are ordered by code and then nsrmc.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select InvoiceTitle.* from InvoiceTitle " + BuilderFilter("InvoiceTitle", FilterSql) + " order by InvoiceTitle.code,InvoiceTitle.nsrmc", "InvoiceTitle");
                return table;
            }
        }

        public void SaveInvoiceTitle(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.SaveInvoiceTitle(table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        // ID 0 marks a new row and is inserted with "ID" passed as the column
                        // list. Any other ID updates the row whose ID matches.
                        if ((int)rw["ID"] == 0)
                        {
                            db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("InvoiceTitle", rw,new string[]{"ID"},false));
                        }
                        else
                        {
                            db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("InvoiceTitle", rw, new string[]{"ID"},new string[] { "ID"},false));
                        }
                    }
                    db.CommitTransaction();
                }
                catch (Exception ex)
                {
                    // The rollback has its own try, so a failing rollback cannot replace the
                    // original exception that is rethrown below.
                    try
                    {
                        db.RollbackTransaction();
                    }
                    catch { }
                    throw ex;
                }
            }
        }
        #endregion
    }
}
