/*
 * Holds the settings for one report cell: its name, row and column position, default text, data
 * source, data field and data type. Both constructors start the position at row 0, column 0 with
 * an empty default value, while DataSource and DataField stay null until assigned.
 * CellCollection's Add and Insert fill the back-reference to the owning collection and its Remove
 * clears it. Index uses that back-reference to find the cell's position.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
	/// 单元格
	/// </summary>
	public class Cell
	{
        /// <summary>
        /// 构造函数
        /// </summary>
        public Cell()
            : this("")
        {

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        ///  <param name="name">名称</param>
        public Cell(string name)
        {
            // The parameterless constructor passes an empty name, but a null passed here is stored
            // as it is.
            this.name = name;
            this.rowIndex = 0;
            this.columnIndex = 0;
            this.defaultValue = "";
        }
        private string name;
        /// <summary>
        /// 单元格的名称
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        private int rowIndex;
        /// <summary>
        /// 行
        /// </summary>
        public int RowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }
        private int columnIndex;
        /// <summary>
        /// 列
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return columnIndex;
            }
            set
            {
                columnIndex = value;
            }
        }
        private string defaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }
        /// <summary>
        /// This field is not set by either constructor, so it reads as null until assigned, unlike
        /// DefaultValue, which starts as "".
        /// </summary>
        private string dataSource;
        /// <summary>
        /// 数据来源(dataTableName.fieldName)
        /// </summary>
        public string DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
            }
        }

        /// <summary>
        /// DataType.Text has the same underlying value as DataType.String, so a cell set to Text
        /// compares equal to String and reads back as String.
        /// </summary>
        private DataType dataType = DataType.String;
        public DataType DataType
        {
            get
            {
                return dataType;
            }
            set
            {
                dataType = value;
            }
        }

        private string dataField;
        /// <summary>
        /// 数据字段来源
        /// </summary>
        public string DataField
        {
            get
            {
                return dataField;
            }
            set
            {
                dataField = value;
            }
        }


        #region parent/child property
        /// <summary>
        /// 父级集合
        /// </summary>
        internal CellCollection parentCollection;

        /// <summary>
        /// CellCollection's Add and Insert set this link and its Remove clears it. Writing a cell
        /// through the collection's indexer leaves the link unchanged.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// 父级集合
        /// </summary>
        public CellCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }
        /// <summary>
        /// 在父级集合中的位置
        /// </summary>
        public int Index
        {
            get
            {
                // IndexOf does a linear search on each read. The result is -1 when the cell has no
                // parent, and also when the parent no longer holds it.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }


        #endregion
    }
}
