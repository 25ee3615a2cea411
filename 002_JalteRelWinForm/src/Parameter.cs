/*
 * A named value with display text and a DataType. The value is always kept as a string, whatever
 * Type says. ParameterCollection sets parentCollection when a parameter is added or inserted, and
 * Index relies on it.
 */
using System;

namespace JalteRel.WinForm
{
	public class Parameter
	{
		private string name;
		private string text;
		private DataType type;
		private string value=null;

		internal ParameterCollection parentCollection;

		/// <summary>
		/// Chains to the full constructor with empty name and text, a null value and
		/// DataType.String.
		/// </summary>
		public Parameter():this("","",null,DataType.String)
		{
		}
		public Parameter(string name,string text,string value,DataType type)
		{
			this.name=name;
			this.text=text;
			this.type=type;
			this.Value=value;
		}

		public string Name
		{
			get{return name;}
			set{name=value;}
		}
		public string Text
		{
			get{return text;}
			set{text=value;}
		}
		public DataType Type
		{
			get{return type;}
			set{type=value;}
		}
		public string Value
		{
			get{return this.value;}
			set{this.value=value;}
		}

		public ParameterCollection ParentCollection
		{
			get{return parentCollection;}
			
		}
		/// <summary>
		/// Returns -1 when the parameter is in no collection.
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
