/*
 * Event handlers for the export invoice form's two editable grids, BgdTable and shTable, and its
 * header fields. A row is edited through controls laid over the grid: each row handler takes the
 * TssbData held by the selected VoucherListViewItem, writes the new value into it, copies it into
 * a fixed sub-item column, and usually sets isEdit, which FormClosing checks before the window
 * closes. MouseDown and the Return-key handlers keep the shared ColIndex and MousePoint fields
 * current, then call ShowControl or ShowControl_sh to move the editor. Header date and currency
 * changes fetch exchange rates through serverobj, and config["HlMode"] decides which date is used.
 * Most handlers catch any exception, such as no selected row or text that is not a number, and
 * show it in a message box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 出口发票
    /// </summary>
    public partial class CkfpForm : Form
    {
        /// <summary>
        /// Only runs the download when no list entry is selected and the typed text is exactly 18
        /// characters long. For example, 17 characters does nothing and 18 calls DownloadBgd with
        /// the text as typed.
        /// </summary>
        private void bsm_TextItemChanged(string text)
        {
            if (bsm.SelectedIndex == -1)
                if (text.Length == 18)
                    DownloadBgd(text);
        }

        /// <summary>
        /// Searches only while the text matches no entry and has at least BgdMatchLength
        /// characters. Each bsm.Wildcard in the text is replaced by "%" before Getbgd receives it.
        /// </summary>
        private void bsm_TextChanged(object sender, System.EventArgs e)
        {
            if (bsm.MatchIndex == -1)
                if (bsm.Text.Length >= BgdMatchLength)
                    Getbgd(bsm.Text.Replace(bsm.Wildcard, "%"));
        }

        private void BgdTable_Click(object sender, System.EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// WinForms raises MouseDown before Click, so ColIndex already holds the clicked column
        /// when the Click and SelectedIndexChanged handlers call ShowControl.
        /// </summary>
        private void BgdTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(BgdTable, MousePoint);
        }

        private void BgdTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// Writes the number into the row data and into sub-item 0. With no selected row,
        /// SelectedItems[0] throws, and the catch shows that error instead of changing anything.
        /// </summary>
        private void bgd_no_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The selected item must be a VoucherListViewItem; any other item type fails this
                // cast and the error goes to the message box.
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                tssbinfo.bgd_no = bgd_no.Text;
                ListViewItem li = BgdTable.SelectedItems[0];
                li.SubItems[0].Text = tssbinfo.bgd_no;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Changes the row only when an item is picked and its code differs from the stored one, so
        /// picking the same item again does not set isEdit. Column 1 shows the name, not the code.
        /// </summary>
        private void swcmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                if (swcmcode.SelectedIndex >= 0)
                    if (tssbinfo.swcmcode != swcmcode.SelectedItem.code)
                    {
                        tssbinfo.swcmcode = swcmcode.SelectedItem.code;
                        tssbinfo.swcmname = swcmcode.SelectedItem.name;
                        ListViewItem li = BgdTable.SelectedItems[0];
                        li.SubItems[1].Text = tssbinfo.swcmname;
                        isEdit = true;
                    }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void hgcmname_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                tssbinfo.hgcmname = hgcmname.Text;
                ListViewItem li = BgdTable.SelectedItems[0];
                li.SubItems[2].Text = tssbinfo.hgcmname;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Picking a different commodity code reloads the row: unit, quantity, amount and converted
        /// amount cells, business type and tax flag. A blank row is also added when the last row is
        /// edited, so the grid keeps an empty row at the bottom for the next entry.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                if (cmcode.SelectedIndex >= 0)
                    if (tssbinfo.cmcode != cmcode.SelectedItem.code)
                    {
                        tssbinfo.cmcode = cmcode.SelectedItem.code;
                        tssbinfo.cmname = cmcode.SelectedItem.name;
                        // The unit is looked up for the code as of the lj_date value, which is
                        // parsed from the control's Text. A text the parser rejects throws here,
                        // before any cell changes.
                        tssbinfo.cmunit = serverobj.GetCmunit(tssbinfo.cmcode, Convert.ToDateTime(lj_date.Text));
                        ListViewItem li = BgdTable.SelectedItems[0];
                        li.SubItems[4].Text = tssbinfo.cmcode;
                        li.SubItems[6].Text = tssbinfo.cmunit;
                        li.SubItems[7].Text = tssbinfo.qnt.ToString("0.0000");
                        li.SubItems[8].Text = tssbinfo.amt.ToString("0.00");
                        // Converted amount = amt × yb_hl / 100. For example, amt 1000 with yb_hl
                        // 650 gives 6500.00. The same formula is used in yb_amt_TextChanged.
                        li.SubItems[9].Text = (tssbinfo.amt*Convert.ToDouble(yb_hl.Text)/100).ToString("0.00");
                        // Only the bottom row adds a new one, so editing an earlier row leaves the
                        // row count unchanged.
                        if (BgdTable.SelectedItems[0].Index == BgdTable.Items.Count - 1)
                        {
                            //增加空行
                            AddItem(BgdTable, null, -1, 0);
                        }
                        
                        //根据商品自动匹配业务类型
                        if (tssbinfo.ywlxcode != "")//如果以前有业务类型,则询问是否替换
                        {
                            if (MessageBox.Show(this, "是否替换当前业务类型代码？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                tssbinfo.ywlxcode = serverobj.GetCmYwlxcode(tssbinfo.cmcode);
                                tssbinfo.ywlxname = serverobj.GetCmYwlxname(tssbinfo.cmcode);
                                li.SubItems[12].Text = tssbinfo.ywlxcode;
                                li.SubItems[13].Text = tssbinfo.ywlxname;
                            }
                        }
                        else
                        {
                            // An empty business type is filled from the commodity without asking.
                            tssbinfo.ywlxcode = serverobj.GetCmYwlxcode(tssbinfo.cmcode);
                            tssbinfo.ywlxname = serverobj.GetCmYwlxname(tssbinfo.cmcode);
                            li.SubItems[12].Text = tssbinfo.ywlxcode;
                            li.SubItems[13].Text = tssbinfo.ywlxname;
                        }

                        // An empty code skips the server check and gives flag 1.
                        // sb_flag_SelectedItemChanged stores the combo index directly, so index 2
                        // of that combo must be "征税" and index 1 must be "退税" to match the values
                        // set here.
                        if (tssbinfo.cmcode != "" && serverobj.IsZsCmcode(tssbinfo.cmcode, lj_date.Value))
                        {
                            tssbinfo.sb_flag = 2;
                            li.SubItems[10].Text = "征税";
                        }
                        else
                        {
                            tssbinfo.sb_flag = 1;
                            li.SubItems[10].Text = "退税";
                        }
                        isEdit = true;
                    }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void qnt_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                // The stored quantity is rounded to 4 places while the cell shows the raw text value
                // in the same 4-place format. A non-numeric entry is reported in a message box.
                tssbinfo.qnt = Server.Round(Convert.ToDouble(qnt.Text), 4);
                ListViewItem li = BgdTable.SelectedItems[0];
                li.SubItems[7].Text = Convert.ToDouble(qnt.Text).ToString("0.0000");
                // CountNumber runs only after both the row data and the cell hold the new
                // quantity.
                CountNumber();
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void yb_amt_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                // The amount is kept unrounded and the RMB column is recomputed from the header rate
                // yb_hl. Like qnt, bad text is reported in a message box.
                tssbinfo.amt = Convert.ToDouble(yb_amt.Text);

                ListViewItem li = BgdTable.SelectedItems[0];
                li.SubItems[8].Text = Convert.ToDouble(yb_amt.Text).ToString("0.00");
                li.SubItems[9].Text = (Convert.ToDouble(yb_amt.Text)*Convert.ToDouble(yb_hl.Text)/100).ToString("0.00");
                CountNumber();
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Comparing codes first means picking the already-stored type leaves isEdit untouched.
        /// </summary>
        private void ywlx_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                if (tssbinfo.ywlxcode != ywlx.SelectedItem.code)
                {
                    tssbinfo.ywlxcode = ywlx.SelectedItem.code;
                    tssbinfo.ywlxname = ywlx.SelectedItem.name;
                    ListViewItem li = BgdTable.SelectedItems[0];
                    li.SubItems[12].Text = tssbinfo.ywlxcode;
                    li.SubItems[13].Text = tssbinfo.ywlxname;
                    isEdit = true;
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// Return moves the BgdTable editor forward one column. Columns 5 and 6 are skipped, and
        /// after column 8 it moves to column 1 of the next row. Example trace: 3→4, 4→7 (5 is
        /// skipped), 7→8, then 8→1 on the next row.
        /// </summary>
        private void BgdTableControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Return:
                    // Return does nothing while swcmcode has no selection or hgcmname is empty, so
                    // the user cannot leave these fields blank by pressing Enter.
                    if (sender == swcmcode && swcmcode.SelectedIndex == -1)
                    {
                        return;
                    }
                    if (sender == hgcmname && hgcmname.Text == "")
                    {
                        return;
                    }
                    if (sender == yb_amt)
                    {
                        // The bottom row is the empty row added automatically, so the
                        // second-to-last row is the last real one. Enter on its amount field moves
                        // focus to button4, or to button1 when button4 is disabled. ColIndex still
                        // advances below.
                        if (BgdTable.SelectedItems[0].Index == BgdTable.Items.Count - 2)
                        {
                            if (button4.Enabled)
                                button4.Focus();
                            else
                                button1.Focus();
                        }
                    }
                    if (ColIndex < 8)
                    {
                        ColIndex++;
                        if (ColIndex >= 5 && ColIndex < 7)
                            ColIndex = 7;
                    }
                    else
                    {
                        // After the last column, the next row is selected. On the bottom row the
                        // selection is cleared instead.
                        ColIndex = 1;
                        if (BgdTable.SelectedItems == null)
                        {
                            BgdTable.Items[0].Selected = true;
                        }
                        else
                        {
                            if (BgdTable.SelectedItems[0].Index < BgdTable.Items.Count - 1)
                                BgdTable.Items[BgdTable.SelectedItems[0].Index + 1].Selected = true;
                            else
                                BgdTable.SelectedItems[0].Selected = false;
                        }
                    }
                    ShowControl();
                    break;
            }
        }

        /// <summary>
        /// Keeps the hzTable column at the same index as wide as the dragged BgdTable column.
        /// hzTable therefore needs at least as many columns as BgdTable.
        /// </summary>
        private void BgdTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }

        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                tssbinfo.sb_flag = sb_flag.SelectedIndex;
                // The stored flag is the combo's SelectedIndex, while the cell shows the combo's
                // text.
                BgdTable.SelectedItems[0].SubItems[10].Text = sb_flag.Text;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// With unsaved edits, answering No cancels the close. Answering Yes closes without saving.
        /// </summary>
        private void Tssb_scForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isEdit)
            {
                if (MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    e.Cancel = true;
            }
        }


        private void jxs_date_ValueChanged(object sender, System.EventArgs e)
        {
            // isEdit is set before the rate lookup, so a date change counts as an edit even if the
            // lookup fails.
            isEdit = true;
            try
            {
                // In HlMode "0" the rates follow jxs_date's year and month, formatted as yyyyMM.
                // lj_date_ValueChanged handles the matching case for HlMode "1".
                if ((string) config["HlMode"] == "0")
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), jxs_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        /// <summary>
        /// 申请日期发生变化时，同时改变所属会计年，并根据配置进行自动调整汇率（when dclaration date changed,change year and exchange rate）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lj_date_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // The fiscal year shown is lj_date's calendar year.
                ss_year.Text = lj_date.Value.Year.ToString();
                // cmcode's items are cleared on every date change, so that picker stays empty
                // until its list is loaded again.
                cmcode.Items.Clear();
                if ((string) config["HlMode"] == "1")
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), lj_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void bicode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves to the next tab stop, forward without wrapping, and only after a
            // currency has been picked.
            if (e.KeyCode == Keys.Return)
            {
                if (bicode.SelectedIndex >= 0)
                    SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Refreshes both rate fields for the new currency. It uses jxs_date when HlMode is "0" and
        /// lj_date for any other HlMode value, including "1". usd_hl is always fetched with the
        /// fixed id "502".
        /// </summary>
        private void bicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            //显示汇率
            try
            {
                if ((string) config["HlMode"] == "0")
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), jxs_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
                else
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), lj_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        #region 读取扫码枪数据
        private void ReadScanCode()
        {
        }

        private void ScanCodeTimer_Tick(object sender, EventArgs e)
        {
            ReadScanCode();
        }
        #endregion

        private void wxScanCheck_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void TssbToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitComplete();
        }

        private void CkfpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitLite();
        }

        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            // The split button switches to the other layout.
            if (CkfpToolStripMenuItem.Checked)
                InitComplete();
            else
                InitLite();
        }

        private void salesMan_SelectedItemChanged(int OldIndex, int NewIndex)
        {

        }

        /// <summary>
        /// AutoImportCheckBox can only be on while AutoOutputCheckBox is on. Unchecking output
        /// disables import and also unchecks it.
        /// </summary>
        private void AutoOutputCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (AutoOutputCheckBox.Checked)
            {
                AutoImportCheckBox.Enabled = true;
            }
            else
            {
                AutoImportCheckBox.Enabled = false;
                AutoImportCheckBox.Checked = false;
            }
        }


        /// <summary>
        /// Copies the text into the row data and into sub-item 3.
        /// </summary>
        private void ggxh_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) BgdTable.SelectedItems[0]).TssbInfo;
                tssbinfo.ggxh = ggxh.Text;
                ListViewItem li = BgdTable.SelectedItems[0];
                li.SubItems[3].Text = tssbinfo.ggxh;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// gfnsrmc.Tag must hold a DataTable with a row whose ID equals the selected id, and with
        /// string values in nsrsbh, dzdh and yhzh. This handler has no try block, so a missing row
        /// or a non-string value throws out of it.
        /// </summary>
        private void gfnsrmc_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            if (gfnsrmc.SelectedIndex >= 0)
            {
                DataRow dr = ((DataTable) gfnsrmc.Tag).Select("ID=" + gfnsrmc.SelectedItem.id)[0];
                gfnsrsbh.Text = (string) dr["nsrsbh"];
                gfdzdh.Text = (string) dr["dzdh"];
                gfyhzh.Text = (string) dr["yhzh"];
                isEdit = true;
            }
        }

        /// <summary>
        /// Any typed change to the buyer name counts as an edit, even when no list item is chosen.
        /// </summary>
        private void gfnsrmc_TextChanged(object sender, EventArgs e)
        {

            isEdit = true;
        }

        /// <summary>
        /// Checked lets the user type a note and moves focus to it. Unchecked makes fpbz read-only
        /// again and has MakeFpNote build the note.
        /// </summary>
        private void CustomBzCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            fpbz.ReadOnly = !CustomBzCheckBox.Checked;
            if (fpbz.ReadOnly)
                MakeFpNote();
            else
                fpbz.Focus();
        }


        private void button10_Click(object sender, EventArgs e)
        {
            InsertRow_sh();
        }

        private void button9_Click(object sender, EventArgs e)
        {

            // Totals are recounted only after the row is removed, so they cover just the rows that
            // remain.
            DelRow_sh();
            CountMoney_sh();
        }

        /// <summary>
        /// shTable shares ColIndex and MousePoint with BgdTable, so these fields always refer to
        /// whichever grid was clicked last.
        /// </summary>
        private void shTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(shTable, MousePoint);
        }

        /// <summary>
        /// Keeps the shhzTable column at the same index as wide as the dragged shTable column.
        /// </summary>
        private void shTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            shhzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }

        private void shTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl_sh();
        }

        private void shTable_Click(object sender, EventArgs e)
        {
            ShowControl_sh();
        }


        /// <summary>
        /// Up steps back one column but never before sh_sb_no. Return steps forward: columns 12 and
        /// 14 are skipped, and after column 18 it moves to sh_bgd_no on the next row. Example
        /// trace: 11→12→13, 13→14→15.
        /// </summary>
        private void shTableControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Up:
                    if (ColIndex > (int) ColumnIndex_sh.sh_sb_no)
                    {
                        ColIndex--;
                        ShowControl_sh();
                    }
                    break;
                case Keys.Return:
                    // Enter with no sh_bgd_no selected moves focus to button4, or to button1 when
                    // button4 is disabled. ColIndex still advances below.
                    if (sender == sh_bgd_no && sh_bgd_no.SelectedIndex == -1)
                    {
                        if (button4.Enabled)
                            button4.Focus();
                        else
                            button1.Focus();
                    }
                    // On a row without busicode, Enter on an empty srpz_no does nothing, so a
                    // voucher number must be entered first.
                    if (sender == srpz_no && (srpz_no.Text == "") && ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo.busicode == "")
                    {
                        return;
                    }
                    if (ColIndex < 18)
                    {
                        ColIndex++;
                        // Rows with a busicode jump straight to sh_sh_yb_amt, because
                        // busicode_SelectedItemChanged has already filled the earlier columns from
                        // the server.
                        if (((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo.busicode != "" && ColIndex < (int) ColumnIndex_sh.sh_sh_yb_amt)
                            ColIndex = (int) ColumnIndex_sh.sh_sh_yb_amt;
                        if (ColIndex == 12)
                            ColIndex = 13;
                        if (ColIndex == 14)
                            ColIndex = 15;
                    }
                    else
                    {
                        ColIndex = (int) ColumnIndex_sh.sh_bgd_no;
                        if (shTable.SelectedItems == null)
                        {
                            shTable.Items[0].Selected = true;
                        }
                        else
                        {
                            // On the bottom row the selection stays where it is, unlike BgdTable,
                            // where it is cleared.
                            if (shTable.SelectedItems[0].Index < shTable.Items.Count - 1)
                                shTable.Items[shTable.SelectedItems[0].Index + 1].Selected = true;
                        }
                    }
                    ShowControl_sh();
                    break;
            }
        }

        /// <summary>
        /// Picking a different code stores it, adds a blank row when the bottom row was edited, and
        /// recomputes totals with CountMoney_sh.
        /// </summary>
        private void sh_bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                if (sh_bgd_no.SelectedIndex >= 0)
                    if (tssbinfo.bgd_no != sh_bgd_no.SelectedItem.code)
                    {
                        tssbinfo.bgd_no = sh_bgd_no.SelectedItem.code;
                        shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_bgd_no].Text = sh_bgd_no.SelectedItem.code;
                        if (shTable.SelectedItems[0].Index == shTable.Items.Count - 1)
                        {
                            //增加空行
                            AddItem_sh(shTable, null, -1, 0);
                        }
                        CountMoney_sh();

                        isEdit = true;
                    }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void busicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // Clearing the selection empties sb_no, busicode and the sb_no cell. The block
                // below is skipped because the index is -1.
                if (busicode.SelectedIndex == -1)
                {
                    tssbinfo.sb_no = "";
                    tssbinfo.busicode = "";
                    shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sb_no].Text = "";
                }
                if (busicode.SelectedIndex >= 0)
                    if (tssbinfo.sb_no != busicode.SelectedItem.code)
                    {
                        // The first row returned fills the date, currency, amounts and user. If no
                        // row comes back, only the codes and the two cells below change.
                        DataTable dt = serverobj.GetCksh(busicode.SelectedItem.code);
                        if (dt.Rows.Count > 0)
                        {
                            tssbinfo.sh_date = Convert.ToDateTime(dt.Rows[0]["sh_date"]);
                            tssbinfo.bicode = serverobj.Getbicode((string)dt.Rows[0]["bicode"]);
                            tssbinfo.biname = serverobj.Getbiname(tssbinfo.bicode);
                            tssbinfo.sh_yb_amt = Convert.ToDouble(dt.Rows[0]["yb_amt"]);
                            // The amount still open = yb_amt − sb_yb_amt, minus what other rows
                            // with the same code and name already claim. For example, 1000 − 300 =
                            // 700; if another row takes 200, 500 remains.
                            tssbinfo.yb_amt = Convert.ToDouble(dt.Rows[0]["yb_amt"]) - Convert.ToDouble(dt.Rows[0]["sb_yb_amt"]);
                            for (int i = 0; i < scObj.CkshList.Count - 1; i++)
                            {
                                if (scObj.CkshList[i].sb_no == busicode.SelectedItem.code)
                                    if (scObj.CkshList[i].busicode == busicode.SelectedItem.name)
                                        if (i != shTable.SelectedItems[0].Index)
                                            tssbinfo.yb_amt -= scObj.CkshList[i].yb_amt;
                            }
                            tssbinfo.fh_user = (string)dt.Rows[0]["fh_user"];

                            shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sh_date].Text = tssbinfo.sh_date.ToString("yyyy-MM-dd");
                            shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sh_yb_amt].Text = tssbinfo.sh_yb_amt.ToString("0.00");
                            shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_yb_amt].Text = tssbinfo.yb_amt.ToString("0.00");
                            shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_biname].Text = tssbinfo.biname;
                            shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_fh_user].Text = tssbinfo.fh_user;

                        }
                        // sb_no stores the item's code, while busicode and srpz_no store its name.
                        // Both the sb_no and srpz_no cells show the name.
                        tssbinfo.sb_no = busicode.SelectedItem.code;
                        tssbinfo.busicode = busicode.SelectedItem.name;
                        tssbinfo.srpz_no = tssbinfo.busicode;
                        shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_srpz_no].Text = busicode.SelectedItem.name;
                        shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sb_no].Text = busicode.SelectedItem.name;

                        CountMoney_sh();
                        isEdit = true;
                    }
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void srpz_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                tssbinfo.srpz_no = srpz_no.Text;
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_srpz_no].Text = srpz_no.Text;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_date_ValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // Only the date part is kept; the time of day is dropped.
                tssbinfo.sh_date = sh_date.Value.Date;
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sh_date].Text = sh_date.Value.ToString("yyyy-MM-dd");
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        private void sh_bicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // The currency is stored as the item's id in string form, together with its name.
                tssbinfo.bicode = sh_bicode.SelectedItem.id.ToString();
                tssbinfo.biname = sh_bicode.SelectedItem.name;
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_biname].Text = tssbinfo.biname;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_sh_yb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // The stored amount is rounded to 2 places and then totals are recounted.
                tssbinfo.sh_yb_amt = Server.Round(Convert.ToDouble(sh_sh_yb_amt.Text), 2);

                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sh_yb_amt].Text = Convert.ToDouble(sh_sh_yb_amt.Text).ToString("0.00");

                CountMoney_sh();

                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_yb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // RMB = round(yb_amt × yb_hl / 100, 2). For example, 123.45 at rate 650.12345
                // gives 802.5774, stored as 802.58.
                tssbinfo.yb_amt = Server.Round(Convert.ToDouble(sh_yb_amt.Text), 2);
                tssbinfo.rmb_amt = Server.Round(tssbinfo.yb_amt*tssbinfo.yb_hl/100, 2);

                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_yb_amt].Text = Convert.ToDouble(sh_yb_amt.Text).ToString("0.00");
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_rmb_amt].Text = Convert.ToDouble(tssbinfo.rmb_amt).ToString("0.00");

                CountMoney_sh();

                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_yb_hl_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // The rate is kept to 5 places. RMB is recomputed with the same formula as the
                // amount handler, and the cell shows five decimals.
                tssbinfo.yb_hl = Server.Round(Convert.ToDouble(sh_yb_hl.Text), 5);
                if (Server.Round(tssbinfo.yb_amt*tssbinfo.yb_hl/100, 2) != tssbinfo.rmb_amt)
                    tssbinfo.rmb_amt = Server.Round(tssbinfo.yb_amt*tssbinfo.yb_hl/100, 2);

                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_yb_hl].Text = Convert.ToDouble(sh_yb_hl.Text).ToString("0.00000");
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_rmb_amt].Text = Convert.ToDouble(tssbinfo.rmb_amt).ToString("0.00");

                CountMoney_sh();

                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_rmb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // Editing RMB works the other way round: when it no longer matches amount × rate,
                // the rate is derived as rmb / yb_amt × 100, rounded to 5 places. For example,
                // 1300 on 200 gives 650.00000. An amount of zero or less sets the rate to 0.
                tssbinfo.rmb_amt = Server.Round(Convert.ToDouble(sh_rmb_amt.Text), 2);
                if (Server.Round(tssbinfo.yb_amt*tssbinfo.yb_hl/100, 2) != tssbinfo.rmb_amt)
                {
                    if (tssbinfo.yb_amt > 0)
                        tssbinfo.yb_hl = Server.Round(tssbinfo.rmb_amt/tssbinfo.yb_amt*100, 5);
                    else
                        tssbinfo.yb_hl = 0;
                }
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_rmb_amt].Text = Convert.ToDouble(sh_rmb_amt.Text).ToString("0.00");
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_yb_hl].Text = Convert.ToDouble(tssbinfo.yb_hl).ToString("0.00000");

                CountMoney_sh();

                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }


        private void sh_htsh_date_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                // When the picker's checkbox is cleared, htsh_date is set to a fixed constant
                // DateTime and the cell is blanked.
                if (sh_htsh_date.Checked)
                {
                    tssbinfo.htsh_date = sh_htsh_date.Value.Date;
                    shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_htsh_date].Text = sh_htsh_date.Value.ToString("yyyy-MM-dd");
                }
                else
                {
                    tssbinfo.htsh_date = new DateTime(1900, 1, 1);
                    shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_htsh_date].Text = "";
                }

                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the text into the row data and into its column.
        /// </summary>
        private void sh_fjksfh_yy_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbinfo = ((VoucherListViewItem) shTable.SelectedItems[0]).TssbInfo;
                tssbinfo.fjksfh_yy = sh_fjksfh_yy.Text;
                shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_fjksfh_yy].Text = sh_fjksfh_yy.Text;
                isEdit = true;
            }
            catch (Exception se)
            {
                MessageBox.Show(this, se.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
