/*
 * An ordered list of Field objects that keeps each field's parent link in step: Add and Insert
 * point it at this collection, Remove clears it, and IndexOf backs Field.Index.
 */
using System.Collections;

namespace JalteRel.WinForm
{
	/// <summary>
	/// FieldCollection 的摘要说明。
	/// </summary>
	public class FieldCollection : CollectionBase 
	{
		public Field this[int index]
		{
			get 
			{
				return (Field) (this.List[index]);
			
			}
			set 
			{
				this.List[index] = value;
			}
		}
	
		protected override void OnInsert(int index, object value)
		{
			// An exact type check, so Field subclasses are rejected too; this hook runs for
			// inserts made through the IList interface, while the typed Add and Insert write
			// InnerList directly and bypass it.
			if (value.GetType()!=typeof(Field))
			{
				throw new System.Exception("本集合不支持该类型项目！");
			}
			base.OnInsert(index, value);
		}
		public void Insert(int index, Field value)
		{
			value._ParentCollection = this;
			this.InnerList.Insert(index,value);
		}
		public void Remove(Field value)
		{
			value._ParentCollection = null;
			InnerList.Remove(value);
		}
		public int IndexOf(Field value)
		{
			return InnerList.IndexOf(value);
		}
		public int Add(Field value)
		{
			value._ParentCollection = this;
			return InnerList.Add(value);
		}

	
	}
}
