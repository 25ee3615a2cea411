using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 输入申报所属期和申报批次
    /// </summary>
    public class SbYmPcForm : Form
    {
        private Label label1;
        private Label label2;
        private TextBox sbYmText;
        private TextBox sbPcText;
        private Button button1;
        private Button button2;
        private System.ComponentModel.IContainer components = null;

        public SbYmPcForm(string sb_ym, string sb_pc)
        {
            InitializeComponent();
            this.sbYmText.Text = sb_ym;
            this.sbPcText.Text = sb_pc;
        }

        /// <summary>
        /// 申报所属期(yyyyMM)
        /// </summary>
        public string sb_ym
        {
            get { return this.sbYmText.Text.Trim(); }
        }

        /// <summary>
        /// 申报批次
        /// </summary>
        public string sb_pc
        {
            get { return this.sbPcText.Text.Trim(); }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DateTime ym;
            if (!DateTime.TryParseExact(this.sb_ym, "yyyyMM", null, System.Globalization.DateTimeStyles.None, out ym))
            {
                MessageBox.Show(this, "申报所属期格式应为yyyyMM！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.sbYmText.Focus();
            }
            else
                this.DialogResult = DialogResult.OK;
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
            this.sbPcText = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Text = "申报所属期：";
            this.sbYmText.Location = new System.Drawing.Point(96, 16);
            this.sbYmText.MaxLength = 6;
            this.sbYmText.Name = "sbYmText";
            this.sbYmText.Size = new System.Drawing.Size(96, 21);
            this.sbYmText.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 52);
            this.label2.Text = "申报批次：";
            this.sbPcText.Location = new System.Drawing.Point(96, 48);
            this.sbPcText.MaxLength = 3;
            this.sbPcText.Name = "sbPcText";
            this.sbPcText.Size = new System.Drawing.Size(96, 21);
            this.sbPcText.TabIndex = 2;
            this.button1.Location = new System.Drawing.Point(24, 88);
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(120, 88);
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(212, 129);
            this.Controls.AddRange(new Control[] { this.label1, this.sbYmText, this.label2, this.sbPcText, this.button1, this.button2 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SbYmPcForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "申报所属期及批次";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
