/*
 * Shows a read-only list of export customs declarations and, for one input type, special VAT
 * invoices, ticking each where the Server lookup BdDzxx reports stored electronic data. The
 * constructor must run first, since it builds that Server from cpcode. Each InitDzxx overload then
 * clears the list, walks its input lists in order, queries the Server per number and appends one
 * row. The overloads differ only in input type, how the declaration number is formed and whether
 * invoice rows follow.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Belsadex.Common;
using Belsadex.Service;
using TaxRefundTools;

namespace TaxRefundTools {
    /// <summary>
    /// Summary description for DzxxViewForm.
    /// </summary>
    public class DzxxViewForm : System.Windows.Forms.Form {
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        /// <summary>
        /// No images are added; it is set as SmallImageList so that, in Details view, rows take its
        /// 16-pixel height.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Built once from cpcode in the constructor; every BdDzxx lookup in the InitDzxx overloads
        /// goes through it.
        /// </summary>
        private Belsadex.Common.Server serverobj;
        private VersionType VersionType;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader12,
            this.columnHeader6});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(552, 364);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 6;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "单证类型";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "单证号码";
            this.columnHeader3.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "报关单信息";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "认证信息";
            this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader12.Width = 70;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "稽核信息";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader6.Width = 70;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // DzxxViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 364);
            this.Controls.Add(this.listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DzxxViewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "电子信息查看器";
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private string cpcode = "";

        public DzxxViewForm(string cpcode, VersionType versionType) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.cpcode = cpcode;
            this.VersionType = versionType;
            serverobj = new Server(cpcode);
        }

        /// <summary>
        /// Fills declaration rows from TssbList, then invoice rows from TsjhList. Any exception
        /// ends filling silently, keeping rows already added.
        /// </summary>
        public void InitDzxx(WMTssb wmvalue) {
            try {
                listView1.Items.Clear();
                foreach (TssbData item in wmvalue.TssbList) {
                    // Sized from the column count (five), so cells left unset stay null and show
                    // blank.
                    string[] subitems = new string[listView1.Columns.Count];
                    subitems[0] = "出口货物报关单";
                    // Joins the first nine characters of bsm with bgd_no, e.g. bsm "ABCDEFGHIJK"
                    // and bgd_no "123" give "ABCDEFGHI123"; a bsm shorter than nine characters
                    // throws here.
                    subitems[1] = wmvalue.bsm.Substring(0, 9) + item.bgd_no;
                    // Only a result of 0 leaves the cell blank; any other value shows a tick.
                    if (serverobj.BdDzxx("01", subitems[1]) == 0) subitems[2] = ""; else subitems[2] = "√";
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(subitems);
                    // Count is read before the add, so rows 1, 3, 5… (counts 0, 2, 4) are shaded;
                    // the count runs across both groups.
                    if (listView1.Items.Count % 2 == 0) lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                    listView1.Items.Add(lvi);
                }
                foreach (TssbData item in wmvalue.TsjhList) {
                    string[] subitems = new string[listView1.Columns.Count];
                    subitems[0] = "增值税专用发票";
                    subitems[1] = item.zyfp_no;
                    subitems[2] = "";
                    // 1 ticks column 3, 2 ticks column 4, 3 ticks both; any other value leaves
                    // both null, shown empty.
                    switch (serverobj.BdDzxx("02", subitems[1])) {
                        case 1:
                            subitems[3] = "√";
                            subitems[4] = "";
                            break;
                        case 2:
                            subitems[3] = "";
                            subitems[4] = "√";
                            break;
                        case 3:
                            subitems[3] = "√";
                            subitems[4] = "√";
                            break;
                    }
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(subitems);
                    if (listView1.Items.Count % 2 == 0) lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                    listView1.Items.Add(lvi);
                }
            } catch {
            }
        }

        /// <summary>
        /// Like the WMTssb declaration part, but bgd_no is used as it stands with no bsm prefix,
        /// and no invoice rows follow.
        /// </summary>
        public void InitDzxx(HwckTssb scvalue) {
            try {
                listView1.Items.Clear();
                foreach (TssbData item in scvalue.TssbList) {
                    string[] subitems = new string[listView1.Columns.Count];
                    subitems[0] = "出口货物报关单";
                    subitems[1] = item.bgd_no;
                    if (serverobj.BdDzxx("01", subitems[1]) == 0) subitems[2] = ""; else subitems[2] = "√";
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(subitems);
                    if (listView1.Items.Count % 2 == 0) lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                    listView1.Items.Add(lvi);
                }
            } catch {
            }
        }
        /// <summary>
        /// Same body as the HwckTssb overload; only the input type differs.
        /// </summary>
        public void InitDzxx(CkfpTssb scvalue) {
            try {
                listView1.Items.Clear();
                foreach (TssbData item in scvalue.TssbList) {
                    string[] subitems = new string[listView1.Columns.Count];
                    subitems[0] = "出口货物报关单";
                    subitems[1] = item.bgd_no;
                    if (serverobj.BdDzxx("01", subitems[1]) == 0) subitems[2] = ""; else subitems[2] = "√";
                    System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(subitems);
                    if (listView1.Items.Count % 2 == 0) lvi.BackColor = System.Drawing.Color.WhiteSmoke;
                    listView1.Items.Add(lvi);
                }
            } catch {
            }
        }
    }
}
