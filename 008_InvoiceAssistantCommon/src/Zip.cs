/*
 * Wraps SharpZipLib. UnZipFile extracts an archive entry by entry into a target directory, and
 * ZipFile writes the given files or directories into a new archive by passing each one to ziplist.
 * Both methods validate their arguments first and throw a plain Exception with a message on bad
 * input.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 压缩文件类
    /// </summary>
    public class Zip
    {
        /// <summary>
        /// 解压文件
        /// </summary>
        /// <param name="sourceZipFile">压缩文件路径</param>
        /// <param name="dest">解压路径</param>
        public void UnZipFile(string sourceZipFile, string dest)
        {
            #region 检查解压条件
            if (!File.Exists(sourceZipFile)) throw new Exception("压缩文件不存在！");
            if (dest == "") throw new Exception("非法目标路径！");
            // Ensures dest ends with a separator so that entry paths are appended as children; for
            // example, "C:\out" becomes "C:\out\".
            if (dest[dest.Length - 1] != Path.DirectorySeparatorChar) dest += Path.DirectorySeparatorChar;
            // Resolved once and used as the prefix that every extracted directory must start with.
            string destRoot = Path.GetFullPath(dest);
            #endregion

            ZipInputStream s = new ZipInputStream(File.OpenRead(sourceZipFile));
            // The using block disposes the ZipInputStream when extraction ends, including when an
            // exception is thrown.
            using (s)
            {
                ZipEntry theEntry;
                // Entries written before a rejected path stay on disk, because the exception stops
                // extraction only at the offending entry.
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    // GetDirectoryName returns "" for an entry like "a.txt", so dir becomes dest
                    // itself. For "sub/a.txt" it becomes dest plus "sub".
                    string dir = dest + Path.GetDirectoryName(theEntry.Name);

                    //检查目录分隔符
                    if (dir[dir.Length - 1] != Path.DirectorySeparatorChar) dir += Path.DirectorySeparatorChar;

                    //解压目录必须位于目标路径之内
                    if (!Path.GetFullPath(dir).StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("压缩文件包含非法路径！");

                    // Empty for directory entries such as "sub/", which only create their folder
                    // below.
                    string fileName = Path.GetFileName(theEntry.Name);

                    //创建本地文件所需目录
                    if (!Directory.Exists(dir)) { Directory.CreateDirectory(dir); } //创建本地目录
                    if (fileName != String.Empty)
                    {//写入文件
                        fileName = dir + fileName;
                        // File.Create overwrites any existing file with the same name.
                        using (FileStream streamWriter = File.Create(fileName))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // ZipInputStream.Read returns bytes of the current entry only and
                                // 0 at that entry's end, so this loop copies one entry in
                                // 2048-byte chunks.
                                size = s.Read(data, 0, data.Length);
                                if (size > 0) streamWriter.Write(data, 0, size);
                                else break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks every source path before creating the archive, so a missing path throws without
        /// creating or truncating destZipFile.
        /// </summary>
        public void ZipFile(string[] source, string destZipFile)
        {
            if (destZipFile == "") throw new Exception("非法目标路径！");
            for (int i = 0; i < source.Length; i++)
            {
                if (!Directory.Exists(source[i]) && !File.Exists(source[i])) throw new Exception("压缩数据源不存在！");
            }

            ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));
            // Compression level on SharpZipLib's scale of 0 to 9.
            s.SetLevel(6);

            try
            {
                for (int i = 0; i < source.Length; i++) ziplist(source[i], s, source[i]);
            }
            catch (Exception err) { throw err; }
            finally
            {
                // Runs on both success and failure, so the archive is finished and closed even if
                // ziplist throws partway through.
                s.Finish();
                s.Close();
            }
        }

    }
}
