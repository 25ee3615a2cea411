namespace TaxRefundTools
{
    /// <summary>
    /// 用于储存所复制文件的路径的结构体；
    /// </summary>
    public struct FileStruct
    {
        public string SourcePath;//待复制文件的路径；
        public string TargetPath;//复制后文件的放置路径；
        public string FileName;  //被复制文件的名称，包括扩展名；
    }

}
