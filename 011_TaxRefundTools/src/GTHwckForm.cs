/*
 * Edits one declaration record, an HwckTssb kept in scObj, built from a customs declaration.
 * Picking a declaration in bsm fills the header fields through ShowbgdData and the BgdTable rows
 * through Getbgdmx. Each row's TssbData is also an entry of scObj.TssbList, and cell edits go
 * through editor controls that ShowControl lays over the selected cell. CountNumber keeps the
 * total row in hzTable current. When Save hands scObj to the server, checked HwckTable rows read
 * from an external declaration database are added as offsetting lines. isEdit drives the close
 * prompt, and scanned codes can fill the declaration and invoice and trigger save-and-add.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Belsadex.Robot;
using Belsadex.Common;
using Belsadex.Tssb;
using JalteRel;
using JalteRel.Data;
using WinForm = JalteRel.WinForm;
using JalteRel.Data.CommandText;
using Belsadex.Service;
using InvoiceAssistant.Business;

namespace TaxRefundTools
{
    public class GTHwckForm : Form
    {
        /// <summary>
        /// Per-company service object built from cpcode in the constructor. Every lookup, download,
        /// rate query and save on this form goes through it, so it must exist before any list is
        /// loaded.
        /// </summary>
        private Server serverobj;
        private VersionType VersionType;
        /// <summary>
        /// Configuration row read once at construction. Its HlMode value picks the month used for
        /// rate lookups: "0" uses the jxs_date month, any other value uses the lj_date month.
        /// jxs_date_ValueChanged only reacts to "0" and lj_date_ValueChanged only to "1".
        /// </summary>
        private DataRow config;
        /// <summary>
        /// Record being edited. Its TssbList holds the same TssbData objects that BgdTable rows
        /// carry in TssbInfo, so cell edits change it directly. TssbCjList is only rebuilt from
        /// checked HwckTable rows inside Save. Add, bsm_SelectedItemChanged and ShowData(HwckTssb)
        /// replace it.
        /// </summary>
        private HwckTssb scObj;
        private JalteRel.WinForm.ComboBox bsm;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox inv_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox hgdjc_no;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ss_year;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker jxs_date;
        private JalteRel.WinForm.TextBox usd_hl;
        private System.Windows.Forms.Label label10;
        private JalteRel.WinForm.TextBox yb_hl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Detail grid whose columns are addressed by TableItemIndex. Each item is a
        /// VoucherListViewItem whose TssbInfo backs the row. Add, Getbgdmx and ShowData(HwckTssb)
        /// end it with a blank entry row, and DelRow refuses to delete the last row.
        /// </summary>
        private System.Windows.Forms.ListView BgdTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Label label13;
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Single total row for HwckTable, refilled by ShowHwckHzData from the checked rows only.
        /// </summary>
        private System.Windows.Forms.ListView HwckhzTable;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.ColumnHeader columnHeader34;
        /// <summary>
        /// Rows read from the external t_hwcksb_info table, with columns addressed by
        /// CjTableItemIndex. Checking a row raises ItemChecked, which recomputes the totals; Save
        /// copies the checked rows into scObj.TssbCjList.
        /// </summary>
        private System.Windows.Forms.ListView HwckTable;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader35;
        private System.Windows.Forms.ColumnHeader columnHeader36;
        private System.Windows.Forms.ColumnHeader columnHeader37;
        private System.Windows.Forms.ColumnHeader columnHeader38;
        private System.Windows.Forms.ComboBox FindType;
        private System.Windows.Forms.Button FindButton;
        private System.Windows.Forms.TextBox FindValue;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button3;
        private JalteRel.WinForm.ComboBox ywlx;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private JalteRel.WinForm.TextBox qnt;
        private JalteRel.WinForm.TextBox yb_amt;
        private System.Windows.Forms.TextBox bgd_no;
        private System.Windows.Forms.DateTimePicker lj_date;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader columnHeader42;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.TextBox dlzm_no;
        private System.Windows.Forms.TextBox hxd_no;
        private JalteRel.WinForm.ComboBox bicode;
        /// <summary>
        /// One-row total under BgdTable. Its columns mirror BgdTable's, so TableItemIndex positions
        /// apply to it, and BgdTable_ColumnWidthChanging keeps the widths aligned.
        /// </summary>
        private System.Windows.Forms.ListView hzTable;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader39;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.ColumnHeader columnHeader43;
        private System.Windows.Forms.ColumnHeader columnHeader44;
        private System.Windows.Forms.TextBox bf_amt;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox yf_amt;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox cjname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader columnHeader45;
        private System.Windows.Forms.ColumnHeader columnHeader46;
        /// <summary>
        /// Polls for scanned codes every 3000 ms while wxScanCheck is checked. The tick handler
        /// pauses it during each poll.
        /// </summary>
        private System.Windows.Forms.Timer ScanCodeTimer;
        private System.Windows.Forms.CheckBox wxScanCheck;
        private System.Windows.Forms.Panel ewmPanel;
        private System.Windows.Forms.PictureBox ewmImage;
        private System.Windows.Forms.Panel quickPanel;
        private System.Windows.Forms.TextBox ScanCode;
        private System.Windows.Forms.Label label20;
        private JalteRel.WinForm.ComboBox sb_flag;
        private JalteRel.WinForm.TextBox jhfpl;
        private JalteRel.WinForm.TextBox gngjmsycljg;
        private System.Windows.Forms.Label label14;

        private string cpcode = "";
        /// <summary>
        /// Token from Server.ReturnEwmcode. It forms the QR image request in the constructor and is
        /// passed to every scan poll in ScanCodeTimer_Tick.
        /// </summary>
        private string ewmcode = "";
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// BgdTable column whose editor ShowControl opens next. BgdTable_MouseDown sets it from the
        /// click position, and BgdTableControl_KeyDown advances it on Enter.
        /// </summary>
        private int ColIndex = 0;
        private int RowIndex = 0;
        /// <summary>
        /// True while the form holds changes not yet saved. Almost every edit handler sets it,
        /// including ones raised by programmatic fills, so loaders clear it at their end where a
        /// clean state is wanted. Save clears it, and FormClosing asks before discarding.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// Distinct invoice numbers gathered from scans for the current record. AddInv joins them
        /// into inv_no, and ClearText empties the list.
        /// </summary>
        private List<string> invList = new List<string>();
        /// <summary>
        /// Minimum typed length before bsm_TextChanged reloads the declaration list from the
        /// server. Shorter text leaves the current list as it is.
        /// </summary>
        private int BgdMatchLength = 5;
        private int ZyfpMatchLength = 5;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public GTHwckForm(string cpcode, VersionType versionType)
        {
            // The designer controls must exist before any field or list below is touched.
            InitializeComponent();

            this.cpcode = cpcode;
            this.VersionType = versionType;
            serverobj = new Server(cpcode);
            // Read once here. ShowbgdData and the date and currency handlers consult its HlMode on
            // every rate lookup.
            config = Server.GetConfiguration();

            // The currency and business-type lists are loaded before Add, so the defaults picked
            // here survive ClearText.
            GetAllBicode();
            GetAllYwlx();

            // Add creates scObj before appending the blank row. AddItem writes into
            // scObj.TssbList, so this must precede any row work.
            Add();

            // If today is after day 15, the default is the last day of this month; otherwise it is
            // the last day of the previous month. For example, day 20 of a 30-day month gives day
            // 30 of that month, and day 10 gives the previous month's last day.
            if (DateTime.Now.Day > 15)
            {
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            }
            else
            {
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
            }

            ewmcode = Server.ReturnEwmcode(cpcode);
            // The QR picture shown for pairing is requested with the token from the previous line.
            ewmImage.Image = Server.GetEwmcodeImage("token=" + ewmcode) as Image;

            // The quick-entry panel and the scan checkbox are shown only for the four listed
            // version types; for every other type both stay hidden as set in the designer.
            if (this.VersionType == VersionType.专用版 || this.VersionType == VersionType.服务版 || this.VersionType == VersionType.私有云 || this.VersionType == VersionType.加密狗版)
            {
                quickPanel.Visible = true;
                wxScanCheck.Visible = true;
            }

            if (this.VersionType == VersionType.专用版) wxScanCheck.Visible = true;

        }

        public GTHwckForm(string cpcode, VersionType versionType, string bsm)
            : this(cpcode,versionType)
        {
            // Getbgd runs first so the combo's Tag table holds the row that ShowbgdData later
            // reads by the same index as the selected item.
            Getbgd(bsm);
            this.bsm.SelectedItem = new WinForm.ItemStruct(0, bsm, serverobj.GetHxd_no(bsm) + serverobj.GetHt_no(bsm));
        }

        public GTHwckForm(string cpcode, VersionType versionType, HwckTssb value)
            : this(cpcode, versionType)
        {
            ShowData(value);
            // Editing a stored record: bsm is disabled, so Save keeps the record's id and skips
            // the earlier-entry check. Save-and-add and scan entry are turned off as well.
            bsm.Enabled = false;
            button4.Enabled = false;
            wxScanCheck.Enabled = false;

        }
        public GTHwckForm(string cpcode, VersionType versionType, QqsqTssb value)
            : this(cpcode, versionType)
        {
            // The record keeps the new scObj from Add and bsm stays enabled, so a later save is
            // treated as a new entry with the loaded rows as offsetting lines.
            ShowData(value);
        }

        
        #region private function

        /// <summary>
        /// Reports whether a point lies in the 16-pixel icon strip at the left of the rows. X is
        /// made relative to the first item's left edge. An empty list gives false.
        /// </summary>
        private bool IsImage(ListView lv,Point point)
        {
            if (lv.Items.Count == 0) return false;
            Rectangle r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= r.X;
            if (point.X <= 16) return true;
            
            return false;
        }
        /// <summary>
        /// Maps a mouse X to a column by summing widths from the left. With widths 150, 75 and 85
        /// and a relative X of 200, the running sum passes 200 at 225, giving column 1. Points past
        /// the last column give the last index, and an empty list gives 0.
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            if (lv.Items.Count == 0) return 0;
            int columnWidth = 0;
            Rectangle r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X -= r.X;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                columnWidth += lv.Columns[i].Width;
                if (point.X < columnWidth) return i;
            }
            return lv.Columns.Count - 1;
        }
        /// <summary>
        /// Size for an in-cell editor: the column width plus X, and the row height plus Y. Column 0
        /// loses 16 pixels for the row icon; for example, width 150 with X = -3 gives 131. A row
        /// must be selected, because SelectedItems[0] is read.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++) columnWidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y -= 2;
            if (index == 0) return new Size(columnWidth[0] + X - 16, r.Height + Y);
            else return new Size(columnWidth[index] + X, r.Height + Y);
        }
        /// <summary>
        /// Top-left corner for an in-cell editor, relative to the list. It is the sum of the widths
        /// of the earlier columns plus the row's left edge plus X. For column 3 with widths 150, 75
        /// and 85, that gives 310 + Left + X. Column 0 adds 16 instead, to clear the icon. The row
        /// top is raised 2 pixels before Y is added.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] columnWidth = new int[lv.Columns.Count];
            Point p = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++) columnWidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y -= 2;
            if (index == 0)
            {
                return new Point(r.Left + X + 16, r.Y + Y);
            }
            else
            {
                for (int i = 0; i < index; i++) p.X += columnWidth[i];
                p.X += r.Left + X;
                p.Y = r.Y + Y;
                return p;
            }
        }
        /// <summary>
        /// Adds a blank row and keeps scObj.TssbList in step with it. A null item becomes an empty
        /// row with one cell per column. An index of -1 appends to both the list view and TssbList.
        /// Any other index inserts before that row.
        /// </summary>
        private void AddItem(ListView lv, VoucherListViewItem item, int index,int imageIndex)
        {
            if (item == null) item = new VoucherListViewItem(new string[lv.Columns.Count]);
            item.SubItems[(int)TableItemIndex.sb_flag].Text = "退税";
            item.ImageIndex = imageIndex;
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new TssbData();
                scObj.TssbList.Add(item.TssbInfo);
            }
            else
            {
                item.TssbInfo = new TssbData();
                // The new TssbData is placed at the position reported by the current row's own
                // TssbInfo.Index, so the list order follows the grid rather than the list view
                // index. The row must still be in the list view when this is read, which is why
                // the list view insert comes after it.
                scObj.TssbList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }

            // Scrolls to the new row and reopens the editor for the current ColIndex on whichever
            // row is selected.
            item.EnsureVisible();
            ShowControl();
        }
        /// <summary>
        /// Detaches the row's TssbData through its own Remove call, then drops the list item. An
        /// index at or past the end does nothing.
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
        /// Sets the check state of every HwckTable row: 1 checks all, 2 inverts, 3 clears. Any
        /// other value changes nothing. Each change raises ItemChecked, which recomputes the totals
        /// once per row.
        /// </summary>
        private void SelectItem(int type)
        {
            
            foreach (ListViewItem item in HwckTable.Items)
            {
                switch (type)
                {
                    case 1:
                        item.Checked = true;
                        break;
                    case 2:
                        item.Checked = !item.Checked;
                        break;
                    case 3:
                        item.Checked = false;
                        break;
                }
            }
            
        }

        /// <summary>
        /// Hides every in-cell editor, then shows the one for ColIndex over the selected BgdTable
        /// row, loaded from that row's TssbInfo. With no selection, nothing is shown.
        /// </summary>
        private void ShowControl()
        {
            bgd_no.Visible = false;
            hxd_no.Visible = false;
            dlzm_no.Visible = false;
            cmcode.Visible = false;
            qnt.Visible = false;
            yb_amt.Visible = false;
            ywlx.Visible = false;
            sb_flag.Visible = false;

            if (BgdTable.SelectedItems.Count > 0)
            {
                BgdTable.SelectedItems[0].EnsureVisible();
                RowIndex = BgdTable.SelectedItems[0].Index;
                ListViewItem item = BgdTable.SelectedItems[0];
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                YwlxInputForm dlg;
                switch (ColIndex)
                {
                    case (int)TableItemIndex.bgd_no:
                        bgd_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        bgd_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        // The editor is moved into BgdTable so the location computed above is
                        // relative to the list. Setting Text below can raise the editor's
                        // TextChanged handler, which writes the same value back and sets isEdit.
                        BgdTable.Controls.Add(bgd_no);
                        bgd_no.Text = tssbInfo.bgd_no;
                        bgd_no.Visible = true;
                        bgd_no.Focus();
                        break;
                    case (int)TableItemIndex.hxd_no:
                        hxd_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        hxd_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        BgdTable.Controls.Add(hxd_no);
                        hxd_no.Text = tssbInfo.hxd_no;
                        hxd_no.Visible = true;
                        hxd_no.Focus();
                        break;
                    case (int)TableItemIndex.dlzm_no:
                        dlzm_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        dlzm_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        BgdTable.Controls.Add(dlzm_no);
                        dlzm_no.Text = tssbInfo.dlzm_no;
                        dlzm_no.Visible = true;
                        dlzm_no.Focus();
                        break;
                    case (int)TableItemIndex.cmcode:
                        // The commodity list depends on the row's declaration number, so a row
                        // with an empty first cell gets no editor.
                        if (item.SubItems[0].Text == "") return;
                        // Only the last 12 characters of the row's declaration number are used in
                        // the lookup. A value shorter than 12 characters is used whole.
                        GetCmcode(bsm.SelectedItem.code, tssbInfo.bgd_no.Substring(Math.Max(0, tssbInfo.bgd_no.Length - 12)));
                        cmcode.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                        cmcode.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                        BgdTable.Controls.Add(cmcode);
                        cmcode.Visible = true;
                        cmcode.Focus();
                        cmcode.SelectedItem = new WinForm.ItemStruct(0, item.SubItems[(int)TableItemIndex.cmcode].Text, item.SubItems[(int)TableItemIndex.cmname].Text);
                        break;
                    case (int)TableItemIndex.qnt:
                        // Quantity, amount, flag and business type can be edited only once the row
                        // has a commodity code. Otherwise the method returns with every editor
                        // hidden.
                        if (tssbInfo.cmcode == "") return;
                        qnt.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        qnt.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        BgdTable.Controls.Add(qnt);
                        qnt.Text = tssbInfo.qnt.ToString();
                        qnt.Visible = true;
                        qnt.Focus();
                        break;
                    case (int)TableItemIndex.amt:
                        if (tssbInfo.cmcode == "") return;
                        yb_amt.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        yb_amt.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        BgdTable.Controls.Add(yb_amt);
                        yb_amt.Text = tssbInfo.amt.ToString();
                        yb_amt.Visible = true;
                        yb_amt.Focus();
                        break;
                    case (int)TableItemIndex.sb_flag:
                        if (tssbInfo.cmcode == "") return;
                        sb_flag.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                        sb_flag.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                        BgdTable.Controls.Add(sb_flag);
                        // The flag is stored as the combo index: 0, 1 or 2 in the order of the
                        // designer items.
                        sb_flag.SelectedIndex = tssbInfo.sb_flag;
                        sb_flag.Visible = true;
                        sb_flag.Focus();
                        break;
                    // Both business-type columns open a modal dialog instead of an in-cell combo.
                    // Only OK writes the code and name back to the row and its TssbData.
                    case (int)TableItemIndex.ywlxcode:
                    case (int)TableItemIndex.ywlxname:
                        if (tssbInfo.cmcode == "") return;
                        dlg = new YwlxInputForm(cpcode);
                        dlg.YwlxCode = item.SubItems[(int)TableItemIndex.ywlxcode].Text;
                        dlg.YwlxName = item.SubItems[(int)TableItemIndex.ywlxname].Text;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                        {
                            tssbInfo.ywlxcode = dlg.YwlxCode;
                            tssbInfo.ywlxname = dlg.YwlxName;
                            item.SubItems[(int)TableItemIndex.ywlxcode].Text = tssbInfo.ywlxcode;
                            item.SubItems[(int)TableItemIndex.ywlxname].Text = tssbInfo.ywlxname;
                            isEdit = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sums amt and rmb_amt over the checked HwckTable rows into the one-row HwckhzTable.
        /// Unchecked rows and an empty table give 0.00.
        /// </summary>
        private void ShowHwckHzData()
        {
            double amt = 0;
            double rmb_amt = 0;
            TssbData row;

            foreach (ListViewItem item in HwckTable.Items)
            {
                if (item != null && item.Checked)
                {
                    row = ((VoucherListViewItem)item).TssbInfo;
                    amt += row.amt;
                    rmb_amt += row.rmb_amt;
                }
            }
            String[] arrSubItem = new String[HwckhzTable.Columns.Count];
            // HwckhzTable has 11 columns, so Count - 4 is column 7 and Count - 2 is column 9.
            // These match CjTableItemIndex.amt and rmb_amt.
            arrSubItem[HwckhzTable.Columns.Count - 4] = amt.ToString("0.00");
            arrSubItem[HwckhzTable.Columns.Count - 2] = rmb_amt.ToString("0.00");

            ListViewItem li = new ListViewItem(arrSubItem);
            li.ImageIndex = 0;
            HwckhzTable.Items.Clear();
            HwckhzTable.Items.Add(li);
        }

        /// <summary>
        /// Loads a stored record for editing. It fills the header fields, rebuilds BgdTable from
        /// value.TssbList, and rebuilds HwckTable from value.TssbCjList with each row checked. Any
        /// failure is shown in a message box and the form keeps what was filled so far.
        /// </summary>
        private void ShowData(HwckTssb value)
        {
            try
            {
                this.ClearText();
                // The declaration list is filtered on the record's own number first, so the
                // selected item set next matches an entry in it.
                this.Getbgd(value.bsm);
                bsm.SelectedItem = new WinForm.ItemStruct(0, value.bsm, serverobj.GetHxd_no(value.bsm) + serverobj.GetHt_no(value.bsm));
                lj_date.Value = value.lj_date;
                sb_ym.Text = value.sb_ym;
                ss_year.Text = value.ss_year;
                jxs_date.Value = value.jxs_date;
                hgdjc_no.Text = value.hgdjc_no;
                inv_no.Text = value.inv_no;
                jhfpl.Text = value.jhfpl.ToString("0.00000");
                gngjmsycljg.Text = value.gngjmsycljg.ToString("0.00");
                DataTable dt = serverobj.GetAllBi("bicode.code='" + EscapeQuote(value.bicode) + "'");
                if (dt.Rows.Count>0)
                    bicode.SelectedItem = new WinForm.ItemStruct(int.Parse((string)dt.Rows[0]["code"]), (string)dt.Rows[0]["shortname"], (string)dt.Rows[0]["name"]);

                // The stored rates are written after bicode is set, so they replace any rates a
                // currency-change handler fetched.
                yb_hl.Text = Convert.ToDouble(value.yb_hl).ToString();
                usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();
                note.Text = value.note;

                BgdTable.Items.Clear();
                foreach (TssbData item in value.TssbList)
                {
                    String[] arrSubItem = new String[BgdTable.Columns.Count];
                    arrSubItem[(int)TableItemIndex.bgd_no] = item.bgd_no;
                    arrSubItem[(int)TableItemIndex.hxd_no] = item.hxd_no;
                    arrSubItem[(int)TableItemIndex.dlzm_no] = item.dlzm_no;
                    arrSubItem[(int)TableItemIndex.cmcode] = item.cmcode;
                    arrSubItem[(int)TableItemIndex.cmname] = item.cmname;
                    arrSubItem[(int)TableItemIndex.cmunit] = item.cmunit;
                    arrSubItem[(int)TableItemIndex.qnt] = item.qnt.ToString("0.0000");
                    arrSubItem[(int)TableItemIndex.amt] = item.amt.ToString("0.00");
                    // The RMB amount is derived from the rate field and is not read from the
                    // record: amt × yb_hl / 100. For example, 1000.00 at a rate of 690.5 gives
                    // 6905.00.
                    arrSubItem[(int)TableItemIndex.rmb_amt] = (item.amt * Convert.ToDouble(yb_hl.Text) / 100).ToString("0.00");
                    // A flag value other than 0, 1 or 2 leaves the cell empty.
                    switch (item.sb_flag)
                    {
                        case 0:
                            arrSubItem[(int)TableItemIndex.sb_flag] = "免税";
                            break;
                        case 1:
                            arrSubItem[(int)TableItemIndex.sb_flag] = "退税";
                            break;
                        case 2:
                            arrSubItem[(int)TableItemIndex.sb_flag] = "征税";
                            break;
                    }
                    arrSubItem[(int)TableItemIndex.ywlxcode] = item.ywlxcode;
                    arrSubItem[(int)TableItemIndex.ywlxname] = item.ywlxname;
                    VoucherListViewItem li = new VoucherListViewItem(arrSubItem);
                    li.TssbInfo = item;
                    li.ImageIndex = 0;
                    BgdTable.Items.Add(li);
                }

                HwckTable.Items.Clear();
                foreach (TssbData item in value.TssbCjList)
                {
                    String[] arrSubItem = new String[HwckTable.Columns.Count];
                    arrSubItem[(int)CjTableItemIndex.ysb_ym] = item.ysb_ym;
                    arrSubItem[(int)CjTableItemIndex.ysb_no] = item.ysb_no;
                    // The displayed fields of each offsetting line are refreshed from the external
                    // database by period and number, overwriting what the record stored. A missing
                    // source row yields a blank TssbData, whose default values are copied in.
                    TssbData tssb = ReadSbData(item.ysb_ym, item.ysb_no);
                    item.lj_date = tssb.lj_date;
                    item.inv_no = tssb.inv_no;
                    item.cmcode = tssb.cmcode;
                    item.cmunit = tssb.cmunit;
                    item.qnt = tssb.qnt;
                    item.amt = tssb.amt;
                    item.yb_hl = tssb.yb_hl;
                    item.usd_hl = tssb.usd_hl;
                    item.rmb_amt = tssb.rmb_amt;
                    arrSubItem[(int)CjTableItemIndex.lj_date] = item.lj_date.ToString("yyyy-MM-dd");
                    arrSubItem[(int)CjTableItemIndex.inv_no] = item.inv_no;
                    arrSubItem[(int)CjTableItemIndex.cmcode] = item.cmcode;
                    arrSubItem[(int)CjTableItemIndex.cmunit] = item.cmunit;
                    arrSubItem[(int)CjTableItemIndex.qnt] = item.qnt.ToString("0.0000");
                    arrSubItem[(int)CjTableItemIndex.amt] = item.amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.yb_hl] = item.yb_hl.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.rmb_amt] = item.rmb_amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.usd_hl] = item.usd_hl.ToString("0.00");
                    VoucherListViewItem li = new VoucherListViewItem(arrSubItem);
                    li.TssbInfo = item;
                    li.ImageIndex = 0;
                    li.Checked = true;
                    HwckTable.Items.Add(li);
                }
                
                // scObj is taken over only after the rows are built and before the blank row is
                // added. That way the blank row's TssbData lands in value.TssbList, alongside the
                // loaded rows.
                scObj = value;
                this.AddItem(BgdTable,null, -1,0);
                this.CountNumber();
                // The programmatic fills above set isEdit through their handlers, so it is cleared
                // here to start the form unchanged.
                isEdit = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the header and the offsetting rows from a QqsqTssb, with every row checked.
        /// BgdTable stays empty after ClearText. isEdit ends true, so closing without saving
        /// prompts.
        /// </summary>
        private void ShowData(QqsqTssb value)
        {
            try
            {
                this.ClearText();
                this.Getbgd(value.bsm);
                bsm.SelectedItem = new WinForm.ItemStruct(0, value.bsm, serverobj.GetHxd_no(value.bsm) + serverobj.GetHt_no(value.bsm));
                sb_ym.Text = value.sb_ym;
                note.Text = value.note;

                HwckTable.Items.Clear();
                foreach (TssbData item in value.TssbList)
                {
                    String[] arrSubItem = new String[HwckTable.Columns.Count];
                    arrSubItem[(int)CjTableItemIndex.ysb_ym] = item.ysb_ym;
                    arrSubItem[(int)CjTableItemIndex.ysb_no] = item.ysb_no;
                    TssbData tssb = ReadSbData(item.ysb_ym, item.ysb_no);
                    item.lj_date = tssb.lj_date;
                    item.inv_no = tssb.inv_no;
                    item.cmcode = tssb.cmcode;
                    item.cmunit = tssb.cmunit;
                    item.qnt = tssb.qnt;
                    item.amt = tssb.amt;
                    item.yb_hl = tssb.yb_hl;
                    item.usd_hl = tssb.usd_hl;
                    item.rmb_amt = tssb.rmb_amt;
                    // The invoice, sales date and rates are overwritten on each pass, so the
                    // header shows the values from the last listed row.
                    inv_no.Text = tssb.inv_no;
                    jxs_date.Value = tssb.jxs_date;
                    yb_hl.Text = tssb.yb_hl.ToString("0.00");
                    usd_hl.Text = tssb.usd_hl.ToString("0.00");  
                    arrSubItem[(int)CjTableItemIndex.lj_date] = item.lj_date.ToString("yyyy-MM-dd");
                    arrSubItem[(int)CjTableItemIndex.inv_no] = item.inv_no;
                    arrSubItem[(int)CjTableItemIndex.cmcode] = item.cmcode;
                    arrSubItem[(int)CjTableItemIndex.cmunit] = item.cmunit;
                    arrSubItem[(int)CjTableItemIndex.qnt] = item.qnt.ToString("0.0000");
                    arrSubItem[(int)CjTableItemIndex.amt] = item.amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.yb_hl] = item.yb_hl.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.rmb_amt] = item.rmb_amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.usd_hl] = item.usd_hl.ToString("0.00");
                    VoucherListViewItem li = new VoucherListViewItem(arrSubItem);
                    li.TssbInfo = item;
                    li.ImageIndex = 0;
                    li.Checked = true;
                    HwckTable.Items.Add(li);
                }
                this.CountNumber();
                isEdit = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Loads every currency into bicode and selects the one named "美元". If none has that name,
        /// the first entry is selected. The source table is kept in Tag.
        /// </summary>
        private void GetAllBicode()
        {
            try
            {
                DataTable dt = serverobj.GetAllBi("");
                bicode.Items.Clear();
                int index = 0;
                foreach (DataRow drow in dt.Rows)
                {
                    bicode.Items.Add(int.Parse((string)drow["code"]), (string)drow["shortname"], (string)drow["name"]);
                    if ((string)drow["name"] == "美元") index = bicode.Items.Count - 1;
                }
                (bicode as Control).Tag = dt;

                bicode.SelectedIndex = index;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Replaces the designer-filled business-type items with the server's list. Item ids are
        /// all 0, so selection works by code and name.
        /// </summary>
        private void GetAllYwlx()
        {
            try
            {
                DataTable dt = serverobj.GetAllYwlx("");
                ywlx.Items.Clear();
                foreach (DataRow drow in dt.Rows)
                {
                    ywlx.Items.Add(0, (string)drow["code"], (string)drow["name"]);
                }
                (ywlx as Control).Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Reloads the bsm list with declarations whose number ends with matchChar or whose ht_no
        /// contains it. Single quotes are doubled first. Each item shows hxd_no followed by ht_no.
        /// </summary>
        private void Getbgd(string matchChar)
        {
            try
            {
                string safeChar = matchChar == null ? matchChar : matchChar.Replace("'", "''");
                DataTable dt = serverobj.GetAllBgd("bgd.bsm like '%" + safeChar + "' or bgd.ht_no like '%" + safeChar + "%'");
                bsm.Items.Clear();
                foreach (DataRow drow in dt.Rows)
                {
                    // Items are added in table order and the table is kept in Tag, so an item's
                    // index equals its row index. ShowbgdData relies on that.
                    bsm.Items.Add(0, (string)drow["bsm"], (string)drow["hxd_no"] + (string)drow["ht_no"]);
                }
                (bsm as Control).Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Fills the header from the declaration at the given index of bsm's Tag table, then
        /// fetches rates for its currency. Any stored property row for the declaration then
        /// overrides the sales date, the non-zero rates and the invoice.
        /// </summary>
        private void ShowbgdData(int index)
        {
            try
            {
                DataRow row = ((DataTable)(bsm as Control).Tag).Rows[index];
                cjname.Text = (string)row["cjname"];
                lj_date.Value = Convert.ToDateTime(row["lj_date"]);
                // The year field is derived from the export date that was just set.
                ss_year.Text = lj_date.Value.Year.ToString();
                // An empty invoice in the declaration keeps whatever inv_no already holds, for
                // example a scanned number.
                if ((string)row["inv_no"] != "") inv_no.Text = (string)row["inv_no"];
                hgdjc_no.Text = (string)row["hgdjc_no"];
                DataTable dt = serverobj.GetAllBi("bicode.code='" + EscapeQuote((string)row["bicode"]) + "'");
                bicode.SelectedIndex = -1;
                if (dt.Rows.Count > 0)
                    bicode.SelectedItem = new WinForm.ItemStruct(int.Parse((string)dt.Rows[0]["code"]), (string)dt.Rows[0]["shortname"], (string)dt.Rows[0]["name"]);
                yf_amt.Text = Convert.ToDouble(row["yf_amt"]).ToString("0.00");
                bf_amt.Text = Convert.ToDouble(row["bf_amt"]).ToString("0.00");
                // Rates are looked up for the declaration's currency and for the fixed code "502",
                // by a month formatted as yyyyMM (year then month, six digits). HlMode "0" takes
                // the month from jxs_date; any other value takes it from lj_date.
                if ((string)config["HlMode"] == "0")
                {
                    yb_hl.Text = serverobj.Gethl((string)row["bicode"], jxs_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
                else
                {
                    yb_hl.Text = serverobj.Gethl((string)row["bicode"], lj_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }

                DataTable dtBgdProperty;
                DataRow dr;
                try
                {
                    // Property values are applied after the rate lookups so they take precedence.
                    // A zero rate or an empty invoice in the property row keeps the value found
                    // above. Failures in this block are ignored.
                    dtBgdProperty = serverobj.GetBgdProperty(bsm.SelectedItem.code);
                    if (dtBgdProperty.Rows.Count > 0)
                    {
                        dr = dtBgdProperty.Rows[0];
                        if (dr["jxs_date"] != DBNull.Value) jxs_date.Value = Convert.ToDateTime(dr["jxs_date"]);
                        if (Convert.ToDouble(dr["yb_hl"]) != 0.00) yb_hl.Text = Convert.ToDouble(dr["yb_hl"]).ToString();
                        if (Convert.ToDouble(dr["usd_hl"]) != 0.00) usd_hl.Text = Convert.ToDouble(dr["usd_hl"]).ToString();
                        if ((string)dr["inv_no"] != "") inv_no.Text = (string)dr["inv_no"];
                    }
                }
                catch { }
                
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Rebuilds BgdTable from the detail lines of declaration bsm. Each line becomes a row and
        /// a new TssbData appended to scObj, followed by the trailing blank row and fresh totals.
        /// scObj must already be the fresh object made by bsm_SelectedItemChanged, or rows pile
        /// onto the old record.
        /// </summary>
        private void Getbgdmx(string bsm)
        {
            try
            {
                DataTable dt = serverobj.GetBgdMX(bsm);
                BgdTable.Items.Clear();

                string fth = "";
                DataTable dtFlush;
                try
                {
                    dtFlush = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no like '" + EscapeQuote(this.bsm.SelectedItem.code) + "%'");
                    // The first 18 characters of the first matching history entry become a shared
                    // prefix. Each row's number is then that prefix plus the last two characters
                    // of the row's declaration number, 20 characters in all. If no history entry
                    // is found, or the lookup fails, the number is left empty.
                    if (dtFlush.Rows.Count > 0) fth = (dtFlush.Rows[0]["dlzm_no"] as string).Substring(0, 18);   
                }
                catch { }

                foreach (DataRow row in dt.Rows)
                {
                    String[] arrSubItem = new String[BgdTable.Columns.Count];

                    //报关单号
                    arrSubItem[(int)TableItemIndex.bgd_no] = (row["bsm"] as string).Substring(0, 9) + (string)row["bgd_no"];
                    //核销单号
                    arrSubItem[(int)TableItemIndex.hxd_no] = (string)row["hxd_no"];
                    //代理证明号码
                    if (fth != "")
                        arrSubItem[(int)TableItemIndex.dlzm_no] = fth + arrSubItem[(int)TableItemIndex.bgd_no].Substring(arrSubItem[(int)TableItemIndex.bgd_no].Length - 2);
                    else arrSubItem[(int)TableItemIndex.dlzm_no] = "";
                    //商品代码,名称
                    DataTable cmDt = serverobj.GetBgdCmcodeList(bsm, (string)row["bgd_no"]);
                    // The commodity is filled in only when the line maps to exactly one code. With
                    // none or several, the cells stay empty, and ShowControl later offers the list
                    // to choose from.
                    if (cmDt != null && cmDt.Rows.Count == 1)
                    {
                        arrSubItem[(int)TableItemIndex.cmcode] = (string)cmDt.Rows[0]["code"];
                        arrSubItem[(int)TableItemIndex.cmname] = (string)cmDt.Rows[0]["name"];
                    }
                    else
                    {
                        arrSubItem[(int)TableItemIndex.cmcode] = "";
                        arrSubItem[(int)TableItemIndex.cmname] = "";
                    }
                    //单位
                    arrSubItem[(int)TableItemIndex.cmunit] = serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    //数量
                    if ((string)row["dwname"] == arrSubItem[(int)TableItemIndex.cmunit])
                        arrSubItem[(int)TableItemIndex.qnt] = Convert.ToDouble(row["bg_qnt"]).ToString("0.0000");
                    else if ((string)row["dwname2"] == arrSubItem[(int)TableItemIndex.cmunit])
                        arrSubItem[(int)TableItemIndex.qnt] = Convert.ToDouble(row["bg_qnt2"]).ToString("0.0000");
                    else if ((string)row["dwname3"] == arrSubItem[(int)TableItemIndex.cmunit])
                        arrSubItem[(int)TableItemIndex.qnt] = Convert.ToDouble(row["bg_qnt3"]).ToString("0.0000");
                    else arrSubItem[(int)TableItemIndex.qnt] = "0.0000";
                    //原币金额
                    arrSubItem[(int)TableItemIndex.amt] = Convert.ToDouble(row["yb_amt"]).ToString("0.00");
                    // Computed from the rate currently in yb_hl, so ShowbgdData must have set the
                    // rate before this runs: yb_amt × yb_hl / 100.
                    arrSubItem[(int)TableItemIndex.rmb_amt] = (Convert.ToDouble(row["yb_amt"]) * Convert.ToDouble(yb_hl.Text) / 100).ToString("0.00");
                    //退税标志
                    arrSubItem[(int)TableItemIndex.sb_flag] = "退税";
                    //业务类型标志
                    arrSubItem[(int)TableItemIndex.ywlxcode] = serverobj.GetCmYwlxcode(arrSubItem[(int)TableItemIndex.cmcode]);
                    arrSubItem[(int)TableItemIndex.ywlxname] = serverobj.GetCmYwlxname(arrSubItem[(int)TableItemIndex.cmcode]);
                    VoucherListViewItem li = new VoucherListViewItem(arrSubItem);
                    li.TssbInfo = new TssbData();
                    li.TssbInfo.bgd_no = arrSubItem[(int)TableItemIndex.bgd_no];
                    li.TssbInfo.hxd_no = arrSubItem[(int)TableItemIndex.hxd_no];
                    li.TssbInfo.dlzm_no = arrSubItem[(int)TableItemIndex.dlzm_no];
                    li.TssbInfo.cmcode = arrSubItem[(int)TableItemIndex.cmcode];
                    li.TssbInfo.cmname = arrSubItem[(int)TableItemIndex.cmname];
                    li.TssbInfo.cmunit = arrSubItem[(int)TableItemIndex.cmunit];
                    li.TssbInfo.qnt = double.Parse(arrSubItem[(int)TableItemIndex.qnt]);
                    li.TssbInfo.amt = double.Parse(arrSubItem[(int)TableItemIndex.amt]);
                    li.TssbInfo.sb_flag = 1;
                    li.TssbInfo.ywlxcode = arrSubItem[(int)TableItemIndex.ywlxcode];
                    li.TssbInfo.ywlxname = arrSubItem[(int)TableItemIndex.ywlxname];
                    // Added to scObj in the same order as the grid, so TssbList positions follow
                    // the rows.
                    scObj.TssbList.Add(li.TssbInfo);
                    // The check runs before the add, so rows 0, 2, 4 and so on get the shaded
                    // background.
                    if (BgdTable.Items.Count % 2 == 0) li.BackColor = System.Drawing.Color.WhiteSmoke;
                    li.ImageIndex = 0;
                    BgdTable.Items.Add(li);
                }
                AddItem(BgdTable, null, -1,0);
                this.CountNumber();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Totals quantity, amount and RMB amount over every BgdTable row into hzTable. A cell that
        /// does not parse, such as one in the blank last row, skips the rest of that row; sums
        /// already added from earlier cells of the row remain.
        /// </summary>
        private void CountNumber()
        {
            double qnt = 0, amt = 0,rmb_amt=0;
            
            foreach (ListViewItem item in BgdTable.Items)
            {
                try
                {
                    qnt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.qnt].Text);
                    amt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.amt].Text);
                    rmb_amt += Convert.ToDouble(item.SubItems[(int)TableItemIndex.rmb_amt].Text);
                }
                catch { }
            }
            // hzTable has the same column layout as BgdTable, so the totals go under their own
            // columns.
            String[] arrSubItem = new String[hzTable.Columns.Count];
            arrSubItem[(int)TableItemIndex.qnt] = qnt.ToString("0.0000");
            arrSubItem[(int)TableItemIndex.amt] = amt.ToString("0.00");
            arrSubItem[(int)TableItemIndex.rmb_amt] = rmb_amt.ToString("0.00");

            ListViewItem li = new ListViewItem(arrSubItem);
            li.ImageIndex = 0;
            hzTable.Items.Clear();
            hzTable.Items.Add(li);
        }

        /// <summary>
        /// Loads the commodity list with entries whose bcflag is '*' and whose validity range
        /// covers lj_date. Both bounds are written as #yyyy-MM-dd# literals in the filter text.
        /// </summary>
        private void GetCmcode(DateTime lj_date)
        {
            try
            {
                DataTable dt = serverobj.GetAllCmcode("bcflag='*' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                cmcode.Items.Clear();
                foreach (DataRow drow in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)drow["code"], (string)drow["name"]);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Loads only the commodity codes listed for one line of a declaration. ShowControl calls
        /// it before showing the commodity editor.
        /// </summary>
        private void GetCmcode(string bsm, string bgd_no)
        {
            try
            {
                DataTable dt = serverobj.GetBgdCmcodeList(bsm, bgd_no);
                cmcode.Items.Clear();
                foreach (DataRow drow in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)drow["code"], (string)drow["name"]);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fetches a declaration from the port service and stores it through the server. It then
        /// reloads bsm filtered on the same text and puts the text back, so the new entry can be
        /// matched. Errors, including the quota check, are shown in a message box.
        /// </summary>
        private void DownloadBgd(string text)
        {
            try
            {
                // The traffic quota is checked only for version types other than the three listed.
                // For those three, the download always proceeds.
                if (VersionType != VersionType.加密狗版 && VersionType != VersionType.私有云 && VersionType != VersionType.服务版 && !serverobj.VerifyDataTraffic(cpcode)) throw new Exception("当前版本的报关单总量已超额，请与软件供应商联系！");
                DataRow config = Server.GetConfiguration();

                IBgdDownload obj = new BgdDownload(cpcode, ChinaPortService.Value);
                DataTable bgdDt = obj.Download(text, (string)config["FobJsMode"]);

                serverobj.SaveBgd(bgdDt);

                this.Getbgd(text);
                bsm.Text = text;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the rows of t_hwcksb_info that match a period and number, from the database
        /// folder configured for the external declaration system. Exceptions are rethrown to the
        /// caller.
        /// </summary>
        private DataTable ReadHwckData(string sb_ym, string sb_no)
        {
            try
            {
                string path = "";
                Database db;
                CommandTextBuilder builder = new VisualFoxProCommandTextBuilder();

                //获取申报系统路径
                path = serverobj.GetTssbPath(QylxEnum.未知);
                if (path == "") throw new Exception("未配置申报系统路径！");
                if (!Directory.Exists(path))
                    throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                // A trailing backslash is ensured first, so the company folder appends cleanly.
                // For example, "D:\sb" becomes "D:\sb\" and then, for the two listed version
                // types, "D:\sb\" followed by cpcode and another backslash.
                if (!path.EndsWith("\\")) path += "\\";
                if (VersionType == VersionType.私有云 || VersionType == VersionType.服务版) path = path + cpcode + "\\";

                db = serverobj.GetTssbDatabase(path);
                DataTable dt = new DataTable();

                dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where sb_ym='" + EscapeQuote(sb_ym) + "' and sb_no='" + EscapeQuote(sb_no) + "'", "hwck");
                return dt;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds a TssbData from the first matching row of ReadHwckData. With no match, it returns
        /// a new TssbData with every field at its default, and callers copy those defaults.
        /// </summary>
        private TssbData ReadSbData(string sb_ym, string sb_no)
        {
            try
            {
                DataTable dt = ReadHwckData(sb_ym, sb_no);
                TssbData tssbInfo = new TssbData();
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    tssbInfo.ysb_ym = (string)row["sb_ym"];
                    tssbInfo.ysb_no = (string)row["sb_no"];
                    tssbInfo.bgd_no = (row["bgd_no"] as string).Trim();
                    tssbInfo.hxd_no = (row["hxd_no"] as string).Trim();
                    tssbInfo.dlzm_no = (row["dlzm_no"] as string).Trim();
                    tssbInfo.lj_date = Convert.ToDateTime(row["lj_date"]);
                    tssbInfo.jxs_date = Convert.ToDateTime(row["jxs_date"]);
                    tssbInfo.inv_no = (row["inv_no"] as string).Trim();
                    tssbInfo.cmcode = (row["cmcode"] as string).Trim();
                    tssbInfo.cmunit = serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    tssbInfo.qnt = Convert.ToDouble(row["qnt"]);
                    tssbInfo.amt = Convert.ToDouble(row["yb_amt"]);
                    tssbInfo.yb_hl = Convert.ToDouble(row["yb_hl"]);
                    tssbInfo.usd_hl = Convert.ToDouble(row["usd_hl"]);
                    tssbInfo.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                }
                return tssbInfo;
            }
            catch (Exception e)
            {
                throw e;
            }  
        }

        /// <summary>
        /// Searches the external t_hwcksb_info table and fills HwckTable with the result,
        /// unchecked. Type 0 matches bgd_no, 1 matches hxd_no and 2 matches inv_no; any other type
        /// yields an empty table. The value goes into LIKE after quote doubling, with no wildcards
        /// added, so it matches whole unless the user types % or _.
        /// </summary>
        private void ReadSbData(int findType, string findValue)
        {
            string path = "";
            Database db;
            CommandTextBuilder builder = new VisualFoxProCommandTextBuilder();

            try
            {
                //获取申报系统路径
                path = serverobj.GetTssbPath(QylxEnum.未知);
                if (path == "") throw new Exception("未配置申报系统路径！");
                if (!Directory.Exists(path))
                    throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!path.EndsWith("\\")) path += "\\";
                if (VersionType == VersionType.私有云 || VersionType == VersionType.服务版) path = path + cpcode + "\\";

                db = serverobj.GetTssbDatabase(path);
                DataTable dt = new DataTable();

                string safeValue = findValue == null ? findValue : findValue.Replace("'", "''");
                switch (findType)
                {
                    case 0:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where bgd_no like '" + safeValue + "'", "hwck");
                        break;
                    case 1:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where hxd_no like '" + safeValue + "'", "hwck");
                        break;
                    case 2:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where inv_no like '" + safeValue + "'", "hwck");
                        break;
                }

                HwckTable.Items.Clear();
                HwckhzTable.Items.Clear();

                // BeginUpdate and EndUpdate stop the list from repainting on each added row.
                HwckTable.BeginUpdate();
                foreach (DataRow row in dt.Rows)
                {
                    String[] arrSubItem = new String[HwckTable.Columns.Count];
                    TssbData tssbInfo = new TssbData();
                    tssbInfo.ysb_ym = (string)row["sb_ym"];
                    tssbInfo.ysb_no = (string)row["sb_no"];
                    tssbInfo.bgd_no = (row["bgd_no"] as string).Trim();
                    // A number of 21 or more characters is cut to its 12 characters starting at
                    // position 9. The first nine characters are dropped and anything past the 21st
                    // is discarded.
                    if (tssbInfo.bgd_no.Length >= 21) tssbInfo.bgd_no = tssbInfo.bgd_no.Substring(9, 12);
                    tssbInfo.hxd_no = (row["hxd_no"] as string).Trim();
                    tssbInfo.dlzm_no = (row["dlzm_no"] as string).Trim();
                    tssbInfo.lj_date = Convert.ToDateTime(row["lj_date"]);
                    tssbInfo.inv_no = (row["inv_no"] as string).Trim();
                    tssbInfo.cmcode = (row["cmcode"] as string).Trim();
                    tssbInfo.cmunit = serverobj.GetCmunit((string)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    tssbInfo.qnt = Convert.ToDouble(row["qnt"]);
                    tssbInfo.amt = Convert.ToDouble(row["yb_amt"]);
                    tssbInfo.yb_hl = Convert.ToDouble(row["yb_hl"]);
                    tssbInfo.usd_hl = Convert.ToDouble(row["usd_hl"]);
                    tssbInfo.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                    // An empty hxd_no is taken from the in-cell hxd_no editor's current text.
                    if (tssbInfo.hxd_no.Trim() == "") tssbInfo.hxd_no = hxd_no.Text;
                    arrSubItem[(int)CjTableItemIndex.ysb_ym] = tssbInfo.ysb_ym;
                    arrSubItem[(int)CjTableItemIndex.ysb_no] = tssbInfo.ysb_no;
                    arrSubItem[(int)CjTableItemIndex.lj_date] = tssbInfo.lj_date.ToString("yyyy-MM-dd");
                    arrSubItem[(int)CjTableItemIndex.inv_no] = tssbInfo.inv_no;
                    arrSubItem[(int)CjTableItemIndex.cmcode] = tssbInfo.cmcode;
                    arrSubItem[(int)CjTableItemIndex.cmunit] = tssbInfo.cmunit;
                    arrSubItem[(int)CjTableItemIndex.qnt] = tssbInfo.qnt.ToString("0.0000");
                    arrSubItem[(int)CjTableItemIndex.amt] = tssbInfo.amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.yb_hl] = tssbInfo.yb_hl.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.rmb_amt] = tssbInfo.rmb_amt.ToString("0.00");
                    arrSubItem[(int)CjTableItemIndex.usd_hl] = tssbInfo.usd_hl.ToString("0.00");
                    VoucherListViewItem li = new VoucherListViewItem(arrSubItem);
                    li.TssbInfo = tssbInfo;
                    li.ImageIndex = 0;
                    HwckTable.Items.Add(li);
                }
                HwckTable.EndUpdate();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion

        #region private 
        /// <summary>
        /// Resets every header field, both grids and both total rows, and the invoice list. lj_date
        /// gets the same day-15 default that the constructor applies to jxs_date. The pending
        /// record in scObj is left unchanged.
        /// </summary>
        private void ClearText()
        {
            try
            {
                cjname.Text = "";
                yf_amt.Text = "0.00";
                bf_amt.Text = "0.00";
                bsm.SelectedIndex = -1;
                bsm.Focus();
                sb_ym.Text = "";
                ss_year.Text = "";
                hgdjc_no.Text = "";
                jhfpl.Text = "0.00000";
                gngjmsycljg.Text = "0.00";
                inv_no.Text = "";
                invList.Clear();
                note.Text = "";
                bgd_no.Visible = false;
                hxd_no.Visible = false;
                dlzm_no.Visible = false;
                cmcode.Visible = false;
                qnt.Visible = false;
                yb_amt.Visible = false;
                ywlx.Visible = false;
                sb_flag.Visible = false;
                BgdTable.Items.Clear();
                hzTable.Items.Clear();
                FindValue.Text = "";
                HwckTable.Items.Clear();
                HwckhzTable.Items.Clear();
                if (DateTime.Now.Day > 15)
                {
                    lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                }
                else
                {
                    lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }		// 把Form清空
        /// <summary>
        /// Starts a new record. The form is cleared first, then scObj is replaced, then the blank
        /// row is added. That row's TssbData must go into the new scObj, which fixes this order.
        /// </summary>
        private void Add()
        {
            ClearText();
            scObj = new HwckTssb();
            this.AddItem(BgdTable, null, -1,0);
        }	//添加新申报数据
        /// <summary>
        /// Inserts a blank row above the selected one, with a matching TssbData inserted into
        /// scObj.TssbList, then reopens the editor.
        /// </summary>
        private void InsertRow()
        {
            if (BgdTable.SelectedItems.Count > 0)
            {
                AddItem(BgdTable, null, BgdTable.SelectedItems[0].Index,0);
                ShowControl();
            }
        }
        private void DelRow()
        {
            // The last row is the blank entry row and is never deleted. After a delete, the row
            // now at the same index is selected, or the new last row if the index ran off the end.
            if (BgdTable.SelectedItems.Count > 0 && BgdTable.SelectedItems[0].Index != BgdTable.Items.Count -1)
            {
                int index = BgdTable.SelectedItems[0].Index;
                RemoveItem(BgdTable, BgdTable.SelectedItems[0].Index);
                if (BgdTable.Items.Count == 0) AddItem(BgdTable, null, 0,0);
                else if (index < BgdTable.Items.Count) BgdTable.Items[index].Selected = true;
                else BgdTable.Items[BgdTable.Items.Count - 1].Selected = true;
                ShowControl();
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted filter literal; for example, O'Neil
        /// becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string EscapeQuote(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private void ShowTimeMessage(string text)
        {
            TimeMessageForm dlg = new TimeMessageForm(text, 2);
            dlg.ShowDialog(this);
        }
        /// <summary>
        /// Copies the header fields into scObj, rebuilds its offsetting lines from the checked
        /// HwckTable rows, runs scObj.Check and saves through the server. Any exception, including
        /// a missing currency, a parse failure or a declined confirmation, reaches the caller
        /// before isEdit is cleared.
        /// </summary>
        private void Save(bool isShowTimeMessage)
        {
            if (bicode.SelectedIndex < 0)
            {
                bicode.Focus();
                throw new Exception("请输入原币币别！");
            }

            // Throws if bsm has no selected item, because SelectedItem is dereferenced.
            scObj.bsm = (string)bsm.SelectedItem.code;
            scObj.lj_date = lj_date.Value;
            scObj.sb_ym = sb_ym.Text;
            scObj.ss_year = ss_year.Text;
            scObj.jxs_date = jxs_date.Value;
            scObj.inv_no = inv_no.Text.ToUpper();
            scObj.jhfpl = Convert.ToDouble(jhfpl.Text);
            scObj.gngjmsycljg = Convert.ToDouble(gngjmsycljg.Text);
            scObj.hgdjc_no = hgdjc_no.Text;
            scObj.bicode = bicode.SelectedItem.id.ToString(); ;
            scObj.yb_hl = Convert.ToDouble(yb_hl.Text);
            scObj.usd_hl = Convert.ToDouble(usd_hl.Text);
            scObj.note = note.Text;
            //出口日期表
            scObj.TssbCjList.Clear();
            TssbData tssb;
            // Each checked row is stored as a copy, so later grid edits do not change the saved
            // list. Unchecked rows are left out.
            foreach (ListViewItem item in HwckTable.Items)
            {
                if (item.Checked)
                {
                    tssb = ((VoucherListViewItem)item).TssbInfo.Copy();
                    scObj.TssbCjList.Add(tssb);
                }
            }

            //检测数据完整性
            scObj.Check();

            DataTable dt;
            // bsm is enabled only for a new record. Only then does the record get a new id and a
            // check for an earlier entry of the same declaration. Answering No cancels the save
            // with an error, so the callers keep the form as it is.
            if (bsm.Enabled)	// 添加新报关单
            {
                scObj.hwck_ID = Guid.NewGuid().ToString("D");
                dt = serverobj.GetAllTssb_sc("hwck.bsm='" + EscapeQuote(scObj.bsm) + "'");
                if (dt.Rows.Count > 0)
                    if (MessageBox.Show(this, "该报关单已入账，所属期“" + (string)dt.Rows[0]["sb_ym"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) throw new Exception("保存已取消！");
            }
            // Reached only when the check above passes and any confirmation was answered Yes.
            serverobj.SaveTssb_sc(scObj);
            isEdit = false;
            if (isShowTimeMessage) ShowTimeMessage("数据保存成功！");
            else MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Selecting another declaration discards the current record: a new scObj is made before
        /// the header and rows are loaded into it. Clearing the selection leaves the grid as it
        /// was. isEdit is set in both cases.
        /// </summary>
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            scObj = new HwckTssb();
            cmcode.Visible = false;
            sb_flag.Visible = false;
            ywlx.Visible = false;
            if (bsm.SelectedIndex >= 0)
            {
                ShowbgdData(NewIndex);
                this.Getbgdmx(bsm.SelectedItem.code);
                FindValue.Text = "";
            }
            isEdit = true;
        }
        /// <summary>
        /// Enter with a declaration selected moves to the next control. With none selected, focus
        /// goes to the quick-entry box if that panel is shown.
        /// </summary>
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (bsm.SelectedIndex >= 0)
                {
                    SelectNextControl(sender as Control, true, true, false, false);
                }
                else
                {
                    if (quickPanel.Visible) ScanCode.Focus();
                }
            }

        }
        /// <summary>
        /// Shared TextChanged handler for the header text boxes. When a box reaches its MaxLength,
        /// focus moves on; sb_ym, for example, jumps after 6 characters. It also keeps dependent
        /// fields in step and sets isEdit for every change.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }
            if (sender == hgdjc_no)
            {
                // jhfpl is editable only while hgdjc_no has text. Clearing hgdjc_no resets jhfpl
                // to 0.00000 and locks it.
                if (hgdjc_no.Text == "")
                {
                    jhfpl.Text = "0.00000";
                    jhfpl.ReadOnly = true;
                }
                else
                {
                    jhfpl.ReadOnly = false;
                }
            }

            //出口发票
            if (inv_no.Text != "" && FindValue.Text == "") FindType.SelectedIndex = 2;
            // While the search type is invoice, the search box mirrors inv_no. The line before
            // switches to that type when an invoice exists and the search box is still empty.
            if (FindType.SelectedIndex == 2) FindValue.Text = inv_no.Text;

            //根据原币汇率修改人民币金额
            if (sender == yb_hl)
            {
                // When the currency is the one named "美元", the USD rate follows the
                // original-currency rate.
                if (bicode.Text == "美元") usd_hl.Text = yb_hl.Text;
                // Every row but the last is recalculated, which skips the blank entry row. For
                // example, 250.00 at a new rate of 650 becomes 1625.00.
                for (int i = 0; i < BgdTable.Items.Count - 1; i++)
                {
                    BgdTable.Items[i].SubItems[(int)TableItemIndex.rmb_amt].Text = (Convert.ToDouble(BgdTable.Items[i].SubItems[(int)TableItemIndex.amt].Text) * Convert.ToDouble(yb_hl.Text) / 100).ToString("0.00");
                }
                this.CountNumber();
            }
            isEdit = true;
        }
        /// <summary>
        /// Enter moves to the next control. From note, Enter also starts cell editing at column 0
        /// of the selected row, or of the first row if none is selected.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SelectNextControl(sender as Control, true, true, false, false);
                    if (sender == note)
                    {
                        if (BgdTable.SelectedItems.Count == 0) BgdTable.Items[0].Selected = true;
                        BgdTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 0;
                        ShowControl();
                    }
                    break;
                case Keys.Back:
                    // The exact-type test limits backward movement to plain TextBox controls;
                    // subclasses do not match. An empty or read-only box moves focus to the
                    // previous control on Backspace.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
            }
        }
        /// <summary>
        /// Saves and, on success, sets DialogResult to OK, which closes this modal dialog. isEdit
        /// is already false by then, so no close prompt appears. On failure the form stays open
        /// with the error shown.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save(false);
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }	// 保存
        /// <summary>
        /// Saves, starts a new record, and carries over the period, export date, year, currency and
        /// both rates from the one just saved. It then proposes the next invoice number. Called
        /// with both arguments null (from a scan), it shows a timed confirmation instead of a
        /// message box.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                string sb_ym = "";
                string ss_year = "";
                string yb_hl = "";
                string usd_hl = "";
                string bicode = "";
                DateTime lj_date = DateTime.Now;

                sb_ym = this.sb_ym.Text;
                lj_date = this.lj_date.Value;
                ss_year = this.ss_year.Text;
                bicode = this.bicode.SelectedIndex.ToString();
                yb_hl = this.yb_hl.Text;
                usd_hl = this.usd_hl.Text;

                string inv_noNo = inv_no.Text.Trim();

                if (sender == null && e == null) Save(true);
                else Save(false);
                // Add clears every field, which is why the values were captured into locals first.
                this.Add();

                // The rates are restored after the date and currency, so any rates their change
                // handlers fetch are replaced by the carried-over values.
                this.sb_ym.Text = sb_ym;
                this.lj_date.Value = lj_date;
                this.ss_year.Text = ss_year;
                this.bicode.SelectedIndex = int.Parse(bicode);
                this.yb_hl.Text = yb_hl;
                this.usd_hl.Text = usd_hl;
                this.bsm.Focus();

                try
                {
                    // The trailing digit run of the old invoice is incremented and written back
                    // over its last characters. For example, INV0099 gives 0099, then 100, and
                    // INV0 + 100 = INV0100. A run too large for an int raises an exception that is
                    // ignored, leaving inv_no empty from Add.
                    Regex reg = new Regex(@"\d+$", RegexOptions.RightToLeft);
                    Match m = reg.Match(inv_noNo);
                    if (m.Success)
                    {
                        int count = Convert.ToInt32(m.Value);
                        count++;
                        this.inv_no.Text = inv_noNo.Substring(0, inv_noNo.Length - count.ToString().Trim().Length) + count.ToString().Trim();
                    }
                }
                catch
                {
                }
                // A list of several invoices joined by semicolons is not carried over.
                if (this.inv_no.Text.IndexOf(";") > 0) this.inv_no.Text = "";
                // The restores above set isEdit, so it is cleared to mark the new record
                // unchanged.
                isEdit = false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Lets through only B, H and D, uppercased from either case, plus backspace (character 8).
        /// Every other key is cancelled by replacing it with '\0'.
        /// </summary>
        private void dzbq_flag_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == 8)
                e.KeyChar = char.ToUpper(e.KeyChar);
            else
                e.KeyChar = '\0';
        }

        #endregion

        #region button dropDown
        /// <summary>
        /// An unmatched entry of exactly 18 characters is treated as a declaration number to
        /// download.
        /// </summary>
        private void bsm_TextItemChanged(string text)
        {
            if (bsm.SelectedIndex == -1 && text.Length == 18) this.DownloadBgd(text);
        }
        private void bsm_TextChanged(object sender, EventArgs e)
        {
            if (bsm.MatchIndex == -1)
            {
                if (bsm.Text.Length >= BgdMatchLength)
                {
                    // Reloads the list only when the typed text matches no item and has at least
                    // BgdMatchLength characters. The combo's wildcard becomes the SQL %, so
                    // 12345*7 searches for numbers ending in a string that matches 12345%7.
                    this.Getbgd(bsm.Text.Replace(bsm.Wildcard, "%"));
                }
            }
        }
        private void BgdTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }
        /// <summary>
        /// MouseDown fires before Click and SelectedIndexChanged, so the column is known when
        /// ShowControl runs from those handlers.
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
        /// Writes the editor text into the selected row's TssbData and cell on every keystroke. If
        /// no row is selected, the resulting exception is shown as an error.
        /// </summary>
        private void bgd_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                tssbInfo.bgd_no = bgd_no.Text;
                ListViewItem item = BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.bgd_no].Text = tssbInfo.bgd_no;
                isEdit = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void hxd_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                tssbInfo.hxd_no = hxd_no.Text;
                ListViewItem item = BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.hxd_no].Text = tssbInfo.hxd_no;
                isEdit = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            

        }
        private void dlzm_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                tssbInfo.dlzm_no = dlzm_no.Text;
                ListViewItem item = BgdTable.SelectedItems[0];
                item.SubItems[(int)TableItemIndex.dlzm_no].Text = tssbInfo.dlzm_no;
                isEdit = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }
        /// <summary>
        /// Runs only when the chosen code differs from the row's. It fills code, name and the unit
        /// valid on the export date, and refreshes the amount cells. If the row was the last one, a
        /// new blank row is appended. The business type is then derived from the commodity.
        /// </summary>
        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                if (cmcode.SelectedIndex >= 0 && tssbInfo.cmcode != cmcode.SelectedItem.code)
                {
                    tssbInfo.cmcode = cmcode.SelectedItem.code;
                    tssbInfo.cmname = cmcode.SelectedItem.name;
                    // The unit is looked up for the date parsed from lj_date's displayed text, so
                    // a change of export date can change it.
                    tssbInfo.cmunit = serverobj.GetCmunit(tssbInfo.cmcode, Convert.ToDateTime(lj_date.Text));

                    ListViewItem item = BgdTable.SelectedItems[0];
                    item.SubItems[(int)TableItemIndex.cmcode].Text = tssbInfo.cmcode;
                    item.SubItems[(int)TableItemIndex.cmname].Text = tssbInfo.cmname;
                    item.SubItems[(int)TableItemIndex.cmunit].Text = tssbInfo.cmunit;
                    item.SubItems[(int)TableItemIndex.qnt].Text = tssbInfo.qnt.ToString("0.0000");
                    item.SubItems[(int)TableItemIndex.amt].Text = tssbInfo.amt.ToString("0.00");
                    item.SubItems[(int)TableItemIndex.rmb_amt].Text = (tssbInfo.amt * Convert.ToDouble(yb_hl.Text) / 100).ToString("0.00");
                    if (this.BgdTable.SelectedItems[0].Index == this.BgdTable.Items.Count - 1)
                    {
                        AddItem(this.BgdTable, null, -1,0);
                    }
                    // An existing business type is replaced only if the user agrees. An empty one
                    // is filled without asking.
                    if (tssbInfo.ywlxcode != "")
                    {
                        if (MessageBox.Show(this, "是否替换当前业务类型代码？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            tssbInfo.ywlxcode = serverobj.GetCmYwlxcode(tssbInfo.cmcode);
                            tssbInfo.ywlxname = serverobj.GetCmYwlxname(tssbInfo.cmcode);
                            item.SubItems[(int)TableItemIndex.ywlxcode].Text = tssbInfo.ywlxcode;
                            item.SubItems[(int)TableItemIndex.ywlxname].Text = tssbInfo.ywlxname;
                        }
                    }
                    else
                    {
                        tssbInfo.ywlxcode = serverobj.GetCmYwlxcode(tssbInfo.cmcode);
                        tssbInfo.ywlxname = serverobj.GetCmYwlxname(tssbInfo.cmcode);
                        item.SubItems[(int)TableItemIndex.ywlxcode].Text = tssbInfo.ywlxcode;
                        item.SubItems[(int)TableItemIndex.ywlxname].Text = tssbInfo.ywlxname;
                    }
                    isEdit = true;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Input that does not parse, such as an empty box while typing, is ignored, and the row
        /// keeps its last value. A valid entry is stored through Server.Round to 4 places, shown as
        /// 0.0000, and the totals are redone.
        /// </summary>
        private void qnt_TextChanged(object sender, EventArgs e)
        {
            TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
            double qntValue;
            if (!double.TryParse(qnt.Text, out qntValue))
                return;
            tssbInfo.qnt = Server.Round(Convert.ToDouble(qnt.Text), 4);
            ListViewItem item = BgdTable.SelectedItems[0];
            item.SubItems[(int)TableItemIndex.qnt].Text = Convert.ToDouble(qnt.Text).ToString("0.0000");
            this.CountNumber();
            isEdit = true;
        }
        /// <summary>
        /// Same pattern for the amount, which is stored unrounded. The RMB cell is recomputed as
        /// amount × yb_hl / 100, then the totals are redone.
        /// </summary>
        private void yb_amt_TextChanged(object sender, EventArgs e)
        {
            TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
            double amtValue;
            if (!double.TryParse(yb_amt.Text, out amtValue))
                return;
            tssbInfo.amt = Convert.ToDouble(yb_amt.Text);
            ListViewItem item = BgdTable.SelectedItems[0];
            item.SubItems[(int)TableItemIndex.amt].Text = Convert.ToDouble(yb_amt.Text).ToString("0.00");
            item.SubItems[(int)TableItemIndex.rmb_amt].Text = (Convert.ToDouble(yb_amt.Text) * Convert.ToDouble(yb_hl.Text) / 100).ToString("0.00");
            this.CountNumber();
            isEdit = true;
        }
        /// <summary>
        /// Stores the chosen business type on the selected row only when the code differs from the
        /// current one.
        /// </summary>
        private void ywlx_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                if (tssbInfo.ywlxcode != ywlx.SelectedItem.code)
                {
                    tssbInfo.ywlxcode = ywlx.SelectedItem.code;
                    tssbInfo.ywlxname = ywlx.SelectedItem.name;
                    ListViewItem item = BgdTable.SelectedItems[0];
                    item.SubItems[(int)TableItemIndex.ywlxcode].Text = tssbInfo.ywlxcode;
                    item.SubItems[(int)TableItemIndex.ywlxname].Text = tssbInfo.ywlxname;
                    isEdit = true;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Enter walks the row's editors from number to commodity, then skips name and unit to
        /// quantity and amount. After the amount it wraps to column 0 of the next row, or clears
        /// the selection on the last row. On the last row, Enter in dlzm_no also sends focus to
        /// save-and-add, or to save when that is disabled.
        /// </summary>
        private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    if (sender == dlzm_no && BgdTable.SelectedItems[0].Index == BgdTable.Items.Count - 1)
                    {
                        if (button4.Enabled) button4.Focus();
                        else button1.Focus();
                    }
                    if (ColIndex < (int)TableItemIndex.amt)
                    {
                        ColIndex++;
                        // Going from cmcode (3), ColIndex becomes cmname (4); that falls in the
                        // skipped range, so it jumps to qnt (6).
                        if (ColIndex >= (int)TableItemIndex.cmname && ColIndex < (int)TableItemIndex.qnt) ColIndex = (int)TableItemIndex.qnt;
                    }
                    else
                    {
                        ColIndex = (int)TableItemIndex.bgd_no;
                        if (BgdTable.SelectedItems == null) BgdTable.Items[0].Selected =true;
                        else if (BgdTable.SelectedItems[0].Index < BgdTable.Items.Count - 1) BgdTable.Items[BgdTable.SelectedItems[0].Index+1].Selected = true;
                        else BgdTable.SelectedItems[0].Selected = false;
                    }
                    ShowControl();
                    break;
            }
        }
        /// <summary>
        /// Keeps the total row's columns the same width as the grid's, so the totals stay under
        /// their figures.
        /// </summary>
        private void BgdTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }
        /// <summary>
        /// Stores the combo index as the row's flag and shows the combo text in the cell.
        /// </summary>
        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData tssbInfo = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                tssbInfo.sb_flag = sb_flag.SelectedIndex;
                BgdTable.SelectedItems[0].SubItems[(int)TableItemIndex.sb_flag].Text = sb_flag.Text;
                isEdit = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closing with unsaved changes asks first. Answering No cancels the close.
        /// </summary>
        private void Tssb_scForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isEdit && MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// In HlMode "0", a new sales date refetches both rates for its month. In other modes only
        /// isEdit changes.
        /// </summary>
        private void jxs_date_ValueChanged(object sender, EventArgs e)
        {
            isEdit = true;
            try
            {
                if ((string)config["HlMode"] == "0")
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), jxs_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The offsetting tab is removed from view on load. HwckTable and its controls still exist,
        /// so ShowData and Save keep using its rows.
        /// </summary>
        private void Tssb_scForm_Load(object sender, EventArgs e)
        {
            FindType.SelectedIndex = 2;
            tabControl1.TabPages.Remove(tabPage2);
        }

        /// <summary>
        /// Searching needs a selected declaration first. Otherwise the user is sent back to bsm.
        /// </summary>
        private void FindButton_Click(object sender, EventArgs e)
        {
            if (bsm.SelectedIndex >= 0)
            {
                ReadSbData(FindType.SelectedIndex, FindValue.Text);
                isEdit = true;
            }
            else
            {
                MessageBox.Show(this, "请输入报关单编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bsm.Focus();
            }


        }
        private void HwckTable_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.ShowHwckHzData();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.SelectItem(1);
        }

        private void button5_Click(object sender, EventArgs e)
        {
            this.SelectItem(2);
        }

        private void button6_Click(object sender, EventArgs e)
        {
            this.SelectItem(3);
        }

        /// <summary>
        /// A new export date resets the year and drops the commodity list, since validity is
        /// date-bound. In HlMode "1" it also refetches both rates for the date's month.
        /// </summary>
        private void lj_date_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                ss_year.Text = lj_date.Value.Year.ToString();
                cmcode.Items.Clear();
                if ((string)config["HlMode"] == "1")
                {
                    yb_hl.Text = serverobj.Gethl(bicode.SelectedItem.id.ToString(), lj_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(this, exc.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button8_Click(object sender, EventArgs e)
        {
            this.InsertRow();
        }

        private void button7_Click(object sender, EventArgs e)
        {
            this.DelRow();
        }

        private void bicode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (bicode.SelectedIndex >= 0)
                {
                    SelectNextControl(sender as Control, true, true, false, false);
                }
            }
        }

        /// <summary>
        /// A currency change refetches both rates. The month comes from jxs_date in HlMode "0" and
        /// from lj_date otherwise.
        /// </summary>
        private void bicode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                if ((string)config["HlMode"] == "0")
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
            catch (Exception e1)
            {
                MessageBox.Show(this, e1.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion

        #region wx scan code
        /// <summary>
        /// Tries the scanned number against the loaded list through bsm.Text. If no item ends up
        /// selected, the declaration is downloaded.
        /// </summary>
        private void AddBgd(string bgd_no)
        {
            bsm.Text = bgd_no;
            if (bsm.SelectedIndex == -1)
                this.DownloadBgd(bgd_no);
        }
        /// <summary>
        /// Adds a scanned invoice once, ignoring repeats and empty input, and rebuilds inv_no from
        /// the list. The result is cut to 30 characters, the field's MaxLength.
        /// </summary>
        private void AddInv(string inv_no)
        {
            if (inv_no == "") return;
            bool isSame = true;
            for (int i = 0; i < invList.Count; i++)
            {
                if (invList[i] == inv_no)
                {
                    isSame = false;
                    break;
                }
            }
            if (isSame) invList.Add(inv_no);

            // One invoice is shown whole and two are joined with ";". Three become the last 8
            // characters of each, for example 26 characters for three 18-digit numbers. Four or
            // more become the last 8 of the first two plus the last 4 of the third and of the
            // newest. An entry too short for its cut raises an exception, which MatchScanCode
            // absorbs.
            switch (invList.Count)
            {
                case 1:
                    this.inv_no.Text = invList[0];
                    break;
                case 2:
                    this.inv_no.Text = invList[0] + ";" + invList[1];
                    break;
                case 3:
                    this.inv_no.Text = invList[0].Substring(invList[0].Length - 8, 8) + ";" + invList[1].Substring(invList[1].Length - 8, 8) + ";" + invList[2].Substring(invList[2].Length - 8, 8);
                    break;
                default:
                    this.inv_no.Text = invList[0].Substring(invList[0].Length - 8, 8) + ";" + invList[1].Substring(invList[1].Length - 8, 8) + ";" + invList[2].Substring(invList[2].Length - 4, 4) + ";" + invList[invList.Count-1].Substring(invList[invList.Count - 1].Length - 4, 4);
                    break;
            }
            if (this.inv_no.Text.Length > 30) this.inv_no.Text = this.inv_no.Text.Substring(0, 30);
        }
        /// <summary>
        /// Classifies one scanned code and routes it to AddBgd or AddInv. When both the declaration
        /// and invoice fields then hold text, it triggers save-and-add. Every exception is
        /// swallowed, so a bad scan changes nothing further.
        /// </summary>
        private void MatchScanCode(string scancode)
        {
            try
            {
                // A 20-character code has its '*' characters removed before matching.
                if (scancode.Length == 20) scancode = scancode.Replace("*", "");
                //匹配报关单号或发票号码
                Regex reg = new Regex(@"\d{18}");
                if (scancode != "")
                {
                    // The pairing reply hides the QR panel and confirms the link, with nothing
                    // else done.
                    if (scancode.ToLower() == "hello")
                    {
                        ewmPanel.Visible = false;
                        ewmImage.Visible = false;
                        ShowTimeMessage("手机与电脑匹配成功！");
                        return;
                    }
                    if (scancode.Length == 18)
                    {
                        Match m = reg.Match(scancode);
                        if (m.Success)
                        {
                            // An all-digit 18-character code is split by the 4 digits at position
                            // 4. A value from 2000 to 2050 sends it to AddBgd, anything else to
                            // AddInv. For example, 123420231234567890 reads 2023 and goes to
                            // AddBgd.
                            if (int.Parse(scancode.Substring(4, 4)) >= 2000 && int.Parse(scancode.Substring(4, 4)) <= 2050)
                                AddBgd(scancode);
                            else AddInv(scancode);
                        }
                    }
                    else
                    {
                        string[] separators = { "," };
                        string[] strArray = scancode.Split(separators, StringSplitOptions.None);
                        string value = "";
                        // Other codes are split on commas. With more than four fields, fields 2
                        // and 3 are joined into the invoice number. Otherwise the whole code is
                        // used if it holds 8 consecutive digits, else the value stays empty and
                        // AddInv ignores it.
                        if (strArray.Length > 4)
                        {
                            value = strArray[2] + strArray[3];
                        }
                        else
                        {
                            reg = new Regex(@"\d{8}");
                            Match m = reg.Match(scancode);
                            if (m.Success)
                                value = scancode;
                        }
                        this.AddInv(value);
                    }
                    if (bsm.Text != "" && inv_no.Text != "")
                        button4_Click(null,null);
                
                }
            }
            catch
            { }
            
        }
        private void ScanCodeTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped during the server poll so ticks cannot overlap. It restarts
            // only if the checkbox is still checked, and a failed poll is ignored.
            ScanCodeTimer.Enabled = false;
            try
            {
                this.MatchScanCode(serverobj.WxApp_GetScanCode(ewmcode));
            }
            catch { }
            
            ScanCodeTimer.Enabled = wxScanCheck.Checked;
        }
        /// <summary>
        /// Checking starts polling and shows the QR code for pairing. Unchecking stops both.
        /// </summary>
        private void wxScanCheck_CheckedChanged(object sender, EventArgs e)
        {
            ScanCodeTimer.Enabled = wxScanCheck.Checked;
            ewmPanel.Visible = wxScanCheck.Checked;
            ewmImage.Visible = wxScanCheck.Checked;
        }
        private void ewmImage_Click(object sender, EventArgs e)
        {
            ewmPanel.Visible = false;
            ewmImage.Visible = false;
        }
        /// <summary>
        /// Enter submits the quick-entry text as one scan, then clears the box and keeps focus
        /// there for the next code.
        /// </summary>
        private void ScanCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.MatchScanCode(ScanCode.Text);
                ScanCode.Text = "";
                ScanCode.Focus();

            }
        }
        #endregion

        /// <summary>
        /// Column positions in HwckTable, in the order of its 11 headers. The count of 11 is what
        /// places amt at Count - 4 and rmb_amt at Count - 2 in ShowHwckHzData.
        /// </summary>
        public enum CjTableItemIndex
        {
            ysb_ym = 0,
            ysb_no,
            lj_date,
            inv_no,
            cmcode,
            cmunit,
            qnt,
            amt,
            yb_hl,
            rmb_amt,
            usd_hl
        }
        /// <summary>
        /// Column positions shared by BgdTable and hzTable. Both have the same 12 headers in this
        /// order, and several handlers compare ColIndex against these values by range.
        /// </summary>
        public enum TableItemIndex
        {
            bgd_no = 0,		//报关单号
            hxd_no,			//核销单号
            dlzm_no,		//代理证目号
            cmcode,			//商品代码            
            cmname,			//商品名称
            cmunit,			//计量单位            
            qnt,			//数量
            amt,			//金额
            rmb_amt,		//人民币金额
            sb_flag,		//退税标志
            ywlxcode,		//业务类型代码
            ywlxname,		//业务类型名称
            note			//备注
        }

        /// <summary>
        /// Disposes the designer components container, which holds the image list and the scan
        /// timer, before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GTHwckForm));
            this.bsm = new JalteRel.WinForm.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hgdjc_no = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ss_year = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.label13 = new System.Windows.Forms.Label();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.sb_flag = new JalteRel.WinForm.ComboBox();
            this.quickPanel = new System.Windows.Forms.Panel();
            this.ScanCode = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.dlzm_no = new System.Windows.Forms.TextBox();
            this.hxd_no = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.bgd_no = new System.Windows.Forms.TextBox();
            this.qnt = new JalteRel.WinForm.TextBox();
            this.yb_amt = new JalteRel.WinForm.TextBox();
            this.ywlx = new JalteRel.WinForm.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.FindType = new System.Windows.Forms.ComboBox();
            this.FindButton = new System.Windows.Forms.Button();
            this.FindValue = new System.Windows.Forms.TextBox();
            this.HwckhzTable = new System.Windows.Forms.ListView();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.HwckTable = new System.Windows.Forms.ListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.lj_date = new System.Windows.Forms.DateTimePicker();
            this.bicode = new JalteRel.WinForm.ComboBox();
            this.bf_amt = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.yf_amt = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cjname = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ScanCodeTimer = new System.Windows.Forms.Timer(this.components);
            this.wxScanCheck = new System.Windows.Forms.CheckBox();
            this.ewmPanel = new System.Windows.Forms.Panel();
            this.ewmImage = new System.Windows.Forms.PictureBox();
            this.jhfpl = new JalteRel.WinForm.TextBox();
            this.gngjmsycljg = new JalteRel.WinForm.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.quickPanel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.ewmPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ewmImage)).BeginInit();
            this.SuspendLayout();
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.Normal;
            this.bsm.DropDownWidth = 300;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point(200, 8);
            this.bsm.MinMatchLength = 0;
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.Middle;
            this.bsm.Size = new System.Drawing.Size(176, 20);
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 1;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.bsm_TextItemChanged);
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bsm_SelectedItemChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bsm_KeyDown);
            this.bsm.TextChanged += new System.EventHandler(this.bsm_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(500, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(101, 12);
            this.label9.TabIndex = 12;
            this.label9.Text = "进料登记册号码：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(124, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(600, 200);
            this.note.MaxLength = 50;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(152, 21);
            this.note.TabIndex = 23;
            this.note.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(560, 204);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 22;
            this.label7.Text = "备注：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(200, 72);
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(176, 21);
            this.inv_no.TabIndex = 11;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(112, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "出口发票号码：";
            // 
            // hgdjc_no
            // 
            this.hgdjc_no.Location = new System.Drawing.Point(600, 72);
            this.hgdjc_no.MaxLength = 20;
            this.hgdjc_no.Name = "hgdjc_no";
            this.hgdjc_no.Size = new System.Drawing.Size(152, 21);
            this.hgdjc_no.TabIndex = 13;
            this.hgdjc_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.hgdjc_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(124, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "计划分配率：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(524, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "记销售日期：";
            // 
            // ss_year
            // 
            this.ss_year.Location = new System.Drawing.Point(336, 40);
            this.ss_year.MaxLength = 4;
            this.ss_year.Name = "ss_year";
            this.ss_year.Size = new System.Drawing.Size(40, 21);
            this.ss_year.TabIndex = 7;
            this.ss_year.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.ss_year.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(261, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "所属期标识：";
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(200, 40);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 5;
            this.sb_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(136, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "申报年月：";
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(600, 40);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(152, 21);
            this.jxs_date.TabIndex = 9;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.jxs_date.ValueChanged += new System.EventHandler(this.jxs_date_ValueChanged);
            this.jxs_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(200, 200);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(176, 21);
            this.usd_hl.TabIndex = 21;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Float;
            this.usd_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(136, 204);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 20;
            this.label10.Text = "美元汇率：";
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(600, 168);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(152, 21);
            this.yb_hl.TabIndex = 19;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Float;
            this.yb_hl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(536, 172);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 18;
            this.label11.Text = "原币汇率：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(824, 560);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 27;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(640, 560);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 25;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(752, 560);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 26;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(136, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 16;
            this.label12.Text = "原币币别：";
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
            this.BgdTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader41,
            this.columnHeader42,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader45,
            this.columnHeader13,
            this.columnHeader26,
            this.columnHeader27});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point(8, 8);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size(856, 224);
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 0;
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
            this.columnHeader1.Width = 150;
            // 
            // columnHeader41
            // 
            this.columnHeader41.Text = "核销单号码";
            this.columnHeader41.Width = 75;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "代理证明号码";
            this.columnHeader42.Width = 85;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 80;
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
            // columnHeader45
            // 
            this.columnHeader45.Text = "人民币金额";
            this.columnHeader45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader45.Width = 90;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "退税标志";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "业务代码";
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "业务类型名称";
            this.columnHeader27.Width = 85;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(536, 12);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 2;
            this.label13.Text = "出口日期：";
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.Normal;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(320, 40);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Middle;
            this.cmcode.Size = new System.Drawing.Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 1;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(8, 232);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(880, 320);
            this.tabControl1.TabIndex = 24;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.sb_flag);
            this.tabPage1.Controls.Add(this.quickPanel);
            this.tabPage1.Controls.Add(this.hzTable);
            this.tabPage1.Controls.Add(this.dlzm_no);
            this.tabPage1.Controls.Add(this.hxd_no);
            this.tabPage1.Controls.Add(this.button7);
            this.tabPage1.Controls.Add(this.button8);
            this.tabPage1.Controls.Add(this.bgd_no);
            this.tabPage1.Controls.Add(this.qnt);
            this.tabPage1.Controls.Add(this.yb_amt);
            this.tabPage1.Controls.Add(this.ywlx);
            this.tabPage1.Controls.Add(this.cmcode);
            this.tabPage1.Controls.Add(this.BgdTable);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(872, 294);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "出口明细";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // sb_flag
            // 
            this.sb_flag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sb_flag.DropDownStyle = JalteRel.WinForm.DropDownType.Simple;
            this.sb_flag.FormattingEnabled = true;
            this.sb_flag.Location = new System.Drawing.Point(616, 80);
            this.sb_flag.MinMatchLength = 0;
            this.sb_flag.Name = "sb_flag";
            this.sb_flag.ShowTextStyle = JalteRel.WinForm.ShowTextType.Middle;
            this.sb_flag.Size = new System.Drawing.Size(48, 20);
            this.sb_flag.SpaceLength = 5;
            this.sb_flag.TabIndex = 65;
            this.sb_flag.Visible = false;
            this.sb_flag.Wildcard = "*";
            this.sb_flag.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sb_flag_SelectedItemChanged);
            this.sb_flag.Items.Add(0, "免税", "");
            this.sb_flag.Items.Add(1, "退税", "");
            this.sb_flag.Items.Add(2, "征税", "");
            // 
            // quickPanel
            // 
            this.quickPanel.Controls.Add(this.ScanCode);
            this.quickPanel.Controls.Add(this.label20);
            this.quickPanel.Location = new System.Drawing.Point(152, 264);
            this.quickPanel.Name = "quickPanel";
            this.quickPanel.Size = new System.Drawing.Size(712, 21);
            this.quickPanel.TabIndex = 64;
            this.quickPanel.Visible = false;
            // 
            // ScanCode
            // 
            this.ScanCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ScanCode.Location = new System.Drawing.Point(88, 0);
            this.ScanCode.Name = "ScanCode";
            this.ScanCode.Size = new System.Drawing.Size(624, 21);
            this.ScanCode.TabIndex = 63;
            this.ScanCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScanCode_KeyDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 4);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 55;
            this.label20.Text = "快速录入区：";
            // 
            // hzTable
            // 
            this.hzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader12,
            this.columnHeader14,
            this.columnHeader39,
            this.columnHeader46,
            this.columnHeader40,
            this.columnHeader43,
            this.columnHeader44});
            this.hzTable.FullRowSelect = true;
            this.hzTable.GridLines = true;
            this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.hzTable.HideSelection = false;
            this.hzTable.Location = new System.Drawing.Point(8, 232);
            this.hzTable.MultiSelect = false;
            this.hzTable.Name = "hzTable";
            this.hzTable.Scrollable = false;
            this.hzTable.Size = new System.Drawing.Size(856, 21);
            this.hzTable.SmallImageList = this.imageList1;
            this.hzTable.TabIndex = 41;
            this.hzTable.UseCompatibleStateImageBehavior = false;
            this.hzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "报关单号码";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "核销单号码";
            this.columnHeader4.Width = 75;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "代理证明号码";
            this.columnHeader5.Width = 85;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "商品代码";
            this.columnHeader8.Width = 80;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "商品名称";
            this.columnHeader9.Width = 140;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "单位";
            this.columnHeader12.Width = 50;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "数量";
            this.columnHeader14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader14.Width = 90;
            // 
            // columnHeader39
            // 
            this.columnHeader39.Text = "原币金额";
            this.columnHeader39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader39.Width = 90;
            // 
            // columnHeader46
            // 
            this.columnHeader46.Text = "人民币金额";
            this.columnHeader46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader46.Width = 90;
            // 
            // columnHeader40
            // 
            this.columnHeader40.Text = "退税标志";
            this.columnHeader40.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader43
            // 
            this.columnHeader43.Text = "业务代码";
            // 
            // columnHeader44
            // 
            this.columnHeader44.Text = "业务类型名称";
            this.columnHeader44.Width = 85;
            // 
            // dlzm_no
            // 
            this.dlzm_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dlzm_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dlzm_no.Location = new System.Drawing.Point(248, 40);
            this.dlzm_no.MaxLength = 20;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size(80, 14);
            this.dlzm_no.TabIndex = 40;
            this.dlzm_no.Visible = false;
            this.dlzm_no.TextChanged += new System.EventHandler(this.dlzm_no_TextChanged);
            this.dlzm_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // hxd_no
            // 
            this.hxd_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hxd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hxd_no.Location = new System.Drawing.Point(168, 40);
            this.hxd_no.MaxLength = 10;
            this.hxd_no.Name = "hxd_no";
            this.hxd_no.Size = new System.Drawing.Size(80, 14);
            this.hxd_no.TabIndex = 39;
            this.hxd_no.Visible = false;
            this.hxd_no.TextChanged += new System.EventHandler(this.hxd_no_TextChanged);
            this.hxd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(80, 264);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 38;
            this.button7.Text = "删除行";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(8, 264);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 37;
            this.button8.Text = "插入行";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // bgd_no
            // 
            this.bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.bgd_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bgd_no.Location = new System.Drawing.Point(16, 40);
            this.bgd_no.MaxLength = 21;
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.Size = new System.Drawing.Size(136, 14);
            this.bgd_no.TabIndex = 32;
            this.bgd_no.Visible = false;
            this.bgd_no.TextChanged += new System.EventHandler(this.bgd_no_TextChanged);
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // qnt
            // 
            this.qnt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.qnt.FormatString = "0.0000";
            this.qnt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qnt.Location = new System.Drawing.Point(448, 40);
            this.qnt.Name = "qnt";
            this.qnt.Size = new System.Drawing.Size(80, 14);
            this.qnt.TabIndex = 30;
            this.qnt.Text = "0";
            this.qnt.TextType = JalteRel.WinForm.TextType.Float;
            this.qnt.Visible = false;
            this.qnt.TextChanged += new System.EventHandler(this.qnt_TextChanged);
            this.qnt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // yb_amt
            // 
            this.yb_amt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.yb_amt.FormatString = "0.00";
            this.yb_amt.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_amt.Location = new System.Drawing.Point(528, 40);
            this.yb_amt.Name = "yb_amt";
            this.yb_amt.Size = new System.Drawing.Size(88, 14);
            this.yb_amt.TabIndex = 31;
            this.yb_amt.Text = "0";
            this.yb_amt.TextType = JalteRel.WinForm.TextType.Float;
            this.yb_amt.Visible = false;
            this.yb_amt.TextChanged += new System.EventHandler(this.yb_amt_TextChanged);
            this.yb_amt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // ywlx
            // 
            this.ywlx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ywlx.DropDownStyle = JalteRel.WinForm.DropDownType.Normal;
            this.ywlx.DropDownWidth = 250;
            this.ywlx.FormattingEnabled = true;
            this.ywlx.Items.AddRange(new object[] {
            new JalteRel.WinForm.ItemStruct(0, "TSQY", "特殊区域"),
            new JalteRel.WinForm.ItemStruct(0, "LMYCL", "列名原材料"),
            new JalteRel.WinForm.ItemStruct(0, "DWYZ", "对外援助"),
            new JalteRel.WinForm.ItemStruct(0, "DWCB", "对外承包"),
            new JalteRel.WinForm.ItemStruct(0, "JWTZ", "境外投资"),
            new JalteRel.WinForm.ItemStruct(0, "MSD", "免税店"),
            new JalteRel.WinForm.ItemStruct(0, "ZB", "中标机电"),
            new JalteRel.WinForm.ItemStruct(0, "JGW", "海洋结构物"),
            new JalteRel.WinForm.ItemStruct(0, "WL", "外轮货物"),
            new JalteRel.WinForm.ItemStruct(0, "HKSP", "航空食品"),
            new JalteRel.WinForm.ItemStruct(0, "XLXP", "修理修配"),
            new JalteRel.WinForm.ItemStruct(0, "SDQ", "水电气"),
            new JalteRel.WinForm.ItemStruct(0, "GCSB", "采购国产设备"),
            new JalteRel.WinForm.ItemStruct(0, "BSQ", "保税区"),
            new JalteRel.WinForm.ItemStruct(0, "BM", "边境贸易"),
            new JalteRel.WinForm.ItemStruct(0, "KJ", "跨境贸易"),
            new JalteRel.WinForm.ItemStruct(0, "STZC", "视同自产")});
            this.ywlx.Location = new System.Drawing.Point(656, 32);
            this.ywlx.MinMatchLength = 0;
            this.ywlx.Name = "ywlx";
            this.ywlx.ShowTextStyle = JalteRel.WinForm.ShowTextType.Middle;
            this.ywlx.Size = new System.Drawing.Size(96, 20);
            this.ywlx.SpaceLength = 5;
            this.ywlx.TabIndex = 4;
            this.ywlx.Visible = false;
            this.ywlx.Wildcard = "*";
            this.ywlx.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.ywlx_SelectedItemChanged);
            this.ywlx.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.FindType);
            this.tabPage2.Controls.Add(this.FindButton);
            this.tabPage2.Controls.Add(this.FindValue);
            this.tabPage2.Controls.Add(this.HwckhzTable);
            this.tabPage2.Controls.Add(this.HwckTable);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(872, 294);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "冲减出口明细";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(552, 8);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 24);
            this.button6.TabIndex = 5;
            this.button6.Text = "清除选择";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(464, 8);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 24);
            this.button5.TabIndex = 4;
            this.button5.Text = "选择反选";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(376, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 3;
            this.button3.Text = "选择所有";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // FindType
            // 
            this.FindType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FindType.FormattingEnabled = true;
            this.FindType.Items.AddRange(new object[] {
            "报关单号码",
            "核销单号码",
            "出口发票号码"});
            this.FindType.Location = new System.Drawing.Point(8, 8);
            this.FindType.Name = "FindType";
            this.FindType.Size = new System.Drawing.Size(104, 20);
            this.FindType.TabIndex = 0;
            // 
            // FindButton
            // 
            this.FindButton.Location = new System.Drawing.Point(304, 8);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(64, 24);
            this.FindButton.TabIndex = 2;
            this.FindButton.Text = "查询(&F)";
            this.FindButton.UseVisualStyleBackColor = true;
            this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // FindValue
            // 
            this.FindValue.Location = new System.Drawing.Point(120, 8);
            this.FindValue.MaxLength = 21;
            this.FindValue.Name = "FindValue";
            this.FindValue.Size = new System.Drawing.Size(176, 21);
            this.FindValue.TabIndex = 1;
            // 
            // HwckhzTable
            // 
            this.HwckhzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader28,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader19,
            this.columnHeader34,
            this.columnHeader25});
            this.HwckhzTable.FullRowSelect = true;
            this.HwckhzTable.GridLines = true;
            this.HwckhzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.HwckhzTable.HideSelection = false;
            this.HwckhzTable.Location = new System.Drawing.Point(8, 264);
            this.HwckhzTable.MultiSelect = false;
            this.HwckhzTable.Name = "HwckhzTable";
            this.HwckhzTable.Scrollable = false;
            this.HwckhzTable.Size = new System.Drawing.Size(856, 21);
            this.HwckhzTable.SmallImageList = this.imageList1;
            this.HwckhzTable.TabIndex = 7;
            this.HwckhzTable.UseCompatibleStateImageBehavior = false;
            this.HwckhzTable.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "原申报年月";
            this.columnHeader23.Width = 75;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "原序号";
            this.columnHeader24.Width = 50;
            // 
            // columnHeader28
            // 
            this.columnHeader28.Text = "出口日期";
            this.columnHeader28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader28.Width = 75;
            // 
            // columnHeader29
            // 
            this.columnHeader29.Text = "出口发票号码";
            this.columnHeader29.Width = 85;
            // 
            // columnHeader30
            // 
            this.columnHeader30.Text = "商品代码";
            this.columnHeader30.Width = 85;
            // 
            // columnHeader31
            // 
            this.columnHeader31.Text = "单位";
            this.columnHeader31.Width = 40;
            // 
            // columnHeader32
            // 
            this.columnHeader32.Text = "数量";
            this.columnHeader32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader32.Width = 90;
            // 
            // columnHeader33
            // 
            this.columnHeader33.Text = "原币金额";
            this.columnHeader33.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader33.Width = 90;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "原币汇率";
            this.columnHeader19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader19.Width = 70;
            // 
            // columnHeader34
            // 
            this.columnHeader34.Text = "人民币金额";
            this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader34.Width = 90;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "美元汇率";
            this.columnHeader25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader25.Width = 70;
            // 
            // HwckTable
            // 
            this.HwckTable.CheckBoxes = true;
            this.HwckTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader21,
            this.columnHeader20,
            this.columnHeader22,
            this.columnHeader35,
            this.columnHeader36,
            this.columnHeader37,
            this.columnHeader17,
            this.columnHeader38,
            this.columnHeader18});
            this.HwckTable.FullRowSelect = true;
            this.HwckTable.GridLines = true;
            this.HwckTable.HideSelection = false;
            this.HwckTable.Location = new System.Drawing.Point(8, 40);
            this.HwckTable.MultiSelect = false;
            this.HwckTable.Name = "HwckTable";
            this.HwckTable.Size = new System.Drawing.Size(856, 224);
            this.HwckTable.TabIndex = 6;
            this.HwckTable.UseCompatibleStateImageBehavior = false;
            this.HwckTable.View = System.Windows.Forms.View.Details;
            this.HwckTable.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.HwckTable_ItemChecked);
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "原申报年月";
            this.columnHeader15.Width = 75;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "原序号";
            this.columnHeader16.Width = 50;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "出口日期";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader21.Width = 75;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "出口发票号码";
            this.columnHeader20.Width = 85;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "商品代码";
            this.columnHeader22.Width = 85;
            // 
            // columnHeader35
            // 
            this.columnHeader35.Text = "单位";
            this.columnHeader35.Width = 40;
            // 
            // columnHeader36
            // 
            this.columnHeader36.Text = "数量";
            this.columnHeader36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader36.Width = 90;
            // 
            // columnHeader37
            // 
            this.columnHeader37.Text = "原币金额";
            this.columnHeader37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader37.Width = 90;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "原币汇率";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 70;
            // 
            // columnHeader38
            // 
            this.columnHeader38.Text = "人民币金额";
            this.columnHeader38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader38.Width = 90;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "美元汇率";
            this.columnHeader18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader18.Width = 70;
            // 
            // lj_date
            // 
            this.lj_date.CustomFormat = "yyyy-MM-dd";
            this.lj_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.lj_date.Location = new System.Drawing.Point(600, 8);
            this.lj_date.Name = "lj_date";
            this.lj_date.Size = new System.Drawing.Size(152, 21);
            this.lj_date.TabIndex = 3;
            this.lj_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.lj_date.ValueChanged += new System.EventHandler(this.lj_date_ValueChanged);
            this.lj_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // bicode
            // 
            this.bicode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bicode.DropDownStyle = JalteRel.WinForm.DropDownType.Normal;
            this.bicode.DropDownWidth = 176;
            this.bicode.FormattingEnabled = true;
            this.bicode.Location = new System.Drawing.Point(200, 168);
            this.bicode.MinMatchLength = 0;
            this.bicode.Name = "bicode";
            this.bicode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Down;
            this.bicode.Size = new System.Drawing.Size(176, 20);
            this.bicode.SpaceLength = 5;
            this.bicode.TabIndex = 17;
            this.bicode.Wildcard = "*";
            this.bicode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bicode_SelectedItemChanged);
            this.bicode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bicode_KeyDown);
            // 
            // bf_amt
            // 
            this.bf_amt.Location = new System.Drawing.Point(600, 136);
            this.bf_amt.MaxLength = 9;
            this.bf_amt.Name = "bf_amt";
            this.bf_amt.ReadOnly = true;
            this.bf_amt.Size = new System.Drawing.Size(152, 21);
            this.bf_amt.TabIndex = 41;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(548, 140);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 40;
            this.label17.Text = "保险费：";
            // 
            // yf_amt
            // 
            this.yf_amt.Location = new System.Drawing.Point(200, 136);
            this.yf_amt.MaxLength = 9;
            this.yf_amt.Name = "yf_amt";
            this.yf_amt.ReadOnly = true;
            this.yf_amt.Size = new System.Drawing.Size(176, 21);
            this.yf_amt.TabIndex = 39;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(160, 140);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 38;
            this.label16.Text = "运费：";
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point(600, 104);
            this.cjname.MaxLength = 9;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size(152, 21);
            this.cjname.TabIndex = 43;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(536, 108);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 42;
            this.label6.Text = "成交方式：";
            // 
            // ScanCodeTimer
            // 
            this.ScanCodeTimer.Interval = 3000;
            this.ScanCodeTimer.Tick += new System.EventHandler(this.ScanCodeTimer_Tick);
            // 
            // wxScanCheck
            // 
            this.wxScanCheck.AutoSize = true;
            this.wxScanCheck.Location = new System.Drawing.Point(488, 566);
            this.wxScanCheck.Name = "wxScanCheck";
            this.wxScanCheck.Size = new System.Drawing.Size(138, 16);
            this.wxScanCheck.TabIndex = 51;
            this.wxScanCheck.Text = "开启微信扫码录入(&W)";
            this.wxScanCheck.UseVisualStyleBackColor = true;
            this.wxScanCheck.Visible = false;
            this.wxScanCheck.CheckedChanged += new System.EventHandler(this.wxScanCheck_CheckedChanged);
            // 
            // ewmPanel
            // 
            this.ewmPanel.BackColor = System.Drawing.Color.White;
            this.ewmPanel.Controls.Add(this.ewmImage);
            this.ewmPanel.Location = new System.Drawing.Point(488, 424);
            this.ewmPanel.Name = "ewmPanel";
            this.ewmPanel.Size = new System.Drawing.Size(136, 136);
            this.ewmPanel.TabIndex = 63;
            this.ewmPanel.Visible = false;
            // 
            // ewmImage
            // 
            this.ewmImage.Location = new System.Drawing.Point(10, 10);
            this.ewmImage.Name = "ewmImage";
            this.ewmImage.Size = new System.Drawing.Size(117, 117);
            this.ewmImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.ewmImage.TabIndex = 60;
            this.ewmImage.TabStop = false;
            this.ewmImage.Visible = false;
            this.ewmImage.Click += new System.EventHandler(this.ewmImage_Click);
            // 
            // jhfpl
            // 
            this.jhfpl.FormatString = "0.00000";
            this.jhfpl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.jhfpl.Location = new System.Drawing.Point(200, 104);
            this.jhfpl.Name = "jhfpl";
            this.jhfpl.ReadOnly = true;
            this.jhfpl.Size = new System.Drawing.Size(176, 21);
            this.jhfpl.TabIndex = 42;
            this.jhfpl.Text = "0";
            this.jhfpl.TextType = JalteRel.WinForm.TextType.Float;
            this.jhfpl.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.jhfpl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // gngjmsycljg
            // 
            this.gngjmsycljg.FormatString = "0.00";
            this.gngjmsycljg.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.gngjmsycljg.Location = new System.Drawing.Point(552, 216);
            this.gngjmsycljg.Name = "gngjmsycljg";
            this.gngjmsycljg.ReadOnly = true;
            this.gngjmsycljg.Size = new System.Drawing.Size(136, 21);
            this.gngjmsycljg.TabIndex = 65;
            this.gngjmsycljg.Text = "0";
            this.gngjmsycljg.TextType = JalteRel.WinForm.TextType.Float;
            this.gngjmsycljg.Visible = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(404, 220);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(149, 12);
            this.label14.TabIndex = 64;
            this.label14.Text = "国内购进免税原材料价格：";
            this.label14.Visible = false;
            // 
            // GTHwckForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(897, 593);
            this.Controls.Add(this.gngjmsycljg);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.jhfpl);
            this.Controls.Add(this.hgdjc_no);
            this.Controls.Add(this.ewmPanel);
            this.Controls.Add(this.wxScanCheck);
            this.Controls.Add(this.cjname);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.bf_amt);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.yf_amt);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.bicode);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.note);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ss_year);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTHwckForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "申报数据维护";
            this.Load += new System.EventHandler(this.Tssb_scForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Tssb_scForm_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.quickPanel.ResumeLayout(false);
            this.quickPanel.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ewmPanel.ResumeLayout(false);
            this.ewmPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ewmImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        
        #endregion

    }
}
