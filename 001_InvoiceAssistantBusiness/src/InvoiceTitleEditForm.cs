/*
 * Enters or edits one customer record with the fields code, nsrmc, nsrsbh, dzdh, yhzh and memo.
 * The one-argument constructor starts blank. The two-argument constructor fills the boxes from a
 * row and remembers that row in oldrow, so saving reuses its ID. Save builds a fresh one-row table
 * from Server.CreateInvoiceTitleTable and hands it to Server.SaveInvoiceTitle. The Save button
 * closes the dialog with OK, while Save-and-add clears the form for the next entry. Key handlers
 * move focus between fields.
 */
namespace InvoiceAssistant.Business
{
    using Belsadex.Common;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class InvoiceTitleEditForm : Form
    {
        private IContainer components = null;
        private string cpcode = "";
        private TextBox nsrsbh;
        private TextBox yhzh;
        private TextBox dzdh;
        private Label label14;
        private Label label15;
        private Label label18;
        private Label label19;
        private TextBox nsrmc;
        private Button button2;
        private Button button4;
        private Button button1;
        private TextBox code;
        private Label label1;
        private TextBox memo;
        private Label label2;
        private Server serverobj;
        /// <summary>
        /// Set by ShowData and cleared by ClearText. When it is non-null, its ID replaces the 0
        /// placeholder in the saved row.
        /// </summary>
        private DataRow oldrow;

        public InvoiceTitleEditForm(string cpcode)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.serverobj = new Server(cpcode);
        }

