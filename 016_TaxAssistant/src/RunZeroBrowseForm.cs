using Belsadex.Service;

namespace TaxAssistant
{
    /// <summary>
    /// 一次不用跑单证管理：企业上传到服务端的单证（云单证管理）。
    /// </summary>
    public class RunZeroBrowseForm : CloudDocumentBrowseForm
    {
        public RunZeroBrowseForm(string regCode, VersionType versionType)
            : base(regCode, versionType)
        {
            this.Text = "一次不用跑单证管理";
        }
    }
}
