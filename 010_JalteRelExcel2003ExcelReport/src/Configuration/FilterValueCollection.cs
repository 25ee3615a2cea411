/*
 * Typed list of the FilterValue choices of a Filter, built on CollectionBase. Add and Insert set
 * each item's _ParentCollection, Remove clears it, and all three work directly on InnerList.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    public class FilterValueCollection : CollectionBase
    {
        /// <summary>
        /// The indexer goes through List, so CollectionBase's validation hooks run and a null value
        /// is rejected. Add and Insert below use InnerList instead.
        /// </summary>
        public FilterValue this[int index]
        {
            get
            { return (FilterValue)this.List[index]; }
            set
            { this.List[index] = value; }
        }
        /// <summary>
        /// Only inserts made through the IList view reach this exact-type check. The typed Add and
        /// Insert below bypass it.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (value.GetType() != typeof(FilterValue))
                throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }
        public void Insert(int index, FilterValue value)
        {
            value._ParentCollection = this;
            InnerList.Insert(index, value);
        }
        public void Remove(FilterValue value)
        {
            value._ParentCollection = null;
            InnerList.Remove(value);
        }
        public int IndexOf(FilterValue value)
        {
            return InnerList.IndexOf(value);
        }
        public int Add(FilterValue value)
        {
            value._ParentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