        public InvoiceTitleEditForm(string cpcode, DataRow row)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.serverobj = new Server(cpcode);
            // Runs after InitializeComponent because it writes into the text boxes created there.
            this.ShowData(row);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Save(false);
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                this.Save(true);
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ClearText()
        {
            try
            {
                this.code.Text = "";
                this.nsrmc.Text = "";
                this.nsrsbh.Text = "";
                this.dzdh.Text = "";
                this.yhzh.Text = "";
                this.memo.Text = "";
                this.code.Focus();
                // Clearing oldrow means the next save after save-and-add is treated as a new
                // record with ID 0.
                this.oldrow = null;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Enter moves to the next tab stop without wrapping. Backspace moves back only from an
        /// empty or read-only TextBox, so it still deletes text normally elsewhere.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    base.SelectNextControl(sender as Control, true, true, false, false);
                    return;
                case Keys.Back:
                    // An exact type comparison, so TextBox subclasses are not handled here.
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if (((sender as TextBox).Text.Length == 0) || (sender as TextBox).ReadOnly)
                        {
                            base.SelectNextControl(sender as Control, false, true, false, false);
                        }
                    }
                    return;
            }
        }

        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                base.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nsrsbh = new TextBox();
            this.yhzh = new TextBox();
            this.dzdh = new TextBox();
            this.label14 = new Label();
            this.label15 = new Label();
            this.label18 = new Label();
            this.label19 = new Label();
            this.nsrmc = new TextBox();
            this.button2 = new Button();
            this.button4 = new Button();
            this.button1 = new Button();
            this.code = new TextBox();
            this.label1 = new Label();
            this.memo = new TextBox();
            this.label2 = new Label();
            base.SuspendLayout();
            this.nsrsbh.Location = new Point(0x68, 80);
            this.nsrsbh.MaxLength = 0xff;
            this.nsrsbh.Name = "nsrsbh";
            this.nsrsbh.Size = new Size(0x128, 0x15);
            this.nsrsbh.TabIndex = 5;
            this.nsrsbh.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.yhzh.Location = new Point(0x68, 0x90);
            this.yhzh.MaxLength = 0xff;
            this.yhzh.Name = "yhzh";
            this.yhzh.Size = new Size(0x128, 0x15);
            this.yhzh.TabIndex = 9;
            this.yhzh.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.dzdh.Location = new Point(0x68, 0x70);
            this.dzdh.MaxLength = 0xff;
            this.dzdh.Name = "dzdh";
            this.dzdh.Size = new Size(0x128, 0x15);
            this.dzdh.TabIndex = 7;
            this.dzdh.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.label14.AutoSize = true;
            this.label14.Location = new Point(40, 0x34);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x41, 12);
            this.label14.TabIndex = 2;
            this.label14.Text = "客户名称：";
            this.label15.AutoSize = true;
            this.label15.Location = new Point(0x10, 0x54);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x59, 12);
            this.label15.TabIndex = 4;
            this.label15.Text = "纳税人识别号：";
            this.label18.AutoSize = true;
            this.label18.Location = new Point(0x1c, 0x74);
            this.label18.Name = "label18";
            this.label18.Size = new Size(0x4d, 12);
            this.label18.TabIndex = 6;
            this.label18.Text = "地址、电话：";
            this.label19.AutoSize = true;
            this.label19.Location = new Point(0x10, 0x94);
            this.label19.Name = "label19";
            this.label19.Size = new Size(0x59, 12);
            this.label19.TabIndex = 8;
            this.label19.Text = "开户行及账号：";
            this.nsrmc.Location = new Point(0x68, 0x30);
            this.nsrmc.MaxLength = 0xff;
            this.nsrmc.Name = "nsrmc";
            this.nsrmc.Size = new Size(0x128, 0x15);
            this.nsrmc.TabIndex = 3;
            this.nsrmc.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(0x150, 0xf8);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x40, 0x18);
            this.button2.TabIndex = 14;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            this.button4.Location = new Point(0x98, 0xf8);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x68, 0x18);
            this.button4.TabIndex = 12;
            this.button4.Text = "保存并添加(&A)";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.button1.Location = new Point(0x108, 0xf8);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x40, 0x18);
            this.button1.TabIndex = 13;
            this.button1.Text = "保存(&S)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.code.Location = new Point(0x68, 0x10);
            this.code.MaxLength = 50;
            this.code.Name = "code";
            this.code.Size = new Size(0x128, 0x15);
            this.code.TabIndex = 1;
            this.code.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(40, 0x14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "客户编码：";
            this.memo.Location = new Point(0x68, 0xb0);
            this.memo.MaxLength = 0xff;
            this.memo.Multiline = true;
            this.memo.Name = "memo";
            this.memo.Size = new Size(0x128, 0x38);
            this.memo.TabIndex = 11;
            this.memo.KeyDown += new KeyEventHandler(this.ControlKeyDown);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x40, 180);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x29, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "备注：";
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.button2;
            base.ClientSize = new Size(0x1a1, 0x121);
            base.Controls.Add(this.memo);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.code);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.nsrmc);
            base.Controls.Add(this.nsrsbh);
            base.Controls.Add(this.yhzh);
            base.Controls.Add(this.dzdh);
            base.Controls.Add(this.label14);
            base.Controls.Add(this.label15);
            base.Controls.Add(this.label18);
            base.Controls.Add(this.label19);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "InvoiceTitleEditForm";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "客户信息维护";
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void Save(bool isAdd)
        {
            // Only the customer name is required. When it is empty, nothing is saved and focus
            // returns to that box.
            if (this.nsrmc.Text == "")
            {
                MessageBox.Show(this, "请输入客户名称！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.nsrmc.Focus();
            }
            else
            {
                DataTable invoiceTitleTable = this.serverobj.CreateInvoiceTitleTable();
                DataRow row = invoiceTitleTable.NewRow();
                row["ID"] = 0;
                row["cpcode"] = this.cpcode;
                row["code"] = this.code.Text;
                row["nsrmc"] = this.nsrmc.Text;
                row["nsrsbh"] = this.nsrsbh.Text;
                row["dzdh"] = this.dzdh.Text;
                row["yhzh"] = this.yhzh.Text;
                row["memo"] = this.memo.Text;
                invoiceTitleTable.Rows.Add(row);
                // AcceptChanges leaves the row Unchanged. Only an edited record then has its ID
                // column written afterwards, so the two cases reach SaveInvoiceTitle with
                // different row states. For example, a new record stays Unchanged with ID 0.
                invoiceTitleTable.AcceptChanges();
                if (this.oldrow != null)
                {
                    row["ID"] = this.oldrow["ID"];
                }
                this.serverobj.SaveInvoiceTitle(invoiceTitleTable);
                MessageBox.Show(this, "客户信息保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Save-and-add keeps the dialog open and moves focus to nsrmc instead of code.
                // Plain save sets DialogResult to OK, which closes a modal dialog.
                if (isAdd)
                {
                    this.ClearText();
                    this.nsrmc.Focus();
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        private void ShowData(DataRow row)
        {
            try
            {
                this.ClearText();
                // If any of these columns holds DBNull, the cast throws. The catch shows the
                // message, the boxes filled so far keep their text, and oldrow stays null, so a
                // later save counts as new.
                this.code.Text = (string) row["code"];
                this.nsrmc.Text = (string) row["nsrmc"];
                this.nsrsbh.Text = (string) row["nsrsbh"];
                this.dzdh.Text = (string) row["dzdh"];
                this.yhzh.Text = (string) row["yhzh"];
                this.memo.Text = (string) row["memo"];
                this.oldrow = row;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
