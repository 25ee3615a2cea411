/*
 * Edits the rows of several list-view grids (ckTable, jhTable, shTable) and matches scanned codes
 * against them; each grid row is a VoucherListViewItem whose TssbInfo record holds the data behind
 * the visible subitems. The edit handlers write a change into the selected row's TssbInfo, mirror
 * it into that row's subitem text, often recompute totals, and set isEdit so that closing the form
 * asks for confirmation. Codes fetched by the scan timer go to MatchScanCode, which routes them by
 * length and shape to AddBgd, AddZyfp or AddInv. AddZyfp downloads an invoice and spreads each of
 * its lines over ckTable rows by name similarity and remaining quantity, converting units through
 * GetUnitRatio and filling successive jhTable rows.
 */
namespace TaxRefundTools
{
    using Belsadex.Common;
    using Belsadex.Service;
    using Belsadex.Tssb;
    using JalteRel.WinForm;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public partial class TssbForm : Form
    {
        /// <summary>
        /// Applies the chosen commodity to the selected ckTable row, fetching its unit and rate for
        /// the date in lj_date, then copies the same values to every jhTable row with the same
        /// bgd_no. Selecting the code the row already holds does nothing. A missing selection or an
        /// unparsable date raises an exception that ends up in the error box.
        /// </summary>
        private void ck_cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.ckTable.SelectedItems[0]).TssbInfo;
                if ((this.ck_cmcode.SelectedIndex >= 0) && (tssbInfo.cmcode != this.ck_cmcode.SelectedItem.code))
                {
                    tssbInfo.cmcode = this.ck_cmcode.SelectedItem.code;
                    tssbInfo.cmname = this.ck_cmcode.SelectedItem.name;
                    tssbInfo.cmunit = this.serverobj.GetCmunit(tssbInfo.cmcode, Convert.ToDateTime(this.lj_date.Text));
                    tssbInfo.tsl = this.serverobj.GetCmtsl(tssbInfo.cmcode, tssbInfo.sz, Convert.ToDateTime(this.lj_date.Text));
                    this.ckTable.SelectedItems[0].SubItems[1].Text = tssbInfo.cmcode;
                    this.ckTable.SelectedItems[0].SubItems[2].Text = tssbInfo.cmname;
                    this.ckTable.SelectedItems[0].SubItems[3].Text = tssbInfo.cmunit;
                    // Stops one short of the end, so the last jhTable row is never updated here.
                    for (int i = 0; i < (this.jhTable.Items.Count - 1); i++)
                    {
                        TssbData data2 = ((VoucherListViewItem)this.jhTable.Items[i]).TssbInfo;
                        if (data2.bgd_no == tssbInfo.bgd_no)
                        {
                            data2.cmcode = tssbInfo.cmcode;
                            data2.cmname = tssbInfo.cmname;
                            data2.cmunit = tssbInfo.cmunit;
                            data2.tsl = tssbInfo.tsl;
                            this.jhTable.Items[i].SubItems[1].Text = tssbInfo.cmcode;
                            this.jhTable.Items[i].SubItems[2].Text = tssbInfo.cmname;
                            this.jhTable.Items[i].SubItems[3].Text = tssbInfo.cmunit;
                            this.ShowTsInfo(data2, this.jhTable.Items[i]);
                        }
                    }
                    // Totals are recomputed once, after all linked rows have been changed.
                    this.CountNumber();
                    this.isEdit = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the new width onto the same column index in hzTable so both tables keep their
        /// columns lined up; hzTable needs at least as many columns as jhTable.
        /// </summary>
        private void jhTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            this.hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }

