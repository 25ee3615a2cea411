using System;
using System.Data;
using System.Windows.Forms;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 代码选择：列出代码表（code、name 两列），双击或确定后由 Code、Name 返回所选一项。
    /// 调用方先设置 Text（标题）和当前的 Code、Name。
    /// </summary>
    public class CodeNameInputForm : System.Windows.Forms.Form
    {
        System.Windows.Forms.ColumnHeader columnHeader1;
        System.Windows.Forms.ColumnHeader columnHeader2;
        System.Windows.Forms.ListView listView1;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Button button1;
        System.Windows.Forms.Button button2;
        DataTable table;
        string code = "";
        string name = "";

        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public new string Name
        {
            get { return name; }
            set { name = value; }
        }

        public CodeNameInputForm(DataTable table)
        {
            InitializeComponent();
            this.table = table;
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.button1_Click);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.columnHeader1.Text = "代码";
            this.columnHeader1.Width = 60;
            this.columnHeader2.Text = "名称";
            this.columnHeader2.Width = 300;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Size = new System.Drawing.Size(384, 37);
            this.button1.Location = new System.Drawing.Point(240, 8);
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.Text = "确定(&E)";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(312, 8);
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.Text = "取消(&C)";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 320);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.CodeNameInputForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 装载代码表，选中当前代码
        /// </summary>
        private void CodeNameInputForm_Load(object sender, EventArgs e)
        {
            listView1.Items.Clear();
            foreach (DataRow r in table.Rows)
            {
                ListViewItem lvi = new ListViewItem(new string[] { (string)r["code"], (string)r["name"] });
                if (listView1.Items.Count % 2 == 0)
                    lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                listView1.Items.Add(lvi);
                if ((string)r["code"] == code)
                {
                    lvi.Selected = true;
                    lvi.EnsureVisible();
                }
            }
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) button1_Click(sender, e);
        }

        /// <summary>
        /// 取所选一项；未选时不关闭
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;
            code = listView1.SelectedItems[0].SubItems[0].Text;
            name = listView1.SelectedItems[0].SubItems[1].Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
