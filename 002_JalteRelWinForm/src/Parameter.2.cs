using System;

namespace JalteRel.WinForm
{
	/// <summary>
	/// Parameter 的摘要说明。
	/// </summary>
	public class Parameter
	{
		private string name;  //参数名字 
		private string text;   //显示说明
		private DataType type;  //参数类型
		private string value;   //参数值 
		/// <summary>
		/// 上级参数集合
		/// </summary>
		internal ParameterCollection parentCollection=null;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public Parameter()
			: this("","",null,JalteRel.WinForm.DataType.String)
		{
		}
		
		/// <summary>
		/// 构造函数
		/// </summary>
		public Parameter (string name,string text,string value,DataType type)
		{
			// The value goes through the Value property so any logic added to its setter also runs
			// on construction.
			this.value=null;
			this.name=name;
			this.text=text;
			this.type=type;

			this.Value=value;
		}

		/// <summary>
		/// 参数名
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name=value;
			}
		}
		
		/// <summary>
		/// 显示文本
		/// </summary>
		public string Text
		{
			get
			{
				return text;
			}
			set
			{
				text=value;
			}
		}

		/// <summary>
		/// 参数类型
		/// </summary>
		public DataType Type
		{
			get
			{
				return type;
			}
			set
			{
				type=value;
			}
		}

		/// <summary>
		/// 参数值
		/// </summary>
		public string Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}			
		}

		/// <summary>
		/// 父集合
		/// </summary>
		public ParameterCollection ParentCollection
		{
			get
			{				
				return parentCollection;
			}
		}

		/// <summary>
		/// 返回本身在父集合中的索引
		/// </summary>
		public int Index
		{
			get
			{
				// A parameter outside any collection reports -1.
				if(ParentCollection != null)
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
