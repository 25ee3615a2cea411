/*
 * A typed list of Field objects that updates each field's parent link on Add, Insert and Remove,
 * so Field.Index can look the field up.
 */
using System;

namespace JalteRel.WinForm
{
	public class FieldCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Assigning through the indexer does not set the new field's parent link.
		/// </summary>
		public Field this[int index]
		{
			get{ return (Field) List[index];}
			set{List[index] = value;}
		}
		/// <summary>
		/// This hook runs only for inserts made through the base IList path. It rejects any item
		/// whose exact type isn't Field, including subclasses. The typed Add and Insert write
		/// InnerList directly, so this hook does not run for them.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			
			if(value.GetType() != typeof(Field))
				throw new Exception("本集合不支持该类型项目！");
			base.OnInsert (index, value);
		}
	
	
		public void Insert(int index,Field value)
		{
			value._ParentCollection=this;
			InnerList.Insert(index, value);
		}
		public void Remove(Field value)
		{
			// The link is cleared even if value was not in the list.
			value._ParentCollection=null;
			InnerList.Remove(value);
		}
		public int IndexOf(Field value)
		{
			return InnerList.IndexOf(value);
		}
		public int Add(Field value)
		{
			value._ParentCollection=this;
			return InnerList.Add(value);
		}
		
	}

}
