using System;
using System.Collections;

namespace JalteRel.WinForm
{
	/// <summary>
	/// ParameterCollection 的摘要说明。
	/// </summary>
	public class ParameterCollection: CollectionBase 
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		public ParameterCollection() {}

		/// <summary>
		/// 索引器
		/// </summary>
		public Parameter this[int index]
		{
			get 
			{				 
				 // The indexer uses InnerList, so assignments bypass OnInsert and OnSet and
				 // neither type-check nor set the parent collection.
				 return (Parameter) (this.InnerList[index]);			
			}
			set 
			{
				this.InnerList[index] = value;
			}
		}

		/// <summary>
		/// CollectionBase 的方法
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			// Only exact Parameter instances pass; Add and Insert here use InnerList and so never
			// reach this check.
			if (value.GetType()!=typeof(Parameter))
			{
				throw new System.Exception("本集合不支持该类型项目！");
			}
			base.OnInsert(index, value);
		}
		
		/// <summary>
		/// Collection 的插入方法
		/// </summary>
		public void Insert(int index, Parameter value)
		{
			// Parent is set before insertion so Index works as soon as the parameter is in the
			// list.
			value.parentCollection=this;
			this.InnerList.Insert(index,value);
		}

		/// <summary>
		/// Collection 的 Remove 方法
		/// </summary>
		public void Remove(Parameter value)
		{
			// The parent is cleared even if the parameter was not in this collection.
			value.parentCollection = null;
			InnerList.Remove(value);
		}
		
		/// <summary>
		///  Collection 的索引方法
		/// </summary>
		public int IndexOf(Parameter value)
		{
			return InnerList.IndexOf(value);
		}
		
		/// <summary>
		/// Collection 的 Add 方法
		/// </summary>
		public int Add(Parameter value)
		{
			// Add returns the new item's position in the list.
			value.parentCollection = this;
			return InnerList.Add(value);
		}
	}
}
