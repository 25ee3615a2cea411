/*
 * A typed list of DataSource objects on CollectionBase, with Add, Insert and Remove keeping each
 * item's parentCollection back-reference current. Unlike the other collections here, OnInsert also
 * sets the link, so inserts made through the IList interface are linked too.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class DataSourceCollection : CollectionBase
    {
        /// <summary>
        /// 使用索引标记获取集合中相应的数据源
        /// </summary>
        public DataSource this[int index]
        {
            get
            {
                return (DataSource)this.InnerList[index];
            }
            set
            {
                this.InnerList[index] = value;
            }
        }
        protected override void OnInsert(int index, object value)
        {
            // Requires the exact DataSource type, so subclasses are rejected. A null value throws
            // NullReferenceException at GetType.
            if (value.GetType() != typeof(DataSource))
            {
                throw new Exception("本集合不支持该类型项目！");
            }
            ((DataSource)value).parentCollection = this;
            base.OnInsert(index, value);
        }

        public void Insert(int index, DataSource value)
        {
            // Writing to InnerList skips OnInsert, so the link must be set here.
            value.parentCollection = this;
            this.InnerList.Insert(index, value);
        }
        public void Remove(DataSource value)
        {
            value.parentCollection = null;
            this.InnerList.Remove(value);
        }

        public int IndexOf(DataSource value)
        {
            return this.InnerList.IndexOf(value);
        }

        public int Add(DataSource value)
        {
            // Returns the new item's position, which is the count before the add.
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }

    }
}
