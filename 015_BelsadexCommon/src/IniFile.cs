/*
 * Reads and writes Windows INI files through the kernel32 private-profile functions, one whole
 * section or one key at a time. Each call names the file, so no state is kept between calls; the
 * section methods take the file first and the key methods take it last.
 */
namespace Belsadex.Common
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    public class IniFile
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint GetPrivateProfileSection(string section, IntPtr returnBuffer, uint size, string fileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnBuffer, int size, string fileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool WritePrivateProfileSection(string section, string items, string fileName);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string value, string fileName);


        public string[] IniGetAllItems(string iniFile, string section)
        {
            string[] strArray = new string[0];
            IntPtr pToBeFreed = Marshal.AllocCoTaskMem(0xfffe);
            uint charCount = GetPrivateProfileSection(section, pToBeFreed, 0x7fff, iniFile);
            // This reduces to a count that is neither zero nor 0x7ffd, which is the size minus two
            // that the API returns when the section did not fit, and either case leaves the empty
            // array. For "a=1\0b=2\0" the count is 8, and splitting on the null character gives
            // "a=1" and "b=2".
            if (((charCount != 0x7ffd) || (charCount == 0)) && ((charCount != 0) == true))
            {
                char[] separator = new char[1];
                strArray = Marshal.PtrToStringAuto(pToBeFreed, (int) charCount).Split(separator, StringSplitOptions.RemoveEmptyEntries);
            }
            Marshal.FreeCoTaskMem(pToBeFreed);
            return strArray;
        }

        public string IniReadValue(string section, string key, string path)
        {
            StringBuilder builder = new StringBuilder(0x400);
            // A value longer than 1023 characters comes back cut short, and a missing key or
            // section yields the empty default.
            GetPrivateProfileString(section, key, "", builder, 0x400, path);
            return builder.ToString();
        }

        public bool IniWriteItems(string iniFile, string section, string items)
        {
            // Both arguments are checked before the native call, so an empty section or item
            // string throws ArgumentException instead of writing anything.
            if (string.IsNullOrEmpty(section))
            {
                throw new ArgumentException("指定的节点名称", "section");
            }
            if (string.IsNullOrEmpty(items))
            {
                throw new ArgumentException("指定的键值对", "items");
            }
            return WritePrivateProfileSection(section, items, iniFile);
        }

        public void IniWriteValue(string section, string key, string iValue, string path)
        {
            WritePrivateProfileString(section, key, iValue, path);
        }
    }
}
