/*
 * Moves files between local folders and remote storage through the client, and forwards record
 * queries and saves to the client or to gsServer for the current taxpayer. Most calls are scoped
 * by the instance's Cpcode property; a few take a cpcode argument instead. Downloads share one
 * pattern: make sure the local folder exists, open the remote stream, copy it in 4096-byte chunks
 * into a newly created local file, and turn any failure into one fixed message. Uploads check the
 * local file first, then stream it up. GetCustomReportData builds one DataTable per report data
 * source, either through the client or by running that source's SQL in its own transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Security;
using Belsadex.Service;
using JalteRel.Security;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelReport;
using JalteRel.Excel2003.ExcelReport.Configuration;
using Newtonsoft.Json.Linq;

namespace Belsadex.Common
{
    public partial class Server
    {
        #region 预申报数据

        /// <summary>
        /// 下载预申报数据校验文件
        /// </summary>
        /// <param name="cpcode">纳税人识别号</param>
        /// <param name="sb_ym">申报税款所属年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">下载保存路径</param>
        public void DownloadYsbFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            // Every failure inside this block, including a non-readable stream or an sb_ym shorter
            // than four characters, is caught below and replaced by one fixed message, so the
            // original error is not passed on.
            try
            {
                // Paths are built by plain string concatenation, so the folder must end with a
                // backslash before the file name is appended.
                if (!path.EndsWith(@"\")) path = path + @"\";
                
                string filePath = "";
                // With cpcode "C", sb_ym "123456" and sb_pc "7", the name is "C1234567.XML".
                string fileName = cpcode + sb_ym + sb_pc + ".XML";

                // The local folder is created on demand, so a fresh target folder needs no setup
                // by the caller.
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                // The remote folder uses only the first four characters of sb_ym: for "123456" the
                // remote path becomes ysb\C\1234\C1234567.XML.
                filePath = @"ysb\" + cpcode + @"\" + sb_ym.Substring(0, 4) + @"\";
                FileStream stream = null;
                // The client returns the remote content as a stream, which is read here and closed
                // only after the copy loop finishes.
                Stream fs = client.DownloadYsbFile(filePath + fileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                // FileMode.Create overwrites any local file of the same name, and FileShare.None
                // keeps other readers out while it is being written.
                using (stream = new FileStream(path + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    // Read returns 0 only at the end of the stream, so the loop copies chunks of
                    // up to 4096 bytes until the remote data runs out; only readCount bytes of the
                    // last partial chunk are written.
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                // The catch has no filter, so the caller sees this message whether the remote file
                // is missing, the folder cannot be created or the local write fails.
                throw new Exception("预申报数据验证文件下载失败，请确保是否存在！");
            }
        }
        /// <summary>
        /// 下载预申报数据验证反馈文件
        /// </summary>
        /// <param name="cpcode">纳税人识别号</param>
        /// <param name="sb_ym">申报税款所属年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">下载保存路径</param>
        public void DownloadYdFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            try
            {
                if (!path.EndsWith(@"\")) path = path + @"\";
                string filePath = "";
                // The name matches the one DownloadYsbFile uses apart from the "FK" suffix, e.g.
                // "C1234567FK.XML", and the file lives in the same ysb remote folder.
                string fileName = cpcode + sb_ym + sb_pc + "FK.XML";
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                filePath = @"ysb\" + cpcode + @"\" + sb_ym.Substring(0, 4) + @"\";

                FileStream stream = null;
                Stream fs = client.DownloadYdFile(filePath + fileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                using (stream = new FileStream(path + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                // Any failure surfaces as this single message; the underlying exception is
                // dropped.
                throw new Exception("疑点文件下载失败，请确保是否已经验证结束！");
            }
        }

        /// <summary>
        /// Fetches the feedback file for the current Cpcode from the fkxx remote folder into path,
        /// using the same chunked copy as the other downloads.
        /// </summary>
        public void DownloadFkxxFile(string path)
        {
            try
            {
                if (!path.EndsWith(@"\")) path = path + @"\";

                string filePath = "";
                // The name depends only on the Cpcode property, not on any period or batch, so
                // each download overwrites the previous local copy of the same name.
                string fileName = Cpcode + "FK.XML";

                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                filePath = @"fkxx\";

                FileStream stream = null;
                Stream fs = client.DownloadFile(filePath + fileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                using (stream = new FileStream(path + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                throw new Exception("反馈文件下载失败，请确保文件是否存在！");
            }
        }

        /// <summary>
        /// Removes the stored feedback data for the current Cpcode through the client.
        /// </summary>
        public void DelFkxxFile()
        {
            client.DelFkxxFile(Cpcode);
        }

        /// <summary>
        /// Stores one feedback table under a type tag for the current Cpcode; the tags used are the
        /// ones passed by SaveFkxx(string path).
        /// </summary>
        public void SaveFkxx(string type, DataTable table)
        {
            client.SaveFkxx(Cpcode, type, table);
        }

        /// <summary>
        /// Imports whichever of the known feedback XML files are present in path: each is read into
        /// a DataSet, its named table is copied and saved under a fixed type tag, and then the file
        /// is deleted. Files that are absent are skipped, so calling this on an empty folder does
        /// nothing.
        /// </summary>
        public void SaveFkxx(string path)
        {
            if (!path.EndsWith(@"\")) path = path + @"\";

            // File.Exists returns false for a missing file, so each block below runs only when its
            // file is present.
            if (File.Exists(path + "CKTS_hgxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_hgxx_0001.xml");

                // If the XML has no table of this name, Tables returns null and Copy throws, which
                // stops the import at this file. Copy gives a table that is not owned by ds.
                DataTable table = ds.Tables["cktsFkHgGridlb"].Copy();

                // The file is deleted only after the save returns; if the save throws, this file
                // and every later file stay in place, so a repeat call resumes from the failed
                // one.
                SaveFkxx("hgxx", table);
                File.Delete(path + "CKTS_hgxx_0001.xml");
            }

            if (File.Exists(path + "CKTS_tshzbxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_tshzbxx_0001.xml");

                DataTable table = ds.Tables["cktsFkTshzbGridlb"].Copy();

                SaveFkxx("tshzb", table);
                File.Delete(path + "CKTS_tshzbxx_0001.xml");
            }

            if (File.Exists(path + "CKTS_tsmxbxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_tsmxbxx_0001.xml");

                DataTable table = ds.Tables["cktsFkTsmxbGridlb"].Copy();

                SaveFkxx("tsmxb", table);
                File.Delete(path + "CKTS_tsmxbxx_0001.xml");
            }

            if (File.Exists(path + "CKTS_bgdxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_bgdxx_0001.xml");

                DataTable table = ds.Tables["cktsFkBgdGridlb"].Copy();

                SaveFkxx("bgd", table);
                File.Delete(path + "CKTS_bgdxx_0001.xml");
            }

            if (File.Exists(path + "CKTS_bgdtzxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_bgdtzxx_0001.xml");

                DataTable table = ds.Tables["cktsFkBgdTzGridlb"].Copy();

                SaveFkxx("bgdtz", table);
                File.Delete(path + "CKTS_bgdtzxx_0001.xml");
            }

            if (File.Exists(path + "CKTS_dlzmxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_dlzmxx_0001.xml");

                DataTable table = ds.Tables["cktsFkDlzmGridlb"].Copy();

                SaveFkxx("dlzm", table);
                File.Delete(path + "CKTS_dlzmxx_0001.xml");
            }


            if (File.Exists(path + "CKTS_zyfpxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_zyfpxx_0001.xml");

                DataTable table = ds.Tables["cktsFkZyfpGridlb"].Copy();

                SaveFkxx("zyfp", table);
                File.Delete(path + "CKTS_zyfpxx_0001.xml");
            }

            // This is the only file that yields two saves: the invoice table under "dzdz_fpxx" and
            // the goods table under "dzdz_hwxx", both read from the same DataSet.
            if (File.Exists(path + "CKTS_dzdzxx_0001.xml"))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(path + "CKTS_dzdzxx_0001.xml");

                DataTable table = ds.Tables["cktsFkFpxxGridlb"].Copy();
                SaveFkxx("dzdz_fpxx", table);
                table = ds.Tables["cktsFkHwxxGridlb"].Copy();
                SaveFkxx("dzdz_hwxx", table);
                File.Delete(path + "CKTS_dzdzxx_0001.xml");
            }
        }

        /// <summary>
        /// Any error from the client is swallowed, so recording a message never throws to the
        /// caller.
        /// </summary>
        public void SaveErrorMessage(string message)
        {
            try
            {
                client.SaveErrorMessage(Cpcode, message);
            }
            catch { }
        }

        #endregion

        #region 证书


        /// <summary>
        /// filterSql is passed through unchanged to the client together with the current Cpcode.
        /// </summary>
        public DataTable GetAllCA(string filterSql)
        {
            return client.GetAllCA(Cpcode, filterSql);
        }

        /// <summary>
        /// isSigned is passed through to the client with the period and batch for the current
        /// Cpcode.
        /// </summary>
        public void SaveZssbCA(string sb_ym, string sb_pc, bool isSigned)
        {
            client.SaveZssbCA(Cpcode, sb_ym, sb_pc, isSigned);
        }

        public void DelZssbCA(string sb_ym, string sb_pc)
        {
            client.DelZssbCA(Cpcode, sb_ym, sb_pc);
        }

        /// <summary>
        /// The file is uploaded before the record is saved, so if the upload throws no record is
        /// written.
        /// </summary>
        public void SaveCA(string sb_ym, string sb_pc, string path, bool isSigned)
        {
            UploadCAFile(Cpcode, sb_ym, sb_pc, path);
            client.SaveCA(Cpcode, sb_ym, sb_pc, isSigned);
        }

        public void DelCA(string sb_ym, string sb_pc)
        {
            client.DelCA(Cpcode, sb_ym, sb_pc);
        }

        /// <summary>
        /// 上传证书申报文件
        /// </summary>
        /// <param name="cpcode">纳税人识别号</param>
        /// <param name="sb_ym">申报税款所属年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">本地文件路径</param>
        public void UploadCAFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            string filePath = "";
            // Uses the same cpcode + sb_ym + sb_pc naming as the downloads, with a ".ZIP"
            // extension.
            string fileName = cpcode + sb_ym + sb_pc + ".ZIP";

            // A missing local file fails here before any stream is opened or any remote call is
            // made.
            if (!File.Exists(path)) throw new Exception("指定申报文件不存在！");
            // Unlike the download path, this folder has no trailing backslash because the client
            // receives the folder and the file name as separate arguments.
            filePath = @"casb\" + cpcode + @"\" + sb_ym.Substring(0, 4);
            // The stream is closed only after the client call returns normally.
            FileStream stream = new FileStream(path, FileMode.Open);
            client.UploadCAFile(fileName, filePath, stream);
            stream.Close();
        }

        /// <summary>
        /// 下载证书申报文件
        /// </summary>
        /// <param name="cpcode">纳税人识别号</param>
        /// <param name="sb_ym">申报税款所属年月</param>
        /// <param name="sb_pc">申报批次</param>
        /// <param name="path">下载保存路径</param>
        public void DownloadCAFile(string cpcode, string sb_ym, string sb_pc, string path)
        {
            try
            {
                // Reads back the file written by UploadCAFile: same casb folder, same name
                // pattern, saved locally under path.
                if (!path.EndsWith(@"\")) path = path + @"\";

                string filePath = "";
                string fileName = cpcode + sb_ym + sb_pc + ".ZIP";

                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                // Remote path example: cpcode "C", sb_ym "123456", sb_pc "7" gives
                // casb\C\1234\C1234567.ZIP.
                filePath = @"casb\" + cpcode + @"\" + sb_ym.Substring(0, 4) + @"\";

                FileStream stream = null;
                Stream fs = client.DownloadCAFile(filePath + fileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                using (stream = new FileStream(path + fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                throw new Exception("签名文件下载失败，请确保是否存在！");
            }
        }

        /// <summary>
        /// Returns the cookie header stored for the current Cpcode; SaveCACookieHeader below writes
        /// it.
        /// </summary>
        public string GetCACookieHeader()
        {
            return client.GetCACookieHeader(Cpcode);
        }

        /// <summary>
        /// Stores the header for the current Cpcode so that GetCACookieHeader can return it later.
        /// </summary>
        public void SaveCACookieHeader(string cookieHeader)
        {
            client.SaveCACookieHeader(Cpcode, cookieHeader);
        }



        #endregion

        #region 单证匹配


        #region 单证文件管理

        /// <summary>
        /// Unlike most methods here, this one takes cpcode as an argument instead of using the
        /// Cpcode property.
        /// </summary>
        public DataSet GetAllDocumentMatch(string cpcode, string filterSql)
        {
            return client.GetAllDocumentMatch(cpcode, filterSql);
        }

        public DataTable GetDocumentMatch(string cpcode, string bgd_no)
        {
            return client.GetDocumentMatch(cpcode, bgd_no);
        }

        /// <summary>
        /// The whole table is handed to the client, which decides from its rows what to delete.
        /// </summary>
        public void DelDocumentMatch(DataTable table)
        {
            client.DelDocumentMatch(table);
        }

        /// <summary>
        /// Updates sb_flag for the record identified by bsm under the current Cpcode.
        /// </summary>
        public void SaveDocumentMatchStatus(string bsm, int sb_flag)
        {
            client.SaveDocumentMatchStatus(Cpcode, bsm, sb_flag);
        }

        #endregion

        #region 外贸合同匹配

        public DataTable GetAllDocument(string filterSql)
        {
            return client.GetAllDocument(Cpcode, filterSql);
        }

        /// <summary>
        /// Uploads the local file under a generated name and then records its metadata, so the
        /// remote file exists before the record that points to it.
        /// </summary>
        public void SaveDocument(string documentName, string fileName, int type)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each stored file gets a fresh
            // name and two uploads of the same file do not collide.
            string documentID = Guid.NewGuid().ToString("N");
            // Only the extension of the source file is kept: "report.PDF" gives ".PDF", stored as
            // the 32-digit ID plus ".PDF".
            string ext = Path.GetExtension(fileName);
            // If the upload throws, the exception propagates and client.SaveDocument is never
            // called.
            UploadDocumentFile(documentID + ext, fileName);
            client.SaveDocument(Cpcode, type, documentID, documentName, ext);
        }

        /// <summary>
        /// Removes the record for documentID under the current Cpcode.
        /// </summary>
        public void DelDocument(string documentID)
        {
            client.DelDocument(Cpcode, documentID);
        }
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="sourceFileName"></param>
        public void UploadDocumentFile(string fileName, string sourceFileName)
        {
            // Declared outside the try so the catch can close it; it stays null if the failure
            // happens before the file is opened.
            FileStream file = null;
            try
            {
                string filePath = "";
                //检查源文件是否存在！
                if (!File.Exists(sourceFileName)) throw new Exception("指定文件不存在！");
                // Every document of a taxpayer goes into one remote folder, document\<Cpcode>\,
                // and DownloadDocumentFile reads from the same folder.
                filePath = @"document\" + Cpcode + @"\";

                // The file is opened before the size check so its Length can be read.
                file = new FileStream(sourceFileName, FileMode.Open);
                // The limit is 1024 * 1024 * 5 = 5,242,880 bytes; a file of exactly that size is
                // accepted.
                if (file.Length > 1024 * 1024 * 5) throw new Exception("不能上传大于5M的文件！");
                client.UploadDocumentFile(fileName, filePath, file);
                file.Close();
            }
            catch (Exception ex)
            {
                // Closing is wrapped in its own try because file may still be null here, and a
                // failure while closing must not hide the original exception.
                try
                {
                    file.Close();
                }
                catch { }
                // Rethrows the caught exception so the caller sees the original message, e.g. the
                // size limit.
                throw ex;
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public void DownloadDocumentFile(string sourceFileName, string destFileName)
        {
            try
            {
                // Reads from the same document\<Cpcode>\ folder that UploadDocumentFile writes to;
                // sourceFileName is the stored name, i.e. the generated ID plus extension.
                string filePath = @"document\" + Cpcode + @"\";

                FileStream stream = null;

                Stream fs = client.DownloadDocumentFile(filePath + sourceFileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                // destFileName is a full local path; unlike the other downloads, its folder is not
                // created here, so a missing folder ends in the catch message.
                using (stream = new FileStream(destFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                throw new Exception("文件下载失败，请确保是否存在！");
            }
        }
		#endregion

        #region 云单证管理
        /// <summary>
        /// Lists cloud documents for the current Cpcode using the given filter.
        /// </summary>
        public DataTable GetAllCloudDocument(string filterSql)
        {
            return client.GetAllCloudDocument(Cpcode, filterSql);
        }

		/// <summary>
		/// Every field of the message is passed to the client one by one; the message object itself
		/// is not sent.
		/// </summary>
		public void DelCloudDocument(CloudDocumentMessage document)
        {
            client.DelCloudDocument(document.Bsm,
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

        public CloudDocumentMessage DownloadCloudDocument(CloudDocumentMessage document)
        {
            // The fields are passed by ref, so the values the client writes back land in document,
            // which is then returned to the caller.
            client.DownloadCloudDocument(ref document.Bsm,
                    ref document.ContractNo,
                    ref document.Cpcode,
                    ref document.DocumentDate,
                    ref document.DocumentID,
                    ref document.DocumentName,
                    ref document.DocumentType,
                    ref document.FileName,
                    ref document.FileSize,
                    ref document.Nsrsbh,
                    ref document.FileData);

            return document;
        }

		/// <summary>
		/// Sends every field of the message, including FileData, as separate arguments.
		/// </summary>
		public void UploadCloudDocument(CloudDocumentMessage document)
        {
            client.UploadCloudDocument(document.Bsm,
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
#endregion


        #endregion 单证匹配
        #region Cktg
        /// <summary>
        /// 作废申报
        /// </summary>
        /// <param name="filterSql"></param>
        public DataTable GetAllZssb(string filterSql)
        {
            // Returns the records for the current Cpcode that match filterSql.
            return client.GetAllZssb(Cpcode, filterSql);
        }
        /// <summary>
        /// 作废申报文件
        /// </summary>
        public DataTable GetZssbShyd(string sb_ym, string sb_pc)
        {
            return client.GetZssbShyd(Cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// 保存作废申报文件
        /// </summary>
        public void SaveZssb(string sb_ym, string sb_pc)
        {
            // Saves by period and batch for the current Cpcode; DelZssb below removes by the same
            // key.
            client.SaveZssb(Cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// 删除作废申报
        /// </summary>
        public void DelZssb(string sb_ym, string sb_pc)
        {
            client.DelZssb(Cpcode, sb_ym, sb_pc);
        }
        #endregion

        #region 外贸业务

        #region 销售员管理
        /// <summary>
        /// These salesman calls go to gsServer rather than client and take cpcode or uuid
        /// explicitly.
        /// </summary>
        public DataTable GetAllSalesMan(string cpcode, string filterSql)
        {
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
        #endregion

        /*********************申报数据维护**********************/
        public DataTable GetAllSbData_WM(string cpcode, string filterSql)
        {
            return gsServer.GetAllSbData_WM(cpcode, filterSql);
        }
        /***********************外贸常规出口***********************/
        public DataTable GetAllSbData_SC(string cpcode, string filterSql)
        {
            return gsServer.GetAllSbData_SC(cpcode, filterSql);
        }

        /*************************通知单***************************/
        public DataSet GetAllTz(string cpcode, string filterSql)
        {
            // Forwards to GetAllTz_WM, so this returns the same data as calling GetAllTz_WM
            // directly, not GetAllTz_SC.
            return GetAllTz_WM(cpcode, filterSql);
        }
        public DataSet GetAllTz_SC(string cpcode, string filterSql)
        {
            return gsServer.GetAllTz_SC(cpcode, filterSql);
        }

        public DataSet GetAllTz_WM(string cpcode, string filterSql)
        {
            return gsServer.GetAllTz_WM(cpcode, filterSql);
        }

        /*************************退税表***************************/

        public DataSet GetAllTsmx(string cpcode, string filterSql)
        {
            return gsServer.GetAllTsmx(cpcode, filterSql);
        }

        /***************退运表***********************/
        public DataTable GetAllTkmx(string cpcode, string filterSql)
        {
            return gsServer.GetAllTkmx(cpcode, filterSql);
        }


        /// <summary>
        /// Takes no cpcode, only a filter, and is forwarded to gsServer as is.
        /// </summary>
        public DataTable GetAllHl(string filterSql)
        {
            return gsServer.GetAllHl(filterSql);
        }

        /******开票金额维护*******/
        public DataTable GetAllFphd(string cpcode, string filterSql)
        {
            return gsServer.GetAllFphd(cpcode, filterSql);
        }

        /**************历史库***************/
        public DataTable GetAllHistory_hg(string cpcode, string filterSql)
        {
            return gsServer.GetAllHistory_hg(cpcode, filterSql);
        }

        public DataTable GetAllHistory_zjdlzm(string cpcode, string filterSql)
        {
            return gsServer.GetAllHistory_zjdlzm(cpcode, filterSql);
        }

        public DataTable GetAllHistory_wg(string cpcode, string filterSql)
        {
            return gsServer.GetAllHistory_wg(cpcode, filterSql);
        }
        /*******历史更正信息*********/
        public DataTable GetAllHis_inv_correct(string cpcode, string filterSql)
        {
            return gsServer.GetAllHis_inv_correct(cpcode, filterSql);
        }

        /********工作底稿********/
        public DataTable GetAllCpcode_zj_tsgz(string cpcode, string filterSql)
        {
            return gsServer.GetAllCpcode_zj_tsgz(cpcode, filterSql);
        }

        /// <summary>
        /// Like GetAllHl, this query is not scoped by cpcode.
        /// </summary>
        public DataTable GetAllSwjg(string filterSql)
        {
            return gsServer.GetAllSwjg(filterSql);
        }

        /****************刊登率*****************/
        public DataTable GetAllBgdjk(string cpcode, string filterSql)
        {
            return gsServer.GetAllBgdjk(cpcode, filterSql);
        }

        public DataTable GetAllHxdjk(string cpcode, string filterSql)
        {
            return gsServer.GetAllHxdjk(cpcode, filterSql);
        }

        /***************备案单证********************/
        public DataTable GetAllBgdba(string cpcode, string filterSql)
        {
            return gsServer.GetAllBgdba(cpcode, filterSql);
        }

        /***************上划数据********************/
        public DataSet GetAllShData_SC(string cpcode, string sb_ym)
        {
            return gsServer.GetAllShData_SC(cpcode, sb_ym);
        }

        /***************退税通知单********************/
        public DataTable GetTzd(string cpcode, string sb_ym, string sb_pc)
        {
            return gsServer.GetTzd(cpcode, sb_ym, sb_pc);
        }
        /***************备案#***********************/
        public DataTable GetDzba(string cpcode, string sb_ym, string sb_pc)
        {
            return gsServer.GetDzba(cpcode, sb_ym, sb_pc);
        }
        /// <summary>
        /// This and the two Dzba flag calls below go to client with the current Cpcode, while
        /// GetDzba above goes to gsServer.
        /// </summary>
        public DataSet GetAllDzba(string filterSql)
        {
            return client.GetAllDzba(Cpcode, filterSql);
        }

        /// <summary>
        /// The table is passed as a whole; DelDzbaFlag takes the same shape of table.
        /// </summary>
        public void SaveDzbaFlag(DataTable table)
        {
            client.SaveDzbaFlag(table);
        }

        public void DelDzbaFlag(DataTable table)
        {
            client.DelDzbaFlag(table);
        }

        #endregion

        #region 报表模块
        /// <summary>
        /// 生成报表页面
        /// </summary>
        /// <param name="excelFileName">报表文件</param>
        /// <param name="report">报表配置</param>
        public void MakeReport(string excelFileName, JalteRel.Excel2003.ExcelReport.Report report)
        {
            try
            {
                FileStream stream = null;
                // The report is built remotely from the configuration file and data source, and
                // the result comes back as a stream that is written to excelFileName.
                Stream fs = client.MakeReport(report.ConfigurationFile, report.DataSource);

                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                // Any existing file at excelFileName is overwritten.
                using (stream = new FileStream(excelFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Unlike the download methods, errors here are passed to the caller rather than
                // replaced by a fixed message.
                throw ex;
            }
        }

        public DataTable GetAllCustomReport(string cpcode, string filterSql)
        {
            return client.GetAllCustomReport(cpcode, filterSql);
        }

        /// <summary>
        /// Looks up the stored configuration text by its numeric report ID.
        /// </summary>
        public string GetCustomReportConfiguration(int customReportID)
        {
            return client.GetCustomReportConfiguration(customReportID);
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public void DownloadReportFile(string sourceFileName, string destFileName)
        {
            try
            {
                // Report files are fetched from the fixed Reports\ remote folder through the
                // general DownloadFile call that DownloadFkxxFile also uses.
                string filePath = @"Reports\";

                FileStream stream = null;
                Stream fs = client.DownloadFile(filePath + sourceFileName);
                if (!fs.CanRead) throw new Exception("数据流读取失败！");

                using (stream = new FileStream(destFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] bytBuffer = new byte[4096];
                    int readCount = 0;
                    while ((readCount = fs.Read(bytBuffer, 0, 4096)) > 0)
                    {
                        stream.Write(bytBuffer, 0, readCount);
                    }
                    stream.Close();
                    fs.Close();
                }
            }
            catch
            {
                throw new Exception("报表模板文件下载失败！");
            }
        }
        
        /// <summary>
        /// Builds one DataTable per data source of the report, named after that source, and returns
        /// them together in one DataSet. Sources are chosen by ProviderName: CLOUD, TSSH and TRCMS
        /// are queried through the client; TSSB is skipped; LOCAL uses the instance's db field; any
        /// other name opens a database through DatabaseFactory. CLOUD sources are skipped unless
        /// IsCloudDataMode() is true, and LOCAL sources are skipped when it is true.
        /// </summary>
        public DataSet GetCustomReportData(string cpcode, JalteRel.Excel2003.ExcelReport.Report report)
        {
            JalteRel.Data.Database db = null;
            DataSet ds = new DataSet();

            DataTable table = null;

            string DataCode = "";
            // Single quotes are doubled before cpcode is put into SQL text: "A'B" becomes "A''B".
            // The raw cpcode is still used for the @cpcode parameter and the client call.
            string sqlCpcode = cpcode == null ? null : cpcode.Replace("'", "''");
            ConnectionString connstr = null;

            // Sources are processed in their collection order, and each table is added to ds as
            // soon as it is built.
            foreach (DataSource dataSource in report.DataSources)
            {
                // A source whose DataCode is empty or only whitespace is skipped entirely, so it
                // adds no table.
                if (dataSource.DataCode.Trim() != "")
                {
                    // The connection string is looked up by the name stored on the source; it may
                    // be null, which the non-local branch below rejects.
                    connstr = (ConnectionString)report.ConnectionStrings[dataSource.ConnectionString];

                    // The provider name is compared in upper case, so "cloud" and "Cloud" match
                    // "CLOUD".
                    switch (dataSource.ProviderName.ToUpper())
                    {
                        case "CLOUD":
                        case "TSSH":
                        case "TRCMS":
                            // Only CLOUD depends on the cloud mode; TSSH and TRCMS always go
                            // through the client. The continue moves on to the next data source,
                            // not just out of the switch.
                            if (!IsCloudDataMode() && dataSource.ProviderName.ToUpper() == "CLOUD")
                            {
                                continue;
                            }

                            JObject obj = new JObject();

                            JArray arr = new JArray();
                            // Each parameter becomes an object with Name, DataType (the enum name
                            // as text) and Value, and these are collected into the Params array.
                            foreach (DataSourceParameter p in report.DataSourceSettings[dataSource.DataSourceSetting].Parameters)
                            {
                                JObject param = new JObject();
                                param["Name"] = p.Name;
                                param["DataType"] = p.Type.ToString();
                                param["Value"] = p.Value;
                                arr.Add(param);
                            }
                            obj["Name"] = dataSource.Name;
                            obj["Params"] = arr;
                            // A fresh 32-character hex GUID, with the hyphens removed, is
                            // generated for each request.
                            obj["ApplicationGuidCode"] = Guid.NewGuid().ToString().Replace("-", "");
                            obj["ReportGuidCode"] = report.GuidCode;
                            obj["ProviderName"] = dataSource.ProviderName;
                            // ConnectionString is always present in the JSON; it stays empty when
                            // no connection string was found under the source's name.
                            obj["ConnectionString"] = "";
                            if (connstr != null) obj["ConnectionString"] = connstr.GetConnectionString();
                            obj["Filter"] = report.DataSourceSettings[dataSource.DataSourceSetting].FilterString;
                            // StartCode, DataCode and EndCode are trimmed and then passed through
                            // EncodeCBCstr with Three_DES_Crypt_Key before being sent; the local
                            // branch below never uses EndCode.
                            obj["StartCode"] = EncodeCBCstr(dataSource.StartCode.Trim(), Three_DES_Crypt_Key);
                            obj["DataCode"] = EncodeCBCstr(dataSource.DataCode.Trim(), Three_DES_Crypt_Key);
                            obj["EndCode"] = EncodeCBCstr(dataSource.EndCode.Trim(), Three_DES_Crypt_Key);

                            // The request is sent as compact JSON, and the table returned by the
                            // client is added to ds as is.
                            ds.Tables.Add(client.GetCustomReportData(cpcode, obj.ToString(Newtonsoft.Json.Formatting.None)));
                            ds.AcceptChanges();
                            continue;
                        // TSSB sources never produce a table.
                        case "TSSB":
                            continue;
                        default:
                            break;
                    }

                    // In cloud mode LOCAL sources are left out, since the only local database is
                    // not queried then.
                    if (IsCloudDataMode() && dataSource.ProviderName.ToUpper() == "LOCAL")
                    {
                        continue;
                    }

                    // The provider name is compared in upper case here too, so "local" also
                    // selects the instance's db field.
                    if (dataSource.ProviderName.ToUpper() == "LOCAL")  //本地报表 默认格式
                    {
                        db = this.db;
                    }
                    else
                    {
                        // A non-local source must name an existing connection string; otherwise
                        // this message reports the missing name.
                        if (connstr == null) throw new Exception("未设置名称为“" + dataSource.ConnectionString + "”的连接字符串。");
                        // A new database object is created from the provider name for each such
                        // source; a LOCAL source reuses the instance's db field instead.
                        db = DatabaseFactory.CreateDatabase(dataSource.ProviderName, connstr.GetConnectionString());
                    }

                    // One command is created per source and reused for StartCode and DataCode, so
                    // both see the same parameters.
                    DbCommand cmd = db.CreateCommand(CommandType.Text, "");

                    try
                    {
                        // Each source runs in its own transaction, so StartCode's work and the
                        // DataCode query commit or roll back together.
                        db.BeginTransaction();
                        DbParameter parameter = null;

                        // Each report parameter is bound with a DbType chosen from its declared
                        // type: Date and DateTime as DateTime, Number as Double, Text as
                        // AnsiString.
                        foreach (DataSourceParameter dataSourceParameter in report.DataSourceSettings[dataSource.DataSourceSetting].Parameters)
                        {
                            switch (dataSourceParameter.Type)
                            {
                                case DataType.Date:
                                case DataType.DateTime:
                                    parameter = db.CreateParameter(dataSourceParameter.Name, DbType.DateTime);
                                    parameter.Value = dataSourceParameter.Value;
                                    break;
                                case DataType.Number:
                                    parameter = db.CreateParameter(dataSourceParameter.Name, DbType.Double);
                                    parameter.Value = dataSourceParameter.Value;
                                    break;
                                case DataType.Text:
                                    parameter = db.CreateParameter(dataSourceParameter.Name, DbType.AnsiString);
                                    parameter.Value = dataSourceParameter.Value;
                                    break;
                            }

                            cmd.Parameters.Add(parameter);
                        }

                        // Besides the report's own parameters, four fixed parameters are always
                        // added: @ApplicationGuidCode (a new hex GUID), @ReportGuidCode, @Filter
                        // and @cpcode.
                        parameter = db.CreateParameter("@ApplicationGuidCode", DbType.AnsiString);
                        parameter.Value = Guid.NewGuid().ToString().Replace("-", "");
                        cmd.Parameters.Add(parameter);

                        parameter = db.CreateParameter("@ReportGuidCode", DbType.AnsiString);
                        parameter.Value = report.GuidCode;
                        cmd.Parameters.Add(parameter);

                        parameter = db.CreateParameter("@Filter", DbType.AnsiString);
                        parameter.Value = report.DataSourceSettings[dataSource.DataSourceSetting].FilterString;
                        cmd.Parameters.Add(parameter);

                        // The unescaped cpcode is bound here; the escaped copy is used only where
                        // cpcode is pasted into the SQL text.
                        parameter = db.CreateParameter("@cpcode", DbType.AnsiString);
                        parameter.Value = cpcode;
                        cmd.Parameters.Add(parameter);

                        // StartCode, when present, is run as a command before the query, with the
                        // same placeholder replacement as DataCode.
                        if (dataSource.StartCode.Trim() != "")
                        {
                            DataCode = dataSource.StartCode;
                            Regex r = new Regex("{@Filter}", RegexOptions.IgnoreCase);
                            // {@Filter} and <%Filter%> are replaced case-insensitively with the
                            // trimmed filter, or with "1=1" when it is empty, so that "WHERE
                            // {@Filter}" stays valid SQL and matches every row.
                            DataCode = r.Replace(DataCode, report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim());
                            r = new Regex("<%Filter%>", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim());
                            r = new Regex("{@cpcode}", RegexOptions.IgnoreCase);
                            // {@cpcode} and <%cpcode%> are replaced with the quote-escaped cpcode;
                            // the SQL text has to supply the surrounding quotes.
                            DataCode = r.Replace(DataCode, sqlCpcode);
                            r = new Regex("<%cpcode%>", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, sqlCpcode);
                            // StartCode produces no table; only its effect within the transaction
                            // matters to the DataCode query that follows.
                            cmd.CommandText = DataCode;
                            db.ExecuteCommand(cmd);
                        }

                        // A new table per source keeps each source's result separate.
                        table = new DataTable();
                        if (dataSource.DataCode.Trim() != "")
                        {
                            DataCode = dataSource.DataCode;
                            Regex r = new Regex("{@Filter}", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim());
                            r = new Regex("<%Filter%>", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim() == "" ? "1=1" : report.DataSourceSettings[dataSource.DataSourceSetting].FilterString.Trim());
                            r = new Regex("{@cpcode}", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, sqlCpcode);
                            r = new Regex("<%cpcode%>", RegexOptions.IgnoreCase);
                            DataCode = r.Replace(DataCode, sqlCpcode);
                            cmd.CommandText = DataCode;

                            // The query result becomes this source's table.
                            table = db.ExecuteDataTable(cmd, dataSource.Name);
                        }

                        // The table name is set to the source name, so every table in ds is named
                        // after its data source.
                        table.TableName = dataSource.Name;
                        ds.Tables.Add(table);
                        // The table is added and accepted before the commit, so a failed commit is
                        // also handled by the rollback below.
                        ds.AcceptChanges();
                        db.CommitTransaction();
                    }
                    catch (Exception ex)
                    {
                        // A failure while rolling back is ignored so that the original exception
                        // is the one rethrown.
                        try
                        {
                            db.RollbackTransaction();
                        }
                        catch { }

                        throw ex;
                    }
                }
            }

            // Skipped sources add no table, so ds can hold fewer tables than the report has data
            // sources, or none.
            return ds;
        }

        #endregion

        #region 用户管理 -Host


        public DataTable GetUser(string regCode)
        {
            // The registration code is put between quotes with each single quote doubled, and null
            // becomes an empty string: "A'B" gives reginfo.regcode='A''B'.
            DataTable user = client.GetAllUser("reginfo.regcode='" + (regCode ?? "").Replace("'", "''") + "'");
            return user;
        }

        public DataTable GetAllDlUser(string filterSql)
        {
            // Lists the logins for the current Cpcode that match filterSql.
            DataTable table = client.GetAllDlUser(Cpcode, filterSql);

            return table;
        }

        public void AddDlUser(DataRow rw)
        {
            try
            {
                // Each column is cast to string, so a DBNull value in any of these columns throws
                // InvalidCastException before the client is called.
                client.AddDlUser(Cpcode, (string)rw["loginname"], (string)rw["fullname"], (string)rw["password"], (string)rw["memo"]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void UpdateDlUser(DataRow rw)
        {
            try
            {
                // The id column must hold an int; the other columns are cast to string as in
                // AddDlUser.
                client.UpdateDlUser((int)rw["id"], (string)rw["loginname"], (string)rw["fullname"], (string)rw["password"], (string)rw["memo"]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void DelDlUser(DataRow rw)
        {
            try
            {
                // Only the id column is read, and it must hold an int.
                client.DelDlUser((int)rw["id"]);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ChangeDlUserPassword(int userID, string password)
        {
            try
            {
                // The password goes through jmobj.EncryptString before being sent, so the client
                // receives the transformed value rather than the text given here.
                client.ChangeDlUserPassword(userID, jmobj.EncryptString(password));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        #endregion
    }
}
