/*
 * Uses SharpZipLib to extract an archive into a folder and to pack a file, a folder tree or
 * several of them into an archive. Extraction streams the entries one by one and rejects any entry
 * whose directory resolves outside the target folder. Packing walks folders recursively through
 * ziplist, which hands each file to zip. Entry names are taken relative to the parent of each
 * source root. Both ZipFile overloads finish and close the output stream even when packing throws.
 */
using System;

using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace TaxAssistant
{
    #region 压缩文件
    /// <summary>
    /// 压缩文件
    /// </summary>
    public class Zip
    {
        #region 解压缩一个 zip 文件。
        /// <summary>
        /// 解压缩一个 zip 文件。
        /// </summary>
        /// <param name="sourceZipFile">被压缩的 zip 文件</param>
        /// <param name="dest">解压目标文件夹</param>
        public void UnZipFile(string sourceZipFile, string dest)
        {
            if (!File.Exists(sourceZipFile))
                throw new Exception("压缩文件不存在！");
            if (dest == "")
                throw new Exception("非法目标路径！");
            // The trailing separator lets dest plus an entry's directory form a path beneath dest.
            if (dest[dest.Length - 1] != Path.DirectorySeparatorChar)
                dest += Path.DirectorySeparatorChar;
            // destRoot is the normalized absolute target used as a prefix test. For example, dest
            // "out" under C:\w becomes "C:\w\out\". An entry named "..\x\a.txt" then resolves to
            // "C:\w\x\", which fails the test and throws.
            string destRoot = Path.GetFullPath(dest);
            // The separator keeps a sibling folder such as "C:\w\outx\" from passing as a match
            // for "C:\w\out".
            if (destRoot[destRoot.Length - 1] != Path.DirectorySeparatorChar)
                destRoot += Path.DirectorySeparatorChar;
            using (ZipInputStream s = new ZipInputStream(File.OpenRead(sourceZipFile)))
            {

                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {

                    string directoryName = Path.GetFullPath(dest + Path.GetDirectoryName(theEntry.Name));
                    string fileName = Path.GetFileName(theEntry.Name);
                    // An entry with no folder resolves to destRoot itself, and adding the
                    // separator here lets it match the prefix.
                    if (directoryName[directoryName.Length - 1] != Path.DirectorySeparatorChar)
                        directoryName += Path.DirectorySeparatorChar;
                    if (!directoryName.StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("压缩文件中包含非法路径！");

                    // create directory
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }

                    // An empty file name marks a directory entry, so only the folder is created
                    // for it.
                    if (fileName != String.Empty)
                    {
                        fileName = directoryName + fileName;
                        // File.Create overwrites any existing file. The entry's data is copied in
                        // 2048-byte chunks until Read returns 0, which marks the end of the
                        // current entry.
                        using (FileStream streamWriter = File.Create(fileName))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                size = s.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    streamWriter.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }
                    }
                }

            }
        }
        #endregion

        #region 压缩一个文件夹。
        /// <summary>
        /// 压缩一个文件夹。
        /// </summary>
        /// <param name="source">数据源</param>
        /// <param name="destZipFile">压缩后的 zip 文件</param>

        public void ZipFile(string source, string destZipFile)
        {
            if (!Directory.Exists(source) && !File.Exists(source))
                throw new Exception("压缩数据源不存在！");
            if (destZipFile == "")
                throw new Exception("非法目标路径！");
            // SetLevel takes a value from 0 to 9. The password is set only in this single-source
            // overload, and the array overload writes its entries without one.
            ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));
            s.SetLevel(6);
            s.Password = "ZIP_PASSWORD_PLACEHOLDER";
            try
            {
                ziplist(source, s, source);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Finish writes the archive's closing directory. Because it runs in finally, a
                // failed pack still leaves a closed archive file that may be incomplete.
                s.Finish();
                s.Close();

            }




        }
        /// <summary>
        /// 压缩指定的文件集合。
        /// </summary>
        /// <param name="source">数据源</param>
        /// <param name="destZipFile">压缩后的 zip 文件</param>

        public void ZipFile(string[] source, string destZipFile)
        {
            if (destZipFile == "")
                throw new Exception("非法目标路径！");

            // Every source is checked before the output file is created, so a missing source
            // leaves no new archive behind.
            for (int i = 0; i < source.Length; i++)
                if (!Directory.Exists(source[i]) && !File.Exists(source[i]))
                    throw new Exception("压缩数据源不存在！");

            ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));
            s.SetLevel(6);

            try
            {
                // Each source passes itself as the root, so its entry names are relative to that
                // source's own parent folder.
                for (int i = 0; i < source.Length; i++)
                    ziplist(source[i], s, source[i]);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                s.Finish();
                s.Close();

            }




        }

        /// <summary>
        /// strFile is the path being visited and staticFile is the root it came from. Any path that
        /// is not a file is treated as a directory and recursed into, and an empty directory adds
        /// no entry.
        /// </summary>
        private void ziplist(string strFile, ZipOutputStream s, string staticFile)
        {
            if (File.Exists(strFile))
            {
                zip(strFile, s, staticFile);
            }
            else
            {
                string[] filenames = Directory.GetFileSystemEntries(strFile);
                foreach (string file in filenames)
                {
                    ziplist(file, s, staticFile);
                }
            }
        }

        void zip(string strFile, ZipOutputStream s,string staticFile)
        {
            byte[] buffer = new byte[2048];
            using (FileStream fs = File.OpenRead(strFile))
            {
                // This strips everything up to the last backslash of the root. For example, root
                // "C:\data\docs" has its last backslash at index 7, so "C:\data\docs\a\b.txt"
                // becomes the entry name "docs\a\b.txt".
                string tempfile = strFile.Substring(staticFile.LastIndexOf("\\") + 1);
                ZipEntry entry = new ZipEntry(tempfile);
                // The entry is stamped with the current time, not the file's own timestamp.
                entry.DateTime = DateTime.Now;
                s.PutNextEntry(entry);
                int size;
                // When Read returns 0, the loop still writes a zero-length chunk before it exits.
                do
                {
                    size = fs.Read(buffer, 0, buffer.Length);
                    s.Write(buffer, 0, size);
                } while (size > 0);
            }
        }
        #endregion
    }
    #endregion
}
