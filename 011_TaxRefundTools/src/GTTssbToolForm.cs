/*
 * A modal dialog in which each check box switches its paired input on or off, so the user picks
 * which fields to set and the values to give them. The constructor builds the controls, keeps
 * cpcode, creates a Server for it and fills the note drop-down with salesperson rows. The OK
 * button closes the dialog with DialogResult.OK unless the relation-number check fails. Cancel
 * closes it through button2 or the Escape key. The inputs are public fields, so their values stay
 * readable on the form instance after it closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Service;

namespace TaxRefundTools
{
    public class GTTssbToolForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed both to the Server constructor and to GetAllSalesMan.
        /// </summary>
        private string cpcode = "";
        private string ewmcode = "";
        private Server serverobj;
        private VersionType VersionType;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        public System.Windows.Forms.CheckBox sb_ymCheckBox;
        public System.Windows.Forms.TextBox ldlp_no;
        public System.Windows.Forms.TextBox sb_pc;
        public System.Windows.Forms.TextBox sb_ym;
        public System.Windows.Forms.CheckBox sb_pcCheckBox;
        public System.Windows.Forms.CheckBox ldlp_noCheckBox;
        public System.Windows.Forms.CheckBox AutoAddCheckBox;
        public System.Windows.Forms.CheckBox err_levCheckBox;
        public System.Windows.Forms.ComboBox err_lev;
        public JalteRel.WinForm.TextBox usd_hl;
        public JalteRel.WinForm.TextBox yb_hl;
        public System.Windows.Forms.CheckBox usd_hlCheckBox;
        public System.Windows.Forms.CheckBox yb_hlCheckBox;
        public System.Windows.Forms.CheckBox noteCheckBox;
        public JalteRel.WinForm.ComboBox note;
        /// <summary>
        /// Unlike the other check boxes, this one has no paired input and no CheckedChanged
        /// handler.
        /// </summary>
        public System.Windows.Forms.CheckBox inv_noCheckBox;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public GTTssbToolForm(string cpcode, VersionType versionType)
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            // InitializeComponent must run first so that note exists before GetSalesMan fills it.
            this.cpcode = cpcode;
            this.VersionType = versionType;
            // serverobj has to be set before GetSalesMan, which calls it.
            serverobj = new Server(cpcode);
            GetSalesMan();
        }

        /// <summary>
        /// 获取营业员信息
        /// </summary>
        void GetSalesMan()
        {
            try
            {
                DataTable dt = serverobj.GetAllSalesMan(cpcode, "");

                // Clearing first makes the list reflect only the rows loaded by this call.
                note.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row adds one item built from IDNumber and fullname. A DBNull in either
                    // column makes the string cast throw, which leaves the rows added so far in
                    // the list and skips setting Tag.
                    note.Items.Add(0, (string)dr["IDNumber"], (string)dr["fullname"]);
                }

                // The whole table is kept on Tag so the rows behind the items stay reachable from
                // the control.
                note.Tag = dt;
            }
            catch (Exception ex)
            {
                // The error is only shown, and the constructor then goes on, so the form opens
                // with an empty or partial list.
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void sb_ymCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking disables the input but keeps its text. Checking focuses it and selects
            // all, so typing replaces the old value.
            sb_ym.Enabled = sb_ymCheckBox.Checked;
            if (sb_ymCheckBox.Checked)
            {
                sb_ym.Focus();
                sb_ym.SelectAll();
            }
        }

        private void sb_pcCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            sb_pc.Enabled = sb_pcCheckBox.Checked;
            if (sb_pcCheckBox.Checked)
            {
                sb_pc.Focus();
                sb_pc.SelectAll();
            }
        }

        private void ldlp_noCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            ldlp_no.Enabled = ldlp_noCheckBox.Checked;
            // AutoAddCheckBox starts checked, and that state stays while it is disabled.
            AutoAddCheckBox.Enabled = ldlp_noCheckBox.Checked;
            if (ldlp_noCheckBox.Checked)
            {
                ldlp_no.Focus();
                ldlp_no.SelectAll();
            }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            // A blank relation number is rejected only when both ldlp_noCheckBox and
            // AutoAddCheckBox are checked. In every other case, setting DialogResult closes the
            // modal dialog.
            if (ldlp_noCheckBox.Checked && AutoAddCheckBox.Checked && ldlp_no.Text == "")
            {
                ldlp_no.Focus();
                MessageBox.Show(this, "请输入关联号！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            }
            else
                DialogResult = DialogResult.OK;//关闭窗体返回参数
        }

        private void err_levCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            err_lev.Enabled = err_levCheckBox.Checked;
            if (err_levCheckBox.Checked)
            {
                err_lev.Focus();
                // With nothing selected, index 0 is chosen, which is the empty-string item, so
                // checking the box alone yields "" until E or W is picked.
                if (err_lev.SelectedIndex == -1) err_lev.SelectedIndex = 0;
            }
        }

        private void yb_hlCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            yb_hl.Enabled = yb_hlCheckBox.Checked;
            if (yb_hlCheckBox.Checked)
            {
                yb_hl.Focus();
                yb_hl.SelectAll();
            }
        }

        private void usd_hlCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            usd_hl.Enabled = usd_hlCheckBox.Checked;
            if (usd_hlCheckBox.Checked)
            {
                usd_hl.Focus();
                usd_hl.SelectAll();
            }
        }

        private void noteCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            note.Enabled = noteCheckBox.Checked;
            if (noteCheckBox.Checked)
            {
                note.Focus();
                note.SelectAll();
            }
        }

        #region 代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so here it stays null and this branch
            // is skipped.
            if (disposing && (components != null))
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
            this.sb_ymCheckBox = new System.Windows.Forms.CheckBox();
            this.ldlp_no = new System.Windows.Forms.TextBox();
            this.sb_pc = new System.Windows.Forms.TextBox();
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.sb_pcCheckBox = new System.Windows.Forms.CheckBox();
            this.ldlp_noCheckBox = new System.Windows.Forms.CheckBox();
            this.AutoAddCheckBox = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.err_levCheckBox = new System.Windows.Forms.CheckBox();
            this.err_lev = new System.Windows.Forms.ComboBox();
            this.usd_hl = new JalteRel.WinForm.TextBox();
            this.yb_hl = new JalteRel.WinForm.TextBox();
            this.usd_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.yb_hlCheckBox = new System.Windows.Forms.CheckBox();
            this.noteCheckBox = new System.Windows.Forms.CheckBox();
            this.note = new JalteRel.WinForm.ComboBox();
            this.inv_noCheckBox = new System.Windows.Forms.CheckBox();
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
            // ldlp_no
            // 
            this.ldlp_no.Enabled = false;
            this.ldlp_no.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.ldlp_no.Location = new System.Drawing.Point(80, 72);
            this.ldlp_no.MaxLength = 6;
            this.ldlp_no.Name = "ldlp_no";
            this.ldlp_no.Size = new System.Drawing.Size(88, 21);
            this.ldlp_no.TabIndex = 5;
            // 
            // sb_pc
            // 
            this.sb_pc.Enabled = false;
            this.sb_pc.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sb_pc.Location = new System.Drawing.Point(80, 40);
            this.sb_pc.MaxLength = 3;
            this.sb_pc.Name = "sb_pc";
            this.sb_pc.Size = new System.Drawing.Size(24, 21);
            this.sb_pc.TabIndex = 3;
            // 
            // sb_ym
            // 
            this.sb_ym.Enabled = false;
            this.sb_ym.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.sb_ym.Location = new System.Drawing.Point(80, 8);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(56, 21);
            this.sb_ym.TabIndex = 1;
            // 
            // sb_pcCheckBox
            // 
            this.sb_pcCheckBox.AutoSize = true;
            this.sb_pcCheckBox.Location = new System.Drawing.Point(8, 43);
            this.sb_pcCheckBox.Name = "sb_pcCheckBox";
            this.sb_pcCheckBox.Size = new System.Drawing.Size(72, 16);
            this.sb_pcCheckBox.TabIndex = 2;
            this.sb_pcCheckBox.Text = "批\u3000\u3000次";
            this.sb_pcCheckBox.UseVisualStyleBackColor = true;
            this.sb_pcCheckBox.CheckedChanged += new System.EventHandler(this.sb_pcCheckBox_CheckedChanged);
            // 
            // ldlp_noCheckBox
            // 
            this.ldlp_noCheckBox.AutoSize = true;
            this.ldlp_noCheckBox.Location = new System.Drawing.Point(8, 75);
            this.ldlp_noCheckBox.Name = "ldlp_noCheckBox";
            this.ldlp_noCheckBox.Size = new System.Drawing.Size(72, 16);
            this.ldlp_noCheckBox.TabIndex = 4;
            this.ldlp_noCheckBox.Text = "关 联 号";
            this.ldlp_noCheckBox.UseVisualStyleBackColor = true;
            this.ldlp_noCheckBox.CheckedChanged += new System.EventHandler(this.ldlp_noCheckBox_CheckedChanged);
            // 
            // AutoAddCheckBox
            // 
            this.AutoAddCheckBox.AutoSize = true;
            this.AutoAddCheckBox.Checked = true;
            this.AutoAddCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoAddCheckBox.Enabled = false;
            this.AutoAddCheckBox.Location = new System.Drawing.Point(176, 75);
            this.AutoAddCheckBox.Name = "AutoAddCheckBox";
            this.AutoAddCheckBox.Size = new System.Drawing.Size(72, 16);
            this.AutoAddCheckBox.TabIndex = 6;
            this.AutoAddCheckBox.Text = "自动递增";
            this.AutoAddCheckBox.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(176, 264);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 17;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(104, 264);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 16;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // err_levCheckBox
            // 
            this.err_levCheckBox.AutoSize = true;
            this.err_levCheckBox.Location = new System.Drawing.Point(8, 203);
            this.err_levCheckBox.Name = "err_levCheckBox";
            this.err_levCheckBox.Size = new System.Drawing.Size(72, 16);
            this.err_levCheckBox.TabIndex = 13;
            this.err_levCheckBox.Text = "错误级别";
            this.err_levCheckBox.UseVisualStyleBackColor = true;
            this.err_levCheckBox.CheckedChanged += new System.EventHandler(this.err_levCheckBox_CheckedChanged);
            // 
            // err_lev
            // 
            this.err_lev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.err_lev.Enabled = false;
            this.err_lev.FormattingEnabled = true;
            this.err_lev.Items.AddRange(new object[] {
            "",
            "E",
            "W"});
            this.err_lev.Location = new System.Drawing.Point(80, 200);
            this.err_lev.Name = "err_lev";
            this.err_lev.Size = new System.Drawing.Size(160, 20);
            this.err_lev.TabIndex = 14;
            // 
            // usd_hl
            // 
            this.usd_hl.BackColor = System.Drawing.SystemColors.Window;
            this.usd_hl.Enabled = false;
            this.usd_hl.FormatString = "0.00000";
            this.usd_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.usd_hl.Location = new System.Drawing.Point(80, 136);
            this.usd_hl.Name = "usd_hl";
            this.usd_hl.Size = new System.Drawing.Size(160, 21);
            this.usd_hl.TabIndex = 10;
            this.usd_hl.Text = "0";
            this.usd_hl.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // yb_hl
            // 
            this.yb_hl.Enabled = false;
            this.yb_hl.FormatString = "0.00000";
            this.yb_hl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.yb_hl.Location = new System.Drawing.Point(80, 104);
            this.yb_hl.Name = "yb_hl";
            this.yb_hl.Size = new System.Drawing.Size(160, 21);
            this.yb_hl.TabIndex = 8;
            this.yb_hl.Text = "0";
            this.yb_hl.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // usd_hlCheckBox
            // 
            this.usd_hlCheckBox.AutoSize = true;
            this.usd_hlCheckBox.Location = new System.Drawing.Point(8, 139);
            this.usd_hlCheckBox.Name = "usd_hlCheckBox";
            this.usd_hlCheckBox.Size = new System.Drawing.Size(72, 16);
            this.usd_hlCheckBox.TabIndex = 9;
            this.usd_hlCheckBox.Text = "美元汇率";
            this.usd_hlCheckBox.UseVisualStyleBackColor = true;
            this.usd_hlCheckBox.CheckedChanged += new System.EventHandler(this.usd_hlCheckBox_CheckedChanged);
            // 
            // yb_hlCheckBox
            // 
            this.yb_hlCheckBox.AutoSize = true;
            this.yb_hlCheckBox.Location = new System.Drawing.Point(8, 107);
            this.yb_hlCheckBox.Name = "yb_hlCheckBox";
            this.yb_hlCheckBox.Size = new System.Drawing.Size(72, 16);
            this.yb_hlCheckBox.TabIndex = 7;
            this.yb_hlCheckBox.Text = "原币汇率";
            this.yb_hlCheckBox.UseVisualStyleBackColor = true;
            this.yb_hlCheckBox.CheckedChanged += new System.EventHandler(this.yb_hlCheckBox_CheckedChanged);
            // 
            // noteCheckBox
            // 
            this.noteCheckBox.AutoSize = true;
            this.noteCheckBox.Location = new System.Drawing.Point(8, 170);
            this.noteCheckBox.Name = "noteCheckBox";
            this.noteCheckBox.Size = new System.Drawing.Size(72, 16);
            this.noteCheckBox.TabIndex = 11;
            this.noteCheckBox.Text = "备\u3000\u3000注";
            this.noteCheckBox.UseVisualStyleBackColor = true;
            this.noteCheckBox.CheckedChanged += new System.EventHandler(this.noteCheckBox_CheckedChanged);
            // 
            // note
            // 
            this.note.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.note.DropDownStyle = JalteRel.WinForm.DropDownType.DropText;
            this.note.DropDownWidth = 250;
            this.note.Enabled = false;
            this.note.FormattingEnabled = true;
            this.note.Location = new System.Drawing.Point(80, 168);
            this.note.MinMatchLength = 0;
            this.note.Name = "note";
            this.note.ShowTextStyle = JalteRel.WinForm.ShowTextType.All;
            this.note.Size = new System.Drawing.Size(160, 20);
            this.note.SpaceLength = 5;
            this.note.TabIndex = 12;
            this.note.Wildcard = "*";
            // 
            // inv_noCheckBox
            // 
            this.inv_noCheckBox.AutoSize = true;
            this.inv_noCheckBox.Location = new System.Drawing.Point(8, 232);
            this.inv_noCheckBox.Name = "inv_noCheckBox";
            this.inv_noCheckBox.Size = new System.Drawing.Size(222, 16);
            this.inv_noCheckBox.TabIndex = 15;
            this.inv_noCheckBox.Text = "出口发票号码=扩展信息出口发票号码";
            this.inv_noCheckBox.UseVisualStyleBackColor = true;
            // 
            // GTTssbToolForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(249, 297);
            this.Controls.Add(this.inv_noCheckBox);
            this.Controls.Add(this.note);
            this.Controls.Add(this.noteCheckBox);
            this.Controls.Add(this.usd_hl);
            this.Controls.Add(this.yb_hl);
            this.Controls.Add(this.usd_hlCheckBox);
            this.Controls.Add(this.err_lev);
            this.Controls.Add(this.err_levCheckBox);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.ldlp_no);
            this.Controls.Add(this.sb_pc);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.AutoAddCheckBox);
            this.Controls.Add(this.ldlp_noCheckBox);
            this.Controls.Add(this.sb_pcCheckBox);
            this.Controls.Add(this.sb_ymCheckBox);
            this.Controls.Add(this.yb_hlCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GTTssbToolForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "批量修改工具";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
    }
}
