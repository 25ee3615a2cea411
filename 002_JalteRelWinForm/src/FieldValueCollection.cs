/*
 * A typed list of FieldValue nodes that updates each node's parent link on Add, Insert and Remove,
 * so FieldValue.Index can find the node's position.
 */
using System;

namespace JalteRel.WinForm
{
	public class FieldValueCollection : System.Collections.CollectionBase
	{
		public FieldValue this[int index]
		{
			get{ return (FieldValue) List[index];}
			set{List[index] = value;}
		}
		/// <summary>
		/// Only inserts through the base IList path reach this exact-type check; the typed methods
		/// below bypass it.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			
			if(value.GetType() != typeof(FieldValue))
				throw new Exception("本集合不支持该类型项目！");
			base.OnInsert (index, value);
		}
	
	
		public void Insert(int index,FieldValue value)
		{
			value._ParentCollection=this;
			InnerList.Insert(index, value);
		}
		public void Remove(FieldValue value)
		{
			value._ParentCollection=null;
			InnerList.Remove(value);
		}
		public int IndexOf(FieldValue value)
		{
			return InnerList.IndexOf(value);
		}
		/// <summary>
		/// Returns the position reported by InnerList.Add, which is the new Count minus one.
		/// </summary>
		public int Add(FieldValue value)
		{
			value._ParentCollection=this;
			return InnerList.Add(value);
		}
		
	}

}
