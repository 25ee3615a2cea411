using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing.Design;

namespace JalteRel.WinForm
{
	/// <summary>
	/// ItemCollection列表。
	/// </summary>
	[Editor(typeof(ComboBoxItemCollectionPropertyEditor), typeof(UITypeEditor))]
	[Serializable]
	public class ComboBoxItemCollection : ISerializable
	{
		/// <summary>
		/// 移除项时通知的事件处理。
		/// </summary>
		/// <param name="RemoveIndex"></param>
		internal delegate void RemoveItemEvent(int RemoveIndex);
		internal event RemoveItemEvent RemoveItem;

		internal delegate void AddItemEvent(int id, string code, string name);
		internal event AddItemEvent AddItem;

		internal delegate void InsertItemEvent(int index, int id, string code, string name);
		internal event InsertItemEvent InsertItem;

		/// <summary>
		/// One row per item with columns id, code and name; row order is the display order.
		/// </summary>
		DataTable ListData;
		/// <summary>
		/// Longest code and name lengths seen; they grow on add and insert and reset only on Clear,
		/// so removing items never shrinks them.
		/// </summary>
		int codelength=0, namelength=0;
		public ComboBoxItemCollection()
			: base()
		{
			ListData=new DataTable();
			ListData.Columns.Add("id",typeof(int));
			ListData.Columns.Add("code",typeof(string));
			ListData.Columns.Add("name",typeof(string));
			
			ListData.AcceptChanges();
		}
		
		public void Dispose()
		{
			ListData.Dispose();
		}

		/// <summary>
		/// 复制一份内容相同的实例
		/// </summary>
		/// <returns></returns>
		public ComboBoxItemCollection Copy()
		{
			ComboBoxItemCollection result=new ComboBoxItemCollection();
			// The copy gets its own copy of the DataTable and the length maxima, and the copy's
			// events are not linked to any control.
			result.ListData.Dispose();
			result.ListData=this.ListData.Copy();
			result.codelength=this.codelength;
			result.namelength=this.namelength;
			return result;
		}

		/// <summary>
		/// 添加ItemType类型的值。
		/// </summary>
		/// <param name="id">项的ID。</param>
		/// <param name="code">项的编码。</param>
		/// <param name="name">项的名称。</param>
		/// <returns>添加的位置。</returns>
		public int Add(int id, string code, string name)
		{
			DataRow newrow=ListData.NewRow();
			newrow["id"]=id;
			newrow["code"]=code;
			newrow["name"]=name;
			ListData.Rows.Add(newrow);
			if (code.Length>codelength)
				codelength=code.Length;
			if (name.Length>namelength)
				namelength=name.Length;
			if (AddItem!=null)
				AddItem(id,code,name);
			// The new item is always appended, so its index is the last row.
			return ListData.Rows.Count-1;
		}

		/// <summary>
		/// 编码中存在的最大长度。
		/// </summary>
		public int GetMaxCodeLength
		{
			get
			{
				return codelength;
			}
		}



		/// <summary>
		/// 名称中存在的最大长度。
		/// </summary>
		public int GetMaxNameLength
		{
			get
			{
				return namelength;
			}
		}

		/// <summary>
		/// 添加ItemType类型的值。
		/// </summary>
		/// <param name="item">添加的项。</param>
		/// <returns>添加的位置。</returns>
		public int Add(ItemStruct item)
		{
			return Add(item.id,item.code,item.name);
		}


		/// <summary>
		/// 从集合中移除所有对象。
		/// </summary>
		public void Clear()
		{
			ListData.Rows.Clear();
			// Clear raises RemoveItem with -1 so the control empties its list in one step.
			codelength=0;namelength=0;
			if (RemoveItem!=null)
				RemoveItem(-1);
		}

		/// <summary>
		/// 集合中的项的数量。
		/// </summary>
		public int Count
		{
			get
			{
				return ListData.Rows.Count;
			}
		}

		/// <summary>
		/// 获取或设置指定索引处的ItemType值。
		/// </summary>
		public ItemStruct this[int index]
		{
			get
			{
				if (index >= 0 && index < ListData.Rows.Count)
					return new ItemStruct((int)ListData.Rows[index]["id"],(string)ListData.Rows[index]["code"],(string)ListData.Rows[index]["name"]);
				else
					throw new Exception("无效的索引值！");
			}
			// Replacing an item updates the table only: no event is raised, the list text is
			// unchanged and the length maxima are not updated.
			set
			{
				if (index >= 0 && index < ListData.Rows.Count)
				{
					ListData.Rows[index]["id"] = value.id;
					ListData.Rows[index]["code"] = value.code;
					ListData.Rows[index]["name"] = value.name;
				}
				else
					throw new Exception("无效的索引值！");
			}
		}

