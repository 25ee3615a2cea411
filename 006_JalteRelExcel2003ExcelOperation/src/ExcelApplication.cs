/*
 * Wraps one Excel application instance. The parameterless constructor starts a new Excel process,
 * and the properties read and write that instance directly. Each read of Workbooks builds a new
 * WorkbookCollection that wraps every workbook open at that moment. Close tries to close all
 * workbooks, quits Excel and then releases the COM reference. Dispose releases the reference and
 * forces a garbage collection, and the finalizer calls Dispose for instances that were never
 * disposed.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
    /// <summary>
    /// 操作Excel的Application类
    /// </summary>
    public class ExcelApplication: IDisposable
    {
        /// <summary>
        /// Native focus call that takes a window handle; the public SetFocus passes Excel's main
        /// window handle to it.
        /// </summary>
        [DllImport("user32")]
        private static extern int SetFocus(int hwnd);

        private Excel.ApplicationClass _ApplicationCOM = null;

        /// <summary>
        /// 初始化类
        /// </summary>
        public ExcelApplication()
        {
            Init(null);
        }

        /// <summary>
        /// 初始化类
        /// </summary>
        private void Init(Excel.ApplicationClass ExcelObj)
        {
            // A null argument starts a new Excel instance; any other value is adopted as is,
            // without being copied.
            if (ExcelObj == null)
            {
                _ApplicationCOM = new Excel.ApplicationClass();
            }
            else
            {
                _ApplicationCOM = ExcelObj;
            }
        }

        ~ExcelApplication()
        {
            Dispose();
        }

        /// <summary>
        /// 获取或设置 Application 对象的可见性。
        /// </summary>
        public bool Visible
        {
            get { return _ApplicationCOM.Visible; }
            set { _ApplicationCOM.Visible = value; }
        }

        public bool DisplayAlerts
        {
            get { return _ApplicationCOM.DisplayAlerts; }
            set { _ApplicationCOM.DisplayAlerts = value; }
        }

        /// <summary>
        /// 返回表示正打开的所有 Workbook 对象的 Workbooks 集合。
        /// </summary>
        public WorkbookCollection Workbooks
        {
            // Each read wraps the workbooks open now, so a workbook added through one returned
            // collection does not appear in the list of a collection read earlier.
            get { return new WorkbookCollection(_ApplicationCOM); }
        }

        public int SheetsInNewWorkbook
        {
            get { return _ApplicationCOM.SheetsInNewWorkbook; }
            set { _ApplicationCOM.SheetsInNewWorkbook = value; }
        }

        public void Close()
        {
            try
            {
                // Any error while closing workbooks is swallowed so that Quit still runs
                // afterwards.
                Workbooks.CloseAll();
            }
            catch { }
            if (_ApplicationCOM != null)
            {
                _ApplicationCOM.Quit();
            }
            Dispose();
        }

        public Excel.ApplicationClass ComObject
        {
            get { return _ApplicationCOM; }
            // Assigning null here starts a new Excel instance rather than clearing the reference.
            set { Init(value); }
        }

        public XlWindowState WindowState
        {
            // The two enums are converted by their numeric value, so their members have to share
            // the same numbers.
            get { return (XlWindowState)_ApplicationCOM.WindowState; }
            set { _ApplicationCOM.WindowState = (Excel.XlWindowState)value; }
        }

        public void SetFocus()
        {
            SetFocus(_ApplicationCOM.Hwnd);
        }

        public void Dispose()
        {
            // The reference is set to null after release, so a second call to Dispose, for example
            // after Close, releases nothing more.
            if (_ApplicationCOM != null && Marshal.IsComObject(_ApplicationCOM))
            {
                Marshal.ReleaseComObject(_ApplicationCOM);
                _ApplicationCOM = null;
            }
            GC.SuppressFinalize(this);
            // Forces a collection so that COM wrappers which are no longer referenced are
            // finalized and released sooner.
            GC.Collect();
        }
    }
}
