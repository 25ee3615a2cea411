/*
 * Dialog for editing one company's customs-declaration ledger record: header fields in text boxes,
 * plus a ListView of detail rows whose last three columns can be edited in place. Each constructor
 * creates a Server for the company code and loads the salesman list. Two of them also fill the
 * form, either from a single header DataRow or from a DataSet fetched by bsm, whose first table is
 * the header and second the detail rows. Clicking a cell records its column on MouseDown, then
 * ShowControl lays the matching hidden editor over that cell. The editors' change handlers write
 * straight into the DataRow held in the item's Tag, and Save uploads those rows together with a
 * header row rebuilt from the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Belsadex.Common;

namespace Belsadex.Business
{
    /// <summary>
    /// 报关单维护对话框
    /// </summary>
    public class BgdTzEditForm:Form
    {
        private Label label8;
        private TextBox memo;
        private Label label7;
        private Button button2;
        private Button button1;
        private TextBox bsm;
        private TextBox bgwt_no;
        private Label label5;
        private Label label1;
        private TextBox inv_no;
        private Label label2;
        /// <summary>
        /// Filled by GetSalesMan with IDNumber as item code and fullname as text; ShowData and Save
        /// read and write its Text as the IDNumber.
        /// </summary>
        private JalteRel.WinForm.ComboBox salesMan;
        private JalteRel.WinForm.TextBox yb_hl;
        private Label label14;
        private JalteRel.WinForm.TextBox usd_hl;
        private Label label15;
        private DateTimePicker jxs_date;
        private Label label3;
        private ListView BgdTable;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader42;
        private ImageList imageList1;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader27;
        /// <summary>
        /// In-cell editors: sb_flag, dlzm_no and sb_ym_no stay hidden until ShowControl places one
        /// of them over the selected row's column 2, 1 or 3.
        /// </summary>
        private JalteRel.WinForm.ComboBox sb_flag;
        private TextBox dlzm_no;
        private JalteRel.WinForm.TextBox sb_ym_no;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Last mouse-down position inside BgdTable, relative to the list; BgdTable_MouseDown turns
        /// it into ColIndex before ShowControl runs on Click.
        /// </summary>
        private Point MousePoint = new Point(0, 0);
        /// <summary>
        /// Column picked by the last mouse-down; ShowControl opens an editor only for values 1 to
        /// 3, so clicking the item-number column shows none.
        /// </summary>
        private int ColIndex = 0;
        private int RowIndex = 0;
        private string cpcode = "";

        private Server serverobj;
        private DataRow oldrow;
        /// <summary>
        /// Filled only by the bsm constructor: Tables[0] row 0 is the header and Tables[1] holds
        /// the detail rows that become BgdTable items.
        /// </summary>
        private DataSet ds;

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns imageList1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 打开报关单维护对话框
        /// </summary>
        /// <param name="cpcode">公司编码</param>
        public BgdTzEditForm(string cpcode)
        {
            InitializeComponent();
            // The DataRow overload below shows only header fields, so BgdTable stays empty and
            // Save then uploads a detail table with no rows.
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            GetSalesMan();
        }

        /// <summary>
        /// 打开报关单维护对话框
        /// </summary>
        /// <param name="cpcode">公司编码</param>
        /// <param name="row">报关单明细</param>
        public BgdTzEditForm(string cpcode, DataRow row)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            GetSalesMan();
            oldrow = row;
            ShowData(row);
        }

        /// <summary>
        /// 打开报关单维护对话框
        /// </summary>
        /// <param name="cpcode">公司编码</param>
        /// <param name="bsm">报关单编号</param>
        public BgdTzEditForm(string cpcode, string bsm)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Server(cpcode);
            GetSalesMan();
            // Single quotes in bsm are doubled so the value stays inside the quoted literal of the
            // filter; a null bsm becomes an empty string.
            ds = serverobj.GetAllBgdTz(cpcode, "jk_bgd.bsm='" + (bsm ?? "").Replace("'", "''") + "'");
            // ShowData reads Tables[0].Rows[0]; if no record matches, the IndexOutOfRange error is
            // caught there and shown, leaving the form blank.
            ShowData();
        }

        /// <summary>
        /// 获取业务员
        /// </summary>
        private void GetSalesMan()
        {
            try
            {
                // An empty filter is passed, and each row must have string IDNumber and fullname;
                // a DBNull in either makes the cast throw, so the catch shows the error with the
                // list only partly filled.
                DataTable dt = serverobj.GetAllSalesMan(cpcode, "");
                salesMan.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    salesMan.Items.Add(0, (string)row["IDNumber"],
                            (string)row["fullname"]);
                }
                // The whole table is kept on the combo's Tag.
                salesMan.Tag = dt;
            }
            catch (Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 显示报关单台账信息
        /// </summary>
        /// <param name="row">报关单信息对象</param>
        private void ShowData(DataRow row)
        {
            try
            {
                ClearText();
                bsm.Text = (string)row["bsm"];
                // A null date defaults to the last day of the current month: in mid-March, March 1
                // plus one month is April 1, minus one day gives March 31.
                if (row["jxs_date"] != System.DBNull.Value)
                    jxs_date.Value = Convert.ToDateTime(row["jxs_date"]);
                else
                    jxs_date.Value = new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                // Null rates leave the text as it was, since ClearText does not reset yb_hl or
                // usd_hl; their designer default is "0".
                if (row["yb_hl"] != System.DBNull.Value)
                    yb_hl.Text = Convert.ToDouble(row["yb_hl"]).ToString();
                if (row["usd_hl"] != System.DBNull.Value)
                    usd_hl.Text = Convert.ToDouble(row["usd_hl"]).ToString();
                if (row["bgwt_no"] != System.DBNull.Value)
                    bgwt_no.Text = row["bgwt_no"] as string;
                if (row["inv_no"] != System.DBNull.Value)
                    inv_no.Text = row["inv_no"] as string;
                if (row["IDNumber"] != System.DBNull.Value)
                    salesMan.Text = row["IDNumber"] as string;
                if (row["memo"] != System.DBNull.Value)
                    memo.Text = row["memo"] as string;
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 显示报关单台账信息
        /// </summary>
        private void ShowData()
        {
            try
            {
                ClearText();
                // Throws if the first table is empty; the catch reports it.
                DataRow row = ds.Tables[0].Rows[0];
                bsm.Text = (string)row["bsm"];
                if (row["jxs_date"] != System.DBNull.Value)
                    jxs_date.Value = Convert.ToDateTime(row["jxs_date"]);
                else
                    jxs_date.Value = new DateTime(DateTime.Now.Year,
                        DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                if (row["yb_hl"] != System.DBNull.Value)
                    yb_hl.Text = Convert.ToDouble(row["yb_hl"]).ToString();
                if (row["usd_hl"] != System.DBNull.Value)
                    usd_hl.Text = Convert.ToDouble(row["usd_hl"]).ToString();
                if (row["bgwt_no"] != System.DBNull.Value)
                    bgwt_no.Text = row["bgwt_no"] as string;
                if (row["inv_no"] != System.DBNull.Value)
                    inv_no.Text = row["inv_no"] as string;
                if (row["IDNumber"] != System.DBNull.Value)
                    salesMan.Text = row["IDNumber"] as string;
                if (row["memo"] != System.DBNull.Value)
                    memo.Text = row["memo"] as string;

                string[] str;
                ListViewItem item;
                // Each detail row becomes one list item; its DataRow goes into Tag so later edits
                // and Save work on that same row.
                foreach (DataRow dr in ds.Tables[1].Rows)
                {
                    str = new string[BgdTable.Columns.Count];
                    // The item number is the 3 characters starting at index 18 of bgd_no, so a
                    // bgd_no shorter than 21 characters throws and stops filling the list at that
                    // row.
                    str[0] = Convert.ToString(dr["bgd_no"]).Substring(18, 3);
                    str[1] = (string)dr["dlzm_no"];
                    // Maps flag values -1 to 2 onto the same four labels, in the same order, as
                    // the sb_flag combo; any other value leaves the column text null.
                    switch ((int)dr["sb_flag"])
                    {
                        case -1:
                            str[2] = "其他";
                            break;
                        case 0:
                            str[2] = "免税";
                            break;
                        case 1:
                            str[2] = "退税";
                            break;
                        case 2:
                            str[2] = "征税";
                            break;
                    }
                    str[3] = (string)dr["sb_ym_no"];
                    item = new ListViewItem(str);
                    // Counts items added so far, so the 1st, 3rd, 5th rows get the shaded
                    // background.
                    if (BgdTable.Items.Count % 2 == 0)
                        item.BackColor = System.Drawing.Color.WhiteSmoke;
                    item.Tag = dr;
                    // imageList1 images are 1 by 16 pixels.
                    item.ImageIndex = 0;
                    BgdTable.Items.Add(item);
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 清空对话框中的所有数据
        /// </summary>
        private void ClearText()
        {
            try
            {
                bsm.Text = "";
                bgwt_no.Text = "";
                // Focus goes to bgwt_no every time the form is cleared or refilled.
                bgwt_no.Focus();
                inv_no.Text = "";
                salesMan.Text = "";
                memo.Text = "";
                BgdTable.Items.Clear();
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(this, e.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存数据到中心数据库
        /// </summary>
        private void Save()
        {
            // Header values come from the controls, not from oldrow or ds; the table is built
            // empty by the server object and gets exactly one row.
            DataTable dt = serverobj.CreateBgdPropertyTable();
            DataRow row = dt.NewRow();
            row["cpcode"] = cpcode;
            row["bsm"] = bsm.Text;
            row["jxs_date"] = jxs_date.Value.Date;
            row["yb_hl"] = Convert.ToDouble(yb_hl.Text);
            row["usd_hl"] = Convert.ToDouble(usd_hl.Text);
            row["bgwt_no"] = bgwt_no.Text;
            row["inv_no"] = inv_no.Text;
            row["IDNumber"] = salesMan.Text;
            row["memo"] = memo.Text;
            dt.Rows.Add(row);
            // Marks the new row Unchanged before it is handed to the server call.
            dt.AcceptChanges();
            // The header and the detail rows go in two separate calls, so an exception in the
            // second happens after the first has been sent.
            serverobj.SaveBgdProperty(dt);

            DataTable dt1 = serverobj.CreateBgdTzTable();
            DataRow row1;
            // Reads the Tag rows, which already hold any in-place edits; twelve named columns are
            // copied one for one into a fresh table from CreateBgdTzTable.
            foreach (ListViewItem item in BgdTable.Items)
            {
                row = (DataRow)item.Tag;
                row1 = dt1.NewRow();
                row1["cpcode"] = row["cpcode"];
                row1["bsm"] = row["bsm"];
                row1["bgd_no"] = row["bgd_no"];
                row1["dlzm_no"] = row["dlzm_no"];
                row1["lj_date"] = row["lj_date"];
                row1["cmcode"] = row["cmcode"];
                row1["htxy_no"] = row["htxy_no"];
                row1["bicode"] = row["bicode"];
                row1["yb_amt"] = row["yb_amt"];
                row1["usd_amt"] = row["usd_amt"];
                row1["sb_ym_no"] = row["sb_ym_no"];
                row1["sb_flag"] = row["sb_flag"];
                dt1.Rows.Add(row1);
            }
            dt1.AcceptChanges();
            serverobj.UploadBgdTz(dt1);
            MessageBox.Show(this, "报关单台账数据修改成功！",
                "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 绑定的TextBox控件的文本值变化时触发
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            // Moves focus to the next control once the text reaches MaxLength, e.g. the 14th
            // character typed into inv_no; the sender must be a TextBox or the cast yields null
            // and this throws.
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// 绑定的TextBox或Combox控件按键按下时触发
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Enter moves forward in tab order, wrapping past the last control.
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    break;
                case Keys.Back:
                    // An exact type comparison, so controls of other types such as the JalteRel
                    // boxes never step back here; only the plain TextBoxes do.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        // Backspace steps back to the previous control when the box is empty, or
                        // is read-only like bsm.
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            this.SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// 计算ListView控件中当前列的索引位置
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="point">鼠标按键时的坐标位置</param>
        /// <returns>ListView控件中当前列的索引位置</returns>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // With no items there is no row rectangle to measure, so column 0 is returned.
            if (lv.Items.Count == 0)
                return 0;
            int colwidth = 0;
            Rectangle r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            // Shifts the point by the first item's left edge so column edges line up even when the
            // list is scrolled sideways.
            point.X -= r.X;
            // Sums column widths until the point falls inside one. With widths 40, 120, 60 and
            // 150, an X of 100 is not under 40 but is under 160, so the result is 1.
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                colwidth += lv.Columns[i].Width;
                if (point.X < colwidth)
                    return i;
            }
            // A point to the right of all columns maps to the last column.
            return lv.Columns.Count - 1;
        }

        /// <summary>
        /// 根据ListView指定的列调整控件的大小
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="index">指定的列的索引</param>
        /// <param name="X">控件大小调整量（X坐标方向）,控件宽度增加X</param>
        /// <param name="Y">控件大小调整量（Y坐标方向）,控件高度增加Y</param>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] ColWidth = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                ColWidth[i] = lv.Columns[i].Width;
            // Needs a selected item; SelectedItems[0] throws when nothing is selected, so callers
            // check the count first.
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index,
                ItemBoundsPortion.Entire);
            r.Y -= 2;
            // Column 0 is narrowed by 16, matching the 16-pixel right shift that
            // GetControlLocation applies to it.
            if (index == 0)
                return new Size(ColWidth[0] + X - 16, r.Height + Y);
            else
                return new Size(ColWidth[index] + X, r.Height + Y);
        }

        /// <summary>
        /// 根据ListView指定的列调整控件的坐标位置
        /// </summary>
        /// <param name="lv">ListView控件</param>
        /// <param name="index">指定的列的索引</param>
        /// <param name="X">控件坐标调整量（X坐标方向）,控件向右移动X</param>
        /// <param name="Y">控件坐标调整量（Y坐标方向）,控件向下移动Y</param>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] ColWidth = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                ColWidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index,
                ItemBoundsPortion.Entire);
            // Raises the editor 2 pixels above the row's top edge before the caller's Y offset is
            // added.
            r.Y -= 2;
            if (index == 0)
            {
                return new Point(r.Left + X + 16, r.Y + Y);
            }
            else
            {
                // For column 2 with X = -1 the left edge is 40 + 120 + r.Left - 1, i.e. the widths
                // of the columns before it plus the row's scrolled left edge.
                for (int i = 0; i < index; i++)
                    point.X += ColWidth[i];
                point.X += r.Left + X;
                point.Y = r.Y + Y;
                return point;
            }
        }

        private void ShowControl()
        {
            // All editors are hidden first so only the one for the current column shows, and none
            // remain visible after the selection is cleared.
            sb_flag.Visible = false;
            dlzm_no.Visible = false;
            sb_ym_no.Visible = false;
            if (BgdTable.SelectedItems.Count > 0)
            {
                BgdTable.SelectedItems[0].EnsureVisible();
                RowIndex = BgdTable.SelectedItems[0].Index;
                // The row object in the item's Tag is what the editors' handlers later modify.
                DataRow row = (DataRow)BgdTable.SelectedItems[0].Tag;
                switch (ColIndex)
                {
                    case 1:
                        dlzm_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        dlzm_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        // Adding the editor to BgdTable makes its location relative to the list,
                        // which is the frame GetItemRect measures in.
                        BgdTable.Controls.Add(dlzm_no);
                        // Setting Text fires dlzm_no_TextChanged, which writes the same value back
                        // to the row.
                        dlzm_no.Text = (string)row["dlzm_no"];
                        dlzm_no.Visible = true;
                        dlzm_no.Focus();
                        break;
                    case 2:
                        sb_flag.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                        sb_flag.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                        BgdTable.Controls.Add(sb_flag);
                        // Combo index is the flag plus one: flag -1 maps to index 0 and flag 2 to
                        // index 3, matching the item order built in InitializeComponent.
                        sb_flag.SelectedIndex = (int)row["sb_flag"] + 1;
                        sb_flag.Visible = true;
                        sb_flag.Focus();
                        break;
                    case 3:
                        sb_ym_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        sb_ym_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        BgdTable.Controls.Add(sb_ym_no);
                        sb_ym_no.Text = (string)row["sb_ym_no"];
                        sb_ym_no.Visible = true;
                        sb_ym_no.Focus();
                        break;
                }
            }
        }

        #region 事件处理

        /// <summary>
        /// 保存按钮的单击事件
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                // Set only after Save returns, so a failed save leaves the dialog open.
                this.DialogResult = DialogResult.OK;
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BgdTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reopens the editor whenever the selection moves, using whatever column the last
            // mouse-down recorded.
            ShowControl();
        }

        private void BgdTable_MouseDown(object sender, MouseEventArgs e)
        {
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            // MouseDown comes before Click, so ShowControl on Click sees the column just clicked.
            ColIndex = GetColumnIndex(BgdTable, MousePoint);
        }

        private void BgdTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void sb_flag_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                (BgdTable.SelectedItems[0].Tag as DataRow)["sb_flag"] = sb_flag.SelectedIndex - 1;
                BgdTable.SelectedItems[0].SubItems[2].Text = sb_flag.Text;
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void sb_ym_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                (BgdTable.SelectedItems[0].Tag as DataRow)["sb_ym_no"] = sb_ym_no.Text;
                // Subitem 3 mirrors the row so the list shows the edit at once; with no selected
                // item this throws and the message box appears.
                BgdTable.SelectedItems[0].SubItems[3].Text = sb_ym_no.Text;
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dlzm_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                (BgdTable.SelectedItems[0].Tag as DataRow)["dlzm_no"] = dlzm_no.Text;
                BgdTable.SelectedItems[0].SubItems[1].Text = dlzm_no.Text;
            }
            catch (System.Exception ee)
            {
                MessageBox.Show(this, ee.Message, "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label8 = new System.Windows.Forms.Label();
            this.memo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.bsm = new System.Windows.Forms.TextBox();
            this.bgwt_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.salesMan = new JalteRel.WinForm.ComboBox();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader42 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader27 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.sb_flag = new JalteRel.WinForm.ComboBox();
            this.dlzm_no = new System.Windows.Forms.TextBox();
            this.sb_ym_no = new JalteRel.WinForm.TextBox();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // memo
            // 
            this.memo.Location = new System.Drawing.Point(80, 136);
            this.memo.MaxLength = 255;
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.memo.Size = new System.Drawing.Size(328, 40);
            this.memo.TabIndex = 15;
            this.memo.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.memo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(40, 140);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 14;
            this.label7.Text = "备注：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(344, 360);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 17;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(272, 360);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 16;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // bsm
            // 
            this.bsm.Location = new System.Drawing.Point(80, 8);
            this.bsm.MaxLength = 21;
            this.bsm.Name = "bsm";
            this.bsm.ReadOnly = true;
            this.bsm.Size = new System.Drawing.Size(120, 21);
            this.bsm.TabIndex = 1;
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // bgwt_no
            // 
            this.bgwt_no.Location = new System.Drawing.Point(80, 72);
            this.bgwt_no.MaxLength = 32;
            this.bgwt_no.Name = "bgwt_no";
            this.bgwt_no.Size = new System.Drawing.Size(120, 21);
            this.bgwt_no.TabIndex = 9;
            this.bgwt_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.bgwt_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 76);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "报关委托书：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(224, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "出口发票：";
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(288, 72);
            this.inv_no.MaxLength = 14;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(120, 21);
            this.inv_no.TabIndex = 11;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "业　务　员：";
            // 
            // salesMan
            // 
            this.salesMan.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.salesMan.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.salesMan.DropDownWidth = 328;
            this.salesMan.FormattingEnabled = true;
            this.salesMan.Location = new System.Drawing.Point(80, 104);
            this.salesMan.MinMatchLength = 0;
            this.salesMan.Name = "salesMan";
            this.salesMan.ShowTextStyle = JalteRel.WinForm.ShowTextType.Both;
            this.salesMan.Size = new System.Drawing.Size(328, 20);
            this.salesMan.SpaceLength = 5;
            this.salesMan.TabIndex = 13;
            this.salesMan.Wildcard = "*";
            this.salesMan.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // yb_hl
            // 
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(80, 40);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(120, 21);
            this.yb_hl.TabIndex = 5;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.yb_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 44);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 4;
            this.label14.Text = "原币汇率：";
            // 
            // usd_hl
            // 
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(288, 40);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(120, 21);
            this.usd_hl.TabIndex = 7;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            this.usd_hl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(224, 44);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 6;
            this.label15.Text = "美元汇率：";
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(288, 8);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(120, 21);
            this.jxs_date.TabIndex = 3;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            this.jxs_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(212, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "记销售日期：";
            // 
            // BgdTable
            // 
            this.BgdTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader42,
            this.columnHeader13,
            this.columnHeader27});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point(8, 184);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size(400, 168);
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 18;
            this.BgdTable.UseCompatibleStateImageBehavior = false;
            this.BgdTable.View = System.Windows.Forms.View.Details;
            this.BgdTable.SelectedIndexChanged += new System.EventHandler(this.BgdTable_SelectedIndexChanged);
            this.BgdTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BgdTable_MouseDown);
            this.BgdTable.Click += new System.EventHandler(this.BgdTable_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "项号";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader42
            // 
            this.columnHeader42.Text = "代理证明号码";
            this.columnHeader42.Width = 120;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "退税标志";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "申报情况说明";
            this.columnHeader27.Width = 150;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // sb_flag
            // 
            this.sb_flag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sb_flag.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.sb_flag.FormattingEnabled = true;
            this.sb_flag.Location = new System.Drawing.Point(184, 216);
            this.sb_flag.MinMatchLength = 0;
            this.sb_flag.Name = "sb_flag";
            this.sb_flag.ShowTextStyle = JalteRel.WinForm.ShowTextType.Both;
            this.sb_flag.Size = new System.Drawing.Size(48, 20);
            this.sb_flag.SpaceLength = 5;
            this.sb_flag.TabIndex = 66;
            this.sb_flag.Visible = false;
            this.sb_flag.Wildcard = "*";
            this.sb_flag.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.sb_flag_SelectedItemChanged);
            this.sb_flag.Items.Add(-1,"其他","");
            this.sb_flag.Items.Add(0, "免税", "");
            this.sb_flag.Items.Add(1, "退税", "");
            this.sb_flag.Items.Add(2, "征税", "");
            // 
            // dlzm_no
            // 
            this.dlzm_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dlzm_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.dlzm_no.Location = new System.Drawing.Point(40, 216);
            this.dlzm_no.MaxLength = 20;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size(80, 14);
            this.dlzm_no.TabIndex = 67;
            this.dlzm_no.Visible = false;
            this.dlzm_no.TextChanged += new System.EventHandler(this.dlzm_no_TextChanged);
            // 
            // sb_ym_no
            // 
            this.sb_ym_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sb_ym_no.FormatString = "";
            this.sb_ym_no.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sb_ym_no.Location = new System.Drawing.Point(248, 216);
            this.sb_ym_no.MaxLength = 30;
            this.sb_ym_no.Name = "sb_ym_no";
            this.sb_ym_no.Size = new System.Drawing.Size(88, 14);
            this.sb_ym_no.TabIndex = 68;
            this.sb_ym_no.TextType = JalteRel.WinForm.TextType.String;
            this.sb_ym_no.Visible = false;
            this.sb_ym_no.TextChanged += new System.EventHandler(this.sb_ym_no_TextChanged);
            // 
            // BgdTzEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(417, 393);
            this.Controls.Add(this.sb_ym_no);
            this.Controls.Add(this.dlzm_no);
            this.Controls.Add(this.sb_flag);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.salesMan);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bgwt_no);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BgdTable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdTzEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报关单台账维护";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
