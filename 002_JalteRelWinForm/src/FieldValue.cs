/*
 * A node in a tree of selectable values: a display name, a value of any type, its own child
 * collection, and a parent link maintained by FieldValueCollection.
 */
using System;

namespace JalteRel.WinForm
{
	public class FieldValue
	{
		private string _HeaderName="";
		private object _Value=null;
		internal FieldValueCollection _ParentCollection=null;
		/// <summary>
		/// Each node owns its child list from construction; Field.AddValue appends children into
		/// it.
		/// </summary>
		private FieldValueCollection _SubCollection =new FieldValueCollection();
		public FieldValue(string HeaderName,object Value)
		{
			_HeaderName=HeaderName;
			_Value=Value;
		}
		public string HeaderName
		{
			get{return _HeaderName;}
			set{_HeaderName=value;}
		}
		public object Value
		{
			get{return _Value;}
			set{_Value=value;}
		}
		public FieldValueCollection SubValue
		{
			get{return _SubCollection;}
		}
		public FieldValueCollection ParentCollection
		{
			get{return _ParentCollection;}
		}
		/// <summary>
		/// Returns -1 when the node is in no collection.
		/// </summary>
		public int Index 
		{
			get
			{
				if(ParentCollection!=null)
					return ParentCollection.IndexOf(this);
				else
					return -1;
			}
		}
	}

}
