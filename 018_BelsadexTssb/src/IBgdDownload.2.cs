using System.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belsadex.Service;
using Belsadex.Common;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 获取资源接口
    /// </summary>
    public interface IBgdDownload
    {
        /// <summary>
        /// bgd_no identifies the declaration form for each of these downloads.
        /// </summary>
        DataSet PrintDownload(string bgd_no);

        Stream DownloadPDF(string bgd_no);

        DataTable Download(string bgd_no,string fobJsMode);
    }
}
