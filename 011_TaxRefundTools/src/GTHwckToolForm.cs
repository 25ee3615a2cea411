/*
 * Runs a fixed-size batch-edit dialog in which each input field is paired with a checkbox that
 * switches it on or off. Every field starts disabled; ticking a checkbox enables its field,
 * focuses it and, for text boxes, selects the existing text. The controls are public fields, so
 * their checked states and values are reachable from outside the form. The confirm button closes
 * the dialog with OK after one check on the invoice-number field; the cancel button closes it with
 * Cancel.
 */
using System;
using System.Windows.Forms;

namespace TaxRefundTools
{
    public class GTHwckToolForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pressing Escape triggers this button through CancelButton, and its DialogResult of
        /// Cancel closes the form without any handler.
        /// </summary>
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        public System.Windows.Forms.CheckBox sb_ymCheckBox;
        public System.Windows.Forms.TextBox sb_ym;
        public System.Windows.Forms.CheckBox jxs_dateCheckBox;
        public System.Windows.Forms.CheckBox ss_yearCheckBox;
        public System.Windows.Forms.CheckBox jhfplCheckBox;
        public System.Windows.Forms.CheckBox yb_hlCheckBox;
        public System.Windows.Forms.CheckBox usd_hlCheckBox;
        public System.Windows.Forms.DateTimePicker jxs_date;
        public System.Windows.Forms.TextBox ss_year;
        public JalteRel.WinForm.TextBox yb_hl;
        public JalteRel.WinForm.TextBox usd_hl;
        public System.Windows.Forms.TextBox note;
        public System.Windows.Forms.CheckBox noteCheckBox;
        public System.Windows.Forms.TextBox inv_no;
        public System.Windows.Forms.CheckBox inv_noCheckBox;
        public System.Windows.Forms.CheckBox AutoAddCheckBox;
        public JalteRel.WinForm.TextBox jhfpl;

