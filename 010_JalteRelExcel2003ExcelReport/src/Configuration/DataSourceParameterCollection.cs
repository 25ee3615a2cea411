/*
 * A typed list of DataSourceParameter items on CollectionBase. Add and Insert set each item's
 * parentCollection to this list and Remove clears it. These three methods write to InnerList
 * directly, so OnInsert's type check only guards inserts made through the IList interface.
 */
using System;
using System.Collections.Generic;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class DataSourceParameterCollection : System.Collections.CollectionBase
    {
        #region 成员
        /// <summary>
        /// 使用索引标记获取集合中相应的数据源参数
        /// </summary>
        public DataSourceParameter this[int index]
        {
            get
            {
                return (DataSourceParameter)this.InnerList[index];
            }
            set
            {
                this.InnerList[index] = value;
            }
        }
        #endregion
        #region 类方法

        /// <summary>
        /// 进行集合类型验证
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            // Requires the exact DataSourceParameter type. A null value throws
            // NullReferenceException at GetType.
            if (value.GetType() != typeof(DataSourceParameter))
            {
                throw new Exception("本集合不支持该类型项目！");
            }

            base.OnInsert(index, value);
        }
        /// <summary>
        /// 插入元素
        /// </summary>
        /// <param name="index">索引位置</param>
        /// <param name="value">待插入的元素</param>
        public void Insert(int index, DataSourceParameter value)
        {
            // The link is set before inserting. Writing to InnerList skips OnInsert.
            value.parentCollection = this;
            this.InnerList.Insert(index, value);
        }

        /// <summary>
        /// 删除元素
        /// </summary>
        /// <param name="value">待删除元素</param>
        public void Remove(DataSourceParameter value)
        {
            // The link is cleared even if the item is not in this list, in which case the list is
            // left unchanged.
            value.parentCollection = null;
            this.InnerList.Remove(value);
        }
        /// <summary>
        /// 获得元素在集合中的索引位置
        /// </summary>
        /// <param name="value">元素</param>
        public int IndexOf(DataSourceParameter value)
        {
            // Compares by Equals and returns -1 when the item is absent.
            return this.InnerList.IndexOf(value);
        }
        #endregion



        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="value">待添加的数据源参数</param>
        public int Add(DataSourceParameter value)
        {
            // Returns the new position, which equals the count before the add.
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
