/*
 * Keeps a managed list of Workbook wrappers that mirrors Excel's Workbooks collection. Init wraps
 * each workbook already open, and Add, Open and Close keep the list and Excel in step. List
 * positions are zero-based while Excel's collection is one-based. Every wrapper added through Init
 * or the internal Add points its _ParentCollection back here, so it can find and close itself.
 */
using System;
using System.Collections;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// WorkbookCollection 的摘要说明。
	/// </summary>
	public class WorkbookCollection:IDisposable
	{
		/// <summary>
		/// 工作簿集合属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Workbooks _WorkbooksCOM;

		/// <summary>
		/// 自定义的工作簿子集合
		/// </summary>
		private ArrayList _ArrayList;

		#region 公共方法

		/// <summary>
		/// 构造函数
		/// </summary>
		public WorkbookCollection(Microsoft.Office.Interop.Excel.Application ExcelObj)
		{
			Init(ExcelObj);
		}


		/// <summary>
		/// 初始化当前集合对象
		/// </summary>
		private void Init(Microsoft.Office.Interop.Excel.Application ExcelObj)
		{
			_WorkbooksCOM=ExcelObj.Workbooks;
			// A fresh list is created, so assigning ComObject discards the wrappers gathered
			// earlier.
			_ArrayList=new ArrayList();

			//向集合添加现有的工作簿对象
			Workbook Temp=null;
			for(int i=0;i<_WorkbooksCOM.Count;i++)
			{
				// Excel's collection starts at 1: list slot 0 holds Workbooks[1], and slot 2 holds
				// Workbooks[3].
				Temp=new Workbook(_WorkbooksCOM[i+1]);
				Temp._ParentCollection=this;
				_ArrayList.Add(Temp);
			}
		}
		~WorkbookCollection()
		{
			Dispose();
		}

		/// <summary>
		/// 在集合中添加新的工作簿对象
		/// </summary>
		/// <param name="WorkbookObj"></param>
		internal void Add(Workbook WorkbookObj)
		{
			// The parent link is set before the workbook goes into the list, so Workbook.Index and
			// Workbook.Close can find it.
			WorkbookObj._ParentCollection=this;
			_ArrayList.Add(WorkbookObj);
		}

		/// <summary>
		/// 根据索引，返回某指定的工作簿对象
		/// </summary>
		public Workbook this[int index]
		{
			get
			{
				return _ArrayList[index]as Workbook;
			}
			set
			{
				_ArrayList[index]=value;
			}
		}
		
		/// <summary>
		/// 新建一个工作簿并添加至集合底部，默认应用程序Excel将自动生成Book1.xls等文件名
		/// </summary>
		/// <returns>一个工作簿对象</returns>
		public Workbook Add()
		{
			// Passing Missing as the template makes Excel create a default blank workbook.
			Workbook Temp=new Workbook(_WorkbooksCOM.Add(System.Type.Missing));
			this.Add(Temp);
			return Temp;
		}
		/// <summary>
		/// 工作簿子集合的数量
		/// </summary>
		public int Count
		{
			get
			{
				// This counts the wrapped list, not Excel, so workbooks opened outside this
				// collection after construction are not included.
				return _ArrayList.Count;
			}
		}
		/// <summary>
		/// 打开某指定位置的文件为工作簿或模板
		/// </summary>
		/// <param name="FileName"></param>
		/// <param name="IsTemplate"></param>
		/// <returns></returns>
		public Workbook Open(string FileName,bool IsTemplate)
		{
			Workbook Temp=null;
			if(IsTemplate)
			{
				// With a template, Workbooks.Add creates a new workbook based on the file rather
				// than opening the file itself.
				Temp=new Workbook(_WorkbooksCOM.Add(FileName));
			}
			else
			{
				Temp=new Workbook(_WorkbooksCOM.Open(FileName,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,
					System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing,System.Type.Missing));
			}
			this.Add(Temp);
			return Temp;

		}
		/// <summary>
		/// 关闭打开的所有文件
		/// </summary>
		public void CloseAll()
		{
			try
			{
				// The loop runs backwards so that RemoveAt does not shift slots still to be
				// visited. With three workbooks it closes slots 2, 1 and 0.
				for(int i=_ArrayList.Count-1;i>=0;i--)
				{
					Close(i);
				}
			}
			catch{}
		}

		/// <summary>
		/// 关闭集合中的某指定工作簿对象
		/// </summary>
		/// <param name="Index"></param>
		public void Close(int Index)
		{
			(_ArrayList[Index] as Workbook)._ParentCollection=null;
			(_ArrayList[Index] as Workbook).ComObject.Close(false,System.Type.Missing,System.Type.Missing);		//第一个参数表示是否保存，为False，表示不保存。
			// Removing the entry shifts later workbooks down one slot, which changes the results
			// of their Index properties.
			_ArrayList.RemoveAt(Index);
		}

		/// <summary>
		/// 关闭集合中的某指定工作簿对象
		/// </summary>
		/// <param name="Name"></param>
		public void Close(string Name)
		{
			// Only the first workbook with a matching name is closed.
			for(int i=0;i<_ArrayList.Count;i++)
			{
				if ((_ArrayList[i] as Workbook).Name==Name)
				{
					this.Close(i);
					return;
				}
			}
		}
		#endregion

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Workbooks ComObject
		{
			get
			{
				return _WorkbooksCOM;
			}
			set
			{
				// The collection is rebuilt from the given object's Application, so the Workbooks
				// list is read again from that application.
				Init(value.Application as Microsoft.Office.Interop.Excel.Application);
			}
		}

		public void Dispose()
		{
			_ArrayList=null;
			if(_WorkbooksCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(_WorkbooksCOM);
			GC.Collect();
		}
	}
}
