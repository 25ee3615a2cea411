/*
 * Declares P/Invoke entry points of the native Cryp_Api library and wraps two of them for managed
 * callers. GetErrorMsg converts the library's last error text to a string, and ClientHello gets a
 * client identity string by opening a device container through CryptCtlClass, requesting a hello
 * and closing the device.
 */
using System;
using System.Runtime.InteropServices;
using Cryp_Ctl;
using System.Windows.Forms;
using Microsoft.JScript;
using Newtonsoft.Json.Linq;
using Belsadex.Common;
using JalteRel;
using JalteRel.Web;
using ExcelReport = JalteRel.Excel2003.ExcelReport;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    public class ChinaTaxCryptAPI
    {
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_Initialize", CharSet = CharSet.Ansi)]
        public static extern int Initialize();

        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_InitDevice", CharSet = CharSet.Ansi)]
        public static extern int InitDevice();
 
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_CheckUsbKey")]
        public static extern int CheckUsbKey();

        /// <summary>
        /// Each string parameter is marshalled as a BSTR, because a per-parameter MarshalAs
        /// overrides the CharSet setting.
        /// </summary>
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_OpenDevice", CharSet = CharSet.Ansi)]
        public static extern void OpenDevice([In, MarshalAs(UnmanagedType.BStr)] string strProvider,
            [In, MarshalAs(UnmanagedType.BStr)] string strContainer,
            [In] int nProvType,[In, MarshalAs(UnmanagedType.BStr)] string Passwd);

        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_CloseDevice", CharSet = CharSet.Ansi)]
        public static extern void CloseDevice();

        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_GetErrorMsg", CharSet = CharSet.Ansi)]
        static extern IntPtr Crypt_GetErrorMsg();

        public static string GetErrorMsg()
        {
            // Any exception from the native call or the ANSI conversion, such as a missing DLL,
            // yields an empty string instead of propagating.
            try
            {
                IntPtr result = ChinaTaxCryptAPI.Crypt_GetErrorMsg();
                string str = Marshal.PtrToStringAnsi(result);
                return str;
            }
            catch
            {
                return "";
            }
        }

        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_ClientHello", CharSet = CharSet.Ansi)]
        static extern IntPtr Crypt_ClientHello(int dwFlags);

        public static string ClientHello(int dwFlags)
        {
            try
            {
                // Each call creates its own control, so no device state is kept between calls.
                CryptCtlClass ctl = new CryptCtlClass();
                ctl.OpenDevice("", "//SM2/SM2CONTAINER0002", 2050, "12345678");
                // The control reports failure through ErrCode rather than by throwing, so ErrCode
                // is checked after each step.
                if (ctl.ErrCode != 0) throw new Exception(ctl.ErrMsg);
                ctl.ClientHello(0);
                if (ctl.ErrCode != 0) throw new Exception(ctl.ErrMsg);
                string client_info = ctl.strResult;
                ctl.CloseDevice();
                return client_info;
            }
            catch
            {
                // Every failure, including the ErrMsg exceptions above, is replaced by this single
                // fixed message, so the control's own error text is lost.
                throw new Exception("获取客户端身份标识失败！");
            }
        }
    }
}
