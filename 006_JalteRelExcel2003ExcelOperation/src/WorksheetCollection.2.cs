/*
 * Keeps a zero-based list of Worksheet wrappers that mirrors the workbook's Worksheets collection,
 * so lookups return the same wrapper object each time. Init wraps each existing sheet. Add creates
 * sheets in Excel and inserts them at the matching list slot, and Delete removes sheets from both
 * while refusing to remove the last one. Each wrapper added here gets _ParentCollection pointing
 * back to this collection, so it can delete itself by name.
 */
using System;
using System.Collections;

namespace JalteRel.Excel2003.ExcelOperation
{
	/// <summary>
	/// WorksheetCollection 的摘要说明。
	/// </summary>
	public class WorksheetCollection:IDisposable
	{
		/// <summary>
		/// 工作表集合属性
		/// </summary>
		private Microsoft.Office.Interop.Excel.Sheets _WorksheetsCOM;

		/// <summary>
		/// 工作表的子集合
		/// </summary>
		private ArrayList _ArrayList;

		/// <summary>
		/// 工作表集合类的构造函数
		/// </summary>
		/// <param name="ExcelObj"></param>
		public WorksheetCollection(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			Init(ExcelObj);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="ExcelObj"></param>
		private void Init(Microsoft.Office.Interop.Excel.Workbook ExcelObj)
		{
			_WorksheetsCOM=ExcelObj.Worksheets;
			// A new list is built, so assigning ComObject replaces the earlier wrappers.
			_ArrayList=new ArrayList();
			Worksheet Temp=null;
			for(int i=0;i<_WorksheetsCOM.Count;i++)
			{
				// Excel's Worksheets collection starts at 1: list slot 0 wraps _WorksheetsCOM[1].
				Temp=new Worksheet(_WorksheetsCOM[i+1] as Microsoft.Office.Interop.Excel.Worksheet);
				Temp._ParentCollection=this;
				_ArrayList.Add(Temp);
			}
		}
		~WorksheetCollection()
		{
			Dispose();
		}
		/// <summary>
		/// 获取某指定位置的工作表
		/// </summary>
		public Worksheet this[int index]
		{
			get
			{
				return _ArrayList[index] as Worksheet;
			}
			set
			{
				_ArrayList[index]=value;
			}
		}

		/// <summary>
		/// 获取某指定名称的工作表
		/// </summary>
		public Worksheet this[string Name]
		{
			get
			{
				// Returns the first sheet whose name matches and throws when none does.
				for(int i=0;i<_ArrayList.Count;i++)
				{
					if ((_ArrayList[i] as Worksheet).Name==Name)
					{
						return this[i];
					}
				}
				throw new Exception("指定名称的工作表不存在。");
			}
			set
			{
				for(int i=0;i<_ArrayList.Count;i++)
				{
					if ((_ArrayList[i] as Worksheet).Name==Name)
					{
						this[i]=value;
						return;
					}
				}
				throw new Exception("指定名称的工作表不存在。");
			}
		}

		/// <summary>
		/// 默认在集合尾部添加一个新的工作表
		/// </summary>
		/// <returns></returns>
		public Worksheet Add()
		{
			// Index equals Count, so the loop below takes the else branch and appends one sheet
			// after the last one.
			return Add(_ArrayList.Count,false,1);
		}


		/// <summary>
		/// 根据参数，在某指定位置插入一个新的工作表
		/// </summary>
		/// <param name="Index">插入位置的索引</param>
		/// <param name="IsBefore">是在该位置的前面还是后面插入工作表，true为前面，false为后面</param>
		/// <returns></returns>
		public Worksheet Add(int Index,bool IsBefore)
		{
			return Add(Index,IsBefore,1);
		}

		/// <summary>
		/// 根据参数，插入若干个新的工作表
		/// </summary>
		/// <param name="Index">插入位置的索引</param>
		/// <param name="IsBefore">是在该位置的前面还是后面插入工作表，true为前面，false为后面</param>
		/// <param name="Count">插入个数</param>
		/// <returns></returns>
		public Worksheet Add(int Index,bool IsBefore,int Count)
		{
			Worksheet Temp=null;
			// Each pass targets Index+i, so new sheets keep their order. With [A,B,C], Index=1,
			// IsBefore=false and Count=2, the list becomes [A,B,N1,C] and then [A,B,N1,N2,C]. With
			// IsBefore=true it becomes [A,N1,B,C] and then [A,N1,N2,B,C].
			for(int i=0;i<Count;i++)
			{
				if (Index+i<_ArrayList.Count)		//如果工作表集合有第i+Index个工作表，则
				{
					if(IsBefore)
					{
						Temp=new Worksheet(_WorksheetsCOM.Add(this[Index+i].ComObject,System.Type.Missing,1,System.Type.Missing) as Microsoft.Office.Interop.Excel.Worksheet);
						_ArrayList.Insert(Index+i,Temp);
					}
					else
					{
						Temp=new Worksheet(_WorksheetsCOM.Add(System.Type.Missing,this[Index+i].ComObject,1,System.Type.Missing) as Microsoft.Office.Interop.Excel.Worksheet);
						_ArrayList.Insert(Index+i+1,Temp);
					}				
				}
				else		//如果工作表集合没有第i+Index个工作表，则
				{
					// When the target slot is past the end, the new sheet is placed after the
					// current last sheet in both Excel and the list.
					Temp=new Worksheet(_WorksheetsCOM.Add(System.Type.Missing,this[_ArrayList.Count-1].ComObject,1,System.Type.Missing) as Microsoft.Office.Interop.Excel.Worksheet);
					_ArrayList.Add(Temp);
				}
				Temp._ParentCollection=this;
			}
			// Returns the last sheet created, or null when Count is zero or negative.
			return Temp;

		}
		/// <summary>
		/// 根据名称指定要删除的工作表
		/// </summary>
		/// <param name="Name">工作表名称</param>
		public void Delete(string Name)
		{
			// Only the first sheet with a matching name is deleted.
			for(int i=0;i<_ArrayList.Count;i++)
			{
				if ((_ArrayList[i] as Worksheet).Name==Name)
				{
					this.Delete(i);
					return;
				}
			}
		}

		/// <summary>
		/// 根据索引指定要删除的工作表
		/// </summary>
		/// <param name="Index">工作表索引</param>
		public void Delete(int Index)
		{
			//这里不删除最后一个工作表，主要是为了避免Excel在删除最后一个工作表后弹出警告，
			//影响操作的连续性
			if (_ArrayList.Count>1)
			{
				(_ArrayList[Index] as Worksheet)._ParentCollection=null;
				(_ArrayList[Index] as Worksheet).ComObject.Delete();
				// The slot is removed after Excel deletes the sheet, so later sheets shift down
				// one place, matching Excel's renumbering.
				_ArrayList.RemoveAt(Index);
			}
		}

		/// <summary>
		/// 删除集合中的所有工作表
		/// </summary>
		public void DeleteAll()
		{
			//由于工作表的个数至少必须有一个，因此在集合最头部的位置添加一个新的工作表，
			//然后再把后面的所有工作表都删除，这样集合中所有的工作表都删除了。
			this.Add(0,true);

			// Delete refuses to remove the last remaining sheet, so the loop leaves only the sheet
			// inserted at slot 0. For example, [A,B] becomes [N,A,B], slots 2 and 1 are deleted,
			// and the call at slot 0 is skipped, leaving [N].
			for(int i=_ArrayList.Count-1;i>=0;i--)
			{
				this.Delete(i);
			}
		}

		/// <summary>
		/// 获取当前集合中的工作表个数
		/// </summary>
		public int Count
		{
			get
			{
				return _ArrayList.Count;
			}
		}

		/// <summary>
		/// 该对象的COM对象
		/// </summary>
		public Microsoft.Office.Interop.Excel.Sheets ComObject
		{
			get
			{
				return _WorksheetsCOM;
			}
			set
			{
				// The list is rebuilt from the Sheets object's parent. If that parent is not a
				// Workbook, the cast yields null and Init throws.
				Init(value.Parent as Microsoft.Office.Interop.Excel.Workbook);
			}
		}

		public void Dispose()
		{
			_ArrayList=null;
			if(_WorksheetsCOM!=null) System.Runtime.InteropServices.Marshal.ReleaseComObject(_WorksheetsCOM);
			GC.Collect();
		}
	}
}
