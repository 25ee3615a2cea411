using System.Data;
using System.IO;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 拒报单下载接口
    /// </summary>
    public interface IBgdDownload
    {
        /// <summary>
        /// 下载外汇局申请书打印数据
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <returns></returns>
        DataSet PrintDownload(string bgd_no, int type);
		
		/// <summary>
        /// 下载PDF
        /// </summary>
        /// <param name="bgd_no"></param>
        /// <param name="type"> 0:正常反馈，1：多人接单反馈</param>
        /// <returns></returns>
        Stream DownloadPDF(string bgd_no,int type);

        /// <param name="bgd_no">拒报单单号</param>
        /// <param name="type"> 0:正常反馈，1：多人接单反馈</param>
        /// <param name="fobJsMode">FOB计算方式 1-其他口岸孟加拉转运   0-单一口岸孟加拉口岸 [只针对孟加拉报关]</param>
        /// <param name="exwJsMode">EXW计算方式 1-（发票金额*汇率）+（发票金额*汇率*运费比例）  0-（发票金额*汇率）+（美金运费*汇率） [只针对孟加拉报关]</param>
        /// <returns></returns>
        DataTable Download(string bgd_no, int type,string fobJsMode,string exwJsMode);

        /// <summary>
        /// 用于判断该客户原来是否需要换为新的行业编号的属性
        /// </summary>
        string OldCpcode
        {
            get;
            set;
        }

        /// <summary>
        /// bgd_no identifies the declaration form for each of these downloads.
        /// </summary>
        DataSet PrintDownload(string bgd_no);

        Stream DownloadPDF(string bgd_no);

        DataTable Download(string bgd_no,string fobJsMode);
    }
}
