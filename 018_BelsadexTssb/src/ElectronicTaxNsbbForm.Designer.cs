namespace Belsadex.Tssb
{
    partial class ElectronicTaxNsbbForm
    {
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label1;
        private JalteRel.WinForm.TextBox zzsbddkselj;
        private System.Windows.Forms.Label label2;
        private JalteRel.WinForm.TextBox qmldse;
        private System.Windows.Forms.Button button7;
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
            this.button8 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.zzsbddkselj = new JalteRel.WinForm.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.qmldse = new JalteRel.WinForm.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button8
            // 
            this.button8.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button8.Location = new System.Drawing.Point(160, 104);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 8;
            this.button8.Text = "确定";
            this.button8.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "免抵退不得抵扣税额累加：";
            // 
            // zzsbddkselj
            // 
            this.zzsbddkselj.FormatString = "0.00";
            this.zzsbddkselj.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.zzsbddkselj.Location = new System.Drawing.Point(176, 24);
            this.zzsbddkselj.Name = "zzsbddkselj";
            this.zzsbddkselj.Size = new System.Drawing.Size(120, 21);
            this.zzsbddkselj.TabIndex = 5;
            this.zzsbddkselj.Text = "0";
            this.zzsbddkselj.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(84, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "期末留抵税额：";
            // 
            // qmldse
            // 
            this.qmldse.FormatString = "0.00";
            this.qmldse.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qmldse.Location = new System.Drawing.Point(176, 64);
            this.qmldse.Name = "qmldse";
            this.qmldse.Size = new System.Drawing.Size(120, 21);
            this.qmldse.TabIndex = 7;
            this.qmldse.Text = "0";
            this.qmldse.TextType = JalteRel.WinForm.TextType.Number;
            // 
            // button7
            // 
            this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button7.Location = new System.Drawing.Point(232, 104);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 9;
            this.button7.Text = "取消";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // ElectronicTaxNsbbForm
            // 
            this.AcceptButton = this.button8;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button7;
            this.ClientSize = new System.Drawing.Size(321, 153);
            this.Controls.Add(this.qmldse);
            this.Controls.Add(this.zzsbddkselj);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElectronicTaxNsbbForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "增值税纳税申报表数据录入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
