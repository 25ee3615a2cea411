/*
 * A modal form that loads the detail rows stored under one bsm value through a Server object and
 * shows them in the BgdTable list. It lets the user edit a row's commodity code, three units and
 * two amounts in place, then writes all rows back in one call. Editing works by laying one hidden
 * editor control over the selected cell: MouseDown records the column in ColIndex, and Click or
 * SelectedIndexChanged then calls ShowControl, which positions and shows the matching editor. Each
 * editor's change handler copies its value back into the selected row's cells, and Enter in an
 * editor moves ColIndex on to the next column or row. Save rebuilds a DataTable from the cell
 * texts and passes it to UpdateBgd.
 */
namespace TaxRefundTools
{
    using Belsadex.Common;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class BgdEditForm : Form
    {
        /// <summary>
        /// Built from cpcode in the constructor; every data load and the save go through this
        /// object.
        /// </summary>
        private Server serverobj;
        private Label label8;
        private TextBox bsm;
        private TextBox inv_no;
        private Label label5;
        private Button button2;
        private Button button1;
        private ImageList imageList1;
        private ListView BgdTable;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader7;
        private JalteRel.WinForm.ComboBox cmcode;
        private ColumnHeader columnHeader2;
        private JalteRel.WinForm.ComboBox cmunit;
        private JalteRel.WinForm.TextBox yb_amt;
        private JalteRel.WinForm.TextBox usd_amt;
        /// <summary>
        /// Company code copied into the cpcode column of every saved row.
        /// </summary>
        private string cpcode = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Last mouse-down position in BgdTable client coordinates, used only to derive ColIndex.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// Column that ShowControl edits. Values 1 and 3 to 7 open an editor; 0 and 2 open none. It
        /// is set by mouse-down, by Enter in inv_no and by Enter in an editor.
        /// </summary>
        int ColIndex = 0;
        int RowIndex = 0;

        /// <summary>
        /// InitializeComponent must run first because it creates the bsm box and the editors;
        /// serverobj must exist before ShowbgdData queries it. The unit list is filled later, in
        /// the Load handler.
        /// </summary>
        public BgdEditForm(string cpcode, string bsm)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.bsm.Text = bsm;
            this.serverobj = new Server(cpcode);

            ShowbgdData();
        }

