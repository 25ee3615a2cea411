/*
 * Handles the editing events and the save path of a declaration entry form. Header fields, a
 * purchase grid (jhTable) and an export grid (ckTable) are edited through overlay controls. Each
 * handler writes a change both into the row's TssbInfo object and into the row's visible sub-item
 * text. Grid key handlers step a shared ColIndex across the editable columns and call ShowControl
 * or ShowControl_ck to move the editor, while mouse-down handlers set ColIndex from the clicked
 * point. Declaration, commodity and invoice choices fetch data through serverobj and copy it to
 * rows that share the same bgd_no. Most edits set isEdit, which TssbForm_FormClosing checks before
 * closing, and Save clears it after serverobj.SaveTssb writes jcObj.
 */
using System;
using System.Data;
using System.Windows.Forms;

using JalteRel.WinForm;
using TextBox = System.Windows.Forms.TextBox;

using Belsadex.Common;
using Belsadex.Tssb;
using Belsadex.Business;
using Belsadex.Robot;

using Newtonsoft.Json;

namespace TaxRefundTools
{
    partial class GTTssbForm
    {
        /// <summary>
        /// 保存时对界面相关参数赋值
        /// </summary>
        private void Save(bool isAdd)
        {
            // Copies the header controls into jcObj, then may ask up to three questions:
            // mismatched quantities, a duplicate voucher number, and a declaration that was
            // already filed. Answering No to any of them returns without saving and leaves isEdit
            // unchanged. bsm must have a selection, because SelectedItem.code is read directly.
            jcObj.bsm = bsm.SelectedItem.code;
            jcObj.dlzm_no = dlzm_no.Text;
            jcObj.hgdjc_no = hgdjc_no.Text;
            jcObj.htxy_no = ht_no.Text;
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

            bool save = false;
            // One BgdTable row whose columns 5 and 4 parse to different numbers is enough to
            // trigger the question, so the loop stops at the first such row. double.Parse throws
            // on a blank cell.
            foreach (ListViewItem item in BgdTable.Items)
            {
                if (double.Parse(item.SubItems[5].Text) != double.Parse(item.SubItems[4].Text))
                {
                    save = true;
                    break;
                }
            }
            if (save && MessageBox.Show(this, "存在进货数量与出口数量不相等的数据，是否保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            save = false;
            // Compares column 5 (the invoice number written by zyfp_no_SelectedItemChanged) for
            // every pair of jhTable rows. For rows A, B, A, the pair (0, 2) matches. The break
            // leaves only the inner loop, but save stays true.
            for (int i = 0; i < jhTable.Items.Count; i++)
            {
                for (int j = i + 1; j < jhTable.Items.Count; j++)
                {
                    if (jhTable.Items[i].SubItems[5].Text == jhTable.Items[j].SubItems[5].Text)
                    {
                        save = true;
                        break;
                    }
                }
            }

            if (save && MessageBox.Show(this, "存在进货凭证号重复的数据，是否保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            if (bsm.Enabled)
            {
                // Single quotes in the code are doubled so the value stays inside the quoted
                // filter literal. Any existing record with this bsm counts as already declared,
                // and the first match's sb_ym and sb_pc appear in the question.
                DataTable dt = serverobj.GetAllTssb("tssb.bsm='" + (jcObj.bsm ?? "").Replace("'", "''") + "'");
                if (dt.Rows.Count > 0)
                {
                    if (MessageBox.Show(this, "该报关单已申报，申报年月“" + dt.Rows[0]["sb_ym"] + "”，批次“" + dt.Rows[0]["sb_pc"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                }
            }

            // Grid-level properties are stored before SaveTssb writes jcObj.
            SaveBgdProperty();

            serverobj.SaveTssb(jcObj);
            MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

            if (isAdd)
            {
                // These values are captured before Add() so the next entry keeps the same
                // declaration year-month and batch, and so the next numbers can be derived from
                // the ones just saved.
                var t = inv_no.Text.Trim();
                var YM = sb_ym.Text;
                var PC = sb_pc.Text;
                string ldlp = ldlp_no.Text.Trim();
                Add();
                sb_ym.Text = YM;
                sb_pc.Text = PC;
                try
                {
                    // ldlp_no is read as a whole number. The incremented value replaces the same
                    // count of trailing characters, which keeps leading zeros: "0012" gives 13,
                    // then "00" + "13" = "0013". Non-numeric text throws, and the empty catch
                    // skips the step.
                    int index = Convert.ToInt32(ldlp);
                    index++;
                    ldlp_no.Text = ldlp.Substring(0, ldlp.Length - index.ToString().Trim().Length) + index.ToString().Trim();
                }
                catch { }
                try
                {
                    if (inv_noAutoAddCheck.Checked)
                    {
                        // Runs only when inv_noAutoAddCheck is ticked. The right-to-left match
                        // finds the trailing digits: "INV0099" gives "0099", which becomes 100.
                        // The first 7 − 3 = 4 characters "INV0" are then joined with "100" to give
                        // "INV0100". Text without trailing digits is left as Add() set it.
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\d+$", System.Text.RegularExpressions.RegexOptions.RightToLeft);
                        System.Text.RegularExpressions.Match m = regex.Match(t);
                        if (m.Success)
                        {
                            int index = Convert.ToInt32(m.Value);
                            index++;
                            inv_no.Text = t.Substring(0, t.Length - index.ToString().Trim().Length) + index.ToString().Trim();
                        }
                    }
                }
                catch { }
                // Focus goes back to bsm so the next declaration can be picked. The fresh entry
                // counts as unedited.
                bsm.Focus();
                isEdit = false;
            }
            else
            {
                // isEdit is cleared before DialogResult is set. Setting DialogResult closes a
                // modal form, and TssbForm_FormClosing would otherwise ask about unsaved changes.
                isEdit = false;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Moves focus on once a text box is filled to MaxLength, so fixed-length fields can be
        /// typed without pressing Tab. Every change marks the form as edited. The sender must be a
        /// TextBox.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
            isEdit = true;
        }

        /// <summary>
        /// Shared key handler for the header fields: Up moves back, Return moves forward, and
        /// Backspace in an empty box moves back.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up: this.SelectNextControl(sender as Control, false, true, false, false); break;

                case Keys.Return:
                    // When CheckCkshFlag is true, Return on yb_hl with a value of 0 keeps focus
                    // there, so a zero rate cannot be passed over with Return. double.Parse throws
                    // on empty text.
                    if (serverobj.CheckCkshFlag() && sender == yb_hl && double.Parse(yb_hl.Text) == 0)
                        return;
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    // The last header field is salesMan when it is visible, otherwise note; &&
                    // binds tighter than || here. Return there jumps to the purchase grid on
                    // tabPage1. If nothing is selected it selects the last row, then opens the
                    // editor on column 0.
                    if (salesMan.Visible && sender == salesMan || !salesMan.Visible && sender == note)
                    {
                        tabControl1.SelectedTab = tabPage1;
                        if (jhTable.SelectedItems.Count == 0) jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                        jhTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 0;
                        ShowControl();
                    }
                    break;
                case Keys.Back:
                    // Read-only boxes count as empty, so Backspace walks back through them too.
                    if (sender is TextBox && ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)) this.SelectNextControl(sender as Control, false, true, false, false);
                    break;
            }
        }

        #region 进货表格处理
        /// <summary>
        /// Selection changes and clicks both reposition the overlay editor onto the current row and
        /// column.
        /// </summary>
        private void ZyfpTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void ZyfpTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// The click point is kept so GetColumnIndex can map it to a column. The next ShowControl
        /// then opens the editor under the clicked cell.
        /// </summary>
        private void ZyfpTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(jhTable, MousePoint);
        }

        private void ZyfpTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D: if (e.Control) DownloadZyfp(); break;
                case Keys.I: if (e.Control) ImportZyfp(); break;
                // Up steps back only while ColIndex is above 5. From 6 it moves to 5 and stops
                // there.
                case Keys.Up: if (ColIndex > 5) { ColIndex--; ShowControl(); } break;
                case Keys.Return:
                    if (e.Control && sender.Equals(qnt))
                    {
                        if (jhTable.SelectedItems.Count > 0)
                            QntConvert();
                    }
                    else
                    {
                        // Return on bgd_no with nothing selected leaves the grid. Focus goes to
                        // jxs_date on tabPage3 when CheckCkshFlag is true, otherwise to button4
                        // (save and add) if it is enabled, else to button1. Execution still falls
                        // through to the column stepping below.
                        if (sender == bgd_no && bgd_no.SelectedIndex == -1)
                        {
                            if (serverobj.CheckCkshFlag())
                            {
                                tabControl1.SelectedTab = tabPage3;
                                jxs_date.Focus();
                            }
                            else
                            {
                                if (button4.Enabled)
                                    button4.Focus();
                                else
                                    button1.Focus();
                            }
                        }

                        // An unresolved zyfp_no or cmcode entry keeps focus, so Return cannot move
                        // past it.
                        if (sender == zyfp_no && zyfp_no.SelectedIndex == -1) return;
                        if (sender == cmcode && cmcode.SelectedIndex == -1) return;
                        // Return steps through columns 0, 1, 4, 5, 6, 7, 8, 9. Columns 2 and 3
                        // hold cmname and cmunit, which are filled from cmcode. Return on column 9
                        // wraps to column 0 of the next row.
                        if (ColIndex < 9)
                        {
                            ColIndex++;
                            if (ColIndex == 2) ColIndex = 4;
                            if (ColIndex == 10) ColIndex = 0;
                        }
                        else
                        {
                            ColIndex = 0;
                            // The next row is selected only when the current one is not the last.
                            // On the last row, selection stays put and the editor returns to
                            // column 0.
                            if (jhTable.SelectedItems == null) jhTable.Items[0].Selected = true;
                            else if (jhTable.SelectedItems[0].Index < jhTable.Items.Count - 1)
                                jhTable.Items[jhTable.SelectedItems[0].Index + 1].Selected = true;
                        }
                        ShowControl();
                    }
                    break;
            }
        }

        /// <summary>
        /// When the typed text matches no item and has at least ZyfpMatchLength characters,
        /// candidates are fetched with the control's wildcard character replaced by "%".
        /// </summary>
        private void zyfp_no_TextChanged(object sender, EventArgs e)
        {
            if (zyfp_no.MatchIndex == -1 && zyfp_no.Text.Length >= ZyfpMatchLength)
            {
                GetZyfp(zyfp_no.Text.Replace(zyfp_no.Wildcard, "%"));
            }
        }

        /// <summary>
        /// The three jcObj lists are emptied first, so rows from the previous declaration cannot be
        /// saved under the new one. Both grids are then rebuilt with a single blank row through
        /// AddItem(..., null, -1, 0). isEdit is set even if loading failed.
        /// </summary>
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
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
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            isEdit = true;
        }

        /// <summary>
        /// Reselecting the same code does nothing. A new declaration line clears the row's
        /// commodity data, resets sz to "V", and reloads the cmcode list for this bsm and bgd_no
        /// pair.
        /// </summary>
        private void bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (bgd_no.SelectedIndex >= 0 && tssbInfo.bgd_no != bgd_no.SelectedItem.code)
                {
                    tssbInfo.bgd_no = bgd_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[0].Text = bgd_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[10].Text = "";
                    jhTable.SelectedItems[0].SubItems[11].Text = "";
                    tssbInfo.sz = "V";
                    tssbInfo.cmcode = "";
                    tssbInfo.cmname = "";
                    tssbInfo.cmunit = "";
                    jhTable.SelectedItems[0].SubItems[1].Text = "";
                    jhTable.SelectedItems[0].SubItems[2].Text = "";
                    jhTable.SelectedItems[0].SubItems[3].Text = "";
                    jhTable.SelectedItems[0].SubItems[4].Text = "V";
                    GetCmcode(bsm.SelectedItem.code, bgd_no.SelectedItem.code, cmcode);
                    // Preselects the commodity already used by an export row with the same bgd_no.
                    // When several export rows match, the last one wins.
                    for (int i = 0; i < ckTable.Items.Count; i++)
                    {
                        TssbData data = (ckTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (data.bgd_no == tssbInfo.bgd_no)
                            cmcode.SelectedItem = new ItemStruct(0, data.cmcode, data.cmname);
                    }
                    // A row without an invoice has no source for amount or tax, so both are
                    // zeroed.
                    if (tssbInfo.zyfp_no == "")
                    {
                        tssbInfo.amt = 0;
                        jhTable.SelectedItems[0].SubItems[7].Text = "0.00";
                        tssbInfo.se = 0;
                        jhTable.SelectedItems[0].SubItems[8].Text = "0.00";
                    }
                    // Filling the trailing blank row turns it into a real row, so a new blank row
                    // is appended. Loops elsewhere stop at Items.Count - 1 to skip that blank row.
                    if (jhTable.SelectedItems[0].Index == jhTable.Items.Count - 1)
                    {
                        AddItem(jhTable, null, -1, 0);
                    }
                    CountNumber();
                    isEdit = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Unit and rate are looked up for the lj_date value, and Convert.ToDateTime throws if it
        /// is not a date. Both are then copied to every purchase row (except the blank one) and
        /// every export row with the same bgd_no, keeping one commodity per declaration line.
        /// Export rows get code, name and unit but not tsl.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (cmcode.SelectedIndex >= 0 && tssbInfo.cmcode != cmcode.SelectedItem.code)
                {
                    tssbInfo.cmcode = cmcode.SelectedItem.code;
                    tssbInfo.cmname = cmcode.SelectedItem.name;
                    tssbInfo.cmunit = serverobj.GetCmunit(tssbInfo.cmcode, Convert.ToDateTime(lj_date.Text));
                    tssbInfo.tsl = serverobj.GetCmtsl(tssbInfo.cmcode, tssbInfo.sz, Convert.ToDateTime(lj_date.Text));
                    for (int i = 0; i < jhTable.Items.Count - 1; i++)
                    {
                        TssbData data = (jhTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (data.bgd_no == tssbInfo.bgd_no)
                        {
                            data.cmcode = tssbInfo.cmcode;
                            data.cmname = tssbInfo.cmname;
                            data.cmunit = tssbInfo.cmunit;
                            data.tsl = tssbInfo.tsl;
                            jhTable.Items[i].SubItems[1].Text = tssbInfo.cmcode;
                            jhTable.Items[i].SubItems[2].Text = tssbInfo.cmname;
                            jhTable.Items[i].SubItems[3].Text = tssbInfo.cmunit;
                            ShowTsInfo(data, jhTable.Items[i]);
                        }
                    }
                    for (int i = 0; i < ckTable.Items.Count; i++)
                    {
                        TssbData data = (ckTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (data.bgd_no == tssbInfo.bgd_no)
                        {
                            data.cmcode = tssbInfo.cmcode;
                            data.cmname = tssbInfo.cmname;
                            data.cmunit = tssbInfo.cmunit;
                            ckTable.Items[i].SubItems[1].Text = tssbInfo.cmcode;
                            ckTable.Items[i].SubItems[2].Text = tssbInfo.cmname;
                            ckTable.Items[i].SubItems[3].Text = tssbInfo.cmunit;
                        }
                    }
                    CountNumber();

                    // The quantity is filled in only while the row still has 0 and qntCheck is
                    // ticked. The value from GetQnt is rounded to 4 places, matching the "0.0000"
                    // display.
                    if (tssbInfo.qnt == 0 && qntCheck.Checked)
                        tssbInfo.qnt = Server.Round(GetQnt(tssbInfo.bgd_no), 4);
                    jhTable.SelectedItems[0].SubItems[1].Text = tssbInfo.cmcode;
                    jhTable.SelectedItems[0].SubItems[2].Text = tssbInfo.cmname;
                    jhTable.SelectedItems[0].SubItems[3].Text = tssbInfo.cmunit;
                    jhTable.SelectedItems[0].SubItems[6].Text = tssbInfo.qnt.ToString("0.0000");
                    ShowTsInfo(tssbInfo, jhTable.SelectedItems[0]);
                    CountNumber();
                    isEdit = true;

                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// The rate is fetched again without an equality check, because GetCmtsl takes sz as well
        /// as the commodity code.
        /// </summary>
        private void sz_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.sz = sz.Text;
                jhTable.SelectedItems[0].SubItems[4].Text = sz.Text;
                tssbInfo.tsl = serverobj.GetCmtsl(tssbInfo.cmcode, tssbInfo.sz, Convert.ToDateTime(lj_date.Text));
                ShowTsInfo(tssbInfo, jhTable.SelectedItems[0]);
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// The amount and tax still available on the invoice start as je − sb_je and se − sb_se.
        /// What other grid rows already take from the same invoice is then subtracted; the selected
        /// row is excluded. Example: je 1000, sb_je 200, another row holding 300 leaves amt 500.
        /// </summary>
        private void zyfp_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (zyfp_no.SelectedIndex >= 0 && tssbInfo.zyfp_no != zyfp_no.SelectedItem.code)
                {
                    DataTable data = serverobj.GetZyfp(zyfp_no.SelectedItem.code);
                    if (data.Rows.Count > 0)
                    {
                        tssbInfo.amt = Convert.ToDouble(data.Rows[0]["je"]) - Convert.ToDouble(data.Rows[0]["sb_je"]);
                        tssbInfo.se = Convert.ToDouble(data.Rows[0]["se"]) - Convert.ToDouble(data.Rows[0]["sb_se"]);

                        for (int i = 0; i < jhTable.Items.Count - 1; i++)
                        {
                            TssbData _tssbInfo = (jhTable.Items[i] as VoucherListViewItem).TssbInfo;
                            if (_tssbInfo.zyfp_no == zyfp_no.SelectedItem.code && jhTable.Items[i] != jhTable.SelectedItems[0])
                            {
                                tssbInfo.amt -= _tssbInfo.amt;
                                tssbInfo.se -= _tssbInfo.se;
                            }
                        }

                        // With amt at 0, zsl keeps its previous value. Otherwise zsl = se / amt to
                        // 2 places: amt 1000 and se 126 give 0.126, so zsl is 0.13.
                        if (tssbInfo.amt != 0)
                        {
                            tssbInfo.zsl = Server.Round(tssbInfo.se / tssbInfo.amt, 2);
                            // Makes amt × zsl agree with se. For amt 1000, se 126, zsl 0.13, the
                            // product 130 exceeds 126, so amt becomes 126 / 0.13 = 969.2308. For
                            // se 134 the product 130 falls short, so se becomes 130.
                            if (Server.Round(tssbInfo.amt * tssbInfo.zsl, 2) != tssbInfo.se)
                            {
                                if (Server.Round(tssbInfo.amt * tssbInfo.zsl, 2) > tssbInfo.se)
                                {
                                    tssbInfo.amt = Server.Round(tssbInfo.se / tssbInfo.zsl, 4);
                                }
                                else
                                {
                                    tssbInfo.se = Server.Round(tssbInfo.amt * tssbInfo.zsl, 4);
                                }
                            }
                        }

                        jhTable.SelectedItems[0].SubItems[7].Text = tssbInfo.amt.ToString("0.00");
                        jhTable.SelectedItems[0].SubItems[8].Text = tssbInfo.se.ToString("0.00");
                    }
                    // The invoice number is stored even when the lookup returned no rows. In that
                    // case amount and tax keep their previous values.
                    tssbInfo.zyfp_no = zyfp_no.SelectedItem.code;
                    jhTable.SelectedItems[0].SubItems[5].Text = zyfp_no.SelectedItem.code;
                    ShowTsInfo(tssbInfo, jhTable.SelectedItems[0]);
                    // Shows a notice when the invoice date kprq is more than 90 days after
                    // lj_date. The save is not blocked.
                    if (data.Rows.Count > 0 && Convert.ToDateTime(data.Rows[0]["kprq"]) > DateTime.Parse(lj_date.Text).AddDays(90))
                    {
                        MessageBox.Show(this, "开票日期超90天！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    isEdit = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void fp_TextChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void qnt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.qnt = Server.Round(Convert.ToDouble(qnt.Text), 4);
                jhTable.SelectedItems[0].SubItems[6].Text = Convert.ToDouble(qnt.Text).ToString("0.0000");
                CountNumber();
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// For sz "V" with a known zsl, the tax follows the amount: amt 1000 at zsl 0.13 gives se
        /// 130. Otherwise se is left untouched.
        /// </summary>
        private void amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.amt = Convert.ToDouble(amt.Text);
                jhTable.SelectedItems[0].SubItems[7].Text = Convert.ToDouble(amt.Text).ToString("0.00");
                if (tssbInfo.sz == "V" && tssbInfo.zsl != 0)
                {
                    tssbInfo.se = Server.Round(tssbInfo.amt * tssbInfo.zsl, 4);
                    jhTable.SelectedItems[0].SubItems[8].Text = tssbInfo.se.ToString("0.00");
                }
                ShowTsInfo(tssbInfo, jhTable.SelectedItems[0]);
                isEdit = true;

            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// A tax typed directly does not change amt. ShowTsInfo refreshes the row's derived
        /// display.
        /// </summary>
        private void se_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.se = Convert.ToDouble(se.Text);
                jhTable.SelectedItems[0].SubItems[8].Text = Convert.ToDouble(se.Text).ToString("0.00");
                ShowTsInfo(tssbInfo, jhTable.SelectedItems[0]);
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// The row note is kept in TssbInfo and in column 9.
        /// </summary>
        private void jh_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (jhTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.note = jh_note.Text;
                jhTable.SelectedItems[0].SubItems[9].Text = jh_note.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion

        /// <summary>
        /// Return on bsm moves on only once a declaration is chosen. Otherwise focus goes to the
        /// quick-entry panel when it is visible, preferring ScanCode over quickbsm.
        /// </summary>
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (bsm.SelectedIndex >= 0)
                    this.SelectNextControl(sender as Control, true, true, false, false);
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

        /// <summary>
        /// Save and close: Save(false) ends with DialogResult.OK. Errors such as rate parsing or
        /// lookup failures appear here, and the form stays open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                Save(false);
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Save and add: Save(true) starts the next entry with the batch kept and the numbers
        /// advanced.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                Save(true);
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void button6_Click(object sender, EventArgs e)
        {
            InsertRow();
        }

        /// <summary>
        /// Totals are recomputed after a row is removed.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            DelRow();
            CountNumber();
        }

        /// <summary>
        /// Text of exactly 18 characters that matches no list item is fetched through DownloadBgd.
        /// </summary>
        private void bsm_TextItemChanged(string text)
        {
            if (bsm.SelectedIndex == -1 && text.Length == 18)
                DownloadBgd(text);
        }

        /// <summary>
        /// Follows the same pattern as zyfp_no_TextChanged, using BgdMatchLength as the threshold.
        /// </summary>
        private void bsm_TextChanged(object sender, EventArgs e)
        {
            if (bsm.MatchIndex == -1 && bsm.Text.Length >= BgdMatchLength)
            {
                Getbgd(bsm.Text.Replace(bsm.Wildcard, "%"));
            }
        }

        #region 出口表格处理
        /// <summary>
        /// Records the click so ShowControl_ck opens the export editor under the clicked cell.
        /// </summary>
        private void ckTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(ckTable, MousePoint);
        }

        /// <summary>
        /// Export grid stepping: from 1, 2 becomes 4; from 4, 5 becomes 7; then 8. Return on 8
        /// wraps to column 1 of the next row, so the cycle is 1, 4, 7, 8 and column 0 is not
        /// visited. An ck_cmcode entry with no selection keeps focus.
        /// </summary>
        private void ckTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Return:
                    if (sender == ck_cmcode && ck_cmcode.SelectedIndex == -1) return;
                    if (ColIndex < 8)
                    {
                        ColIndex++;
                        if (ColIndex == 2) ColIndex = 4;
                        if (ColIndex == 5) ColIndex = 7;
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
                    break;
            }
        }

        private void ckTable_Click(object sender, EventArgs e)
        {
            ShowControl_ck();
        }

        private void ckTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl_ck();
        }

        /// <summary>
        /// The export quantity is stored unrounded but shown with 4 decimals. CountNumber refreshes
        /// the totals.
        /// </summary>
        private void ck_qnt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.qnt = Convert.ToDouble(ck_qnt.Text);
                ckTable.SelectedItems[0].SubItems[4].Text = Convert.ToDouble(ck_qnt.Text).ToString("0.0000");
                CountNumber();
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void ck_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.note = ck_note.Text;
                ckTable.SelectedItems[0].SubItems[7].Text = ck_note.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Changes the commodity of the selected export row. Code, name, unit and tsl are copied to
        /// purchase rows with the same bgd_no (except the blank row), but not to other export rows.
        /// </summary>
        private void ck_cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                if (ck_cmcode.SelectedIndex >= 0 && tssbInfo.cmcode != ck_cmcode.SelectedItem.code)
                {
                    tssbInfo.cmcode = ck_cmcode.SelectedItem.code;
                    tssbInfo.cmname = ck_cmcode.SelectedItem.name;
                    tssbInfo.cmunit = serverobj.GetCmunit(tssbInfo.cmcode, Convert.ToDateTime(lj_date.Text));
                    tssbInfo.tsl = serverobj.GetCmtsl(tssbInfo.cmcode, tssbInfo.sz, Convert.ToDateTime(lj_date.Text));
                    ckTable.SelectedItems[0].SubItems[1].Text = tssbInfo.cmcode;
                    ckTable.SelectedItems[0].SubItems[2].Text = tssbInfo.cmname;
                    ckTable.SelectedItems[0].SubItems[3].Text = tssbInfo.cmunit;

                    for (int i = 0; i < jhTable.Items.Count - 1; i++)
                    {
                        TssbData data = (jhTable.Items[i] as VoucherListViewItem).TssbInfo;
                        if (data.bgd_no == tssbInfo.bgd_no)
                        {
                            data.cmcode = tssbInfo.cmcode;
                            data.cmname = tssbInfo.cmname;
                            data.cmunit = tssbInfo.cmunit;
                            data.tsl = tssbInfo.tsl;
                            jhTable.Items[i].SubItems[1].Text = tssbInfo.cmcode;
                            jhTable.Items[i].SubItems[2].Text = tssbInfo.cmname;
                            jhTable.Items[i].SubItems[3].Text = tssbInfo.cmunit;
                            ShowTsInfo(data, jhTable.Items[i]);
                        }
                    }
                    CountNumber();
                    isEdit = true;
                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Keeps the column widths of hzTable in step with jhTable, index by index, so hzTable
        /// needs at least as many columns.
        /// </summary>
        private void jhTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        { hzTable.Columns[e.ColumnIndex].Width = e.NewWidth; }

        /// <summary>
        /// Relies on the rows of bsm.Tag being in the same order as the bsm items. A DBNull ht_no
        /// fails the string cast and shows the error box.
        /// </summary>
        private void inv_noCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (inv_noCheck.Checked && bsm.SelectedIndex >= 0)
                {
                    DataRow data = (bsm.Tag as DataTable).Rows[bsm.SelectedIndex];
                    inv_no.Text = (string)data["ht_no"];
                }
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Stores the selected index as the row's flag and shows the option text in column 8.
        /// </summary>
        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = (ckTable.SelectedItems[0] as VoucherListViewItem).TssbInfo;
                tssbInfo.sb_flag = sb_flag.SelectedIndex;
                ckTable.SelectedItems[0].SubItems[8].Text = sb_flag.Text;
                isEdit = true;
            }
            catch (Exception ex) { MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        #endregion

        /// <summary>
        /// Answering No cancels the close, which also covers a Save that ended in DialogResult.OK.
        /// </summary>
        private void TssbForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isEdit && MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A currency name of 美元 (US dollar) means the foreign rate is the USD rate, so usd_hl
        /// mirrors it. Export amounts are then recomputed.
        /// </summary>
        private void yb_hl_TextChanged(object sender, EventArgs e)
        {
            isEdit = true;
            if (biname.Text == "美元")
                usd_hl.Text = yb_hl.Text;

            CountMoney_ck();
        }

        /// <summary>
        /// Both invoice boxes, on the form and on the quick panel, share one minimum match length.
        /// </summary>
        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            zyfp_no.MinMatchLength = (int)numericUpDown1.Value;
            quickzyfp_no.MinMatchLength = (int)numericUpDown1.Value;
        }

        /// <summary>
        /// Records the click so GetColumnIndex can map it to a shTable column.
        /// </summary>
        private void shTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(shTable, MousePoint);
        }

        /// <summary>
        /// Keeps the column widths of shhzTable aligned with shTable, index by index.
        /// </summary>
        private void shTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        { shhzTable.Columns[e.ColumnIndex].Width = e.NewWidth; }
    }
}
