/*
 * Loads a chosen customs declaration from serverobj into the export-invoice form, keeps the
 * converted amounts and total rows in step, and saves the form back through scObj and serverobj.
 * Choosing an entry in bsm replaces scObj and fills the header fields via ShowbgdData. Getbgdmx
 * then fills BgdTable and appends one TssbData per line to scObj.TssbList, so row i of the table
 * and TssbList[i] describe the same line. Save copies the header controls into scObj, validates
 * it, stores declaration extras and a new buyer title, saves the invoice, may export and import
 * XML files, and finally records code matches. Text values spliced into filter strings pass
 * through QuoteLiteral.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using JalteRel.WinForm;
using TextBox = System.Windows.Forms.TextBox;
using System.Text.RegularExpressions;
using InvoiceAssistant.Authentication;
using InvoiceAssistant.Common;
using Belsadex.Common;
using Belsadex.Service;
using Belsadex.Tssb;
using InvoiceAssistant.AutomaticInvoicing;

namespace InvoiceAssistant.Business
{
    /// <summary>
    /// 出口发票录入窗体
    /// </summary>
    public partial class CkfpForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted literal of a filter
        /// string, so O'Brien becomes O''Brien; null gives an empty result instead of throwing.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region::主表
        /// <summary>
        /// 显示报关单信息
        /// </summary>
        /// <param name="index">报关单索引</param>
        private void ShowbgdData(int index)
        {
            try
            {
                // Reads the row at this position of the DataTable kept in bsm.Tag, so index must
                // match the item's position in bsm's list; a bad index or a missing Tag is caught
                // below and shown as an error message.
                DataRow dr = (bsm.Tag as DataTable).Rows[index];
                cjname.Text = (string)dr["cjname"];
                lj_date.Value = Convert.ToDateTime(dr["lj_date"]);
                ss_year.Text = lj_date.Value.Year.ToString();
                // The consignee is copied into the buyer name only outside the Free version and
                // only when gfnsrmcCheck is ticked. Any failure here, such as a DBNull that cannot
                // be cast to string, is swallowed so the rest of the header still loads.
                try
                {
                    if (VersionType != VersionType.Free && gfnsrmcCheck.Checked)
                    {
                        gfnsrmc.Text = (string)dr["consignee"];
                    }
                }
                catch { }
                // An empty inv_no in the record leaves whatever the user has already typed.
                if ((string)dr["inv_no"] != "") inv_no.Text = (string)dr["inv_no"];
                hgdjc_no.Text = (string)dr["hgdjc_no"];
                // SelectedIndex is reset first, so when the currency lookup returns no rows the
                // box ends up empty instead of keeping the previous declaration's currency.
                DataTable bi = serverobj.GetAllBi("bicode.code='" + QuoteLiteral((string)dr["bicode"]) + "'");
                bicode.SelectedIndex = -1;
                if (bi.Rows.Count > 0) bicode.SelectedItem = new ItemStruct(int.Parse((string)bi.Rows[0]["code"]), (string)bi.Rows[0]["shortname"], (string)bi.Rows[0]["name"]);
                yf_amt.Text = Convert.ToDouble(dr["yf_amt"]).ToString("0.00");
                bf_amt.Text = Convert.ToDouble(dr["bf_amt"]).ToString("0.00");
                // HlMode picks the month the rates come from. "0" uses the month of jxs_date and
                // any other value uses the month of lj_date, both formatted as yyyyMM. Two rates
                // are fetched: one for the row's bicode and one for the fixed code "502".
                if ((string)config["HlMode"] == "0")
                {
                    yb_hl.Text = serverobj.Gethl((string)dr["bicode"], jxs_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", jxs_date.Value.ToString("yyyyMM")).ToString();
                }
                else
                {
                    yb_hl.Text = serverobj.Gethl((string)dr["bicode"], lj_date.Value.ToString("yyyyMM")).ToString();
                    usd_hl.Text = serverobj.Gethl("502", lj_date.Value.ToString("yyyyMM")).ToString();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::从表
        /// <summary>
        /// Rebuilds BgdTable and the sh_bgd_no choices from the item lines of one declaration.
        /// Every line's TssbInfo is appended to scObj.TssbList, so callers replace scObj first, as
        /// bsm_SelectedItemChanged does; otherwise entries from earlier loads stay in the list.
        /// Column 9 uses the yb_hl text, so ShowbgdData must run first. The parameter bsm shadows
        /// the bsm control, which is why the control is reached through this.bsm.
        /// </summary>
        private void Getbgdmx(string bsm)
        {
            try
            {
                DataTable DT = serverobj.GetBgdMX(bsm);

                BgdTable.Items.Clear();
                sh_bgd_no.Items.Clear();
                string bh = "";//电子口岸征免证明编号前18位
                // bh stays empty when no certificate history matches the declaration prefix or
                // when the lookup fails, and an empty bh skips the per-line certificate lookup
                // below. Only the first 18 characters of the first match are kept, so a shorter
                // dlzm_no throws and is swallowed here.
                try
                {
                    DataTable dlzm = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no like '" + QuoteLiteral(this.bsm.SelectedItem.code) + "%'");
                    if (dlzm.Rows.Count > 0) bh = (dlzm.Rows[0]["dlzm_no"] as string).Substring(0, 18);
                }
                catch { }
                foreach (DataRow dr in DT.Rows)
                {
                    // The full line number is the first 9 characters of the row's bsm followed by
                    // its bgd_no. The same value goes into TssbInfo.bgd_no.
                    sh_bgd_no.Items.Add(0, (dr["bsm"] as string).Substring(0, 9) + (string)dr["bgd_no"], "");
                    string[] field = new string[BgdTable.Columns.Count];
                    // Column 0 shows characters 9 to 11 of bgd_no. A bgd_no shorter than 12
                    // characters throws, which aborts the whole load through the outer catch.
                    field[0] = (dr["bgd_no"] as string).Substring(9, 3);
                    // Matches saved earlier by SaveCmcodeMatch for this customs code supply the
                    // tax classification code and the model. Without a match, both stay empty.
                    DataTable cmcodeMatch = serverobj.GetAllCmcodeMatch("hgcmcode='" + QuoteLiteral((string)dr["cmcode"]) + "'");
                    string _swcmcode = "";
                    string _model = "";
                    if (cmcodeMatch.Rows.Count > 0)
                    {
                        _swcmcode = (string)cmcodeMatch.Rows[0]["swcmcode"];
                        _model = (string)cmcodeMatch.Rows[0]["model"];
                    }
                    // Column 1 uses the *name*fullname layout, the same layout GetAllSwCmcode
                    // gives the swcmcode entries.
                    field[1] = "*" + serverobj.GetSwCmname(_swcmcode) + "*" + serverobj.GetSwCmfullname(_swcmcode);
                    field[2] = (string)dr["hgcmname"];
                    field[3] = _model;
                    DataTable bgdCmcode = serverobj.GetBgdCmcodeList(bsm, (string)dr["bgd_no"]);
                    // A commodity code is filled in only when the declaration line maps to exactly
                    // one candidate. Zero or several candidates leave it blank for the user to
                    // pick.
                    if (bgdCmcode != null && bgdCmcode.Rows.Count == 1)
                    {
                        field[4] = (string)bgdCmcode.Rows[0]["code"];
                    }
                    else
                    {
                        field[4] = "";
                    }
                    // CkfpUnitMode in config must parse as an integer, or the whole load fails.
                    field[5] = serverobj.GetBgdCmunit((string)dr["bsm"], (string)dr["bgd_no"], int.Parse((string)config["CkfpUnitMode"]));
                    field[6] = serverobj.GetCmunit((string)dr["cmcode"], Convert.ToDateTime(dr["lj_date"]));
                    // The quantity comes from whichever of the three declared units equals the
                    // unit in field 6. For example, if dwname2 matches, bg_qnt2 is shown with four
                    // decimals; if no unit matches, 0.0000 is shown.
                    if ((string)dr["dwname"] == field[6]) field[7] = Convert.ToDouble(dr["bg_qnt"]).ToString("0.0000");
                    else if ((string)dr["dwname2"] == field[6]) field[7] = Convert.ToDouble(dr["bg_qnt2"]).ToString("0.0000");
                    else if ((string)dr["dwname3"] == field[6]) field[7] = Convert.ToDouble(dr["bg_qnt3"]).ToString("0.0000");
                    else field[7] = "0.0000";
                    field[8] = Convert.ToDouble(dr["yb_amt"]).ToString("0.00");
                    // The converted amount is the original amount × yb_hl / 100, so 250.00 at a
                    // rate of 680 gives 1700.00. yb_hl must already hold a number, or the load
                    // fails.
                    field[9] = (Convert.ToDouble(dr["yb_amt"]) * Convert.ToDouble(yb_hl.Text) / 100.0).ToString("0.00");
                    field[10] = "退税";
                    // The exact certificate number is looked up only when a prefix was found
                    // earlier. If bh is set but no row matches, field 11 stays null, and that null
                    // is also copied into TssbInfo.dlzm_no.
                    if (bh != "")
                    {
                        DataTable dlzm = serverobj.GetAllHistory_zjdlzm(cpcode, "history_zjdlzm.bgd_no='" + QuoteLiteral((string)dr["bsm"] + field[0]) + "'");
                        if (dlzm.Rows.Count > 0) field[11] = (string)dlzm.Rows[0]["dlzm_no"];
                    }
                    else field[11] = "";
                    // The business type code and name are derived from the commodity code in field
                    // 4, so an unselected code is passed through as it stands.
                    field[12] = serverobj.GetCmYwlxcode(field[4]);
                    field[13] = serverobj.GetCmYwlxname(field[4]);
                    VoucherListViewItem tssbItem = new VoucherListViewItem(field);
                    tssbItem.TssbInfo = new TssbData();
                    tssbItem.TssbInfo.bgd_no = (dr["bsm"] as string).Substring(0, 9) + (string)dr["bgd_no"];
                    tssbItem.TssbInfo.dlzm_no = field[11];
                    tssbItem.TssbInfo.swcmname = field[1];
                    tssbItem.TssbInfo.swcmcode = _swcmcode;
                    tssbItem.TssbInfo.hgcmname = field[2];
                    tssbItem.TssbInfo.ggxh = field[3];
                    tssbItem.TssbInfo.cmcode = field[4];
                    if (bgdCmcode != null && bgdCmcode.Rows.Count == 1) tssbItem.TssbInfo.cmname = (string)bgdCmcode.Rows[0]["name"];
                    tssbItem.TssbInfo.cmunit = field[6];
                    // qnt and amt are parsed back from the formatted strings, so they carry the
                    // 4-decimal and 2-decimal rounding of the display.
                    tssbItem.TssbInfo.qnt = double.Parse(field[7]);
                    tssbItem.TssbInfo.amt = double.Parse(field[8]);
                    // sb_flag 1 goes with the default label in column 10. A non-empty commodity
                    // code that IsZsCmcode accepts for lj_date switches both the flag and the
                    // label to the other case.
                    tssbItem.TssbInfo.sb_flag = 1;
                    tssbItem.TssbInfo.ywlxcode = field[12];
                    tssbItem.TssbInfo.ywlxname = field[13];
                    if (tssbItem.TssbInfo.cmcode != "" && serverobj.IsZsCmcode(tssbItem.TssbInfo.cmcode, lj_date.Value))
                    {
                        tssbItem.TssbInfo.sb_flag = 2;
                        tssbItem.SubItems[10].Text = "征税";
                    }
                    scObj.TssbList.Add(tssbItem.TssbInfo);
                    // The shading is decided by the row count before this row is added, so the
                    // first, third and fifth rows get WhiteSmoke.
                    if (BgdTable.Items.Count % 2 == 0) tssbItem.BackColor = Color.WhiteSmoke;
                    tssbItem.ImageIndex = 0;
                    // Tag keeps the source DataRow. SaveCmcodeMatch reads its cmcode and skips any
                    // row whose Tag is null.
                    tssbItem.Tag = dr;
                    BgdTable.Items.Add(tssbItem);
                }
                // AddItem is called with index -1 after the data rows. SaveCmcodeMatch, the yb_hl
                // handler and DelRow all treat the last row of BgdTable as something other than a
                // data row.
                AddItem(BgdTable, null, -1, 0);
                CountNumber();
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region::数字合计
        /// <summary>
        /// Sums columns 7, 8 and 9 over every BgdTable row into a single totals row in hzTable,
        /// then calls MakeFpNote. Cells that fail to parse, as in a blank row, are skipped by the
        /// empty catch. A row whose column 7 parses but whose column 8 fails still adds its
        /// quantity. For example, rows 2.0000/100.00/680.00 and 3.0000/50.00/340.00 give 5.0000,
        /// 150.00 and 1020.00.
        /// </summary>
        private void CountNumber()
        {
            double qnt = 0;
            double amt = 0;
            double yshj_amt = 0;
            foreach (ListViewItem li in BgdTable.Items)
            {
                try
                {
                    qnt += Convert.ToDouble(li.SubItems[7].Text);
                    amt += Convert.ToDouble(li.SubItems[8].Text);
                    yshj_amt += Convert.ToDouble(li.SubItems[9].Text);
                }
                catch { }
            }
            // Only columns 7 to 9 of the totals row are set, and the other cells stay null.
            String[] field = new string[hzTable.Columns.Count];
            field[7] = qnt.ToString("0.0000");
            field[8] = amt.ToString("0.00");
            field[9] = yshj_amt.ToString("0.00");
            ListViewItem HZitem = new ListViewItem(field);
            HZitem.ImageIndex = 0;
            hzTable.Items.Clear();
            hzTable.Items.Add(HZitem);

            // Every recount ends here, so anything that changes the totals also runs MakeFpNote.
            MakeFpNote();
        }
        /// <summary>
        /// Uses the same totals pattern for shTable into shhzTable, summing columns 5, 6 and 8;
        /// unlike CountNumber, it does not call MakeFpNote.
        /// </summary>
        private void CountMoney_sh()
        {
            
            double se = 0;
            double amt = 0;
            double sp_yb_amt = 0;
            foreach (ListViewItem li in shTable.Items)
            {
                try
                {
                    se += Convert.ToDouble(li.SubItems[5].Text);
                    amt += Convert.ToDouble(li.SubItems[6].Text);
                    sp_yb_amt += Convert.ToDouble(li.SubItems[8].Text);
                }
                catch { }
            }
            String[] field = new string[shhzTable.Columns.Count];
            field[5] = se.ToString("0.00");
            field[6] = amt.ToString("0.00");
            field[8] = sp_yb_amt.ToString("0.00");
            ListViewItem HZitem = new ListViewItem(field);
            HZitem.ImageIndex = 0;
            shhzTable.Items.Clear();
            shhzTable.Items.Add(HZitem);
        }
        #endregion

        #region ::获取"报关单号后三位编码"
        /// <summary>
        /// Fills cmcode with the codes flagged bcflag '*' whose validity range covers lj_date. The
        /// dates are wrapped in # and both ends of the range are inclusive.
        /// </summary>
        private void GetCmcode(DateTime lj_date)
        {
            try
            {
                DataTable dt = serverobj.GetAllCmcode("bcflag='*' and st_date<=#" + lj_date.ToString("yyyy-MM-dd") + "# and end_date>=#" + lj_date.ToString("yyyy-MM-dd") + "#");
                cmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// This overload limits cmcode to the candidates stored for one declaration line, the same
        /// list Getbgdmx checks for a single match.
        /// </summary>
        private void GetCmcode(string bsm, string bgd_no)
        {
            try
            {
                DataTable dt = serverobj.GetBgdCmcodeList(bsm, bgd_no);
                cmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    cmcode.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::税收分类编码
        /// <summary>
        /// Loads every tax classification code, using the *name*fullname text that Getbgdmx also
        /// builds for column 1.
        /// </summary>
        private void GetAllSwCmcode()
        {
            try
            {
                DataTable dt = serverobj.GetAllSwCmcode("");
                swcmcode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    swcmcode.Items.Add(0, (string)dr["code"], "*" + (string)dr["name"] + "*" + (string)dr["fullname"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::销售声明单
        /// <summary>
        /// With isAll false, only sales declarations whose yb_amt − sb_yb_amt is above zero are
        /// listed; for example, 100 against 100 already recorded is left out. Each item pairs sb_no
        /// with busicode.
        /// </summary>
        private void GetCksh(bool isAll)
        {
            try
            {
                DataTable dt;
                if (isAll) dt = serverobj.GetAllCksh("");
                else dt = serverobj.GetAllCksh("cksh.yb_amt-cksh.sb_yb_amt>0");
                busicode.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    busicode.Items.Add(0, (string)dr["sb_no"], (string)dr["busicode"]);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::下载报关单数据
        /// <summary>
        /// Downloads the declaration through BgdDownload using FobJsMode and ExwJsMode from the
        /// saved configuration, stores it with SaveBgd, reloads the list via Getbgd, and then
        /// writes the number into the bsm control's text. A failure at any step skips the later
        /// steps and is shown as a message.
        /// </summary>
        private void DownloadBgd(string bsm)
        {
            try
            {
                DataRow outconfig = Server.GetConfiguration();
                IBgdDownload download = new Belsadex.Tssb.BgdDownload(cpcode, ChinaPortService.Value);
                DataTable dt = download.Download(bsm, 1, (string)outconfig["FobJsMode"], (string)outconfig["ExwJsMode"]);
                serverobj.SaveBgd(dt);
                Getbgd(bsm);
                this.bsm.Text = bsm;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 新增数据
        /// <summary>
        /// Also sets lj_date to a month end: after the 15th it is the last day of the current
        /// month, otherwise the last day of the previous month. For example, on the 20th it is this
        /// month's last day, and on the 10th it is the last day of the month before.
        /// </summary>
        private void ClearText()//清空界面
        {
            try
            {
                GetClient();
                cjname.Text = "";
                yf_amt.Text = "0.00";
                bf_amt.Text = "0.00";
                salesMan.SelectedIndex = -1;
                bsm.SelectedIndex = -1;
                bsm.Focus();
                sb_ym.Text = "";
                ss_year.Text = "";
                hgdjc_no.Text = "";
                inv_no.Text = "";
                jhfpl.Text = "";
                note.Text = "";
                CustomBzCheckBox.Checked = false;
                fpbz.Text = "";

                bgd_no.Visible = false;
                swcmcode.Visible = false;
                hgcmname.Visible = false;
                ggxh.Visible = false;
                cmcode.Visible = false;
                qnt.Visible = false;
                yb_amt.Visible = false;
                ywlx.Visible = false;
                sb_flag.Visible = false;
                dlzm_no.Visible = false;

                BgdTable.Items.Clear();
                hzTable.Items.Clear();
                shTable.Items.Clear();
                shhzTable.Items.Clear();
                if (DateTime.Now.Day > 15) lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                else lj_date.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Starts a blank invoice. It clears the form, replaces scObj so TssbList starts empty, and
        /// adds the starting row to each editable table.
        /// </summary>
        private void Add()
        {
            ClearText();
            scObj = new CkfpTssb();
            AddItem(BgdTable, null, -1, 0);
            AddItem_sh(shTable, null, -1, 0);
        }
        private void InsertRow()
        {
            if (BgdTable.SelectedItems.Count > 0)
            {
                AddItem(BgdTable, null, BgdTable.SelectedItems[0].Index, 0);
                ShowControl();
            }
        }
        /// <summary>
        /// Deletes the selected row unless it is the last one. Afterwards, the row now at the same
        /// index is selected, or the new last row if the deleted row was the one before it, and an
        /// emptied table gets a fresh row.
        /// </summary>
        private void DelRow()
        {
            if (BgdTable.SelectedItems.Count > 0 && BgdTable.SelectedItems[0].Index != BgdTable.Items.Count - 1)
            {
                int selectedIndex = BgdTable.SelectedItems[0].Index;
                RemoveItem(BgdTable, BgdTable.SelectedItems[0].Index);
                if (BgdTable.Items.Count == 0) AddItem(BgdTable, null, 0, 0);
                else if (selectedIndex < BgdTable.Items.Count) BgdTable.Items[selectedIndex].Selected = true;
                else BgdTable.Items[BgdTable.Items.Count - 1].Selected = true;
                ShowControl();
            }
        }
        private void InsertRow_sh()
        {
            if (shTable.SelectedItems.Count > 0)
            {
                AddItem_sh(shTable, null, shTable.SelectedItems[0].Index, 0);
                ShowControl_sh();
            }
        }
        /// <summary>
        /// Applies the same deletion and reselection rules as DelRow to shTable.
        /// </summary>
        private void DelRow_sh()
        {
            if (shTable.SelectedItems.Count > 0 && shTable.SelectedItems[0].Index != shTable.Items.Count - 1)
            {
                int selectedIndex = shTable.SelectedItems[0].Index;
                RemoveItem(shTable, shTable.SelectedItems[0].Index);
                if (shTable.Items.Count == 0) AddItem_sh(shTable, null, 0, 0);
                else if (selectedIndex < shTable.Items.Count) shTable.Items[selectedIndex].Selected = true;
                else shTable.Items[shTable.Items.Count - 1].Selected = true;
                ShowControl_sh();
            }
        }
        #endregion

        #region::保存报关单附表信息
        /// <summary>
        /// Writes one extension row for the selected declaration, with the salesMan text as
        /// IDNumber and both rates parsed from their boxes. Errors are shown under their own
        /// caption and do not stop Save, which goes on to save the invoice.
        /// </summary>
        private void SaveBgdProperty()
        {
            try
            {
                DataTable dt = serverobj.CreateBgdPropertyTable();
                DataRow dr = dt.NewRow();
                dr["cpcode"] = cpcode;
                dr["bsm"] = bsm.SelectedItem.code;
                dr["jxs_date"] = jxs_date.Value.Date;
                dr["bgwt_no"] = "";
                dr["IDNumber"] = salesMan.Text;
                dr["inv_no"] = inv_no.Text;
                dr["yb_hl"] = Convert.ToDouble(yb_hl.Text);
                dr["usd_hl"] = Convert.ToDouble(usd_hl.Text);
                dr["memo"] = "";
                dt.Rows.Add(dr);
                serverobj.SaveBgdProperty(dt);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "报关单扩展信息保存失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region::保存收票客户
        /// <summary>
        /// Stores the buyer as a new invoice title only when the name was typed rather than picked
        /// from gfnsrmc's list. It sends ID 0 and an empty code, and all errors are ignored.
        /// AcceptChanges marks the new row as unchanged before it is handed over.
        /// </summary>
        private void SaveInvoiceTitle()
        {
            try
            {
                if (gfnsrmc.SelectedIndex == -1)
                {
                    DataTable dt = serverobj.CreateInvoiceTitleTable();
                    DataRow dr = dt.NewRow();
                    dr["ID"] = 0;
                    dr["cpcode"] = cpcode;
                    dr["code"] = "";
                    dr["nsrmc"] = gfnsrmc.Text;
                    dr["nsrsbh"] = gfnsrsbh.Text;
                    dr["dzdh"] = gfdzdh.Text;
                    dr["yhzh"] = gfyhzh.Text;
                    dr["memo"] = "";
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();
                    serverobj.SaveInvoiceTitle(dt);
                }
            }
            catch { }
        }
        #endregion

        #region ::保存发票
        /// <summary>
        /// Validates the form, copies the header controls into scObj and saves it. Problems are
        /// reported by throwing, and button1_Click and button4_Click show the message. Once
        /// SaveCkfp returns, the form is marked unedited; the export and code-match steps that
        /// follow show their own errors and do not reach the caller.
        /// </summary>
        private void Save()
        {
            if (bicode.SelectedIndex < 0)
            {
                bicode.Focus();
                throw new Exception("请输入原币币别！");
            }
            // An empty salesMan is allowed; any other length than 18, such as 17 characters, is
            // rejected.
            if ((salesMan.Text.Length > 0 && salesMan.Text.Length != 18))
            {
                salesMan.Focus();
                throw new Exception("业务员身份证必须是18位！");
            }
            scObj.bsm = bsm.SelectedItem.code;
            scObj.lj_date = lj_date.Value;
            scObj.sb_ym = sb_ym.Text;
            scObj.ss_year = ss_year.Text;
            scObj.jxs_date = jxs_date.Value;
            scObj.inv_no = inv_no.Text.ToUpper();//带字母
            scObj.jhfpl = Convert.ToDouble(jhfpl.Text);
            scObj.gngjmsycljg = Convert.ToDouble(gngjmsycljg.Text);
            scObj.hgdjc_no = hgdjc_no.Text;
            scObj.bicode = bicode.SelectedItem.id.ToString();
            scObj.yb_hl = Convert.ToDouble(yb_hl.Text);
            scObj.usd_hl = Convert.ToDouble(usd_hl.Text);
            scObj.note = note.Text;
            if (CustomBzCheckBox.Checked) scObj.fpnote = fpbz.Text;
            else scObj.fpnote = "";
            scObj.salesMan = salesMan.Text;
            scObj.gfnsrmc = gfnsrmc.Text;
            scObj.gfnsrsbh = gfnsrsbh.Text;
            scObj.gfdzdh = gfdzdh.Text;
            scObj.gfyhzh = gfyhzh.Text;
            scObj.Check();

            // Every TssbList entry except the last must have a usable tax classification code. The
            // first failure aborts the save and names that entry.
            for (int i = 0; i < scObj.TssbList.Count - 1; i++)
            {
                if (!serverobj.CheckSwCmcode(scObj.TssbList[i].swcmcode))
                    throw new Exception("税收分类编码不可用：" + scObj.TssbList[i].swcmname);
            }

            //入账情况检查
            if (bsm.Enabled)
            {
                // Only while bsm is enabled does the invoice get a fresh ckfp_ID, and an existing
                // invoice for the same declaration prompts the user; answering No throws, and
                // nothing is saved. With bsm disabled, the ckfp_ID already in scObj is used.
                scObj.ckfp_ID = Guid.NewGuid().ToString("D");
                DataTable hasSave = serverobj.GetAllCkfp("ckfp.bsm='" + QuoteLiteral(scObj.bsm) + "'");
                if (hasSave.Rows.Count > 0)
                    if (MessageBox.Show(this, "该报关单已入账，所属期“" + (string)hasSave.Rows[0]["sb_ym"] + "”，是否继续保存？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) throw new Exception("已取消保存！");
            }
            SaveBgdProperty();
            SaveInvoiceTitle();
            serverobj.SaveCkfp(scObj);
            isEdit = false;
            MessageBox.Show(this, "发票数据保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // The export is passed the ckfp_ID used in the save above, so its lookup and file name
            // refer to that invoice.
            if (AutoOutputCheckBox.Checked) ExportCkfpTemplates(scObj.ckfp_ID);
            SaveCmcodeMatch();
        }
        /// <summary>
        /// For every row that came from a loaded line (its Tag is set), records the customs code
        /// with the product name, tax code and model now held in scObj.TssbList at the same index.
        /// The Count - 1 bound leaves out the last row. Getbgdmx reads these matches to pre-fill
        /// later declarations.
        /// </summary>
        private void SaveCmcodeMatch()
        {
            try
            {
                DataTable dt = serverobj.CreateCmcodeMatchTable();
                for (int i = 0; i < BgdTable.Items.Count - 1; i++)
                {
                    ListViewItem li = BgdTable.Items[i];
                    if (li.Tag != null)
                    {
                        DataRow dr = dt.NewRow();
                        dr["cpcode"] = cpcode;
                        dr["hgcmcode"] = (li.Tag as DataRow)["cmcode"];
                        dr["hgcmname"] = scObj.TssbList[i].hgcmname;
                        dr["swcmcode"] = scObj.TssbList[i].swcmcode;
                        dr["model"] = scObj.TssbList[i].ggxh;
                        dt.Rows.Add(dr);
                    }
                }
                if (dt.Rows.Count > 0) serverobj.SaveCmcodeMatch(dt);
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "编码匹配数据上传失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::导出发票模板
        /// <summary>
        /// 导出发票模板
        /// </summary>
        /// <param name="ckfp_ID">发票编码</param>
        private void ExportCkfpTemplates(string ckfp_ID)
        {
            try
            {
                DataRow outconfig = Server.GetConfiguration();

                // In the Free version, CkfpType is forced to "0" and saved back before anything is
                // written.
                if (VersionType == VersionType.Free)
                {
                    outconfig["CkfpType"] = "0";
                    Server.SaveConfiguration(outconfig);
                }
                string OutputPath = (string)outconfig["CkfpOutputPath"];
                string filename = "";
                // An empty CkfpOutputPath turns the export off. Otherwise, the folder is created
                // if it is missing and a trailing backslash is added.
                if (OutputPath == "") return;
                if (!Directory.Exists(OutputPath)) Directory.CreateDirectory(OutputPath);
                if (!OutputPath.EndsWith(@"\")) OutputPath += @"\";
                InvoiceFactory fp = serverobj.GetCkfpFactory(ckfp_ID);
                if (fp != null)
                {
                    DataTable dt = serverobj.GetAllCkfp("ckfp.ckfp_ID='" + QuoteLiteral(ckfp_ID) + "'");
                    // The file name is IA_<inv_no>_<bsm>.xml, or IA_<bsm>.xml when there is no
                    // invoice number. OutputMultipleXmlFile returns the names that the import loop
                    // below sends.
                    if ((string)dt.Rows[0]["inv_no"] != "") filename = "IA_" + (string)dt.Rows[0]["inv_no"] + "_" + (string)dt.Rows[0]["bsm"] + ".xml";
                    else filename = "IA_" + (string)dt.Rows[0]["bsm"] + ".xml";
                    string[] filenames = fp.OutputMultipleXmlFile(OutputPath + filename);
                    if (AutoImportCheckBox.Checked)
                    {
                        try
                        {
                            MessageBox.Show(this, "请打开开票软件的“开具增值税普通发票”界面，总共需传送" + filenames.Length.ToString() + "份发票！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Files are sent one at a time. After each one,
                            // autoimport.InvoiceNumber is written into the saved invoice row, so
                            // with several files the stored number ends up as the last one sent.
                            // The user is asked before each further file, and No stops the loop.
                            for (int i = 0; i < filenames.Length; i++)
                            {
                                autoimport.ImportXmlFile(filenames[i]);
                                try    //保存真实发票号
                                {
                                    dt.Rows[0]["inv_no"] = autoimport.InvoiceNumber;
                                    serverobj.SaveCkfp(dt.Rows[0]);
                                }
                                catch { }
                                if (i == filenames.Length - 1) break;
                                if (MessageBox.Show(this, "第" + (i + 1).ToString() + "份发票[" + autoimport.InvoiceNumber + "]传送完成，总共"
                                    + filenames.Length.ToString() + "份发票，是否继续传送？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) break;
                            }
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "文件输出错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region ::控件事件
        /// <summary>
        /// Picking a declaration starts a fresh scObj and hides the inline editors. When an entry
        /// is selected, the header is loaded before the lines, because Getbgdmx uses the yb_hl
        /// value set by ShowbgdData. The sales table always restarts with one row, and the form is
        /// marked as edited.
        /// </summary>
        private void bsm_SelectedItemChanged(int OldIndex, int NewIndex)
        {
            scObj = new CkfpTssb();
            cmcode.Visible = false;
            sb_flag.Visible = false;
            ywlx.Visible = false;
            if (bsm.SelectedIndex >= 0)
            {
                ShowbgdData(NewIndex);
                Getbgdmx(bsm.SelectedItem.code);
            }
            shTable.Items.Clear();
            AddItem_sh(shTable, null, -1, 0);
            isEdit = true;
        }
        /// <summary>
        /// Enter moves to the next control only once a declaration has been chosen.
        /// </summary>
        private void bsm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && bsm.SelectedIndex != -1)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
        }

        /// <summary>
        /// Shared TextChanged handler whose sender must be a TextBox. Reaching MaxLength moves
        /// focus on. For yb_hl, usd_hl copies the text when the currency box shows the literal
        /// below. A parsable rate recomputes column 9 of every row before the last as column 8 ×
        /// rate / 100.
        /// </summary>
        private void ControlTextChanged(object sender, EventArgs e)
        {
            if ((sender as TextBox).Text.Length == (sender as TextBox).MaxLength)
            {
                this.SelectNextControl(sender as Control, true, true, false, false);
            }
            if (sender == yb_hl)
            {
                if (bicode.Text == "美元") usd_hl.Text = yb_hl.Text;
                double hl;
                // The if covers only the loop, so when yb_hl does not parse, column 9 keeps its
                // old values but CountNumber still runs.
                if (double.TryParse(yb_hl.Text, out hl))
                for (int i = 0; i < BgdTable.Items.Count - 1; i++)
                {
                    BgdTable.Items[i].SubItems[9].Text = (Convert.ToDouble(BgdTable.Items[i].SubItems[8].Text) * hl / 100.0).ToString("0.00");
                }
                CountNumber();
            }
            isEdit = true;
        }

        /// <summary>
        /// Enter moves focus on, except from an empty gfnsrmc or from a yb_hl equal to 0. Backspace
        /// in an empty or read-only TextBox moves focus back.
        /// </summary>
        private void ControlKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    if (sender == gfnsrmc && gfnsrmc.Text == "")
                        return;
                    if (sender == yb_hl && Convert.ToDouble(yb_hl.Text) == 0)
                        return;
                    this.SelectNextControl(sender as Control, true, true, false, false);
                    // Leaving salesMan with Enter jumps into the grid: the first row is selected
                    // if none is, and editing starts at column 1.
                    if (sender == salesMan)
                    {
                        if (BgdTable.SelectedItems.Count == 0) BgdTable.Items[0].Selected = true;
                        BgdTable.SelectedItems[0].EnsureVisible();
                        ColIndex = 1;
                        ShowControl();
                    }
                    break;
                case Keys.Back:
                    if (sender.GetType() == typeof(TextBox))
                    {
                        if ((sender as TextBox).Text.Length == 0 || (sender as TextBox).ReadOnly)
                            this.SelectNextControl(sender as Control, false, true, false, false);
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// The dialog closes with OK only after Save returns; any thrown message leaves the form
        /// open.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            try
            {
                Save();
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves the form and prepares the next invoice, carrying sb_ym, lj_date, ss_year, the
        /// currency index and both rates across Add. The next invoice number is proposed by
        /// incrementing the trailing digits of the saved one.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e)
        {
            try
            {
                string st_date = "";
                string year = "";
                string yb_hlstr = "";
                string usd_hlstr = "";
                DateTime lj = new DateTime();
                int bicid = 0;

                st_date = sb_ym.Text;
                lj = lj_date.Value;
                year = ss_year.Text;
                bicid = bicode.SelectedIndex;
                yb_hlstr = yb_hl.Text;
                usd_hlstr = usd_hl.Text;

                string inv = inv_no.Text.Trim();
                // The values above are captured before Save and Add, because ClearText resets
                // several of them.
                Save();
                Add();
                sb_ym.Text = st_date;
                lj_date.Value = lj;
                ss_year.Text = year;
                bicode.SelectedIndex = bicid;
                yb_hl.Text = yb_hlstr;
                usd_hl.Text = usd_hlstr;
                gfnsrmc.Focus();
                gfnsrmc.SelectAll();
                try
                {
                    // The trailing digits are incremented, and the new value replaces that many
                    // characters from the end. For example, AB0099 gives 100, so the last 3
                    // characters are replaced and the result is AB0100. If no digits end the
                    // number or anything fails, inv_no stays as Add left it.
                    Regex reg = new Regex(@"\d+$", RegexOptions.RightToLeft);
                    Match match = reg.Match(inv);
                    if (match.Success)
                    {
                        long last = Convert.ToInt64(match.Value);
                        last++;
                        inv_no.Text = inv.Substring(0, inv.Length - last.ToString().Trim().Length) + last.ToString().Trim();
                    }
                }
                catch { }
                // Restoring the values can raise change handlers that set isEdit, so it is reset
                // last.
                isEdit = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Accepts only B, H and D in either case, turning them to upper case, plus backspace (char
        /// 8). Every other key is replaced by '\0'.
        /// </summary>
        private void dzbq_flag_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 'b' || e.KeyChar == 'B' || e.KeyChar == 'h' || e.KeyChar == 'H' || e.KeyChar == 'd' || e.KeyChar == 'D' || e.KeyChar == (char)8) e.KeyChar = Char.ToUpper(e.KeyChar);
            else e.KeyChar = '\0';
        }
    }
}
