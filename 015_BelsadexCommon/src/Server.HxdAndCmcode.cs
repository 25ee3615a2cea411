/*
 * Reads and writes the hxd, Cksh, cmcode, cmcode_kz, SwCmcode and tssb data for the current Cpcode
 * by building SQL text for db.ExecuteDataTable and db.ExecuteCommand, with some calls handed to
 * client or gsServer instead. The save methods share one pattern: stamp Cpcode on each row, delete
 * the existing row by its key, then insert the row, all between BeginTransaction and
 * CommitTransaction, with RollbackTransaction and a rethrow on any exception. The cmcode lookups
 * pick SQL syntax by IsSQLServerDB, match codes by prefix within a date range, take the first row
 * ordered by code, and return "", 0 or false when nothing matches. IsCloudDataMode routes some
 * reads and writes to client. Caller-supplied codes placed inside quoted literals pass through
 * EscapeSqlValue, while FilterSql strings are appended as given.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using System.ServiceModel;
using System.Drawing.Imaging;
using System.Management;
using Newtonsoft.Json;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using ICSharpCode.SharpZipLib.Zip;
using JalteRel.Excel2003.ExcelExport;
using JalteRel.Excel2003.ExcelReport;
namespace Belsadex.Common
{
    /// <summary>
    /// 系统服务器类(本地版)
    /// </summary>
    public partial class Server
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b; null becomes the empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 创建核销单表结构
        /// </summary>
        /// <returns></returns>
        public DataTable CreateHxdTable()
        {
            // These five columns are the same ones UpdateHxd lists in its column array;
            // AcceptChanges leaves the empty table with no pending changes.
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("hxd_no", typeof(string));
            table.Columns.Add("ld_date", typeof(DateTime));
            table.Columns.Add("dz_user", typeof(string));
            table.Columns.Add("memo", typeof(string));
            table.AcceptChanges();
            return table;
        }
        /// <summary>
        /// 获取核销单数据表
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllHxd(string FilterSql)
        {
            // Besides every v_hxd column, adds jz_date_90, which is lj_date moved forward 90 days
            // by dateadd with the "d" interval; BuilderFilter receives the view name and
            // FilterSql, and its result is placed before the ordering by op_date.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select *,dateadd(\"d\",90,lj_date) as jz_date_90 from v_hxd" + BuilderFilter("v_hxd", FilterSql) + " order by v_hxd.op_date", "hxd");
            return table;
        }
        /// <summary>
        /// 修改核销单
        /// </summary>
        /// <param name="rw"></param>
        public void UpdateHxd(DataRow rw)
        {
            // Cpcode is written into the row before the command is built, so the cpcode/hxd_no key
            // of the update uses the current Cpcode whatever the row held; this call passes all
            // five CreateHxdTable columns and true, while SaveHxdState passes only the two key
            // columns and false.
            rw["cpcode"] = Cpcode;
            db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hxd", rw, new string[] { "cpcode", "hxd_no" }, new string[] { "cpcode", "hxd_no", "ld_date", "dz_user", "memo" }, true));
        }
        /// <summary>
        /// 保存核销单状态
        /// </summary>
        /// <param name="rw"></param>
        public void SaveHxdState(DataRow rw)
        {
            // Unlike UpdateHxd, the row's cpcode is not overwritten here, so the key uses whatever
            // cpcode the row already carries.
            db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hxd", rw, new string[] { "cpcode", "hxd_no" }, new string[] { "cpcode", "hxd_no" }, false));
        }
        /// <summary>
        /// 保存核销单(只保存一张)
        /// </summary>
        /// <param name="rw"></param>
        public void SaveHxd(DataRow rw)
        {
            try
            {
                // Delete then insert acts as a replace: an existing hxd row with the same cpcode
                // and hxd_no is removed first, so saving the same number twice leaves one row;
                // Cpcode is set before DelHxd so both statements use the same key.
                db.BeginTransaction();
                rw["cpcode"] = Cpcode;

                DelHxd(rw);
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hxd", rw));

                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                // A failure in either the delete or the insert rolls back both before the
                // exception goes back to the caller.
                db.RollbackTransaction();
                throw ex;
            }
        }
        /// <summary>
        /// 保存核销单
        /// </summary>
        /// <param name="table"></param>
        public void SaveHxd(DataTable table)
        {
            try
            {
                // All rows share one transaction, so if the third of five rows fails, the first
                // two replacements are rolled back as well; an empty table commits with no
                // statements run.
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    rw["cpcode"] = Cpcode;

                    DelHxd(rw);
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("hxd", rw));
                }
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The rollback covers the DelHxd calls made earlier in the loop as well as the
                // inserts.
                db.RollbackTransaction();
                throw ex;
            }
        }
        /// <summary>
        /// 删除核销单(只删除一张)
        /// </summary>
        /// <param name="rw"></param>
        public void DelHxd(DataRow rw)
        {
            // Deletes by the row's own cpcode and hxd_no values; inside SaveHxd it joins that
            // transaction, but called on its own it runs as a single statement with no transaction
            // opened here.
            db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hxd", rw, new string[] { "cpcode", "hxd_no" }));
        }
        /// <summary>
        /// 删除核销单
        /// </summary>
        /// <param name="hxd_no"></param>
        public void DelHxd(string hxd_no)
        {
            // The key is built from the current Cpcode, so only that cpcode's entry with this
            // hxd_no is removed.
            db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("hxd", new string[] { "cpcode", "hxd_no" }, new object[] { Cpcode, hxd_no }));
        }
        /// <summary>
        /// 从海关获取核销单状态
        /// </summary>
        /// <param name="cpcode">企业编码</param>
        /// <param name="hxd_no">核销单号</param>
        /// <returns></returns>
        public DataTable DownloadHxdState(string cpcode,string hxd_no)
        {
            try
            {
                // cpcode and hxd_no are passed straight through; the catch only rethrows, so
                // callers receive the same exception object.
                return gsServer.GetHxdState(cpcode, hxd_no);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取指定单证号的参与生成报关单的订单信息
        /// </summary>
        /// <param name="sb_no"></param>
        /// <returns></returns>
        public DataTable GetCksh(string sb_no)
        {
            // sb_no is escaped and quoted into a cksh.sb_no equality filter that is handed to
            // GetAllCksh.
            return GetAllCksh("cksh.sb_no='" + EscapeSqlValue(sb_no) + "'");
        }
        /// <summary>
        /// 保存指定单证号的参与生成报关单的订单信息
        /// </summary>
        /// <param name="rw"></param>
        public void SaveCksh(DataRow rw)
        {
            try
            {
                // Same replace pattern as SaveHxd on the Cksh table, but the delete key is cpcode,
                // sb_no and busicode, so one sb_no can hold several rows that differ by busicode.
                db.BeginTransaction();
                rw["cpcode"] = Cpcode;

                DelCksh(rw);
                db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("Cksh", rw));

                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// 保存指定单证号的参与生成报关单的订单信息
        /// </summary>
        /// <param name="table"></param>
        public void SaveCksh(DataTable table)
        {
            try
            {
                // One transaction covers the whole table; a failing row undoes every earlier row's
                // delete and insert.
                db.BeginTransaction();
                foreach (DataRow rw in table.Rows)
                {
                    rw["cpcode"] = Cpcode;

                    DelCksh(rw);
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("Cksh", rw));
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
        /// 删除指定单证号的参与生成报关单的订单信息
        /// </summary>
        /// <param name="rw"></param>
        public void DelCksh(DataRow rw)
        {
            db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("Cksh", rw, new string[] { "cpcode", "sb_no", "busicode" }));
        }

        
        /// <summary>
        /// 获取归并商品数据表
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllCmcode(string FilterSql)
        {
            DataTable CmcodeTable;
            // The left join keeps every cmcode row, taking enname and ywlxcode from the cmcode_kz
            // row of the current Cpcode and turning them into "" when there is none; in the other
            // branch both arms of the iif return Cpcode, so the join again compares
            // cmcode_kz.cpcode with Cpcode. FilterSql follows where as given, and an empty string
            // means no where clause.
            if (IsSQLServerDB())
                CmcodeTable = db.ExecuteDataTable(CommandType.Text, "select cmcode.*,isnull(cmcode_kz.enname,'') as enname,isnull(cmcode_kz.ywlxcode,'') as ywlxcode from cmcode left join cmcode_kz on cmcode.code=cmcode_kz.code and cmcode_kz.cpcode='" + Cpcode + "'" + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "cmcode");
            else
                CmcodeTable = db.ExecuteDataTable(CommandType.Text, "select cmcode.*,iif(isnull(cmcode_kz.enname),'',cmcode_kz.enname) as enname,iif(isnull(cmcode_kz.ywlxcode),'',cmcode_kz.ywlxcode) as ywlxcode from cmcode left join cmcode_kz on cmcode.code=cmcode_kz.code and iif(isnull(cmcode.code),'" + Cpcode + "','" + Cpcode + "')=cmcode_kz.cpcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "cmcode");
            return CmcodeTable;
        }
        /// <summary>
        /// 获取指定类型的归并商品数据表
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllServerCmcode(string FilterSql)
        {
            // Delegates to client with the current Cpcode; nothing is queried locally.
            return client.GetAllCmcode(Cpcode, FilterSql);
        }
        /// <summary>
        /// 获取商品单位
        /// </summary>
        /// <param name="cmcode"></param>
        /// <param name="lj_date"></param>
        /// <returns></returns>
        public string GetCmunit(string cmcode, DateTime lj_date)
        {
            // At most two lookups: a LIKE prefix match on the full code, then, if no row is valid
            // on lj_date and the code has at least 8 characters, a prefix match on its first 8.
            // E.g. 0102030405 with no dated row retries with 01020304%. Rows are ordered by code,
            // so the lowest matching code supplies the unit.
            DataTable table;
            if (IsSQLServerDB())
            {
                // Dates go in as quoted yyyy-MM-dd strings here and between # signs in the other
                // branch; a row counts only when st_date <= lj_date <= end_date.
                table = db.ExecuteDataTable(CommandType.Text, "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<='" + lj_date.ToString("yyyy-MM-dd") + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0 && cmcode.Length >= 8)
                    table = db.ExecuteDataTable(CommandType.Text, "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<='" + lj_date.ToString("yyyy-MM-dd") + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
            }
            else
            {
                table = db.ExecuteDataTable(CommandType.Text, "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0 && cmcode.Length >= 8)
                    table = db.ExecuteDataTable(CommandType.Text, "select cmcode.unit from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            // No row after both tries yields "" rather than null.
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["unit"];
            else
                return "";
        }
        /// <summary>
        /// 获取商品名称
        /// </summary>
        /// <param name="cmcode"></param>
        /// <param name="lj_date"></param>
        /// <returns></returns>
        public string GetCmname(string cmcode, DateTime lj_date)
        {
            // Same two-step prefix lookup as GetCmunit, reading name instead of unit and returning
            // "" when nothing matches.
            DataTable table;
            if (IsSQLServerDB())
            {
                table = db.ExecuteDataTable(CommandType.Text, "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<='" + lj_date.ToString("yyyy-MM-dd") + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0 && cmcode.Length >= 8)
                    table = db.ExecuteDataTable(CommandType.Text, "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<='" + lj_date.ToString("yyyy-MM-dd") + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
            }
            else
            {
                table = db.ExecuteDataTable(CommandType.Text, "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0 && cmcode.Length >= 8)
                    table = db.ExecuteDataTable(CommandType.Text, "select cmcode.name from cmcode where code like '" + EscapeSqlValue(cmcode.Substring(0, 8)) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["name"];
            else
                return "";
        }
        /// <summary>
        /// 判断是否转税商品
        /// </summary>
        /// <param name="cmcode"></param>
        /// <param name="lj_date"></param>
        /// <returns>转税商品：true  非转税商品：false</returns>
        public bool IsZsCmcode(string cmcode, DateTime lj_date)
        {
            // yz_date keeps the caller's date, while a lj_date inside either of the two fixed
            // windows below is replaced by the day before that window starts, so any date in a
            // window looks up the rows valid just before it.
            DateTime yz_date = lj_date;
            //临时处理(2018-05-01至2018-07-31引用2018-04-30的商品归并关系)
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0)
                lj_date = new DateTime(2018, 4, 30);
            //临时处理(2019-04-01至2019-06-30引用2019-03-31的商品归并关系)
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0)
                lj_date = new DateTime(2019, 3, 31);

            // Dates follow the database type: SQL Server takes them as parameters, Access as # literals.
            DataTable table;
            // The first query uses the possibly replaced date; if it finds nothing, the second
            // retries with the original yz_date.
            if (IsSQLServerDB())
            {
                string sql = "select tsl,tsflag from cmcode where code like @code and st_date<=@date and end_date>=@date order by cmcode.code";
                // Parameters carry the code prefix and the date without its time part; @date
                // serves as both the st_date and end_date bound.
                table = db.ExecuteDataTable(db.CreateCommand(CommandType.Text, sql, new System.Data.Common.DbParameter[] { db.CreateParameter("@code", cmcode + "%"), db.CreateParameter("@date", lj_date.Date) }), "cmcode");
                if (table.Rows.Count == 0)
                    table = db.ExecuteDataTable(db.CreateCommand(CommandType.Text, sql, new System.Data.Common.DbParameter[] { db.CreateParameter("@code", cmcode + "%"), db.CreateParameter("@date", yz_date.Date) }), "cmcode");
            }
            else
            {
                // Same two-step order as the parameterised branch, with the escaped code and #
                // date literals.
                table = db.ExecuteDataTable(CommandType.Text, "select tsl,tsflag from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0)
                    table = db.ExecuteDataTable(CommandType.Text, "select tsl,tsflag from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + yz_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + yz_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
            {
                // Only the first row decides: a nonzero tsl or a tsflag of "2" gives false,
                // anything else true. E.g. tsl 0 with tsflag "1" gives true; tsl 13 gives false
                // whatever tsflag holds.
                if (Convert.ToDouble(table.Rows[0]["tsl"]) != 0 || (string)table.Rows[0]["tsflag"] == "2")
                    return false;
                else
                    return true;
            }
            else
            {
                // No matching row on either date also gives false.
                return false;
            }
        }
        /// <summary>
        /// 根据商品代码获取退税率(出口报关单用)
        /// </summary>
        /// <param name="cmcode"></param>
        /// <param name="lj_date"></param>
        /// <returns></returns>
        public double GetCmtsl(string cmcode, string sz, DateTime lj_date)
        {
            // Same date replacement and original-date retry as IsZsCmcode, but both branches build
            // the dates as literals in the SQL text.
            DateTime yz_date = lj_date;
            //临时处理(2018-05-01至2018-07-31引用2018-04-30的商品归并关系)
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0)
                lj_date = new DateTime(2018, 4, 30);
            //临时处理(2019-04-01至2019-06-30引用2019-03-31的商品归并关系)
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0)
                lj_date = new DateTime(2019, 3, 31);

            DataTable table;
            if (IsSQLServerDB())
            {
                table = db.ExecuteDataTable(CommandType.Text, "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<='" + lj_date.ToString("yyyy-MM-dd") + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0)
                    table = db.ExecuteDataTable(CommandType.Text, "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<='" + yz_date.ToString("yyyy-MM-dd") + "' and end_date>='" + yz_date.ToString("yyyy-MM-dd") + "' order by cmcode.code", "cmcode");
            }
            else
            {
                table = db.ExecuteDataTable(CommandType.Text, "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
                if (table.Rows.Count == 0)
                    table = db.ExecuteDataTable(CommandType.Text, "select tsl,clde,cjdl from cmcode where code like '" + EscapeSqlValue(cmcode) + "%' and st_date<=#" + yz_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + yz_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
            {
                // An empty sz is treated as "V". For V in either case tsl is returned; any other
                // sz returns clde when nonzero, else cjdl. E.g. sz "C" with clde 0 and cjdl 5
                // returns 5.
                if (sz == "") sz = "V";
                if (sz.ToUpper() == "V")
                {
                    return Convert.ToDouble(table.Rows[0]["tsl"]);
                }
                else
                {
                    if (Convert.ToDouble(table.Rows[0]["clde"]) != 0)
                        return Convert.ToDouble(table.Rows[0]["clde"]);
                    else
                        return Convert.ToDouble(table.Rows[0]["cjdl"]);
                }
            }
            else
            {
                // Returns 0 when no code matches on either date.
                return 0;
            }
        }
        /// <summary>
        /// 获取商品的业务类型列表
        /// </summary>
        /// <param name="cmcode"></param>
        /// <returns></returns>
        public string GetCmYwlxcode(string cmcode)
        {
            // Exact match on code in cmcode_kz for the current Cpcode; the first row's ywlxcode is
            // returned, or "" if there is none.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select ywlxcode from cmcode_kz where cpcode='" + Cpcode + "' and code='" + EscapeSqlValue(cmcode) + "'", "cmcode");
            if (table.Rows.Count > 0)
                return (string)table.Rows[0]["ywlxcode"];
            else
                return "";
        }
        /// <summary>
        /// 获取商品的业务类型名称
        /// </summary>
        /// <param name="cmcode"></param>
        /// <returns></returns>
        public string GetCmYwlxname(string cmcode)
        {
            // The stored comma-separated codes are trimmed, empty pieces skipped, each one mapped
            // through GetYwlxName, and the names rejoined with commas. E.g. "A, ,B" gives the name
            // of A, a comma, then the name of B, with no gap for the blank piece.
            string ywlxcode = GetCmYwlxcode(cmcode);
            string ywlxname = "";
            if (ywlxcode != "")
            {
                foreach (string code in ywlxcode.Split(','))
                {
                    if (code.Trim() != "")
                    {
                        if (ywlxname.Length > 0) ywlxname += ",";
                        ywlxname += GetYwlxName(code.Trim());
                    }
                }
                return ywlxname;
            }
            else return "";
        }

        /// <summary>
        /// 保存预设归并商品
        /// </summary>
        /// <param name="table"></param>
        public void SaveCmcode_kz(DataTable table)
        {
            // In cloud data mode the whole table goes to client with Cpcode and nothing is written
            // locally.
            if (IsCloudDataMode())
            {
                client.SaveCmcode_kz(Cpcode, table);
            }
            else
            {
                try
                {
                    db.BeginTransaction();

                    foreach (DataRow rw in table.Rows)
                    {
                        // Each row first removes the existing cmcode_kz entry for Cpcode and its
                        // code, so a row whose enname and ywlxcode are both empty ends with no
                        // entry at all.
                        db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("cmcode_kz", new string[] { "cpcode", "code" }, new object[] { Cpcode, (string)rw["code"] }));

                        // DBNull becomes "" so the string casts and comparisons below do not fail.
                        if (rw["enname"] == DBNull.Value) rw["enname"] = "";
                        if (rw["ywlxcode"] == DBNull.Value) rw["ywlxcode"] = "";

                        if ((string)rw["ywlxcode"] != "")
                        {
                            // Each comma piece is checked as written, without trimming; a piece
                            // for which GetYwlxName returns "" throws, and the catch rolls back
                            // every delete and insert made for the table so far.
                            string[] arr = (rw["ywlxcode"] as string).Split(',');
                            for (int i = 0; i < arr.Length; i++)
                            {
                                if (GetYwlxName(arr[i]) == "") throw new Exception("商品代码[" + (string)rw["code"] + "]，业务类型代码无效！");
                            }
                        }

                        // ywlxcode is stored uppercased, enname as given.
                        if (((string)rw["enname"] != "") || ((string)rw["ywlxcode"] != ""))
                            db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("cmcode_kz",
                            new string[] { "cpcode", "code", "enname", "ywlxcode" },
                            new object[] { Cpcode, (string)rw["code"], (string)rw["enname"], (rw["ywlxcode"] as string).ToUpper() }));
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

        /// <summary>
        /// 保存归并商品
        /// </summary>
        /// <param name="table"></param>
        public void SaveCmcode(DataTable table)
        {
            try
            {
                // The whole cmcode table is emptied and refilled from the given rows in one
                // transaction; an empty table leaves cmcode empty, and any failed insert restores
                // the previous contents through the rollback.
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, "delete from cmcode");
                foreach (DataRow rw in table.Rows)
                {
                    // code, name and unit are trimmed in place in the caller's rows before insert;
                    // a DBNull in any of them makes the as-cast null, Trim throws, and the delete
                    // is rolled back.
                    rw["code"] = (rw["code"] as string).Trim();
                    rw["name"] = (rw["name"] as string).Trim();
                    rw["unit"] = (rw["unit"] as string).Trim();
                    db.ExecuteCommand(CommandType.Text, ctb.CreateInsertCommandText("cmcode", rw));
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
        /// 创建归并商品匹配表
        /// </summary>
        /// <returns></returns>
        public DataTable CreateCmcodeMatchTable()
        {
            // The table is added to a new DataSet before it is returned, so its DataSet property
            // is not null.
            DataSet ds = new DataSet();
            DataTable table = new DataTable();
            table.Columns.Add("cpcode", typeof(string));
            table.Columns.Add("hgcmcode", typeof(string));
            table.Columns.Add("hgcmname", typeof(string));
            table.Columns.Add("swcmcode", typeof(string));
            table.Columns.Add("model", typeof(string));
            table.AcceptChanges();
            ds.Tables.Add(table);
            return table;
        }
        /// <summary>
        /// 获取归并商品匹配数据表
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllCmcodeMatch(string FilterSql)
        {
            // Delegates to client with Cpcode; FilterSql is passed unchanged.
            return client.GetAllCmcodeMatch(Cpcode, FilterSql);
        }
        /// <summary>
        /// 保存归并商品匹配
        /// </summary>
        /// <param name="table"></param>
        public void SaveCmcodeMatch(DataTable table)
        {
            // The table goes to client as it is, without cpcode being set on its rows here.
            client.SaveCmcodeMatch(table);
        }
        /// <summary>
        /// 删除归并商品匹配
        /// </summary>
        /// <param name="cmcode"></param>
        /// <param name="cmname"></param>
        public void DelCmcodeMatch(string cmcode, string cmname)
        {
            // Delegates with the current Cpcode and both given values.
            client.DelCmcodeMatch(Cpcode, cmcode, cmname);
        }
        /// <summary>
        /// 获取商务部商品数据表
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllSwCmcode(string FilterSql)
        {
            // FilterSql follows where unchanged; an empty string selects every SwCmcode row.
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select SwCmcode.* from SwCmcode " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "swcmcode");
            return table;
        }
        /// <summary>
        /// 根据商务部代码获取商品名称
        /// </summary>
        /// <param name="swcmcode"></param>
        /// <returns></returns>
        public string GetSwCmname(string swcmcode)
        {
            // Any failure in the lookup or the cast is swallowed and gives "", the same as no
            // matching code.
            try
            {
                DataTable table = GetAllSwCmcode("code='" + EscapeSqlValue(swcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["name"];
            }
            catch { }
            return "";
        }
        /// <summary>
        /// 根据商务部代码获取商品全称
        /// </summary>
        /// <param name="swcmcode"></param>
        /// <returns></returns>
        public string GetSwCmfullname(string swcmcode)
        {
            // Same as GetSwCmname, reading fullname instead of name.
            try
            {
                DataTable table = GetAllSwCmcode("code='" + EscapeSqlValue(swcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["fullname"];
            }
            catch { }
            return "";
        }
        /// <summary>
        /// 根据海关商品代码匹配商务部商品代码
        /// </summary>
        /// <param name="hgcmcode"></param>
        /// <returns></returns>
        public string MatchSwCmcode(string hgcmcode)
        {
            // Takes swcmcode from the first GetAllCmcodeMatch row for hgcmcode; errors and no
            // match both return "".
            try
            {
                DataTable table = GetAllCmcodeMatch("hgcmcode='" + EscapeSqlValue(hgcmcode) + "'");
                if (table.Rows.Count > 0)
                    return (string)table.Rows[0]["swcmcode"];
            }
            catch { }
            return "";
        }
        /// <summary>
        /// 匹配商务部商品代码
        /// </summary>
        /// <param name="hgcmcode"></param>
        /// <param name="hgcmname"></param>
        /// <returns></returns>
        public string MatchSwCmcode(string hgcmcode, string hgcmname)
        {
            // Two stages: a local match by hgcmcode wins only when its swcmcode is non-empty;
            // otherwise, or when that lookup throws, client.MatchSwCmcode is asked with hgcmname,
            // and any exception from that call reaches the outer catch and gives "".
            try
            {
                try
                {
                    DataTable table = GetAllCmcodeMatch("hgcmcode='" + EscapeSqlValue(hgcmcode) + "'");
                    if (table.Rows.Count > 0 && (string)table.Rows[0]["swcmcode"] != "")
                    {
                        return (string)table.Rows[0]["swcmcode"];
                    }
                }
                catch { }
                return client.MatchSwCmcode(hgcmname);
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 获取进出境备案清单数据表(财务结汇核销用)
        /// </summary>
        /// <param name="FilterSql">过滤条件SQL语句</param>
        /// <returns></returns>
        public DataTable GetAllTssb(string FilterSql)
        {
            // In cloud data mode the query goes to client with Cpcode; otherwise it runs locally.
            if (IsCloudDataMode())
                return client.GetAllTssb(Cpcode, FilterSql);
            else
            {
                // One row per tssb/bgd header group; yb_amt is summed, while rmb_amt and usd_amt
                // round each row to two decimals before summing. E.g. yb_amt 1000 at yb_hl 650
                // gives 1000*650/100 = 6500.00, and with usd_hl 650 usd_amt is 6500/650*100 =
                // 1000.00; rows with usd_hl 0 add 0. The query uses iif, val and format, and this
                // method has no IsSQLServerDB branch.
                DataTable table = db.ExecuteDataTable(CommandType.Text, "select tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.ht_no,bgd.lj_date,sb_ym,sb_pc,ldlp_no,tssb.hgdjc_no,tssb.htxy_no,tssb.inv_no,dlzm_no,yqshzm_no,bicode.name as biname,tssb.yb_hl,sum(yb_amt) as yb_amt,sum(val(format(yb_amt*yb_hl/100,\"0.00\"))) as rmb_amt,tssb.usd_hl,sum(iif(usd_hl=0,0,val(format(val(format(yb_amt*yb_hl/100,\"0.00\"))/usd_hl*100,\"0.00\")))) as usd_amt,[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag,tssb.jhxx_flag,tssb.bd_date,tssb.op_date from ((tssb inner join bgd on tssb.cpcode=bgd.cpcode and tssb.bsm=bgd.bsm) inner join bicode on bgd.bicode=bicode.code) " + BuilderFilter("tssb", FilterSql) + " group by tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.ht_no,bgd.lj_date,sb_ym,sb_pc,ldlp_no,tssb.hgdjc_no,tssb.htxy_no,tssb.inv_no,dlzm_no,yqshzm_no,bicode.name,tssb.yb_hl,tssb.usd_hl,[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag,tssb.jhxx_flag,tssb.bd_date,tssb.op_date order by sb_ym,sb_pc,ldlp_no,tssb.op_date", "tssb");
                return table;
            }
        }
    }
}
