using System;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 工作表集合
    /// </summary>
    public class SheetCollection : CollectionBase
    {
        public Sheet this[int index]
        {
            get
            {
                return (Sheet)this.InnerList[index];
            }
        }

        public int IndexOf(Sheet value)
        {
            return this.InnerList.IndexOf(value);
        }

        public int Add(Sheet value)
        {
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
