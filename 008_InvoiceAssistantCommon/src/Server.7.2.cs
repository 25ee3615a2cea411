/*
 * Reads and writes ckfp, tssb and related records, and moves feedback files between a remote
 * client and the local database. Most write methods check IsCloudDataMode() first: in cloud mode
 * they hand the work to the client object, and otherwise they run SQL on the local db built by
 * ctb. Multi-row local writes run inside one transaction that is rolled back on failure. Feedback
 * data flows in three steps: DownloadFkxxFile stores the file, SaveFkxx(path) parses the known XML
 * files in a folder, and SaveFkxx(type, table) sends each table to the client. Cpcode is shared
 * state: it is stamped into rows and passed on every client call.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Security;
using JalteRel.Excel2003.ExcelExport;

namespace InvoiceAssistant.Common
{
    public partial class Server
    {
        /// <summary>
        /// 保存出库返单
        /// </summary>
        public void SaveCkfp(DataRow row)
        {
            try
            {
                // Cpcode is written into the row first because the cloud update uses cpcode as
                // part of its key. The local update does not use it as a key.
                row["cpcode"] = Cpcode;
                if (IsCloudDataMode())
                {
                    // In cloud mode the update is keyed on cpcode plus ckfp_ID and covers only the
                    // listed columns. The command text is encoded with EncodeCBCstr and
                    // Three_DES_Crypt_Key before client.ExecuteCommand sends it.
                    client.ExecuteCommand(EncodeCBCstr(sqlctb.CreateUpdateCommandText("ckfp", row, new string[] { "cpcode", "ckfp_ID" },
                       new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl", "inv_no", "yb_hl", "usd_hl", "note" }, true), Three_DES_Crypt_Key));
                }
                else
                {
                    // The local update is keyed on ckfp_ID alone and writes the same column set as
                    // the cloud path.
                    db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("ckfp", row, new string[] { "ckfp_ID" },
                       new string[] { "sb_ym", "jxs_date", "ss_year", "jhfpl", "inv_no", "yb_hl", "usd_hl", "note" }, true));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除出库返单
        /// </summary>
        public void DelCkfp(string ckfp_ID)
        {
            // Cloud mode hands the whole deletion to the client and returns before any local
            // transaction is opened.
            if (IsCloudDataMode())
            {
                client.DelCkfp(Cpcode, ckfp_ID);
                return;
            }

            try
            {
                // The ckfp header and its ckfp_sub rows are deleted in one transaction. If the
                // second delete fails, the first one is undone by the rollback in the catch block.
                db.BeginTransaction();
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" },
                    new object[] { ckfp_ID }));
                db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" },
                    new object[] { ckfp_ID }));
                db.CommitTransaction();
            }
            catch (Exception ex)
            {
                // Any exception thrown by the rollback itself is swallowed, so the caller receives
                // the exception from the delete.
                try { db.RollbackTransaction(); }
                catch { }
                throw ex;
            }
        }
        /// <summary>
        /// In cloud mode this overload makes one client call per ID, with no shared transaction, so
        /// an exception stops the loop at the failing ID. Locally, all IDs share one transaction:
        /// either every listed header and its sub rows are deleted, or none are.
        /// </summary>
        public void DelCkfp(string[] ckfp_ID)
        {
            if (IsCloudDataMode())
            {
                for (int i = 0; i < ckfp_ID.Length; i++)
                {
                    client.DelCkfp(Cpcode, ckfp_ID[i]);
                }

                return;
            }

            try
            {
                // An empty array opens and commits a transaction that does nothing.
                db.BeginTransaction();
                for (int i = 0; i < ckfp_ID.Length; i++)
                {
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp", new string[] { "ckfp_ID" },
                        new object[] { ckfp_ID[i] }));
                    db.ExecuteCommand(CommandType.Text, ctb.CreateDeleteCommandText("ckfp_sub", new string[] { "ckfp_ID" },
                        new object[] { ckfp_ID[i] }));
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

        /// <summary>
        /// 保存出库返单申报标志
        /// </summary>
        /// <param name="table"></param>
        public void SaveCkfpFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.SaveCkfpFlag(table);
                return;
            }

            try
            {
                // Every row's ckfp_ID gets sb_flag=1 inside a single transaction. The (string)
                // cast throws InvalidCastException if ckfp_ID is DBNull, and that exception
                // triggers the rollback.
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    // QuoteSqlText doubles apostrophes so the ID can sit inside the quoted
                    // literal. For example, O'K becomes 'O''K'.
                    db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=1 where ckfp_ID='" + QuoteSqlText((string)row["ckfp_ID"]) + "'");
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
        /// 删除出库返单申报标志
        /// </summary>
        /// <param name="table"></param>
        public void DelCkfpFlag(DataTable table)
        {
            if (IsCloudDataMode())
            {
                client.DelCkfpFlag(table);
                return;
            }

            try
            {
                // Mirrors SaveCkfpFlag, setting sb_flag back to 0 for each row in one transaction.
                db.BeginTransaction();
                foreach (DataRow row in table.Rows)
                {
                    db.ExecuteCommand(CommandType.Text, "update ckfp set sb_flag=0 where ckfp_ID='" + QuoteSqlText((string)row["ckfp_ID"]) + "'");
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
        /// 下载保税系统反馈文件
        /// </summary>
        /// <returns></returns>
        public void DownloadFkxxFile(string path)
        {
            try
            {


                // A trailing backslash is added so that path + fileName names a file inside the
                // folder. For example, C:\fb becomes C:\fb\.
                if (!path.EndsWith("\\")) path += "\\";
                //需下载的文件名称
                string type = "";
                // The file name is built from Cpcode. For example, a Cpcode of A1 gives A1FK.XML
                // locally and fkxx\A1FK.XML as the remote name.
                string fileName = Cpcode + "FK.XML";
                string downloadFile;

                //如果客户目录不存在则创建
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

                //回执类型目录
                type = @"fkxx\";

                downloadFile = type + fileName;
                // The remote name is relative: the fkxx folder plus the company file name.
                System.IO.Stream stream = client.DownloadFile(downloadFile);
                if (stream.CanRead == false)
                    throw new Exception("数据流读取失败！");
                // FileMode.Create overwrites any local file with the same name. FileShare.None
                // blocks other readers while the copy runs.
                using (System.IO.FileStream outputStream = new System.IO.FileStream(path + fileName, System.IO.FileMode.Create,
                    System.IO.FileAccess.Write, System.IO.FileShare.None))
                {
                    int bytesRead = 0;
                    // 0x1000 is 4096, the same count passed to Read. The stream is copied in 4 KB
                    // chunks until Read returns 0.
                    byte[] buffer = new byte[0x1000];
                    while ((bytesRead = stream.Read(buffer, 0, 4096)) > 0)
                    {
                        outputStream.Write(buffer, 0, bytesRead);
                    }

                    outputStream.Close();
                    stream.Close();
                }
            }
            catch
            {
                // Every failure is replaced by this one message and the original exception is
                // discarded. That includes directory creation, a non-readable stream or a write
                // error.
                throw new Exception("反馈文件下载失败，请确保文件是否存在！");
            }
        }

        /// <summary>
        /// 删除保税系统反馈文件
        /// </summary>
        /// <returns></returns>
        public void DelFkxxFile()
        {
            // Hands deletion of the company's feedback file to the client, scoped by Cpcode.
            client.DelFkxxFile(Cpcode);
        }

        /// <summary>
        /// 保存保税系统反馈信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public void SaveFkxx(string type, DataTable table)
        {
            // The type tag tells the client which kind of feedback table it is receiving, for
            // example tshzb or dzdz_fpxx.
            client.SaveFkxx(Cpcode, type, table);
        }

        /// <summary>
        /// 将保税系统反馈文件解析到本地数据库中
        /// </summary>
        /// <param name="path"></param>
        public void SaveFkxx(string path)
        {
            if (!path.EndsWith("\\")) path += "\\";

            // The known file names are checked in a fixed order, and missing files are skipped. An
            // exception from one file stops processing of the files after it.
            DataSet dataSet;
            DataTable table;
            //退税核注表
            if (System.IO.File.Exists(path + "CKTS_tshzbxx_0001.xml"))
            {
                // The XML is loaded with DTDs ignored. The named grid table is copied out of the
                // DataSet and sent. The file is deleted only after SaveFkxx returns, so a failed
                // send leaves the file on disk. If the XML has no element of that name, the
                // indexer returns null and Copy throws.
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_tshzbxx_0001.xml");
                table = dataSet.Tables["cktsFkTshzbGridlb"].Copy();
                SaveFkxx("tshzb", table);
                System.IO.File.Delete(path + "CKTS_tshzbxx_0001.xml");
            }

            //退税明细表
            if (System.IO.File.Exists(path + "CKTS_tsmxbxx_0001.xml"))
            {
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_tsmxbxx_0001.xml");
                table = dataSet.Tables["cktsFkTsmxbGridlb"].Copy();
                SaveFkxx("tsmxb", table);
                System.IO.File.Delete(path + "CKTS_tsmxbxx_0001.xml");
            }

            //报关单统计表
            if (System.IO.File.Exists(path + "CKTS_bgdxx_0001.xml"))
            {
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_bgdxx_0001.xml");
                table = dataSet.Tables["cktsFkBgdGridlb"].Copy();
                SaveFkxx("bgd", table);
                System.IO.File.Delete(path + "CKTS_bgdxx_0001.xml");
            }

            //报关单统计表
            if (System.IO.File.Exists(path + "CKTS_bgdtzxx_0001.xml"))
            {
                // Same pattern as the blocks above, for the bgdtz table.
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_bgdtzxx_0001.xml");
                table = dataSet.Tables["cktsFkBgdTzGridlb"].Copy();
                SaveFkxx("bgdtz", table);
                System.IO.File.Delete(path + "CKTS_bgdtzxx_0001.xml");
            }

            //底联证明表
            if (System.IO.File.Exists(path + "CKTS_dlzmxx_0001.xml"))
            {
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_dlzmxx_0001.xml");
                table = dataSet.Tables["cktsFkDlzmGridlb"].Copy();
                SaveFkxx("dlzm", table);
                System.IO.File.Delete(path + "CKTS_dlzmxx_0001.xml");
            }

            //转移方票标
            if (System.IO.File.Exists(path + "CKTS_zyfpxx_0001.xml"))
            {
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_zyfpxx_0001.xml");
                table = dataSet.Tables["cktsFkZyfpGridlb"].Copy();
                SaveFkxx("zyfp", table);
                System.IO.File.Delete(path + "CKTS_zyfpxx_0001.xml");
            }

            //电子底账
            if (System.IO.File.Exists(path + "CKTS_dzdzxx_0001.xml"))
            {
                // This file holds two grids, which are sent as dzdz_fpxx and dzdz_hwxx. The file
                // is removed only after both sends succeed.
                dataSet = new DataSet();
                ReadXmlWithoutDtd(dataSet, path + "CKTS_dzdzxx_0001.xml");
                table = dataSet.Tables["cktsFkFpxxGridlb"].Copy();
                SaveFkxx("dzdz_fpxx", table);
                table = dataSet.Tables["cktsFkHwxxGridlb"].Copy();
                SaveFkxx("dzdz_hwxx", table);
                System.IO.File.Delete(path + "CKTS_dzdzxx_0001.xml");
            }
        }

        /// <summary>
        /// DtdProcessing.Ignore makes the reader skip a DOCTYPE instead of rejecting it. A null
        /// XmlResolver stops the reader from fetching external entities or schemas while
        /// DataSet.ReadXml infers the tables.
        /// </summary>
        private static void ReadXmlWithoutDtd(DataSet dataSet, string fileName)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(fileName, settings))
            {
                dataSet.ReadXml(reader);
            }
        }

        private static string QuoteSqlText(string value)
        {
            // Doubles single quotes so the value can be placed between apostrophes. Null is passed
            // through, and when concatenated it produces the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取所有报单信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllBdDzxx()
        {
            // Builds three tables of rows that still need electronic-document checks. Each row
            // must have sb_flag=0, an lj_date on or after a fixed lower bound, and a null or zero
            // bgdxx_flag, where null is treated as 0 via iif/isnull. It must also have a bd_date
            // that is null or earlier than today. The filters use Access syntax: #…# date
            // literals, iif and isnull.
            DataSet ds = new DataSet();
            // Today is formatted as yyyy-MM-dd and compared with strict less-than. A row whose
            // bd_date is today is therefore left out until the next day.
            ds.Tables.Add(GetAllTssb_sc("hwck.sb_flag=0 and hwck.lj_date>=#2014-01-01# and iif(isnull(hwck.bgdxx_flag),0,hwck.bgdxx_flag)=0 and " +
                "(hwck.bd_date is null or hwck.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            // For tssb, a row qualifies if any one of bgdxx_flag, rzxx_flag or jhxx_flag is still
            // unset.
            ds.Tables.Add(GetAllTssb("tssb.sb_flag=0 and bgd.lj_date>=#2014-01-01# and (iif(isnull(tssb.bgdxx_flag),0,tssb.bgdxx_flag)=0 or iif(isnull(tssb.rzxx_flag),0,tssb.rzxx_flag)=0 or iif(isnull(tssb.jhxx_flag),0,tssb.jhxx_flag)=0) and " +
               "(tssb.bd_date is null or tssb.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            ds.Tables.Add(GetAllCkfp("ckfp.sb_flag=0 and ckfp.lj_date>=#2014-01-01# and iif(isnull(ckfp.bgdxx_flag),0,ckfp.bgdxx_flag)=0 and " +
                "(ckfp.bd_date is null or ckfp.bd_date<#" + DateTime.Now.ToString("yyyy-MM-dd") + "#)"));
            return ds;
        }

        /// <summary>
        /// 获取单证信息
        /// </summary>
        /// <returns></returns>
        public int BdDzxx(string dzxx_type, string dzxx_no)
        {
            // Passes Cpcode, the document type and the number to the client, and returns the
            // client's integer result unchanged.
            return client.BdDzxx(Cpcode, dzxx_type, dzxx_no);
        }

        //保存退税申报电子信息标志
        public void SaveTssbDzxx(DataRow row)
        {
            try
            {
                // Local database only. The update is keyed on cpcode plus bsm and writes the three
                // flags and bd_date.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("tssb", row, new string[] { "cpcode", "bsm" },
                    new string[] { "bgdxx_flag", "rzxx_flag", "jhxx_flag", "bd_date" }, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //保存退税申报电子信息标志
        public void SaveTssbDzxx_sc(DataRow row)
        {
            try
            {
                // Writes to hwck keyed on hwck_ID alone. cpcode is stamped into the row but is not
                // used as a key.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("hwck", row, new string[] { "hwck_ID" },
                    new string[] { "bgdxx_flag", "bd_date" }, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //保存出口返单电子信息标志
        public void SaveCkfpDzxx(DataRow row)
        {
            try
            {
                // Writes the ckfp bgdxx_flag and bd_date keyed on ckfp_ID alone.
                row["cpcode"] = Cpcode;
                db.ExecuteCommand(CommandType.Text, ctb.CreateUpdateCommandText("ckfp", row, new string[] { "ckfp_ID" },
                    new string[] { "bgdxx_flag", "bd_date" }, true));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取报单数据
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllTssb(string FilterSql)
        {
            DataTable data;
            // Joins tssb to its bgd rows and to bicode to get the bank name. FilterSql is passed
            // to BuilderFilter together with the table name. Grouping by every selected column
            // works like DISTINCT: bgd rows under one bsm that share hxd_no, lj_date and bank name
            // collapse into one row.
            data = db.ExecuteDataTable(CommandType.Text, "select tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.lj_date,sb_ym," +
                "sb_pc,ldlp_no,tssb.hgdjc_no,tssb.inv_no,dlzm_no,yqshzm_no,bicode.name as biname,tssb.yb_hl,tssb.usd_hl," +
                "[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag,tssb.jhxx_flag,tssb.bd_date,tssb.op_date from ((tssb inner join bgd on " +
                "tssb.cpcode=bgd.cpcode and tssb.bsm=bgd.bsm) inner join bicode on bgd.bicode=bicode.code) " + BuilderFilter("tssb", FilterSql) +
                " group by tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.lj_date,sb_ym,sb_pc,ldlp_no,tssb.hgdjc_no,tssb.inv_no,dlzm_no," +
                "yqshzm_no,bicode.name,tssb.yb_hl,tssb.usd_hl,[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag," +
                "tssb.jhxx_flag,tssb.bd_date,tssb.op_date order by sb_ym,sb_pc,ldlp_no,tssb.op_date", "tssb");
            return data;
        }

        /// <summary>
        /// 获取退税申报对象
        /// </summary>
        /// <returns></returns>
        public WMTssb GetTssb(string bsm)
        {
            // Only the first query decides whether the object is filled. It inner-joins tssb_jh,
            // bgd and cmcode, and keeps only rows whose bgd.lj_date falls within the cmcode row's
            // st_date..end_date. If no plan line matches, the method returns an empty WMTssb even
            // when the tssb row exists, and the other two queries never run.
            WMTssb tssb = new WMTssb();
            //表头
            DataTable table = db.ExecuteDataTable(CommandType.Text, "select tssb.*,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_jh.bgd_no,tssb_jh.cmcode," +
                "tssb_jh.sz,tssb_jh.zyfp_no,tssb_jh.fp_flag,tssb_jh.qnt,tssb_jh.amt,tssb_jh.se,tssb_jh.note as jh_note from (((tssb inner join tssb_jh on " +
                "tssb.cpcode=tssb_jh.cpcode and tssb.bsm=tssb_jh.bsm) inner join bgd on bgd.cpcode=tssb_jh.cpcode and " +
                "bgd.bsm=tssb_jh.bsm and bgd.bgd_no=tssb_jh.bgd_no) inner join cmcode on cmcode.code=tssb_jh.cmcode) " +
                BuilderFilter("tssb", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='" + QuoteSqlText(bsm) + "'") + " order by tssb_jh.ID", "tssb");

            if (table.Rows.Count > 0)
            {
                // Header fields are read from row 0 because every row repeats the tssb.* columns.
                // Only jxs_date is checked for DBNull, so every column read here by direct cast
                // must be non-null.
                tssb.bsm = (string)table.Rows[0]["bsm"];
                tssb.dlzm_no = (string)table.Rows[0]["dlzm_no"];
                tssb.hgdjc_no = (string)table.Rows[0]["hgdjc_no"];
                tssb.inv_no = (string)table.Rows[0]["inv_no"];
                tssb.ldlp_no = (string)table.Rows[0]["ldlp_no"];
                if (table.Rows[0]["jxs_date"] != DBNull.Value) tssb.jxs_date = Convert.ToDateTime(table.Rows[0]["jxs_date"]);
                tssb.note = (string)table.Rows[0]["note"];
                tssb.sb_pc = (string)table.Rows[0]["sb_pc"];
                tssb.sb_ym = (string)table.Rows[0]["sb_ym"];
                tssb.yqshzm_no = (string)table.Rows[0]["yqshzm_no"];
                tssb.yb_hl = Convert.ToDouble(table.Rows[0]["yb_hl"]);
                tssb.usd_hl = Convert.ToDouble(table.Rows[0]["usd_hl"]);

                //退税计划单信息
                foreach (DataRow row in table.Rows)
                {
                    TssbData data = new TssbData();
                    data.bgd_no = (string)row["bgd_no"];
                    data.cmcode = (string)row["cmcode"];
                    data.cmname = (string)row["cmname"];
                    data.cmunit = (string)row["cmunit"];
                    data.sz = (string)row["sz"];
                    data.zyfp_no = (string)row["zyfp_no"];
                    data.fp = (string)row["fp_flag"];
                    data.qnt = Convert.ToDouble(row["qnt"]);
                    data.amt = Convert.ToDouble(row["amt"]);
                    // tsl is looked up through GetCmtsl by cmcode, sz and the row's lj_date. zsl
                    // is se/amt passed to Round with 2. For example, se 170 and amt 1000 give
                    // 0.17. When amt is 0, zsl keeps its default.
                    data.se = Convert.ToDouble(row["se"]);
                    //退税率
                    data.tsl = GetCmtsl(data.cmcode, data.sz, Convert.ToDateTime(row["lj_date"]));
                    //征收率
                    if (data.amt != 0) data.zsl = Round((data.se / data.amt), 2);
                    data.note = (string)row["jh_note"];
                    tssb.TsjhList.Add(data);
                }

                //出库信息
                table = db.ExecuteDataTable(CommandType.Text, "select tssb.*,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_ck.bgd_no,tssb_ck.cmcode," +
                    "tssb_ck.qnt,bgd.yb_amt,tssb_ck.note as ck_note,tssb_ck.sb_flag as ck_sb_flag,tssb_ck.ywlxcode,tssb_ck.ywlx from (((tssb inner join tssb_ck on " +
                    "tssb.cpcode=tssb_ck.cpcode and tssb.bsm=tssb_ck.bsm) inner join bgd on bgd.cpcode=tssb_ck.cpcode and " +
                    "bgd.bsm=tssb_ck.bsm and bgd.bgd_no=tssb_ck.bgd_no) inner join cmcode on cmcode.code=tssb_ck.cmcode) " +
                    BuilderFilter("tssb", "bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='" + QuoteSqlText(bsm) + "'") + " order by bgd.bgd_no,tssb_ck.ID", "tssb");

                // Export lines from tssb_ck use the same cmcode date window. Here amt comes from
                // bgd.yb_amt rather than from tssb_ck. The ck_sb_flag cast to int requires that
                // column to come back as Int32.
                foreach (DataRow row in table.Rows)
                {
                    TssbData data = new TssbData();
                    data.bgd_no = (string)row["bgd_no"];
                    data.cmcode = (string)row["cmcode"];
                    data.cmname = (string)row["cmname"];
                    data.cmunit = (string)row["cmunit"];
                    data.qnt = Convert.ToDouble(row["qnt"]);
                    data.amt = Convert.ToDouble(row["yb_amt"]);
                    data.note = (string)row["ck_note"];
                    data.sb_flag = (int)row["ck_sb_flag"];
                    data.ywlxcode = (string)row["ywlxcode"];
                    data.ywlxname = (string)row["ywlx"];
                    tssb.TssbList.Add(data);
                }

                //出口收汇
                table = db.ExecuteDataTable(CommandType.Text, "select tssb.*,tssb_sh.bgd_no,tssb_sh.sb_no,cksh.bicode,cksh.fh_user,gbcode_wg.name as fh_addr," +
                    "tssb_sh.busicode,tssb_sh.srpz_no,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.note as sh_note from (((tssb inner join tssb_sh on " +
                    "tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join cksh on cksh.cpcode=tssb_sh.cpcode and " +
                    "cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) inner join gbcode_wg on gbcode_wg.code=cksh.gbcode) " +
                    BuilderFilter("tssb", "tssb.bsm='" + QuoteSqlText(bsm) + "'") + " order by tssb_sh.ID", "tssb_sh");

                // Receipt lines from tssb_sh are matched to cksh on cpcode, sb_no and busicode.
                // Because gbcode_wg is inner-joined, a receipt whose gbcode has no entry there is
                // not returned.
                foreach (DataRow row in table.Rows)
                {
                    TssbData data = new TssbData();
                    data.bgd_no = (string)row["bgd_no"];
                    data.sb_no = (string)row["sb_no"];
                    data.busicode = (string)row["busicode"];
                    data.srpz_no = (string)row["srpz_no"];
                    data.bicode = (string)row["bicode"];
                    data.amt = Convert.ToDouble(row["sh_yb_amt"]);
                    data.yb_hl = Convert.ToDouble(row["sh_yb_hl"]);
                    data.fh_user = (string)row["fh_user"];
                    data.fh_addr = (string)row["fh_addr"];
                    data.note = (string)row["sh_note"];
                    tssb.CkshList.Add(data);
                }
            }
            // The same instance is returned in every case. Its lists stay empty when the first
            // query finds nothing.
            return tssb;
        }

        /// <summary>
        /// 获取退税明细表数据
        /// </summary>
        /// <param name="bsm"></param>
        public DataTable GetTssb_cd(string bsm)
        {
            DataTable data;
            // Reads the single bsm's lines from the v_tssb_cd view, ordered by bgd_no, and names
            // the result table bgd.
            data = db.ExecuteDataTable(CommandType.Text, "select bsm,bgd_no,hxd_no,lj_date,cmcode,cmname,cmunit,qnt,ck_qnt,usd_amt,usd_hl,sb_ym," +
                "sb_pc,ldlp_no,hgdjc_no,inv_no,dlzm_no,yqshzm_no,note,ywlxcode,ywlx from v_tssb_cd " +
                  BuilderFilter("v_tssb_cd", "v_tssb_cd.bsm='" + QuoteSqlText(bsm) + "'") + " order by v_tssb_cd.bgd_no", "bgd");
            return data;
        }


        /// <summary>
        /// 获取退税明细表数据
        /// </summary>
        /// <param name="bsm"></param>
        public DataTable GetTssb_cd(string[] bsm)
        {
            DataTable data;
            // Builds a comma-separated list of quoted values for the IN clause. For example,
            // {"A","B'C"} becomes 'A','B''C'.
            string strbsm = "";
            for (int i = 0; i < bsm.Length; i++)
            {
                if (strbsm.Length > 0) strbsm += ",";
                strbsm = strbsm + "'" + QuoteSqlText(bsm[i]) + "'";
            }
            data = db.ExecuteDataTable(CommandType.Text, "select bsm,bgd_no,hxd_no,lj_date,cmcode,cmname,cmunit,qnt,ck_qnt,usd_amt,usd_hl,sb_ym," +
                "sb_pc,ldlp_no,hgdjc_no,inv_no,dlzm_no,yqshzm_no,note,ywlxcode,ywlx from v_tssb_cd " +
                  BuilderFilter("v_tssb_cd", "v_tssb_cd.bsm in (" + strbsm + ")") + " order by v_tssb_cd.bgd_no", "bgd");
            return data;
        }

        /// <summary>
        /// 获取退税计划表数据
        /// </summary>
        /// <param name="bsm"></param>
        public DataTable GetTsjhb_cd(string bsm)
        {
            DataTable data;
            // Reads plan lines for one bsm from the v_tsjhb_cd view in ID order.
            data = db.ExecuteDataTable(CommandType.Text, "select bgd_no,cmcode,cmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx from v_tsjhb_cd " +
               BuilderFilter("v_tsjhb_cd", "v_tsjhb_cd.bsm='" + QuoteSqlText(bsm) + "'") + " order by v_tsjhb_cd.ID", "bgd");
            return data;
        }

        /// <summary>
        /// Runs the same statement as GetTsjhb_cd and returns the result under the same table name.
        /// </summary>
        public DataTable GetTsjhb_cd_TSCD(string bsm)
        {
            DataTable data;
            data = db.ExecuteDataTable(CommandType.Text, "select bgd_no,cmcode,cmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx from v_tsjhb_cd " +
               BuilderFilter("v_tsjhb_cd", "v_tsjhb_cd.bsm='" + QuoteSqlText(bsm) + "'") + " order by v_tsjhb_cd.ID", "bgd");
            return data;
        }

        /// <summary>
        /// 获取出口收汇数据
        /// </summary>
        /// <param name="bsm"></param>
        public DataTable GetCksh_cd(string bsm)
        {
            DataTable data;
            // cksh is left-joined to gbcode_wg, so fh_addr falls back to the raw gbcode when no
            // name exists; otherwise it is the name cut to 30 characters, and fh_user is cut to
            // 20. bkcode is 4 characters of sb_no from position 7, since Access mid is 1-based.
            // For example, ABCDEF1234XY gives 1234. The bicode column is the bgd bank's shortname,
            // while sh_bicode is the cksh value.
            data = db.ExecuteDataTable(CommandType.Text, "select bgd.bsm,bgd.bgd_no,tssb.jxs_date,bicode.shortname as bicode,bgd.yb_amt,tssb.yb_hl,tssb.sb_ym," +
                "tssb.sb_pc,tssb.inv_no,cksh.busicode,cksh.sh_date,left(cksh.fh_user,20) as fh_user,iif(isnull(gbcode_wg.name),cksh.gbcode,left(gbcode_wg.name,30)) as fh_addr," +
                "cksh.bicode as sh_bicode,cksh.jhfsname,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.srpz_no,mid(cksh.sb_no,7,4) as bkcode,tssb_sh.note " +
                "from (((((cksh left join gbcode_wg on gbcode_wg.code=cksh.gbcode) inner join tssb_sh on cksh.cpcode=tssb_sh.cpcode and cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) " +
                "inner join tssb on tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join bgd on bgd.cpcode=tssb_sh.cpcode and bgd.bsm=tssb_sh.bsm and bgd.bgd_no=tssb_sh.bgd_no) " +
                "inner join bicode on bicode.code=bgd.bicode) " + BuilderFilter("bgd", "bgd.bsm='" + QuoteSqlText(bsm) + "'") + " order by tssb_sh.ID", "bgd");
            return data;
        }
    }
}
