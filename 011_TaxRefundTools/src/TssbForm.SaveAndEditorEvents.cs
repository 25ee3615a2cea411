/*
 * Copies the header controls into the shared jcObj, runs jcObj.Check and sends the result to
 * serverobj, and keeps the jhTable, ckTable and BgdTable list views in step while the user edits
 * them. Row editing is driven by ColIndex and the selected row: mouse-down records the clicked
 * column, and click, selection change and Enter call ShowControl or ShowControl_ck to place the
 * editor. Each editor event writes its value both into the row's TssbInfo object and into the
 * matching sub-item text, then calls CountNumber or ShowTsInfo to refresh the figures. Most
 * handlers set isEdit to true, and the save paths here set it back to false. A save either closes
 * the dialog or resets the form for the next entry, carrying over the period, batch and the
 * numbered fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Belsadex.Common;
using JalteRel.WinForm;
using TextBox = System.Windows.Forms.TextBox;
using JalteRel.Data;
using Belsadex.Service;
using Excel = Microsoft.Office.Interop.Excel;
using JalteRel.Excel2003.ExcelReport;
using System.Text.RegularExpressions;
using JalteRel.API;
using Belsadex.Business;
using InvoiceAssistant.Authentication;
using System.Security.Cryptography;
using JalteRel.Security;
using JalteRel.Excel2003.ExcelOperation;
using Belsadex.Robot;


namespace TaxRefundTools
{
    public partial class TssbForm : Form
    {
        //自动保存
        private void AutoSave()
        {
            // Unlike Save, this path asks nothing when quantities differ: it returns at once, with
            // nothing sent, as soon as any BgdTable row has sub-item 4 parsing to a different
            // number than sub-item 3. It also skips salesMan, SaveBgdProperty and the success
            // message. The invoice number is incremented whatever inv_noAutoAddCheck holds.
            bool ok = false;
            foreach (ListViewItem item in BgdTable.Items)
            {
                if (double.Parse(item.SubItems[4].Text) != double.Parse(item.SubItems[3].Text))
                {
                    ok = true;
                    break;
                }
            }
            if (ok)
                return;

            jcObj.bsm = bsm.SelectedItem.code;
            jcObj.dlzm_no = dlzm_no.Text;
            jcObj.hgdjc_no = hgdjc_no.Text;
            jcObj.inv_no = inv_no.Text.ToUpper();
            jcObj.ldlp_no = ldlp_no.Text;
            jcObj.jxs_date = jxs_date.Value;
            jcObj.note = note.Text;
            jcObj.sb_pc = sb_pc.Text;
            jcObj.sb_ym = sb_ym.Text;
            jcObj.yqshzm_no = yqshzm_no.Text;
            jcObj.yb_hl = Convert.ToDouble(yb_hl.Text);
            jcObj.usd_hl = Convert.ToDouble(usd_hl.Text);

            jcObj.Check();

            //检查进货凭证号重复的情况
            ok = false;
            for (int i = 0; i < jhTable.Items.Count; i++)
            {
                for (int j = i + 1; j < jhTable.Items.Count; j++)
                {
                    if (jhTable.Items[i].SubItems[5].Text == jhTable.Items[j].SubItems[5].Text)
                    {
                        ok = true;
                        break;
                    }
                }
            }

            // The existing-declaration lookup runs only while bsm is enabled; single quotes in the
            // code are doubled before it goes into the filter text, and the first returned row's
            // sb_ym and sb_pc are quoted in the question.
            if (bsm.Enabled)
            {
                DataTable table = serverobj.GetAllTssb("tssb.bsm='" + ("" + jcObj.bsm).Replace("'", "''") + "'");
                if (table.Rows.Count > 0)
                {
                    if (MessageBox.Show(this, "该报关单已申报，申报年月“" + table.Rows[0]["sb_ym"] + "”，批次“" + table.Rows[0]["sb_pc"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
            }
            serverobj.SaveTssb(jcObj);

            // The values needed for the next entry are captured before Add() runs, and sb_ym and
            // sb_pc are written back after it, so the period and batch carry over to the next
            // record.
            string currentInvNo = inv_no.Text.Trim();
            string sb_Ym = sb_ym.Text;
            string sb_Pc = sb_pc.Text;
            string currentLdlp = ldlp_no.Text.Trim();

            Add();
            sb_ym.Text = sb_Ym;
            sb_pc.Text = sb_Pc;

            try
            {
                // The incremented number keeps the original width by reusing the leading prefix.
                // For example, "00123" parses to 123 and becomes 124; the first 5−3 characters,
                // "00", are joined to "124", giving "00124". Non-numeric text makes
                // Convert.ToInt32 throw, and a carry that adds a digit ("999" becoming 1000) gives
                // Substring a negative length. Both exceptions are caught, leaving whatever Add()
                // put in the box.
                int result = Convert.ToInt32(currentLdlp);
                result += 1;
                ldlp_no.Text = currentLdlp.Substring(0, currentLdlp.Length - result.ToString().Trim().Length) + result.ToString().Trim();
            }
            catch { } 

            try
            {
                //发票号码自动+1
                Regex re = new Regex(@"\d+$", RegexOptions.RightToLeft);
                // RightToLeft with \d+$ takes the trailing run of digits. For example, "INV0099"
                // matches "0099"; 99 becomes 100, and the first 7−3 characters, "INV0", are joined
                // to "100", giving "INV0100". Text with no trailing digits leaves the box as Add()
                // set it.
                Match matchResult = re.Match(currentInvNo);
                if (matchResult.Success)
                {
                    int result = Convert.ToInt32(matchResult.Value);
                    result += 1;
                    inv_no.Text = currentInvNo.Substring(0, currentInvNo.Length - result.ToString().Trim().Length) + result.ToString().Trim();
                }
            }
            catch { }
            // Focus returns to bsm so the next declaration can be picked at once, and isEdit is
            // cleared so the reset form no longer counts as holding unsaved edits.
            bsm.Focus();

            isEdit = false;
        }

        //显示延时提示信息框
        private void ShowTimeMessage(string text)
        {
            // Shows the text in a modal TimeMessageForm; the call blocks until that form closes,
            // and the local reference is dropped afterwards.
            TimeMessageForm TimeMessage = new TimeMessageForm(text, 2);
            TimeMessage.ShowDialog(this);
            TimeMessage = null;
        }

        //保存单证属性数据表
        private void SaveBgdProperty()
        {
            try
            {
                // Builds a one-row table from the server's own schema and uploads it. The row
                // holds cpcode, the chosen bsm code, only the date part of jxs_date, salesMan as
                // IDNumber, the invoice text as typed (not upper-cased as in jcObj), both rates,
                // and empty bgwt_no and memo. Any error, including a non-numeric rate, is shown
                // under its own caption and not rethrown, so the caller carries on.
                DataTable table = serverobj.CreateBgdPropertyTable();
                DataRow newRow = table.NewRow();
                newRow["cpcode"] = cpcode;
                newRow["bsm"] = bsm.SelectedItem.code;
                newRow["jxs_date"] = jxs_date.Value.Date;
                newRow["bgwt_no"] = "";
                newRow["IDNumber"] = salesMan.Text;
                newRow["inv_no"] = inv_no.Text;
                newRow["yb_hl"] = Convert.ToDouble(yb_hl.Text);
                newRow["usd_hl"] = Convert.ToDouble(usd_hl.Text);
                newRow["memo"] = "";

                table.Rows.Add(newRow);
                serverobj.SaveBgdProperty(table);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "业务员信息上传失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //保存数据
        private void Save(bool isAdd)
        {
            // The same header copy as AutoSave, plus salesMan. Check runs before any question is
            // asked, so invalid header input fails before the user is prompted.
            jcObj.bsm = bsm.SelectedItem.code;
            jcObj.dlzm_no = dlzm_no.Text;
            jcObj.hgdjc_no = hgdjc_no.Text;
            jcObj.inv_no = inv_no.Text.ToUpper();
            jcObj.ldlp_no = ldlp_no.Text;
            jcObj.jxs_date = jxs_date.Value;
            jcObj.note = note.Text;
            jcObj.salesMan = salesMan.Text;
            jcObj.sb_pc = sb_pc.Text;
            jcObj.sb_ym = sb_ym.Text;
            jcObj.yqshzm_no = yqshzm_no.Text;
            jcObj.yb_hl = Convert.ToDouble(yb_hl.Text);
            jcObj.usd_hl = Convert.ToDouble(usd_hl.Text);

            jcObj.Check();

            // Any BgdTable row whose sub-items 3 and 4 parse to different numbers raises one
            // confirmation, and No abandons the save with nothing sent. double.Parse throws on a
            // non-numeric cell, and that exception reaches the button handler.
            bool ok = false;
            foreach (ListViewItem item in BgdTable.Items)
            {
                if (double.Parse(item.SubItems[4].Text) != double.Parse(item.SubItems[3].Text))
                {
                    ok = true;
                    break;
                }
            }
            if (ok)
            {
                if (MessageBox.Show(this, "存在进货数量与出口数量不相等的数据，是否保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            ok = false;

            // Every pair of jhTable rows is compared on sub-item 5, the column
            // zyfp_no_SelectedItemChanged fills with the invoice number. The inner break only
            // leaves the inner loop, but the flag is already set, so a single question follows the
            // scan.
            for (int i = 0; i < jhTable.Items.Count; i++)
            {
                for (int j = i + 1; j < jhTable.Items.Count; j++)
                {
                    if (jhTable.Items[i].SubItems[5].Text == jhTable.Items[j].SubItems[5].Text)
                    {
                        ok = true;
                        break;
                    }
                }
            }
            if (ok)
            {
                if (MessageBox.Show(this, "存在进货凭证号重复的数据，是否保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }

            if (bsm.Enabled)
            {
                // This is the same already-declared lookup as in AutoSave; answering No stops the
                // save before either upload.
                DataTable table = serverobj.GetAllTssb("tssb.bsm='" + ("" + jcObj.bsm).Replace("'", "''") + "'");
                if (table.Rows.Count > 0)
                {
                    if (MessageBox.Show(this, "该报关单已申报，申报年月“" + table.Rows[0]["sb_ym"] + "”，批次“" + table.Rows[0]["sb_pc"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
            }
            // SaveBgdProperty reports and absorbs its own errors, so a failed property upload
            // still lets SaveTssb run and the success message appear. An exception from SaveTssb
            // skips the success box and reaches the button handler.
            SaveBgdProperty();

            serverobj.SaveTssb(jcObj);
            MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // For save-and-add, the form is reset with Add(), and the period, batch and ldlp_no
            // carry over exactly as in AutoSave. Here the invoice number is incremented only when
            // inv_noAutoAddCheck is checked.
            if (isAdd)
            {
                string currentInvNo = inv_no.Text.Trim();
                string sb_Ym = sb_ym.Text;
                string sb_Pc = sb_pc.Text;
                string currentLdlp = ldlp_no.Text.Trim();

                Add();
                sb_ym.Text = sb_Ym;
                sb_pc.Text = sb_Pc;

                try
                {
                    int result = Convert.ToInt32(currentLdlp);
                    result += 1;
                    ldlp_no.Text = currentLdlp.Substring(0, currentLdlp.Length - result.ToString().Trim().Length) + result.ToString().Trim();
                }
                catch { } 

                try
                {
                    if (inv_noAutoAddCheck.Checked)
                    {
                        //发票号码自动+1
                        Regex re = new Regex(@"\d+$", RegexOptions.RightToLeft);
                        Match matchResult = re.Match(currentInvNo);
                        if (matchResult.Success)
                        {
                            int result = Convert.ToInt32(matchResult.Value);
                            result += 1;
                            inv_no.Text = currentInvNo.Substring(0, currentInvNo.Length - result.ToString().Trim().Length) + result.ToString().Trim();
                        }
                    }
                }
                catch { }
                bsm.Focus();
                isEdit = false;
            }
            else
            {
                isEdit = false;
                // Setting DialogResult closes a form shown with ShowDialog and hands OK back to
                // the caller.
                this.DialogResult = DialogResult.OK;
            }
        }

        //当前控件text改变事件
        private void ControlTextChanged(object sender, EventArgs e)
        {
            // When the box is filled to MaxLength, focus jumps to the next control in tab order,
            // so fixed-length codes can be typed without pressing Tab. isEdit is set on every
            // change, including text set from code.
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
            isEdit = true;
        }

        //当前控件按键事件
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            // Header keyboard navigation: Up moves back one field, Enter moves forward, and
            // Backspace moves back from an empty or read-only box.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    //选中上一控件
                    this.SelectNextControl(sender as Control, false, true, false, false);
                    break;
                case Keys.Enter:
                    //选中下一控件
                    if (serverobj.CheckCkshFlag() && (sender == yb_hl) && (Convert.ToDouble(yb_hl.Text) == 0))
                        return;
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    // The last header field is salesMan when it is visible and note otherwise.
                    // Leaving it switches to tabPage1, selects the last jhTable row if none is
                    // selected, scrolls that row into view and opens the editor on column 0.
                    if ((salesMan.Visible && sender == salesMan) || (salesMan.Visible == false && sender == note))
                    {
                        tabControl1.SelectedTab = tabPage1;
                        if (jhTable.SelectedItems.Count == 0)
                            jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                        jhTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 0;
                        ShowControl();
                    }
                    break;
                case Keys.Back:
                    // Backspace on an empty or read-only box moves focus back one field; the
                    // salesperson list keeps the key.
                    if (sender is TextBox && ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly))
                        this.SelectNextControl(sender as Control, false, true, false, false);
                    break;
            }
        }

        //进货发票选择子项改变事件
        private void ZyfpTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection change calls ShowControl so the editor follows the newly selected row,
            // at the column last recorded in ColIndex.
            ShowControl();
        }

        //进货发票单击事件
        private void ZyfpTable_Click(object sender, EventArgs e)
        {
            // Clicking calls ShowControl as well, so clicking again on the row that is already
            // selected still moves the editor to the column found at mouse-down.
            ShowControl();
        }

        //进货发票鼠标按下事件
        private void ZyfpTable_MouseDown(object sender, MouseEventArgs e)
        {
            // In WinForms, MouseDown fires before Click, so the column found here is the one
            // ShowControl uses when the click events follow.
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(jhTable, MousePoint);
        }

        //进货发票按键事件
        private void ZyfpTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D: if (e.Control) DownloadZyfp(); break;  //Ctrl+D从省平台下载进货信息到“商品数量及单价”
                case Keys.I: if (e.Control) ImportZyfp(); break; //Ctrl+I从EXCEL导入进货信息到“商品数量及单价”
                // Up steps ColIndex back one column but stops at 5, so this key never moves the
                // editor below column 5.
                case Keys.Up:
                    if (ColIndex > 5)
                    {
                        ColIndex--;
                        ShowControl();
                    }
                    break;
                case Keys.Enter:
                    // Ctrl+Enter converts units only in qnt, and only when a row is selected. In
                    // any other editor the else branch runs, so Ctrl+Enter behaves like Enter.
                    if (e.Control && sender.Equals(qnt))
                    {
                        //Ctrl+Enter进行数量单位转换
                        if (jhTable.SelectedItems.Count > 0)
                            QntConvert();
                    }
                    else
                    {
                        // Enter in bgd_no with nothing selected leaves the grid. When
                        // CheckCkshFlag is off, focus goes to button4, or to button1 when button4
                        // is disabled; otherwise it goes to jxs_date on tabPage3. There is no
                        // return here, so the column step below still runs.
                        if ((sender == bgd_no) && (bgd_no.SelectedIndex == -1))
                        {
                            //如果不进行业务员信息上传，那么直接跳转到保存按钮
                            if (serverobj.CheckCkshFlag() == false)
                            {
                                if (button4.Enabled)
                                    button4.Focus();
                                else
                                    button1.Focus();
                            }
                                 
                            else//否则即进行业务员信息上传，那么直接跳转到业务员信息输入界面。
                            {
                                tabControl1.SelectedTab = tabPage3;
                                jxs_date.Focus();
                            }
                                
                        }
                        // Enter does nothing in zyfp_no or cmcode while no item is chosen, so the
                        // editor stays put until a match is picked.
                        if ((sender == zyfp_no) && (zyfp_no.SelectedIndex == -1))
                            return;
                        if ((sender == cmcode) && (cmcode.SelectedIndex == -1))
                            return;

                        //选中下一控件
                        if (ColIndex < 9)
                        {
                            // Stepping forward replaces index 2 with 4, so columns 2 and 3 are
                            // never visited by Enter. From column 0 the order runs 0→1→4→5→…→9.
                            ColIndex++;
                            if (ColIndex == 2)
                                ColIndex = 4;
                            if (ColIndex == 10)
                                ColIndex = 0;
                        }
                        else
                        {
                            // At column 9 the editor returns to column 0. The next row is selected
                            // unless the current row is the last one, in which case the selection
                            // stays.
                            ColIndex = 0;
                            if (jhTable.SelectedItems == null)
                                jhTable.Items[0].Selected = true;
                            else if (jhTable.SelectedItems[0].Index < jhTable.Items.Count - 1)
                                jhTable.Items[jhTable.SelectedItems[0].Index + 1].Selected = true;
                        }
                        ShowControl();
                    }
                    break;
            }
        }

        private void zyfp_no_TextChanged(object sender, EventArgs e)
        {
            // When the typed text matches no list item and is at least ZyfpMatchLength long, the
            // candidate list is reloaded through GetZyfp, with the control's Wildcard replaced by
            // "%".
            if (zyfp_no.MatchIndex == -1)
            {
                if (zyfp_no.Text.Length >= ZyfpMatchLength)
                    GetZyfp(zyfp_no.Text.Replace(zyfp_no.Wildcard, "%"));
            }
        }

        //报关单选择改变事件
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // Switching declaration clears the three detail lists in jcObj, loads the header
                // and details for the new selection, and rebuilds jhTable and shTable with one
                // blank row each. If loading fails, isEdit is still set after the error is shown.
                jcObj.TsjhList.Clear();
                jcObj.TssbList.Clear();
                jcObj.CkshList.Clear();

                if (bsm.SelectedIndex >= 0)
                {
                    ShowbgdData(NewIndex);
                    Getbgdmx(bsm.SelectedItem.code);
                }
                jhTable.Items.Clear();
                AddItem(jhTable, null, -1, 0);
                shTable.Items.Clear();
                AddItem_sh(shTable, null, -1, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            isEdit = true;
        }

        //报关单项选择改变事件
        private void bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // Works on the first selected jhTable row; with no selection, SelectedItems[0]
                // throws and the error box appears. A new line choice clears the row's commodity
                // cells and sub-items 10 and 11, sets sz to "V", and reloads cmcode with the
                // commodities for this declaration and line.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (bgd_no.SelectedIndex >= 0 && data.bgd_no != bgd_no.SelectedItem.code)
                {
                    data.bgd_no = bgd_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[0].Text = bgd_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[10].Text = "";
                    jhTable.SelectedItems[0].SubItems[11].Text = "";
                    data.sz = "V";
                    data.cmcode = "";
                    data.cmname = "";
                    data.cmunit = "";
                    jhTable.SelectedItems[0].SubItems[1].Text = "";
                    jhTable.SelectedItems[0].SubItems[2].Text = "";
                    jhTable.SelectedItems[0].SubItems[3].Text = "";
                    jhTable.SelectedItems[0].SubItems[4].Text = "V";
                    //存放进货凭证报关单对应的商品编号名称
                    GetCmcode(bsm.SelectedItem.code, bgd_no.SelectedItem.code, cmcode);
                    // Preselects the commodity from the ckTable row that has the same bgd_no; if
                    // several rows match, the last one wins.
                    for (int i = 0; i < ckTable.Items.Count; i++)
                    {
                        TssbData d = (ckTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (d.bgd_no == data.bgd_no)
                            cmcode.SelectedItem = new ItemStruct(0, d.cmcode, d.cmname);
                    }
                    // A row with no invoice gets zero amount and tax, so figures from an earlier
                    // choice do not remain.
                    if (data.zyfp_no == "")
                    {
                        data.amt = 0;
                        jhTable.SelectedItems[0].SubItems[7].Text = "0.00";
                        data.se = 0;
                        jhTable.SelectedItems[0].SubItems[8].Text = "0.00";
                    }
                    // Filling in the last row appends a new blank row, so the table always ends in
                    // an empty row; loops over jhTable elsewhere stop at Count − 1 to skip it.
                    if (jhTable.SelectedItems[0].Index == jhTable.Items.Count - 1)
                    {
                        AddItem(jhTable, null, -1, 0);
                    }
                    CountNumber();
                    isEdit = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //商品编号和名称的快速模糊搜索选择改变事件
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // Copies the chosen commodity to every jhTable row (except the trailing blank row)
                // and every ckTable row that shares this row's bgd_no, so all rows on one line
                // keep the same code, name and unit. The unit and refund rate are looked up as of
                // lj_date, and the rate also by sz. An unparseable lj_date throws and cancels the
                // change.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (cmcode.SelectedIndex >= 0 && data.cmcode != cmcode.SelectedItem.code)
                {
                    data.cmcode = cmcode.SelectedItem.code;
                    data.cmname = cmcode.SelectedItem.name;
                    //寻找计量单位
                    data.cmunit = serverobj.GetCmunit(data.cmcode, Convert.ToDateTime(lj_date.Text));
                    //寻找退税率
                    data.tsl = serverobj.GetCmtsl(data.cmcode, data.sz, Convert.ToDateTime(lj_date.Text));
                    for (int i = 0; i < jhTable.Items.Count - 1; i++)
                    {
                        TssbData d = (jhTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (d.bgd_no == data.bgd_no)
                        {
                            d.cmcode = data.cmcode;
                            d.cmname = data.cmname;
                            d.cmunit = data.cmunit;
                            d.tsl = data.tsl;
                            jhTable.Items[i].SubItems[1].Text = data.cmcode;
                            jhTable.Items[i].SubItems[2].Text = data.cmname;
                            jhTable.Items[i].SubItems[3].Text = data.cmunit;
                            ShowTsInfo(d, jhTable.Items[i]);
                        }
                    }
                    for (int i = 0; i < ckTable.Items.Count; i++)
                    {
                        TssbData d = (ckTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (d.bgd_no == data.bgd_no)
                        {
                            d.cmcode = data.cmcode;
                            d.cmname = data.cmname;
                            d.cmunit = data.cmunit;
                            ckTable.Items[i].SubItems[1].Text = data.cmcode;
                            ckTable.Items[i].SubItems[2].Text = data.cmname;
                            ckTable.Items[i].SubItems[3].Text = data.cmunit;
                        }
                    }
                    CountNumber();
                    // A zero quantity is filled from GetQnt, rounded to 4 decimals, only when
                    // qntCheck is checked; CountNumber then runs a second time to include it.
                    if ((data.qnt == 0) && qntCheck.Checked)
                        data.qnt = Server.Round(GetQnt(data.cmcode), 4);
                    jhTable.SelectedItems[0].SubItems[1].Text = data.cmcode;
                    jhTable.SelectedItems[0].SubItems[2].Text = data.cmname;
                    jhTable.SelectedItems[0].SubItems[3].Text = data.cmunit;
                    jhTable.SelectedItems[0].SubItems[6].Text = data.qnt.ToString("0.0000");
                    ShowTsInfo(data, jhTable.SelectedItems[0]);
                    CountNumber();
                    isEdit = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //退税种类选择改变事件
        private void sz_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // Changing the refund type re-reads the rate, because GetCmtsl takes both the
                // commodity code and the type.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.sz = sz.Text;
                jhTable.SelectedItems[0].SubItems[4].Text = sz.Text;
                //寻找商品的退税率
                data.tsl = serverobj.GetCmtsl(data.cmcode, data.sz, Convert.ToDateTime(lj_date.Text));
                ShowTsInfo(data, jhTable.SelectedItems[0]);
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票改变事件
        private void zyfp_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // Acts only when a different invoice is picked. The amount and tax still available
                // are the invoice totals minus what has already been declared (je − sb_je, se −
                // sb_se), minus whatever other jhTable rows on this form already take from the
                // same invoice, so one invoice is not counted twice.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (zyfp_no.SelectedIndex >= 0 && (data.zyfp_no != zyfp_no.SelectedItem.code))
                {
                    DataTable table = serverobj.GetZyfp(zyfp_no.SelectedItem.code);
                    if (table.Rows.Count > 0)
                    {
                        data.amt = Convert.ToDouble(table.Rows[0]["je"]) - Convert.ToDouble(table.Rows[0]["sb_je"]);
                        data.se = Convert.ToDouble(table.Rows[0]["se"]) - Convert.ToDouble(table.Rows[0]["sb_se"]);
                        for (int i = 0; i < jhTable.Items.Count - 1; i++)
                        {
                            TssbData d = (jhTable.Items[i] as VoucherListViewItem).TssbInfo;
                            if (d.zyfp_no == zyfp_no.SelectedItem.code && jhTable.Items[i] != jhTable.SelectedItems[0])
                            {
                                data.amt -= d.amt;
                                data.se -= d.se;
                            }
                        }
                        // zsl is rounded to 2 decimals, and then amount or tax is adjusted so that
                        // amt × zsl matches se. Example: amt 1000 with se 130.50 gives zsl 0.13;
                        // 1000 × 0.13 = 130 is below se, so se becomes 130. With se 129.60, 130 is
                        // above se, so amt becomes 129.60 / 0.13 = 996.9231. A zero amount skips
                        // this step and leaves zsl unchanged.
                        if (data.amt != 0)
                        {
                            data.zsl = Server.Round(data.se / data.amt, 2);
                            if (Server.Round(data.amt * data.zsl, 2) != data.se)
                            {
                                if (Server.Round(data.amt * data.zsl, 2) > data.se)
                                {
                                    data.amt = Server.Round(data.se / data.zsl, 4);
                                }
                                else
                                    data.se = Server.Round(data.amt * data.zsl, 4);

                            }
                        }
                        jhTable.SelectedItems[0].SubItems[7].Text = data.amt.ToString("0.00");
                        jhTable.SelectedItems[0].SubItems[8].Text = data.se.ToString("0.00");
                    }
                    // The invoice number is stored even when the server returned no row; in that
                    // case amount and tax keep their previous values.
                    data.zyfp_no = zyfp_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[5].Text = zyfp_no.SelectedItem.code;
                    ShowTsInfo(data, jhTable.SelectedItems[0]);
                    if (table.Rows.Count > 0)
                    {
                        // A kprq later than lj_date plus 90 days only raises a notice, and the
                        // chosen invoice stays on the row either way.
                        if (Convert.ToDateTime(table.Rows[0]["kprq"]) > DateTime.Parse(lj_date.Text).AddDays(90))
                        {
                            MessageBox.Show(this, "开票日期超90天！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    isEdit = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票金额改变事件
        private void fp_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票数量改变事件
        private void qnt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The quantity is rounded to 4 decimals in the row object and shown with four
                // places. Text that does not parse, an empty box included, throws and is reported,
                // and the stored quantity keeps its previous value.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.qnt = Server.Round(Convert.ToDouble(qnt.Text), 4);
                jhTable.SelectedItems[0].SubItems[6].Text = Convert.ToDouble(qnt.Text).ToString("0.0000");
                CountNumber();
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票金额改变事件
        private void amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // For type "V" with a nonzero zsl, the tax is recomputed from the new amount; for
                // example, amt 500 with zsl 0.13 gives se 65. Other types keep the tax as entered.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.amt = Convert.ToDouble(amt.Text);
                jhTable.SelectedItems[0].SubItems[7].Text = Convert.ToDouble(amt.Text).ToString("0.00");
                if (data.sz == "V" && data.zsl != 0)
                {
                    data.se = Server.Round(data.amt * data.zsl, 4);
                    jhTable.SelectedItems[0].SubItems[8].Text = data.se.ToString("0.00");
                }
                ShowTsInfo(data, jhTable.SelectedItems[0]);
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票税额改变事件
        private void se_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // A typed tax replaces the stored one without changing amt or zsl, and ShowTsInfo
                // redraws the row from the new figures.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.se = Convert.ToDouble(se.Text);
                jhTable.SelectedItems[0].SubItems[8].Text = Convert.ToDouble(se.Text).ToString("0.00");
                ShowTsInfo(data, jhTable.SelectedItems[0]);
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //进货及出口选择进货发票内容改变事件
        private void jh_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The note text goes into the row object and sub-item 9 as typed, with no parsing
                // and no recount.
                TssbData data = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.note = jh_note.Text;
                jhTable.SelectedItems[0].SubItems[9].Text = jh_note.Text;
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //报关单编号按下回车键事件
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves on only once a declaration is chosen. Otherwise, if quickPanel is open,
            // focus goes to ScanCode when it is visible, or else to quickbsm.
            if (e.KeyCode == Keys.Enter)
            {
                if (bsm.SelectedIndex >= 0)
                {
                    this.SelectNextControl(sender as Control, true, true, false, false);
                }
                else
                {
                    if (quickPanel.Visible)
                    {
                        if (ScanCode.Visible)
                            ScanCode.Focus();
                        else
                            quickbsm.Focus();
                    }
                }
            }
        }

        //保存按钮
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from Save, including from jcObj.Check or a server call, is shown
                // in an error box, and the form stays open with its data.
                Save(false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //保存并继续增加按钮
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // The same wrapper with isAdd true, so a successful save resets the form for the
                // next entry instead of closing it.
                Save(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //插入行按钮
        private void button6_Click(object sender, EventArgs e)
        {

            InsertRow();
        }

        //删除按钮事件
        private void button5_Click(object sender, EventArgs e)
        {
            // Totals are recounted after the row is removed, so the figures exclude it.
            DelRow();
            CountNumber();
        }

        //报关单号码改变事件
        private void bsm_TextItemChanged(string text)
        {
            // Unmatched text of exactly 18 characters triggers DownloadBgd with that text; any
            // other length does nothing here.
            if (bsm.SelectedIndex == -1 && text.Length == 18)
                DownloadBgd(text);

        }

        //报关单搜索改变事件
        private void bsm_TextChanged(object sender, EventArgs e)
        {
            if (bsm.MatchIndex == -1)
            {
                // Like zyfp_no: once the unmatched text reaches BgdMatchLength, the list is
                // reloaded through Getbgd with the wildcard replaced by "%".
                if (bsm.Text.Length >= BgdMatchLength)
                    Getbgd(bsm.Text.Replace(bsm.Wildcard, "%"));
            }
        }

        //当前出口报关单鼠标按下事件
        private void ckTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            // The ckTable counterpart of the jhTable mouse-down: it records the clicked column for
            // ShowControl_ck.
            ColIndex = GetColumnIndex(ckTable, MousePoint);
        }

        //出口报关单按键事件
        private void ckTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            if (key == Keys.Enter)
            {
                // Enter in ck_cmcode with no match stays put. The column step goes 0→1, 1→4, 4→7,
                // 7→8, and from 8 wraps to column 1 on the next row, so columns 2, 3, 5 and 6 are
                // never visited.
                if (sender == ck_cmcode && ck_cmcode.SelectedIndex == -1)
                    return;
                if (ColIndex < 8)
                {
                    ColIndex++;
                    if (ColIndex == 2)
                        ColIndex = 4;
                    if (ColIndex == 5)
                        ColIndex = 7;
                }
                else
                {
                    ColIndex = 1;
                    if (ckTable.SelectedItems == null)
                        ckTable.Items[0].Selected = true;
                    else if (ckTable.SelectedItems[0].Index < ckTable.Items.Count - 1)
                        ckTable.Items[ckTable.SelectedItems[0].Index + 1].Selected = true;
                }
                ShowControl_ck();
            }
        }

        //当前出口报关单单击事件
        private void ckTable_Click(object sender, EventArgs e)
        {
            ShowControl_ck();
        }

        //当前出口报关单子项选择改变事件
        private void ckTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl_ck();
        }

        //当前出口报关单商品数量改变事件
        private void ck_qnt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Unlike the jhTable quantity, this value is stored without rounding; unparseable
                // text throws and is reported, leaving the previous quantity.
                TssbData data = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.qnt = Convert.ToDouble(ck_qnt.Text);
                ckTable.SelectedItems[0].SubItems[4].Text = Convert.ToDouble(ck_qnt.Text).ToString("0.0000");
                CountNumber();
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //当前出口报关单内容改变事件
        private void ck_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The note is written to sub-item 7, the column the ckTable Enter step skips over
                // on its way to column 8.
                TssbData data = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                data.note = ck_note.Text;
                ckTable.SelectedItems[0].SubItems[7].Text = ck_note.Text;
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
