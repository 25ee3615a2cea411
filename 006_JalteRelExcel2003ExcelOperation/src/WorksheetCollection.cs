/*
 * Mirrors a workbook's worksheets in an ArrayList of Worksheet wrappers that point back to this
 * collection, using zero-based positions. Init fills the list once from the one-based COM
 * collection. The Add overloads create sheets in Excel and insert their wrappers at the matching
 * position in the list. Delete never removes the last remaining sheet, and DeleteAll uses that
 * rule to leave a single new blank sheet. Lookups by name are linear and use the first match.
 */
using System;
using System.Collections;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
    public class WorksheetCollection : IDisposable
    {
        private Excel.Sheets _WorksheetsCOM = null;
        private ArrayList _ArrayList = null;

        public WorksheetCollection(Excel.Workbook ExcelObj)
        {
            Init(ExcelObj);
        }

        private void Init(Excel.Workbook ExcelObj)
        {
            _WorksheetsCOM = ExcelObj.Worksheets;
            _ArrayList = new ArrayList();
            Worksheet ws = null;
            for (int i = 0; i < _WorksheetsCOM.Count; i++)
            {
                // COM indexes are one-based: list position 0 wraps _WorksheetsCOM[1].
                ws = new Worksheet(_WorksheetsCOM[i + 1] as Excel.Worksheet);
                ws._ParentCollection = this;
                _ArrayList.Add(ws);
            }
        }

        ~WorksheetCollection()
        {
            Dispose();
        }

        /// <summary>
        /// 工作表索引
        /// </summary>
        public Worksheet this[int index]
        {
            get { return _ArrayList[index] as Worksheet; }
            set { _ArrayList[index] = value; }
        }

        public Worksheet this[string Name]
        {
            get
            {
                for (int i = 0; i < _ArrayList.Count; i++)
                {
                    if ((_ArrayList[i] as Worksheet).Name == Name)
                    {
                        return this[i];
                    }
                }
                // Both accessors throw a plain Exception when no sheet has the given name.
                throw new Exception("指定名称的工作表不存在。");
            }
            set
            {
                for (int i = 0; i < _ArrayList.Count; i++)
                {
                    if ((_ArrayList[i] as Worksheet).Name == Name)
                    {
                        // Replaces the list entry only; Excel's sheets are not changed.
                        this[i] = value;
                        return;
                    }
                }
                throw new Exception("指定名称的工作表不存在。");
            }
        }

        public Worksheet Add()
        {
            // Index equals Count, which is past the end, so the sheet is appended after the last
            // one.
            return Add(_ArrayList.Count, false, 1);
        }

        public Worksheet Add(int Index, bool IsBefore)
        {
            return Add(Index, IsBefore, 1);
        }

        /// <summary>
        /// Each pass anchors on position Index+i, so new sheets stay in order. For example, with
        /// [A,B,C], Index=1, IsBefore=false and Count=2, the result is [A,B,N1,N2,C]. With
        /// IsBefore=true instead, the result is [A,N1,N2,B,C]. Returns the last sheet created, or
        /// null when Count is zero or less.
        /// </summary>
        public Worksheet Add(int Index, bool IsBefore, int Count)
        {
            Worksheet ws = null;
            for (int i = 0; i < Count; i++)
            {
                if (Index + i < _ArrayList.Count)
                {
                    if (IsBefore)
                    {
                        ws = new Worksheet(_WorksheetsCOM.Add(this[Index + i].ComObject, Type.Missing, 1, Type.Missing) as Excel.Worksheet);
                        _ArrayList.Insert(Index + i, ws);
                    }
                    else
                    {
                        ws = new Worksheet(_WorksheetsCOM.Add(Type.Missing, this[Index + i].ComObject, 1, Type.Missing) as Excel.Worksheet);
                        _ArrayList.Insert(Index + i + 1, ws);
                    }
                }
                else
                {
                    // A position past the end appends after the last sheet, which requires the
                    // list to be non-empty.
                    ws = new Worksheet(_WorksheetsCOM.Add(Type.Missing, this[_ArrayList.Count - 1].ComObject, 1, Type.Missing) as Excel.Worksheet);
                    _ArrayList.Add(ws);
                }

                // The back-reference lets Worksheet.Delete find this collection.
                ws._ParentCollection = this;
            }
            return ws;
        }

        public void Delete(string Name)
        {
            // Deletes only the first sheet with a matching name; when no name matches, it does
            // nothing.
            for (int i = 0; i < _ArrayList.Count; i++)
            {
                if ((_ArrayList[i] as Worksheet).Name == Name)
                {
                    Delete(i);
                    return;
                }
            }
        }

        public void Delete(int Index)
        {
            // With one sheet or none left, the call does nothing and reports nothing.
            if (_ArrayList.Count > 1)
            {
                (_ArrayList[Index] as Worksheet)._ParentCollection = null;
                (_ArrayList[Index] as Worksheet).ComObject.Delete();
                _ArrayList.RemoveAt(Index);
            }
        }

        public void DeleteAll()
        {
            // Puts a new sheet at position 0. The loop then deletes from the end, and at i=0 only
            // that new sheet is left, so Delete skips it. For example, [A,B] becomes [N,A,B] and
            // ends as [N].
            Add(0, true);
            for (int i = _ArrayList.Count - 1; i >= 0; i--)
            {
                this.Delete(i);
            }
        }

        public int Count
        {
            get { return _ArrayList.Count; }
        }

        public Excel.Sheets ComObject
        {
            get { return _WorksheetsCOM; }
            // Rebuilds the list from the workbook that owns the assigned Sheets collection.
            set { Init((Excel.Workbook)value.Parent); }
        }

        public void Dispose()
        {
            // The list is dropped without disposing the Worksheet wrappers it held.
            _ArrayList = null;
            if (_WorksheetsCOM != null && Marshal.IsComObject(_WorksheetsCOM))
            {
                Marshal.ReleaseComObject(_WorksheetsCOM);
            }
            GC.Collect();
        }
    }
}
