using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace JalteRel.API
{
    /// <summary>
    /// 调用各种Windows API，操作应用程序窗口。
    /// </summary>
    public class WinAPI
    {
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjectSource, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern Boolean DeleteDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern Boolean DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern Boolean ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

        [DllImport("kernel32.dll")]
        public static extern Boolean CloseHandle(IntPtr handle);

        [DllImport("User32.dll")]
        public static extern int EnumWindows(EnumWindowsCallback lpEnumFunc, IntPtr lParam);

        [DllImport("User32.dll")]
        public static extern int EnumChildWindows(IntPtr hWndParent, EnumWindowsCallback lpEnumFunc, IntPtr lParam);

        [DllImport("User32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hWndParent, IntPtr hWndChildAfter, string lpClassName, string lpWindowName);

        [DllImport("User32.dll")]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("User32.dll")]
        public static extern int GetDlgCtrlID(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern IntPtr GetDlgItem(IntPtr hWnd, int nIDDlgItem);

        [DllImport("user32.dll")]
        public static extern int GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("User32.dll")]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("User32.dll")]
        public static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int dwProcessId);

        [DllImport("User32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern bool IsWindowEnabled(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern Boolean IsWindowVisible(IntPtr hWnd);

        [DllImport("kernel32.dll")]
        public static extern IntPtr OpenProcess(int dwDesiredAccess, Boolean bInheritHandle, int dwProcessId);

        [DllImport("kernel32.dll")]
        public static extern Boolean ReadProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref int vNumberOfBytesRead);

        [DllImport("user32.dll")]
        public static extern int mouse_event(int dwFlags, int dx, int dy, int cButtons, int dwExtraInfo);

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);

        [DllImport("User32.DLL")]//Unicode 32
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// No CharSet is set, so string and StringBuilder arguments are marshaled as ANSI text.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, string lParam);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, StringBuilder lParam);

        [DllImport("user32.dll")]
        public static extern int SetCursorPos(int x, int y);

        [DllImport("User32.dll")]
        public static extern int SetFocus(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern Boolean SetForegroundWindow(IntPtr hWnd);

        [DllImport("User32.dll")]
        public static extern int SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("User32.dll")]
        public static extern Boolean ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("kernel32.dll")]
        public static extern IntPtr VirtualAllocEx(IntPtr hProcess, IntPtr lpAddress, int dwSize, int flAllocationType, int flProtect);

        [DllImport("kernel32.dll")]
        public static extern Boolean VirtualFreeEx(IntPtr hProcess, IntPtr lpAddress, int dwSize, int dwFreeType);

        [DllImport("kernel32.dll")]
        public static extern Boolean WriteProcessMemory(IntPtr hProcess, IntPtr lpBaseAddress, IntPtr lpBuffer, int nSize, ref int vNumberOfBytesRead);

        /// <summary>
        /// GetWindow函数
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, int wCmd);
        #region 查找符合条件的窗口
        /// <summary>
        /// Signature shared by EnumWindows and EnumChildWindows. Returning false from it stops the
        /// enumeration early.
        /// </summary>
        public delegate bool EnumWindowsCallback(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Search criteria handed to the enumeration callbacks through unmanaged memory. A null
        /// class or title name means that criterion is not checked, and a zero parent means any
        /// parent.
        /// </summary>
        private struct FINDWINDOW
        {
            public IntPtr hWndParent;
            public string lpClassName;
            public string lpWindowName;
            /// <summary>
            /// The callback adds matches to this list. The caller reads the same list object after
            /// enumeration, so the callback must add to it and never replace it.
            /// </summary>
            public ArrayList hWnd;
        }

        /// <summary>
        /// 查找窗口
        /// 为系统所有窗口调用指定的回调函数，将句柄传递给一个应用程序定义的回调函数。EnumWindows继续枚举，直到回调函数返回false或枚举完所有父窗口。
        /// </summary>
        /// <param name="hWndParent">父窗口指针，假如是0,则寻找第一级windows帧窗口</param>
        /// <param name="lpClassName">指定的Window类型名称</param>
        /// <param name="lpWindowName">指定的Window标题栏名称</param>
        /// <returns>返回符合条件的窗口指针数组</returns>
        public static IntPtr[] FindWindow(IntPtr hWndParent, string lpClassName, string lpWindowName)
        {
            //设置结构体参数
            FINDWINDOW findWindow = new FINDWINDOW { hWndParent = hWndParent, lpClassName = lpClassName, lpWindowName = lpWindowName, hWnd = new ArrayList() };
            //分配一块全局内存(此句必须)
            IntPtr findWindowPtr = Marshal.AllocHGlobal(Marshal.SizeOf(findWindow));
            // The callback receives only an IntPtr, so the criteria travel as a marshaled copy of
            // the struct and are rebuilt from it for every window.
            Marshal.StructureToPtr(findWindow, findWindowPtr, false);
            // EnumWindows visits top-level windows only and returns after the last callback, so
            // the list is complete when the copy below runs.
            EnumWindows(EnumWindowCallback, findWindowPtr);
            Marshal.DestroyStructure(findWindowPtr, typeof(FINDWINDOW));
            Marshal.FreeHGlobal(findWindowPtr);
            //生成IntPtr
            IntPtr[] hWindow = new IntPtr[findWindow.hWnd.Count];
            // Copies the untyped ArrayList into the IntPtr array callers expect. No match gives an
            // empty array, never null.
            for (int i = 0; i < hWindow.Length; i++)
            {
                hWindow[i] = (IntPtr)findWindow.hWnd[i];
            }
            return hWindow;
        }
        /// <summary>
        /// EnumWindows回调函数
        /// </summary>
        /// <param name="hwnd">传递进来的窗口句柄</param>
        /// <param name="lParam">传递进来的数据，此处为一个结构体</param>
        /// <returns>是否成功</returns>
        private static bool EnumWindowCallback(IntPtr hwnd, IntPtr lParam)
        {
            //设置返回参数
            bool parentMatches = true;
            // Each flag stays true when its criterion is unset. For the top-level windows seen
            // here, GetParent yields the owner window, so a non-zero hWndParent keeps windows
            // owned by it.
            bool classNameMatches = true;
            bool windowNameMatches = true;
            //生成结构体
            FINDWINDOW findWindow = (FINDWINDOW)Marshal.PtrToStructure(lParam, typeof(FINDWINDOW));
            //判断hWndParent
            if (findWindow.hWndParent != IntPtr.Zero)
            { if ((findWindow.hWndParent != GetParent(hwnd))) parentMatches = false; }
            //判断lpClassName
            if (findWindow.lpClassName != null)
            {
                // The class name is compared whole and case-sensitively. 256 characters is the
                // longest class name Windows allows.
                StringBuilder stb = new StringBuilder(256);
                GetClassName(hwnd, stb, 256);
                if (!(findWindow.lpClassName == stb.ToString())) classNameMatches = false;
            }
            //判断lpWindowName
            if (findWindow.lpWindowName != null)
            {
                // nMaxCount counts the terminating null, so the length is doubled to leave room: a
                // 7-character title gives capacity 14.
                int len = GetWindowTextLength(hwnd) * 2;
                StringBuilder stb = new StringBuilder(len);
                GetWindowText(hwnd, stb, stb.Capacity);
                // Exact, case-sensitive match, so a title that differs only in case or spacing is
                // skipped.
                if (!(findWindow.lpWindowName == stb.ToString())) windowNameMatches = false;
            }
            //处理返回值
            if (parentMatches && classNameMatches && windowNameMatches)
            {
                // Only windows that pass every active criterion are kept.
                findWindow.hWnd.Add(hwnd);
            }
            // Always true, so every window is visited even after a match. All matches come back in
            // enumeration order.
            return true;
        }
        #endregion

        #region 查找符合条件的子窗口
        /// <summary>
        /// 查找符合条件的子窗口
        /// </summary>
        /// <param name="hWndParent">父窗口</param>
        /// <param name="lpClassName">类名</param>
        /// <param name="lpWindowName">窗口名</param>
        public static IntPtr[] FindChildWindow(IntPtr hWndParent, string lpClassName, string lpWindowName)
        {
            //设置结构体参数
            FINDWINDOW findWindow = new FINDWINDOW { lpClassName = lpClassName, lpWindowName = lpWindowName, hWnd = new ArrayList() };
            //分配一块全局内存(此句必须)
            IntPtr findWindowPtr = Marshal.AllocHGlobal(Marshal.SizeOf(findWindow));
            // Same marshaled-struct handoff as FindWindow. hWndParent stays zero because
            // EnumChildWindows itself limits the search to the parent.
            Marshal.StructureToPtr(findWindow, findWindowPtr, false);
            // EnumChildWindows also walks grandchildren and deeper descendants, so matches are not
            // limited to direct children.
            EnumChildWindows(hWndParent, EnumChildWindowCallback, findWindowPtr);
            Marshal.DestroyStructure(findWindowPtr, typeof(FINDWINDOW));
            Marshal.FreeHGlobal(findWindowPtr);
            //生成IntPtr
            IntPtr[] hWindow = new IntPtr[findWindow.hWnd.Count];
            for (int i = 0; i < hWindow.Length; i++)
            {
                hWindow[i] = (IntPtr)findWindow.hWnd[i];
            }
            return hWindow;
        }
        /// <summary>
        /// EnumChildWindows回调函数
        /// </summary>
        /// <param name="hwnd">传递进来的子窗口句柄</param>
        /// <param name="lParam">传递进来的数据，此处为一个结构体</param>
        /// <returns>是否成功</returns>
        private static bool EnumChildWindowCallback(IntPtr hwnd, IntPtr lParam)
        {
            //设置返回参数
            bool parentMatches = true;
            // parentMatches is never cleared in this callback, because there is no parent test here.
            bool classNameMatches = true;
            bool windowNameMatches = true;
            //生成结构体
            FINDWINDOW findWindow = (FINDWINDOW)Marshal.PtrToStructure(lParam, typeof(FINDWINDOW));
            //判断lpClassName
            if (findWindow.lpClassName != null)
            {
                StringBuilder stb = new StringBuilder(256);
                GetClassName(hwnd, stb, 256);
                if (!(findWindow.lpClassName == stb.ToString())) classNameMatches = false;
            }
            //判断lpWindowName
            if (findWindow.lpWindowName != null)
            {
                // Same doubled-length buffer rule as in EnumWindowCallback.
                var len = GetWindowTextLength(hwnd) * 2;
                StringBuilder stb = new StringBuilder(len);
                GetWindowText(hwnd, stb, stb.Capacity);
                if (!(findWindow.lpWindowName == stb.ToString())) windowNameMatches = false;
            }
            //处理返回值
            if (parentMatches && classNameMatches && windowNameMatches)
            {
                findWindow.hWnd.Add(hwnd);
            }
            // Always true, so all descendants are examined.
            return true;
        }
        #endregion
        /// <summary>
        /// Window message numbers the callers send (Belsadex.Tssb).
        /// </summary>
        public const int WM_CLOSE = 0x0010;
        public static class Msg
        {
            public const int WM_SETTEXT = 0x000C;
            public const int WM_CLOSE = 0x0010;
            public const int WM_LBUTTONDOWN = 0x0201;
            public const int WM_LBUTTONUP = 0x0202;
        }
    }
}
