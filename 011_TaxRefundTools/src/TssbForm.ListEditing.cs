/*
 * Edits the rows of three ListViews (jhTable, ckTable, shTable) in place and keeps each row tied
 * to a TssbData held in lists on jcObj. AddItem and AddItem_sh create a row together with its
 * TssbData and put that data into jcObj.TsjhList or jcObj.CkshList at the matching position;
 * RemoveItem takes both out again. The ShowControl methods read the shared ColIndex, record
 * RowIndex, hide every editor, and then place a single editor over the selected cell using
 * GetControlLocation and GetControlSize. ShowData and Add fill the tables and then append a blank
 * trailing row to jhTable and shTable, and DelRow and DelRow_sh never remove that last row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JalteRel.WinForm;
using Belsadex.Common;
using Belsadex.Service;
using JalteRel.Security;
using Belsadex.Tssb;
using InvoiceAssistant.Business;

namespace TaxRefundTools
{
	/// <summary>
	/// TssbForm 统舒申报准备录入界面
	/// </summary>
	public partial class TssbForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// 下载报关单
		/// </summary>
		/// <param name="text"></param>
		private void DownloadBgd(string text)
		{
			// Every step sits inside one try. A failure in loading the configuration, downloading,
			// saving or reloading shows a message and leaves bsm and quickbsm untouched, because
			// those two are set last.
			try
			{
                DataRow drConfig = Server.GetConfiguration();
                IBgdDownload download = new BgdDownload(cpcode, ChinaPortService.Value);
                // The cast needs FobJsMode to hold a string. Any other value throws here and is
                // reported by the catch below.
                DataTable dtbgd = download.Download(text,(string)drConfig["FobJsMode"]);
                serverobj.SaveBgd(dtbgd);
                // The list is reloaded only after SaveBgd, so it shows what was saved for this
                // text.
                Getbgd(text);
                bsm.Text = text;
                quickbsm.Text = text;
			}
			catch (Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
        }

        /// <summary>
        /// 判断是否为图片列
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private bool IsImage(ListView lv, Point point)
        {
            // With no rows there is no row rectangle to measure against, so a click never counts
            // as the image area.
            if (lv.Items.Count == 0)
                return false;
            else
            {
                // The offset always comes from jhTable's first row, whatever lv is passed.
                // Subtracting r.X gives the click position relative to the row's left edge.
                Rectangle r = jhTable.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X = point.X - r.X;
                // The first 16 pixels of a row count as the image area. For example, a click at
                // X=30 with r.X=20 becomes 10, so it returns true; at X=50 it becomes 30 and
                // returns false.
                if (point.X > 16)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// 获取列标
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        private int GetColumnIndex(ListView lv, Point point)
        {
            // With no rows the method falls back to column 0.
            if (lv.Items.Count == 0)
                return 0;
            else
            {
                int width = 0;
                Rectangle r = jhTable.GetItemRect(0, ItemBoundsPortion.Entire);
                point.X = point.X - r.X;

                // Column widths are added up until the running total passes the click. For
                // example, with widths 80, 120 and 60, a relative X of 150 is not below 80 but is
                // below 200, so the result is column 1.
                for (int i = 0; i < lv.Columns.Count; i++)
                {
                    width = width + lv.Columns[i].Width;
                    if (point.X < width)
                    {
                        return i;
                    }
                }
                // A click to the right of every column maps to the last column.
                return lv.Columns.Count - 1;
            }
        }

        /// <summary>
        /// 获取控件大小
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private Size GetControlSize(ListView lv, int index, int X, int Y)
        {
            // This needs a selected item, because SelectedItems[0] throws when nothing is
            // selected. The ShowControl methods check for a selection before calling it.
            int[] colWidth = new int[lv.Columns.Count];
            for (int i = 0; i < lv.Columns.Count; i++)
                colWidth[i] = lv.Columns[i].Width;
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            r.Y = r.Y - 2;
            // Column 0 loses 16 pixels for the image area. For example, a width of 100 with X=3
            // gives 87; other columns just add X to their width. The height is the row height plus
            // Y.
            if (index == 0)
                return new Size(colWidth[0] + X - 16, r.Height + Y);
            else
                return new Size(colWidth[index]+ X, r.Height + Y);
        }

        /// <summary>
        /// 控制控件位置
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private Point GetControlLocation(ListView lv, int index, int X, int Y)
        {
            int[] colWidth = new int[lv.Columns.Count];
            Point point = new Point(0, 0);
            for (int i = 0; i < lv.Columns.Count; i++)
                colWidth[i] = lv.Columns[i].Width;
            // The same selected-item precondition applies here as in GetControlSize.
            Rectangle r = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
            // The editor's top sits 2 pixels above the row's top before Y is added, so Y=3 puts it
            // 1 pixel below the row's top and Y=0 puts it 2 pixels above.
            r.Y = r.Y - 2;
            if (index == 0)
            {
                // Column 0 starts 16 pixels to the right so the image area stays visible, which
                // matches the 16 taken off the width in GetControlSize.
                return new Point(r.Left + X + 16, r.Y + Y);
            }
            else
            {
                // The editor's X is the total width of the columns before index, plus the row's
                // left edge, plus X. For example, with widths 100 and 80, index 2, r.Left of -5
                // and X=2, the result is 177.
                for (int i = 0; i < index; i++)
                    point.X = point.X + colWidth[i];
                point.X = point.X + r.Left + X;
                point.Y = r.Y + Y;
                return point;
            }
        }

        /// <summary>
        /// 增加明细行
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <param name="imageIndex"></param>
        private void AddItem(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            // Without an item, a blank row is built with one empty cell per column.
            if (item == null)
                item = new VoucherListViewItem(new string[lv.Columns.Count]);

            item.ImageIndex = imageIndex;
            // An index of -1 appends both the row and its TssbData, so the row order and the
            // TsjhList order grow together.
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new TssbData();
                jcObj.TsjhList.Add(item.TssbInfo);
			}
			else
			{
				item.TssbInfo=new TssbData();
				// The existing row's TssbInfo.Index is read while lv.Items[index] is still the old
				// row. The list insert must come before lv.Items.Insert, because after that insert
				// the same index returns the new row.
				jcObj.TsjhList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index,item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            // This refreshes the editor for whatever row is currently selected, which is not
            // necessarily the new row.
            ShowControl();
        }

        /// <summary>
		/// 删除项次
		/// </summary>
        /// <param name="lv"></param>
		/// <param name="index"></param>
        private void RemoveItem(ListView lv, int index)
        {
            // An index at or past the end is ignored. The row's TssbData is removed through its
            // own Remove before the visual row goes.
            if (index < lv.Items.Count)
			{
                ((VoucherListViewItem)lv.Items[index]).TssbInfo.Remove();
                lv.Items[index].Remove();
            }
        }

        /// <summary>
        /// 增加收货行
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="item"></param>
        /// <param name="index"></param>
        /// <param name="imageIndex"></param>
        private void AddItem_sh(ListView lv, VoucherListViewItem item, int index, int imageIndex)
        {
            // Mirrors AddItem, but the data goes into jcObj.CkshList and the editor refresh uses
            // ShowControl_sh.
            if (item == null)
                item = new VoucherListViewItem(new string[lv.Columns.Count]);

            item.ImageIndex = imageIndex;
            if (index == -1)
            {
                lv.Items.Add(item);
                item.TssbInfo = new TssbData();
                jcObj.CkshList.Add(item.TssbInfo);
            }
            else
            {
                item.TssbInfo = new TssbData();
                jcObj.CkshList.Insert(((VoucherListViewItem)lv.Items[index]).TssbInfo.Index, item.TssbInfo);
                lv.Items.Insert(index, item);
            }
            item.EnsureVisible();
            ShowControl_sh();
        }

		/// <summary>
		/// 显示控件
		/// </summary>
		private void ShowControl()
		{
			// Every editor, including the ckTable ones, is hidden first so that at most one stays
			// visible.
			bgd_no.Visible=false;
			cmcode.Visible=false;
			sz.Visible=false;
			zyfp_no.Visible=false;
            fp.Visible = false;
			qnt.Visible=false;
			amt.Visible=false;
			se.Visible=false;
			jh_note.Visible=false;
            ck_cmcode.Visible = false;
            ck_qnt.Visible = false;
            ck_note.Visible = false;
            // With no selection, all editors stay hidden.
            if (jhTable.SelectedItems.Count > 0)
			{
				jhTable.SelectedItems[0].EnsureVisible();
				RowIndex=jhTable.SelectedItems[0].Index;
				TssbData item =((VoucherListViewItem)jhTable.SelectedItems[0]).TssbInfo;
				// Only columns 0, 1 and 4 to 9 have an editor; clicking any other column leaves
				// all editors hidden.
				switch (ColIndex)
                {
					// Combo editors use offsets (-1, 0) for position and (3, 0) for size. Text
					// editors use (2, 3) and (-3, 0).
					case 0:
						bgd_no.Location=GetControlLocation(jhTable,ColIndex, - 1, 0);
						bgd_no.Size=GetControlSize(jhTable,ColIndex, 3, 0);
						jhTable.Controls.Add(this.bgd_no);
						bgd_no.Visible=true;
						bgd_no.Focus();
						// A row with an empty bgd_no shows the combo with nothing selected.
						if(item.bgd_no!="")
							bgd_no.SelectedItem=new ItemStruct(0,item.bgd_no,"");
						else
							bgd_no.SelectedIndex=-1;
						break;
					case 1:
						// Every column apart from 0 needs bgd_no on the row first; otherwise the
						// method returns with all editors hidden.
						if(item.bgd_no=="")
							return;
						// The cmcode choices are filled for the selected bsm and this row's bgd_no
						// before the editor is shown, so bsm must have a selection here.
						GetCmcode(bsm.SelectedItem.code,item.bgd_no,cmcode);
						cmcode.Location=GetControlLocation(jhTable,ColIndex, - 1, 0);
						cmcode.Size=GetControlSize(jhTable,ColIndex, 3, 0);
						jhTable.Controls.Add(this.cmcode);
						cmcode.Visible=true;
						cmcode.Focus();
						cmcode.SelectedItem=new ItemStruct(0,item.cmcode,item.cmname);
						break;
					case 4:
						if(item.bgd_no=="")
							return;
						sz.Location=GetControlLocation(jhTable,ColIndex, - 1, 0);
						sz.Size=GetControlSize(jhTable,ColIndex, 3, 0);
						jhTable.Controls.Add(this.sz);
						sz.Text=item.sz;
						sz.Visible=true;
						sz.Focus();
						sz.Text=item.sz;
						break;
					case 5:
						if(item.bgd_no=="")
							return;
						zyfp_no.Location=GetControlLocation(jhTable,ColIndex, - 1, 0);
						zyfp_no.Size=GetControlSize(jhTable,ColIndex, 3, 0);
						jhTable.Controls.Add(this.zyfp_no);
						zyfp_no.Visible=true;
						zyfp_no.Focus();
						// For an existing invoice number, GetZyfp runs before the selection is
						// set. Without one, both zyfp_no and quickzyfp_no lose their item lists.
						if(item.zyfp_no!="")
						{
							GetZyfp(item.zyfp_no);
							zyfp_no.SelectedItem=new ItemStruct(0,item.zyfp_no,"");
						}
						else
						{
							zyfp_no.SelectedIndex=-1;
							zyfp_no.Items.Clear();
							quickzyfp_no.Items.Clear();
						}
						break;
					case 6:
						if(item.bgd_no=="")
							return;
						qnt.Location=GetControlLocation(jhTable,ColIndex, 2, 3);
						qnt.Size=GetControlSize(jhTable,ColIndex, -3, 0);
						jhTable.Controls.Add(this.qnt);
                        // Numbers are written to the editor with plain ToString, not in the
                        // table's "0.0000" or "0.00" formats.
                        qnt.Text = item.qnt.ToString();
						qnt.Visible=true;
						qnt.Focus();
						break;
					case 7:
                        if (item.bgd_no == "")
							return;
						amt.Location=GetControlLocation(jhTable,ColIndex, 2, 3);
						amt.Size=GetControlSize(jhTable,ColIndex, -3, 0);
						jhTable.Controls.Add(this.amt);
						amt.Text =item.amt.ToString();
						amt.Visible=true;
						amt.Focus();
						break;
					case 8:
                        if (item.bgd_no == "")
							return;
						se.Location=GetControlLocation(jhTable,ColIndex, 2, 3);
						se.Size=GetControlSize(jhTable,ColIndex, -3, 0);
						jhTable.Controls.Add(this.se);
						se.Text =item.se.ToString();
						se.Visible=true;
						se.Focus();
						break;
					case 9:
						if(item.bgd_no=="")
							return;
						jh_note.Location=GetControlLocation(jhTable,ColIndex, 2, 3);
						jh_note.Size=GetControlSize(jhTable,ColIndex, -3, 0);
						jhTable.Controls.Add(this.jh_note);
						jh_note.Text =item.note;
						jh_note.Visible=true;
						jh_note.Focus();
						break;
				}
			}
		}

        /// <summary>
        /// 显示出口备货控件
        /// </summary>
        private void ShowControl_ck()
        {
			// Beyond the jhTable editors, this also hides sb_flag, which only ckTable uses.
			bgd_no.Visible=false;
			cmcode.Visible=false;
			sz.Visible=false;
			zyfp_no.Visible=false;
            fp.Visible = false;
			qnt.Visible=false;
			amt.Visible=false;
            se.Visible = false;
            jh_note.Visible = false;
            ck_cmcode.Visible = false;
            ck_qnt.Visible = false;
            ck_note.Visible = false;
            sb_flag.Visible = false;
            if (ckTable.SelectedItems.Count > 0)
            {
                ckTable.SelectedItems[0].EnsureVisible();
                RowIndex = ckTable.SelectedItems[0].Index;
                TssbData item = ((VoucherListViewItem)ckTable.SelectedItems[0]).TssbInfo;
                // Unlike jhTable, these columns do not require bgd_no on the row before an editor
                // opens.
                switch (ColIndex)
                {
                    case 1:
                        GetCmcode(bsm.SelectedItem.code, item.bgd_no, ck_cmcode);
                        ck_cmcode.Location = GetControlLocation(ckTable, ColIndex, - 1, 0);
                        ck_cmcode.Size = GetControlSize(ckTable, ColIndex, 3, 0);
                        ckTable.Controls.Add(this.ck_cmcode);
                        ck_cmcode.Visible = true;
                        ck_cmcode.Focus();
                        ck_cmcode.SelectedItem = new ItemStruct(0,item.cmcode,item.cmname);
                        break;
                    case 4:
                        ck_qnt.Location = GetControlLocation(ckTable, ColIndex, 2, 3);
						ck_qnt.Size=GetControlSize(ckTable,ColIndex, -3, 0);
                        ckTable.Controls.Add(this.ck_qnt);
                        ck_qnt.Text = item.qnt.ToString();
                        ck_qnt.Visible = true;
                        ck_qnt.Focus();
                        break;
                    case 7:
                        ck_note.Location = GetControlLocation(ckTable, ColIndex, 2, 3);
                        ck_note.Size = GetControlSize(ckTable, ColIndex, -3, 0);
                        ckTable.Controls.Add(this.ck_note);
                        ck_note.Text = item.note;
                        ck_note.Visible = true;
                        ck_note.Focus();
                        break;
                    case 8:
                        sb_flag.Location = GetControlLocation(ckTable, ColIndex, - 1, 0);
                        sb_flag.Size = GetControlSize(ckTable, ColIndex, 3, 0);
                        ckTable.Controls.Add(this.sb_flag);
                        // The combo's selected index is taken directly from the numeric sb_flag.
                        sb_flag.SelectedIndex = item.sb_flag;
                        sb_flag.Visible = true;
                        sb_flag.Focus();
                        break;
                    case 9:
                    case 10:
                        // Columns 9 and 10 open a modal dialog prefilled from cells 9 and 10. Only
                        // OK writes the results back to both the data and the cells and sets
                        // isEdit; cancelling changes nothing.
                        YwlxInputForm frm = new YwlxInputForm(cpcode);
                        frm.YwlxCode = ckTable.SelectedItems[0].SubItems[9].Text;
                        frm.YwlxName = ckTable.SelectedItems[0].SubItems[10].Text;
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            item.ywlxcode = frm.YwlxCode;
                            item.ywlxname = frm.YwlxName;
                            ckTable.SelectedItems[0].SubItems[9].Text = item.ywlxcode;
                            ckTable.SelectedItems[0].SubItems[10].Text = item.ywlxname;
                            isEdit = true;
                        }
                        break;
                }
            }
        }
		/// <summary>
		/// 显示收货备案控件
		/// </summary>
        private void ShowControl_sh()
        {
			// Only the shTable editors are hidden here.
			sh_bgd_no.Visible=false;
			srpz_no.Visible=false;
			busicode.Visible=false;
            sh_yb_amt.Visible = false;
            sh_yb_hl.Visible = false;
			sh_note.Visible=false;
            if (shTable.SelectedItems.Count > 0)
            {
                shTable.SelectedItems[0].EnsureVisible();
                RowIndex = shTable.SelectedItems[0].Index;
                TssbData item = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo;
                switch (ColIndex)
                {
                    case 0:
                        sh_bgd_no.Location = GetControlLocation(shTable, ColIndex, - 1, 0);
                        sh_bgd_no.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        shTable.Controls.Add(this.sh_bgd_no);
                        sh_bgd_no.Visible = true;
                        sh_bgd_no.Focus();
                        if(item.bgd_no!="")
							sh_bgd_no.SelectedItem=new ItemStruct(0,item.bgd_no,"");
						else
							sh_bgd_no.SelectedIndex=-1;
                        break;
                    case 1:
                        // As in ShowControl, every column apart from 0 needs bgd_no on the row
                        // first.
                        if(item.bgd_no=="")return;
						srpz_no.Location=GetControlLocation(shTable,ColIndex, 2, 3);
						srpz_no.Size=GetControlSize(shTable,ColIndex, -3, 0);
                        shTable.Controls.Add(this.srpz_no);
						srpz_no.Text=item.srpz_no;
						srpz_no.Visible=true;
						srpz_no.Focus();
						break;
					case 2:
                        if(item.bgd_no=="")return;
						busicode.Location=GetControlLocation(shTable,ColIndex, - 1, 0);
						busicode.Size=GetControlSize(shTable,ColIndex, 3, 0);
						shTable.Controls.Add(busicode);
						busicode.Visible=true;
                        busicode.Focus();
                        // The busicode combo pairs the row's sb_no as the code with busicode as
                        // the name.
                        busicode.SelectedItem=new ItemStruct(0,item.sb_no,item.busicode);
						break;
					case 4:
						if(item.bgd_no=="")return;
						sh_yb_amt.Location=GetControlLocation(shTable,ColIndex, 2, 3);
						sh_yb_amt.Size=GetControlSize(shTable,ColIndex, -3, 0);
						shTable.Controls.Add(sh_yb_amt);
						sh_yb_amt.Text=item.amt.ToString();
						sh_yb_amt.Visible=true;
						sh_yb_amt.Focus();
						break;
					case 5:
						if(item.bgd_no=="")return;
						sh_yb_hl.Location=GetControlLocation(shTable,ColIndex, 2, 3);
						sh_yb_hl.Size=GetControlSize(shTable,ColIndex, -3, 0);
						shTable.Controls.Add(sh_yb_hl);
                        sh_yb_hl.Text=item.yb_hl.ToString();
						sh_yb_hl.Visible=true;
						sh_yb_hl.Focus();
						break;
					case 8:
						if(item.bgd_no=="")return;
						sh_note.Location=GetControlLocation(shTable,ColIndex, 2, 3);
						sh_note.Size=GetControlSize(shTable,ColIndex, -3, 0);
						shTable.Controls.Add(sh_note);
						sh_note.Text=item.note;
						sh_note.Visible=true;
						sh_note.Focus();
						break;
                }
			}
		}

		/// <summary>
		/// 清空文本框内容
		/// </summary>
		private void ClearText()
		{
			try
			{
				// This resets Tag to 0, blanks the header fields, deselects bsm and gives it
				// focus.
				this.Tag=0;
                cjname.Text = "";
                ht_no.Text = "";
                lj_date.Text = "";
                sb_ym.Text = "";
                sb_pc.Text = "";
                ldlp_no.Text = "";
				hgdjc_no.Text="";
				inv_no.Text="";
				dlzm_no.Text="";
				yqshzm_no.Text="";
				note.Text="";
                salesMan.Text = "";
                bsm.SelectedIndex = -1;
                bsm.Focus();
                bgd_no.Visible = false;
                cmcode.Visible = false;
                sz.Visible = false;
                zyfp_no.Visible = false;
				fp.Visible=false;
				qnt.Visible=false;
				amt.Visible=false;
				se.Visible=false;
				jh_note.Visible=false;
                ck_cmcode.Visible = false;
                ck_note.Visible = false;
                ck_qnt.Visible = false;
                sb_flag.Visible = false;

                // All four tables lose their rows, but jcObj is left as it is. The callers then
                // replace jcObj and add fresh blank rows.
                jhTable.Items.Clear();
                BgdTable.Items.Clear();
                ckTable.Items.Clear();
                shTable.Items.Clear();
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void Add()
		{
			// The order matters. jcObj must be replaced before AddItem and AddItem_sh, because
			// they add the new TssbData to jcObj's lists; otherwise the blank rows would land in
			// the previous record.
			ClearText();
			jcObj=new WMTssb();
			AddItem(jhTable,null,-1,0);
            AddItem_sh(shTable, null, -1, 0);
		}

        private void ShowTsInfo(TssbData info, ListViewItem item)
        {
            // Column 10 shows tsl capped by zsl, and a zsl of 0 means no cap. For sz "V", zsl is
            // compared after being multiplied by 100, and column 11 is rate × amount / 100. For
            // example, zsl 0.13, tsl 16 and amt 1000 give 13.00 and 130.00.
            if(info.sz=="V")
            {
                if(info.zsl==0 || info.tsl <= info.zsl * 100)
				    item.SubItems[10].Text = info.tsl.ToString("0.00");
                else
                    item.SubItems[10].Text = (info.zsl * 100).ToString("0.00");
                // Column 11 is worked out from column 10's formatted text, so it uses the rate
                // already rounded to two decimals. The amount goes through Server.Round with 2.
                item.SubItems[11].Text=(Convert.ToDouble(item.SubItems[10].Text) * Server.Round(info.amt,2)/100).ToString("0.00");
            }
            else
            {
                // Outside "V", tsl and zsl are compared directly and the rate multiplies the
                // amount with no /100. For example, tsl 0.5, zsl 0 and amt 200 give 0.50 and
                // 100.00.
                if(info.zsl==0 || info.tsl <= info.zsl)
				    item.SubItems[10].Text = info.tsl.ToString("0.00");
                else
                    item.SubItems[10].Text = info.zsl.ToString("0.00");
                item.SubItems[11].Text=(Convert.ToDouble(item.SubItems[10].Text) * Server.Round(info.amt, 2)).ToString("0.00");
			}
            // This is called once per row, so loading n rows recounts the totals n times.
            CountMoney();
        }

        /// <summary>
        /// 显示表体明细信息
        /// </summary>
        /// <param name="value"></param>
        private void ShowData(WMTssb value)
		{
			try
			{
				// ClearText runs first, then Getbgd loads the choices for this bsm before bsm's
				// selection is set.
				ClearText();
                Getbgd(value.bsm);
                bsm.SelectedItem=new ItemStruct(0,value.bsm,serverobj.GetHt_no(value.bsm));
                sb_ym.Text = value.sb_ym;
                sb_pc.Text = value.sb_pc;
				ldlp_no.Text=value.ldlp_no;
				jxs_date.Value=value.jxs_date;
                hgdjc_no.Text = value.hgdjc_no;
				inv_no.Text=value.inv_no;
				dlzm_no.Text=value.dlzm_no;
				yqshzm_no.Text=value.yqshzm_no;
                yb_hl.Text =Convert.ToDouble(value.yb_hl).ToString();
                usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();
                salesMan.Text = value.salesMan;
				note.Text=value.note;

                ckTable.Items.Clear();
                foreach (TssbData item in value.TssbList)
                {
                    // Cell 6 is never filled. An sb_flag outside 0 to 2 leaves cell 8 empty.
                    string[] strArr=new string[ckTable.Columns.Count];
                    strArr[0] = item.bgd_no;
                    strArr[1] = item.cmcode;
                    strArr[2] = item.cmname;
                    strArr[3] = item.cmunit;
                    strArr[4] = item.qnt.ToString("0.0000");
                    strArr[5] = item.amt.ToString("0.00");
                    strArr[7] = item.note;
                    switch (item.sb_flag)
                    {
                        case 0:
                            strArr[8] = "免税";
                            break;
                        case 1:
                            strArr[8] = "退税";
                            break;
                        case 2:
                            strArr[8] = "征税";
                            break;
                    }
                    strArr[9] = item.ywlxcode;
                    strArr[10] = item.ywlxname;
                    VoucherListViewItem myItem=new VoucherListViewItem(strArr);
                    myItem.TssbInfo=item;
                    myItem.ImageIndex=0;
                    ckTable.Items.Add(myItem);
                }
                jhTable.Items.Clear();
                foreach (TssbData item in value.TsjhList)
				{
					string[] strArr=new string[jhTable.Columns.Count];
					strArr[0]=item.bgd_no;
					strArr[1]=item.cmcode;
					strArr[2]=item.cmname;
					strArr[3]=item.cmunit;
					strArr[4]=item.sz;
					strArr[5]=item.zyfp_no;
					strArr[6]=item.qnt.ToString("0.0000");
					strArr[7]=item.amt.ToString("0.00");
					strArr[8]=item.se.ToString("0.00");
					strArr[9]=item.note;
					VoucherListViewItem myItem=new VoucherListViewItem(strArr);
					myItem.TssbInfo=item;
					myItem.ImageIndex=0;
                    // Cells 10 and 11 are filled by ShowTsInfo before the row is added.
                    ShowTsInfo(item, myItem);
					jhTable.Items.Add(myItem);
				}

                shTable.Items.Clear();
                foreach (TssbData item in value.CkshList)
				{
					string[] strArr=new string[shTable.Columns.Count];
					strArr[0]=item.bgd_no;
					strArr[1]=item.srpz_no;
                    strArr[2] = item.busicode;
                    strArr[3] = item.bicode;
					strArr[4]=item.amt.ToString("0.00");
                    // The exchange rate is shown with five decimals, while amounts use two.
                    strArr[5] = item.yb_hl.ToString("0.00000");
                    strArr[6] = item.fh_user;
                    strArr[7] = item.fh_addr;
					strArr[8]=item.note;
					VoucherListViewItem myItem=new VoucherListViewItem(strArr);
					myItem.TssbInfo=item;
					myItem.ImageIndex=0;
					shTable.Items.Add(myItem);
				}
				// value becomes jcObj before the blank rows are added, so those rows' TssbData
				// objects go into value's own TsjhList and CkshList.
				jcObj=value;
				AddItem(jhTable,null,-1,0);
                AddItem_sh(shTable, null, -1, 0);
                CountNumber();
                CountMoney_sh();
                // isEdit is cleared last, after the totals, so loading a record does not count as
                // an edit.
                isEdit = false;
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// 统舒申报插入一行
        /// </summary>
        private void InsertRow()
        {
            // The blank row goes in above the selected row. The selection stays on the original
            // row, so ShowControl reopens its editor and updates RowIndex to the row's new index.
            if (jhTable.SelectedItems.Count > 0)
            {
                AddItem(jhTable, null, jhTable.SelectedItems[0].Index, 0);
                ShowControl();
            }
        }

        /// <summary>
        /// 统舒申报删除一行
        /// </summary>
        private void DelRow()
        {
            // The last row, which is the blank trailing row, cannot be deleted. This means the
            // table never becomes empty through this method.
            if (jhTable.SelectedItems.Count > 0 && jhTable.SelectedItems[0].Index != jhTable.Items.Count - 1)
            {
                // The index is saved before removal so the selection can stay at the same
                // position.
                int i = jhTable.SelectedItems[0].Index;
                RemoveItem(jhTable, jhTable.SelectedItems[0].Index);
                if (jhTable.Items.Count == 0)
                    AddItem(jhTable, null, 0, 0);
                else
                {
                    // The row that moved into the deleted row's position gets selected, or the new
                    // last row if the end was reached. For example, deleting index 2 of 5 selects
                    // the former index 3, which is now index 2.
                    if (i < jhTable.Items.Count)
                        jhTable.Items[i].Selected = true;
                    else
                        jhTable.Items[jhTable.Items.Count - 1].Selected = true;
                }
                ShowControl();
            }
        }

        /// <summary>
        /// 收货备案插入一行
        /// </summary>
        private void InsertRow_sh()
        {
            // Works like InsertRow, on shTable.
            if (shTable.SelectedItems.Count > 0)
            {
                AddItem_sh(shTable, null, shTable.SelectedItems[0].Index, 0);
                ShowControl_sh();
            }
        }

        /// <summary>
        /// 收货备案删除一行
        /// </summary>
        private void DelRow_sh()
        {
            // Works like DelRow, on shTable; its blank last row cannot be deleted either.
            if (shTable.SelectedItems.Count > 0 && shTable.SelectedItems[0].Index != shTable.Items.Count - 1)
            {
                int i = shTable.SelectedItems[0].Index;
                RemoveItem(shTable, shTable.SelectedItems[0].Index);
                if (shTable.Items.Count == 0)
                    AddItem_sh(shTable, null, 0, 0);
                else
                {
                    if (i < shTable.Items.Count)
                        shTable.Items[i].Selected = true;
                    else
                        shTable.Items[shTable.Items.Count - 1].Selected = true;
                }
                ShowControl_sh();
            }
        }
    }
}
