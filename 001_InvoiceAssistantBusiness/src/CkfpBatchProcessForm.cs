using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using InvoiceAssistant.Common;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 批量开票：报关单列表中勾选的报关单逐份生成出口发票数据
    /// </summary>
    public class CkfpBatchProcessForm : BgdBatchProcessForm
    {
        public CkfpBatchProcessForm(string cpcode, ListView lv)
            : base(cpcode, lv, "批量开票", "开票")
        {
        }

        /// <summary>
        /// 为勾选的每份报关单生成出口发票（CkfpRobot）并保存；已开票的报关单不再开票。结果写在处理结果栏
        /// </summary>
        protected override void Process()
        {
            DataRow config = Server.GetConfiguration();
            foreach (ListViewItem item in listView1.Items)
            {
                if (!item.Checked) continue;
                try
                {
                    string bsm = item.SubItems[0].Text;
                    if (serverobj.GetAllCkfp("ckfp.bsm='" + bsm.Replace("'", "''") + "'").Rows.Count > 0)
                        throw new Exception("该报关单已开票！");
                    CkfpRobot robot = new CkfpRobot(cpcode);
                    robot.HlMode = (string)config["HlMode"];
                    robot.UnitMode = (string)config["CkfpUnitMode"];
                    CkfpTssb ckfp = robot.CreateData(bsm);
                    ckfp.Check();
                    serverobj.SaveCkfp(ckfp);
                    item.SubItems[statusColIndex].Text = "开票数据生成成功";
                    item.Checked = false;
                }
                catch (Exception ee)
                {
                    item.SubItems[statusColIndex].Text = ee.Message;
                }
                listView1.Refresh();
            }
        }
    }
}
