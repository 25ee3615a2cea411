/*
 * Describes one named data source setting. It owns a parameter collection and a filter collection,
 * and holds a filter string and an XML description string for the filter controls. The constructor
 * creates both collections, and neither has a setter, so callers add and remove items in place.
 * The owning DataSourceSettingCollection keeps the parentCollection link that Index relies on.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
	/// 数据源设置
	/// </summary>
	public class DataSourceSetting
	{
        public DataSourceSetting()
            : this("")
        {

        }

        public DataSourceSetting(string name)
        {
            // Both filter strings start as "" rather than null.
            this.name = name;
            this.filterString = "";
            this.filterXmlString = "";
            // New empty collections are made per instance, so two settings never share parameter
            // or filter lists.
            this.parameters = new DataSourceParameterCollection();
            this.filters = new FilterCollection();
        }

        private string name;
        /// <summary>
        /// 数据源设置的名称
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

        /// <summary>
        /// 数据源参数
        /// </summary>
        private DataSourceParameterCollection parameters;

        /// <summary>
        /// 获取参数集合
        /// </summary>
        public DataSourceParameterCollection Parameters
        {
            // Read-only. The collection itself cannot be replaced, only its contents.
            get { return parameters; }
        }

        /// <summary>
        /// 数据源过滤
        /// </summary>
        private FilterCollection filters;

        /// <summary>
        /// 获取数据过滤集合
        /// </summary>
        public FilterCollection Filters
        {
            get { return filters; }
        }

        /// <summary>
        /// 过滤后的sql语句
        /// </summary>
        private string filterString;
        /// <summary>
        /// 过滤后的sql语句
        /// </summary>
        public string FilterString
        {
            get
            {
                return filterString;
            }
            set
            {
                filterString = value;
            }
        }

        /// <summary>
        /// 一个字符串,过滤控件是用XML存储的过滤控件的描述信息
        /// </summary>
        private string filterXmlString;
        ///<summary>
        /// 一个字符串,过滤控件是用XML存储的过滤控件的描述信息
        /// </summary>
        public string FilterXmlString
        {
            get
            {
                return filterXmlString;
            }
            set
            {
                filterXmlString = value;
            }
        }


        #region parent/child property
        /// <summary>
        /// 父级集合
        /// </summary>
        internal DataSourceSettingCollection parentCollection;

        /// <summary>
        /// This link is kept by the owning DataSourceSettingCollection. Index depends on it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        /// <summary>
        /// 父级集合
        /// </summary>
        public DataSourceSettingCollection ParentCollection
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
                // Returns -1 when the setting is not in a collection, and also when its parent no
                // longer holds it.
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
