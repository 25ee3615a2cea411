/*
 * A typed list of TssbData that also keeps each item's back-links. Add and Insert record this
 * collection and its owning row on the item, and Remove clears both. _ParentProduct is set by
 * TssbData's constructor for a SubTssbList and stays null for the top-level lists of the
 * declaration classes.
 */
using System;
using System.Collections.Generic;

namespace InvoiceAssistant.Common
{
    /// <summary>
    /// 退税申报记录集合类
    /// </summary>
    public class TssbDataCollection : System.Collections.CollectionBase
    {
        //检验集合类型
        protected override void OnInsert(int index, object value)
        {
            // CollectionBase calls OnInsert only for inserts made through List or IList. The Add
            // and Insert methods below write to InnerList directly, so they do not pass through
            // this type check.
            if (value.GetType() != typeof(TssbData)) throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }

        public TssbData this[int index]
        {
            get
            {
                return (TssbData)List[index];
            }
            set
            {
                // Replaces the item in place through List, without setting or clearing the parent
                // links of either the old or the new item.
                List[index] = value;
            }
        }

        //插入项目
        public void Insert(int index, TssbData value)
        {
            value._ParentProduct = this._ParentProduct;
            value._ParentCollection = this;

            InnerList.Insert(index, value);
        }

        //移除项目
        public void Remove(TssbData value)
        {
            // The links are cleared even if value is not in this collection. InnerList.Remove then
            // changes nothing.
            value._ParentProduct = null;
            value._ParentCollection = null;
            InnerList.Remove(value);
        }

        //项目索引号
        public int IndexOf(TssbData value)
        {
            return InnerList.IndexOf(value);
        }

        //增加项目
        public int Add(TssbData value)
        {
            value._ParentProduct = this._ParentProduct;
            value._ParentCollection = this;
            return InnerList.Add(value);
        }

        internal TssbData _ParentProduct = null;
    }
}
