using Belsadex.Common;
using Belsadex.Service;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 退税通知单：通知单按所属期和批次从服务端取得；流程参数(lcslid、swsxDm、sxblztDm)只显示在标题中。打印即导出为Excel。
    /// </summary>
    public class PrintTzdForm : PrintDzbaForm
    {
        public PrintTzdForm(string cpcode, VersionType versionType, string sb_ym, string sb_pc, string lcslid, string swsxDm, string sxblztDm)
            : base("退税通知单(" + sb_ym + "-" + sb_pc + ") " + swsxDm, new Server(cpcode).GetTzd(cpcode, sb_ym, sb_pc))
        {
        }
    }
}