		/// <summary>
		/// 返回指定的对象在集合中的索引。
		/// </summary>
		/// <param name="id">项的ID。</param>
		/// <param name="code">项的编码。</param>
		/// <param name="name">项的名称。</param>
		/// <returns>如果找到了，则为ItemType在集合中的索引，否则为-1。</returns>
		public int IndexOf(int id, string code, string name)
		{
			for (int i = 0; i < ListData.Rows.Count; i++)
			{
				if ((int)ListData.Rows[i]["id"] == id && (string)ListData.Rows[i]["code"] == code && (string)ListData.Rows[i]["name"] == name)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// 返回指定的对象在集合中的索引。
		/// </summary>
		/// <param name="item">要查找物的对象。</param>
		/// <returns>如果找到了，则为ItemType在集合中的索引，否则为-1。</returns>
		public int IndexOf(ItemStruct item)
		{
			return IndexOf(item.id, item.code, item.name);
		}

		/// <summary>
		/// 从指定的索引处开始将ItemType项插入集合值之中。
		/// </summary>
		/// <param name="index">插入的索引处。</param>
		/// <param name="id">项的ID。</param>
		/// <param name="code">项的编码。</param>
		/// <param name="name">项的名称。</param>
		public void InsertAt(int index, int id, string code, string name)
		{
			if (index < 0)
				throw new Exception("无效的索引值！");
			// An index past the end appends through Add, which raises AddItem rather than
			// InsertItem; an index equal to Count inserts at the end.
			if (index > ListData.Rows.Count)
			{
				Add(id, code, name);
				return;
			}
			else
			{
				DataRow newrow = ListData.NewRow();
				newrow["id"] = id;
				newrow["code"] = code;
				newrow["name"] = name;
				ListData.Rows.InsertAt(newrow, index);
			}
			if (code.Length > codelength)
				codelength = code.Length;
			if (name.Length > namelength)
				namelength = name.Length;
			if (InsertItem != null)
				InsertItem(index, id, code, name);
		}

		/// <summary>
		/// 从指定的索引处开始将ItemType项插入集合值之中。
		/// </summary>
		/// <param name="index">插入的索引处。</param>
		/// <param name="item">要插入的项。</param>
		public void InsertAt(int index, ItemStruct item)
		{
			InsertAt(index, item.id, item.code, item.name);
		}

		/// <summary>
		/// 从集合中移除具有引用值的ItemType项。
		/// </summary>
		/// <param name="id">项的ID。</param>
		/// <param name="code">项的编码。</param>
		/// <param name="name">项的名称。</param>
		public void Remove(int id, string code, string name)
		{
			// Walks backwards so removing rows does not skip the next candidate; every duplicate
			// is removed, and RemoveItem is raised for each removed index.
			for (int i = ListData.Rows.Count - 1; i >= 0; i--)
			{
				if ((int)ListData.Rows[i]["id"] == id && (string)ListData.Rows[i]["code"] == code && (string)ListData.Rows[i]["name"] == name)
				{
					ListData.Rows.RemoveAt(i);
					if (RemoveItem != null)
						RemoveItem(i);
				}
			}
		}

		/// <summary>
		/// 从集合中移除具有引用值的ItemType项。
		/// </summary>
		/// <param name="item"></param>
		public void Remove(ItemStruct item)
		{
			Remove(item.id, item.code, item.name);
		}

		/// <summary>
		/// 移除ItemCollection集合中的指定的下标项。
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			// An out-of-range index throws, and the control is notified only after the row is
			// gone.
			if (index >= 0 && index < ListData.Rows.Count)
			{
				ListData.Rows.RemoveAt(index);
				if (RemoveItem != null)
					RemoveItem(index);
			}
			else
				throw new Exception("无效的索引值！");
		}

		/// <summary>
		/// 以字符串形式返回表示当前的Object。
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "ComboItemCollection";
		}

		/// <summary>
		/// Only the table is saved; the length maxima restart at zero after deserialization until
		/// items are added.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("DataTable", ListData);
		}
		protected ComboBoxItemCollection(SerializationInfo info, StreamingContext context)
		{
			ListData = (DataTable)info.GetValue("DataTable", typeof(DataTable));

		}

		/// <summary>
		/// 添加一组ItemStruct类型的值。
		/// </summary>
		/// <param name="items">添加的项。</param>
		public void AddRange(object[] items)
		{
			foreach (ItemStruct item in items)
				Add(item);
		}
	}
}
