/*
 * Lets the user pick a customs declaration (or download one by typing an unknown number) and then
 * fill in or edit its supplementary filing record. Choosing a declaration in bsm loads its header
 * fields, exchange rates and detail rows through Server, and builds a fresh BBgdDzsb whose
 * TssbList holds one TssbData per grid row. Clicking the commodity-code column opens the cmcode
 * combo over the selected row, and picking a code writes through to that row's TssbData. Save
 * copies the form fields into scObj, runs Check and hands it to Server.SaveBBgd; the Enter,
 * Backspace and auto-advance handlers drive keyboard entry from header fields into the grid.
 */
namespace TaxRefundTools 
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using Belsadex.Common;
    using Belsadex.Tssb;

    /// <summary>
    /// Modal editor for one BBgdDzsb; the cpcode given to the constructor selects the Server data
    /// set for every lookup and save.
    /// </summary>
    public class BBgdForm : Form
    {
        /// <summary>
        /// Data access for this form, built from cpcode in each constructor before any lookup.
        /// </summary>
        private Server serverobj;
        /// <summary>
        /// Record being edited; replaced on each bsm selection and filled row by row by Getbgdmx,
        /// so grid rows and TssbList share the same TssbData objects.
        /// </summary>
        private BBgdDzsb scObj;
        private JalteRel.WinForm.ComboBox bsm;
        private Label label8;
        private TextBox note;
        private Label label7;
        private TextBox inv_no;
        private Label label5;
        private TextBox reason;
        private Label label4;
        private Label label2;
        private TextBox ss_ym;
        private Label label3;
        private JalteRel.WinForm.TextBox usd_hl;
        private Label label10;
        private JalteRel.WinForm.TextBox yb_hl;
        private Label label11;
        private Button button2;
        private Button button4;
        private Button button1;
        private Label label12;
        private TextBox biname;
        private ImageList imageList1;
        private ListView BgdTable;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader7;
        private TextBox lj_date;
        private Label label13;
        private TextBox hxd_no;
        private Label label14;
        private TextBox cjname;
        private Label label15;
        private JalteRel.WinForm.ComboBox cmcode;
        private ColumnHeader columnHeader2;
        private TextBox yf_amt;
        private Label label16;
        private TextBox bf_amt;
        private Label label17;
        private ListView hzTable;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader12;
        /// <summary>
        /// Passed to Server and to BgdDownload so both act on the same data set.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Last mouse-down position in BgdTable, relative to the control, used only to work out
        /// ColIndex.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// Grid column the in-place editor targets; set by mouse-down and forced to 1 by the Enter
        /// handlers.
        /// </summary>
        private int ColIndex = 0;
        /// <summary>
        /// Row index of the selected grid item at the time ShowControl last ran.
        /// </summary>
        private int RowIndex = 0;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox no;
        private Label label1;
        private TextBox yd_no;

        /// <summary>
        /// Opens the form for a new record: scObj stays null until a declaration is chosen, but
        /// Save rejects an empty selection before touching it.
        /// </summary>
        public BBgdForm(string cpcode)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            Getbgd();
        }
        /// <summary>
        /// Opens the form on an existing record. Getbgd must run before ShowData so bsm has items
        /// to match the stored bsm; the declaration and save-and-add are then disabled so only the
        /// details of this record change.
        /// </summary>
        public BBgdForm(string cpcode, BBgdDzsb value)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            this.Getbgd();
            this.ShowData(value);
            bsm.Enabled = false;
            button4.Enabled = false;
        }

        /// <summary>
        /// Column positions of BgdTable, matching the order of the row arrays built in ShowData and
        /// Getbgdmx.
        /// </summary>
        public enum TableItemIndex
        {
            bgd_no = 0,
            cmcode = 1,
            cmname = 2,
            cmunit = 3,
            qnt = 4,
            amt = 5
        }

        /// <summary>
        /// Reports whether a point falls in the 16-pixel icon strip at the left of a row; the first
        /// item's X offset is subtracted so horizontal scrolling is accounted for. An empty list
        /// always answers false.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;
            else
            {
                Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X -= rect.X;
                if (point.X <= 16)
                    return true;
                return false;

            }
        }

        /// <summary>
        /// Maps an x position to a column by adding column widths until the position falls short.
        /// With widths 110, 100, 140, a point 150 pixels into the row gives 110 &lt;= 150 &lt; 210,
        /// so column 1. Points past every column give the last column; an empty list gives 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return 0;
            else
            {
                int length = 0;
                Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X -= rect.X;
                for (int i = 0; i < lv.Columns.Count; i++)
                {
                    length += lv.Columns[i].Width;
                    if (point.X < length)
                        return i;

                }
                return lv.Columns.Count - 1;
            }
        }

        /// <summary>
        /// Size of the overlay editor for a cell: column width plus X and row height plus Y. Column
        /// 0 loses 16 pixels for the icon. Needs a selected item, as SelectedItems[0] is read.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] col = new int[lv.Columns.Count];
            int i = 0;
            for (; i < lv.Columns.Count; i++)
                col[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
                return new Size(col[0] + X - 16, rect.Height + Y);
            else
                return new Size(col[index] + X, rect.Height + Y);

        }

        /// <summary>
        /// Top-left corner for the overlay editor, found by summing widths of the columns before
        /// index and adding the row's left edge and the X offset. For column 1 with a first column
        /// of 110 that is rect.Left + 110 + X. Column 0 is shifted 16 pixels right past the icon.
        /// Needs a selected item.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] col = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            int i = 0;
            for (; i < lv.Columns.Count; i++)
                col[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
            {
                point = new Point(rect.Left + X + 16, rect.Y + Y);
                return point;
            }
            else
            {
                for (i = 0; i < index; i++)
                    point.X += col[i];
                point.X += rect.Left + X;
                point.Y = rect.Y + Y;
                return point;
            }


        }

        /// <summary>
        /// Drops both the row's TssbData (through its Remove) and the list item; an index at or
        /// beyond the item count is ignored.
        /// </summary>
        private void RemoveItem(ListView lv, int index)
        {
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }

        /// <summary>
        /// Places the cmcode combo over the selected row's commodity-code cell. It is hidden first,
        /// so any other column, or no selection, leaves no editor showing.
        /// </summary>
        private void ShowControl()
        {
            cmcode.Visible = false;
            if (BgdTable.SelectedItems.Count > 0)
            {
                BgdTable.SelectedItems[0].EnsureVisible();
                RowIndex = BgdTable.SelectedItems[0].Index;
                ListViewItem row = BgdTable.SelectedItems[0];
                switch (ColIndex)
                {
                    // Only column 1 is editable; a row without a declaration number has no code
                    // list to offer, so the editor stays hidden.
                    case 1:
                        if (row.SubItems[0].Text == "")
                            return;
                        // The candidate codes must be loaded before the current code is set as the
                        // selection below.
                        GetCmcode(bsm.SelectedItem.code, row.SubItems[0].Text);
                        cmcode.Location = GetControlLocation(this.BgdTable, this.ColIndex, -1, 0);
                        cmcode.Size = GetControlSize(this.BgdTable, this.ColIndex, 3, 0);
                        // Parenting the combo to the ListView makes the computed row coordinates
                        // line up with the cell.
                        this.BgdTable.Controls.Add(cmcode);
                        cmcode.Visible = true;
                        cmcode.Focus();
                        cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, row.SubItems[1].Text, row.SubItems[2].Text);
                        break;
                    default:
                        break;

                }
            }
        }

        /// <summary>
        /// Fills the form from a stored record. ClearText runs first to reset fields and the grid;
        /// rows are built from value.TssbList with 4-decimal quantities and 2-decimal amounts, and
        /// scObj is set last so the record edited is the one passed in. Any failure is shown as a
        /// message and the form keeps whatever was filled so far.
        /// </summary>
        private void ShowData(BBgdDzsb value)
        {
            try
            {
                this.ClearText();
                bsm.SelectedItem = new JalteRel.WinForm.ItemStruct(0, value.bsm, serverobj.GetHxd_no(value.bsm));
                ss_ym.Text = value.ss_ym;
                no.Text = value.no;
                reason.Text = value.reason;
                inv_no.Text = value.inv_no;
                yb_hl.Text = Convert.ToDouble(value.yb_hl).ToString();
                usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();
                note.Text = value.note;
                BgdTable.Items.Clear();
                foreach (TssbData tssb in value.TssbList)
                {
                    string[] row = new string[BgdTable.Columns.Count];
                    row[0] = tssb.bgd_no;
                    row[1] = tssb.cmcode;
                    row[2] = tssb.cmname;
                    row[3] = tssb.cmunit;
                    row[4] = tssb.qnt.ToString("0.0000");
                    row[5] = tssb.amt.ToString("0.00");
                    VoucherListViewItem li = new VoucherListViewItem(row);
                    li.TssbInfo = tssb;
                    li.ImageIndex = 0;
                    this.BgdTable.Items.Add(li);
                }
                scObj = value;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads the declaration list and keeps the source table in bsm.Tag. ShowbgdData looks
        /// rows up by combo index, so the combo items must stay in the same order as the table
        /// rows.
        /// </summary>
        private void Getbgd()
        {
            try
            {
                DataTable dt = serverobj.GetAllBgd("");
                bsm.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    bsm.Items.Add(0, (string)dr["bsm"], (string)dr["hxd_no"]);
                }
                bsm.Tag = dt;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Copies header data of the declaration at the given combo index into the read-only
        /// fields. A stored invoice number replaces inv_no only when non-empty, so a typed one
        /// survives otherwise. Both exchange rates are looked up by the yyyyMM of the export date:
        /// yb_hl by the row's bicode, usd_hl by the fixed code passed to Gethl.
        /// </summary>
        private void ShowbgdData(int index)
        {
            try
            {
                DataRow dr = ((DataTable)this.bsm.Tag).Rows[index];
                cjname.Text = (string)dr["cjname"];
                hxd_no.Text = (string)dr["hxd_no"];
                lj_date.Text = Convert.ToDateTime(dr["lj_date"]).ToString("yyyy-MM-dd");
                DateTime date = Convert.ToDateTime(dr["lj_date"]);
                if ((string)dr["inv_no"] != "")
                    inv_no.Text = (string)dr["inv_no"];
                yd_no.Text = (string)dr["yd_no"];
                biname.Text = (string)dr["biname"];
                yf_amt.Text = Convert.ToDouble(dr["yf_amt"]).ToString("0.00");
                bf_amt.Text = Convert.ToDouble(dr["bf_amt"]).ToString("0.00");
                yb_hl.Text = serverobj.Gethl((string)dr["bicode"], Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM")).ToString();
                usd_hl.Text = serverobj.Gethl("502", Convert.ToDateTime(dr["lj_date"]).ToString("yyyyMM")).ToString();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the detail grid, adds each row's TssbData to scObj.TssbList, and fills the
        /// one-row summary table below with the amount total. Relies on scObj already being a fresh
        /// object, which bsm_SelectedItemChanged provides.
        /// </summary>
        private void Getbgdmx(string bsm)
        {
            try
            {
                DataTable dt = serverobj.GetBgdMX(bsm);
                BgdTable.Items.Clear();
                double sum_bgbcy = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    string[] row = new string[BgdTable.Columns.Count];
                    row[0] = (string)dr["bgd_no"];
                    DataTable dts = serverobj.GetBgdCmcodeList(bsm, row[0]);
                    // A commodity code is filled in only when exactly one candidate exists;
                    // otherwise both cells stay blank for the user to pick through the cmcode
                    // overlay.
                    if (dts != null && dts.Rows.Count == 1)
                    {
                        row[1] = (string)dts.Rows[0]["code"];
                        row[2] = (string)dts.Rows[0]["name"];
                    }
                    else
                    {
                        row[1] = "";
                        row[2] = "";
                    }
                    row[3] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));
                    // The quantity shown is the one whose unit name matches the unit just looked
                    // up for the export date.
                    row[4] = QntText(dr, row[3]);
                    row[5] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    sum_bgbcy += Convert.ToDouble(dr["yb_amt"]);
                    VoucherListViewItem li = new VoucherListViewItem(row);
                    li.TssbInfo = new TssbData();
                    li.TssbInfo.bgd_no = row[0];
                    li.TssbInfo.cmcode = row[1];
                    li.TssbInfo.cmname = row[2];
                    li.TssbInfo.cmunit = row[3];
                    // Quantity and amount are parsed back from the formatted text, so the stored
                    // values carry the same rounding as the grid (4 and 2 decimals).
                    li.TssbInfo.qnt = double.Parse(row[4]);
                    li.TssbInfo.amt = double.Parse(row[5]);
                    this.scObj.TssbList.Add(li.TssbInfo);
                    // Count is read before the new item is added, so rows 0, 2, 4 and so on get
                    // the shaded background.
                    if (BgdTable.Items.Count % 2 == 0)
                        li.BackColor = Color.WhiteSmoke;
                    li.ImageIndex = 0;
                    this.BgdTable.Items.Add(li);

                }
                // Only the last summary cell, which lines up with the amount column, is filled;
                // the rest stay empty.
                string[] subs = new string[hzTable.Columns.Count];
                subs[hzTable.Columns.Count - 1] = sum_bgbcy.ToString("0.00");
                ListViewItem item = new ListViewItem(subs);
                item.ImageIndex = 0;
                hzTable.Items.Clear();
                hzTable.Items.Add(item);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills cmcode with the candidate commodity codes for one detail line of a declaration.
        /// </summary>
        private void GetCmcode(string bsm, string bgd_no)
        {
            try
            {
                DataTable dt = serverobj.GetBgdCmcodeList(bsm, bgd_no);
                cmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Fetches a declaration by the typed text, saving it through Server with the FobJsMode
        /// configuration value, then reloads the list. Setting bsm.Text afterwards lets the combo
        /// select the new entry, which in turn loads its data.
        /// </summary>
        private void DownloadBgd(string text)
        {
            try
            {
                DataRow config = Server.GetConfiguration();
                BgdDownload download = new BgdDownload(cpcode);
                DataTable dt = download.Download(text, (string)config["FobJsMode"]);
                serverobj.SaveBgd(dt);
                Getbgd();
                bsm.Text = text;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets every field and the grid; amounts go back to "0.00" and rates to "0". bsm is set
        /// to no selection and takes focus.
        /// </summary>
        private void ClearText()
        {
            try
            {
                cjname.Text = "";
                hxd_no.Text = "";
                lj_date.Text = "";
                bsm.SelectedIndex = -1;
                bsm.Focus();
                ss_ym.Text = "";
                no.Text = "";
                reason.Text = "";
                inv_no.Text = "";
                yd_no.Text = "";
                biname.Text = "";
                yf_amt.Text = "0.00";
                bf_amt.Text = "0.00";
                yb_hl.Text = "0";
                usd_hl.Text = "0";
                note.Text = "";
                cmcode.Visible = false;
                BgdTable.Items.Clear();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Throws when no declaration is chosen, and lets conversion errors from the rate fields
        /// and errors from Check or SaveBBgd propagate, so callers must catch and report them. The
        /// invoice number is stored in upper case.
        /// </summary>
        private void Save()
        {
            if (bsm.SelectedIndex < 0)
            {
                bsm.Focus();
                throw new Exception("请输入报关单编号！");
            }
            scObj.bsm = bsm.SelectedItem.code;
            scObj.ss_ym = ss_ym.Text;
            scObj.no = no.Text;
            scObj.reason = reason.Text;
            scObj.inv_no = inv_no.Text.ToUpper();
            scObj.yb_hl = Convert.ToDouble(yb_hl.Text);
            scObj.usd_hl = Convert.ToDouble(usd_hl.Text);
            scObj.note = note.Text;
            scObj.Check();
            serverobj.SaveBBgd(scObj);
            MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Each new selection starts a fresh BBgdDzsb, dropping rows of the previous declaration.
        /// ShowbgdData runs before Getbgdmx; the order matters for nothing shared except that both
        /// read the current selection.
        /// </summary>
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            scObj = new BBgdDzsb();
            cmcode.Visible = false;
            if (bsm.SelectedIndex >= 0)
            {
                ShowbgdData(NewIndex);
                Getbgdmx(bsm.SelectedItem.code);
            }
        }

        /// <summary>
        /// Enter moves on only after a declaration is chosen, so an unmatched entry keeps focus.
        /// </summary>
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && bsm.SelectedIndex >= 0)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }

        }

        /// <summary>
        /// Moves focus forward once a box is full; ss_ym with MaxLength 6 advances after its sixth
        /// character.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Enter advances focus. From the note box, the last header field, it also enters the grid:
        /// selects the first row if none is selected and opens the code editor on column 1.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SelectNextControl(sender as Control, true, true, false, false);
                    if (sender == note && BgdTable.Items.Count > 0)
                    {
                        if (BgdTable.SelectedItems.Count == 0)
                            BgdTable.Items[0].Selected = true;
                        BgdTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 1;
                        ShowControl();
                    }
                    break;
                case Keys.Back:
                    // The check is on the exact runtime type, so a control whose type derives from
                    // TextBox does not take this path.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        // Backspace in an empty or read-only box moves focus to the previous
                        // control instead of deleting.
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A successful Save sets DialogResult to OK, which closes the modal form; on failure the
        /// form stays open with an error message.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
                DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves, clears the form for the next record, keeps the period from ss_ym, and proposes
        /// the next invoice number.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            try
            {
                string sst_ym = "";
                sst_ym = ss_ym.Text;
                string inv_noold = inv_no.Text.Trim();
                Save();
                this.ClearText();
                ss_ym.Text = sst_ym;
                bsm.Focus();
                try
                {
                    // The trailing digit run is incremented and written back in place of its last
                    // digits: "A009" gives 10, which has 2 digits, so "A0" + "10" makes "A010".
                    Regex regex = new Regex(@"\d+$", RegexOptions.RightToLeft);
                    Match m = regex.Match(inv_noold);
                    if (m.Success)
                    {
                        int iv = Convert.ToInt32(m.Value);
                        iv++;
                        inv_no.Text = inv_noold.Substring(0, inv_noold.Length - iv.ToString().Trim().Length) + iv.ToString().Trim();
                    }
                }
                catch
                {
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Accepts only b, h, d in either case and backspace (character 8), upper-casing letters;
        /// any other key is suppressed by setting KeyChar to 0.
        /// </summary>
        private void dzbq_flag_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == (char)8)
                e.KeyChar = char.ToUpper(e.KeyChar);
            else
                e.KeyChar = (char)0;
        }

        /// <summary>
        /// Text that matches no entry in the list is treated as a declaration number to download.
        /// </summary>
        private void bsm_TextItemChanged(string text)
        {
            if (bsm.SelectedIndex == -1)
                DownloadBgd(text);
        }

        private void BgdTable_Click(object sender, System.EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// Runs before Click and SelectedIndexChanged, so ShowControl sees the column under the
        /// pointer.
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
        /// When the user picks a different code, the selected row's TssbData gets the new code,
        /// name and the unit valid on the export date, and its quantity is re-read for that unit.
        /// Because that TssbData is the same object held in scObj.TssbList, Save sends the change.
        /// Picking the current code changes nothing.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssb = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                if (cmcode.SelectedIndex >= 0 && tssb.cmcode != cmcode.SelectedItem.code)
                {
                    tssb.cmcode = cmcode.SelectedItem.code;
                    tssb.cmname = cmcode.SelectedItem.name;
                    tssb.cmunit = serverobj.GetCmunit(tssb.cmcode, Convert.ToDateTime(lj_date.Text));
                    tssb.qnt = GetQntForUnit(tssb.bgd_no, tssb.cmunit);
                    ListViewItem item = BgdTable.SelectedItems[0];
                    item.SubItems[1].Text = tssb.cmcode;
                    item.SubItems[2].Text = tssb.cmname;
                    item.SubItems[3].Text = tssb.cmunit;
                    item.SubItems[4].Text = tssb.qnt.ToString("0.0000");

                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Picks the quantity whose unit name equals unit, checking the three unit columns in order
        /// so the first match wins; no match gives "0.0000".
        /// </summary>
        private static string QntText(DataRow dr, string unit)
        {
            if ((string)dr["dwname"] == unit)
                return Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
            if ((string)dr["dwname2"] == unit)
                return Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
            if ((string)dr["dwname3"] == unit)
                return Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
            return "0.0000";
        }

        /// <summary>
        /// Re-queries the declaration's detail rows and returns the quantity of the first row with
        /// the given declaration number in the given unit, or 0 when no row matches.
        /// </summary>
        private double GetQntForUnit(string bgd_no, string unit)
        {
            DataTable dt = serverobj.GetBgdMX(bsm.SelectedItem.code);
            foreach (DataRow dr in dt.Rows)
            {
                if ((string)dr["bgd_no"] == bgd_no)
                    return double.Parse(QntText(dr, unit));
            }
            return 0;
        }

        /// <summary>
        /// Enter in the code editor moves to the next row and reopens the editor there. On the last
        /// row it clears the selection, and ShowControl then hides the editor. Enter with no code
        /// chosen is ignored.
        /// </summary>
        private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Enter:
                    if (sender == cmcode && cmcode.SelectedIndex == -1)
                        return;
                    ColIndex = 1;
                    if (BgdTable.SelectedItems == null)
                        BgdTable.Items[0].Selected = true;
                    else if (BgdTable.SelectedItems[0].Index < BgdTable.Items.Count - 1)
                        BgdTable.Items[BgdTable.SelectedItems[0].Index + 1].Selected = true;
                    else
                        BgdTable.SelectedItems[0].Selected = false;
                    ShowControl();
                    break;
                default:
                    break;

            }




        }

        /// <summary>
        /// Keeps the summary table's columns the same width as the grid's so the total stays under
        /// the amount column.
        /// </summary>
        private void BgdTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a disposing call releases the designer components; the base form then releases
            // its own resources in either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BBgdForm));
            this.bsm = new JalteRel.WinForm.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.reason = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ss_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.biname = new System.Windows.Forms.TextBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lj_date = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.hxd_no = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cjname = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.yf_amt = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.bf_amt = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.no = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.yd_no = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.bsm.DropDownWidth = 215;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point(88, 8);
            this.bsm.MinMatchLength = 0;
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.Both;
            this.bsm.Size = new System.Drawing.Size(176, 20);
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 1;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.bsm_TextItemChanged);
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bsm_SelectedItemChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bsm_KeyDown);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(448, 200);
            this.note.MaxLength = 10;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(176, 21);
            this.note.TabIndex = 15;
            this.note.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(408, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "备注：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(448, 104);
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(176, 21);
            this.inv_no.TabIndex = 9;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(360, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "出口发票号码：";
            // 
            // reason
            // 
            this.reason.Location = new System.Drawing.Point(88, 104);
            this.reason.MaxLength = 20;
            this.reason.Name = "reason";
            this.reason.Size = new System.Drawing.Size(176, 21);
            this.reason.TabIndex = 7;
            this.reason.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.reason.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(24, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "补办原因：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(408, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "编号：";
            // 
            // ss_ym
            // 
            this.ss_ym.Location = new System.Drawing.Point(88, 72);
            this.ss_ym.MaxLength = 6;
            this.ss_ym.Name = "ss_ym";
            this.ss_ym.Size = new System.Drawing.Size(48, 21);
            this.ss_ym.TabIndex = 3;
            this.ss_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.ss_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "所属年月：";
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(88, 200);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(176, 21);
            this.usd_hl.TabIndex = 13;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.usd_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(24, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 12;
            this.label10.Text = "美元汇率：";
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(448, 168);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(176, 21);
            this.yb_hl.TabIndex = 11;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(384, 172);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "原币汇率：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(560, 456);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 20;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(376, 456);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 18;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(488, 456);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 19;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 34;
            this.label12.Text = "原币币别：";
            // 
            // biname
            // 
            this.biname.BackColor = System.Drawing.SystemColors.Window;
            this.biname.Location = new System.Drawing.Point(88, 168);
            this.biname.MaxLength = 12;
            this.biname.Name = "biname";
            this.biname.ReadOnly = true;
            this.biname.Size = new System.Drawing.Size(176, 21);
            this.biname.TabIndex = 35;
            this.biname.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.biname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "dian.gif");
            this.imageList1.Images.SetKeyName(1, "+.gif");
            this.imageList1.Images.SetKeyName(2, "-1.gif");
            this.imageList1.Images.SetKeyName(3, "xline.gif");
            // 
            // BgdTable
            // 
            this.BgdTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BgdTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader7,
            this.columnHeader2});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point(8, 232);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size(616, 192);
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 16;
            this.BgdTable.UseCompatibleStateImageBehavior = false;
            this.BgdTable.View = System.Windows.Forms.View.Details;
            this.BgdTable.SelectedIndexChanged += new System.EventHandler(this.BgdTable_SelectedIndexChanged);
            this.BgdTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BgdTable_MouseDown);
            this.BgdTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.BgdTable_ColumnWidthChanging);
            this.BgdTable.Click += new System.EventHandler(this.BgdTable_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 110;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 100;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "商品名称";
            this.columnHeader10.Width = 140;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "单位";
            this.columnHeader11.Width = 50;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "数量";
            this.columnHeader7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader7.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "原币金额";
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader2.Width = 90;
            // 
            // lj_date
            // 
            this.lj_date.Location = new System.Drawing.Point(448, 40);
            this.lj_date.MaxLength = 6;
            this.lj_date.Name = "lj_date";
            this.lj_date.ReadOnly = true;
            this.lj_date.Size = new System.Drawing.Size(176, 21);
            this.lj_date.TabIndex = 27;
            this.lj_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(384, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 26;
            this.label13.Text = "出口日期：";
            // 
            // hxd_no
            // 
            this.hxd_no.Location = new System.Drawing.Point(88, 40);
            this.hxd_no.MaxLength = 9;
            this.hxd_no.Name = "hxd_no";
            this.hxd_no.ReadOnly = true;
            this.hxd_no.Size = new System.Drawing.Size(176, 21);
            this.hxd_no.TabIndex = 25;
            this.hxd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(24, 44);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 24;
            this.label14.Text = "核销单号：";
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point(448, 8);
            this.cjname.MaxLength = 6;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size(176, 21);
            this.cjname.TabIndex = 23;
            this.cjname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(384, 12);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 22;
            this.label15.Text = "成交方式：";
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(120, 256);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Both;
            this.cmcode.Size = new System.Drawing.Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 17;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // yf_amt
            // 
            this.yf_amt.Location = new System.Drawing.Point(448, 136);
            this.yf_amt.MaxLength = 9;
            this.yf_amt.Name = "yf_amt";
            this.yf_amt.ReadOnly = true;
            this.yf_amt.Size = new System.Drawing.Size(56, 21);
            this.yf_amt.TabIndex = 31;
            this.yf_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(408, 140);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 30;
            this.label16.Text = "运费：";
            // 
            // bf_amt
            // 
            this.bf_amt.Location = new System.Drawing.Point(568, 136);
            this.bf_amt.MaxLength = 9;
            this.bf_amt.Name = "bf_amt";
            this.bf_amt.ReadOnly = true;
            this.bf_amt.Size = new System.Drawing.Size(56, 21);
            this.bf_amt.TabIndex = 33;
            this.bf_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(516, 140);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 32;
            this.label17.Text = "保险费：";
            // 
            // hzTable
            // 
            this.hzTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader12});
            this.hzTable.FullRowSelect = true;
            this.hzTable.GridLines = true;
            this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.hzTable.Location = new System.Drawing.Point(8, 424);
            this.hzTable.MultiSelect = false;
            this.hzTable.Name = "hzTable";
            this.hzTable.Scrollable = false;
            this.hzTable.Size = new System.Drawing.Size(616, 21);
            this.hzTable.SmallImageList = this.imageList1;
            this.hzTable.TabIndex = 21;
            this.hzTable.UseCompatibleStateImageBehavior = false;
            this.hzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "报关单号码";
            this.columnHeader3.Width = 110;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "商品代码";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "商品名称";
            this.columnHeader5.Width = 140;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "单位";
            this.columnHeader8.Width = 50;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "数量";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 90;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "原币金额";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader12.Width = 90;
            // 
            // no
            // 
            this.no.Location = new System.Drawing.Point(448, 72);
            this.no.MaxLength = 10;
            this.no.Name = "no";
            this.no.Size = new System.Drawing.Size(176, 21);
            this.no.TabIndex = 5;
            this.no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 140);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 28;
            this.label1.Text = "运单号：";
            // 
            // yd_no
            // 
            this.yd_no.Location = new System.Drawing.Point(88, 136);
            this.yd_no.MaxLength = 9;
            this.yd_no.Name = "yd_no";
            this.yd_no.ReadOnly = true;
            this.yd_no.Size = new System.Drawing.Size(176, 21);
            this.yd_no.TabIndex = 29;
            this.yd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // BBgdForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(633, 489);
            this.Controls.Add(this.no);
            this.Controls.Add(this.hzTable);
            this.Controls.Add(this.bf_amt);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.yd_no);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.yf_amt);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.cmcode);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.hxd_no);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cjname);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.BgdTable);
            this.Controls.Add(this.biname);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.note);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.reason);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ss_ym);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BBgdForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "补报关单数据维护";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
