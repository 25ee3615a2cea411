/*
 * Collects optional batch-edit values in a modal dialog: each value field is disabled until its
 * check box is ticked, and ticking enables and focuses it and, for text fields, selects the text
 * so typing replaces it. Unticking only disables the field and keeps its value, so the caller must
 * read the check boxes, which are public along with the fields, once the dialog returns OK. The OK
 * button returns OK only after checking that a required invoice number is present; Cancel closes
 * through the button's own DialogResult and the form's CancelButton.
 */
#region 导入类定义
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
#endregion

namespace TaxRefundTools {
    public class HwckToolForm : System.Windows.Forms.Form {
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        public System.Windows.Forms.CheckBox sb_ymCheckBox;
        public System.Windows.Forms.TextBox sb_ym;
        public System.Windows.Forms.CheckBox jxs_dateCheckBox;
        public System.Windows.Forms.CheckBox ss_yearCheckBox;
        public System.Windows.Forms.CheckBox dzbq_flagCheckBox;
        public System.Windows.Forms.CheckBox yb_hlCheckBox;
        public System.Windows.Forms.CheckBox usd_hlCheckBox;
        public System.Windows.Forms.DateTimePicker jxs_date;
        public System.Windows.Forms.TextBox ss_year;
        public System.Windows.Forms.TextBox dzbq_flag;
        public JalteRel.WinForm.TextBox yb_hl;
        public JalteRel.WinForm.TextBox usd_hl;
        public System.Windows.Forms.TextBox note;
        public System.Windows.Forms.CheckBox noteCheckBox;
        public System.Windows.Forms.TextBox inv_no;
        public System.Windows.Forms.CheckBox inv_noCheckBox;
        /// <summary>
        /// Starts ticked but disabled; only the inv_no check box enables it, and unticking that box
        /// disables it without clearing the tick.
        /// </summary>
        public System.Windows.Forms.CheckBox AutoAddCheckBox;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public HwckToolForm() {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();

            // Replaces the fixed date set in InitializeComponent with today's date, time part
            // dropped.
            jxs_date.Value = System.DateTime.Now.Date;
        }

        private void sb_ymCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            sb_ym.Enabled = sb_ymCheckBox.Checked;
            if (sb_ymCheckBox.Checked) { sb_ym.Focus(); sb_ym.SelectAll(); }
        }

        private void button3_Click(object sender, System.EventArgs e) {
            // Blocks closing only when inv_no and AutoAdd are both ticked and the number is empty;
            // an empty number with AutoAdd unticked is accepted.
            if (inv_noCheckBox.Checked && AutoAddCheckBox.Checked && inv_no.Text == "") {
                inv_no.Focus();
                MessageBox.Show(this, "请输入出口发票号码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else this.DialogResult = DialogResult.OK;
        }

        private void jxs_dateCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            jxs_date.Enabled = jxs_dateCheckBox.Checked;
            if (jxs_dateCheckBox.Checked) jxs_date.Focus();
        }

        private void ss_yearCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            ss_year.Enabled = ss_yearCheckBox.Checked;
            if (ss_yearCheckBox.Checked) { ss_year.Focus(); ss_year.SelectAll();}
        }

