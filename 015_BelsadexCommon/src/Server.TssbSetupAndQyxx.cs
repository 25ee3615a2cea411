/*
 * Manages per-client copies of a filing system on disk and relays enterprise, fee and
 * prepaid-account records to the remote `client` under the logged-in `Cpcode`. Each client's copy
 * lives in a folder named after its cpcode under the path from `GetTssbPath(QylxEnum.None)`.
 * `GetTssbPath(qylx)` gives the template folder for an enterprise type. `InitTssbData` rebuilds
 * that folder from the template with the recursive `CopyFile`. The reset and update methods build
 * SQL text and hand it to `WriteTssbSqlXML` with the folder path. `UpdateTssbCmcode` instead
 * writes code tables straight into the client's database inside a transaction, and
 * `UpdateTssbSystem` migrates a Visual FoxPro installation row by row, with an "old" backup folder
 * it restores on failure. The record methods map `DataRow` columns to service calls and pass
 * everything else through unchanged.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.ServiceModel;

using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Data.OleDb;

using Belsadex.Service;

namespace Belsadex.Common
{
    /// <summary>
    /// 服务程序
    /// </summary>
    public partial class Server
    {
        /// <summary>
        /// 为申报系统设定WxAccessToken
        /// </summary>
        public static string AccessToken = "";

        /// <summary>
        /// 设置代理端登录企业列表
        /// </summary>
        public static DataTable AgentQyxx = null;

        /// <summary>
        /// 是否为新版本(区分电子发票)
        /// </summary>
        public static bool ChinaPortIsNewVersion = true;

        /// <summary>
        /// 取合并申报流水（集中申报前端，需先获取）
        /// </summary>
        public static string NorroTorTicket = "";

        /// <summary>
        /// 取合并申报企业识别号（集中申报前端，需先获取）
        /// </summary>
        public static string NorroTorNsrsbh = "";
     
        /// <summary>
        /// 复制文件（原文件可为目录）
        /// </summary>
        /// <param name="sourcePath">源文件路径</param>
        /// <param name="destPath">目标目录</param>
        private void CopyFile(string sourcePath, string destPath)
        {
            // The trailing backslash lets `destPath + file name` form a child path: "D:\tssb\A1"
            // becomes "D:\tssb\A1\", so "a.dbf" lands at "D:\tssb\A1\a.dbf".
            if (!destPath.EndsWith(@"\"))
                destPath += @"\";
            // A source that is not an existing directory returns quietly with nothing copied and
            // no error, so callers check the source themselves first.
            if (!Directory.Exists(sourcePath))
                return;
            // `Directory.CreateDirectory` also creates any missing parent folders, so a deep
            // destination path works on the first call.
            if (!Directory.Exists(destPath))
                Directory.CreateDirectory(destPath);

            // The entries include both files and subdirectories, each as a full path.
            string[] subfiles = Directory.GetFileSystemEntries(sourcePath);
            foreach (string subfile in subfiles)
            {
                // Subdirectories recurse into a same-named folder under the destination. Files are
                // copied with overwrite set to true, so existing copies are replaced rather than
                // raising an error.
                if (Directory.Exists(subfile))
                    CopyFile(subfile, destPath + Path.GetFileName(subfile));
                else
                    File.Copy(subfile, destPath + Path.GetFileName(subfile), true);
            }
        }

        /// <summary>
        /// 初始化企业申报系统数据
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void InitTssbData(string cpcode, QylxEnum qylx)
        {
            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            // The template path is checked before anything is deleted, so an unset or missing
            // template throws and leaves the client's current folder untouched.
            string qylxPath = GetTssbPath(qylx);
            if (qylxPath == "" || !Directory.Exists(qylxPath))
                throw new Exception("未设置代理版的申报系统路径或路径不存在！");
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            // For example, base "D:\tssb" and cpcode "A1" give "D:\tssb\A1\". The delete below
            // removes that folder recursively, so every earlier change in it is lost and the
            // result is a fresh copy of the template.
            tssbPath = tssbPath + cpcode + @"\";
            //删除原路径
            if (Directory.Exists(tssbPath))
                Directory.Delete(tssbPath, true);
            //拷贝目录
            CopyFile(qylxPath, tssbPath);
        }

        /// <summary>
        /// 初始化企业申报系统数据
        /// </summary>
        /// <param name="row">企业行</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void InitTssbData(DataRow row, QylxEnum qylx)
        {
            // The folder is rebuilt first. Handing over the update afterwards keeps it from being
            // wiped out by the delete inside the other overload.
            InitTssbData((string)row["cpcode"], qylx);

            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            // The row's cpcode must be a string, because a `DBNull` value makes this cast throw
            // after the folder has already been rebuilt.
            tssbPath = tssbPath + (string)row["cpcode"] + @"\";

            //更新系统数据
            CommandTextBuilder builder = new SqlCommandTextBuilder();
            // The update text is built with the SQL Server builder from the cpcode, cpname,
            // nsrdj_no and shxy_no columns of `row`. The row must therefore carry all four of
            // those columns.
            this.WriteTssbSqlXML(tssbPath, builder.CreateUpdateCommandText("t_sysinf_info", row, 
                new string[0], new string[4]{"cpcode", "cpname", "nsrdj_no", "shxy_no"}, true));
        }

        /// <summary>
        /// 更新企业申报系统数据
        /// </summary>
        /// <param name="row">企业行</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void UpdateTssbSysinf(DataRow row, QylxEnum qylx)
        {
            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            tssbPath = tssbPath + (string)row["cpcode"] + @"\";

            //更新系统数据
            CommandTextBuilder builder = new SqlCommandTextBuilder();
            // This builds the same update as `InitTssbData(DataRow, ...)` but does not recreate
            // the folder, so existing filing data in it stays.
            this.WriteTssbSqlXML(tssbPath, builder.CreateUpdateCommandText("t_sysinf_info", row,
                new string[0], new string[4] { "cpcode", "cpname", "nsrdj_no", "shxy_no" }, true));
        }

        /// <summary>
        /// 重置申报系统数据
        /// </summary>
        /// <param name="path">申报系统路径</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void ResetTssbSysinf(string path, QylxEnum qylx)
        {
            // `path` gets a trailing backslash so it matches the folder form the other methods
            // pass to `WriteTssbSqlXML`.
            if (!path.EndsWith(@"\"))
                path += @"\";
            Database database = GetTssbDatabase(path);

            //防止申报端关闭时，会刷新t_sysinf_info表
            string qylxName = "";
            // `cpname` gets a name for each of the three listed types. Any other `qylx` leaves
            // `qylxName` empty, so `cpname` is written as ''.
            switch (qylx)
            {
                case QylxEnum.SCQY:
                    qylxName = "生产企业";
                    break;
                case QylxEnum.WMQY:
                    qylxName = "外贸企业";
                    break;
                case QylxEnum.XGMQY:
                    qylxName = "小规模企业";
                    break;
            }
            // `cpcode` and `nsrdj_no` are set to fixed values that are the same for every client,
            // and `shxy_no` is cleared.
            this.WriteTssbSqlXML(path, "UPDATE t_sysinf_info SET "
                + "cpcode='2102888888',nsrdj_no='210288888888888',shxy_no='',"
                + "cpname='" + qylxName + "'");
        }

        /// <summary>
        /// 重置申报系统数据
        /// </summary>
        /// <param name="path">申报系统路径</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void ResetTssbData(string path, QylxEnum qylx)
        {
            // `path` is used exactly as given here, without the trailing backslash that the
            // sibling methods add. For SCQY the t_hwcksb_info table is cleared, and for WMQY both
            // t_tssb_info and t_tsjh_info are cleared.
            switch (qylx)
            {
                case QylxEnum.SCQY:
                    this.WriteTssbSqlXML(path, "DELETE FROM t_hwcksb_info");
                    break;
                case QylxEnum.WMQY:
                    this.WriteTssbSqlXML(path, "DELETE FROM t_tssb_info");
                    this.WriteTssbSqlXML(path, "DELETE FROM t_tsjh_info");
                    break;
            }
            // t_cksh_info is cleared for every enterprise type, including types matched by neither
            // case above.
            this.WriteTssbSqlXML(path, "DELETE FROM t_cksh_info");
        }

        /// <summary>
        /// 重置申报系统数据
        /// </summary>
        /// <param name="row">企业行</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void ResetTssbSysinf(DataRow row, QylxEnum qylx)
        {
            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            tssbPath = tssbPath + (string)row["cpcode"] + @"\";
            // This resolves the client folder from the row's cpcode and reuses the path-based
            // overload.
            this.ResetTssbSysinf(tssbPath, qylx);
        }

        /// <summary>
        /// 取消申报系统数字签名
        /// </summary>
        /// <param name="path">申报系统路径</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void ResetTssbWzhqy(string path, QylxEnum qylx)
        {
            if (!path.EndsWith(@"\"))
                path += @"\";

            // The three statements go to `WriteTssbSqlXML` as one string, joined by their own
            // semicolons. They clear the wzhqy flag, blank the CA password and delete the WZHQY
            // rows of t_sysinf_kz.
            this.WriteTssbSqlXML(path, string.Concat(new string[] {
                "UPDATE t_sysinf_info SET wzhqy='0';",
                "UPDATE t_syscfg_info SET ca_pwd='';",
                "DELETE FROM t_sysinf_kz WHERE kzlx='WZHQY';"}));
        }

        /// <summary>
        /// 取消申报系统数字签名
        /// </summary>
        /// <param name="row">企业行</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void ResetTssbWzhqy(DataRow row, QylxEnum qylx)
        {
            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            tssbPath = tssbPath + (string)row["cpcode"] + @"\";
            // This resolves the client folder from the row's cpcode and reuses the path-based
            // overload.
            this.ResetTssbWzhqy(tssbPath, qylx);
        }

        /// <summary>
        /// 更新代理版申报系统申报码版本
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void UpdateTssbCmcode(string cpcode, QylxEnum qylx)
        {
            //获取申报路径
            string tssbPath = GetTssbPath(QylxEnum.None);
            // The template must exist, for the same reason as in `InitTssbData`. The client folder
            // is later opened as `tssbPath + cpcode` without a trailing backslash.
            string qylxPath = GetTssbPath(qylx);
            if (qylxPath == "" || !Directory.Exists(qylxPath))
                throw new Exception("未设置代理版的申报系统路径或路径不存在！");
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            if (!qylxPath.EndsWith(@"\"))
                qylxPath += @"\";

            Database qylxBaseDB = null;
            Database cpcodeBaseDB = null;
            DataTable qylxSysinfTable = null;
            DataTable qylxCmcodeTable = null;

            // The SQLite builder formats the insert and update text for the client's database.
            CommandTextBuilder builder = new SQLiteCommandTextBuilder();
            qylxBaseDB = GetTssbDatabase(qylxPath);
            cpcodeBaseDB = GetTssbDatabase(tssbPath + cpcode);
            // Both template tables are read before the transaction starts, and the template
            // database is only ever read from.
            qylxSysinfTable = qylxBaseDB.ExecuteDataTable(CommandType.Text, "select * from [t_sysinf_info]", "sysinf");
            qylxCmcodeTable = qylxBaseDB.ExecuteDataTable(CommandType.Text, "select * from [t_cmcode_info]", "cmcode");

            try
            {
                // Inside one transaction, every t_cmcode_info row in the client's copy is deleted
                // and each template row is inserted. Then `cm_version` is copied from the first
                // template t_sysinf_info row. An empty template t_sysinf_info makes `Rows[0]`
                // throw, and the rollback below then undoes the delete.
                cpcodeBaseDB.BeginTransaction();
                cpcodeBaseDB.ExecuteCommand(CommandType.Text, "DELETE FROM t_cmcode_info");
                foreach (DataRow cmcodeRow in qylxCmcodeTable.Rows)
                {
                    cpcodeBaseDB.ExecuteCommand(CommandType.Text, builder.CreateInsertCommandText("t_cmcode_info", cmcodeRow));
                }
                cpcodeBaseDB.ExecuteCommand(CommandType.Text, builder.CreateUpdateCommandText("[t_sysinf_info]",
                    qylxSysinfTable.Rows[0], new string[0], new string[1] { "cm_version" }, true));
                cpcodeBaseDB.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    // A failing rollback is swallowed so that the exception raised inside the
                    // transaction is the one that reaches the caller.
                    cpcodeBaseDB.RollbackTransaction();
                }
                catch
                {
                }
                throw ex;
            }
        }

        /// <summary>
        /// 升级代理版申报系统
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void UpdateTssbSystem(string cpcode, QylxEnum qylx)
        {
            // Both paths start from the base folder and end in the client's cpcode.
            string tssbPath = this.GetTssbPath(QylxEnum.None);
            string qylxPath = this.GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            tssbPath += cpcode;
            // The current client folder is renamed to "<cpcode>old" as a backup. `Directory.Move`
            // throws if that name already exists, for example when a backup is left over from an
            // earlier run.
            Directory.Move(tssbPath, tssbPath + "old");
            tssbPath += @"old";
            if (!qylxPath.EndsWith(@"\"))
                qylxPath += @"\";
            qylxPath += cpcode;

            // This copies a fresh template into the cpcode folder. Because the old folder was just
            // moved away, the delete inside `InitTssbData` finds nothing to remove.
            this.InitTssbData(cpcode, qylx);

            bool isNewDataBase = false;

            Database oldDatabase = null;
            Database newDatabase = null;
            DataTable oldDataTable = null;
            DataTable oldSysinfTable = null;
            DataTable oldSyscfgTable = null;
            DataTable oldPrtcfgTable = null;
            DataTable hwckTable = null;

            // Both databases are opened through OleDb on a folder of Visual FoxPro DBF files, and
            // the FoxPro builder formats the command text to match.
            CommandTextBuilder builder = new VisualFoxProCommandTextBuilder();
            oldDatabase = new OleDbDatabase(new OleDbConnectionStringBuilder("", tssbPath, "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());
            newDatabase = new OleDbDatabase(new OleDbConnectionStringBuilder("", qylxPath, "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());
            isNewDataBase = this.CheckTssbVersion(qylxPath);
            // Settings are read from the backup: every SYSINF row, only the `sb_path` row of
            // syscfg, and every print-config row.
            oldSysinfTable = oldDatabase.ExecuteDataTable(CommandType.Text, "select * from [SYSINF.DBF]", "sysinf");
            oldSyscfgTable = oldDatabase.ExecuteDataTable(CommandType.Text, "select * from [syscfg.DBF] where id='sb_path'", "syscfg");
            oldPrtcfgTable = oldDatabase.ExecuteDataTable(CommandType.Text, "select * from [t_prt_cfg.DBF]", "prtcfg");

            // Each old SYSINF row updates the new installation from the five version and mode
            // columns named here.
            foreach (DataRow oldSysinfRow in oldSysinfTable.Rows)
                newDatabase.ExecuteCommand(CommandType.Text, builder.CreateUpdateCommandText("[SYSINF.DBF]",
                    oldSysinfRow, new string[0], new string[5] { "jl_mode", "sb_version", "sh_version", "cm_version", "zc_flag" }, false));

            // The `sb_path` setting is carried over by matching `id` and writing `item`.
            foreach (DataRow oldSyscfgRow in oldSyscfgTable.Rows)
                newDatabase.ExecuteCommand(CommandType.Text, builder.CreateUpdateCommandText("[syscfg.DBF]",
                    oldSyscfgRow, new string[1] { "id" }, new string[1] { "item" }, true));

            // Print formats are carried over by matching `mean` and writing `fld_format` and
            // `prt_format`.
            foreach (DataRow oldPrtcfgRow in oldPrtcfgTable.Rows)
                newDatabase.ExecuteCommand(CommandType.Text, builder.CreateUpdateCommandText("[t_prt_cfg.DBF]",
                    oldPrtcfgRow, new string[1] { "mean" }, new string[2] { "fld_format", "prt_format" }, true));

            //数据
            oldDatabase = new OleDbDatabase(new OleDbConnectionStringBuilder("", tssbPath + "\\in_port", "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());
            // Both connections are rebound to the `in_port` subfolders, which hold the filing data
            // tables.
            newDatabase = new OleDbDatabase(new OleDbConnectionStringBuilder("", qylxPath + "\\in_port", "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());
            // The loop is driven by the old installation's DBF files.
            string[] files = Directory.GetFiles(tssbPath + "\\in_port", "*.dbf");
            foreach (string f in files)
            {
                string fileName = Path.GetFileName(f);
                try
                {
                    // Tables that the new template lacks are skipped, so their data is not carried
                    // over.
                    if (!File.Exists(qylxPath + "\\in_port\\" + fileName))
                        continue;
                    // The new table is emptied first. The `select` that follows then returns an
                    // empty table, which serves only as the schema for `NewRow`. `oldSysinfTable`
                    // is reused here to hold the old table's rows.
                    newDatabase.ExecuteCommand(CommandType.Text, "delete from [" + fileName + "]");
                    oldDataTable = newDatabase.ExecuteDataTable(CommandType.Text, "select * from [" + fileName + "]", "temp");
                    oldSysinfTable = oldDatabase.ExecuteDataTable(CommandType.Text, "select * from [" + fileName + "]", "temp");
                    hwckTable = null;
                    // `hwckTable` is reset for every file and filled only for qqsq_sb.dbf, so the
                    // `lj_date` lookup below only runs for that table.
                    if (Path.GetFileName(fileName).ToLower() == "qqsq_sb.dbf")
                    {
                        hwckTable = oldDatabase.ExecuteDataTable(CommandType.Text, "select * from [hwck_sb.DBF]", "hwck");
                    }
                    foreach (DataRow oldRow in oldSysinfTable.Rows)
                    {
                        DataRow newRow = oldDataTable.NewRow();
                        // Each new column first gets a default for its type: `DBNull`, then
                        // `DateTime.MinValue` for dates, "" for strings, and 0 for double and
                        // decimal. The column then takes the old row's value of the same name.
                        foreach (DataColumn column in newRow.Table.Columns)
                        {
                            //设置初值
                            try
                            {
                                newRow[column.ColumnName] = DBNull.Value;
                                if (column.DataType == typeof(DateTime))
                                    newRow[column.ColumnName] = DateTime.MinValue;
                                if (column.DataType == typeof(string))
                                    newRow[column.ColumnName] = "";
                                if (column.DataType == typeof(double))
                                    newRow[column.ColumnName] = 0;
                                if (column.DataType == typeof(decimal))
                                    newRow[column.ColumnName] = 0;
                                if (Path.GetFileName(fileName).ToLower() == "qqsq_sb.dbf" && column.ColumnName.ToLower() == "lj_date")
                                {
                                    // The lookup matches hwck_sb rows whose `sb_ym` and `sb_no`
                                    // equal this row's `ysb_ym` and `ysb_no`.
                                    DataRow[] hwckRows = hwckTable.Select("sb_ym='" + (string)oldRow["ysb_ym"] + "' and sb_no='" + (string)oldRow["ysb_no"] + "'");
                                    if (hwckRows.Length > 0)
                                        newRow["lj_date"] = hwckRows[0]["lj_date"];
                                }
                                // If the old table lacks this column, the read throws, the empty
                                // catch swallows it, and the default stays. For example, a new
                                // column missing from the old file keeps "" or 0.
                                newRow[column.ColumnName] = oldRow[column.ColumnName];
                            }
                            catch
                            {
                            }
                        }
                        //菜单bug
                        try
                        {
                            // `sbcmcode` and `sbcmname` are filled from `cmcode` and `cmname`.
                            // Tables without these columns throw, and the error is ignored.
                            newRow["sbcmcode"] = newRow["cmcode"];
                        }
                        catch
                        {
                        }
                        try
                        {
                            newRow["sbcmname"] = newRow["cmname"];
                        }
                        catch
                        {
                        }
                        // Each old row becomes one insert into the new table.
                        newDatabase.ExecuteCommand(CommandType.Text, builder.CreateInsertCommandText(fileName, newRow));
                    }

                    // In Visual FoxPro, `DELETE` only marks records as deleted. `PACK` physically
                    // removes the records marked by the delete above, which leaves only the rows
                    // inserted here.
                    newDatabase.ExecuteCommand(CommandType.Text, "pack [" + fileName + "]");
                }
                catch (Exception ex)
                {
                    // A failure on any table deletes the partly built cpcode folder and moves the
                    // "old" backup back into its place. Errors during this restore are swallowed.
                    try
                    {
                        string qylxBasePath = this.GetTssbPath(QylxEnum.None);
                        if (!qylxBasePath.EndsWith(@"\"))
                            qylxBasePath += @"\";
                        qylxBasePath += cpcode;
                        System.IO.Directory.Delete(qylxBasePath, true);
                        System.IO.Directory.Move(qylxBasePath + "old", qylxBasePath);
                    }
                    catch
                    {
                    }
                    // The rethrown message is prefixed with the table name, for example
                    // "qqsq_sb.dbf<message>", so the caller can see which table failed.
                    throw new Exception(fileName + "<" + ex.Message + ">");
                }
            }
            System.GC.Collect();
            // This point is reached only when every table copied without error. Deleting the
            // backup here means no restore is possible afterwards.
            Directory.Delete(tssbPath, true);
        }

        /// <summary>
        /// 优化代理版申报数据
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <param name="qylx">企业类型</param>
        /// <returns></returns>
        public void TssbDataOptimization(string cpcode, QylxEnum qylx)
        {
            // The path resolves to `<base>\<cpcode>\in_port`.
            string tssbPath = this.GetTssbPath(QylxEnum.None);
            if (!tssbPath.EndsWith(@"\"))
                tssbPath += @"\";
            tssbPath += cpcode + @"\in_port";

            Database database = new OleDbDatabase(new OleDbConnectionStringBuilder("", tssbPath, "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());
            string[] files = Directory.GetFiles(tssbPath, "*.dbf");
            // Every DBF file is packed to remove its deleted-marked records. There is no catch, so
            // one failing file stops the loop and leaves the later files unpacked.
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                database.ExecuteCommand(CommandType.Text, "pack [" + fileName + "]");
            }
        }

        /// <summary>
        /// 加载所有供选择的企业信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllSelectQyxx(string FilterSql)
        {
            // The column list is a SQL select fragment sent to the service along with `Cpcode` and
            // the caller's filter. `rtrim` and `isnull` turn padded or null names and numbers into
            // trimmed strings, with '' for null.
            DataTable result = client.GetAllDlCpcode(Cpcode, "cpcode,rtrim(isnull(cpcode.name,'')) as cpname,rtrim(isnull(nsrdj_no,'')) as nsrdj_no,"
                   + "rtrim(isnull(shxy_no,'')) as shxy_no,regdlinfo.qylx,"
                   + "jf_mode,feeid,isnull(fee.name,'') as feename,ysusername,yspassword,capassword,portnumber,chinaportusername,chinaportpassword,chinaportcapassword",
                   FilterSql);
            return result;
        }

        /// <summary>
        /// 加载所有企业信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllQyxx(string FilterSql)
        {
            // This list includes every column that `AddQyxx` and `UpdateQyxx` read. A row from
            // this table can therefore be passed to them, whereas the shorter `GetAllSelectQyxx`
            // list lacks `bsy`, `userid` and `memo`.
            DataTable result = client.GetAllDlCpcode(Cpcode, "cpcode" //客户端码
                + ",rtrim(isnull(cpcode.name,'')) as cpname" //单位名称
                + ",rtrim(isnull(nsrdj_no,'')) as nsrdj_no" //纳税人识别号
                + ",rtrim(isnull(shxy_no,'')) as shxy_no" //社会信用代码
                + ",regdlinfo.qylx" //企业类型
                + ",regdlinfo.bsy" //办税员
                + ",regdlinfo.bsy_tel" //办税员电话
                + ",regdlinfo.bsy_mobile" //办税员手机号码
                + ",regdlinfo.fr" //法人
                + ",regdlinfo.fr_mobile" //法人手机号码
                + ",jf_mode" //计费标准
                + ",feeid" //计费标准编号
                + ",isnull(fee.name,'') as feename" //计费标准名称
                + ",userid" //登录人员编号
                + ",isnull(RegDlUser.FullName,'') as UserName" //登录人员姓名
                + ",rtrim(isnull(cpcode.tel,'')) as tel" //企业电话
                + ",rtrim(isnull(cpcode.address,'')) as address" //企业地址
                + ",regdlinfo.ysusername" //预审帐户
                + ",regdlinfo.yspassword" //预审密码
                + ",regdlinfo.bsyusername" //办税员帐户
                + ",regdlinfo.bsypassword" //办税员密码
                + ",regdlinfo.memo" //备注
                + ",regdlinfo.op_date" //绑定日期
                + ",regdlinfo.capassword" //CA密码
                + ",regdlinfo.portnumber" //口岸
                + ",chinaportusername" //口岸帐户
                + ",chinaportpassword" //口岸密码
                + ",chinaportcapassword" //口岸CA密码
                + ",isnull(gllb,'') as gllb" //管理类别
                + ",isnull(lb,'') as lb" //类别
                + ",isnull(zs_user,'') as zs_user"
                + ",isnull(js_user,'') as js_user"
                , FilterSql);
            return result;
        }

        /// <summary>
        /// 添加企业信息
        /// </summary>
        /// <param name="rw">企业信息行</param>
        /// <returns></returns>
        public void AddQyxx(DataRow rw)
        {
            try
            {
                // Every column is cast directly, so a `DBNull` or differently typed value throws
                // before the service is called. The `...Specified` flags are set to true so that
                // the enum and integer values are sent rather than treated as absent.
                RegisterAgentEnterprise entity = new RegisterAgentEnterprise();
                entity.Cpcode = (String)rw["cpcode"];
                entity.Qylx = (QylxEnum)rw["qylx"];
                entity.QylxSpecified = true;
                entity.YsUserName = (String)rw["ysusername"];
                entity.YsPassword = (String)rw["yspassword"];
                entity.BsyUserName = (String)rw["bsyusername"];
                entity.BsyPassword = (String)rw["bsypassword"];
                entity.Bsy = (String)rw["bsy"];
                entity.BsyTel = (String)rw["bsy_tel"];
                entity.BsyMobile = (String)rw["bsy_mobile"];
                entity.Fr = (String)rw["fr"];
                entity.FrMobile = (String)rw["fr_mobile"];
                entity.JfMode = (Int32)rw["jf_mode"];
                entity.JfModeSpecified = true;
                entity.FeeID = (Int32)rw["feeid"];
                entity.FeeIDSpecified = true;
                entity.UserID = (Int32)rw["userid"];
                entity.UserIDSpecified = true;
                entity.Memo = (string)rw["memo"];
                entity.CaPassword = (string)rw["capassword"];
                entity.PortNumber = (string)rw["portnumber"];
                entity.ChinaPortUserName = (string)rw["chinaportusername"];
                entity.ChinaPortPassword = (string)rw["chinaportpassword"];
                entity.ChinaPortCaPassword = (string)rw["chinaportcapassword"];
                // The record is added under the logged-in `Cpcode`.
                client.AddDlCpcode(Cpcode, entity);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存企业信息
        /// </summary>
        /// <param name="rw">企业信息行</param>
        /// <returns></returns>
        public void UpdateQyxx(DataRow rw)
        {
            try
            {
                // This uses the same column-to-entity mapping as `AddQyxx`, with the same cast
                // rules, but sends an update instead.
                RegisterAgentEnterprise entity = new RegisterAgentEnterprise();
                entity.Cpcode = (String)rw["cpcode"];
                entity.Qylx = (QylxEnum)rw["qylx"];
                entity.QylxSpecified = true;
                entity.YsUserName = (String)rw["ysusername"];
                entity.YsPassword = (String)rw["yspassword"];
                entity.BsyUserName = (String)rw["bsyusername"];
                entity.BsyPassword = (String)rw["bsypassword"];
                entity.Bsy = (String)rw["bsy"];
                entity.BsyTel = (String)rw["bsy_tel"];
                entity.BsyMobile = (String)rw["bsy_mobile"];
                entity.Fr = (String)rw["fr"];
                entity.FrMobile = (String)rw["fr_mobile"];
                entity.JfMode = (Int32)rw["jf_mode"];
                entity.JfModeSpecified = true;
                entity.FeeID = (Int32)rw["feeid"];
                entity.FeeIDSpecified = true;
                entity.UserID = (Int32)rw["userid"];
                entity.UserIDSpecified = true;
                entity.Memo = (string)rw["memo"];
                entity.CaPassword = (string)rw["capassword"];
                entity.PortNumber = (string)rw["portnumber"];
                entity.ChinaPortUserName = (string)rw["chinaportusername"];
                entity.ChinaPortPassword = (string)rw["chinaportpassword"];
                entity.ChinaPortCaPassword = (string)rw["chinaportcapassword"];
                client.UpdateDlCpcode(Cpcode, entity);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除企业信息
        /// </summary>
        /// <param name="rw">企业信息行</param>
        /// <param name="isDelTssb">是否删除申报系统</param>
        /// <returns></returns>
        public void DelQyxx(DataRow rw, bool isDelTssb)
        {
            try
            {
                // The service delete runs first. If it throws, the local folder is kept. If the
                // folder delete fails afterwards, the service record is already gone.
                client.DelDlCpcode(Cpcode, (string)rw["cpcode"]);
                if (isDelTssb)
                {
                    string qylxBasePath = this.GetTssbPath(QylxEnum.None);
                    if (!qylxBasePath.EndsWith(@"\"))
                        qylxBasePath += @"\";
                    // The folder is the same `<base>\<cpcode>\` path that `InitTssbData` creates.
                    // It is removed recursively only when `isDelTssb` is true.
                    qylxBasePath = qylxBasePath + (string)rw["cpcode"] + @"\";
                    if (Directory.Exists(qylxBasePath))
                        Directory.Delete(qylxBasePath, true);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加载所有报价单信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllFee(string FilterSql)
        {
            // The logged-in `Cpcode` scopes the fee list, and `FilterSql` is passed through
            // unchanged.
            DataTable result = client.GetAllFee(Cpcode, FilterSql);
            return result;
        }

        /// <summary>
        /// 得到计费费用公式
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <param name="amt">金额</param>
        /// <returns></returns>
        public string GetFeeFormula(string cpcode, double amt)
        {
            // Both the logged-in `Cpcode` and the target client's `cpcode` are sent, together with
            // the amount.
            return client.GetFeeFormula(Cpcode, cpcode, amt);
        }

        /// <summary>
        /// 得到报价单信息
        /// </summary>
        /// <param name="ID">报价单编号</param>
        /// <returns></returns>
        public DataSet GetFee(int ID)
        {
            // This call takes only the fee ID, without `Cpcode`.
            DataSet result = client.GetFee(ID);
            return result;
        }

        /// <summary>
        /// 添加报价单信息
        /// </summary>
        /// <param name="ds">报价单数据集</param>
        /// <returns></returns>
        public void SaveFee(DataSet ds)
        {
            try
            {
                client.SaveFee(ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除报价单信息
        /// </summary>
        /// <param name="ID">报价单编号</param>
        /// <returns></returns>
        public void DelFee(int ID)
        {
            try
            {
                client.DelFee(ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加载所有代理费信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllAgentFee(string FilterSql)
        {
            // Agent fees are listed under the logged-in `Cpcode` with the caller's filter.
            DataTable result = client.GetAllAgentFee(Cpcode, FilterSql);
            return result;
        }

        /// <summary>
        /// 添加代理费信息
        /// </summary>
        /// <param name="table">代理费表</param>
        /// <returns></returns>
        public void SaveAgentFee(DataTable table)
        {
            try
            {
                client.SaveAgentFee(table);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除代理费信息
        /// </summary>
        /// <param name="ID">代理费编号</param>
        /// <returns></returns>
        public void DelAgentFee(int ID)
        {
            try
            {
                client.DelAgentFee(ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 取得特定企业预存款剩余金额
        /// </summary>
        /// <param name="cpcode">客户端码</param>
        /// <returns></returns>
        public double GetAccountFeeYe(string cpcode)
        {
            // The remaining prepaid balance is asked for the given client, under the logged-in
            // `Cpcode`.
            return client.GetAccountFeeYe(Cpcode, cpcode);
        }

        /// <summary>
        /// 加载所有预存款信息
        /// </summary>
        /// <param name="FilterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllAccountFee(string FilterSql)
        {
            // Prepaid-account records are listed under the logged-in `Cpcode` with the caller's
            // filter.
            DataTable result = client.GetAllAccountFee(Cpcode, FilterSql);
            return result;
        }

        /// <summary>
        /// 添加预存款信息
        /// </summary>
        /// <param name="table">预存款表</param>
        /// <returns></returns>
        public void SaveAccountFee(DataTable table)
        {
            try
            {
                client.SaveAccountFee(table);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除预存款信息
        /// </summary>
        /// <param name="ID">预存款编号</param>
        /// <returns></returns>
        public void DelAccountFee(int ID)
        {
            try
            {
                client.DelAccountFee(ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 代理应收统计查询
        /// </summary>
        /// <param name="sDate">开始日期</param>
        /// <param name="eDate">结束日期</param>
        /// <param name="filterSql">其它条件</param>
        /// <returns></returns>
        public DataTable GetAccountYSHZ(DateTime sDate, DateTime eDate, string filterSql)
        {
            // The summary and the detail query below take the same date range and filter, scoped
            // to the logged-in `Cpcode`.
            return client.GetAccountYSHZ(Cpcode, sDate, eDate, filterSql);
        }

        /// <summary>
        /// 代理应收统计明细
        /// </summary>
        /// <param name="sDate">开始日期</param>
        /// <param name="eDate">结束日期</param>
        /// <param name="filterSql">其它条件</param>
        /// <returns></returns>
        public DataTable GetAccountYSMX(DateTime sDate, DateTime eDate, string filterSql)
        {
            return client.GetAccountYSMX(Cpcode, sDate, eDate, filterSql);
        }

        /// <summary>
        /// Unlike the methods above, the two `WxApp_` calls pass the given `cpcode` rather than the
        /// logged-in `Cpcode`.
        /// </summary>
        public string WxApp_GetScanCode(string cpcode)
        {
            return client.WxApp_GetScanCode(cpcode);
        }

        public DataTable WxApp_GetDocumentMatch(string cpcode, string bgd_no)
        {
            return client.WxApp_GetDocumentMatch(cpcode, bgd_no);
        }

        /// <summary>
        /// 检查申报系统路径是否已配置且存在
        /// </summary>
        public bool CheckTssbPath()
        {
            // A blank `tssbPath` setting returns false without touching the disk. Otherwise the
            // result is whether the folder for `QylxEnum.基础版` exists.
            if (((string)GetConfiguration()["tssbPath"]).Trim() == "")
                return false;
            return Directory.Exists(GetTssbPath(QylxEnum.基础版));
        }
    }
}
