/*
 * Reads an invoice file into an Invoice object, choosing the parser by the file's extension. The
 * .ofd parser clears a temp folder under the application's startup path, unpacks the package there
 * with SharpZipLib, loads its ofd.xml and copies the CustomDatas entries, matched by their Name
 * attribute, into the result. The .pdf parser unpacks into the same temp folder and returns a new
 * Invoice.
 */
using System;
using System.Xml;
using System.IO;

namespace InvoiceAssistant.AutomaticInvoicing
{
	/// <summary>
	/// 発票分析工場類
	/// </summary>
	public class InvoiceAnalysisFactory
	{
		/// <summary>
		/// Extracts every entry of the zip archive under dest and creates folders as needed. It
		/// throws before opening anything if the archive is missing or dest is empty.
		/// </summary>
		private static void UnZipFile(string sourceZipFile, string dest)
		{
			if(!File.Exists(sourceZipFile))
			{
				throw new Exception("压缩文件不存在！");
			}
			if(dest == "")
			{
				throw new Exception("非法目标路径！");
			}
			// The trailing separator makes the prefix check below match whole folder names only.
			// With dest C:\a\, an entry resolving to C:\ab\ does not start with C:\a\ and is
			// rejected.
			if(dest[dest.Length - 1] != Path.DirectorySeparatorChar)
			{
				dest += Path.DirectorySeparatorChar;
			}
			string destFullPath = Path.GetFullPath(dest);
			
			using(ICSharpCode.SharpZipLib.Zip.ZipInputStream inpStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(sourceZipFile)))
			{
				ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
				while((theEntry = inpStream.GetNextEntry()) != null)
				{
					string directoryName = Path.GetFullPath(dest + Path.GetDirectoryName(theEntry.Name));
					// An entry at the archive root has an empty directory part, so it resolves to
					// dest itself; the added separator makes it equal destFullPath.
					if(directoryName[directoryName.Length - 1] != Path.DirectorySeparatorChar)
					{
						directoryName += Path.DirectorySeparatorChar;
					}
					if(!directoryName.StartsWith(destFullPath, StringComparison.OrdinalIgnoreCase))
					{
						throw new Exception("压缩文件包含非法路径！");
					}

					string fileName = Path.GetFileName(theEntry.Name);
					if(!Directory.Exists(directoryName)) 
					{
						Directory.CreateDirectory(directoryName);
					}

					// An entry with an empty file name is a folder entry, so only its directory is
					// created.
					if(fileName != string.Empty)
					{
						fileName = directoryName + fileName;
						using(FileStream fileStream = File.Create(fileName))
						{
							int bufSize = 2048;
							byte[] buffer = new byte[bufSize];
							// Copies the current entry in 2048-byte chunks. Read returns 0 at the
							// end of this entry, and GetNextEntry then moves on to the next one.
							while(true)
							{
								bufSize = inpStream.Read(buffer, 0, buffer.Length);
								if(bufSize > 0)
									fileStream.Write(buffer, 0, bufSize); 
								else 
									break; 
							}
						}	
					}
				}
			}
		}

		private static Invoice AnalysisPDF(string fileName)
		{
			Invoice invoice = new Invoice();
			string dest = System.Windows.Forms.Application.StartupPath;
			if(!dest.EndsWith("\\"))
			{
				dest += "\\";
			}
			// Removes any earlier temp folder and its contents, so no files from a previous
			// package remain.
			if(Directory.Exists(dest + "temp"))
			{
				Directory.Delete(dest + "temp", true);
			}
			UnZipFile(fileName, dest + "temp");

			return invoice;
		}

		private static Invoice AnalysisOFD(string fileName)
		{
			Invoice invoice = new Invoice();
			string dest = System.Windows.Forms.Application.StartupPath;
			if(!dest.EndsWith("\\"))
			{
				dest += "\\";
			}
			if(Directory.Exists(dest + "temp"))
			{
				Directory.Delete(dest + "temp", true);
			}
			UnZipFile(fileName, dest + "temp");

			// The XML path is fixed inside the temp folder, so Load throws if the package has no
			// ofd.xml at its root.
			string xmlFileName = dest + "temp\\ofd.xml";
			XmlDocument document = new XmlDocument();
			// With no resolver, Load does not fetch external resources such as DTDs.
			document.XmlResolver = null;
			document.Load(xmlFileName);

			XmlNamespaceManager manager = new XmlNamespaceManager(document.NameTable);
			manager.AddNamespace("ns", "http://www.ofdspec.org/2016");

			// If the document has no CustomDatas element, root is null and the loop below throws.
			XmlNode root = document.SelectSingleNode("//ns:CustomDatas", manager);

			string fpdm = "";
			string fphm = "";
			string jym = "";
			string gfsh = "";
			string xfsh = "";

			// These defaults are kept when a matching entry is absent: the date is today, the
			// amounts are zero and the strings are empty.
			DateTime invoiceDate = DateTime.Now.Date;
			decimal je = 0.00M;
			decimal se = 0.00M;

			foreach(XmlNode node in root.ChildNodes)
			{
				// Every child needs a Name attribute, or this line throws. Unknown names are
				// ignored, and a repeated name keeps its last value.
				switch(node.Attributes["Name"].Value)
				{
					case "发票代码":
						fpdm = node.InnerText;
						break;
					case "发票号码":
						fphm = node.InnerText;
						break;
					case "合计税额":
						se = Convert.ToDecimal(node.InnerText);
						break;
					case "合计金额":
						je = Convert.ToDecimal(node.InnerText);
						break;
					case "开票日期":
						// The text must match this pattern exactly, including the literal
						// characters, or ParseExact throws FormatException.
						invoiceDate = DateTime.ParseExact(node.InnerText, "yyyy年MM月dd日", null);
						break;
					case "校验码":
						jym = node.InnerText;
						break;
					case "购买方纳税人识别号":
						gfsh = node.InnerText;						
						break;
					case "销售方纳税人识别号":
						xfsh = node.InnerText;						
						break;
				}
			}

			invoice.Fpdm = fpdm;
			invoice.Fphm = fphm;
			invoice.Jym = jym;
			invoice.Kprq = invoiceDate;
			invoice.Gfsh = gfsh;
			invoice.Xfsh = xfsh;
			invoice.Je = je;
			invoice.Se = se;
			// Jshj is the sum of the two amounts, for example 100.00 + 13.00 = 113.00.
			invoice.Jshj = je + se;
			return invoice;
		}

		public static Invoice Analysis(string fileName)
		{
			// The extension is lower-cased first, so .OFD also matches. Any other extension
			// reaches the throw below.
			string extension = Path.GetExtension(fileName).ToLower();
			switch(extension)
			{
				case ".ofd":
					return AnalysisOFD(fileName);
				case ".pdf":
					return AnalysisPDF(fileName);
			}

			throw new Exception("不支持该类型的发票！");
		}
	}
}