        private void dzbq_flag_KeyPress(object sender, KeyPressEventArgs e) {
            // Passes only b, h, d in either case plus backspace (8), uppercasing letters, so the
            // two-character box can hold e.g. "BH"; any other key is replaced with char.MinValue.
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == 8)
                e.KeyChar = char.ToUpper(e.KeyChar);
            else
                e.KeyChar = char.MinValue;
        }

        /// <summary>
        /// This handler also clears dzbq_flag.ReadOnly while the box is ticked, unlike the other
        /// check-box handlers.
        /// </summary>
        private void dzbq_flagCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            dzbq_flag.Enabled = dzbq_flagCheckBox.Checked;
            dzbq_flag.ReadOnly = !dzbq_flagCheckBox.Checked;
            if (dzbq_flagCheckBox.Checked) {
                dzbq_flag.Focus();
                dzbq_flag.SelectAll();
            }
        }

        private void yb_hlCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            yb_hl.Enabled = yb_hlCheckBox.Checked;
            if (yb_hlCheckBox.Checked) { yb_hl.Focus(); yb_hl.SelectAll(); }
        }

        private void usd_hlCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            usd_hl.Enabled = usd_hlCheckBox.Checked;
            if (usd_hlCheckBox.Checked) { usd_hl.Focus(); usd_hl.SelectAll(); }
        }

        private void noteCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            note.Enabled = noteCheckBox.Checked;
            if (noteCheckBox.Checked) { note.Focus(); note.SelectAll(); }
        }

        private void inv_noCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            inv_no.Enabled = inv_noCheckBox.Checked;
            // AutoAdd is enabled and disabled together with the invoice number it applies to.
            AutoAddCheckBox.Enabled = inv_noCheckBox.Checked;
            if (inv_noCheckBox.Checked) { inv_no.Focus(); inv_no.SelectAll(); }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.sb_ymCheckBox = new System.Windows.Forms.CheckBox();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.jxs_dateCheckBox = new System.Windows.Forms.CheckBox();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.ss_yearCheckBox = new System.Windows.Forms.CheckBox();
            this.ss_year = new System.Windows.Forms.TextBox();
            this.dzbq_flag = new System.Windows.Forms.TextBox();
            this.dzbq_flagCheckBox = new System.Windows.Forms.CheckBox();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.yb_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.usd_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.note = new System.Windows.Forms.TextBox();
            this.noteCheckBox = new System.Windows.Forms.CheckBox();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.inv_noCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoAddCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // sb_ymCheckBox
            // 
            this.sb_ymCheckBox.AutoSize = true;
            this.sb_ymCheckBox.Location = new System.Drawing.Point(8, 11);
            this.sb_ymCheckBox.Name = "sb_ymCheckBox";
            this.sb_ymCheckBox.Size = new System.Drawing.Size(72, 16);
            this.sb_ymCheckBox.TabIndex = 0;
            this.sb_ymCheckBox.Text = "申报年月";
            this.sb_ymCheckBox.UseVisualStyleBackColor = true;
            this.sb_ymCheckBox.CheckedChanged += new System.EventHandler(this.sb_ymCheckBox_CheckedChanged);
            // 
            // sb_ym
            // 
            this.sb_ym.Enabled = false;
            this.sb_ym.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sb_ym.Location = new System.Drawing.Point(104, 8);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(88, 21);
            this.sb_ym.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(328, 168);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 18;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(256, 168);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 17;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // jxs_dateCheckBox
            // 
            this.jxs_dateCheckBox.AutoSize = true;
            this.jxs_dateCheckBox.Location = new System.Drawing.Point(208, 11);
            this.jxs_dateCheckBox.Name = "jxs_dateCheckBox";
            this.jxs_dateCheckBox.Size = new System.Drawing.Size(84, 16);
            this.jxs_dateCheckBox.TabIndex = 2;
            this.jxs_dateCheckBox.Text = "记销售日期";
            this.jxs_dateCheckBox.UseVisualStyleBackColor = true;
            this.jxs_dateCheckBox.CheckedChanged += new System.EventHandler(this.jxs_dateCheckBox_CheckedChanged);
            // 
            // jxs_date
            // 
            this.jxs_date.CustomFormat = "yyyy-MM-dd";
            this.jxs_date.Enabled = false;
            this.jxs_date.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.jxs_date.Location = new System.Drawing.Point(304, 8);
            this.jxs_date.Name = "jxs_date";
            this.jxs_date.Size = new System.Drawing.Size(88, 21);
            this.jxs_date.TabIndex = 3;
            this.jxs_date.Value = new System.DateTime(2009, 12, 28, 0, 0, 0, 0);
            // 
            // ss_yearCheckBox
            // 
            this.ss_yearCheckBox.AutoSize = true;
            this.ss_yearCheckBox.Location = new System.Drawing.Point(8, 43);
            this.ss_yearCheckBox.Name = "ss_yearCheckBox";
            this.ss_yearCheckBox.Size = new System.Drawing.Size(84, 16);
            this.ss_yearCheckBox.TabIndex = 4;
            this.ss_yearCheckBox.Text = "所属期标识";
            this.ss_yearCheckBox.UseVisualStyleBackColor = true;
            this.ss_yearCheckBox.CheckedChanged += new System.EventHandler(this.ss_yearCheckBox_CheckedChanged);
            // 
            // ss_year
            // 
            this.ss_year.Enabled = false;
            this.ss_year.Location = new System.Drawing.Point(104, 40);
            this.ss_year.MaxLength = 4;
            this.ss_year.Name = "ss_year";
            this.ss_year.Size = new System.Drawing.Size(88, 21);
            this.ss_year.TabIndex = 5;
            // 
            // dzbq_flag
            // 
            this.dzbq_flag.Enabled = false;
            this.dzbq_flag.Location = new System.Drawing.Point(304, 40);
            this.dzbq_flag.MaxLength = 2;
            this.dzbq_flag.Name = "dzbq_flag";
            this.dzbq_flag.ReadOnly = true;
            this.dzbq_flag.Size = new System.Drawing.Size(88, 21);
            this.dzbq_flag.TabIndex = 7;
            this.dzbq_flag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dzbq_flag_KeyPress);
            // 
            // dzbq_flagCheckBox
            // 
            this.dzbq_flagCheckBox.AutoSize = true;
            this.dzbq_flagCheckBox.Location = new System.Drawing.Point(208, 43);
            this.dzbq_flagCheckBox.Name = "dzbq_flagCheckBox";
            this.dzbq_flagCheckBox.Size = new System.Drawing.Size(96, 16);
            this.dzbq_flagCheckBox.TabIndex = 6;
            this.dzbq_flagCheckBox.Text = "单证不齐标志";
            this.dzbq_flagCheckBox.UseVisualStyleBackColor = true;
            this.dzbq_flagCheckBox.CheckedChanged += new System.EventHandler(this.dzbq_flagCheckBox_CheckedChanged);
            // 
            // yb_hl
            // 
            this.yb_hl.Enabled = false;
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(104, 104);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(88, 21);
            this.yb_hl.TabIndex = 12;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // usd_hl
            // 
            this.usd_hl.BackColor = System.Drawing.SystemColors.Window;
            this.usd_hl.Enabled = false;
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(304, 104);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(88, 21);
            this.usd_hl.TabIndex = 14;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // yb_hlCheckBox
            // 
            this.yb_hlCheckBox.AutoSize = true;
            this.yb_hlCheckBox.Location = new System.Drawing.Point(8, 107);
            this.yb_hlCheckBox.Name = "yb_hlCheckBox";
            this.yb_hlCheckBox.Size = new System.Drawing.Size(72, 16);
            this.yb_hlCheckBox.TabIndex = 11;
            this.yb_hlCheckBox.Text = "原币汇率";
            this.yb_hlCheckBox.UseVisualStyleBackColor = true;
            this.yb_hlCheckBox.CheckedChanged += new System.EventHandler(this.yb_hlCheckBox_CheckedChanged);
            // 
            // usd_hlCheckBox
            // 
            this.usd_hlCheckBox.AutoSize = true;
            this.usd_hlCheckBox.Location = new System.Drawing.Point(208, 107);
            this.usd_hlCheckBox.Name = "usd_hlCheckBox";
            this.usd_hlCheckBox.Size = new System.Drawing.Size(72, 16);
            this.usd_hlCheckBox.TabIndex = 13;
            this.usd_hlCheckBox.Text = "美元汇率";
            this.usd_hlCheckBox.UseVisualStyleBackColor = true;
            this.usd_hlCheckBox.CheckedChanged += new System.EventHandler(this.usd_hlCheckBox_CheckedChanged);
            // 
            // note
            // 
            this.note.Enabled = false;
            this.note.Location = new System.Drawing.Point(104, 136);
            this.note.MaxLength = 4;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(88, 21);
            this.note.TabIndex = 16;
            // 
            // noteCheckBox
            // 
            this.noteCheckBox.AutoSize = true;
            this.noteCheckBox.Location = new System.Drawing.Point(8, 139);
            this.noteCheckBox.Name = "noteCheckBox";
            this.noteCheckBox.Size = new System.Drawing.Size(48, 16);
            this.noteCheckBox.TabIndex = 15;
            this.noteCheckBox.Text = "备注";
            this.noteCheckBox.UseVisualStyleBackColor = true;
            this.noteCheckBox.CheckedChanged += new System.EventHandler(this.noteCheckBox_CheckedChanged);
            // 
            // inv_no
            // 
            this.inv_no.Enabled = false;
            this.inv_no.Location = new System.Drawing.Point(104, 72);
            this.inv_no.MaxLength = 30;
            this.inv_no.Name = "inv_no";
            this.inv_no.Size = new System.Drawing.Size(216, 21);
            this.inv_no.TabIndex = 9;
            // 
            // inv_noCheckBox
            // 
            this.inv_noCheckBox.AutoSize = true;
            this.inv_noCheckBox.Location = new System.Drawing.Point(8, 75);
            this.inv_noCheckBox.Name = "inv_noCheckBox";
            this.inv_noCheckBox.Size = new System.Drawing.Size(96, 16);
            this.inv_noCheckBox.TabIndex = 8;
            this.inv_noCheckBox.Text = "出口发票号码";
            this.inv_noCheckBox.UseVisualStyleBackColor = true;
            this.inv_noCheckBox.CheckedChanged += new System.EventHandler(this.inv_noCheckBox_CheckedChanged);
            // 
            // AutoAddCheckBox
            // 
            this.AutoAddCheckBox.AutoSize = true;
            this.AutoAddCheckBox.Checked = true;
            this.AutoAddCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoAddCheckBox.Enabled = false;
            this.AutoAddCheckBox.Location = new System.Drawing.Point(328, 75);
            this.AutoAddCheckBox.Name = "AutoAddCheckBox";
            this.AutoAddCheckBox.Size = new System.Drawing.Size(72, 16);
            this.AutoAddCheckBox.TabIndex = 10;
            this.AutoAddCheckBox.Text = "自动递增";
            this.AutoAddCheckBox.UseVisualStyleBackColor = true;
            // 
            // HwckToolForm
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(401, 201);
            this.Controls.Add(this.AutoAddCheckBox);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.inv_noCheckBox);
            this.Controls.Add(this.note);
            this.Controls.Add(this.noteCheckBox);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.dzbq_flag);
            this.Controls.Add(this.ss_year);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.usd_hlCheckBox);
            this.Controls.Add(this.yb_hlCheckBox);
            this.Controls.Add(this.dzbq_flagCheckBox);
            this.Controls.Add(this.ss_yearCheckBox);
            this.Controls.Add(this.jxs_dateCheckBox);
            this.Controls.Add(this.sb_ymCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HwckToolForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改工具";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
