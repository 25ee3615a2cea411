using System;
using Microsoft.Office.Interop.Excel;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Style 的摘要说明。
	/// </summary>
	public class Style:IDisposable
	{
		/// <summary>
		/// 样式对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Style _StyleCOM;

		internal StyleCollection _ParentCollection;

		private Font _Font;
		
		private BorderCollection _Borders;

		/// <summary>
		/// Wraps one workbook style; the font and border wrappers are built once from the style
		/// they belong to, and stay with it.
		/// </summary>
		public Style(Microsoft.Office.Interop.Excel.Style ExcelObj)
		{
			Init(ExcelObj);
		}

		/// <summary>
		/// Replacing the COM style through ComObject also rebuilds the Font and Borders wrappers,
		/// so they always follow the style being wrapped.
		/// </summary>
		private void Init(Microsoft.Office.Interop.Excel.Style ExcelObj)
		{
			_StyleCOM = ExcelObj;
			_Font = new Font(ExcelObj.Font);
			_Borders = new BorderCollection(ExcelObj.Borders);
		}

		/// <summary>
		/// The finalizer calls the same Dispose as user code. Disposing explicitly suppresses
		/// finalization, so the COM reference is released only once.
		/// </summary>
		~Style()
		{
			this.Dispose();
		}

		/// <summary>
		/// 边框集合
		/// </summary>
		public BorderCollection Borders
		{
			get
			{
				return _Borders;
			}
		}
		
		/// <summary>
		/// 样式名称
		/// </summary>
		public string Name
		{
			get
			{
				return _StyleCOM.Name;
			}
		}

		/// <summary>
		/// 样式索引
		/// </summary>
		public int Index
		{
			// This is a linear scan by name through the parent collection, so each call costs one
			// COM lookup per style. It returns -1 when no name matches.
			get
			{
				// _ParentCollection must be set before Index or Delete is used. A Style built
				// directly by StyleCollection leaves it null.
				for(int i=0;i<_ParentCollection.Count;i++)
				{
					if (_ParentCollection[i].Name==this.Name)
					{
						return i;
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// 删除当前样式
		/// </summary>
		public void Delete()
		{
			// Deletion goes through the parent collection by position, so it depends on Index
			// finding this style's name.
			_ParentCollection.Delete(this.Index);
		}
		#region 样式属性

		/// <summary>
		/// 当前样式使用的字体集合
		/// </summary>
		public Font Font
		{
			get
			{
				return _Font;
			}
			// This only swaps the wrapper held here. It does not change the font of the underlying
			// style.
			set
			{
				_Font=value;
			}
		}

		/// <summary>
		/// 标识文本内容是否前缩进（XlHAlign 枚举的XlHAlign 值可为 xlHAlignLeft 或xlHAlignDistributed。）
		/// </summary>
		public bool AddIndent
		{
			get
			{
				return _StyleCOM.AddIndent;
			}
			set
			{
				_StyleCOM.AddIndent=value;
			}
		}
		/// <summary>
		/// 如果样式为内部样式，则为 true 。
		/// </summary>
		public bool BuiltIn
		{
			get
			{
				return _StyleCOM.BuiltIn;
			}
		}
		/// <summary>
		/// 如果工作表被保护，公式不会显示，则为 true 。
		/// </summary>
		public bool FormulaHidden
		{
			get
			{
				return _StyleCOM.FormulaHidden;
			}
			set
			{
				_StyleCOM.FormulaHidden=value;
			}
		}
		/// <summary>
		/// 如果文本换行，则为 true 。
		/// </summary>
		public bool WrapText
		{
			get
			{
				return _StyleCOM.WrapText;
			}
			set
			{
				_StyleCOM.WrapText=value;
			}
		}

		/// <summary>
		/// 数值格式（字符串）
		///获取或设置与样式相关的数值格式，用字符串表示。NumberFormat 属性与工作表无关。
		///可使用任何有效的数值格式，例如，"mm/dd/yy"或"#,##0.00"，如果指定了无效的格式，Visual Basic 将生成错误。
		/// 对于格式代码的详细信息，可以在 Microsoft Excel 中使用“单元格格式”对话框。有关如何对应“单元格格式”对话框中的选项，可指定格式代码的信息
		/// </summary>
		public string NumberFormat
		{
			get
			{
				return _StyleCOM.NumberFormat;
			}
			set
			{
				_StyleCOM.NumberFormat=value;
			}
		}

		/// <summary>
		/// XlOrientation 值，表示单元格中文本的方向。可为下列 XlOrientation 常量之一。
		/// </summary>
		public XlOrientation Orientation
		{
			get
			{
				return _StyleCOM.Orientation;
			}
			set
			{
				_StyleCOM.Orientation=value;
			}
		}
		/// <summary>
		/// 返回或设置一个XlHAlign 值，表示对象中文本或数值的水平对齐方式
		/// </summary>
		public XlHAlign HorizontalAlignment
		{
			get
			{
				return _StyleCOM.HorizontalAlignment;
			}
			set
			{
				_StyleCOM.HorizontalAlignment=value;
			}
		}
		/// <summary>
		/// 返回或设置一个 XlVAlign 值，表示对象中文本或数值的垂直对齐方式。可为下列 XlVAlign 常量之一：xlVAlignBottom、xlVAlignCenter、xlVAlignDistributed、xlVAlignJustify 或 xlVAlignTop。 
		/// </summary>
		public XlVAlign VerticalAlignment
		{
			get
			{
				return _StyleCOM.VerticalAlignment;
			}
			set
			{
				_StyleCOM.VerticalAlignment=value;
			}
		}

		#endregion

		/// <summary>
		/// 当前对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Style ComObject
		{
			get
			{
				return _StyleCOM;
			}
			set
			{
				Init(value);
			}
		}

		/// <summary>
		/// 销毁 Style 类的当前实例。
		/// </summary>
		public void Dispose()
		{
			// References are cleared before the release, so nothing in this wrapper points at the
			// released object afterwards.
			_ParentCollection = null;
			_Font = null;
			_Borders = null;
			// ReleaseComObject drops this wrapper's hold on the COM style. Any other wrapper
			// sharing the same runtime callable wrapper loses it too.
			if(_StyleCOM!=null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(_StyleCOM);
				_StyleCOM = null;
			}
			// A full collection runs on every Dispose, which makes disposing many wrappers slow.
			GC.Collect();
			GC.SuppressFinalize(this);
		}
	}
}
