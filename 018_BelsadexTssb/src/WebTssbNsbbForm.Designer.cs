namespace Belsadex.Tssb
{
    /// <summary>
    /// 增值税纳税申报表数据录入
    /// </summary>
    public partial class WebTssbNsbbForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label1;
        private JalteRel.WinForm.TextBox zzsbddk;
        private System.Windows.Forms.Label label2;
        private JalteRel.WinForm.TextBox qmldse;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.GroupBox groupBox1;
        private JalteRel.WinForm.TextBox zzsbddksqlj;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.ComponentModel.IContainer components = null;

        public WebTssbNsbbForm()
        {
            InitializeComponent();
        }

        /*主表数据*/
        public string ZzsBddkSqLj //"zzsbddksqlj"
        {
            get { return zzsbddksqlj.Text; }
            set { zzsbddksqlj.Text = value; }
        } //免抵退不得抵扣税额截至上月本年累计数
        public string ZzsBddk //"zzsbddk"
        {
            get { return zzsbddk.Text; }
            set { zzsbddk.Text = value; }
        } //免抵退不得抵扣税额当期申报数
        public string Qmldse //"qmldse"
        {
            get { return qmldse.Text; }
            set { qmldse.Text = value; }
        }//期末留抵税额

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.button8 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.zzsbddk = new JalteRel.WinForm.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.qmldse = new JalteRel.WinForm.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.zzsbddksqlj = new JalteRel.WinForm.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // button8
            // 
            this.button8.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button8.Location = new System.Drawing.Point(288, 152);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 8;
            this.button8.Text = "确定";
            this.button8.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "免抵退不得抵扣税额：";
            // 
            // zzsbddk
            // 
            this.zzsbddk.FormatString = "0.00";
            this.zzsbddk.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.zzsbddk.Location = new System.Drawing.Point(296, 56);
            this.zzsbddk.Name = "zzsbddk";
            this.zzsbddk.Size = new System.Drawing.Size(120, 21);
            this.zzsbddk.TabIndex = 5;
            this.zzsbddk.Text = "0";
            this.zzsbddk.TextType = JalteRel.WinForm.TextType.金额;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(48, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "期末留抵税额：";
            // 
            // qmldse
            // 
            this.qmldse.FormatString = "0.00";
            this.qmldse.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.qmldse.Location = new System.Drawing.Point(296, 92);
            this.qmldse.Name = "qmldse";
            this.qmldse.Size = new System.Drawing.Size(120, 21);
            this.qmldse.TabIndex = 7;
            this.qmldse.Text = "0";
            this.qmldse.TextType = JalteRel.WinForm.TextType.金额;
            // 
            // button7
            // 
            this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button7.Location = new System.Drawing.Point(360, 152);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 9;
            this.button7.Text = "取消";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(288, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(136, 120);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "当期申报数";
            // 
            // zzsbddksqlj
            // 
            this.zzsbddksqlj.FormatString = "0.00";
            this.zzsbddksqlj.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.zzsbddksqlj.Location = new System.Drawing.Point(152, 56);
            this.zzsbddksqlj.Name = "zzsbddksqlj";
            this.zzsbddksqlj.Size = new System.Drawing.Size(120, 21);
            this.zzsbddksqlj.TabIndex = 4;
            this.zzsbddksqlj.Text = "0";
            this.zzsbddksqlj.TextType = JalteRel.WinForm.TextType.金额;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(144, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(136, 120);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "截至上月本年累计数";
            // 
            // WebTssbNsbbForm
            // 
            this.AcceptButton = this.button8;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button7;
            this.ClientSize = new System.Drawing.Size(441, 194);
            this.Controls.Add(this.zzsbddksqlj);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.qmldse);
            this.Controls.Add(this.zzsbddk);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebTssbNsbbForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "增值税纳税申报表数据录入";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
