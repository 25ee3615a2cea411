namespace InvoiceAssistant.AutomaticInvoicing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 发票集合
    /// </summary>
    /// <remarks>发票集合，发票工厂按加入的顺序输出</remarks>
    public class InvoiceCollection : IEnumerable<Invoice>
    {
        private List<Invoice> list = new List<Invoice>();

        /// <summary>
        /// 将发票添加到集合的结尾处
        /// </summary>
        /// <param name="item">发票对象</param>
        public void Add(Invoice item)
        {
            list.Add(item);
        }

        /// <summary>
        /// 获取集合包含的发票数
        /// </summary>
        public int Count
        {
            get { return list.Count; }
        }

        #region 实现IEnumerable<T>

        /// <summary>
        /// 返回一个可以遍历集合的枚举器
        /// </summary>
        /// <returns>一个可用于循环访问集合的 System.Collections.Generic.IEnumerator</returns>
        public IEnumerator<Invoice> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        /// <summary>
        /// 返回一个循环访问集合的枚举数
        /// </summary>
        /// <returns> 用于循环访问集合的 System.Collections.IEnumerator 对象</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return list.GetEnumerator();
        }

        #endregion
    }
}