        /// <summary>
        /// Returns true when the point lies within 16 pixels of the first row's left edge, the
        /// width of the small row image. For example, a row left of 4 and a point X of 15 give 11,
        /// so the result is true. An empty list gives false.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            if (point.X > 16)
                return false;
            return true;
        }

        /// <summary>
        /// Adds up column widths from the left until the running total passes the point's X. With
        /// widths 110, 100 and 140 and a point X of 250, the totals are 110, 210 and 350, so the
        /// result is 2. Subtracting the first row's X puts the point in row coordinates, so
        /// horizontal scrolling is allowed for. A point past the last column gives the last index,
        /// and an empty list gives 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return 0;
            int X = 0;
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            for (int i = 0; i < lv.Columns.Count; ++i)
            {
                X += lv.Columns[i].Width;
                if (point.X < X)
                    return i;
            }
            return lv.Columns.Count - 1;
        }

        /// <summary>
        /// Needs a selected row, since it reads SelectedItems[0]. The width is the column width
        /// plus X, and the height is the row height plus Y. Column 0 loses 16 pixels for the row
        /// image. For example, column 1 at width 100 with X = 3 gives 103.
        /// </summary>
        private System.Drawing.Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] widths = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; ++i)
                widths[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
                return new System.Drawing.Size(widths[0] + X - 16, rect.Height + Y);
            else
                return new System.Drawing.Size(widths[index] + X, rect.Height + Y);
        }

        /// <summary>
        /// The left edge is the row's left plus the widths of all earlier columns plus X. For
        /// column 3 with widths 110, 100 and 140 and X = -1, that is row left + 349. The top is the
        /// row top moved up 2 pixels, plus Y. Column 0 starts 16 pixels in, past the row image.
        /// </summary>
        private System.Drawing.Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] widths = new int[lv.Columns.Count];
            Point p = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; ++i)
                widths[i] = lv.Columns[i].Width;
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
            {
                return new Point(rect.Left + X + 16, rect.Y + Y);
            }
            else
            {
                for (int i = 0; i < index; ++i)
                    p.X += widths[i];
                p.X += rect.Left + X;
                p.Y = rect.Y + Y;
                return p;
            }
        }

        /// <summary>
        /// Indexes past the end are ignored. The row must be a VoucherListViewItem, as Getbgdmx
        /// creates, because its TssbData is removed before the row itself.
        /// </summary>
        private void RemoveItem(ListView lv,int index)
        {
            if (index < lv.Items.Count)
            {
                TssbData tssb = ((VoucherListViewItem)lv.Items[index]).TssbInfo;
                tssb.Remove();
                lv.Items[index].Remove();
            }
        }

        /// <summary>
        /// All four editors are hidden first, so at most one shows at a time. Each case adds its
        /// editor to BgdTable's child controls, so the computed location is in list coordinates. A
        /// row whose first cell is empty opens no editor.
        /// </summary>
        private void ShowControl()
        {
            this.cmcode.Visible = false;
            this.cmunit.Visible = false;
            this.yb_amt.Visible = false;
            this.usd_amt.Visible = false;
            if (this.BgdTable.SelectedItems.Count > 0)
            {
                this.BgdTable.SelectedItems[0].EnsureVisible();
                RowIndex = this.BgdTable.SelectedItems[0].Index;
                ListViewItem lvi = this.BgdTable.SelectedItems[0];
                switch (ColIndex)
                {
                    case 1:
                        if (lvi.SubItems[0].Text == "")
                            return;
                        this.cmcode.Location = GetControlLocation(this.BgdTable, ColIndex, -1, 0);
                        this.cmcode.Size = GetControlSize(this.BgdTable, ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(this.cmcode);
                        this.cmcode.Visible = true;
                        this.cmcode.Focus();
                        // Preselects the row's current code and name, so the list opens on the
                        // existing value.
                        this.cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0, lvi.SubItems[1].Text, lvi.SubItems[2].Text);
                        break;
                    case 3:
                    case 4:
                    case 5:
                        if (lvi.SubItems[0].Text == "")
                            return;
                        this.cmunit.Location = GetControlLocation(this.BgdTable, ColIndex, -1, 0);
                        this.cmunit.Size = GetControlSize(this.BgdTable, ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(this.cmunit);
                        this.cmunit.Visible = true;
                        this.cmunit.Focus();
                        // The cell holds the unit name; Getdwcode supplies the matching code for
                        // the selection.
                        this.cmunit.SelectedItem = new JalteRel.WinForm.ItemStruct(0, serverobj.Getdwcode(lvi.SubItems[ColIndex].Text), lvi.SubItems[ColIndex].Text);
                        break;
                    case 6:
                        if (lvi.SubItems[0].Text == "")
                            return;
                        this.yb_amt.Location = GetControlLocation(this.BgdTable, ColIndex, 2, 3);
                        this.yb_amt.Size = GetControlSize(this.BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.yb_amt);
                        // Setting Text raises yb_amt_TextChanged, which writes the value back to
                        // the cell in two-decimal form.
                        this.yb_amt.Text = lvi.SubItems[ColIndex].Text;
                        this.yb_amt.Visible = true;
                        this.yb_amt.Focus();
                        break;
                    case 7:
                        if (lvi.SubItems[0].Text == "")
                            return;
                        this.usd_amt.Location = GetControlLocation(this.BgdTable, ColIndex, 2, 3);
                        this.usd_amt.Size = GetControlSize(this.BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.usd_amt);
                        this.usd_amt.Text = lvi.SubItems[ColIndex].Text;
                        this.usd_amt.Visible = true;
                        this.usd_amt.Focus();
                        break;
                }
            }
        }

        /// <summary>
        /// Only the first returned row is read: its inv_no fills the invoice box, and its lj_date
        /// chooses which commodity codes are offered. With no match the grid stays empty.
        /// </summary>
        private void ShowbgdData()
        {
            try
            {
                // Single quotes in bsm are doubled, so the value stays inside the quoted filter
                // literal.
                DataTable dtbgd = serverobj.GetAllBgd("bgd.bsm='" + this.bsm.Text.Replace("'", "''") + "'");
                if (dtbgd.Rows.Count > 0)
                {
                    DataRow dr = dtbgd.Rows[0];
                    inv_no.Text = (string)dr["inv_no"];
                    this.Getbgdmx(this.bsm.Text, Convert.ToDateTime(dr["lj_date"]));
                    this.GetCmcode(Convert.ToDateTime(dr["lj_date"]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clears the grid, then adds one VoucherListViewItem per detail row. Each item carries a
        /// TssbData that mirrors its number, code and name, which cmcode_SelectedItemChanged later
        /// compares against.
        /// </summary>
        private void Getbgdmx(string bsm, DateTime lj_date)
        {
            try
            {
                DataTable dt = serverobj.GetBgdMX(bsm);
                BgdTable.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // One slot per list column; the TableItemIndex values give each field's slot.
                    string[] lineitem = new string[BgdTable.Columns.Count];
                    lineitem[(int)TableItemIndex.bgd_no] = (string)dr["bgd_no"];
                    lineitem[(int)TableItemIndex.cmcode] = (string)dr["cmcode"];
                    lineitem[(int)TableItemIndex.cmname] = (string)dr["cmname"];

                    lineitem[(int)TableItemIndex.cmunit] = (string)dr["dwname"];
                    lineitem[(int)TableItemIndex.cmunit2] = (string)dr["dwname2"];
                    lineitem[(int)TableItemIndex.cmunit3] = (string)dr["dwname3"];
                    // Amounts are shown with two decimals, so 12.5 becomes "12.50". Save parses
                    // these texts back.
                    lineitem[(int)TableItemIndex.yb_amt] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    lineitem[(int)TableItemIndex.usd_amt] = Convert.ToDouble(dr["usd_amt"]).ToString("0.00");

                    VoucherListViewItem lvi = new VoucherListViewItem(lineitem);
                    lvi.TssbInfo = new TssbData();
                    lvi.TssbInfo.bgd_no = lineitem[(int)TableItemIndex.bgd_no];
                    lvi.TssbInfo.cmcode = lineitem[(int)TableItemIndex.cmcode];
                    lvi.TssbInfo.cmname = lineitem[(int)TableItemIndex.cmname];
                    // The count is read before the add, so rows 0, 2, 4 and so on get the light
                    // stripe.
                    if (BgdTable.Items.Count % 2 == 0)
                        lvi.BackColor = Color.WhiteSmoke;
                    lvi.ImageIndex = 0;
                    BgdTable.Items.Add(lvi);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Offers only codes whose st_date to end_date range holds lj_date, with both ends
        /// inclusive. The date is written as yyyy-MM-dd between # marks.
        /// </summary>
        private void GetCmcode(DateTime lj_date)
        {
            try
            {
                DataTable dt = serverobj.GetAllCmcode("st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                cmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// An empty filter is passed and the whole unit list is loaded. The Load handler calls
        /// this.
        /// </summary>
        private void GetCmunit()
        {
            try
            {
                DataTable dt = serverobj.GetAllDw("");
                cmunit.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmunit.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Cell positions in BgdTable. They must follow the column order set in
        /// InitializeComponent; ShowControl's cases 3 to 5 are the three unit columns here.
        /// </summary>
        public enum TableItemIndex
        {
            bgd_no = 0,
            cmcode,
            cmname,
            cmunit,
            cmunit2,
            cmunit3,
            yb_amt,
            usd_amt,
        }

        /// <summary>
        /// Schema of the table handed to UpdateBgd. Units travel as codes, not the names shown in
        /// the grid.
        /// </summary>
        public DataTable CreateBgdTable()
        {
            DataTable dt1 = new DataTable();
            dt1.Columns.Add("cpcode", typeof(string));
            dt1.Columns.Add("bsm", typeof(string));         // 报单号
            dt1.Columns.Add("bgd_no", typeof(string));         // 报关单号
            dt1.Columns.Add("inv_no", typeof(string));         // 发票号码
            dt1.Columns.Add("cmcode", typeof(string));          // 代码
            dt1.Columns.Add("dwcode", typeof(string));              // 代码
            dt1.Columns.Add("dwcode2", typeof(string));              // 代码
            dt1.Columns.Add("dwcode3", typeof(string));              // 代码
            dt1.Columns.Add("yb_amt", typeof(double));
            dt1.Columns.Add("usd_amt", typeof(double));
            dt1.TableName = "bgddata";
            dt1.AcceptChanges();
            return dt1;
        }

        /// <summary>
        /// Empties the header boxes and the grid and hides every cell editor.
        /// </summary>
        private void ClearText()
        {
            try
            {
                bsm.Text = "";
                bsm.Focus();
                inv_no.Text = "";
                cmcode.Visible =false;
                cmunit.Visible = false;
                yb_amt.Visible = false;
                usd_amt.Visible = false;
                BgdTable.Items.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void Save()
        {
            DataTable dt = CreateBgdTable();
            DataRow dr;
            foreach (ListViewItem lvi in BgdTable.Items)
            {
                dr = dt.NewRow();
                dr["cpcode"] = cpcode;
                dr["bsm"] = bsm.Text;
                dr["bgd_no"] = lvi.SubItems[(int)TableItemIndex.bgd_no].Text;
                dr["cmcode"] = lvi.SubItems[(int)TableItemIndex.cmcode].Text;
                dr["inv_no"] = inv_no.Text;
                dr["dwcode"] = serverobj.Getdwcode(lvi.SubItems[(int)TableItemIndex.cmunit].Text);
                dr["dwcode2"] = serverobj.Getdwcode(lvi.SubItems[(int)TableItemIndex.cmunit2].Text);
                dr["dwcode3"] = serverobj.Getdwcode(lvi.SubItems[(int)TableItemIndex.cmunit3].Text);
                dr["yb_amt"] = Convert.ToDouble(lvi.SubItems[(int)TableItemIndex.yb_amt].Text);
                dr["usd_amt"] = Convert.ToDouble(lvi.SubItems[(int)TableItemIndex.usd_amt].Text);
                dt.Rows.Add(dr);
            }

            // All rows go in one call; the success message shows only if that call returns without
            // an exception.
            serverobj.UpdateBgd(dt);
            MessageBox.Show(this, "报关单数据修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Moves focus forward once a box reaches its MaxLength, for example the 14th character of
        /// inv_no. The handler is wired only to TextBox controls.
        /// </summary>
        private void ControlTextChanged(object sender, System.EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Enter moves focus forward, and Backspace in an empty or read-only TextBox moves it back.
        /// bsm is read-only, so Backspace there always moves back.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    if (sender == this.inv_no && this.BgdTable.Items.Count > 0)
                    {
                        // Pressing Enter in the invoice field starts grid editing at the commodity
                        // code column of the selected row, or of row 0 when none is selected.
                        if (this.BgdTable.SelectedItems.Count == 0)
                            this.BgdTable.Items[0].Selected = true;
                        this.BgdTable.SelectedItems[0].EnsureVisible();
                        this.ColIndex = 1;
                        this.ShowControl();
                    }
                        break;
                case Keys.Back:
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            this.SelectNextControl(sender as Control, false, true, false, false);
                    }
                        break;
                default:
                        break;

            }
        }

        /// <summary>
        /// DialogResult is set only after Save succeeds, which closes the modal form. On an
        /// exception the message box shows and the form stays open for correction.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void BgdTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// MouseDown fires before Click, so ColIndex already holds the clicked column when
        /// ShowControl runs.
        /// </summary>
        private void BgdTable_MouseDown(object sender, MouseEventArgs e)
        {
            this.MousePoint.X = e.X;
            this.MousePoint.Y = e.Y;
            this.ColIndex = GetColumnIndex(this.BgdTable, this.MousePoint);
        }

        /// <summary>
        /// Also runs when the selection is moved by code, for example by the Enter handling in
        /// BgdTableControl_KeyDown.
        /// </summary>
        private void BgdTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }

        /// <summary>
        /// Updates the row only when an item is chosen and its code differs from the stored one, so
        /// re-setting the current value from ShowControl changes nothing. The name cell follows the
        /// code.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssb = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                if (this.cmcode.SelectedIndex >= 0 && tssb.cmcode != this.cmcode.SelectedItem.code)
                {
                    tssb.cmcode = this.cmcode.SelectedItem.code;
                    tssb.cmname = this.cmcode.SelectedItem.name;
                    ListViewItem lvi = this.BgdTable.SelectedItems[0];
                    lvi.SubItems[(int)TableItemIndex.cmcode].Text = tssb.cmcode;
                    lvi.SubItems[(int)TableItemIndex.cmname].Text = tssb.cmname;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// Enter moves to the next column, skipping column 2 because the name follows the code, so
        /// 1 goes to 3. After column 7 it goes back to column 1 on the next row. On the last row it
        /// clears the selection, so no editor opens. Enter in cmcode with nothing chosen does
        /// nothing.
        /// </summary>
        private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    if (sender == this.cmcode && cmcode.SelectedIndex == -1) return;
                    if (ColIndex < 7)
                    {
                        ++ColIndex;
                        if (ColIndex == 2) ColIndex = 3;
                    }
                    else
                    {
                        ColIndex = 1;
                        if (BgdTable.SelectedItems == null)
                            BgdTable.Items[0].Selected = true;
                        else if (BgdTable.SelectedItems[0].Index < BgdTable.Items.Count-1)
                            BgdTable.Items[BgdTable.SelectedItems[0].Index + 1].Selected = true;
                        else
                            BgdTable.SelectedItems[0].Selected = false;
                    }
                    // Repositions and shows the editor for the new ColIndex and row.
                    ShowControl();
                    break;
            }
        }

        /// <summary>
        /// Fills the unit list once the form loads; the constructor has already loaded the rows.
        /// </summary>
        private void BgdEditForm_Load(object sender, EventArgs e)
        {
            this.GetCmunit();
        }

        /// <summary>
        /// Writes the unit name into column ColIndex, so ColIndex must still be the unit column, 3
        /// to 5, when this fires. Save converts the name back to a code.
        /// </summary>
        private void cmunit_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                ListViewItem lvi = this.BgdTable.SelectedItems[0];
                lvi.SubItems[ColIndex].Text = this.cmunit.SelectedItem.name;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Runs on every change, including ShowControl's own Text assignment. For example, "3.456"
        /// is stored as "3.46". Text that double.Parse cannot read is reported in a message box,
        /// and the cell keeps its earlier value.
        /// </summary>
        private void yb_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ListViewItem lvi = this.BgdTable.SelectedItems[0];
                lvi.SubItems[(int)TableItemIndex.yb_amt].Text = double.Parse(yb_amt.Text).ToString("0.00");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same as yb_amt_TextChanged, for the US dollar column.
        /// </summary>
        private void usd_amt_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ListViewItem lvi = this.BgdTable.SelectedItems[0];
                lvi.SubItems[(int)TableItemIndex.usd_amt].Text = double.Parse(usd_amt.Text).ToString("0.00");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // imageList1 was created with components, so it is released here.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// bsm and inv_no share the focus handlers. The four cell editors share
        /// BgdTableControl_KeyDown and start hidden. Columns are added in TableItemIndex order, and
        /// the three unit columns keep their default width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(BgdEditForm));
            this.label8 = new Label();
            this.bsm = new TextBox();
            this.inv_no = new TextBox();
            this.label5 = new Label();
            this.button2 = new Button();
            this.button1 = new Button();
            this.imageList1 = new ImageList(this.components);
            this.BgdTable = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.cmunit = new JalteRel.WinForm.ComboBox();
            this.yb_amt = new JalteRel.WinForm.TextBox();
            this.usd_amt = new JalteRel.WinForm.TextBox();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(20, 12);
            this.label8.Name = "label8";
            this.label8.Size = new Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // bsm
            // 
            this.bsm.Location = new Point(96, 8);
            this.bsm.MaxLength = 18;
            this.bsm.Name = "bsm";
            this.bsm.ReadOnly = true;
            this.bsm.Size = new Size(656, 21);
            this.bsm.TabIndex = 1;
            this.bsm.TextChanged += new EventHandler(this.ControlTextChanged);
            this.bsm.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            // 
            // inv_no
            // 
            this.inv_no.Location = new Point(96, 40);
            this.inv_no.MaxLength = 14;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new Size(656, 21);
            this.inv_no.TabIndex = 3;
            this.inv_no.TextChanged += new EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(8, 44);
            this.label5.Name = "label5";
            this.label5.Size = new Size(89, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "出口发票号码：";
            // 
            // button2
            // 
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(688, 272);
            this.button2.Name = "button2";
            this.button2.Size = new Size(64, 24);
            this.button2.TabIndex = 7;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new Point(616, 272);
            this.button1.Name = "button1";
            this.button1.Size = new Size(64, 24);
            this.button1.TabIndex = 6;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "dian.gif");
            this.imageList1.Images.SetKeyName(1, "+.gif");
            this.imageList1.Images.SetKeyName(2, "-1.gif");
            this.imageList1.Images.SetKeyName(3, "xline.gif");
            // 
            // BgdTable
            // 
            this.BgdTable.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader7});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new Point(8, 72);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new Size(744, 192);
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 4;
            this.BgdTable.UseCompatibleStateImageBehavior = false;
            this.BgdTable.View = View.Details;
            this.BgdTable.SelectedIndexChanged += new EventHandler(this.BgdTable_SelectedIndexChanged);
            this.BgdTable.MouseDown += new MouseEventHandler(this.BgdTable_MouseDown);
            this.BgdTable.Click += new EventHandler(this.BgdTable_Click);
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
            // columnHeader2
            // 
            this.columnHeader2.Text = "单位1";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "单位2";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "单位3";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "原币离岸价";
            this.columnHeader5.TextAlign = HorizontalAlignment.Right;
            this.columnHeader5.Width = 90;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "美元离岸价";
            this.columnHeader7.TextAlign = HorizontalAlignment.Right;
            this.columnHeader7.Width = 90;
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new Point(200, 88);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.cmcode.Size = new Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 5;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            this.cmcode.KeyDown += new KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // cmunit
            // 
            this.cmunit.BorderStyle = BorderStyle.None;
            this.cmunit.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cmunit.DropDownWidth = 100;
            this.cmunit.FormattingEnabled = true;
            this.cmunit.Location = new Point(352, 104);
            this.cmunit.MinMatchLength = 0;
            this.cmunit.Name = "cmunit";
            this.cmunit.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.cmunit.Size = new Size(80, 20);
            this.cmunit.SpaceLength = 5;
            this.cmunit.TabIndex = 8;
            this.cmunit.Visible = false;
            this.cmunit.Wildcard = "*";
            this.cmunit.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmunit_SelectedItemChanged);
            this.cmunit.KeyDown += new KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // yb_amt
            // 
            this.yb_amt.BorderStyle = BorderStyle.None;
            this.yb_amt.FormatString = "0.00";
            this.yb_amt.ImeMode = ImeMode.Disable;
            this.yb_amt.Location = new Point(512, 96);
            this.yb_amt.Name = "yb_amt";
            this.yb_amt.Size = new Size(88, 14);
            this.yb_amt.TabIndex = 30;
            this.yb_amt.Text = "0";
            this.yb_amt.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_amt.Visible = false;
            this.yb_amt.TextChanged += new EventHandler(this.yb_amt_TextChanged);
            this.yb_amt.KeyDown += new KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // usd_amt
            // 
            this.usd_amt.BorderStyle = BorderStyle.None;
            this.usd_amt.FormatString = "0.00";
            this.usd_amt.ImeMode = ImeMode.Disable;
            this.usd_amt.Location = new Point(632, 104);
            this.usd_amt.Name = "usd_amt";
            this.usd_amt.Size = new Size(88, 14);
            this.usd_amt.TabIndex = 31;
            this.usd_amt.Text = "0";
            this.usd_amt.TextType = JalteRel.WinForm.TextType.Number;
            this.usd_amt.Visible = false;
            this.usd_amt.TextChanged += new EventHandler(this.usd_amt_TextChanged);
            this.usd_amt.KeyDown += new KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // BgdEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new Size(761, 305);
            this.Controls.Add(this.usd_amt);
            this.Controls.Add(this.yb_amt);
            this.Controls.Add(this.cmunit);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.cmcode);
            this.Controls.Add(this.BgdTable);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "报关单数据维护";
            this.Load += new EventHandler(this.BgdEditForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
