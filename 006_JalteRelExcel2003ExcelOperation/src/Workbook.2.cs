/*
 * Wraps an Excel interop Workbook and, during initialization, builds its worksheet and style
 * collection wrappers over the same COM workbook. The owning WorkbookCollection sets
 * _ParentCollection. Index and Close depend on that link: Index finds this workbook by name in the
 * parent's list, and Close asks the parent to close that slot, which also removes it from the
 * list. Dispose drops the child wrappers and releases the COM workbook.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// Workbook 的摘要说明。
	/// </summary>
	public class Workbook:IDisposable
	{
		/// <summary>
		/// Excel对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Workbook _WorkbookCOM;

		/// <summary>
		/// 父集合
		/// </summary>
		internal WorkbookCollection _ParentCollection;

		/// <summary>
		/// 工作表集合
		/// </summary>
		private WorksheetCollection _Worksheets;

		/// <summary>
		/// 样式集合
		/// </summary>
		private StyleCollection _Styles;

		#region 框架方法

		/// <summary>
		/// 构造函数
		/// </summary>
		public Workbook(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			Init(ExcelObj);
		}

		/// <summary>
		/// 初始化工作簿
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			_WorkbookCOM = ExcelObj;
			// The worksheet wrappers are a snapshot of the sheets that exist at this moment.
			// Sheets added later only appear if they are added through WorksheetCollection.
			_Worksheets = new WorksheetCollection(_WorkbookCOM);
			_Styles=new StyleCollection(ExcelObj);
		}

		~Workbook()
		{
			Dispose();
		}

		#endregion
		#region 普通属性
		/// <summary>
		/// 工作簿名称，只读
		/// </summary>
		public string Name
		{
			get
			{
				return _WorkbookCOM.Name;
			}
		}

		/// <summary>
		/// 工作簿完整的文件名
		/// </summary>
		public string FileName
		{
			get
			{
				return _WorkbookCOM.FullName;
			}
		}
		/// <summary>
		/// 工作簿索引
		/// </summary>
		public int Index
		{
			get
			{
				// Linear search by name that returns the zero-based position in the parent's list,
				// or -1 when no name matches. With a null parent this throws.
				for(int i=0;i<this._ParentCollection.Count;i++)
				{
					if (this._ParentCollection[i].Name==this.Name)
					{
						return i;
					}
				}
				return -1;
			}
		}
		/// <summary>
		/// 样式集合，只读
		/// </summary>
		public StyleCollection Styles
		{
			get
			{
				return _Styles;
			}
		}
		/// <summary>
		/// 工作表集合，只读
		/// </summary>
		public WorksheetCollection Worksheets
		{
			get
			{
				return _Worksheets;
			}
		}


		#endregion
		#region 普通方法

		/// <summary>
		/// 将工作簿另存为指定的文件
		/// </summary>
		public void SaveAs(string FileName,XlSaveAsAccessMode AccessMode)
		{
			// Arguments passed as Missing take Excel's defaults. Save conflicts are resolved in
			// favour of the local session's changes.
			_WorkbookCOM.SaveAs(FileName,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,AccessMode,XlSaveConflictResolution.xlLocalSessionChanges,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing);
		}
		
		/// <summary>
		/// 关闭工作簿
		/// </summary>
		public void Close()
		{
			try
			{
				// WorkbookCollection.Close clears _ParentCollection, so calling Close a second
				// time throws here. That exception is swallowed, and the second call does nothing.
				this._ParentCollection.Close(this.Index);
			}
			catch
			{}
		}

		#endregion
		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Workbook ComObject
		{
			get
			{
				return _WorkbookCOM;
			}
			set
			{
				// Assigning a new COM workbook rebuilds the Worksheets and Styles wrappers around
				// it.
				Init(value);
			}
		}

		public void Dispose()
		{
			_ParentCollection=null;
			_Worksheets=null;
			_Styles=null;
			if(_WorkbookCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(_WorkbookCOM);
			GC.Collect();
		}
	}
}
