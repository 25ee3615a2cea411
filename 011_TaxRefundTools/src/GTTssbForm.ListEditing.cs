/*
 * Provides in-place cell editing, loading and saving for the form's three ListView grids: jhTable,
 * ckTable and shTable. Each ShowControl variant hides the editors, then lays the one editor
 * matching ColIndex over the selected cell and fills it from that row's TssbData. ShowData fills
 * the grids from a WMTssb record, keeps it in jcObj, then calls AddItem/AddItem_sh and the totals.
 * Add clears the form and starts a fresh jcObj the same way. AutoSave copies the header fields
 * into jcObj, saves it through serverobj, resets the form and advances the ldlp_no and inv_no
 * counters. RowIndex, ColIndex, jcObj and isEdit are shared form state.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using JalteRel.WinForm;
using InvoiceAssistant.Business;

namespace TaxRefundTools
{
    public partial class GTTssbForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the editor for the selected jhTable row at ColIndex, using the TssbData kept in
        /// the row's TssbInfo. Only columns 0, 1 and 4 to 9 have an editor; any other column leaves
        /// every editor hidden. Every column except 0 returns early while the row has no bgd_no, so
        /// bgd_no must be chosen before anything else on that row can be edited.
        /// </summary>
        private void ShowControl()
        {
            // All editors are hidden before one is shown, so at most one is visible. When no row
            // is selected they all stay hidden.
            bgd_no.Visible = false;
            cmcode.Visible = false;
            sz.Visible = false;
            zyfp_no.Visible = false;
            fp.Visible = false;
            qnt.Visible = false;
            amt.Visible = false;
            se.Visible = false;
            jh_note.Visible = false;
            ck_cmcode.Visible = false;
            ck_qnt.Visible = false;
            ck_note.Visible = false;
            if (jhTable.SelectedItems.Count > 0)
            {
                jhTable.SelectedItems[0].EnsureVisible();
                // RowIndex is shared form state and records which row the editor now belongs to.
                RowIndex = jhTable.SelectedItems[0].Index;
                Belsadex.Common.TssbData p = ((Belsadex.Common.VoucherListViewItem)(jhTable.SelectedItems[0])).TssbInfo;
                switch (ColIndex)
                {
                    case 0:
                        {
                            // The list-style editors are placed with offsets (-1, 0) and a size
                            // adjustment of (3, 0). The text-box editors below use (2, 3) and (-3,
                            // 0).
                            bgd_no.Location = this.GetControlLocation(jhTable, ColIndex, -1, 0);
                            bgd_no.Size = GetControlSize(jhTable, ColIndex, 3, 0);
                            // Adding the editor to jhTable.Controls makes the list its parent, so
                            // Location is measured in the list's client coordinates.
                            jhTable.Controls.Add(bgd_no);
                            bgd_no.Visible = true;
                            bgd_no.Focus();
                            // An empty bgd_no clears the selection rather than selecting an empty
                            // item.
                            if (p.bgd_no != "")
                                bgd_no.SelectedItem = new JalteRel.WinForm.ItemStruct(0, p.bgd_no, "");
                            else
                                bgd_no.SelectedIndex = -1;
                            break;
                        }
                    case 1:
                        {
                            // A row without bgd_no cannot have its other cells edited; returning
                            // here leaves all editors hidden.
                            if (p.bgd_no == "")
                                return;
                            // The cmcode choices depend on both the selected bsm and the row's
                            // bgd_no, so they are reloaded each time the editor opens.
                            GetCmcode(bsm.SelectedItem.code, p.bgd_no, cmcode);
                            cmcode.Location = this.GetControlLocation(jhTable, ColIndex, -1, 0);
                            cmcode.Size = this.GetControlSize(jhTable, ColIndex, 3, 0);
                            jhTable.Controls.Add(cmcode);
                            cmcode.Visible = true;
                            cmcode.Focus();
                            // The current value is selected by building an item from the row's own
                            // code and name.
                            cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, p.cmcode, p.cmname);
                            break;
                        }
                    case 4:
                        {
                            if (p.bgd_no == "")
                                return;
                            sz.Location = this.GetControlLocation(jhTable, ColIndex, -1, 0);
                            sz.Size = this.GetControlSize(jhTable, ColIndex, 3, 0);
                            jhTable.Controls.Add(sz);
                            sz.Text = p.sz;
                            sz.Visible = true;
                            sz.Focus();
                            sz.Text = p.sz;
                            break;
                        }
                    case 5:
                        {
                            if (p.bgd_no == "")
                                return;
                            zyfp_no.Location = this.GetControlLocation(jhTable, ColIndex, -1, 0);
                            zyfp_no.Size = this.GetControlSize(jhTable, ColIndex, 3, 0);
                            jhTable.Controls.Add(zyfp_no);
                            zyfp_no.Visible = true;
                            zyfp_no.Focus();
                            // When the row already has a zyfp_no, GetZyfp is called with it before
                            // it is selected. Otherwise both zyfp_no and quickzyfp_no lose their
                            // items.
                            if (p.zyfp_no != "")
                            {
                                GetZyfp(p.zyfp_no);
                                zyfp_no.SelectedItem = new JalteRel.WinForm.ItemStruct(0, p.zyfp_no, "");
                            }
                            else
                            {
                                zyfp_no.SelectedIndex = -1;
                                zyfp_no.Items.Clear();
                                quickzyfp_no.Items.Clear();
                            }
                            break;
                        }                        
                    case 6:
                        {
                            if (p.bgd_no == "")
                                return;
                            qnt.Location = this.GetControlLocation(jhTable, ColIndex, 2, 3);
                            qnt.Size = this.GetControlSize(jhTable, ColIndex, -3, 0);
                            jhTable.Controls.Add(qnt);
                            // The editor shows qnt with default formatting, while ShowData writes
                            // the cell with four decimals.
                            qnt.Text = p.qnt.ToString();
                            qnt.Visible = true;
                            qnt.Focus();
                            break;
                        }
                    case 7:
                        {
                            if (p.bgd_no == "")
                                return;
                            amt.Location = this.GetControlLocation(jhTable, ColIndex, 2, 3);
                            amt.Size = this.GetControlSize(jhTable, ColIndex, -3, 0);
                            jhTable.Controls.Add(amt);
                            amt.Text = p.amt.ToString();
                            amt.Visible = true;
                            amt.Focus();
                            break;
                        }
                    case 8:
                        {
                            if (p.bgd_no == "")
                                return;
                            se.Location = this.GetControlLocation(jhTable, ColIndex, 2, 3);
                            se.Size = this.GetControlSize(jhTable, ColIndex, -3, 0);
                            jhTable.Controls.Add(se);
                            se.Text = p.se.ToString();
                            se.Visible = true;
                            se.Focus();
                            break;
                        }
                    case 9:
                        {
                            if (p.bgd_no == "")
                                return;
                            jh_note.Location = this.GetControlLocation(jhTable, ColIndex, 2, 3);
                            jh_note.Size = this.GetControlSize(jhTable, ColIndex, -3, 0);
                            jhTable.Controls.Add(jh_note);
                            jh_note.Text = p.note;
                            jh_note.Visible = true;
                            jh_note.Focus();
                            break;
                        }
                }

            }
        }
       
        /// <summary>
        /// Same editing scheme for ckTable, but with no bgd_no guard, so any column that has an
        /// editor opens even on a row without bgd_no. sb_flag is hidden here as well, and columns 9
        /// and 10 open a dialog instead of an inline editor.
        /// </summary>
        private void ShowControl_ck()
        {
            bgd_no.Visible = false;
            cmcode.Visible = false;
            sz.Visible = false;
            zyfp_no.Visible = false;
            fp.Visible = false;
            qnt.Visible = false;
            amt.Visible = false;
            se.Visible = false;
            jh_note.Visible = false;
            ck_cmcode.Visible = false;
            ck_qnt.Visible = false;
            ck_note.Visible = false;
            sb_flag.Visible = false;
            if (ckTable.SelectedItems.Count > 0)
            {
                ckTable.SelectedItems[0].EnsureVisible();
                RowIndex = ckTable.SelectedItems[0].Index;
                Belsadex.Common.TssbData info = ((Belsadex.Common.VoucherListViewItem)ckTable.SelectedItems[0]).TssbInfo;
                switch (ColIndex)
                {
                    case 1:
                        {
                            // The row's bgd_no is passed even when it is empty.
                            GetCmcode(bsm.SelectedItem.code, info.bgd_no, ck_cmcode);
                            ck_cmcode.Location = this.GetControlLocation(ckTable, ColIndex, -1, 0);
                            ck_cmcode.Size = this.GetControlSize(ckTable, ColIndex, 3, 0);
                            ckTable.Controls.Add(ck_cmcode);
                            ck_cmcode.Visible = true;
                            ck_cmcode.Focus();
                            ck_cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, info.cmcode, info.cmname);
                            break;
                        }
                    case 4:
                        {
                            ck_qnt.Location = this.GetControlLocation(ckTable, ColIndex, 2, 3);
                            ck_qnt.Size = this.GetControlSize(ckTable, ColIndex, -3, 0);
                            ckTable.Controls.Add(ck_qnt);
                            ck_qnt.Text = info.qnt.ToString();
                            ck_qnt.Visible = true;
                            ck_qnt.Focus();
                            break;
                        }
                    case 7:
                        {
                            ck_note.Location = this.GetControlLocation(ckTable, ColIndex, 2, 3);
                            ck_note.Size = this.GetControlSize(ckTable, ColIndex, -3, 0);
                            ckTable.Controls.Add(ck_note);
                            ck_note.Text = info.note;
                            ck_note.Visible = true;
                            ck_note.Focus();
                            break;
                        }
                    case 8:
                        {
                            sb_flag.Location = this.GetControlLocation(ckTable, ColIndex, -1, 0);
                            sb_flag.Size = this.GetControlSize(ckTable, ColIndex, 3, 0);
                            ckTable.Controls.Add(sb_flag);
                            // The row's sb_flag is used directly as the list index. Its items must
                            // therefore be ordered like the 0, 1, 2 labels that ShowData writes
                            // into column 8.
                            sb_flag.SelectedIndex = info.sb_flag;
                            sb_flag.Visible = true;
                            sb_flag.Focus();
                            break;
                        }
                    case 9:
                    case 10:
                        {
                            // Columns 9 and 10 both open the same dialog, prefilled from the cells
                            // rather than from the TssbData. Cancelling leaves the row unchanged.
                            YwlxInputForm y = new YwlxInputForm(cpcode);
                            y.YwlxCode = ckTable.SelectedItems[0].SubItems[9].Text;
                            y.YwlxName = ckTable.SelectedItems[0].SubItems[10].Text;
                            if (y.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                // On OK the row's TssbData is changed in place and both cells are
                                // rewritten to match. isEdit then marks the record as changed.
                                info.ywlxcode = y.YwlxCode;
                                info.ywlxname = y.YwlxName;
                                ckTable.SelectedItems[0].SubItems[9].Text = info.ywlxcode;
                                ckTable.SelectedItems[0].SubItems[10].Text = info.ywlxname;
                                isEdit = true;
                            }
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// Same editing scheme for shTable, with its own editors and column layout. Only shTable's
        /// six editors are hidden, so editors already opened in the other grids keep their state.
        /// Apart from column 0, each column needs bgd_no to be set.
        /// </summary>
        private void ShowControl_sh()
        {
            sh_bgd_no.Visible = false;
            srpz_no.Visible = false;
            busicode.Visible = false;
            sh_yb_amt.Visible = false;
            sh_yb_hl.Visible = false;
            sh_note.Visible = false;
            if (shTable.SelectedItems.Count > 0)
            {
                shTable.SelectedItems[0].EnsureVisible();
                RowIndex = shTable.SelectedItems[0].Index;
                Belsadex.Common.TssbData p = ((Belsadex.Common.VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                switch (ColIndex)
                {
                    case 0:
                        {
                            sh_bgd_no.Location = this.GetControlLocation(shTable, ColIndex, -1, 0);
                            sh_bgd_no.Size = GetControlSize(shTable, ColIndex, 3, 0);
                            shTable.Controls.Add(sh_bgd_no);
                            sh_bgd_no.Visible = true;
                            sh_bgd_no.Focus();
                            if (p.bgd_no != "")
                                sh_bgd_no.SelectedItem = new JalteRel.WinForm.ItemStruct(0, p.bgd_no, "");
                            else
                                sh_bgd_no.SelectedIndex = -1;
                            break;
                        }
                    case 1:
                        {
                            if (p.bgd_no == "")
                                return;
                            srpz_no.Location = this.GetControlLocation(shTable, ColIndex, 2, 3);
                            srpz_no.Size = this.GetControlSize(shTable, ColIndex, -3, 0);
                            shTable.Controls.Add(srpz_no);
                            srpz_no.Text = p.srpz_no;
                            srpz_no.Visible = true;
                            srpz_no.Focus();
                            break;
                        }
                    case 2:
                        {
                            if (p.bgd_no == "")
                                return;
                            busicode.Location = this.GetControlLocation(shTable, ColIndex, -1, 0);
                            busicode.Size = this.GetControlSize(shTable, ColIndex, 3, 0);
                            shTable.Controls.Add(busicode);
                            busicode.Visible = true;
                            busicode.Focus();
                            // The editor item takes its code from p.sb_no and its text from
                            // p.busicode.
                            busicode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, p.sb_no, p.busicode);
                            break;
                        }
                    case 4:
                        {
                            if (p.bgd_no == "")
                                return;
                            sh_yb_amt.Location = this.GetControlLocation(shTable, ColIndex, 2, 3);
                            sh_yb_amt.Size = this.GetControlSize(shTable, ColIndex, -3, 0);
                            shTable.Controls.Add(sh_yb_amt);
                            // The sh_yb_amt editor is filled from the row's amt field.
                            sh_yb_amt.Text = p.amt.ToString();
                            sh_yb_amt.Visible = true;
                            sh_yb_amt.Focus();
                            break;
                        }
                    case 5:
                        {
                            if (p.bgd_no == "")
                                return;
                            sh_yb_hl.Location = this.GetControlLocation(shTable, ColIndex, 2, 3);
                            sh_yb_hl.Size = this.GetControlSize(shTable, ColIndex, -3, 0);
                            shTable.Controls.Add(sh_yb_hl);
                            sh_yb_hl.Text = p.yb_hl.ToString();
                            sh_yb_hl.Visible = true;
                            sh_yb_hl.Focus();
                            break;
                        }
                    case 8:
                        {
                            if (p.bgd_no == "")
                                return;
                            sh_note.Location = this.GetControlLocation(shTable, ColIndex, 2, 3);
                            sh_note.Size = this.GetControlSize(shTable, ColIndex, -3, 0);
                            shTable.Controls.Add(sh_note);
                            sh_note.Text = p.note;
                            sh_note.Visible = true;
                            sh_note.Focus();
                            break;
                        }
                }

            }
        }
      
        /// <summary>
        /// Resets the header text fields and the bsm selection, hides the jh and ck editors and
        /// empties all four grids. Any exception is shown in a message box instead of being thrown.
        /// </summary>
        private void ClearText()
        {
            try
            {
                // Tag is reset to 0 as part of returning the form to its empty state.
                this.Tag = 0;
                cjname.Text = "";
                ht_no.Text = "";
                lj_date.Text = "";
                sb_ym.Text = "";
                sb_pc.Text = "";
                ldlp_no.Text = "";
                hgdjc_no.Text = "";
                inv_no.Text = "";
                dlzm_no.Text = "";
                yqshzm_no.Text = "";
                note.Text = "";
                salesMan.Text = "";

                bsm.SelectedIndex = -1;
                bsm.Focus();

                bgd_no.Visible = false;
                cmcode.Visible = false;
                sz.Visible = false;
                zyfp_no.Visible = false;
                fp.Visible = false;
                qnt.Visible = false;
                amt.Visible = false;
                se.Visible = false;
                jh_note.Visible = false;
                ck_cmcode.Visible = false;
                ck_note.Visible = false;
                ck_qnt.Visible = false;
                sb_flag.Visible = false;
                jhTable.Items.Clear();
                BgdTable.Items.Clear();
                ckTable.Items.Clear();
                shTable.Items.Clear();
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Starts a new record. ClearText runs first so the grids are empty before a fresh jcObj is
        /// created. AddItem and AddItem_sh are then called with no data and index -1, the same
        /// calls ShowData makes after loading a record.
        /// </summary>
        private void Add()
        {
            ClearText();
            jcObj = new Belsadex.Common.WMTssb();
            AddItem(jhTable, null, -1, 0);
            AddItem_sh(shTable, null, -1, 0);
        }
        /// <summary>
        /// Writes a capped rate into column 10 of a jhTable row and an amount into column 11, then
        /// refreshes the totals. A zsl of 0 means no cap. When sz is "V", the cap is zsl*100 and
        /// the amount is divided by 100. Example: sz "V", zsl 0.13, tsl 15 gives a cap of 13, so
        /// column 10 is "13.00"; with amt 1000, column 11 is 13*1000/100 = "130.00".
        /// </summary>
        private void ShowTsInfo(Belsadex.Common.TssbData p, ListViewItem item)
        {
            if (p.sz == "V")
            {
                if (p.zsl == 0 || p.tsl <= p.zsl * 100)
                    item.SubItems[10].Text = p.tsl.ToString("0.00");
                else
                    item.SubItems[10].Text = (p.zsl * 100).ToString("0.00");
                // The amount is computed from the formatted text of column 10, so the rate is
                // already rounded to two decimals, and amt is rounded to two places first.
                item.SubItems[11].Text = (Convert.ToDouble(item.SubItems[10].Text) * Belsadex.Common.Server.Round(p.amt, 2) / 100).ToString("0.00");
            }
            else
            {
                // For any other sz, tsl is capped by zsl directly. Example: zsl 5, tsl 3 gives
                // "3.00"; with amt 200.456 rounded to 200.46, column 11 becomes 3*200.46 =
                // "601.38".
                if (p.zsl == 0 || p.tsl <= p.zsl)
                    item.SubItems[10].Text = p.tsl.ToString("0.00");
                else
                    item.SubItems[10].Text = p.zsl.ToString("0.00");
                item.SubItems[11].Text = (Convert.ToDouble(item.SubItems[10].Text) * Belsadex.Common.Server.Round(p.amt, 2)).ToString("0.00");
            }
            // CountMoney runs on every call, so ShowData recounts once per jhTable row.
            CountMoney();
        }
        /// <summary>
        /// Loads a saved record into the form: header fields first, then one row per list entry in
        /// ckTable, jhTable and shTable. Each row keeps its TssbData in TssbInfo for later editing.
        /// Any exception is reported in a message box and stops the rest of the load.
        /// </summary>
        private void ShowData(Belsadex.Common.WMTssb value)
        {
            try
            {
                ClearText();
                // Getbgd is called with the record's bsm before bsm is selected.
                Getbgd(value.bsm);
                // The bsm item takes its text from serverobj.GetHt_no for the same bsm.
                bsm.SelectedItem = new JalteRel.WinForm.ItemStruct(0, value.bsm, serverobj.GetHt_no(value.bsm));
                sb_ym.Text = value.sb_ym;
                sb_pc.Text = value.sb_pc;
                ldlp_no.Text = value.ldlp_no;
                jxs_date.Value = value.jxs_date;
                hgdjc_no.Text = value.hgdjc_no;
                ht_no.Text = value.htxy_no;
                inv_no.Text = value.inv_no;
                dlzm_no.Text = value.dlzm_no;
                yqshzm_no.Text = value.yqshzm_no;
                yb_hl.Text = Convert.ToDouble(value.yb_hl).ToString();
                usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();

                salesMan.Text = value.salesMan;
                note.Text = value.note;
                ckTable.Items.Clear();
                Belsadex.Common.TssbData p;
                string[] a;
                Belsadex.Common.VoucherListViewItem item;
                foreach (object pp in value.TssbList)
                {
                    p = (Belsadex.Common.TssbData)pp;
                    // Each row array is sized to the column count. Entries not assigned, such as
                    // a[6] here, stay null.
                    a = new string[ckTable.Columns.Count];
                    a[0] = p.bgd_no;
                    a[1] = p.cmcode;
                    a[2] = p.cmname;
                    a[3] = p.cmunit;
                    a[4] = p.qnt.ToString("0.0000");
                    a[5] = p.amt.ToString("0.00");
                    a[7] = p.note;
                    // Only sb_flag values 0, 1 and 2 get a label; any other value leaves column 8
                    // null.
                    switch (p.sb_flag)
                    {
                        case 0:
                            a[8] = "免税";
                            break;
                        case 1:
                            a[8] = "退税";
                            break;
                        case 2:
                            a[8] = "征税";
                            break;
                    }
                    a[9] = p.ywlxcode;
                    a[10] = p.ywlxname;
                    // TssbInfo keeps the data object on the row; the ShowControl methods read it
                    // back from there.
                    item = new Belsadex.Common.VoucherListViewItem(a);
                    item.TssbInfo = p;
                    item.ImageIndex = 0;
                    ckTable.Items.Add(item);
                }
                jhTable.Items.Clear();
                foreach (object pp in value.TsjhList)
                {
                    p = (Belsadex.Common.TssbData)pp;
                    a = new string[jhTable.Columns.Count];
                    a[0] = p.bgd_no;
                    a[1] = p.cmcode;
                    a[2] = p.cmname;
                    a[3] = p.cmunit;
                    a[4] = p.sz;
                    a[5] = p.zyfp_no;
                    a[6] = p.qnt.ToString("0.0000");
                    a[7] = p.amt.ToString("0.00");
                    a[8] = p.se.ToString("0.00");
                    a[9] = p.note;
                    item = new Belsadex.Common.VoucherListViewItem(a);
                    item.TssbInfo = p;
                    item.ImageIndex = 0;
                    // ShowTsInfo fills columns 10 and 11 before the row is added, so jhTable needs
                    // at least twelve columns.
                    ShowTsInfo(p, item);
                    jhTable.Items.Add(item);
                }
                shTable.Items.Clear();
                foreach (object pp in value.CkshList)
                {
                    p = (Belsadex.Common.TssbData)pp;
                    a = new string[shTable.Columns.Count];
                    a[0] = p.bgd_no;
                    a[1] = p.srpz_no;
                    a[2] = p.busicode;
                    a[3] = p.bicode;
                    a[4] = p.amt.ToString("0.00");
                    a[5] = p.yb_hl.ToString("0.00000");
                    a[6] = p.fh_user;
                    a[7] = p.fh_addr;
                    a[8] = p.note;
                    item = new Belsadex.Common.VoucherListViewItem(a);
                    item.TssbInfo = p;
                    item.ImageIndex = 0;
                    shTable.Items.Add(item);
                }
                // jcObj is replaced only after every grid has loaded. If an exception occurs
                // earlier, the previous object stays in place.
                jcObj = value;
                AddItem(jhTable, null, -1, 0);
                AddItem_sh(shTable, null, -1, 0);
                CountNumber();
                CountMoney_sh();
                // Loading a record is not an edit, so the changed flag is cleared last.
                isEdit = false;

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Calls AddItem for the selected jhTable row's index, then reopens the editor for ColIndex
        /// on the selected row.
        /// </summary>
        private void InsertRow()
        {
            if (jhTable.SelectedItems.Count > 0)
            {
                AddItem(jhTable, null, jhTable.SelectedItems[0].Index, 0);
                ShowControl();
            }

        }
        /// <summary>
        /// Deletes the selected jhTable row unless it is the last row, then selects the row that
        /// took its place. Example: with five rows and index 2 selected, four remain and index 2 is
        /// selected again. If the deleted row was the highest remaining index, the new last row is
        /// selected instead. If the grid ends up empty, one row is added back.
        /// </summary>
        private void DelRow()
        {
            if (jhTable.SelectedItems.Count > 0 && jhTable.SelectedItems[0].Index != jhTable.Items.Count - 1)
            {
                int rowindex = jhTable.SelectedItems[0].Index;
                RemoveItem(jhTable, jhTable.SelectedItems[0].Index);
                if (jhTable.Items.Count == 0)
                    AddItem(jhTable, null, 0, 0);
                else
                    if (rowindex < jhTable.Items.Count)
                        jhTable.Items[rowindex].Selected = true;
                    else
                        jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                ShowControl();
            }
        }

        /// <summary>
        /// shTable counterpart of InsertRow.
        /// </summary>
        private void InsertRow_sh()
        {
            if (shTable.SelectedItems.Count > 0)
            {
                AddItem_sh(shTable, null, shTable.SelectedItems[0].Index, 0);
                ShowControl_sh();
            }

        }
        /// <summary>
        /// shTable counterpart of DelRow, with the same rule that the last row is never deleted.
        /// </summary>
        private void DelRow_sh()
        {
            if (shTable.SelectedItems.Count > 0 && shTable.SelectedItems[0].Index != shTable.Items.Count - 1)
            {
                int rowindex = shTable.SelectedItems[0].Index;
                RemoveItem(shTable, shTable.SelectedItems[0].Index);
                if (shTable.Items.Count == 0)
                    AddItem_sh(shTable, null, 0, 0);
                else
                    if (rowindex < shTable.Items.Count)
                        shTable.Items[rowindex].Selected = true;
                    else
                        shTable.Items[shTable.Items.Count - 1].Selected = true;
                ShowControl_sh();
            }
        }
        /// <summary>
        /// Saves the current record and prepares the form for the next one. The save is refused
        /// silently unless every BgdTable row has numerically equal values in columns 4 and 5. A
        /// bsm that was already declared needs the user's confirmation. After saving, sb_ym and
        /// sb_pc are carried over, and ldlp_no and inv_no are advanced by one.
        /// </summary>
        private void AutoSave()
        {
            bool noSave = false;
            foreach (ListViewItem itm in BgdTable.Items)
            {
                // The cells are parsed as doubles, so a non-numeric cell throws here.
                if (double.Parse(itm.SubItems[5].Text) != double.Parse(itm.SubItems[4].Text))
                {
                    noSave = true;
                    break;
                }
            }
            if (noSave)
                return;

            jcObj.bsm = bsm.SelectedItem.code;
            jcObj.dlzm_no = dlzm_no.Text;
            jcObj.hgdjc_no = hgdjc_no.Text;
            // inv_no is stored in upper case.
            jcObj.inv_no = inv_no.Text.ToUpper();
            jcObj.ldlp_no = ldlp_no.Text;
            jcObj.jxs_date = jxs_date.Value;
            jcObj.note = note.Text;
            jcObj.sb_pc = sb_pc.Text;
            jcObj.sb_ym = sb_ym.Text;
            jcObj.yqshzm_no = yqshzm_no.Text;
            jcObj.yb_hl =Convert.ToDouble(yb_hl.Text);
            jcObj.usd_hl=Convert.ToDouble(usd_hl.Text);
            jcObj.Check();

            noSave = false;
            int i, j;
            for (i = 0; i < jhTable.Items.Count; i++)
            {
                for (j = i + 1; j < jhTable.Items.Count; j++)
                {
                    if (jhTable.Items[i].SubItems[5].Text == jhTable.Items[j].SubItems[5].Text)
                    {
                        noSave = true;
                        break;
                    }
                }
            }
            // The duplicate check runs only while bsm is enabled. It queries existing tssb rows
            // for the same bsm, with single quotes doubled so the value stays inside the SQL
            // literal.
            if (bsm.Enabled)
            {
                DataTable dt = serverobj.GetAllTssb("tssb.bsm='" + (jcObj.bsm ?? "").Replace("'", "''") + "'");
                if (dt.Rows.Count > 0)
                {
                    // The prompt shows sb_ym and sb_pc from the first matching row. Answering No
                    // abandons the save with nothing written.
                    if (MessageBox.Show(this, "该报关单已申报，申报年月“" + (string)dt.Rows[0]["sb_ym"] + "”，批次“" + (string)dt.Rows[0]["sb_pc"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
            }
            string sbym;
            string sbpc;
            string ldlpno;
            string invno;
            int num;
            // The header values are captured after saving but before Add, because Add clears those
            // fields through ClearText.
            serverobj.SaveTssb(jcObj);
            invno = inv_no.Text.Trim();
            sbym = sb_ym.Text;
            sbpc = sb_pc.Text;
            ldlpno = ldlp_no.Text.Trim();
            Add();
            // Only sb_ym and sb_pc are restored after the reset.
            sb_ym.Text = sbym;
            sb_pc.Text = sbpc;
            try
            {
                // ldlp_no is advanced as an integer, keeping the leading characters and so its
                // length. Example: "00099" becomes 100, and "00" plus "100" gives "00100". A
                // non-numeric value, or "9" growing to "10", throws, and the field stays empty.
                num = Convert.ToInt32(ldlpno);
                num++;
                ldlp_no.Text = ldlpno.Substring(0, ldlpno.Length - num.ToString().Trim().Length) + num.ToString().Trim();
            }
            catch
            {
            }
            try
            {
                // The trailing digit run of inv_no, found right to left, is incremented and
                // zero-padded to its old width. Example: "AB0099" matches "0099" at index 2,
                // giving "AB" plus "0100". Without trailing digits, or with a run too large for
                // Int32, inv_no stays empty.
                Regex regex = new Regex(@"\d+$", RegexOptions.RightToLeft);
                Match match = regex.Match(invno);
                if (match.Success)
                {
                    num = Convert.ToInt32(match.Value);
                    num++;
                    inv_no.Text = invno.Substring(0, match.Index) + num.ToString().Trim().PadLeft(match.Value.Length, '0');
                }
            }
            catch
            {
            }
            bsm.Focus();
            // The saved record counts as unchanged once the form has been reset.
            isEdit = false;
        }
        /// <summary>
        /// Shows text in a modal TimeMessageForm, passing 2 as its second argument.
        /// </summary>
        private void ShowTimeMessage(string text)
        {
            TimeMessageForm messageForm = new TimeMessageForm(text, 2);
            messageForm.ShowDialog(this);
        }
        /// <summary>
        /// Sends one row of header data for the current bsm to the server. The row uses the table
        /// layout that serverobj.CreateBgdPropertyTable returns. Any failure, including yb_hl or
        /// usd_hl text that will not convert, is shown in an error box and nothing is sent.
        /// </summary>
        private void SaveBgdProperty()
        {
            try
            {
                DataTable dt = serverobj.CreateBgdPropertyTable();
                DataRow row = dt.NewRow();
                row["cpcode"] = cpcode;
                row["bsm"] = bsm.SelectedItem.code;
                // Only the date part of jxs_date is stored.
                row["jxs_date"] = jxs_date.Value.Date;
                row["bgwt_no"] = "";

                // The IDNumber column is filled from the salesMan field.
                row["IDNumber"] = salesMan.Text;
                row["inv_no"] = inv_no.Text;
                row["yb_hl"] = Convert.ToDouble(yb_hl.Text);
                row["usd_hl"] = Convert.ToDouble(usd_hl.Text);
                row["memo"] = "";

                dt.Rows.Add(row);
                serverobj.SaveBgdProperty(dt);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,ex.Message,"业务员信息上传失败",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
           
        }
    }

}
