namespace JalteRel.Data
{
    /// <summary>
    /// 指示数据库的类型。
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// 未指定数据库类型。
        /// </summary>
        None = 0,
        /// <summary>
        /// Microsoft SQL Server 2000 数据库。
        /// </summary>
        SQLServer2000 = 1,
        /// <summary>
        /// Microsoft SQL Server 2005 数据库。
        /// </summary>
        SQLServer2005 = 2,
        /// <summary>
        /// Microsoft SQL Server 2008 数据库。
        /// </summary>
        SQLServer2008 = 3,
        /// <summary>
        /// Oracle 数据库。
        /// </summary>
        Oracle = 4,
        /// <summary>
        /// Microsoft Access 数据库。
        /// </summary>
        Access = 5,
        /// <summary>
        /// Microsoft Access(2007) 数据库。
        /// </summary>
        Access2007 = 6,
        /// <summary>
        /// Visual FoxPro 数据库(数据库文件为 .dbc 格式)。
        /// </summary>
        VisualFoxPro_DBC = 7,
        /// <summary>
        /// Visual FoxPro 数据库(数据库文件为 .dbf 格式)。
        /// </summary>
        VisualFoxPro_DBF = 8,
        /// <summary>
        /// SQLite 数据库。
        /// </summary>
        SQLite = 9,
        /// <summary>
        /// Visual FoxPro 自由表(.dbf)。
        /// </summary>
        VisualFoxPro = VisualFoxPro_DBF,
    }
}
