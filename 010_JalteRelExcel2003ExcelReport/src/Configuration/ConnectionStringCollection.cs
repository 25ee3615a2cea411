using System;
using System.Collections;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据连接字符串集合
    /// </summary>
    public class ConnectionStringCollection : CollectionBase
    {
        /// <summary>
        /// 按名称取得连接字符串，没有该名称时为null
        /// </summary>
        public ConnectionString this[string name]
        {
            get
            {
                for (int i = 0; i < this.InnerList.Count; i++)
                {
                    if (((ConnectionString)this.InnerList[i]).Name == name)
                    {
                        return (ConnectionString)this.InnerList[i];
                    }
                }
                return null;
            }
        }

        public int Add(ConnectionString value)
        {
            return this.InnerList.Add(value);
        }
    }
}
