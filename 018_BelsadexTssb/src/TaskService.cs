/*
 * Drives the helper executable BelsadexTaskService.EXE, which sits beside the application, for
 * tax, port and filing operations. Each request is a JSON object with ServiceName, MethodName and
 * Params, written compactly, passed through Server.EncodeBase64 with UTF-8 and given to the helper
 * as its command line. Request-response methods wait up to 15 or 30 seconds, then read a named
 * result file in which ResultCode "000" means success, ResultValue carries the answer and any
 * other code becomes an exception with ResultMsg. The other methods start the helper and return at
 * once without reading anything back. The CA passwords and login credentials are set through
 * properties before the calls that use them.
 */
using System;
using System.Text;
using JalteRel;
using System.Windows.Forms;
using Belsadex.Common;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace Belsadex.Tssb
{
    public class TaskService
    {
        /// <summary>
        /// Set only by the constructor; every method below first checks that this file exists, and
        /// if it does not, it does nothing or returns empty values.
        /// </summary>
        private string serviceFileName = "";
        private string chinaTaxCAPassword = "";
        private string chinaTaxUserName = "";
        private string chinaTaxPassword = "";
        private string chinaTaxBsyUserName = "";
        private string chinaTaxBsyPassword = "";
        private string chinaPortCAPassword = "";

        /// <summary>
        /// Result files have no folder, so they resolve against the current working directory
        /// rather than the startup folder used for the executable.
        /// </summary>
        private string ChinaPortFileName = "ChinaPortService.txt";
        private string ChinaPortDataFileName = "ChinaPortData.txt";
        private string ChinaTaxFileName = "ChinaTaxService.txt";
        private string WebTssbFileName = "WebTssbService.txt";
        private string TaskPlanFileName = "TaskPlanService.txt";
        private string ChinaPortCrypScript = "";

        public TaskService()
        {
            // For a startup path of C:\App, the backslash is added and the path becomes
            // C:\App\BelsadexTaskService.EXE.
            string startupPath = Application.StartupPath;
            if (!startupPath.EndsWith("\\")) startupPath += "\\";
            serviceFileName = startupPath + "BelsadexTaskService.EXE";
        }

        /// <summary>
        /// The four tax account credentials are used only by WebTssbLogin, which passes them to the
        /// WebTssb constructor.
        /// </summary>
        public string ChinaTaxUserName
        {
            get { return chinaTaxUserName; }
            set { chinaTaxUserName = value; }
        }

        public string ChinaTaxPassword
        {
            get { return chinaTaxPassword; }
            set { chinaTaxPassword = value; }
        }

        public string ChinaTaxBsyUserName
        {
            get { return chinaTaxBsyUserName; }
            set { chinaTaxBsyUserName = value; }
        }

        public string ChinaTaxBsyPassword
        {
            get { return chinaTaxBsyPassword; }
            set { chinaTaxBsyPassword = value; }
        }

        /// <summary>
        /// Sent as Password by the ChinaTax calls and by the WebTssb Zssb and Login requests.
        /// </summary>
        public string ChinaTaxCAPassword
        {
            get { return chinaTaxCAPassword; }
            set { chinaTaxCAPassword = value; }
        }

        /// <summary>
        /// Sent as Password only by the two ChinaPort signing calls.
        /// </summary>
        public string ChinaPortCAPassword
        {
            get { return chinaPortCAPassword; }
            set { chinaPortCAPassword = value; }
        }

        /// <summary>
        /// Asks the helper for GetNsrxx and returns the Nsrmc and Nsrsbh values from its result.
        /// </summary>
        public void ChinaTaxCryptNsrxx(out string nsrmc, out string nsrsbh)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Password"] = this.ChinaTaxCAPassword;

                JObject service = new JObject();
                service["ServiceName"] = "ChinaTaxService";
                service["MethodName"] = "GetNsrxx";
                service["Params"] = param;

                // The whole request travels as one command-line argument to the helper.
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                // WaitForExit returns false after 15 seconds without stopping the helper, and that
                // return value is ignored, so the result file is read whether or not the helper
                // has finished.
                process.WaitForExit(15000);
                if (System.IO.File.Exists(ChinaTaxFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(ChinaTaxFileName));
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());

                    // ResultValue is itself a JSON string with Nsrmc and Nsrsbh, and it is parsed
                    // once for each field.
                    nsrmc = JObject.Parse(json["ResultValue"].Value<string>())["Nsrmc"].Value<string>();
                    nsrsbh = JObject.Parse(json["ResultValue"].Value<string>())["Nsrsbh"].Value<string>();
                    return;
                }
            }
            // Reached when the executable or ChinaTaxService.txt is missing; both outputs are then
            // empty strings.
            nsrmc = "";
            nsrsbh = "";
        }

        /// <summary>
        /// Returns the helper's GetClientHello result string, or "" when the executable or result
        /// file is missing.
        /// </summary>
        public string ChinaTaxCryptClientHello()
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Password"] = this.ChinaTaxCAPassword;

                JObject service = new JObject();
                service["ServiceName"] = "ChinaTaxService";
                service["MethodName"] = "GetClientHello";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                process.WaitForExit(15000);
                if (System.IO.File.Exists(ChinaTaxFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(ChinaTaxFileName));
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                    return json["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Sends the caller's serverHello together with the CA password as GetClientAuth and
        /// returns the helper's answer string.
        /// </summary>
        public string ChinaTaxCryptClientAuth(string serverHello)
        {
            if (System.IO.File.Exists(serviceFileName))
            {

                JObject param = new JObject();
                param["Password"] = this.ChinaTaxCAPassword;
                param["ServerHello"] = serverHello;

                JObject service = new JObject();
                service["ServiceName"] = "ChinaTaxService";
                service["MethodName"] = "GetClientAuth";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                process.WaitForExit(15000);
                if (System.IO.File.Exists(ChinaTaxFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(ChinaTaxFileName));
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                    return json["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Sends the random value for security_SpcSignRandom under the port CA password and returns
        /// the result read from ChinaPortService.txt.
        /// </summary>
        public string ChinaPortSignRandomData(string random)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Password"] = this.ChinaPortCAPassword;
                param["Random"] = random;

                JObject service = new JObject();
                service["ServiceName"] = "ChinaPortService";
                service["MethodName"] = "security_SpcSignRandom";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                // Port requests wait up to 30 seconds, twice as long as the tax requests.
                process.WaitForExit(30000);
                if (System.IO.File.Exists(ChinaPortFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(ChinaPortFileName));
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                    return json["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        /// <summary>
        /// Same flow as ChinaPortSignRandomData, but the payload goes in Data and the method is
        /// security_signData.
        /// </summary>
        public string ChinaPortSignData(string data)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Password"] = this.ChinaPortCAPassword;
                param["Data"] = data;

                JObject service = new JObject();
                service["ServiceName"] = "ChinaPortService";
                service["MethodName"] = "security_signData";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                process.WaitForExit(30000);
                if (System.IO.File.Exists(ChinaPortFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(ChinaPortFileName));
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                    return json["ResultValue"].Value<string>();
                }
            }
            return "";
        }

        private void GetChinaPortCrypScript()
        {
            WebClient client = new WebClient();
            client.Encoding = Encoding.UTF8;
            ChinaPortCrypScript = client.DownloadString("http://www.vendor-site.example/chinaport/chinaportsm4.js");
        }

        private System.Reflection.Assembly JavascriptAssembly = null;
        private Type JavascriptContext = null;
        private System.Reflection.MethodInfo JavascriptRunMethod = null;
        private object JavascriptObject = null;

        public string ChinaPortDecryptData(string data, string key)
        {
            try
            {
                if (System.IO.File.Exists(serviceFileName))
                {
                    // The data goes to the helper in a new temporary file rather than on the
                    // command line, with Data left empty and FileName pointing to it.
                    string file = System.IO.Path.GetTempFileName();
                    System.IO.File.WriteAllText(file, data, Encoding.UTF8);

                    JObject param = new JObject();
                    param["Key"] = key;
                    param["Data"] = "";
                    param["FileName"] = file;

                    JObject service = new JObject();
                    service["ServiceName"] = "ChinaPortService";
                    service["MethodName"] = "DecryptData";
                    service["Params"] = param;

                    System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                    process.WaitForExit(30000);
                    if (System.IO.File.Exists(file))
                    {
                        // The result JSON is read back from the same temporary file, so no named
                        // result file is involved.
                        JObject json = JObject.Parse(System.IO.File.ReadAllText(file, Encoding.UTF8));
                        if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                        return json["ResultValue"].Value<string>();
                    }
                }
            }
            catch
            {
            }
            // Every failure, including a non-"000" code thrown above, is caught and yields "", so
            // callers cannot tell an error from an empty result.
            return "";
        }

        /// <summary>
        /// Starts the helper for the WebTssbService Zssb method and returns at once; the outcome is
        /// neither awaited nor read.
        /// </summary>
        public void WebTssbDataZssb(string cpcode, string sbid)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Cpcode"] = cpcode;
                param["Password"] = this.ChinaTaxCAPassword;
                param["Sbid"] = sbid;

                JObject service = new JObject();
                service["ServiceName"] = "WebTssbService";
                service["MethodName"] = "Zssb";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
            }
        }

        /// <summary>
        /// Sends the caller's method name and params as a TaskPlanService request, fire-and-forget
        /// like TaskPlan.
        /// </summary>
        public void WebTssbDataSync(string methodName, Newtonsoft.Json.Linq.JObject param)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject service = new JObject();
                service["ServiceName"] = "TaskPlanService";
                service["MethodName"] = methodName;
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
            }
        }

        /// <summary>
        /// Returns a WebTssb built from the server page and the stored credentials, logged in with
        /// a ticket from the helper when one is available.
        /// </summary>
        public WebTssb WebTssbLogin(string cpcode)
        {
            Server srv = new Server(cpcode);
            // The object is built before the helper runs, so it is returned even when no ticket is
            // obtained.
            WebTssb webTssb = new WebTssb(srv.GetWebTssbPage(), this.ChinaTaxUserName, this.ChinaTaxPassword, this.ChinaTaxBsyUserName, this.ChinaTaxBsyPassword, this.ChinaTaxCAPassword);
            string ticket = "";

            if (System.IO.File.Exists(serviceFileName))
            {
                JObject param = new JObject();
                param["Cpcode"] = cpcode;
                param["Password"] = this.ChinaTaxCAPassword;

                JObject service = new JObject();
                service["ServiceName"] = "WebTssbService";
                service["MethodName"] = "Login";
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
                process.WaitForExit(15000);
                if (System.IO.File.Exists(WebTssbFileName))
                {
                    JObject json = JObject.Parse(System.IO.File.ReadAllText(WebTssbFileName));
                    // A failed Login result throws here, before webTssb.Login is called.
                    if (json["ResultCode"].Value<string>() != "000") throw new Exception(json["ResultMsg"].Value<string>());
                    ticket = json["ResultValue"].Value<string>();
                    webTssb.Login(ticket);
                    return webTssb;
                }
            }
            // Reached when the executable or WebTssbService.txt is missing; webTssb.Login has then
            // not been called.
            return webTssb;
        }

        /// <summary>
        /// Starts the helper with any TaskPlanService method and params and does not wait for it or
        /// read a result.
        /// </summary>
        public void TaskPlan(string methodName, Newtonsoft.Json.Linq.JObject param)
        {
            if (System.IO.File.Exists(serviceFileName))
            {
                JObject service = new JObject();
                service["ServiceName"] = "TaskPlanService";
                service["MethodName"] = methodName;
                service["Params"] = param;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(serviceFileName, Server.EncodeBase64(Encoding.UTF8, service.ToString(Newtonsoft.Json.Formatting.None)));
            }
        }
    }
}
