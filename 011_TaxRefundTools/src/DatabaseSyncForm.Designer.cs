using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace TaxRefundTools
{
 partial class DatabaseSyncForm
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
  /// 设计器支持所需的方法 - 不要
  /// 使用代码编辑器修改此方法的内容。
  /// </summary>
  private void InitializeComponent()
  {
   SCDataCheck = new CheckBox();
   WMDataCheck = new CheckBox();
   button2 = new Button();
   button3 = new Button();
   progressBar1 = new ProgressBar();
   MessageLabel = new Label();
   backgroundWorker1 = new BackgroundWorker();
   panel1 = new Panel();
   BicodeCheck = new CheckBox();
   BgdCheck = new CheckBox();
   ZyfpCheck = new CheckBox();
   groupBox1 = new GroupBox();
   DataMode0 = new RadioButton();
   DataMode1 = new RadioButton();
   button1 = new Button();
   groupBox2 = new GroupBox();
   EndDate = new DateTimePicker();
   StartDate = new DateTimePicker();
   label9 = new Label();
   panel1.SuspendLayout();
   groupBox1.SuspendLayout();
   groupBox2.SuspendLayout();
   this.SuspendLayout();
   // 
   // SCDataCheck
   // 
   SCDataCheck.AutoSize = true;
   SCDataCheck.Checked = true;
   SCDataCheck.CheckState = CheckState.Checked;
   SCDataCheck.Location = new System.Drawing.Point(16, 48);
   SCDataCheck.Name = "SCDataCheck";
   SCDataCheck.Size = new System.Drawing.Size(120, 16);
   SCDataCheck.TabIndex = 0;
   SCDataCheck.Text = "生产企业申报数据";
   SCDataCheck.UseVisualStyleBackColor = true;
   // 
   // WMDataCheck
   // 
   WMDataCheck.AutoSize = true;
   WMDataCheck.Checked = true;
   WMDataCheck.CheckState = CheckState.Checked;
   WMDataCheck.Location = new System.Drawing.Point(144, 48);
   WMDataCheck.Name = "WMDataCheck";
   WMDataCheck.Size = new System.Drawing.Size(120, 16);
   WMDataCheck.TabIndex = 1;
   WMDataCheck.Text = "外贸企业申报数据";
   WMDataCheck.UseVisualStyleBackColor = true;
   // 
   // button2
   // 
   button2.DialogResult = DialogResult.Cancel;
   button2.Location = new System.Drawing.Point(280, 192);
   button2.Name = "button2";
   button2.Size = new System.Drawing.Size(80, 24);
   button2.TabIndex = 17;
   button2.Text = "取消";
   button2.UseVisualStyleBackColor = true;
   // 
   // button3
   // 
   button3.Location = new System.Drawing.Point(192, 192);
   button3.Name = "button3";
   button3.Size = new System.Drawing.Size(80, 24);
   button3.TabIndex = 16;
   button3.Text = "开始同步";
   button3.UseVisualStyleBackColor = true;
   button3.Click += button3_Click;
   // 
   // progressBar1
   // 
   progressBar1.Dock = DockStyle.Bottom;
   progressBar1.Location = new System.Drawing.Point(0, 204);
   progressBar1.Maximum = 5;
   progressBar1.Name = "progressBar1";
   progressBar1.Size = new System.Drawing.Size(365, 18);
   progressBar1.TabIndex = 21;
   progressBar1.Visible = false;
   // 
   // MessageLabel
   // 
   MessageLabel.BackColor = Color.Transparent;
   MessageLabel.Dock = DockStyle.Bottom;
   MessageLabel.Location = new System.Drawing.Point(0, 183);
   MessageLabel.Name = "MessageLabel";
   MessageLabel.Size = new System.Drawing.Size(365, 21);
   MessageLabel.TabIndex = 22;
   MessageLabel.Text = "正在读取需要转换的数据表列表......";
   MessageLabel.TextAlign = ContentAlignment.MiddleCenter;
   MessageLabel.Visible = false;
   // 
   // backgroundWorker1
   // 
   backgroundWorker1.DoWork += backgroundWorker1_DoWork;
   backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
   // 
   // panel1
   // 
   panel1.Controls.Add(this.groupBox2);
   panel1.Controls.Add(this.BicodeCheck);
   panel1.Controls.Add(this.BgdCheck);
   panel1.Controls.Add(this.ZyfpCheck);
   panel1.Controls.Add(this.groupBox1);
   panel1.Controls.Add(WMDataCheck);
   panel1.Controls.Add(SCDataCheck);
   panel1.Dock = DockStyle.Top;
   panel1.Location = new System.Drawing.Point(0, 0);
   panel1.Name = "panel1";
   panel1.Size = new System.Drawing.Size(365, 176);
   panel1.TabIndex = 23;
   // 
   // BicodeCheck
   // 
   BicodeCheck.AutoSize = true;
   BicodeCheck.Checked = true;
   BicodeCheck.CheckState = CheckState.Checked;
   BicodeCheck.Location = new System.Drawing.Point(16, 16);
   BicodeCheck.Name = "BicodeCheck";
   BicodeCheck.Size = new System.Drawing.Size(96, 16);
   BicodeCheck.TabIndex = 30;
   BicodeCheck.Text = "币别汇率数据";
   BicodeCheck.UseVisualStyleBackColor = true;
   // 
   // BgdCheck
   // 
   BgdCheck.AutoSize = true;
   BgdCheck.Checked = true;
   BgdCheck.CheckState = CheckState.Checked;
   BgdCheck.Location = new System.Drawing.Point(144, 16);
   BgdCheck.Name = "BgdCheck";
   BgdCheck.Size = new System.Drawing.Size(84, 16);
   BgdCheck.TabIndex = 28;
   BgdCheck.Text = "报关单数据";
   BgdCheck.UseVisualStyleBackColor = true;
   // 
   // ZyfpCheck
   // 
   ZyfpCheck.AutoSize = true;
   ZyfpCheck.Checked = true;
   ZyfpCheck.CheckState = CheckState.Checked;
   ZyfpCheck.Location = new System.Drawing.Point(264, 16);
   ZyfpCheck.Name = "ZyfpCheck";
   ZyfpCheck.Size = new System.Drawing.Size(96, 16);
   ZyfpCheck.TabIndex = 29;
   ZyfpCheck.Text = "专用发票数据";
   ZyfpCheck.UseVisualStyleBackColor = true;
   // 
   // groupBox1
   // 
   groupBox1.Controls.Add(DataMode0);
   groupBox1.Controls.Add(DataMode1);
   groupBox1.Location = new System.Drawing.Point(8, 136);
   groupBox1.Name = "groupBox1";
   groupBox1.Size = new System.Drawing.Size(352, 40);
   groupBox1.TabIndex = 27;
   groupBox1.TabStop = false;
   // 
   // DataMode0
   // 
   DataMode0.AutoSize = true;
   DataMode0.Checked = true;
   DataMode0.Location = new System.Drawing.Point(8, 16);
   DataMode0.Name = "DataMode0";
   DataMode0.Size = new System.Drawing.Size(131, 16);
   DataMode0.TabIndex = 25;
   DataMode0.TabStop = true;
   DataMode0.Text = "本地数据同步至云端";
   DataMode0.UseVisualStyleBackColor = true;
   // 
   // DataMode1
   // 
   DataMode1.AutoSize = true;
   DataMode1.Location = new System.Drawing.Point(216, 16);
   DataMode1.Name = "DataMode1";
   DataMode1.Size = new System.Drawing.Size(131, 16);
   DataMode1.TabIndex = 26;
   DataMode1.Text = "云端数据同步至本地";
   DataMode1.UseVisualStyleBackColor = true;
   // 
   // button1
   // 
   button1.Location = new System.Drawing.Point(0, 120);
   button1.Name = "button1";
   button1.Size = new System.Drawing.Size(75, 23);
   button1.TabIndex = 24;
   button1.Text = "button1";
   button1.UseVisualStyleBackColor = true;
   button1.Visible = false;
   button1.Click += button1_Click;
   // 
   // groupBox2
   // 
   groupBox2.Controls.Add(EndDate);
   groupBox2.Controls.Add(StartDate);
   groupBox2.Controls.Add(label9);
   groupBox2.Location = new System.Drawing.Point(8, 80);
   groupBox2.Name = "groupBox2";
   groupBox2.Size = new System.Drawing.Size(352, 56);
   groupBox2.TabIndex = 31;
   groupBox2.TabStop = false;
   groupBox2.Text = "日期区间";
   // 
   // EndDate
   // 
   EndDate.CustomFormat = "yyyy-MM-dd";
   EndDate.Format = DateTimePickerFormat.Custom;
   EndDate.Location = new System.Drawing.Point(188, 24);
   EndDate.Name = "EndDate";
   EndDate.Size = new System.Drawing.Size(88, 21);
   EndDate.TabIndex = 8;
   EndDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
   // 
   // StartDate
   // 
   StartDate.CustomFormat = "yyyy-MM-dd";
   StartDate.Format = DateTimePickerFormat.Custom;
   StartDate.Location = new System.Drawing.Point(76, 24);
   StartDate.Name = "StartDate";
   StartDate.Size = new System.Drawing.Size(88, 21);
   StartDate.TabIndex = 7;
   StartDate.Value = new System.DateTime(2010, 1, 10, 0, 0, 0, 0);
   // 
   // label9
   // 
   label9.AutoSize = true;
   label9.Location = new System.Drawing.Point(168, 28);
   label9.Name = "label9";
   label9.Size = new System.Drawing.Size(17, 12);
   label9.TabIndex = 9;
   label9.Text = "至";
   // 
   // DatabaseSyncForm
   // 
   this.AcceptButton = this.button3;
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
   this.AutoScaleMode = AutoScaleMode.Font;
   this.CancelButton = this.button2;
   this.ClientSize = new System.Drawing.Size(365, 222);
   this.ControlBox = false;
   this.Controls.Add(this.button1);
   this.Controls.Add(this.button2);
   this.Controls.Add(this.button3);
   this.Controls.Add(this.MessageLabel);
   this.Controls.Add(this.progressBar1);
   this.Controls.Add(this.panel1);
   this.FormBorderStyle = FormBorderStyle.FixedSingle;
   this.MaximizeBox = false;
   this.MinimizeBox = false;
   this.Name = "DatabaseSyncForm";
   this.ShowIcon = false;
   this.ShowInTaskbar = false;
   this.StartPosition = FormStartPosition.CenterScreen;
   this.Text = "系统数据同步";
   this.Load += DatabaseSyncForm_Load;
   panel1.ResumeLayout(false);
   panel1.PerformLayout();
   groupBox1.ResumeLayout(false);
   groupBox1.PerformLayout();
   groupBox2.ResumeLayout(false);
   groupBox2.PerformLayout();
   this.ResumeLayout(false);
  }
  #endregion
 }
}
