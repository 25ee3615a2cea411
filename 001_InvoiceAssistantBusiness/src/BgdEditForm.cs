/*
 * Lets a user edit one customs declaration, identified by the bsm value passed to the constructor.
 * The form loads its header and detail rows through a Server object into a ListView, and fills two
 * lookup combo boxes. Clicking a cell, or pressing Enter, lays the matching combo box over that
 * cell to edit the goods code or one of three units. ColIndex is the state shared by the mouse
 * handlers, the key handlers, ShowControl and the combo change handlers. Save rebuilds every row
 * into a DataTable, turning unit names back into codes, and hands it to the Server.
 */
using System; 
using System.Collections.Generic; 
using System.Windows.Forms;
using System.Drawing;
using System.Data; 
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using JalteRel.WinForm;
using TextBox = System.Windows.Forms.TextBox;
using Belsadex.Common;


namespace InvoiceAssistant.Business
{
    public class BgdEditForm : Form
    {
        /// <summary>
        /// Company code the Server is built with; Save writes it into every row.
        /// </summary>
        private string cpcode = "";
        private Server serverobj;
        /// <summary>
        /// Last mouse-down position relative to BgdTable, used only to work out the clicked column.
        /// </summary>
        private Point MousePoint = new Point(0, 0);  //鼠标点位置
        /// <summary>
        /// Column being edited (0–5). Mouse-down, the Enter handlers and ShowControl all set or
        /// read it, and cmunit_SelectedItemChanged writes into whichever column it names.
        /// </summary>
        private int ColIndex = 0;
        private int RowIndex = 0;

        /// <summary>
        /// InitializeComponent must run first, because bsm and the other controls are created
        /// there. serverobj must exist before ShowbgdData runs its queries. The unit list is loaded
        /// later, in the Load handler.
        /// </summary>
        public BgdEditForm(string cpcode, string bsm)
        {
            InitializeComponent();

            this.cpcode = cpcode;
            this.bsm.Text = bsm;

            serverobj = new Server(cpcode);

            ShowbgdData();
        }

        ///<summary>
        /// 是否点在图片上
        ///</summary>
        private bool IsImage(ListView lv, Point point)
        {
            // Converts the point into coordinates relative to the first item, so horizontal
            // scrolling is taken into account, then treats the first 16 pixels as the row image.
            // Example: with the item at rect.X = -30 and a click at X = -20, the offset is 10, so
            // the method returns true.
            if (lv.Items.Count== 0) return false;
            
            //获取第一行的区域
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X = point.X - rect.X;
            
            //判断第一列是否在图片宽度前
            if (point.X <= 16) return true;
            return false;
        }

        ///<summary>
        /// 获取鼠标位置的列索引
        ///</summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // An empty list reports column 0, so no item rectangle is needed. Otherwise column
            // widths are added up until they pass the offset X. With widths 110, 100 and 140, an
            // offset of 150 gives 110 and then 210, so the column is 1. A point beyond the last
            // column maps to the last column.
            if (lv.Items.Count == 0) return 0;
            int index = 0; 
            //获取第一行的区域
            Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X = point.X - rect.X;
                      
