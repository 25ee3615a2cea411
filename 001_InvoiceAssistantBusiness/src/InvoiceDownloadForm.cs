using System;
using System.Windows.Forms;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 选择导入的日期范围：SDate 至 EDate（默认本月1日至今天）。TitleName、FieldName 改标题与日期栏名称。
    /// </summary>
    public class InvoiceDownloadForm : System.Windows.Forms.Form
    {
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.DateTimePicker sdate;
        System.Windows.Forms.DateTimePicker edate;
        System.Windows.Forms.Button button1;
        System.Windows.Forms.Button button2;

        public InvoiceDownloadForm()
        {
            InitializeComponent();
            sdate.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            edate.Value = DateTime.Today;
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string TitleName
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// 日期栏名称
        /// </summary>
        public string FieldName
        {
            get { return label1.Text.TrimEnd('：'); }
            set { label1.Text = value + "："; }
        }

        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime SDate
        {
            get { return sdate.Value.Date; }
        }

        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime EDate
        {
            get { return edate.Value.Date; }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.sdate = new System.Windows.Forms.DateTimePicker();
            this.edate = new System.Windows.Forms.DateTimePicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 20);
            this.label1.Text = "开票日期：";
            this.sdate.Location = new System.Drawing.Point(84, 16);
            this.sdate.Size = new System.Drawing.Size(112, 21);
            this.sdate.CustomFormat = "yyyy-MM-dd";
            this.sdate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(200, 20);
            this.label2.Text = "至";
            this.edate.Location = new System.Drawing.Point(220, 16);
            this.edate.Size = new System.Drawing.Size(112, 21);
            this.edate.CustomFormat = "yyyy-MM-dd";
            this.edate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(196, 52);
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.Text = "确定(&E)";
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(268, 52);
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.Text = "取消(&C)";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 88);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label1, this.sdate, this.label2, this.edate, this.button1, this.button2 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "开具发票导入";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
