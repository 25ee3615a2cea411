/*
 * A typed list of Parameter objects that updates each parameter's parent link on Add, Insert and
 * Remove, so Parameter.Index can find its position.
 */
using System;

namespace JalteRel.WinForm
{
	public class ParameterCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// This indexer reads and writes InnerList directly, so assignment bypasses
		/// CollectionBase's validation hooks and does not set the new item's parent link.
		/// </summary>
		public Parameter this[int index]
		{
			get{ return (Parameter) InnerList[index];}
			set{InnerList[index] = value;}
		}
		/// <summary>
		/// Only inserts through the base IList path reach this exact-type check; Add and Insert
		/// below write InnerList directly.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			
			if(value.GetType() != typeof(Parameter))
				throw new Exception("本集合不支持该类型项目！");
			base.OnInsert (index, value);
		}
	
	
		public void Insert(int index,Parameter value)
		{
			value.parentCollection=this;
			InnerList.Insert(index, value);
		}
		public void Remove(Parameter value)
		{
			value.parentCollection=null;
			InnerList.Remove(value);
		}
		public int IndexOf(Parameter value)
		{
			return InnerList.IndexOf(value);
		}
		public int Add(Parameter value)
		{
			value.parentCollection=this;
			return InnerList.Add(value);
		}
		
	}

}
