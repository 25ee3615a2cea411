/*
 * Wraps one Excel Workbook. Init builds a WorksheetCollection and a StyleCollection from the
 * workbook once. Index and Close find this workbook in its owning WorkbookCollection by name, and
 * Close hands the work to that collection. Dispose drops the child collections and releases the
 * workbook's COM reference.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
    public class Workbook : IDisposable
    {
        private Excel.Workbook _WorkbookCOM = null;
        internal WorkbookCollection _ParentCollection = null;
        private WorksheetCollection _Worksheets = null;
        private StyleCollection _Styles = null;

        public Workbook(Excel.Workbook ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Workbook ExcelObj)
        {
            _WorkbookCOM = ExcelObj;
            // Built once here, so the collection tracks only sheets that are added or deleted
            // through it.
            _Worksheets = new WorksheetCollection(_WorkbookCOM);
            _Styles = new StyleCollection(ExcelObj);
        }

        ~Workbook()
        {
            Dispose();
        }

        public string Name
        {
            get { return _WorkbookCOM.Name; }
        }

        /// <summary>
        /// 获取文件的完整路径，包括驱动器名称。
        /// </summary>
        public string FileName
        {
            get { return _WorkbookCOM.FullName; }
        }

        public int Index
        {
            get
            {
                // Returns the zero-based position of the first workbook in the owning collection
                // with the same name, or -1 when none matches.
                for (int i = 0; i < _ParentCollection.Count; i++)
                {
                    if (_ParentCollection[i].Name == this.Name) return i;
                }
                return -1;
            }
        }

        /// <summary>
        /// 获取工作簿的样式集合。
        /// </summary>
        public StyleCollection Styles
        {
            get { return _Styles; }
        }

        public WorksheetCollection Worksheets
        {
            get { return _Worksheets; }
        }

        public void SaveAs(string FileName, XlSaveAsAccessMode AccessMode)
        {
            // AccessMode is cast to Excel's enum by numeric value, and save conflicts are resolved
            // in favor of this session's changes without asking the user.
            _WorkbookCOM.SaveAs(FileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, (Excel.XlSaveAsAccessMode)AccessMode, Excel.XlSaveConflictResolution.xlLocalSessionChanges, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        public void Close()
        {
            try
            {
                // Any error is swallowed, including the one raised when the workbook belongs to no
                // collection, in which case nothing is closed.
                _ParentCollection.Close(this.Index);
            }
            catch { }
        }

        public Excel.Workbook ComObject
        {
            get { return _WorkbookCOM; }
            // Rebuilds both child collections from the new workbook.
            set { Init(value); }
        }

        public void Dispose()
        {
            _ParentCollection = null;
            _Worksheets = null;
            _Styles = null;
            if (_WorkbookCOM != null && Marshal.IsComObject(_WorkbookCOM))
            {
                Marshal.ReleaseComObject(_WorkbookCOM);
            }

            GC.Collect();
        }
    }
}
