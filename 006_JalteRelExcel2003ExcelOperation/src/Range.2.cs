using System;
using Microsoft.Office.Interop.Excel;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Range 的摘要说明。
	/// </summary>
	public class Range:IDisposable
	{
		/// <summary>
		/// 范围对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Range _RangeCOM;

		/// <summary>
		/// 行集合
		/// </summary>
		private Range _Rows;
		/// <summary>
		/// 列集合
		/// </summary>
		private Range _Columns;
		/// <summary>
		/// 单元格
		/// </summary>
		private Range _Cells;

		private BorderCollection _Borders;

		#region 框架方法
		/// <summary>
		/// 构造函数
		/// </summary>
		public Range(Microsoft.Office.Interop.Excel.Range ExcelObj)
		{
			// Wraps a COM range. All index parameters in this class start at 0 and are shifted to
			// the application's 1-based positions.
			Init(ExcelObj);
		}

		/// <summary>
		/// 初始化Range
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.Range ExcelObj)
		{
			_RangeCOM=ExcelObj;
			// A Borders wrapper is built immediately for every Range, including each single cell
			// obtained through the indexer.
			this._Borders=new BorderCollection(ExcelObj.Borders);
		}
		/// <summary>
		/// 析构函数
		/// </summary>
		~Range()
		{
			this.Dispose();
		}
		#endregion

		#region Range的各种属性
		/// <summary>
		/// 根据行索引和列索引得到一个单元格
		/// </summary>
		public Range this[int RowIndex,int ColumnIndex]
		{
			get
			{
				// Zero-based on the way in: [0,0] is the top-left cell of this range, which is COM
				// Cells[1,1].
				return new Range(this._RangeCOM.Cells[RowIndex+1,ColumnIndex+1] as Microsoft.Office.Interop.Excel.Range);
			}
		}
		/// <summary>
		/// 根据给定的两个单元格位置索引得到一个范围
		/// </summary>
		/// <param name="RowIndex1"></param>
		/// <param name="ColumnIndex1"></param>
		/// <param name="RowIndex2"></param>
		/// <param name="ColumnIndex2"></param>
		/// <returns></returns>
		public Range this[int RowIndex1,int ColumnIndex1,int RowIndex2,int ColumnIndex2]
		{
			get
			{
				// Both corners are zero-based and taken relative to this range. Example: [0,0,1,2]
				// covers the first two rows and first three columns.
				return this[this[RowIndex1,ColumnIndex1],this[RowIndex2,ColumnIndex2]];
			}
		}

		/// <summary>
		/// 根据给定的两个单元格（左上角的和右下角的）得到一个范围
		/// </summary>
		/// <param name="Cell1"></param>
		/// <param name="Cell2"></param>
		/// <returns></returns>
		public Range this[Range Cell1,Range Cell2]
		{
			get
			{
				// Both cells must come from the same worksheet. The result spans the rectangle
				// between them in either order.
				return new Range(this._RangeCOM.get_Range(Cell1._RangeCOM,Cell2._RangeCOM));
			}
		}

		/// <summary>
		/// Font 对象，表示某个字体的特性（字体名称、字号、颜色、背景等）。
		/// </summary>
		public Font Font
		{
			get
			{
				// A new font wrapper is returned on each read, so keep one to set several
				// properties.
				return new Font(this._RangeCOM.Font);
			}
		}

		/// <summary>
		/// 高度, 单位为 points。
		/// </summary>
		public int Height
		{
			get
			{
				// Points are rounded to an int, which loses fractions such as 12.75.
				return Convert.ToInt32(this._RangeCOM.Height);
			}
		}

		/// <summary>
		/// 距离顶部的高度, 单位为 points。
		/// </summary>
		public int Top
		{
			get
			{
				return Convert.ToInt32(this._RangeCOM.Top);
			}
		}


		/// <summary>
		/// 距离左边的距离。
		/// </summary>
		public int Left
		{
			get
			{
				return Convert.ToInt32(this._RangeCOM.Left);
			}
		}

		/// <summary>
		/// 宽度。
		/// </summary>
		public int Width
		{
			get
			{
				return Convert.ToInt32(this._RangeCOM.Width);
			}
		}

		/// <summary>
		/// 公式。
		/// </summary>
		public string Formula
		{
			get
			{
				return Convert.ToString(this._RangeCOM.Formula);
			}
			set
			{
				this._RangeCOM.Formula=Convert.ToString(value);
			}
		}
		/// <summary>
		/// 一个声明为必须作为数组进行输入的公式。获取 / 设置 Variant  (可读写)
		/// </summary>
		public string FormulaArray
		{
			get
			{
				return Convert.ToString(this._RangeCOM.FormulaArray);
			}
			set
			{
				this._RangeCOM.FormulaArray=Convert.ToString(value);
			}
		}
		/// <summary>
		/// 隐藏或显示行或列。获取 / 设置 Variant  (可读写)
		/// </summary>
		public bool Hidden
		{
			get
			{
				return Convert.ToBoolean(this._RangeCOM.Hidden);
			}
			set
			{
				this._RangeCOM.Hidden=value;
			}
		}
		/// <summary>
		/// 对象的标识符。获取 / 设置 String  (可读写)
		/// </summary>
		public string ID
		{
			get
			{
				return this._RangeCOM.ID;
			}
			set
			{
				this._RangeCOM.ID=value;
			}
		}
		/// <summary>
		/// 列表中列标题的行数。只读   Long。
		/// </summary>
		public int ListHeaderRows
		{
			get
			{
				return this._RangeCOM.ListHeaderRows;
			}
		}
		/// <summary>
		/// 如果对象被锁定，则为 TRUE。保护工作表时，已锁定的单元格不能进行更改。获取 / 设置 Variant  (可读写)
		/// </summary>
		public bool Locked
		{
			get
			{
				return Convert.ToBoolean(this._RangeCOM.Locked);
			}
			set
			{
				this._RangeCOM.Locked=Convert.ToBoolean(value);
			}
		}
		/// <summary>
		/// 返回包含指定单元格的合并区域（为合并单元格对象）。
		/// 如果指定的单元格不在合并区域内，此属性将返回单元格区域（即合并单元格对象）本身。
		/// 此属性为只读属性。
		/// </summary>
		public Range MergeArea
		{
			get
			{
				return new Range(this._RangeCOM.MergeArea);
			}
		}
		/// <summary>
		/// 用于获取或设置一个 Object 值，该值表示单元格的数字格式。这个属性与工作表无关
		/// </summary>
		public string NumberFormat
		{
			get
			{
				return Convert.ToString(this._RangeCOM.NumberFormat);
			}
			set
			{
				this._RangeCOM.NumberFormat=Convert.ToString(value);
			}
		}
		/// <summary>
		/// 设置或返回是否分页。对于范围，可为下列XlPageBreak常量之一。 
		/// xlPageBreakNone	没有分页符。
		/// xlPageBreakManual	人工设置分页符。
		/// xlPageBreakAutomatic	自动设置分页符。
		/// </summary>
		public XlPageBreak PageBreak
		{
			get
			{
				return (XlPageBreak)this._RangeCOM.PageBreak;
			}
			set
			{
				this._RangeCOM.PageBreak=(int)value;
			}
		}

		/// <summary>
		/// 如果文本换行，则为 true，否则为 false。
		/// </summary>
		public bool WrapText
		{
			get
			{
				return Convert.ToBoolean(this._RangeCOM.WrapText);
			}
			set
			{
				this._RangeCOM.WrapText=Convert.ToBoolean(value);
			}
		}

		/// <summary>
		/// 返回一个XlOrientation 值，表示单元格中文本的方向。可为下列xlOrientation 常量之一。
		/// </summary>
		public XlOrientation Orientation
		{
			get
			{
				// The getter only casts. A range with mixed orientations gives a variant that may
				// not cast.
				return (XlOrientation)(this._RangeCOM.Orientation);
			}
		}
		/// <summary>
		/// 返回一个 XlHAlign 值，表示对象中文本或数值的水平对齐方式。
		/// </summary>
		public XlHAlign HorizontalAlignment
		{
			get
			{
				return (XlHAlign)(this._RangeCOM.HorizontalAlignment);
			}
		}
		/// <summary>
		///返回一个 XlVAlign 值，表示对象中文本或数值的垂直对齐方式。可为下列 XlVAlign 常量之一：
		///xlVAlignBottom、xlVAlignCenter、xlVAlignDistributed、xlVAlignJustify 或 xlVAlignTop。 
		/// </summary>
		public XlVAlign VerticalAlignment
		{
			get
			{
				return (XlVAlign)(this._RangeCOM.VerticalAlignment);
			}
		}
		/// <summary>
		/// 表示指定Range对象的边框。（获取框线集合）。
		/// 此属性为只读，设置边框属性时docuemnts中没有提供相应的能使属性只读的描述，其实的属性的
		/// 设置都是对此属性获得的单个边框对象进行设置的。
		/// </summary>
		public BorderCollection Borders
		{
			get
			{
				return this._Borders;
			}
		}
		/// <summary>
		/// 表示指定Range对象的指定的行的的范围
		/// </summary>
		public Range Rows
		{
			get
			{
				// Rows, Columns and Cells are created once on first access and cached, so later
				// reads return the same wrapper.
				if (_Rows==null)
				{
					_Rows=new Range(this._RangeCOM.Rows);
				}
				return _Rows;
			}
		}
		/// <summary>
		/// 返回单元格对象的某个行索引。
		/// </summary>
		public int Row
		{
			get
			{
				// Row and Column return the application's 1-based numbers, unlike the zero-based
				// indexers above.
				return this._RangeCOM.Row;
			}
		}
		/// <summary>
		/// 指定的行的高度
		/// </summary>
		public int RowHeight
		{
			get
			{
				return Convert.ToInt32(this._RangeCOM.RowHeight);
			}
			set
			{
				// Row height and column width are truncated to whole numbers when written.
				this._RangeCOM.RowHeight=Convert.ToInt32(value);
			}
		}
		/// <summary>
		/// 返回表示指定单元格所在行的Range对象
		/// </summary>
		public Range EntireRow
		{
			get
			{
				return new Range(this._RangeCOM.EntireRow);
			}
		}
		/// <summary>
		/// 表示指定Range对象的列的范围
		/// </summary>
		public Range Columns
		{
			get
			{
				if (_Columns==null)
				{
					_Columns=new Range(this._RangeCOM.Columns);
				}
				return _Columns;
				
			}
		}
		/// <summary>
		/// 返回单元格的列号（只读
		/// </summary>
		public int Column
		{
			get
			{
				return this._RangeCOM.Column;
			}
		}
		/// <summary>
		/// 指定Range对象的列的宽度
		/// </summary>
		public int ColumnWidth
		{
			get
			{
				return Convert.ToInt32(this._RangeCOM.ColumnWidth);
			}
			set
			{
				this._RangeCOM.ColumnWidth=Convert.ToInt32(value);
			}
		}
		/// <summary>
		/// 返回表示包含Range区域的整个列的Range对象
		/// </summary>
		public Range EntireColumn
		{
			get
			{
				return new Range(this._RangeCOM.EntireColumn);
			}
		}

		/// <summary>
		/// 返回表示指定 Range 中所含单元格的 Range 对象
		/// </summary>
		public Range Cells
		{
			get
			{
				if (this._Cells==null)
				{
					this._Cells=new Range(this._RangeCOM.Cells);
				}
				return this._Cells;
			}
		}
		/// <summary>
		/// 返回Range对象中的对象数量
		/// </summary>
		public int Count
		{
			get
			{
				return this._RangeCOM.Count;
			}
		}
		/// <summary>
		/// 设置或返回范围对象的值。通常为一个数值型或字符串型的数据
		/// </summary>
		public object Value
		{
			get
			{
				// A multi-cell range returns a 2-D object array, and empty cells come back as
				// null.
				return this._RangeCOM.get_Value(System.Type.Missing);
			}
			set
			{
				this._RangeCOM.set_Value(System.Type.Missing,value);
			}
		}

		/// <summary>
		/// 返回或设置一个Style值，表示样式
		/// </summary>
		public Style Style
		{
			get
			{
				// Reading creates a new Style with no parent collection, so Index and Delete on it
				// fail.
				return new Style(this._RangeCOM.Style as Microsoft.Office.Interop.Excel.Style);
			}
			set
			{
				this._RangeCOM.Style=value.ComObject;
			}
		}
		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Range ComObject
		{
			get
			{
				return _RangeCOM;
			}
			set
			{
				Init(value);
			}
		}
	
		#endregion

		#region Range的各种方法
		/// <summary>
		/// Same BGR packing as Font.ARGBToRGB.
		/// </summary>
		private int ARGBToRGB(System.Drawing.Color Color)
		{
			int R,G,B,RGBValue;

			int ARGBValue=Color.ToArgb();
			B=ARGBValue&0xff;
			G=(ARGBValue>>8)&0xff;
			R=(ARGBValue>>16)&0xff;
			RGBValue=(B<<16 | G << 8| R) ;

			return RGBValue;
		}

		/// <summary>
		/// 剪切
		/// </summary>
		public void Cut()
		{
			this._RangeCOM.Cut(System.Type.Missing);
		}
		/// <summary>
		/// 剪切到指定范围
		/// </summary>
		/// <param name="Range"></param>
		public void Cut(Range Range)
		{
			this._RangeCOM.Cut(Range._RangeCOM);
		}

		/// <summary>
		/// 调整指定区域大小
		/// </summary>
		/// <param name="RowSize"></param>
		/// <param name="ColumnSize"></param>
		/// <returns></returns>
		public Range Resize(int RowSize,int ColumnSize)
		{
			// Sizes are counts of rows and columns, starting from this range's top-left cell.
			return new Range(_RangeCOM.get_Resize(RowSize,ColumnSize));
		}

		/// <summary>
		/// 合并单元格
		/// </summary>
		/// <param name="Across"></param>
		public void Merge(bool Across)
		{
			this._RangeCOM.Merge(Across);
		}
		/// <summary>
		/// 拆分合并的单元格
		/// </summary>
		public void UnMerge()
		{
			this._RangeCOM.UnMerge();
		}
		/// <summary>
		/// 选中指定区域
		/// </summary>
		public void Select()
		{
			this._RangeCOM.Select();
		}

		/// <summary>
		/// 特殊粘贴
		/// </summary>
		/// <param name="Paste"></param>
		/// <param name="Operation"></param>
		/// <param name="SkipBlanks"></param>
		/// <param name="Transpose"></param>
		public void PasteSpecial(XlPasteType Paste,XlPasteSpecialOperation Operation,bool SkipBlanks,bool Transpose)
		{
			// Pastes what was last copied or cut, so it depends on a prior Copy or Cut.
			this._RangeCOM.PasteSpecial(Paste,Operation,(System.Boolean)SkipBlanks,(System.Boolean)Transpose);
		}
		
		/// <summary>
		/// 清除范围中的各种属性
		/// </summary>
		public void Clear()
		{
			this._RangeCOM.Clear();
		}

		/// <summary>
		/// 清除范围中的所有批注
		/// </summary>
		public void ClearComments()
		{
			this._RangeCOM.ClearComments();
		}

		/// <summary>
		/// 清除范围中的所有内容
		/// </summary>
		public void ClearContents()
		{
			this._RangeCOM.ClearContents();
		}

		/// <summary>
		/// 清除范围中的所有格式设置
		/// </summary>
		public void ClearFormats()
		{
			this._RangeCOM.ClearFormats();
		}
		
		/// <summary>
		/// 清除范围中的所有批注
		/// </summary>
		public void ClearNotes()
		{
			this._RangeCOM.ClearNotes();
		}

		/// <summary>
		/// 清除范围的分级显示
		/// </summary>
		public void ClearOutline()
		{
			this._RangeCOM.ClearOutline();
		}


		/// <summary>
		/// 复制当前范围
		/// </summary>
		public void Copy()
		{
			this._RangeCOM.Copy(System.Type.Missing);
		}
		/// <summary>
		/// 复制当前范围到指定范围
		/// </summary>
		/// <param name="Cells"></param>
		public void Copy(Range Cells)
		{
			this._RangeCOM.Copy(Cells.ComObject);
		}
		#endregion

		public void Dispose()
		{
			this._Rows=null;
			this._Columns=null;
			this._Cells=null;
			this._Borders=null;

			// The cached Rows, Columns, Cells and Borders wrappers are dropped but not released,
			// and their finalizers release them.
			if(this._RangeCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(this._RangeCOM);
			this._RangeCOM=null;
			GC.Collect();
		}
	}
}
