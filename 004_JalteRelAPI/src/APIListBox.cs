using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JalteRel.API
{
    /// <summary>
    /// 提供对ListBox操作的函数
    /// </summary>
    public class APIListBox
    {//要实现对一个系统的控件的操作，必须遵循一个原则：
        //不能在当前应用程序中访问系统常量，必须通过系统函数访问系统常量
        //故无法引入某些C++中对标准控件的操作函数

        /// <summary>
        /// 获取列表框中项个数
        /// </summary>
        /// <param name="hwnd">列表框句柄</param>
        public static int GetItemCount(IntPtr hwnd)
        {
            // 0x018B is LB_GETCOUNT.
            return WinAPI.SendMessage(hwnd, 0x018B, 0, 0);
        }
        /// <summary>
        /// 获取列表框中某项的文本
        /// </summary>
        /// <param name="hwnd">列表框句柄</param>
        /// <param name="index">索引值</param>
        public static string GetItemText(IntPtr hwnd, int index)
        {
            // LB_GETTEXTLEN gives the length without the terminator. For a bad index it returns -1
            // (LB_ERR), and the StringBuilder constructor then throws ArgumentOutOfRangeException.
            int nLen = WinAPI.SendMessage(hwnd, 0x018A, index, 0);
            StringBuilder stb = new StringBuilder(nLen);
            // List box messages lie below WM_USER, so Windows copies the text across processes. No
            // remote allocation is needed here, unlike for the tree, list view and toolbar.
            WinAPI.SendMessage(hwnd, 0x0189, index, stb);
            return stb.ToString();
        }
        /// <summary>
        /// 取得列表项的矩形区域
        /// </summary>
        /// <param name="hwnd">ListBox句柄</param>
        /// <param name="index">列表项索引</param>
        public static RECT GetItemRect(IntPtr hwnd, int index)
        {
            RECT r = new RECT();
            IntPtr rt = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(RECT)));
            // 0x0198 is LB_GETITEMRECT, which fills the rectangle in client coordinates.
            WinAPI.SendMessage(hwnd, 0x0198, index, (int)rt);
            r = (RECT)Marshal.PtrToStructure(rt, typeof(RECT));
            return r;
        }
        /// <summary>
        /// 选取指定列表项
        /// </summary>
        /// <param name="hwnd">ListBox句柄</param>
        /// <param name="index">列表项索引</param>
        public static void SelectItem(IntPtr hwnd, int index)
        {
            // 0x0186 is LB_SETCURSEL, which works only on single-selection list boxes. An index of
            // -1 clears the selection.
            WinAPI.SendMessage(hwnd, 0x0186, index, 0);
        }
        /// <summary>
        /// 双击列表项
        /// </summary>
        /// <param name="hwnd">ListBox句柄</param>
        /// <param name="index">列表项索引</param>
        public static void DoubleClick(IntPtr hwnd, int index)
        {
            RECT r = GetItemRect(hwnd, index);
            // Selecting first makes the double-click act on this item. The click point is the
            // item's top-left corner, packed as in the tree view.
            SelectItem(hwnd, index);
            WinAPI.PostMessage(hwnd, 0x0203, 0, (r.top << 16) + r.left);
            WinAPI.PostMessage(hwnd, WinAPI.Msg.WM_LBUTTONUP, 0, (r.top << 16) + r.left);
        }
    }
}
