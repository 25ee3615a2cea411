/*
 * Holds the report configuration model and reads it from, and writes it to, XML.
 * ConfigurationManager loads a ReportConfiguration document into four collections: connection
 * strings, data-source settings (each with parameters and filters), data sources and sheets of
 * cells. Every load first calls Initialize to replace all state. ReadConfiguration then fills the
 * collections section by section, and any exception inside it resets the state again and throws
 * one generic error. SaveConfiguration writes the same element layout the reader expects,
 * including the positional order of child elements. Items keep an internal back-reference to their
 * owning collection, which the shown collections' Add and Insert set and Remove clears, and which
 * the Index properties use.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Text;
using System.IO;
using System.Net.Mail;
using JalteRel.Data;
using JalteRel.Excel2003.ExcelOperation;

namespace JalteRel.Excel2003.ExcelReport.Configuration
{
    /// <summary>
    /// 数据筛选对象
    /// </summary>
    public class Filter
    {
        private string name = "";
        private string text = "";
        private DataType type = DataType.String;
        /// <summary>
        /// Allocated here and again in the constructor. The property exposes it read-only, so
        /// callers fill it through Values.Add rather than replacing it.
        /// </summary>
        private FilterValueCollection values = new FilterValueCollection();
        private FilterStyle valueStyle = FilterStyle.DropDown;
        /// <summary>
        /// The defaults 12 (item height), 8 (visible rows) and 0 (width) apply only to filters
        /// built in code; ReadConfiguration overwrites all three from required attributes.
        /// </summary>
        private int itemHeight = 12;
        private int maxItems = 8;
        private int dropDownWidth = 0;
        /// <summary>
        /// Back-reference to the owning collection. It is internal so collection classes in this
        /// assembly can assign it, and Index reads it through ParentCollection.
        /// </summary>
        internal FilterCollection parentCollection = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Filter() : this("", "", DataType.String)
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="text">显示文本</param>
        /// <param name="type">类型</param>
        public Filter(string name, string text, DataType type)
        {
            this.name = name;
            this.text = text;
            this.type = type;
            // Replaces the instance created by the field initializer, so each Filter starts with
            // its own empty value list.
            values = new FilterValueCollection();
        }

        /// <summary>
        /// 名称
        /// </summary>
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

        /// <summary>
        /// 显示文本
        /// </summary>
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

        /// <summary>
        /// 类型
        /// </summary>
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

        /// <summary>
        /// 筛选值集合
        /// </summary>
        public FilterValueCollection Values
        {
            get
            {
                return values;
            }
        }

        /// <summary>
        /// 筛选样式
        /// </summary>
        public FilterStyle ValueStyle
        {
            get
            {
                return valueStyle;
            }
            set
            {
                valueStyle = value;
            }
        }

        /// <summary>
        /// 所有下拉列表项的高度
        /// </summary>
        public int ItemHeight
        {
            get
            {
                return itemHeight;
            }
            set
            {
                itemHeight = value;
            }
        }

        /// <summary>
        /// 数据下拉列表显示的数据行数
        /// </summary>
        public int MaxDropDownItems
        {
            get
            {
                return maxItems;
            }
            set
            {
                maxItems = value;
            }
        }

        /// <summary>
        /// 数据下拉列表的宽度
        /// </summary>
        public int DropDownWidth
        {
            get
            {
                return dropDownWidth;
            }
            set
            {
                dropDownWidth = value;
            }
        }

        /// <summary>
        /// 父集合
        /// </summary>
        [Browsable(false)]
        public FilterCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }
        /// <summary>
        /// Found by a linear IndexOf search on every read, so it reflects later inserts and
        /// removals. Returns -1 while the filter belongs to no collection.
        /// </summary>
        public int Index
        {
            get
            {
                if (ParentCollection != null)
                    return ParentCollection.IndexOf(this);
                else
                    return -1;
            }
        }
    }

    /// <summary>
    /// 数据连接字符串参数对象
    /// </summary>
    public class ConnectionParameter
    {
        /// <summary>
        /// Saved as the Name and Value attributes of a Parameter element under its
        /// ConnectionString, and read back from the same attributes.
        /// </summary>
        private string name = "";//参数名称
        private string value = "";//参数值
        /// <summary>
        /// Owner back-reference, internal so collection code in this assembly can set it; Index
        /// returns -1 while it is null.
        /// </summary>
        internal ConnectionParameterCollection parentCollection = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConnectionParameter() : this("", "")
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="value">参数值</param>
        public ConnectionParameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// 参数名称
        /// </summary>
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

        /// <summary>
        /// 参数值
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }
            set
            {
                // The this. qualifier is required because the setter's implicit value parameter
                // hides the field of the same name. Without it the assignment would write the
                // parameter to itself and leave the field unchanged.
                this.value = value;
            }
        }

        /// <summary>
        /// 父集合
        /// </summary>
        [Browsable(false)]
        public ConnectionParameterCollection ParentCollection
        {
            get
            {
                return parentCollection;
            }
        }
        /// <summary>
        /// Linear search in the owning collection, giving -1 when the parameter has not been added
        /// to one.
        /// </summary>
        public int Index
        {
            get
            {
                if (ParentCollection != null)
                    return ParentCollection.IndexOf(this);
                else
                    return -1;
            }
        }
    }

    /// <summary>
    /// 筛选值集合
    /// </summary>
    public class FilterValueCollection : CollectionBase
    {
        public FilterValue this[int index]
        {
            // The indexer goes through List, so CollectionBase's set hooks run on replacement. The
            // replacing item's _ParentCollection is not assigned here.
            get { return (FilterValue)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// This hook runs only for insertions made through the List view, for example via
        /// IList.Add, because the typed Add and Insert below write to InnerList directly. The exact
        /// type comparison also rejects subclasses of FilterValue.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            // 只允许插入FilterValue类型
            if (value.GetType() != typeof(FilterValue))
                throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }

        public void Insert(int index, FilterValue value)
        {
            // Records ownership before inserting. Index must lie between 0 and Count inclusive, as
            // for ArrayList.Insert.
            value._ParentCollection = this;
            InnerList.Insert(index, value);
        }

        public void Remove(FilterValue value)
        {
            // The parent link is cleared even when the value is not in the list, since
            // InnerList.Remove simply ignores a missing item.
            value._ParentCollection = null;
            InnerList.Remove(value);
        }

        public int IndexOf(FilterValue value)
        {
            return InnerList.IndexOf(value);
        }

        public int Add(FilterValue value)
        {
            value._ParentCollection = this;
            // Returns the zero-based position of the new item, which equals the Count before the
            // call.
            return InnerList.Add(value);
        }
    }

    /// <summary>
    /// 配置文件管理器
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Path of the loaded or target XML file. It is empty when the manager was built from an
        /// XmlDocument or after a failed load, and in that case Save throws.
        /// </summary>
        private string configurationfile = "";
        /// <summary>
        /// After loading from a file, this is the configuration file's directory joined with the
        /// bare file name stored in the XML.
        /// </summary>
        private string excelfile = "";
        private string name = "";
        /// <summary>
        /// The four collections are null only until Initialize runs. Every constructor reaches
        /// Initialize through InitializeConfiguration, so they are allocated afterwards.
        /// </summary>
        private ConnectionStringCollection connectionStrings = null;
        private DataSourceSettingCollection dataSourceSettings = null;
        private DataSourceCollection dataSources = null;
        private SheetCollection sheets = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConfigurationManager() : this("")
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="configurationFile">配置文件路径</param>
        public ConfigurationManager(string configurationFile)
        {
            // An empty or nonexistent path yields an empty configuration rather than an exception.
            InitializeConfiguration(configurationFile);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="xmlDocment">包含Xml格式的配置的Xml文档</param>
        public ConfigurationManager(XmlDocument xmlDocment)
        {
            // ConfigurationFile stays empty here, so ExcelFile keeps the value written in the XML,
            // and only SaveAs can write until a path is assigned.
            InitializeConfiguration(xmlDocment);
        }

        /// <summary>
        /// 检查配置文件
        /// </summary>
        private void CheckFile()
        {
            // The empty-path check runs before the existence check, so an unset path reports the
            // first message.
            if (ConfigurationFile == "")
                throw new Exception("未设置配置文件。");
            if (File.Exists(ConfigurationFile) == false)
                throw new Exception("配置文件未找到。");
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        /// <param name="configurationFile">配置文件路径</param>
        private void Initialize(string configurationFile)
        {
            // The collections are replaced rather than cleared, so references obtained earlier
            // from the properties keep the old contents.
            configurationfile = configurationFile;
            excelfile = "";
            name = "";
            connectionStrings = new ConnectionStringCollection();
            dataSourceSettings = new DataSourceSettingCollection();
            dataSources = new DataSourceCollection();
            sheets = new SheetCollection();
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        /// <param name="configurationFile">配置文件路径</param>
        public void InitializeConfiguration(string configurationFile)
        {
            // The reset comes before the existence test. Reloading with a missing path therefore
            // discards the previous configuration and leaves empty collections, with
            // ConfigurationFile set to that path.
            Initialize(configurationFile);

            if (File.Exists(configurationFile))
            {
                XmlDocument xdoc = new XmlDocument();

                // With no resolver, loading does not fetch external DTDs or entities that the
                // document refers to.
                xdoc.XmlResolver = null;
                xdoc.Load(configurationFile);
                ReadConfiguration(xdoc);
            }
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        /// <param name="xmlDocment">包含Xml格式的配置的Xml文档</param>
        public void InitializeConfiguration(XmlDocument xmlDocment)
        {
            Initialize("");

            ReadConfiguration(xmlDocment);
        }

        /// <summary>
        /// 从Xml文档中读取配置
        /// </summary>
        /// <param name="xdoc">包含Xml格式的配置的Xml文档</param>
        private void ReadConfiguration(XmlDocument xdoc)
        {
            try
            {
                // The first ReportConfiguration element anywhere in the document is used. If there
                // is none, node is null and the next line throws into the catch below.
                XmlNode node = xdoc.SelectSingleNode("//ReportConfiguration");

                // Both attributes are required: a missing one makes the indexer return null, and
                // reading .Value throws.
                Name = node.Attributes["Name"].Value;
                ExcelFile = node.Attributes["ExcelFile"].Value;
                // Example: configuration C:\reports\a.xml with ExcelFile book.xls gives
                // C:\reports\book.xls. A root directory such as C:\ already ends in a backslash
                // and gives C:\book.xls. A bare a.xml has an empty directory, so book.xls is left
                // as is.
                if (ConfigurationFile != "")
                {
                    if (Path.GetDirectoryName(ConfigurationFile).EndsWith("\\"))
                        ExcelFile = Path.GetDirectoryName(ConfigurationFile) + ExcelFile;
                    else if (Path.GetDirectoryName(ConfigurationFile) != "")
                        ExcelFile = Path.GetDirectoryName(ConfigurationFile) + @"\" + ExcelFile;
                }

                //读取数据连接字符串
                foreach (XmlNode csNode in xdoc.SelectNodes("//ConnectionString"))
                {
                    // ChildNodes[0] must be the Parameters element; each of its children becomes
                    // one ConnectionParameter, in document order.
                    ConnectionString cs = new ConnectionString(csNode.Attributes["Name"].Value);
                    foreach (XmlNode cpNode in csNode.ChildNodes[0].ChildNodes)
                    {
                        ConnectionParameter cp = new ConnectionParameter(cpNode.Attributes["Name"].Value,
                            cpNode.Attributes["Value"].Value);
                        cs.Parameters.Add(cp);
                    }
                    ConnectionStrings.Add(cs);
                }

                //读取数据源设置
                foreach (XmlNode dsNode in xdoc.SelectNodes("//DataSourceSetting"))
                {
                    // The first child must hold parameters and the second filters, which matches
                    // the order in which SaveConfiguration writes them.
                    DataSourceSetting ds = new DataSourceSetting(dsNode.Attributes["Name"].Value);
                    //读取数据源设置的参数
                    foreach (XmlNode pNode in dsNode.ChildNodes[0].ChildNodes)
                    {
                        DataSourceParameter parameter = new DataSourceParameter();
                        parameter.Name = pNode.Attributes["Name"].Value;
                        parameter.Text = pNode.Attributes["Text"].Value;
                        parameter.Value = pNode.Attributes["Value"].Value;
                        // Matching is done in lower case, so Number written by DataType.ToString
                        // on save reads back as number. Unknown or empty values fall back to
                        // String.
                        switch (pNode.Attributes["Type"].Value.ToLower())
                        {
                            case "string":
                                parameter.Type = DataType.String;
                                break;
                            case "number":
                                parameter.Type = DataType.Number;
                                break;
                            case "date":
                                parameter.Type = DataType.Date;
                                break;
                            case "datetime":
                                parameter.Type = DataType.DateTime;
                                break;
                            default:
                                parameter.Type = DataType.String;
                                break;
                        }
                        ds.Parameters.Add(parameter);
                    }
                    //读取数据源设置的筛选设置
                    foreach (XmlNode fNode in dsNode.ChildNodes[1].ChildNodes)
                    {
                        Filter filter = new Filter();

                        filter.Name = fNode.Attributes["Name"].Value;
                        filter.Text = fNode.Attributes["Text"].Value;
                        switch (fNode.Attributes["Type"].Value.ToLower())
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
                        // For example, DropDownList saved from FilterStyle.DropDownList is
                        // compared as dropdownlist. Unrecognized styles default to DropDown.
                        switch (fNode.Attributes["Style"].Value.ToLower())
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
                        // The three size attributes are required integers. A missing attribute or
                        // text that is not a number, such as 12px, throws and aborts the entire
                        // load.
                        filter.DropDownWidth = int.Parse(fNode.Attributes["DropDownWidth"].Value);
                        filter.ItemHeight = int.Parse(fNode.Attributes["ItemHeight"].Value);
                        filter.MaxDropDownItems = int.Parse(fNode.Attributes["MaxDropDownItems"].Value);
                        //读取筛选参数的滤值对
                        foreach (XmlNode fvNode in fNode.ChildNodes)
                        {
                            // Every child of a Filter element is read as a Text and Value pair, so
                            // the element is expected to contain only Value elements.
                            FilterValue fv = new FilterValue(fvNode.Attributes["Text"].Value,
                                fvNode.Attributes["Value"].Value);
                            filter.Values.Add(fv);
                        }
                        ds.Filters.Add(filter);
                    }
                    DataSourceSettings.Add(ds);
                }

                //读取数据源
                foreach (XmlNode dsNode in xdoc.SelectNodes("//DataSource"))
                {
                    // The XPath //DataSource matches only elements named exactly DataSource, not
                    // DataSourceSetting. All four attributes are required, and the last one holds
                    // a setting name as a plain string.
                    DataSource ds = new DataSource(dsNode.Attributes["Name"].Value,
                        dsNode.Attributes["ProviderName"].Value, dsNode.Attributes["ConnectionString"].Value,
                        dsNode.Attributes["DataSourceSetting"].Value);
                    // The code blocks are found by element name, so their order does not matter,
                    // but each must exist. Surrounding whitespace is trimmed.
                    ds.StartCode = dsNode["StartCode"].InnerText.Trim();
                    ds.DataCode = dsNode["DataCode"].InnerText.Trim();
                    ds.EndCode = dsNode["EndCode"].InnerText.Trim();
                    DataSources.Add(ds);
                }

                //读取工作表
                foreach (XmlNode sNode in xdoc.SelectNodes("//Sheet"))
                {
                    Sheet s = new Sheet(sNode.Attributes["Name"].Value);
                    // The Cells element must be the first child of Sheet, and all six cell
                    // attributes read below are required.
                    foreach (XmlNode cNode in sNode.ChildNodes[0].ChildNodes)
                    {
                        Cell c = new Cell();

                        c.Name = cNode.Attributes["Name"].Value;
                        c.RowIndex = int.Parse(cNode.Attributes["RowIndex"].Value);
                        c.ColumnIndex = int.Parse(cNode.Attributes["ColumnIndex"].Value);
                        c.DefaultValue = cNode.Attributes["DefaultValue"].Value;
                        c.DataSource = cNode.Attributes["DataSource"].Value;
                        c.DataField = cNode.Attributes["DataField"].Value;
                        // DataType is the only optional cell attribute. When it is absent, the
                        // Cell keeps the DataType its own constructor gives it.
                        if (cNode.Attributes["DataType"] != null)
                        {
                            switch (cNode.Attributes["DataType"].Value.ToLower())
                            {
                                case "string":
                                    c.DataType = DataType.String;
                                    break;
                                case "number":
                                    c.DataType = DataType.Number;
                                    break;
                                case "date":
                                    c.DataType = DataType.Date;
                                    break;
                                case "datetime":
                                    c.DataType = DataType.DateTime;
                                    break;
                                default:
                                    c.DataType = DataType.String;
                                    break;
                            }
                        }
                        s.Cells.Add(c);
                    }
                    Sheets.Add(s);
                }
            }
            catch
            {
                //重置配置
                Initialize("");
                // Initialize("") also clears ConfigurationFile, so after a failed load Save throws
                // until a path is assigned again. The original exception is not attached.
                throw new Exception("无法识别的配置文件。");
            }
        }

        /// <summary>
        /// 保存配置文件
        /// </summary>
        /// <param name="filename">配置文件路径</param>
        private void SaveConfiguration(string filename)
        {
            // The guard tests the filename argument, so Save throws when no configuration file
            // is set, while SaveAs writes to the path it is given.
            if (filename != "")
            {
                // The writer creates or overwrites the file at once. The document is built
                // top-down, so each WriteStartElement must be matched by a WriteEndElement in the
                // same nesting order.
                XmlTextWriter xtw = new XmlTextWriter(filename, Encoding.UTF8);

                xtw.Formatting = Formatting.Indented;
                xtw.WriteStartDocument();
                xtw.WriteStartElement("ReportConfiguration");
                xtw.WriteAttributeString("Name", Name);
                // Only the file name is stored, and loading rebuilds the full path from the
                // configuration file's directory. A workbook in another folder therefore reloads
                // as if it sat beside the XML.
                xtw.WriteAttributeString("ExcelFile", Path.GetFileName(ExcelFile));//保存文件名
                xtw.WriteStartElement("ConnectionStrings");
                foreach (ConnectionString cs in ConnectionStrings)
                {
                    xtw.WriteStartElement("ConnectionString");
                    xtw.WriteAttributeString("Name", cs.Name);
                    // Parameters is written as the only child of ConnectionString, which the
                    // reader reaches as ChildNodes[0].
                    xtw.WriteStartElement("Parameters");
                    foreach (ConnectionParameter cp in cs.Parameters)
                    {
                        xtw.WriteStartElement("Parameter");
                        xtw.WriteAttributeString("Name", cp.Name);
                        xtw.WriteAttributeString("Value", cp.Value);
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                xtw.WriteStartElement("DataSourceSettings");
                foreach (DataSourceSetting ds in DataSourceSettings)
                {
                    xtw.WriteStartElement("DataSourceSetting");
                    xtw.WriteAttributeString("Name", ds.Name);
                    // Parameters is written first so that the reader's ChildNodes[0] finds it.
                    xtw.WriteStartElement("Parameters");
                    foreach (DataSourceParameter p in ds.Parameters)
                    {
                        xtw.WriteStartElement("Parameter");
                        xtw.WriteAttributeString("Name", p.Name);
                        xtw.WriteAttributeString("Text", p.Text);
                        xtw.WriteAttributeString("Value", p.Value);
                        xtw.WriteAttributeString("Type", p.Type.ToString());
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();

                    // Filters follows Parameters as the second child, which the reader takes as
                    // ChildNodes[1].
                    xtw.WriteStartElement("Filters");
                    foreach (Filter f in ds.Filters)
                    {
                        xtw.WriteStartElement("Filter");
                        xtw.WriteAttributeString("Name", f.Name);
                        xtw.WriteAttributeString("Text", f.Text);
                        xtw.WriteAttributeString("Type", f.Type.ToString());
                        xtw.WriteAttributeString("Style", f.ValueStyle.ToString());
                        xtw.WriteAttributeString("DropDownWidth", f.DropDownWidth.ToString());
                        xtw.WriteAttributeString("ItemHeight", f.ItemHeight.ToString());
                        xtw.WriteAttributeString("MaxDropDownItems", f.MaxDropDownItems.ToString());
                        foreach (FilterValue fv in f.Values)
                        {
                            // Value elements are the only children written inside Filter, matching
                            // the reader, which treats every child as a Text and Value pair.
                            xtw.WriteStartElement("Value");
                            xtw.WriteAttributeString("Text", fv.Text);
                            xtw.WriteAttributeString("Value", fv.Value);
                            xtw.WriteEndElement();
                        }
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();

                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                xtw.WriteStartElement("DataSources");
                foreach (DataSource ds in DataSources)
                {
                    xtw.WriteStartElement("DataSource");
                    xtw.WriteAttributeString("Name", ds.Name);
                    xtw.WriteAttributeString("ProviderName", ds.ProviderName);
                    xtw.WriteAttributeString("ConnectionString", ds.ConnectionString);
                    xtw.WriteAttributeString("DataSourceSetting", ds.DataSourceSetting);
                    xtw.WriteStartElement("StartCode");
                    // Trimming here and on load keeps the stored code text the same across
                    // repeated save and load cycles.
                    xtw.WriteString(ds.StartCode.Trim());
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("DataCode");
                    xtw.WriteString(ds.DataCode.Trim());
                    xtw.WriteEndElement();
                    xtw.WriteStartElement("EndCode");
                    xtw.WriteString(ds.EndCode.Trim());
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                xtw.WriteStartElement("Sheets");
                foreach (Sheet s in Sheets)
                {
                    xtw.WriteStartElement("Sheet");
                    xtw.WriteAttributeString("Name", s.Name);
                    xtw.WriteStartElement("Cells");
                    foreach (Cell c in s.Cells)
                    {
                        xtw.WriteStartElement("Cell");
                        xtw.WriteAttributeString("Name", c.Name);
                        xtw.WriteAttributeString("RowIndex", c.RowIndex.ToString().Trim());
                        xtw.WriteAttributeString("ColumnIndex", c.ColumnIndex.ToString().Trim());
                        xtw.WriteAttributeString("DefaultValue", c.DefaultValue);
                        xtw.WriteAttributeString("DataSource", c.DataSource);
                        xtw.WriteAttributeString("DataField", c.DataField);
                        // DataType is always written, so a file saved here gives every cell an
                        // explicit type on reload.
                        xtw.WriteAttributeString("DataType", c.DataType.ToString());
                        xtw.WriteEndElement();
                    }
                    xtw.WriteEndElement();
                    xtw.WriteEndElement();
                }
                xtw.WriteEndElement();

                xtw.WriteEndElement();
                xtw.WriteEndDocument();
                // Close flushes the buffered output and releases the file.
                xtw.Close();
            }
            else
                throw new Exception("未设置配置文件！");
        }

        /// <summary>
        /// 将覆盖配置文件
        /// </summary>
        public void Save()
        {
            // Uses whatever ConfigurationFile holds at call time, including a path assigned
            // through the property after loading.
            SaveConfiguration(ConfigurationFile);
        }

        /// <summary>
        /// 将另存至指定的配置文件
        /// </summary>
        /// <param name="filename">配置文件路径</param>
        public void SaveAs(string filename)
        {
            // ConfigurationFile is left unchanged, so a later Save still targets the earlier path.
            SaveConfiguration(filename);
        }

        /// <summary>
        /// 配置文件路径
        /// </summary>
        public string ConfigurationFile
        {
            get
            {
                return configurationfile;
            }
            set
            {
                // Assigning a path does not reload or re-resolve ExcelFile; it only changes where
                // Save writes.
                configurationfile = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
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

        /// <summary>
        /// Excel工作簿路径
        /// </summary>
        public string ExcelFile
        {
            get
            {
                return excelfile;
            }
            set
            {
                excelfile = value;
            }
        }

        /// <summary>
        /// 数据连接字符串集合
        /// </summary>
        public ConnectionStringCollection ConnectionStrings
        {
            get
            {
                // There is no setter: callers change the collection in place, and only Initialize
                // replaces it.
                return connectionStrings;
            }
        }

        /// <summary>
        /// 数据源设置集合
        /// </summary>
        public DataSourceSettingCollection DataSourceSettings
        {
            get
            {
                return dataSourceSettings;
            }
        }

        /// <summary>
        /// 数据源集合
        /// </summary>
        public DataSourceCollection DataSources
        {
            get
            {
                return dataSources;
            }
        }

        /// <summary>
        /// 工作表集合
        /// </summary>
        public SheetCollection Sheets
        {
            get
            {
                return sheets;
            }
        }
    }

    /// <summary>
    /// 数据源设置集合
    /// </summary>
    public class DataSourceSettingCollection : CollectionBase
    {
        public DataSourceSetting this[int index]
        {
            // Both accessors use InnerList, so CollectionBase's validation hooks do not run, and
            // the setter leaves parentCollection as it was.
            get { return (DataSourceSetting)InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public DataSourceSetting this[string name]
        {
            get { return GetDataSourceSetting(name); }
            // Replaces the first setting with a matching name in place. When no name matches, the
            // assigned value is discarded without error.
            set { int i = InnerList.IndexOf(GetDataSourceSetting(name)); if (i >= 0) InnerList[i] = value; }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name, where the first match wins. For example,
        /// settings named Sales at positions 1 and 3 resolve to position 1. Returns null when no
        /// name matches.
        /// </summary>
        private DataSourceSetting GetDataSourceSetting(string name)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (((DataSourceSetting)InnerList[i]).Name == name)
                    return this[i];
            }
            return null;
        }

        /// <summary>
        /// Runs only for insertions through the List view, since Add and Insert below use
        /// InnerList. The exact type test rejects subclasses.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            // 只允许插入DataSourceSetting类型
            if (value.GetType() != typeof(DataSourceSetting))
                throw new Exception("本集合不支持该类型项目！");
            base.OnInsert(index, value);
        }

        public void Insert(int index, DataSourceSetting value)
        {
            // Ownership is recorded before inserting. Index must lie between 0 and Count
            // inclusive.
            value.parentCollection = this;
            InnerList.Insert(index, value);
        }

        public void Remove(DataSourceSetting value)
        {
            // The parent link is cleared even if the setting was not in the list, because
            // InnerList.Remove ignores missing items.
            value.parentCollection = null;
            InnerList.Remove(value);
        }

        public int IndexOf(DataSourceSetting value)
        {
            return InnerList.IndexOf(value);
        }

        public int Add(DataSourceSetting value)
        {
            // Returns the new item's zero-based position, which equals the previous Count.
            value.parentCollection = this;
            return InnerList.Add(value);
        }
    }
}
