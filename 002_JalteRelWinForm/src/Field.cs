/*
 * Field holds a column's display and behaviour settings: header, field name, alias, data type,
 * visibility flags, sort order, drop-down sizing and a tree of selectable values. FieldCollection
 * keeps each field's parent link, which Index uses. InitTreeValue builds the Values tree from id
 * and parent-id rows by recursive search.
 */
using System;

namespace JalteRel.WinForm
{
	public enum DataType
	{
		String,
		Number,
		Date,
		DateTime,
		Chars = String,
		Boolean = Number,
		整数 = Number,
		VarChar = String,
		文本 = String,
		日期 = Date,
		Str = String,
		Int = Number,
		Decimal = Number,
		StringType = String,
	}

	public enum SearchStyle
	{
		DropDown,
		DropDownList,
		Tree,
		Other,
		Equal = DropDownList,
		Combo = DropDownList,
	}

	public class Field
	{
		/// <summary>
		/// Set by FieldCollection.Add and Insert and cleared by Remove; Index reads it.
		/// </summary>
		internal FieldCollection _ParentCollection=null;
		private string _HeaderName="";
		private string _FieldName="";
		private string _AliasName="";
		private DataType _FieldType;
		private bool _WhereVisible=false;
		private bool _GroupVisible=false;

		private SearchStyle _ValueStyle=SearchStyle.DropDown; 
		private int _ItemHeight=12;
		private int _MaxItems=14;
		/// <summary>
		/// Has no initializer, so it starts at 0.
		/// </summary>
		private int _DropDownWidth;

		private int _OrderNumber=0;
		private string _FunctionName="";

		private bool _IsGroup=false;
		private bool _IsSelect=true;
		private bool _IsMustSelect=false;
		private string _OrderName="";

		/// <summary>
		/// Created once per field and exposed without a setter, so callers fill this same
		/// collection.
		/// </summary>
		private FieldValueCollection _Values = new FieldValueCollection();
		public Field(string HeaderName,string FieldName,DataType FieldType)
		{
			_HeaderName = HeaderName;
			_FieldName = FieldName;
			_FieldType = FieldType;
		}
		public Field(string HeaderName,string FieldName,string AliasName,DataType FieldType)
		{
			_HeaderName = HeaderName;
			_FieldName = FieldName;
			_AliasName = AliasName;
			_FieldType = FieldType;
		}

		public Field(string HeaderName,string FieldName,string AliasName,DataType FieldType,bool WhereVisible,bool GroupVisible)
		{
			_HeaderName = HeaderName;
			_FieldName = FieldName;
			_AliasName = AliasName;

			_FieldType = FieldType;
			_WhereVisible=WhereVisible;
			_GroupVisible=GroupVisible;
		}
		public string HeaderName
		{
			get{return _HeaderName;}
			set{_HeaderName=value;}
		}
		public string FieldName
		{
			get{return _FieldName;}
			set{_FieldName=value;}
		}
		public string AliasName
		{
			get{return _AliasName;}
			set{_AliasName=value;}
		}
		public DataType FieldType
		{
			get{return _FieldType;}
			set{_FieldType=value;}
		}

		public bool WhereVisible
		{
			get{return _WhereVisible;}
			set{_WhereVisible=value;}
		}
		public bool GroupVisible
		{
			get{return _GroupVisible;}
			set{_GroupVisible=value;}
		}

		public SearchStyle ValueStyle
		{
			get{return _ValueStyle;}
			set{_ValueStyle=value;}
		}
		public int ItemHeight
		{
			get{return _ItemHeight;}
			set{_ItemHeight=value;}
		}

		public int MaxDropDownItems
		{
			get{return _MaxItems;}
			set{_MaxItems=value;}
		}
		public int DropDownWidth
		{
			get{return _DropDownWidth;}
			set{_DropDownWidth=value;}
		}
		public string FunctionName
		{
			get{return _FunctionName;}
			set{_FunctionName=value;}
		}


		public bool IsSelect
		{
			get{return _IsSelect;}
			// A must-select field cannot be unselected: setting false throws while IsMustSelect is
			// true, so clear IsMustSelect first. Setting IsMustSelect to true does not force
			// IsSelect to true.
			set
			{
				if(IsMustSelect&&value ==false)
					throw(new Exception("此列为必选项，更改无效！"));
				else
					_IsSelect=value;
			}
		}
		public bool IsMustSelect
		{
			get{return _IsMustSelect;}
			set{_IsMustSelect=value;}
		}
		public bool IsGroup
		{
			get{return _IsGroup;}
			set{_IsGroup=value;}
		}
		public string OrderName
		{
			get{return _OrderName;}
			set
			{
				_OrderName=value;
				// Only the empty string resets OrderNumber to 0; a null name is not equal to "",
				// so it leaves OrderNumber unchanged.
				if(value=="")
					OrderNumber =0;
			}
		}
		public int OrderNumber
		{
			get{return _OrderNumber;}
			set{_OrderNumber=value;}
		}

		public FieldValueCollection Values
		{
			get{return _Values;}
		}
		public FieldCollection ParentCollection
		{
			get{return _ParentCollection;}
		}
		/// <summary>
		/// Returns -1 when the field is in no collection.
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
		/// <summary>
		/// List and combo boxes call ToString to display items, so a field shows its header there.
		/// </summary>
		public override string ToString()
		{
			return HeaderName;
		}
		/// <summary>
		/// With ParentID 0, fv becomes a root node. Otherwise the tree is searched depth-first for
		/// a node whose Value, cast to int, equals ParentID. A direct match stops that level. If
		/// nothing matches, fv is not added anywhere. Example: rows (1, parent 0), (2, parent 1),
		/// (3, parent 2). Row 1 goes to the root. Row 2 matches node 1. For row 3, node 1 does not
		/// match but has children, so the search recurses and finds node 2.
		/// </summary>
		private void AddValue(FieldValueCollection ParentCollection,int ParentID,FieldValue fv)
		{
			if(ParentID==0)
			{
				ParentCollection.Add(fv);
			}
			else
			{
				foreach(FieldValue subfv in ParentCollection)
				{
					// Every node's Value must be a boxed int, or this cast throws.
					if((int)subfv.Value==ParentID)
					{
						subfv.SubValue.Add(fv);
						break;
					}
					else if(subfv.SubValue.Count>0)
						AddValue(subfv.SubValue,ParentID,fv);
				}
			}


		}
		/// <summary>
		/// Rows must list parents before their children, or a child finds no parent and is not
		/// added. Columns F_ID and F_ParentID must hold int and F_Name must hold string; a DBNull
		/// or other type makes a cast throw. New nodes are appended to the existing Values. A null
		/// or empty table does nothing.
		/// </summary>
		public void InitTreeValue(System.Data.DataTable dt)
		{
			if(dt!=null&&dt.Rows.Count>0)
			{
				foreach(System.Data.DataRow dr in dt.Rows)
				{
					AddValue(this.Values,(int)dr["F_ParentID"],new FieldValue((string)dr["F_Name"],(int)dr["F_ID"]));
				}
			}
		}
	}
}
