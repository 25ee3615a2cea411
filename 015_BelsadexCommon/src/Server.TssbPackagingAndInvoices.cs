using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Belsadex.Service;
using Belsadex.Tssb;
using Cryp_Ctl;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.Security;

namespace Belsadex.Common
{
    /// <summary>
    /// Members moved here from InvoiceAssistant.Common.Server (008), the second copy of this class.
    /// </summary>
    public partial class Server
    {
		private JalteRel.Data.Database CreateDatabase() {
			DataRow dr = Server.GetConfiguration();
			// Only the default file name is made absolute under the startup folder. Any other
			// value is passed to the factory unchanged.
			if (Convert.ToString(dr["Database"]).ToLower() == "data.mdb") {
				string strPath = "";
				strPath = Application.StartupPath;
				if (!strPath.EndsWith("\\")) strPath += "\\";
				dr["Database"] = strPath + (string)dr["Database"];
			}
			return DatabaseFactory.CreateDatabase((string)dr["DatabaseProviderName"], (string)dr["Server"], (string)dr["Database"], (string)dr["UserID"], (string)dr["Password"], JalteRel.Data.DatabaseType.Access);
		}

		private JalteRel.Data.CommandText.CommandTextBuilder CreateCommandText() {
			return new JalteRel.Data.CommandText.AccessCommandTextBuilder();
		}

        /// <summary>
        /// 获取金三数据目录
        /// </summary>
        /// <param name="qylx">企业类型</param>
        /// <returns>金三数据目录</returns>
        public string GetTssbPath(QylxEnum qylx)
        {
            DataRow drv = GetConfiguration();
            string tssbPath = "";
            switch (qylx)
            {
                case QylxEnum.基础版:
                    tssbPath = (string)drv["tssbPath"];
                    string stmpdir="";
                    string curentDir = "";
                    // Root of the drive the program starts from, e.g. "C:\" for a start path of
                    // "C:\App". The trailing backslash is ensured below so tokens can be followed
                    // directly by a folder name.
                    stmpdir = System.IO.Directory.GetDirectoryRoot(Application.StartupPath);
                    curentDir = Application.StartupPath;
                    if (!stmpdir.EndsWith("\\")) stmpdir += "\\";
                    if (!curentDir.EndsWith("\\")) curentDir += "\\";
                    // Each Replace runs on an uppercased string, so the whole configured path
                    // comes back uppercase. The token match is case-insensitive only in that
                    // sense.
                    tssbPath = tssbPath.ToUpper().Replace("%STARTDRIVER%", stmpdir);
                    // Order matters: "%STARTDRIVER%" is replaced before "%STARTDRIVE%" because the
                    // shorter token is a prefix of the longer one. Swapped, "%STARTDRIVE%" would
                    // match inside "%STARTDRIVER%" and leave a stray "R%".
                    tssbPath = tssbPath.ToUpper().Replace("%STARTDRIVE%", stmpdir);
                    tssbPath = tssbPath.ToUpper().Replace("%STARTPATH%", curentDir);
                    break;
                // Other enterprise types use their configured path as stored, with no token
                // expansion and no case change.
                case QylxEnum.生产企业:
                    tssbPath = (string)drv["SCtssbPath"];
                    break;
                case QylxEnum.外贸企业:
                    tssbPath = (string)drv["WMtssbPath"];
                    break;
                case QylxEnum.小规模企业:
                    tssbPath = (string)drv["XGMtssbPath"];
                    break;
            }
            // Every result ends in a backslash. A type not listed in the switch leaves s empty and
            // returns just "\".
            if (!tssbPath.EndsWith("\\")) tssbPath += "\\";
            return tssbPath;
        }

        /// <summary>
        /// 获取认证网址用户名
        /// </summary>
        /// <returns>认证网址用户名</returns>
        public string GetBsyUserName()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["BsyUserName"];
            return webPage;
        }

        /// <summary>
        /// 获取认证网址口令
        /// </summary>
        /// <returns>认证网址口令</returns>
        public string GetBsyPassword()
        {
            string webPage = "";
            webPage = (string)GetConfiguration()["BsyPassword"];
            if (webPage.Trim() == "")
                webPage = "";

            return webPage;
        }

