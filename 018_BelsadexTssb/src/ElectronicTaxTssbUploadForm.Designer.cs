namespace Belsadex.Tssb
{
    partial class ElectronicTaxTssbUploadForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.SCShCheckBox = new System.Windows.Forms.CheckBox();
            this.SCCksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.scFileName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button3 = new System.Windows.Forms.Button();
            this.MakeAllCheckBox = new System.Windows.Forms.CheckBox();
            this.HwckCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.ShCheckBox = new System.Windows.Forms.CheckBox();
            this.CjsbCheckBox = new System.Windows.Forms.CheckBox();
            this.wmFileName = new System.Windows.Forms.TextBox();
            this.CksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.CkCheckBox = new System.Windows.Forms.CheckBox();
            this.JhCheckBox = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.wzfFileName = new System.Windows.Forms.TextBox();
            this.WzfCksptzCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.DbtsCheckBox = new System.Windows.Forms.CheckBox();
            this.HzCheckBox = new System.Windows.Forms.CheckBox();
            this.NsbbCheckBox = new System.Windows.Forms.CheckBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button1 = new System.Windows.Forms.Button();
            this.closeWindowTimer = new System.Windows.Forms.Timer(this.components);
            this.SCCysmCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(392, 144);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.SCCysmCheckBox);
            this.tabPage1.Controls.Add(this.SCShCheckBox);
            this.tabPage1.Controls.Add(this.SCCksptzCheckBox);
            this.tabPage1.Controls.Add(this.scFileName);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.MakeAllCheckBox);
            this.tabPage1.Controls.Add(this.HwckCheckBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(384, 118);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "生产企业";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // SCShCheckBox
            // 
            this.SCShCheckBox.AutoSize = true;
            this.SCShCheckBox.Checked = true;
            this.SCShCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SCShCheckBox.Location = new System.Drawing.Point(272, 56);
            this.SCShCheckBox.Name = "SCShCheckBox";
            this.SCShCheckBox.Size = new System.Drawing.Size(108, 16);
            this.SCShCheckBox.TabIndex = 5;
            this.SCShCheckBox.Tag = "0301001010";
            this.SCShCheckBox.Text = "出口收汇申报表";
            this.SCShCheckBox.UseVisualStyleBackColor = true;
            // 
            // SCCksptzCheckBox
            // 
            this.SCCksptzCheckBox.AutoSize = true;
            this.SCCksptzCheckBox.Checked = true;
            this.SCCksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SCCksptzCheckBox.Location = new System.Drawing.Point(144, 56);
            this.SCCksptzCheckBox.Name = "SCCksptzCheckBox";
            this.SCCksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.SCCksptzCheckBox.TabIndex = 4;
            this.SCCksptzCheckBox.Tag = "0301001010";
            this.SCCksptzCheckBox.Text = "海关商品码调整表";
            this.SCCksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // scFileName
            // 
            this.scFileName.Location = new System.Drawing.Point(96, 16);
            this.scFileName.Name = "scFileName";
            this.scFileName.ReadOnly = true;
            this.scFileName.Size = new System.Drawing.Size(248, 21);
            this.scFileName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "正式申报文件：";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(344, 16);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(32, 23);
            this.button3.TabIndex = 2;
            this.button3.Text = "…";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // MakeAllCheckBox
            // 
            this.MakeAllCheckBox.AutoSize = true;
            this.MakeAllCheckBox.Checked = true;
            this.MakeAllCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MakeAllCheckBox.Location = new System.Drawing.Point(144, 88);
            this.MakeAllCheckBox.Name = "MakeAllCheckBox";
            this.MakeAllCheckBox.Size = new System.Drawing.Size(144, 16);
            this.MakeAllCheckBox.TabIndex = 7;
            this.MakeAllCheckBox.Text = "自动生成免抵退汇总表";
            this.MakeAllCheckBox.UseVisualStyleBackColor = true;
            // 
            // HwckCheckBox
            // 
            this.HwckCheckBox.AutoSize = true;
            this.HwckCheckBox.Checked = true;
            this.HwckCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.HwckCheckBox.Location = new System.Drawing.Point(8, 56);
            this.HwckCheckBox.Name = "HwckCheckBox";
            this.HwckCheckBox.Size = new System.Drawing.Size(132, 16);
            this.HwckCheckBox.TabIndex = 3;
            this.HwckCheckBox.Text = "出口货物明细申报表";
            this.HwckCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.ShCheckBox);
            this.tabPage2.Controls.Add(this.CjsbCheckBox);
            this.tabPage2.Controls.Add(this.wmFileName);
            this.tabPage2.Controls.Add(this.CksptzCheckBox);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.CkCheckBox);
            this.tabPage2.Controls.Add(this.JhCheckBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(384, 118);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "外贸企业";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // ShCheckBox
            // 
            this.ShCheckBox.AutoSize = true;
            this.ShCheckBox.Checked = true;
            this.ShCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShCheckBox.Location = new System.Drawing.Point(8, 88);
            this.ShCheckBox.Name = "ShCheckBox";
            this.ShCheckBox.Size = new System.Drawing.Size(108, 16);
            this.ShCheckBox.TabIndex = 6;
            this.ShCheckBox.Tag = "0301001010";
            this.ShCheckBox.Text = "出口收汇申报表";
            this.ShCheckBox.UseVisualStyleBackColor = true;
            // 
            // CjsbCheckBox
            // 
            this.CjsbCheckBox.AutoSize = true;
            this.CjsbCheckBox.Checked = true;
            this.CjsbCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CjsbCheckBox.Location = new System.Drawing.Point(128, 88);
            this.CjsbCheckBox.Name = "CjsbCheckBox";
            this.CjsbCheckBox.Size = new System.Drawing.Size(120, 16);
            this.CjsbCheckBox.TabIndex = 7;
            this.CjsbCheckBox.Tag = "0301001010";
            this.CjsbCheckBox.Text = "免退税冲减申报表";
            this.CjsbCheckBox.UseVisualStyleBackColor = true;
            // 
            // wmFileName
            // 
            this.wmFileName.Location = new System.Drawing.Point(96, 16);
            this.wmFileName.Name = "wmFileName";
            this.wmFileName.ReadOnly = true;
            this.wmFileName.Size = new System.Drawing.Size(248, 21);
            this.wmFileName.TabIndex = 1;
            // 
            // CksptzCheckBox
            // 
            this.CksptzCheckBox.AutoSize = true;
            this.CksptzCheckBox.Checked = true;
            this.CksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CksptzCheckBox.Location = new System.Drawing.Point(256, 56);
            this.CksptzCheckBox.Name = "CksptzCheckBox";
            this.CksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.CksptzCheckBox.TabIndex = 5;
            this.CksptzCheckBox.Tag = "0301001010";
            this.CksptzCheckBox.Text = "海关商品码调整表";
            this.CksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(89, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "正式申报文件：";
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(344, 16);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(32, 23);
            this.button5.TabIndex = 2;
            this.button5.Text = "…";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // CkCheckBox
            // 
            this.CkCheckBox.AutoSize = true;
            this.CkCheckBox.Checked = true;
            this.CkCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkCheckBox.Location = new System.Drawing.Point(8, 56);
            this.CkCheckBox.Name = "CkCheckBox";
            this.CkCheckBox.Size = new System.Drawing.Size(108, 16);
            this.CkCheckBox.TabIndex = 3;
            this.CkCheckBox.Tag = "0301001010";
            this.CkCheckBox.Text = "出口明细申报表";
            this.CkCheckBox.UseVisualStyleBackColor = true;
            // 
            // JhCheckBox
            // 
            this.JhCheckBox.AutoSize = true;
            this.JhCheckBox.Checked = true;
            this.JhCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.JhCheckBox.Location = new System.Drawing.Point(128, 56);
            this.JhCheckBox.Name = "JhCheckBox";
            this.JhCheckBox.Size = new System.Drawing.Size(108, 16);
            this.JhCheckBox.TabIndex = 4;
            this.JhCheckBox.Tag = "0301001009";
            this.JhCheckBox.Text = "进货明细申报表";
            this.JhCheckBox.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.wzfFileName);
            this.tabPage3.Controls.Add(this.WzfCksptzCheckBox);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.Controls.Add(this.button2);
            this.tabPage3.Controls.Add(this.DbtsCheckBox);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(384, 118);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "外贸综合服务企业";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // wzfFileName
            // 
            this.wzfFileName.Location = new System.Drawing.Point(96, 16);
            this.wzfFileName.Name = "wzfFileName";
            this.wzfFileName.ReadOnly = true;
            this.wzfFileName.Size = new System.Drawing.Size(248, 21);
            this.wzfFileName.TabIndex = 7;
            // 
            // WzfCksptzCheckBox
            // 
            this.WzfCksptzCheckBox.AutoSize = true;
            this.WzfCksptzCheckBox.Checked = true;
            this.WzfCksptzCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.WzfCksptzCheckBox.Location = new System.Drawing.Point(192, 72);
            this.WzfCksptzCheckBox.Name = "WzfCksptzCheckBox";
            this.WzfCksptzCheckBox.Size = new System.Drawing.Size(120, 16);
            this.WzfCksptzCheckBox.TabIndex = 11;
            this.WzfCksptzCheckBox.Tag = "0310001004";
            this.WzfCksptzCheckBox.Text = "海关商品码调整表";
            this.WzfCksptzCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 6;
            this.label1.Text = "正式申报文件：";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(344, 16);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(32, 23);
            this.button2.TabIndex = 8;
            this.button2.Text = "…";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // DbtsCheckBox
            // 
            this.DbtsCheckBox.AutoSize = true;
            this.DbtsCheckBox.Checked = true;
            this.DbtsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DbtsCheckBox.Location = new System.Drawing.Point(8, 72);
            this.DbtsCheckBox.Name = "DbtsCheckBox";
            this.DbtsCheckBox.Size = new System.Drawing.Size(132, 16);
            this.DbtsCheckBox.TabIndex = 9;
            this.DbtsCheckBox.Tag = "0310001001";
            this.DbtsCheckBox.Text = "代办退税明细申报表";
            this.DbtsCheckBox.UseVisualStyleBackColor = true;
            // 
            // HzCheckBox
            // 
            this.HzCheckBox.AutoSize = true;
            this.HzCheckBox.Location = new System.Drawing.Point(144, 176);
            this.HzCheckBox.Name = "HzCheckBox";
            this.HzCheckBox.Size = new System.Drawing.Size(108, 16);
            this.HzCheckBox.TabIndex = 8;
            this.HzCheckBox.Tag = "0301001008";
            this.HzCheckBox.Text = "退税汇总申报表";
            this.HzCheckBox.UseVisualStyleBackColor = true;
            this.HzCheckBox.Visible = false;
            // 
            // NsbbCheckBox
            // 
            this.NsbbCheckBox.AutoSize = true;
            this.NsbbCheckBox.Location = new System.Drawing.Point(92, 158);
            this.NsbbCheckBox.Name = "NsbbCheckBox";
            this.NsbbCheckBox.Size = new System.Drawing.Size(120, 16);
            this.NsbbCheckBox.TabIndex = 6;
            this.NsbbCheckBox.Text = "增值税纳税申报表";
            this.NsbbCheckBox.UseVisualStyleBackColor = true;
            this.NsbbCheckBox.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "出口退税申报文件|*.XML";
            this.openFileDialog1.Title = "请选择正式申报文件";
            // 
            // button7
            // 
            this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button7.Location = new System.Drawing.Point(336, 160);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(64, 24);
            this.button7.TabIndex = 20;
            this.button7.Text = "取消";
            this.button7.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(264, 160);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(64, 24);
            this.button8.TabIndex = 19;
            this.button8.Text = "上传";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(8, 160);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 21;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // closeWindowTimer
            // 
            this.closeWindowTimer.Interval = 500;
            this.closeWindowTimer.Tick += new System.EventHandler(this.closeWindowTimer_Tick);
            // 
            // SCCysmCheckBox
            // 
            this.SCCysmCheckBox.AutoSize = true;
            this.SCCysmCheckBox.Checked = true;
            this.SCCysmCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SCCysmCheckBox.Location = new System.Drawing.Point(8, 88);
            this.SCCysmCheckBox.Name = "SCCysmCheckBox";
            this.SCCysmCheckBox.Size = new System.Drawing.Size(120, 16);
            this.SCCysmCheckBox.TabIndex = 8;
            this.SCCysmCheckBox.Tag = "";
            this.SCCysmCheckBox.Text = "离岸价差异说明表";
            this.SCCysmCheckBox.UseVisualStyleBackColor = true;
            // 
            // ElectronicTaxTssbUploadForm
            // 
            this.AcceptButton = this.button8;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button7;
            this.ClientSize = new System.Drawing.Size(409, 193);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.NsbbCheckBox);
            this.Controls.Add(this.HzCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElectronicTaxTssbUploadForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "电子税务局<退税申报数据上传>";
            this.Load += new System.EventHandler(this.ElectronicTaxTssbUploadForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
