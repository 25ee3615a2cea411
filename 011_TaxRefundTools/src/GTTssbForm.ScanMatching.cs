/*
 * Routes scanned or typed codes to the matching loaders and edits the shTable and jhTable rows
 * that hold the match results. Codes from the ScanCode box, from the polled WxApp scan service and
 * from the quick-entry boxes all pass through MatchScanCode. It sends each code to AddBgd, AddInv
 * or AddZyfp by its length and shape. AddZyfp downloads an invoice, saves its header and splits
 * each line across the ckTable rows whose names score highest, using GetUnitRatio to convert
 * quantities. The shTable handlers keep each row's TssbInfo and its visible subitems in step,
 * recount totals and set isEdit. The shared ColIndex decides which editor control ShowControl_sh
 * shows next.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;

namespace TaxRefundTools
{
    public partial class GTTssbForm : System.Windows.Forms.Form
    {
        #region ckTable enum
        /// <summary>
        /// Column positions of ckTable rows, in subitem order starting at zero.
        /// </summary>
        public enum ckTableItemIndex : int
        {
            bgd_no = 0,
            cmcode,
            cmname,
            cmunit,
            qnt,
            amt,
            rmb_amt,
            note,
            sb_flag,
            ywlxcode,
            ywlxname
        }
        #endregion

        private void shTable_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowControl_sh();
        }

        private void shTable_Click(object sender, System.EventArgs e)
        {
            ShowControl_sh();
        }

        /// <summary>
        /// Inserts a new shTable row at the current position.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e)
        {
            InsertRow_sh();
        }

        /// <summary>
        /// Totals are recounted right after the delete so the summed amount no longer includes the
        /// removed row.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e)
        {
            DelRow_sh();
            CountMoney_sh();
        }

        /// <summary>
        /// Runs when the selected row gets a different declaration number. Any exception, such as
        /// no row being selected, is caught and shown in a message box.
        /// </summary>
        private void sh_bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                if (sh_bgd_no.SelectedIndex >= 0)
                {
                    // Choosing the number the row already has changes nothing, so re-selecting it
                    // keeps the entered amount and rate.
                    if (info.bgd_no != sh_bgd_no.SelectedItem.code)
                    {
                        info.bgd_no = sh_bgd_no.SelectedItem.code;
                        shTable.SelectedItems[0].SubItems[0].Text = sh_bgd_no.SelectedItem.code;

                        // A new declaration makes the old amount and rate meaningless, so both are
                        // zeroed in the display (subitems 4 and 5) and in TssbInfo.
                        shTable.SelectedItems[0].SubItems[4].Text = "0.00";
                        shTable.SelectedItems[0].SubItems[5].Text = "0.00000";
                        info.amt = 0;
                        info.yb_hl = 0;

                        // Each row after the first takes the previous row's srpz_no, so
                        // consecutive rows default to the same voucher number.
                        if (shTable.SelectedItems[0].Index > 0)
                        {
                            info.srpz_no = ((VoucherListViewItem)(shTable.Items[shTable.SelectedItems[0].Index - 1])).TssbInfo.srpz_no;
                            shTable.SelectedItems[0].SubItems[1].Text = info.srpz_no;
                        }
                        // Filling in the last row appends a blank row, so there is always an empty
                        // row to type into.
                        if (shTable.SelectedItems[0].Index == shTable.Items.Count - 1)
                        {
                            AddItem_sh(shTable, null, -1, 0);
                        }
                        CountMoney_sh();
                        isEdit = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the selected row from the server record for the chosen code. The available amount
        /// is the record's yb_amt minus its sb_yb_amt, minus what other rows with the same code and
        /// name already claim. Example: 1000 - 200 with another row holding 300 leaves 500.
        /// </summary>
        private void busicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                if (busicode.SelectedIndex >= 0)
                {
                    if (info.sb_no != busicode.SelectedItem.code)
                    {
                        DataTable dt = serverobj.GetCksh(busicode.SelectedItem.code);
                        if (dt.Rows.Count > 0)
                        {
                            info.bicode = (string)dt.Rows[0]["bicode"];
                            info.amt = Convert.ToDouble(dt.Rows[0]["yb_amt"]) - Convert.ToDouble(dt.Rows[0]["sb_yb_amt"]);
                            // The loop skips the selected row's own index, so its old amount is
                            // not subtracted from itself.
                            for (int i = 0; i < jcObj.CkshList.Count - 1; i++)
                            {
                                if (jcObj.CkshList[i].sb_no == busicode.SelectedItem.code && jcObj.CkshList[i].busicode == busicode.SelectedItem.name && i != shTable.SelectedItems[0].Index)
                                    info.amt = info.amt - jcObj.CkshList[i].amt;
                            }
                            info.fh_user = (string)dt.Rows[0]["fh_user"];
                            info.fh_addr = (string)dt.Rows[0]["fh_addr"];
                            shTable.SelectedItems[0].SubItems[3].Text = info.bicode;
                            shTable.SelectedItems[0].SubItems[4].Text = info.amt.ToString("0.00");
                            shTable.SelectedItems[0].SubItems[6].Text = info.fh_user;
                            shTable.SelectedItems[0].SubItems[7].Text = info.fh_addr;
                        }

                        // The code and name are stored even when the server returns no rows; in
                        // that case the amount and shipper columns keep their old values.
                        info.sb_no = busicode.SelectedItem.code;
                        info.busicode = busicode.SelectedItem.name;
                        shTable.SelectedItems[0].SubItems[2].Text = busicode.SelectedItem.name;
                        CountMoney_sh();
                        isEdit = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the typed voucher number into the row's TssbInfo and into subitem 1.
        /// </summary>
        private void srpz_no_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                info.srpz_no = srpz_no.Text;
                shTable.SelectedItems[0].SubItems[1].Text = srpz_no.Text;
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The rate is stored rounded to five places and shown with five decimals. A non-numeric
        /// entry throws inside Convert and is reported in a message box, leaving the stored rate
        /// unchanged.
        /// </summary>
        private void sh_yb_hl_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                info.yb_hl = Server.Round(Convert.ToDouble(sh_yb_hl.Text), 5);
                shTable.SelectedItems[0].SubItems[5].Text = Convert.ToDouble(sh_yb_hl.Text).ToString("0.00000");
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The amount is stored rounded to two places, and totals are recounted on every keystroke
        /// that parses.
        /// </summary>
        private void sh_yb_amt_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                info.amt = Server.Round(Convert.ToDouble(sh_yb_amt.Text), 2);
                shTable.SelectedItems[0].SubItems[4].Text = Convert.ToDouble(sh_yb_amt.Text).ToString("0.00");
                CountMoney_sh();
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The note goes into subitem 8, the last column the editor visits.
        /// </summary>
        private void sh_note_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)(shTable.SelectedItems[0])).TssbInfo;
                info.note = sh_note.Text;
                shTable.SelectedItems[0].SubItems[8].Text = sh_note.Text;
                isEdit = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Moves the inline editor across shTable. Enter steps through columns 0, 1, 2, 4, 5, 8:
        /// column 3 is skipped and every value from 6 upward jumps to 8. From 8 it wraps to 0 on
        /// the next row. Up only steps back while ColIndex is above 5.
        /// </summary>
        private void shTableControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (ColIndex > 5)
                    {
                        ColIndex--;
                        ShowControl_sh();
                    }
                    break;
                case Keys.Enter:
                    // Enter on an empty declaration box leaves the table and moves focus to
                    // button4, or to button1 when button4 is disabled.
                    if (sender == sh_bgd_no && sh_bgd_no.SelectedIndex == -1)
                    {
                        if (button4.Enabled)
                            button4.Focus();
                        else
                            button1.Focus();
                        break;
                    }
                    // Enter is ignored while the code or voucher box is empty, so the cursor
                    // cannot move past a required column.
                    if (sender == busicode && busicode.SelectedIndex == -1)
                        break;
                    if (sender == srpz_no && srpz_no.Text == "")
                        break;
                    if (ColIndex < 8)
                    {
                        ColIndex++;
                        // Example: from column 2, Enter gives 3, which becomes 4; from column 5 it
                        // gives 6, which becomes 8.
                        if (ColIndex == 3)
                            ColIndex = 4;
                        if (ColIndex >= 6)
                            ColIndex = 8;
                    }
                    else
                    {
                        ColIndex = 0;
                        // With no selection the first row is chosen. On the last row the selection
                        // stays put and only ColIndex returns to 0.
                        if (shTable.SelectedItems.Count == 0)
                            shTable.Items[0].Selected = true;
                        else if (shTable.SelectedItems[0].Index < shTable.Items.Count - 1)
                            shTable.Items[shTable.SelectedItems[0].Index + 1].Selected = true;
                    }
                    ShowControl_sh();
                    break;
            }
        }

        /// <summary>
        /// Enter in the date box selects the last shTable row when none is selected, scrolls the
        /// selected row into view and opens column 0 for editing.
        /// </summary>
        private void jxs_date_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    if (shTable.SelectedItems.Count == 0)
                        shTable.Items[shTable.Items.Count - 1].Selected = true;
                    shTable.SelectedItems[0].EnsureVisible();
                    ColIndex = 0;
                    ShowControl_sh();
                    break;
            }
        }

        /// <summary>
        /// Trimmed units count as equal when they match exactly or when both are one of the
        /// kilogram spellings 千克, 公斤 or KG; only KG is compared without regard to case.
        /// </summary>
        private bool UnitCompare(string unit1, string unit2)
        {
            unit1 = unit1.Trim(); unit2 = unit2.Trim();
            if (unit1 == unit2)
                return true;
            else if ((unit1 == "千克" || unit1.ToUpper() == "KG" || unit1 == "公斤") && (unit2 == "千克" || unit2.ToUpper() == "KG" || unit2 == "公斤"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts a quantity in sourceUnit to destUnit using the declaration row, which lists up
        /// to three unit names (dwname, dwname2, dwname3) with matching quantities (bg_qnt,
        /// bg_qnt2, bg_qnt3). The result is srcRatio divided by the quantity chosen for destUnit.
        /// Example: 100 千克 and 50 个, converting from KG to 个, gives 100 / 50 = 2. Any exception
        /// returns 0.
        /// </summary>
        private double GetUnitRatio(string sourceUnit, string destUnit, DataRow bgdrw)
        {
            try
            {
                #region 求出源单位相对于计量单位的倍率值
                // srcRatio stays 0 when no named unit matches sourceUnit, and then every return
                // below yields 0.
                double srcRatio = 0;
                //优先匹配法一和法二一致的计量单位
                if (srcRatio == 0 && (string)bgdrw["dwname"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname"], sourceUnit))
                        srcRatio = Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if (srcRatio == 0 && (string)bgdrw["dwname2"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname2"], sourceUnit))
                        srcRatio = Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if (srcRatio == 0 && (string)bgdrw["dwname3"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname3"], sourceUnit))
                        srcRatio = Convert.ToDouble(bgdrw["bg_qnt3"]);
                }

                //优先匹配目标计量单位
                if ((string)bgdrw["dwname"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname"], destUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname2"], destUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname3"], destUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }

                //再匹配为空的法一或法二作为计量单位
                if ((string)bgdrw["dwname"] == "" && Convert.ToDouble(bgdrw["bg_qnt"]) > 0)
                {
                    return srcRatio / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] == "" && Convert.ToDouble(bgdrw["bg_qnt2"]) > 0)
                {
                    return srcRatio / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] == "" && Convert.ToDouble(bgdrw["bg_qnt3"]) > 0)
                {
                    return srcRatio / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }

                //最后匹配为不一样的法一或法二作为计量单位
                if ((string)bgdrw["dwname"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname"], sourceUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname2"], sourceUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname3"], sourceUnit))
                        return srcRatio / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }
                #endregion
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Puts the number into the bsm box and downloads the declaration when the box finds no
        /// match. Document matching only starts when bsm's selected code then equals the number.
        /// </summary>
        private void AddBgd(string bgd_no)
        {
            bsm.Text = bgd_no;
            if (bsm.SelectedIndex == -1)
                DownloadBgd(bgd_no);

            if (bsm.SelectedItem.code == bgd_no)
            {
                // The worker is started before the modal wait form is shown. Its completion
                // handler is queued to the UI thread, where ShowDialog's message loop runs it, and
                // that handler disposes the form.
                ReadDocumentMatchWorker.RunWorkerAsync();
                waitobj = new WaitForm("正在读取单证匹配数据，请稍候……");
                waitobj.ShowDialog(this);
            }
        }

        private void AddInv(string inv_no)
        {
            this.inv_no.Text = inv_no;
        }

        /// <summary>
        /// Drops a leading *...* prefix from an item name. Example: "*abc*def" becomes "def".
        /// "*abc" and names without a leading * are returned unchanged.
        /// </summary>
        private string GetSpmc(string text)
        {
            if (text.StartsWith("*"))
            {
                string src = text.Substring(1);
                if (src.IndexOf("*") >= 0)
                    text = src.Substring(src.IndexOf("*") + 1);
            }
            return text;
        }

        /// <summary>
        /// Loads one invoice and spreads its lines over the export rows in ckTable, adding result
        /// rows to jhTable. It returns at once when ckTable is empty or when jhTable column 5
        /// already holds this invoice number, so scanning the same invoice twice adds nothing.
        /// </summary>
        private void AddZyfp(string zyfp_no)
        {
            if (ckTable.Items.Count == 0)
                return;
            foreach (ListViewItem item in jhTable.Items)
            {
                if (item.SubItems[5].Text == zyfp_no)
                    return;
            }
            // Setting ColIndex to 2 before the rows are filled keeps the editor on column 2 when
            // control returns.
            this.ColIndex = 2;
            // For the FP, WX and FZ versions the data-traffic check is skipped; for any other
            // version a failed check throws.
            if (VersionType != VersionType.FP &&
                VersionType != VersionType.WX &&
                VersionType != VersionType.FZ &&
                !serverobj.VerifyDataTraffic(cpcode))
                throw new Exception("当前版本的专用发票总量已超额，请与软件供应商联系！");
            DataSet ds = serverobj.DownloadZyfpData(zyfp_no);
            // The download must hold exactly two tables: header fields in table 0 and item lines
            // in table 1. Any other count adds nothing and raises no error.
            if (ds.Tables.Count == 2)
            {
                if (ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                    throw new Exception("未找到该专用发票！");
                // The header row is saved before any line is matched, so a later exception still
                // leaves the header saved.
                DataRow zyfp = serverobj.CreateZyfpTable().NewRow();
                zyfp["cpcode"] = cpcode;
                zyfp["zyfp_no"] = zyfp_no;
                zyfp["xfswsbh"] = ds.Tables[0].Rows[0]["xfsbh"];
                zyfp["kprq"] = ds.Tables[0].Rows[0]["kprq"];
                zyfp["je"] = ds.Tables[0].Rows[0]["je"];
                zyfp["se"] = ds.Tables[0].Rows[0]["se"];
                serverobj.SaveZyfp(zyfp);
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    #region 计算
                    string hwmc = Convert.ToString(dr["hwmc"]), spbm = Convert.ToString(dr["spbm"]), swcmname = Convert.ToString(dr["hwmc"]), cmname = "", dw = Convert.ToString(dr["dw"]);
                    double qnt = Convert.ToDouble(dr["sl"]), amt = Convert.ToDouble(dr["je"]), se = Convert.ToDouble(dr["se"]), stringdistance;
                    hwmc = GetSpmc(hwmc);
                    // Each pass assigns part or all of the remaining line to one ckTable row.
                    // Passes repeat until qnt, amt or se reaches zero or below, so a line larger
                    // than one row's open quantity carries over to the next best row.
                    while (qnt > 0 && amt > 0 && se > 0)
                    {
                        double tempStringDistance = 0;
                        VoucherListViewItem ckitem = null;
                        // Rows with no open quantity (qnt minus jhqnt, rounded to four places, at
                        // or below zero) are skipped. The highest score wins, and a score of 1
                        // ends the search early. If every row is skipped, ckitem stays on the
                        // first row.
                        foreach (VoucherListViewItem ckitem1 in ckTable.Items)
                        {
                            if (ckitem == null)
                                ckitem = ckitem1;
                            if (Server.Round(ckitem1.TssbInfo.qnt - ckitem1.TssbInfo.jhqnt, 4) <= 0) continue;
                            cmname = ckitem1.TssbInfo.hgcmname;
                            Server.LevenshteinDistance(Server.ToDBC(hwmc).ToLower(), Server.ToDBC(cmname).ToLower(), out stringdistance, false);
                            if (stringdistance > tempStringDistance)
                            {
                                ckitem = ckitem1;
                                tempStringDistance = stringdistance;
                            }
                            if (stringdistance == 1)
                                break;
                        }
                        if (ckitem != null)
                        {
                            // The result always goes into the last jhTable row, which is the blank
                            // row that the end of this pass keeps appending.
                            jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                            // A match with a score below 1 is marked in red, with a tooltip
                            // showing both names, for the user to check.
                            if (tempStringDistance != 1)
                            {
                                jhTable.Items[jhTable.Items.Count - 1].ToolTipText = "发票名称：" + Server.ToDBC(hwmc).ToLower() + " 报关名称：" + Server.ToDBC(ckitem.TssbInfo.hgcmname).ToLower();
                                jhTable.Items[jhTable.Items.Count - 1].ForeColor = Color.Red;
                                jhTable.ShowItemToolTips = true;
                            }
                            TssbData info = ((VoucherListViewItem)(jhTable.SelectedItems[0])).TssbInfo;
                            info.bgd_no = ckitem.TssbInfo.bgd_no;
                            jhTable.SelectedItems[0].SubItems[0].Text = ckitem.TssbInfo.bgd_no;
                            jhTable.SelectedItems[0].SubItems[10].Text = "";
                            jhTable.SelectedItems[0].SubItems[11].Text = "";
                            info.sz = "V";
                            info.cmcode = "";
                            info.cmname = "";
                            info.cmunit = "";
                            info.swcmcode = spbm;
                            info.swcmname = swcmname;
                            jhTable.SelectedItems[0].SubItems[1].Text = "";
                            jhTable.SelectedItems[0].SubItems[2].Text = "";
                            jhTable.SelectedItems[0].SubItems[3].Text = "";
                            jhTable.SelectedItems[0].SubItems[4].Text = "V";

                            // Reloads the code list for this declaration and selects the code
                            // taken from each ckTable row with the same bgd_no; the last such row
                            // wins.
                            GetCmcode(bsm.SelectedItem.code, ckitem.TssbInfo.bgd_no, cmcode);
                            for (int i = 0; i < ckTable.Items.Count; i++)
                            {
                                TssbData ckinfo = ((VoucherListViewItem)(ckTable.Items[i])).TssbInfo;
                                if (ckinfo.bgd_no == info.bgd_no)
                                    cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, ckinfo.cmcode, ckinfo.cmname);
                            }
                            // With qntCheck on, the row's earlier quantity is first taken back
                            // from the export row's jhqnt before the quantity is recomputed.
                            if (qntCheck.Checked) ckitem.TssbInfo.jhqnt = Server.Round(ckitem.TssbInfo.jhqnt - info.qnt, 4);
                            // The invoice quantity in unit dw is converted to the row's unit.
                            // Example: a ratio of 2 turns 10 invoice units into 20.
                            info.qnt = Server.Round(qnt * GetUnitRatio(info.cmunit, dw, (DataRow)(ckitem.Tag)), 4);
                            info.zyfp_no = zyfp_no;
                            info.amt = amt;
                            info.se = se;
                            // An export row with nothing left takes no quantity, and the remaining
                            // line is discarded.
                            if (Server.Round(ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt, 4) <= 0)
                            {
                                info.qnt = 0;
                                amt = 0;
                                se = 0;
                                qnt = 0;
                            }
                            else
                            {
                                // A difference under 0.01 between the open quantity and the
                                // converted quantity is treated as equal, so rounding does not
                                // leave a tiny remainder.
                                if (Math.Abs(Server.Round(ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt - info.qnt, 4)) < 0.01)
                                    info.qnt = Server.Round(ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt, 4);
                                // When the line exceeds what the row has open, amount and tax are
                                // split in proportion. Example: open 30 of 50 with amount 1000 and
                                // tax 130 gives 600 and 600 × 0.13 = 78 here; 400 and 52 carry
                                // over to the next pass.
                                if (info.qnt > Server.Round(ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt, 4))
                                {
                                    double calamt = 0, calse = 0;
                                    calamt = Server.Round((ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt) / info.qnt * info.amt, 2);
                                    calse = Server.Round(calamt * Server.Round(info.se / info.amt, 2), 2);
                                    amt = amt - calamt;
                                    se = se - calse;
                                    qnt = qnt - Server.Round((ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt) / GetUnitRatio(info.cmunit, dw, (DataRow)(ckitem.Tag)), 4);
                                    info.amt = calamt;
                                    info.se = calse;
                                    info.qnt = Server.Round(ckitem.TssbInfo.qnt - ckitem.TssbInfo.jhqnt, 4);
                                }
                                else
                                {
                                    // A line that fits entirely ends the loop by zeroing the
                                    // remainders.
                                    amt = 0;
                                    se = 0;
                                    qnt = 0;
                                }
                            }
                            // The rate is the tax over the amount rounded to two places. When
                            // amount × rate does not reproduce the tax, the larger side is
                            // reduced. Example: amount 100, tax 13.05, rate 0.13, so tax becomes
                            // 13.
                            if (info.amt != 0)
                            {
                                info.zsl = Server.Round(info.se / info.amt, 2);
                                if (Server.Round(info.amt * info.zsl, 2) != info.se)
                                {
                                    if (Server.Round(info.amt * info.zsl, 2) > info.se)
                                        info.amt = Server.Round(info.se / info.zsl, 4);
                                    else
                                        info.se = Server.Round(info.amt * info.zsl, 4);
                                }
                            }
                            jhTable.SelectedItems[0].SubItems[5].Text = info.zyfp_no;
                            jhTable.SelectedItems[0].SubItems[6].Text = info.qnt.ToString("0.0000");
                            jhTable.SelectedItems[0].SubItems[7].Text = info.amt.ToString("0.00");
                            jhTable.SelectedItems[0].SubItems[8].Text = info.se.ToString("0.00");
                            ShowTsInfo(info, jhTable.SelectedItems[0]);

                            CountNumber();

                            // After filling the last row, a fresh blank row is appended and
                            // selected, so the next pass or invoice writes into it.
                            if (jhTable.SelectedItems[0].Index == jhTable.Items.Count - 1)
                            {
                                AddItem(jhTable, null, -1, 0);
                                jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                            }
                            isEdit = true;
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Sorts a code by shape. "hello" hides the QR panel and shows a pairing message. An
        /// 18-digit code goes to AddBgd or AddZyfp. A comma list of more than four fields uses
        /// fields 2 and 3 joined together. Anything else goes to AddZyfp when it has 20 characters,
        /// and to AddInv otherwise.
        /// </summary>
        private void MatchScanCode(string scancode)
        {
            try
            {
                // Only 20-character input has its * characters removed, which can shorten it to 18
                // so the digit branch applies.
                if (scancode.Length == 20)
                    scancode = scancode.Replace("*", "");
                Regex regex = new Regex(@"\d{18}");
                if (scancode != "")
                {
                    if (scancode.ToLower() == "hello")
                    {
                        ewmPanel.Visible = false;
                        ewmImage.Visible = false;
                        ShowTimeMessage("手机与电脑匹配成功！");
                    }
                    else
                    {
                        if (scancode.Length == 18)
                        {
                            Match match = regex.Match(scancode);
                            if (match.Success)
                            {
                                // Characters 5 to 8 parsed as a number from 2018 to 2050, with '0'
                                // as the ninth character, send the code to AddBgd; any other
                                // 18-digit code goes to AddZyfp.
                                if (int.Parse(scancode.Substring(4, 4)) >= 2018 && int.Parse(scancode.Substring(4, 4)) <= 2050 && scancode[8] == '0')
                                    AddBgd(scancode);
                                else
                                    AddZyfp(scancode);
                            }
                        }
                        else
                        {
                            string[] strArray = scancode.Split(new char[1] { ',' });
                            string shortcode = "";
                            if (strArray.Length > 4)
                            {
                                shortcode = strArray[2] + strArray[3];
                                // Field 1 equal to "01" or "20" sends the joined number to
                                // AddZyfp; any other value fills the invoice number box.
                                if (strArray[1] == "01" || strArray[1] == "20")
                                    AddZyfp(shortcode);
                                else
                                    AddInv(shortcode);
                            }
                            else
                            {
                                if (scancode.Length == 20)
                                    AddZyfp(scancode);
                                else
                                    AddInv(scancode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The timer is stopped while the service is polled, so slow calls do not overlap. Errors
        /// are ignored, and the finally block restarts the timer only while wxScanCheck is ticked.
        /// </summary>
        private void ScanCodeTimer_Tick(object sender, System.EventArgs e)
        {
            WxScanCodeTimer.Enabled = false;
            try
            {
                string code = serverobj.WxApp_GetScanCode(ewmcode);
                MatchScanCode(code);
            }
            catch
            {
            }
            finally
            {
                WxScanCodeTimer.Enabled = wxScanCheck.Checked;
            }
        }

        /// <summary>
        /// Ticking the box starts polling and shows the QR panel; unticking stops both.
        /// </summary>
        private void wxScanCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            WxScanCodeTimer.Enabled = wxScanCheck.Checked;
            ewmPanel.Visible = wxScanCheck.Checked;
            ewmImage.Visible = wxScanCheck.Checked;
        }

        private void salesMan_SelectedItemChanged(int OldIndex, int NewIndex)
        {
        }

        /// <summary>
        /// The salesman text is copied into the note box as it is typed.
        /// </summary>
        private void salesMan_TextChanged(object sender, System.EventArgs e)
        {
            note.Text = salesMan.Text;
        }

        private void salesManCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            label19.Visible = salesManCheck.Checked;
            salesMan.Visible = salesManCheck.Checked;
        }

        /// <summary>
        /// Loads quicknum invoices in a row, starting from the chosen number. Each next number is
        /// the previous plus one, with leading zeros kept. Example: "000123" becomes "000124",
        /// because the shorter result is padded with the original's leading characters.
        /// </summary>
        private void quickzyfp_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                if (quickzyfp_no.SelectedIndex >= 0)
                {
                    string zyfp_no = quickzyfp_no.SelectedItem.code;
                    for (int i = 0; i < quicknum.Value; i++)
                    {
                        AddZyfp(zyfp_no);
                        try
                        {
                            long zyfp_no1 = Convert.ToInt64(zyfp_no);
                            zyfp_no1++;
                            if (zyfp_no.Length != zyfp_no1.ToString().Trim().Length)
                                zyfp_no = zyfp_no.Substring(0, zyfp_no.Length - zyfp_no1.ToString().Trim().Length) + zyfp_no1.ToString().Trim();
                            else
                                zyfp_no = zyfp_no1.ToString().Trim();
                        }
                        catch
                        {
                            // A number that cannot be parsed as Int64 ends the run after the first
                            // invoice.
                            break;
                        }
                    }
                    isEdit = true;
                    // Resets the count and clears the selection, so the handler does not run again
                    // for the same choice.
                    quicknum.Value = 1;
                    quickzyfp_no.SelectedIndex = -1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void quickbsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                bsm.Text = quickbsm.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            isEdit = true;
        }

        /// <summary>
        /// An unmatched entry of exactly 18 characters is downloaded as a declaration.
        /// </summary>
        private void quickbsm_TextItemChanged(string text)
        {
            if (quickbsm.SelectedIndex == -1 && text.Length == 18)
            {
                DownloadBgd(text);
            }
        }

        /// <summary>
        /// The box's wildcard is replaced by % before looking up declarations, once the text
        /// reaches BgdMatchLength and matches no listed item.
        /// </summary>
        private void quickbsm_TextChanged(object sender, System.EventArgs e)
        {
            if (quickbsm.MatchIndex == -1)
            {
                if (quickbsm.Text.Length >= BgdMatchLength)
                    Getbgd(quickbsm.Text.Replace(quickbsm.Wildcard, "%"));
            }
        }

        /// <summary>
        /// Enter moves to the count box only after a declaration is selected, and selects the count
        /// text so it can be retyped.
        /// </summary>
        private void quickbsm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (quickbsm.SelectedIndex >= 0)
                {
                    quicknum.Focus();
                    quicknum.Select(0, quicknum.Value.ToString().Length);
                }
            }
        }

        private void quicknum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                quickzyfp_no.Focus();
            }
        }

        private void quickzyfp_no_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.D:
                    if (e.Control)
                        DownloadZyfp();
                    break;
                case Keys.I:
                    if (e.Control)
                        ImportZyfp();
                    break;
                case Keys.Enter:
                    bool hasJCTS = false;
                    foreach (ListViewItem item in this.BgdTable.Items)
                    {
                        if (double.Parse(item.SubItems[5].Text) != double.Parse(item.SubItems[4].Text))
                        {
                            hasJCTS = true;
                            break;
                        }
                    }
                    if (!hasJCTS)
                    {
                        sb_ym.Focus();
                    }
                    break;
            }
        }

        private void ewmImage_Click(object sender, System.EventArgs e)
        {
            ewmPanel.Visible = false;
            ewmImage.Visible = false;
        }


        /// <summary>
        /// Looks up invoices with the wildcard mapped to %, once the text reaches ZyfpMatchLength
        /// and matches no listed item.
        /// </summary>
        private void quickzyfp_no_TextChanged(object sender, System.EventArgs e)
        {
            if (quickzyfp_no.MatchIndex == -1)
            {
                if (quickzyfp_no.Text.Length >= ZyfpMatchLength)
                    GetZyfp(quickzyfp_no.Text.Replace(quickzyfp_no.Wildcard, "%"));
            }
        }

        /// <summary>
        /// Unmatched typed text is sent through MatchScanCode quicknum times, adding 1 each time.
        /// The next number is rebuilt from the Int64 value, so leading zeros are not kept on this
        /// path.
        /// </summary>
        private void quickzyfp_no_TextItemChanged(string text)
        {
            if (quickzyfp_no.SelectedIndex == -1)
            {
                string zyfp_no = text;
                for (int i = 0; i < quicknum.Value; i++)
                {
                    MatchScanCode(zyfp_no);
                    try
                    {
                        long zyfp_no1 = Convert.ToInt64(zyfp_no);
                        zyfp_no1++;
                        zyfp_no = zyfp_no1.ToString().Trim();
                    }
                    catch
                    {
                        break;
                    }
                }
                quicknum.Value = 1;
            }
        }

        /// <summary>
        /// The box is cleared after each Enter, so the next scan starts from empty text.
        /// </summary>
        private void ScanCode_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                MatchScanCode(ScanCode.Text);
                ScanCode.Text = "";
            }
        }

        /// <summary>
        /// Focus goes to the scan box right away, so scanner input lands there.
        /// </summary>
        private void ScanCheck_CheckedChanged(object sender, System.EventArgs e)
        {
            ScanCode.Visible = ScanCheck.Checked;
            ScanCode.Focus();
        }

        #region jhTable enum
        /// <summary>
        /// Column positions of jhTable rows, in subitem order starting at zero.
        /// </summary>
        public enum jhTableItemIndex : int
        {
            bgd_no = 0,
            cmcode,
            cmname,
            cmunit,
            sz,
            zyfp_no,
            qnt,
            amt,
            se,
            note,
            tsl,
            ts_amt
        }
        #endregion

        /// <summary>
        /// The blank trailing row is removed before sorting and added back afterwards, so it stays
        /// last. Columns 6, 7, 8, 10 and 11 sort as numbers. The sorter is detached after one sort
        /// so that later inserts keep their position.
        /// </summary>
        private void jhTable_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            RemoveItem(jhTable, jhTable.Items.Count - 1);
            jhTable.ListViewItemSorter = sortobj;
            switch (e.Column)
            {
                case 6:
                case 7:
                case 8:
                case 10:
                case 11:
                    sortobj.CompareType = JalteRel.WinForm.ListViewItemCompareType.CurrentCultureFloatString;
                    break;
                default:
                    sortobj.CompareType = JalteRel.WinForm.ListViewItemCompareType.CurrentCultureString;
                    break;
            }
            sortobj.ConvertSortType();
            sortobj.ColumnIndex = e.Column;
            jhTable.Sort();
            jhTable.ListViewItemSorter = null;
            // jcObj.TsjhList is rebuilt in the new display order, so it matches the rows on
            // screen.
            jcObj.TsjhList.Clear();
            foreach (VoucherListViewItem item in jhTable.Items)
                jcObj.TsjhList.Add(item.TssbInfo);
            AddItem(jhTable, null, -1, 0);
        }

        /// <summary>
        /// Runs off the UI thread and only passes the fetched table through e.Result.
        /// bsm.SelectedItem is read here, so bsm must not change until the worker finishes.
        /// </summary>
        private void ReadDocumentMatchWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DataTable dt = serverobj.WxApp_GetDocumentMatch(cpcode, bsm.SelectedItem.code);
            e.Result = dt;
        }

        private void ReadDocumentMatchWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                DataTable dt = (DataTable)e.Result;
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // The invoice number from the first row is used only when inv_noCheck is
                        // off.
                        if (!inv_noCheck.Checked)
                            AddInv((string)dt.Rows[0]["inv_no"]);
                        try
                        {
                            // The first AddZyfp that throws stops the remaining numbers, and one
                            // message box is shown.
                            foreach (DataRow dr in dt.Rows)
                            {
                                AddZyfp((string)dr["zyfp_no"]);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            // The wait form is disposed on every outcome, including errors and empty results.
            waitobj.Dispose();
        }

        /// <summary>
        /// Index 1 or 2 turns on inv_noAutoAddCheck and index 3 turns on inv_noCheck; index 0
        /// clears both.
        /// </summary>
        private void inv_noMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                inv_noAutoAddCheck.Checked = false;
                inv_noCheck.Checked = false;
                switch (inv_noMode.SelectedIndex)
                {
                    case 1:
                        inv_noAutoAddCheck.Checked = true;
                        break;
                    case 2:
                        inv_noAutoAddCheck.Checked = true;
                        break;
                    case 3:
                        inv_noCheck.Checked = true;
                        break;
                }
                DataRow crow = serverobj.GetCloudConfiguration();
                // The stored invMode is the list index minus one. It is saved only for index 1 and
                // above when it differs. Example: index 3 stores 2, and a stored 2 means no save
                // is needed.
                if (inv_noMode.SelectedIndex > 0 && inv_noMode.SelectedIndex != Convert.ToInt32(crow["invMode"]) + 1)
                {
                    crow["invMode"] = inv_noMode.SelectedIndex - 1;
                    serverobj.SaveCloudConfiguration(crow);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
