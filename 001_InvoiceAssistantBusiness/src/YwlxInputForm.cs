/*
 * Lets the user tick any number of business types in a checkbox list loaded from
 * Server.GetAllYwlx. The caller can set YwlxCode to a comma-separated code list before showing the
 * form; those codes are ticked when the form loads. The OK button or Enter rebuilds YwlxCode and
 * YwlxName as comma-separated lists of the ticked rows and returns OK. Escape returns Cancel and
 * leaves both properties as they were.
 */
using Belsadex.Common;
using System;
using System.Data;
using System.Windows.Forms;

namespace InvoiceAssistant.Business
{
    public class YwlxInputForm : System.Windows.Forms.Form
    {
        System.Windows.Forms.ColumnHeader columnHeader1;
        System.Windows.Forms.ColumnHeader columnHeader3;
        System.Windows.Forms.ListView listView1;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Button button1;
        Server serverobj;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Comma-separated codes. Read on load to pre-tick rows, and overwritten by Result.
        /// </summary>
        string ywlxcode = "";
        string ywlxname = "";
        /// <summary>
        /// 业务类型代码
        /// </summary>
        public string YwlxCode
        {
            get
            {
                return ywlxcode;
            }
            set
            {
                ywlxcode = value;
            }
        }
        /// <summary>
        /// 业务类型名称
        /// </summary>
        public string YwlxName
        {
            get
            {
                return ywlxname;
            }
            set
            {
                ywlxname = value;
            }
        }

        public YwlxInputForm(string cpcode)
        {
            InitializeComponent();

            serverobj = new Server(cpcode);
        }

        /// <summary>
        /// 删除所需要的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != components)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(257, 221);
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "业务类型代码";
            this.columnHeader1.Width = 95;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "业务类型名称";
            this.columnHeader3.Width = 130;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 221);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(257, 37);
            this.panel1.TabIndex = 7;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(184, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 27;
            this.button1.Text = "确定(&E)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // YwlxInputForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 258);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YwlxInputForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "请选择业务类型";
            this.Load += new System.EventHandler(this.YwlxInputForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 装载所有业务类型
        /// </summary>
        private void ShowAllYwlx()
        {
            try
            {
                // The rows must have string code and name columns, because both are cast below.
                DataTable data = serverobj.GetAllYwlx("");
                listView1.Items.Clear();
                foreach (DataRow r in data.Rows)
                {
                    string[] ss = new string[listView1.Columns.Count];
                    ss[0] = (string)r["code"];
                    ss[1] = (string)r["name"];
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(ss);

                    if (this.ywlxcode != "")
                    {
                        // Matching is exact per piece. For example, "01,02" ticks codes 01 and 02,
                        // but "01, 02" ticks only 01 because the second piece keeps its leading
                        // space.
                        foreach (string v in ywlxcode.Split(new []{ ',' }))
                        {
                            if (v == (string)r["code"])
                            {
                                lvi.Checked = true;
                                break;
                            }
                        }
                    }

                    // Items.Count is read before the add, so the 1st, 3rd and 5th rows get the
                    // shaded background.
                    if (listView1.Items.Count % 2 == 0)
                        lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                    // Result reads code and name back from this DataRow.
                    lvi.Tag = r;
                    listView1.Items.Add(lvi);
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 获得选择的结果
        /// </summary>
        private void Result()
        {
            // Reset first, so the result reflects only the current ticks. With nothing ticked,
            // both properties become empty but the dialog still returns OK.
            this.ywlxcode = "";
            this.ywlxname = "";

            foreach (System.Windows.Forms.ListViewItem item in listView1.Items)
            {
                if (item.Checked)
                {
                    if (this.ywlxcode != "")
                        this.ywlxcode += ",";
                    // Order follows the list, not the original input. For example, ticked rows
                    // 01/A and 03/C give "01,03" and "A,C".
                    this.ywlxcode += (string)(item.Tag as DataRow)["code"];

                    if (this.ywlxname != "")
                        this.ywlxname += ",";
                    this.ywlxname += (string)(item.Tag as DataRow)["name"];
                }
            }

            this.DialogResult = DialogResult.OK;
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    return;
                case Keys.Enter:
                    Result();
                    break;
            }
        }

        private void YwlxInputForm_Load(object sender, EventArgs e)
        {
            // Pre-ticking uses the YwlxCode value set before the form loads. Setting it later does
            // not change the ticks.
            ShowAllYwlx();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Result();
        }
    }
}
