/*
 * Describes one named data source: a provider name, a connection string, the name of a data source
 * setting, and three code strings. In a property grid the code strings are edited through the
 * TextEditUI dialog. The shorter constructors chain to the seven-argument one and fill any missing
 * value with "". DataSourceCollection keeps the parentCollection back-reference current so Index
 * can report the item's position.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据源
    /// </summary>
	public class DataSource
	{
        /// <summary>
        /// All seven strings start as "" rather than null.
        /// </summary>
        public DataSource()
            : this("", "", "","","","","")
        {
        }
        /// <summary>
        /// The start, data and end code strings default to "".
        /// </summary>
        public DataSource(string name, string providerName, string connectionString,string dataSourceSetting)
            : this(name, providerName, connectionString, dataSourceSetting, "", "", "")
        {
        }

        public DataSource(string name, string providerName, string connectionString,string dataSourceSetting,
            string startCode, string dataCode, string endCode)
        {
            this.name = name;
            this.providerName = providerName;
            this.connectionString = connectionString;
            this.dataSourceSetting = dataSourceSetting;
            this.startCode = startCode;
            this.dataCode = dataCode;
            this.endCode = endCode;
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

        private string providerName;
        public string ProviderName
        {
            get
            {
                return providerName;
            }
            set
            {
                providerName = value;
            }
        }

        private string connectionString;
        public string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                connectionString = value;
            }
        }

        /// <summary>
        /// A plain string, not a reference to a DataSourceSetting object.
        /// </summary>
        private string dataSourceSetting;
        public string DataSourceSetting
        {
            get
            {
                return dataSourceSetting;
            }
            set
            {
                dataSourceSetting = value;
            }
        }
        private string startCode;
        /// <summary>
        /// In a property grid, editing StartCode, DataCode or EndCode opens the modal TextEditUI
        /// dialog instead of a single-line box.
        /// </summary>
        [System.ComponentModel.Editor(typeof(TextEditUI), typeof(System.Drawing.Design.UITypeEditor))]
        public string StartCode
        {
            get
            {
                return startCode;
            }
            set
            {
                startCode = value;
            }
        }

        private string dataCode;
        [System.ComponentModel.Editor(typeof(TextEditUI), typeof(System.Drawing.Design.UITypeEditor))]
        public string DataCode
        {
            get
            {
                return dataCode;
            }
            set
            {
                dataCode = value;
            }
        }

        private string endCode;
        [System.ComponentModel.Editor(typeof(TextEditUI), typeof(System.Drawing.Design.UITypeEditor))]
        public string EndCode
        {
            get
            {
                return endCode;
            }
            set
            {
                endCode = value;
            }
        }

        /// <summary>
        /// Set by DataSourceCollection's Add, Insert and OnInsert, and cleared by its Remove.
        /// </summary>
        internal DataSourceCollection parentCollection;

        [System.ComponentModel.Browsable(false)]
        public DataSourceCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }
        public int Index
        {
            get
            {
                // Returns -1 when the data source belongs to no collection, and also when its
                // parent no longer holds it.
                if (ParentCollection != null)
                {
                    return ParentCollection.IndexOf(this);
                }
                return -1;
            }
        }
    }


}
