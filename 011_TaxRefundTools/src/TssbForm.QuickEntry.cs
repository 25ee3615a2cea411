/*
 * Event handlers for a form's quick-entry features: typing a special invoice number starts a
 * lookup, and choosing a number adds one or more consecutive numbers through MatchScanCode.
 * Barcode scanner input goes through MatchScanCode too. Clicking a column sorts the voucher list
 * and rebuilds jcObj.TsjhList in the new order. A background worker loads a document match table,
 * and on completion the form adds the invoice numbers it gives and disposes the wait object. The
 * invoice numbering mode sets two checkboxes and is saved to app settings.
 */
using System;
using System.Windows.Forms;
using System.Data;

using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Tssb;

namespace TaxRefundTools
{
    public partial class TssbForm : System.Windows.Forms.Form
    {
        // 在快速专用发票号改变时触发
        private void quickzyfp_no_TextChanged(object sender, EventArgs e)
        {
            // The lookup runs only when no item is matched and the text has reached
            // ZyfpMatchLength, with the control's wildcard replaced by "%" for the query.
            if (quickzyfp_no.MatchIndex == -1)  // 完全符合长度再开始负匹配
            {
                if (quickzyfp_no.Text.Length >= ZyfpMatchLength)
                    GetZyfp(quickzyfp_no.Text.Replace(quickzyfp_no.Wildcard, "%"));
            }
        }


        // 在快速专用发票号选择改变时触发
        private void quickzyfp_no_TextItemChanged(string text)
        {
            if (quickzyfp_no.SelectedIndex == -1)  // 输入框发生文字变化时
            {
                // 选择后，递增指定个数的编号后加入下拉列表
                string code = text;
                // Each pass matches the current code and then increments it; with "00123" and
                // quicknum 3 it matches "00123", "00124" and "00125".
                for (int q = 0; q < quicknum.Value; q++)
                {
                    MatchScanCode(code);
                    try
                    {
                        // A non-numeric code throws here, so the loop stops after matching that
                        // code once.
                        long num = Convert.ToInt64(code);
                        num += 1;  // 原数字自增1
                        // Padding keeps leading zeros at the old width, so "0099" becomes "0100";
                        // "999" still grows to "1000".
                        code = (num.ToString()).Trim().PadLeft(code.Trim().Length, '0');  // 新发票号
                    }
                    catch { break;  }
                }

                quicknum.Value = 1;  // 恢复递增数默认值
            }
        }


        // 输入枪条型码回车后立即进行扫描匹配
        private void ScanCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                MatchScanCode(ScanCode.Text);
                // The box is cleared after each Enter so the next scan starts from empty text.
                ScanCode.Text = "";  // 清空以便下次扫描
            }
        }

        // 启动与停用扫描枪
        private void ScanCheck_CheckedChanged(object sender, EventArgs e)
        {
            ScanCode.Visible = ScanCheck.Checked;
            ScanCode.Focus();
        }


        // ListView 点击列表时触发，实现指定列的排序
        private void jhTable_ColumnClick(object sender, ColumnClickEventArgs e)
        {
             // 先确保列表中只有数据区条目
            RemoveItem(jhTable, jhTable.Items.Count - 1);
            // The sorter is attached only for this sort and removed afterwards, so items added
            // later stay where they are placed.
            jhTable.ListViewItemSorter = sortobj;

            // 如果是金额列改为金额或数值类型
            switch (e.Column)
            {
                // These columns are compared as decimals and all others as strings.
                case 6: case 7: case 8: case 10: case 11:
                    sortobj.CompareType = ListViewItemCompareType.DECIMAL;
                    break;
                default: sortobj.CompareType = ListViewItemCompareType.STRINGEX;
                    break;
            }
            sortobj.ConvertSortType();  // 根据属性转换排序顺序
            sortobj.ColumnIndex = e.Column;
            
            // 调用排序方法重新排序
            jhTable.Sort();
            jhTable.ListViewItemSorter = null;
            
            // 排序后对jcObj.TsjhList排序
            jcObj.TsjhList.Clear();
            // The summary row was removed above, so every remaining item is a voucher row and the
            // list follows the display order.
            foreach (VoucherListViewItem item in jhTable.Items)
                jcObj.TsjhList.Add(item.TssbInfo);

            // 重新加载统计项到列表
            AddItem(jhTable, null, -1, 0);
        }


        // 读取文档匹配表的后台进程
        private void ReadDocumentMatchWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // 读取文档匹配表
            DataTable DocumentMatch = serverobj.WxApp_GetDocumentMatch(cpcode, bsm.SelectedItem.code);
            // The table goes to RunWorkerCompleted through e.Result.
            e.Result = DocumentMatch;
        }
        private void ReadDocumentMatchWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // If DoWork failed, nothing is added, but the wait object is still disposed below.
            if (e.Error == null)
            {
                DataTable DocumentMatch = (DataTable)e.Result;
                if (DocumentMatch != null)
                {
                    if (DocumentMatch.Rows.Count > 0)
                    {
                        // The first row's invoice number is added only when inv_noCheck is off.
                        if (!inv_noCheck.Checked)
                            AddInv((string)DocumentMatch.Rows[0]["inv_no"]);  // 添加最优发票号
                        // A bad zyfp_no value stops the loop and shows an error; numbers added
                        // before it stay added.
                        try
                        {
                            foreach (DataRow row in DocumentMatch.Rows)
                                AddZyfp((string)row["zyfp_no"]);  // 添加专用发票号
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // 结束等待状态
            waitobj.Dispose();
        }

        // 发票编码规则
        private void inv_noMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both checkboxes are cleared first; mode 1 turns on auto-add, mode 2 turns on the
            // check, and any other index leaves both off.
            inv_noAutoAddCheck.Checked = false;
            inv_noCheck.Checked = false;
            switch (inv_noMode.SelectedIndex)
            {
                case 1: inv_noAutoAddCheck.Checked = true;
                    break;
                case 2: inv_noCheck.Checked = true;
                    break;
            }
            // 保存选择值到应用程序设定
            Server.SaveAppSettings("inv_noMode", inv_noMode.SelectedIndex.ToString());
        }

        // 清理所有正在使用的资源
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
