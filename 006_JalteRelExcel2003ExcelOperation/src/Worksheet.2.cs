/*
 * Wraps one Excel interop Worksheet and offers its name, zero-based index, deletion, moving and
 * printing. It also creates Range wrappers for all rows, columns and cells on first access.
 * Deletion goes through the owning WorksheetCollection via _ParentCollection, which keeps that
 * list in step with Excel; once the collection clears the link, Delete does nothing. Dispose drops
 * the cached ranges and the link, and releases the COM sheet.
 */
using System;
using System.Runtime.InteropServices;
namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Worksheet 的摘要说明。
	/// </summary>
	public class Worksheet:IDisposable
	{
		/// <summary>
		/// 工作表对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Worksheet _WorksheetCOM;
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

		/// <summary>
		/// 父集合
		/// </summary>
		internal WorksheetCollection _ParentCollection;
		
		/// <summary>
		/// Worksheet 构造函数
		/// </summary>
		public Worksheet(Microsoft.Office.Interop.Excel.Worksheet ExcelObj)
		{
			Init(ExcelObj);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.Worksheet ExcelObj)
		{
			// Only the reference is stored; the range wrappers are built later, when first
			// requested.
			_WorksheetCOM=ExcelObj;
		}
		/// <summary>
		/// 析构函数
		/// </summary>
		~Worksheet()
		{
			this.Dispose();
		}
		/// <summary>
		/// 工作表的名称
		/// </summary>
		public string Name
		{
			get
			{
				return _WorksheetCOM.Name;
			}
			set
			{
				// Delete looks the sheet up by the name read at call time, so a rename here stays
				// consistent with deletion.
				_WorksheetCOM.Name=value;
			}
		}

		/// <summary>
		/// 工作表的索引，只读，从 0 开始
		/// </summary>
		public int Index
		{
			get
			{
				// Excel numbers sheets from 1, so the first sheet's Index of 1 becomes 0 here. The
				// value follows Excel's current order.
				return this._WorksheetCOM.Index-1;
			}
		}

		/// <summary>
		/// 删除当前工作表
		/// </summary>
		public void Delete()
		{
			//如果参数ParentCollection为null，则表示该工作表已从工作簿工作表子集合中删除了，
			//因此不需要进行第二次删除操作。
			if (_ParentCollection!=null)
				_ParentCollection.Delete(this.Name);
		}

		#region 工作表中各种对象（行、列、单元格）的封装类
		/// <summary>
		/// 返回表示工作表中所有行的Range对象
		/// </summary>
		public Range Rows
		{
			get
			{
				// The Range is created once and then reused, so later callers receive the same
				// wrapper and its cached Rows, Columns and Cells.
				if (this._Rows==null)
				{
					this._Rows=new Range(this._WorksheetCOM.Rows);
				}		
				return this._Rows;
			}
		}
		/// <summary>
		/// 返回表示工作表中所有列的Range对象
		/// </summary>
		public Range Columns
		{
			get
			{
				if (this._Columns==null)
				{
					// Same caching as Rows: the Columns wrapper is created once for this sheet.
					this._Columns=new Range(this._WorksheetCOM.Columns);
				}		
				return this._Columns;
			}
		}
		/// <summary>
		/// 返回表示工作表中所有单元格的Range对象
		/// </summary>
		public Range Cells
		{
			get
			{
				if (this._Cells==null)
				{
					// Same caching as Rows: the Cells wrapper covers every cell on the sheet and
					// is created once.
					this._Cells=new Range(this._WorksheetCOM.Cells);
				}
				return this._Cells;
			}
		}
		#endregion
		/// <summary>
		/// 本对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Worksheet ComObject
		{
			get
			{
				return _WorksheetCOM;
			}
			set
			{
				Init(value);
			}
		}
		/// <summary>
		/// 将当前工作表移动到【指定工作表】的【前面或后面】【据参数而定】
		/// </summary>
		/// <param name="Sheet"></param>
		/// <param name="IsBefore"></param>
		public void Move(Worksheet Sheet,bool IsBefore)
		{
			// IsBefore passes the target as Move's Before argument; otherwise the target goes in
			// the After argument. Only Excel's order changes: WorksheetCollection's list keeps its
			// order, while Index reads Excel's order.
			if(IsBefore) 
				this._WorksheetCOM.Move(Sheet.ComObject,System.Type.Missing);
			else
				this._WorksheetCOM.Move(System.Type.Missing,Sheet.ComObject);
		}

		#region Worksheet的各种方法

		/// <summary>
		/// 预览
		/// </summary>
		public void PrintPreview()
		{
			// Passing true as EnableChanges lets the user change page settings from the preview.
			this._WorksheetCOM.PrintPreview(true);
		}

		/// <summary>
		/// 如果为True则显示‘打印’对话框进行打印输出，如果为False则直接进行打印输出。
		/// </summary>
		/// <param name="isShowDialog"></param>
		public void PrintOut(bool isShowDialog)
		{
			// When true, Excel's built-in Print dialog is shown with all 30 arguments left as
			// Missing. When false, PrintOut prints directly with Excel's default settings.
			if(isShowDialog==true)
				(this._WorksheetCOM.Application as Microsoft.Office.Interop.Excel._Application).Dialogs[Microsoft.Office.Interop.Excel.XlBuiltInDialog.xlDialogPrint].Show(System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
					System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
					System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
					System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing);
			else
				this._WorksheetCOM.PrintOut(System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
					System.Type.Missing,System.Type.Missing);
		}
		#endregion

		public void Dispose()
		{
			_Rows=null;
			_Columns=null;
			_Cells=null;
			// Clearing the parent link makes any later Delete call on this wrapper do nothing.
			_ParentCollection=null;
			// The COM reference is released, but the field is not cleared.
			if(_WorksheetCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(_WorksheetCOM);
			GC.Collect();
		}
	}
}
