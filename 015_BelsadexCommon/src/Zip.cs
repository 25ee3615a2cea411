using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Belsadex.Common
{
	/// <summary>
	/// 压缩文件类（申报数据包、反馈数据包的压缩与解压）
	/// </summary>
	public class Zip
	{
		/// <summary>
		/// 解压文件到指定目录
		/// </summary>
		public void UnZipFile(string sourceZipFile, string dest)
		{
			if (!File.Exists(sourceZipFile)) throw new Exception("压缩文件不存在！");
			new FastZip().ExtractZip(sourceZipFile, dest, null);
		}

		/// <summary>
		/// 将多个文件压缩为一个压缩文件，压缩包内只保留文件名
		/// </summary>
		public void ZipFile(string[] source, string destZipFile)
		{
			using (ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile)))
			{
				foreach (string file in source)
				{
					if (!File.Exists(file)) throw new Exception("压缩数据源不存在！");
					s.PutNextEntry(new ZipEntry(file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1)) { DateTime = DateTime.Now });
					byte[] data = File.ReadAllBytes(file);
					s.Write(data, 0, data.Length);
				}
			}
		}

		// From InvoiceAssistant.Common.Zip: a file or a whole folder into one archive (DatabaseInitForm backs up data.mdb with it).
		/// <summary>
		/// 压文件
		/// </summary>
		/// <param name="source">源文件或文件夹路径</param>
		/// <param name="destZipFile">压缩后文件的路径</param>
		public void ZipFile(string source, string destZipFile)
		{
			if (!Directory.Exists(source) && !File.Exists(source)) throw new Exception("压缩数据源不存在！");
			if (destZipFile == "") throw new Exception("非法目标路径！");

			ZipOutputStream s = new ZipOutputStream(File.Create(destZipFile));
			// The level runs from 0 (store only) to 9 (smallest output).
			s.SetLevel(6);

			try
			{
				ziplist(source, s, source);
			}
			catch (Exception err) { throw err; }
			finally
			{
				// Finish writes the central directory. Because it runs in finally, the file is
				// closed even after a failure, though it may then hold only part of the data.
				s.Finish();
				s.Close();
			}
		}

		/// <summary>
		/// Walks depth-first and turns only files into entries, so empty folders are not stored.
		/// staticFile stays the original root for every entry name.
		/// </summary>
		private void ziplist(string strFile, ZipOutputStream s, string staticFile)
		{
			if (File.Exists(strFile))
			{
				zip(strFile, s, staticFile);
			}
			else
			{
				string[] subFile = Directory.GetFileSystemEntries(strFile);

				foreach (string sub in subFile) ziplist(sub, s, staticFile);
			}
		}

		/// <summary>
		/// 压缩文件
		/// </summary>
		/// <param name="strFile">源文件路径</param>
		/// <param name="s">Zip输出流对象</param>
		/// <param name="staticFile">源文件目录</param>
		private void zip(string strFile, ZipOutputStream s, string staticFile)
		{
			byte[] buffer = new byte[2048];  //指定数据缓存区大小

			using (FileStream fileStream = File.OpenRead(strFile))
			{
				// Example: root "C:\data\docs" and file "C:\data\docs\a\b.txt" give the entry
				// "docs\a\b.txt". A root ending in "\" gives "a\b.txt", and a root with no "\"
				// keeps the whole path.
				string tempfile = strFile.Substring(staticFile.LastIndexOf("\\") + 1);
				ZipEntry entry = new ZipEntry(tempfile);
				entry.DateTime = DateTime.Now;

				s.PutNextEntry(entry);
				int sourceBytes;
				do
				{
					sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
					// The final pass writes zero bytes, which adds nothing to the entry.
					s.Write(buffer, 0, sourceBytes);
				}
				while (sourceBytes > 0);
			}
		}
	}
}
