/*
 * Describes one column: its display header, field name, alias and data type. It also holds
 * settings for selection, grouping, aggregate function, sort order and how the column's candidate
 * values are entered and shown in a drop-down. Candidate values live in a FieldValueCollection
 * that can form a tree, which InitTreeValue builds from a DataTable through the recursive
 * AddValue. A Field learns its owner when a FieldCollection adds or inserts it, and that link is
 * what lets Index report its position.
 */
using System;
using System.Data;

namespace JalteRel.WinForm
{
	#region 列类型
	/// <summary>
	/// 字段类型。
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// String and Number take their values from TextType (0 and 1), so either enum can be cast
		/// to the other for these two members; Date and DateTime follow implicitly as 2 and 3.
		/// </summary>
		String=(int)TextType.String,
		Number=(int)TextType.Number,
		Date,
		DateTime
	}
	#endregion


	/// <summary>
	/// Field 的摘要说明。
	/// </summary>
	public class Field
	{
		private string _HeaderName="";
		private string _FieldName="";
		private string _AliasName="";
		private DataType _FieldType;

		/// <summary>
		/// The drop-down defaults to 12-pixel items and at most 14 rows; DropDownWidth starts at 0.
		/// </summary>
		private int _ItemHeight=12;
		private int _MaxItems=14;
		private int _DropDownWidth;

		/// <summary>
		/// Creating an enum with new yields its zero member, here DropDown.
		/// </summary>
		private SearchStyle _ValueStyle=new SearchStyle();

        /// <summary>
        /// Columns start selected and not must-select.
        /// </summary>
        private bool _IsSelect=true;
		private bool _IsMustSelect=false;
		private string _FunctionName="";
		private bool _WhereVisible=false;
		private bool _GroupVisible=false;
		private bool _IsGroup=false;
		private string _OrderName="";
		private int _OrderNumber=0;

		/// <summary>
		/// Created once and exposed only through a getter, so Values is never null and never
		/// replaced.
		/// </summary>
		private FieldValueCollection _Values=new FieldValueCollection();
		/// <summary>
		/// Set by FieldCollection.Add and Insert and cleared by its Remove; Index depends on it.
		/// </summary>
		internal FieldCollection _ParentCollection;

		/// <summary>
		/// Field 的构造函数
		/// </summary>
		public Field(string HeaderName,string FieldName,DataType FieldType)
		{
			_HeaderName=HeaderName;
			_FieldName=FieldName;
			_FieldType=FieldType;
		}
		public Field(string HeaderName,string FieldName,string AliasName,DataType FieldType)
		{
			_HeaderName=HeaderName;
			_FieldName=FieldName;
			_AliasName=AliasName;
			_FieldType=FieldType;
		}
		public Field(string HeaderName,string FieldName,string AliasName,DataType FieldType,bool WhereVisible,bool GroupVisible)
		{
			_HeaderName=HeaderName;
			_FieldName=FieldName;
			_AliasName=AliasName;
			_FieldType=FieldType;
			_WhereVisible=WhereVisible;
			_GroupVisible=GroupVisible;
			
		}

		#region 一般属性
		/// <summary>
		/// 列显示头。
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
		/// 列关联的字段名称
		/// </summary>
		public string FieldName
		{
			get
			{
				return _FieldName;
			}
			set
			{
				_FieldName=value;
			}
		}
		
		/// <summary>
		/// 别名。
		/// </summary>
		public string AliasName
		{
			get
			{
				return _AliasName;
			}
			set
			{
				_AliasName=value;
			}
		}

		/// <summary>
		/// 列数据类型。
		/// </summary>
		public DataType FieldType
		{
			get
			{
				return _FieldType;
			}
			set
			{
				_FieldType=value;
			}
		}

		/// <summary>
		/// FieldWhere 查询条件是否可见。
		/// </summary>
		public bool WhereVisible
		{
			get
			{
				return _WhereVisible;
			}
			set
			{
				_WhereVisible=value;
			}
		}

		/// <summary>
		///  FieldGroup 分组条件是否可见。
		/// </summary>
		public bool GroupVisible
		{
			get
			{
				return _GroupVisible;
			}
			set
			{
				_GroupVisible=value;
			}
		}

		/// <summary>
		/// 输入列可选值方式。
		/// </summary>
		public SearchStyle ValueStyle
		{
			get
			{
				return _ValueStyle;
			}
			set
			{
				_ValueStyle=value;
			}
		}

		/// <summary>
		/// 可选项下拉框中项目高度。
		/// </summary>
		public int ItemHeight
		{
			get
			{
				return _ItemHeight;
			}
			set
			{
				_ItemHeight=value;
			}
		}

		/// <summary>
		/// 可选项下拉框最大行数。
		/// </summary>
		public int MaxDropDownItems
		{
			get
			{
				return _MaxItems;
			}
			set
			{
				_MaxItems=value;
			}
		}

		/// <summary>
		/// 可选项下拉框宽度。
		/// </summary>
		public int DropDownWidth
		{
			get
			{
				return _DropDownWidth;
			}
			set
			{
				_DropDownWidth=value;
			}
		}

		/// <summary>
		/// 统计函数。
		/// </summary>
		public string FunctionName
		{
			get
			{
				return _FunctionName;
			}
			set
			{
				_FunctionName=value;
			}
		}

		/// <summary>
		/// 是否Select列。
		/// </summary>
		public bool IsSelect
		{
			get
			{
				return _IsSelect;
			}
			set
			{
				// Clearing IsSelect throws while IsMustSelect is true. Setting IsMustSelect does
				// not itself turn IsSelect on, so the two flags are only kept consistent in this
				// one direction.
				if(IsMustSelect==true&&value==false)
					throw new Exception("此列为必选项，更改无效！");
				_IsSelect=value;
			}
		}

		/// <summary>
		/// 是否必选列。
		/// </summary>
		public bool IsMustSelect
		{
			get
			{
				return _IsMustSelect;
			}
			set
			{
				_IsMustSelect=value;
			}
		}

		/// <summary>
		/// 是否是分组列。
		/// </summary>
		public bool IsGroup
		{
			get
			{
				return _IsGroup;
			}
			set
			{
				_IsGroup=value;
			}
		}

		/// <summary>
		/// 结果集排序文本。
		/// </summary>
		public string OrderName
		{
			get
			{
				return _OrderName;
			}
			set
			{
				_OrderName=value;
				// Clearing the sort text to "" also resets OrderNumber to 0, meaning no sort; null
				// does not trigger the reset, and setting OrderNumber never changes OrderName.
				if(value=="")
					OrderNumber=0;
			}
		}

		/// <summary>
		///  结果集排序顺序号数, 0代表不排序。
		/// </summary>
		public int OrderNumber
		{
			get
			{
				return _OrderNumber;
			}
			set
			{
				_OrderNumber=value;
			}
		}
		#endregion


		#region 默认属性

		/// <summary>
		/// 列的可选值列表
		/// </summary>
		public FieldValueCollection Values
		{
			get
			{
				return _Values;
			}
		}
		
		/// <summary>
		/// 父集合。
		/// </summary>
		public FieldCollection ParentCollection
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
				// Without a parent collection the field reports -1; otherwise the parent's list
				// position, found by reference since Field does not override Equals.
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
		#endregion

		/// <summary>
		/// 用于列表框的显示
		/// </summary>
		public override string ToString()
		{
			// List controls call ToString to display items, so a Field shows as its header text.
			return HeaderName;
		}

		
		/// <summary>
		/// 添加树型列表项。
		/// </summary>
		private void AddValue(FieldValueCollection ParentCollection,int ParentID,FieldValue fv)
		{
			// ParentID 0 marks a top-level value, added straight to the collection passed in.
			if(ParentID==0)
			{
				ParentCollection.Add(fv);
				return;
			}

			// Depth-first search: a node whose Value unboxes to ParentID receives fv and the loop
			// stops; otherwise any non-empty subtree is searched. For example, rows (ID 1, parent
			// 0), (ID 2, parent 1), (ID 3, parent 2) put 1 at the top, 2 under 1, and 3 under 2
			// via recursion into 1's subtree. A node whose Value is not a boxed int throws, and
			// when no node matches, fv is added nowhere.
			foreach(FieldValue p in ParentCollection)
			{
				if((int)p.Value==ParentID)
				{
					p.SubValue.Add(fv);
					break;
				}
				if(p.SubValue.Count>0)
				{
					AddValue(p.SubValue,ParentID,fv);
				}
			}
		}

		/// <summary>
		/// 初始化树型项目，数据表需包含 F_ParentID、F_Name、F_ID 列。
		/// </summary>
		public void InitTreeValue(DataTable dt)
		{
			// A null or empty table adds nothing, and existing Values are kept rather than
			// cleared. Rows are processed in table order, so a parent row must come before its
			// children. Each column is cast directly, so DBNull or a wrong type throws.
			if(dt!=null&&dt.Rows.Count>0)
			{
				foreach(DataRow dr in dt.Rows)
				{
					AddValue(Values,(int)dr["F_ParentID"],new FieldValue((string)dr["F_Name"],(int)dr["F_ID"]));
				}
			}
		}
	}
}
