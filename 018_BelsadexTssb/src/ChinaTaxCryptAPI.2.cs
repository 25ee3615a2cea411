/*
 * Declares entry points of a native signing-device library and wraps two of them: one reads the
 * library's last error text, the other fetches a client-hello string through a control object.
 * ClientHello opens the device with a fixed provider, container, type and password. It checks
 * ErrCode after opening and again after the hello call, reads strResult, and then closes the
 * device. Any failure in that sequence is replaced by one generic exception, so the underlying
 * ErrMsg does not reach the caller.
 */
using System;

using Microsoft.JScript;


using System.Runtime.InteropServices;

namespace Belsadex.Tssb
{
    //全局调用函数-签名方法会调用
    public class ChinaTaxCryptAPI
    {
        //dll调用
        #region DLL调用
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_Initialize", CharSet = CharSet.Ansi)]
        public static extern int Initialize();//加载服务端证书接口
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_InitDevice", CharSet = CharSet.Ansi)]
        public static extern int InitDevice();
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_CheckUsbKey")]
        public static extern int CheckUsbKey();
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_OpenDevice", CharSet = CharSet.Ansi)]
        public static extern void OpenDevice([In][MarshalAs(UnmanagedType.BStr)]string strProvider,
            [In][MarshalAs(UnmanagedType.BStr)]string strContainer, [In]int nProvType, [In][MarshalAs(UnmanagedType.BStr)]string Passwd);
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_CloseDevice", CharSet = CharSet.Ansi)]
        public static extern void CloseDevice();
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_GetErrorMsg", CharSet = CharSet.Ansi)]
        static extern IntPtr Crypt_GetErrorMsg();
        [DllImport("Cryp_Api.dll", EntryPoint = "Crypt_ClientHello", CharSet = CharSet.Ansi)]
        static extern IntPtr Crypt_ClientHello(int dwFlags);
        #endregion
        /// <summary>
        /// Turns the ANSI string pointer returned by the native call into a managed string. If the
        /// call or the conversion throws, an empty string is returned, so an empty result can mean
        /// either no message or a failure.
        /// </summary>
        public static string GetErrorMsg()
        {
            try
            {
                IntPtr retVal = Crypt_GetErrorMsg();
                string result = Marshal.PtrToStringAnsi(retVal);

                return result;
            }
            catch
            {
                return "";
            }
        }

        public static string ClientHello(int dwFlags)
        {
            try
            {
                Cryp_Ctl.CryptCtl obj1 = new Cryp_Ctl.CryptCtl();

                obj1.OpenDevice("", "//SM2/SM2CONTAINER0002", 2050, "12345678");

                if (obj1.ErrCode != 0)
                    throw new Exception(obj1.ErrMsg);

                // The control reports failure through its ErrCode and ErrMsg properties rather
                // than a return value, so the code checks them after each call and throws before
                // it reads strResult.
                obj1.ClientHello(0);
                if (obj1.ErrCode != 0)
                    throw new Exception(obj1.ErrMsg);

                string clientHello = obj1.strResult;
                obj1.CloseDevice();

                return clientHello;
            }
            catch
            {
                throw new Exception("获取客户端身份标识失败！");
            }
        }

    }
}
