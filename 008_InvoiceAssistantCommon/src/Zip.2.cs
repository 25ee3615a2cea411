/*
 * Wraps SharpZipLib streams to extract an archive into a folder and to pack files or folder trees
 * into one archive. ZipFile walks each source through ziplist, which recurses into directories and
 * hands each file to zip, the writer of a single entry. The top-level source path is passed down
 * unchanged and used to name every entry.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace InvoiceAssistant.Common
{
	public class Zip
	{
		public void UnZipFile(string sourceZipFile, string dest)
		{
			if (!File.Exists(sourceZipFile))
				throw new Exception("压缩文件不存在！");

			if (dest == "")
				throw new Exception("非法目标路径！");

			if (dest[dest.Length - 1] != Path.DirectorySeparatorChar)
				dest += Path.DirectorySeparatorChar;

			string destRoot = Path.GetFullPath(dest);

			using (ZipInputStream s = new ZipInputStream(File.OpenRead(sourceZipFile))) 
			{
				ZipEntry entry;

				while ((entry = s.GetNextEntry()) != null)
				{
					// The entry's folder part is appended to dest, e.g. entry a/b.txt gives dest,
					// then a, then a separator; if the resolved folder does not begin with
					// destRoot, the whole extraction stops with an exception.
					string dir = dest + Path.GetDirectoryName(entry.Name);
					if (dir[dir.Length - 1] != Path.DirectorySeparatorChar)
						dir += Path.DirectorySeparatorChar;

					string fileName = Path.GetFileName(entry.Name);

					if (!Path.GetFullPath(dir).StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
						throw new Exception("压缩文件包含非法路径！");

					if ( !Directory.Exists(dir) )
						Directory.CreateDirectory(dir);

					// Entries with an empty file name only create their folder.
					if (fileName != String.Empty) 
					{
						fileName = dir + fileName;

						using ( FileStream fs = File.Create(fileName) ) 
						{
							int size = 2048;
							byte[] data = new byte[2048];

							while (true) 
							{
								// Returns the current entry's bytes in chunks of up to 2048 and
								// returns 0 at the entry's end.
								size = s.Read(data, 0, data.Length);
								if (size > 0) 
								{
									fs.Write(data, 0, size);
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

		public void ZipFile(string source, string destZipFile)
		{
			if (!Directory.Exists(source) && !File.Exists(source))
				throw new Exception("压缩数据源不存在！");

			if (destZipFile == "")
				throw new Exception("非法目标路径！");

			ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));

			s.SetLevel(6); // 压缩质量和压缩速度的平衡点
			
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
				// Finish writes the archive's closing directory and Close releases the file; both
				// run even when ziplist throws.
				s.Finish();
				s.Close();
			}
		}

		public void ZipFile(string[] source, string destZipFile)
		{
			if (destZipFile == "")
				throw new Exception("非法目标路径！");

			// Every source is checked before the archive file is created, so one missing path
			// means no file is written.
			for (int i = 0; i < source.Length; i++)
			{
				if (!Directory.Exists(source[i]) && !File.Exists(source[i]))
					throw new Exception("压缩数据源不存在！");
			}

			ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));

			s.SetLevel(6); // 压缩质量和压缩速度的平衡点
			
			try
			{
				for (int i = 0; i < source.Length; i++)
				{
					ziplist(source[i], s, source[i]);
				}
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

		private void ziplist(string strFile, ZipOutputStream s, string staticFile)
		{
			if (File.Exists(strFile))
			{
				zip(strFile, s, staticFile);
			}
			else
			{
				string[] listSub = Directory.GetFileSystemEntries(strFile);

				foreach (string fileSub in listSub)
					ziplist(fileSub, s, staticFile);
			}
		}

		private void zip(string strFile, ZipOutputStream s, string staticFile)
		{
			byte[] buffer = new byte[2048];

			using ( FileStream fs = File.OpenRead(strFile) ) 
			{
				// Entry names keep the source's last folder name: staticFile C:\data\in with file
				// C:\data\in\sub\a.txt gives in\sub\a.txt.
				string tmpEntry = strFile.Substring(staticFile.LastIndexOf("\\")+1);
				ZipEntry entry = new ZipEntry(tmpEntry);
				entry.DateTime = DateTime.Now;

				s.PutNextEntry(entry);

				int sourceBytes;

				do 
				{
					sourceBytes = fs.Read(buffer, 0, buffer.Length);
					s.Write(buffer, 0, sourceBytes);
				} 
				while (sourceBytes > 0);
			}
		}
	}
}
