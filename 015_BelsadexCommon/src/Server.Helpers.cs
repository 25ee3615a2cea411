/*
 * Static helpers on the partial Server class for text normalisation, hashing and string
 * similarity, image compression and PDF output, and building, reading, encrypting and decrypting
 * tax-schema XML files. The PDF methods load itextsharp.dll at run time from an Assembly\V4.0
 * folder under the application start-up path and drive it entirely through reflection, so there is
 * no compile-time reference to it. Declaration files are read with DataSet.ReadXml; a failed read
 * calls DecryptSignedData on the same path and then reads once more. The directory overload of
 * ReadTssbXMLDataTable picks an index file and calls the single-file overload for each file it
 * lists. EncryptGZIPData and DecryptGZIPData are inverse pipelines (UTF-8, GZip, block RSA,
 * Base64) sharing RsaBlocks, and the three skeleton writers share CreateTssbXMLHeader and
 * AppendXmlNode.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace Belsadex.Common
{
    public partial class Server
    {
        /// <summary>
        /// Native export bound by entry point; both strings are marshalled as ANSI, and the
        /// returned pointer is read back as an ANSI string by ChinaPortXMLDecrypt, which is the
        /// only caller here.
        /// </summary>
        [DllImport("EportCrypto.dll", EntryPoint = "dataDecrypt2", CharSet = CharSet.Ansi)]
        private static extern IntPtr dataDecrypt2(string password, string xml);

        /// <summary>
        /// 根据文本内容生成SHA1Hash值串标识
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public static string StringToSHA1Hash(string inputString)
        {
            // SHA-1 yields 20 bytes and each is written as two lowercase hex digits, so the result
            // is always 40 characters; for example byte 0x0A becomes "0a". A null input fails in
            // GetBytes.
            var sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var bytes_in = System.Text.Encoding.UTF8.GetBytes(inputString);
            var bytes_out = sha.ComputeHash(bytes_in);
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < bytes_out.Length; i++)
                sb.AppendFormat("{0:x2}", bytes_out[i]);
            return sb.ToString();
        }

        /// <summary>
        /// 修复发票商品名称中的包含数量单价信息
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetFpSpmc(string text)
        {
            // Only a leading '*' triggers the change: everything up to and including the next '*'
            // is removed, so "*abc*apple" becomes "apple". A text with a single leading '*' and no
            // second one is returned unchanged.
            if (text.StartsWith("*"))
            {
                string s = text.Substring(1);
                if (s.IndexOf("*") >= 0)
                    text = s.Substring(s.IndexOf("*") + 1);
            }
            return text;
        }

        /// <summary>
        /// 转全角的函数(SBC case)
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>全角字符串</returns>
        /// <remarks>
        ///全角空格为12288，半角空格为32
        ///其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
        ///</remarks>
        public static string ToSBC(string input)
        {
            //半角转全角：
            char[] c = input.ToCharArray();
            // Each character is converted in place in the array, so the result always has the same
            // length as the input.
            for (int i = 0; i < c.Length; i++)
            {
                // Space is handled first because its full-width form (12288) does not follow the
                // fixed 65248 offset used for the other characters.
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                    continue;
                }
                // Every character below 127 other than space is shifted, including control
                // characters below 33; for example 'A' (65) becomes 65313, the full-width 'A'.
                if (c[i] < 127)
                    c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 转半角的函数(DBC case)
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>半角字符串</returns>
        ///<remarks>
        ///全角空格为12288，半角空格为32
        ///其他字符半角(33-126)与全角(65281-65374)的对应关系是：均相差65248
        ///</remarks>
        public static string ToDBC(string input)
        {
            char[] c = input.ToCharArray();
            // Inverse of ToSBC for the range it produces; characters outside the full-width block
            // are left as they are.
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                // Only 65281 to 65374 are shifted back, so the full-width 'A' (65313) becomes 65
                // and other CJK text is untouched.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        /// <summary>  
        /// 计算两个字符串的距离  
        /// </summary>  
        /// <param name="source">源字符串</param>  
        /// <param name="target">目标字符串</param>  
        /// <param name="similarity">相似度</param>  
        /// <param name="isCaseSensitive">是否不忽略字母的大小写  
        /// true 敏感：表示不忽略  
        /// false 不敏感：表示忽略  
        /// </param>  
        /// <returns>返回值越小，表示2个字符串相似度越高</returns>  
        public static int LevenshteinDistance(String source, String target, out double similarity, bool isCaseSensitive)
        {
            // Empty or null inputs short-circuit: two empties are identical (distance 0,
            // similarity 1), and one empty side costs one insertion per character of the other
            // side.
            if (string.IsNullOrEmpty(source))
            {
                if (string.IsNullOrEmpty(target))
                {
                    similarity = 1;
                    return 0;
                }
                similarity = 0;
                return target.Length;
            }

            if (string.IsNullOrEmpty(target))
            {
                similarity = 0;
                return source.Length;
            }
            string src, tar;
            if (isCaseSensitive == true)
            {
                src = source;
                tar = target;
            }
            else
            {
                // Case-insensitive mode lowercases both strings before the table is built, so
                // "ABC" and "abc" give distance 0.
                src = source.ToLower();
                tar = target.ToLower();
            }
            var sl = src.Length;

            var tl = tar.Length;

            // dist[i, j] holds the edit count needed to turn the first i characters of src into
            // the first j of tar; the extra row and column stand for the empty prefix.
            var dist = new int[sl + 1, tl + 1];

            // First column and row are the cost of deleting or inserting every character of a
            // prefix, the base the recurrence builds on.
            for (var i = 0; i <= sl; i++)
                dist[i, 0] = i;

            for (var j = 1; j <= tl; j++)
                dist[0, j] = j;

            for (var i = 1; i <= sl; i++)
            {
                var sChar = src[i - 1];

                for (var j = 1; j <= tl; j++)
                {
                    var tChar = tar[j - 1];

                    // Equal characters carry the diagonal value over; otherwise the cheapest of
                    // substitution (diagonal), deletion (above) or insertion (left) plus one is
                    // taken.
                    if (sChar == tChar)
                        dist[i, j] = dist[i - 1, j - 1];
                    else
                        dist[i, j] = Math.Min(dist[i - 1, j - 1],
                            Math.Min(dist[i - 1, j], dist[i, j - 1])) + 1;
                }
            }
            // The distance never exceeds the longer length, so similarity stays between 0 and 1;
            // "kitten" and "sitting" give distance 3 and similarity (7 - 3) / 7, about 0.571.
            var m = Math.Max(sl, tl);
            //相似度 = (两者长度的较大值 - 距离值) / 两者长度的较大值  
            similarity = (double)(m - dist[sl, tl]) / (double)m;
            return dist[sl, tl];
        }

        /// <summary>
        /// 压缩图像
        /// </summary>
        /// <param name="sourceFileName">原文件路径</param>
        /// <param name="destFileName">生成文件路径</param>
        /// <param name="flag">压缩质量默认为90%</param>
        /// <param name="size">压缩比例</param>
        /// <param name="sfsc">是否压缩文件尺寸小于规定值的图片 </param>
        /// <returns></returns>
        public static bool CompressImage(string sourceFileName, string destFileName, int flag, int size, bool sfsc)
        {
            // size is in kilobytes; with sfsc true and size 200, any source under 204800 bytes is
            // copied rather than re-encoded.
            FileInfo fi = new FileInfo(sourceFileName);
            if (sfsc && (fi.Length < size * 1024))
            {

                // FileInfo.CopyTo without the overwrite flag throws when destFileName already
                // exists.
                fi.CopyTo(destFileName);//文件比size小时，不压缩
                return true;
            }

            // Image.FromFile keeps the source file open until image is disposed in the finally
            // block.
            Image image = Image.FromFile(sourceFileName);
            ImageFormat imageFormat = image.RawFormat;
            Bitmap img = new Bitmap(image.Width, image.Height);
            Graphics graphics = Graphics.FromImage(img);
            // Redrawing onto a white-cleared bitmap of the same size flattens any transparency to
            // white before encoding.
            graphics.Clear(Color.White);
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);

            graphics.Dispose();
            //以下代码为保存图片时，设置压缩质量 
            EncoderParameters encoderParams = new EncoderParameters();
            long[] quality = new long[1];

            // flag is passed straight through as the encoder quality value, which JPEG reads on a
            // 0 to 100 scale.
            quality[0] = flag;
            EncoderParameter encoderParam = new EncoderParameter(Encoder.Quality, quality);
            encoderParams.Param[0] = encoderParam;
            try
            {
                //获得包含有关内置图像编码解码器的信息的ImageCodecInfo 对象。 
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                ImageCodecInfo jpegICI = null;

                for (int x = 0; x < arrayICI.Length; x++)
                {
                    // The encoder is found by its FormatDescription; when a JPEG encoder exists,
                    // the output is always JPEG whatever the source format or the extension of
                    // destFileName.
                    if (arrayICI[x].FormatDescription.Equals("JPEG"))
                    {
                        jpegICI = arrayICI[x];//设置JPEG编码 
                        break;
                    }
                }

                if (jpegICI != null)
                {
                    // Saving here overwrites destFileName, which is what lets the recursive pass
                    // below replace an earlier, larger attempt.
                    img.Save(destFileName, jpegICI, encoderParams);
                    ////递归 直到生成的图像文件小于指定大小
                    FileInfo zfi = new FileInfo(destFileName);
                    // When the output is still larger than size kilobytes, the method calls itself
                    // with quality lowered by 10 (90, 80, 70 and so on) and sfsc false so the copy
                    // shortcut is skipped; each pass re-reads and re-encodes the original source.
                    if (zfi.Length > 1024 * (size))
                    {
                        flag -= 10;
                        CompressImage(sourceFileName, destFileName, flag, size, false);
                    }
                }
                else
                {
                    // Without a JPEG encoder the bitmap is saved in the source's raw format, and
                    // the quality parameters are not used.
                    img.Save(destFileName, imageFormat);
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Both GDI+ objects are released on every path, including the catch that turns any
                // failure into a false result.
                image.Dispose();
                img.Dispose();
            }
        }

        /// <summary>
        /// 图片转换为PDF文件
        /// </summary>
        /// <param name="image">图片对象</param>
        /// <param name="pdfFileName">生成的PDF文件名</param>
        public static void ImageToPdf(Image image, string pdfFileName)
        {
            // The cast to object routes every public overload into the private one, where iText's
            // Image.GetInstance overload is chosen by reflection from the runtime type of the
            // argument.
            ImageToPdf((object)image, pdfFileName);
        }

        /// <summary>
        /// 图片转换为PDF文件
        /// </summary>
        /// <param name="imageFileName">已存在的图片文件名</param>
        /// <param name="pdfFileName">生成的PDF文件名</param>
        public static void ImageToPdf(string imageFileName, string pdfFileName)
        {
            ImageToPdf((object)imageFileName, pdfFileName);
        }

        /// <summary>
        /// 图片转换为PDF文件
        /// </summary>
        /// <param name="stream">图片流</param>
        /// <param name="pdfFileName">生成的PDF文件名</param>
        public static void ImageToPdf(Stream stream, string pdfFileName)
        {
            ImageToPdf((object)stream, pdfFileName);
        }

        static void ImageToPdf(object obj, string pdfFileName)
        {
            // The library path is built from the start-up folder with a trailing backslash, so the
            // DLL must sit in Assembly\V4.0 beside the executable.
            string _assemblyPath = System.Windows.Forms.Application.StartupPath;
            if (!_assemblyPath.EndsWith("\\"))
                _assemblyPath += "\\";
            _assemblyPath += "Assembly\\V4.0\\";
            // Checking for the file first gives a clear failure message instead of a reflection
            // load error.
            if (!System.IO.File.Exists(_assemblyPath + "itextsharp.dll"))
                throw new Exception("PDF转换组件加载失败！");
            // All iText types are looked up by full name from the loaded assembly; a missing type
            // name would leave a null Type and fail at first use.
            Assembly ass = System.Reflection.Assembly.LoadFrom(_assemblyPath + "itextsharp.dll");
            System.Type itImage = ass.GetType("iTextSharp.text.Image");
            System.Type itRectangle = ass.GetType("iTextSharp.text.Rectangle");
            System.Type itDocument = ass.GetType("iTextSharp.text.Document");
            System.Type itPdfWriter = ass.GetType("iTextSharp.text.pdf.PdfWriter");

            // GetInstance is invoked as a public static method with obj as its only argument, so
            // obj must be one of the types that iText accepts.
            object imageInstance = itImage.InvokeMember("GetInstance", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { obj });
            // The page rectangle is taken from the image's own Width and Height, and the Document
            // below is created with all four margins at zero, so the image fills the single page
            // exactly.
            object rect = System.Activator.CreateInstance(itRectangle, new object[] { itImage.GetProperty("Width").GetValue(imageInstance, null), itImage.GetProperty("Height").GetValue(imageInstance, null) });
            //创建文档
            object doc = System.Activator.CreateInstance(itDocument, new object[] { rect, 0, 0, 0, 0 });

            // FileMode.Create replaces any existing PDF. The writer must be bound to the document
            // and stream before Open, and Close is what writes the finished PDF out.
            FileStream fs = new FileStream(pdfFileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            //设置生成的路径
            itPdfWriter.InvokeMember("GetInstance", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { doc, fs });
            //打开文档
            itDocument.GetMethod("Open").Invoke(doc, null);
            //设置一页
            itDocument.GetMethod("NewPage").Invoke(doc, null);
            //加入图片
            itDocument.GetMethod("Add").Invoke(doc, new object[] { imageInstance });
            //关闭文档
            itDocument.GetMethod("Close").Invoke(doc, null);
        }

        /// <summary>
        /// 添加二维码到PDF
        /// </summary>
        /// <param name="pdfStream">原始Stream对象</param>
        /// <param name="qrCode">二维码</param>
        /// <returns>添加了二维码的stream</returns>
        public static System.IO.MemoryStream AddQRCodeToPdf(Stream pdfStream, string qrCode, int x, int y)
        {
            // Same run-time loading of itextsharp.dll as ImageToPdf, with the same failure when
            // the file is absent.
            string _assemblyPath = System.Windows.Forms.Application.StartupPath;
            if (!_assemblyPath.EndsWith("\\"))
                _assemblyPath += "\\";
            _assemblyPath += "Assembly\\V4.0\\";
            if (!System.IO.File.Exists(_assemblyPath + "itextsharp.dll"))
                throw new Exception("PDF转换组件加载失败！");

            // The stamper writes the modified PDF into this in-memory stream rather than to a
            // file.
            MemoryStream outputStream = new System.IO.MemoryStream();

            Assembly ass = System.Reflection.Assembly.LoadFrom(_assemblyPath + "itextsharp.dll");
            System.Type itImage = ass.GetType("iTextSharp.text.Image");
            System.Type itPdfReader = ass.GetType("iTextSharp.text.pdf.PdfReader");
            System.Type itPdfStamper = ass.GetType("iTextSharp.text.pdf.PdfStamper");
            System.Type itPdfContentByte = ass.GetType("iTextSharp.text.pdf.PdfContentByte");

            // The reader is given the stream from its start, so a caller that has just written or
            // read pdfStream does not need to rewind it.
            pdfStream.Seek(0, System.IO.SeekOrigin.Begin);
            object rdr = Activator.CreateInstance(itPdfReader, new object[] { pdfStream });
            object stp = Activator.CreateInstance(itPdfStamper, new object[] { rdr, outputStream });
            // GetOverContent(1) draws on top of the first page only; later pages are copied
            // unchanged.
            object cb = itPdfStamper.GetMethod("GetOverContent").Invoke(stp, new object[] { 1 });

            MemoryStream ms = new System.IO.MemoryStream();

            // The bitmap that GetEwmcodeImage returns for qrCode is encoded as PNG into a second
            // memory stream and rewound so iText reads it from the first byte.
            Bitmap bp = GetEwmcodeImage(qrCode);
            bp.Save(ms, ImageFormat.Png);
            ms.Seek(0, System.IO.SeekOrigin.Begin);
            object instance = itImage.InvokeMember("GetInstance", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static, null, null, new object[] { ms });
            // The image is scaled to 40 percent of its pixel size, chosen through the ScalePercent
            // overload that takes one float.
            itImage.GetMethod("ScalePercent", new Type[] { typeof(float) }).Invoke(instance, new object[] { 40f });
            // x and y are absolute positions in PDF page units for the image's lower-left corner.
            itImage.GetMethod("SetAbsolutePosition").Invoke(instance, new object[] { x, y });
            itPdfContentByte.GetMethod("AddImage", new Type[] { itImage }).Invoke(cb, new object[] { instance });

            // Closing the stamper is what writes the stamped PDF into outputStream; reading it
            // before Close would give incomplete bytes.
            itPdfStamper.GetMethod("Close").Invoke(stp, null);

            // ToArray still works after the stream is closed, and wrapping the bytes in a new
            // MemoryStream gives the caller an open stream at position zero.
            byte[] bs = outputStream.ToArray();
            return new System.IO.MemoryStream(bs);
        }

        /// <summary>
        /// 调用海关COM组件解码
        /// </summary>
        /// <param name="password">密码</param>
        /// <param name="xml">需处理XML</param>
        /// <returns>解码处理后XML</returns>
        public static string ChinaPortXMLDecrypt(string password, string xml)
        {
            try
            {
                // The native call returns a pointer to an ANSI string, which is copied into a
                // managed string immediately.
                IntPtr p = dataDecrypt2(password, xml);
                return Marshal.PtrToStringAnsi(p);
            }
            catch
            {
                // Any failure, such as the native DLL or entry point not being found, is replaced
                // by one generic exception and the original error is not kept.
                throw new Exception("系统文件丢失，解密失败！");
            }
        }

        /// <summary>
        /// 转换为数据库字段名
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public static string ConvertColumnName(string columnName)
        {
            // Two directions share one method: names containing '_' become camel case, and names
            // without '_' become underscore-separated lowercase.
            var sb = new System.Text.StringBuilder();
            char[] cs = columnName.ToCharArray();
            char[] cup = columnName.ToUpper().ToCharArray();
            char[] clow = columnName.ToLower().ToCharArray();

            if (columnName.IndexOf("_") >= 0)
            {
                for (int i = 0; i < cs.Length; i++)
                {
                    // A character following an underscore is uppercased only when i > 1, so
                    // "ab_cd" becomes "abCd" while "_ab" stays "ab"; every other character is
                    // lowercased.
                    if (i > 1 && cs[i - 1] == '_') sb.Append(cup[i].ToString());
                    else sb.Append(clow[i].ToString());
                }
                // Underscores are removed only after the loop because the loop still needs them to
                // decide which character to uppercase.
                return sb.ToString().Replace("_", "");
            }
            else
            {
                for (int i = 0; i < cs.Length; i++)
                {
                    // A character equal to its uppercase form gets an underscore before it; this
                    // matches capitals and also digits and other caseless characters, so
                    // "userName" becomes "user_name" and "Id1" becomes "_id_1".
                    if (cs[i] == cup[i])
                    {
                        sb.Append("_");
                    }
                    sb.Append(clow[i].ToString());
                }
                return sb.ToString();
            }

        }

        /// <summary>
        /// 构建特殊商标税报文头
        /// </summary>
        /// <param name="xsiType"></param>
        /// <param name="xsdName"></param>
        /// <returns></returns>
        public static XmlDocument CreateTssbXMLHeader(string xsiType, string xsdName)
        {
            // Builds only the declaration and an empty taxML root; callers append their grid
            // elements and save.
            var xml = new XmlDocument();
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "UTF-8", null));
            // The root is created with no namespace URI, which is why callers can find it with
            // SelectSingleNode("taxML") without a namespace manager.
            XmlElement root = xml.CreateElement("taxML");
            XmlAttribute xsiAttr = xml.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            xsiAttr.Value = xsiType;
            root.Attributes.Append(xsiAttr);
            // These three attributes are always written with the literal value "String".
            root.SetAttribute("bbh", "String");
            root.SetAttribute("xmlbh", "String");
            root.SetAttribute("xmlmc", "String");

            // schemaLocation pairs the namespace with xsdName separated by a space, as
            // xsi:schemaLocation expects.
            XmlAttribute locAttr = xml.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            locAttr.Value = "http://www.chinatax.gov.cn/dataspec/ " + xsdName;
            root.Attributes.Append(locAttr);

            // xmlns is added as a plain attribute, so in the DOM the root and the children created
            // later keep an empty namespace URI.
            root.SetAttribute("xmlns", "http://www.chinatax.gov.cn/dataspec/");

            xml.AppendChild(root);

            return xml;
        }

        /// <summary>
        /// 读取特殊商标税发票清单数据表
        /// </summary>
        /// <param name="xmlFileName"></param>
        /// <returns></returns>
        public static DataTable ReadTssbXMLDataTable(string xmlFileName)
        {
            // Reads a single file into a DataSet whose inferred tables follow the XML nesting.
            var ds = new DataSet();
            try
            {
                ds.ReadXml(xmlFileName);
            }
            catch
            {
                // A failed parse is taken to mean a signed or encrypted file; the retry reads the
                // same path, so it only succeeds if DecryptSignedData leaves readable XML there,
                // and a second failure propagates.
                DecryptSignedData(xmlFileName);
                ds.ReadXml(xmlFileName);
            }
            // Any file that does not produce exactly three tables returns null, which the
            // directory overload skips for every file after the first.
            if (ds.Tables.Count == 3)
            {
                // The third table is copied so that dropping its last column does not change the
                // DataSet's own table.
                DataTable dt = ds.Tables[2].Copy();
                dt.Columns.RemoveAt(ds.Tables[2].Columns.Count - 1);
                return dt;
            }
            return null;
        }

        /// <summary>
        /// 压缩并加密申报业务数据：GZip压缩后按公钥分段RSA加密，再转为Base64串；公钥为空时只压缩
        /// </summary>
        /// <param name="data">业务数据</param>
        /// <param name="publicKey">Base64的公钥(SubjectPublicKeyInfo)</param>
        public static string EncryptGZIPData(string data, string publicKey)
        {
            // The GZip stream is disposed before ToArray so that its footer is flushed into ms;
            // ToArray still works on the closed MemoryStream.
            MemoryStream ms = new MemoryStream();
            using (GZipStream gz = new GZipStream(ms, CompressionMode.Compress))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
                gz.Write(bytes, 0, bytes.Length);
            }
            byte[] result = ms.ToArray();
            // Only an empty string skips encryption; a null key reaches Convert.FromBase64String
            // and throws.
            if (publicKey != "")
            {
                //公钥：SEQUENCE{算法标识, BIT STRING{SEQUENCE{模数, 指数}}}
                byte[] der = Convert.FromBase64String(publicKey);
                // pos is a cursor into the DER bytes and len reads one length field at pos and
                // advances past it.
                int pos = 0;
                Func<int> len = delegate
                {
                    int l = der[pos++];
                    // Short form is a single byte; above 0x80 the low bits give how many bytes
                    // follow, read big-endian, so 82 01 0A yields n = 2 and length 266.
                    if (l > 0x80) { int n = l & 0x7f; l = 0; while (n-- > 0) l = l * 256 + der[pos++]; }
                    return l;
                };
                // Skips the outer SEQUENCE tag and length, the algorithm SEQUENCE tag, its length
                // and content, the BIT STRING tag and length, its unused-bits byte, and the inner
                // SEQUENCE tag and length, leaving pos on the modulus INTEGER.
                pos++; len(); pos++; int algorithmLength = len(); pos += algorithmLength; pos++; len(); pos++; pos++; len();
                RSAParameters p = new RSAParameters();
                // After the INTEGER tag and length, leading zero bytes are dropped because
                // RSAParameters wants the unsigned modulus; a 2048-bit key encoded in 257 bytes
                // with a leading 0x00 gives a 256-byte modulus.
                pos++; int ml = len(); while (der[pos] == 0) { pos++; ml--; }
                p.Modulus = new byte[ml]; Array.Copy(der, pos, p.Modulus, 0, ml); pos += ml;
                // The exponent INTEGER is copied as is, for example the three bytes 01 00 01.
                pos++; int el = len();
                p.Exponent = new byte[el]; Array.Copy(der, pos, p.Exponent, 0, el);
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                rsa.ImportParameters(p);
                // PKCS#1 v1.5 padding (the false flag) needs 11 bytes per block, so a 2048-bit key
                // encrypts 245-byte chunks, each producing a 256-byte ciphertext block.
                result = RsaBlocks(result, rsa.KeySize / 8 - 11, delegate (byte[] b) { return rsa.Encrypt(b, false); });
            }
            return Convert.ToBase64String(result);
        }

        /// <summary>
        /// 解密并解压申报业务数据，EncryptGZIPData的逆过程；私钥(XML格式)为空时只解压
        /// </summary>
        public static string DecryptGZIPData(string data, string privateKey)
        {
            // Reverses EncryptGZIPData: Base64 decode, optional block decryption, then GZip
            // decompression read back as UTF-8 text.
            byte[] bytes = RsaDecrypt(Convert.FromBase64String(data), privateKey);
            using (GZipStream gz = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(gz, System.Text.Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static byte[] RsaDecrypt(byte[] data, string privateKey)
        {
            // An empty key means the data was only compressed, so the bytes pass through
            // unchanged.
            if (privateKey == "")
                return data;
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            // Ciphertext blocks are always a full modulus long, so decryption splits on KeySize /
            // 8, such as 256 bytes for a 2048-bit key, not the 245 used when encrypting.
            return RsaBlocks(data, rsa.KeySize / 8, delegate (byte[] b) { return rsa.Decrypt(b, false); });
        }

        private static byte[] RsaBlocks(byte[] data, int size, Func<byte[], byte[]> crypt)
        {
            MemoryStream ms = new MemoryStream();
            // Splits data into consecutive chunks of size bytes and concatenates the transformed
            // output in order; size must be positive, and empty data gives an empty result.
            for (int i = 0; i < data.Length; i += size)
            {
                // Only the last chunk can be shorter: 500 bytes at size 245 become chunks of 245,
                // 245 and 10.
                byte[] block = new byte[Math.Min(size, data.Length - i)];
                Array.Copy(data, i, block, 0, block.Length);
                byte[] done = crypt(block);
                ms.Write(done, 0, done.Length);
            }
            return ms.ToArray();
        }

        /// <summary>
        /// 解密申报系统反馈文件：ywxx节点为反馈数据Zip包(Base64，有私钥时为分段RSA加密)，解压到指定目录(含fkxx目录)
        /// </summary>
        public static void DecryptTssbFkXMLFile(string fileName, string privateKey, string path)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs and external entities referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(fileName);
            // local-name() matches the first ywxx element whatever its namespace; a file without
            // one makes SelectSingleNode return null and the InnerText access throws.
            byte[] bytes = RsaDecrypt(Convert.FromBase64String(doc.SelectSingleNode("//*[local-name()='ywxx']").InnerText), privateKey);
            if (!path.EndsWith("\\")) path += "\\";
            // The decoded bytes are written to a fixed fkxx.zip in the target folder, replacing
            // any file of that name.
            File.WriteAllBytes(path + "fkxx.zip", bytes);
            // Zip.UnZipFile extracts the archive into path, and the temporary archive is deleted
            // afterwards.
            new Zip().UnZipFile(path + "fkxx.zip", path);
            File.Delete(path + "fkxx.zip");
        }

        /// <summary>
        /// 读取特殊商标税发票清单数据表
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bzdsDm"></param>
        /// <returns></returns>
        public static DataTable ReadTssbXMLDataTable(string path, string bzdsDm)
        {
            // Unlike the methods that append a backslash, this one uses the platform separator.
            if (path[path.Length - 1] != Path.DirectorySeparatorChar) path += Path.DirectorySeparatorChar;
            var dtresult = (DataTable)null;
            var ds = new DataSet();
            string xmlFileName = "";
            // Later checks overwrite earlier ones, so the precedence is a CKTSJA*fbqd.XML match
            // first, then CKTSwtdbtsfbqd, CKTSmtsslfbqd and CKTSmdtslfbqd; when several CKTSJA
            // files match, the first name GetFiles returns is used.
            if (File.Exists(path + "CKTSmdtslfbqd.XML")) xmlFileName = path + "CKTSmdtslfbqd.XML";
            if (File.Exists(path + "CKTSmtsslfbqd.XML")) xmlFileName = path + "CKTSmtsslfbqd.XML";
            if (File.Exists(path + "CKTSwtdbtsfbqd.XML")) xmlFileName = path + "CKTSwtdbtsfbqd.XML";
            string[] filenames = Directory.GetFiles(path, "CKTSJA*fbqd.XML");
            if (filenames.Length > 0) xmlFileName = filenames[0];
            // Same decrypt-and-retry fallback as the single-file overload; with no index file
            // found, xmlFileName stays empty and the read fails.
            try
            {
                ds.ReadXml(xmlFileName);
            } catch
            {
                DecryptSignedData(xmlFileName);
                ds.ReadXml(xmlFileName);
            }

            // The index file must produce four tables; its fourth table lists the data files, one
            // per row, in its wjm column.
            if (ds.Tables.Count == 4)
            {
                // Single quotes in bzdsDm are doubled so the value stays one string literal in the
                // Select filter, and a null code is matched as an empty string.
                var aryRowsSbf = ds.Tables[3].Select("bzdsDm='" + (bzdsDm ?? "").Replace("'", "''") + "'");
                DataTable dt;
                foreach (DataRow drXmlSbf in aryRowsSbf)
                {
                    // The first data file that returns a table becomes the result; a null result
                    // leaves dtresult null, so the next row is tried as the first one again.
                    if (dtresult == null)
                    {
                        dtresult = ReadTssbXMLDataTable(path + (string)drXmlSbf["wjm"]);
                        // For code "0301000001", a first table with more than 500 rows is returned
                        // at once and the remaining files are not read.
                        if (bzdsDm == "0301000001" && dtresult.Rows.Count > 500) return dtresult;
                    }
                    else
                    {
                        // Each later file's rows are copied into the first table with ImportRow,
                        // so all files are expected to share its columns.
                        dt = ReadTssbXMLDataTable(path + (string)drXmlSbf["wjm"]);
                        if (dt == null)
                            continue;
                        foreach (DataRow dr in dt.Rows)
                        {
                            dtresult.ImportRow(dr);
                        }
                    }
                }
                return dtresult;
            }
            // Null is returned when the index does not have four tables, and also from above when
            // no row matches bzdsDm.
            return null;
        }


        static void AppendXmlNode(XmlDocument document, XmlElement parentNode, string name, string value)
        {
            var element = document.CreateElement(name);
            // A null value leaves the new element without content; every caller here passes a
            // string.
            if (value != null) element.InnerText = value;
            parentNode.AppendChild(element);
        }
        /// <summary>
        /// 创建内搜报报文
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sysinf"></param>
        static void CreateNsbbXML(string path, DataRow sysinf)
        {
            // Each skeleton writer saves to a fixed file name in path, replacing an earlier file
            // of that name.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName = path + "CKTS_0305001012_0001.xml";
            var xml = CreateTssbXMLHeader("cktsmdtslnsbxxYwbw", "CKTS_0305001012_0001.xsd");
            XmlNode root = xml.SelectSingleNode("taxML");

            var xmlTsxx = xml.CreateElement("cktsmdtslnsbxxGrid");

            var gridRow = xml.CreateElement("cktsmdtslnsbxxGridlb");
            // sb_ym is the only value taken from sysinf and must hold a string; the cast fails on
            // DBNull.
            AppendXmlNode(xml, gridRow, "sbYm", (string)sysinf["sb_ym"]);
            AppendXmlNode(xml, gridRow, "rmbAmt", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtLj", "0");
            AppendXmlNode(xml, gridRow, "bmzdkse", "0");
            AppendXmlNode(xml, gridRow, "bmzdkseLj", "0");
            AppendXmlNode(xml, gridRow, "xxse", "0");
            AppendXmlNode(xml, gridRow, "jxse", "0");
            AppendXmlNode(xml, gridRow, "sqldse", "0");
            AppendXmlNode(xml, gridRow, "jxsezc", "0");
            AppendXmlNode(xml, gridRow, "ytse", "0");
            AppendXmlNode(xml, gridRow, "cbse", "0");
            AppendXmlNode(xml, gridRow, "ydkse", "0");
            AppendXmlNode(xml, gridRow, "sdkse", "0");
            AppendXmlNode(xml, gridRow, "ynse", "0");
            AppendXmlNode(xml, gridRow, "qmldse", "0");
            // All amounts are written as "0" with sbFlag "R" and the remaining flags and note left
            // empty.
            AppendXmlNode(xml, gridRow, "sbFlag", "R");
            AppendXmlNode(xml, gridRow, "shFlag", "");
            AppendXmlNode(xml, gridRow, "note", "");
            AppendXmlNode(xml, gridRow, "flag", "");
            xmlTsxx.AppendChild(gridRow);

            root.AppendChild(xmlTsxx);
            xml.Save(fileName);
        }
        /// <summary>
        /// 创建美达特汇总报文
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sysinf"></param>
        static void CreateMdthzbXML(string path, DataRow sysinf)
        {
            // Same skeleton pattern with a longer zeroed field list; element names are written
            // verbatim and their casing differs from the sibling writers (sbym here, sbYm there),
            // so each name must be kept exactly as written.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName = path + "CKTS_0305001016_0001.xml";
            var xml = CreateTssbXMLHeader("cktsmdtsltshzxxYwbw", "CKTS_0305001016_0001.xsd");
            XmlNode root = xml.SelectSingleNode("taxML");

            var xmlTsxx = xml.CreateElement("cktsmdtsltshzxxGrid");

            var gridRow = xml.CreateElement("cktsmdtsltshzxxGridlb");
            // The single row holds sb_ym plus zeroed current-period fields, followed by the fields
            // whose names end in Lj.
            AppendXmlNode(xml, gridRow, "sbym", (string)sysinf["sb_ym"]);
            AppendXmlNode(xml, gridRow, "usdAmtHw", "0");
            AppendXmlNode(xml, gridRow, "usdAmtLw", "0");
            AppendXmlNode(xml, gridRow, "usdAmt", "0");

            AppendXmlNode(xml, gridRow, "rmbamthw", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtLw", "0");
            AppendXmlNode(xml, gridRow, "dqmdtckhwlwxse", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtZf", "0");
            AppendXmlNode(xml, gridRow, "rmbamt", "0");
            AppendXmlNode(xml, gridRow, "rmbCe", "0");
            AppendXmlNode(xml, gridRow, "dqdzbqAmt", "0");
            AppendXmlNode(xml, gridRow, "dqdzqqAmt", "0");
            AppendXmlNode(xml, gridRow, "dqdzbqLw", "0");
            AppendXmlNode(xml, gridRow, "dqdzqqLw", "0");
            AppendXmlNode(xml, gridRow, "qqdzqqAmt", "0");
            AppendXmlNode(xml, gridRow, "qqdzqqLw", "0");
            AppendXmlNode(xml, gridRow, "qqdzsqAmt", "0");

            AppendXmlNode(xml, gridRow, "qqxxsqAmt", "0");
            AppendXmlNode(xml, gridRow, "qbdzxxqqckhwxse", "0");
            AppendXmlNode(xml, gridRow, "qbdzqqysfwmdtsjsje", "0");
            AppendXmlNode(xml, gridRow, "dzqqAmt", "0");
            AppendXmlNode(xml, gridRow, "msUsdAmt", "0");
            AppendXmlNode(xml, gridRow, "msRmbAmt", "0");
            AppendXmlNode(xml, gridRow, "qbckUsdAmt", "0");
            AppendXmlNode(xml, gridRow, "qbckRmbAmt", "0");
            AppendXmlNode(xml, gridRow, "bymdtAmt", "0");
            AppendXmlNode(xml, gridRow, "ztsceHw", "0");
            AppendXmlNode(xml, gridRow, "ztsceLw", "0");
            AppendXmlNode(xml, gridRow, "ztsce", "0");
            AppendXmlNode(xml, gridRow, "sqbmzdkdje", "0");

            AppendXmlNode(xml, gridRow, "bmzdkdje", "0");
            AppendXmlNode(xml, gridRow, "bmzdkse", "0");
            AppendXmlNode(xml, gridRow, "bmzdkseCe", "0");
            AppendXmlNode(xml, gridRow, "jzbmzdkdje", "0");
            AppendXmlNode(xml, gridRow, "tsAmtHw", "0");
            AppendXmlNode(xml, gridRow, "tsAmtLw", "0");
            AppendXmlNode(xml, gridRow, "tsamt", "0");
            AppendXmlNode(xml, gridRow, "sqjzmdtdje", "0");
            AppendXmlNode(xml, gridRow, "mdtdje", "0");
            AppendXmlNode(xml, gridRow, "mdtse", "0");
            AppendXmlNode(xml, gridRow, "jzmdtdje", "0");
            AppendXmlNode(xml, gridRow, "qmldse", "0");
            AppendXmlNode(xml, gridRow, "jsqmldse", "0");

            AppendXmlNode(xml, gridRow, "ytsehw", "0");
            AppendXmlNode(xml, gridRow, "ytselw", "0");
            AppendXmlNode(xml, gridRow, "ytse", "0");
            AppendXmlNode(xml, gridRow, "mdseHw", "0");
            AppendXmlNode(xml, gridRow, "mdseLw", "0");
            AppendXmlNode(xml, gridRow, "mdse", "0");
            AppendXmlNode(xml, gridRow, "sbFlag", "R");
            AppendXmlNode(xml, gridRow, "shFlag", "");
            AppendXmlNode(xml, gridRow, "note", "");
            AppendXmlNode(xml, gridRow, "flag", "");
            // The fields from here on, whose names end in Lj, are zero-filled like the rest; only
            // sbFlag carries a non-empty value.
            AppendXmlNode(xml, gridRow, "usdAmtLj", "0");
            AppendXmlNode(xml, gridRow, "usdAmtHwLj", "0");
            AppendXmlNode(xml, gridRow, "usdAmtLwLj", "0");
            AppendXmlNode(xml, gridRow, "mdtckxseLj", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtZfLj", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtLj", "0");
            AppendXmlNode(xml, gridRow, "dqdzbqAmtLj", "0");
            AppendXmlNode(xml, gridRow, "dqdzqqAmtLj", "0");
            AppendXmlNode(xml, gridRow, "dqdzqqLwLj", "0");
            AppendXmlNode(xml, gridRow, "dqdzbqLwLj", "0");
            AppendXmlNode(xml, gridRow, "QQDZSQAMTLj", "0");
            AppendXmlNode(xml, gridRow, "qqdzqqLwLj", "0");
            AppendXmlNode(xml, gridRow, "dqdzqqAmtQbLj", "0");
            AppendXmlNode(xml, gridRow, "qbdzysjsAmtLj", "0");
            AppendXmlNode(xml, gridRow, "msUsdAmtLj", "0");
            AppendXmlNode(xml, gridRow, "msRmbAmtLj", "0");
            AppendXmlNode(xml, gridRow, "usdAmtQbLj", "0");
            AppendXmlNode(xml, gridRow, "rmbAmtQbLj", "0");
            AppendXmlNode(xml, gridRow, "bymdtAmtLj", "0");
            AppendXmlNode(xml, gridRow, "ztsCeLj", "0");
            AppendXmlNode(xml, gridRow, "ztsceHwLj", "0");
            AppendXmlNode(xml, gridRow, "ztsceLwLj", "0");
            AppendXmlNode(xml, gridRow, "sqbmzdkdjeLj", "0");
            AppendXmlNode(xml, gridRow, "bmzdkdjeLj", "0");
            AppendXmlNode(xml, gridRow, "bmzdkseLj", "0");
            AppendXmlNode(xml, gridRow, "jzbmzdkdjeLj", "0");
            AppendXmlNode(xml, gridRow, "tsAmtLj", "0");
            AppendXmlNode(xml, gridRow, "tsAmtHwLj", "0");
            AppendXmlNode(xml, gridRow, "tsAmtLwLj", "0");
            AppendXmlNode(xml, gridRow, "sqjzmdtdjeLj", "0");
            AppendXmlNode(xml, gridRow, "mdtdjeLj", "0");
            AppendXmlNode(xml, gridRow, "mdtseLj", "0");
            AppendXmlNode(xml, gridRow, "jzmdtdjeLj", "0");
            AppendXmlNode(xml, gridRow, "qmldseLj", "0");
            AppendXmlNode(xml, gridRow, "jsqmldseLj", "0");
            AppendXmlNode(xml, gridRow, "ytseLj", "0");
            AppendXmlNode(xml, gridRow, "mdseLj", "0");
            AppendXmlNode(xml, gridRow, "tzmdtse", "0");
            AppendXmlNode(xml, gridRow, "tzbmzdkse", "0");
            AppendXmlNode(xml, gridRow, "zzsbddklj", "0");
            AppendXmlNode(xml, gridRow, "zzsxselj", "0");
            xmlTsxx.AppendChild(gridRow);

            root.AppendChild(xmlTsxx);
            xml.Save(fileName);
        }
        /// <summary>
        /// 创建美达特汇总反写报文
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sysinf"></param>
        static void CreateMdthzbFbXML(string path, DataRow sysinf)
        {
            // Unlike the other two writers, this one emits two grid rows rather than one.
            if (!path.EndsWith("\\")) path += "\\";
            string fileName = path + "CKTS_0305001017_0001.xml";
            var xml = CreateTssbXMLHeader("cktsmdtsltshzfbxxYwbw", "CKTS_0305001017_0001.xsd");
            XmlNode root = xml.SelectSingleNode("taxML");
            var xmlTsxx = xml.CreateElement("cktsmdtsltshzfbxxGrid");

            // The year is the first four characters of sb_ym parsed as an integer; a value shorter
            // than four characters or not numeric throws.
            var nYear = int.Parse((sysinf["sb_ym"] as string).Substring(0, 4));
            // Rows are written for the previous year and then the current one; if the parsed year
            // is N, the ssYear values are N - 1 and N.
            for (int year = nYear - 1; year <= nYear; year++)
            {

                var gridRow = xml.CreateElement("cktsmdtsltshzfbxxGridlb");
                // Both rows repeat the same sb_ym and differ only in ssYear, all amounts being
                // zero.
                AppendXmlNode(xml, gridRow, "sbYm", (string)sysinf["sb_ym"]);
                AppendXmlNode(xml, gridRow, "ssYear", year.ToString());
                AppendXmlNode(xml, gridRow, "usdAmtHw", "0");
                AppendXmlNode(xml, gridRow, "usdAmtLw", "0");
                AppendXmlNode(xml, gridRow, "usdAmt", "0");

                AppendXmlNode(xml, gridRow, "rmbAmtHw", "0");
                AppendXmlNode(xml, gridRow, "rmbAmtLw", "0");
                AppendXmlNode(xml, gridRow, "dqmdtckhwlwxse", "0");
                AppendXmlNode(xml, gridRow, "rmbAmtZf", "0");
                AppendXmlNode(xml, gridRow, "rmbAmt", "0");
                AppendXmlNode(xml, gridRow, "rmbCe", "0");
                AppendXmlNode(xml, gridRow, "dqdzbqAmt", "0");
                AppendXmlNode(xml, gridRow, "dqdzqqAmt", "0");
                AppendXmlNode(xml, gridRow, "dqdzbqLw", "0");
                AppendXmlNode(xml, gridRow, "dqdzqqLw", "0");
                AppendXmlNode(xml, gridRow, "qqdzqqAmt", "0");
                AppendXmlNode(xml, gridRow, "qqdzqqLw", "0");
                AppendXmlNode(xml, gridRow, "qqdzsqAmt", "0");

                AppendXmlNode(xml, gridRow, "qqxxsqAmt", "0");
                AppendXmlNode(xml, gridRow, "qbdzxxqqckhwxse", "0");
                AppendXmlNode(xml, gridRow, "qbdzqqysfwmdtsjsje", "0");
                AppendXmlNode(xml, gridRow, "dzqqAmt", "0");
                AppendXmlNode(xml, gridRow, "msUsdAmt", "0");
                AppendXmlNode(xml, gridRow, "msRmbAmt", "0");
                AppendXmlNode(xml, gridRow, "qbckUsdAmt", "0");
                AppendXmlNode(xml, gridRow, "qbckRmbAmt", "0");
                AppendXmlNode(xml, gridRow, "bymdtAmt", "0");
                AppendXmlNode(xml, gridRow, "ztsceHw", "0");
                AppendXmlNode(xml, gridRow, "ztsceLw", "0");
                AppendXmlNode(xml, gridRow, "ztsce", "0");
                AppendXmlNode(xml, gridRow, "sqbmzdkdje", "0");

                AppendXmlNode(xml, gridRow, "bmzdkdje", "0");
                AppendXmlNode(xml, gridRow, "bmzdkse", "0");
                AppendXmlNode(xml, gridRow, "bmzdkseCe", "0");
                AppendXmlNode(xml, gridRow, "jzbmzdkdje", "0");
                AppendXmlNode(xml, gridRow, "tsAmtHw", "0");
                AppendXmlNode(xml, gridRow, "tsAmtLw", "0");
                AppendXmlNode(xml, gridRow, "tsAmt", "0");
                AppendXmlNode(xml, gridRow, "sqjzmdtdje", "0");
                AppendXmlNode(xml, gridRow, "mdtdje", "0");
                AppendXmlNode(xml, gridRow, "mdtse", "0");
                AppendXmlNode(xml, gridRow, "jzmdtdje", "0");
                AppendXmlNode(xml, gridRow, "qmldse", "0");
                AppendXmlNode(xml, gridRow, "jsqmldse", "0");

                AppendXmlNode(xml, gridRow, "ytseHw", "0");
                AppendXmlNode(xml, gridRow, "ytseLw", "0");
                AppendXmlNode(xml, gridRow, "ytse", "0");
                AppendXmlNode(xml, gridRow, "mdseHw", "0");
                AppendXmlNode(xml, gridRow, "mdseLw", "0");
                AppendXmlNode(xml, gridRow, "mdse", "0");
                AppendXmlNode(xml, gridRow, "sbFlag", "R");
                AppendXmlNode(xml, gridRow, "shFlag", "");
                AppendXmlNode(xml, gridRow, "note", "");
                AppendXmlNode(xml, gridRow, "flag", "");
                xmlTsxx.AppendChild(gridRow);
            }
            root.AppendChild(xmlTsxx);
            xml.Save(fileName);
        }
    }
}
