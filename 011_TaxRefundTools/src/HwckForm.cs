/*
 * Runs a dialog for entering and editing one export declaration record (HwckTssb) tied to a
 * customs declaration number chosen in bsm. Choosing a declaration fills the header from the list
 * held in bsm.Tag and fills BgdTable with one row per goods line. Each row's
 * VoucherListViewItem.TssbInfo is the same object added to scObj.TssbList, so the inline editors
 * update the row text and the saved data together. ShowControl floats one hidden editor over the
 * cell that ColIndex points to, and Enter in an editor moves ColIndex along the row. HwckTable
 * lists rows read from a separate declaration database, and Save copies the checked ones into
 * TssbCjList. Codes typed into ScanCode or polled from the phone service are sorted into
 * declaration or invoice numbers; once both are filled, the record is saved and a new one is
 * started.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using JalteRel.Data;
using JalteRel.Data.CommandText;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Business;
using Belsadex.Service;
using Belsadex.Tssb;
using InvoiceAssistant.Business;

namespace TaxRefundTools
{
    public partial class HwckForm : Form
    {
        /// <summary>
        /// Company code. It is passed to Server, to the download and lookup calls, and to
        /// YwlxInputForm, and it names the per-company subfolder of the declaration database in
        /// some versions.
        /// </summary>
        private string cpcode = "";
        /// <summary>
        /// Token returned by Server.ReturnEwmcode. It is put into the QR image and sent with each
        /// poll for scanned codes.
        /// </summary>
        private string ewmcode = "";
        /// <summary>
        /// Last mouse-down position inside BgdTable. GetColumnIndex turns it into ColIndex before
        /// the click handlers call ShowControl.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// ColIndex is the BgdTable column whose editor ShowControl shows next, as a TableItemIndex
        /// value. RowIndex is set by ShowControl to the selected row's index.
        /// </summary>
        private int ColIndex = 0, RowIndex = 0;
        /// <summary>
        /// Set to true by every handler that changes data and cleared after a save or a full load.
        /// When true, FormClosing asks before closing.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// Distinct invoice numbers gathered from scans since the last ClearText. AddInv rebuilds
        /// inv_no from this list.
        /// </summary>
        private List<string> invList = new List<string>();
        /// <summary>
        /// Minimum length of typed bsm text before bsm_TextChanged re-queries the declaration list.
        /// </summary>
        private int BgdMatchLength = 5;
        private int ZyfpMatchLength = 5;
        /// <summary>
        /// Data-access object for this company. Every lookup, rate query and save goes through it.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        private VersionType VersionType;
        /// <summary>
        /// Configuration row from Server.GetConfiguration. Its "HlMode" value decides whether
        /// exchange rates follow jxs_date ("0") or lj_date ("1").
        /// </summary>
        private System.Data.DataRow config;
        /// <summary>
        /// The record being edited. Add and bsm_SelectedItemChanged replace it with a new HwckTssb,
        /// and ShowData(HwckTssb) sets it to the record passed in. AddItem and Getbgdmx add to its
        /// TssbList, so it must exist before any row is added.
        /// </summary>
        private HwckTssb scObj;

        /// <summary>
        /// Column positions of BgdTable and hzTable. Cast to int, they index SubItems and also
        /// serve as ColIndex values.
        /// </summary>
        public enum TableItemIndex { bgd_no, hxd_no, dlzm_no, cmcode, cmname, cmunit, qnt, amt, rmb_amt, sb_flag, ywlxcode, ywlxname, note }
        /// <summary>
        /// Column order of HwckTable and HwckhzTable. The fill loops write the same positions as
        /// literal indexes 0 to 10.
        /// </summary>
        public enum CjTableItemIndex { ysb_ym, ysb_no, lj_date, inv_no, cmcode, cmunit, qnt, amt, yb_hl, rmb_amt, usd_hl }

        /// <summary>
        /// Base constructor. It builds the controls, opens the company's Server, loads the currency
        /// and business-type lists, and starts an empty record. The other constructors call it
        /// first.
        /// </summary>
        public HwckForm(string cpcode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
            this.serverobj = new Server(cpcode);
            this.config = Server.GetConfiguration();

            // These fill the bicode and ywlx drop-downs. They must run before Add and before any
            // data is shown, because ShowbgdData and the rate handlers read bicode.SelectedItem.
            this.GetAllBicode();
            this.GetAllYwlx();

            // Add needs serverobj to exist and creates scObj together with the trailing blank row.
            this.Add();

            // Default sales-record date. After the 15th it is the last day of the current month,
            // otherwise the last day of the previous month. For example, on 20 March it is 31
            // March, and on 10 March it is the last day of February.
            if (DateTime.Now.Day > 15)
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            else
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);

            // Gets the token and renders it as the image in ewmPanel. The same token is used by
            // ScanCodeTimer_Tick when polling.
            this.ewmcode = Server.ReturnEwmcode(cpcode);
            this.ewmImage.Image = Server.GetEwmcodeImage("token=" + this.ewmcode);

            // The quick-entry panel and the phone-scan checkbox appear only in these four
            // versions. Otherwise both stay hidden, as the designer left them.
            if (this.VersionType == VersionType.Pro || this.VersionType == VersionType.Standard || this.VersionType == VersionType.JsStandard || this.VersionType == VersionType.Qualanor)
            {
                this.quickPanel.Visible = true;
                this.wxScanCheck.Visible = true;
            }
            if (this.VersionType == VersionType.Pro)
                this.wxScanCheck.Visible = true;
        }
        /// <summary>
        /// Opens the dialog with a declaration already chosen. Getbgd loads the candidate list
        /// first, so the item set into bsm can be matched against bsm.Tag.
        /// </summary>
        public HwckForm(string cpcode, VersionType versionType, string bsm)
            : this(cpcode, versionType)
        {
            this.Getbgd(bsm);
            this.bsm.SelectedItem = new ItemStruct(0, bsm, this.serverobj.GetHxd_no(bsm) + this.serverobj.GetHt_no(bsm));
        }
        /// <summary>
        /// Edit mode for a saved record. Disabling bsm also tells Save not to assign a new hwck_ID
        /// or ask about an existing booking. Save-and-add and phone scanning are turned off.
        /// </summary>
        public HwckForm(string cpcode, VersionType versionType, HwckTssb value)
            : this(cpcode, versionType)
        {
            this.ShowData(value);

            this.bsm.Enabled = false;
            this.button4.Enabled = false;
            this.wxScanCheck.Enabled = false;
        }
        /// <summary>
        /// Opens the dialog from a QqsqTssb. Its rows load into the offset list (HwckTable) and not
        /// into BgdTable.
        /// </summary>
        public HwckForm(string cpcode, VersionType versionType, QqsqTssb value)
            : this(cpcode, versionType)
        {
            this.ShowData(value);
        }

        /// <summary>
        /// Returns true when the point lies within 16 pixels of the row's left edge, the area where
        /// the small row icon is drawn. It returns false for an empty list.
        /// </summary>
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;

            // The first row's bounds give the horizontal scroll offset. Subtracting rect.X
            // converts the client x into a position along the columns.
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            if (point.X > 16)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Maps an x position to a column by adding up column widths until they pass x. With widths
        /// 150, 75 and 85, x = 200 fails 150, passes 225, and gives column 1. A point past all
        /// columns gives the last column, and an empty list gives 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return 0;

            int total = 0;
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= rect.X;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                total += lv.Columns[i].Width;
                if (point.X < total) return i;
            }
            return lv.Columns.Count - 1;
        }
        /// <summary>
        /// Size for an inline editor over column index of the selected row. X and Y adjust width
        /// and height. Column 0 loses 16 pixels for the row icon. The caller must ensure a row is
        /// selected.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                columnWidth[i] = lv.Columns[i].Width;

            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2;
            if (index == 0)
                return new Size(columnWidth[0] + X - 16, rect.Height + Y);
            else
                return new Size(columnWidth[index] + X, rect.Height + Y);
        }
        /// <summary>
        /// Top-left point for an inline editor: the sum of the widths of the columns before index,
        /// shifted by the row's left edge and the X, Y adjustments. Column 0 is pushed 16 pixels
        /// right, past the icon. Both methods read the selected row, so one must be selected.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                columnWidth[i] = lv.Columns[i].Width;

            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            // Moves the editor up 2 pixels so it sits over the row's text.
            rect.Y -= 2;

            if (index == 0)
                return new Point(rect.Left + X + 16, rect.Y + Y);
            else
            {
                for (int i = 0; i < index; i++)
                    point.X += columnWidth[i];
                point.X += rect.Left + X;
                point.Y = rect.Y + Y;
                return point;
            }
        }
        /// <summary>
        /// Adds a row to lv and a new TssbData to scObj.TssbList. A null item gets one empty cell
        /// per column. Index -1 appends at the end. Any other index inserts before the row now at
        /// that position, placing the new data at that row's TssbInfo.Index in the list.
        /// </summary>
        private void AddItem(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            if (item == null)
                item = new VoucherListViewItem(new string[lv.Columns.Count]);
            // Every new row starts with the refund label in the flag column. This is the same text
            // as sb_flag item 1.
            item.SubItems[(int)TableItemIndex.sb_flag].Text = "退税";
            item.ImageIndex = imageIndex;
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new TssbData();
                this.scObj.TssbList.Add(item.TssbInfo);
            }
            else
            {
                item.TssbInfo = new TssbData();
                // The list position is read from the row currently at index before the new row is
                // inserted, so the data goes in ahead of that row's data.
                this.scObj.TssbList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            // Re-places the editor, because adding a row can change which row is selected or how
            // the rows are laid out.
            ShowControl();
        }
        /// <summary>
        /// Removes the row at index. It first calls Remove on the row's TssbInfo. An index at or
        /// past the end is ignored.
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
        /// Type 1 checks every HwckTable row, 2 inverts each check, and 3 clears all; any other
        /// value does nothing. Each change raises ItemChecked, which recomputes the totals line.
        /// </summary>
        private void SelectItem(int type)
        {
            foreach (ListViewItem item in this.HwckTable.Items)
            {
                switch (type)
                {
                    case 1: item.Checked = true; break;
                    case 2: item.Checked = !item.Checked; break;
                    case 3: item.Checked = false; break;
                }
            }
        }
        /// <summary>
        /// Hides all inline editors, then shows at most one, over the selected row's ColIndex cell.
        /// It does nothing more when no row is selected. Each editor is added to BgdTable.Controls
        /// so that the coordinates from GetControlLocation are relative to the list. Columns with
        /// no case here (name, unit, RMB amount) get no editor.
        /// </summary>
        private void ShowControl()
        {
            this.bgd_no.Visible = false;
            this.hxd_no.Visible = false;
            this.dlzm_no.Visible = false;
            this.cmcode.Visible = false;
            this.qnt.Visible = false;
            this.yb_amt.Visible = false;
            this.ywlx.Visible = false;
            this.sb_flag.Visible = false;
            if (this.BgdTable.SelectedItems.Count > 0)
            {
                this.BgdTable.SelectedItems[0].EnsureVisible();
                this.RowIndex = this.BgdTable.SelectedItems[0].Index;
                ListViewItem item = this.BgdTable.SelectedItems[0];
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                switch (ColIndex)
                {
                    // Text editors are seeded from the row's TssbInfo rather than from the cell
                    // text. Their TextChanged handlers write back to both.
                    case (int)TableItemIndex.bgd_no:
                        this.bgd_no.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, 2, 3);
                        this.bgd_no.Size = this.GetControlSize(this.BgdTable, this.ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.bgd_no);
                        this.bgd_no.Text = info.bgd_no;
                        this.bgd_no.Visible = true;
                        this.bgd_no.Focus();
                        break;
                    case (int)TableItemIndex.hxd_no:
                        this.hxd_no.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, 2, 3);
                        this.hxd_no.Size = this.GetControlSize(this.BgdTable, this.ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.hxd_no);
                        this.hxd_no.Text = info.hxd_no;
                        this.hxd_no.Visible = true;
                        this.hxd_no.Focus();
                        break;
                    case (int)TableItemIndex.dlzm_no:
                        this.dlzm_no.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, 2, 3);
                        this.dlzm_no.Size = this.GetControlSize(this.BgdTable, this.ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.dlzm_no);
                        this.dlzm_no.Text = info.dlzm_no;
                        this.dlzm_no.Visible = true;
                        this.dlzm_no.Focus();
                        break;
                    case (int)TableItemIndex.cmcode:
                        // Goods codes can only be listed for a row that has a declaration number.
                        if (item.SubItems[(int)TableItemIndex.bgd_no].Text == "")
                            return;
                        // The goods list is looked up by the last 12 characters of the row's
                        // declaration number. The code in Getbgdmx builds that number as the first
                        // 9 characters of bsm followed by bgd_no, so the tail is the bgd_no part. A
                        // value shorter than 12 characters is used whole.
                        this.GetCmcode(this.bsm.SelectedItem.code, info.bgd_no.Substring(Math.Max(0, info.bgd_no.Length - 12)));
                        // Drop-downs use -1/+3 adjustments, where the text boxes use +2/-3. This
                        // makes the combo cover the cell border.
                        this.cmcode.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, -1, 0);
                        this.cmcode.Size = this.GetControlSize(this.BgdTable, this.ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(this.cmcode);
                        this.cmcode.Visible = true;
                        this.cmcode.Focus();
                        this.cmcode.SelectedItem = new ItemStruct(0, item.SubItems[(int)TableItemIndex.cmcode].Text, item.SubItems[(int)TableItemIndex.cmname].Text);
                        break;
                    // Quantity, amount, flag and business-type edits need a goods code on the row
                    // first.
                    case (int)TableItemIndex.qnt:
                        if (info.cmcode == "")
                            return;
                        this.qnt.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, 2, 3);
                        this.qnt.Size = this.GetControlSize(this.BgdTable, this.ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.qnt);
                        this.qnt.Text = info.qnt.ToString();
                        this.qnt.Visible = true;
                        this.qnt.Focus();
                        break;
                    case (int)TableItemIndex.amt:
                        if (info.cmcode == "")
                            return;
                        this.yb_amt.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, 2, 3);
                        this.yb_amt.Size = this.GetControlSize(this.BgdTable, this.ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(this.yb_amt);
                        this.yb_amt.Text = info.amt.ToString();
                        this.yb_amt.Visible = true;
                        this.yb_amt.Focus();
                        break;
                    case (int)TableItemIndex.sb_flag:
                        if (info.cmcode == "")
                            return;
                        this.sb_flag.Location = this.GetControlLocation(this.BgdTable, this.ColIndex, -1, 0);
                        this.sb_flag.Size = this.GetControlSize(this.BgdTable, this.ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(this.sb_flag);
                        // The row's sb_flag number is used directly as the drop-down index: 0, 1
                        // and 2 match the three items added in the designer.
                        this.sb_flag.SelectedIndex = info.sb_flag;
                        this.sb_flag.Visible = true;
                        this.sb_flag.Focus();
                        break;
                    // Both business-type columns open YwlxInputForm as a modal dialog instead of
                    // an inline editor. The row changes only when the dialog returns OK.
                    case (int)TableItemIndex.ywlxcode:
                    case (int)TableItemIndex.ywlxname:
                        if (info.cmcode == "")
                            return;
                        YwlxInputForm YwlxForm=new YwlxInputForm(this.cpcode);
                        YwlxForm.YwlxCode=item.SubItems[(int)TableItemIndex.ywlxcode].Text;
                        YwlxForm.YwlxName=item.SubItems[(int)TableItemIndex.ywlxname].Text;
                        if (YwlxForm.ShowDialog(this)==DialogResult.OK){
                            info.ywlxcode=YwlxForm.YwlxCode;
                            info.ywlxname=YwlxForm.YwlxName;
                            item.SubItems[(int)TableItemIndex.ywlxcode].Text = info.ywlxcode;
                            item.SubItems[(int)TableItemIndex.ywlxname].Text = info.ywlxname;
                            this.isEdit = true;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Rebuilds the one-row totals line under HwckTable from the checked rows only. The first
        /// total adds each row's amt and goes in column Count-4 (index 7, the original-currency
        /// amount). The second adds rmb_amt and goes in Count-2 (index 9). Other cells stay empty.
        /// </summary>
        private void ShowHwckHzData()
        {
            double qnt = 0, amt = 0;
            TssbData info;
            foreach (ListViewItem item in this.HwckTable.Items)
            {
                if (item != null && item.Checked)
                {
                    info = ((VoucherListViewItem)item).TssbInfo;
                    qnt += info.amt;
                    amt += info.rmb_amt;
                }
            }
            string[] items = new string[this.HwckhzTable.Columns.Count];
            items[this.HwckhzTable.Columns.Count - 4] = qnt.ToString("0.00");
            items[this.HwckhzTable.Columns.Count - 2] = amt.ToString("0.00");
            ListViewItem _item = new ListViewItem(items);
            _item.ImageIndex = 0;
            this.HwckhzTable.Items.Clear();
            this.HwckhzTable.Items.Add(_item);
        }

        /// <summary>
        /// Loads a saved record for editing: header fields, goods rows into BgdTable, and offset
        /// rows into HwckTable. Any failure is shown in a message box, leaving the form partly
        /// filled.
        /// </summary>
        private void ShowData(HwckTssb value)
        {
            try
            {
                ClearText();
                // The declaration list has to be loaded before bsm.SelectedItem is set, because
                // the selection is resolved against bsm.Tag.
                this.Getbgd(value.bsm);
                this.bsm.SelectedItem = new ItemStruct(0, value.bsm, this.serverobj.GetHxd_no(value.bsm) + this.serverobj.GetHt_no(value.bsm));
                this.lj_date.Value = value.lj_date;
                this.sb_ym.Text = value.sb_ym;
                this.ss_year.Text = value.ss_year;
                this.jxs_date.Value = value.jxs_date;
                this.hgdjc_no.Text = value.hgdjc_no;
                this.inv_no.Text = value.inv_no;
                this.dzbq_flag.Text = value.dzbq_flag;
                // The currency is looked up by its stored code, and bicode is only set when a row
                // is found. Otherwise bicode keeps its earlier selection.
                DataTable bi_table = this.serverobj.GetAllBi("bicode.code='" + value.bicode + "'");
                if (bi_table.Rows.Count > 0)
                    this.bicode.SelectedItem = new ItemStruct(int.Parse((string)bi_table.Rows[0]["code"]), (string)bi_table.Rows[0]["shortname"], (string)bi_table.Rows[0]["name"]);
                this.yb_hl.Text = Convert.ToDouble(value.yb_hl).ToString();
                this.usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();
                this.note.Text = value.note;

                this.BgdTable.Items.Clear();
                TssbData tssbInfo;
                string[] items;
                VoucherListViewItem item;
                foreach (object item_obj in value.TssbList)
                {
                    tssbInfo = (TssbData)item_obj;
                    items = new string[this.BgdTable.Columns.Count];
                    items[0] = tssbInfo.bgd_no;
                    items[1] = tssbInfo.hxd_no;
                    items[2] = tssbInfo.dlzm_no;
                    items[3] = tssbInfo.cmcode;
                    items[4] = tssbInfo.cmname;
                    items[5] = tssbInfo.cmunit;
                    items[6] = tssbInfo.qnt.ToString("0.0000");
                    items[7] = tssbInfo.amt.ToString("0.00");
                    // The RMB amount is amt × yb_hl ÷ 100, the same formula used wherever this
                    // column is filled. For example, 1000.00 at a rate of 680 gives 6800.00. yb_hl
                    // must already hold the record's rate, which is why it is set above.
                    items[8] = (tssbInfo.amt * Convert.ToDouble(this.yb_hl.Text) / 100).ToString("0.00");
                    // Flag values 0, 1 and 2 give the same three texts as the sb_flag drop-down.
                    // Any other value leaves the cell empty.
                    switch (tssbInfo.sb_flag)
                    {
                        case 0:
                            items[9] = "免税"; break;
                        case 1:
                            items[9] = "退税"; break;
                        case 2:
                            items[9] = "征税"; break;
                    }
                    items[10] = tssbInfo.ywlxcode;
                    items[11] = tssbInfo.ywlxname;
                    item = new VoucherListViewItem(items);
                    item.TssbInfo = tssbInfo;
                    item.ImageIndex = 0;
                    this.BgdTable.Items.Add(item);
                }

                this.HwckTable.Items.Clear();
                foreach (object item_obj in value.TssbCjList)
                {
                    tssbInfo = (TssbData)item_obj;
                    items = new string[this.HwckTable.Columns.Count];
                    items[0] = tssbInfo.ysb_ym;
                    items[1] = tssbInfo.ysb_no;
                    // Each offset row keeps only its original period and number. The remaining
                    // fields are refreshed from the declaration database, so an unreadable
                    // database path makes this whole load fail.
                    TssbData cjInfo = this.ReadSbData(tssbInfo.ysb_ym, tssbInfo.ysb_no);
                    tssbInfo.lj_date = cjInfo.lj_date;
                    tssbInfo.inv_no = cjInfo.inv_no;
                    tssbInfo.cmcode = cjInfo.cmcode;
                    tssbInfo.cmunit = cjInfo.cmunit;
                    tssbInfo.qnt = cjInfo.qnt;
                    tssbInfo.amt = cjInfo.amt;
                    tssbInfo.yb_hl = cjInfo.yb_hl;
                    tssbInfo.usd_hl = cjInfo.usd_hl;
                    tssbInfo.rmb_amt = cjInfo.rmb_amt;
                    items[2] = tssbInfo.lj_date.ToString("yyyy-MM-dd");
                    items[3] = tssbInfo.inv_no;
                    items[4] = tssbInfo.cmcode;
                    items[5] = tssbInfo.cmunit;
                    items[6] = tssbInfo.qnt.ToString("0.0000");
                    items[7] = tssbInfo.amt.ToString("0.00");
                    items[8] = tssbInfo.yb_hl.ToString("0.00");
                    items[9] = tssbInfo.rmb_amt.ToString("0.00");
                    items[10] = tssbInfo.usd_hl.ToString("0.00");
                    item = new VoucherListViewItem(items);
                    item.TssbInfo = tssbInfo;
                    item.ImageIndex = 0;
                    item.Checked = true;
                    this.HwckTable.Items.Add(item);
                }

                // scObj must be set before AddItem, because AddItem appends the blank row's data
                // to scObj.TssbList.
                this.scObj = value;
                this.AddItem(this.BgdTable, null, -1, 0);
                this.CountNumber();
                // Cleared last, because the field assignments above fire TextChanged and
                // ValueChanged handlers that set isEdit to true.
                this.isEdit = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Loads a QqsqTssb's rows into the offset list, all checked. inv_no, jxs_date and both
        /// rates are taken from each row in turn, so the last row's values remain.
        /// </summary>
        private void ShowData(QqsqTssb value)
        {
            try
            {
                ClearText();
                this.Getbgd(value.bsm);
                this.bsm.SelectedItem = new ItemStruct(0, value.bsm, this.serverobj.GetHxd_no(value.bsm) + this.serverobj.GetHt_no(value.bsm));
                this.sb_ym.Text = value.sb_ym;
                this.dzbq_flag.Text = "";
                this.note.Text = value.note;
                this.HwckTable.Items.Clear();
                string[] items;
                TssbData tssbInfo;
                VoucherListViewItem item;
                foreach (TssbData info in value.TssbList)
                {
                    items = new string[this.HwckTable.Columns.Count];
                    items[0] = info.ysb_ym;
                    items[1] = info.ysb_no;
                    tssbInfo = this.ReadSbData(info.ysb_ym, info.ysb_no);
                    info.lj_date = tssbInfo.lj_date;
                    info.inv_no = tssbInfo.inv_no;
                    info.cmcode = tssbInfo.cmcode;
                    info.cmunit = tssbInfo.cmunit;
                    info.qnt = tssbInfo.qnt;
                    info.amt = tssbInfo.amt;
                    info.yb_hl = tssbInfo.yb_hl;
                    info.usd_hl = tssbInfo.usd_hl;
                    info.rmb_amt = tssbInfo.rmb_amt;

                    this.inv_no.Text = tssbInfo.inv_no;
                    this.jxs_date.Value = tssbInfo.jxs_date;
                    this.yb_hl.Text = tssbInfo.yb_hl.ToString("0.00");
                    this.usd_hl.Text = tssbInfo.usd_hl.ToString("0.00");
                    items[2] = info.lj_date.ToString("yyyy-MM-dd");
                    items[3] = info.inv_no;
                    items[4] = info.cmcode;
                    items[5] = info.cmunit;
                    items[6] = info.qnt.ToString("0.0000");
                    items[7] = info.amt.ToString("0.00");
                    items[8] = info.yb_hl.ToString("0.00");
                    items[9] = info.rmb_amt.ToString("0.00");
                    items[10] = info.usd_hl.ToString("0.00");
                    item = new VoucherListViewItem(items);
                    item.TssbInfo = info;
                    item.ImageIndex = 0;
                    item.Checked = true;
                    this.HwckTable.Items.Add(item);
                }
                this.CountNumber();
                // Left true: the loaded rows are not saved yet, so closing asks for confirmation.
                this.isEdit = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Fills the currency drop-down with id = numeric code, text = short name, and name shown.
        /// The row named "美元" is preselected, or index 0 if there is none. The table is kept in
        /// Tag.
        /// </summary>
        private void GetAllBicode()
        {
            try
            {
                DataTable table = this.serverobj.GetAllBi("");
                this.bicode.Items.Clear();
                int usd = 0;
                foreach (DataRow row in table.Rows)
                {
                    this.bicode.Items.Add(int.Parse((string)row["code"]), (string)row["shortname"], (string)row["name"]);
                    if ((string)row["name"] == "美元")
                        usd = this.bicode.Items.Count - 1;
                }
                this.bicode.Tag = table;
                this.bicode.SelectedIndex = usd;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Replaces the designer's fixed business-type items with the database list.
        /// </summary>
        private void GetAllYwlx()
        {
            try
            {
                DataTable table = this.serverobj.GetAllYwlx("");
                this.ywlx.Items.Clear();
                foreach (DataRow row in table.Rows)
                {
                    this.ywlx.Items.Add(0, (string)row["code"], (string)row["name"]);
                }
                this.ywlx.Tag = table;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Reloads bsm with declarations whose bsm ends with matchChar or whose ht_no contains it.
        /// Single quotes are doubled so they stay inside the SQL string literal.
        /// </summary>
        private void Getbgd(string matchChar)
        {
            try
            {
                string safeChar = (matchChar ?? "").Replace("'", "''");
                DataTable table = this.serverobj.GetAllBgd("bgd.bsm like '%" + safeChar + "' or bgd.ht_no like '%" + safeChar + "%'");
                this.bsm.Items.Clear();
                foreach (DataRow row in table.Rows)
                {
                    this.bsm.Items.Add(0, (string)row["bsm"], (string)row["hxd_no"] + (string)row["ht_no"]);
                }
                // ShowbgdData reads bsm.Tag.Rows[index] using the drop-down index, so items and
                // table rows must stay in the same order.
                this.bsm.Tag = table;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Fills the header from the declaration at index in bsm.Tag. Exchange rates come from the
        /// rate table for the month of jxs_date (HlMode "0") or lj_date. Any saved property row
        /// then overrides them.
        /// </summary>
        private void ShowbgdData(int index)
        {
            try
            {
                DataRow row = ((DataTable)this.bsm.Tag).Rows[index];
                this.cjname.Text = (string)row["cjname"];
                // Setting lj_date fires lj_date_ValueChanged when the value changes, which sets
                // ss_year and may refresh rates. The explicit rate lines below run after it and
                // win.
                this.lj_date.Value = Convert.ToDateTime(row["lj_date"]);
                this.ss_year.Text = this.lj_date.Value.Year.ToString();
                if ((string)row["inv_no"] != "")
                    this.inv_no.Text = (string)row["inv_no"];
                this.hgdjc_no.Text = (string)row["hgdjc_no"];
                DataTable bi_table = this.serverobj.GetAllBi("bicode.code='" + (string)row["bicode"] + "'");
                // Clearing bicode first makes the later assignment count as a change even when the
                // currency is the same. If the code is not found, bicode stays empty.
                this.bicode.SelectedIndex = -1;
                if (bi_table.Rows.Count > 0)
                    this.bicode.SelectedItem = new ItemStruct(int.Parse((string)bi_table.Rows[0]["code"]), (string)bi_table.Rows[0]["shortname"], (string)bi_table.Rows[0]["name"]);
                this.yf_amt.Text = Convert.ToDouble(row["yf_amt"]).ToString("0.00");
                this.bf_amt.Text = Convert.ToDouble(row["bf_amt"]).ToString("0.00");

                if ((string)this.config["HlMode"] == "0")
                {
                    this.yb_hl.Text = this.serverobj.Gethl((string)row["bicode"], jxs_date.Value.ToString("yyyyMM")).ToString();
                    // usd_hl is always read from the rate table under the fixed code "502",
                    // whatever the declaration's currency.
                    this.usd_hl.Text = this.serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
                else
                {
                    this.yb_hl.Text = this.serverobj.Gethl((string)row["bicode"], lj_date.Value.ToString("yyyyMM")).ToString();
                    this.usd_hl.Text = this.serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }

                DataTable table;
                DataRow drow;
                try
                {
                    // Values saved earlier for this declaration replace the defaults, but only
                    // when they are non-empty or non-zero. The catch below ignores any failure
                    // here, so the table defaults stay.
                    table = this.serverobj.GetBgdProperty(this.bsm.SelectedItem.code);
                    if (table.Rows.Count > 0)
                    {
                        drow = table.Rows[0];
                        if (drow["jxs_date"] != DBNull.Value)
                            this.jxs_date.Value = Convert.ToDateTime(drow["jxs_date"]);
                        if (Convert.ToDouble(drow["yb_hl"]) != 0)
                            this.yb_hl.Text = Convert.ToDouble(drow["yb_hl"]).ToString();
                        if (Convert.ToDouble(drow["usd_hl"]) != 0)
                            this.usd_hl.Text = Convert.ToDouble(drow["usd_hl"]).ToString();
                        if ((string)drow["inv_no"] != "")
                            this.inv_no.Text = (string)drow["inv_no"];
                    }
                }
                catch
                {
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Rebuilds BgdTable from the declaration's detail lines. Each line's TssbData is appended
        /// to scObj.TssbList, so scObj must be a fresh record (bsm_SelectedItemChanged makes one).
        /// A trailing blank row and the totals are added at the end.
        /// </summary>
        private void Getbgdmx(string bsm)
        {
            try
            {
                DataTable table = this.serverobj.GetBgdMX(bsm);
                this.BgdTable.Items.Clear();
                string dlzm_no = "";
                DataTable yd_table;
                try
                {
                    // Agency certificate prefix: the first 18 characters of the first history
                    // record whose bgd_no starts with the selected declaration. Any failure leaves
                    // it empty.
                    yd_table = this.serverobj.GetAllHistory_zjdlzm(this.cpcode, "history_zjdlzm.bgd_no like '" + this.bsm.SelectedItem.code + "%'");
                    if (yd_table.Rows.Count > 0)
                        dlzm_no = ((string)yd_table.Rows[0]["dlzm_no"]).Substring(0, 18);
                }
                catch
                {
                }
                string[] items;
                DataTable gnjydm_table;
                VoucherListViewItem item;
                foreach (DataRow row in table.Rows)
                {
                    items = new string[this.BgdTable.Columns.Count];
                    // Full declaration number = the first 9 characters of bsm followed by the
                    // line's bgd_no.
                    items[0] = ((string)row["bsm"]).Substring(0, 9) + (string)row["bgd_no"];
                    items[1] = (string)row["hxd_no"];
                    if (dlzm_no != "")
                        items[2] = dlzm_no + items[0].Substring(items[0].Length - 2);
                    else
                        items[2] = "";
                    gnjydm_table = this.serverobj.GetBgdCmcodeList(bsm, (string)row["bgd_no"]);
                    // The goods code is filled in only when the declaration offers exactly one
                    // candidate code. Otherwise the user picks it from the cmcode drop-down.
                    if (gnjydm_table != null && gnjydm_table.Rows.Count == 1)
                    {
                        items[3] = (string)gnjydm_table.Rows[0]["code"];
                        items[4] = (string)gnjydm_table.Rows[0]["name"];
                    }
                    else
                    {
                        items[3] = "";
                        items[4] = "";
                    }
                    items[5] = this.serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    // Quantity is taken from whichever of the three declared units matches the
                    // unit of the goods code on the export date. If none match, the quantity is 0.
                    if ((string)row["dwname"] == items[5])
                        items[6] = Convert.ToDouble(row["bg_qnt"]).ToString("0.0000");
                    else if ((string)row["dwname2"] == items[5])
                        items[6] = Convert.ToDouble(row["bg_qnt2"]).ToString("0.0000");
                    else if ((string)row["dwname3"] == items[5])
                        items[6] = Convert.ToDouble(row["bg_qnt3"]).ToString("0.0000");
                    else
                        items[6] = "0.0000";

                    items[7] = Convert.ToDouble(row["yb_amt"]).ToString("0.00");
                    items[8] = (Convert.ToDouble(row["yb_amt"]) * Convert.ToDouble(this.yb_hl.Text) / 100).ToString("0.00");
                    items[9] = "退税";
                    items[10] = this.serverobj.GetCmYwlxcode(items[3]);
                    items[11] = this.serverobj.GetCmYwlxname(items[3]);
                    // When the option is checked and the currency is RMB, "KJ" is appended once.
                    // "LMYCL" becomes "LMYCL,KJ", an empty code becomes "KJ", and a list already
                    // containing "KJ" is left as is. Names are joined the same way.
                    if (this.kjCheck.Checked && this.bicode.SelectedItem.name == "人民币")
                    {
                        if (items[10].IndexOf("KJ") == -1)
                        {
                            if (items[10] != "")
                            {
                                items[10] += ",";
                                items[11] += ",";
                            }
                            items[10] += "KJ";
                            items[11] += this.serverobj.GetYwlxName("KJ");
                        }
                    }

                    item = new VoucherListViewItem(items);
                    item.TssbInfo = new TssbData();
                    item.TssbInfo.bgd_no = items[0];
                    item.TssbInfo.hxd_no = items[1];
                    item.TssbInfo.dlzm_no = items[2];
                    item.TssbInfo.cmcode = items[3]; ;
                    item.TssbInfo.cmname = items[4];
                    item.TssbInfo.cmunit = items[5];
                    item.TssbInfo.qnt = double.Parse(items[6]);
                    item.TssbInfo.amt = double.Parse(items[7]);
                    // Matches the refund label written to items[9].
                    item.TssbInfo.sb_flag = 1;
                    item.TssbInfo.ywlxcode = items[10];
                    item.TssbInfo.ywlxname = items[11];

                    this.scObj.TssbList.Add(item.TssbInfo);

                    // Shades rows added while the count is even (first, third, and so on) to
                    // alternate row colours.
                    if (this.BgdTable.Items.Count % 2 == 0)
                        item.BackColor = Color.WhiteSmoke;
                    item.ImageIndex = 0;
                    this.BgdTable.Items.Add(item);
                }
                this.AddItem(this.BgdTable, null, -1, 0);
                this.CountNumber();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Recomputes the single totals row in hzTable from BgdTable's quantity, amount and RMB
        /// columns. A cell that fails to parse ends that row's additions at that column; values
        /// added before it stay. The blank trailing row adds nothing.
        /// </summary>
        private void CountNumber()
        {
            double qnt = 0, amt = 0, rmb_amt = 0;
            foreach (ListViewItem item in this.BgdTable.Items)
            {
                try
                {
                    qnt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.qnt].Text);
                    amt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.amt].Text);
                    rmb_amt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.rmb_amt].Text);
                }
                catch
                {
                }
            }
            string[] items = new string[this.hzTable.Columns.Count];
            items[(int)TableItemIndex.qnt] = qnt.ToString("0.0000");
            items[(int)TableItemIndex.amt] = amt.ToString("0.00");
            items[(int)TableItemIndex.rmb_amt] = rmb_amt.ToString("0.00");
            ListViewItem _item = new ListViewItem(items);
            _item.ImageIndex = 0;
            this.hzTable.Items.Clear();
            this.hzTable.Items.Add(_item);
        }
        /// <summary>
        /// Loads goods codes whose validity period covers lj_date and whose bcflag is '*'. The #…#
        /// delimiters are date literals in the filter syntax.
        /// </summary>
        private void GetCmcode(DateTime lj_date)
        {
            try
            {
                DataTable table = this.serverobj.GetAllCmcode("bcflag='*' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                this.cmcode.Items.Clear();
                foreach (DataRow row in table.Rows)
                {
                    this.cmcode.Items.Add(0, (string)row["code"], (string)row["name"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Loads the candidate goods codes for one line of a declaration into the cmcode drop-down.
        /// Errors are shown and leave the list empty.
        /// </summary>
        private void GetCmcode(string bsm, string bgd_no)
        {
            try
            {
                DataTable table = this.serverobj.GetBgdCmcodeList(bsm, bgd_no);
                this.cmcode.Items.Clear();
                foreach (DataRow row in table.Rows)
                {
                    this.cmcode.Items.Add(0, (string)row["code"], (string)row["name"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Fetches the declaration numbered text through the China Port service, saves it, and
        /// reloads the drop-down filtered by text. Setting bsm.Text then lets the combo match the
        /// new entry.
        /// </summary>
        private void DownloadBgd(string text)
        {
            try
            {
                // Except in the Qualanor, JsStandard and Standard versions, downloads are blocked
                // once the data-traffic check fails.
                if (this.VersionType != VersionType.Qualanor && this.VersionType != VersionType.JsStandard && this.VersionType != VersionType.Standard && !this.serverobj.VerifyDataTraffic(cpcode))
                    throw new Exception("当前版本的报关单总量已超额，请与软件供应商联系！");

                DataRow configInfo = Server.GetConfiguration();
                IBgdDownload download = new BgdDownload(cpcode, ChinaPortService.Value);
                // The "FobJsMode" configuration value is passed on to the download as given.
                DataTable bgdList = download.Download(text, (string)configInfo["FobJsMode"]);
                this.serverobj.SaveBgd(bgdList);
                this.Getbgd(text);
                this.bsm.Text = text;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Reads the rows with this period and number from t_hwcksb_info in the declaration
        /// system's database. It throws when the path is not configured or does not exist; callers
        /// show the message.
        /// </summary>
        private DataTable ReadHwckData(string sb_ym, string sb_no)
        {
            try
            {
                string path = "";
                Database sqlDatabase;
                CommandTextBuilder buillder = new VisualFoxProCommandTextBuilder();
                path = this.serverobj.GetTssbPath(QylxEnum.Tssb);
                if (path == "")
                    throw new Exception("未配置申报系统路径！");
                else if (!System.IO.Directory.Exists(path))
                    throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                // Ensures a trailing backslash so the company folder and database files can be
                // appended.
                if (!path.EndsWith(@"\"))
                    path += @"\";
                // The Qualanor and JsStandard versions keep a separate declaration database per
                // company, in a subfolder named by cpcode.
                if (this.VersionType == VersionType.Qualanor || this.VersionType == VersionType.JsStandard)
                    path += this.cpcode + @"\";
                sqlDatabase = this.serverobj.GetTssbDatabase(path);

                DataTable table = new DataTable();
                table = sqlDatabase.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where sb_ym='" + sb_ym + "' and sb_no='" + sb_no + "'", "hwck");
                return table;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Returns a TssbData filled from the first matching declaration row. With no match it
        /// returns a new, unfilled TssbData instead of null. Text fields are trimmed, and the unit
        /// is looked up for the goods code and export date.
        /// </summary>
        private TssbData ReadSbData(string sb_ym, string sb_no)
        {
            try
            {
                DataTable table = ReadHwckData(sb_ym, sb_no);
                TssbData info = new TssbData();
                if (table.Rows.Count > 0)
                {
                    DataRow row = table.Rows[0];
                    info.ysb_ym = (string)row["sb_ym"];
                    info.ysb_no = (string)row["sb_no"];
                    info.bgd_no = ((string)row["bgd_no"] as string).Trim();
                    info.hxd_no = ((string)row["hxd_no"] as string).Trim();
                    info.dlzm_no = ((string)row["dlzm_no"] as string).Trim();
                    info.lj_date = Convert.ToDateTime(row["lj_date"]);
                    info.jxs_date = Convert.ToDateTime(row["jxs_date"]);
                    info.inv_no = ((string)row["inv_no"] as string).Trim();
                    info.cmcode = ((string)row["cmcode"] as string).Trim();
                    info.cmunit = this.serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    info.qnt = Convert.ToDouble(row["qnt"]);
                    info.amt = Convert.ToDouble(row["yb_amt"]);
                    info.yb_hl = Convert.ToDouble(row["yb_hl"]);
                    info.usd_hl = Convert.ToDouble(row["usd_hl"]);
                    info.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                }
                return info;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// Fills HwckTable with declaration rows matched by declaration number (0),
        /// verification-form number (1) or invoice number (2), the order of the FindType items. Any
        /// other type gives an empty table. Rows start unchecked. Errors are shown, not thrown.
        /// </summary>
        private void ReadSbData(int findType, string findValue)
        {
            string path = "";
            Database sqlDatabase;
            CommandTextBuilder buillder = new VisualFoxProCommandTextBuilder();
            try
            {
                path = this.serverobj.GetTssbPath(QylxEnum.Tssb);
                if (path == "")
                    throw new Exception("未配置申报系统路径！");
                else if (!System.IO.Directory.Exists(path))
                    throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!path.EndsWith(@"\"))
                    path += @"\";
                if (this.VersionType == VersionType.Qualanor || this.VersionType == VersionType.JsStandard)
                    path += this.cpcode + @"\";
                sqlDatabase = this.serverobj.GetTssbDatabase(path);

                // Quotes are removed from the search text. Since LIKE is used, % or _ typed by the
                // user act as wildcards; without them the match is exact.
                findValue = (findValue ?? "").Replace("'", "");
                DataTable table = new DataTable();
                switch (findType)
                {
                    case 0:
                        table = sqlDatabase.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where bgd_no like '" + findValue + "'", "hwck");
                        break;
                    case 1:
                        table = sqlDatabase.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where hxd_no like '" + findValue + "'", "hwck");
                        break;
                    case 2:
                        table = sqlDatabase.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where inv_no like '" + findValue + "'", "hwck");
                        break;
                }
                this.HwckTable.Items.Clear();
                this.HwckhzTable.Items.Clear();
                this.HwckTable.BeginUpdate();
                string[] items;
                TssbData tssbInfo;
                VoucherListViewItem item;
                foreach (DataRow row in table.Rows)
                {
                    items = new string[this.HwckTable.Columns.Count];
                    tssbInfo = new TssbData();
                    tssbInfo.ysb_ym = (string)row["sb_ym"];
                    tssbInfo.ysb_no = (string)row["sb_no"];
                    tssbInfo.bgd_no = ((string)row["bgd_no"] as string).Trim();
                    // A number of 21 characters or more is cut to the 12 characters after the
                    // first 9, reversing how Getbgdmx builds full numbers. For example, 9 + 12
                    // characters keep the last 12.
                    if (tssbInfo.bgd_no.Length >= 21) tssbInfo.bgd_no = tssbInfo.bgd_no.Substring(9, 12);
                    tssbInfo.hxd_no = ((string)row["hxd_no"] as string).Trim();
                    tssbInfo.dlzm_no = ((string)row["dlzm_no"] as string).Trim();
                    tssbInfo.lj_date = Convert.ToDateTime(row["lj_date"]);
                    tssbInfo.inv_no = ((string)row["inv_no"] as string).Trim();
                    tssbInfo.cmcode = ((string)row["cmcode"] as string).Trim();
                    tssbInfo.cmunit = this.serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    tssbInfo.qnt = Convert.ToDouble(row["qnt"]);
                    tssbInfo.amt = Convert.ToDouble(row["yb_amt"]);
                    tssbInfo.yb_hl = Convert.ToDouble(row["yb_hl"]);
                    tssbInfo.usd_hl = Convert.ToDouble(row["usd_hl"]);
                    tssbInfo.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                    // A row without a verification-form number takes the text currently in the
                    // hxd_no editor.
                    if (tssbInfo.hxd_no.Trim() == "")
                        tssbInfo.hxd_no = this.hxd_no.Text;

                    items[0] = tssbInfo.ysb_ym;
                    items[1] = tssbInfo.ysb_no;
                    items[2] = tssbInfo.lj_date.ToString("yyyy-MM-dd");
                    items[3] = tssbInfo.inv_no;
                    items[4] = tssbInfo.cmcode;
                    items[5] = tssbInfo.cmunit;
                    items[6] = tssbInfo.qnt.ToString("0.0000");
                    items[7] = tssbInfo.amt.ToString("0.00");
                    items[8] = tssbInfo.yb_hl.ToString("0.00");
                    items[9] = tssbInfo.rmb_amt.ToString("0.00");
                    items[10] = tssbInfo.usd_hl.ToString("0.00");
                    item = new VoucherListViewItem(items);
                    item.TssbInfo = tssbInfo;
                    item.ImageIndex = 0;
                    this.HwckTable.Items.Add(item);
                }
                this.HwckTable.EndUpdate();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Resets every header field, both lists, the totals and the invoice list, and hides all
        /// editors. lj_date goes back to the half-month default used for jxs_date in the
        /// constructor.
        /// </summary>
        private void ClearText()
        {
            try
            {
                this.cjname.Text = "";
                this.yf_amt.Text = "0.00";
                this.bf_amt.Text = "0.00";
                this.bsm.SelectedIndex = -1;
                this.bsm.Focus();
                this.sb_ym.Text = "";
                this.ss_year.Text = "";
                this.hgdjc_no.Text = "";
                this.inv_no.Text = "";
                this.invList.Clear();
                this.dzbq_flag.Text = "";
                this.note.Text = "";
                this.bgd_no.Visible = false;
                this.hxd_no.Visible = false;
                this.dlzm_no.Visible = false;
                this.cmcode.Visible = false;
                this.qnt.Visible = false;
                this.yb_amt.Visible = false;
                this.ywlx.Visible = false;
                this.sb_flag.Visible = false;
                this.BgdTable.Items.Clear();
                this.hzTable.Items.Clear();
                this.FindValue.Text = "";
                this.HwckTable.Items.Clear();
                this.HwckhzTable.Items.Clear();
                if (DateTime.Now.Day > 15)
                    this.lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                else
                    this.lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Starts a new record. The new scObj must exist before AddItem adds the blank row's data
        /// to it.
        /// </summary>
        private void Add()
        {
            ClearText();
            this.scObj = new HwckTssb();
            this.AddItem(this.BgdTable, null, -1, 0);
        }
        /// <summary>
        /// Inserts a blank row above the selected one and re-shows the editor on it. Nothing
        /// happens without a selection.
        /// </summary>
        private void InsertRow()
        {
            if (this.BgdTable.SelectedItems.Count > 0)
            {
                this.AddItem(this.BgdTable, null, this.BgdTable.SelectedItems[0].Index, 0);
                this.ShowControl();
            }
        }
        /// <summary>
        /// Deletes the selected row unless it is the trailing blank row. Selection then moves to
        /// the row now at the same index, or to the last row if the deleted row was at the end.
        /// </summary>
        private void DelRow()
        {
            if (this.BgdTable.SelectedItems.Count > 0 && this.BgdTable.SelectedItems[0].Index != this.BgdTable.Items.Count - 1)
            {
                int index = this.BgdTable.SelectedItems[0].Index;
                RemoveItem(this.BgdTable, this.BgdTable.SelectedItems[0].Index);
                if (this.BgdTable.Items.Count == 0)
                    this.AddItem(this.BgdTable, null, 0, 0);
                else if (index < this.BgdTable.Items.Count)
                    this.BgdTable.Items[index].Selected = true;
                else
                    this.BgdTable.Items[this.BgdTable.Items.Count - 1].Selected = true;
                this.ShowControl();
            }
        }
        /// <summary>
        /// Shows a message that TimeMessageForm closes by itself, using the value 2. This keeps
        /// scan-driven saves from waiting for a click.
        /// </summary>
        private void ShowTimeMessage(string text)
        {
            TimeMessageForm form = new TimeMessageForm(text, 2);
            form.ShowDialog(this);
        }
        /// <summary>
        /// Copies the header into scObj, rebuilds TssbCjList from the checked HwckTable rows, and
        /// writes the record. Exceptions go to the caller and stop the save, including the
        /// missing-currency check, scObj.Check and answering No to the duplicate question.
        /// </summary>
        private void Save(bool isShowTimeMessage)
        {
            if (this.bicode.SelectedIndex < 0)
            {
                this.bicode.Focus();
                throw new Exception("请输入原币币别！");
            }

            // The selected declaration's code is read directly from bsm.SelectedItem.
            this.scObj.bsm = this.bsm.SelectedItem.code;
            scObj.lj_date = this.lj_date.Value;
            scObj.sb_ym = this.sb_ym.Text;
            scObj.ss_year = this.ss_year.Text;
            scObj.jxs_date = this.jxs_date.Value;
            scObj.inv_no = this.inv_no.Text.ToUpper();
            scObj.dzbq_flag = this.dzbq_flag.Text;
            scObj.hgdjc_no = this.hgdjc_no.Text;
            // The currency is stored as the numeric id given to each bicode item in GetAllBicode.
            scObj.bicode = this.bicode.SelectedItem.id.ToString();
            scObj.yb_hl = Convert.ToDouble(this.yb_hl.Text);
            scObj.usd_hl = Convert.ToDouble(this.usd_hl.Text);
            scObj.note = this.note.Text;

            this.scObj.TssbCjList.Clear();
            TssbData data;
            foreach (ListViewItem item in this.HwckTable.Items)
            {
                if (item.Checked)
                {
                    // Copies are stored, so unchecking a row later does not touch the saved list.
                    data = ((VoucherListViewItem)item).TssbInfo.Copy();
                    this.scObj.TssbCjList.Add(data);
                }
            }
            this.scObj.Check();
            // bsm is enabled only for a new record (the edit constructor disables it). New records
            // get a fresh GUID, and the user is asked before saving a declaration that already has
            // an entry.
            if (this.bsm.Enabled)
            {
                this.scObj.hwck_ID = Guid.NewGuid().ToString("D");
                DataTable table = this.serverobj.GetAllTssb_sc("hwck.bsm='" + this.scObj.bsm + "'");
                if (table.Rows.Count > 0)
                    if (MessageBox.Show(this, "该报关单已入账，所属期“" + (string)table.Rows[0]["sb_ym"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        throw new Exception("保存已取消！");
            }
            this.serverobj.SaveTssb_sc(this.scObj);
            // isEdit is cleared only after SaveTssb_sc returns without throwing.
            this.isEdit = false;
            if (isShowTimeMessage)
                ShowTimeMessage("数据保存成功！");
            else
                MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Choosing a declaration discards the current rows: a new scObj is made, then the header
        /// and detail lines are filled from the choice. isEdit is set even when the selection is
        /// cleared.
        /// </summary>
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            scObj = new HwckTssb();
            this.cmcode.Visible = false;
            this.sb_flag.Visible = false;
            this.ywlx.Visible = false;
            if (this.bsm.SelectedIndex >= 0)
            {
                this.ShowbgdData(NewIndex);
                this.Getbgdmx(this.bsm.SelectedItem.code);
                this.FindValue.Text = "";
            }
            this.isEdit = true;
        }
        /// <summary>
        /// Enter moves on only once a declaration is chosen. Otherwise focus goes to the
        /// quick-entry box when it is visible.
        /// </summary>
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (this.bsm.SelectedIndex >= 0)
                {
                    this.SelectNextControl((sender as Control), true, true, false, false);
                }
                else
                {
                    if (this.quickPanel.Visible) this.ScanCode.Focus();
                }
            }
        }
        /// <summary>
        /// Shared TextChanged handler for header text boxes. It moves focus on when the box reaches
        /// MaxLength, keeps the invoice-number search in step with inv_no, and on a yb_hl change
        /// recomputes the RMB amounts and totals.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            // The cast to TextBox assumes every sender is a TextBox or a subclass of it.
            if ((sender as System.Windows.Forms.TextBox).Text.Length == (sender as System.Windows.Forms.TextBox).MaxLength)
            {
                this.SelectNextControl((sender as Control), true, true, false, false);
            }

            // While the search box is empty, a typed invoice number switches the search type to
            // invoice number. From then on inv_no is copied into the search box.
            if (this.inv_no.Text != "" && this.FindValue.Text == "")
                this.FindType.SelectedIndex = 2;
            if (this.FindType.SelectedIndex == 2) this.FindValue.Text = this.inv_no.Text;

            if (sender == this.yb_hl)
            {
                // For a USD declaration, usd_hl follows yb_hl.
                if (this.bicode.Text == "美元") this.usd_hl.Text = this.yb_hl.Text;
                // The loop stops one short of the count, so the trailing blank row is skipped.
                // Rows whose amount or rate does not parse keep their old RMB amount.
                for (int i = 0; i < this.BgdTable.Items.Count - 1; i++)
                {
                    double amtValue, hlValue;
                    if (double.TryParse(this.BgdTable.Items[i].SubItems[(int)TableItemIndex.amt].Text, out amtValue) && double.TryParse(this.yb_hl.Text, out hlValue))
                        this.BgdTable.Items[i].SubItems[(int)TableItemIndex.rmb_amt].Text = (amtValue * hlValue / 100).ToString("0.00");
                }
                this.CountNumber();
            }
            this.isEdit = true;
        }
        /// <summary>
        /// Enter moves to the next control. After note, it also opens the first cell editor of the
        /// selected row, or of row 0 if none is selected. Backspace in an empty or read-only plain
        /// TextBox moves back one control.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.SelectNextControl((sender as Control), true, true, false, false);
                    if (sender == this.note)
                    {
                        if (this.BgdTable.SelectedItems.Count == 0)
                            this.BgdTable.Items[0].Selected = true;
                        this.BgdTable.SelectedItems[0].EnsureVisible();
                        this.ColIndex = 0;
                        this.ShowControl();
                    }
                    break;
                case Keys.Back:
                    // The exact type check excludes subclasses, so the library TextBox fields
                    // (usd_hl, yb_hl) do not jump back.
                    if (sender.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        if ((sender as System.Windows.Forms.TextBox).Text.Length == 0 || (sender as System.Windows.Forms.TextBox).ReadOnly)
                            this.SelectNextControl((sender as Control), false, true, false, false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Save sets DialogResult to OK only after success, which closes the modal dialog. Failures
        /// are shown and keep the form open.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Save(false);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Save and start the next record. sb_ym, lj_date, ss_year, currency and both rates are
        /// kept, and the invoice number is stepped on by one. A null sender and args (the scan
        /// path) use the self-closing message.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                string tmp_sb_ym = "";
                string tmp_ss_year = "";
                string tmp_yb_hl = "";
                string tmp_usd_hl = "";
                DateTime tmp_jxs_date;
                int tmp_bi_index = 0;
                tmp_sb_ym = this.sb_ym.Text;
                // lj_date's value is kept in tmp_jxs_date and restored to lj_date below.
                tmp_jxs_date = this.lj_date.Value;
                tmp_ss_year = this.ss_year.Text;
                tmp_bi_index = this.bicode.SelectedIndex;
                tmp_yb_hl = this.yb_hl.Text;
                tmp_usd_hl = this.usd_hl.Text;
                string str_inv_no = this.inv_no.Text.Trim();

                if (sender != null || e != null)
                    this.Save(false);
                else
                    this.Save(true);

                // Add runs ClearText, so the kept values must be restored after it.
                this.Add();
                this.sb_ym.Text = tmp_sb_ym;
                this.lj_date.Value = tmp_jxs_date;
                this.ss_year.Text = tmp_ss_year;
                this.bicode.SelectedIndex = tmp_bi_index;
                this.yb_hl.Text = tmp_yb_hl;
                this.usd_hl.Text = tmp_usd_hl;
                this.bsm.Focus();
                try
                {
                    // Increments the trailing digit run. For "INV0099" the match is "0099", which
                    // becomes 100; the last 3 characters are replaced, giving "INV0100". A text
                    // without trailing digits is left unchanged.
                    Regex rgx = new Regex(@"\d+$", RegexOptions.RightToLeft);
                    Match match = rgx.Match(str_inv_no);
                    if (match.Success)
                    {
                        int num = Convert.ToInt32(match.Value);
                        num++;
                        this.inv_no.Text = str_inv_no.Substring(0, str_inv_no.Length - num.ToString().Trim().Length) + num.ToString().Trim();
                    }
                }
                catch { }
                // A combined list from AddInv (semicolons after the first character) is not
                // carried over to the next record.
                if (this.inv_no.Text.IndexOf(";") > 0)
                    this.inv_no.Text = "";

                // Cleared last, because restoring the fields fired the change handlers that set
                // isEdit.
                this.isEdit = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Only B, H and D in either case (made uppercase) and backspace reach the box. Any other
        /// key is dropped by replacing it with '\0'.
        /// </summary>
        private void dzbq_flag_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == '\b')
                e.KeyChar = Char.ToUpper(e.KeyChar);
            else
                e.KeyChar = '\0';
        }
        /// <summary>
        /// When the typed text is 18 characters and matches no list item, the declaration is
        /// downloaded.
        /// </summary>
        private void bsm_TextItemChanged(string text)
        {
            if (this.bsm.SelectedIndex == -1 && text.Length == 18)
                this.DownloadBgd(text);
        }
        /// <summary>
        /// When the text matches no item, the list is re-queried once it has at least
        /// BgdMatchLength (5) characters, with the combo's wildcard "*" turned into SQL "%".
        /// </summary>
        private void bsm_TextChanged(object sender, EventArgs e)
        {
            if (this.bsm.MatchIndex == -1)
            {
                if (!(this.bsm.Text.Length < this.BgdMatchLength))
                    this.Getbgd(this.bsm.Text.Replace(this.bsm.Wildcard, "%"));
            }
        }
        private void BgdTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }
        /// <summary>
        /// Mouse-down comes before Click and SelectedIndexChanged, so ColIndex is already set to
        /// the clicked column when they call ShowControl.
        /// </summary>
        private void BgdTable_MouseDown(object sender, MouseEventArgs e)
        {
            this.MousePoint.X = e.X;
            this.MousePoint.Y = e.Y;
            this.ColIndex = this.GetColumnIndex(this.BgdTable, this.MousePoint);
        }
        private void BgdTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }
        /// <summary>
        /// The bgd_no, hxd_no and dlzm_no editors each write their text into both the selected
        /// row's TssbInfo and its cell. A missing selection lands in the catch.
        /// </summary>
        private void bgd_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                info.bgd_no = this.bgd_no.Text;
                ListViewItem item = this.BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.bgd_no].Text = info.bgd_no;
                this.isEdit = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void hxd_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                info.hxd_no = this.hxd_no.Text;
                ListViewItem item = this.BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.hxd_no].Text = info.hxd_no;
                this.isEdit = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void dlzm_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                info.dlzm_no = this.dlzm_no.Text;
                ListViewItem item = this.BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.dlzm_no].Text = info.dlzm_no;
                this.isEdit = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Acts only when the chosen code differs from the row's code. It refreshes name, unit (as
        /// of lj_date) and amounts, and grows the table when the trailing blank row gets a code.
        /// The business type is refilled from the code's default, after asking if the row already
        /// has one.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                if (this.cmcode.SelectedIndex >= 0 && info.cmcode != this.cmcode.SelectedItem.code)
                {
                    info.cmcode = this.cmcode.SelectedItem.code;
                    info.cmname = this.cmcode.SelectedItem.name;
                    info.cmunit = this.serverobj.GetCmunit(info.cmcode, Convert.ToDateTime(this.lj_date.Text));
                    ListViewItem item = this.BgdTable.SelectedItems[0];
                    item.SubItems[(int)TableItemIndex.cmcode].Text = info.cmcode;
                    item.SubItems[(int)TableItemIndex.cmname].Text = info.cmname;
                    item.SubItems[(int)TableItemIndex.cmunit].Text = info.cmunit;
                    item.SubItems[(int)TableItemIndex.qnt].Text = info.qnt.ToString("0.0000");
                    item.SubItems[(int)TableItemIndex.amt].Text = info.amt.ToString("0.00");
                    item.SubItems[(int)TableItemIndex.rmb_amt].Text = (info.amt * Convert.ToDouble(this.yb_hl.Text) / 100).ToString("0.00");

                    // Giving the blank last row a goods code appends a new blank row, so a blank
                    // row is always last.
                    if (this.BgdTable.SelectedItems[0].Index == this.BgdTable.Items.Count - 1)
                    {
                        this.AddItem(this.BgdTable, null, -1, 0);
                    }
                    if (info.ywlxcode != "")
                    {
                        if (MessageBox.Show(this, "是否替换当前业务类型代码？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            info.ywlxcode = this.serverobj.GetCmYwlxcode(info.cmcode);
                            info.ywlxname = this.serverobj.GetCmYwlxname(info.cmcode);
                            item.SubItems[(int)TableItemIndex.ywlxcode].Text = info.ywlxcode;
                            item.SubItems[(int)TableItemIndex.ywlxname].Text = info.ywlxname;
                        }
                    }
                    else
                    {
                        info.ywlxcode = this.serverobj.GetCmYwlxcode(info.cmcode);
                        info.ywlxname = this.serverobj.GetCmYwlxname(info.cmcode);
                        item.SubItems[(int)TableItemIndex.ywlxcode].Text = info.ywlxcode;
                        item.SubItems[(int)TableItemIndex.ywlxname].Text = info.ywlxname;
                    }
                    this.isEdit = true;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Text that does not parse as a number is ignored until it does. The quantity is rounded
        /// to 4 decimals and the totals are refreshed; the RMB amount does not depend on quantity.
        /// </summary>
        private void qnt_TextChanged(object sender, EventArgs e)
        {
            TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
            double qntValue;
            if (!double.TryParse(this.qnt.Text, out qntValue))
                return;
            info.qnt = Server.Round(Convert.ToDouble(this.qnt.Text), 4);
            ListViewItem item = this.BgdTable.SelectedItems[0];
            item.SubItems[(int)TableItemIndex.qnt].Text = Convert.ToDouble(this.qnt.Text).ToString("0.0000");

            this.CountNumber();
            this.isEdit = true;
        }
        /// <summary>
        /// Updates the amount and its RMB value (amount × yb_hl ÷ 100), then the totals. Unparsable
        /// text is ignored.
        /// </summary>
        private void yb_amt_TextChanged(object sender, EventArgs e)
        {
            TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
            double amtValue;
            if (!double.TryParse(this.yb_amt.Text, out amtValue))
                return;
            info.amt = Convert.ToDouble(this.yb_amt.Text);
            ListViewItem item = this.BgdTable.SelectedItems[0];
            item.SubItems[(int)TableItemIndex.amt].Text = Convert.ToDouble(this.yb_amt.Text).ToString("0.00");
            item.SubItems[(int)TableItemIndex.rmb_amt].Text = (Convert.ToDouble(this.yb_amt.Text) * Convert.ToDouble(this.yb_hl.Text) / 100).ToString("0.00");

            this.CountNumber();
            this.isEdit = true;
        }
        /// <summary>
        /// Writes the chosen business type to the selected row, but only when it differs from the
        /// row's current code.
        /// </summary>
        private void ywlx_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                if (info.ywlxcode != this.ywlx.SelectedItem.code)
                {
                    info.ywlxcode = this.ywlx.SelectedItem.code;
                    info.ywlxname = this.ywlx.SelectedItem.name;
                    ListViewItem item = this.BgdTable.SelectedItems[0];
                    item.SubItems[(int)TableItemIndex.ywlxcode].Text = info.ywlxcode;
                    item.SubItems[(int)TableItemIndex.ywlxname].Text = info.ywlxname;
                    this.isEdit = true;
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Enter in an inline editor moves ColIndex right through columns 0 to 7, jumping from name
        /// or unit (4, 5) to quantity (6). After the amount column (7) it goes to column 0 of the
        /// next row, or clears the selection on the last row.
        /// </summary>
        private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // On the last row, Enter in the certificate editor also puts focus on a save button.
            // The column step below still runs.
            if (sender == this.dlzm_no && this.BgdTable.SelectedItems[0].Index == this.BgdTable.Items.Count - 1)
            {
                if (this.button4.Enabled)
                    this.button4.Focus();
                else
                    this.button1.Focus();
            }
            if (this.ColIndex < 7)
            {
                this.ColIndex++;
                if (this.ColIndex >= (int)TableItemIndex.cmname && this.ColIndex < (int)TableItemIndex.qnt) this.ColIndex = (int)TableItemIndex.qnt;
            }
            else
            {
                this.ColIndex = 0;
                if (this.BgdTable.SelectedItems == null)
                    this.BgdTable.Items[0].Selected = true;
                else if (this.BgdTable.SelectedItems[0].Index < this.BgdTable.Items.Count - 1)
                    this.BgdTable.Items[this.BgdTable.SelectedItems[0].Index + 1].Selected = true;
                else
                    this.BgdTable.SelectedItems[0].Selected = false;
            }
            ShowControl();
        }
        /// <summary>
        /// Keeps the totals row's columns as wide as BgdTable's, so the totals sit under their
        /// columns. Both lists have the same 12 columns.
        /// </summary>
        private void BgdTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            this.hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }
        /// <summary>
        /// Stores the drop-down index as the row's flag number (0, 1 or 2) and copies the item text
        /// into the cell.
        /// </summary>
        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData info = ((VoucherListViewItem)this.BgdTable.SelectedItems[0]).TssbInfo;
                info.sb_flag = this.sb_flag.SelectedIndex;
                this.BgdTable.SelectedItems[0].SubItems[(int)TableItemIndex.sb_flag].Text = this.sb_flag.Text;
                this.isEdit = true;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// While isEdit is set, closing asks first, and answering No cancels the close.
        /// </summary>
        private void Tssb_scForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.isEdit && MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// In HlMode "0" both rates follow the month of jxs_date. In other modes only isEdit
        /// changes.
        /// </summary>
        private void jxs_date_ValueChanged(object sender, EventArgs e)
        {
            this.isEdit = true;
            try
            {
                if ((string)this.config["HlMode"] == "0")
                {
                    this.yb_hl.Text = this.serverobj.Gethl(this.bicode.SelectedItem.id.ToString(), this.jxs_date.Value.ToString("yyyyMM")).ToString();
                    this.usd_hl.Text = this.serverobj.Gethl("502", this.jxs_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Sets the search type to invoice number and removes the offset tab from view. HwckTable
        /// stays in memory, and Save still reads its checked rows.
        /// </summary>
        private void Tssb_scForm_Load(object sender, EventArgs e)
        {
            FindType.SelectedIndex = 2;
            this.tabControl1.TabPages.Remove(this.tabPage2);
        }
        /// <summary>
        /// Searching needs a chosen declaration. The search itself is done by ReadSbData with the
        /// type's index.
        /// </summary>
        private void FindButton_Click(object sender, EventArgs e)
        {
            if (this.bsm.SelectedIndex >= 0)
            {
                this.ReadSbData(this.FindType.SelectedIndex, this.FindValue.Text);
                this.isEdit = true;
            }
            else
            {
                MessageBox.Show(this, "请输入报关单编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.bsm.Focus();
            }
        }
        /// <summary>
        /// Each check or uncheck recomputes the offset totals line.
        /// </summary>
        private void HwckTable_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ShowHwckHzData();
        }
        private void button3_Click(object sender, EventArgs e)
        {
            SelectItem(1);
        }
        private void button5_Click(object sender, EventArgs e)
        {
            SelectItem(2);
        }
        private void button6_Click(object sender, EventArgs e)
        {
            SelectItem(3);
        }
        /// <summary>
        /// Keeps ss_year on lj_date's year and clears the goods list; ShowControl reloads it
        /// through GetCmcode before the next goods-code edit. In HlMode "1" both rates follow
        /// lj_date's month.
        /// </summary>
        private void lj_date_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ss_year.Text = lj_date.Value.Year.ToString();
                this.cmcode.Items.Clear();
                if ((string)this.config["HlMode"] == "1")
                {
                    this.yb_hl.Text = this.serverobj.Gethl(this.bicode.SelectedItem.id.ToString(), this.lj_date.Value.ToString("yyyyMM")).ToString();
                    this.usd_hl.Text = this.serverobj.Gethl("502", this.lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void button8_Click(object sender, EventArgs e)
        {
            InsertRow();
        }
        private void button7_Click(object sender, EventArgs e)
        {
            DelRow();
        }
        /// <summary>
        /// Enter moves on only after a currency is chosen.
        /// </summary>
        private void bicode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && this.bicode.SelectedIndex >= 0)
            {
                SelectNextControl((sender as Control), true, true, false, false);
            }
        }
        /// <summary>
        /// Refreshes both rates for the new currency, using the month of jxs_date in HlMode "0" and
        /// of lj_date otherwise.
        /// </summary>
        private void bicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                if ((string)this.config["HlMode"] == "0")
                {
                    this.yb_hl.Text = this.serverobj.Gethl(this.bicode.SelectedItem.id.ToString(), this.jxs_date.Value.ToString("yyyyMM")).ToString();
                    this.usd_hl.Text = this.serverobj.Gethl("502", this.jxs_date.Value.ToString("yyyyMM")).ToString();
                }
                else
                {
                    this.yb_hl.Text = this.serverobj.Gethl(this.bicode.SelectedItem.id.ToString(), this.lj_date.Value.ToString("yyyyMM")).ToString();
                    this.usd_hl.Text = this.serverobj.Gethl("502", this.lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Selects the scanned declaration through bsm's text matching, and downloads it when no
        /// item matches.
        /// </summary>
        private void AddBgd(string bgd_no)
        {
            this.bsm.Text = bgd_no;
            if (this.bsm.SelectedIndex == -1)
                this.DownloadBgd(bgd_no);
        }
        /// <summary>
        /// Adds an invoice number to invList if it is new and not empty, then rebuilds inv_no. One
        /// number is shown whole. Two are joined with ";". Three show the last 8 characters of
        /// each. Four or more show the first two by their last 8, the third and the latest by their
        /// last 4 (8+1+8+1+4+1+4 = 27 characters). The result is cut to 30, inv_no's MaxLength.
        /// </summary>
        private void AddInv(string inv_no)
        {
            if (inv_no == "") return;
            bool isFind = true;
            for (int i = 0; i < this.invList.Count; i++)
            {
                if (this.invList[i] == inv_no)
                {
                    isFind = false; break;
                }
            }
            if (isFind) this.invList.Add(inv_no);
            switch (this.invList.Count)
            {
                case 1:
                    this.inv_no.Text = this.invList[0];
                    break;
                case 2:
                    this.inv_no.Text = this.invList[0] + ";" + this.invList[1];
                    break;
                case 3:
                    this.inv_no.Text = this.invList[0].Substring(this.invList[0].Length - 8, 8) + ";" + this.invList[1].Substring(this.invList[1].Length - 8, 8) + ";" + this.invList[2].Substring(this.invList[2].Length - 8, 8);
                    break;
                default:
                    this.inv_no.Text = this.invList[0].Substring(this.invList[0].Length - 8, 8) + ";" + this.invList[1].Substring(this.invList[1].Length - 8, 8) + ";" + this.invList[2].Substring(this.invList[2].Length - 4, 4) + ";" + this.invList[this.invList.Count - 1].Substring(this.invList[this.invList.Count - 1].Length - 4, 4);
                    break;
            }
            if (this.inv_no.Text.Length > 30)
                this.inv_no.Text = this.inv_no.Text.Substring(0, 30);
        }
        /// <summary>
        /// Sorts one scanned code into a declaration or an invoice number. "hello" instead closes
        /// the QR panel. When both fields are then filled, it saves and starts the next record. Any
        /// exception is ignored, so a bad code changes nothing.
        /// </summary>
        private void MatchScanCode(string scancode)
        {
            try
            {
                // A 20-character code has its "*" characters removed before matching.
                if (scancode.Length == 20) scancode = scancode.Replace("*", "");
                Regex regex = new Regex(@"\d{18}");
                if (scancode != "")
                {
                    if (scancode.ToLower() == "hello")
                    {
                        ewmPanel.Visible = false;
                        ewmImage.Visible = false;
                        ShowTimeMessage("手机与电脑匹配成功！");
                        return;
                    }

                    Match match;
                    if (scancode.Length == 18)
                    {
                        match = regex.Match(scancode);
                        if (match.Success)
                        {
                            // For an 18-digit code, if the four digits at positions 4 to 7 form a
                            // number from 2000 to 2050, it is treated as a declaration number.
                            // Otherwise it is an invoice number.
                            if (int.Parse(scancode.Substring(4, 4)) >= 2000 && int.Parse(scancode.Substring(4, 4)) <= 2050)
                            {
                                AddBgd(scancode);
                            }
                            else
                            {
                                AddInv(scancode);
                            }
                        }
                    }
                    else
                    {
                        // Other codes: with more than four comma-separated fields, fields 2 and 3
                        // joined form the invoice number. Otherwise the whole code is used if it
                        // contains 8 digits in a row, and an empty result is ignored by AddInv.
                        string[] arr = scancode.Split(',');
                        String str = "";
                        if (arr.Length > 4)
                        {
                            str = arr[2] + arr[3];
                        }
                        else
                        {
                            regex = new Regex(@"\d{8}");
                            match = regex.Match(scancode);
                            if (match.Success)
                            {
                                str = scancode;
                            }
                        }
                        AddInv(str);
                    }

                    if (this.bsm.Text != "" && this.inv_no.Text != "")
                        this.button4_Click(null, null);
                }
            }
            catch { }
        }
        /// <summary>
        /// Polls the phone service for one scanned code every 3 seconds. The timer is stopped
        /// during the call so ticks cannot overlap, and restarted only while the checkbox stays
        /// checked. Errors are ignored.
        /// </summary>
        private void ScanCodeTimer_Tick(object sender, EventArgs e)
        {
            ScanCodeTimer.Enabled = false;
            try
            {
                MatchScanCode(serverobj.WxApp_GetScanCode(ewmcode));
            }
            catch
            {
            }
            ScanCodeTimer.Enabled = wxScanCheck.Checked;
        }
        /// <summary>
        /// Checking the box starts polling and shows the QR code for the phone to scan; unchecking
        /// stops polling and hides the code.
        /// </summary>
        private void wxScanCheck_CheckedChanged(object sender, EventArgs e)
        {
            ScanCodeTimer.Enabled = wxScanCheck.Checked;
            ewmPanel.Visible = wxScanCheck.Checked;
            ewmImage.Visible = wxScanCheck.Checked;
        }
        /// <summary>
        /// Clicking the QR image hides it and its panel. Polling continues.
        /// </summary>
        private void ewmImage_Click(object sender, EventArgs e)
        {
            ewmPanel.Visible = false;
            ewmImage.Visible = false;
        }
        /// <summary>
        /// Handles codes typed into the quick-entry box, for example by a scanner that ends with
        /// Enter. The box is emptied and keeps focus, ready for the next code.
        /// </summary>
        private void ScanCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                MatchScanCode(this.ScanCode.Text);
                this.ScanCode.Text = "";
                this.ScanCode.Focus();
            }
        }
    }
}
