/*
 * Collects one document record (type code, number, date and memo) and uploads it through a Server
 * object built from the company code. Typing in the number box runs a lookup once enough
 * characters are entered (5 for type 01, 8 for type 02). The lookup result table is kept in the
 * box's Tag, so choosing an item copies that row's date into the form. For type 01, an unmatched
 * 18-character number is downloaded and saved, and then the lookup runs again. Save checks the
 * number, uploads a one-row table and, in edit mode, first deletes the old record and puts it back
 * if the upload throws.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Schema;
using Belsadex;
using Belsadex.Common;
using Belsadex.Tssb;
using JalteRel.WinForm;
using TextBox = System.Windows.Forms.TextBox;

namespace TaxRefundTools
{
	public class DzxxUploadForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox memo;
        private Label label7;
        private Button button2;
        private Button button4;
        private Button button1;
        private ImageList imageList1;
        private Label label13;
        private Label label15;
        /// <summary>
        /// Created once per form from cpcode; every lookup, download, delete and upload call in
        /// this form goes through it.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        /// <summary>
        /// Set only by the edit constructor; Save uses it being non-null to delete the old record
        /// first and to restore it if the upload fails.
        /// </summary>
        private DataRow oldrow;
        private string cpcode = "";
        private JalteRel.WinForm.ComboBox dzxx_type;
        private Label label1;
        private DateTimePicker dzxx_date;
        private JalteRel.WinForm.ComboBox dzxx_no;
        private Label label17;
        /// <summary>
        /// Minimum typed length before dzxx_no_TextChanged queries: "12345" (5 characters) starts a
        /// type-01 lookup, while a type-02 lookup needs 8 characters.
        /// </summary>
        private int BgdMatchLength = 5;
        private int ZyfpMatchLength = 8;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public DzxxUploadForm(string cpcode)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Belsadex.Common.Server(cpcode);
        }

        /// <summary>
        /// Edit mode: the fields are filled from the row, and type, number and date are locked, so
        /// only the memo can change. Save-and-add is disabled, leaving Save as the only button that
        /// saves.
        /// </summary>
        public DzxxUploadForm(string cpcode, DataRow row)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            this.cpcode = cpcode;
            serverobj = new Belsadex.Common.Server(cpcode);
            oldrow = row;
            ShowData(row);
            dzxx_type.Enabled = false;
            dzxx_no.Enabled = false;
            dzxx_date.Enabled = false;
            button4.Enabled = false;
        }

        private void ShowData(DataRow row)
        {
            try
            {
                ClearText();
                // Item index is the stored code minus one: a stored "02" converts to 2 and selects
                // index 1, the second item added in InitializeComponent.
                dzxx_type.SelectedIndex = Convert.ToInt32(row["dzxx_type"]) - 1;
                // A DBNull here makes the cast throw; the catch shows the message and the fields
                // after this one stay as ClearText left them.
                dzxx_no.Text = (string)row["dzxx_no"];
                dzxx_date.Value = Convert.ToDateTime(row["dzxx_date"]);
                memo.Text = (string)row["memo"];
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// 获取报关单
        /// </summary>
        private void Getbgd(string matchChar)
        {
            try
            {
                // Doubling single quotes keeps the typed text inside the quoted LIKE literal. The
                // pattern '%' + text matches bsm or ht_no values that end with the text.
                matchChar = matchChar.Replace("'", "''");
                DataTable dzxx = serverobj.GetAllBgd("bgd.bsm like '%" + matchChar + "' or bgd.ht_no like '%" + matchChar + "'");
                dzxx_no.Items.Clear();
                foreach (DataRow row in dzxx.Rows)
                {
                    // Items are added in row order, so an item's index equals its row index in the
                    // table stored in Tag.
                    dzxx_no.Items.Add(0, (string)row["bsm"], (string)row["hxd_no"] + (string)row["ht_no"]);
                }
                // ShowData(int) reads this table back and uses the selected item index as a row
                // index.
                dzxx_no.Tag = dzxx;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// 获取专用发票
        /// </summary>
        private void GetZyfp(string matchChar)
        {
            try
            {
                matchChar = matchChar.Replace("'", "''");
                // Unlike the bgd lookup, this pattern has '%' on both sides, so the number may
                // match anywhere in zyfp_no.
                DataTable dzxx = serverobj.GetAllZyfp("zyfp.zyfp_no like '%" + matchChar + "%'");
                dzxx_no.Items.Clear();
                foreach (DataRow row in dzxx.Rows)
                {
                    dzxx_no.Items.Add(0, (string)row["zyfp_no"], "");
                }
                dzxx_no.Tag = dzxx;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// 显示数据
        /// </summary>
        private void ShowData(int index)
        {
            try
            {
                // Type 01 takes the date from lj_date and type 02 from kprq; other types leave the
                // date unchanged.
                DataRow row = (dzxx_no.Tag as DataTable).Rows[index];
                switch (dzxx_type.SelectedItem.code)
                {
                    case "01":
                        dzxx_date.Value = Convert.ToDateTime(row["lj_date"]);
                        break;
                    case "02":
                        dzxx_date.Value = Convert.ToDateTime(row["kprq"]);
                        break;

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// 下载报关单
        /// </summary>
        private void DownloadBgd(string text)
        {
            try
            {
                // Only an 18-character number is downloaded; 21-character or shorter text does
                // nothing here. The FobJsMode configuration value is passed through to the
                // download.
                if (text.Length == 18)
                {
                    //读取配置参数表
                    DataRow configRow = Server.GetConfiguration();

                    BgdDownload download = new BgdDownload(cpcode, ChinaPortService.Value);
                    DataTable dt = download.Download(text, (string)configRow["FobJsMode"]);
                    serverobj.SaveBgd(dt);
                    // Looking up the full number as a suffix refills the items and the Tag with
                    // the saved rows. Setting Text afterwards puts the number back in the box.
                    Getbgd(text);
                    dzxx_no.Text = text;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void ClearText()
        {
            try
            {
                // Type and date are kept, so consecutive entries of the same kind only need a new
                // number and memo.
                dzxx_no.SelectedIndex = -1;
                dzxx_type.Focus();
                memo.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void Save()
        {
            // Validation failures move focus to the number box and throw; the callers show the
            // message. Type 01 accepts 18 or 21 characters, type 02 exactly 18, and other types
            // any non-empty text, so a 21-character number is rejected for type 02.
            switch (dzxx_type.SelectedItem.code)
            {
                case "01": //报关单
                    if (dzxx_no.Text == "")
                    {
                        dzxx_no.Focus();
                        throw new Exception("请输入报关单号码！");
                    }
                    else if (dzxx_no.Text.Length != 18 && dzxx_no.Text.Length != 21)// 18位或21位
                    {
                        dzxx_no.Focus();
                        throw new Exception("报关单号码必须为18位或21位！");
                    }
                    break;
                case "02": //专用发票
                    if (dzxx_no.Text == "")
                    {
                        dzxx_no.Focus();
                        throw new Exception("请输入单证号码！");
                    }
                    else if (dzxx_no.Text.Length != 18)// 18
                    {
                        dzxx_no.Focus();
                        throw new Exception("单证号码必须为18位！");
                    }
                    break;
                default:
                    if (dzxx_no.Text == "")
                    {
                        dzxx_no.Focus();
                        throw new Exception("请输入单证号码！");
                    }
                    break;
            }
            //生成数据表
            DataTable dt = serverobj.CreateUploadDzxxTable();
            //添加数据
            DataRow row = dt.NewRow();
            row["cpcode"] = cpcode;
            row["dzxx_type"] = dzxx_type.SelectedItem.code;
            row["dzxx_no"] = dzxx_no.Text;
            row["dzxx_date"] = dzxx_date.Value;
            row["memo"] = memo.Text;
            dt.Rows.Add(row);
            dt.AcceptChanges();
            //若为修改模式，则先删除原始数据
            if (oldrow != null)
            {
                // Clone copies only the schema, so the delete table holds just the original values
                // of the edited record.
                DataTable dt1 = oldrow.Table.Clone();
                DataRow row1 = dt1.NewRow();
                row1["cpcode"] = oldrow["cpcode"];
                row1["dzxx_type"] = oldrow["dzxx_type"];
                row1["dzxx_no"] = oldrow["dzxx_no"];
                row1["dzxx_date"] = oldrow["dzxx_date"];
                row1["memo"] = oldrow["memo"];
                dt1.Rows.Add(row1);
                // The delete runs outside the try: if it throws, nothing is uploaded and the
                // exception goes straight to the caller.
                serverobj.DelUploadDzxx(dt1);
            }
            try
            {
                serverobj.UploadDzxx(dt);
            }
            catch
            {
                //上传失败时恢复原始数据
                if (oldrow != null)
                {
                    DataTable dt2 = serverobj.CreateUploadDzxxTable();
                    DataRow row2 = dt2.NewRow();
                    row2["cpcode"] = oldrow["cpcode"];
                    row2["dzxx_type"] = oldrow["dzxx_type"];
                    row2["dzxx_no"] = oldrow["dzxx_no"];
                    row2["dzxx_date"] = oldrow["dzxx_date"];
                    row2["memo"] = oldrow["memo"];
                    dt2.Rows.Add(row2);
                    dt2.AcceptChanges();
                    serverobj.UploadDzxx(dt2);
                }
                throw;
            }
            // Shown only after UploadDzxx returns without throwing.
            MessageBox.Show(this, "无电子信息数据上传成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DzxxUploadForm));
            this.memo = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.dzxx_type = new JalteRel.WinForm.ComboBox();
            this.dzxx_no = new JalteRel.WinForm.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dzxx_date = new System.Windows.Forms.DateTimePicker();
            this.label17 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // memo
            // 
            this.memo.Location = new System.Drawing.Point(72, 72);
            this.memo.MaxLength = 30;
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.memo.Size = new System.Drawing.Size(368, 40);
            this.memo.TabIndex = 7;
            this.memo.TextChanged += new System.EventHandler(this.ControlTextChanged);
            this.memo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(32, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 6;
            this.label7.Text = "备注：";
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(376, 120);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 10;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(192, 120);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(104, 24);
            this.button4.TabIndex = 8;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(304, 120);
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
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 4;
            this.label13.Text = "单证日期：";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 12);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 0;
            this.label15.Text = "单证类型：";
            // 
            // dzxx_type
            // 
            this.dzxx_type.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dzxx_type.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.dzxx_type.DropDownWidth = 215;
            this.dzxx_type.FormattingEnabled = true;
            this.dzxx_type.Location = new System.Drawing.Point(72, 8);
            this.dzxx_type.MinMatchLength = 0;
            this.dzxx_type.Name = "dzxx_type";
            this.dzxx_type.ShowTextStyle = JalteRel.WinForm.ShowTextType.Code;
            this.dzxx_type.Size = new System.Drawing.Size(144, 20);
            this.dzxx_type.SpaceLength = 5;
            this.dzxx_type.TabIndex = 1;
            this.dzxx_type.Wildcard = "*";
            this.dzxx_type.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.dzxx_type_SelectedItemChanged);
            this.dzxx_type.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dzxx_type_KeyDown);
            this.dzxx_type.Items.Add(0, "01", "出口货物报关单");
            this.dzxx_type.Items.Add(0, "02", "增值税专用发票");
            this.dzxx_type.Items.Add(0, "03", "代理出口货物证明");
            this.dzxx_type.Items.Add(0, "04", "海关进口增值税专用缴款书");
            this.dzxx_type.Items.Add(0, "05", "海关进口消费税专用缴款书");
            this.dzxx_type.Items.Add(0, "06", "消费税专用税票");
            // 
            // dzxx_no
            // 
            this.dzxx_no.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dzxx_no.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.dzxx_no.DropDownWidth = 230;
            this.dzxx_no.FormattingEnabled = true;
            this.dzxx_no.Location = new System.Drawing.Point(288, 8);
            this.dzxx_no.MinMatchLength = 0;
            this.dzxx_no.Name = "dzxx_no";
            this.dzxx_no.ShowTextStyle = JalteRel.WinForm.ShowTextType.DisplayText;
            this.dzxx_no.Size = new System.Drawing.Size(152, 20);
            this.dzxx_no.SpaceLength = 5;
            this.dzxx_no.TabIndex = 3;
            this.dzxx_no.Wildcard = "*";
            this.dzxx_no.TextItemChanged += new JalteRel.WinForm.ComboBox.TextItemChangedEventHandler(this.dzxx_no_TextItemChanged);
            this.dzxx_no.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.dzxx_no_SelectedItemChanged);
            this.dzxx_no.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dzxx_no_KeyDown);
            this.dzxx_no.TextChanged += new System.EventHandler(this.dzxx_no_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(224, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "单证号码：";
            // 
            // dzxx_date
            // 
            this.dzxx_date.CustomFormat = "yyyy-MM-dd";
            this.dzxx_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dzxx_date.Location = new System.Drawing.Point(72, 40);
            this.dzxx_date.Name = "dzxx_date";
            this.dzxx_date.Size = new System.Drawing.Size(144, 21);
            this.dzxx_date.TabIndex = 5;
            this.dzxx_date.Value = new System.DateTime(2014, 5, 19, 0, 0, 0, 0);
            this.dzxx_date.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ControlKeyDown);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Red;
            this.label17.Location = new System.Drawing.Point(32, 152);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(377, 12);
            this.label17.TabIndex = 52;
            this.label17.Text = "【温馨提示：报关单无电子信息备案操作，需要录入21位报关单号码】";
            // 
            // DzxxUploadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(449, 171);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.dzxx_date);
            this.Controls.Add(this.dzxx_no);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dzxx_type);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.memo);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DzxxUploadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "无电子信息数据维护";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// On success, DialogResult OK closes the modal form; on failure, the message is shown and
        /// the form stays open.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Keeps the form open after a successful save and clears the number and memo for the next
        /// entry.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
                ClearText();
                dzxx_type.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void dzxx_no_TextItemChanged(string text)
        {
            // A download is tried only when the text matches no selected item and the first type
            // (01) is chosen.
            if (dzxx_no.SelectedIndex == -1 && dzxx_type.SelectedIndex == 0)
                DownloadBgd(text);
        }

        private void dzxx_type_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            // Every branch switches the number box to DropDown and enables the date. Only types
            // without a lookup clear the existing items.
            switch (dzxx_type.SelectedItem.code)
            {
                case "01": //报关单
                    dzxx_no.DropDownStyle = DropDownType.DropDown;
                    dzxx_date.Enabled = true;
                    break;
                case "02": //专用发票
                    dzxx_no.DropDownStyle = DropDownType.DropDown;
                    dzxx_date.Enabled = true;
                    break;
                default:
                    dzxx_no.Items.Clear();
                    dzxx_no.DropDownStyle = DropDownType.DropDown;
                    dzxx_date.Enabled = true;
                    break;
            }
        }

        private void dzxx_type_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && dzxx_type.SelectedIndex >= 0)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        private void dzxx_no_TextChanged(object sender, EventArgs e)
        {
            // The configured wildcard "*" becomes SQL '%': typing "12*345" for type 01 queries bsm
            // like '%12%345'.
            if (dzxx_no.MatchIndex == -1)
            {
                switch (dzxx_type.SelectedItem.code)
                {
                    case "01": //报关单
                        if (dzxx_no.Text.Length >= BgdMatchLength) Getbgd(dzxx_no.Text.Replace(dzxx_no.Wildcard, "%"));
                        break;
                    case "02": //专用发票
                        if (dzxx_no.Text.Length >= ZyfpMatchLength) GetZyfp(dzxx_no.Text.Replace(dzxx_no.Wildcard, "%"));
                        break;
                }
            }
        }

        private void dzxx_no_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            // A change to no selection is ignored, so the date is not overwritten.
            if (dzxx_no.SelectedIndex >= 0)
            {
                ShowData(NewIndex);
            }
        }

        private void dzxx_no_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && dzxx_no.SelectedIndex >= 0)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        private void ControlTextChanged(object sender, EventArgs e)
        {
            // Moves focus on once the text reaches MaxLength; memo is limited to 30 characters.
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                //回车
                case Keys.Enter:
                    SelectNextControl(sender as Control, true, true, false, false);
                    break;
                //退格
                case Keys.Back:
                    // The exact type check excludes TextBox subclasses. On an empty or read-only
                    // TextBox, Backspace moves focus back one control. dzxx_date shares this
                    // handler but only reacts to Enter.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
            }
        }

    }
}
