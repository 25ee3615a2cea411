using System;
using System.Windows.Forms;

namespace TaxAssistant
{
    /// <summary>
    /// 报关单下载：出口日期区间、每次查询的天数和要下载的文档。
    /// </summary>
    public class BgdDownloadMiniForm : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private DateTimePicker startDatePicker;
        private DateTimePicker endDatePicker;
        private ComboBox rateComboBox;
        private CheckBox bgdCheck;
        private CheckBox noticeCheck;
        private CheckBox bgdhwsbCheck;
        private Button okButton;
        private Button cancelButton;
        private System.ComponentModel.IContainer components = null;

        public BgdDownloadMiniForm()
        {
            InitializeComponent();
            this.startDatePicker.Value = DateTime.Now.Date.AddMonths(-1);
            this.endDatePicker.Value = DateTime.Now.Date;
            this.rateComboBox.SelectedIndex = 0;
        }

        public DateTime StartDate
        {
            get { return this.startDatePicker.Value.Date; }
        }

        public DateTime EndDate
        {
            get { return this.endDatePicker.Value.Date; }
        }

        /// <summary>
        /// 每次查询的天数
        /// </summary>
        public int Rate
        {
            get { return int.Parse(this.rateComboBox.Text); }
        }

        public bool BgdCheck
        {
            get { return this.bgdCheck.Checked; }
        }

        public bool NoticeCheck
        {
            get { return this.noticeCheck.Checked; }
        }

        public bool BgdHwsbCheck
        {
            get { return this.bgdhwsbCheck.Checked; }
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.rateComboBox = new System.Windows.Forms.ComboBox();
            this.bgdCheck = new System.Windows.Forms.CheckBox();
            this.noticeCheck = new System.Windows.Forms.CheckBox();
            this.bgdhwsbCheck = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Text = "出口日期：";
            // 
            // startDatePicker
            // 
            this.startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.startDatePicker.Location = new System.Drawing.Point(88, 16);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.Size = new System.Drawing.Size(110, 21);
            this.startDatePicker.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(204, 20);
            this.label2.Name = "label2";
            this.label2.Text = "至";
            // 
            // endDatePicker
            // 
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.endDatePicker.Location = new System.Drawing.Point(228, 16);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(110, 21);
            this.endDatePicker.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 52);
            this.label3.Name = "label3";
            this.label3.Text = "周期(天)：";
            // 
            // rateComboBox
            // 
            this.rateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rateComboBox.Items.AddRange(new object[] { "30", "15", "7", "5", "3", "2", "1" });
            this.rateComboBox.Location = new System.Drawing.Point(88, 48);
            this.rateComboBox.Name = "rateComboBox";
            this.rateComboBox.Size = new System.Drawing.Size(60, 20);
            this.rateComboBox.TabIndex = 2;
            // 
            // bgdCheck
            // 
            this.bgdCheck.AutoSize = true;
            this.bgdCheck.Checked = true;
            this.bgdCheck.Location = new System.Drawing.Point(18, 84);
            this.bgdCheck.Name = "bgdCheck";
            this.bgdCheck.TabIndex = 3;
            this.bgdCheck.Text = "报关单PDF";
            // 
            // noticeCheck
            // 
            this.noticeCheck.AutoSize = true;
            this.noticeCheck.Checked = true;
            this.noticeCheck.Location = new System.Drawing.Point(118, 84);
            this.noticeCheck.Name = "noticeCheck";
            this.noticeCheck.TabIndex = 4;
            this.noticeCheck.Text = "放行通知单PDF";
            // 
            // bgdhwsbCheck
            // 
            this.bgdhwsbCheck.AutoSize = true;
            this.bgdhwsbCheck.Checked = true;
            this.bgdhwsbCheck.Location = new System.Drawing.Point(230, 84);
            this.bgdhwsbCheck.Name = "bgdhwsbCheck";
            this.bgdhwsbCheck.TabIndex = 5;
            this.bgdhwsbCheck.Text = "报关单横版PDF";
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(182, 120);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "确定";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(263, 120);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "取消";
            // 
            // BgdDownloadMiniForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(356, 158);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.startDatePicker);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rateComboBox);
            this.Controls.Add(this.bgdCheck);
            this.Controls.Add(this.noticeCheck);
            this.Controls.Add(this.bgdhwsbCheck);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BgdDownloadMiniForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "报关单数据下载";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
