/*
 * Starts the desktop client. It first swaps a pending "update_new.exe" into place as "update.exe".
 * If another process with the same name is already running, it brings that process's window to the
 * front and exits. Otherwise it shows a start dialog, then a login dialog, and runs the main form
 * with the login result. A first argument of "autorun" makes the main form start fully
 * transparent.
 */
using System;

using System.Windows.Forms;
using JalteRel.Security;

using Belsadex.Business;
using Belsadex.Common;
using Belsadex.Service;
using JalteRel.API;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using JalteRel.WinForm;
namespace TaxAssistant
{
    static class Program
    {

        [DllImport("User32.dll ")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll ")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        private const int WS_SHOWNORMAL = 1;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // StartupPath may lack a trailing backslash, so one is added before the update file
            // names are appended to it.
            string strStartPath = Application.StartupPath;
            if (!strStartPath.EndsWith("\\"))
                strStartPath += "\\";
            try
            {
                // The copy overwrites any existing update.exe, and the delete then removes the
                // downloaded copy. Any failure, such as no update_new.exe being present, is
                // swallowed so that startup still continues.
                System.IO.File.Copy(strStartPath + "update_new.exe", strStartPath + "update.exe", true);
                System.IO.File.Delete(strStartPath + "update_new.exe");
            }
            catch
            {

            }
            #region 防止程序重复启动，如重复则直接激活
            Process current = System.Diagnostics.Process.GetCurrentProcess();
            Process[] processes = System.Diagnostics.Process.GetProcessesByName(current.ProcessName);
            // A count above one means at least one other process shares this executable's process
            // name, which is treated here as an instance already running.
            if (processes.Length > 1)
            {
                foreach (Process process in processes)
                {
                    if (process.Id != current.Id)
                    {
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        // This restores and focuses the other instance's main window. The title
                        // lookup below is a second attempt on a window found by its fixed caption,
                        // and any error from it is ignored.
                        ShowWindowAsync(process.MainWindowHandle, WS_SHOWNORMAL);
                        SetForegroundWindow(process.MainWindowHandle);
                        try
                        {
                            IntPtr hwnd = WinAPI.FindWindow(null, "易特助手");
                            if (hwnd != IntPtr.Zero)
                            {
                                ShowWindowAsync(hwnd, WS_SHOWNORMAL);
                                SetForegroundWindow(hwnd);
                            }
                        }
                        catch
                        {

                        }


                        // Main returns at the first other instance found, so this process never
                        // shows any UI of its own.
                        return;
                    }
                }

            }

            #endregion
            #region 初始化应用程序信息

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            StartForm sf = new StartForm();
            // Each dialog must close with OK to go on. Cancelling either the start dialog or the
            // login dialog ends Main without creating the main form.
            if (sf.ShowDialog() == DialogResult.OK)
            {


                LoginForm lf = new LoginForm();
                if (lf.ShowDialog() == DialogResult.OK)
                {
                    MainWebForm mf = new MainWebForm(lf.LoginResult);
                    if (args.Length > 0 && args[0].ToLower() == "autorun")
                    {
                        // Opacity 0 keeps the form and its message loop running but invisible when
                        // the program is launched with "autorun" in any letter case.
                        mf.Opacity = 0;
                    }
                    Application.Run(mf);
                }
            }
            #endregion

        }
    }
}
