using System;
using System.Runtime.InteropServices;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// BorderCollection 的摘要说明。
	/// </summary>
	public class BorderCollection:IDisposable
	{
		/// <summary>
		/// 边框集合属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Borders _BordersCOM;

		/// <summary>
		/// 构造函数
		/// </summary>
		public BorderCollection(Microsoft.Office.Interop.Excel.Borders ExcelObj)
		{
			// Wraps a Borders collection. Each indexer read returns a fresh Border wrapper.
			Init(ExcelObj);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.Borders ExcelObj)
		{
			this._BordersCOM=ExcelObj;
		}
		~BorderCollection()
		{
			Dispose();
		}
		/// <summary>
		/// 根据指定位置，返回集合里相应的框线（左、右、下等特定边框）对象。
		/// </summary>
		/// <param name="Index">边框类型索引值，如左、右、下等特定边框。</param>
		/// <returns>特定的框线。</returns>
		public Border this[int Index]
		{
			get
			{
				// Index is cast straight to XlBordersIndex, so it must be one of that enum's
				// values and is not a position.
				return new Border(this._BordersCOM[(Microsoft.Office.Interop.Excel.XlBordersIndex)Index] as Microsoft.Office.Interop.Excel.Border);
			}
		}

		/// <summary>
		/// 返回集合里指定的框线（左、右、上、下边框）对象。
		/// </summary>
		public Border this[XlBordersIndex Index]
		{
			get
			{
				return this[(int)Index];
			}
		}

		/// <summary>
		/// 复制另一边框集合的左、上、下、右边框的粗细、颜色和线型。
		/// </summary>
		/// <param name="Borders">样式来源的边框集合。</param>
		public void ParseStyle(BorderCollection Borders)
		{
			// The line style goes last, so an edge without a line in Borders ends without one here.
			foreach(XlBordersIndex Index in new XlBordersIndex[]{XlBordersIndex.xlEdgeLeft,XlBordersIndex.xlEdgeTop,XlBordersIndex.xlEdgeBottom,XlBordersIndex.xlEdgeRight})
			{
				this[Index].Weight=Borders[Index].Weight;
				this[Index].Color=Borders[Index].Color;
				this[Index].LineStyle=Borders[Index].LineStyle;
			}
		}


		/// <summary>
		/// 应用程序的父对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Application Application
		{
			get
			{
				return _BordersCOM.Application;
			}
		}
		/// <summary>
		/// 对象的创建者
		/// </summary>
		public Microsoft.Office.Interop.Excel.XlCreator Creator
		{
			get
			{
				return _BordersCOM.Creator;
			}
		}
		/// <summary>
		/// 父对象
		/// </summary>
		public object Parent
		{
			get
			{
				return this._BordersCOM.Parent;
			}
		}

		/// <summary>
		/// 集合中包含的项目数。（只读属性）
		/// </summary>
		public int Count
		{
			get
			{
				return this._BordersCOM.Count;
			}
		}

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Borders ComObject
		{
			get
			{
				return this._BordersCOM;
			}
			set
			{
				Init(value);
			}
		}

		/// <summary>
		/// 销毁当前对象的实例。
		/// </summary>
		public void Dispose()
		{
			// The release happens even if Border wrappers taken from this collection are still in
			// use.
			if(this._BordersCOM!=null && System.Runtime.InteropServices.Marshal.IsComObject(this._BordersCOM)) System.Runtime.InteropServices.Marshal.ReleaseComObject(this._BordersCOM);
			GC.Collect();
		}
	}
}
