// Part of the stand-in for the vendor's web service: what each operation does. The handshake is checked
// against the keys the clients hold; Login and the edition's quota check are the licence check and always
// refuse. The data operations share one path over the SQLite store: GetAll/Get read the table the name
// gives (filtered by the arguments that are its columns and by the client's filter), Save/Upload/Add replace
// rows by key, Update/Change merge, Del deletes, *Flag sets sb_flag. Files and cloud documents are kept as blobs.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using Belsadex.Service;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace BelsadexServiceStandIn
{
    public static class Service
    {
        public const string Refused = "许可被拒绝：本服务是开发用的替身，不授予任何许可。";

        public static Store Db;
        internal static readonly object Gate = new object();

        /// <summary>
        /// AccessKey → SecretKey, and the 3DES keys, as the clients hold them: 015 Belsadex.Common.Server and
        /// 008 InvoiceAssistant.Common.Server; the .config may give others.
        /// </summary>
        public static Dictionary<string, string> Secrets = (ConfigurationManager.AppSettings["AccessKeys"] ?? "YOUR_ACCESS_KEY:YOUR_SECRET_KEY|<ACCESS_KEY>:<SECRET_KEY>").Split('|').Where(p => p.Contains(':'))
            .ToDictionary(p => p.Substring(0, p.IndexOf(':')), p => p.Substring(p.IndexOf(':') + 1));
        public static string[] DesKeys = (ConfigurationManager.AppSettings["ThreeDesKeys"] ?? "YOUR_3DES_KEY|<THREE_DES_CRYPT_KEY>").Split('|');

        private static readonly List<string> Randoms = new List<string>();
        private static readonly Queue<string> Verified = new Queue<string>();
        private static readonly Dictionary<string, Tuple<string, DateTime>> Tokens = new Dictionary<string, Tuple<string, DateTime>>();

        /// <summary>
        /// Where an operation's data lives when it is not the table its name gives: tables, or a query on @arguments.
        /// </summary>
        private static readonly Dictionary<string, string> Spec = new Dictionary<string, string>
        {
            { "GetAllBgdList", "bgd" }, { "GetBgdMX", "bgd" }, { "GetBgdCmcodeList", "bgd" }, { "GetAllBgd_csxt", "bgd" }, { "GetAllBgd_shxt", "bgd" },
            { "GetHxd_no", "select hxd_no from bgd where cpcode=@cpcode and bsm=@bsm" },
            { "GetHt_no", "select ht_no from bgd where cpcode=@cpcode and bsm=@bsm" },
            { "GetBgdCmcode", "select cmcode from bgd where cpcode=@cpcode and bsm=@bsm and bgd_no=@bgd_no" },
            { "GetBgdHgdjc_no", "select hgdjc_no from bgd where cpcode=@cpcode and bsm=@bsm and bgd_no=@bgd_no" },
            { "GetAllDzxxList", "dzxx" }, { "BdDzxx", "select count(*) from dzxx where cpcode=@cpcode and dzxx_type=@dzxx_type and dzxx_no=@dzxx_no" },
            { "GetTssb", "tssb,tssb_jh,tssb_ck,tssb_sh" }, { "DelTssb", "tssb,tssb_jh,tssb_ck,tssb_sh" }, { "GetTssb_cd", "tssb_ck" }, { "GetTsjhb_cd", "tssb_jh" }, { "GetTsjhb_cd_TSCD", "tssb_jh" },
            { "GetAllSbData_SC", "sb_data" }, { "GetAllSbData_WM", "sb_data" },
            { "GetAllTssb_sc", "hwck" }, { "SaveTssbFlag_sc", "hwck" }, { "DelTssbFlag_sc", "hwck" },
            { "GetTssb_sc", "hwck,hwck_sub,hwck_cj" }, { "GetTssb_sc_cd", "hwck,hwck_sub,hwck_cj" }, { "DelTssb_sc", "hwck,hwck_sub,hwck_cj" },
            { "GetAllCkfpClient", "ckfp" }, { "GetCkfpData", "ckfp_sub" }, { "GetCkfp_sc_cd", "ckfp_sub" }, { "GetCkfp_Cksh_sc_cd", "ckfp_sub" }, { "DelCkfp", "ckfp,ckfp_sub" },
            { "GetAllZyfp_dzdz", "zyfp" }, { "GetAllZyfp_fwsk", "zyfp" }, { "GetAllZyfp_shxt", "zyfp" }, { "GetZyfpData", "zyfp,zyfp_sub" }, { "SaveZyfpData", "zyfp,zyfp_sub" },
            { "GetAllBi", "bicode_sub" }, { "SaveBi", "bicode_sub" }, { "Gethl", "select hl from bicode_sub where cpcode=@cpcode and code=@bicode and sb_ym=@sb_ym" },
            { "GetCmYwlxcode", "select ywlxcode from cmcode_kz where cpcode=@cpcode and code=@cmcode" },
            { "MatchSwCmcode", "select swcmcode from cmcodematch where hgcmname=@hgcmname" },
            { "GetYsbShyd", "ysb" }, { "ResetYsb", "ysb" }, { "GetZssbShyd", "zssb" }, { "GetHxdState", "hxd" },
            { "GetAccountYSHZ", "accountfee" }, { "GetAccountYSMX", "accountfee" },
            { "GetAccountFeeYe", "select sum(amt) from accountfee where regCode=@regCode and cpcode=@cpcode" },
            { "GetFeeFormula", "select formula from fee_sub where FeeID=(select feeid from regdlinfo where regcode=@regCode and cpcode=@cpcode) and amt>=@amt order by amt limit 1" },
            { "AddDlCpcode", "regdlinfo" }, { "UpdateDlCpcode", "regdlinfo" }, { "DelDlCpcode", "regdlinfo" },
            { "GetCustomReportConfiguration", "select configuration from customreport where ID=@customReportID" },
            { "ChangeDlUserPassword", "dluser" }, { "ChangePassword", "user" }, { "SaveDocumentMatchStatus", "documentmatch" }, { "SaveZyfpCAStatus", "zyfpca" },
        };

        /// <summary>
        /// Key columns, by operation or table, where the Del/Get operation of the same name does not give them.
        /// </summary>
        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "bgd", "cpcode,bsm,bgd_no" }, { "bgdtz", "cpcode,bsm,bgd_no" }, { "bicode_sub", "cpcode,sb_ym,code" }, { "cmcode_kz", "cpcode,code" },
            { "dzxx", "cpcode,dzxx_type,dzxx_no" }, { "dluser", "id" }, { "user", "regCode" }, { "fshyd", "cpcode,sb_ym,sb_pc" }, { "fkxx", "cpcode,type" },
            { "SaveDocumentMatchStatus", "cpcode,bsm" }, { "UploadDBData", "cpcode" },
            { "casb", "cpcode,sb_ym,sb_pc" },
        };

        /// <summary>
        /// Columns named otherwise than the data contract properties or arguments that fill them (RegisterAgentEnterprise into
        /// regdlinfo; the userID of Update/Del/ChangeDlUser… is dluser's id).
        /// </summary>
        private static readonly Dictionary<string, string> Renamed = new Dictionary<string, string>
        {
            { "JfMode", "jf_mode" }, { "BsyTel", "bsy_tel" }, { "BsyMobile", "bsy_mobile" }, { "FrMobile", "fr_mobile" }, { "userID", "id" },
        };

        /// <summary>
        /// The tables GetAllDlCpcode joins, with the columns its callers' column lists and filters name (":int" an integer,
        /// ":date" a date): the agent's companies (regdlinfo, from AddDlCpcode), their companies (cpcode, keyed by code),
        /// fee schedules (fee, from SaveFee) and the agent's users (dluser, from AddDlUser, which the clients name RegDlUser). Those
        /// nothing has filled yet are made empty.
        /// </summary>
        private static readonly Dictionary<string, string> DlCpcodeTables = new Dictionary<string, string>
        {
            { "regdlinfo", "regcode cpcode qylx:int jf_mode:int feeid:int userid:int ysusername yspassword bsyusername bsypassword bsy bsy_tel bsy_mobile fr fr_mobile memo op_date:date "
                + "capassword portnumber chinaportusername chinaportpassword chinaportcapassword gllb lb zs_user js_user" },
            { "cpcode", "code name nsrdj_no shxy_no tel address" }, { "fee", "ID:int name" }, { "dluser", "id:int fullname" },
        };

        /// <summary>
        /// The cloud settings row GetConfiguration gives a company that has saved none: the columns its callers read and write
        /// (001 SetupForm, 015 Server.ConvertCloudConfiguration), as text, with the program's own defaults (Server.CreateConfigurationTable).
        /// </summary>
        private const string Settings = "DataMode=0 ConfigMode=0 ChinaPortWebPage=http://www1.chinaport.gov.cn ChinaPortCAPassword= ChinaPortUserName= ChinaPortPassword= "
            + "DpptWebPage= YSWebPage= YSUserName= YSPassword= BsyUserName= BsyPassword= CAPassword= FobJsMode=0 ExwJsMode=0 LdlpMode=0 HlMode=0 BiMode=0 "
            + "CkfpType=0 CkfpSpbmbbh= CkfpUpperLimit=100000 CkfpTaxRate=免税 CkfpListFlag=1 CkfpAllTaxRateFlag=0 CkfpUnitMode=1 CkfpNote=出口业务；出口销售总额：{出口额}；币种：{币种} "
            + "CkfpOutputPath= FpNsrmc= FpNsrsbh= FpAddress= FpTel= FpBankName= FpAccount= FpKpr= FpSkr= FpFhr=";

        /// <summary>
        /// DownloadDBData's date filter is on the declaration: the rows of these tables, which lack that date, go by the
        /// parent rows they were uploaded with (parent table and the column that joins them).
        /// </summary>
        private static readonly Dictionary<string, string> Parents = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "hwck_sub", "hwck hwck_ID" }, { "hwck_cj", "hwck hwck_ID" }, { "tssb", "bgd bsm" }, { "tssb_jh", "bgd bsm" }, { "tssb_ck", "bgd bsm" },
        };

        public static object Dispatch(string op, object[] args)
        {
            MethodInfo m = typeof(IService).GetMethod(op);
            ParameterInfo[] ps = m.GetParameters();
            Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (ps.Length == 1 && IsMessage(ps[0].ParameterType))
                foreach (FieldInfo f in ps[0].ParameterType.GetFields()) a[f.Name] = f.GetValue(args[0]);
            else
                for (int i = 0; i < ps.Length; i++) a[ps[i].Name] = args[i];
            bool wrapped = IsMessage(m.ReturnType);
            FieldInfo single = wrapped ? m.ReturnType.GetField(op + "Result") : null;
            object result;
            try
            {
                lock (Gate) result = Handle(op, a, single != null ? single.FieldType : wrapped || m.ReturnType == typeof(void) ? null : m.ReturnType);
            }
            catch (FaultException) { throw; }
            catch (Exception ex) { throw new FaultException(ex.Message); }
            if (!wrapped) return result;
            object reply = Activator.CreateInstance(m.ReturnType);
            if (single != null) single.SetValue(reply, result);
            else if (result is IDictionary<string, object> fields)
                foreach (FieldInfo f in m.ReturnType.GetFields())
                    if (fields.TryGetValue(f.Name, out object v)) f.SetValue(reply, v);
            return reply;
        }

        private static bool IsMessage(Type type)
        {
            return type.IsDefined(typeof(MessageContractAttribute), false);
        }

        private static string S(Dictionary<string, object> a, string name)
        {
            return a.TryGetValue(name, out object v) && v != null ? Convert.ToString(v) : "";
        }

        private static object Handle(string op, Dictionary<string, object> a, Type type)
        {
            switch (op)
            {
                case "GetServerRandom":
                    string random = Guid.NewGuid().ToString("N");
                    Randoms.Add(random);
                    if (Randoms.Count > 1000) Randoms.RemoveAt(0);
                    return random;
                case "VerifySignature":
                    // sign = MD5(random + AccessKey + SecretKey) (for an app id MD5(random + app secret)), of a random this service gave out and has not yet seen used.
                    string accessKey = S(a, "accessKey");
                    if (!Secrets.TryGetValue(accessKey, out string secret) && !AppSecrets.TryGetValue(accessKey, out secret)) return false;
                    string used = Randoms.FirstOrDefault(r => string.Equals(Md5(r + (AppSecrets.ContainsKey(accessKey) ? "" : accessKey) + secret), S(a, "sign"), StringComparison.OrdinalIgnoreCase));
                    if (used == null) return false;
                    Randoms.Remove(used);
                    Verified.Enqueue(accessKey);
                    return true;
                case "GetAccessToken":
                    if (Verified.Count == 0) throw new FaultException("身份验证失败：未通过签名验证。");
                    string token = Guid.NewGuid().ToString("N").ToUpperInvariant();
                    Tokens[token] = Tuple.Create(Verified.Dequeue(), DateTime.Now.AddHours(12));
                    return token;
                case "VerifyAccessToken":
                    return Tokens.TryGetValue(S(a, "accessToken"), out Tuple<string, DateTime> issued) && (issued.Item1 == S(a, "accessKey") || AppSecrets.ContainsKey(S(a, "accessKey")) || AppSecrets.ContainsKey(issued.Item1)) && issued.Item2 > DateTime.Now;
                case "Login":
                    return new LoginResult { RegCode = S(a, "regCode"), Version = "", ErrorMessage = Refused, ServerDate = DateTime.Now };
                case "VerifyDataTraffic":
                    return false; // the edition's quota: this stand-in grants none
                case "GetServerDateTime":
                    return DateTime.Now;
                case "ExecuteCommand":
                    Db.Script(Decrypt(S(a, "commandText")));
                    return null;
                case "GetCustomReportData":
                    return CustomReportData(a);
                case "MakeReport":
                    return Report((DataSet)a["dataSource"]);
                case "AddFphd":
                    Write("Save", "Fphd", "AddFphd", new[] { "fphd" }, new Dictionary<string, object>(), new[] { (DataTable)a["data"] });
                    return new WssbResult { IsError = false, IsErrorSpecified = true, Message = ((DataTable)a["data"]).Rows.Count + "" };
                case "UpdateAllCpcodeBi":
                    foreach (DataRow row in ((DataTable)a["qyxx"]).Rows)
                        Handle("SaveBi", new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { { "cpcode", row["cpcode"] }, { "table", a["table"] }, { "sb_ym", a["sb_ym"] } }, null);
                    return null;
                case "UploadCloudDocument":
                    if (S(a, "DocumentID") == "") a["DocumentID"] = Guid.NewGuid().ToString("N");
                    Db.Delete("CloudDocument", new Dictionary<string, object> { { "DocumentID", a["DocumentID"] } });
                    Dictionary<string, object> document = a.Where(p => !(p.Value is Stream) && p.Key != "DocumentType").ToDictionary(p => p.Key, p => p.Value);
                    document["type"] = (int)(CloudDocumentType)a["DocumentType"];
                    document["FileData"] = Bytes((Stream)a["FileData"]);
                    document["FileSize"] = (long)((byte[])document["FileData"]).Length;
                    document["op_date"] = DateTime.Now;
                    Db.Ensure("CloudDocument", document.Select(p => new KeyValuePair<string, Type>(p.Key, p.Value == null ? typeof(string) : p.Value.GetType())));
                    Db.Insert("CloudDocument", document);
                    return null;
                case "GetAllCloudDocument":
                    return Db.Select("CloudDocument", new Dictionary<string, object> { { "Cpcode", a["cpcode"] } }, S(a, "filterSql"), "Bsm, ContractNo, Cpcode, DocumentDate, DocumentID, DocumentName, type, FileName, FileSize, Nsrsbh, op_date");
                case "DownloadCloudDocument":
                    DataTable found = Db.Select("CloudDocument", new Dictionary<string, object> { { "DocumentID", a["DocumentID"] } }, null, null);
                    if (found.Rows.Count == 0) throw new FaultException("云单证不存在：" + S(a, "DocumentID"));
                    Dictionary<string, object> reply = found.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => found.Rows[0][c] is DBNull ? null : found.Rows[0][c], StringComparer.OrdinalIgnoreCase);
                    reply["DocumentType"] = (CloudDocumentType)Convert.ToInt32(reply["type"]);
                    reply["FileData"] = new MemoryStream((byte[])reply["FileData"] ?? new byte[0]);
                    return reply;
                case "DelCloudDocument":
                    Db.Delete("CloudDocument", new Dictionary<string, object> { { "DocumentID", a["DocumentID"] }, { "Cpcode", a["Cpcode"] } });
                    return null;
                case "GetAllBgdCloudDocument":
                    return BgdCloudDocuments(S(a, "cpcode"), S(a, "FilterSql"));
                case "GetAllBgdTz":
                    return BgdTz(S(a, "cpcode"), S(a, "filterSql"));
                case "SaveBgdProperty":
                    // A declaration's properties come column by column (the ledger dialog all of them, the invoice
                    // download the invoice number and date): what is sent merges into the row.
                    Write("Update", "BgdProperty", op, new[] { "bgdproperty" }, new Dictionary<string, object>(), new[] { (DataTable)a["table"] });
                    return null;
                case "SaveFkxx":
                    // The feedback rows are kept, and served as fkxx\<cpcode>FK.XML, the file DownloadFile gives the clients.
                    Write("Save", "Fkxx", op, new[] { "fkxx" }, new Dictionary<string, object> { { "cpcode", a["cpcode"] }, { "type", a["type"] } }, new[] { (DataTable)a["table"] });
                    StringWriter xml = new StringWriter();
                    Db.Select("fkxx", new Dictionary<string, object> { { "cpcode", a["cpcode"] } }, null, null).WriteXml(xml, XmlWriteMode.WriteSchema);
                    SaveFile(@"fkxx\" + S(a, "cpcode") + "FK.XML", Encoding.UTF8.GetBytes(xml.ToString()));
                    return null;
                case "SaveCpinfo":
                    // A feedback file's company row (cpinfo) names its company hgqyDm: it is kept under that cpcode.
                    DataTable cpinfo = (DataTable)a["table"];
                    if (!cpinfo.Columns.Contains("cpcode") && cpinfo.Columns.Contains("hgqyDm")) cpinfo.Columns.Add("cpcode", typeof(string), "hgqyDm");
                    break;
                case "SaveFee":
                    // A fee schedule comes as the form keeps it: the schedule (fee) and its steps (fee_sub), each step's FeeID
                    // the schedule's ID. A new schedule (ID 0) is given the next ID; saving replaces its steps.
                    DataSet schedule = (DataSet)a["ds"];
                    foreach (DataRow head in schedule.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(head["ID"]) == 0)
                        {
                            Db.Ensure("fee", new[] { new KeyValuePair<string, Type>("ID", typeof(int)) });
                            head["ID"] = Convert.ToInt32(Db.ExecuteScalar(CommandType.Text, "select ifnull(max(ID), 0) + 1 from fee"));
                        }
                        Db.Delete("fee_sub", new Dictionary<string, object> { { "FeeID", head["ID"] } });
                        foreach (DataRow step in schedule.Tables[1].Rows) step["FeeID"] = head["ID"];
                    }
                    Write("Save", "Fee", op, new[] { "fee", "fee_sub" }, new Dictionary<string, object>(), new[] { schedule.Tables[0], schedule.Tables[1] });
                    return null;
                case "GetConfiguration":
                    // Every company has a settings row: one that has saved none is given the defaults, which its first save stores.
                    DataTable settings = Db.Select("configuration", new Dictionary<string, object> { { "cpcode", a["cpcode"] } }, null, null);
                    if (settings.Rows.Count > 0) return settings;
                    settings = new DataTable("configuration");
                    settings.Columns.Add("cpcode").DefaultValue = a["cpcode"];
                    foreach (string setting in Settings.Split(' ')) settings.Columns.Add(setting.Split('=')[0]).DefaultValue = setting.Substring(setting.IndexOf('=') + 1);
                    settings.Rows.Add();
                    return settings;
                case "GetFee":
                    DataSet fee = new DataSet();
                    fee.Tables.Add(Db.Select("fee", new Dictionary<string, object> { { "ID", a["ID"] } }, null, null));
                    fee.Tables.Add(Db.Select("fee_sub", new Dictionary<string, object> { { "FeeID", a["ID"] } }, null, null));
                    return fee;
                case "GetAllDlCpcode":
                    foreach (KeyValuePair<string, string> t in DlCpcodeTables)
                        Db.Ensure(t.Key, t.Value.Split(' ').Select(c => new KeyValuePair<string, Type>(c.Split(':')[0], c.EndsWith(":int") ? typeof(int) : c.EndsWith(":date") ? typeof(DateTime) : typeof(string))));
                    return Db.Query("select " + S(a, "fields") + " from regdlinfo left join cpcode on cpcode.code=regdlinfo.cpcode left join fee on fee.ID=regdlinfo.feeid"
                        + " left join dluser RegDlUser on RegDlUser.id=regdlinfo.userid where regdlinfo.regcode=@regCode" + (S(a, "filterSql").Trim() == "" ? "" : " and (" + S(a, "filterSql") + ")"),
                        new Dictionary<string, object> { { "regCode", a["regCode"] } });
                case "DownloadDBData":
                    string table = S(a, "tableName");
                    if (Parents.TryGetValue(table, out string parent) && S(a, "filterSql").Trim() != "")
                    {
                        string[] p = parent.Split(' ');
                        a["filterSql"] = Store.Name(table) + "." + p[1] + " in (select " + p[1] + " from " + p[0] + " where " + p[0] + ".cpcode=" + Store.Name(table) + ".cpcode and (" + a["filterSql"] + "))";
                    }
                    break;
                case "DelFkxxFile":
                    Db.Delete("files", new Dictionary<string, object> { { "path", FilePath(@"fkxx\" + S(a, "cpcode") + "FK.XML") } });
                    return null;
                // The filings (单证备案) are the company's declarations (tssb, as 011's sync sends them): GetAllDzba gives each
                // period and batch with its count and the filing flag that SaveDzbaFlag and DelDzbaFlag keep in dzba by batch;
                // GetDzba gives the declarations of one batch, the documents filed for it.
                case "GetAllDzba":
                    Db.Ensure("dzba", new[] { "cpcode", "sb_ym", "sb_pc" }.Select(c => new KeyValuePair<string, Type>(c, typeof(string))).Concat(new[] { new KeyValuePair<string, Type>("sb_flag", typeof(int)) }));
                    DataSet filings = new DataSet();
                    filings.Tables.Add(Db.Query("select tssb.sb_ym, tssb.sb_pc, count(*) as bgd_count, max(ifnull(dzba.sb_flag, 0)) as sb_flag from tssb left join dzba"
                        + " on dzba.cpcode=tssb.cpcode and dzba.sb_ym=tssb.sb_ym and dzba.sb_pc=tssb.sb_pc where tssb.cpcode=@cpcode" + (S(a, "filterSql").Trim() == "" ? "" : " and (" + S(a, "filterSql") + ")")
                        + " group by tssb.sb_ym, tssb.sb_pc order by tssb.sb_ym, tssb.sb_pc", new Dictionary<string, object> { { "cpcode", a["cpcode"] } }));
                    return filings;
                case "GetDzba":
                    return Db.Select("tssb", new Dictionary<string, object> { { "cpcode", a["cpcode"] }, { "sb_ym", a["sb_ym"] }, { "sb_pc", a["sb_pc"] } }, null, null);
                case "GetCpinfo":
                    // The company row carries the period and batch that its callers write into it for a declaration file.
                    Db.Ensure("cpinfo", new[] { "cpcode", "sb_ym", "sb_pc" }.Select(c => new KeyValuePair<string, Type>(c, typeof(string))));
                    break;
            }
            if (a.TryGetValue("FileData", out object data) && data is Stream)
            {
                SaveFile(S(a, "SavePath").TrimEnd('\\', '/') + @"\" + S(a, "FileName"), Bytes((Stream)data));
                return null;
            }
            if (op.StartsWith("Download") && a.ContainsKey("fileName"))
            {
                DataTable file = Db.Select("files", new Dictionary<string, object> { { "path", FilePath(S(a, "fileName")) } }, null, null);
                if (file.Rows.Count == 0) throw new FaultException("文件不存在：" + S(a, "fileName"));
                return new MemoryStream((byte[])file.Rows[0]["data"]);
            }

            Match name = Regex.Match(op, "^(?:WxApp_)?(GetAll|Get|Download|Save|Update|Upload|Add|Change|Reset|Del)?(.*)$");
            string verb = name.Groups[1].Value, kind = Regex.Replace(name.Groups[2].Value, "(Flag|Status)(?=$|_)", "");
            Spec.TryGetValue(op, out string spec);
            string[] tables = (a.ContainsKey("tableName") ? S(a, "tableName") : spec ?? kind.ToLowerInvariant()).Split(',');
            Dictionary<string, object> scalars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, object> p in a.Where(p => p.Value != null && !Regex.IsMatch(p.Key, "^(filterSql|fields|tableName)$", RegexOptions.IgnoreCase)))
            {
                if (IsScalar(p.Value)) scalars[Renamed.TryGetValue(p.Key, out string column) ? column : p.Key] = p.Value;
                else if (!(p.Value is DataTable || p.Value is DataSet))
                    foreach (PropertyInfo property in p.Value.GetType().GetProperties().Where(x => !x.Name.EndsWith("Specified")))
                        scalars[Renamed.TryGetValue(property.Name, out string column) ? column : property.Name] = property.GetValue(p.Value);
            }
            DataTable[] rows = a.Values.OfType<DataTable>().Concat(a.Values.OfType<DataSet>().SelectMany(d => d.Tables.Cast<DataTable>())).ToArray();

            if (verb == "Get" || verb == "GetAll" || verb == "Download")
            {
                if (spec != null && spec.StartsWith("select"))
                {
                    DataTable result = Db.Query(spec, scalars);
                    return As(result.Rows.Count == 0 ? null : result.Rows[0][0], type);
                }
                if (type == typeof(DataSet))
                {
                    DataSet set = new DataSet();
                    for (int i = 0; i < tables.Length; i++) set.Tables.Add(Db.Select(tables[i], scalars, i == 0 ? S(a, "filterSql") : null, null));
                    return set;
                }
                DataTable table = Db.Select(tables[0], scalars, S(a, "filterSql"), S(a, "fields"));
                if (type == typeof(DataTable)) return table;
                DataColumn column = table.Columns.Cast<DataColumn>().FirstOrDefault(c => !a.ContainsKey(c.ColumnName));
                return As(table.Rows.Count == 0 || column == null ? null : table.Rows[0][column], type);
            }
            if (verb == "Del" && !op.EndsWith("Flag") && !op.EndsWith("Flag_sc"))
            {
                foreach (string table in tables)
                {
                    if (rows.Length == 0) Db.Delete(table, scalars);
                    else foreach (DataRow row in rows.SelectMany(t => t.Rows.Cast<DataRow>())) Db.Delete(table, KeyOf(op, table, kind, Values(row, null)));
                }
                return null;
            }
            Write(verb, kind, op, tables, scalars, rows);
            return null;
        }

        /// <summary>
        /// Stores rows: each DataTable given (the i-th into the i-th table named, else its own name), the scalar
        /// arguments added to each row; with no DataTable one row of the scalar arguments. Save/Upload/Add
        /// replace the rows of the same key, Update/Change/Reset/*Status merge into them, *Flag sets sb_flag.
        /// </summary>
        private static void Write(string verb, string kind, string op, string[] tables, Dictionary<string, object> scalars, DataTable[] data)
        {
            bool flag = Regex.IsMatch(op, "Flag(_sc)?$"), merge = flag || op.EndsWith("Status") || verb == "Update" || verb == "Change" || verb == "Reset";
            if (data.Length == 0) data = new[] { new DataTable() };
            for (int i = 0; i < data.Length; i++)
            {
                string table = i < tables.Length ? tables[i] : data[i].TableName;
                List<Dictionary<string, object>> rows = data[i].Columns.Count == 0 ? new List<Dictionary<string, object>> { new Dictionary<string, object>(scalars, StringComparer.OrdinalIgnoreCase) }
                    : data[i].Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => Values(r, scalars)).ToList();
                if (flag) rows = rows.Select(r => { Dictionary<string, object> f = KeyOf(op, table, kind, r); f["sb_flag"] = verb == "Save" ? 1 : 0; return f; }).ToList();
                if (verb == "Reset") rows.ForEach(r => r["type"] = 0);
                if (rows.Count == 0) continue;
                Db.Ensure(table, data[i].Columns.Cast<DataColumn>().Select(c => new KeyValuePair<string, Type>(c.ColumnName, c.DataType))
                    .Concat(rows.SelectMany(r => r).Select(p => new KeyValuePair<string, Type>(p.Key, p.Value == null || p.Value is DBNull ? typeof(string) : p.Value is Enum ? typeof(int) : p.Value.GetType()))));
                NewIds(table, kind, rows);
                if (merge)
                {
                    foreach (Dictionary<string, object> row in rows)
                    {
                        Dictionary<string, object> key = KeyOf(op, table, kind, row);
                        if (key.Count == 0 || Db.Update(table, row.Where(p => !key.ContainsKey(p.Key)).ToDictionary(p => p.Key, p => p.Value), key) == 0) Db.Insert(table, row);
                    }
                    continue;
                }
                foreach (Dictionary<string, object> key in rows.Select(r => KeyOf(op, table, kind, r)).Where(k => k.Count > 0))
                    Db.Delete(table, key);
                foreach (Dictionary<string, object> row in rows) Db.Insert(table, row);
            }
        }

        /// <summary>
        /// The key columns of a row: by operation or table in Keys, else the scalar arguments of Del&lt;kind&gt;, else of Get&lt;kind&gt;.
        /// </summary>
        private static Dictionary<string, object> KeyOf(string op, string table, string kind, Dictionary<string, object> row)
        {
            string[] names = KeyNames(op, table, kind);
            return names.Where(row.ContainsKey).ToDictionary(n => n, n => row[n], StringComparer.OrdinalIgnoreCase);
        }

        private static string[] KeyNames(string op, string table, string kind)
        {
            if (Keys.TryGetValue(op, out string keys) || Keys.TryGetValue(table, out keys)) return keys.Split(',');
            foreach (string verb in new[] { "Del", "Get" })
            {
                MethodInfo m = typeof(IService).GetMethod(verb + kind);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                IEnumerable<Type> types = ps.Length == 1 && IsMessage(ps[0].ParameterType) ? ps[0].ParameterType.GetFields().Select(f => f.FieldType) : ps.Select(p => p.ParameterType);
                IEnumerable<string> names = ps.Length == 1 && IsMessage(ps[0].ParameterType) ? ps[0].ParameterType.GetFields().Select(f => f.Name) : ps.Select(p => p.Name);
                if (types.Any() && types.All(t => t == typeof(string) || t == typeof(int))) return names.Where(n => !Regex.IsMatch(n, "^(filterSql|fields)$", RegexOptions.IgnoreCase)).ToArray();
            }
            return new string[0];
        }

        /// <summary>
        /// A key column named …ID that a new row leaves empty is given the next number (or a new GUID for text).
        /// </summary>
        private static void NewIds(string table, string kind, List<Dictionary<string, object>> rows)
        {
            foreach (string id in KeyNames("", table, kind).Where(n => n.EndsWith("id", StringComparison.OrdinalIgnoreCase)))
            {
                int next = 0;
                foreach (Dictionary<string, object> row in rows.Where(r => !r.ContainsKey(id) || r[id] == null || r[id] is DBNull || Convert.ToString(r[id]) == "" || Convert.ToString(r[id]) == "0"))
                {
                    if (id.StartsWith("uu", StringComparison.OrdinalIgnoreCase)) { row[id] = Guid.NewGuid().ToString(); continue; }
                    Db.Ensure(table, new[] { new KeyValuePair<string, Type>(id, typeof(int)) });
                    if (next == 0) next = Convert.ToInt32(Db.ExecuteScalar(CommandType.Text, "select ifnull(max(" + Store.Name(id) + "), 0) + 1 from " + Store.Name(table)));
                    row[id] = next++;
                }
            }
        }

        private static Dictionary<string, object> Values(DataRow row, Dictionary<string, object> extra)
        {
            Dictionary<string, object> values = row.Table.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c], StringComparer.OrdinalIgnoreCase);
            if (extra != null) foreach (KeyValuePair<string, object> p in extra) if (!values.ContainsKey(p.Key)) values[p.Key] = p.Value;
            return values;
        }

        private static bool IsScalar(object value)
        {
            return value is string || value is DateTime || value is Enum || value is bool || value.GetType().IsPrimitive || value is decimal;
        }

        private static object As(object value, Type type)
        {
            if (type == typeof(string)) return value == null || value is DBNull ? "" : Convert.ToString(value);
            if (value == null || value is DBNull) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return Convert.ChangeType(value, type);
        }

        private static byte[] Bytes(Stream stream)
        {
            MemoryStream memory = new MemoryStream();
            if (stream != null) stream.CopyTo(memory);
            return memory.ToArray();
        }

        private static string FilePath(string path)
        {
            return path.Replace('/', '\\').TrimStart('\\').ToLowerInvariant();
        }

        private static void SaveFile(string path, byte[] data)
        {
            Dictionary<string, object> file = new Dictionary<string, object> { { "path", FilePath(path) }, { "data", data }, { "op_date", DateTime.Now } };
            Db.Ensure("files", file.Select(p => new KeyValuePair<string, Type>(p.Key, p.Value.GetType())));
            Db.Delete("files", new Dictionary<string, object> { { "path", file["path"] } });
            Db.Insert("files", file);
        }

        private static string Md5(string text)
        {
            return string.Concat(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// The clients' EncodeCBCstr undone: 3DES-CBC, IV 1..8, under one of their keys. As there, text that
        /// does not decrypt (the client sends it plain when its key is no base64) stays as it is.
        /// </summary>
        public static string Decrypt(string text)
        {
            foreach (string key in DesKeys)
            {
                try
                {
                    using (TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider { Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
                    {
                        byte[] data = Convert.FromBase64String(text);
                        return Encoding.UTF8.GetString(des.CreateDecryptor(Convert.FromBase64String(key), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }).TransformFinalBlock(data, 0, data.Length));
                    }
                }
                catch (Exception) { }
            }
            return text;
        }

        /// <summary>
        /// A custom report's data source: its 3DES-encrypted StartCode, DataCode and EndCode SQL run in turn,
        /// DataCode's rows returned, with Params given as @Name.
        /// </summary>
        private static DataTable CustomReportData(Dictionary<string, object> a)
        {
            JObject source = JObject.Parse(S(a, "dataSource"));
            string start = Decrypt((string)source["StartCode"] ?? ""), query = Decrypt((string)source["DataCode"] ?? ""), end = Decrypt((string)source["EndCode"] ?? "");
            if (start.Trim() != "") Db.Script(start);
            List<System.Data.Common.DbParameter> parameters = new List<System.Data.Common.DbParameter> { Db.CreateParameter("@cpcode", S(a, "cpcode")) };
            foreach (JToken p in (JArray)source["Params"] ?? new JArray()) parameters.Add(Db.CreateParameter("@" + (string)p["Name"], (string)p["Value"]));
            DataTable table = Db.ExecuteDataTable(Db.CreateCommand(CommandType.Text, query, parameters.ToArray()), (string)source["Name"] ?? "Table");
            if (end.Trim() != "") Db.Script(end);
            return table;
        }

        /// <summary>
        /// The report workbook: one sheet per table of the data, a header row of column names, then the rows.
        /// </summary>
        private static Stream Report(DataSet data)
        {
            HSSFWorkbook book = new HSSFWorkbook();
            foreach (DataTable table in data.Tables)
            {
                ISheet sheet = book.CreateSheet(table.TableName);
                IRow header = sheet.CreateRow(0);
                for (int c = 0; c < table.Columns.Count; c++) header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    IRow row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        object value = table.Rows[r][c];
                        if (value is DBNull) continue;
                        if (value is string || value is DateTime || value is bool) row.CreateCell(c).SetCellValue(value is DateTime d ? d.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value));
                        else row.CreateCell(c).SetCellValue(Convert.ToDouble(value));
                    }
                }
            }
            MemoryStream stream = new MemoryStream();
            book.Write(stream);
            return new MemoryStream(stream.ToArray());
        }

        /// <summary>
        /// The declarations among the company's cloud documents that the filter picks (on CloudDocument), one row
        /// each: its contract number and, as 1 or 0, whether each kind of its documents has been uploaded.
        /// </summary>
        private static DataTable BgdCloudDocuments(string cpcode, string filter)
        {
            Dictionary<string, CloudDocumentType> kinds = new Dictionary<string, CloudDocumentType>
            {
                { "bgddata", CloudDocumentType.Bgd }, { "bgdhwsbdata", CloudDocumentType.HwdzBgdTxt }, { "bgd", CloudDocumentType.BgdPdf },
                { "ConsignContract", CloudDocumentType.BgConsignContract }, { "Notice", CloudDocumentType.Notice }, { "bgdhwsb", CloudDocumentType.BgdHwsbPdf },
            };
            DataTable result = new DataTable("CloudDocument");
            result.Columns.Add("bsm", typeof(string));
            result.Columns.Add("ContractNo", typeof(string));
            foreach (string kind in kinds.Keys) result.Columns.Add(kind, typeof(int));
            DataTable documents = Db.Select("CloudDocument", new Dictionary<string, object> { { "Cpcode", cpcode } }, filter, "Bsm, ContractNo, type");
            foreach (IGrouping<string, DataRow> bgd in documents.Rows.Cast<DataRow>().Where(r => kinds.ContainsValue((CloudDocumentType)Convert.ToInt32(r["type"])))
                .GroupBy(r => Convert.ToString(r["Bsm"])).OrderBy(g => g.Key))
            {
                DataRow row = result.NewRow();
                row["bsm"] = bgd.Key;
                row["ContractNo"] = bgd.Select(r => Convert.ToString(r["ContractNo"])).FirstOrDefault(c => c != "") ?? "";
                foreach (KeyValuePair<string, CloudDocumentType> kind in kinds)
                    row[kind.Key] = bgd.Any(r => Convert.ToInt32(r["type"]) == (int)kind.Value) ? 1 : 0;
                result.Rows.Add(row);
            }
            return result;
        }

        /// <summary>
        /// The declaration ledger the filter picks (written on jk_bgd, the ledger's header: what SaveBgdProperty
        /// keeps), then the lines of those declarations (what UploadBgdTz keeps).
        /// </summary>
        private static DataSet BgdTz(string cpcode, string filter)
        {
            string picked = "from bgdproperty jk_bgd where jk_bgd.cpcode=@cpcode" + (filter.Trim() == "" ? "" : " and (" + filter + ")");
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "cpcode", cpcode } };
            DataTable header = Db.Query("select jk_bgd.* " + picked, parameters), lines = Db.Query("select * from bgdtz where cpcode=@cpcode and bsm in (select jk_bgd.bsm " + picked + ") order by bgd_no", parameters);
            header.TableName = "jk_bgd";
            lines.TableName = "bgdtz";
            DataSet ledger = new DataSet();
            ledger.Tables.Add(header);
            ledger.Tables.Add(lines);
            return ledger;
        }

        /// <summary>
        /// 016 TaxAssistant's BgdBrowseForm signs in with its app id: sign = MD5(random + app secret). It shares one token
        /// with the program's Server (Server.AccessToken), so a live token given to or checked by an app id passes.
        /// </summary>
        public static Dictionary<string, string> AppSecrets = new Dictionary<string, string> { { "YOUR_APP_ID", "YOUR_APP_SECRET" } };
    }
}
