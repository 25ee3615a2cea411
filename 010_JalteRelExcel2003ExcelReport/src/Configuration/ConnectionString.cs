using System;
using System.Text;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据连接字符串
    /// </summary>
    public class ConnectionString
    {
        public ConnectionString(string name)
        {
            this.name = name;
            this.parameters = new ConnectionParameterCollection();
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private ConnectionParameterCollection parameters;
        public ConnectionParameterCollection Parameters
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// 取得连接字符串，即各参数的“名称=值;”
        /// </summary>
        public string GetConnectionString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ConnectionParameter item in parameters)
            {
                sb.Append(item.Name + "=" + item.Value + ";");
            }
            return sb.ToString();
        }
    }
}
