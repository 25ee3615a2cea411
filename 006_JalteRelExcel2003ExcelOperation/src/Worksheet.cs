/*
 * Wraps one Excel Worksheet. Rows, Columns and Cells are Range wrappers created on first read and
 * then reused. Index reports Excel's current position of the sheet as a zero-based number. Delete
 * goes through the owning WorksheetCollection. Move, PrintPreview and PrintOut pass straight
 * through to COM, with Type.Missing for each omitted argument.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
    /// <summary>
    /// 实现表类型类
    /// </summary>
    public class Worksheet : IDisposable
    {
        private Excel.Worksheet _WorksheetCOM = null;
        private Range _Rows = null;
        private Range _Columns = null;
        private Range _Cells = null;
        internal WorksheetCollection _ParentCollection = null;

        public Worksheet(Excel.Worksheet ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Worksheet ExcelObj)
        {
            _WorksheetCOM = ExcelObj;
        }

        ~Worksheet()
        {
            Dispose();
        }

        public string Name
        {
            get { return _WorksheetCOM.Name; }
            set { _WorksheetCOM.Name = value; }
        }

        public int Index
        {
            // Converts Excel's one-based position to zero-based, so the first sheet reports 0.
            get { return _WorksheetCOM.Index - 1; }
        }

        public void Delete()
        {
            // Requires the sheet to belong to a collection; the collection silently keeps the last
            // sheet. Found by name, as Index is Excel's position, which a move changes.
            _ParentCollection.Delete(this.Name);
        }

        public Range Rows
        {
            get
            {
                // Cached after the first read; Init does not reset the cache when ComObject is
                // reassigned.
                if (_Rows == null) _Rows = new Range(_WorksheetCOM.Rows);
                return _Rows;
            }
        }

        public Range Columns
        {
            get
            {
                if (_Columns == null) _Columns = new Range(_WorksheetCOM.Columns);
                return _Columns;
            }
        }

        public Range Cells
        {
            get
            {
                // Covers the whole sheet, so through Range's zero-based indexer, Cells[0,0] is
                // cell A1.
                if (_Cells == null) _Cells = new Range(_WorksheetCOM.Cells);
                return _Cells;
            }
        }

        public Excel.Worksheet ComObject
        {
            get { return _WorksheetCOM; }
            set { Init(value); }
        }

        public void Move(Worksheet Sheet, bool IsBefore)
        {
            // The target sheet must be non-null. The move happens in Excel only and does not
            // reorder the owning collection's list.
            if (IsBefore)
                _WorksheetCOM.Move(Sheet.ComObject, Type.Missing);
            else
                _WorksheetCOM.Move(Type.Missing, Sheet.ComObject);
        }

        public void PrintPreview()
        {
            // Passing true lets the user change page settings in the preview window.
            _WorksheetCOM.PrintPreview(true);
        }

        public void PrintOut(bool isShowDialog)
        {
            // Shows Excel's built-in Print dialog with every argument left at its default; the
            // dialog's result is not used.
            if (isShowDialog)
                _WorksheetCOM.Application.Dialogs[Excel.XlBuiltInDialog.xlDialogPrint].Show(
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing,
                 Type.Missing, Type.Missing, Type.Missing);
            else
                _WorksheetCOM.PrintOut(Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing);
        }

        public void Dispose()
        {
            _Rows = null;
            _Columns = null;
            _Cells = null;
            _ParentCollection = null;
            // The cached Range wrappers are dropped without being disposed, and this wrapper's COM
            // reference is released.
            if (_WorksheetCOM != null && Marshal.IsComObject(_WorksheetCOM))
            {
                Marshal.ReleaseComObject(_WorksheetCOM);
            }
            GC.Collect();
        }
    }
}
