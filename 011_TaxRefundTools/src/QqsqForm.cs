/*
 * Runs a modal WinForms dialog that builds one QqsqTssb record from a chosen declaration code and
 * the source rows found for it. Picking a code in bsm (or downloading one when the typed text
 * matches nothing) fills the header fields and the detail choices, then searches the t_hwcksb_info
 * table under the configured path and lists the matches as checked rows in HwckTable. Two floating
 * editors, bgd_no and dlzm_no, are placed over columns 2 and 4 of the selected row, and edits go
 * straight into that row's TssbData. Checked rows feed the totals line, the validation report and
 * Save, which writes scObj through serverobj. The isEdit flag, set by most edits and cleared after
 * loading or saving, decides whether closing asks first and whether the save buttons go on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Belsadex.Common;
using Belsadex.Business;
using JalteRel.Data;
using JalteRel.Data.OleDb;
using JalteRel.Data.CommandText;
using Belsadex.Service;


namespace TaxRefundTools
{	
	/// <summary>
	/// State is shared across handlers: scObj holds the record being built, ColIndex picks the
	/// column to edit in place, and isEdit tells the save buttons and FormClosing whether Save went
	/// through.
	/// </summary>
	public class QqsqForm : System.Windows.Forms.Form
    {
        #region  TableItemIndex 枚举
        /// <summary>
        /// Positions of the twelve HwckTable columns, in the order InitializeComponent adds them;
        /// ShowData and ReadSbData fill their string arrays by these indexes, and ShowControl and
        /// bgd_no_SelectedItemChanged use the literal 2 and 4, which match bgd_no and dlzm_no here.
        /// </summary>
        public enum TableItemIndex : int
        {
            ysb_ym =0,
            ysb_no=1,
            bgd_no=2,
            hxd_no=3,
            dlzm_no=4,
            lj_date=5,
            inv_no=6,
            cmcode=7,
            cmunit=8,
            qnt=9,
            amt=10,
            rmb_amt=11
        }
        #endregion

        #region 变量
        /// <summary>
        /// Built from cpcode in the constructor; every lookup, download save and record save goes
        /// through it.
        /// </summary>
        private Server serverobj;
        private String cpcode = "";
        /// <summary>
        /// When this is Department or ErpFinance, the source path gets a cpcode subfolder before
        /// any table is opened.
        /// </summary>
        private VersionType VersionType;
        /// <summary>
        /// Stays null until a declaration is selected (a fresh QqsqTssb) or ShowData stores the
        /// passed record; Save and button8_Click overwrite its header and detail list from the
        /// form.
        /// </summary>
        private QqsqTssb scObj;
        /// <summary>
        /// Last mouse-down position in HwckTable client coordinates, used only to work out
        /// ColIndex.
        /// </summary>
        private System.Drawing.Point MousePoint = new Point(0, 0);
        private JalteRel.WinForm.ComboBox bsm;
        private System.Windows.Forms.TextBox dzsq_flag;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox FindValue;
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView HwckTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.TextBox lj_date;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox hxd_no;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox cjname;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.Button FindButton;
        private System.Windows.Forms.ComboBox FindType;
        private JalteRel.WinForm.ComboBox bgd_no;
        private JalteRel.WinForm.TextBox dlzm_no;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private ColumnHeader columnHeader21;
        private TextBox CheckTextBox;
        private GroupBox groupBox1;
        private Button button7;
        private ColumnHeader columnHeader22;
        private ListView hzTable;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader28;
        private ColumnHeader columnHeader29;
        private ColumnHeader columnHeader30;
        private ColumnHeader columnHeader31;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader33;
        private ColumnHeader columnHeader34;
        private CheckBox NumberCheck;
        private Button button8;
        /// <summary>
        /// Column of HwckTable to edit; set by mouse down and by the Enter handlers, and
        /// ShowControl acts only on 2 and 4.
        /// </summary>
        private int ColIndex = 0;
        private int RowIndex = 0;
        /// <summary>
        /// Set by text changes, selection changes and searches; cleared after ShowData, a finished
        /// Save or a save-and-add, and read by FormClosing and the save buttons.
        /// </summary>
        private bool isEdit = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region 构造方法-1个
        /// <summary>
        /// InitializeComponent must run first because Getbgd fills the bsm combo, and serverobj
        /// must exist before Getbgd queries it.
        /// </summary>
        public QqsqForm(String cpcode, VersionType versionType)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
            serverobj = new Server(cpcode);
            Getbgd();
        }
        #endregion
        #region 构造方法-2个
        /// <summary>
        /// Preselects a declaration by building an item whose display text joins hxd_no and ht_no,
        /// the same way Getbgd builds its items.
        /// </summary>
        public QqsqForm(String cpcode, VersionType versionType,String bsm)
            : this(cpcode, versionType)
        {
            this.bsm.SelectedItem = new JalteRel.WinForm.ItemStruct(0, bsm, serverobj.GetHxd_no(bsm) + serverobj.GetHt_no(bsm));
            
        }
        #endregion
        #region 构造方法-3个
        /// <summary>
        /// Loads an existing record and locks the declaration and the save-and-add button, so the
        /// record is saved back under its own code.
        /// </summary>
        public QqsqForm(String cpcode, VersionType versionType, QqsqTssb value)
            : this(cpcode, versionType)
        {
            ShowData(value);
            this.bsm.Enabled = false;
            this.button4.Enabled = false;
        }
        #endregion
        #region 检测按键位置所在表格行或表头、列
        //检测鼠标所在位置为图像列
        private bool IsImage(ListView lv, Point point)
        {
            if (lv.Items.Count == 0)
                return false;
            else
            {
                Rectangle r;
                r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X -= r.X;
                if (point.X <= 16)
                    return true;
                else
                    return false;
            }
        }
        //返回鼠标所在列的序号
        private int GetColumnIndex(ListView lv, Point point)
        {
            // With no rows there is no row rectangle to measure, so column 0 is returned.
            if (lv.Items.Count == 0)
                return 0;
            else
            {
                int columntotalwidth = 0;
                Rectangle r;
                // The first row's left edge moves with horizontal scrolling; subtracting it turns
                // the mouse X into a position within the full row.
                r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X -= r.X;
                // Adds up column widths until the running total passes the point. With widths 75,
                // 50, 100 and an adjusted X of 140, the totals are 75, 125, 225, so column 2 is
                // returned.
                for (int i = 0; i < lv.Columns.Count; i++)
                {
                    columntotalwidth += lv.Columns[i].Width;
                    if (point.X < columntotalwidth)
                        return i;
                }
                // A point right of every column counts as the last column.
                return lv.Columns.Count - 1;
            }
        }
        #endregion
        #region 检测单元格位置所在表格行或表头、列
        /// <summary>
        /// Width is the column width plus X, and height is the selected row's height plus Y; column
        /// 0 loses 16 pixels for the leading image area. A row must be selected, because
        /// SelectedItems[0] is read. Example: column 2 (width 100) with X=3 gives width 103.
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            int[] columnwidth = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                columnwidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y -= 2;
            if (index == 0)
                return new System.Drawing.Size(columnwidth[0] + X-16, r.Height+Y);
            else
                return new System.Drawing.Size(columnwidth[index] + X, r.Height+Y);
        }

        /// <summary>
        /// X is the row's left edge plus the widths of all earlier columns plus X; Y is the row top
        /// minus 2 plus Y. Example: column 4 with widths 75, 50, 100, 75, row left 0 and X=2 gives
        /// 302; with Y=3 the top lands one pixel below the row top.
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] columnwidth = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                columnwidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y -= 2;
            if (index == 0)
            {
                return new System.Drawing.Point(r.Left + X + 16, r.Y+Y);
            }
            else
            {
                // Because r.Left goes negative when the list scrolls sideways, the editor follows
                // the row.
                for (int i = 0; i < index; i++)
                    point.X += columnwidth[i];
                point.X += r.Left + X;
                point.Y = r.Y + Y;
                return point;
            }
        }
        #endregion
        #region 从表里移除行
        private void RemoveItem(ListView lv, int index)
        {
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }
        #endregion

        #region 汇总选择方式
        /// <summary>
        /// Type 1 checks every row, 2 inverts each row and 3 unchecks every row; any other value
        /// changes nothing. Each change raises ItemChecked, which recomputes the totals line.
        /// </summary>
        private void SelectItem(int type)
        {
            foreach (ListViewItem li in HwckTable.Items)
            {
                switch (type)
                {
                    case 1:
                        li.Checked = true;
                        break;
                    case 2:
                        li.Checked = !li.Checked;
                        break;
                    case 3:
                        li.Checked = false;
                        break;
                }
            }
        }
        #endregion

        #region 显示控件
        //显示控件
        private void ShowControl()
        {
            // Both editors are hidden first, so at most one is shown and clicking a column without
            // an editor just hides them.
            this.bgd_no.Visible = false;
            this.dlzm_no.Visible = false;
            // With no selected row nothing is shown, which is how Enter on the last row ends
            // editing.
            if (HwckTable.SelectedItems.Count > 0)
            {
                HwckTable.SelectedItems[0].EnsureVisible();
                RowIndex = HwckTable.SelectedItems[0].Index;
                TssbData value = ((VoucherListViewItem)HwckTable.SelectedItems[0]).TssbInfo;
                switch (ColIndex)
                {
                    case 2:
                        bgd_no.Location = GetControlLocation(HwckTable, ColIndex, -1, 0);
                        bgd_no.Size = GetControlSize(HwckTable, ColIndex, 3, 0);
                        // Adding the editor to the list view's own controls makes the computed
                        // location relative to the list, so it sits over the cell.
                        HwckTable.Controls.Add(bgd_no);
                        bgd_no.Visible = true;
                        bgd_no.Focus();
                        // The combo shows the row's current bgd_no; an empty value clears the
                        // selection instead of matching an item.
                        if (value.bgd_no != "") bgd_no.SelectedItem = new JalteRel.WinForm.ItemStruct(0, value.bgd_no, "");
                        else bgd_no.SelectedIndex = -1;
                        break;
                    case 4:
                        dlzm_no.Location = GetControlLocation(HwckTable, ColIndex, 2, 3);
                        dlzm_no.Size = GetControlSize(HwckTable, ColIndex, -3, 0);
                        HwckTable.Controls.Add(dlzm_no);
                        // The text box is loaded from the row before it is shown, so typing
                        // continues from the stored dlzm_no.
                        dlzm_no.Text = value.dlzm_no;
                        dlzm_no.Visible = true;
                        dlzm_no.Focus();
                        break;
                }
            }
        }
        //显示汇总
        private void ShowHzData()
        {
            // Adds up amt and rmb_amt over the checked rows only. Example: checked rows with amt
            // 100.5 and 20 give "120.50".
            double S_amt = 0;
            double S_rmb_amt = 0;
            TssbData value;
            foreach (ListViewItem it in HwckTable.Items)
            {
                if (it != null && it.Checked)
                {
                    value = ((VoucherListViewItem)it).TssbInfo;
                    S_amt += value.amt;
                    S_rmb_amt += value.rmb_amt;
                }
            }
            // Only the last two cells of the summary row are filled, which line up with the two
            // amount columns because hzTable has the same twelve columns as HwckTable.
            string[] col = new string[hzTable.Columns.Count];
            col[hzTable.Columns.Count-2] = S_amt.ToString("0.00");
            col[hzTable.Columns.Count-1] = S_rmb_amt.ToString("0.00");
            ListViewItem li = new ListViewItem(col);
            li.ImageIndex=0;
            // Clearing before adding keeps the totals table at exactly one row.
            hzTable.Items.Clear();
            hzTable.Items.Add(li);
        }
        #endregion

        #region 显示数据
        /// <summary>
        /// ClearText runs first, which empties both lists and resets the header fields; the five
        /// stored fields of each TssbData fill columns 0–4, and the rest are refreshed from the
        /// source table through ReadSbData.
        /// </summary>
        private void ShowData(QqsqTssb value)
        {
            try
            {
                ClearText();
                bsm.SelectedItem = new JalteRel.WinForm.ItemStruct(0, value.bsm, serverobj.GetHxd_no(value.bsm)+serverobj.GetHt_no(value.bsm));
                sb_ym.Text = value.sb_ym;
                dzsq_flag.Text = value.dzsq_flag;
                note.Text = value.note;

                HwckTable.Items.Clear();
                string[] col;
                TssbData sbdata;
                VoucherListViewItem li;
                foreach (TssbData v in value.TssbList)
                {
                    col = new string[HwckTable.Columns.Count];
                    col[(int)TableItemIndex.ysb_ym] = v.ysb_ym;
                    col[(int)TableItemIndex.ysb_no] = v.ysb_no;
                    col[(int)TableItemIndex.bgd_no] = v.bgd_no;
                    col[(int)TableItemIndex.hxd_no] = v.hxd_no;
                    col[(int)TableItemIndex.dlzm_no] = v.dlzm_no;
                    // The refreshed values are written back into the passed TssbData objects, so
                    // the caller's record now holds the source figures.
                    sbdata = ReadSbData(v.ysb_ym, v.ysb_no);
                    v.lj_date = sbdata.lj_date;
                    v.inv_no = sbdata.inv_no;
                    v.cmcode = sbdata.cmcode;
                    v.cmunit = sbdata.cmunit;
                    v.qnt = sbdata.qnt;
                    v.amt = sbdata.amt;
                    v.rmb_amt = sbdata.rmb_amt;
                    col[(int)TableItemIndex.lj_date] = v.lj_date.ToString("yyyy-MM-dd");
                    col[(int)TableItemIndex.inv_no] = v.inv_no;
                    col[(int)TableItemIndex.cmcode] = v.cmcode;
                    col[(int)TableItemIndex.cmunit] = v.cmunit;
                    col[(int)TableItemIndex.qnt] = v.qnt.ToString("0.0000");
                    col[(int)TableItemIndex.amt] = v.amt.ToString("0.00");
                    col[(int)TableItemIndex.rmb_amt] = v.rmb_amt.ToString("0.00");
                    li = new VoucherListViewItem(col);
                    li.TssbInfo = v;
                    li.ImageIndex = 0;
                    li.Checked = true;
                    HwckTable.Items.Add(li);
                }
                // isEdit is reset last because setting sb_ym, dzsq_flag and note above fires
                // ControlTextChanged, which marks the form dirty. If any step throws, the error is
                // shown and scObj is not replaced.
                scObj = value;
                isEdit = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Getbgd
        private void Getbgd()
        {
            try
            {
                // Combo items use bsm as the code and hxd_no joined to ht_no as the display text;
                // a DBNull in any of those columns makes the cast throw, and the error is shown.
                DataTable dt = serverobj.GetAllBgd("");
                bsm.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    bsm.Items.Add(0, (String)row["bsm"], (String)row["hxd_no"]+(String)row["ht_no"]);
                }
                // The table is kept in Tag so ShowbgdData can read a row by combo index, which
                // relies on the items being added in the table's row order.
                bsm.Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowbgdData(int index)
        {
            try
            {
                // The index is the combo's NewIndex, mapped to the row at the same position in the
                // table kept by Getbgd.
                DataRow row = (bsm.Tag as DataTable).Rows[index];
                cjname.Text = (String)row["cjname"];
                hxd_no.Text = (String)row["hxd_no"];
                lj_date.Text = Convert.ToDateTime(row["lj_date"]).ToString("yyyy-MM-dd");
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Getbgdmx(String bsm)
        {
            try
            {
                // Loads the declaration's detail bgd_no values as choices for the in-place combo
                // and clears the result rows, which the following search refills.
                DataTable dt = serverobj.GetBgdMX(bsm);
                bgd_no.Items.Clear();
                HwckTable.Items.Clear();
                foreach (DataRow row in dt.Rows)
                {
                    bgd_no.Items.Add(0, (String)row["bgd_no"], "");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DownloadBgd(String text)
        {
            try
            {
                // The download mode comes from the FobJsMode column of the configuration row; the
                // downloaded table is saved through serverobj, and then the combo is reloaded and
                // given the typed text so it can match the new item.
                DataRow cr = Server.GetConfiguration();
                Belsadex.Tssb.BgdDownload bg = new Belsadex.Tssb.BgdDownload(cpcode, Belsadex.Tssb.ChinaPortService.Value);
                DataTable dt = bg.Download(text, (String)cr["FobJsMode"]);
                serverobj.SaveBgd(dt);
                Getbgd();
                bsm.Text = text;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 核查数据

        /// <summary>
        /// For each checked row it reads the source rows for that period and sequence and compares
        /// each with the declaration values from serverobj; every mismatch appends one line to
        /// CheckTextBox. Errors are rethrown to button7_Click.
        /// </summary>
        private void CheckData()
        {
            try
            {
                CheckTextBox.Text = "";
                TssbData tssb;
                DataTable dt;
                double amt ,qnt;
                String cmcode,hgdjc_no;
                int xh;
                foreach (ListViewItem lst in HwckTable.Items)
                {
                    if (lst.Checked)
                    {
                        tssb = ((VoucherListViewItem)lst).TssbInfo;
                        dt = ReadHwckData(tssb.ysb_ym, tssb.ysb_no);
                        // With NumberCheck on, the row's bgd_no, hxd_no and dlzm_no are first
                        // written into the DBF table; dt was read before this, so the checks below
                        // use the data as it was.
                        if(NumberCheck.Checked)UpdateHwckData(tssb.ysb_ym, tssb.ysb_no, tssb.bgd_no, tssb.hxd_no, tssb.dlzm_no);
                        foreach (DataRow row in dt.Rows)
                        {
                            amt = 0;
                            qnt = 0;
                            // These four values depend only on the declaration and the row's
                            // bgd_no, yet they are fetched again for every source row.
                            cmcode = serverobj.GetBgdCmcode(bsm.SelectedItem.code, tssb.bgd_no);
                            hgdjc_no = serverobj.GetBgdHgdjc_no(bsm.SelectedItem.code, tssb.bgd_no);
                            amt = serverobj.GetBgdYb_amt(bsm.SelectedItem.code, tssb.bgd_no);
                            qnt = serverobj.GetBgdQnt(bsm.SelectedItem.code, tssb.bgd_no, tssb.cmunit);
                            if (Convert.ToString(row["hgdjc_no"]).Trim() != hgdjc_no)
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：进料加工手册号码（" + (String)row["hgdjc_no"] + "）与海关（" + hgdjc_no + "）不一致\r\n";
                            }
                            // Commodity codes are compared over the shorter trimmed length.
                            // Example: source "8471300000" and declaration "84713000" give xh=8,
                            // both prefixes are "84713000", so no line is added; an empty
                            // declaration code is always reported.
                            xh = 0;
                            if (Convert.ToString(row["cmcode"]).Trim().Length < cmcode.Trim().Length)
                                xh=Convert.ToString(row["cmcode"]).Trim().Length;
                            else
                                xh=cmcode.Trim().Length;
                            if (Convert.ToString(row["cmcode"]).Substring(0, xh) != cmcode.Substring(0,xh) || cmcode=="")
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：商品码（" + (String)row["cmcode"] + "）与海关（" + cmcode + "）不一致\r\n";
                            }
                            // Quantity and amount use exact double comparison, so any difference,
                            // however small, is reported.
                            if (Convert.ToDouble(row["qnt"]) != qnt)
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：数量（" + Convert.ToDouble(row["qnt"]).ToString("0.0000") + "）与海关（" + qnt.ToString("0.0000") + "）不一致\r\n";
                            }
                            if (Convert.ToDouble(row["yb_amt"]) != amt)
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：原币金额（" + Convert.ToDouble(row["yb_amt"]).ToString("0.00") + "）与海关（" + amt.ToString("0.00") + "）不一致\r\n";
                            }
                            // ts_amt must equal rmb_amt times tsl over 100, rounded to 2 places.
                            // Example: rmb_amt 1000 and tsl 13 expect 130.00.
                            if (Convert.ToDouble(row["ts_amt"]) != Server.Round(Convert.ToDouble(row["rmb_amt"]) * Convert.ToDouble(row["tsl"]) / 100, 2))
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：销售额乘退税率与退税额不一致\r\n";
                            }
                            // ztsce must equal rmb_amt times (zssl − tsl) over 100, rounded to 2
                            // places. Example: rmb_amt 1000, zssl 17, tsl 13 expect 40.00.
                            if (Convert.ToDouble(row["ztsce"]) != Server.Round(Convert.ToDouble(row["rmb_amt"]) * (Convert.ToDouble(row["zssl"]) - Convert.ToDouble(row["tsl"])) / 100, 2))
                            {
                                CheckTextBox.Text += "[" + tssb.ysb_ym + "][" + tssb.ysb_no + "]：销售额乘征退税率差与征退税差额不一致\r\n";
                            }
                        }
                    }
                }
                MessageBox.Show(this, "数据验证完成，请查看右上角数据验证说明！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 从老报关数据中读取报关单信息
        //去除值中的单引号，防止拼接到查询语句中
        private static String SqlValue(String value)
        {
            // A null value becomes an empty string, so the query text never holds "null". Example:
            // "O'Neil" becomes "ONeil".
            if (value == null) return "";
            return value.Replace("'", "");
        }
        //读取核查数据
        private DataTable ReadHwckData(string sb_ym,string sb_no)
        {
            try
            {
                String tssbpath = "";
                Database db = null;
                // The path must be configured and must exist; a trailing backslash is added, then
                // the cpcode folder for Department and ErpFinance. Example: "C:\sb" with cpcode
                // "001" becomes "C:\sb\001\".
                tssbpath = serverobj.GetTssbPath(QylxEnum.JISUDS);
                if (tssbpath == "") throw new Exception("未配置申报系统路径！");
                if (!System.IO.Directory.Exists(tssbpath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!tssbpath.EndsWith("\\")) tssbpath += "\\";
                if (this.VersionType == VersionType.Department || this.VersionType == VersionType.ErpFinance) tssbpath += cpcode + "\\";
                db = serverobj.GetTssbDatabase(tssbpath);
                DataTable tmp = new DataTable();
                // Returns every row with that period and sequence; callers that need one row use
                // the first.
                tmp = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where sb_ym='" + SqlValue(sb_ym) + "' and sb_no='" + SqlValue(sb_no) + "'", "hwck");
                return tmp;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        private void UpdateHwckData(string sb_ym, string sb_no, String bgd_no, String hxd_no, String dlzm_no)
        {
            try
            {
                String tssbpath = "";
                Database db = null;
                tssbpath = serverobj.GetTssbPath(QylxEnum.JISUDS);
                if (tssbpath == "") throw new Exception("未配置申报系统路径！");
                if (!System.IO.Directory.Exists(tssbpath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!tssbpath.EndsWith("\\")) tssbpath += "\\";
                if (this.VersionType == VersionType.Department || this.VersionType == VersionType.ErpFinance) tssbpath += cpcode + "\\";
                // Unlike the reads, the update goes to the in_port subfolder, opened as a
                // VisualFoxPro OLE DB source, and changes every hwck_sb.DBF row with that period
                // and sequence.
                tssbpath += "in_port";
                db = new OleDbDatabase(new OleDbConnectionStringBuilder("", tssbpath, "", "", DatabaseType.VisualFoxPro).CreateConnectionString());
                db.ExecuteCommand(CommandType.Text, "update [hwck_sb.DBF] set bgd_no='" + SqlValue(bgd_no) + "',hxd_no='" + SqlValue(hxd_no) + "',dlzm_no='" + SqlValue(dlzm_no) + "' where sb_ym='" + SqlValue(sb_ym) + "' and sb_no='" + SqlValue(sb_no) + "'");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private TssbData ReadSbData(string sb_ym,string sb_no)
        {
            try
            {
                // Maps only the first matching row; when nothing matches, a new TssbData with its
                // default values is returned.
                DataTable dt = ReadHwckData(sb_ym,sb_no);
                TssbData val = new TssbData();
                if (dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    val.ysb_ym = (String)row["sb_ym"];
                    val.ysb_no = (String)row["sb_no"];
                    val.bgd_no = (row["bgd_no"] as String).Trim();
                    // A bgd_no of 21 or more characters is cut to the 12 characters starting at
                    // index 9; for a 21-character value that is positions 9 to 20.
                    if (val.bgd_no.Length >= 21)
                        val.bgd_no = val.bgd_no.Substring(9, 12);
                    val.hxd_no = (row["hxd_no"] as String).Trim();
                    val.dlzm_no = (row["dlzm_no"] as String).Trim();
                    val.lj_date =Convert.ToDateTime(row["lj_date"]);
                    val.jxs_date = Convert.ToDateTime(row["jxs_date"]);
                    val.inv_no = (row["inv_no"] as String).Trim();
                    val.cmcode = (row["cmcode"] as String).Trim();
                    // The unit is looked up through serverobj from the untrimmed commodity code
                    // and the export date.
                    val.cmunit = serverobj.GetCmunit((String)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    val.qnt = Convert.ToDouble(row["qnt"]);
                    val.amt = Convert.ToDouble(row["yb_amt"]);
                    val.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                }
                return val;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// findType follows the FindType items: 0 matches bgd_no, 1 hxd_no and 2 inv_no, each with
        /// LIKE and the same two extra conditions. Any other value leaves dt empty, so the lists
        /// are just cleared.
        /// </summary>
        private void ReadSbData(int findType, string findValue)
        {
            String tssbpath = "";
            Database db = null;
            try
            {
                tssbpath = serverobj.GetTssbPath(QylxEnum.JISUDS);
                if (tssbpath == "") throw new Exception("未配置申报系统路径！");
                if (!System.IO.Directory.Exists(tssbpath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!tssbpath.EndsWith("\\")) tssbpath += "\\";
                if (this.VersionType == VersionType.Department || this.VersionType == VersionType.ErpFinance) tssbpath += cpcode + "\\";
                db = serverobj.GetTssbDatabase(tssbpath);
                DataTable dt = new DataTable();
                switch (findType)
                {
                    case 0:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where dzbq_flag<>'' and mdts_ym='' and bgd_no like '" + SqlValue(findValue) + "'", "hwck");
                        break;
                    case 1:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where dzbq_flag<>'' and mdts_ym='' and hxd_no like '" + SqlValue(findValue) + "'", "hwck");
                        break;
                    case 2:
                        dt = db.ExecuteDataTable(CommandType.Text, "select * from [t_hwcksb_info] where dzbq_flag<>'' and mdts_ym='' and inv_no like '" + SqlValue(findValue) + "'", "hwck");
                        break;
                }
                // Both lists are cleared before filling, so the totals line disappears until a
                // check change redraws it.
                HwckTable.Items.Clear();
                hzTable.Items.Clear();
                // BeginUpdate holds repainting while the rows are added, and EndUpdate draws them
                // once at the end.
                HwckTable.BeginUpdate();
                string[] col;
                TssbData val;
                VoucherListViewItem li;
                foreach (DataRow row in dt.Rows)
                {
                    col =new string[HwckTable.Columns.Count];
                    val=new TssbData();
                    val.ysb_ym = (String)row["sb_ym"];
                    val.ysb_no = (String)row["sb_no"];
                    val.bgd_no = (row["bgd_no"] as String).Trim();
                    // Same 21-character cut as the single-row read, so rows from both paths show
                    // bgd_no the same way.
                    if (val.bgd_no.Length >= 21)
                        val.bgd_no = val.bgd_no.Substring(9, 12);
                    val.hxd_no = (row["hxd_no"] as String).Trim();
                    val.dlzm_no = (row["dlzm_no"] as String).Trim();
                    val.lj_date = Convert.ToDateTime(row["lj_date"]);
                    val.inv_no = (row["inv_no"] as String).Trim();
                    val.cmcode = (row["cmcode"] as String).Trim();
                    val.cmunit = serverobj.GetCmunit((String)row["cmcode"], Convert.ToDateTime(row["lj_date"]));
                    val.qnt = Convert.ToDouble(row["qnt"]);
                    val.amt = Convert.ToDouble(row["yb_amt"]);
                    val.rmb_amt = Convert.ToDouble(row["rmb_amt"]);
                    // A row without its own hxd_no takes the header's hxd_no, which ShowbgdData
                    // filled from the chosen declaration.
                    if (val.hxd_no.Trim() == "") val.hxd_no = hxd_no.Text;
                    col[(int)TableItemIndex.ysb_ym] = val.ysb_ym;
                    col[(int)TableItemIndex.ysb_no] = val.ysb_no;
                    col[(int)TableItemIndex.bgd_no] = val.bgd_no;
                    col[(int)TableItemIndex.hxd_no] = val.hxd_no;
                    col[(int)TableItemIndex.dlzm_no] = val.dlzm_no;
                    col[(int)TableItemIndex.lj_date] = val.lj_date.ToString("yyyy-MM-dd");
                    col[(int)TableItemIndex.inv_no] = val.inv_no;
                    col[(int)TableItemIndex.cmcode] = val.cmcode;
                    col[(int)TableItemIndex.cmunit] = val.cmunit;
                    col[(int)TableItemIndex.qnt] = val.qnt.ToString("0.0000");
                    col[(int)TableItemIndex.amt] = val.amt.ToString("0.00");
                    col[(int)TableItemIndex.rmb_amt] = val.rmb_amt.ToString("0.00");
                    li = new VoucherListViewItem(col);
                    li.TssbInfo = val;
                    li.ImageIndex = 0;
                    li.Checked = true;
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

        #region ClearText
        /// <summary>
        /// 清除窗体文本内容
        /// </summary>
        private void ClearText()
        {
            try
            {
                // Resetting dzsq_flag to "B" matches its designer default; these text changes fire
                // ControlTextChanged, so callers that need a clean state reset isEdit afterwards.
                cjname.Text = "";
                hxd_no.Text = "";
                lj_date.Text = "";
                bsm.SelectedIndex = -1;
                bsm.Focus();
                sb_ym.Text = "";
                FindValue.Text = "";
                dzsq_flag.Text = "B";
                note.Text = "";
                bgd_no.Visible = false;
                dlzm_no.Visible = false;
                HwckTable.Items.Clear();
                hzTable.Items.Clear();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region Save
        //保存收齐数据
        private void Save()
        {
            // A declaration must be chosen; the thrown message is shown by the calling button
            // handler.
            if (this.bsm.SelectedIndex < 0)
            {
                bsm.Focus();
                throw new Exception("请输入报关单编号！");
            }

            // Header fields are copied from the form into the shared scObj each time, so edits
            // made after the last selection are included.
            scObj.bsm = bsm.SelectedItem.code;
            scObj.sb_ym = sb_ym.Text;
            scObj.dzsq_flag = dzsq_flag.Text;
            scObj.note = note.Text;

            // The detail list is rebuilt from the checked rows only, and every row gets the
            // header's hxd_no whatever the row showed.
            scObj.TssbList.Clear();
            TssbData val;
            foreach (ListViewItem it in HwckTable.Items)
            {
                if (it.Checked)
                {
                    val = ((VoucherListViewItem)it).TssbInfo.Copy();
                    val.hxd_no = this.hxd_no.Text;
                    scObj.TssbList.Add(val);
                }
            }
            // Any exception from Check leaves the record unsaved and goes to the caller's catch
            // block.
            scObj.Check();
            // Only when a declaration can be chosen (a new record) does saving over an existing
            // record ask first. Answering No returns without saving and leaves isEdit set, so the
            // callers keep the form as it is.
            if (bsm.Enabled)
            {
                QqsqTssb qqsq = serverobj.GetQqsq_sc(scObj.bsm);
                if (qqsq.bsm != "")
                    if (MessageBox.Show(this, "该报关单已收齐，所属期“" + qqsq.sb_ym + "”，保存当前记录将替换原有数据，是否继续？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        isEdit = true;
                        return;
                    }
            }
            // isEdit is cleared only after the server save returns, which is the signal both save
            // buttons test.
            serverobj.SaveQqsq_sc(scObj);
            isEdit = false;
            
            MessageBox.Show(this, "申报数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        #endregion
        #region bsm_SelectedItemChanged
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            // Every selection change starts a new record, dropping unsaved detail rows of the
            // previous one, and the form is marked dirty even when the selection is cleared.
            scObj = new QqsqTssb();
            this.bgd_no.Visible = false;
            if (bsm.SelectedIndex >= 0)
            {
                // Order matters: the header must be filled before the search, because ReadSbData
                // copies hxd_no.Text into rows lacking their own hxd_no, and Getbgdmx clears the
                // rows the search then refills.
                ShowbgdData(NewIndex);
                Getbgdmx(bsm.SelectedItem.code);
                FindValue.Text = "";
                CheckTextBox.Text = "";
                // The search pattern takes the 9 characters starting at index 9 of the code,
                // wrapped in % so bgd_no may contain them anywhere; the code must be at least 18
                // characters long, or Substring throws.
                ReadSbData(0, "%" + bsm.SelectedItem.code.Substring(9, 9) + "%");
                // iskjmy is set only from whether the chosen declaration has an hxd_no.
                if (hxd_no.Text == "") scObj.iskjmy = true;
                else scObj.iskjmy = false;
            }
            isEdit = true;
        }
        #endregion
        #region 报关单号下拉框处理
        //报关单号下拉框回车
        private void bsm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter moves on only when the typed text matched an item, so an unmatched entry keeps
            // focus.
            if (e.KeyCode == Keys.Enter && bsm.SelectedIndex >= 0)
            {
                this.SelectNextControl((System.Windows.Forms.Control)sender, true, true, false, false);
            }
        }
        #endregion
        #region 控件官方文本已改变，及文本已改变单独处理
        private void ControlTextChanged(object sender, System.EventArgs e)
        {
            // Filling a box to MaxLength moves focus on; for example the sixth character in sb_ym
            // (MaxLength 6) jumps to the next control.
            if (((TextBoxBase)sender).Text.Length == ((TextBoxBase)sender).MaxLength)
            {
                this.SelectNextControl((System.Windows.Forms.Control)sender, true, true, false, false);
            }
            isEdit = true;
        }

        #endregion
        #region 控件官方键盘事件，及键盘事件单独处理
        private void ControlKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter moves focus, and in FindValue it also searches when the text is not empty,
                // selects the first row if none is selected and opens the bgd_no editor on it.
                case Keys.Enter:
                    this.SelectNextControl((System.Windows.Forms.Control)sender, true, true, false, false);
                    if (sender == FindValue)
                    {
                        if (FindValue.Text != "")ReadSbData(FindType.SelectedIndex, FindValue.Text);
                        if (HwckTable.Items.Count > 0)
                        {
                            if (HwckTable.SelectedItems.Count == 0) HwckTable.Items[0].Selected = true;
                            HwckTable.SelectedItems[0].EnsureVisible();
                            ColIndex=2;
                            ShowControl(); 
                        }
                    }
                    break;
                case Keys.Back:
                    // Only exact TextBox instances are handled here; backspace in an empty or
                    // read-only box moves focus back.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if (((TextBox)sender).Text.Length == 0 || ((TextBox)sender).ReadOnly)
                            this.SelectNextControl((System.Windows.Forms.Control)sender, false, true, false, false);
                    }
                    break;
            }
        }
        #endregion
        #region button1_Click
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                // If Save returned early because the overwrite was declined, isEdit is still set
                // and the dialog stays open; otherwise setting DialogResult closes the modal form.
                Save();
                if (isEdit) return;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion
        #region button4_Click
        private void button4_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The period is saved before Save and ClearText and put back afterwards, so the
                // next record keeps it.
                String sb_ym = "";
                sb_ym = this.sb_ym.Text;
                Save();
                if (isEdit) return;
                ClearText();
                this.sb_ym.Text = sb_ym;
                bsm.Focus();
                // isEdit is reset because ClearText and restoring sb_ym both fire
                // ControlTextChanged.
                isEdit = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region dzbq_flag_KeyPress
        private void dzbq_flag_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only b, h and d in either case plus backspace (char 8) get through, letters
            // upper-cased; every other key becomes '\0', so no character is inserted.
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == 8)
                e.KeyChar = Char.ToUpper(e.KeyChar);
            else
                e.KeyChar = '\0';
        }
        #endregion
        #region bsm_TextItemChanged
        private void bsm_TextItemChanged(string text)
        {
            // Downloads only when the typed text matched no loaded item.
            if (bsm.SelectedIndex == -1)
                DownloadBgd(text);
        }
        #endregion
        #region BgdTable_MouseDown
        private void BgdTable_Click(object sender, System.EventArgs e)
        {
            ShowControl();
        }

        private void BgdTable_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the column is taken from the click position; the row comes from the list's
            // selection when ShowControl runs from Click or SelectedIndexChanged.
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;
            ColIndex = GetColumnIndex(HwckTable, MousePoint);
        }
        #endregion
        #region BgdTable_SelectedIndexChanged
        private void BgdTable_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowControl();
        }
        #endregion
        #region BgdTableControl
        private void BgdTableControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                case Keys.Enter:
                    // Enter in the combo without a chosen item does nothing, so the user cannot
                    // move past an unmatched bgd_no.
                    if (sender == bgd_no && bgd_no.SelectedIndex == -1) return;
                    // Enter moves from the bgd_no column to dlzm_no on the same row, and from
                    // dlzm_no to bgd_no on the next row; on the last row the selection is dropped,
                    // so ShowControl hides both editors.
                    if (ColIndex < 4)
                    {
                        ColIndex = 4;
                    }
                    else
                    {
                        ColIndex = 2;
                        if (HwckTable.SelectedItems == null) HwckTable.Items[0].Selected = true;
                        else
                        {
                            if (HwckTable.SelectedItems[0].Index < HwckTable.Items.Count - 1)
                                HwckTable.Items[HwckTable.SelectedItems[0].Index + 1].Selected = true;
                            else
                                HwckTable.SelectedItems[0].Selected = false;
                        }
                    }
                    ShowControl();
                    break;
            }        
        }
        #endregion
        #region BgdTable_ColumnWidthChanging
        private void BgdTable_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Keeps each totals column as wide as the matching result column so the sums stay
            // under their headers; this relies on both lists having the same column count.
            hzTable.Columns[e.ColumnIndex].Width = e.NewWidth;
        }
        #endregion
        private void QqsqForm_Load(object sender, EventArgs e)
        {
            // Searching defaults to the third FindType entry, which ReadSbData maps to inv_no.
            FindType.SelectedIndex = 2;
        }
        #region FindButton_Click
        private void FindButton_Click(object sender, EventArgs e)
        {
            // A search needs a chosen declaration; it replaces the rows and marks the form dirty.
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
        #endregion
        #region bgd_no_SelectedItemChanged
        private void bgd_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                // A row must be selected, or the exception is shown. A new choice is written into
                // both the row's TssbData and its bgd_no cell; the form is marked dirty even when
                // the value is unchanged.
                TssbData value = ((VoucherListViewItem)HwckTable.SelectedItems[0]).TssbInfo;
                if (bgd_no.SelectedIndex >= 0 && value.bgd_no != bgd_no.SelectedItem.code)
                {
                    value.bgd_no = bgd_no.SelectedItem.code;
                    ListViewItem li = HwckTable.SelectedItems[0];
                    li.SubItems[2].Text = value.bgd_no;
                }
                isEdit = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region dlzm_no_TextChanged
        private void dlzm_no_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Each keystroke writes straight into the selected row's TssbData and its dlzm_no
                // cell.
                TssbData value = ((VoucherListViewItem)HwckTable.SelectedItems[0]).TssbInfo;
                value.dlzm_no = dlzm_no.Text;
                HwckTable.SelectedItems[0].SubItems[(int)TableItemIndex.dlzm_no].Text = dlzm_no.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion
        #region 汇总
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
        #endregion
        #region 数据验证
        private void button7_Click(object sender, EventArgs e)
        {
            try
            {
                CheckData();
            }
            catch (Exception er)
            {
                MessageBox.Show(this, er.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        private void QqsqForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Answering No cancels the close; after a completed save isEdit is false, so a dialog
            // closed by button1_Click closes without asking.
            if (isEdit)
            {
                if (MessageBox.Show(this, "申报数据修改未保存，是否关闭？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
        private void HwckTable_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Every check or uncheck recomputes the totals from all rows.
            ShowHzData();
        }
        private void button8_Click(object sender, EventArgs e)
        {
            // Builds scObj from the form in the same way as Save, but without Check or any server
            // save, and passes it to HwckForm as a modal child.
            if (this.bsm.SelectedIndex < 0) { bsm.Focus(); MessageBox.Show(this, "请输入报关单编号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            scObj.bsm = bsm.SelectedItem.code;
            scObj.sb_ym = sb_ym.Text;
            scObj.dzsq_flag = dzsq_flag.Text;
            scObj.note = note.Text;

            scObj.TssbList.Clear();
            TssbData val;
            foreach (ListViewItem it in HwckTable.Items)
            {
                if (it.Checked)
                {
                    val = ((VoucherListViewItem)it).TssbInfo.Copy();
                    val.hxd_no = this.hxd_no.Text;
                    scObj.TssbList.Add(val);
                }
            }
            HwckForm value = new HwckForm(cpcode, this.VersionType, scObj);
            value.ShowDialog(this);
        }

        #region 清理资源
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Besides creating controls and wiring events, this gives HwckTable and hzTable the same
        /// twelve columns and widths, which ShowHzData and the width sync rely on; bgd_no and
        /// dlzm_no start hidden and are moved into HwckTable by ShowControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QqsqForm));
            this.bsm = new JalteRel.WinForm.ComboBox();
            this.dzsq_flag = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.FindValue = new System.Windows.Forms.TextBox();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.HwckTable = new System.Windows.Forms.ListView();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.lj_date = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.hxd_no = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cjname = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.FindButton = new System.Windows.Forms.Button();
            this.FindType = new System.Windows.Forms.ComboBox();
            this.bgd_no = new JalteRel.WinForm.ComboBox();
            this.dlzm_no = new JalteRel.WinForm.TextBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.CheckTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button7 = new System.Windows.Forms.Button();
            this.hzTable = new System.Windows.Forms.ListView();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.NumberCheck = new System.Windows.Forms.CheckBox();
            this.button8 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bsm
            // 
            this.bsm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.bsm.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.bsm.DropDownWidth = 300;
            this.bsm.FormattingEnabled = true;
            this.bsm.Location = new System.Drawing.Point(112, 8);
            this.bsm.Name = "bsm";
            this.bsm.ShowTextStyle = JalteRel.WinForm.ShowTextType.CodeName;
            this.bsm.Size = new System.Drawing.Size(176, 20);
            this.bsm.SpaceLength = 5;
            this.bsm.TabIndex = 1;
            this.bsm.Wildcard = "*";
            this.bsm.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.bsm_TextItemChanged);
            this.bsm.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bsm_SelectedItemChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.bsm_KeyDown);
            // 
            // dzsq_flag
            // 
            this.dzsq_flag.Location = new System.Drawing.Point(256, 72);
            this.dzsq_flag.MaxLength = 2;
            this.dzsq_flag.Name = "dzsq_flag";
            this.dzsq_flag.Size = new System.Drawing.Size(32, 21);
            this.dzsq_flag.TabIndex = 5;
            this.dzsq_flag.Text = "B";
            this.dzsq_flag.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.dzsq_flag.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            this.dzsq_flag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dzbq_flag_KeyPress);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(168, 76);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "单证收齐标志：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(36, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(432, 72);
            this.note.MaxLength = 10;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(152, 21);
            this.note.TabIndex = 7;
            this.note.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.note.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(392, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "备注：";
            // 
            // FindValue
            // 
            this.FindValue.Location = new System.Drawing.Point(112, 104);
            this.FindValue.MaxLength = 21;
            this.FindValue.Name = "FindValue";
            this.FindValue.Size = new System.Drawing.Size(176, 21);
            this.FindValue.TabIndex = 9;
            this.FindValue.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.FindValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(112, 72);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 3;
            this.sb_ym.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.sb_ym.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(48, 76);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "申报年月：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(912, 488);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 14;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(728, 488);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 12;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(840, 488);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 13;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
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
            // HwckTable
            // 
            this.HwckTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HwckTable.CheckBoxes = true;
            this.HwckTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader1,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader21,
            this.columnHeader10,
            this.columnHeader6,
            this.columnHeader11,
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader22});
            this.HwckTable.FullRowSelect = true;
            this.HwckTable.GridLines = true;
            this.HwckTable.HideSelection = false;
            this.HwckTable.Location = new System.Drawing.Point(8, 136);
            this.HwckTable.MultiSelect = false;
            this.HwckTable.Name = "HwckTable";
            this.HwckTable.Size = new System.Drawing.Size(968, 320);
            this.HwckTable.TabIndex = 11;
            this.HwckTable.UseCompatibleStateImageBehavior = false;
            this.HwckTable.View = System.Windows.Forms.View.Details;
            this.HwckTable.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.HwckTable_ItemChecked);
            this.HwckTable.SelectedIndexChanged += new System.EventHandler(this.BgdTable_SelectedIndexChanged);
            this.HwckTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BgdTable_MouseDown);
            this.HwckTable.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.BgdTable_ColumnWidthChanging);
            this.HwckTable.Click += new System.EventHandler(this.BgdTable_Click);
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "原申报年月";
            this.columnHeader13.Width = 75;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "原序号";
            this.columnHeader14.Width = 50;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "核销单号码";
            this.columnHeader17.Width = 75;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "代理证明号码";
            this.columnHeader18.Width = 85;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "出口日期";
            this.columnHeader21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader21.Width = 75;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "出口发票号码";
            this.columnHeader10.Width = 85;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "商品代码";
            this.columnHeader6.Width = 85;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "单位";
            this.columnHeader11.Width = 40;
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
            // columnHeader22
            // 
            this.columnHeader22.Text = "人民币金额";
            this.columnHeader22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader22.Width = 90;
            // 
            // lj_date
            // 
            this.lj_date.Location = new System.Drawing.Point(432, 40);
            this.lj_date.MaxLength = 6;
            this.lj_date.Name = "lj_date";
            this.lj_date.ReadOnly = true;
            this.lj_date.Size = new System.Drawing.Size(152, 21);
            this.lj_date.TabIndex = 20;
            this.lj_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(368, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 19;
            this.label13.Text = "出口日期：";
            // 
            // hxd_no
            // 
            this.hxd_no.Location = new System.Drawing.Point(112, 40);
            this.hxd_no.MaxLength = 9;
            this.hxd_no.Name = "hxd_no";
            this.hxd_no.ReadOnly = true;
            this.hxd_no.Size = new System.Drawing.Size(176, 21);
            this.hxd_no.TabIndex = 18;
            this.hxd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(48, 44);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 17;
            this.label14.Text = "核销单号：";
            // 
            // cjname
            // 
            this.cjname.Location = new System.Drawing.Point(432, 8);
            this.cjname.MaxLength = 6;
            this.cjname.Name = "cjname";
            this.cjname.ReadOnly = true;
            this.cjname.Size = new System.Drawing.Size(152, 21);
            this.cjname.TabIndex = 16;
            this.cjname.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(368, 12);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 15;
            this.label15.Text = "成交方式：";
            // 
            // FindButton
            // 
            this.FindButton.Location = new System.Drawing.Point(296, 104);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(64, 24);
            this.FindButton.TabIndex = 35;
            this.FindButton.Text = "查询(&F)";
            this.FindButton.UseVisualStyleBackColor = true;
            this.FindButton.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // FindType
            // 
            this.FindType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FindType.FormattingEnabled = true;
            this.FindType.Items.AddRange(new object[] {
            "报关单号码",
            "核销单号码",
            "出口发票号码"});
            this.FindType.Location = new System.Drawing.Point(8, 104);
            this.FindType.Name = "FindType";
            this.FindType.Size = new System.Drawing.Size(104, 20);
            this.FindType.TabIndex = 8;
            this.FindType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // bgd_no
            // 
            this.bgd_no.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.bgd_no.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.bgd_no.FormattingEnabled = true;
            this.bgd_no.Location = new System.Drawing.Point(160, 152);
            this.bgd_no.Name = "bgd_no";
            this.bgd_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.CodeName;
            this.bgd_no.Size = new System.Drawing.Size(96, 20);
            this.bgd_no.SpaceLength = 5;
            this.bgd_no.TabIndex = 36;
            this.bgd_no.Visible = false;
            this.bgd_no.Wildcard = "*";
            this.bgd_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.bgd_no_SelectedItemChanged);
            this.bgd_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // dlzm_no
            // 
            this.dlzm_no.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dlzm_no.FormatString = "";
            this.dlzm_no.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dlzm_no.Location = new System.Drawing.Point(360, 160);
            this.dlzm_no.MaxLength = 12;
            this.dlzm_no.Name = "dlzm_no";
            this.dlzm_no.Size = new System.Drawing.Size(88, 14);
            this.dlzm_no.TabIndex = 37;
            this.dlzm_no.TextType = JalteRel.WinForm.TextType.String;
            this.dlzm_no.Visible = false;
            this.dlzm_no.TextChanged += new System.EventHandler(this.dlzm_no_TextChanged);
            this.dlzm_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(8, 488);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(80, 24);
            this.button3.TabIndex = 38;
            this.button3.Text = "选择所有";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(96, 488);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 24);
            this.button5.TabIndex = 39;
            this.button5.Text = "选择反选";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(184, 488);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 24);
            this.button6.TabIndex = 40;
            this.button6.Text = "清除选择";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // CheckTextBox
            // 
            this.CheckTextBox.Location = new System.Drawing.Point(8, 16);
            this.CheckTextBox.Multiline = true;
            this.CheckTextBox.Name = "CheckTextBox";
            this.CheckTextBox.ReadOnly = true;
            this.CheckTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CheckTextBox.Size = new System.Drawing.Size(368, 104);
            this.CheckTextBox.TabIndex = 41;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CheckTextBox);
            this.groupBox1.Location = new System.Drawing.Point(592, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 128);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "数据验证";
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(272, 488);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(88, 24);
            this.button7.TabIndex = 43;
            this.button7.Text = "数据验证(&D)";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // hzTable
            // 
            this.hzTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hzTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader26,
            this.columnHeader27,
            this.columnHeader28,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31,
            this.columnHeader32,
            this.columnHeader33,
            this.columnHeader34});
            this.hzTable.FullRowSelect = true;
            this.hzTable.GridLines = true;
            this.hzTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.hzTable.HideSelection = false;
            this.hzTable.Location = new System.Drawing.Point(8, 456);
            this.hzTable.MultiSelect = false;
            this.hzTable.Name = "hzTable";
            this.hzTable.Scrollable = false;
            this.hzTable.Size = new System.Drawing.Size(968, 21);
            this.hzTable.SmallImageList = this.imageList1;
            this.hzTable.TabIndex = 44;
            this.hzTable.UseCompatibleStateImageBehavior = false;
            this.hzTable.View = System.Windows.Forms.View.Details;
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
            // columnHeader25
            // 
            this.columnHeader25.Text = "报关单号码";
            this.columnHeader25.Width = 100;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "核销单号码";
            this.columnHeader26.Width = 75;
            // 
            // columnHeader27
            // 
            this.columnHeader27.Text = "代理证明号码";
            this.columnHeader27.Width = 85;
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
            // columnHeader34
            // 
            this.columnHeader34.Text = "人民币金额";
            this.columnHeader34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader34.Width = 90;
            // 
            // NumberCheck
            // 
            this.NumberCheck.AutoSize = true;
            this.NumberCheck.Location = new System.Drawing.Point(368, 493);
            this.NumberCheck.Name = "NumberCheck";
            this.NumberCheck.Size = new System.Drawing.Size(288, 16);
            this.NumberCheck.TabIndex = 45;
            this.NumberCheck.Text = "数据验证同时替换报关单、核销单、代理证明号码";
            this.NumberCheck.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.ForeColor = System.Drawing.Color.Red;
            this.button8.Location = new System.Drawing.Point(368, 104);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(216, 24);
            this.button8.TabIndex = 46;
            this.button8.Text = "冲减收齐";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // QqsqForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(985, 521);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.NumberCheck);
            this.Controls.Add(this.hzTable);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.dlzm_no);
            this.Controls.Add(this.bgd_no);
            this.Controls.Add(this.note);
            this.Controls.Add(this.FindType);
            this.Controls.Add(this.FindButton);
            this.Controls.Add(this.lj_date);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.hxd_no);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cjname);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.HwckTable);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.dzsq_flag);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.FindValue);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QqsqForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "收齐前期数据维护";
            this.Load += new System.EventHandler(this.QqsqForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QqsqForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
