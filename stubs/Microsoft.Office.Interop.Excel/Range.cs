// Stand-in for Excel's COM interop assembly: ranges of cells with their values, fonts and borders, in
// NPOI's HSSF model (see Application.cs). A format given to some cells goes through NPOI's CellUtil,
// which finds or makes the cell format that differs only in that property, as Excel does.
using System;
using NPOI.HSSF.Model;
using NPOI.HSSF.UserModel;
using NPOI.SS;
using NPOI.SS.Formula;
using NPOI.SS.Formula.PTG;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A rectangle of cells, rows and columns numbered from 1. A range of whole rows or columns reaches
    /// only the cells that exist; a smaller one makes its cells as it needs them.
    /// </summary>
    public class Range
    {
        internal const int MaxRow = 65536, MaxColumn = 256;
        // Excel's alignment numbers in the order of NPOI's HorizontalAlignment and VerticalAlignment.
        internal static readonly int[] HAlign = { 1, -4131, -4108, -4152, 5, -4130, 7, -4117 };
        internal static readonly int[] VAlign = { -4160, -4108, -4107, -4130, -4117 };

        internal readonly Worksheet Sheet;
        internal readonly int R1, C1, R2, C2;
        private readonly int kind; // 0 cells, 1 rows, 2 columns: what Count counts

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2, int kind)
        {
            Sheet = sheet;
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
            this.kind = kind;
        }

        private ISheet S { get { return Sheet.Sheet; } }
        private bool Whole { get { return R2 == MaxRow || C2 == MaxColumn; } }
        public Application Application { get { return Sheet.Application; } }

        internal void Each(Action<ICell> action)
        {
            int last = Whole ? Math.Min(R2, S.LastRowNum + 1) : R2;
            for (int r = R1; r <= last; r++)
            {
                IRow row = S.GetRow(r - 1) ?? (Whole ? null : S.CreateRow(r - 1));
                if (row == null) continue;
                int end = Whole ? Math.Min(C2, (int)row.LastCellNum) : C2;
                for (int c = C1; c <= end; c++)
                {
                    ICell cell = row.GetCell(c - 1) ?? (Whole ? null : row.CreateCell(c - 1));
                    if (cell != null) action(cell);
                }
            }
        }

        private ICell Cell(int r, int c, bool create)
        {
            IRow row = S.GetRow(r - 1) ?? (create ? S.CreateRow(r - 1) : null);
            return row == null ? null : row.GetCell(c - 1) ?? (create ? row.CreateCell(c - 1) : null);
        }

        internal ICellStyle FirstStyle
        {
            get { ICell cell = Cell(R1, C1, false); return cell == null ? Sheet.Book.DefaultStyle : cell.CellStyle; }
        }

        private void Format(string property, object value)
        {
            Each(cell => CellUtil.SetCellStyleProperty(cell, property, value));
        }

        #region Navigation
        public int Row { get { return R1; } }
        public int Column { get { return C1; } }
        public int Count { get { return kind == 1 ? R2 - R1 + 1 : kind == 2 ? C2 - C1 + 1 : (R2 - R1 + 1) * (C2 - C1 + 1); } }
        public Range Cells { get { return new Range(Sheet, R1, C1, R2, C2, 0); } }
        public Range Rows { get { return new Range(Sheet, R1, C1, R2, C2, 1); } }
        public Range Columns { get { return new Range(Sheet, R1, C1, R2, C2, 2); } }
        public Range EntireRow { get { return new Range(Sheet, R1, 1, R2, MaxColumn, 1); } }
        public Range EntireColumn { get { return new Range(Sheet, 1, C1, MaxRow, C2, 2); } }

        public Range this[int RowIndex, int ColumnIndex]
        {
            get { return new Range(Sheet, R1 + RowIndex - 1, C1 + ColumnIndex - 1, R1 + RowIndex - 1, C1 + ColumnIndex - 1, 0); }
        }

        /// <summary>The rectangle spanning Cell1 and Cell2, each a range or an address such as "J1" or "A1:C3".</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range a = At(Cell1), b = Cell2 is Range || Cell2 is string ? At(Cell2) : a;
            return new Range(Sheet, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2), 0);
        }

        private Range At(object cell)
        {
            if (cell is Range) return (Range)cell;
            CellRangeAddress address = CellRangeAddress.ValueOf((string)cell);
            return new Range(Sheet, R1 + address.FirstRow, C1 + address.FirstColumn, R1 + address.LastRow, C1 + address.LastColumn, 0);
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            int rows = RowSize is int ? (int)RowSize : R2 - R1 + 1, columns = ColumnSize is int ? (int)ColumnSize : C2 - C1 + 1;
            return new Range(Sheet, R1, C1, R1 + rows - 1, C1 + columns - 1, 0);
        }

        public Range MergeArea
        {
            get
            {
                for (int i = 0; i < S.NumMergedRegions; i++)
                {
                    CellRangeAddress m = S.GetMergedRegion(i);
                    if (m.IsInRange(R1 - 1, C1 - 1)) return new Range(Sheet, m.FirstRow + 1, m.FirstColumn + 1, m.LastRow + 1, m.LastColumn + 1, 0);
                }
                return this;
            }
        }
        #endregion

        #region Values
        /// <summary>One cell's value, or for several cells an array numbered from 1.</summary>
        public object get_Value(object RangeValueDataType)
        {
            if (R1 == R2 && C1 == C2) return ValueOf(Cell(R1, C1, false));
            int rows = (Whole ? Math.Min(R2, S.LastRowNum + 1) : R2) - R1 + 1, columns = C2 - C1 + 1;
            Array values = Array.CreateInstance(typeof(object), new[] { Math.Max(rows, 0), columns }, new[] { 1, 1 });
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++) values.SetValue(ValueOf(Cell(R1 + r, C1 + c, false)), r + 1, c + 1);
            return values;
        }

        /// <summary>A two-dimensional array fills the cells from the top left; any other value goes into every cell.</summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            Array values = value as Array;
            if (values == null || values.Rank != 2)
            {
                Each(cell => Put(cell, value));
                return;
            }
            int rows = Math.Min(values.GetLength(0), R2 - R1 + 1), columns = Math.Min(values.GetLength(1), C2 - C1 + 1);
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < columns; c++)
                    Put(Cell(R1 + r, C1 + c, true), values.GetValue(values.GetLowerBound(0) + r, values.GetLowerBound(1) + c));
        }

        /// <summary>Text beginning with "=" is a formula, as in Excel.</summary>
        private static void Put(ICell cell, object value)
        {
            string text = value as string;
            if (value == null || value is DBNull) cell.SetBlank();
            else if (text != null && text.StartsWith("="))
            {
                try { cell.SetCellFormula(text.Substring(1)); }
                catch (FormulaParseException) { cell.SetCellValue(text); }
            }
            else if (text != null) cell.SetCellValue(text);
            else if (value is bool) cell.SetCellValue((bool)value);
            else if (value is DateTime) cell.SetCellValue((DateTime)value);
            else if (value is IConvertible) cell.SetCellValue(Convert.ToDouble(value));
            else cell.SetCellValue(value.ToString());
        }

        private static object ValueOf(ICell cell)
        {
            if (cell == null) return null;
            switch (cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType)
            {
                case CellType.Numeric: return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                case CellType.Error: return (int)cell.ErrorCellValue;
                default: return null;
            }
        }

        public object Formula
        {
            get
            {
                ICell cell = Cell(R1, C1, false);
                return cell != null && cell.CellType == CellType.Formula ? "=" + cell.CellFormula : Convert.ToString(ValueOf(cell));
            }
            set { set_Value(null, value); }
        }

        public object FormulaArray
        {
            get { return Formula; }
            set { Formula = value; }
        }

        public string ID { get; set; }
        public int ListHeaderRows { get { return 0; } }
        #endregion

        #region Formats
        public Font Font { get { return new Font(Sheet.Book, null, this); } }
        public Borders Borders { get { return new Borders(null, this); } }

        public object Style
        {
            get { return Sheet.Book.Styles.List.Find(s => s.CellStyle.Index == FirstStyle.Index) ?? Sheet.Book.Styles.List[0]; }
            set { ICellStyle style = (value as Style ?? Sheet.Book.Styles[value]).CellStyle; Each(cell => cell.CellStyle = style); }
        }

        public object Locked
        {
            get { return FirstStyle.IsLocked; }
            set { Format(CellUtil.LOCKED, Convert.ToBoolean(value)); }
        }

        public object NumberFormat
        {
            get { return FirstStyle.GetDataFormatString(); }
            set { Format(CellUtil.DATA_FORMAT, Sheet.Book.Book.CreateDataFormat().GetFormat((string)value)); }
        }

        public object WrapText
        {
            get { return FirstStyle.WrapText; }
            set { Format(CellUtil.WRAP_TEXT, Convert.ToBoolean(value)); }
        }

        /// <summary>The text rotation in degrees.</summary>
        public object Orientation
        {
            get { return (int)FirstStyle.Rotation; }
            set { Format(CellUtil.ROTATION, (short)Convert.ToInt32(value)); }
        }

        public object HorizontalAlignment
        {
            get { return HAlign[(int)FirstStyle.Alignment]; }
            set { Format(CellUtil.ALIGNMENT, (HorizontalAlignment)Array.IndexOf(HAlign, Convert.ToInt32(value))); }
        }

        public object VerticalAlignment
        {
            get { return VAlign[(int)FirstStyle.VerticalAlignment]; }
            set { Format(CellUtil.VERTICAL_ALIGNMENT, (VerticalAlignment)Array.IndexOf(VAlign, Convert.ToInt32(value))); }
        }

        /// <summary>Whole rows (when the range spans every column) or else whole columns are hidden.</summary>
        public object Hidden
        {
            get { return C1 == 1 && C2 == MaxColumn ? S.GetRow(R1 - 1) != null && S.GetRow(R1 - 1).ZeroHeight : S.IsColumnHidden(C1 - 1); }
            set
            {
                bool hidden = Convert.ToBoolean(value);
                if (C1 == 1 && C2 == MaxColumn)
                    for (int r = R1; r <= Math.Min(R2, S.LastRowNum + 1); r++) (S.GetRow(r - 1) ?? S.CreateRow(r - 1)).ZeroHeight = hidden;
                else
                    for (int c = C1; c <= C2; c++) S.SetColumnHidden(c - 1, hidden);
            }
        }

        private float RowPoints(int r)
        {
            IRow row = S.GetRow(r - 1);
            return row == null ? S.DefaultRowHeightInPoints : row.HeightInPoints;
        }

        // A character of column width is taken as 7 pixels, 5.25 points.
        private double ColumnPoints(int c)
        {
            return S.GetColumnWidth(c - 1) / 256.0 * 5.25;
        }

        public object RowHeight
        {
            get { return (double)RowPoints(R1); }
            set
            {
                float points = Convert.ToSingle(value);
                if (R2 == MaxRow) S.DefaultRowHeightInPoints = points;
                else for (int r = R1; r <= R2; r++) (S.GetRow(r - 1) ?? S.CreateRow(r - 1)).HeightInPoints = points;
            }
        }

        public object ColumnWidth
        {
            get { return S.GetColumnWidth(C1 - 1) / 256.0; }
            set
            {
                double width = Convert.ToDouble(value);
                if (C2 == MaxColumn) S.DefaultColumnWidth = (int)width;
                else for (int c = C1; c <= C2; c++) S.SetColumnWidth(c - 1, (int)(width * 256));
            }
        }

        public object Height { get { double h = 0; for (int r = R1; r <= R2; r++) h += RowPoints(r); return h; } }
        public object Width { get { double w = 0; for (int c = C1; c <= C2; c++) w += ColumnPoints(c); return w; } }
        public object Top { get { double h = 0; for (int r = 1; r < R1; r++) h += RowPoints(r); return h; } }
        public object Left { get { double w = 0; for (int c = 1; c < C1; c++) w += ColumnPoints(c); return w; } }

        /// <summary>A manual page break above the range.</summary>
        public int PageBreak
        {
            get { return R1 > 1 && S.IsRowBroken(R1 - 2) ? (int)XlPageBreak.xlPageBreakManual : (int)XlPageBreak.xlPageBreakNone; }
            set
            {
                if (R1 == 1) return;
                if (value == (int)XlPageBreak.xlPageBreakNone) S.RemoveRowBreak(R1 - 2);
                else S.SetRowBreak(R1 - 2);
            }
        }
        #endregion

        #region Actions
        public void Select()
        {
            Application.Selection = this;
        }

        public void Merge(object Across)
        {
            bool across = Across is bool && (bool)Across;
            for (int r = R1; r <= (across ? R2 : R1); r++)
            {
                CellRangeAddress region = new CellRangeAddress(r - 1, across ? r - 1 : R2 - 1, C1 - 1, C2 - 1);
                if (region.NumberOfCells > 1) S.AddMergedRegion(region);
            }
        }

        public void UnMerge()
        {
            CellRangeAddress area = new CellRangeAddress(R1 - 1, R2 - 1, C1 - 1, C2 - 1);
            for (int i = S.NumMergedRegions - 1; i >= 0; i--)
                if (S.GetMergedRegion(i).Intersects(area)) S.RemoveMergedRegion(i);
        }

        /// <summary>Inserts as many rows as the range has at its top, moving the rows below down.</summary>
        public void Insert(object Shift, object CopyOrigin)
        {
            if (R1 - 1 <= S.LastRowNum) S.ShiftRows(R1 - 1, S.LastRowNum, R2 - R1 + 1, true, false);
        }

        /// <summary>Copies to Destination (repeating the rows over a taller one), or with no destination onto the clipboard.</summary>
        public void Copy(object Destination)
        {
            if (Destination is Range) CopyTo((Range)Destination, true, true);
            else Application.Clipboard = this;
        }

        public void Cut(object Destination)
        {
            Copy(Destination);
            if (Destination is Range) Clear();
        }

        public void PasteSpecial(XlPasteType Paste, XlPasteSpecialOperation Operation, object SkipBlanks, object Transpose)
        {
            if (Application.Clipboard != null)
                Application.Clipboard.CopyTo(this, Paste != XlPasteType.xlPasteFormats, Paste != XlPasteType.xlPasteValues);
        }

        /// <summary>Formulas move with the cells, their relative references shifted by the rows moved.</summary>
        private void CopyTo(Range target, bool values, bool formats)
        {
            int rows = R2 - R1 + 1, count = Math.Max(rows, target.R2 - target.R1 + 1);
            HSSFWorkbook book = Sheet.Book.Book;
            int sheetIndex = book.GetSheetIndex(S);
            for (int i = 0; i < count; i++)
            {
                IRow from = S.GetRow(R1 - 1 + i % rows);
                if (from == null) continue;
                IRow to = target.S.GetRow(target.R1 - 1 + i) ?? target.S.CreateRow(target.R1 - 1 + i);
                if (formats && C1 == 1 && C2 == MaxColumn) to.Height = from.Height;
                for (int c = C1; c <= Math.Min(C2, (int)from.LastCellNum); c++)
                {
                    ICell source = from.GetCell(c - 1);
                    if (source == null) continue;
                    ICell cell = to.GetCell(target.C1 + c - C1 - 1) ?? to.CreateCell(target.C1 + c - C1 - 1);
                    if (formats) cell.CellStyle = source.CellStyle;
                    if (!values) continue;
                    if (source.CellType != CellType.Formula) Put(cell, ValueOf(source));
                    else
                    {
                        Ptg[] ptgs = HSSFFormulaParser.Parse(source.CellFormula, book, FormulaType.Cell, sheetIndex);
                        FormulaShifter.CreateForRowCopy(sheetIndex, S.SheetName, from.RowNum, from.RowNum, to.RowNum - from.RowNum, SpreadsheetVersion.EXCEL97).AdjustFormula(ptgs, sheetIndex);
                        cell.SetCellFormula(HSSFFormulaParser.ToFormulaString(book, ptgs));
                    }
                }
            }
        }

        public void Clear()
        {
            Each(cell => cell.Row.RemoveCell(cell));
        }

        public void ClearContents()
        {
            Each(cell => cell.SetBlank());
        }

        public void ClearFormats()
        {
            ICellStyle style = Sheet.Book.DefaultStyle;
            Each(cell => cell.CellStyle = style);
        }

        public void ClearComments()
        {
            Each(cell => cell.RemoveCellComment());
        }

        public void ClearNotes()
        {
            ClearComments();
        }

        public void ClearOutline()
        {
            S.UngroupRow(R1 - 1, Math.Min(R2 - 1, S.LastRowNum));
        }
        #endregion
    }

    /// <summary>
    /// The font of a named style or of a range. Fonts are shared, so a change never alters one: it finds
    /// or makes the font that differs only in what was changed.
    /// </summary>
    public class Font
    {
        private readonly Workbook book;
        private readonly Style style;
        private readonly Range range;

        internal Font(Workbook book, Style style, Range range)
        {
            this.book = book;
            this.style = style;
            this.range = range;
        }

        private class Spec
        {
            public bool Bold, Italic, Strikeout;
            public short Color;
            public double Size;
            public string Name;
            public FontSuperScript Offset;
            public FontUnderlineType Underline;
        }

        private IFont Current { get { return (style != null ? style.CellStyle : range.FirstStyle).GetFont(book.Book); } }

        private void Change(Action<Spec> change)
        {
            if (style != null) style.CellStyle.SetFont(Find(style.CellStyle.GetFont(book.Book), change));
            else range.Each(cell => CellUtil.SetFont(cell, Find(cell.CellStyle.GetFont(book.Book), change)));
        }

        private IFont Find(IFont f, Action<Spec> change)
        {
            Spec s = new Spec { Bold = f.IsBold, Italic = f.IsItalic, Strikeout = f.IsStrikeout, Color = f.Color, Size = f.FontHeightInPoints, Name = f.FontName, Offset = f.TypeOffset, Underline = f.Underline };
            change(s);
            IFont font = book.Book.FindFont(s.Bold, s.Color, (short)(s.Size * 20), s.Name, s.Italic, s.Strikeout, s.Offset, s.Underline);
            if (font != null) return font;
            font = book.Book.CreateFont();
            font.IsBold = s.Bold; font.IsItalic = s.Italic; font.IsStrikeout = s.Strikeout; font.Color = s.Color;
            font.FontHeight = s.Size * 20; font.FontName = s.Name; font.TypeOffset = s.Offset; font.Underline = s.Underline;
            return font;
        }

        public bool Bold { get { return Current.IsBold; } set { Change(s => s.Bold = value); } }
        public bool Italic { get { return Current.IsItalic; } set { Change(s => s.Italic = value); } }
        public bool Strikethrough { get { return Current.IsStrikeout; } set { Change(s => s.Strikeout = value); } }
        public string Name { get { return Current.FontName; } set { Change(s => s.Name = value); } }
        public double Size { get { return Current.FontHeightInPoints; } set { Change(s => s.Size = value); } }
        public int Color { get { return book.Bgr(Current.Color); } set { Change(s => s.Color = book.PaletteIndex(value)); } }
        // Excel's colour numbers 1 to 56 are the .xls palette's 8 to 63.
        public int ColorIndex { get { return Current.Color - 7; } set { Change(s => s.Color = (short)(value + 7)); } }

        public bool Subscript
        {
            get { return Current.TypeOffset == FontSuperScript.Sub; }
            set { Change(s => s.Offset = value ? FontSuperScript.Sub : FontSuperScript.None); }
        }

        public bool Superscript
        {
            get { return Current.TypeOffset == FontSuperScript.Super; }
            set { Change(s => s.Offset = value ? FontSuperScript.Super : FontSuperScript.None); }
        }

        /// <summary>As in Excel, the underline style's number; true or a style other than none underlines.</summary>
        public object Underline
        {
            get { return (int)(Current.Underline != FontUnderlineType.None ? XlUnderlineStyle.xlUnderlineStyleSingle : XlUnderlineStyle.xlUnderlineStyleNone); }
            set
            {
                bool on = value is bool ? (bool)value : Convert.ToInt32(value) != (int)XlUnderlineStyle.xlUnderlineStyleNone;
                Change(s => s.Underline = on ? FontUnderlineType.Single : FontUnderlineType.None);
            }
        }

        /// <summary>An .xls font written by NPOI has no outline flag.</summary>
        public bool OutlineFont { get { return false; } set { } }
    }

    /// <summary>The four edges of a named style or of a range.</summary>
    public class Borders
    {
        internal readonly Style Style;
        internal readonly Range Range;

        internal Borders(Style style, Range range)
        {
            Style = style;
            Range = range;
        }

        public Application Application { get { return Style != null ? Style.Book.Application : Range.Application; } }
        public XlCreator Creator { get { return XlCreator.xlCreatorCode; } }
        public object Parent { get { return (object)Style ?? Range; } }
        public int Count { get { return 4; } }
        public Border this[XlBordersIndex Index] { get { return new Border(this, Index); } }
    }

    /// <summary>
    /// One edge. Excel's line style and weight together are one of NPOI's border styles: the tables give,
    /// in NPOI's order (None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot,
    /// MediumDashDot, DashDotDot, MediumDashDotDot, SlantedDashDot), Excel's line style and weight.
    /// </summary>
    public class Border
    {
        private static readonly int[] Lines = { -4142, 1, 1, -4115, -4118, 1, -4119, 1, -4115, 4, 4, 5, 5, 13 };
        private static readonly int[] Weights = { 2, 2, -4138, 2, 2, 4, 4, 1, -4138, 2, -4138, 2, -4138, -4138 };
        // Left, top, bottom, right (XlBordersIndex 7 to 10): the lines, then their colours.
        private static readonly string[] StyleProperties = { "BorderLeft", "BorderTop", "BorderBottom", "BorderRight", "LeftBorderColor", "TopBorderColor", "BottomBorderColor", "RightBorderColor" };
        private static readonly string[] CellProperties = { CellUtil.BORDER_LEFT, CellUtil.BORDER_TOP, CellUtil.BORDER_BOTTOM, CellUtil.BORDER_RIGHT, CellUtil.LEFT_BORDER_COLOR, CellUtil.TOP_BORDER_COLOR, CellUtil.BOTTOM_BORDER_COLOR, CellUtil.RIGHT_BORDER_COLOR };

        private readonly Borders borders;
        private readonly XlBordersIndex index;

        internal Border(Borders borders, XlBordersIndex index)
        {
            this.borders = borders;
            this.index = index;
        }

        public Application Application { get { return borders.Application; } }
        public XlCreator Creator { get { return XlCreator.xlCreatorCode; } }
        public object Parent { get { return borders; } }
        private Workbook Book { get { return borders.Style != null ? borders.Style.Book : borders.Range.Sheet.Book; } }

        /// <summary>The cells along this edge of the range.</summary>
        private Range Edge
        {
            get
            {
                Range r = borders.Range;
                switch (index)
                {
                    case XlBordersIndex.xlEdgeLeft: return new Range(r.Sheet, r.R1, r.C1, r.R2, r.C1, 0);
                    case XlBordersIndex.xlEdgeTop: return new Range(r.Sheet, r.R1, r.C1, r.R1, r.C2, 0);
                    case XlBordersIndex.xlEdgeBottom: return new Range(r.Sheet, r.R2, r.C1, r.R2, r.C2, 0);
                    default: return new Range(r.Sheet, r.R1, r.C2, r.R2, r.C2, 0);
                }
            }
        }

        private int At(bool color)
        {
            return (int)index - (int)XlBordersIndex.xlEdgeLeft + (color ? 4 : 0);
        }

        private object Read(bool color)
        {
            ICellStyle style = borders.Style != null ? borders.Style.CellStyle : Edge.FirstStyle;
            return typeof(ICellStyle).GetProperty(StyleProperties[At(color)]).GetValue(style, null);
        }

        private void Write(bool color, object value)
        {
            if (borders.Style != null) typeof(ICellStyle).GetProperty(StyleProperties[At(color)]).SetValue(borders.Style.CellStyle, value, null);
            else Edge.Each(cell => CellUtil.SetCellStyleProperty(cell, CellProperties[At(color)], value));
        }

        private int Current { get { return (int)(BorderStyle)Read(false); } }

        private void Set(int line, int weight)
        {
            int i = 0;
            while (i < Lines.Length && (Lines[i] != line || Weights[i] != weight)) i++;
            if (i == Lines.Length) i = Math.Max(Array.IndexOf(Lines, line), 1);
            Write(false, (BorderStyle)i);
        }

        public object LineStyle
        {
            get { return Lines[Current]; }
            set { Set(Convert.ToInt32(value), Weights[Current]); }
        }

        /// <summary>A weight given to an edge without a line draws it continuous, as in Excel.</summary>
        public object Weight
        {
            get { return Weights[Current]; }
            set { Set(Current == 0 ? 1 : Lines[Current], Convert.ToInt32(value)); }
        }

        public object Color
        {
            get { return Book.Bgr((short)Read(true)); }
            set { Write(true, Book.PaletteIndex(Convert.ToInt32(value))); }
        }
    }
}
