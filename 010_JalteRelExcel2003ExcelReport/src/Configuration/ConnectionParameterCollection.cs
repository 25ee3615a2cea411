using System;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据连接字符串参数集合
    /// </summary>
    public class ConnectionParameterCollection : CollectionBase
    {
        public int IndexOf(ConnectionParameter value)
        {
            return this.InnerList.IndexOf(value);
        }

        public int Add(ConnectionParameter value)
        {
            value.parentCollection = this;
            return this.InnerList.Add(value);
        }
    }
}
