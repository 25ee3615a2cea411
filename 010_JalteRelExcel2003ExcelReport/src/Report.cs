/*
 * Represents one report. Most properties pass straight through to a
 * Configuration.ConfigurationManager: the name, Excel file path, connection strings, data source
 * settings, data sources and sheets. The report also holds a caller-supplied DataSet and a GUID
 * string created once per instance. Check confirms the required files exist before the report is
 * used.
 */
using System;

namespace JalteRel.Excel2003.ExcelReport
{
    public class Report
    {
        internal ReportCollection parentCollection;

        /// <summary>
        /// Passes "" as the configuration file path to the ConfigurationManager constructor.
        /// </summary>
        public Report()
            : this("")
        {
            
        }
        private string guidCode = "";
        public Report(string configurationFile)
        {
            config = new Configuration.ConfigurationManager(configurationFile);
            // Guid.ToString() gives 36 characters with four hyphens. Removing the hyphens leaves
            // 32 hex digits, which are new for each Report.
            guidCode = System.Guid.NewGuid().ToString().Replace("-", "");
            
        }
        public Report(Configuration.ConfigurationManager config)
        {
            // The supplied manager is used as it is. If it is null, every pass-through property
            // throws NullReferenceException.
            this.config = config;
            guidCode = System.Guid.NewGuid().ToString().Replace("-", "");
        }


        public string GuidCode
        {
            get { return guidCode; }
        }
        private Configuration.ConfigurationManager config;
        public string Name
        {
            get
            {
                return config.Name;
            }
            set
            {
                config.Name = value;
            }
        }
        public string ExcelFile
        {
            get
            {
                return config.ExcelFile;
            }
            set
            {
                config.ExcelFile = value;
            }
        }
        public string ConfigurationFile
        {
            get
            {
                return config.ConfigurationFile;
            }
            set
            {
                // Replaces the whole manager with one loaded from the new path. Changes made
                // through the other properties on the old manager are dropped. GuidCode is not
                // changed.
                config = new Configuration.ConfigurationManager(value);
            }
        }

        public Configuration.ConnectionStringCollection ConnectionStrings
        {
            get
            {
                return config.ConnectionStrings;
            }
        }

        public Configuration.DataSourceSettingCollection DataSourceSettings
        {
            get
            {
                return config.DataSourceSettings;
            }
        }

        public Configuration.DataSourceCollection DataSources
        {
            get
            {
                return config.DataSources;
            }
        }
        /// <summary>
        /// Not filled by this class. It holds whatever DataSet the caller assigns.
        /// </summary>
        private System.Data.DataSet datasource;
        public System.Data.DataSet DataSource
        {
            get
            {
                return datasource;
            }
            set
            {
                datasource = value;
            }
        }
        public Configuration.SheetCollection Sheets
        {
            get
            {
                return config.Sheets;
            }
        }

        public void Check()
        {
            // This check fails only when the configuration file is missing and no manager is held
            // as well.
            if (!System.IO.File.Exists(ConfigurationFile) && config==null)
            {
                throw new Exception("配置文件未找到。");
            }
            // File.Exists returns false for a null, empty or unreachable path, so any of those
            // also throws.
            if (!System.IO.File.Exists(ExcelFile))
            {
                throw new Exception("Excel文件未找到。");
            }
        }
    }
}
