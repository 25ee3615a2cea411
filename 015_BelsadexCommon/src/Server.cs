/*
 * Shared helper class for the client: the constructor builds a DES string cryptor from the base64
 * key and IV constants, creates the database and command-text builders, and opens a WCF service
 * client. It first tries a signature-verifying binding and falls back to a plain one. Only the
 * first binding goes on to authenticate with the access keys or the stored access token. Static
 * helpers load and save Configuration.XML beside the executable into a DataRow shaped by
 * CreateConfigurationTable, with five password fields encrypted on disk under the same DES key and
 * IV. Other helpers hash machine identifiers into a key code, build QR codes, truncate strings by
 * byte length, round away from zero, export grids to Excel and produce MD5 hex strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Belsadex.Service;
using JalteRel.Data;
using JalteRel.Data.Sql;
using JalteRel.Excel2003.ExcelExport;
using JalteRel.Security;
using ThoughtWorks.QRCode.Codec;
using JalteRel.Data.CommandText;
using Belsadex.Common;
using JalteRel.Data.OleDb;
using JalteRel.Excel2003.ExcelReport;

namespace Belsadex.Common
{
	public partial class Server
	{
		//WebService连接句柄
		private Database db;
		/// <summary>
		/// Opened by the constructor; after construction gsServer refers to this same instance, and
		/// the finalizer closes both.
		/// </summary>
		private ServiceClient client;
		/// <summary>
		/// strIV and strKey are base64-decoded into the IV and key for every CryptographyString
		/// here. Changing either leaves passwords already stored in Configuration.XML
		/// undecryptable, and GetConfiguration then silently keeps the ciphertext.
		/// </summary>
		public const string strIV = "4hNpESrY9Cq=";
		public const string strKey = "Z8moB12a0vg=";//本地生成的DES密钥(8字节)
		public const string Crypt_key = "YOUR_CRYPT_KEY";
		public const string SqlKey = "YOUR_SQL_KEY";
		public const string Three_DES_Crypt_Key = "YOUR_3DES_KEY";
		public const string Three_DES_Crypt_Key_Old = "YOUR_3DES_KEY_OLD";
		public const string Three_DES_Crypt_Key_DBTS = "YOUR_3DES_KEY_DBTS";
		public const string Three_DES_Crypt_Key_DBTS_Old = "YOUR_3DES_KEY_DBTS_OLD";
		public const string RsaPassword = "YOUR_RSA_PASSWORD";
		public const string DES_key = "YOUR_DES_KEY";

		public const string Dencrypt_key = "MIGfMA0GCSnRUIp6IGSEFNJWG7AYPJAFxBXXbZMiyIOfNQAnhAEKCiCOFBUmtDb3YuC4MmUy3gHi8yPBxx6VB06ETdBp5/8CZlro9d4/CjBawLfeswj3zWwDOQhIeRODwTpHGbSET3pbHt/A3d2QaDkkLGeF32+aTWgB+zlcnxz79GRLKiakg0ryRISrLGTqdZLmfTTdOhjUAj4gqZKMODOL";
		public const string Encrypt_key = "YOUR_RSA_PRIVATE_KEY";
		public const string PublicKey_YSB = "MIGfMA0GCSnRUIp6IGSEFNJWG7AYPJAFxBXXbZMiyIOfNQAnhAEKCiCOFBUmtDb3YuC4MmUy3gHi8yPBxx6VB06ETdBp5/8CZlro9d4/CjBawLfeswj3zWwDOQhIeRODwTpHGbSET3pbHt/A3d2QaDkkLGeF32+aTWgB+zlcnxz79GRLKiakg0ryRISrLGTqdZLmfTTdOhjUAj4gqZKMODOL";
		public const string PrivateKey_YSB = "YOUR_RSA_PRIVATE_KEY_YSB";
		public const string DBKey = "YOUR_DB_KEY";
		public const string PublicKey_SB = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCRdpOgu/iElNT4Vhv0q8op2K2kmv+P3EAIZnG9gyL5NAdqMEfIPkb+dYBNCD/GMuyEO4e98dKkkvVbPumxWrLsxCUtDmzsMFeFdoCFGvLklDgYBQxDhjS0zgWpDQ3p3FserL9KTyvN+rkPeVzh5tk8du6YtWQzGxENxmcjPCLBfwIDAQAB";

		public const string PublicKey_FK = "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQDwW+2SwHW3ByyfzRhG4BBUtS2qCpa36FkZphhGIHvGHirgp+eU7k+nYhWu0wygLBYl4PUDu7OXVbXP+NfmHjfpNND80m0NscY4aLWhHQASr55OXehZoNCOjl0qmHpHmiWXq6iQ0kUTsOmuuP+0rkBn5ezxBeEgbb68LjN9yV1TjwIDAQAB";
		//虚拟云数据接口固定
		public const string AccessKey = "YOUR_ACCESS_KEY";
		/// <summary>
		/// AccessKey and SecretKey feed the constructor's handshake, which sends the MD5 of server
		/// random + AccessKey + SecretKey.
		/// </summary>
		public const string SecretKey = "YOUR_SECRET_KEY";

		public const string DatabaseVersion = "1.0.22.0520";
		public const string ProgramVersion = "1.0.22.526";
		public const string PluginVersion = "1.0.21.505";

		/// <summary>
		/// ctb comes from CreateCommandText. sqlctb is always a SqlCommandTextBuilder, whatever
		/// database provider is configured.
		/// </summary>
		private CommandTextBuilder ctb;
		private CommandTextBuilder sqlctb;
		private CryptographyString jmobj;
		/// <summary>
		/// Set from the constructor argument.
		/// </summary>
		private string Cpcode = "";

		/// <summary>
		/// Assigned the same object as client once a connection opens, so it is not a separate
		/// connection. It stays null if both bindings fail.
		/// </summary>
		private ServiceClient gsServer;//国税稽查服务器的WebService连接句柄

		#region 加密库操作
		/// <summary>
		/// P/Invoke entry points are resolved on first call, so a missing DLL shows up as an
		/// exception at call time, not when Server is constructed.
		/// </summary>
		[DllImport("DDDCrypt.dll")]
		public static extern void Crypt(string path,string key,int in_out);

		/// <summary>
		/// Strings are marshalled as ANSI and the cdecl convention is used, matching the declared
		/// export name exactly.
		/// </summary>
		[DllImport("RSAUtil.dll", EntryPoint = "_EncryptFile", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
		public static extern void _EncryptFile(string fileName,string privateKey);
		#endregion
		/// <summary>
		/// Errors are never thrown out of the constructor; they are shown in a message box. A
		/// caller can therefore get an instance whose db or client was not set up.
		/// </summary>
		public Server(string cpcode)
		{ 
			try
			{
				// CryptographyString takes the key first and the IV second; the same pair is built
				// in GetConfiguration and SaveConfiguration.
				byte[] key = Convert.FromBase64String(strKey);
				byte[] IV1 = Convert.FromBase64String(strIV);
				jmobj = new CryptographyString(key, IV1);
				this.db = this.CreateDatabase();
				this.db.CommandTimeout = 0;
				this.ctb = this.CreateCommandText();
				sqlctb = new SqlCommandTextBuilder();
				this.Cpcode = cpcode;
				// Stays false when the fallback binding is used, which skips all authentication
				// below.
				bool success = false;//返回的是真实的ws句柄

				try
				{
					//实例化WebService
					this.client = new ServiceClient("WSHttpBinding_VerifySignature_IService", GetWebPage() + "Service.svc");//初始化实例
					this.client.Open();//打开连接
					success = true;
				}
				catch
				{
					//实例化WebService
					this.client = new ServiceClient("WSHttpBinding_IService", GetWebPage() + "Service.svc");//初始化实例
					this.client.Open();//打开连接
				}
				this.gsServer = this.client;

				if (success)
				{
					// With no token yet, the server random is combined with both keys, hashed as
					// ASCII MD5 hex and upper-cased before being sent. On success a new token is
					// fetched. With a token, only that token is checked. Either failure just shows
					// a message and construction still completes.
					if (string.IsNullOrEmpty(AccessToken))
					{
						if (!this.client.VerifySignature(AccessKey, StringToMD5Hash(this.client.GetServerRandom() + AccessKey + SecretKey, 0).ToUpper()))
							MessageBox.Show("远程服务器连接失败：身份验证失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
						else AccessToken = this.client.GetAccessToken();
					}
					else
					{
						if (!this.client.VerifyAccessToken(AccessKey, AccessToken))
							MessageBox.Show("远程服务器连接失败：用户令牌超时，请关闭系统重新登录！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including database creation, ends up here as a message box.
				MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// client and gsServer are one object, so the second Close acts on an already closed
		/// client. The empty catch absorbs that, and also a null client if construction failed
		/// early.
		/// </summary>
		~Server() 
		{
			try
			{
				//////注销WebService资源
				this.client.Close();
				this.gsServer.Close();
			}
			catch { };
		}

		/// <summary>
		/// Treats both null and DBNull as missing. For example, IsNull(row["x"], "") returns ""
		/// when the cell is DBNull and the cell's value otherwise.
		/// </summary>
		public static object IsNull(object source, object dest)
		{
			if (source == null || source==System.DBNull.Value) return dest;
			else return source;
		}

		/// <summary>
		/// Going through decimal rounds the decimal value of the double with midpoint away from
		/// zero. For example, Round(2.345, 2) becomes 2.345m and then 2.35. The decimal cast throws
		/// OverflowException for NaN, infinities or magnitudes beyond decimal's range.
		/// </summary>
		public static double Round(double value, int digit)
		{
			return (double)Math.Round((decimal)value, digit, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// Measures length in bytes of the system default ANSI code page and keeps whole characters
		/// only. On a code page where 中 and 文 take two bytes each, "ab中文" with byteLength 4 gives
		/// a=1, b=2, 中=4, and 文 would make 6, so the result is "ab中".
		/// </summary>
		public static string GetByteLengthString(string str, int byteLength)
		{
			string result = "";
			// Fast path: strings that already fit are returned unchanged.
			if (System.Text.Encoding.Default.GetBytes(str).Length > byteLength)
			{

				for (int i = 0; i < str.Length; i++)
				{
					// Re-encodes the growing prefix on each step so a multi-byte character is
					// never split; the loop stops at the first character that would overflow.
					if (System.Text.Encoding.Default.GetBytes(result + str.Substring(i, 1)).Length > byteLength)
					{
						break;
					}
					result += str.Substring(i, 1);
				}
				return result;
			}
			else return str;
		}

		/// <summary>
		/// Re-reads Configuration.XML on every call and throws when the file is missing. Any
		/// DataMode other than "0" counts as cloud mode; GetConfiguration turns a blank value into
		/// "0".
		/// </summary>
		public static bool IsCloudDataMode()
		{
			if ((string)Server.GetConfiguration()["DataMode"] == "0") return false;
			else return true;
		}

		/// <summary>
		/// Exact, case-sensitive comparison against the full provider type name.
		/// </summary>
		public static bool IsSQLServerDB()
		{
			if ((string)Server.GetConfiguration()["DatabaseProviderName"] == "JalteRel.Data.Sql.SqlDatabase") return true;
			else return false;
		}

		/// <summary>
		/// Every column is a string, and NewRow fills in these DefaultValues. Any property absent
		/// from Configuration.XML therefore keeps the value given here. These column names are the
		/// only Name attributes GetConfiguration accepts.
		/// </summary>
		public static DataTable CreateConfigurationTable()
		{
			DataTable table = new DataTable();
			table.Columns.Add("DataMode", typeof(string));
			table.Columns["DataMode"].DefaultValue = "0";
			table.Columns.Add("DatabaseProviderName", typeof(string));
			table.Columns["DatabaseProviderName"].DefaultValue = "JalteRel.Data.OleDb.OleDbDatabase";
			table.Columns.Add("Server", typeof(string));
			table.Columns["Server"].DefaultValue = "";
			table.Columns.Add("Database", typeof(string));
			table.Columns["Database"].DefaultValue = "";
			table.Columns.Add("UserID", typeof(string));
			table.Columns["UserID"].DefaultValue = "";
			table.Columns.Add("Password", typeof(string));
			table.Columns["Password"].DefaultValue = "";
			table.Columns.Add("ICCardServer", typeof(string));
			table.Columns["ICCardServer"].DefaultValue = "";
			table.Columns.Add("ICCardPort", typeof(string));
			table.Columns["ICCardPort"].DefaultValue = "6666";
			table.Columns.Add("ChinaPortWebPage", typeof(string));
			table.Columns["ChinaPortWebPage"].DefaultValue = "http://www1.chinaport.gov.cn";
			table.Columns.Add("ChinaPortCAPassword", typeof(string));
			table.Columns["ChinaPortCAPassword"].DefaultValue = "";
			table.Columns.Add("ChinaPortUserName", typeof(string));
			table.Columns["ChinaPortUserName"].DefaultValue = "";
			table.Columns.Add("ChinaPortPassword", typeof(string));
			table.Columns["ChinaPortPassword"].DefaultValue = "";
			table.Columns.Add("GSWebPage", typeof(string));
			table.Columns["GSWebPage"].DefaultValue = "";
			table.Columns.Add("YSWebPage", typeof(string));
			table.Columns["YSWebPage"].DefaultValue = "";
			table.Columns.Add("YSUserName", typeof(string));
			table.Columns["YSUserName"].DefaultValue = "";
			table.Columns.Add("YSPassword", typeof(string));
			table.Columns["YSPassword"].DefaultValue = "";
			table.Columns.Add("tssbPath", typeof(string));
			table.Columns["tssbPath"].DefaultValue = "";
			table.Columns.Add("SCtssbPath", typeof(string));
			table.Columns["SCtssbPath"].DefaultValue = "";
			table.Columns.Add("WMtssbPath", typeof(string));
			table.Columns["WMtssbPath"].DefaultValue = "";
			table.Columns.Add("XGMtssbPath", typeof(string));
			table.Columns["XGMtssbPath"].DefaultValue = "";
			table.Columns.Add("dpcode", typeof(string));
			table.Columns["dpcode"].DefaultValue = "";
			table.Columns.Add("RemindDay", typeof(string));
			table.Columns["RemindDay"].DefaultValue = "";
			table.Columns.Add("FobJsMode", typeof(string));
			table.Columns["FobJsMode"].DefaultValue = "0";
			table.Columns.Add("CkshFlag", typeof(string));
			table.Columns["CkshFlag"].DefaultValue = "0";
			table.Columns.Add("TssbVersionType", typeof(string));
			table.Columns["TssbVersionType"].DefaultValue = "0";
			table.Columns.Add("TssbDataType", typeof(string));
			table.Columns["TssbDataType"].DefaultValue = "0";
			table.Columns.Add("LdlpMode", typeof(string));
			table.Columns["LdlpMode"].DefaultValue = "0";
			table.Columns.Add("HlMode", typeof(string));
			table.Columns["HlMode"].DefaultValue = "0";
			table.Columns.Add("BiMode", typeof(string));
			table.Columns["BiMode"].DefaultValue = "0";
			table.Columns.Add("CmMode", typeof(string));
			table.Columns["CmMode"].DefaultValue = "0";
			table.Columns.Add("InvMode", typeof(string));
			table.Columns["InvMode"].DefaultValue = "1";
			table.Columns.Add("WebPage", typeof(string));
			table.Columns["WebPage"].DefaultValue = ""; 
			table.Columns.Add("UserName", typeof(string));
			table.Columns["UserName"].DefaultValue = "";
			table.Columns.Add("UserPassword", typeof(string));
			table.Columns["UserPassword"].DefaultValue = ""; 
			table.Columns.Add("ckfpTemplate", typeof(string));
			table.Columns["ckfpTemplate"].DefaultValue = "";
			table.Columns.Add("CAPassword", typeof(string));
			table.Columns["CAPassword"].DefaultValue = "";
			table.Columns.Add("OneKeyID", typeof(string));
			table.Columns["OneKeyID"].DefaultValue = "";
			table.Columns.Add("WebTssbPage", typeof(string));
			table.Columns["WebTssbPage"].DefaultValue = "";
			table.Columns.Add("ZyfpWebPage", typeof(string));
			table.Columns["ZyfpWebPage"].DefaultValue = "";
			table.Columns.Add("PortName", typeof(string));
			table.Columns["PortName"].DefaultValue = "COM1";
			table.Columns.Add("BaudRate", typeof(string));
			table.Columns["BaudRate"].DefaultValue = "19200";
			table.Columns.Add("ConfigMode", typeof(string));
			table.Columns["ConfigMode"].DefaultValue = "0";
			table.Columns.Add("DpptWebPage", typeof(string));
			table.Columns["DpptWebPage"].DefaultValue = "";
			table.Columns.Add("BsyUserName", typeof(string));
			table.Columns["BsyUserName"].DefaultValue = "";
			table.Columns.Add("BsyPassword", typeof(string));
			table.Columns["BsyPassword"].DefaultValue = "";
			table.Columns.Add("ExwJsMode", typeof(string));
			table.Columns["ExwJsMode"].DefaultValue = "0";
			table.Columns.Add("CkfpType", typeof(string));
			table.Columns["CkfpType"].DefaultValue = "0";
			table.Columns.Add("CkfpSpbmbbh", typeof(string));
			table.Columns["CkfpSpbmbbh"].DefaultValue = "";
			table.Columns.Add("CkfpUpperLimit", typeof(string));
			table.Columns["CkfpUpperLimit"].DefaultValue = "100000";
			table.Columns.Add("CkfpTaxRate", typeof(string));
			table.Columns["CkfpTaxRate"].DefaultValue = "免税";
			table.Columns.Add("CkfpListFlag", typeof(string));
			table.Columns["CkfpListFlag"].DefaultValue = "1";
			table.Columns.Add("CkfpAllTaxRateFlag", typeof(string));
			table.Columns["CkfpAllTaxRateFlag"].DefaultValue = "0";
			table.Columns.Add("CkfpUnitMode", typeof(string));
			table.Columns["CkfpUnitMode"].DefaultValue = "1";
			table.Columns.Add("CkfpNote", typeof(string));
			table.Columns["CkfpNote"].DefaultValue = "出口业务；出口销售总额：{出口额}；币种：{币种}";
			table.Columns.Add("CkfpOutputPath", typeof(string));
			table.Columns["CkfpOutputPath"].DefaultValue = "";
			table.Columns.Add("QyxxNsrmc", typeof(string));
			table.Columns["QyxxNsrmc"].DefaultValue = "";
			table.Columns.Add("QyxxNsrsbh", typeof(string));
			table.Columns["QyxxNsrsbh"].DefaultValue = "";
			table.Columns.Add("QyxxAddress", typeof(string));
			table.Columns["QyxxAddress"].DefaultValue = "";
			table.Columns.Add("QyxxTel", typeof(string));
			table.Columns["QyxxTel"].DefaultValue = "";
			table.Columns.Add("QyxxBankName", typeof(string));
			table.Columns["QyxxBankName"].DefaultValue = "";
			table.Columns.Add("QyxxAccount", typeof(string));
			table.Columns["QyxxAccount"].DefaultValue = "";
			table.Columns.Add("QyxxKpr", typeof(string));
			table.Columns["QyxxKpr"].DefaultValue = "";
			table.Columns.Add("QyxxSkr", typeof(string));
			table.Columns["QyxxSkr"].DefaultValue = "";
			table.Columns.Add("QyxxFhr", typeof(string));
			table.Columns["QyxxFhr"].DefaultValue = "";
			table.Columns.Add("AisinoUserName", typeof(string));
			table.Columns["AisinoUserName"].DefaultValue = "";
			table.Columns.Add("AisinoPassword", typeof(string));
			table.Columns["AisinoPassword"].DefaultValue = "";
			table.Columns.Add("AisinoAPPKey", typeof(string));
			table.Columns["AisinoAPPKey"].DefaultValue = "";
			table.Columns.Add("AisinoAPPSecret", typeof(string));
			table.Columns["AisinoAPPSecret"].DefaultValue = "";
			table.Columns.Add("AisinoToken", typeof(string));
			table.Columns["AisinoToken"].DefaultValue = "";
			table.Columns.Add("AisinoTokenDate", typeof(string));
			table.Columns["AisinoTokenDate"].DefaultValue = "";
			table.Columns.Add("EImportPath", typeof(string));
			table.Columns["EImportPath"].DefaultValue = "";
			table.Columns.Add("EBackupPath", typeof(string));
			table.Columns["EBackupPath"].DefaultValue = "";
			table.Columns.Add("EResultPath", typeof(string));
			table.Columns["EResultPath"].DefaultValue = "";
			table.Columns.Add("MinioEndPoint", typeof(string));
			table.Columns["MinioEndPoint"].DefaultValue = "";
			table.Columns.Add("MinioAccessKey", typeof(string));
			table.Columns["MinioAccessKey"].DefaultValue = "";
			table.Columns.Add("MinioSecretKey", typeof(string));
			table.Columns["MinioSecretKey"].DefaultValue = "";
			table.Columns.Add("MinioBucketName", typeof(string));
			table.Columns["MinioBucketName"].DefaultValue = "";
			table.Columns.Add("LocalSavePath", typeof(string));
			table.Columns["LocalSavePath"].DefaultValue = "";
			table.Columns.Add("CloudMode", typeof(string));
			table.Columns["CloudMode"].DefaultValue = "";
			table.Columns.Add("MinioMode", typeof(string));
			table.Columns["MinioMode"].DefaultValue = "";
			table.Columns.Add("LocalSaveMode", typeof(string));
			table.Columns["LocalSaveMode"].DefaultValue = "";
			table.Columns.Add("NorroTorWebPage", typeof(string));
			table.Columns["NorroTorWebPage"].DefaultValue = "";
			return table;
		}

		/// <summary>
		/// Builds a fresh row each call, copies each Property's Value into the column given by its
		/// Name, then decrypts the five password fields and fills blanks with defaults. Unknown
		/// names or missing attributes throw inside the loop and are skipped by the empty catch. A
		/// missing file throws.
		/// </summary>
		public static DataRow GetConfiguration()
		{
			XmlDocument xml = new XmlDocument();
			DataRow row = Server.CreateConfigurationTable().NewRow();
			string path = "";
			path = Application.StartupPath;
			if (!path.EndsWith("\\")) path += "\\";
			if (File.Exists(path + "Configuration.XML"))
			{
				xml.Load(path + "Configuration.XML");
				// Only the first Propertys element found anywhere in the document is read.
				XmlNode node = xml.SelectSingleNode("//Propertys");
				byte[] IV1 = Convert.FromBase64String(strIV);
				byte[] key = Convert.FromBase64String(strKey);
				// Same key and IV as SaveConfiguration, so values it encrypted decrypt here.
				CryptographyString jmobj = new CryptographyString(key, IV1);
				foreach (XmlNode item in node.ChildNodes)
				{
					try
					{
						// DataRow lookup by column name ignores case when no two columns differ
						// only by case, so "yspassword" still lands in YSPassword. The lower-cased
						// checks below follow the same rule.
						row[item.Attributes["Name"].Value] = item.Attributes["Value"].Value;
						//对加密数据的解密处理
						try
						{
							// Each field gets its own try so a failed decryption leaves that value
							// as read and does not stop the others. Keying on the current item's
							// Name means a field is decrypted only in the iteration that just read
							// it, never twice.
							if (item.Attributes["Name"].Value.ToLower() == "chinaportcapassword" && (string)row["ChinaPortCAPassword"] != "")
							{
								row["ChinaPortCAPassword"] = jmobj.DecryptString((string)row["ChinaPortCAPassword"]);
							}
						}
						catch { }
						
						try
						{
							if (item.Attributes["Name"].Value.ToLower() == "chinaportpassword" && (string)row["ChinaPortPassword"] != "")
							{
								row["ChinaPortPassword"] = jmobj.DecryptString((string)row["ChinaPortPassword"]);
							}
						}
						catch { }

						try
						{
							if (item.Attributes["Name"].Value.ToLower() == "yspassword" && (string)row["YSPassword"] != "")
							{
								row["YSPassword"] = jmobj.DecryptString((string)row["YSPassword"]);
							}
						}
						catch { }
						
						try
						{
							if (item.Attributes["Name"].Value.ToLower() == "userpassword" && (string)row["UserPassword"] != "")
							{
								row["UserPassword"] = jmobj.DecryptString((string)row["UserPassword"]);
							}
						}
						catch { }

						try
						{
							if (item.Attributes["Name"].Value.ToLower() == "capassword" && (string)row["CAPassword"] != "")
							{
								row["CAPassword"] = jmobj.DecryptString((string)row["CAPassword"]);
							}
						}
						catch { }
						
					}
					catch
					{
					}
				}
				// A blank Value in the file overrides the column default, so blanks are reset
				// here. TssbVersionType becomes "1" when blank, but stays at the column default
				// "0" when the property is absent.
				if ((string)row["DatabaseProviderName"] == "") row["DatabaseProviderName"] = "JalteRel.Data.OleDb.OleDbDatabase";
				if ((string)row["FobJsMode"] == "") row["FobJsMode"] = "0";
				if ((string)row["CkshFlag"] == "") row["CkshFlag"] = "0";
				if ((string)row["TssbVersionType"] == "") row["TssbVersionType"] = "1";
				if ((string)row["TssbDataType"] == "") row["TssbDataType"] = "0";
				if ((string)row["LdlpMode"] == "") row["LdlpMode"] = "0";
				if ((string)row["HlMode"] == "") row["HlMode"] = "0";
				if ((string)row["BiMode"] == "") row["BiMode"] = "0";
				if ((string)row["CmMode"] == "") row["CmMode"] = "0";
				if ((string)row["InvMode"] == "") row["InvMode"] = "1";
				if ((string)row["WebTssbPage"] == "") row["WebTssbPage"] = "https://norrotor.zhejiang.chinatax.gov.cn/bjts/";
				if ((string)row["ZyfpWebPage"] == "") row["ZyfpWebPage"] = "https://fpdk.zhejiang.chinatax.gov.cn/";

				if ((string)row["DataMode"] == "") row["DataMode"] = "0";
				if ((string)row["PortName"] == "") row["PortName"] = "COM1";
				if ((string)row["BaudRate"] == "") row["BaudRate"] = "19200";
				return row;
			}
			else throw new Exception("未找到系统配置文件！");
		}
		/// <summary>
		/// Overwrites Configuration.XML in the format GetConfiguration reads:
		/// Configuration/Propertys/Property elements with Name and Value attributes.
		/// </summary>
		public static void SaveConfiguration(DataRow row)
		{
			string path = "";
			path = Application.StartupPath;
			if (!path.EndsWith("\\")) path += "\\";
			path += "Configuration.XML";
			// UTF-8 with indentation; the writer creates or truncates the file.
			XmlTextWriter writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("Configuration");
			writer.WriteStartElement("Propertys");
			byte[] IV1 = Convert.FromBase64String(strIV);
			byte[] key = Convert.FromBase64String(strKey);
			CryptographyString jmobj = new CryptographyString(key, IV1);
			// Encrypts in place, so the caller's row holds ciphertext afterwards. Passing the same
			// row to this method again would encrypt those fields twice.
			row["ChinaPortCAPassword"] = jmobj.EncryptString((string)row["ChinaPortCAPassword"]);
			row["ChinaPortPassword"] = jmobj.EncryptString((string)row["ChinaPortPassword"]);
			row["YSPassword"] = jmobj.EncryptString((string)row["YSPassword"]);
			row["UserPassword"] = jmobj.EncryptString((string)row["UserPassword"]);
			row["CAPassword"] = jmobj.EncryptString((string)row["CAPassword"]);
			foreach (DataColumn column in row.Table.Columns)
			{
				writer.WriteStartElement("Property");
				writer.WriteAttributeString("Name", column.ColumnName);
				// Every cell must be a string. Rows from GetConfiguration or NewRow on this schema
				// satisfy this because all columns have string defaults.
				writer.WriteAttributeString("Value", (string)row[column.ColumnName]);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
		/// <summary>
		/// A missing key returns "" rather than null.
		/// </summary>
		public static string GetAppSettings(string name)
		{
			System.Collections.Specialized.NameValueCollection settings = (System.Collections.Specialized.NameValueCollection)System.Configuration.ConfigurationManager.AppSettings;
			if ((object)settings[name] != null) return settings[name];
			else return "";
		}
		/// <summary>
		/// Adds the key when absent and updates it otherwise, saving to the executable's config
		/// file. RefreshSection makes the next GetAppSettings see the new value without a restart.
		/// </summary>
		public static void SaveAppSettings(string name, string value)
		{
			System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
			if (config.AppSettings.Settings[name] == null)
				config.AppSettings.Settings.Add(name, value);
			else
				config.AppSettings.Settings[name].Value = value;
			config.Save(System.Configuration.ConfigurationSaveMode.Modified);
			System.Configuration.ConfigurationManager.RefreshSection("appSettings");
		}

		/// <summary>
		/// ASCII encoding turns non-ASCII characters into '?'. The 16-byte MD5 becomes 32 uppercase
		/// hex digits after the dashes are removed, and is regrouped as eight blocks of four joined
		/// by hyphens, 39 characters in all.
		/// </summary>
		public static string GetKeyCode(string str)
		{
			byte[] data = Encoding.ASCII.GetBytes(str);
			//对Data做md5加密
			byte[] md5 = ((HashAlgorithm)CryptoConfig.CreateFromName("MD5")).ComputeHash(data);
			//转换为字格符串
			string strmd5 = BitConverter.ToString(md5);
			strmd5 = strmd5.Replace("-", "");
			strmd5 = strmd5.Substring(0, 4) + "-" + strmd5.Substring(4, 4) + "-" + strmd5.Substring(8, 4) + "-" + strmd5.Substring(12, 4) + "-" + strmd5.Substring(16, 4) + "-" + strmd5.Substring(20, 4) + "-" + strmd5.Substring(24, 4) + "-" + strmd5.Substring(28, 4);
			return strmd5;
		}

		public static string GetUserKeyCode()
		{
			try
			{
				// The key code depends on both the CPU id and the first IP-enabled adapter's MAC,
				// so a change to either changes it.
				return Server.GetKeyCode(Server.GetCPUID() + Server.GetNetWorkID());
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		//获取cpu序列号
		public static string GetCPUID()
		{
			try
			{
				// When several processors are enumerated, the last one's ProcessorId is returned;
				// with none, the result is "".
				ManagementObjectSearcher mc = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
				string strid = "";
				foreach (ManagementObject mo in mc.Get())
				{
					strid = (string)mo["ProcessorId"];
				}
				return strid;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		//获取网卡物理地址
		public static string GetNetWorkID()
		{
			try
			{
				// Returns the MAC of the first adapter with IPEnabled true, in WMI enumeration
				// order, or "" when none qualifies.
				ManagementObjectSearcher mc = new ManagementObjectSearcher("SELECT IPEnabled,MacAddress FROM Win32_NetworkAdapterConfiguration");
				foreach (ManagementObject mo in mc.Get())
				{
					if ((bool)mo["IPEnabled"])
						return (string)mo["MacAddress"];
				}
				return "";
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		//获取硬盘序列号
		public static string GetHardDiskID()
		{
			try
			{
				string HardDiskID = "";
				// Returns the Model property of the last disk drive WMI enumerates, or "" when
				// there are none.
				ManagementClass cimobject = new ManagementClass("Win32_DiskDrive");
				ManagementObjectCollection moc = cimobject.GetInstances();
				foreach (ManagementObject mo in moc)
				{
					HardDiskID = (string)mo.Properties["Model"].Value;
				}
				return HardDiskID;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		//二维码说明文档规范：
		//二维码最大数量40
		//二维码级别1
		//数据模式2(只用数字、字符和二进制)

		//二维码上的是加密过的串
		public static string ReturnEwmcode(string cpcode)
		{
			//随机生成8位数
			char[] chars = new char[] { '0', '1', '2', '3','4', '5', '6', '7','8', '9' };
			// Eight decimal digits are drawn by taking each random byte mod 10; for example, byte
			// 237 gives '7'. They are appended after cpcode and a 14-digit yyyyMMddHHmmss
			// timestamp. The whole string is hashed into 32 lowercase hex characters with ASCII
			// MD5.
			StringBuilder sb = new StringBuilder(10);
			byte[] randomBytes = new byte[8];
			using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider())
			{
				random.GetBytes(randomBytes);
			}
			for (int i = 0; i < 8; i++)
			{
				sb.Append(chars[randomBytes[i] % 10]);
			}
			//用厂商代号,时间,随机数生成二维码串
			string Producercodes = cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + sb;
			//对产生的二维码串做md5加密
			return StringToMD5Hash(Producercodes, 0);
		}

		//二维码图片
		public static Bitmap GetEwmcodeImage(string ewmcode)
		{
			// Byte mode at fixed version 3, which is 29 modules per side under the QR standard,
			// drawn four pixels per module with error correction level M. A 32-character code from
			// ReturnEwmcode fits that version's byte capacity.
			QRCodeEncoder en = new QRCodeEncoder();
			//设置二维码生成格式;(只用数字、字符和二进制)
			en.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
			en.QRCodeScale = 4;
			en.QRCodeVersion = 3;
			//设置二维码的纠错等级
			en.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
			return en.Encode(ewmcode, Encoding.UTF8);
		}
		
		public static void SaveEwmcodeImage(string ewmcode, string fileName)
		{
			// Same encoder settings as GetEwmcodeImage, so a saved image matches the displayed
			// one.
			QRCodeEncoder en = new QRCodeEncoder();
			//设置二维码生成格式;(只用数字、字符和二进制)
			en.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
			en.QRCodeScale = 4;
			en.QRCodeVersion = 3;
			//设置二维码的纠错等级
			en.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
			Bitmap bitmap = en.Encode(ewmcode, Encoding.UTF8);
			FileStream stream = null;
			try
			{
				// The bitmap is written as JPEG to the given path and then disposed.
				stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
				bitmap.Save(stream,System.Drawing.Imaging.ImageFormat.Jpeg);
				stream.Close();
				bitmap.Dispose();
			}
			catch (ArgumentNullException e)
			{
				throw e;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}

		/// <summary>
		/// Returns the text between the first two double quotes. For example,
		/// Win32_LogicalDisk.DeviceID="F:" gives F:.
		/// </summary>
		private static string getValueInQuotes(string inValue)
		{
			string result = "";
			int pos1 = 0;
			int pos2 = 0;
			pos1 = inValue.IndexOf("\"");
			pos2 = inValue.IndexOf("\"", pos1 + 1);
			result = inValue.Substring(pos1 + 1, (pos2 - pos1 - 1));
			return result;
		}
		/// <summary>
		/// Takes the last backslash-separated segment and keeps the text before its first '&amp;'.
		/// For example, a device id whose last segment is "ABC123&amp;0" gives "ABC123".
		/// </summary>
		private static string parseSerialFromDeviceID(string deviceId)
		{
			//'Split the string at the "\" symbols
			string[] arrSubStrings = deviceId.Split('\\');
			//'Get the position of the desired string
			int intIndexOfSerial = arrSubStrings.Length - 1;
			//'Take the last part and return the text before the first "&"
			 string strSerialNumber = arrSubStrings[intIndexOfSerial];
			 string[] carray = strSerialNumber.Split('&');
			 string xz = carray[0];
			 return xz;
		}

		/// <summary>
		/// Maps a drive letter to the USB disk's device-id segment by joining WMI logical disks to
		/// partitions and partitions to physical drives. Returns "" when the letter is not found or
		/// its disk's interface is not USB.
		/// </summary>
		public static string GetUSBDriverID(string driveLetter)
		{
			//获得USb驱动器的盘符
			string drive = string.Empty;
			string[] databaseinfo;
			string index, vendor;
			vendor = "";
			//驱动器参数必须格式化
			//convert the drive letter to upper case.
			driveLetter = driveLetter.ToUpper().Replace("\\", "");
			//check to see if the colon was passed in with driveLetter
			if (!driveLetter.Contains(":"))
			{
				// Normalises input so "f", "f:" and "f:\" all become "F:", the form WMI uses in
				// Dependent.
				driveLetter += ":";
			}
			//Gets a collection of LogicalDiscToPartition objects
			ManagementObjectSearcher mosearcher = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDiskToPartition");
			//loops through the Logical Disk To partition objects
			foreach (ManagementObject dobj in mosearcher.Get())
			{
				databaseinfo = null;
				//Obtains "F:" from this string== "Win32_LogicalDisk.DeviceID=\"F:\""
				//This is where the matching occurs.If this partition is not the desired one simply continue to the next one.
				drive = getValueInQuotes(dobj["Dependent"].ToString());
				//parses the disk index from the quoted partition id, e.g. "Disk #1, Partition #0"
				string antecedent = getValueInQuotes(dobj["Antecedent"].ToString());
				databaseinfo = antecedent.Split(',');
				// The Antecedent's quoted value has the form "Disk #1, Partition #0". Dropping the
				// first six characters of the first comma part, "Disk #", leaves the disk index
				// "1".
				index = databaseinfo[0].Remove(0, 6).Trim();
				if (driveLetter == drive)
				{
					ManagementObjectSearcher pmosearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");//得到系统硬盘信息
					// The disk index is matched against physical drive names of the form
					// \\.\PHYSICALDRIVE1, and only a drive whose InterfaceType is USB counts. If
					// several match, the last one wins.
					foreach (ManagementObject pdobj in pmosearcher.Get())
					{
						//Loops through all of the physical drives to the desired drive letter is found.
						if ((pdobj["Name"].ToString() == ("\\\\.\\PHYSICALDRIVE" + index)) & (pdobj["InterfaceType"].ToString() == "USB"))
						{
							//'Set the string to the instance string
							vendor = parseSerialFromDeviceID(pdobj["PNPDeviceID"].ToString());
						}
					}
				}
			}
			// Only the outer searcher is disposed.
			mosearcher.Dispose();//销毁mosearcher对象，释放资源
			return vendor;
		}
		//导出Excel
		public static void TableToExcel(ListView listview) 
		{
			// Export writes the ListView's contents; any exception is rethrown to the caller, and
			// a garbage collection is forced after a successful export.
			try 
			{
				Export exp = new Export();
				exp.ExportData(listview);
				GC.Collect();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		public static void TableToExcel(DataGridView view)
		{
			try
			{
				// DataGridView overload; it follows the same export, collect and rethrow path as
				// the ListView version.
				Export exp = new Export();
				exp.ExportData(view);
				GC.Collect();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// itype 0 hashes the ASCII bytes, where non-ASCII characters become '?'; any other value
		/// uses the system default code page. The result is 32 lowercase hex digits, for example
		/// "abc" gives 900150983cd24fb0d6963f7d28e17f72. The constructor upper-cases this before
		/// sending it to the service.
		/// </summary>
		public static string StringToMD5Hash(string inputString, int itype)
		{
			//与服务器MD5加密在同样参数情况下结果一样
			byte[] bytHash;
			MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
			bytHash = md5Provider.ComputeHash(Encoding.ASCII.GetBytes(inputString));
			if (itype==0)
			{
				bytHash = md5Provider.ComputeHash(Encoding.ASCII.GetBytes(inputString));
			}
			else
			{
				bytHash = md5Provider.ComputeHash(Encoding.Default.GetBytes(inputString));
			}

			StringBuilder sBuilder = new StringBuilder();
			for (int i = 0; i < bytHash.Length; i++)
			{
				// "x2" writes each byte as two lowercase hex digits, so leading zeros are kept and
				// the length is always 32.
				sBuilder.AppendFormat("{0:x2}", bytHash[i]);
			}
			return sBuilder.ToString();
		}
    }
}
