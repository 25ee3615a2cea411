// Stand-in for Excel's COM interop assembly: workbooks, worksheets and named styles, kept in NPOI's
// HSSF model (see Application.cs). Printing goes to a folder when the settings name one (PrintOut); pictures
// pasted from the clipboard do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        internal readonly HSSFWorkbook Book;
        internal readonly List<Worksheet> SheetList = new List<Worksheet>();
        private readonly Workbooks parent;
        private readonly Styles styles;
        private string fullName;

        internal Workbook(Workbooks parent, HSSFWorkbook book, string fullName)
        {
            this.parent = parent;
            Book = book;
            this.fullName = fullName;
            for (int i = 0; i < book.NumberOfSheets; i++) SheetList.Add(new Worksheet(this, book.GetSheetAt(i)));
            styles = new Styles(this);
        }

        public Application Application { get { return parent.Application; } }
        public string Name { get { return Path.GetFileName(fullName); } }
        public string FullName { get { return fullName; } }
        public Sheets Worksheets { get { return new Sheets(this); } }
        public Styles Styles { get { return styles; } }

        /// <summary>The format new cells have (cell format 15 of an .xls file).</summary>
        internal ICellStyle DefaultStyle { get { return Book.GetCellStyleAt(Math.Min(15, Book.NumCellStyles - 1)); } }

        /// <summary>Always writes an .xls file, replacing one that is there.</summary>
        public void SaveAs(object Filename, params object[] Options)
        {
            using (FileStream fs = new FileStream((string)Filename, FileMode.Create)) Book.Write(fs);
            fullName = Path.GetFullPath((string)Filename);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges) SaveAs(Filename as string ?? fullName);
            parent.List.Remove(this);
        }

        /// <summary>Puts a sheet at a 0-based position, in the list and in the file.</summary>
        internal void Insert(Worksheet sheet, int position)
        {
            SheetList.Insert(position, sheet);
            Book.SetSheetOrder(sheet.Name, position);
        }

        /// <summary>Excel's colour number (0xBBGGRR) of a palette colour.</summary>
        internal int Bgr(short index)
        {
            NPOI.HSSF.Util.HSSFColor color = Book.GetCustomPalette().GetColor(index);
            if (color == null) return 0;
            byte[] rgb = color.RGB;
            return rgb[0] | rgb[1] << 8 | rgb[2] << 16;
        }

        /// <summary>The palette colour nearest to Excel's colour number (0xBBGGRR).</summary>
        internal short PaletteIndex(int bgr)
        {
            return Book.GetCustomPalette().FindSimilarColor((byte)bgr, (byte)(bgr >> 8), (byte)(bgr >> 16)).Indexed;
        }
    }

    /// <summary>The sheets of a workbook, numbered from 1.</summary>
    public class Sheets
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        public int Count { get { return book.SheetList.Count; } }
        public object Parent { get { return book; } }
        public object this[object Index] { get { return book.SheetList[Convert.ToInt32(Index) - 1]; } }

        /// <summary>Adds Count new sheets before Before or after After (before the first sheet when neither is given).</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet sheet = null;
            int count = Count is int ? (int)Count : 1;
            for (int i = 0; i < count; i++)
            {
                string name;
                int n = book.SheetList.Count;
                do name = "Sheet" + (++n); while (book.Book.GetSheetIndex(name) >= 0);
                sheet = new Worksheet(book, book.Book.CreateSheet(name));
                int position = After is Worksheet ? ((Worksheet)After).Index : Before is Worksheet ? ((Worksheet)Before).Index - 1 : 0;
                book.Insert(sheet, position);
            }
            return sheet;
        }
    }

    public interface _Worksheet
    {
        Application Application { get; }
        Range get_Range(object Cell1, object Cell2);
        object Pictures(object Index);
        void PrintOut(params object[] Options);
    }

    public class Worksheet : _Worksheet
    {
        internal Workbook Book;
        internal ISheet Sheet;

        internal Worksheet(Workbook book, ISheet sheet)
        {
            Book = book;
            Sheet = sheet;
        }

        public Application Application { get { return Book.Application; } }
        public int Index { get { return Book.SheetList.IndexOf(this) + 1; } }

        public string Name
        {
            get { return Sheet.SheetName; }
            set { Book.Book.SetSheetName(Index - 1, value); }
        }

        public Range Cells { get { return new Range(this, 1, 1, Range.MaxRow, Range.MaxColumn, 0); } }
        public Range Rows { get { return new Range(this, 1, 1, Range.MaxRow, Range.MaxColumn, 1); } }
        public Range Columns { get { return new Range(this, 1, 1, Range.MaxRow, Range.MaxColumn, 2); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            return Cells.get_Range(Cell1, Cell2);
        }

        /// <summary>Excel keeps at least one sheet in a workbook.</summary>
        public void Delete()
        {
            if (Book.SheetList.Count == 1) throw new InvalidOperationException("A workbook must contain at least one sheet.");
            Book.Book.RemoveSheetAt(Index - 1);
            Book.SheetList.Remove(this);
        }

        /// <summary>
        /// Moves the sheet before Before or after After, also into another workbook (as a copy there, with
        /// its formats); a workbook whose last sheet leaves is closed, as Excel does.
        /// </summary>
        public void Move(object Before, object After)
        {
            Worksheet target = (Worksheet)(Before is Worksheet ? Before : After);
            Workbook from = Book;
            string name = Name;
            Book.SheetList.Remove(this);
            if (target.Book != from)
            {
                for (int i = 2; target.Book.Book.GetSheetIndex(name) >= 0; i++) name = Name + " (" + i + ")";
                ((HSSFSheet)Sheet).CopyTo(target.Book.Book, name, true, true);
                from.Book.RemoveSheetAt(from.Book.GetSheetIndex(Sheet));
                Book = target.Book;
                Sheet = Book.Book.GetSheet(name);
            }
            Book.Insert(this, Before is Worksheet ? target.Index - 1 : target.Index);
            if (from.SheetList.Count == 0) from.Close(false, Type.Missing, Type.Missing);
        }

        public object Pictures(object Index)
        {
            return new Pictures(this);
        }

        public void PrintPreview(object EnableChanges)
        {
        }

        /// <summary>
        /// The printer: with the program's appSetting ExcelPrintFolder (a print-to-file port) each printout is
        /// written there as an .xls of its workbook, &lt;workbook&gt;-&lt;n&gt;.xls; without it nothing is printed.
        /// </summary>
        public void PrintOut(params object[] Options)
        {
            string folder = System.Configuration.ConfigurationManager.AppSettings["ExcelPrintFolder"];
            if (string.IsNullOrEmpty(folder)) return;
            Directory.CreateDirectory(folder);
            string name = Path.GetFileNameWithoutExtension(Book.Name);
            int n = 1;
            while (File.Exists(Path.Combine(folder, name + "-" + n + ".xls"))) n++;
            using (FileStream fs = new FileStream(Path.Combine(folder, name + "-" + n + ".xls"), FileMode.CreateNew)) Book.Book.Write(fs);
        }
    }

    /// <summary>Pictures of a sheet; the clipboard holds no picture here, so a paste places nothing in the file.</summary>
    public class Pictures
    {
        private readonly Worksheet sheet;

        internal Pictures(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public Picture Paste(object Link)
        {
            return new Picture(sheet);
        }
    }

    public class Picture
    {
        private readonly Worksheet sheet;

        internal Picture(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public void Select(object Replace)
        {
            sheet.Application.Selection = this;
        }
    }

    /// <summary>
    /// Named styles, numbered from 1; "Normal" is the format of new cells. Each style is one cell format
    /// of the file that the cells given the style share; the names live only while the workbook is open.
    /// </summary>
    public class Styles
    {
        internal readonly List<Style> List = new List<Style>();
        private readonly Workbook book;

        internal Styles(Workbook book)
        {
            this.book = book;
            List.Add(new Style(book, "Normal", book.DefaultStyle, true));
        }

        public int Count { get { return List.Count; } }

        public Style this[object Index]
        {
            get { return Index is string ? List.Find(s => s.Name == (string)Index) : List[Convert.ToInt32(Index) - 1]; }
        }

        public Style Add(string Name, object BasedOn)
        {
            if (this[Name] != null) throw new ArgumentException("A style named " + Name + " exists.");
            Style style = new Style(book, Name, book.Book.CreateCellStyle(), false);
            List.Add(style);
            return style;
        }
    }

    public class Style
    {
        internal readonly Workbook Book;
        internal readonly ICellStyle CellStyle;

        internal Style(Workbook book, string name, ICellStyle cellStyle, bool builtIn)
        {
            Book = book;
            Name = name;
            CellStyle = cellStyle;
            BuiltIn = builtIn;
        }

        public string Name { get; private set; }
        public bool BuiltIn { get; private set; }
        public Font Font { get { return new Font(Book, this, null); } }
        public Borders Borders { get { return new Borders(this, null); } }

        public bool AddIndent
        {
            get { return CellStyle.Indention > 0; }
            set { CellStyle.Indention = (short)(value ? 1 : 0); }
        }

        public bool FormulaHidden
        {
            get { return CellStyle.IsHidden; }
            set { CellStyle.IsHidden = value; }
        }

        public object WrapText
        {
            get { return CellStyle.WrapText; }
            set { CellStyle.WrapText = Convert.ToBoolean(value); }
        }

        public string NumberFormat
        {
            get { return CellStyle.GetDataFormatString(); }
            set { CellStyle.DataFormat = Book.Book.CreateDataFormat().GetFormat(value); }
        }

        /// <summary>The text rotation in degrees.</summary>
        public XlOrientation Orientation
        {
            get { return (XlOrientation)CellStyle.Rotation; }
            set { CellStyle.Rotation = (short)value; }
        }

        public XlHAlign HorizontalAlignment
        {
            get { return (XlHAlign)Range.HAlign[(int)CellStyle.Alignment]; }
            set { CellStyle.Alignment = (HorizontalAlignment)Array.IndexOf(Range.HAlign, (int)value); }
        }

        public XlVAlign VerticalAlignment
        {
            get { return (XlVAlign)Range.VAlign[(int)CellStyle.VerticalAlignment]; }
            set { CellStyle.VerticalAlignment = (VerticalAlignment)Array.IndexOf(Range.VAlign, (int)value); }
        }

        public void Delete()
        {
            Book.Styles.List.Remove(this);
        }
    }
}
