/*
 * A typed list of Filter items on CollectionBase. Add and Insert set each filter's
 * parentCollection and Remove clears it. Those methods write to InnerList directly, so OnInsert's
 * exact-type check only runs for inserts made through the IList interface.
 */
using System;
using System.Collections.Generic;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
   public class FilterCollection : System.Collections.CollectionBase
   {
        #region 成员
        /// <summary>
        /// 使用索引标记获取集合中相应的数据过滤
        /// </summary>
        public Filter this[int index]
        {
            get
            {
                return (Filter)this.InnerList[index];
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
            // Requires the exact Filter type. A null value throws NullReferenceException at
            // GetType.
            if (value.GetType() != typeof(Filter))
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
        public void Insert(int index, Filter value)
        {
            // The link is set first, so a null filter fails before the list changes.
            value.parentCollection = this;
            this.InnerList.Insert(index, value);
        }

        /// <summary>
        /// 删除元素
        /// </summary>
        /// <param name="value">待删除元素</param>
        public void Remove(Filter value)
        {
            value.parentCollection = null;
            // ArrayList.Remove does nothing when the filter is absent, but its link has already
            // been cleared.
            this.InnerList.Remove(value);
        }
        /// <summary>
        /// 获得元素在集合中的索引位置
        /// </summary>
        /// <param name="value">元素</param>
        public int IndexOf(Filter value)
        {
            // Returns -1 when the filter is not in this list.
            return this.InnerList.IndexOf(value);
        }
        #endregion



        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="value">待添加的数据过滤</param>
        public int Add(Filter value)
        {
            // Returns the new position, which equals the count before the add.
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
