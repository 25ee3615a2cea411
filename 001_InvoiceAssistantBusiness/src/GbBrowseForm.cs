/*
 * Loads rows with code, name and enname columns from Server.GetAllGb into a grid and writes edits
 * back through Server.SaveGb. The constructor builds the Server for the given cpcode and a
 * HighSearch filter over the same three columns. The grid stays empty until the filter or refresh
 * button loads data. All three toolbar buttons share one click handler that dispatches on the
 * button's Text, so the captions and the strings compared there must stay identical. Every failure
 * is reported in a message box and never rethrown.
 */
namespace InvoiceAssistant.Business
{
    using JalteRel.WinForm;
    using Belsadex.Common;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class GbBrowseForm : Form
    {
        private IContainer components = null;
        private Server serverobj;
        /// <summary>
        /// Keeps the conditions chosen in its dialog, so ShowData applies the same filter on every
        /// later refresh.
        /// </summary>
        private HighSearch filterObj;
        private string cpcode = "";
        private ToolStrip toolStrip1;
        private DataGridView dataGridView1;
        private ToolStripButton 新建NToolStripButton;
        private ToolStripButton 打开OToolStripButton;
        private ToolStripButton 保存SToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column5;

        public GbBrowseForm(string cpcode)
        {
            this.InitializeComponent();
            this.cpcode = cpcode;
            this.serverobj = new Server(cpcode);
            // Must follow InitializeComponent, because InitFilter copies this.Text, which
            // InitializeComponent sets, into the filter's ProjectName.
            this.InitFilter();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitFilter()
        {
            try
            {
                this.filterObj = new HighSearch(HighSearch.DatabaseType.Mysql);
                this.filterObj.ProjectName = this.Text;
                // Each field pairs a caption with a gbcode-qualified column that matches one of
                // the grid's bound columns.
                Field field = new Field("编码", "gbcode.code", "", DataType.StringType, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("名称", "gbcode.name", "", DataType.StringType, true, false);
                this.filterObj.Fields.Add(field);
                field = new Field("英文名称", "gbcode.enname", "", DataType.StringType, true, false);
                this.filterObj.Fields.Add(field);
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GbBrowseForm));
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            this.toolStrip1 = new ToolStrip();
            this.新建NToolStripButton = new ToolStripButton();
            this.打开OToolStripButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.保存SToolStripButton = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            ((ISupportInitialize) this.dataGridView1).BeginInit();
            base.SuspendLayout();
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.新建NToolStripButton, this.打开OToolStripButton, this.toolStripSeparator1, this.保存SToolStripButton });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(570, 0x19);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.新建NToolStripButton.Image = (Image) resources.GetObject("新建NToolStripButton.Image");
            this.新建NToolStripButton.ImageTransparentColor = Color.Magenta;
            this.新建NToolStripButton.Name = "新建NToolStripButton";
            this.新建NToolStripButton.Size = new Size(0x31, 0x16);
            this.新建NToolStripButton.Text = "筛选";
            this.新建NToolStripButton.Click += new EventHandler(this.toolStrip1_Click);
            this.打开OToolStripButton.Image = (Image) resources.GetObject("打开OToolStripButton.Image");
            this.打开OToolStripButton.ImageTransparentColor = Color.Magenta;
            this.打开OToolStripButton.Name = "打开OToolStripButton";
            this.打开OToolStripButton.Size = new Size(0x31, 0x16);
            this.打开OToolStripButton.Text = "刷新";
            this.打开OToolStripButton.Click += new EventHandler(this.toolStrip1_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 0x19);
            this.保存SToolStripButton.Image = (Image) resources.GetObject("保存SToolStripButton.Image");
            this.保存SToolStripButton.ImageTransparentColor = Color.Magenta;
            this.保存SToolStripButton.Name = "保存SToolStripButton";
            this.保存SToolStripButton.Size = new Size(0x31, 0x16);
            this.保存SToolStripButton.Text = "保存";
            this.保存SToolStripButton.Click += new EventHandler(this.toolStrip1_Click);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            style.BackColor = Color.WhiteSmoke;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = style;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column3, this.Column5 });
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(0, 0x19);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 0x16;
            this.dataGridView1.RowTemplate.Height = 0x17;
            this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new Size(570, 400);
            this.dataGridView1.TabIndex = 1;
            this.Column1.DataPropertyName = "code";
            this.Column1.HeaderText = "编码";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 60;
            this.Column3.DataPropertyName = "name";
            this.Column3.HeaderText = "名称";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column5.DataPropertyName = "enname";
            this.Column5.HeaderText = "英文名称";
            this.Column5.Name = "Column5";
            this.Column5.Width = 120;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(570, 0x1a9);
            base.Controls.Add(this.dataGridView1);
            base.Controls.Add(this.toolStrip1);
            base.Name = "GbBrowseForm";
            this.Text = "国别代码管理";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((ISupportInitialize) this.dataGridView1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void Save()
        {
            try
            {
                // GetChanges returns only the added, modified or deleted rows, or null when
                // nothing changed, in which case Save does nothing and shows no message.
                DataTable changes = (this.dataGridView1.DataSource as DataTable).GetChanges();
                if (changes != null)
                {
                    this.serverobj.SaveGb(changes);
                    MessageBox.Show(this, "数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    changes.AcceptChanges();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ShowData()
        {
            try
            {
                // Assigning a new table replaces the previous DataSource, so any grid edits that
                // were not saved are discarded by refresh or filter.
                DataTable allGb = this.serverobj.GetAllGb(this.filterObj.GetWhereSQL());
                this.dataGridView1.DataSource = allGb;
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Dispatches on the caption: 筛选 opens the filter dialog, 刷新 reloads, 保存 saves, and any
        /// other text does nothing.
        /// </summary>
        private void toolStrip1_Click(object sender, EventArgs e)
        {
            string text = (sender as ToolStripButton).Text;
            if (text != null)
            {
                if (!(text == "筛选"))
                {
                    if (text != "刷新")
                    {
                        if (text != "保存")
                        {
                            return;
                        }
                        this.Save();
                    }
                    else
                    {
                        this.ShowData();
                    }
                    return;
                }
                // Data is reloaded only when the filter dialog is confirmed with OK.
                if (this.filterObj.ShowDialog(this) == DialogResult.OK)
                {
                    this.ShowData();
                }
            }
        }
    }
}
