/*
 * Holds the client's shared keys, version strings and static helpers, and builds a connected,
 * authenticated service proxy when a Server is constructed. Settings live in Configuration.XML
 * beside the executable. GetConfiguration reads that file into a row shaped by
 * CreateConfigurationTable, decrypts the secret fields and fills defaults. SaveConfiguration
 * writes every column of a row back and encrypts those same fields first, so both sides depend on
 * the strIV/strKey pair. The remaining helpers cover app.config settings, QR code images, MD5/SHA1
 * hex digests, Excel export, and a reversible mapping between a digit string and a letter serial.
 */
namespace InvoiceAssistant.Common {
	using System;
	using System.Linq;
	using System.Text;
	using System.Data;
	using System.Xml;
	using System.Collections.Specialized;
	using System.IO;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Security.Cryptography;
	using System.ServiceModel;
	using System.Security;
	using Belsadex.Tssb;
	using JalteRel.Data;
	using JalteRel.Data.CommandText;
	using JalteRel.Data.OleDb;
	using JalteRel.Excel2003.ExcelExport;
	using JalteRel.Security;
	public partial class Server {
		public const string AisinoInvoiceAppKey = "<AISINO_APP_KEY>";
		public const string AisinoInvoiceAppSecret = "<AISINO_APP_SECRET>";
		//发票助手连接服务端公钥、密钥AES(IV)专用，与服务端的加密字符串对应
		public const string strIV = "PLACEHOLDER=";
		/// <summary>
		/// strIV and strKey are Base64 text decoded into the IV and key for CryptographyString. The
		/// constructor, GetConfiguration and SaveConfiguration all build their cipher from this
		/// pair. If either changes, secrets already saved may fail to decrypt; when decryption
		/// throws, GetConfiguration keeps the stored text as is.
		/// </summary>
		public const string strKey = "PLACEHOLDER=";

		/// <summary>
		/// 发票助手服务端报文接收加密密钥
		/// </summary>
		/// <remarks>【保密】该项密钥如果被外部获取，切勿传输到服务器端存档，防止数据被外部获取编辑。</remarks>
		public const string Crypt_key = "<CRYPT_KEY>";

		/// <summary>
		/// 注册密钥列表
		/// </summary>
		/// <remarks>【保密】该项密钥如果被外部获取，切勿传输到服务器端存档，防止数据被外部获取编辑。</remarks>
		public const string SqlKey = "<SQL_KEY>";

		public const string Three_DES_Crypt_Key = "<THREE_DES_CRYPT_KEY>"; // 发票助手服务端报文存储密钥

		public const string Three_DES_Crypt_Key_Old = "<THREE_DES_CRYPT_KEY_OLD>"; // 旧发票助手服务端报文存储密钥(用于升级使用)

		public const string RsaPassword = "<RSA_PASSWORD>"; // RSA非对称加密密码。
		public const string DES_key = "<DES_KEY>"; // 报文接收DES加密密钥

