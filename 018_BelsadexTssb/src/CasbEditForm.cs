using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 预约正式申报：选择预约申报日期
    /// </summary>
    public class CasbEditForm : Form
    {
        private Label label1;
        private Label label2;
        private TextBox sbYmText;
        private DateTimePicker sbDatePicker;
        private Button button1;
        private Button button2;
        private System.ComponentModel.IContainer components = null;

        public CasbEditForm(string sb_ym, string sb_pc)
        {
            InitializeComponent();
            this.sbYmText.Text = sb_pc == "" ? sb_ym : sb_ym + "-" + sb_pc;
            this.sbDatePicker.MinDate = DateTime.Today;
        }

        /// <summary>
        /// 预约申报日期
        /// </summary>
        public DateTime sb_date
        {
            get { return this.sbDatePicker.Value.Date; }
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
            this.sbYmText = new System.Windows.Forms.TextBox();
            this.sbDatePicker = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Text = "申报所属期：";
            this.sbYmText.Location = new System.Drawing.Point(104, 16);
            this.sbYmText.ReadOnly = true;
            this.sbYmText.Size = new System.Drawing.Size(120, 21);
            this.sbYmText.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 52);
            this.label2.Text = "预约申报日期：";
            this.sbDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.sbDatePicker.Location = new System.Drawing.Point(104, 48);
            this.sbDatePicker.Size = new System.Drawing.Size(120, 21);
            this.sbDatePicker.TabIndex = 2;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(40, 88);
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(136, 88);
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(244, 129);
            this.Controls.AddRange(new Control[] { this.label1, this.sbYmText, this.label2, this.sbDatePicker, this.button1, this.button2 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CasbEditForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "预约正式申报";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
