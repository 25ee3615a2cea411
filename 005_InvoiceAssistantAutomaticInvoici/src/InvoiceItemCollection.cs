namespace InvoiceAssistant.AutomaticInvoicing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 商品项集合
    /// </summary>
    /// <remarks>商品项集合</remarks>
    public class InvoiceItemCollection : IList<InvoiceItem>
    {
        /// <summary>
        /// All members forward to this list, so order, duplicates, null entries and index errors
        /// follow List&lt;T&gt;.
        /// </summary>
        private List<InvoiceItem> list = new List<InvoiceItem>();

        #region 实现IList<T>

        /// <summary>
        /// 确定指定类型 T 的项在 System.Collections.Generic.IList 中的索引
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.IList 中定位的对象</param>
        /// <returns>如果在列表中找到，则为 item 的索引；否则为 -1</returns>
        public int IndexOf(InvoiceItem item)
        {
            // Items are found by reference, since InvoiceItem does not override Equals.
            return list.IndexOf(item);
        }

        /// <summary>
        /// 将类型 T 的项插入 System.Collections.Generic.IList 中的指定索引处
        /// </summary>
        /// <param name="index">从零开始的索引，应在该位置插入 item</param>
        /// <param name="item">要插入到 System.Collections.Generic.IList 中的对象</param>
        public void Insert(int index, InvoiceItem item)
        {
            // An index below zero or above Count throws ArgumentOutOfRangeException; inserting at
            // Count appends.
            list.Insert(index, item);
        }

        /// <summary>
        /// 移除 System.Collections.Generic.IList 的指定索引处的项
        /// </summary>
        /// <param name="index">要移除的项的从零开始的索引</param>
        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }

        /// <summary>
        /// 获取或设置指定索引处的元素
        /// </summary>
        /// <param name="index">指定索引</param>
        /// <returns></returns>
        public InvoiceItem this[int index]
        {
            get
            {
                return list[index];
            }
            set
            {
                list[index] = value;
            }
        }

        #endregion

        #region 实现ICollection<T>
        /// <summary>
        /// 将类型 T 的项添加到 System.Collections.Generic.ICollection 的结尾处
        /// </summary>
        /// <param name="item">要添加到 System.Collections.Generic.ICollection 的对象</param>
        public void Add(InvoiceItem item)
        {
            // The same instance can be added more than once, and each entry stays tied to that one
            // object.
            list.Add(item);
        }

        /// <summary>
        /// 从 System.Collections.Generic.ICollection 移除所有项
        /// </summary>
        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// 确定 System.Collections.Generic.ICollection 是否包含特定值
        /// </summary>
        /// <param name="item">要在 System.Collections.Generic.ICollection 中定位的对象</param>
        /// <returns>如果在 System.Collections.Generic.ICollection 中找到 item，则为 true；否则为 false</returns>
        public bool Contains(InvoiceItem item)
        {
            // Membership is by reference, so an equal-looking copy of a line item is not found.
            return list.Contains(item);
        }

        /// <summary>
        /// 从特定的 System.Array 索引开始，将 System.Collections.Generic.ICollection 的元素复制到一个 System.Array 中
        /// </summary>
        /// <param name="array">作为从 System.Collections.Generic.ICollection 复制的元素的目标位置的一维 System.Array。System.Array
        ///  必须具有从零开始的索引</param>
        /// <param name="arrayIndex">array 中从零开始的索引，从此索引处开始进行复制</param>
        public void CopyTo(InvoiceItem[] array, int arrayIndex)
        {
            // The target array must have room from arrayIndex for Count items, or
            // ArgumentException is thrown.
            list.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// 获取 System.Collections.Generic.ICollection 包含的元素数
        /// </summary>
        public int Count
        {
            get { return list.Count; }
        }

        /// <summary>
        /// 获取一个值，该值指示 System.Collections.Generic.ICollection 是否为只读
        /// </summary>
        public bool IsReadOnly
        {
            // Always writable, so any caller holding the collection can change the invoice lines.
            get { return false; }
        }

        /// <summary>
        /// 从 System.Collections.Generic.ICollection 中移除特定对象的第一个匹配项
        /// </summary>
        /// <param name="item">要从 System.Collections.Generic.ICollection 移除的对象</param>
        /// <returns>如果已从 System.Collections.Generic.ICollection 中成功移除 item，则为 true；否则为 false。如果在原始的 
        /// System.Collections.Generic.ICollection 中没有找到 item，该方法也会返回 false</returns>
        public bool Remove(InvoiceItem item)
        {
            // Only the first reference match is removed; false means nothing matched.
            return list.Remove(item);
        }


        #endregion

        #region 实现IEnumerable<T>

        /// <summary>
        /// 返回一个可以遍历集合的枚举器
        /// </summary>
        /// <returns>一个可用于循环访问集合的 System.Collections.Generic.IEnumerator</returns>
        public IEnumerator<InvoiceItem> GetEnumerator()
        {
            // Changing the list while enumerating makes the enumerator throw on the next step.
            return list.GetEnumerator();
        }

        #endregion

        #region 实现IEnumerable

        /// <summary>
        /// 返回一个循环访问集合的枚举数
        /// </summary>
        /// <returns> 用于循环访问集合的 System.Collections.IEnumerator 对象</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic path shares the same list enumerator, so it follows the same rules.
            return list.GetEnumerator();
        }
        #endregion
    }
}