        /// <summary>
        /// Fills inv_no from the ht_no field of the declaration chosen in bsm. Row lookup by
        /// SelectedIndex assumes the DataTable kept in bsm.Tag lists rows in the same order as the
        /// combo's items.
        /// </summary>
        private void inv_noCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.inv_noCheck.Checked && this.bsm.SelectedIndex >= 0)
                {
                    DataRow row = (this.bsm.Tag as DataTable).Rows[this.bsm.SelectedIndex];
                    this.inv_no.Text = (string)row["ht_no"];
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Stores the flag as the combo's index, not its text, while column 8 shows the text.
        /// </summary>
        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.ckTable.SelectedItems[0]).TssbInfo;
                tssbInfo.sb_flag = this.sb_flag.SelectedIndex;
                this.ckTable.SelectedItems[0].SubItems[8].Text = this.sb_flag.Text;
                this.isEdit = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Only asks when isEdit is set; answering No cancels the close and keeps the form open.
        /// </summary>
        private void TssbForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.isEdit && (MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No))
            {
                e.Cancel = true;
            }
        }

        private void yb_hl_TextChanged(object sender, EventArgs e)
        {
            this.isEdit = true;
            // When the currency is 美元, the USD rate field simply follows the foreign-currency
            // rate.
            if (this.biname.Text == "美元")
            {
                this.usd_hl.Text = this.yb_hl.Text;
            }
            this.CountMoney_ck();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // Both invoice-number combos share one minimum match length, so typing-ahead behaves
            // the same in each.
            this.zyfp_no.MinMatchLength = (int)this.numericUpDown1.Value;
            this.quickzyfp_no.MinMatchLength = (int)this.numericUpDown1.Value;
        }

        /// <summary>
        /// Remembers which column was clicked so that ShowControl_sh can place its editor over that
        /// cell.
        /// </summary>
        private void shTable_MouseDown(object sender, MouseEventArgs e)
        {
            this.MousePoint.X = e.X;
            this.MousePoint.Y = e.Y;
            this.ColIndex = this.GetColumnIndex(this.shTable, this.MousePoint);
        }

        private void shTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            this.shhzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }

        private void shTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ShowControl_sh();
        }

        private void shTable_Click(object sender, EventArgs e)
        {
            this.ShowControl_sh();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            this.InsertRow_sh();
        }

        /// <summary>
        /// Totals are recalculated after the delete so that they drop the removed row's amount.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            this.DelRow_sh();
            this.CountMoney_sh();
        }

        /// <summary>
        /// Moves the selected shTable row to a different declaration. Its amount and rate are reset
        /// to zero because they belonged to the old declaration. The voucher number is copied from
        /// the row above, and a new blank row is appended when the last row is edited, so the table
        /// always ends with an empty row to type into.
        /// </summary>
        private void sh_bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                if ((this.sh_bgd_no.SelectedIndex >= 0) && (tssbInfo.bgd_no != this.sh_bgd_no.SelectedItem.code))
                {
                    tssbInfo.bgd_no = this.sh_bgd_no.SelectedItem.code;
                    this.shTable.SelectedItems[0].SubItems[0].Text = this.sh_bgd_no.SelectedItem.code;
                    this.shTable.SelectedItems[0].SubItems[4].Text = "0.00";
                    this.shTable.SelectedItems[0].SubItems[5].Text = "0.00000";
                    tssbInfo.amt = 0;
                    tssbInfo.yb_hl = 0;
                    if (this.shTable.SelectedItems[0].Index > 0)
                    {
                        tssbInfo.srpz_no = ((VoucherListViewItem)this.shTable.Items[this.shTable.SelectedItems[0].Index - 1]).TssbInfo.srpz_no;
                        this.shTable.SelectedItems[0].SubItems[1].Text = tssbInfo.srpz_no;
                    }
                    if (this.shTable.SelectedItems[0].Index == (this.shTable.Items.Count - 1))
                    {
                        this.AddItem_sh(this.shTable, null, -1, 0);
                    }
                    this.CountMoney_sh();
                    this.isEdit = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Loads the chosen business record and sets the row's amount to what is still open. For
        /// example, yb_amt 10000 minus sb_yb_amt 4000, less 2500 already given to another row with
        /// the same sb_no and busicode, leaves 3500.
        /// </summary>
        private void busicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                if ((this.busicode.SelectedIndex >= 0) && (tssbInfo.sb_no != this.busicode.SelectedItem.code))
                {
                    // When the lookup returns no rows, only the code and name below are updated,
                    // and the row keeps its earlier amount, currency and shipper.
                    DataTable table = this.serverobj.GetCksh(this.busicode.SelectedItem.code);
                    if (table.Rows.Count > 0)
                    {
                        tssbInfo.bicode = (string)table.Rows[0]["bicode"];
                        tssbInfo.amt = Convert.ToDouble(table.Rows[0]["yb_amt"]) - Convert.ToDouble(table.Rows[0]["sb_yb_amt"]);
                        // Indexes in CkshList are compared with the shTable row index, so the two
                        // must stay in the same order; the loop also leaves out the list's last
                        // entry.
                        for (int i = 0; i < (this.jcObj.CkshList.Count - 1); i++)
                        {
                            if (((this.jcObj.CkshList[i].sb_no == this.busicode.SelectedItem.code) && (this.jcObj.CkshList[i].busicode == this.busicode.SelectedItem.name)) && (i != this.shTable.SelectedItems[0].Index))
                            {
                                tssbInfo.amt -= this.jcObj.CkshList[i].amt;
                            }
                        }
                        tssbInfo.fh_user = (string)table.Rows[0]["fh_user"];
                        tssbInfo.fh_addr = (string)table.Rows[0]["fh_addr"];
                        this.shTable.SelectedItems[0].SubItems[3].Text = tssbInfo.bicode;
                        this.shTable.SelectedItems[0].SubItems[4].Text = tssbInfo.amt.ToString("0.00");
                        this.shTable.SelectedItems[0].SubItems[6].Text = tssbInfo.fh_user;
                        this.shTable.SelectedItems[0].SubItems[7].Text = tssbInfo.fh_addr;
                    }
                    // sb_no is stored after the amount is worked out, and the guard above compares
                    // it, so picking the same entry again does not recompute the amount.
                    tssbInfo.sb_no = this.busicode.SelectedItem.code;
                    tssbInfo.busicode = this.busicode.SelectedItem.name;
                    this.shTable.SelectedItems[0].SubItems[2].Text = this.busicode.SelectedItem.name;
                    this.CountMoney_sh();
                    this.isEdit = true;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void srpz_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                tssbInfo.srpz_no = this.srpz_no.Text;
                this.shTable.SelectedItems[0].SubItems[1].Text = this.srpz_no.Text;
                this.isEdit = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_yb_hl_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                // The record keeps the rate rounded to 5 decimals, and the grid shows it with 5
                // places. Text that is not a number throws and shows the error box.
                tssbInfo.yb_hl = Server.Round(Convert.ToDouble(this.sh_yb_hl.Text), 5);
                this.shTable.SelectedItems[0].SubItems[5].Text = Convert.ToDouble(this.sh_yb_hl.Text).ToString("0.00000");
                this.isEdit = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_yb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                // The amount is stored rounded to 2 decimals, and totals are recomputed at once
                // because the amount feeds them.
                tssbInfo.amt = Server.Round(Convert.ToDouble(this.sh_yb_amt.Text), 2);
                this.shTable.SelectedItems[0].SubItems[4].Text = Convert.ToDouble(this.sh_yb_amt.Text).ToString("0.00");
                this.CountMoney_sh();
                this.isEdit = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void sh_note_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)this.shTable.SelectedItems[0]).TssbInfo;
                tssbInfo.note = this.sh_note.Text;
                this.shTable.SelectedItems[0].SubItems[8].Text = this.sh_note.Text;
                this.isEdit = true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Handles keyboard movement of the shTable cell editor. Up moves one column left, but only
        /// while the column is above 5. Enter moves forward, and other keys are ignored.
        /// </summary>
        private void shTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (this.ColIndex > 5)
                    {
                        this.ColIndex--;
                        this.ShowControl_sh();
                    }
                    return;

                case Keys.Return:
                    break;

                default:
                    return;
            }
            // A blank declaration on Enter moves focus to the save button.
            if ((sender == this.sh_bgd_no) && (this.sh_bgd_no.SelectedIndex == -1))
            {
                if (this.button4.Enabled)
                    this.button4.Focus();
                else
                    this.button1.Focus();
                return;
            }
            // An unselected business code or empty voucher number keeps focus in place on Enter,
            // so those cells cannot be skipped blank.
            if (((sender == this.busicode) && (this.busicode.SelectedIndex == -1)) || ((sender == this.srpz_no) && (this.srpz_no.Text == "")))
            {
                return;
            }
            // Column order on Enter is 0, 1, 2, 4, 5, 8: column 3 is skipped, and anything from 6
            // up jumps to 8. From column 8 the cursor wraps to column 0 of the next row, or of the
            // first row if none is selected. On the last row it stays on that row.
            if (this.ColIndex < 8)
            {
                this.ColIndex++;
                if (this.ColIndex == 3)
                {
                    this.ColIndex = 4;
                }
                if (!(this.ColIndex < 6))
                {
                    this.ColIndex = 8;
                }
            }
            else
            {
                this.ColIndex = 0;
                if (this.shTable.SelectedItems.Count == 0)
                {
                    this.shTable.Items[0].Selected = true;
                }
                else if (this.shTable.SelectedItems[0].Index < (this.shTable.Items.Count - 1))
                {
                    this.shTable.Items[this.shTable.SelectedItems[0].Index + 1].Selected = true;
                }
            }
            this.ShowControl_sh();
        }

        /// <summary>
        /// Enter moves into shTable at column 0, selecting the last row (the blank entry row) if
        /// none is selected. An empty table throws here because there is no handler.
        /// </summary>
        private void jxs_date_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (this.shTable.SelectedItems.Count == 0)
                {
                    this.shTable.Items[this.shTable.Items.Count - 1].Selected = true;
                }
                this.shTable.SelectedItems[0].EnsureVisible();
                this.ColIndex = 0;
                this.ShowControl_sh();
            }
        }

        /// <summary>
        /// Compares two unit names after trimming. Exact equality matches, and 千克, 公斤 and KG in any
        /// letter case are treated as the same unit. For example, "kg " and "公斤" give true, while
        /// "KG" and "吨" give false.
        /// </summary>
        private bool UnitCompare(string unit1, string unit2)
        {
            unit1 = unit1.Trim();
            unit2 = unit2.Trim();
            if (unit1 == unit2)
                return true;
            else if ((unit1 == "千克" || unit1.ToUpper() == "KG" || unit1 == "公斤") && (unit2 == "千克" || unit2.ToUpper() == "KG" || unit2 == "公斤"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns how many source units equal one destination unit for this declaration row, using
        /// its three unit/quantity pairs (dwname/bg_qnt and so on). dblNum is the quantity recorded
        /// in the source unit, and the result divides it by the quantity in the destination unit.
        /// Example: dwname 千克 with bg_qnt 500 and dwname2 个 with bg_qnt2 1000; source 千克 and
        /// destination 个 give 500 / 1000 = 0.5. Any exception, and any case that reaches the end,
        /// returns 0.
        /// </summary>
        private double GetUnitRatio(string sourceUnit, string destUnit, DataRow bgdrw)
        {
            try
            {
                double dblNum = 0;
                if (dblNum == 0 && (string)bgdrw["dwname"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname"], sourceUnit))
                        dblNum = Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if (dblNum == 0 && (string)bgdrw["dwname2"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname2"], sourceUnit))
                        dblNum = Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if (dblNum == 0 && (string)bgdrw["dwname3"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname3"], sourceUnit))
                        dblNum = Convert.ToDouble(bgdrw["bg_qnt3"]);
                }
                if ((string)bgdrw["dwname"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname"], destUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname2"], destUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] != "")
                {
                    if (UnitCompare((string)bgdrw["dwname3"], destUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }
                // If no slot names the destination unit, the first slot with a blank unit name and
                // a positive quantity is used as the divisor.
                if ((string)bgdrw["dwname"] == "" && Convert.ToDouble(bgdrw["bg_qnt"]) > 0)
                {
                    return dblNum / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] == "" && Convert.ToDouble(bgdrw["bg_qnt2"]) > 0)
                {
                    return dblNum / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] == "" && Convert.ToDouble(bgdrw["bg_qnt3"]) > 0)
                {
                    return dblNum / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }
                // Last fallback: the first named slot whose unit differs from the source unit. The
                // division is done without checking that quantity for zero.
                if ((string)bgdrw["dwname"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname"], sourceUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt"]);
                }
                if ((string)bgdrw["dwname2"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname2"], sourceUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt2"]);
                }
                if ((string)bgdrw["dwname3"] != "")
                {
                    if (!UnitCompare((string)bgdrw["dwname3"], sourceUnit))
                        return dblNum / Convert.ToDouble(bgdrw["bg_qnt3"]);
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Puts the scanned declaration number into bsm and downloads it when it is not in the list
        /// yet. Only when bsm then selects exactly that number does it start
        /// ReadDocumentMatchWorker and block on a modal wait form.
        /// </summary>
        private void AddBgd(string bgd_no)
        {
            bsm.Text = bgd_no;
            if (bsm.SelectedIndex == -1)
                DownloadBgd(bgd_no);
            if (bsm.SelectedItem.code == bgd_no)
            {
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
        /// Removes a leading "*...*" category prefix from an invoice goods name: "*电子*手机" becomes
        /// "手机". A name with only the opening star, such as "*abc", is returned unchanged.
        /// </summary>
        private string GetSpmc(string text)
        {
            if (text.StartsWith("*"))
            {
                string text2 = text.Substring(1);
                if (text2.IndexOf("*") >= 0)
                    text = text2.Substring(text2.IndexOf("*") + 1);
            }
            return text;
        }

        /// <summary>
        /// Downloads invoice zyfp_no, saves its header, and spreads each line over the ckTable
        /// rows. Nothing happens when ckTable is empty or when a jhTable row already shows this
        /// invoice number in column 5, so a repeated scan does not add it twice. The jhTable's last
        /// row is filled for each piece, and a new blank row is appended after it.
        /// </summary>
        private void AddZyfp(string zyfp_no)
        {
            if (this.ckTable.Items.Count == 0)
                return;
            foreach (System.Windows.Forms.ListViewItem itm in this.jhTable.Items)
            {
                if (itm.SubItems[5].Text == zyfp_no)
                    return;
            }
            this.ColIndex = 2;
            // For editions other than the three listed, the server's usage check must pass, or the
            // import stops with an error.
            if (this.VersionType != VersionType.BASE_VERSION && this.VersionType != VersionType.HB_VERSION && this.VersionType != VersionType.YDF_VERSION &&
                !this.serverobj.VerifyDataTraffic(cpcode))
                throw new Exception("当前版本的专用发票总量已超额，请与软件供应商联系！");
            double dis = 0;
            DataSet ds = serverobj.DownloadZyfpData(zyfp_no);
            // The download is used only when it has exactly two tables: the header first and the
            // lines second. With any other table count the method quietly does nothing.
            if (ds.Tables.Count == 2)
            {
                if (ds.Tables[0].Rows.Count == 0 || ds.Tables[1].Rows.Count == 0)
                {
                    throw new Exception("未找到该专用发票！");
                }
                DataRow zyfprow = serverobj.CreateZyfpTable().NewRow();
                zyfprow["cpcode"] = cpcode;
                zyfprow["zyfp_no"] = zyfp_no;
                zyfprow["xfswsbh"] = ds.Tables[0].Rows[0]["xfsbh"];
                zyfprow["kprq"] = ds.Tables[0].Rows[0]["kprq"];
                zyfprow["je"] = ds.Tables[0].Rows[0]["je"];
                zyfprow["se"] = ds.Tables[0].Rows[0]["se"];
                serverobj.SaveZyfp(zyfprow);

                foreach (DataRow frow in ds.Tables[1].Rows)
                {
                    string spmc = Convert.ToString(frow["hwmc"]); //发票货物名称
                    string hgmc = "";
                    string dw = Convert.ToString(frow["dw"]);
                    double fqnt = Convert.ToDouble(frow["sl"]);
                    double famt = Convert.ToDouble(frow["je"]);
                    double fse = Convert.ToDouble(frow["se"]);
                    spmc = GetSpmc(spmc);
                    // A line is split until its quantity, amount or tax runs out. Each pass gives
                    // part of it to the best-matching ckTable row that still has quantity left.
                    while (fqnt > 0 && famt > 0 && fse > 0)
                    {
                        double maxMatchNum = 0;
                        VoucherListViewItem maxMatchitem = null;
                        foreach (VoucherListViewItem item in this.ckTable.Items)
                        {
                            // The first row is kept as a fallback, so a row is always chosen, even
                            // when no row scores above zero or all rows are used up.
                            if (maxMatchitem == null)
                                maxMatchitem = item;
                            if (Server.Round(item.TssbInfo.qnt - item.TssbInfo.jhqnt, 4) <= 0)
                                continue;
                            hgmc = item.TssbInfo.hgcmname;
                            // The out value is treated as a similarity score: higher is better,
                            // and 1 means an exact match, which ends the search early.
                            Server.LevenshteinDistance(Server.ToDBC(spmc).ToLower(), Server.ToDBC(hgmc).ToLower(), out dis, false);
                            if (dis > maxMatchNum)  //修改为近似度最高者
                            {
                                maxMatchitem = item;
                                maxMatchNum = dis;
                            }
                            if(dis==1)
                            {
                                break;
                            }
                        }
                        if (maxMatchitem != null)
                        {
                            this.jhTable.Items[this.jhTable.Items.Count - 1].Selected = true;
                            // Any match that is not exact turns the row red and adds a tooltip
                            // showing both names, so the pairing can be checked by hand.
                            if (maxMatchNum != 1)
                            {
                                this.jhTable.Items[this.jhTable.Items.Count - 1].ToolTipText = "发票名称：" + Server.ToDBC(spmc).ToLower() +
                                    " 报关名称：" + Server.ToDBC(maxMatchitem.TssbInfo.hgcmname).ToLower();
                                this.jhTable.Items[this.jhTable.Items.Count - 1].ForeColor = Color.Red;
                                this.jhTable.ShowItemToolTips = true;
                            }

                            TssbData tssbInfo = ((VoucherListViewItem)this.jhTable.SelectedItems[0]).TssbInfo;
                            tssbInfo.bgd_no = maxMatchitem.TssbInfo.bgd_no;
                            this.jhTable.SelectedItems[0].SubItems[0].Text = maxMatchitem.TssbInfo.bgd_no;
                            this.jhTable.SelectedItems[0].SubItems[10].Text = "";
                            this.jhTable.SelectedItems[0].SubItems[11].Text = "";
                            tssbInfo.sz = "V";
                            tssbInfo.cmcode = "";
                            tssbInfo.cmname = "";
                            tssbInfo.cmunit = "";
                            this.jhTable.SelectedItems[0].SubItems[1].Text = "";
                            this.jhTable.SelectedItems[0].SubItems[2].Text = "";
                            this.jhTable.SelectedItems[0].SubItems[3].Text = "";
                            this.jhTable.SelectedItems[0].SubItems[4].Text = "V";
                            // Reloads the commodity choices for the matched declaration, then
                            // selects the commodity already used by a ckTable row of that
                            // declaration; if several rows match, the last one wins.
                            GetCmcode(this.bsm.SelectedItem.code, maxMatchitem.TssbInfo.bgd_no, this.cmcode);
                            foreach (VoucherListViewItem difSunItem in this.ckTable.Items)
                            {
                                TssbData sunTssbData = difSunItem.TssbInfo;
                                if (sunTssbData.bgd_no == tssbInfo.bgd_no)
                                    this.cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, sunTssbData.cmcode, sunTssbData.cmname);
                            }

                            // Uses the row's quantity from before the next line reassigns it.
                            if (this.qntCheck.Checked)
                                maxMatchitem.TssbInfo.jhqnt = Server.Round(maxMatchitem.TssbInfo.jhqnt - tssbInfo.qnt, 4);
                            // Converts the invoice quantity into the customs unit: 1000 pieces
                            // times a ratio of 0.5 gives 500.
                            tssbInfo.qnt = Server.Round(fqnt * GetUnitRatio(tssbInfo.cmunit, dw, (DataRow)((System.Windows.Forms.ListViewItem)maxMatchitem).Tag), 4);
                            tssbInfo.zyfp_no = zyfp_no;
                            tssbInfo.amt = famt;                            
                            tssbInfo.se = fse;
                            // remaining = qnt - jhqnt of the matched customs row. If nothing
                            // remains, the piece gets zero quantity and the whole invoice line is
                            // dropped, which ends the loop.
                            if (Server.Round(maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt, 4) <= 0)
                            {
                                tssbInfo.qnt = 0;
                                famt = 0;
                                fse = 0;
                                fqnt = 0;
                            }
                            else
                            {
                                // A difference under 0.01 from the remaining quantity is treated
                                // as rounding, and the piece takes exactly the remaining amount.
                                if (Math.Abs(Server.Round(maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt - tssbInfo.qnt, 4)) < 0.01)
                                    tssbInfo.qnt = Server.Round(maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt, 4);
                                // Splits the line when it exceeds what remains. Example: qnt 500,
                                // amt 10000, se 1300, remaining 300, ratio 0.5. The piece gets amt
                                // 300/500*10000 = 6000, se 6000*0.13 = 780 and qnt 300. What is
                                // left is amt 4000, se 520 and 1000 - 300/0.5 = 400 invoice units
                                // for the next pass.
                                if (tssbInfo.qnt > Server.Round(maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt, 4))
                                {
                                        double dblAmt = 0;
                                        double dblSe = 0;
                                        dblAmt = Server.Round((maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt) / tssbInfo.qnt * tssbInfo.amt, 2);
                                        dblSe = Server.Round(dblAmt * Server.Round(tssbInfo.se / tssbInfo.amt, 2),2);
                                        famt -= dblAmt;
                                        fse -= dblSe;
                                        fqnt -= Server.Round((maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt) / GetUnitRatio(tssbInfo.cmunit, dw, (DataRow)((System.Windows.Forms.ListViewItem)maxMatchitem).Tag), 4);
                                        tssbInfo.amt = dblAmt;
                                        tssbInfo.se = dblSe;
                                        tssbInfo.qnt = Server.Round(maxMatchitem.TssbInfo.qnt - maxMatchitem.TssbInfo.jhqnt,4);
                                }
                                else
                                {
                                        famt = 0;
                                        fse = 0;
                                        fqnt = 0;
                                }
                            }
                            // The tax rate is se/amt rounded to 2 places, and amount or tax is
                            // then adjusted so that amt*rate reproduces se. Example: amt 100, se
                            // 13.4 gives a rate of 0.13; 13.00 is below 13.4, so se becomes 13.
                            if (tssbInfo.amt != 0)
                            {
                                tssbInfo.zsl = Server.Round(tssbInfo.se / tssbInfo.amt, 2);
                                if(Server.Round(tssbInfo.amt * tssbInfo.zsl, 2) != tssbInfo.se)
                                {
                                    if (Server.Round(tssbInfo.amt * tssbInfo.zsl, 2) > tssbInfo.se)
                                    {
                                        tssbInfo.amt = Server.Round(tssbInfo.se / tssbInfo.zsl, 4);
                                    }
                                    else
                                        tssbInfo.se = Server.Round(tssbInfo.amt * tssbInfo.zsl, 4);
                                }
                                
                            }
                            this.jhTable.SelectedItems[0].SubItems[5].Text = tssbInfo.zyfp_no;
                            this.jhTable.SelectedItems[0].SubItems[6].Text = tssbInfo.qnt.ToString("0.0000");
                            this.jhTable.SelectedItems[0].SubItems[7].Text = tssbInfo.amt.ToString("0.00");
                            this.jhTable.SelectedItems[0].SubItems[8].Text = tssbInfo.se.ToString("0.00");
                            this.ShowTsInfo(tssbInfo, this.jhTable.SelectedItems[0]);
                            this.CountNumber();

                            // After filling the last row, a blank row is appended and selected, so
                            // the next piece or invoice line writes into it.
                            if (jhTable.SelectedItems[0].Index == this.jhTable.Items.Count - 1)
                            {
                                this.AddItem(this.jhTable, null, -1, 0);
                                this.jhTable.Items[this.jhTable.Items.Count - 1].Selected = true;
                            }
                            isEdit = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sorts one scanned code by shape. A 20-character code first loses its '*' characters. An
        /// 18-digit code is a declaration when digits 4–7 make a number from 2018 to 2050 and digit
        /// 8 is '0'; otherwise it is an invoice. A comma-separated code with more than 4 fields
        /// joins fields 2 and 3, and field 1 decides between AddZyfp ("01" or "20") and AddInv.
        /// Other 20-character codes go to AddZyfp, and everything else to AddInv.
        /// </summary>
        private void MatchScanCode(string scancode)
        {
            try
            {
                if (scancode.Length == 20)
                    scancode = scancode.Replace("*", "");
                Regex rx = new Regex(@"\d{18}");
                if (scancode != "")
                {
                    // "hello" is the pairing message: it hides the QR code and reports success
                    // instead of adding anything.
                    if (scancode.ToLower() == "hello")
                    {
                        ewmPanel.Visible = false;
                        ewmImage.Visible = false;
                        ShowTimeMessage("手机与电脑匹配成功！");
                        return;
                    }
                    if (scancode.Length == 18)
                    {
                        Match ma = rx.Match(scancode);
                        if (ma.Success)
                        {
                            if (int.Parse(scancode.Substring(4, 4)) >= 2018 && int.Parse(scancode.Substring(4, 4)) <= 2050 && scancode.Substring(8, 1) == "0")
                            {
                                this.AddBgd(scancode);
                            }
                            else
                            {
                                this.AddZyfp(scancode);
                            }
                        }
                    }
                    else
                    {
                        string[] arr = scancode.Split(',');
                        string invoiceCode = "";
                        if (arr.Length > 4)
                        {
                            invoiceCode = arr[2] + arr[3];
                            if (arr[1] == "01" || arr[1] == "20")
                            {
                                AddZyfp(invoiceCode);
                            }
                            else
                            {
                                AddInv(invoiceCode);
                            }
                        }
                        else
                        {
                            if (scancode.Length == 20)
                            {
                                AddZyfp(scancode);
                            }
                            else { AddInv(scancode); }

                        }
                    }
                }

            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Polls the server once for a scanned code. The timer is off during the call, so a slow
        /// request or an error box from MatchScanCode cannot start a second poll. Polling resumes
        /// only if wxScanCheck is still checked. Errors from the poll itself are ignored.
        /// </summary>
        private void ScanCodeTimer_Tick(object sender, EventArgs e)
        {
            WxScanCodeTimer.Enabled = false;
            try
            {
                MatchScanCode(serverobj.WxApp_GetScanCode(ewmcode));
            }
            catch { }
            WxScanCodeTimer.Enabled = wxScanCheck.Checked;
        }

        /// <summary>
        /// One checkbox turns polling and the QR code display on and off together.
        /// </summary>
        private void wxScanCheck_CheckedChanged(object sender, EventArgs e)
        {
            WxScanCodeTimer.Enabled = wxScanCheck.Checked;
            ewmPanel.Visible = wxScanCheck.Checked;
            ewmImage.Visible = wxScanCheck.Checked;
        }

        private void salesMan_SelectedItemChanged(int OldIndex, int NewIndex)
        {
        }

        /// <summary>
        /// The salesperson text replaces the note text completely.
        /// </summary>
        private void salesMan_TextChanged(object sender, EventArgs e)
        {
            note.Text = salesMan.Text;
        }

        private void salesManCheck_CheckedChanged(object sender, EventArgs e)
        {
            label19.Visible = salesManCheck.Checked;
            salesMan.Visible = salesManCheck.Checked;
        }

        /// <summary>
        /// Adds quicknum invoices with consecutive numbers, starting at the chosen one. Each number
        /// is read as a long and increased by one, which drops leading zeros: "0123" is followed by
        /// "124". A number that does not parse ends the run after the first invoice. The count and
        /// selection are then reset; the index check above makes the reset's own change event do
        /// nothing.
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
                        this.AddZyfp(zyfp_no);
                        try
                        {
                            long zyfp_no_num = Convert.ToInt64(zyfp_no);
                            zyfp_no_num++;
                            zyfp_no = zyfp_no_num.ToString().Trim();
                        }
                        catch { break; }
                    }
                    this.isEdit = true;
                    this.quicknum.Value = 1;
                    quickzyfp_no.SelectedIndex = -1;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void quickbsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // isEdit is set below even when copying fails.
                this.bsm.Text = quickbsm.Text;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            this.isEdit = true;
        }

        /// <summary>
        /// A typed 18-character number that is not in the list is downloaded straight away.
        /// </summary>
        private void quickbsm_TextItemChanged(string text)
        {
            if((quickbsm.SelectedIndex == -1) && (text.Length == 18))
            {
                DownloadBgd(text);
            }
        }

        private void quickbsm_TextChanged(object sender, EventArgs e)
        {
            // Searches declarations once enough characters are typed and nothing in the list
            // matches; the combo's wildcard is replaced by "%" for the lookup.
            if(quickbsm.MatchIndex == -1 && quickbsm.Text.Length >= BgdMatchLength)
                Getbgd(quickbsm.Text.Replace(quickbsm.Wildcard, "%"));
        }

        private void quickbsm_KeyDown(object sender, KeyEventArgs e)
        {
            if((e.KeyCode == Keys.Return) && (this.quickbsm.SelectedIndex >= 0))
            {
                this.quicknum.Focus();
                // The whole count is selected, so typing a new number replaces the old one.
                this.quicknum.Select(0, this.quicknum.Value.ToString().Length);
            }
        }

        private void quicknum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.quickzyfp_no.Focus();
            }
        }

        private void quickzyfp_no_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.KeyCode)
            {
                case Keys.D:
                    if(e.Control)
                        DownloadZyfp();
                    break;
                case Keys.I:
                    if (e.Control)
                        ImportZyfp();
                    break;
                case Keys.Return:
                    bool blnCheck = false;
                    foreach (System.Windows.Forms.ListViewItem item in this.BgdTable.Items)
                    {
                        if (Double.Parse(item.SubItems[4].Text) != Double.Parse(item.SubItems[3].Text))
                        {
                            blnCheck = true;
                            break;
                        }
                    }
                    if (!blnCheck)
                    {
                        sb_ym.Focus();
                    }
                    break;
            }
        }

        private void ewmImage_Click(object sender, EventArgs e)
        {
            ewmPanel.Visible = false;
            ewmImage.Visible = false;
        }
    }
}
