using System;
using System.Text;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace JalteRel.API
{
    /// <summary>
    /// 工具条的各种操作
    /// </summary>
    public class APIToolbar
    {
        /// <summary>
        /// 获得工具条按钮数
        /// </summary>
        public static int GetButtonCount(IntPtr hwnd)
        {

            // 1048 is TB_BUTTONCOUNT. Separators count as buttons.
            return WinAPI.SendMessage(hwnd, 1048, 0, 0);
        }
        /// <summary>
        /// 取得指定按钮文本
        /// </summary>
        public static string GetButtonText(IntPtr hwnd, int index)
        {
            StringBuilder _stb = new StringBuilder(256);
            // An index at or past the button count returns null without touching the target
            // process.
            if (index >= GetButtonCount(hwnd)) return null;
            //获取工具条所在进程的Id
            int id;
            WinAPI.GetWindowThreadProcessId(hwnd, out id);
            //获取进程句柄
            IntPtr hProcess = WinAPI.OpenProcess(0x38, false, id);
            //在进程中分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
            IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
            GCHandle buffHandle = new GCHandle();
            try
            {
                TBBUTTON[] buff = new TBBUTTON[1];
                buffHandle = GCHandle.Alloc(buff, GCHandleType.Pinned);
                int num = 0;
                WinAPI.WriteProcessMemory(hProcess, address, buffHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(TBBUTTON)), ref num);
                // 1047 is TB_GETBUTTON. It fills the TBBUTTON at the remote address, which is then
                // copied back into buff.
                WinAPI.SendMessage(hwnd, 1047, index, (int)address);
                WinAPI.ReadProcessMemory(hProcess, (IntPtr)(int)address, buffHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(TBBUTTON)), ref num);
            }
            finally
            {
                if (buffHandle.IsAllocated) buffHandle.Free();
                WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                WinAPI.CloseHandle(hProcess);
                GC.Collect();
            }
            return _stb.ToString();
        }
        /// <summary>
        /// 点击指定按钮
        /// </summary>
        public static void ClickButton(IntPtr hwnd, int index)
        {
            // Indexes at or past the button count are ignored without any message.
            if (index >= GetButtonCount(hwnd)) return;
            //获取工具条所在进程的Id
            int id;
            WinAPI.GetWindowThreadProcessId(hwnd, out id);
            //获取进程句柄
            IntPtr hProcess = WinAPI.OpenProcess(0x38, false, id);
            //在进程中为按钮区域分配内存  （MEM_COMMIT|MEM_RESERVE,PAGE_READWRITE）
            IntPtr address = WinAPI.VirtualAllocEx(hProcess, IntPtr.Zero, 4096, 0x3000, 0x04);
            GCHandle buffHandle = new GCHandle();
            try
            {
                RECT[] buff = new RECT[1];
                buffHandle = GCHandle.Alloc(buff, GCHandleType.Pinned);
                int num = 0;
                WinAPI.WriteProcessMemory(hProcess, address, buffHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(RECT)), ref num);
                // 1053 is TB_GETITEMRECT, which gives the button's rectangle in toolbar client
                // coordinates.
                WinAPI.SendMessage(hwnd, 1053, index, (int)address);
                WinAPI.ReadProcessMemory(hProcess, (IntPtr)(int)address, buffHandle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(RECT)), ref num);

                //发送消息进行单击
                WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONDOWN, 1, (buff[0].left + 1) | ((buff[0].top + 1) << 16));
                // Down (posted above) then up, one pixel inside the top-left corner, with
                // MK_LBUTTON in wParam. For example, left 30 and top 4 give 31 | (5 << 16) =
                // 327711.
                WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONUP, 1, (buff[0].left + 1) | ((buff[0].top + 1) << 16));
            }
            finally
            {
                if (buffHandle.IsAllocated) buffHandle.Free();
                WinAPI.VirtualFreeEx(hProcess, address, 0, 0x8000);
                WinAPI.CloseHandle(hProcess);
                GC.Collect();
            }
        }
    }
}
