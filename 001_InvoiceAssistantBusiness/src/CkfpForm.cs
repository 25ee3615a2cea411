/*
 * Loads and edits one CkfpTssb record in this form. ShowData fills the header fields and two list
 * views, BgdTable and shTable, and hangs each row's TssbData on its VoucherListViewItem.
 * ShowControl and ShowControl_sh then place one inline editor over the cell at ColIndex of the
 * selected row, seeded from that TssbData. The Get* methods fill combo boxes from server tables
 * and keep each DataTable in the control's Tag. MakeFpNote fills a config template from the list
 * totals and the selected bsm's server row. Filters built from a value are passed through
 * EscapeSqlLiteral before reaching the server.
 */
#region Using directives

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using JalteRel.WinForm;
using Belsadex.Business;
using Belsadex.Common;

#endregion

namespace InvoiceAssistant.Business
{
	///<summary>
	/// 出口发票
	/// </summary>
    public partial class CkfpForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Shows the editor for column ColIndex of the selected shTable row. Every editor is hidden
        /// first, so an early return for a locked cell leaves no editor open. Combo and date
        /// editors use offsets (-1,0) with size (3,0); text editors use (2,3) with size (-3,0), so
        /// each type lines up inside the cell.
        /// </summary>
        private void ShowControl_sh()
        {
            sh_bgd_no.Visible = false;
            srpz_no.Visible = false;
            busicode.Visible = false;
            sh_date.Visible = false;
            sh_bicode.Visible = false;
            sh_sh_yb_amt.Visible = false;
            sh_yb_amt.Visible = false;
            sh_yb_hl.Visible = false;
            sh_rmb_amt.Visible = false;
            sh_fh_user.Visible = false;
            sh_fjksfh_yy.Visible = false;
            sh_ht_no.Visible = false;
            sh_htsh_date.Visible = false;
            sh_stsh_rmb_amt.Visible = false;
            sh_note.Visible = false;
            // With no selected row the method only hides the editors.
            if (shTable.SelectedItems.Count > 0)
            {
                // RowIndex records which row the open editor belongs to.
                RowIndex = shTable.SelectedItems[0].Index;
                TssbData  shRow = ((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo ;
                // Cells unlock in stages. Column 0 is always editable, and most other columns need
                // bgd_no set. Columns 3 and 4 also need busicode to be empty, and columns 13 to 16
                // need stsh_yycd to be set.
                switch (ColIndex)
                {
                    case 0:
                        shTable.SelectedItems[0].EnsureVisible();
                        sh_bgd_no.Location = GetControlLocation(shTable, ColIndex, -1, 0);
                        sh_bgd_no.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        this.shTable.Controls.Add(sh_bgd_no);
                        sh_bgd_no.Visible = true;
                        sh_bgd_no.Focus();
                        // An empty bgd_no clears the selection so the combo shows blank instead of
                        // a leftover value.
                        if (shRow.bgd_no != "") sh_bgd_no.SelectedItem = new ItemStruct(0, shRow.bgd_no, "");
                        else sh_bgd_no.SelectedIndex = -1;
                        break;
                    case 2://票据号
                        if (shRow.bgd_no == "") return;
                        srpz_no.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        srpz_no.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(srpz_no);
                        srpz_no.Text =shRow.srpz_no;
                        srpz_no.Visible = true;
                        srpz_no.Focus();
                        break;
                    case 1://业务单号
                        if (shRow.bgd_no == "") return;
                        busicode.Location = GetControlLocation(shTable, ColIndex, -1, 0);
                        busicode.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        this.shTable.Controls.Add(busicode);
                        busicode.Visible = true;
                        busicode.Focus();
                        busicode.SelectedItem = new ItemStruct(0, shRow.sb_no, shRow.busicode);
                        break;
                    case 3://收汇日期
                        // The date and currency cells are only editable while busicode is empty.
                        if (shRow.bgd_no == "" || shRow.busicode != "") return;
                        sh_date.Location = GetControlLocation(shTable, ColIndex, -1, 0);
                        sh_date.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        this.shTable.Controls.Add(sh_date);
                        sh_date.Visible = true;
                        sh_date.Focus();
                        sh_date.Value = shRow.sh_date;
                        // The cell text is written as soon as the editor opens, so the row shows
                        // the date as yyyy-MM-dd even if the user leaves the editor unchanged.
                        this.shTable.SelectedItems[0].SubItems[(int) ColumnIndex_sh.sh_sh_date].Text = sh_date.Value.ToString("yyyy-MM-dd");
                        break;
                    case 4://收汇币种
                        if (shRow.bgd_no == "" || shRow.busicode != "") return;
                        sh_bicode.Location = GetControlLocation(shTable, ColIndex, -1, 0);
                        sh_bicode.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        this.shTable.Controls.Add(sh_bicode);
                        sh_bicode.Visible = true;
                        sh_bicode.Focus();
                        // The currency item's id comes from int.Parse of bicode, so bicode must be
                        // numeric text; a non-numeric value throws here.
                        if (shRow.bicode !="") sh_bicode.SelectedItem = new ItemStruct(int.Parse(shRow.bicode), this.serverobj.Getbishortname(shRow.bicode), shRow.biname);
                        else sh_bicode.SelectedIndex = -1;
                        break;
                    case 5:
                        if (shRow.bgd_no == "") return;
                        sh_sh_yb_amt.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_sh_yb_amt.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_sh_yb_amt);
                        sh_sh_yb_amt.Text = shRow.sh_yb_amt.ToString();
                        sh_sh_yb_amt.Visible=true;
                        sh_sh_yb_amt.Focus();
                        break;
                    case 6://原币金额
                        if (shRow.bgd_no == "") return;
                        sh_yb_amt.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_yb_amt.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_yb_amt);
                        sh_yb_amt.Text = shRow.yb_amt.ToString();
                        sh_yb_amt.Visible=true;
                        sh_yb_amt.Focus();
                        break;
                    case 7://原币汇率
                        if (shRow.bgd_no == "") return;
                        sh_yb_hl.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_yb_hl.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_yb_hl);
                        sh_yb_hl.Text = shRow.yb_hl.ToString();
                        sh_yb_hl.Visible=true;
                        sh_yb_hl.Focus();
                        break;
                    case 8:
                        if (shRow.bgd_no == "") return;
                        sh_rmb_amt.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_rmb_amt.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_rmb_amt);
                        sh_rmb_amt.Text = shRow.rmb_amt.ToString();
                        sh_rmb_amt.Visible=true;
                        sh_rmb_amt.Focus();
                        break;
                    case 9:
                        if (shRow.bgd_no == "") return;
                        sh_fh_user.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_fh_user.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_fh_user);
                        sh_fh_user.Text = shRow.fh_user;
                        sh_fh_user.Visible=true;
                        sh_fh_user.Focus();
                        break;
                    case 10:
                        if (shRow.bgd_no == "") return;
                        sh_fjksfh_yy.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_fjksfh_yy.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_fjksfh_yy);
                        sh_fjksfh_yy.Text = shRow.fjksfh_yy;
                        sh_fjksfh_yy.Visible = true;
                        sh_fjksfh_yy.Focus();
                        break;
                    // Columns 11 and 12 share one modal code/name picker instead of an inline
                    // editor, seeded from the two cells' current text.
                    case 12:case 11://视同原因
                        if (shRow.bgd_no == "") return;
                        CodeNameInputForm codeName = new CodeNameInputForm( this.serverobj.GetAllStshyy(""));
                        codeName.Text = "请选择视同收汇原因";
                        codeName.Code = shTable.SelectedItems[0].SubItems[11].Text;
                        codeName.Name = shTable.SelectedItems[0].SubItems[12].Text;
                        shTable.Focus();
                        // Only OK copies the choice into the row data and both cells and sets
                        // isEdit; Cancel leaves them unchanged.
                        if (codeName.ShowDialog(this) == DialogResult.OK)
                        {
                            shRow.stsh_yycd = codeName.Code;
                            shRow.stsh_yysm = codeName.Name;
                            shTable.SelectedItems[0].SubItems[11].Text = shRow.stsh_yycd ;
                            shTable.SelectedItems[0].SubItems[12].Text = shRow.stsh_yysm ;
                            isEdit = true;
                        }
                        // Moves straight to the next cell and reopens: with a reason code, column
                        // 13 (material picker) follows; without one, columns 13 to 16 stay locked,
                        // so it jumps to column 18. Neither target leads back to 11 or 12, so the
                        // recursion ends.
                        if (((VoucherListViewItem)shTable.SelectedItems[0]).TssbInfo.stsh_yycd == "") ColIndex = 18;
                        else ColIndex = 13;
                        ShowControl_sh();
                        break;
                    case 14:case  13://举证材料
                        // Columns 13 and 14 need a reason code as well as bgd_no.
                        if (shRow.bgd_no == ""||shRow.stsh_yycd =="") return;
                        CodeNameInputForm codeName1 = new CodeNameInputForm(this.serverobj.GetAllStshjzcl(""));
                        codeName1.Text = "请选择视同收汇举证材料种类";
                        codeName1.Code = shTable.SelectedItems[0].SubItems[13].Text;
                        codeName1.Name = shTable.SelectedItems[0].SubItems[14].Text;
                        shTable.Focus();
                        if (codeName1.ShowDialog(this) == DialogResult.OK)
                        {
                            shRow.stsh_jzclzl = codeName1.Code;
                            shRow.stsh_jzclmc = codeName1.Name;
                            shTable.SelectedItems[0].SubItems[13].Text = shRow.stsh_jzclzl;
                            shTable.SelectedItems[0].SubItems[14].Text = shRow.stsh_jzclmc;
                            isEdit = true;
                        }
                        // After the material picker, whatever the dialog result, editing moves on
                        // to column 15 by the same recursive call.
                        ColIndex = 15;
                        ShowControl_sh();
                        break;
                    case 15://视同后金额
                        if (shRow.bgd_no == "" || shRow.stsh_yycd == "") return;
                        sh_stsh_rmb_amt.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_stsh_rmb_amt.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_stsh_rmb_amt);
                        sh_stsh_rmb_amt.Text = shRow.stsh_rmb_amt.ToString();
                        sh_stsh_rmb_amt.Visible = true;
                        sh_stsh_rmb_amt.Focus();
                        break;
                    case 17:
                        if (shRow.bgd_no == "") return;
                        sh_ht_no.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_ht_no.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_ht_no);
                        sh_ht_no.Text = shRow.ht_no;
                        sh_ht_no.Visible = true;
                        sh_ht_no.Focus();  
                        break;
                    case 16:
                        if (shRow.bgd_no == "" || shRow.stsh_yycd =="") return;
                        sh_htsh_date.Location = GetControlLocation(shTable, ColIndex, -1, 0);
                        sh_htsh_date.Size = GetControlSize(shTable, ColIndex, 3, 0);
                        this.shTable.Controls.Add(sh_htsh_date);
                        sh_htsh_date.Visible = true;
                        sh_htsh_date.Focus();
                        // 1900-01-01 serves as the "no date" value: the picker is left unchecked
                        // rather than showing that date.
                        if (shRow.htsh_date == new DateTime(1900, 1, 1))
                        {
                            sh_htsh_date.Checked = false;
                        }
                        else
                        {
                            sh_htsh_date.Value = shRow.htsh_date;
                            sh_htsh_date.Checked = true;
                        }
                        break;
                    case 18:
                        if (shRow.bgd_no == "") return;
                        sh_note.Location = GetControlLocation(shTable, ColIndex, 2, 3);
                        sh_note.Size = GetControlSize(shTable, ColIndex, -3, 0);
                        this.shTable.Controls.Add(sh_note);
                        sh_note.Text = shRow.note;
                        sh_note.Visible = true;
                        sh_note.Focus();  
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the editor for column ColIndex of the selected BgdTable row. It follows the same
        /// hide-then-place pattern as ShowControl_sh. Columns without a case (0, 5, 6, 9) only hide
        /// the editors, and ywlx is hidden here but never shown.
        /// </summary>
        private void ShowControl()
        {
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
            // Columns 1 to 4 need text in sub-item 0. Columns 7 and beyond need a cmcode chosen
            // through column 4.
            if (BgdTable.SelectedItems.Count > 0)
            {
                BgdTable.SelectedItems[0].EnsureVisible();
                RowIndex = BgdTable.SelectedItems[0].Index;
                ListViewItem item = BgdTable.SelectedItems[0];
                TssbData  Row= ((VoucherListViewItem)BgdTable.SelectedItems[0]).TssbInfo;
                switch (ColIndex)
                {
                    case 1:
                        if (item.SubItems[0].Text == "") return;
                        swcmcode.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        swcmcode.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(swcmcode);
                        swcmcode.Visible = true;
                        swcmcode.Focus();
                        swcmcode.SelectedItem = new ItemStruct(0, Row.swcmcode, Row.swcmname);
                        break;
                    case 2:
                        if (item.SubItems[0].Text == "") return;
                        hgcmname.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        hgcmname.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(hgcmname);
                        hgcmname.Text = Row.hgcmname;
                        hgcmname.Visible = true;
                        hgcmname.Focus();
                        break;
                    case 3:
                        if (item.SubItems[0].Text == "") return;
                        ggxh.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        ggxh.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(ggxh);
                        ggxh.Text = Row.ggxh;
                        ggxh.Visible = true;
                        ggxh.Focus();
                        break;
                    case 4:
                        if (item.SubItems[0].Text == "") return;
                        // The cmcode list is loaded from the selected bsm code and characters 9 to
                        // 20 of bgd_no, so bgd_no must be at least 21 characters long or Substring
                        // throws.
                        GetCmcode(bsm.SelectedItem.code, Row.bgd_no.Substring(9, 12));
                        // If that lookup gives no items, the list is filled again from the lj_date
                        // picker's date.
                        if (cmcode.Items.Count == 0) GetCmcode(lj_date.Value);
                        cmcode.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                        cmcode.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(cmcode);
                        cmcode.Visible = true;
                        cmcode.Focus();
                        cmcode.SelectedItem = new ItemStruct(0, Row.cmcode, Row.cmname);

                        break;
                    case 7:
                        if (Row.cmcode == "") return;
                        qnt.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        qnt.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(qnt);
                        qnt.Text = Row.qnt.ToString();
                        qnt.Visible = true;
                        qnt.Focus();
                        break;
                    case 8:
                        if (Row.cmcode == "") return;
                        yb_amt.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        yb_amt.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(yb_amt);
                        yb_amt.Text = Row.amt.ToString();
                        yb_amt.Visible = true;
                        yb_amt.Focus();
                        break;
                    case 10:
                        if (Row.cmcode == "") return;
                        sb_flag.Location = GetControlLocation(BgdTable, ColIndex, -1, 0);
                        sb_flag.Size = GetControlSize(BgdTable, ColIndex, 3, 0);
                        this.BgdTable.Controls.Add(sb_flag);
                        // sb_flag's index equals the stored flag, the same 0/1/2 that ShowData
                        // turns into 免税/退税/征税, so the combo items must keep that order.
                        sb_flag.SelectedIndex = Row.sb_flag;
                        sb_flag.Visible = true;
                        sb_flag.Focus();
                        break;
                    case 11:
                        if (Row.cmcode == "") return;
                        dlzm_no.Location = GetControlLocation(BgdTable, ColIndex, 2, 3);
                        dlzm_no.Size = GetControlSize(BgdTable, ColIndex, -3, 0);
                        this.BgdTable.Controls.Add(dlzm_no);
                        dlzm_no.Text = Row.dlzm_no;
                        dlzm_no.Visible = true;
                        dlzm_no.Focus();
                        break;
                    // Columns 12 and 13 open a modal picker for the code/name pair instead of an
                    // inline editor. Only OK writes the choice back and sets isEdit.
                    case 12:
                    case 13:
                        if (Row.cmcode == "") return;
                        YwlxInputForm form = new YwlxInputForm(cpcode);
                        form.YwlxCode = item.SubItems[12].Text;
                        form.YwlxName = item.SubItems[13].Text;
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            Row.ywlxcode = form.YwlxCode;
                            Row.ywlxname = form.YwlxName;
                            item.SubItems[12].Text = Row.ywlxcode;
                            item.SubItems[13].Text = Row.ywlxname;
                            isEdit = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the form, then fills it from value. If anything throws, the message is shown and
        /// the form keeps whatever was filled up to that point; scObj and isEdit are then left as
        /// they were.
        /// </summary>
        private void ShowData(Belsadex.Common.CkfpTssb value)
        {
            try
            {
                this.ClearText();
                // Getbgd runs first so the bsm combo already holds the rows matching value.bsm
                // before one of them is selected.
                this.Getbgd(value.bsm);
                // The display text joins the two server lookups with no separator.
                bsm.SelectedItem = new ItemStruct(0, value.bsm, this.serverobj.GetHxd_no(value.bsm) + this.serverobj.GetHt_no(value.bsm));
                gfnsrmc.Text = value.gfnsrmc;
                gfnsrsbh.Text = value.gfnsrsbh;
                gfdzdh.Text = value.gfdzdh;
                gfyhzh.Text = value.gfyhzh;
                lj_date.Value = value.lj_date;
                sb_ym.Text = value.sb_ym;
                ss_year.Text = value.ss_year;
                jxs_date.Value = value.jxs_date;
                hgdjc_no.Text = value.hgdjc_no;
                inv_no.Text = value.inv_no;
                // jhfpl is shown with five decimals and gngjmsycljg with two.
                jhfpl.Text = value.jhfpl.ToString("0.00000");
                gngjmsycljg.Text = value.gngjmsycljg.ToString("0.00");
                // The currency is looked up by code; if no row matches, bicode keeps whatever
                // selection it had after ClearText.
                DataTable dt = this.serverobj.GetAllBi("bicode.code='" + EscapeSqlLiteral(value.bicode) + "'");
                if (dt.Rows.Count > 0) bicode.SelectedItem = new ItemStruct(int.Parse((string)dt.Rows[0]["code"]), (string)dt.Rows[0]["shortname"], (string)dt.Rows[0]["name"]);
                yb_hl.Text = Convert.ToDouble(value.yb_hl).ToString();
                usd_hl.Text = Convert.ToDouble(value.usd_hl).ToString();
                salesMan.Text = value.salesMan;
                note.Text = value.note;
                // A non-empty stored note counts as a custom note. The checkbox is ticked, so
                // MakeFpNote will not overwrite it.
                if (value.fpnote != "")
                {
                    CustomBzCheckBox.Checked = true;
                    fpbz.Text = value.fpnote;
                }

                BgdTable.Items.Clear();
                foreach (TssbData r in value.TssbList)
                {
                    String[] temp = new string[BgdTable.Columns.Count];
                    // Only the last three characters of bgd_no are shown, so bgd_no must have at
                    // least three characters.
                    temp[0] = r.bgd_no.Substring(r.bgd_no.Length - 3);
                    temp[1] = r.swcmname;
                    temp[2] = r.hgcmname;
                    temp[3] = r.ggxh;
                    temp[4] = r.cmcode;
                    // The unit column comes from the server using characters 9 to 20 of bgd_no and
                    // config "CkfpUnitMode" parsed as int. A missing or non-numeric setting throws
                    // and ends the load.
                    temp[5] = this.serverobj.GetBgdCmunit(value.bsm, r.bgd_no.Substring(9, 12), int.Parse((string)this.config["CkfpUnitMode"]));
                    temp[6] = r.cmunit;
                    temp[7] = r.qnt.ToString("0.0000");
                    temp[8] = r.amt.ToString("0.00");
                    // The RMB value is the amount times the rate shown in yb_hl, divided by 100.
                    // For example, 1000 × 650 / 100 = 6500.00. yb_hl must therefore already hold a
                    // number, which is why it is set above before this loop.
                    temp[9] = (r.amt * Convert.ToDouble(this.yb_hl.Text) / 100).ToString("0.00");
                    // An sb_flag outside 0 to 2 leaves the column empty.
                    switch (r.sb_flag)
                    {
                        case 0:
                            temp[10] = "免税";
                            break;
                        case 1:
                            temp[10] = "退税";
                            break;
                        case 2:
                            temp[10] = "征税";
                            break;
                    }
                    temp[11] = r.dlzm_no;
                    temp[12] = r.ywlxcode;
                    temp[13] = r.ywlxname;
                    VoucherListViewItem Item = new VoucherListViewItem(temp);
                    // The row keeps its TssbData, and the editors later read from it and write to
                    // it.
                    Item.TssbInfo = r;
                    Item.ImageIndex = 0;
                    this.BgdTable.Items.Add(Item);
                }

                // 收汇
                shTable.Items.Clear();
                foreach (TssbData sh in value.CkshList)
                {
                    String[] temp = new string[shTable.Columns.Count];
                    temp[0] = sh.bgd_no;
                    temp[2] = sh.srpz_no;
                    temp[1] =  sh.busicode;
                    temp[3] =  sh.sh_date .ToString ("yyyy-MM-dd");
                    temp[4] = sh.biname;
                    temp[5] = sh.sh_yb_amt .ToString ("0.00");
                    temp[6] = sh.yb_amt.ToString("0.00");
                    temp[7] = sh.yb_hl.ToString("0.00000");
                    // The RMB value here uses the row's own rate, for example 200 × 680 / 100 =
                    // 1360.00, not the header rate.
                    temp[8] = (sh.yb_amt * sh.yb_hl / 100).ToString("0.00");
                    temp[9] = sh.fh_user;
                    temp[10] = sh.fjksfh_yy;
                    temp[11] = sh.stsh_yycd;
                    temp[12] = sh.stsh_yysm;
                    temp[13] = sh.stsh_jzclzl;
                    temp[14] = sh.stsh_jzclmc;
                    temp[15] = sh.stsh_rmb_amt.ToString("0.00");
                    temp[17] = sh.ht_no;
                    // The 1900-01-01 "no date" value shows as an empty cell.
                    if (sh.htsh_date == new DateTime(1900, 1, 1)) temp[16] = "";
                    else temp[16] = sh.htsh_date.ToString("yyyy-MM-dd");
                    temp[18] = sh.note;
                    VoucherListViewItem Item = new VoucherListViewItem(temp);
                    Item.TssbInfo  = sh;
                    Item.ImageIndex = 0;
                    this.shTable.Items.Add(Item);
                }

                // The loaded record becomes the form's current object before the trailing list
                // rows are added and totals counted.
                scObj = value;
                this.AddItem(BgdTable, null, -1, 0);
                this.AddItem_sh(shTable, null, -1, 0);
                CountNumber();
                CountMoney_sh();
                // Cleared last, so a freshly loaded record starts as unmodified.
                isEdit = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the invoice note from the "CkfpNote" template in config, unless the user has
        /// chosen a custom note.
        /// </summary>
        private void MakeFpNote()
        {
            if (CustomBzCheckBox.Checked) return;
            string note = (string)config["CkfpNote"];
            try
            {
                //表体
                note = note.Replace("{出口额}", hzTable.Items[0].SubItems[8].Text);
                // The format keeps at least two and at most six decimals. For example, 6.5 gives
                // "6.50" and 6.123456 gives "6.123456".
                note = note.Replace("{汇率}", Convert.ToDouble(yb_hl.Text).ToString("0.00####"));

                //报关单
                DataTable dt = this.serverobj.GetAllBgd("bgd.bsm='" + EscapeSqlLiteral(this.bsm.Text) + "'");
                if (dt.Rows.Count > 0)
                {
                    note = note.Replace("{报关单编号}", (string)dt.Rows[0]["bsm"]);
                    note = note.Replace("{出口日期}", Convert.ToDateTime(dt.Rows[0]["lj_date"]).ToString("yyyy-MM-dd"));
                    note = note.Replace("{币种}", (string)dt.Rows[0]["biname"]);
                    note = note.Replace("{币种简称}", this.serverobj.Getbishortname((string)dt.Rows[0]["bicode"])); 
                    // A null tdname removes the placeholder. The trailing Replace then strips
                    // every space from the whole note built so far, not only from this value.
                    note = note.Replace("{贸易方式}", dt.Rows[0]["tdname"] as string).Replace(" ", "");
                    note = note.Replace("{成交方式}", (string)dt.Rows[0]["cjname"]);
                    note = note.Replace("{运费}", Convert.ToDouble(dt.Rows[0]["yf_amt"]).ToString("0.00"));
                    note = note.Replace("{保费}", Convert.ToDouble(dt.Rows[0]["bf_amt"]).ToString("0.00"));
                    note = note.Replace("{合同号}", (string)dt.Rows[0]["ht_no"]);
                    note = note.Replace("{运单号}", (string)dt.Rows[0]["yd_no"]);
                    note = note.Replace("{目的国}", (string)dt.Rows[0]["gbname"]);
                    note = note.Replace("{手册号}", (string)dt.Rows[0]["hgdjc_no"]);

                    // The total is the export amount plus freight and insurance, for example 10000
                    // + 200 + 50 = 10250.00.
                    double iTotal = Convert.ToDouble(hzTable.Items[0].SubItems[8].Text) + Convert.ToDouble(dt.Rows[0]["yf_amt"]) + Convert.ToDouble(dt.Rows[0]["bf_amt"]);
                    note = note.Replace("{出口总额}", iTotal.ToString("0.00"));
                   
                }
            }
            catch { }
            fpbz.Text = note;
        }

        /// <summary>
        /// Fills sh_bicode and bicode from the same currency table. bicode defaults to the last row
        /// named 美元, or to index 0 if there is none.
        /// </summary>
        private void GetAllBicode()
        {
            try
            {
                DataTable dt = this.serverobj.GetAllBi("");
                sh_bicode.Items.Clear();
                bicode.Items.Clear();
                int i = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    // Codes are stored as text and parsed with int.Parse; a non-numeric code
                    // throws, leaving both lists partly filled and showing the error.
                    sh_bicode.Items.Add(int.Parse((string)dr["code"]), (string)dr["shortname"], (string)dr["name"]);
                    bicode.Items.Add(int.Parse((string)dr["code"]), (string)dr["shortname"], (string)dr["name"]);
                    if ((string)dr["name"] == "美元") i = bicode.Items.Count - 1;
                }
                // The table is kept in Tag so its rows can be read later without another server
                // call.
                bicode.Tag = dt;
                bicode.SelectedIndex = i;
            }
            catch (Exception e) 
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetAllYwlx()
        {
            try
            {
                // Loads the ywlx combo with every code and name; the id passed for each item is 0.
                DataTable dt = this.serverobj.GetAllYwlx("");
                ywlx.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    ywlx.Items.Add(0, (string)dr["code"], (string)dr["name"]);
                }
                ywlx.Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetClient()
        {
            try
            {
                // Each invoice title is added with its integer ID column, its code and its nsrmc
                // name.
                DataTable dt = this.serverobj.GetAllInvoiceTitle("");
                gfnsrmc.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    gfnsrmc.Items.Add((int)dr["ID"], (string)dr["code"], (string)dr["nsrmc"]);
                }
                gfnsrmc.Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetSalesMan()
        {
            try
            {
                // Sales staff are loaded for the current cpcode, with IDNumber as the code and
                // fullname as the name.
                DataTable dt = this.serverobj.GetAllSalesMan(this.cpcode, "");
                salesMan.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    salesMan.Items.Add(0, (string)dr["IDNumber"], (string)dr["fullname"]);
                }
                salesMan.Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the bsm combo with the server rows matched by matchChar. ShowData calls it with
        /// the stored bsm before selecting that value.
        /// </summary>
        private void Getbgd(string matchChar)
        {
            try
            {
                string safeChar = EscapeSqlLiteral(matchChar);
                // Matches rows whose bsm ends with the text or whose ht_no contains it. For
                // example, "123" gives bsm like '%123' or ht_no like '%123%'. Only quotes are
                // doubled, so % and _ in the input still act as LIKE wildcards.
                DataTable dt = this.serverobj.GetAllBgd("bgd.bsm like '%" + safeChar + "' or ht_no like '%" + safeChar + "%'");
                bsm.Items.Clear();
                foreach (DataRow dr in dt.Rows)
                {

                    // The display text joins hxd_no and ht_no with no separator, as ShowData does.
                    bsm.Items.Add(0, (string)dr["bsm"], (string)dr["hxd_no"] + (string)dr["ht_no"]);
                }
                bsm.Tag = dt;
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prepares text for a single-quoted SQL literal by doubling each quote, so "a'b" becomes
        /// "a''b". Null gives an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null) return "";
            return value.Replace("'", "''");
        }
    }
}
