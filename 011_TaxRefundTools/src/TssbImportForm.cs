/*
 * Builds export refund declaration rows from an Excel sheet and saves the checked ones through
 * serverobj. Pressing button1 starts backgroundWorker1, whose DoWork uses Invoke to run
 * ShowExcelData back on the UI thread while the modal WaitForm is shown. ShowExcelData turns each
 * spreadsheet row into one ListView row per declaration detail, adding looked-up code, unit,
 * quantity, rates and invoice amounts. MouseDown records the clicked column, and Click or a
 * selection change then floats the cmcode combo over that cell for editing. Save sends checked
 * rows one by one, removes each one that succeeds and marks each failure in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Data;
using System.Data.Common;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Tssb;

namespace TaxRefundTools
{
	public class TssbImportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Company code given to the constructor, which uses it to create serverobj.
		/// </summary>
		private string cpcode = "";
		
		/// <summary>
		/// Every lookup and the final save go through this object.
		/// </summary>
		private Belsadex.Common.Server serverobj;
		/// <summary>
		/// Last mouse-down position in DataView client coordinates, overwritten on each press.
		/// </summary>
		private Point MousePoint = new Point(0,0);
		private WaitForm waitobj;
		/// <summary>
		/// Column of the last mouse press, set by DataView_MouseDown and read by ShowControl;
		/// RowIndex is set by ShowControl to the selected row.
		/// </summary>
		private int ColIndex = 0;
		private int RowIndex = 0;

        /// <summary>
        /// Each value is both an index into the string array built in ShowExcelData and a SubItems
        /// index. The 17 values must stay in the same order as the 17 headers added to DataView,
        /// from sb_no at 0 through status at 16. Reordering either side shifts every cell.
        /// </summary>
        public enum TableItemIndex
        {
            sb_no,
            bgd_no,
            lj_date,
            inv_no,
            cmcode,
            cmname,
            cmunit,
            qnt,
            zyfp_no,
            amt,
            se,
            bicode,
            yb_amt,
            yb_hl,
            usd_hl,
            hgdjc_no,
            status
        };
		private System.Windows.Forms.TextBox sb_ym;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox ExcelFileName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ListView DataView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private JalteRel.WinForm.ComboBox cmcode;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel DataStatusLabel;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown rowNum;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.TextBox sb_pc;
		private System.Windows.Forms.Label label2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader11;
        private Label label5;
        private System.Windows.Forms.TextBox SheetName;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public TssbImportForm(string cpcode)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			this.cpcode = cpcode;
			serverobj = new Server(this.cpcode);
		}
		/// <summary>
		/// Returns true when the point falls within 16 pixels of row 0's left edge, which is the
		/// image area. Subtracting rect.X adjusts for horizontal scrolling.
		/// </summary>
		bool IsImage(ListView lv,Point point)
		{
			if(lv.Items.Count == 0) return false;
			Rectangle rect = lv.GetItemRect(0,ItemBoundsPortion.Entire);
			point.X -= rect.X;
			if(point.X <= 16) return true;
			return false;
		}
		/// <summary>
		/// Adds up column widths from the left and returns the first column whose right edge lies
		/// past X. With widths 60,150,80 and X=100, the check fails at 60 and passes at 210, giving
		/// 1. Points past the last column give the last index, and an empty list gives 0.
		/// </summary>
		int GetColumnIndex(ListView lv,Point point)
		{
			if(lv.Items.Count == 0) return 0;
			int pre_width = 0;
			Rectangle rect = lv.GetItemRect(0,ItemBoundsPortion.Entire);
			point.X -= rect.X;
			for (int i = 0; i < lv.Columns.Count; i++)
			{
				pre_width+=lv.Columns[i].Width;
				if(point.X<pre_width) return i;
			}
			return lv.Columns.Count-1;
		}
		/// <summary>
		/// Needs a selected item. Width is the column width plus X, minus 16 for column 0 to allow
		/// for the image. Height is the selected row's height plus Y.
		/// </summary>
		Size GetControlSize(ListView lv,int index,int X,int Y)
		{
			int[] col_width = new int[lv.Columns.Count];
			for (int i = 0; i < lv.Columns.Count; i++)col_width[i] = lv.Columns[i].Width;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index,ItemBoundsPortion.Entire);
			rect.Y -= 2;

			if(index == 0)
				return new Size(col_width[0]+X-16,rect.Height+Y);
			else
				return new Size(col_width[index]+X,rect.Height+Y);
		}
		/// <summary>
		/// Left edge is the row's left plus the widths of all earlier columns plus X. For cmcode
		/// (index 4) with earlier widths 60,150,80,100 and X=-1, that is rect.Left+389. The top is
		/// 2 pixels above the row plus Y.
		/// </summary>
		Point GetControlLocation(ListView lv,int index,int X,int Y)
		{
			int[] col_width = new int[lv.Columns.Count];
			Point point = new Point(0,0);
			for (int i = 0; i < lv.Columns.Count; i++)col_width[i] = lv.Columns[i].Width;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index,ItemBoundsPortion.Entire);
			rect.Y -= 2;
			if(index == 0)
			{
				return new Point(rect.Left+X+16,rect.Y+Y);
			}
			else
			{
				for (int i = 0; i < index; i++)
					point.X += col_width[i];
				point.X += rect.Left+X;
				point.Y = rect.Y+Y;
				return point;
			}
		}
		/// <summary>
		/// Indexes past the end are ignored. The item must be a VoucherListViewItem, and its
		/// TssbInfo is removed before the row itself.
		/// </summary>
		void RemoveItem(ListView lv,int index)
		{
			if(index<lv.Items.Count)
			{
				((Belsadex.Common.VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
				lv.Items[index].Remove();
			}
		}
		/// <summary>
		/// 1 checks all rows, 2 inverts every check, 3 clears all; any other value leaves the rows
		/// unchanged.
		/// </summary>
		void SelectItem(int type)
		{
			foreach(ListViewItem item in DataView.Items)
			{
				switch(type)
				{
					case 1: item.Checked = true; break;
					case 2: item.Checked = !item.Checked; break;
					case 3: item.Checked = false; break;
				}
			}
		}
		/// <summary>
		/// Hides the combo first so an editor from the previous cell never stays visible. Only the
		/// cmcode column gets an editor.
		/// </summary>
		void ShowControl()
		{
			cmcode.Visible = false;
			if(DataView.SelectedItems.Count>0)
			{
				DataView.SelectedItems[0].EnsureVisible();
				RowIndex = DataView.SelectedItems[0].Index;
				ListViewItem item = DataView.SelectedItems[0];
				int tag = ColIndex;
				switch(tag)
				{
					case (int)TableItemIndex.cmcode : 
						// The lj_date cell is parsed back to a date; ShowExcelData writes it as
						// yyyy-MM-dd.
						GetCmcode(item.SubItems[(int)TableItemIndex.cmcode].Text,Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
						cmcode.Location = GetControlLocation(DataView,ColIndex,-1,0);
						cmcode.Size = GetControlSize(DataView,ColIndex,3,0);
						// Adding the combo to DataView.Controls makes the computed location
						// relative to the list view.
						DataView.Controls.Add(cmcode);
						cmcode.Visible = true;
						cmcode.Focus();
						cmcode.SelectedItem = new JalteRel.WinForm.ItemStruct(0,item.SubItems[(int)TableItemIndex.cmcode].Text,item.SubItems[(int)TableItemIndex.cmname].Text);
						break;
				}
			}
		}
		#region "gridview事件"
		/// <summary>
		/// Fills the combo with codes starting with the given text and valid on lj_date. If none
		/// match, it retries with the first 8 characters, then with the first 6. For a 10-character
		/// code the prefixes tried are the full code, then 8 characters, then 6. Codes of 8
		/// characters or fewer skip the 8-character retry.
		/// </summary>
		private void GetCmcode(string cmcode,DateTime lj_date)
		{
			try
			{
				// Single quotes are doubled, and dates use the Jet #yyyy-MM-dd# literal form.
				DataTable dt = serverobj.GetAllCmcode(@"bcflag='*' and cmcode.code like '"+cmcode.Replace("'","''")+"%' and st_date<=#"+lj_date.ToString("yyyy-MM-dd")+@"# and end_date>=#"+lj_date.ToString("yyyy-MM-dd")+@"#");
				if(dt.Rows.Count == 0)
				{
					if(cmcode.Length>8)
						dt = serverobj.GetAllCmcode(@"bcflag='*' and cmcode.code like '"+cmcode.Substring(0,8).Replace("'","''")+"%' and st_date<=#"+lj_date.ToString("yyyy-MM-dd")+@"# and end_date>=#"+lj_date.ToString("yyyy-MM-dd")+@"#");
				}
				if(dt.Rows.Count == 0)
				{
					if(cmcode.Length>6)
						dt = serverobj.GetAllCmcode(@"bcflag='*' and cmcode.code like '"+cmcode.Substring(0,6).Replace("'","''")+"%' and st_date<=#"+lj_date.ToString("yyyy-MM-dd")+@"# and end_date>=#"+lj_date.ToString("yyyy-MM-dd")+@"#");
				}
				this.cmcode.Items.Clear();
				foreach(DataRow dr in dt.Rows)
				{
					this.cmcode.Items.Add(0,(string)dr["code"],(string)dr["name"]);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		private void Getbgdmx(string bsm)
		{

		}
		/// <summary>
		/// Loads into obj the candidate codes that serverobj lists for the given declaration and
		/// detail number.
		/// </summary>
		private void GetCmcode(string bsm,string bgd_no,JalteRel.WinForm.ComboBox obj)
		{
			try
			{
				DataTable dt = serverobj.GetBgdCmcodeList(bsm,bgd_no);
				obj.Items.Clear();
				foreach(DataRow dr in dt.Rows)
				{
					obj.Items.Add(0,(string)dr["code"],(string)dr["name"]);
				}
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Reads the whole sheet named in SheetName with Jet OLE DB. HDR=Yes makes the first sheet
		/// row the column names, and IMEX=1 reads mixed columns as text. Rows are read from
		/// DataTable index rowNum-1, so the default of 2 starts at index 1. Per-declaration
		/// failures are reported and skipped, while file or sheet errors end the load in the outer
		/// catch.
		/// </summary>
		private void ShowExcelData()
		{
			try
			{
			    int ok_items = 0;
				int no_items = 0;
				int rowindex = 1;
                string sConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + openFileDialog1.FileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
                OleDbConnection objConn = new OleDbConnection(sConnectionString);
                objConn.Open();

                string strExcel = "select * from [" + SheetName.Text + "$]";
                OleDbDataAdapter myCommand = new OleDbDataAdapter(strExcel, sConnectionString);
                DataTable dt = new DataTable();
                myCommand.Fill(dt);
                objConn.Close();
                
				DataView.Items.Clear();
				DataView.BeginUpdate();
                rowindex = 1;

                // Spreadsheet column 0 is the declaration number, column 1 goes to the inv_no cell
                // and column 2 to zyfp_no. isno is set once per spreadsheet row, not per detail.
                for (int r = (int)(rowNum.Value-1); r < dt.Rows.Count; r++)
				{
					bool isno = false;
					string lj_date = "";
					string bg_no = "";
					string zyfp_no = "";
                    lj_date = Convert.ToString(dt.Rows[r][1]);
                    bg_no = Convert.ToString(dt.Rows[r][0]);
                    zyfp_no = Convert.ToString(dt.Rows[r][2]);
					try
					{
						// Each detail row of the declaration becomes one list row, and rowindex
						// numbers them from 1 across all declarations.
						DataTable dt1 = serverobj.GetBgdMX(bg_no);
						foreach(DataRow dr1 in dt1.Rows)
						{
							string[] item = new string[DataView.Columns.Count];
							item[(int)TableItemIndex.sb_no] = rowindex.ToString();
							item[(int)TableItemIndex.inv_no] = lj_date;
							// The first 9 characters of the spreadsheet number are joined to the
							// detail number. Save later takes characters 0–17 and 9–20, so the
							// joined text must be at least 21 characters. A bg_no shorter than 9
							// throws here and skips that declaration.
							item[(int)TableItemIndex.bgd_no] = bg_no.Substring(0,9)+(string)dr1["bgd_no"];
							item[(int)TableItemIndex.lj_date] = Convert.ToDateTime(dr1["lj_date"]).ToString("yyyy-MM-dd");
							DataTable cmcodelist = serverobj.GetBgdCmcodeList(bg_no,(string)dr1["bgd_no"]);
							// A code is filled in only when exactly one candidate exists. Zero or
							// several candidates leave it blank, count the row as invalid and set
							// isno, so this and later details of the same declaration are shown
							// red with Tag 0.
							if(cmcodelist != null && cmcodelist.Rows.Count == 1)
							{
								ok_items++;
								item[(int)TableItemIndex.cmcode] = (string)cmcodelist.Rows[0]["code"];
								item[(int)TableItemIndex.cmname] = (string)cmcodelist.Rows[0]["name"];
							}
							else
							{
								no_items++;
								isno = true;
								item[(int)TableItemIndex.cmcode] = "";
								item[(int)TableItemIndex.cmname] = "";
							}
							// The quantity comes from whichever of the three declared units
							// matches the unit from GetCmunit, checked in order. If none matches,
							// it is 0.0000.
							item[(int)TableItemIndex.cmunit] = serverobj.GetCmunit((string)dr1["cmcode"],Convert.ToDateTime(dr1["lj_date"]));
							if((string)dr1["dwname"] == item[(int)TableItemIndex.cmunit])item[(int)TableItemIndex.qnt] = Convert.ToDouble(dr1["bg_qnt"]).ToString("0.0000");
							else
								if((string)dr1["dwname2"] == item[(int)TableItemIndex.cmunit])item[(int)TableItemIndex.qnt] = Convert.ToDouble(dr1["bg_qnt2"]).ToString("0.0000");
							else
									if((string)dr1["dwname3"] == item[(int)TableItemIndex.cmunit])item[(int)TableItemIndex.qnt] = Convert.ToDouble(dr1["bg_qnt3"]).ToString("0.0000");
						    else item[(int)TableItemIndex.qnt] = "0.0000";
							item[(int)TableItemIndex.bicode] = (string)dr1["biname"];
							item[(int)TableItemIndex.yb_amt] = Convert.ToDouble(dr1["yb_amt"]).ToString("0.00");
							// Rates are looked up by currency code and month (yyyyMM) of lj_date;
							// the usd_hl cell uses the constant code 502.
							item[(int)TableItemIndex.yb_hl] = serverobj.Gethl((string)dr1["bicode"],Convert.ToDateTime(dr1["lj_date"]).ToString("yyyyMM")).ToString();
							item[(int)TableItemIndex.usd_hl] = serverobj.Gethl("502",Convert.ToDateTime(dr1["lj_date"]).ToString("yyyyMM")).ToString();
							item[(int)TableItemIndex.hgdjc_no] = (string)dr1["hgdjc_no"];
							item[(int)TableItemIndex.zyfp_no] = zyfp_no;
							// Amount and tax come from the first invoice row. The rate is se/je
							// rounded to 2 places, then either je or se is recomputed to fit it.
							// With je=1000 and se=170.4, sl=0.17 and 170≤170.4, so se becomes 170.
							// With se=169.6, 170>169.6, so je becomes 997.6471 and shows as
							// 997.65. je=0 leaves both values unchanged.
							DataTable zyfpdt = serverobj.GetZyfp(zyfp_no);
							if(zyfpdt.Rows.Count>0)
							{
								double je = 0;
								double se = 0;
								double sl = 0;
								je = Convert.ToDouble(zyfpdt.Rows[0]["je"]);
								se = Convert.ToDouble(zyfpdt.Rows[0]["se"]);
								if(je != 0)
								{
									sl = Server.Round(se/je,2);
									if(Server.Round(je*sl,2)>se)
									{
										je = Server.Round(se/sl,4);
									}
									else
									{
										se = Server.Round(je*sl,4);
									}
								}
								item[(int)TableItemIndex.amt] = je.ToString("0.00");
								item[(int)TableItemIndex.se] = se.ToString("0.00");
							}
							else
							{
								item[(int)TableItemIndex.amt] = "0.00";
								item[(int)TableItemIndex.se] = "0.00";
							}
							VoucherListViewItem vitem = new VoucherListViewItem(item);
							// Parity is taken before the add, so the first, third and later odd
							// rows get the shaded background.
							if(DataView.Items.Count%2 == 0)vitem.BackColor = Color.WhiteSmoke;
							if(isno)
							{
								vitem.Tag = 0;
								vitem.ForeColor = Color.Red;
							}
							else
							{
								vitem.Tag = 1;
							}
							vitem.ImageIndex = 0;
							DataView.Items.Add(vitem);
							rowindex++;
						}
					}
					catch(System.Exception ex)
					{
						System.Windows.Forms.MessageBox.Show(this,"报关单："+bg_no+"\n"+ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					}
                }
				DataView.EndUpdate();
				DataStatusLabel.Text = "有效数据："+ok_items.ToString() + "　无效数据："+no_items.ToString();
                ExcelFileName.Text = openFileDialog1.FileName;
			}
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
		}
		/// <summary>
		/// item_index only advances for unchecked or failed rows. A saved row is removed, so the
		/// next row moves into the same index. Each checked row waits 1 second before it is built.
		/// </summary>
		private void Save()
		{
			ArrayList erroritems = new ArrayList();
			for(int item_index = 0; item_index < DataView.Items.Count; )
			{
				ListViewItem item = DataView.Items[item_index];
				if(!item.Checked)
				{
					item_index++;
					continue;
				}
                try
                {
                    System.Threading.Thread.Sleep(1000);
                    WMTssb data = new WMTssb();
                    // bsm is the first 18 characters of the bgd_no cell, and TssbData.bgd_no is
                    // characters 9–20. A shorter cell throws and marks the row as failed.
                    data.bsm = item.SubItems[(int)TableItemIndex.bgd_no].Text.Substring(0, 18);
                    data.dlzm_no = "";
                    data.hgdjc_no = item.SubItems[(int)TableItemIndex.hgdjc_no].Text;
                    data.sb_ym = sb_ym.Text;
                    data.sb_pc = sb_pc.Text;
                    data.ldlp_no = "";
                    // After the 15th this is the last day of the current month; on or before the
                    // 15th it is the last day of the previous month. On the 20th of March it gives
                    // March 31, and on the 10th it gives the end of February.
                    data.jxs_date = System.DateTime.Now.Day > 15 ? new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddMonths(1).AddDays(-1) : new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, 1).AddDays(-1);
                    data.inv_no = item.SubItems[(int)TableItemIndex.inv_no].Text;
                    data.yqshzm_no = "";
                    data.yb_hl = Convert.ToDouble(item.SubItems[(int)TableItemIndex.yb_hl].Text);
                    data.usd_hl = Convert.ToDouble(item.SubItems[(int)TableItemIndex.usd_hl].Text);

                    TssbData info = new TssbData();
                    info.bgd_no = item.SubItems[(int)TableItemIndex.bgd_no].Text.Substring(9, 12);
                    info.cmcode = item.SubItems[(int)TableItemIndex.cmcode].Text;
                    info.cmname = item.SubItems[(int)TableItemIndex.cmname].Text;
                    info.cmunit = item.SubItems[(int)TableItemIndex.cmunit].Text;
                    // The values were written with ToString in the current culture, so parsing in
                    // the same culture reads them back.
                    info.qnt = double.Parse(item.SubItems[(int)TableItemIndex.qnt].Text);
                    info.sb_flag = 1;
                    TssbData info1 = new TssbData();
                    info1.bgd_no = item.SubItems[(int)TableItemIndex.bgd_no].Text.Substring(9, 12);
                    info1.cmcode = item.SubItems[(int)TableItemIndex.cmcode].Text;
                    info1.cmname = item.SubItems[(int)TableItemIndex.cmname].Text;
                    info1.cmunit = item.SubItems[(int)TableItemIndex.cmunit].Text;
                    info1.sz = "V";
                    info1.zyfp_no = item.SubItems[(int)TableItemIndex.zyfp_no].Text;
                    info1.amt = double.Parse(item.SubItems[(int)TableItemIndex.amt].Text);
                    info1.se = double.Parse(item.SubItems[(int)TableItemIndex.se].Text);
                    info1.qnt = double.Parse(item.SubItems[(int)TableItemIndex.qnt].Text);
                    data.TssbList.Add(info);
                    data.TsjhList.Add(info1);
                    data.TsjhList.Add(new TssbData());
                    // Any exception from parsing, Check or SaveTssb is handled in the catch below,
                    // so one bad row does not stop the others.
                    data.Check();

                    serverobj.SaveTssb(data);

                    // Only rows that have not been saved remain in the list.
                    item.Remove();
                    GC.Collect();
                }
                catch (System.Exception ex)
                {
                    item_index++;
                    erroritems.Add(item);
                    // A failed row stays checked, shows the error text in the status column and
                    // turns red, so pressing import again retries it.
                    item.SubItems[(int)TableItemIndex.status].Text = ex.Message;
                    item.ForeColor = Color.Red;
                }
			}
            if (erroritems.Count != 0)
                MessageBox.Show(this, "数据导入完成，存在数据未被成功导入！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show(this,"数据导入成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);			
			// The form closes with OK only when no rows remain, checked or not.
			if(DataView.Items.Count == 0)DialogResult = DialogResult.OK;
		}
		private void DataView_Click(object sender, System.EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// Runs before Click, so ShowControl sees the column just pressed; keyboard selection
		/// changes reuse the last one.
		/// </summary>
		private void DataView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MousePoint.X = e.X;
			MousePoint.Y = e.Y;
			ColIndex = GetColumnIndex(DataView,MousePoint);
		}

		private void DataView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowControl();
		}
		#region toolbar事件
		private void button1_Click(object sender, System.EventArgs e)
		{
			// RunWorkerAsync is called before ShowDialog. ShowExcelData, marshalled by Invoke,
			// therefore runs while the wait form's modal loop pumps messages.
			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				backgroundWorker1.RunWorkerAsync();
				waitobj = new WaitForm("正在读取EXCEL文件数据，请稍候……");
				waitobj.ShowDialog(this);
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			Save();
		}
		#endregion 
		#region 复选框选择操作
		private void button4_Click(object sender, System.EventArgs e)
		{
			SelectItem(1);
		}
		#endregion
		#region "cmcode事件"
		/// <summary>
		/// Writes the chosen code and name into the selected row and looks up the unit again for
		/// its date. Only these three cells change; qnt keeps the value chosen for the unit at load
		/// time.
		/// </summary>
		private void cmcode_SelectedItemChanged(int OldIndex, int NewIndex)
		{
			try
			{
				ListViewItem item = DataView.SelectedItems[0];
				item.SubItems[(int)TableItemIndex.cmcode].Text=cmcode.SelectedItem.code;
				item.SubItems[(int)TableItemIndex.cmname].Text=cmcode.SelectedItem.name;
				item.SubItems[(int)TableItemIndex.cmunit].Text = serverobj.GetCmunit(cmcode.SelectedItem.code,Convert.ToDateTime(item.SubItems[(int)TableItemIndex.lj_date].Text));
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion
		#region 复选框选择操作
		private void button5_Click(object sender, System.EventArgs e)
		{
			SelectItem(2);
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			SelectItem(3);
		}
		#endregion
		/// <summary>
		/// Raised on the UI thread after DoWork returns, which in turn waits for ShowExcelData to
		/// finish. Disposing the wait form ends its modal loop.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			waitobj.Dispose();
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Invoke blocks the worker until ShowExcelData finishes on the UI thread, where the
			// ListView can be updated.
			this.Invoke(new MethodInvoker(ShowExcelData));
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所必需的方法 － 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.sb_ym = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ExcelFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.DataView = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.DataStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmcode = new JalteRel.WinForm.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.rowNum = new System.Windows.Forms.NumericUpDown();
            this.button7 = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.sb_pc = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SheetName = new System.Windows.Forms.TextBox();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowNum)).BeginInit();
            this.SuspendLayout();
            // 
            // sb_ym
            // 
            this.sb_ym.Location = new System.Drawing.Point(72, 8);
            this.sb_ym.MaxLength = 6;
            this.sb_ym.Name = "sb_ym";
            this.sb_ym.Size = new System.Drawing.Size(48, 21);
            this.sb_ym.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "申报年月：";
            // 
            // ExcelFileName
            // 
            this.ExcelFileName.Location = new System.Drawing.Point(352, 40);
            this.ExcelFileName.MaxLength = 6;
            this.ExcelFileName.Name = "ExcelFileName";
            this.ExcelFileName.ReadOnly = true;
            this.ExcelFileName.Size = new System.Drawing.Size(512, 21);
            this.ExcelFileName.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "起始行号：";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(864, 40);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 24);
            this.button1.TabIndex = 8;
            this.button1.Text = "…";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "EXCEL文件|*.XLS";
            this.openFileDialog1.Title = "请选择文件";
            // 
            // DataView
            // 
            this.DataView.CheckBoxes = true;
            this.DataView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader11,
            this.columnHeader2,
            this.columnHeader7,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader10,
            this.columnHeader3,
            this.columnHeader9,
            this.columnHeader12,
            this.columnHeader17,
            this.columnHeader6,
            this.columnHeader13,
            this.columnHeader18,
            this.columnHeader8});
            this.DataView.FullRowSelect = true;
            this.DataView.GridLines = true;
            this.DataView.HideSelection = false;
            this.DataView.Location = new System.Drawing.Point(8, 72);
            this.DataView.MultiSelect = false;
            this.DataView.Name = "DataView";
            this.DataView.Size = new System.Drawing.Size(880, 368);
            this.DataView.TabIndex = 9;
            this.DataView.UseCompatibleStateImageBehavior = false;
            this.DataView.View = System.Windows.Forms.View.Details;
            this.DataView.Click += new System.EventHandler(this.DataView_Click);
            this.DataView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataView_MouseDown);
            this.DataView.SelectedIndexChanged += new System.EventHandler(this.DataView_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "序号";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "出口发票号码";
            this.columnHeader11.Width = 100;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "报关单号码";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "出口日期";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader4.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "商品代码";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "商品名称";
            this.columnHeader7.Width = 140;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "单位";
            this.columnHeader15.Width = 50;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "数量";
            this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader16.Width = 90;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "进货凭证号码";
            this.columnHeader10.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "计税金额";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 90;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "税额";
            this.columnHeader9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader9.Width = 90;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "原币币别";
            this.columnHeader12.Width = 90;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "原币金额";
            this.columnHeader17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader17.Width = 90;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "原币汇率";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 90;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "美元汇率";
            this.columnHeader13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader13.Width = 90;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "进料登记册号码";
            this.columnHeader18.Width = 140;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "状态";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(184, 472);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(80, 24);
            this.button6.TabIndex = 13;
            this.button6.Text = "清除选择";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(96, 472);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(80, 24);
            this.button5.TabIndex = 12;
            this.button5.Text = "选择反选";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(8, 472);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(80, 24);
            this.button4.TabIndex = 11;
            this.button4.Text = "选择所有";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(824, 472);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 16;
            this.button2.Text = "取消(&C)";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(752, 472);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 15;
            this.button3.Text = "导入(&I)";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AutoSize = false;
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(8, 440);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(880, 24);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // DataStatusLabel
            // 
            this.DataStatusLabel.Name = "DataStatusLabel";
            this.DataStatusLabel.Size = new System.Drawing.Size(0, 19);
            // 
            // cmcode
            // 
            this.cmcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmcode.DropDownStyle = JalteRel.WinForm.DropDownType.DropDownList;
            this.cmcode.DropDownWidth = 250;
            this.cmcode.FormattingEnabled = true;
            this.cmcode.Location = new System.Drawing.Point(664, 104);
            this.cmcode.MinMatchLength = 0;
            this.cmcode.Name = "cmcode";
            this.cmcode.ShowTextStyle = JalteRel.WinForm.ShowTextType.ALL;
            this.cmcode.Size = new System.Drawing.Size(96, 20);
            this.cmcode.SpaceLength = 5;
            this.cmcode.TabIndex = 17;
            this.cmcode.Visible = false;
            this.cmcode.Wildcard = "*";
            this.cmcode.SelectedItemChanged += new JalteRel.WinForm.ComboBox.SelectedItemChangedEventHandler(this.cmcode_SelectedItemChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(132, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "工作表名称：";
            // 
            // rowNum
            // 
            this.rowNum.Location = new System.Drawing.Point(72, 40);
            this.rowNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rowNum.Name = "rowNum";
            this.rowNum.Size = new System.Drawing.Size(48, 21);
            this.rowNum.TabIndex = 5;
            this.rowNum.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(272, 472);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(104, 24);
            this.button7.TabIndex = 14;
            this.button7.Text = "选择有效数据";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // sb_pc
            // 
            this.sb_pc.Location = new System.Drawing.Point(208, 9);
            this.sb_pc.MaxLength = 2;
            this.sb_pc.Name = "sb_pc";
            this.sb_pc.Size = new System.Drawing.Size(56, 21);
            this.sb_pc.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "批次：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(276, 44);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = "数据源文件：";
            // 
            // SheetName
            // 
            this.SheetName.Location = new System.Drawing.Point(208, 40);
            this.SheetName.MaxLength = 6;
            this.SheetName.Name = "SheetName";
            this.SheetName.Size = new System.Drawing.Size(56, 21);
            this.SheetName.TabIndex = 19;
            this.SheetName.Text = "Sheet1";
            // 
            // TssbImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 504);
            this.Controls.Add(this.SheetName);
            this.Controls.Add(this.sb_pc);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ExcelFileName);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.rowNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmcode);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.DataView);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sb_ym);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TssbImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "外贸企业申报数据导入";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