		public const string Dencrypt_key = "<RSA_PUBLIC_KEY>";
		//发票助手连接服务端公钥
		public const string Encrypt_key = "<RSA_PRIVATE_KEY>";
		/// <summary>
		/// The database, the two command-text builders and the cipher are created once per instance
		/// in the constructor, before any connection to the service is attempted.
		/// </summary>
		private JalteRel.Data.Database db;
		private JalteRel.Data.CommandText.CommandTextBuilder ctb;
		private JalteRel.Data.CommandText.CommandTextBuilder sqlctb;
		/// <summary>
		/// client is the proxy opened by the constructor; once construction succeeds, gsServer
		/// refers to the same proxy object.
		/// </summary>
		private ServiceClient client;
		private ServiceClient gsServer;
		private JalteRel.Security.CryptographyString jmobj;
		private string Cpcode = "";
		/// <summary>
		/// AccessKey and SecretKey feed the constructor's signature: the uppercase hex MD5 of the
		/// server's random value, followed by AccessKey, then SecretKey.
		/// </summary>
		public const string AccessKey = "<ACCESS_KEY>";
		public const string SecretKey = "<SECRET_KEY>";
		public const string DatabaseVersion = "1.0.25.0701";
		public const string ProgramVersion = "1.0.25.1215";
		public const string PluginVersion = "1.0.0.0";
		/// <summary>
		/// Every failure in the body is caught and shown in a message box rather than thrown. A
		/// constructed Server may therefore hold fields that are null or unopened, depending on
		/// which step failed.
		/// </summary>
		public Server(string cpcode) {
			try {
				byte[] Key_IV = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strIV);
				byte[] Key_KEY = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strKey);
				jmobj = new JalteRel.Security.CryptographyString(Key_KEY, Key_IV); //发票助手连接服务端加密对象
				db = CreateDatabase();
				db.CommandTimeout = 0;//取消执行超时
				ctb = CreateCommandText();
				sqlctb = new JalteRel.Data.CommandText.SqlCommandTextBuilder();//SQL数据库工具
				Cpcode = cpcode;
				//获取本地连接
				bool flg = false;
				// flg records whether the newer endpoint opened. If it throws, the older endpoint
				// name is tried. That fallback Open is unguarded, so when both fail the outer
				// catch reports the error and gsServer is left unassigned.
				try{//先尝试连接新服务端接口
					client = new ServiceClient("WSHttpBinding_VerifySignature_IService", this.GetWebPage()+"Service.svc");
					client.Open();
					flg = true;
				}catch{//再尝试连接旧服务端接口
					client = new ServiceClient("WSHttpBinding_IService", this.GetWebPage()+"Service.svc");
					client.Open();
				}
				//判断服务端是否连接成功
				if (flg) {//服务端测试用新接口
					if (AccessToken == "") {
						if (!client.VerifySignature(AccessKey, StringToMD5Hash(client.GetServerRandom() + AccessKey + SecretKey, 0).ToUpper())) {
							MessageBox.Show("远程服务器连接失败：身份验证失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						} else {
							AccessToken = client.GetAccessToken();
						}
					} else {
						if (!client.VerifyAccessToken(AccessKey, AccessToken)) {
							MessageBox.Show("远程服务器连接失败：用户令牌超时，请关闭系统重新登录！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				gsServer = client;
			} catch(Exception ex) {
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Closes the proxies when the object is finalized. Any exception is swallowed, including
		/// the one from a null proxy left by a failed constructor.
		/// </summary>
		~Server() {
			try {
				client.Close();
				gsServer.Close();
			} catch {
			}
		}

		/// <summary>
		/// The value is cast to decimal before rounding, so midpoints are judged on the decimal
		/// value. For example, Round(2.675, 2) gives 2.68, and Round(-2.5, 0) gives -3. Values
		/// outside decimal's range make the cast throw OverflowException.
		/// </summary>
		public static double Round(double value, int digit) {
			return (double)Math.Round((decimal)value, digit, MidpointRounding.AwayFromZero);
		}
		/// <summary>
		/// 判断开票数据是否为网络模式
		/// </summary>
		/// <returns></returns>
		public static bool IsCloudDataMode() {
			// Reads the configuration file on every call, so a missing file throws here. Any
			// DataMode other than exactly "0" counts as network mode. When ConfigMode is "1", the
			// value comes from the cloud row.
			if (Convert.ToString(GetConfiguration()["DataMode"]) == "0") {
				return false;
			} else {
				return true;
			}
		}

		#region 配置文件
		/// <summary>
		/// 创建系统配置数据表
		/// </summary>
		/// <returns>返回System.Data.DataTable对象。</returns>
		public static DataTable CreateConfigurationTable() {
			// Defines the schema shared by loading and saving; every setting is a string column.
			// NewRow places the DefaultValue set here into any column the XML file does not
			// mention. SaveConfiguration writes one Property per column, so a column added here is
			// persisted on the next save.
			DataTable dt  = new DataTable();
			dt.Columns.Add("DataMode", typeof(System.String));
			dt.Columns["DataMode"].DefaultValue = "0";   //0：本地数据库，1：网络数据库
			dt.Columns.Add("ConfigMode", typeof(System.String));
			dt.Columns["ConfigMode"].DefaultValue = "0"; //0：本地配置，1：网络配置

			dt.Columns.Add("DatabaseProviderName", typeof(System.String));
			dt.Columns["DatabaseProviderName"].DefaultValue = "JalteRel.Data.OleDb.OleDbDatabase";
			dt.Columns.Add("Server", typeof(System.String));
			dt.Columns["Server"].DefaultValue = "";
			dt.Columns.Add("Database", typeof(System.String));
			dt.Columns["Database"].DefaultValue = "data.mdb";
			dt.Columns.Add("UserID", typeof(System.String));
			dt.Columns["UserID"].DefaultValue = "admin";
			dt.Columns.Add("Password", typeof(System.String));
			dt.Columns["Password"].DefaultValue = "";

			dt.Columns.Add("ICCardServer", typeof(System.String));
			dt.Columns["ICCardServer"].DefaultValue = "";
			dt.Columns.Add("ICCardPort", typeof(System.String));
			dt.Columns["ICCardPort"].DefaultValue = "6666";
			dt.Columns.Add("ChinaPortWebPage", typeof(System.String));
			dt.Columns["ChinaPortWebPage"].DefaultValue = "http://e.chinaport.gov.cn";
			dt.Columns.Add("ChinaPortCAPassword", typeof(System.String));
			dt.Columns["ChinaPortCAPassword"].DefaultValue = "";
			dt.Columns.Add("ChinaPortUserName", typeof(System.String));
			dt.Columns["ChinaPortUserName"].DefaultValue = "";
			dt.Columns.Add("ChinaPortPassword", typeof(System.String));
			dt.Columns["ChinaPortPassword"].DefaultValue = "";
			dt.Columns.Add("DpptWebPage", typeof(System.String));
			dt.Columns["DpptWebPage"].DefaultValue = "";
			dt.Columns.Add("GSWebPage", typeof(System.String));
			dt.Columns["GSWebPage"].DefaultValue = "";
			// 2018-04-19 增加以票控票接入参数支持
			dt.Columns.Add("YSWebPage", typeof(System.String));
			dt.Columns["YSWebPage"].DefaultValue = "";
			dt.Columns.Add("YSUserName", typeof(System.String));
			dt.Columns["YSUserName"].DefaultValue = "";
			dt.Columns.Add("YSPassword", typeof(System.String));
			dt.Columns["YSPassword"].DefaultValue = "";
			dt.Columns.Add("BsyUserName", typeof(System.String));
			dt.Columns["BsyUserName"].DefaultValue = "";
			dt.Columns.Add("BsyPassword", typeof(System.String));
			dt.Columns["BsyPassword"].DefaultValue = "";

			dt.Columns.Add("tssbPath", typeof(System.String));
			dt.Columns["tssbPath"].DefaultValue = "";
			dt.Columns.Add("SCtssbPath", typeof(System.String));
			dt.Columns["SCtssbPath"].DefaultValue = "";
			dt.Columns.Add("WMtssbPath", typeof(System.String));
			dt.Columns["WMtssbPath"].DefaultValue = "";
			dt.Columns.Add("XGMtssbPath", typeof(System.String));
			dt.Columns["XGMtssbPath"].DefaultValue = "";

			dt.Columns.Add("dpcode", typeof(System.String));
			dt.Columns["dpcode"].DefaultValue = "";
			dt.Columns.Add("RemindDay", typeof(System.String));
			dt.Columns["RemindDay"].DefaultValue = "";
			// 2018-07-28 添加换汇类型参数
			dt.Columns.Add("FobJsMode", typeof(System.String));
			dt.Columns["FobJsMode"].DefaultValue = "0";
			dt.Columns.Add("ExwJsMode", typeof(System.String));
			dt.Columns["ExwJsMode"].DefaultValue = "0";
			//2019-12-30增加出口退税参数
			dt.Columns.Add("CkshFlag", typeof(System.String));
			dt.Columns["CkshFlag"].DefaultValue = "0";

			// 2019-09-16增加出口冷链业务参数
			dt.Columns.Add("LdlpMode", typeof(System.String));
			dt.Columns["LdlpMode"].DefaultValue = "0";
			// 2019-09-22增加出口换汇金额参数
			dt.Columns.Add("HlMode", typeof(System.String));
			dt.Columns["HlMode"].DefaultValue = "0";
			dt.Columns.Add("BiMode", typeof(System.String));
			dt.Columns["BiMode"].DefaultValue = "0";

			dt.Columns.Add("WebPage", typeof(System.String));
			dt.Columns["WebPage"].DefaultValue = "";
			// 2019-09-17增加出口发票开具参数
			dt.Columns.Add("CkfpType", typeof(System.String));
			dt.Columns["CkfpType"].DefaultValue = "0";
			dt.Columns.Add("CkfpSpbmbbh", typeof(System.String));
			dt.Columns["CkfpSpbmbbh"].DefaultValue = "";
			dt.Columns.Add("UserName", typeof(System.String));
			dt.Columns["UserName"].DefaultValue = "";
			dt.Columns.Add("UserPassword", typeof(System.String));
			dt.Columns["UserPassword"].DefaultValue = "";
			dt.Columns.Add("ckfpTemplate", typeof(System.String));
			dt.Columns["ckfpTemplate"].DefaultValue = "";
			// 2019-08-20增加出口发票为开具CA数字证书参数配置
			dt.Columns.Add("CAPassword", typeof(System.String));
			dt.Columns["CAPassword"].DefaultValue = "";
			dt.Columns.Add("OneKeyID", typeof(System.String));
			dt.Columns["OneKeyID"].DefaultValue = "";
			dt.Columns.Add("WebTssbPage", typeof(System.String));
			dt.Columns["WebTssbPage"].DefaultValue = "";
			dt.Columns.Add("CkfpUpperLimit", typeof(System.String));
			// Numeric limits and flags are also kept as strings. GetConfiguration restores several
			// of these defaults when the file holds an empty value.
			dt.Columns["CkfpUpperLimit"].DefaultValue = "100000";
			dt.Columns.Add("CkfpTaxRate", typeof(System.String));
			dt.Columns["CkfpTaxRate"].DefaultValue = "免税";
			// 2019-12-12增加是否合并出口发票模式
			dt.Columns.Add("CkfpListFlag", typeof(System.String));
			dt.Columns["CkfpListFlag"].DefaultValue = "1";
			// 2020-11-13增加同户主一税率单张出口发票
			dt.Columns.Add("CkfpAllTaxRateFlag", typeof(System.String));
			dt.Columns["CkfpAllTaxRateFlag"].DefaultValue = "0";
			// 2020-11-18增加出口发票单价及金额保留位数
			dt.Columns.Add("CkfpUnitMode", typeof(System.String));
			dt.Columns["CkfpUnitMode"].DefaultValue = "1";
			// 2020-12-03增加备注模板配置
			dt.Columns.Add("CkfpNote", typeof(System.String));
			// This default applies only when the file has no CkfpNote entry at all. An entry with
			// an empty value is replaced at load time by the longer template in GetConfiguration.
			// The brace placeholders are plain text here.
			dt.Columns["CkfpNote"].DefaultValue = "出口业务；出口销售总额：{出口额}；币种：{币种}";
			// 2020-12-11增加出口发票输出模式
			dt.Columns.Add("CkfpOutputPath", typeof(System.String));
			dt.Columns["CkfpOutputPath"].DefaultValue = "";

			// 2020-06-02增加企业信息配置
			dt.Columns.Add("QyxxNsrmc", typeof(System.String));
			dt.Columns["QyxxNsrmc"].DefaultValue = "";
			dt.Columns.Add("QyxxNsrsbh", typeof(System.String));
			dt.Columns["QyxxNsrsbh"].DefaultValue = "";
			dt.Columns.Add("QyxxAddress", typeof(System.String));
			dt.Columns["QyxxAddress"].DefaultValue = "";
			dt.Columns.Add("QyxxTel", typeof(System.String));
			dt.Columns["QyxxTel"].DefaultValue = "";
			dt.Columns.Add("QyxxBankName", typeof(System.String));
			dt.Columns["QyxxBankName"].DefaultValue = "";
			dt.Columns.Add("QyxxAccount", typeof(System.String));
			dt.Columns["QyxxAccount"].DefaultValue = "";
			dt.Columns.Add("QyxxKpr", typeof(System.String));
			dt.Columns["QyxxKpr"].DefaultValue = "";
			dt.Columns.Add("QyxxSkr", typeof(System.String));
			dt.Columns["QyxxSkr"].DefaultValue = "";
			dt.Columns.Add("QyxxFhr", typeof(System.String));
			dt.Columns["QyxxFhr"].DefaultValue = "";

			// 2020-12-04增加航信开票服务器参数
			dt.Columns.Add("AisinoUserName", typeof(System.String));
			dt.Columns["AisinoUserName"].DefaultValue = "";
			dt.Columns.Add("AisinoPassword", typeof(System.String));
			dt.Columns["AisinoPassword"].DefaultValue = "";
			dt.Columns.Add("AisinoAPPKey", typeof(System.String));
			dt.Columns["AisinoAPPKey"].DefaultValue = "";
			dt.Columns.Add("AisinoAPPSecret", typeof(System.String));
			dt.Columns["AisinoAPPSecret"].DefaultValue = "";
			dt.Columns.Add("AisinoToken", typeof(System.String));
			dt.Columns["AisinoToken"].DefaultValue = "";
			dt.Columns.Add("AisinoTokenDate", typeof(System.String));
			dt.Columns["AisinoTokenDate"].DefaultValue = "";
			// 2020-12-09增加金税二期批量导入文件路径
			dt.Columns.Add("EImportPath", typeof(System.String));
			dt.Columns["EImportPath"].DefaultValue = "";
			dt.Columns.Add("EBackupPath", typeof(System.String));
			dt.Columns["EBackupPath"].DefaultValue = "";
			dt.Columns.Add("EResultPath", typeof(System.String));
			dt.Columns["EResultPath"].DefaultValue = "";
			return dt;
		}
		/// <summary>
		/// 获取系统配置参数。
		/// </summary>
		/// <returns></returns>
		public static DataRow GetConfiguration() {
			System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
			// With no resolver, loading the file does not fetch external DTDs or entities.
			xd.XmlResolver = null;
			// Starting from a new row means every column already holds its schema default; values
			// from the file then overwrite them one by one.
			DataRow dr = CreateConfigurationTable().NewRow();
			string strPath = "";
			strPath = Application.StartupPath;
			if (!strPath.EndsWith("\\")) strPath += "\\";
			if (System.IO.File.Exists(strPath + "Configuration.XML")) {
				xd.Load(strPath + "Configuration.XML");
				// If the file has no Propertys element, xn is null and the foreach throws to the
				// caller. Each child needs Name and Value attributes. A child missing either, or
				// naming a column the table lacks, throws inside the loop and is skipped by the
				// outer catch.
				System.Xml.XmlNode xn = xd.SelectSingleNode("//Propertys");
				byte[] Key_IV = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strIV);
				byte[] Key_KEY = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strKey);
				CryptographyString jmobj = new CryptographyString(Key_KEY, Key_IV); //发票助手连接服务端加密对象
				foreach (System.Xml.XmlNode node in xn.ChildNodes) {
					try{
						dr[node.Attributes["Name"].Value] = node.Attributes["Value"].Value;
						try {
							// Each secret field is decrypted right after it is copied, in its own
							// try block. A value that fails to decrypt stays as the stored text
							// without affecting other settings. Empty values are never passed to
							// DecryptString.
							if (node.Attributes["Name"].Value.ToLower() == "chinaportcapassword" && dr["ChinaPortCAPassword"] as string != "")
							{
								dr["ChinaPortCAPassword"] = jmobj.DecryptString(dr["ChinaPortCAPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "chinaportpassword" && dr["ChinaPortPassword"] as string != "") {
								dr["ChinaPortPassword"] = jmobj.DecryptString(dr["ChinaPortPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "yspassword" && dr["YSPassword"] as string != "") {
								dr["YSPassword"] = jmobj.DecryptString(dr["YSPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "bsypassword" && dr["BsyPassword"] as string != "") {
								dr["BsyPassword"] = jmobj.DecryptString(dr["BsyPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "userpassword" && dr["UserPassword"] as string != "") {
								dr["UserPassword"] = jmobj.DecryptString(dr["UserPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "capassword" && dr["CAPassword"] as string != "") {
								dr["CAPassword"] = jmobj.DecryptString(dr["CAPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "aisinopassword" && dr["AisinoPassword"] as string != "") {
								dr["AisinoPassword"] = jmobj.DecryptString(dr["AisinoPassword"] as string);
							}
						} catch {
						}
						try {
							if (node.Attributes["Name"].Value.ToLower() == "aisinoappsecret" && dr["AisinoAPPSecret"] as string != "") {
								dr["AisinoAPPSecret"] = jmobj.DecryptString(dr["AisinoAPPSecret"] as string);
							}
						} catch {
						}
					} catch {
					}
				}
				// An empty Value in the file has already replaced the schema default, so these
				// fixed fallbacks repair it. Fields not listed here keep an empty string.
				if (dr["FobJsMode"] as string == "") dr["FobJsMode"] = "0";
				if (dr["ExwJsMode"] as string == "") dr["ExwJsMode"] = "0";
				if (dr["CkshFlag"] as string == "") dr["CkshFlag"] = "0";
				if (dr["LdlpMode"] as string == "") dr["LdlpMode"] = "0";
				if (dr["HlMode"] as string == "") dr["HlMode"] = "0";
				if (dr["BiMode"] as string == "") dr["BiMode"] = "0";
				// Empty service addresses are replaced with built-in addresses, so callers never
				// receive a blank address for these three pages.
				if (dr["YSWebPage"] as string == "") dr["YSWebPage"] = "https://norrotor.zhejiang.chinatax.gov.cn/";
				if (dr["WebTssbPage"] as string == "") dr["WebTssbPage"] = "https://norrotor.zhejiang.chinatax.gov.cn/bjts/";
				if (dr["DpptWebPage"] as string == "") dr["DpptWebPage"] = "https://dppt.zhejiang.chinatax.gov.cn:8443/";
				if (dr["CkfpType"] as string == "") dr["CkfpType"] = "0";
				if (dr["CkfpSpbmbbh"] as string == "" || Convert.ToDouble(dr["CkfpSpbmbbh"]) <= 40.0) {
					if (dr["CkfpType"] as string == "0") dr["CkfpSpbmbbh"] = "40.0";
					else dr["CkfpSpbmbbh"] = "40.0";
				}
				if (dr["CkfpUpperLimit"] as string == "") dr["CkfpUpperLimit"] = "100000";
				if (dr["CkfpTaxRate"] as string == "") dr["CkfpTaxRate"] = "免税";
				if (dr["CkfpListFlag"] as string == "") dr["CkfpListFlag"] = "1";
				if (dr["CkfpAllTaxRateFlag"] as string == "") dr["CkfpAllTaxRateFlag"] = "0";
				if (dr["CkfpUnitMode"] as string == "") dr["CkfpUnitMode"] = "1";
				if (dr["CkfpNote"] as string == "") dr["CkfpNote"] = "出口业务；出口销售总额（原币）：{出口额}；币种：{币种}；报关单编号：{报关单编号}";
				// Runs on every load, so a template using the older total label is rewritten to
				// the 原币 wording. Any row the caller later saves carries the new text.
				dr["CkfpNote"] = (dr["CkfpNote"] as string).Replace("出口销售总额（外币）", "出口销售总额（原币）");
				if (dr["DataMode"] as string == "") dr["DataMode"] = "0";
				if (dr["ConfigMode"] as string == "") dr["ConfigMode"] = "0";
				// In cloud configuration mode, the local file's values are discarded and a copy of
				// CloudConfiguration is returned. The copy goes into a fresh row of the same
				// schema, so editing the result does not change CloudConfiguration. Values are
				// assigned by position, so the cloud row's columns must line up with this table.
				if (dr["ConfigMode"] as string == "1" && CloudConfiguration != null) {
					DataRow drCloud = CreateConfigurationTable().NewRow();
					drCloud.ItemArray = CloudConfiguration.ItemArray;
					return drCloud;
				}
				return dr;
			} else {
				throw new Exception("未找到系统配置文件！");
			}
		}
		/// <summary>
		/// 保存系统配置参数。
		/// </summary>
		/// <param name="row"></param>
		public static void SaveConfiguration(DataRow row) {
			System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
			string strPath = "";
			strPath = Application.StartupPath;
			if (!strPath.EndsWith("\\")) strPath += "\\";
			strPath += "Configuration.XML";
			// Given a path, XmlTextWriter creates or truncates the file before anything is
			// written.
			XmlTextWriter writer = new XmlTextWriter(strPath, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("Configuration");
			writer.WriteStartElement("Propertys");
			byte[] Key_IV = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strIV);
			byte[] Key_KEY = System.Convert.FromBase64String(InvoiceAssistant.Common.Server.strKey);
			CryptographyString jmobj = new CryptographyString(Key_KEY, Key_IV); //发票助手连接服务端加密对象
			// The secret fields are encrypted in place on the caller's row, so the row holds
			// ciphertext after the call. A caller that keeps using the row should reload it
			// through GetConfiguration to get plain values again.
			row["ChinaPortCAPassword"] = jmobj.EncryptString(row["ChinaPortCAPassword"] as string);
			row["ChinaPortPassword"] = jmobj.EncryptString(row["ChinaPortPassword"] as string);
			row["YSPassword"] = jmobj.EncryptString(row["YSPassword"] as string);
			row["BsyPassword"] = jmobj.EncryptString(row["BsyPassword"] as string);
			row["UserPassword"] = jmobj.EncryptString(row["UserPassword"] as string);
			row["CAPassword"] = jmobj.EncryptString(row["CAPassword"] as string);
			row["AisinoPassword"] = jmobj.EncryptString(row["AisinoPassword"] as string);
			row["AisinoAPPSecret"] = jmobj.EncryptString(row["AisinoAPPSecret"] as string);
			// Writes one Property element per column, in column order, with Name and Value
			// attributes; this is the layout GetConfiguration reads back. A value that is not a
			// string becomes null through the as cast.
			foreach (DataColumn dc in row.Table.Columns) {
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", dc.ColumnName);
				writer.WriteAttributeString("Value", row[dc.ColumnName] as string);
				writer.WriteEndElement();
			}
			// These calls close Propertys, then Configuration. GetConfiguration locates Propertys
			// with a descendant search, so the root name itself is not checked on load.
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
		#endregion
		#region CONFIG自定义变量
		/// <summary>
		/// A missing key returns an empty string, never null.
		/// </summary>
		public static string GetAppSettings(string name) {
			NameValueCollection nvc = System.Configuration.ConfigurationManager.AppSettings;
			if (nvc[name] != null) {
				return nvc[name];
			} else {
				return "";
			}
		}
		/// <summary>
		/// Adds or updates the key in the executable's own config file. RefreshSection then drops
		/// the cached section, so the next GetAppSettings call sees the new value without a
		/// restart.
		/// </summary>
		public static void SaveAppSettings(string name,string value) {
			System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
			if (config.AppSettings.Settings[name] == null) {
				config.AppSettings.Settings.Add(name, value);
			} else {
				config.AppSettings.Settings[name].Value = value;
			}
			config.Save(System.Configuration.ConfigurationSaveMode.Modified);
			System.Configuration.ConfigurationManager.RefreshSection("appSettings");
		}
		#endregion
		#region 二维码相关逻辑
		/// <summary>
		/// 二维码基础码生成规则
		/// </summary>
		/// <param name="cpcode">产品代码</param>
		/// <returns></returns>
		public static string ReturnEwmcode(string cpcode) {
			// Builds the text from cpcode, a 14-digit timestamp to the second, and eight random
			// decimal digits. It returns the lowercase 32-character MD5 of that text. Because
			// itype 0 hashes ASCII bytes, any non-ASCII character in cpcode is hashed as '?'.
			char[] letter ={'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
			StringBuilder sbZfc = new StringBuilder(10);
			Random zfc=new Random();
			for (int i = 0; i < 8; i++) {
				sbZfc.Append(letter[zfc.Next(10)]);
			}
			string source = cpcode + System.DateTime.Now.ToString("yyyyMMddHHmmss") + sbZfc;
			return StringToMD5Hash(source, 0);
		}
		public static System.Drawing.Bitmap GetEwmcodeImage(string ewmcode){
			// Encodes the text as UTF-8 bytes in a fixed version 3 symbol with medium error
			// correction and 4 pixels per module. A 32-character code from ReturnEwmcode fits
			// within the 42 bytes that version 3-M holds in byte mode.
			ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
			qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
			qrCodeEncoder.QRCodeScale = 4;
			qrCodeEncoder.QRCodeVersion = 3;
			qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
			return qrCodeEncoder.Encode(ewmcode, Encoding.UTF8);
		}
		public static void SaveEwmcodeImage(string ewmcode, string fileName) {
			// Uses the same encoder settings as GetEwmcodeImage, so the saved file matches the
			// on-screen image. The bitmap is written as JPEG.
			ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
			qrCodeEncoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
			qrCodeEncoder.QRCodeScale = 4;
			qrCodeEncoder.QRCodeVersion = 3;
			qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
			Bitmap map = qrCodeEncoder.Encode(ewmcode, Encoding.UTF8);
			System.IO.FileStream fs = null;
			try {
				fs = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
				map.Save(fs, System.Drawing.Imaging.ImageFormat.Jpeg);
				fs.Close();
				map.Dispose();
			} catch (ArgumentNullException ex) {
				throw ex;
			} finally {
				// The finally block closes the stream even when Save throws; closing a FileStream
				// that is already closed has no further effect.
				if (fs != null)fs.Close();
			}
		}
		/// <summary>
		/// 取出双引号间的内容
		/// </summary>
		/// <param name="inValue"></param>
		/// <returns></returns>
		static private string getValueInQuotes(string inValue) {
			string outValue = "";
			int i1 = 0, i2 = 0;
			i1 = inValue.IndexOf("\"");
			i2 = inValue.IndexOf("\"", i1 + 1);
			outValue = inValue.Substring(i1 + 1, i2 - i1 - 1);
			return outValue;
		}
		/// <summary>
		/// 从设备ID中取出序列号
		/// </summary>
		/// <param name="deviceId"></param>
		/// <returns></returns>
		static private string parseSerialFromDeviceID(string deviceId) {
			string[] pathParts = deviceId.Split(new char[] { '\\' });
			string lastPart = pathParts[pathParts.Length - 1];
			string[] serialParts = lastPart.Split(new char[] { '&' });
			return serialParts[0];
		}
		#endregion
		/// <summary>
		/// Passes the control to the Excel export helper and then forces a garbage collection. Any
		/// exception from the export reaches the caller.
		/// </summary>
		public static void TableToExcel(ListView listview) {
			try {
				JalteRel.Excel2003.ExcelExport.Export xe = new JalteRel.Excel2003.ExcelExport.Export();
				xe.ExportData(listview);
				GC.Collect();
			} catch (Exception ex) {
				throw ex;
			}
		}
		public static void TableToExcel(DataGridView view) {
			try {
				JalteRel.Excel2003.ExcelExport.Export xe = new JalteRel.Excel2003.ExcelExport.Export();
				xe.ExportData(view);
				GC.Collect();
			} catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// 生成MD5摘要字符串
		/// </summary>
		/// <param name="inputString"></param>
		/// <returns></returns>
		public static string StringToMD5Hash(string inputString, int itype) {
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] encryptedBytes = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(inputString));
			// itype 0 hashes ASCII bytes, where non-ASCII characters become '?'. Any other itype
			// hashes the system's default ANSI code-page bytes. The same Chinese text therefore
			// yields different digests depending on itype.
			if (itype == 0) {
				encryptedBytes = md5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(inputString));
			} else {
				encryptedBytes = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(inputString));
			}
			StringBuilder retStringBuilder = new StringBuilder();
			for (int i = 0; i < encryptedBytes.Length; i++) {
				// {0:x2} writes each byte as two lowercase hex digits, so 0x0A becomes 0a. The
				// 16-byte digest gives 32 characters; the constructor uppercases this result for
				// the service signature.
				retStringBuilder.AppendFormat("{0:x2}", encryptedBytes[i]);
			}
			return retStringBuilder.ToString();
		}
		/// <summary>
		/// 生成sha1摘要字符串
		/// </summary>
		/// <param name="inputString"></param>
		/// <returns></returns>
		public static string StringToSHA1Hash(string inputString) {

			SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();

			// Hashes the UTF-8 bytes and returns 40 lowercase hex characters, two per byte of the
			// 20-byte digest.
			byte[] encryptedBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(inputString));

			StringBuilder retStringBuilder = new StringBuilder();

			for (int i = 0; i < encryptedBytes.Length; i++) {

				retStringBuilder.AppendFormat("{0:x2}", encryptedBytes[i]);

			}
			return retStringBuilder.ToString();

		}

		public static string ConvertBsmToSerialNumber(string bsm) {
			// bsm is cut or right-padded with '0' to 18 characters, then read as nine two-digit
			// numbers. Values 0–51 map to one letter of arr (a–z, then A–Z). Values 52–99 map to
			// the digit 1 plus the letter at value minus 52, so 60 becomes "1i". Non-digit input
			// makes int.Parse throw.
			string arr = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string number = "";
			if (bsm.Length >= 18)
				bsm = bsm.Substring(0, 18);
			else
				bsm = bsm.PadRight(18, '0');
			for (int i = 0; i < bsm.Length; i += 2) {
				int zfno = int.Parse(bsm.Substring(i, 2));
				if (zfno < arr.Length) {
					number += arr[zfno];
				} else {
					number += (zfno / arr.Length).ToString() + arr[zfno % arr.Length];
				}
			}
			// The nine pairs yield 9 to 18 characters, so between 2 and 11 random letters pad the
			// result to 20. For example, "0102" pads to 010200000000000000 and maps to
			// "bcaaaaaaa", followed by 11 random letters.
			Random rd = new Random();
			for (int i = number.Length; i < 20; i++) {
				number += arr[rd.Next(1, arr.Length) - 1];
			}
			return number;
		}
		public static string ConvertSerialNumberToBsm(string serialNumber) {
			// Reverses ConvertBsmToSerialNumber. A lone letter becomes its arr index as two
			// digits. A digit combines with the next letter as digit*52 + index, so "1i" becomes
			// 60; that result is always two digits, so no padding is needed. The first 18 digits
			// are kept, which drops the random padding. "bcaaaaaaa…" gives back
			// 010200000000000000.
			string arr = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string number = "";
			for (int i = 0; i < serialNumber.Length; i++) {
				if (serialNumber[i] >= '0' && serialNumber[i] <= '9') {
					// The digit and the letter after it are consumed together, so i is advanced an
					// extra step. A digit in the last position has no following letter and makes
					// the index throw.
					number += (int.Parse(serialNumber.Substring(i, 1)) * arr.Length + arr.IndexOf(serialNumber[i + 1])).ToString();
					i++;
				} else {
					number += arr.IndexOf(serialNumber[i]).ToString("00");
				}
			}
			// A serial that decodes to fewer than 18 digits makes Substring throw.
			return number.Substring(0, 18);
		}
		public bool CheckTssbVersion(string path) {
			return true;
		}
		public DateTime GetTssbBgdTz_Date(string path) {
			return new DateTime(2011, 9, 1);
		}
	}
}
