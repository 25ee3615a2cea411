/*
 * An ordered list of FieldValue objects that sets each value's parent link on Add and Insert and
 * clears it on Remove. A value's own SubValue is another instance of this type, which is how the
 * tree of values is nested.
 */
using System;
using System.Collections;

namespace JalteRel.WinForm
{
	/// <summary>
	/// FieldValueCollection 的摘要说明。
	/// </summary>
	public class FieldValueCollection : CollectionBase 
	{
		public FieldValue this[int index]
		{
			get 
			{
				return (FieldValue) (this.List[index]);
			
			}
			set 
			{
				this.List[index] = value;
			}
		}
	
		protected override void OnInsert(int index, object value)
		{
			// The exact type check only applies to inserts made through the IList interface; the
			// typed Add and Insert bypass it by writing InnerList.
			if (value.GetType()!=typeof(FieldValue))
			{
				throw new Exception("本集合不支持该类型项目！");
			}
			base.OnInsert(index, value);
		}
		public void Insert(int index, FieldValue value)
		{
			value._ParentCollection = this;
			this.InnerList.Insert(index,value);
		}
		public void Remove(FieldValue value)
		{
			value._ParentCollection = null;
			InnerList.Remove(value);
		}
		public int IndexOf(FieldValue value)
		{
			return InnerList.IndexOf(value);
		}
		public int Add(FieldValue value)
		{
			value._ParentCollection = this;
			return InnerList.Add(value);
		}
	
	}
}
