using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Service;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 出口发票：字段、构造函数与表格编辑辅助方法（controls as InitializeComponent creates them）
    /// </summary>
    public partial class CkfpForm : Form
    {
        /// <summary>
        /// Column positions of the receipt table shTable, as ShowControl_sh edits them.
        /// </summary>
        private enum ColumnIndex_sh { sh_bgd_no = 0, sh_sb_no = 1, sh_srpz_no = 2, sh_sh_date = 3, sh_biname = 4, sh_sh_yb_amt = 5, sh_yb_amt = 6, sh_yb_hl = 7, sh_rmb_amt = 8, sh_fh_user = 9, sh_fjksfh_yy = 10, sh_htsh_date = 16 }

        Server serverobj;
        CkfpTssb scObj;
        Point MousePoint = new Point(0, 0);
        int ColIndex = 0;
        int RowIndex = 0;
        VersionType VersionType;
        string cpcode = "";
        DataRow config;//配置文件
        bool isEdit = false;
        int BgdMatchLength = 5;//默认5位
        private InvoiceAssistant.AutomaticInvoicing.AutomaticInvoicing autoimport = new InvoiceAssistant.AutomaticInvoicing.AutomaticInvoicing();

        private JalteRel.WinForm.ComboBox bsm;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox inv_no;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox hgdjc_no;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox ss_year;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox sb_ym;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker jxs_date;
        private JalteRel.WinForm.TextBox usd_hl;
        private System.Windows.Forms.Label label10;
        private JalteRel.WinForm.TextBox yb_hl;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ListView BgdTable;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader columnHeader42;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader45;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.Label label13;
        private JalteRel.WinForm.ComboBox cmcode;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox dlzm_no;
        private JalteRel.WinForm.ComboBox sb_flag;
        private System.Windows.Forms.TextBox ggxh;
        private JalteRel.WinForm.ComboBox swcmcode;
        private System.Windows.Forms.ListView hzTable;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader39;
        private System.Windows.Forms.ColumnHeader columnHeader46;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.ColumnHeader columnHeader43;
        private System.Windows.Forms.ColumnHeader columnHeader44;
        private System.Windows.Forms.TextBox hgcmname;
        private System.Windows.Forms.TextBox bgd_no;
        private JalteRel.WinForm.TextBox qnt;
        private JalteRel.WinForm.TextBox yb_amt;
        private JalteRel.WinForm.ComboBox ywlx;
        private System.Windows.Forms.TabPage tabPage3;
        private JalteRel.WinForm.TextBox sh_rmb_amt;
        private JalteRel.WinForm.TextBox sh_stsh_rmb_amt;
        private JalteRel.WinForm.TextBox sh_fjksfh_yy;
        private JalteRel.WinForm.TextBox sh_fh_user;
        private JalteRel.WinForm.TextBox sh_yb_amt;
        private System.Windows.Forms.DateTimePicker sh_htsh_date;
        private JalteRel.WinForm.TextBox sh_ht_no;
        private System.Windows.Forms.DateTimePicker sh_date;
        private JalteRel.WinForm.ComboBox sh_bicode;
        private JalteRel.WinForm.TextBox sh_note;
        private JalteRel.WinForm.TextBox sh_yb_hl;
        private JalteRel.WinForm.TextBox sh_sh_yb_amt;
        private JalteRel.WinForm.ComboBox busicode;
        private JalteRel.WinForm.TextBox srpz_no;
        private JalteRel.WinForm.ComboBox sh_bgd_no;
        private System.Windows.Forms.ListView shhzTable;
        private System.Windows.Forms.ColumnHeader columnHeader47;
        private System.Windows.Forms.ColumnHeader columnHeader48;
        private System.Windows.Forms.ColumnHeader columnHeader49;
        private System.Windows.Forms.ColumnHeader columnHeader69;
        private System.Windows.Forms.ColumnHeader columnHeader50;
        private System.Windows.Forms.ColumnHeader columnHeader51;
        private System.Windows.Forms.ColumnHeader columnHeader52;
        private System.Windows.Forms.ColumnHeader columnHeader77;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader53;
        private System.Windows.Forms.ColumnHeader columnHeader54;
        private System.Windows.Forms.ColumnHeader columnHeader70;
        private System.Windows.Forms.ColumnHeader columnHeader71;
        private System.Windows.Forms.ColumnHeader columnHeader72;
        private System.Windows.Forms.ColumnHeader columnHeader73;
        private System.Windows.Forms.ColumnHeader columnHeader74;
        private System.Windows.Forms.ColumnHeader columnHeader75;
        private System.Windows.Forms.ColumnHeader columnHeader76;
        private System.Windows.Forms.ColumnHeader columnHeader55;
        private System.Windows.Forms.ListView shTable;
        private System.Windows.Forms.ColumnHeader columnHeader56;
        private System.Windows.Forms.ColumnHeader columnHeader68;
        private System.Windows.Forms.ColumnHeader columnHeader57;
        private System.Windows.Forms.ColumnHeader columnHeader58;
        private System.Windows.Forms.ColumnHeader columnHeader59;
        private System.Windows.Forms.ColumnHeader columnHeader60;
        private System.Windows.Forms.ColumnHeader columnHeader61;
        private System.Windows.Forms.ColumnHeader columnHeader62;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader63;
        private System.Windows.Forms.ColumnHeader columnHeader64;
        private System.Windows.Forms.ColumnHeader columnHeader65;
        private System.Windows.Forms.ColumnHeader columnHeader66;
        private System.Windows.Forms.ColumnHeader columnHeader67;
        private System.Windows.Forms.ColumnHeader columnHeader78;
        private System.Windows.Forms.ColumnHeader columnHeader79;
        private System.Windows.Forms.ColumnHeader columnHeader80;
        private System.Windows.Forms.ColumnHeader columnHeader81;
        private System.Windows.Forms.ColumnHeader columnHeader82;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.DateTimePicker lj_date;
        private JalteRel.WinForm.ComboBox bicode;
        private System.Windows.Forms.TextBox bf_amt;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox yf_amt;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox cjname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox kjCheck;
        private System.Windows.Forms.Timer ScanCodeTimer;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox gfnsrsbh;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox gfdzdh;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox gfyhzh;
        private System.Windows.Forms.Label label19;
        private JalteRel.WinForm.ComboBox salesMan;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox1;
        private JalteRel.WinForm.ComboBox gfnsrmc;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripMenuItem CkfpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TssbToolStripMenuItem;
        private System.Windows.Forms.TextBox fpbz;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.CheckBox AutoOutputCheckBox;
        private System.Windows.Forms.CheckBox AutoImportCheckBox;
        private System.Windows.Forms.CheckBox gfnsrmcCheck;
        private System.Windows.Forms.CheckBox CustomBzCheckBox;
        private JalteRel.WinForm.TextBox jhfpl;
        private JalteRel.WinForm.TextBox gngjmsycljg;
        private System.Windows.Forms.Label label22;
        private System.ComponentModel.IContainer components = null;

        public CkfpForm(string cpcode, VersionType versionType)
        {
            InitializeComponent();
            this.cpcode = cpcode;
            VersionType = versionType;
            serverobj = new Server(cpcode);
            config = Server.GetConfiguration();
            // The choice that gfnsrmcCheck_CheckedChanged saves is read back here.
            gfnsrmcCheck.Checked = Server.GetAppSettings("GfnsrmcCheck") != "False";
            GetAllBicode();
            GetAllYwlx();
            GetAllSwCmcode();
            GetSalesMan();
            //记销售日期：当月15号之后取本月末，否则取上月末
            if (DateTime.Now.Day > 15)
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
            else
                jxs_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
            InitLite();
        }

        /// <summary>
        /// 新增：为指定报关单开具出口发票
        /// </summary>
        public CkfpForm(string cpcode, VersionType versionType, string bsm)
            : this(cpcode, versionType)
        {
            GetCksh(false);
            Add();
            Getbgd(bsm);
            // Selecting the declaration loads its header and lines (bsm_SelectedItemChanged).
            DataTable dt = (DataTable)this.bsm.Tag;
            if (dt != null && dt.Rows.Count > 0)
                this.bsm.SelectedItem = new ItemStruct(0, bsm, (string)dt.Rows[0]["hxd_no"] + (string)dt.Rows[0]["ht_no"]);
        }

        /// <summary>
        /// 修改：显示已保存的出口发票；报关单不可更换，保存时沿用原发票编码
        /// </summary>
        public CkfpForm(string cpcode, VersionType versionType, CkfpTssb value)
            : this(cpcode, versionType)
        {
            GetCksh(true);
            ShowData(value);
            bsm.Enabled = false;
            button4.Enabled = false;
            AutoOutputCheckBox.Checked = false;
        }

        /// <summary>
        /// 完整版界面：显示右侧的申报年月、运费、保险费等栏目
        /// </summary>
        private void InitComplete()
        {
            TssbToolStripMenuItem.Checked = true;
            CkfpToolStripMenuItem.Checked = false;
            ClientSize = new Size(jhfpl.Right + 8, ClientSize.Height);
        }

        /// <summary>
        /// 精简版界面：设计器所定的窗体宽度
        /// </summary>
        private void InitLite()
        {
            CkfpToolStripMenuItem.Checked = true;
            TssbToolStripMenuItem.Checked = false;
            ClientSize = new Size(tabControl1.Right + 9, ClientSize.Height);
        }

        /// <summary>
        /// 获取列标
        /// </summary>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // An empty list gives column 0; a point right of every column gives the last one.
            if (lv.Items.Count == 0) return 0;
            int width = 0;
            Rectangle r = lv.GetItemRect(0, ItemBoundsPortion.Entire);
            point.X = point.X - r.X;
            for (int i = 0; i < lv.Columns.Count; i++)
            {
                width = width + lv.Columns[i].Width;
                if (point.X < width) return i;
            }
            return lv.Columns.Count - 1;
        }

        /// <summary>
        /// 获取控件大小
        /// </summary>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            // In column 0 the icon width of 16 is taken off so the editor does not cover the image.
            if (index == 0)
                return new Size(lv.Columns[0].Width + X - 16, r.Height + Y);
            else
                return new Size(lv.Columns[index].Width + X, r.Height + Y);
        }

        /// <summary>
        /// 控制控件位置
        /// </summary>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y = r.Y - 2;
            if (index == 0) return new Point(r.Left + X + 16, r.Y + Y);
            int left = 0;
            for (int i = 0; i < index; i++) left += lv.Columns[i].Width;
            return new Point(left + r.Left + X, r.Y + Y);
        }

        /// <summary>
        /// 增加明细行：index -1 追加到末尾，否则插在该行之前；行数据同步进 scObj.TssbList
        /// </summary>
        private void AddItem(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            if (item == null) item = new VoucherListViewItem(new string[lv.Columns.Count]);
            item.ImageIndex = imageIndex;
            item.TssbInfo = new TssbData();
            if (index == -1)
            {
                lv.Items.Add(item);
                scObj.TssbList.Add(item.TssbInfo);
            }
            else
            {
                scObj.TssbList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            ShowControl();
        }

        /// <summary>
        /// 增加收汇行：同 AddItem，行数据进 scObj.CkshList
        /// </summary>
        private void AddItem_sh(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            if (item == null) item = new VoucherListViewItem(new string[lv.Columns.Count]);
            item.ImageIndex = imageIndex;
            item.TssbInfo = new TssbData();
            if (index == -1)
            {
                lv.Items.Add(item);
                scObj.CkshList.Add(item.TssbInfo);
            }
            else
            {
                scObj.CkshList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            ShowControl_sh();
        }

        /// <summary>
        /// 删除项次（行与其数据）
        /// </summary>
        private void RemoveItem(ListView lv, int index)
        {
            if (index < lv.Items.Count)
            {
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }
    }
}
