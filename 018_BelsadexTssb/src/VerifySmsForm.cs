/*
 * A small fixed-size modal dialog that shows a read-only phone number and asks for an SMS code,
 * with an OK and a Cancel button. OK closes the dialog with DialogResult.OK only when the code box
 * is not empty. Cancel, or the Esc key, closes it with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    public class VerifySmsForm : Form
    {
        private Button button2;
        private Button button1;
        private TextBox PhoneNumber;
        private Label label39;
        private TextBox VerifyCode;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        public VerifySmsForm()
        {
            InitializeComponent();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            // An empty code keeps the dialog open: it shows a prompt and moves focus back to the
            // code box instead of setting DialogResult.
            if (this.VerifyCode.Text == "")
            {
                MessageBox.Show(this, "请输入验证码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.VerifyCode.Focus();
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button2 carries DialogResult.Cancel and is the form's CancelButton, so it closes the
        /// form without a handler; button1 has no DialogResult and closes the form only through
        /// button1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.PhoneNumber = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.VerifyCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(112, 96);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 4;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(24, 96);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 3;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // PhoneNumber
            // 
            this.PhoneNumber.Location = new System.Drawing.Point(64, 16);
            this.PhoneNumber.Name = "PhoneNumber";
            this.PhoneNumber.ReadOnly = true;
            this.PhoneNumber.Size = new System.Drawing.Size(120, 21);
            this.PhoneNumber.TabIndex = 6;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(16, 20);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(53, 12);
            this.label39.TabIndex = 5;
            this.label39.Text = "手机号：";
            // 
            // VerifyCode
            // 
            this.VerifyCode.Location = new System.Drawing.Point(64, 56);
            this.VerifyCode.Name = "VerifyCode";
            this.VerifyCode.Size = new System.Drawing.Size(120, 21);
            this.VerifyCode.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "验证码：";
            // 
            // VerifySmsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(201, 137);
            this.Controls.Add(this.VerifyCode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.PhoneNumber);
            this.Controls.Add(this.label39);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VerifySmsForm";
            this.ShowIcon = false;
            this.Text = "请输入短信验证码";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
