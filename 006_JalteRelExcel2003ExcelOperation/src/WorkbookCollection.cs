/*
 * Mirrors an Excel application's open workbooks in an ArrayList of Workbook wrappers, each of
 * which points back to this collection. Init fills the list once from the one-based COM
 * collection. After that, only Add, Open and Close change it, so workbooks opened directly in
 * Excel do not appear. Close finds a workbook by zero-based index or by name, closes it without
 * saving and removes it from the list.
 */
using System;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
    public class WorkbookCollection : IDisposable
    {
        private Excel.Workbooks _WorkbooksCOM = null;
        private ArrayList _ArrayList = null; 

        public WorkbookCollection(Excel.Application ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Application ExcelObj)
        {
            _WorkbooksCOM = ExcelObj.Workbooks;
            _ArrayList = new ArrayList();
            Workbook wb = null;
            // COM indexes are one-based: list position 0 wraps _WorkbooksCOM[1].
            for (int i = 0; i < _WorkbooksCOM.Count; i++)
            {
                wb = new Workbook(_WorkbooksCOM[i + 1]);
                wb._ParentCollection = this;
                _ArrayList.Add(wb);
            }
        }

        ~WorkbookCollection()
        {
            Dispose();
        }

        internal void Add(Workbook WorkbookObj)
        {
            // The back-reference is what makes Workbook.Index and Workbook.Close work.
            WorkbookObj._ParentCollection = this;
            _ArrayList.Add(WorkbookObj);
        }

        public Workbook this[int index]
        {
            get { return _ArrayList[index] as Workbook; }
            // The setter replaces the list entry only; it neither sets the back-reference nor
            // changes anything in Excel.
            set { _ArrayList[index] = value; }
        }

        public Workbook Add()
        {
            // Type.Missing makes Excel create a new workbook with default content.
            Workbook wb = new Workbook(_WorkbooksCOM.Add(Type.Missing));
            this.Add(wb);
            return wb;
        }

        public int Count
        {
            get { return _ArrayList.Count; }
        }

        public Workbook Open(String FileName, bool IsTemplate)
        {
            Workbook wb = null;
            // In template mode, Workbooks.Add creates a new, unsaved workbook based on the file,
            // and the file itself is not opened for editing.
            if (IsTemplate)
                wb = new Workbook(_WorkbooksCOM.Add(FileName));
            else
                wb = new Workbook(_WorkbooksCOM.Open(FileName
                   , Type.Missing, Type.Missing, Type.Missing, Type.Missing
                   , Type.Missing, Type.Missing, Type.Missing, Type.Missing
                   , Type.Missing, Type.Missing, Type.Missing, Type.Missing
                   , Type.Missing, Type.Missing));
            this.Add(wb);
            return wb;

        }

        public void CloseAll()
        {
            try
            {
                // Walks backwards so that RemoveAt does not shift entries that have not yet been
                // visited; the first error stops the loop and is swallowed, so later workbooks
                // stay open.
                for (int i = _ArrayList.Count - 1; i >= 0; i--)
                {
                    this.Close(i);
                }
            }
            catch { }
        }

        /// <summary>
        /// Clears the back-reference, then closes the workbook with SaveChanges set to false, which
        /// discards unsaved edits, and finally removes the list entry.
        /// </summary>
        public void Close(int Index)
        {
            (_ArrayList[Index] as Workbook)._ParentCollection = null;
            (_ArrayList[Index] as Workbook).ComObject.Close(false, Type.Missing, Type.Missing);
            _ArrayList.RemoveAt(Index);
        }

        public void Close(string Name)
        {
            // Closes only the first workbook with a matching name; when no name matches, it does
            // nothing.
            for (int i = 0; i < _ArrayList.Count; i++)
            {
                if ((_ArrayList[i] as Workbook).Name == Name)
                {
                    Close(i);
                    return;
                }
            }
        }

        public Excel.Workbooks ComObject
        {
            get { return _WorkbooksCOM; }
            // Rebuilds the list from all workbooks of the application that owns the assigned
            // collection.
            set { Init(value.Application); }
        }

        public void Dispose()
        {
            // The list is dropped without disposing the Workbook wrappers it held.
            _ArrayList = null;
            if (_WorkbooksCOM != null && Marshal.IsComObject(_WorkbooksCOM))
            {
                Marshal.ReleaseComObject(_WorkbooksCOM);
            }
            GC.Collect();
        }
    }
}
