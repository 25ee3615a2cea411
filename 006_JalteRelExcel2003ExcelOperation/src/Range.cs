/*
 * Wraps one Excel Range. Zero-based indexers translate to Excel's one-based Cells, and a pair of
 * cells spans a rectangular range. Rows, Columns and Cells are created on first read and then
 * reused. Font, MergeArea, EntireRow, EntireColumn, Resize and the indexers return a new wrapper
 * on each call. Most other members pass straight through to the COM range, converting numeric
 * variants with Convert.ToInt32. Dispose drops the cached wrappers without disposing them and
 * releases this wrapper's own COM reference.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;


namespace JalteRel.Excel2003.ExcelOperation
{
    /// <summary>
    /// 操作范围对象类型
    /// </summary>
    public class Range : IDisposable
    {
        private Excel.Range _RangeCOM = null;
        /// <summary>
        /// Cached wrapper, created on the first read of Rows; Columns and Cells use the same
        /// pattern.
        /// </summary>
        private Range _Rows = null;
        private Range _Columns = null;
        private Range _Cells = null;
        /// <summary>
        /// Unlike the row, column and cell caches, this one is built in Init, not on first read.
        /// </summary>
        private BorderCollection _Borders = null;

        /// <summary>
        /// 操作范围对象构造函数
        /// </summary>
        /// <param name="ExcelObj">操作范围对象</param>
        public Range(Excel.Range ExcelObj)
        {
            Init(ExcelObj);
        }

        /// <summary>
        /// 操作范围对象的初始化
        /// </summary>
        /// <param name="ExcelObj">操作范围对象</param>
        private void Init(Excel.Range ExcelObj)
        {
            _RangeCOM = ExcelObj;
            // Assigning ComObject runs Init again, which replaces the COM reference and rebuilds
            // Borders but leaves the cached Rows, Columns and Cells in place.
            _Borders = new BorderCollection(ExcelObj.Borders);
        }

        ~Range()
        {
            Dispose();
        }

        public Range this[int RowIndex, int ColumnIndex]
        {
            // Indexes are zero-based and relative to this range, so [0,0] maps to Cells[1,1], the
            // range's top-left cell, and [1,2] maps to Cells[2,3].
            get { return new Range(_RangeCOM.Cells[RowIndex + 1, ColumnIndex + 1] as Excel.Range); }
        }

        public Range this[int RowIndex1, int ColumnIndex1, int RowIndex2, int ColumnIndex2]
        {
            // Builds the two corner cells and spans them; for example, [0,0,1,2] covers Cells[1,1]
            // through Cells[2,3], a block two rows high and three columns wide.
            get { return this[this[RowIndex1, ColumnIndex1], this[RowIndex2, ColumnIndex2]]; }
        }

        public Range this[Range Cell1, Range Cell2]
        {
            // Both cells must be non-null wrappers; the result is the rectangle that spans them.
            get { return new Range(_RangeCOM.get_Range(Cell1._RangeCOM, Cell2._RangeCOM)); }
        }

        public Font Font
        {
            // A new Font wrapper is created on each read; its changes go straight to this range's
            // font.
            get { return new Font(_RangeCOM.Font); }
        }

        public int Height
        {
            // Excel measures these sizes in points as fractional numbers; Convert.ToInt32 rounds
            // them to whole points.
            get { return Convert.ToInt32(_RangeCOM.Height); }
        }

        public int Top
        {
            get { return Convert.ToInt32(_RangeCOM.Top); }
        }

        public int Left
        {
            get { return Convert.ToInt32(_RangeCOM.Left); }
        }

        public int Width
        {
            get { return Convert.ToInt32(_RangeCOM.Width); }
        }

        public string Formula
        {
            get { return (string)_RangeCOM.Formula; }
            set { _RangeCOM.Formula = value; }
        }

        public string FormulaArray
        {
            get { return (string)_RangeCOM.FormulaArray; }
            set { _RangeCOM.FormulaArray = value; }
        }

        public bool Hidden
        {
            get { return (bool)_RangeCOM.Hidden; }
            set { _RangeCOM.Hidden = value; }
        }

        public string ID
        {
            get { return _RangeCOM.ID; }
            set { _RangeCOM.ID = value; }
        }

        public int ListHeaderRows
        {
            get { return _RangeCOM.ListHeaderRows; }
        }

        public bool Locked
        {
            get { return (bool)_RangeCOM.Locked; }
            set { _RangeCOM.Locked = value; }
        }

        public Range MergeArea
        {
            get { return new Range(_RangeCOM.MergeArea); }
        }

        public string NumberFormat
        {
            get { return (string)_RangeCOM.NumberFormat; }
            set { _RangeCOM.NumberFormat = value; }
        }

        public Excel.XlPageBreak PageBreak
        {
            get { return (Excel.XlPageBreak)_RangeCOM.PageBreak; }
            // The enum is written back as its integer value.
            set { _RangeCOM.PageBreak = (int)value; }
        }

        public bool WrapText
        {
            get { return (bool)_RangeCOM.WrapText; }
            set { _RangeCOM.WrapText = value; }
        }

        public Excel.XlOrientation Orientation
        {
            get { return (Excel.XlOrientation)_RangeCOM.Orientation; }
        }

        public XlHAlign HorizontalAlignment
        {
            get { return (XlHAlign)_RangeCOM.HorizontalAlignment; }
            set { _RangeCOM.HorizontalAlignment = value; }
        }


        public Excel.XlVAlign VerticalAlignment
        {
            get { return (Excel.XlVAlign)_RangeCOM.VerticalAlignment; }
        }

        /// <summary>
        /// 边框集合
        /// </summary>
        public BorderCollection Borders
        {
            get { return _Borders; }
        }

        /// <summary>
        /// 行
        /// </summary>
        public Range Rows
        {
            get
            {
                // After the first read, the same wrapper is returned, even if ComObject has been
                // reassigned since then.
                if (_Rows == null) _Rows = new Range(_RangeCOM.Rows);
                return _Rows;
            }
        }

        /// <summary>
        /// 行号
        /// </summary>
        public int Row
        {
            // Excel's one-based row number of the range's first row, unlike the zero-based
            // indexers of this class.
            get { return _RangeCOM.Row; }
        }

        /// <summary>
        /// 行高
        /// </summary>
        public int RowHeight
        {
            // Rounded to a whole number by Convert.ToInt32; the setter writes the integer back.
            get { return Convert.ToInt32(_RangeCOM.RowHeight); }
            set { _RangeCOM.RowHeight = value; }
        }

        public Range EntireRow
        {
            get { return new Range(_RangeCOM.EntireRow); }
        }

        public Range Columns
        {
            get
            {
                if (_Columns == null) _Columns = new Range(_RangeCOM.Columns);
                return _Columns;
            }
        }

        public int Column
        {
            get { return _RangeCOM.Column; }
        }

        public int ColumnWidth
        {
            get { return Convert.ToInt32(_RangeCOM.ColumnWidth); }
            set { _RangeCOM.ColumnWidth = value; }
        }

        public Range EntireColumn
        {
            get { return new Range(_RangeCOM.EntireColumn); }
        }

        public Range Cells
        {
            get
            {
                if (_Cells == null) _Cells = new Range(_RangeCOM.Cells);
                return _Cells;
            }
        }

        public int Count
        {
            get { return _RangeCOM.Count; }
        }

        public object Value
        {
            // Type.Missing selects Excel's default value type; a single cell yields a scalar and a
            // multi-cell range yields a two-dimensional array.
            get { return _RangeCOM.get_Value(Type.Missing); }
            set { _RangeCOM.set_Value(Type.Missing, value); }
        }

        public Style Style
        {
            get { return new Style((Excel.Style)_RangeCOM.Style); }
            // The assigned Style must be non-null, because its COM object is read here.
            set { _RangeCOM.Style = value.ComObject; }
        }

        public Excel.Range ComObject
        {
            get { return _RangeCOM; }
            // Re-runs Init with the new COM range; see the cache rule at Init.
            set { Init(value); }
        }

        /// <summary>
        /// Same byte swap as in Font: Color.FromArgb(0x12, 0x34, 0x56) becomes 0x563412.
        /// </summary>
        private int ARGBToRGB(System.Drawing.Color Color)
        {
            int ret;
            int ARGB = 0;
            int r, g, b;
            ARGB = Color.ToArgb();
            b = ARGB & 0xff;
            g = (ARGB >> 8) & 0xff;
            r = (ARGB >> 16) & 0xff;
            ret = (b << 16) | (g << 8) | r;
            return ret;
        }

        /// <summary>
        /// 剪切范围
        /// </summary>
        public void Cut()
        {
            _RangeCOM.Cut(Type.Missing);
        }

        /// <summary>
        /// 剪切范围
        /// </summary>
        /// <param name="Range">范围对象</param>
        public void Cut(Range Range)
        {
            // The destination must be non-null; to cut to the clipboard, use Cut().
            _RangeCOM.Cut(Range._RangeCOM);
        }

        /// <summary>
        /// 重新设置范围的大小
        /// </summary>
        /// <param name="RowSize">行数</param>
        /// <param name="ColumnSize">列数</param>
        /// <returns>操作范围对象</returns> 
        public Range Resize(int RowSize, int ColumnSize)
        {
            // Keeps the top-left cell and changes the size; for example, Resize(2, 3) on B2 gives
            // B2:D3.
            return new Range(_RangeCOM.get_Resize(RowSize, ColumnSize));
        }

        /// <summary>
        /// 合并范围
        /// </summary>
        /// <param name="Across">True 在每行创建一个横向范围，然后合并。如果 Across 是 False 或省略的，并且 Selection 包含多个单元格范围，则这些单元格将合并。</param>
        public void Merge(bool Across)
        {
            _RangeCOM.Merge(Across);
        }

        /// <summary>
        /// 取消范围合并
        /// </summary>
        public void UnMerge()
        {
            _RangeCOM.UnMerge();
        }

        /// <summary>
        /// 选择对象
        /// </summary>
        public void Select()
        {
            _RangeCOM.Select();
        }

        /// <summary>
        /// 粘贴剪切板的内容到指定对象
        /// </summary>
        /// <param name="Paste">指定粘贴什么</param>
        /// <param name="Operation">指定如何与目标单元格中的现有数据相结合</param>
        /// <param name="SkipBlanks">若要避免覆盖剪贴板单元格区域中与粘贴区域中出现的空单元格相应的单元格，则为 True；否则为 False。</param>
        /// <param name="Transpose">若要将从剪贴板粘贴的单元格区域的行转换为被粘贴的单元格区域的列，则为 True；否则为 False。</param>
        public void PasteSpecial(Excel.XlPasteType Paste, Excel.XlPasteSpecialOperation Operation, bool SkipBlanks, bool Transpose)
        {
            // Pastes what a previous Copy or Cut placed on the clipboard.
            _RangeCOM.PasteSpecial(Paste, Operation, SkipBlanks, Transpose);
        }

        /// <summary>
        /// 清楚所有单元格
        /// </summary>
        public void Clear()
        {
            _RangeCOM.Clear();
        }

        /// <summary>
        /// 清除每个单元格的准备批注附件和范围中的其他注释
        /// </summary>
        public void ClearComments()
        {
            _RangeCOM.ClearComments();
        }

        /// <summary>
        /// 清除范围内的所有公式
        /// </summary>
        public void ClearContents()
        {
            _RangeCOM.ClearContents();
        }

        /// <summary>
        /// 清除范围的格式属性，而不是范围的内容。
        /// </summary>
        public void ClearFormats()
        {
            _RangeCOM.ClearFormats();
        }

        public void ClearNotes()
        {
            _RangeCOM.ClearNotes();
        }

        /// <summary>
        /// 清除范围分级显示。
        /// </summary>
        public void ClearOutline()
        {
            _RangeCOM.ClearOutline();
        }

        /// <summary>
        /// 复制范围
        /// </summary>
        public void Copy()
        {
            _RangeCOM.Copy(Type.Missing);
        }

        /// <summary>
        /// 复制范围到新范围或者剪贴板
        /// <example>
        /// <code>
        /// Range.Copy(null);//复制范围到剪贴板
        /// Range.Copy(Range1);//复制范围到新范围。
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="Cells">
        /// 指定目标空间对象，该对象必须是一个单元格空间或者行或者列空间。
        /// 如果指定一个单元格或者一个值小于范围的区域，那么Excel将使用这个对象作为开始的单元格，然后复制源空间的范围。
        /// 如果为null，则Excel就复制空间到剪贴板。
        /// </param>
        public void Copy(Range Cells)
        {
            // Null becomes Type.Missing, which tells Excel to copy to the clipboard instead of to
            // a destination.
            _RangeCOM.Copy(Cells == null ? Type.Missing : (object)Cells.ComObject);
        }

        /// <summary>
        /// 插入与范围同样大小的单元格
        /// </summary>
        /// <param name="Shift">原有单元格的移动方向</param>
        public void Insert(XlInsertShiftDirection Shift)
        {
            // The shift direction is this library's own enum, passed to COM as an object.
            _RangeCOM.Insert(Shift, Type.Missing);
        }

        /// <summary>
        /// 释放对象的占有的资源
        /// </summary>
        public void Dispose()
        {
            // The cached wrappers are dropped but not disposed, so each still holds its own COM
            // reference until it is finalized.
            _Rows = null;
            _Columns = null;
            _Cells = null;
            _Borders = null;
            if (_RangeCOM != null && Marshal.IsComObject(_RangeCOM))
            {
                Marshal.ReleaseComObject(_RangeCOM);
            }
            // Dispose does not suppress finalization, so the finalizer calls it again later;
            // because the field is null by then, that second call releases nothing.
            _RangeCOM = null;
            GC.Collect();
        }
    }
}
