using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace JalteRel.API
{
    #region 辅助结构
    /// <summary>
    /// ListView控件的 LVITEM结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LVITEM
    {
        /// <summary>
        /// Field order and sizes must stay as declared. The bytes are copied raw into the target
        /// process, so pszText must sit at the offset the control reads.
        /// </summary>
        public int mask;
        public int iItem;
        public int iSubItem;
        public int state;
        public int stateMask;
        public IntPtr pszText;
        public int cchTextMax;
        public int iImage;
        public IntPtr lParam;
        public int iIndent;
        public int iGroupId;
    }
    #endregion
    /// <summary>
    /// API实现ListView操作函数
    /// </summary>
    public class APIListView
    {
        //要实现对一个系统的控件的操作，必须遵循一个原则：
        //不能在当前应用程序中访问系统常量，必须通过系统函数访问系统常量
        //故无法引入某些C++中对标准控件的操作函数
        /// <summary>
        /// 取得ListView的项数
        /// </summary>
        public static int GetItemCount(IntPtr hwnd)
        {
            // 0x1004 is LVM_GETITEMCOUNT.
            return WinAPI.SendMessage(hwnd, 0x1004, 0, 0);
        }
        /// <summary>
        /// 取得ListView的列数
        /// </summary>
        public static int GetColumnCount(IntPtr hwnd)
        {
            // 0x1000 + 31 is LVM_GETHEADER. The columns are counted on the header control with
            // HDM_GETITEMCOUNT.
            IntPtr hHeader = new IntPtr(WinAPI.SendMessage(hwnd, 0x1000 + 31, 0, 0));
            return WinAPI.SendMessage(hHeader, 0x1200, 0, 0);
        }
        /// <summary>
        /// 确保LV可见
        /// </summary>
        public static bool EnsureVisible(IntPtr hwnd, int index)
        {
            // 0x1013 is LVM_ENSUREVISIBLE. lParam 1 accepts a partly visible item.
            WinAPI.SendMessage(hwnd, 0x1013, index, 1);//使给定的项进入可见视区
            return true;
        }
        /// <summary>
        /// 取得指定行的列表项
        /// </summary>
        /// <param name="hwnd">ListView句柄</param>
        /// <param name="index">行索引</param>
        /// <returns>列表项</returns>
        public static ListViewItem GetItem(IntPtr hwnd, int index)
        {

            ListViewItem lvi;
            // One string per column: column 0 is the item text and the rest are subitems.
            int iCount = GetColumnCount(hwnd);//获取当前窗口列数
            string[] s = new string[iCount];
            for (int i = 0; i < iCount; i++)
            {
                string res = "";
                //获取ListView所在进程的Id
                int id;
                WinAPI.GetWindowThreadProcessId(hwnd, out id);
                //获取进程句柄
                IntPtr hProcess = WinAPI.OpenProcess(0x38, false, id);
                //在进程为项文字分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
                IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
                //定义变量
                GCHandle itemHandle = new GCHandle();
                GCHandle buffHandle = new GCHandle();
                try
                {
                    // Each column gets its own remote block, opened and freed within the same
                    // iteration.
                    byte[] buff = new byte[256];
                    LVITEM[] item = new LVITEM[1];
                    // mask 1 requests text only. iSubItem picks the column, and the text buffer
                    // follows the struct in the block.
                    item[0] = new LVITEM { mask = 1, iItem = index, iSubItem = i, pszText = (IntPtr)((int)address + Marshal.SizeOf(typeof(LVITEM))), cchTextMax = buff.Length };
                    itemHandle = GCHandle.Alloc(item, GCHandleType.Pinned);
                    buffHandle = GCHandle.Alloc(buff, GCHandleType.Pinned);
                    int num = 0;
                    WinAPI.WriteProcessMemory(hProcess, address, itemHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(LVITEM)), ref num);
                    // 0x1005 is the ANSI form of LVM_GETITEM, hence PtrToStringAnsi.
                    WinAPI.SendMessage(hwnd, 0x1000 + 5, 0, (int)address);//获得文字
                    WinAPI.ReadProcessMemory(hProcess, (IntPtr)((int)address + Marshal.SizeOf(typeof(LVITEM))), buffHandle.AddrOfPinnedObject(), buff.Length, ref num);
                    res = Marshal.PtrToStringAnsi(buffHandle.AddrOfPinnedObject());
                }
                finally
                {
                    if (itemHandle.IsAllocated) itemHandle.Free();
                    if (buffHandle.IsAllocated) buffHandle.Free();
                    WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                    WinAPI.CloseHandle(hProcess);
                    GC.Collect();
                }
                s[i] = res;

            }

            // With zero columns this is an item with no text.
            lvi = new ListViewItem(s);
            return lvi;

        }
        /// <summary>
        /// 选中指定项
        /// </summary>
        public static bool SelectItem(IntPtr hwnd, int index)
        {
            int result = 0;

            int processId;
            WinAPI.GetWindowThreadProcessId(hwnd, out processId);
            //获取进程句柄
            IntPtr hProcess = WinAPI.OpenProcess(0x38, false, processId);
            //在进程中分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
            IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
            //定义变量
            GCHandle itemHandle = new GCHandle();
            try
            {
                byte[] buff = new byte[256];
                LVITEM[] item = new LVITEM[1];
                itemHandle = GCHandle.Alloc(item, GCHandleType.Pinned);
                // LVM_SETITEMSTATE (0x1000 + 43) changes only the bits in stateMask, and 2 is the
                // selected bit. The bit is cleared first, then set.
                item[0] = new LVITEM { state = 0, stateMask = 2 };
                int num = 0;
                WinAPI.WriteProcessMemory(hProcess, address, itemHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(LVITEM)), ref num);
                result = WinAPI.SendMessage(hwnd, 0x1000 + 43, index, (int)address);
                item[0] = new LVITEM { state = 2, stateMask = 2 };
                WinAPI.WriteProcessMemory(hProcess, address, itemHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(LVITEM)), ref num);
                // Only this second result decides the return value. An index of -1 applies the
                // state to every item.
                result = WinAPI.SendMessage(hwnd, 0x1000 + 43, index, (int)address);
            }
            finally
            {
                if (itemHandle.IsAllocated) itemHandle.Free();
                WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                WinAPI.CloseHandle(hProcess);
                GC.Collect();
            }
            if (result == 0) { return false; }
            return true;


        }
    }
}
