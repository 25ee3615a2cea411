using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据源设置的参数
    /// </summary>
    public class DataSourceParameter
    {
        internal DataSourceParameterCollection parentCollection;

        private string name = "";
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

        private string text = "";
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }

        private string value = "";
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        private DataType type = DataType.String;
        public DataType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }
    }
}
