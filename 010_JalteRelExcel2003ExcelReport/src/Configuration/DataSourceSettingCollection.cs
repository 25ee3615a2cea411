/*
 * Typed list of DataSourceSetting items built on CollectionBase, reachable by position or by name.
 * Add and Insert set each item's parentCollection link, Remove clears it, and all three work
 * directly on InnerList.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class DataSourceSettingCollection : CollectionBase
    {
        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException from the underlying
        /// ArrayList.
        /// </summary>
        public DataSourceSetting this[int index]
        {
            get
            { return (DataSourceSetting)this.InnerList[index]; }
            set
            { this.InnerList[index] = value; }
        }

        /// <summary>
        /// Get returns the first setting whose Name matches exactly (case-sensitive), or null when
        /// none does.
        /// </summary>
        public DataSourceSetting this[string name]
        {
            get
            { return GetDataSourceSetting(name); }
            set
            { GetDataSourceSetting(name); }
        }
        /// <summary>
        /// Linear scan from the start, so when names repeat the earliest setting wins.
        /// </summary>
        private DataSourceSetting GetDataSourceSetting(string name)
        {
            for (int i = 0; i < this.InnerList.Count; i++)
            {
                if (((DataSourceSetting)this.InnerList[i]).Name == name)
                {
                    return this[i];
                }
            }
            return null;
        }
        /// <summary>
        /// CollectionBase calls OnInsert only for inserts through its List view. The typed Add and
        /// Insert below write to InnerList and skip this check. The comparison is on the exact
        /// type, so a subclass is rejected as well.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value.GetType() != typeof(DataSourceSetting))
                throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }
        public void Insert(int index, DataSourceSetting value)
        {
            value.parentCollection = this;
            InnerList.Insert(index, value);
        }
        public void Remove(DataSourceSetting value)
        {
            value.parentCollection = null;
            InnerList.Remove(value);
        }
        public int IndexOf(DataSourceSetting value)
        {
            return InnerList.IndexOf(value);
        }
        public int Add(DataSourceSetting value)
        {
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
