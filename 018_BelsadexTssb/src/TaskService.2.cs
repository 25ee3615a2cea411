/*
 * Runs an external helper executable once per call. Each public method builds a JSON task object,
 * serializes it without indentation, encodes it and passes it as the only command-line argument.
 * Methods that need an answer wait up to 15 seconds, then read that service's result file. Its
 * JSON holds ResultCode, ResultMsg and ResultValue, and any code other than "000" becomes an
 * Exception carrying ResultMsg. A missing executable or missing result file gives empty results
 * rather than an error. Every task except TaskPlan copies one of the two CA password properties
 * into its Params, and if a password was never set the empty default is sent.
 */
using System;
using System.Text;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace Belsadex.Tssb
{
    /// <summary>
    /// Runs BelsadexTaskService.EXE from the startup folder once per call, passing one Base64 UTF-8
    /// JSON task with ServiceName, MethodName and Params. Results come back through a text file in
    /// the current working directory, one file per service.
    /// </summary>
    public class TaskService
    {
        /// <summary>
        /// Absolute path of the helper, fixed in the constructor; each method checks File.Exists on
        /// it first, so a missing executable makes that method skip the process start entirely.
        /// </summary>
        private string serviceFileName = "";

        private string chinaTaxCAPassword = "";
        private string chinaPortCAPassword = "";

        /// <summary>
        /// Unlike serviceFileName these names are relative, so each read resolves them against the
        /// current directory at that moment; all methods of one service read the same file name.
        /// </summary>
        private string ChinaPortFileName = "ChinaPortService.txt";
        private string ChinaTaxFileName = "ChinaTaxService.txt";
        private string WebTssbFileName = "WebTssbService.txt";
        private string TaskPlanFileName = "TaskPlanService.txt";

        public TaskService()
        {
            string exePath = System.Windows.Forms.Application.StartupPath;
            // Adds a separator only when missing so the concatenation below works: a startup
            // folder of C:\App becomes C:\App\BelsadexTaskService.EXE, and a path already ending
            // in a backslash is left as it is.
            if (!exePath.EndsWith("\\")) exePath += "\\";
            
            serviceFileName = exePath + "BelsadexTaskService.EXE";
        }

        /// <summary>
        /// Sent as Password by the three ChinaTax methods and both WebTssb methods.
        /// </summary>
        public string ChinaTaxCAPassword
        {
            get { return chinaTaxCAPassword; }
            set { chinaTaxCAPassword = value; }
        }

        /// <summary>
        /// Sent as Password only by the two ChinaPort signing methods.
        /// </summary>
        public string ChinaPortCAPassword
        {
            get { return chinaPortCAPassword; }
            set { chinaPortCAPassword = value; }
        }

        /// <summary>
        /// Both out values are assigned on every non-throwing path: parsed from the result on
        /// success, or empty strings when the helper or the result file is absent.
        /// </summary>
        public void ChinaTaxCryptNsrxx(out string nsrmc, out string nsrsbh)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Password"] = this.ChinaTaxCAPassword;

                JObject task = new JObject();
                task["ServiceName"] = "ChinaTaxService";
                task["MethodName"] = "GetNsrxx";//GetClientHello、GetClientAuth、GetNsrxx
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                // WaitForExit returns false after 15000 ms without ending the process; the return
                // value is ignored, so the file check below runs whether or not the helper
                // finished.
                process.WaitForExit(15000);

                if (File.Exists(this.ChinaTaxFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.ChinaTaxFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());

                    // ResultValue is itself a JSON string and is parsed again for each field; for
                    // a ResultValue of {"Nsrmc":"A","Nsrsbh":"B"}, nsrmc becomes "A" and nsrsbh
                    // becomes "B".
                    nsrmc = JObject.Parse(result["ResultValue"].Value<string>())["Nsrmc"].Value<string>();
                    // This reads the "Nsrsbh" field, the taxpayer ID.
                    nsrsbh = JObject.Parse(result["ResultValue"].Value<string>())["Nsrsbh"].Value<string>();
                    return;
                }
            }

            nsrmc = "";
            nsrsbh = "";
        }

        /// <summary>
        /// Returns ResultValue as a raw string without parsing it; an empty return covers both a
        /// missing executable and a missing result file, and callers cannot tell the two apart.
        /// </summary>
        public string ChinaTaxCryptClientHello()
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Password"] = this.ChinaTaxCAPassword;

                JObject task = new JObject();
                task["ServiceName"] = "ChinaTaxService";
                task["MethodName"] = "GetClientHello";//GetClientHello、GetClientAuth、GetNsrxx
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                process.WaitForExit(15000);

                if (File.Exists(this.ChinaTaxFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.ChinaTaxFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());
                    return result["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// serverHello is sent in Params as ServerHello next to the password; result handling
        /// matches ChinaTaxCryptClientHello.
        /// </summary>
        public string ChinaTaxCryptClientAuth(string serverHello)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Password"] = this.ChinaTaxCAPassword;
                taskService["ServerHello"] = serverHello;

                JObject task = new JObject();
                task["ServiceName"] = "ChinaTaxService";
                task["MethodName"] = "GetClientAuth";//GetClientHello、GetClientAuth、GetNsrxx
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                process.WaitForExit(15000);

                if (File.Exists(this.ChinaTaxFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.ChinaTaxFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());
                    return result["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Reads ChinaPortService.txt rather than the tax file; random is passed through unchanged
        /// as Random.
        /// </summary>
        public string ChinaPortSignRandomData(string random)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Password"] = this.ChinaPortCAPassword;
                taskService["Random"] = random;

                JObject task = new JObject();
                task["ServiceName"] = "ChinaPortService";
                task["MethodName"] = "security_SpcSignRandom"; //security_SpcSignRandom、security_signData
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                process.WaitForExit(15000);

                if (File.Exists(this.ChinaPortFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.ChinaPortFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());
                    return result["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Same flow as ChinaPortSignRandomData, with data sent as Data and a different MethodName.
        /// </summary>
        public string ChinaPortSignData(string data)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Password"] = this.ChinaPortCAPassword;
                taskService["Data"] = data;

                JObject task = new JObject();
                task["ServiceName"] = "ChinaPortService";
                task["MethodName"] = "security_signData"; //security_SpcSignRandom、security_signData
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                process.WaitForExit(15000);

                if (File.Exists(this.ChinaPortFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.ChinaPortFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());
                    return result["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Starts the helper and returns at once, with no wait, no result file read and no error
        /// for a failed task; a missing executable is ignored without notice.
        /// </summary>
        public void WebTssbSubmitVatReturn(string cpcode, string sbid)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Cpcode"] = cpcode;
                taskService["Password"] = this.ChinaTaxCAPassword;
                taskService["Sbid"] = sbid;

                JObject task = new JObject();
                task["ServiceName"] = "WebTssbService";
                task["MethodName"] = "Zssb";
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
            }
        }

        /// <summary>
        /// The WebTssb object is built before the executable check, so it is returned on every
        /// non-throwing path; Login is called on it only when the helper produced a result with
        /// code "000".
        /// </summary>
        public WebTssb WebTssbLogin(string cpcode)
        {
            Server server = new Server(cpcode);
            WebTssb WebTssb = new WebTssb(server.GetWebTssbPage(), this.ChinaTaxCAPassword);

            string sfrz = "";
            if (File.Exists(this.serviceFileName))
            {
                JObject taskService = new JObject();
                taskService["Cpcode"] = cpcode;
                taskService["Password"] = this.ChinaTaxCAPassword;

                JObject task = new JObject();
                task["ServiceName"] = "WebTssbService";
                task["MethodName"] = "Login";
                task["Params"] = taskService;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
                process.WaitForExit(15000);

                if (File.Exists(this.WebTssbFileName))
                {
                    JObject result = JObject.Parse(File.ReadAllText(this.WebTssbFileName));
                    if (result["ResultCode"].Value<string>() != "000") throw new Exception(result["ResultMsg"].Value<string>());

                    sfrz = result["ResultValue"].Value<string>();
                    WebTssb.Login(sfrz);
                    return WebTssb;
                }
            }
            return WebTssb;
        }

        /// <summary>
        /// Like WebTssbSubmitVatReturn, starts the helper without waiting; param becomes Params
        /// exactly as given, and no password is added to it.
        /// </summary>
        public void TaskPlan(string methodName, JObject param)
        {
            if (File.Exists(this.serviceFileName))
            {
                JObject task = new JObject();
                task["ServiceName"] = "TaskPlanService";
                task["MethodName"] = methodName;
                task["Params"] = param;

                Process process = Process.Start(this.serviceFileName, 
                    Server.EncodeBase64(System.Text.Encoding.UTF8, task.ToString(Formatting.None)));
            }
        }
    }
}
