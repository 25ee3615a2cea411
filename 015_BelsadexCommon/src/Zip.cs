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
	}
}
