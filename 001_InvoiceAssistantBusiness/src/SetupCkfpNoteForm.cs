using System;
using System.Windows.Forms;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 出口发票备注模板：Note 为模板文本；双击右侧的占位符插入到光标处（开票时由报关单数据替换）。
    /// </summary>
    public class SetupCkfpNoteForm : System.Windows.Forms.Form
    {
        System.Windows.Forms.TextBox note;
        System.Windows.Forms.ListBox fields;
        System.Windows.Forms.Button button1;
        System.Windows.Forms.Button button2;

        public SetupCkfpNoteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 备注模板
        /// </summary>
        public string Note
        {
            get { return note.Text; }
            set { note.Text = value; }
        }

        private void InitializeComponent()
        {
            this.note = new System.Windows.Forms.TextBox();
            this.fields = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.note.Location = new System.Drawing.Point(8, 8);
            this.note.MaxLength = 255;
            this.note.Multiline = true;
            this.note.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.note.Size = new System.Drawing.Size(360, 224);
            // The placeholders that the invoice note is filled from (CkfpForm.MakeFpNote, GetCkfpFactory).
            this.fields.Items.AddRange(new object[] { "{报关单编号}", "{出口日期}", "{出口额}", "{出口总额}", "{汇率}", "{币种}", "{币种简称}", "{合同号}", "{运单号}", "{目的国}", "{手册号}", "{贸易方式}", "{成交方式}", "{运费}", "{保费}" });
            this.fields.Location = new System.Drawing.Point(376, 8);
            this.fields.Size = new System.Drawing.Size(112, 232);
            this.fields.DoubleClick += new System.EventHandler(this.fields_DoubleClick);
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(352, 244);
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.Text = "确定(&E)";
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(424, 244);
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.Text = "取消(&C)";
            this.CancelButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 276);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.note, this.fields, this.button1, this.button2 });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出口发票备注设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void fields_DoubleClick(object sender, EventArgs e)
        {
            if (fields.SelectedItem == null) return;
            note.SelectedText = (string)fields.SelectedItem;
            note.Focus();
        }
    }
}