        /// <summary>
        /// 生成全部申报XML文件
        /// </summary>
        /// <param name="path">生成路径</param>
        /// <param name="ysdata">申报数据</param>
        public static void CreateMtsXML(string path, DataSet ysdata)
        {
            // Table 0, row 0 holds the company settings, table 2 the purchase rows and table 3 the
            // sales rows. Table 1 is not read here. An empty table 0 makes this line throw.
            DataRow rowSys = ysdata.Tables[0].Rows[0];
            int FileCount_Jh = 0;
            int FileCount_Xs = 0;
            int seq = 0;
            if (!path.EndsWith("\\"))
                path += "\\";

            string fileName = path + "CKTS_0301001001_0001.xml";
            // This form and the other forms written here without data each carry a single empty
            // record element.
            XmlDocument doc = CreateTssbXMLHeader("cktsmtsslbnshxxYwbw", "CKTS_0301001001_0001.xsd");
            XmlNode taxMLNode = doc.SelectSingleNode("taxML");
            XmlElement gridNode = doc.CreateElement("cktsmtsslbnshxxGrid");
            XmlElement gridlbNode = doc.CreateElement("cktsmtsslbnshxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001002_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslcjsbxxYwbw", "CKTS_0301001002_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslcjsbxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslcjsbxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001003_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslckshxxYwbw", "CKTS_0301001003_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslckshxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslckshxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001004_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslcmdyxxYwbw", "CKTS_0301001004_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslcmdyxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslcmdyxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001005_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssllsckxxYwbw", "CKTS_0301001005_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssllsckxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssllsckxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001006_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssllsjhxxYwbw", "CKTS_0301001006_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssllsjhxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssllsjhxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001007_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslsdskxxYwbw", "CKTS_0301001007_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslsdskxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslsdskxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成申报汇总信息文件
            CreateMtshzbXML(path, rowSys);
            //生成进货申报信息文件
            FileCount_Jh = CreateTsjhbXML(path, ysdata.Tables[2]);
            //生成销售申报信息文件
            FileCount_Xs = CreateTssbXML(path, ysdata.Tables[3]);

            fileName = path + "CKTS_0301001011_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtssltssbbaxxYwbw", "CKTS_0301001011_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtssltssbbaxxGrid");
            gridlbNode = doc.CreateElement("cktsmtssltssbbaxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001012_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslqksmxxYwbw", "CKTS_0301001012_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslqksmxxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslqksmxxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            fileName = path + "CKTS_0301001020_0001.xml";
            doc = CreateTssbXMLHeader("cktsmtsslhdqkfxYwbw", "CKTS_0301001020_0001.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("cktsmtsslhdqkfxGrid");
            gridlbNode = doc.CreateElement("cktsmtsslhdqkfxGridlb");
            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成企业信息文件
            fileName = path + "CKTSCpinfo.xml";
            doc = CreateTssbXMLHeader("cktscpinfoYwbw", "CKTSCpinfo.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridNode = doc.CreateElement("commonslxx");
            gridlbNode = doc.CreateElement("head");
            AppendXmlNode(doc, gridlbNode, "cpcode", (string)rowSys["cpcode"]);
            AppendXmlNode(doc, gridlbNode, "nsrdjNo", (string)rowSys["nsrdj_no"]);
            AppendXmlNode(doc, gridlbNode, "cpname", (string)rowSys["cpname"]);
            AppendXmlNode(doc, gridlbNode, "sbVersion", (string)rowSys["sb_version"]);
            AppendXmlNode(doc, gridlbNode, "shVersion", (string)rowSys["sh_version"]);
            AppendXmlNode(doc, gridlbNode, "sbYm", (string)rowSys["sb_ym"]);
            AppendXmlNode(doc, gridlbNode, "cmVersion", (string)rowSys["cm_version"]);
            AppendXmlNode(doc, gridlbNode, "wzhqy", (string)rowSys["wzhqy"]);
            AppendXmlNode(doc, gridlbNode, "shxyNo", (string)rowSys["shxy_no"]);
            AppendXmlNode(doc, gridlbNode, "ewm", ReturnEwmcode((string)rowSys["cpcode"]));

            // Despite the variable name, this is the StringToMD5Hash result of the taxpayer number
            // with "0.00" appended, upper-cased and capped at 100 characters.
            string Crc32Str = (string)rowSys["nsrdj_no"] + "0.00";
            Crc32Str = StringToMD5Hash(Crc32Str, 0).ToUpper();
            Crc32Str = Crc32Str.Length > 100 ? Crc32Str.Substring(0, 100) : Crc32Str;
            AppendXmlNode(doc, gridlbNode, "sbCaptcha", Crc32Str);

            gridNode.AppendChild((XmlNode)gridlbNode);
            taxMLNode.AppendChild((XmlNode)gridNode);
            doc.Save(fileName);

            //生成文件清单文件
            fileName = path + "CKTSmtsslfbqd.xml";
            // The manifest is written last because its file count and its entries depend on how
            // many purchase and sales files were produced.
            doc = CreateTssbXMLHeader("cktsmtsslfbqdYwbw", "CKTSmtsslfbqd.xsd");
            taxMLNode = doc.SelectSingleNode("taxML");
            gridlbNode = doc.CreateElement("head");
            AppendXmlNode(doc, gridlbNode, "blsh", "1");
            // fbs is 10 plus the split file counts of the purchase and sales forms. For example,
            // 1200 sales rows (3 files) and 0 purchase rows (1 file) give 14. Changing how many
            // files a form is split into changes this value.
            AppendXmlNode(doc, gridlbNode, "fbs", (10 + FileCount_Jh + FileCount_Xs).ToString());
            AppendXmlNode(doc, gridlbNode, "nsrsbh", (string)rowSys["nsrdj_no"]);
            AppendXmlNode(doc, gridlbNode, "nsrmc", (string)rowSys["cpname"]);
            // sbrq is the local date on which the package is built.
            AppendXmlNode(doc, gridlbNode, "sbrq", DateTime.Now.ToString("yyyy-MM-dd"));
            string ym = (string)rowSys["sb_ym"];
            // sb_ym must be six characters in yyyyMM form. This check runs only after every form
            // file and CKTSCpinfo.xml have been saved, so a bad value leaves them on disk without
            // a manifest. Non-digits make int.Parse throw, and a month outside 1 to 12 makes the
            // DateTime constructor throw.
            if (ym.Length != 6)
                throw new Exception("申报年月不符合规范！");
            DateTime dtStart = new DateTime(int.Parse(ym.Substring(0, 4)), int.Parse(ym.Substring(4, 2)), 1);
            // The period ends on the last day of the declared month: one month after the first
            // day, minus one day, so February ends on the 28th or 29th.
            DateTime dtEnd = dtStart.AddMonths(1).AddDays(-1.0);
            AppendXmlNode(doc, gridlbNode, "sssqq", dtStart.ToString("yyyy-MM-dd"));
            AppendXmlNode(doc, gridlbNode, "sssqz", dtEnd.ToString("yyyy-MM-dd"));
            AppendXmlNode(doc, gridlbNode, "bypc", (string)rowSys["sb_pc"]);
            AppendXmlNode(doc, gridlbNode, "cpcode", "");
            taxMLNode.AppendChild((XmlNode)gridlbNode);
            // In the manifest, gridlbNode holds the grid and gridNode holds each entry, the
            // reverse of the form files above.
            gridlbNode = doc.CreateElement("cktsfbqdGrid");
            //销售申报信息添加
            for (int i = 0; i < FileCount_Xs; i++)
            {
                // xh numbers all entries in one sequence from 0001: sales files first, then
                // purchase files, then the single-file forms in the fixed order below. zblsh
                // restarts at 1 for each form code and equals that file's four-digit suffix.
                seq = seq + 1;
                gridNode = doc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
                AppendXmlNode(doc, gridNode, "bzdsDm", "0301001010");
                AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001010_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(doc, gridNode, "zblsh", (i + 1).ToString());
                gridlbNode.AppendChild((XmlNode)gridNode);
            }

            //进货发票申报信息添加
            for (int i = 0; i < FileCount_Jh; i++)
            {
                seq = seq + 1;
                gridNode = doc.CreateElement("cktsfbqdGridlb");
                AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
                AppendXmlNode(doc, gridNode, "bzdsDm", "0301001009");
                AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001009_" + (i + 1).ToString("0000") + ".xml");
                AppendXmlNode(doc, gridNode, "zblsh", (i + 1).ToString());
                gridlbNode.AppendChild((XmlNode)gridNode);
            }

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001004");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001004_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001003");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001003_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001001");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001001_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001005");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001005_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001006");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001006_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001002");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001002_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001008");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001008_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001007");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001007_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001011");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001011_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001012");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001012_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            seq = seq + 1;
            gridNode = doc.CreateElement("cktsfbqdGridlb");
            AppendXmlNode(doc, gridNode, "xh", seq.ToString("0000"));
            AppendXmlNode(doc, gridNode, "bzdsDm", "0301001020");
            AppendXmlNode(doc, gridNode, "wjm", "CKTS_0301001020_0001.xml");
            AppendXmlNode(doc, gridNode, "zblsh", "1");
            gridlbNode.AppendChild((XmlNode)gridNode);

            taxMLNode.AppendChild((XmlNode)gridlbNode);
            doc.Save(fileName);

        }

        /// <summary>
        /// 创建申报文件Zip压缩包
        /// </summary>
        /// <param name="source">申报文件路径</param>
        /// <param name="destFile">生成文件名</param>
        /// <param name="isEncrypt">是否加密</param>
        public static void CreateTssbZipFile(string source, string destFile, bool isEncrypt)
        {
            // Signing happens only when a CA password is configured. With an empty or whitespace
            // password the files are zipped as they are. A missing configuration entry makes the
            // cast or Trim throw.
            if (((string)GetConfiguration()["CAPassword"]).Trim() != "")
            {
                // The pattern is lower case as the files are named: on Mono it matches case-sensitively.
                string[] files = Directory.GetFiles(source, "*.xml");
                foreach (string strFile in files)
                {
                    try
                    {
                        // A file that is not signed makes DecryptSignedData fail, and the
                        // exception is swallowed so plain files pass straight on to signing.
                        // Decryption must come before the edit below so the element is changed in
                        // readable XML.
                        DecryptSignedData(strFile);
                    }
                    catch
                    {
                    }
                    if (Path.GetFileName(strFile).ToLower() == "cktscpinfo.xml")
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        // Without a resolver, Load does not fetch external DTDs or entities
                        // referenced by the file.
                        doc.Load(strFile);
                        XmlNamespaceManager xmlns = new XmlNamespaceManager(doc.NameTable);
                        xmlns.AddNamespace("ns", "http://www.chinatax.gov.cn/dataspec/");
                        // Throws NullReferenceException if the file has no wzhqy element in that
                        // namespace. The value set here replaces whatever CreateMtsXML took from
                        // the wzhqy column.
                        doc.SelectSingleNode("//ns:wzhqy", xmlns).InnerText = "1";
                        doc.Save(strFile);
                    }
                    // Every XML file in the folder is signed again after any edit, so the
                    // signature covers the final content.
                    EncryptSignedData(strFile);
                }
            }
            try
            {
                Zip ZipTools = new Zip();
                // The archive takes every XML file in the folder, not only those named in the
                // manifest. Any exception here is replaced by one with a fixed message.
                ZipTools.ZipFile(Directory.GetFiles(source, "*.xml"), destFile);
            }
            catch
            {
                throw new Exception("创建压缩文件出错！");
            }
            // Encryption runs on the finished archive, after signing and zipping.
            if (isEncrypt)
                EncryptTssbZipFile(destFile);
        }

        /// <summary>
        /// 加密申报文件
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public static void EncryptTssbZipFile(string fileName)
        {
            // Only the current key is used for encrypting.
            if (!EncodeCBCFile(fileName, Three_DES_Crypt_Key))
                throw new Exception("正式申报文件加密失败！");
        }

        /// <summary>
        /// 验证签名数据
        /// </summary>
        /// <param name="originalData">签名的原文</param>
        /// <param name="signedValue">签名值</param>
        /// <param name="errorMessage">错误描述</param>
        /// <returns>返回错误码，0表示验证成功</returns>
        private static int VerificationSignedData(string originalData, string signedValue, out string errorMessage)
        {
            int result = 0;
            errorMessage = string.Empty;
            // The device is opened with the configured CA password on each verification and closed
            // before returning.
            Cryp_Ctl.CryptCtl cryptCtl = new Cryp_Ctl.CryptCtl();
            cryptCtl.OpenDevice("", "", 1, (string)GetConfiguration()["CAPassword"]);
            result = cryptCtl.ErrCode;
            // VerifySign runs only if opening the device reported code 0. Otherwise the open error
            // code and message are returned.
            if (result == 0)
            {
                cryptCtl.VerifySign(originalData, signedValue, signedValue.Length, "");
                result = cryptCtl.ErrCode;
            }
            // The message is read before CloseDevice runs, so it comes from the open or verify
            // step.
            errorMessage = cryptCtl.ErrMsg;
            cryptCtl.CloseDevice();
            return result;
        }

        /// <summary>
        /// base64编码
        /// </summary>
        public static string EncodeBase64(Encoding encoding, string str)
        {
            byte[] bt = encoding.GetBytes(str);
            string outStr = "";
            try
            {
                outStr = Convert.ToBase64String(bt);
            }
            catch
            {
                outStr = str;
            }
            return outStr;
        }

        /// <summary>
        /// 获取文件MD5值
        /// </summary>
        private static string ReadMD5Data(byte[] fs)
        {
            try
            {
                //计算文件的MD5值
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(fs);

                //转换成十六进制字符串
                StringBuilder pwd = new StringBuilder();
                foreach (byte byVal in retVal)
                {
                    int iVal = Convert.ToInt32(byVal);
                    //取前四位
                    int iValTmp1 = iVal >> 4;
                    pwd.Append(Convert.ToString(iValTmp1, 16));

                    //取后四位
                    int iValTmp2 = ((iVal << 4) & 255) >> 4;
                    pwd.Append(Convert.ToString(iValTmp2, 16));

                }
                return pwd.ToString();
            }
            catch
            {
                throw new Exception("获取文件MD5值失败！");
            }
        }

        public static void EncryptSignedData(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception("指定需要签名的文件不存在！");
            CryptCtl m_ctl = null;
            int errCode = 0;
            FileStream fs = null;
            string errMsg = string.Empty;
            string strResult = string.Empty;
            string signData = string.Empty;

            try
            {
                //初始化签名控件
                m_ctl = new CryptCtl();

                //连接USBKey
                m_ctl.OpenDevice("", "", 1, (string)GetConfiguration()["CAPassword"]);

                fs = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
                byte[] ContentSign1 = new byte[fs.Length];
                fs.Read(ContentSign1, 0, (int)fs.Length);

                //生成MD5摘要的申报文件内容
                signData = ReadMD5Data(ContentSign1);

                //申报文件签名
                m_ctl.SignData(signData, signData.Length, "SHA1withRSA", "", 4194307);
                strResult = m_ctl.strResult;
                errCode = m_ctl.ErrCode;
                errMsg = m_ctl.ErrMsg;
                if (errCode == 0)
                {
                    //申报文件签名成功后验证签名
                    errCode = VerificationSignedData(strResult, signData, out errMsg);
                }
                if (errCode == 0)
                {
                    //签名成功
                    strResult = strResult + strResult.Length.ToString().PadLeft(6, '0');
                    byte[] signDataByte = Encoding.Default.GetBytes(strResult);
                    fs.Write(signDataByte, 0, signDataByte.Length);
                    fs.Close();
                    fs = null;
                }
                else
                {
                    if (string.IsNullOrEmpty(errMsg))
                        errMsg = string.Format("签名设备未知错误！\n\r错误号：{0}", errCode);
                    else if (errCode >= 0x381063C1 && errCode <= 0x381063CF)
                        errMsg = string.Format("{0}，请设置正确的签名设备密码！\n\r错误号：{1}", errMsg, errCode);
                    else
                        errMsg = string.Format("{0}\n\r错误号：{1}", errMsg, errCode);
                    throw new Exception(errMsg);
                }

            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("签名异常，请确认驱动程序是否正确安装【" + ex.Message + "】");
            }
            catch (IOException ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("签名时文件损坏或占用，签名失败【" + ex.Message + "】");
            }
            catch (Exception ex)
            {
                if (fs != null) fs.Close();
                throw new Exception("申报文件签名失败，签名设备异常【" + ex.Message + "】");
            }
            finally
            {
                try { m_ctl.CloseDevice(); }
                catch { }
            }

        }

        public static void DecryptSignedData(string fileName)
        {
            int length = 0;
            string signData = string.Empty;
            FileStream reader = null;
            FileStream w = null;
            byte[] content = null;
            byte[] nowContent = null;
            byte[] signContent = null;
            byte[] signLength = new byte[6];    
            try
            {
                if (File.Exists(fileName))
                {
                    reader = new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite);
                    content = new byte[reader.Length];
                    reader.Read(content, 0, (int)reader.Length);
                    System.Buffer.BlockCopy(content, (int)(reader.Length - 6), signLength, 0, 6);
                    length = int.Parse(Encoding.Default.GetString(signLength));
                    nowContent = new byte[reader.Length - length - 6];
                    signContent = new byte[length];
                    System.Buffer.BlockCopy(content, 0, nowContent, 0, (int)(reader.Length - length - 6));
                    System.Buffer.BlockCopy(content, (int)(reader.Length - length - 6), signContent, 0, length);
                    reader.Close();
                    reader = null;

                    w = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    w.Write(nowContent, 0, nowContent.Length);
                    w.Close();
                    w = null;
                }
                else
                    throw new Exception("文件不存在！");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (w != null)
                {
                    w.Close();
                    w = null;
                }
            }
        }

        /// <summary>
        /// cbc加密字符串
        /// </summary>
        public static string EncodeCBCstr(string str, string skey)
        {
            try
            {
                Encoding encoding = Encoding.UTF8;
                byte[] key = Convert.FromBase64String(skey);

                byte[] iv = new byte[] { 0X01, 0X02, 0X03, 0X04, 0X05, 0X06, 0X07, 0X08 };
                byte[] data = encoding.GetBytes(str);

                return Convert.ToBase64String(Des3EncodeCBC(key, iv, data));
            }
            catch (Exception)
            {
                return str;
            }
        }

        /// <summary>
        ///  cbc加密文件
        /// </summary>
        public static bool EncodeCBCFile(string filepath, string skey)
        {
            bool succeeded;
            try
            {
                FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);

                byte[] key = Convert.FromBase64String(skey);
                byte[] iv = new byte[] { 0X01, 0X02, 0X03, 0X04, 0X05, 0X06, 0X07, 0X08 };

                byte[] readBytes = new byte[fs.Length];
                fs.Read(readBytes, 0, readBytes.Length);
                fs.Close();

                FileStream fw = new FileStream(filepath, FileMode.Create, FileAccess.Write);
                byte[] dtemp = Des3EncodeCBC(key, iv, readBytes);
                fw.Write(dtemp, 0, dtemp.Length);
                fw.Close();

                succeeded = true;
            }
            catch (Exception)
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// cbc加密
        /// </summary>
        public static byte[] Des3EncodeCBC(byte[] key, byte[] iv, byte[] data)
        {
            try
            {
                MemoryStream mStream = new MemoryStream();

                TripleDES des3;

                CryptoStream cStream;

                des3 = new TripleDESCryptoServiceProvider();
                des3.Mode = System.Security.Cryptography.CipherMode.CBC;
                des3.Padding = PaddingMode.PKCS7;
                cStream = new CryptoStream(mStream, des3.CreateEncryptor(key, iv), CryptoStreamMode.Write);

                cStream.Write(data, 0, data.Length);

                cStream.FlushFinalBlock();

                byte[] tmp = mStream.ToArray();

                cStream.Close();
                mStream.Close();

                return tmp;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SendTssbPlugin(string path)
        {
            if (!path.EndsWith(@"\")) path = path + @"\";
            //申报系统数据库文件不存在
            if (!File.Exists(path + "JSdotnet.db"))
                throw new Exception("申报系统数据库文件不存在！");

            if (!Directory.Exists(path + "Plugins"))
                Directory.CreateDirectory(path + "Plugins");
            if (File.Exists(path + @"plugins\TSSB.BELSADEX.dll"))
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path + @"plugins\TSSB.BELSADEX.dll");
                if (fvi.FileVersion == PluginVersion)
                    return;
            }
            string filepath = Application.StartupPath;
            if (!filepath.EndsWith(@"\")) filepath = filepath + @"\";
            if (!File.Exists(filepath + @"Plugins\Plugins.XML") || !File.Exists(filepath + @"Plugins\TSSB.BELSADEX.dll"))
                throw new Exception("系统组件文件不存在！");
            try
            {
                File.Copy(filepath + "JalteRel.Data.dll", path + "JalteRel.Data.dll", true);
                File.Copy(filepath + @"Plugins\Plugins.XML", path + @"Plugins.XML", true);
                File.Copy(filepath + @"Plugins\TSSB.BELSADEX.dll", path + @"Plugins\TSSB.BELSADEX.dll", true);
            }
            catch
            {
                throw new Exception("系统组件启动失败，请确认“出口退税申报系统”是否处于关闭状态！");
            }
        }

        /// <summary>
        /// 序列化DataTable
        /// </summary>
        /// <param name="data">序列化数据表</param>
        /// <param name="xmlFileName">XML数据文件路径</param>
        public static void SerializeDataTable(DataTable data, string xmlFileName)
        {
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(xmlFileName);
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(DataTable));
                serializer.Serialize(writer, data);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// 导出xml文件，提交给申报系统
        /// </summary>
        public static void WriteTssbDataXML(string path, string tableName, DataTable data)
        {
            SendTssbPlugin(path);

            if (!path.EndsWith(@"\")) path = path + @"\";
            //申报系统数据库文件不存在
            if (!File.Exists(path + "JSdotnet.db"))
                throw new Exception("申报系统数据库文件不存在！");

            string newfilename = tableName + "$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            string filepath = Application.StartupPath;
            if (!filepath.EndsWith(@"\")) filepath = filepath + @"\";
            filepath = filepath + @"temp\";
            if (Directory.Exists(filepath))
                Directory.Delete(filepath, true);
            if (!Directory.Exists(filepath))
                Directory.CreateDirectory(filepath);

            if (data != null)
            {
                //生成xml数据文件
                if (data.TableName == "") data.TableName = tableName;
                SerializeDataTable(data, filepath + newfilename);
                EncodeCBCFile(filepath + newfilename, SqlKey);

                if (!Directory.Exists(path + "BELSADEX")) Directory.CreateDirectory(path + "BELSADEX");
                File.Copy(filepath + newfilename, path + "BELSADEX\\" + newfilename);
            }
        }

        /// <summary>
        /// 导出xml文件，提交给申报系统,数据库查询Sql
        /// </summary>
        public void WriteTssbSqlXML(string path, string sql)
        {
            SendTssbPlugin(path);

            if (!path.EndsWith(@"\")) path = path + @"\";
            //申报系统数据库文件不存在
            if (!File.Exists(path + "JSdotnet.db"))
                throw new Exception("申报系统数据库文件不存在！");

            string newfilename = "db$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            while (File.Exists(path + "BELSADEX\\" + newfilename))
            {
                System.Threading.Thread.Sleep(1000);
                newfilename = "db$" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".XML";
            }
            string filepath = Application.StartupPath;
            if (!filepath.EndsWith(@"\")) filepath = filepath + @"\";
            filepath = filepath + @"temp\";
            if (Directory.Exists(filepath))
                Directory.Delete(filepath, true);
            if (!Directory.Exists(filepath))
                Directory.CreateDirectory(filepath);

            if (sql != "")
            {
                //生成xml数据文件
                StreamWriter sw = File.CreateText(filepath + newfilename);
                sw.Write(sql);
                sw.Close();

                EncodeCBCFile(filepath + newfilename, SqlKey);

                if (!Directory.Exists(path + "BELSADEX")) Directory.CreateDirectory(path + "BELSADEX");
                File.Copy(filepath + newfilename, path + "BELSADEX\\" + newfilename);
            }
        }

        public static DataRow ConvertCloudConfiguration(DataRow cloudConfig)
        {
            DataRow row = GetConfiguration();

            row["DataMode"] = cloudConfig["DataMode"];
            row["ConfigMode"] = cloudConfig["ConfigMode"];
            row["ChinaPortWebPage"] = cloudConfig["ChinaPortWebPage"];
            row["ChinaPortCAPassword"] = cloudConfig["ChinaPortCAPassword"];
            row["ChinaPortUserName"] = cloudConfig["ChinaPortUserName"];
            row["ChinaPortPassword"] = cloudConfig["ChinaPortPassword"];
            row["DpptWebPage"] = cloudConfig["DpptWebPage"];

            row["YSWebPage"] = cloudConfig["YSWebPage"];
            row["YSUserName"] = cloudConfig["YSUserName"];
            row["YSPassword"] = cloudConfig["YSPassword"];
            row["BsyUserName"] = cloudConfig["BsyUserName"];
            row["BsyPassword"] = cloudConfig["BsyPassword"];

            row["FobJsMode"] = cloudConfig["FobJsMode"];
            row["LdlpMode"] = cloudConfig["LdlpMode"];
            row["HlMode"] = cloudConfig["HlMode"];
            row["BiMode"] = cloudConfig["BiMode"];
            row["CkfpType"] = cloudConfig["CkfpType"];
            row["CkfpSpbmbbh"] = cloudConfig["CkfpSpbmbbh"];
            row["CAPassword"] = cloudConfig["CAPassword"];
            row["CkfpUpperLimit"] = cloudConfig["CkfpUpperLimit"];
            row["CkfpTaxRate"] = cloudConfig["CkfpTaxRate"];
            row["CkfpListFlag"] = cloudConfig["CkfpListFlag"];
            row["CkfpAllTaxRateFlag"] = cloudConfig["CkfpAllTaxRateFlag"];
            row["CkfpUnitMode"] = cloudConfig["CkfpUnitMode"];
            row["CkfpNote"] = cloudConfig["CkfpNote"];
            row["CkfpOutputPath"] = cloudConfig["CkfpOutputPath"];

            row["QyxxNsrmc"] = cloudConfig["FpNsrmc"];
            row["QyxxNsrsbh"] = cloudConfig["FpNsrsbh"];
            row["QyxxAddress"] = cloudConfig["FpAddress"];
            row["QyxxTel"] = cloudConfig["FpTel"];
            row["QyxxBankName"] = cloudConfig["FpBankName"];
            row["QyxxAccount"] = cloudConfig["FpAccount"];
            row["QyxxKpr"] = cloudConfig["FpKpr"];
            row["QyxxSkr"] = cloudConfig["FpSkr"];
            row["QyxxFhr"] = cloudConfig["FpFhr"];

            return row;
        }

        public DataTable GetAllStshyy(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select stsh_yy.* from stsh_yy " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "stsh_yy");
            return dt;
        }

        public DataTable GetAllStshjzcl(string FilterSql)
        {
            DataTable dt = db.ExecuteDataTable(CommandType.Text,
                "select stsh_jzcl.* from stsh_jzcl " + (FilterSql.Length > 0 ? " where " + FilterSql : ""), "stsh_jzcl");
            return dt;
        }

        public double GetCmzsl(string cmcode, DateTime lj_date)
        {
            DateTime originalDate = lj_date;
            if (lj_date.CompareTo(new DateTime(2018, 5, 1)) >= 0 && lj_date.CompareTo(new DateTime(2018, 7, 31)) <= 0)
                lj_date = new DateTime(2018, 4, 30);
            if (lj_date.CompareTo(new DateTime(2019, 4, 1)) >= 0 && lj_date.CompareTo(new DateTime(2019, 6, 30)) <= 0)
                lj_date = new DateTime(2019, 3, 31);

            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select zssl_set from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + lj_date.ToString("yyyy-MM-dd")
                + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            if (table.Rows.Count == 0)
            {
                table = db.ExecuteDataTable(CommandType.Text,
                    "select zssl_set from cmcode where code like '" + EscapeSqlText(cmcode) + "%' and st_date<=#" + originalDate.ToString("yyyy-MM-dd")
                    + "# and end_date>=#" + originalDate.ToString("yyyy-MM-dd") + "# order by cmcode.code", "cmcode");
            }
            if (table.Rows.Count > 0)
            {
                return Round(Convert.ToDouble(table.Rows[0]["zssl_set"]) / 100d, 2);
            }
            else
            {
                return 0.13;
            }
        }

        public bool CheckSwCmcode(string swcmcode)
        {
            DataTable table = db.ExecuteDataTable(CommandType.Text,
                "select top 1 SwCmcode.* from SwCmcode where code like '" + EscapeSqlText(swcmcode) + "__'", "swcmcode");
            if (table.Rows.Count > 0)
                return false;
            else
                return true;
        }

        public string GetBgdCmunit(string bsm, string bgd_no, int index)
        {
            DataTable table = GetBgdMX(bsm);
            if (bgd_no.Length > 12)
                bgd_no = bgd_no.Substring(9, 12);
            DataRow[] rows = table.Select("bsm='" + EscapeSqlText(bsm) + "' and bgd_no='" + EscapeSqlText(bgd_no) + "'");
            if (rows.Length > 0)
            {
                switch (index)
                {
                    case 0:
                        return GetCmunit((string)rows[0]["cmcode"], Convert.ToDateTime(rows[0]["lj_date"]));
                    case 1:
                        return (string)rows[0]["dwname"];
                    case 2:
                        return (string)rows[0]["dwname2"];
                    case 3:
                        return (string)rows[0]["dwname3"];
                    default:
                        return "";
                }
            }
            return "";
        }

        public void SaveBgdProperty(string bsm, string inv_no, DateTime kprq)
        {
            DataSet objDataSet = new DataSet();
            DataTable dt = new DataTable();

            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("bsm", typeof(string));

            dt.Columns.Add("inv_no", typeof(string));

            dt.Columns.Add("jxs_date", typeof(DateTime));
            dt.AcceptChanges();

            objDataSet.Tables.Add(dt);

            DataRow rw = dt.NewRow();
            rw["cpcode"] = Cpcode;
            rw["bsm"] = bsm;
            rw["inv_no"] = inv_no;
            rw["jxs_date"] = kprq;
            dt.Rows.Add(rw);

            SaveBgdProperty(dt);
        }

        public DataTable CreateInvoiceTitleTable()
        {
            DataSet objDataSet = new DataSet();
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            dt.Columns.Add("code", typeof(string));
            dt.Columns.Add("cpcode", typeof(string));
            dt.Columns.Add("nsrmc", typeof(string));
            dt.Columns.Add("nsrsbh", typeof(string));
            dt.Columns.Add("dzdh", typeof(string));
            dt.Columns.Add("yhzh", typeof(string));
            dt.Columns.Add("memo", typeof(string));
            dt.AcceptChanges();
            objDataSet.Tables.Add(dt);
            return dt;
        }

        public DataTable GetAllInvoiceTitle(string FilterSql)
        {
            if (IsCloudDataMode())
            {
                return this.client.GetAllInvoiceTitle(this.Cpcode, FilterSql);
            }
            else
            {
                DataTable dt = this.db.ExecuteDataTable(CommandType.Text, "select InvoiceTitle.* from InvoiceTitle " + this.BuilderFilter("InvoiceTitle", FilterSql) + " order by InvoiceTitle.code,InvoiceTitle.nsrmc", "InvoiceTitle");
                return dt;
            }
        }

        public void SaveInvoiceTitle(DataTable table)
        {
            if (IsCloudDataMode())
            {
                this.client.SaveInvoiceTitle(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        if ((int)rw["ID"] == 0)
                        {
                            this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("InvoiceTitle", rw, new string[] { "ID" }, false));
                        }
                        else
                        {
                            this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateUpdateCommandText("InvoiceTitle", rw, new string[] { "ID" }, new string[] { "ID" }, false));
                        }
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw e;
                }
            }
        }

        public DataTable GetAllDzfpLog(string FilterSql)
        {
            if (IsCloudDataMode())
            {
                return this.client.GetAllDzfpLog(this.Cpcode, FilterSql);
            }
            else
            {
                DataTable dt = this.db.ExecuteDataTable(CommandType.Text, "select dzfp_log.* from dzfp_log " + this.BuilderFilter("dzfp_log", FilterSql) + " order by dzfp_log.op_date,dzfp_log.ID", "dzfp_log");
                return dt;
            }
        }

        public void SaveDzfpLog(DataTable table)
        {
            if (IsCloudDataMode())
            {
                this.client.SaveDzfpLog(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("dzfp_log", rw, new string[] { "cpcode", "bsm", "fpqqlsh", "fp_dm", "inv_no" }));
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateInsertCommandText("dzfp_log", rw));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw e;
                }
            }
        }

        public void UpdateDzfpLog(DataTable table)
        {
            if (IsCloudDataMode())
            {
                this.client.UpdateDzfpLog(table);
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    foreach (DataRow rw in table.Rows)
                    {
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateUpdateCommandText("dzfp_log", rw, new string[] { "cpcode", "bsm", "fpqqlsh" }, new string[] { "cpcode", "bsm", "fpqqlsh", "op_date" }, false));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw e;
                }
            }
        }

        public void DelDzfpLog(int[] log_ID)
        {
            if (IsCloudDataMode())
            {
                for (int i = 0; i < log_ID.Length; i++)
                {
                    this.client.DelDzfpLog(this.Cpcode, log_ID[i]);
                }
            }
            else
            {
                try
                {
                    this.db.BeginTransaction();
                    for (int i = 0; i < log_ID.Length; i++)
                    {
                        this.db.ExecuteCommand(CommandType.Text, this.ctb.CreateDeleteCommandText("dzfp_log", new string[] { "cpcode", "ID" }, new object[] { this.Cpcode, log_ID[i] }));
                    }
                    this.db.CommitTransaction();
                }
                catch (Exception e)
                {
                    try
                    {
                        this.db.RollbackTransaction();
                    }
                    catch
                    {
                    }
                    throw e;
                }
            }
        }

        public static System.Data.DataRow CloudConfiguration = null;

        public static object WebBrowser = null;

        public string GetTssbCookieHeader(TssbCookieType tssbCookieType)
        {
            return client.GetTssbCookieHeader(Cpcode, tssbCookieType);
        }

        public void SaveTssbCookieHeader(string cookieHeader, TssbCookieType tssbCookieType)
        {
            client.SaveTssbCookieHeader(Cpcode, cookieHeader, tssbCookieType);
        }

        public string GetAisinoAccessToken(string nsrsbh)
        {
            return client.GetAisinoAccessToken(nsrsbh);
        }

        /// <summary>
        /// 预约正式申报(证书申报)
        /// </summary>
        public void SaveCasb(string sb_ym, string sb_pc, int sb_flag, DateTime sb_date)
        {
            client.SaveCasb(Cpcode, sb_ym, sb_pc, sb_flag, sb_date);
        }

        /// <summary>
        /// 已下载的报关单云单证：每份报关单一行，标明各类单证是否已上传
        /// </summary>
        public DataTable GetAllBgdCloudDocument(string filterSql)
        {
            return client.GetAllBgdCloudDocument(Cpcode, filterSql);
        }

        public DataSet GetAllBgdTz(string cpcode, string FilterSql)
        {
            return client.GetAllBgdTz(cpcode, FilterSql);
        }
    }
}