            //计算得到所在的列
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                index += lv.Columns[i].Width;
                if (point.X < index)
                    return i;
            }
            return lv.Columns.Count - 1;
        }

        ///<summary>
        /// 获取要显示控件的大小
        ///</summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            // Needs a selected item, so call it only while one exists. Width is the column width
            // plus X, and height is the row height plus Y. Column 0 loses 16 pixels for the row
            // image. Example: column 1 with X = 3 gives 100 + 3 = 103.
            int[] width = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                width[i] = lv.Columns[i].Width;//获取当前表格的字段小大
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2; 
            if (index == 0)
                return new Size(width[0] + X - 16, rect.Height + Y);
            else
                return new Size(width[index] + X, rect.Height + Y);
        }
        
        ///<summary>
        /// 获取要显示控件的位置
        ///</summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            // Also needs a selected item. X is the sum of the widths of all earlier columns, plus
            // the row's Left, plus X. Example: column 3 with X = -1 gives 110 + 100 + 140 +
            // rect.Left - 1 = rect.Left + 349. Y is the row top moved up 2 pixels, plus Y.
            int[] Width = new int[lv.Columns.Count];            
            Point point = new Point(0,0);
            for (int i = 0; i < lv.Columns.Count; i++)
                Width[i] = lv.Columns[i].Width;//获取当前表格的字段小大
            Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            rect.Y -= 2; 
            if (index == 0)
            {
                //因考虑到有图片不占据直宽，故要加上16的图片大小
                return new Point(rect.Left + X + 16, rect.Y + Y);
            }
            else
            {                
                for (int i = 0; i < index; i++)
                    point.X += Width[i];
                point.X = point.X + rect.Left + X;
                point.Y = rect.Y + Y;
                return point;
            }               
        }

        ///<summary>
        /// 删除项
        ///</summary>
        private void RemoveItem(ListView lv, int index)
        {
            // Removes the attached TssbData before the list item itself. An index at or past the
            // end is ignored.
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }

        ///<summary>
        /// 显示内置控件
        ///</summary>
        private void ShowControl()
        {
            // Both editors are hidden first, so at most one is visible. With no selection, neither
            // editor comes back.
            cmcode.Visible = false;
            cmunit.Visible = false;
 
            if (BgdTable.SelectedItems.Count > 0)
            {
            BgdTable.SelectedItems[0].EnsureVisible();
            // RowIndex is recorded here and is not read in the code shown.
            RowIndex = BgdTable.SelectedItems[0].Index;
            ListViewItem lvItem = BgdTable.SelectedItems[0]; 
            switch (ColIndex)
            {
                case 1:                   
                    // Rows with an empty declaration number get no editor, and columns 0 and 2
                    // never get one.
                    if (lvItem.SubItems[0].Text == "") return;
                    cmcode.Location = GetControlLocation( BgdTable, ColIndex, -1, 0);
                    cmcode.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                    // Adding the combo box to BgdTable.Controls makes the list its parent, so the
                    // location computed above is relative to the list.
                    BgdTable.Controls.Add(cmcode);
                    cmcode.Visible = true;
                    cmcode.Focus();
                    // Preselects the row's current code and name. If this raises
                    // SelectedItemChanged, the handler sees no change because the code is
                    // unchanged.
                    cmcode.SelectedItem = new ItemStruct(0, lvItem.SubItems[1].Text, lvItem.SubItems[2].Text);
                    break;
                case 3:                    
                case 4:                    
                case 5:                 
                    if (lvItem.SubItems[0].Text == "") return;
                    cmunit.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                    cmunit.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                    BgdTable.Controls.Add(cmunit);
                    cmunit.Visible = true;
                    cmunit.Focus();
                    // The list cell shows only the unit name, so the code is looked up from that
                    // name with Getdwcode before the item is preselected.
                    cmunit.SelectedItem = new ItemStruct(0, serverobj.Getdwcode(lvItem.SubItems[ColIndex].Text), lvItem.SubItems[ColIndex].Text);
                    break;                    
            }}
        }

        private void ShowbgdData()
        {
            try
            {
                // Single quotes are doubled so that a bsm containing a quote stays inside the
                // string literal. Only the first matching header row is used.
                DataTable bgdTable = serverobj.GetAllBgd("bgd.bsm='" + bsm.Text.Replace("'", "''") + "'");
                if (bgdTable.Rows.Count > 0)
                {
                    DataRow bgdDr=bgdTable.Rows[0];                   
                    inv_no.Text = (string)bgdDr["inv_no"];
                    consignee.Text = (string)bgdDr["consignee"];                    
                    // lj_date also limits the goods codes loaded into cmcode to the ones valid on
                    // that date.
                    Getbgdmx(bsm.Text, Convert.ToDateTime(bgdDr["lj_date"]));
                    GetCmcode(Convert.ToDateTime(bgdDr["lj_date"]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Getbgdmx(string bsm, DateTime lj_date)
        {
            try
            {
                DataTable dt = serverobj.GetBgdMX(bsm);
                // The list is cleared before the loop. A cast that fails, for example on a DBNull
                // field, leaves the rows already added and shows the error.
                BgdTable.Items.Clear();
                VoucherListViewItem listItem;
                string[] item;
                foreach (DataRow dr in dt.Rows)
                {
                    // Subitem order is declaration number, code, name and then three unit names,
                    // the same order as TableItemIndex.
                    item = new string[BgdTable.Columns.Count];
                    item[0] = (string)dr["bgd_no"];
                    item[1] = (string)dr["cmcode"];
                    item[2] = (string)dr["cmname"];
                    item[3] = (string)dr["dwname"];
                    item[4] = (string)dr["dwname2"];
                    item[5] = (string)dr["dwname3"];

                    listItem = new VoucherListViewItem(item);
                    //把相应数据加到TssbInfo中
                    listItem.TssbInfo = new TssbData();
                    listItem.TssbInfo.bgd_no = item[0];
                    listItem.TssbInfo.cmcode = item[1];
                    listItem.TssbInfo.cmname = item[2];

                    // Items.Count is read before the add, so rows 0, 2, 4 and so on get the shaded
                    // background.
                    if (BgdTable.Items.Count % 2 == 0) listItem.BackColor = Color.WhiteSmoke;
                    listItem.ImageIndex = 0;

                    BgdTable.Items.Add(listItem);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

         private void GetCmcode(DateTime lj_date)
        {            
            try
            {
                DataTable dt;
                // Both branches select codes valid on lj_date, with the start and end dates
                // inclusive. Cloud mode uses quoted date literals. The other mode uses #-delimited
                // literals, the date syntax of Access/Jet.
                if (Server.IsCloudDataMode())
                {
                    dt = serverobj.GetAllCmcode("st_date<='" + lj_date.ToString("yyyy-MM-dd")
                                                      + "' and end_date>='" + lj_date.ToString("yyyy-MM-dd") + "'");
                }
                else
                {
                    dt = serverobj.GetAllCmcode("st_date<=#" + lj_date.ToString("yyyy-MM-dd")
                                                      + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                }

                cmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetCmunit()
        {
            try
            {
                // An empty filter loads every unit. This runs from the Load handler, after the
                // constructor has already filled cmcode.
                DataTable dt = serverobj.GetAllDw("");
                cmunit.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmunit.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Column names match the fields Save fills in. AcceptChanges on the empty table leaves
        /// every row added later in the Added state.
        /// </summary>
        public DataTable CreateBgdTable()
        {
            //定义新的datatable
            DataTable dtBgd = new DataTable();

            dtBgd.Columns.Add("cpcode", typeof(string));
            dtBgd.Columns.Add("bsm", typeof(string));
            dtBgd.Columns.Add("bgd_no", typeof(string));
            dtBgd.Columns.Add("inv_no", typeof(string));
            dtBgd.Columns.Add("consignee", typeof(string));
            dtBgd.Columns.Add("cmcode", typeof(string));
            dtBgd.Columns.Add("dwcode", typeof(string));
            dtBgd.Columns.Add("dwcode2", typeof(string));
            dtBgd.Columns.Add("dwcode3", typeof(string));

            dtBgd.TableName = "bgd";
            dtBgd.AcceptChanges();
            return dtBgd;

        }

        private void ClearText()
        {
            try
            {               
                // Only bsm, inv_no and the list are cleared. The consignee text is kept.
                bsm.Text = "";
                bsm.Focus();
                inv_no.Text = "";
                cmcode.Visible = false;
                cmunit.Visible = false;
                BgdTable.Items.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Save()
        {
            // One output row per list row, with the header fields repeated on each row. An empty
            // list still sends a table with no rows to UpdateBgd.
            DataTable dtBgd = CreateBgdTable();
            DataRow drBgd;
            

            foreach (ListViewItem item in BgdTable.Items)
            {
                drBgd = dtBgd.NewRow();
                
                drBgd["cpcode"] = cpcode;
                drBgd["bsm"] = bsm.Text;
                drBgd["bgd_no"] = item.SubItems[0].Text;
                drBgd["cmcode"] = item.SubItems[1].Text;
                drBgd["inv_no"] = inv_no.Text;
                drBgd["consignee"] = consignee.Text;
                // The list holds unit names, so each one is converted back to a code for saving.
                drBgd["dwcode"] = serverobj.Getdwcode(item.SubItems[3].Text);
                drBgd["dwcode2"] = serverobj.Getdwcode(item.SubItems[4].Text);
                drBgd["dwcode3"] = serverobj.Getdwcode(item.SubItems[5].Text);
                
                dtBgd.Rows.Add(drBgd);
            }
            //更新报关单
            serverobj.UpdateBgd(dtBgd);

            // Exceptions are not caught here. They reach button1_Click, so the success message
            // appears only after UpdateBgd returns.
            MessageBox.Show(this, "报关单数据修改成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        //文本框中文本事件Changed
        private void ControlTextChanged(object sender, EventArgs e)
        {
            //如果输入字符数达到最大，移动至下一文本框
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                // Moves focus forward once the text reaches MaxLength. For inv_no, with MaxLength
                // 14, the 14th character moves focus on. The handler is attached only to
                // TextBoxes.
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    // Pressing Enter in inv_no moves editing straight into the code column of the
                    // selected row, or of the first row if none is selected. ShowControl then
                    // takes focus into cmcode.
                    if (sender == inv_no && BgdTable.Items.Count > 0)
                    {
                        if (BgdTable.SelectedItems.Count == 0)
                            BgdTable.Items[0].Selected = true;
                        BgdTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 1; //跳至商品代码列
                        ShowControl();
                    }
                    break;
                    
                case Keys.Back://退格
                    //如果文本为空或只读，移动至上一控件
                    if (sender.GetType() == typeof(TextBox))
                    {
                        // The exact type check matches only plain TextBox instances. An empty or
                        // read-only box hands focus back to the previous control.
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            this.SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
            }


        }
        
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                // DialogResult is set only after a successful save, so a failed save keeps the
                // dialog open with the error showing.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BgdTable_Click(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void BgdTable_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown comes before Click, so the column is already known when BgdTable_Click
            // calls ShowControl.
            MousePoint.X = e.X;
            MousePoint.Y = e.Y;

            ColIndex = GetColumnIndex(BgdTable, MousePoint);
        }
        
        private void BgdTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowControl();
        }

        private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                TssbData item = ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                // TssbInfo and the code and name cells are updated only when a different, real
                // code is chosen. With no selected row, SelectedItems[0] throws and the error is
                // shown.
                if (cmcode.SelectedIndex >= 0 && item.cmcode != cmcode.SelectedItem.code)
                {
                    item.cmcode = cmcode.SelectedItem.code;
                    item.cmname = cmcode.SelectedItem.name;

                    ListViewItem lvItem = BgdTable.SelectedItems[0];
                    lvItem.SubItems[1].Text = item.cmcode;
                    lvItem.SubItems[2].Text = item.cmname;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BgdTableControl_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = (Keys)e.KeyCode;
            if (key == Keys.Enter)
            {
                // Enter in cmcode with nothing chosen keeps the code editor open.
                if (sender == cmcode && cmcode.SelectedIndex == -1) return;

                // Enter moves through columns 1, 3, 4 and 5, skipping the name column 2 because it
                // is filled from the code. After column 5 it wraps to column 1 of the next row. On
                // the last row it clears the selection, so ShowControl hides both editors.
                if (ColIndex<5)
                {
                    ColIndex++;
                    if (ColIndex == 2) ColIndex = 3;
                }
                else
                {
                    ColIndex = 1;
                    if (BgdTable.SelectedItems == null)
                        BgdTable.Items[0].Selected = true;
                    else if (BgdTable.SelectedItems[0].Index < BgdTable.Items.Count - 1)
                        BgdTable.Items[BgdTable.SelectedItems[0].Index +1].Selected = true;
                    else
                        BgdTable.SelectedItems[0].Selected = false;

                }

                 ShowControl();
            }
        }

        private void BgdEditForm_Load(object sender, EventArgs e)
        {
            GetCmunit();

        }

        private void cmunit_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            try
            {
                ListViewItem lvItem = BgdTable.SelectedItems[0];
                // Writes the chosen name into the unit column that opened cmunit. This depends on
                // ColIndex not having changed in between.
                lvItem.SubItems[ColIndex].Text = cmunit.SelectedItem.name;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The ordinal values 0–5 match the subitem positions set in Getbgdmx.
        /// </summary>
        public enum TableItemIndex
        {
            bgd_no,
            cmcode,
            cmname,
            cmunit,
            cmunit2,
            cmunit3
        }
        
        /// <summary>
        /// Holds the components created with this container, such as imageList1, so that Dispose
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BgdEditForm));
            this.label8 = new System.Windows.Forms.Label();
            this.bsm = new System.Windows.Forms.TextBox();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.BgdTable = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.cmunit = new JalteRel.WinForm.ComboBox();
            this.consignee = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(20, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "报关单编号：";
            // 
            // bsm
            // 
            this.bsm.Location = new System.Drawing.Point(96, 8);
            this.bsm.MaxLength = 18;
            this.bsm.Name = "bsm";
            this.bsm.ReadOnly = true;
            this.bsm.Size = new System.Drawing.Size(480, 21);
            this.bsm.TabIndex = 1;
            this.bsm.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.bsm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // inv_no
            // 
            this.inv_no.Location = new System.Drawing.Point(96, 40);
            this.inv_no.MaxLength = 14;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(192, 21);
            this.inv_no.TabIndex = 3;
            this.inv_no.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.inv_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "出口发票号码：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(512, 272);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 10;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(440, 272);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 9;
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
            // BgdTable
            // 
            this.BgdTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader6,
            this.columnHeader10,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.BgdTable.FullRowSelect = true;
            this.BgdTable.GridLines = true;
            this.BgdTable.HideSelection = false;
            this.BgdTable.Location = new System.Drawing.Point(8, 72);
            this.BgdTable.MultiSelect = false;
            this.BgdTable.Name = "BgdTable";
            this.BgdTable.Size = new System.Drawing.Size(568, 192);
            this.BgdTable.SmallImageList = this.imageList1;
            this.BgdTable.TabIndex = 6;
            this.BgdTable.UseCompatibleStateImageBehavior = false;
            this.BgdTable.View = System.Windows.Forms.View.Details;
            this.BgdTable.SelectedIndexChanged += new System.EventHandler(this.BgdTable_SelectedIndexChanged);
            this.BgdTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BgdTable_MouseDown);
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
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(200, 88);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.cmcode.Size = new System.Drawing.Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 7;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            this.cmcode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // cmunit
            // 
            this.cmunit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cmunit.DropDownStyle = JalteRel.WinForm.DropDownType.DropDown;
            this.cmunit.DropDownWidth = 100;
            this.cmunit.FormattingEnabled = true;
            this.cmunit.Location = new System.Drawing.Point(352, 104);
            this.cmunit.MinMatchLength = 0;
            this.cmunit.Name = "cmunit";
            this.cmunit.ShowTextStyle = JalteRel.WinForm.ShowTextType.Name;
            this.cmunit.Size = new System.Drawing.Size(80, 20);
            this.cmunit.SpaceLength = 5;
            this.cmunit.TabIndex = 8;
            this.cmunit.Visible = false;
            this.cmunit.Wildcard = "*";
            this.cmunit.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmunit_SelectedItemChanged);
            this.cmunit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BgdTableControl_KeyDown);
            // 
            // consignee
            // 
            this.consignee.Location = new System.Drawing.Point(384, 40);
            this.consignee.MaxLength = 255;
            this.consignee.Name = "consignee";
            this.consignee.Size = new System.Drawing.Size(192, 21);
            this.consignee.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(308, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "境外收货人：";
            // 
            // BgdEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(585, 305);
            this.Controls.Add(this.consignee);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmunit);
            this.Controls.Add(this.bsm);
            this.Controls.Add(this.cmcode);
            this.Controls.Add(this.BgdTable);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdEditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报关单数据维护";
            this.Load += new System.EventHandler(this.BgdEditForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox bsm;
        private System.Windows.Forms.TextBox inv_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView BgdTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private JalteRel.WinForm.ComboBox cmunit;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.TextBox consignee;
        private System.Windows.Forms.Label label1;

    }
}
