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

    }
}
