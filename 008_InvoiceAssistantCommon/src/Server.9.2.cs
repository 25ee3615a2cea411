/*
 * Loads, prints, replaces and deletes general tax declaration records. Each record is an hwck
 * header row with its hwck_sub detail rows and hwck_cj exception rows. SQL is built either by
 * string concatenation through EscapeSqlValue or by the ctb command-text builders, and is run with
 * db. Multi-statement writes sit between BeginTransaction and CommitTransaction, with a
 * RollbackTransaction attempt before the exception is rethrown. The remaining methods forward to
 * client or gsServer, many of them adding the instance's Cpcode so that remote CA status,
 * signature files and cookies are keyed by the current company code.
 */
using System;
using System.Data;
using System.IO;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// AccessToken, ChinaPortService and ChinaPortIsNewVersion are static, so every Server
        /// instance in the process shares one value of each. AccessToken starts as an empty string
        /// and ChinaPortService as null, so readers must handle the unset state.
        /// </summary>
        public static string AccessToken = "";

        /// <summary>
        /// 中国口岸接口服务
        /// </summary>
        public static Belsadex.Tssb.ChinaPortService ChinaPortService = null;

        /// <summary>
        /// 是否为2.0服务
        /// </summary>
        public static bool ChinaPortIsNewVersion = false;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
        /// O'Brien becomes O''Brien. A null value becomes an empty string rather than throwing.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 采集端
        /// <summary>
        /// 通用税收表头数据获取
        /// </summary>
        /// <param name="hwck_ID"></param>
        /// <returns></returns>
        public HwckTssb GetTssb_sc(string hwck_ID)
        {
            // When the query finds no rows, this returns a new HwckTssb with no fields filled; a
            // missing ID does not raise an exception.
            HwckTssb result = new HwckTssb();
            // Returns one row per hwck_sub detail, each repeating the header's hwck columns. The
            // inner joins drop any detail whose cmcode has no cmcode entry with an st_date to
            // end_date range that contains the header's lj_date. The condition goes through
            // BuilderFilter with the table name hwck, and rows are returned in ascending
            // hwck_sub.ID order.
            DataTable dtTable = db.ExecuteDataTable(CommandType.Text, "select hwck.*,cmcode.name as cmname,cmcode.unit as cmunit,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck_sub.cmcode,hwck_sub.qnt,hwck_sub.yb_amt,hwck_sub.sb_flag as sub_sb_flag,hwck_sub.ywlxcode,hwck_sub.ywlx from ((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join cmcode on cmcode.code=hwck_sub.cmcode) " + this.BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
            // If every detail is dropped by the joins, the record reads as not found, and its
            // hwck_cj rows are not loaded either, because that query sits inside this branch.
            if (dtTable.Rows.Count > 0)
            {
                #region 获取表头数据
                // The header is taken from the first row because every joined row carries the same
                // hwck values. The (string) casts and the Convert calls throw InvalidCastException
                // if any of these columns holds DBNull.
                result.hwck_ID = (string)dtTable.Rows[0]["hwck_ID"];
                result.bsm = (string)dtTable.Rows[0]["bsm"];
                result.lj_date = Convert.ToDateTime(dtTable.Rows[0]["lj_date"]);
                result.hgdjc_no = (string)dtTable.Rows[0]["hgdjc_no"];
                result.inv_no = (string)dtTable.Rows[0]["inv_no"];
                result.note = (string)dtTable.Rows[0]["note"];
                result.sb_ym = (string)dtTable.Rows[0]["sb_ym"];
                result.jxs_date = Convert.ToDateTime(dtTable.Rows[0]["jxs_date"]);
                result.ss_year = (string)dtTable.Rows[0]["ss_year"];
                result.dzbq_flag = (string)dtTable.Rows[0]["dzbq_flag"];
                result.bicode = (string)dtTable.Rows[0]["bicode"];
                result.yb_hl = Convert.ToDouble(dtTable.Rows[0]["yb_hl"]);
                result.usd_hl = Convert.ToDouble(dtTable.Rows[0]["usd_hl"]);
                #endregion

                #region 获取表体数据
                // Builds one TssbData per joined row, so TssbList keeps the ORDER BY sequence.
                // cmname and cmunit come from the aliased columns cmcode.name and cmcode.unit.
                TssbData tssb;
                foreach (DataRow row in dtTable.Rows)
                {
                    tssb = new TssbData();
                    tssb.bgd_no = (string)row["bgd_no"];
                    tssb.hxd_no = (string)row["hxd_no"];
                    tssb.dlzm_no = (string)row["dlzm_no"];
                    tssb.cmcode = (string)row["cmcode"];
                    tssb.cmname = (string)row["cmname"];
                    tssb.cmunit = (string)row["cmunit"];
                    tssb.qnt = Convert.ToDouble(row["qnt"]);
                    // amt is filled from yb_amt. sb_flag, just below, is unboxed with (int), so
                    // the column must come back as a 32-bit integer; a short, long or decimal
                    // value throws InvalidCastException.
                    tssb.amt = Convert.ToDouble(row["yb_amt"]);
                    //申报标识
                    tssb.sb_flag = (int)row["sub_sb_flag"];
                    //业务类型
                    tssb.ywlxcode = (string)row["ywlxcode"];
                    // ywlxname is read from the ywlx column, the same column SaveTssb_sc writes it
                    // back to.
                    tssb.ywlxname = (string)row["ywlx"];
                    result.TssbList.Add(tssb);
                }
                #endregion

                #region 获取异常申报数据
                // Reads the exception rows with a separate query ordered by hwck_cj.ID. This query
                // is not limited by the cmcode date range.
                dtTable = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + this.BuilderFilter("hwck", "hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + "  order by hwck_cj.ID", "hwck_cj");
                TssbData tssbCJ;
                foreach (DataRow row in dtTable.Rows)
                {
                    // Exception rows reuse TssbData, but only ysb_ym and ysb_no are filled; all
                    // other fields keep their defaults.
                    tssbCJ = new TssbData();
                    tssbCJ.ysb_ym = (string)row["ysb_ym"];
                    tssbCJ.ysb_no = (string)row["ysb_no"];
                    result.TssbCjList.Add(tssbCJ);
                }
                #endregion
            }
            return result;
        }

        /// <summary>
        /// 通用税收表头数据打印
        /// </summary>
        /// <param name="hwck_ID"></param>
        /// <returns></returns>
        public DataSet GetTssb_sc_cd(string hwck_ID)
        {
            // Builds a DataSet for printing with the details first and the exception rows second,
            // so consumers that index Tables[0] and Tables[1] depend on this order.
            DataSet result = new DataSet();
            // Unlike GetTssb_sc, this query keeps only details with hwck_sub.sb_flag=1. It also
            // inner-joins bicode and returns bicode.shortname under the column name bicode, so a
            // header whose bicode has no bicode entry yields no detail rows.
            DataTable dtTable = db.ExecuteDataTable(CommandType.Text, "select hwck.bsm,hwck_sub.bgd_no,hwck_sub.hxd_no,hwck_sub.dlzm_no,hwck.lj_date,hwck_sub.cmcode,cmcode.name as cmname,cmcode.unit as cmunit,cmcode.zssl_set,cmcode.tsl,hwck_sub.qnt,hwck_sub.yb_amt,bicode.shortname as bicode,hwck.sb_ym,hwck.jxs_date,hwck.ss_year,hwck.hgdjc_no,hwck.inv_no,hwck.dzbq_flag,hwck.yb_hl,hwck.usd_hl,hwck.note,hwck_sub.ywlxcode,hwck_sub.ywlx from (((hwck inner join hwck_sub on hwck.hwck_ID=hwck_sub.hwck_ID) inner join bicode on hwck.bicode=bicode.code) inner join cmcode on cmcode.code=hwck_sub.cmcode) " + this.BuilderFilter("hwck", "hwck.lj_date>=cmcode.st_date and hwck.lj_date<=cmcode.end_date and hwck_sub.sb_flag=1 and hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_sub.ID", "hwck");
            result.Tables.Add(dtTable);

            // This is the same exception-row query as in GetTssb_sc. It runs even when the first
            // table is empty, so a record with no flagged details still returns its exception
            // rows.
            dtTable = db.ExecuteDataTable(CommandType.Text, "select hwck.*,hwck_cj.ysb_ym,hwck_cj.ysb_no from hwck inner join hwck_cj on hwck.hwck_ID=hwck_cj.hwck_ID " + this.BuilderFilter("hwck", "hwck.hwck_ID='" + EscapeSqlValue(hwck_ID) + "'") + " order by hwck_cj.ID", "hwck_cj");
            result.Tables.Add(dtTable);

            return result;
        }

        /// <summary>
        /// 保存通用税收表头数据
        /// </summary>
        /// <param name="value"></param>
        public void SaveTssb_sc(HwckTssb value)
        {
            // Replaces the whole record. The header, detail and exception rows for value.hwck_ID
            // are deleted and then re-inserted, so anything not carried in value is lost, and a
            // new ID is simply inserted.
            try
            {
                this.db.BeginTransaction();
                // The deletes run before any insert so that re-saving an existing hwck_ID does not
                // duplicate rows; all three tables are keyed by the same hwck_ID.
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { value.hwck_ID }));
                // cpcode comes from this instance's Cpcode, not from value. hwck.sb_flag is not in
                // the column list, so a flag set earlier by SaveTssbFlag_sc is not written by this
                // insert.
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("hwck", new string[] { "hwck_ID", 
                                                                                                                  "cpcode", 
                                                                                                                  "bsm", 
                                                                                                                  "sb_ym",
                                                                                                                  "lj_date",
                                                                                                                  "jxs_date",
                                                                                                                  "ss_year",
                                                                                                                  "hgdjc_no",
                                                                                                                  "inv_no",
                                                                                                                  "dzbq_flag",
                                                                                                                  "bicode",
                                                                                                                  "yb_hl",
                                                                                                                  "usd_hl",
                                                                                                                  "note"
                }, new object[] { value.hwck_ID,
                                          this.Cpcode,
                                          value.bsm,
                                          value.sb_ym,
                                          value.lj_date,
                                          value.jxs_date,
                                          value.ss_year,
                                          value.hgdjc_no,
                                          value.inv_no,
                                          value.dzbq_flag,
                                          value.bicode,
                                          value.yb_hl,
                                          value.usd_hl,
                                          value.note
                }));

                // Each detail is written under the header's hwck_ID, with amt stored as yb_amt and
                // ywlxname as ywlx, which are the column names GetTssb_sc reads back.
                for (int i = 0; i < value.TssbList.Count - 1; i++)
                {
                    TssbData row = value.TssbList[i];
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("hwck_sub", new string[] { "hwck_ID", 
                                                                                                                 "bgd_no", 
                                                                                                                 "hxd_no",
                                                                                                                 "dlzm_no",
                                                                                                                 "cmcode",
                                                                                                                 "qnt",
                                                                                                                 "yb_amt",
                                                                                                                 "sb_flag",
                                                                                                                 "ywlxcode",
                                                                                                                 "ywlx"
                    }, new object[] { value.hwck_ID,
                                            row.bgd_no,
                                            row.hxd_no,
                                            row.dlzm_no,
                                            row.cmcode,
                                            row.qnt,
                                            row.amt,
                                            row.sb_flag,
                                            row.ywlxcode,
                                            row.ywlxname
                    }));
                }

                // Inserts the exception rows in list order, storing only ysb_ym and ysb_no
                // alongside the shared hwck_ID.
                for (int i = 0; i < value.TssbCjList.Count; i++)
                {
                    TssbData row = value.TssbCjList[i];
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("hwck_cj", new string[] { "hwck_ID", 
                                                                                                                "ysb_ym", 
                                                                                                                "ysb_no"
                    }, new object[] { value.hwck_ID,
                                            row.ysb_ym,
                                            row.ysb_no
                    }));
                }
                // Reached only after every delete and insert has returned; any exception before
                // this point goes to the catch below.
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                // The rollback is wrapped so that an exception from RollbackTransaction itself is
                // swallowed and the original exception is the one rethrown.
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }

                throw ex;
            }
        }

        /// <summary>
        /// 保存通用税收表头数据
        /// </summary>
        /// <param name="row"></param>
        public void SaveTssb_sc(DataRow row)
        {
            // Updates only the listed header columns of the hwck row matched by hwck_ID. It uses
            // no transaction and does not touch hwck_sub or hwck_cj.
            try
            {
                // Writes Cpcode into the caller's DataRow, so the row is changed even if the
                // update that follows throws.
                row["cpcode"] = this.Cpcode;
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateUpdateCommandText("hwck", row, new string[] { "hwck_ID" },
                            new string[] { 
                                            "sb_ym",
                                            "jxs_date",
                                            "ss_year",
                                            "dzbq_flag",
                                            "inv_no",
                                            "yb_hl",
                                            "usd_hl",
                                            "note"
                         }, true));
            }
            catch (Exception ex)
            {
                // The catch only rethrows, so callers receive the same exception object.
                throw ex;
            }
        }

        /// <summary>
        /// 删除通用税收表头数据
        /// </summary>
        /// <param name="hwck_ID"></param>
        public void DelTssb_sc(string hwck_ID)
        {
            // Deletes the header, detail and exception rows for one ID between a single
            // BeginTransaction and CommitTransaction pair.
            try
            {
                this.db.BeginTransaction();
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID }));
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }

                throw ex;
            }
        }

        /// <summary>
        /// 删除通用税收表头数据
        /// </summary>
        /// <param name="hwck_ID"></param>
        public void DelTssb_sc(string[] hwck_ID)
        {
            // All IDs share one BeginTransaction and CommitTransaction pair, so a failure on any
            // ID leads to one RollbackTransaction for the whole batch. An empty array begins and
            // commits without executing any command.
            try
            {
                this.db.BeginTransaction();
                // For each ID, runs the same three deletes as the single-ID overload, in header,
                // detail, exception order.
                for (int i = 0; i < hwck_ID.Length; i++)
                {
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_sub", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                    this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("hwck_cj", new string[] { "hwck_ID" }, new object[] { hwck_ID[i] }));
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                try
                {
                    this.db.RollbackTransaction();
                }
                catch { }
                throw ex;
            }
        }

        /// <summary>
        /// 保存申报标识
        /// </summary>
        /// <param name="table"></param>
        public void SaveTssbFlag_sc(DataTable table)
        {
            // Sets hwck.sb_flag=1 for each row's hwck_ID within one transaction. The table needs
            // an hwck_ID column holding strings; a DBNull or non-string value throws at the cast
            // and leads to RollbackTransaction.
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // The ID is passed through EscapeSqlValue before it is concatenated into the
                    // UPDATE. The flag set here is hwck.sb_flag, not the hwck_sub.sb_flag that
                    // GetTssb_sc_cd filters on.
                    this.db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=1 where hwck_ID='" + EscapeSqlValue((string)row["hwck_ID"]) + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                this.db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// 删除申报标识
        /// </summary>
        /// <param name="table"></param>
        public void DelTssbFlag_sc(DataTable table)
        {
            // Mirrors SaveTssbFlag_sc, clearing hwck.sb_flag to 0 for each row's hwck_ID with the
            // same transaction and cast rules.
            try
            {
                this.db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    this.db.ExecuteCommand(CommandType.Text, "update hwck set sb_flag=0 where hwck_ID='" + EscapeSqlValue((string)row["hwck_ID"]) + "'");
                }
                this.db.CommitTransaction();
            }
            catch (Exception ex)
            {
                this.db.RollbackTransaction();
                throw ex;
            }
        }

        /// <summary>
        /// 获取专用发票CA数据
        /// </summary>
        /// <param name="filterSql">过滤条件</param>
        /// <returns></returns>
        public DataTable GetAllZyfpCA(string filterSql)
        {
            // This and the following CA wrappers pass this instance's Cpcode as the first
            // argument, so callers supply only the filter or key values. filterSql is forwarded
            // unchanged.
            return client.GetAllZyfpCA(this.Cpcode, filterSql);
        }

        /// <summary>
        /// 保存专用发票CA状态
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="type"></param>
        /// <param name="isSigned"></param>
        public void SaveZyfpCAStatus(string zyfp_no, int type, bool isSigned)
        {
            client.SaveZyfpCAStatus(this.Cpcode, zyfp_no, type, isSigned);
        }

        /// <summary>
        /// 删除专用发票CA数据
        /// </summary>
        /// <param name="zyfp_no"></param>
        /// <param name="type"></param>
        public void DelZyfpCA(string zyfp_no, int type)
        {
            client.DelZyfpCA(this.Cpcode, zyfp_no, type);
        }

        /// <summary>
        /// 上传专用发票数据
        /// </summary>
        /// <param name="data"></param>
        public void SaveZyfpData(DataSet data)
        {
            // Unlike its neighbours, this adds no Cpcode; the DataSet is the only input to the
            // call.
            client.SaveZyfpData(data);
        }

        /// <summary>
        /// 获取报关单与发票匹配数据
        /// </summary>
        /// <param name="filterSql"></param>
        /// <returns></returns>
        public DataSet GetAllDocumentMatch(string filterSql)
        {
            return client.GetAllDocumentMatch(this.Cpcode, filterSql);
        }
        #endregion

        /// <summary>
        /// 获取申报CA数据
        /// </summary>
        /// <param name="filterSql"></param>
        public DataTable GetAllCA(string filterSql)
        {
            // Forwards filterSql unchanged, together with Cpcode.
            return client.GetAllCA(this.Cpcode, filterSql);
        }
        /// <summary>
        /// 保存主表CA状态
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="isSigned"></param>
        public void SaveZssbCA(string sb_ym, string sb_pc, bool isSigned)
        {
            client.SaveZssbCA(this.Cpcode, sb_ym, sb_pc, isSigned);
        }

        /// <summary>
        /// 删除主表CA状态
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        public void DelZssbCA(string sb_ym, string sb_pc)
        {
            client.DelZssbCA(this.Cpcode, sb_ym, sb_pc);
        }

        /// <summary>
        /// 上传申报CA签名文件
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="path"></param>
        /// <param name="isSigned"></param>
        public void SaveCA(string sb_ym, string sb_pc, string path, bool isSigned)
        {
            // Uploads the file before recording the signed status. If the upload throws, for
            // example because the file does not exist, client.SaveCA is never called.
            this.UploadCAFile(this.Cpcode, sb_ym, sb_pc, path);
            client.SaveCA(this.Cpcode, sb_ym, sb_pc, isSigned);
        }

        /// <summary>
        /// 删除申报CA签名文件
        /// </summary>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        public void DelCA(string sb_ym, string sb_pc)
        {
            // Makes only the remote client.DelCA call; this method performs no file operation.
            client.DelCA(this.Cpcode, sb_ym, sb_pc);
        }

        /// <summary>
        /// 上传CA签名文件
        /// </summary>
        /// <param name="cpcode"></param>
        /// <param name="sb_ym"></param>
        /// <param name="sb_pc"></param>
        /// <param name="path"></param>
        public void UploadCAFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            // Precondition: sb_ym must have at least four characters, because its first four form
            // the remote year directory. A shorter value throws ArgumentOutOfRangeException, but
            // only after the file-existence check has passed.
            string remoteDir = "";
            // The remote file name joins the three keys with no separator. For example, cpcode
            // "C1", sb_ym "123456" and sb_pc "2" give C11234562.ZIP in the remote directory
            // casb\C1\1234.
            string targetFile = cpcode + sb_ym + sb_pc + ".ZIP";
            if (!File.Exists(path))
            {
                throw new Exception("指定申报文件不存在！");
            }
            remoteDir = @"casb\" + cpcode + @"\" + sb_ym.Substring(0, 4);
            // FileMode.Open with no access argument opens the file for both reading and writing,
            // so a read-only file, or one another process holds open for writing, fails to open.
            FileStream fileStream = new FileStream(path, FileMode.Open);
            this.client.UploadCAFile(targetFile, remoteDir, fileStream);
            fileStream.Close();
        }

        /// <summary>
        /// 下载CA签名文件
        /// </summary>
        /// <param name="cpcode">企业海关编码</param>
        /// <param name="sb_ym">申报年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">文件存储路径（目录）</param>
        public void DownloadCAFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            // Writes the remote file into the local directory given by path, under the same joined
            // name, creating the directory if needed.
            try
            {
                // Adds a trailing backslash so the file name can be appended directly. A null path
                // throws here and is replaced by the generic error below.
                if (!path.EndsWith(@"\"))
                {
                    path += @"\";
                }
                string remoteDir = "";
                string targetFile = cpcode + sb_ym + sb_pc + ".ZIP";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                // Unlike UploadCAFile, this directory ends in a backslash and is joined with the
                // file name into one remote path, for example casb\C1\1234\C11234562.ZIP.
                remoteDir = @"casb\" + cpcode + @"\" + sb_ym.Substring(0, 4) + @"\";
                FileStream fileStream = null;
                Stream stream = this.client.DownloadCAFile(remoteDir + targetFile);

                if (!stream.CanRead)
                {
                    throw new Exception("数据流读取失败！");
                }
                // FileMode.Create overwrites any existing local file of that name, and
                // FileShare.None blocks other handles while it is being written.
                using (fileStream = new FileStream(path + targetFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] buffer = new byte[4096];
                    int n = 0;
                    // Copies in 4096-byte chunks until Read returns 0, writing only the n bytes
                    // actually read each time.
                    while ((n = stream.Read(buffer, 0, 4096)) > 0)
                    {
                        fileStream.Write(buffer, 0, n);
                    }
                    fileStream.Close();
                    stream.Close();
                }
            }
            catch
            {
                // Every failure, whether a too-short sb_ym, a directory error, an unreadable
                // stream or a write error, ends here and is replaced by one generic exception, so
                // the original cause is not passed on.
                throw new Exception("签名文件下载失败，请确保是否存在！");
            }
        }

        /// <summary>
        /// 获取当前的Cookie信息
        /// </summary>
        /// <returns></returns>
        public string GetCACookieHeader()
        {
            // This method and SaveCACookieHeader both key the cookie header by this instance's
            // Cpcode.
            return this.client.GetCACookieHeader(this.Cpcode);
        }

        /// <summary>
        ///保存COOKIE
        /// </summary>
        /// <returns></returns>
        public void SaveCACookieHeader(string cookieHeader)
        {
            this.client.SaveCACookieHeader(this.Cpcode, cookieHeader);
        }

        #region 业务员信息
        /// <summary>
        /// 根据条件查询业务员信息
        /// </summary>
        /// <param name="filterSql"></param>
        /// <returns></returns>
        public DataTable GetAllSalesMan(string cpcode, string filterSql)
        {
            // The salesman calls go to gsServer instead of client. This one takes cpcode from its
            // argument rather than from this instance.
            return this.gsServer.GetAllSalesMan(cpcode, filterSql);
        }

        /// <summary>
        /// 保存业务员信息
        /// </summary>
        /// <param name="table"></param>
        public void SaveSalesMan(DataTable table)
        {
            this.gsServer.SaveSalesMan(table);
        }

        /// <summary>
        /// 删除业务员信息
        /// </summary>
        /// <param name="uuid"></param>
        public void DelSalesMan(string uuid)
        {
            this.gsServer.DelSalesMan(uuid);
        }
        #endregion

        /// <summary>
        /// 获取Aisino Token
        /// </summary>
        /// <param name="nsrsbh"></param>
        /// <returns></returns>
        public string GetAisinoAccessToken(string nsrsbh)
        {
            // Requests the token by the nsrsbh argument alone, without Cpcode. The static
            // AccessToken field is not set here.
            return this.client.GetAisinoAccessToken(nsrsbh);
        }

        /// <summary>
        /// 上传云审单证文档
        /// </summary>
        /// <param name="document">单证信息</param>
        public void UploadCloudDocument(CloudDocumentMessage document)
        {
            // Unpacks the message into separate arguments. cpcode is taken from document, not from
            // this instance.
            this.client.UploadCloudDocument(document.Bsm,
                document.ContractNo,
                document.Cpcode,
                document.DocumentDate,
                document.DocumentID,
                document.DocumentName,
                document.DocumentType,
                document.FileName,
                document.FileSize,
                document.Nsrsbh,
                document.FileData);
        }

        /// <summary>
        /// 创建微信获取扫码信息指令
        /// </summary>
        /// <param name="cpcode">企业海关代码</param>
        /// <returns>微信码、过期时间和唯一码</returns>
        public string WxApp_GetScanCode(string cpcode)
        {
            // Uses the cpcode argument rather than this instance's Cpcode and returns the client's
            // string unchanged.
            return client.WxApp_GetScanCode(cpcode);
        }
    }
}
