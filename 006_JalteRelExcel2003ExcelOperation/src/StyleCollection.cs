/*
 * Gives access to a workbook's Styles collection by index or by name, and adds and deletes styles.
 * Only the workbook reference is stored, and workbook.Styles is read again on every call, so Count
 * and lookups reflect Excel's current state. Each lookup and each Add wraps the COM style it gets
 * in a new Style object.
 */
using System;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// StyleCollection 的摘要说明。
	/// </summary>
	public class StyleCollection:IDisposable
	{
		/// <summary>
		/// 样式集合对象属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Workbook _WorkbookCOM;
		/// <summary>
		/// 构造函数
		/// </summary>
		public StyleCollection(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			// Every access goes through the workbook's Styles collection.
			Init(ExcelObj);
		}
		
		private void Init(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			this._WorkbookCOM=ExcelObj;
		}

		/// <summary>
		/// 取得某个指定的样式的属性
		/// </summary>
		public Style this [int index]   
		{   
			get   
			{   
				// The index is passed to Excel's Styles collection unchanged, with no offset
				// applied.
				return new Style(this._WorkbookCOM.Styles[index]as  Microsoft.Office.Interop.Excel.Style);
			}   
		}   

		public Style this [string name]   
		{   
			get   
			{
				return new Style(this._WorkbookCOM.Styles[name] as Microsoft.Office.Interop.Excel.Style);
			}   
		}   

		/// <summary>
		/// 创建新样式  
		/// </summary> 
		public Style  Add(string Name)
		{

			// Styles.Add creates the named style in Excel. A new wrapper is returned, and no list
			// is kept here.
			return new Style(this._WorkbookCOM.Styles.Add(Name,System.Type.Missing));

		}

		/// <summary>
		/// 删除当前样式
		/// </summary>
		public void Delete(string Name)
		{
			Microsoft.Office.Interop.Excel.Style TempStyle=(this._WorkbookCOM.Styles[Name] as Microsoft.Office.Interop.Excel.Style);
			// The `as` cast yields null when the lookup result is not a Style. In that case
			// nothing is deleted.
			if(TempStyle!=null)
				TempStyle.Delete();
		}

		/// <summary>
		/// 删除当前样式
		/// </summary>
		public void Delete(int Index)
		{
			(this._WorkbookCOM.Styles[Index] as Microsoft.Office.Interop.Excel.Style).Delete();
		}

		/// <summary>
		/// 样式集合中的样式个数
		/// </summary>
		public int Count
		{
			get
			{
				return _WorkbookCOM.Styles.Count;
			}
		}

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
				Init(value);
			}
		}
		public void Dispose()
		{
			// The reference is only dropped here. The COM workbook is released by the Workbook
			// wrapper's own Dispose.
			this._WorkbookCOM=null;
			GC.Collect();
		}
	}
}
