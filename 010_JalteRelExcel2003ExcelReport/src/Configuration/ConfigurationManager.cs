/*
 * Holds one report configuration in memory and moves it between an XML file and typed collections.
 * Every constructor and InitializeConfiguration first resets all fields through Initialize, then
 * ReadConfiguration fills the name, the Excel path, the connection strings, the data source
 * settings, the data sources and the sheets from a ReportConfiguration document. Save and SaveAs
 * go the other way: they write the same element tree with XmlTextWriter, so a saved file can be
 * read back. The collections are exposed as references without setters, so callers edit their
 * contents in place. Each load replaces them with new instances.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Schema;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// Callers build or initialize the manager, read or edit the public collections, then call Save
    /// or SaveAs; the file is read only at initialization.
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Path the configuration was loaded from and that Save writes to. It is empty after the
        /// default constructor, after loading from an XmlDocument and after a failed read, and an
        /// empty path makes Save throw.
        /// </summary>
        private string configurationfile;

        /// <summary>
        /// After a file load this holds the ExcelFile attribute prefixed with the configuration
        /// file's directory; SaveConfiguration writes back only its file-name part.
        /// </summary>
        private string excelfile;
        private string name;
        private ConnectionStringCollection connectionStrings;
        private DataSourceSettingCollection dataSourceSettings;
        private DataSourceCollection dataSources;
        private SheetCollection sheets;

        /// <summary>
        /// Passes an empty path, so File.Exists is false and the result is an empty configuration
        /// with no file to save to until ConfigurationFile is set.
        /// </summary>
        public ConfigurationManager()
            : this("")
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="configurationFile">配置文件</param>
        public ConfigurationManager(string configurationFile)
        {
            // A path that does not exist is not an error here: the configuration stays empty but
            // keeps the path, so a later Save creates the file there.
            InitializeConfiguration(configurationFile);
        }

        public ConfigurationManager(XmlDocument xmlDocment)
        {
            // The document is read as given. ConfigurationFile stays empty, so ExcelFile keeps the
            // exact value of the attribute with no directory prefix.
            InitializeConfiguration(xmlDocment);
        }

        /// <summary>
        /// Throws when ConfigurationFile is empty or when no file exists at that path.
        /// </summary>
        private void CheckFile()
        {
            if (ConfigurationFile == "")
            {
                throw new System.Exception("未设置配置文件。");
            }
            if (!File.Exists(ConfigurationFile))
            {
                throw new System.Exception("配置文件未找到。");
            }
        }
        /// <summary>
        /// Resets every field and creates fresh collections. Each load calls it first so items from
        /// an earlier configuration never mix with new ones. References that callers held to the
        /// old collections no longer reflect this manager.
        /// </summary>
        private void Initialize(string configurationFile)
        {
            configurationfile = configurationFile ;

            excelfile = "";
            name = "";
            connectionStrings = new ConnectionStringCollection();
            dataSourceSettings = new DataSourceSettingCollection();
            dataSources = new DataSourceCollection();
            sheets = new SheetCollection();
        }
        /// <summary>
        /// 初始化配置，文件存在时读取该文件
        /// </summary>
        /// <param name="configurationFile"></param>
        public void InitializeConfiguration(string configurationFile)
        {
            // The path is stored before the existence check, so it is kept even when there is no
            // file yet.
            Initialize(configurationFile);

            if (File.Exists(configurationFile))
            {
                XmlDocument xdoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched while loading.
                xdoc.XmlResolver = null;
                // Load sits outside ReadConfiguration's try, so malformed XML propagates as the
                // parser's own exception, and the manager stays empty but keeps the path.
                xdoc.Load(configurationFile);
                ReadConfiguration(xdoc);
            }
        }
        /// <summary>
        /// 从Xml文档初始化配置
        /// </summary>
        /// <param name="xmlDocment"></param>
        public void InitializeConfiguration(XmlDocument xmlDocment)
        {
            // Clearing the path first makes ReadConfiguration skip the directory prefixing of
            // ExcelFile.
            Initialize("");
            ReadConfiguration(xmlDocment);
        }
        /// <summary>
        /// 解析文件(读取Xml配置文件)
        /// </summary>
        /// <param name="xdoc"></param>
        private void ReadConfiguration(XmlDocument xdoc)
        {
            // Any failure in the block lands in the catch, which resets everything and throws one
            // generic exception, so a partial load never remains and the original error is not
            // passed on. Failures include a missing element or attribute (a null reference), a
            // non-numeric number and a child element at the wrong position.
            try
            {
                // Only the first ReportConfiguration element anywhere in the document supplies
                // Name and ExcelFile. If none exists, xrnode is null and the read fails.
                XmlNode xrnode = xdoc.SelectSingleNode("//ReportConfiguration");
                this.Name = xrnode.Attributes["Name"].Value;
                this.ExcelFile = xrnode.Attributes["ExcelFile"].Value;
                // The Excel path is resolved against the configuration file's folder. For example,
                // C:\Reports\sales.xml with ExcelFile sales.xls gives C:\Reports\sales.xls. For
                // C:\sales.xml the directory C:\ already ends in a backslash, so no second one is
                // added. For a bare sales.xml the directory is empty and ExcelFile stays
                // sales.xls.
                if (this.ConfigurationFile != "")
                {
                    if (Path.GetDirectoryName(this.ConfigurationFile).EndsWith("\\") || Path.GetDirectoryName(this.ConfigurationFile) == "")
                    {
                        this.ExcelFile = Path.GetDirectoryName(this.ConfigurationFile) + this.ExcelFile;
                    }
                    else
                    {
                        this.ExcelFile = Path.GetDirectoryName(this.ConfigurationFile) + "\\" + this.ExcelFile;
                    }
                }

                // The // paths match elements at any depth, not only inside the ConnectionStrings
                // section.
                foreach (XmlNode xcnode in xdoc.SelectNodes("//ConnectionString"))
                {
                    ConnectionString conn_string = new ConnectionString(xcnode.Attributes["Name"].Value);
                    // The first child of each ConnectionString is taken as its Parameters list,
                    // which is the position SaveConfiguration writes it to. Each parameter needs
                    // Name and Value attributes.
                    foreach (XmlNode xnode in xcnode.ChildNodes[0].ChildNodes)
                    {
                        ConnectionParameter param = new ConnectionParameter(xnode.Attributes["Name"].Value, xnode.Attributes["Value"].Value);
                        conn_string.Parameters.Add(param);
                    }
                    this.ConnectionStrings.Add(conn_string);
                }
                // For each setting, child 0 must hold the parameters and child 1 the filters, the
                // order SaveConfiguration writes.
                foreach (XmlNode xnode in xdoc.SelectNodes("//DataSourceSetting"))
                {
                    DataSourceSetting ds_setting = new DataSourceSetting(xnode.Attributes["Name"].Value);
                    foreach (XmlNode xnode1 in xnode.ChildNodes[0].ChildNodes)
                    {
                        DataSourceParameter param = new DataSourceParameter();
                        param.Name = xnode1.Attributes["Name"].Value;
                        param.Text = xnode1.Attributes["Text"].Value;
                        param.Value = xnode1.Attributes["Value"].Value;

                        // Type matching ignores case, so the enum names SaveConfiguration writes,
                        // such as String or DateTime, read back to the same value. An unrecognized
                        // type falls back to String, and a missing Type attribute fails the whole
                        // read.
                        switch (xnode1.Attributes["Type"].Value.ToLower())
                        {
                            case "string":
                                param.Type = DataType.String;
                                break;
                            case "number":
                                param.Type = DataType.Number;
                                break;
                            case "date":
                                param.Type = DataType.Date;
                                break;
                            case "datetime":
                                param.Type = DataType.DateTime;
                                break;
                            default:
                                param.Type = DataType.String;
                                break;
                        }
                        ds_setting.Parameters.Add(param);
                    }
                    // Every child of the second container is read as a filter with Name, Text,
                    // Type, Style and the three size attributes.
                    foreach (XmlNode xnode1 in xnode.ChildNodes[1].ChildNodes)
                    {
                        Filter filter = new Filter();
                        filter.Name = xnode1.Attributes["Name"].Value;
                        filter.Text = xnode1.Attributes["Text"].Value;
                        switch (xnode1.Attributes["Type"].Value.ToLower())
                        {
                            case "string":
                                filter.Type = DataType.String;
                                break;
                            case "number":
                                filter.Type = DataType.Number;
                                break;
                            case "date":
                                filter.Type = DataType.Date;
                                break;
                            case "datetime":
                                filter.Type = DataType.DateTime;
                                break;
                            default:
                                filter.Type = DataType.String;
                                break;
                        }
                        // Style matching also ignores case and maps anything unrecognized to
                        // DropDown. A saved DropDownList lowercases to dropdownlist and reads back
                        // unchanged.
                        switch (xnode1.Attributes["Style"].Value.ToLower())
                        {
                            case "dropdown":
                                filter.ValueStyle = FilterStyle.DropDown;
                                break;
                            case "dropdownlist":
                                filter.ValueStyle = FilterStyle.DropDownList;
                                break;
                            case "tree":
                                filter.ValueStyle = FilterStyle.Tree;
                                break;
                            case "other":
                                filter.ValueStyle = FilterStyle.Other;
                                break;
                            default:
                                filter.ValueStyle = FilterStyle.DropDown;
                                break;
                        }
                        // These three attributes are required and must parse as integers. A
                        // missing or non-numeric value ends the whole read in the catch.
                        filter.DropDownWidth = int.Parse(xnode1.Attributes["DropDownWidth"].Value);
                        filter.ItemHeight = int.Parse(xnode1.Attributes["ItemHeight"].Value);
                        filter.MaxDropDownItems = int.Parse(xnode1.Attributes["MaxDropDownItems"].Value);
                        // Every child of a Filter element is taken as one choice and needs Text
                        // and Value attributes.
                        foreach (XmlNode xnode2 in xnode1.ChildNodes)
                        {
                            FilterValue fvalue = new FilterValue(xnode2.Attributes["Text"].Value, xnode2.Attributes["Value"].Value);
                            filter.Values.Add(fvalue);
                        }
                        ds_setting.Filters.Add(filter);
                    }
                    this.DataSourceSettings.Add(ds_setting);
                }
                // Each DataSource keeps its connection string and setting only as the names given
                // in its attributes; they are not looked up against the collections loaded above.
                foreach (XmlNode xnode in xdoc.SelectNodes("//DataSource"))
                {
                    DataSource ds = new DataSource(
                        xnode.Attributes["Name"].Value,
                        xnode.Attributes["ProviderName"].Value,
                        xnode.Attributes["ConnectionString"].Value,
                        xnode.Attributes["DataSourceSetting"].Value
                        );
                    // The three code blocks are found by element name rather than by position, so
                    // their order does not matter, but each must be present. Surrounding
                    // whitespace is trimmed, which matches the trimming on save.
                    ds.StartCode = xnode["StartCode"].InnerText.Trim();
                    ds.DataCode = xnode["DataCode"].InnerText.Trim();
                    ds.EndCode = xnode["EndCode"].InnerText.Trim();
                    DataSources.Add(ds);
                }
                foreach (XmlNode xnode in xdoc.SelectNodes("//Sheet"))
                {
                    Sheet sheet = new Sheet(xnode.Attributes["Name"].Value);
                    // Each Sheet's first child holds its cells. RowIndex and ColumnIndex must
                    // parse as integers, and all six attributes are required.
                    foreach (XmlNode xnode1 in xnode.ChildNodes[0].ChildNodes)
                    {
                        Cell cell = new Cell();
                        cell.Name = xnode1.Attributes["Name"].Value;
                        cell.RowIndex = int.Parse(xnode1.Attributes["RowIndex"].Value);
                        cell.ColumnIndex = int.Parse(xnode1.Attributes["ColumnIndex"].Value);
                        cell.DefaultValue = xnode1.Attributes["DefaultValue"].Value;
                        cell.DataSource = xnode1.Attributes["DataSource"].Value;
                        cell.DataField = xnode1.Attributes["DataField"].Value;
                        sheet.Cells.Add(cell);
                    }
                    Sheets.Add(sheet);
                }
            }
            catch
            {
                // The reset also empties ConfigurationFile, so after a failed file load Save
                // throws until a path is set again.
                Initialize("");
                throw new Exception("无法识别的配置文件。");
            }
        }
        /// <summary>
        /// Writes the collections as the element tree that ReadConfiguration expects: a
        /// ReportConfiguration root with ConnectionStrings, DataSourceSettings, DataSources and
        /// Sheets sections. Each nested container is written at the child position the reader
        /// indexes.
        /// </summary>
        private void SaveConfiguration(string filename)
        {
            // The check is on the target name, so Save needs a configuration file to be set,
            // while SaveAs writes to the name it is given.
            if (filename != "")
            {
                // XmlTextWriter creates or overwrites the file at filename and writes it as UTF-8.
                XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("ReportConfiguration");
                writer.WriteAttributeString("Name", Name);
                // Only the file name of ExcelFile is stored, so the directory added on load is
                // dropped and the file stays relative to the configuration's folder. For example,
                // C:\Reports\sales.xls is saved as sales.xls.
                writer.WriteAttributeString("ExcelFile", Path.GetFileName(ExcelFile));
                writer.WriteStartElement("ConnectionStrings");
                foreach (ConnectionString conn_string in ConnectionStrings)
                {
                    writer.WriteStartElement("ConnectionString");
                    writer.WriteAttributeString("Name", conn_string.Name);
                    writer.WriteStartElement("Parameters");
                    foreach (ConnectionParameter param in conn_string.Parameters)
                    {
                        writer.WriteStartElement("Parameter");
                        writer.WriteAttributeString("Name", param.Name);
                        writer.WriteAttributeString("Value", param.Value);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("DataSourceSettings");
                foreach (DataSourceSetting ds_setting in DataSourceSettings)
                {
                    writer.WriteStartElement("DataSourceSetting");
                    writer.WriteAttributeString("Name", ds_setting.Name);
                    // Parameters must come before Filters, because the reader takes them as child
                    // 0 and child 1.
                    writer.WriteStartElement("Parameters");
                    foreach (DataSourceParameter param in ds_setting.Parameters)
                    {
                        writer.WriteStartElement("Parameter");
                        writer.WriteAttributeString("Name", param.Name);
                        writer.WriteAttributeString("Text", param.Text);
                        writer.WriteAttributeString("Value", param.Value);
                        // Enum ToString writes the member name, which the case-insensitive switch
                        // in ReadConfiguration maps back to the same value.
                        writer.WriteAttributeString("Type", param.Type.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("Filters");
                    foreach (Filter filter in ds_setting.Filters)
                    {
                        writer.WriteStartElement("Filter");
                        writer.WriteAttributeString("Name", filter.Name);
                        writer.WriteAttributeString("Text", filter.Text);
                        writer.WriteAttributeString("Type", filter.Type.ToString() );
                        writer.WriteAttributeString("Style", filter.ValueStyle.ToString() );
                        writer.WriteAttributeString("DropDownWidth", filter.DropDownWidth.ToString());
                        writer.WriteAttributeString("ItemHeight", filter.ItemHeight.ToString());
                        writer.WriteAttributeString("MaxDropDownItems", filter.MaxDropDownItems.ToString());
                        foreach (FilterValue filter_value in filter.Values)
                        {
                            writer.WriteStartElement("Value");
                            writer.WriteAttributeString("Text", filter_value.Text);
                            writer.WriteAttributeString("Value", filter_value.Value);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("DataSources");
                foreach (DataSource ds in DataSources)
                {
                    writer.WriteStartElement("DataSource");
                    writer.WriteAttributeString("Name", ds.Name);
                    writer.WriteAttributeString("ProviderName", ds.ProviderName);
                    writer.WriteAttributeString("ConnectionString", ds.ConnectionString);
                    writer.WriteAttributeString("DataSourceSetting", ds.DataSourceSetting);
                    writer.WriteStartElement("StartCode");
                    // The code text goes in as element content, so the writer escapes characters
                    // such as < and &.
                    writer.WriteString(ds.StartCode.Trim());
                    writer.WriteEndElement();
                    writer.WriteStartElement("DataCode");
                    writer.WriteString(ds.DataCode.Trim());
                    writer.WriteEndElement();
                    writer.WriteStartElement("EndCode");
                    writer.WriteString(ds.EndCode.Trim());
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("Sheets");
                foreach (Sheet sheet in Sheets)
                {
                    writer.WriteStartElement("Sheet");
                    writer.WriteAttributeString("Name", sheet.Name);
                    writer.WriteStartElement("Cells");
                    foreach (Cell cell in sheet.Cells)
                    {
                        writer.WriteStartElement("Cell");
                        writer.WriteAttributeString("Name", cell.Name);
                        writer.WriteAttributeString("RowIndex", cell.RowIndex.ToString().Trim() );
                        writer.WriteAttributeString("ColumnIndex", cell.ColumnIndex.ToString().Trim() );
                        writer.WriteAttributeString("DefaultValue", cell.DefaultValue);
                        writer.WriteAttributeString("DataSource", cell.DataSource );
                        writer.WriteAttributeString("DataField", cell.DataField );
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Close flushes the indented output and releases the file.
                writer.Close();
            }
            else
            {
                throw new System.Exception("未设置配置文件！");
            }
        }
        /// <summary>
        /// 保存到配置文件
        /// </summary>
        public void Save()
        {
            // Uses the stored path, so an empty ConfigurationFile makes SaveConfiguration throw.
            SaveConfiguration(ConfigurationFile);
        }
        /// <summary>
        /// 另存为指定文件
        /// </summary>
        /// <param name="filename"></param>
        public void SaveAs(string filename)
        {
            // Writes to filename without changing ConfigurationFile, so a later Save still targets
            // the original path.
            SaveConfiguration(filename);
        }

        /// <summary>
        /// 配置文件
        /// </summary>
        public string ConfigurationFile
        {
            get { return configurationfile; }
            set { configurationfile = value; }
        }
        
        /// <summary>
        /// 报表名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 要处理的Excel文件
        /// </summary>
        public string ExcelFile
        {
            get { return excelfile; }
            set { excelfile = value; }
        }

        /// <summary>
        /// 连接字符串设置集
        /// </summary>
        public ConnectionStringCollection ConnectionStrings
        {
            // Initialize replaces this instance on every load, so read the property again after
            // initializing rather than keeping an old reference.
            get { return connectionStrings; }
        }

        /// <summary>
        /// 数据源设置集
        /// </summary>
        public DataSourceSettingCollection DataSourceSettings
        {
            get { return dataSourceSettings; }
        }

        /// <summary>
        /// 数据源集
        /// </summary>
        public DataSourceCollection DataSources
        {
            get { return dataSources; }
        }

        /// <summary>
        /// 工作表集
        /// </summary>
        public SheetCollection Sheets
        {
            get { return sheets; }
        }
    }
}
