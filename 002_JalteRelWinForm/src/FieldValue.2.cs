/*
 * One selectable value of a field: a display text paired with an arbitrary value object. Each
 * value has its own child collection, so values can form a tree, and a back-link to the
 * FieldValueCollection holding it. The owning collection's Add and Insert set that link, and Index
 * reads it.
 */
using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// FieldValue 的摘要说明。
	/// </summary>
	public class FieldValue
	{
		private string _HeaderName="";
		/// <summary>
		/// Field.AddValue unboxes this as int when matching parent IDs, so values used in a tree
		/// must be boxed ints.
		/// </summary>
		private object _Value;
		internal FieldValueCollection _ParentCollection;
		/// <summary>
		/// Created once per value and never replaced, so SubValue always returns the same non-null
		/// collection.
		/// </summary>
		private FieldValueCollection _SubCollection = new FieldValueCollection();
		/// <summary>
		/// FieldValue 的构造函数
		/// </summary>
		public FieldValue(string HeaderName,object Value)
		{
			_HeaderName = HeaderName;
			_Value  = Value;
		}
        
		/// <summary>
		/// 返回字段标识
		/// </summary>
		public string HeaderName
		{
			get
			{
				return _HeaderName;
			}
			set
			{
				_HeaderName=value;
			}
		}
		/// <summary>
		/// 返回值。
		/// </summary>
		
		public  object Value
		{
			get
			{
				return _Value;
			}
			set
			{
				_Value= value;
			}
		}
		/// <summary>
		/// 子集。
		/// </summary>
		public FieldValueCollection SubValue
		{
			get
			{
				return _SubCollection;
			}
		}

		/// <summary>
		/// 父集合。
		/// </summary>
		public FieldValueCollection ParentCollection
		{
			get 
			{
				return _ParentCollection;
			}
		}
		/// <summary>
		/// 返回本身在父集合中的索引。
		/// </summary>
		public int Index
		{
			get
			{
				if(ParentCollection!=null)
				{
					return ParentCollection.IndexOf(this);
				}
				else
				{
					return -1;
				}
			}
		}

	}
}