        /// <summary>
        /// Nothing in this form adds to this container, so it stays null and Dispose skips it.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The confirm button is also the AcceptButton, so Enter runs the same validation as a
        /// click. AutoAddCheckBox starts checked but disabled, so it cannot be changed until the
        /// invoice-number checkbox enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.sb_ymCheckBox = new System.Windows.Forms.CheckBox();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.jxs_dateCheckBox = new System.Windows.Forms.CheckBox();
            this.jxs_date = new System.Windows.Forms.DateTimePicker();
            this.ss_yearCheckBox = new System.Windows.Forms.CheckBox();
            this.ss_year = new System.Windows.Forms.TextBox();
            this.jhfplCheckBox = new System.Windows.Forms.CheckBox();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.yb_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.usd_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.note = new System.Windows.Forms.TextBox();
            this.noteCheckBox = new System.Windows.Forms.CheckBox();
            this.inv_no = new System.Windows.Forms.TextBox();
            this.inv_noCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoAddCheckBox = new System.Windows.Forms.CheckBox();
            this.jhfpl = new JalteRel.WinForm.TextBox();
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
            // jhfplCheckBox
            // 
            this.jhfplCheckBox.AutoSize = true;
            this.jhfplCheckBox.Location = new System.Drawing.Point(208, 43);
            this.jhfplCheckBox.Name = "jhfplCheckBox";
            this.jhfplCheckBox.Size = new System.Drawing.Size(108, 16);
            this.jhfplCheckBox.TabIndex = 6;
            this.jhfplCheckBox.Text = "同步计划分配率";
            this.jhfplCheckBox.UseVisualStyleBackColor = true;
            this.jhfplCheckBox.CheckedChanged += new System.EventHandler(this.jhfplCheckBox_CheckedChanged);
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
            // jhfpl
            // 
            this.jhfpl.BackColor = System.Drawing.SystemColors.Window;
            this.jhfpl.Enabled = false;
            this.jhfpl.FormatString = "0.00000";
            this.jhfpl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.jhfpl.Location = new System.Drawing.Point(304, 40);
            this.jhfpl.Name = "jhfpl";
            this.jhfpl.Size = new System.Drawing.Size(88, 21);
            this.jhfpl.TabIndex = 7;
            this.jhfpl.Text = "0";
            this.jhfpl.TextType = JalteRel.WinForm.TextType.Number;
            this.jhfpl.Visible = false;
            // 
            // GTHwckToolForm
            // 
            this.AcceptButton = this.button3;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(401, 201);
            this.Controls.Add(this.jhfpl);
            this.Controls.Add(this.AutoAddCheckBox);
            this.Controls.Add(this.inv_no);
            this.Controls.Add(this.inv_noCheckBox);
            this.Controls.Add(this.note);
            this.Controls.Add(this.noteCheckBox);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.ss_year);
            this.Controls.Add(this.jxs_date);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.usd_hlCheckBox);
            this.Controls.Add(this.yb_hlCheckBox);
            this.Controls.Add(this.jhfplCheckBox);
            this.Controls.Add(this.ss_yearCheckBox);
            this.Controls.Add(this.jxs_dateCheckBox);
            this.Controls.Add(this.sb_ymCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTHwckToolForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改工具";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public GTHwckToolForm()
        {
            // This must run first so jxs_date exists before the next line replaces the designer's
            // fixed date with today's date at midnight.
            InitializeComponent();

            //置为当天日期
            this.jxs_date.Value = DateTime.Now.Date;
        }

        private void sb_ymCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking only disables the box and does not clear its text, so a value typed
            // earlier is still there if the box is ticked again.
            this.sb_ym.Enabled = this.sb_ymCheckBox.Checked;
            if (this.sb_ymCheckBox.Checked)
            {
                this.sb_ym.Focus();
                this.sb_ym.SelectAll();
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // Example: invoice number and auto-increment ticked with empty text keeps the form
            // open; with auto-increment unticked, empty text closes it with OK.
            if (this.inv_noCheckBox.Checked && this.AutoAddCheckBox.Checked && this.inv_no.Text == "")
            {
                this.inv_no.Focus();
                MessageBox.Show(this, "请输入出口发票号码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        private void jxs_dateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.jxs_date.Enabled = this.jxs_dateCheckBox.Checked;
            // No SelectAll here, because a DateTimePicker has no text selection to set.
            if (this.jxs_dateCheckBox.Checked)
                this.jxs_date.Focus();
        }

        private void ss_yearCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ss_year.Enabled = this.ss_yearCheckBox.Checked;
            if (this.ss_yearCheckBox.Checked)
            {
                this.ss_year.Focus();
                this.ss_year.SelectAll();
            }
        }

        private void jhfplCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.jhfpl.Enabled = this.jhfplCheckBox.Checked;
            if (this.jhfplCheckBox.Checked)
            {
                this.jhfpl.Focus();
                this.jhfpl.SelectAll();
            }
        }

        private void yb_hlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.yb_hl.Enabled = this.yb_hlCheckBox.Checked;
            if (this.yb_hlCheckBox.Checked)
            {
                this.yb_hl.Focus();
                this.yb_hl.SelectAll();
            }
        }

        private void usd_hlCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.usd_hl.Enabled = this.usd_hlCheckBox.Checked;
            if (this.usd_hlCheckBox.Checked)
            {
                this.usd_hl.Focus();
                this.usd_hl.SelectAll();
            }
        }

        private void noteCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.note.Enabled = this.noteCheckBox.Checked;
            if (this.noteCheckBox.Checked)
            {
                this.note.Focus();
                this.note.SelectAll();
            }
        }

        private void inv_noCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.inv_no.Enabled = this.inv_noCheckBox.Checked;
            // AutoAddCheckBox keeps its Checked value while disabled; button3_Click reads it only
            // together with inv_noCheckBox.Checked.
            this.AutoAddCheckBox.Enabled = this.inv_noCheckBox.Checked;
            if (this.inv_noCheckBox.Checked)
            {
                this.inv_no.Focus();
                this.inv_no.SelectAll();
            }
        }
    }
}
