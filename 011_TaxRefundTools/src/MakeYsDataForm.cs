/*
 * A modal dialog that builds a zipped pre-declaration package for one declaration month from a
 * month picker and an output folder; the generate button runs CreateYsData_SC. That method
 * resolves the declaration-system folder through serverobj and loads a version flag, a date
 * threshold and the configuration row into fields. It then resets the shared sb_no and cj_no
 * counters and passes each record of the month to ReadData_tssb_sc. The merged rows, with currency
 * names filled in, go to Server.CreateMdtXML in a fresh temporary folder, and
 * Server.CreateTssbZipFile packs that folder into the chosen output folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using JalteRel.WinForm;
using Microsoft.Win32;
using Belsadex.Service;
using Belsadex.Common;
using JalteRel.Data;
using System.IO;
using JalteRel.Excel2003.ExcelExport;
using JalteRel.Excel2003.ExcelReport;
using System.Threading;
using JalteRel.Data.CommandText;
using JalteRel.Excel2003.ExcelOperation;

namespace TaxRefundTools
{
	/// <summary>
	/// Summary description for MakeYsDataForm.
	/// </summary>
	public class MakeYsDataForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Its designer DialogResult of Cancel closes the modal dialog without running generation.
		/// </summary>
		private System.Windows.Forms.Button button7;
		/// <summary>
		/// The custom format yyyyMM makes Text a six-digit year-then-month string. CreateYsData_SC
		/// uses that string unchanged as the month filter and writes it into the company row's
		/// sb_ym.
		/// </summary>
		private System.Windows.Forms.DateTimePicker sb_ym_sc;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		/// <summary>
		/// Read-only, so it is filled only through button5's folder dialog; an empty value stops
		/// generation with a prompt.
		/// </summary>
		private System.Windows.Forms.TextBox ysPath_sc;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Bound to cpcode in the constructor; every path lookup, declaration-system read, rate
		/// lookup and currency lookup in this form goes through it.
		/// </summary>
		private Belsadex.Common.Server serverobj;
        /// <summary>
        /// When set to CENTER or CENTER_3d, every path resolution in this form appends a cpcode
        /// subfolder to the configured declaration-system path.
        /// </summary>
        private VersionType VersionType;
        /// <summary>
        /// Assigned by the generate methods and compared with lj_date in ReadData_qqsq_sc. Left
        /// unassigned, it keeps default(DateTime), which is DateTime.MinValue, so every lj_date
        /// would compare as on or after it.
        /// </summary>
        private DateTime BgdTzDate;
        /// <summary>
        /// ReadData_tssb_sc reads BiMode from this row for every current row, so it must be
        /// assigned before any record is read or that access fails on null.
        /// </summary>
        private DataRow config;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The components container is released only on explicit disposal and only when it
			// exists; base disposal runs in both cases.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.button7 = new System.Windows.Forms.Button();
			this.sb_ym_sc = new System.Windows.Forms.DateTimePicker();
			this.button8 = new System.Windows.Forms.Button();
			this.label5 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ysPath_sc = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// button7
			// 
			this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button7.Location = new System.Drawing.Point(360, 128);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(64, 24);
			this.button7.TabIndex = 2;
			this.button7.Text = "取消";
			this.button7.UseVisualStyleBackColor = true;
			// 
			// sb_ym_sc
			// 
			this.sb_ym_sc.CustomFormat = "yyyyMM";
			this.sb_ym_sc.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.sb_ym_sc.Location = new System.Drawing.Point(80, 16);
			this.sb_ym_sc.Name = "sb_ym_sc";
			this.sb_ym_sc.Size = new System.Drawing.Size(64, 21);
			this.sb_ym_sc.TabIndex = 1;
			// 
			// button8
			// 
			this.button8.Location = new System.Drawing.Point(288, 128);
			this.button8.Name = "button8";
			this.button8.Size = new System.Drawing.Size(64, 24);
			this.button8.TabIndex = 1;
			this.button8.Text = "生成";
			this.button8.UseVisualStyleBackColor = true;
			this.button8.Click += new System.EventHandler(this.button8_Click);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(65, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "申报年月：";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(416, 112);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ysPath_sc);
			this.tabPage1.Controls.Add(this.label7);
			this.tabPage1.Controls.Add(this.button5);
			this.tabPage1.Controls.Add(this.sb_ym_sc);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(408, 86);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "生产企业";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// ysPath_sc
			// 
			this.ysPath_sc.Location = new System.Drawing.Point(80, 48);
			this.ysPath_sc.Name = "ysPath_sc";
			this.ysPath_sc.ReadOnly = true;
			this.ysPath_sc.Size = new System.Drawing.Size(288, 21);
			this.ysPath_sc.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 52);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(65, 12);
			this.label7.TabIndex = 2;
			this.label7.Text = "文件路径：";
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(368, 48);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(32, 23);
			this.button5.TabIndex = 4;
			this.button5.Text = "…";
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "请选择预审文件存储路径";
			// 
			// MakeYsDataForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(433, 161);
			this.Controls.Add(this.button7);
			this.Controls.Add(this.button8);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MakeYsDataForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "生成预申报数据";
			this.Load += new System.EventHandler(this.MakeYsDataForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The company code given by the caller. It binds serverobj, selects the CENTER subfolder
		/// and prefixes the temporary folder and zip names, and it is compared with the code the
		/// declaration system holds.
		/// </summary>
		private string cpcode = "";
        /// <summary>
        /// When true, ReadData_tssb_sc also fills sbcmcode, sbcmname, cmname, cmunit and the ywlx
        /// columns.
        /// </summary>
        private bool IsNewTssbVersion = false;
        /// <summary>
        /// Running numbers shared by all ReadData_* calls in one run. Callers reset them to 1 only
        /// before the loop, so numbering continues across records of the month; for example, two
        /// records with three current rows each give sb_no 0001 to 0006.
        /// </summary>
        private int sb_no = 0;
        /// <summary>
        /// Numbers the negated rows as C plus three digits, so 5 becomes C005 and values of 1000 or
        /// more print four digits.
        /// </summary>
        private int cj_no = 0;

		/// <summary>
		/// Builds the designer layout, then stores the code and version and binds serverobj to the
		/// code. Nothing is read from the declaration system until generation runs.
		/// </summary>
		public MakeYsDataForm(string cpcode,VersionType versionType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.cpcode = cpcode;
            this.VersionType = versionType;
			serverobj=new Belsadex.Common.Server(cpcode);
		}

        /// <summary>
        /// Builds the empty output schema that ReadData_tssb_sc fills and the generate methods
        /// clone. Every column has a default, so unset fields hold empty strings or zero instead of
        /// DBNull, and sb_flag starts as R. The DateTime defaults are evaluated once when this
        /// runs, so all rows of one table share the same jxs_date and lj_date unless a value is
        /// copied over them.
        /// </summary>
        private DataTable CreateTable_hwck()
        {
            DataTable data = new DataTable();

            data.Columns.Add("sb_ym", typeof(string));
            data.Columns["sb_ym"].DefaultValue = "";
            data.Columns.Add("sb_no", typeof(string));
            data.Columns["sb_no"].DefaultValue = "";
            data.Columns.Add("jxs_date", typeof(System.DateTime));
            data.Columns["jxs_date"].DefaultValue = System.DateTime.Now;
            data.Columns.Add("ss_year", typeof(string));
            data.Columns["ss_year"].DefaultValue = "";
            data.Columns.Add("hgdjc_no", typeof(string));
            data.Columns["hgdjc_no"].DefaultValue = "";
            data.Columns.Add("bgd_no", typeof(string));
            data.Columns["bgd_no"].DefaultValue = "";
            data.Columns.Add("lj_date", typeof(System.DateTime));
            data.Columns["lj_date"].DefaultValue = System.DateTime.Now;
            data.Columns.Add("hxd_no", typeof(string));
            data.Columns["hxd_no"].DefaultValue = "";
            data.Columns.Add("dlzm_no", typeof(string));
            data.Columns["dlzm_no"].DefaultValue = "";
            data.Columns.Add("dzbq_flag", typeof(string));
            data.Columns["dzbq_flag"].DefaultValue = "";
            data.Columns.Add("cmcode", typeof(string));
            data.Columns["cmcode"].DefaultValue = "";
            data.Columns.Add("cmname", typeof(string));
            data.Columns["cmname"].DefaultValue = "";
            data.Columns.Add("cmunit", typeof(string));
            data.Columns["cmunit"].DefaultValue = "";
            data.Columns.Add("hgcmname", typeof(string));
            data.Columns["hgcmname"].DefaultValue = "";
            data.Columns.Add("sbcmcode", typeof(string));
            data.Columns["sbcmcode"].DefaultValue = "";
            data.Columns.Add("sbcmname", typeof(string));
            data.Columns["sbcmname"].DefaultValue = "";
            data.Columns.Add("qnt", typeof(Double));
            data.Columns["qnt"].DefaultValue = 0;
            data.Columns.Add("bicode", typeof(string));
            data.Columns["bicode"].DefaultValue = "";
            data.Columns.Add("biname", typeof(string));
            data.Columns["biname"].DefaultValue = "";
            data.Columns.Add("yb_amt", typeof(Double));
            data.Columns["yb_amt"].DefaultValue = 0;
            data.Columns.Add("yb_hl", typeof(Double));
            data.Columns["yb_hl"].DefaultValue = 0;
            data.Columns.Add("rmb_amt", typeof(Double));
            data.Columns["rmb_amt"].DefaultValue = 0;
            data.Columns.Add("usd_hl", typeof(Double));
            data.Columns["usd_hl"].DefaultValue = 0;
            data.Columns.Add("usd_amt", typeof(Double));
            data.Columns["usd_amt"].DefaultValue = 0;
            data.Columns.Add("zssl", typeof(Double));
            data.Columns["zssl"].DefaultValue = 0;
            data.Columns.Add("tsl", typeof(Double));
            data.Columns["tsl"].DefaultValue = 0;
            data.Columns.Add("ztsce", typeof(Double));
            data.Columns["ztsce"].DefaultValue = 0;
            data.Columns.Add("ts_amt", typeof(Double));
            data.Columns["ts_amt"].DefaultValue = 0;
            data.Columns.Add("inv_no", typeof(string));
            data.Columns["inv_no"].DefaultValue = "";
            data.Columns.Add("zysp_no", typeof(string));
            data.Columns["zysp_no"].DefaultValue = "";
            data.Columns.Add("ywlxcode", typeof(string));
            data.Columns["ywlxcode"].DefaultValue = "";
            data.Columns.Add("ywlx", typeof(string));
            data.Columns["ywlx"].DefaultValue = "";
            data.Columns.Add("xxbq_flag", typeof(string));
            data.Columns["xxbq_flag"].DefaultValue = "";
            data.Columns.Add("dzsq_ym", typeof(string));
            data.Columns["dzsq_ym"].DefaultValue = "";
            data.Columns.Add("dzsq_no", typeof(string));
            data.Columns["dzsq_no"].DefaultValue = "";
            data.Columns.Add("dzsq_flag", typeof(string));
            data.Columns["dzsq_flag"].DefaultValue = "";
            data.Columns.Add("mdts_ym", typeof(string));
            data.Columns["mdts_ym"].DefaultValue = "";
            data.Columns.Add("sb_flag", typeof(string));
            data.Columns["sb_flag"].DefaultValue = "R";
            data.Columns.Add("sh_flag", typeof(string));
            data.Columns["sh_flag"].DefaultValue = "";
            data.Columns.Add("note", typeof(string));
            data.Columns["note"].DefaultValue = "";
            data.Columns.Add("ht_no", typeof(string));
            data.Columns["ht_no"].DefaultValue = "";
            data.Columns.Add("item_no", typeof(string));
            data.Columns["item_no"].DefaultValue = "";
            data.Columns.Add("flag", typeof(string));
            data.Columns["flag"].DefaultValue = "";
            data.Columns.Add("bb_flag", typeof(string));
            data.Columns["bb_flag"].DefaultValue = "";
            data.Columns.Add("zhsh_flag", typeof(string));
            data.Columns["zhsh_flag"].DefaultValue = "";

            data.AcceptChanges();

            return data;
        }
        /// <summary>
        /// Follows the same pattern as CreateTable_hwck for the rows ReadData_qqsq_sc fills. Here
        /// lj_date defaults to today's date with no time part, captured when the table is created.
        /// </summary>
        private DataTable CreateTable_qqsq()
        {
            DataTable data = new DataTable();
            data.Columns.Add("sb_ym", typeof(string));
            data.Columns["sb_ym"].DefaultValue = "";
            data.Columns.Add("sb_no", typeof(string));
            data.Columns["sb_no"].DefaultValue = "";
            data.Columns.Add("ysb_ym", typeof(string));
            data.Columns["ysb_ym"].DefaultValue = "";
            data.Columns.Add("ysb_no", typeof(string));
            data.Columns["ysb_no"].DefaultValue = "";
            data.Columns.Add("dzsq_flag", typeof(string));
            data.Columns["dzsq_flag"].DefaultValue = "";
            data.Columns.Add("bgd_no", typeof(string));
            data.Columns["bgd_no"].DefaultValue = "";
            data.Columns.Add("hxd_no", typeof(string));
            data.Columns["hxd_no"].DefaultValue = "";
            data.Columns.Add("dlzm_no", typeof(string));
            data.Columns["dlzm_no"].DefaultValue = "";
            data.Columns.Add("lj_date", typeof(System.DateTime));
            data.Columns["lj_date"].DefaultValue = System.DateTime.Now.Date;
            data.Columns.Add("sb_flag", typeof(string));
            data.Columns["sb_flag"].DefaultValue = "R";
            data.Columns.Add("sh_flag", typeof(string));
            data.Columns["sh_flag"].DefaultValue = "";
            data.Columns.Add("note", typeof(string));
            data.Columns["note"].DefaultValue = "";
            data.Columns.Add("flag", typeof(string));
            data.Columns["flag"].DefaultValue = "";

            data.AcceptChanges();

            return data;
        }
        /// <summary>
        /// Reads the rows stored under one sb_ym and sb_no pair, together with their currency
        /// codes. The path must be configured and must exist; it gets a trailing backslash, and in
        /// CENTER versions the company folder is appended, so D:\sys becomes
        /// D:\sys\&lt;cpcode&gt;\. Null arguments become empty strings and single quotes are
        /// doubled, so a'b is matched literally.
        /// </summary>
        private DataTable ReadHwckData(string sb_ym, string sb_no)
        {
            try
            {
                string syspath = "";

                Database db;
                JalteRel.Data.CommandText.CommandTextBuilder comm = new SQLiteCommandTextBuilder();
                syspath = serverobj.GetTssbPath(QylxEnum.sc);
                if (syspath == "") throw new Exception("未配置申报系统路径！");
                if (!Directory.Exists(syspath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!syspath.EndsWith("\\")) syspath = syspath + "\\";
                if (this.VersionType == VersionType.CENTER || this.VersionType == VersionType.CENTER_3d)
                    syspath=syspath+cpcode+"\\";
                db = serverobj.GetTssbDatabase(syspath);

                DataTable sbtable = new DataTable();
                // The inner join drops any row whose bicode_ID has no entry in t_bicode_info.
                sbtable = db.ExecuteDataTable(System.Data.CommandType.Text, "select t_hwcksb_info.*,t_bicode_info.bicode from t_hwcksb_info inner join t_bicode_info on t_hwcksb_info.bicode_ID=t_bicode_info.bicode_ID where sb_ym='" + (sb_ym ?? "").Replace("'", "''") + "' and sb_no='" + (sb_no ?? "").Replace("'", "''") + "'", "hwck");
                return sbtable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds the output rows for one record id from the two tables that GetTssb_sc_cd returns.
        /// Each entry in table 1 points, through ysb_ym and ysb_no, to earlier rows, and each
        /// earlier row is copied with negated amounts. Each entry in table 0 becomes a current row
        /// whose amounts and refund values are recalculated. Negated rows come first in the result,
        /// and both counters keep advancing across calls.
        /// </summary>
        private DataTable ReadData_tssb_sc(string hwck_ID)
        {
            try
            {
                DataSet cdData = serverobj.GetTssb_sc_cd(hwck_ID);
                DataTable baseData;
                DataTable data = CreateTable_hwck();
                baseData = cdData.Tables[1];
                foreach (DataRow row in baseData.Rows)
                {
                    DataTable hwckData;
                    DataRow dr;
                    // ysb_ym and ysb_no must be strings, because a DBNull value fails the cast and
                    // aborts the run through the caller's error box.
                    hwckData = this.ReadHwckData((string)row["ysb_ym"], (string)row["ysb_no"]);
                    foreach (DataRow hwckRow in hwckData.Rows)
                    {

                        dr = data.NewRow();
                        // The negated copy takes the month of the referencing entry, not the month
                        // of the row it copies.
                        dr["sb_ym"] = (string)row["sb_ym"];
                        dr["sb_no"] = "C" + cj_no.ToString("000");
                        dr["jxs_date"] = hwckRow["jxs_date"];
                        dr["ss_year"] = hwckRow["ss_year"];
                        dr["hgdjc_no"] = hwckRow["hgdjc_no"];
                        dr["bgd_no"] = hwckRow["bgd_no"];
                        dr["lj_date"] = hwckRow["lj_date"];
                        dr["hxd_no"] = hwckRow["hxd_no"];
                        dr["dlzm_no"] = hwckRow["dlzm_no"];
                        dr["dzbq_flag"] = "";
                        dr["cmcode"] = hwckRow["cmcode"];
                        // Without the newer layout, these columns keep their empty defaults.
                        if (IsNewTssbVersion)
                        {
                            dr["sbcmcode"] = hwckRow["sbcmcode"];
                            dr["ywlxcode"] = hwckRow["ywlxcode"];
                            dr["ywlx"] = hwckRow["ywlx"];
                            // HZCJ is added after a comma only when a code already exists: an
                            // empty code becomes HZCJ and AB becomes AB,HZCJ. ywlx gets its
                            // matching label in the same way.
                            if ((string)dr["ywlxcode"] != "")
                            {
                                dr["ywlxcode"] = dr["ywlxcode"] + ",";
                                dr["ywlx"] = dr["ywlx"] + ",";
                            }
                            dr["ywlxcode"] = dr["ywlxcode"] + "HZCJ";
                            dr["ywlx"] = dr["ywlx"] + "红字冲减";

                            dr["sbcmname"] = hwckRow["sbcmname"];
                            dr["cmname"] = hwckRow["cmname"];
                            dr["cmunit"] = hwckRow["cmunit"];
                        }
                        // Each amount is negated and rounded to two places, so a qnt of 12.5
                        // becomes -12.5; rates are copied unchanged.
                        dr["qnt"] = Server.Round(Convert.ToDouble(hwckRow["qnt"]) * -1, 2);//数量×-1
                        dr["bicode"] = hwckRow["bicode"];
                        dr["yb_amt"] = Server.Round(Convert.ToDouble(hwckRow["yb_amt"]) * -1, 2);//原币金额×-1
                        dr["yb_hl"] = hwckRow["yb_hl"];
                        dr["rmb_amt"] = Server.Round(Convert.ToDouble(hwckRow["rmb_amt"]) * -1, 2);//人民币金额×-1
                        dr["usd_hl"] = hwckRow["usd_hl"];
                        dr["usd_amt"] = Server.Round(Convert.ToDouble(hwckRow["usd_amt"]) * -1, 2);//美元金额×-1
                        dr["zssl"] = hwckRow["zssl"];
                        dr["tsl"] = hwckRow["tsl"];
                        dr["ztsce"] = Server.Round(Convert.ToDouble(hwckRow["ztsce"]) * -1, 2);//增退税额×-1
                        dr["ts_amt"] = Server.Round(Convert.ToDouble(hwckRow["ts_amt"]) * -1, 2);//退税额×-1
                        dr["inv_no"] = hwckRow["inv_no"];
                        dr["zysp_no"] = hwckRow["zysp_no"];
                        data.Rows.Add(dr);
                        cj_no++;
                    }
                }
                baseData = cdData.Tables[0];
                foreach (DataRow row in baseData.Rows)
                {
                    DataRow dr = data.NewRow();
                    // Copies source columns by name, skipping zssl_set and bsm. The empty catch
                    // skips any column missing from the output or whose value cannot be stored,
                    // and that column keeps its default.
                    for (int n = 0; n < baseData.Columns.Count; n++)
                    {
                        try
                        {
                            if (baseData.Columns[n].ColumnName.ToLower() != "zssl_set" && baseData.Columns[n].ColumnName.ToLower() != "bsm")
                                dr[baseData.Columns[n].ColumnName] = row[baseData.Columns[n].ColumnName];
                        }
                        catch{}
                    }
                    dr["bgd_no"] = (string)row["bgd_no"];
					if (IsNewTssbVersion)
					{
						dr["sbcmcode"] = dr["cmcode"];
						dr["sbcmname"] = dr["cmname"];
					}
                    // Current rows get four-digit numbers, so sb_no 7 becomes 0007.
                    dr["sb_no"] = sb_no.ToString("0000");
                    // Rates are per 100 units: yb_amt 1000 at yb_hl 650 gives rmb_amt 6500, and
                    // with usd_hl 700 the usd_amt is 6500 × 100 / 700 = 928.57. A zero usd_hl
                    // gives usd_amt 0 instead of a division.
                    dr["rmb_amt"] = Server.Round(Convert.ToDouble(dr["yb_amt"]) * Convert.ToDouble(dr["yb_hl"]) / 100, 2);
                    if (Convert.ToDouble(dr["usd_hl"]) == 0) dr["usd_amt"] = 0; else dr["usd_amt"] = Server.Round(Convert.ToDouble(dr["rmb_amt"]) * 100 / Convert.ToDouble(dr["usd_hl"]), 2);
                    // With BiMode 1, amounts in any currency other than USD or CNY are restated in
                    // USD. For example, yb_amt 1000 at yb_hl 780 with usd_hl 700 becomes 1114.29
                    // USD, yb_hl becomes 700, rmb_amt becomes 7800.03 and usd_amt becomes 1114.29.
                    if (((string)config["BiMode"]) == "1")
                    {
                        if ((string)dr["bicode"]!="USD" && (string)dr["bicode"] != "CNY")
                        {
                            if (Convert.ToDouble(dr["usd_hl"]) == 0) dr["yb_amt"] = 0; else dr["yb_amt"] = Server.Round(Convert.ToDouble(dr["yb_amt"]) * Convert.ToDouble(dr["yb_hl"]) / Convert.ToDouble(dr["usd_hl"]), 2);
                            dr["bicode"] = "USD";
                            dr["yb_hl"] = dr["usd_hl"];
                            dr["rmb_amt"] = Server.Round(Convert.ToDouble(dr["yb_amt"]) * Convert.ToDouble(dr["yb_hl"]) / 100, 2);
                            if (Convert.ToDouble(dr["usd_hl"]) == 0) dr["usd_amt"] = 0; else dr["usd_amt"] = Server.Round(Convert.ToDouble(dr["rmb_amt"]) * 100 / Convert.ToDouble(dr["usd_hl"]), 2);
                        }
                    }
                    // Only the part before the first comma is used, so "16,13" gives 16 and "13"
                    // gives 13; a comma in the first position leaves the string unchanged.
                    string tmppos = (string)row["zssl_set"];
                    if (tmppos.IndexOf(',') > 0) tmppos = tmppos.Substring(0, tmppos.IndexOf(','));
                    dr["zssl"] = Convert.ToDouble(tmppos);
                    dr["tsl"] = Convert.ToDouble(row["tsl"]);
                    // Inside this fixed lj_date window, a tsl of exactly 10 or 16 is replaced by
                    // GetCmtsl's rate for the cmcode on that date. zssl is then raised to tsl if
                    // it was lower.
                    if (Convert.ToDateTime(dr["lj_date"]).CompareTo(new System.DateTime(2018, 5, 1)) >= 0 && Convert.ToDateTime(dr["lj_date"]).CompareTo(new System.DateTime(2018, 7, 31)) <= 0)
                    {
                        if (Convert.ToDouble(dr["tsl"]) == 10 || Convert.ToDouble(dr["tsl"]) == 16)
                            dr["tsl"] = serverobj.GetCmtsl((string)dr["cmcode"], "V", Convert.ToDateTime(dr["lj_date"]));
                        if (Convert.ToDouble(dr["zssl"]) < Convert.ToDouble(dr["tsl"])) dr["zssl"] = dr["tsl"];
                    }
                    // Inside this second window, tsl is looked up again by cmcode and lj_date
                    // whatever its stored value is.
                    if (Convert.ToDateTime(dr["lj_date"]).CompareTo(new System.DateTime(2019, 4, 1)) >= 0 && Convert.ToDateTime(dr["lj_date"]).CompareTo(new System.DateTime(2019, 6, 30)) <= 0)
                    {
                        dr["tsl"] = serverobj.GetCmtsl((string)dr["cmcode"], "V", Convert.ToDateTime(dr["lj_date"]));
                    }
                    // Example: rmb_amt 6500 with zssl 16 and tsl 13 gives ts_amt 845 and ztsce
                    // 6500 × 3 / 100 = 195. When tsl exceeds zssl the difference is negative, and
                    // ztsce is clamped to 0.
                    dr["ts_amt"] = Server.Round(Convert.ToDouble(dr["rmb_amt"]) * Convert.ToDouble(dr["tsl"]) / 100, 2);
                    dr["ztsce"] = Server.Round(Convert.ToDouble(dr["rmb_amt"]) * (Convert.ToDouble(dr["zssl"]) - Convert.ToDouble(dr["tsl"])) / 100, 2);
                    if (Convert.ToDouble(dr["ztsce"]) < 0) dr["ztsce"] = 0;
                    // A blank dzbq_flag gives mdts_ym the row's sb_ym; otherwise mdts_ym keeps its
                    // copied value or its empty default.
                    if (((string)dr["dzbq_flag"]).Trim() == "") dr["mdts_ym"] = dr["sb_ym"];
                    data.Rows.Add(dr);
                    sb_no++;
                }
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Builds rows from GetQqsq_sc_cd by copying columns by name, except bsm, and silently
        /// skipping any that don't match. Each row takes the next four-digit sb_no from the shared
        /// counter.
        /// </summary>
        private DataTable ReadData_qqsq_sc(string bsm)
        {
            try
            {
                DataTable cdData = serverobj.GetQqsq_sc_cd(bsm);
                DataTable data = CreateTable_qqsq();
                DataRow dr;

                foreach (DataRow row in cdData.Rows)
                {
                    dr = data.NewRow();
                    for (int n = 0; n < cdData.Columns.Count; n++)
                    {
                        try
                        {
                            if (cdData.Columns[n].ColumnName.ToLower() != "bsm")
                                dr[cdData.Columns[n].ColumnName] = row[cdData.Columns[n].ColumnName];
                        }
                        catch { }
                    }
                    // Example: bsm ABCDEFGHIJK with bgd_no 123 gives ABCDEFGHI123. In this branch
                    // bsm must be a string of at least nine characters, or Substring throws.
                    if (BgdTzDate.CompareTo((DateTime)row["lj_date"])<=0)
                    {//已升级
                        dr["bgd_no"] = (row["bsm"] as string).Substring(0, 9) + (string)row["bgd_no"];
                    }
                    dr["sb_no"] = sb_no.ToString("0000");
                    data.Rows.Add(dr);
                    sb_no++;
                }
                return data;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the same steps as CreateYsData_SC, except that the company row comes from
        /// t_sysinf_info in the declaration system's own database and currency names are looked up
        /// there by code.
        /// </summary>
        private void CreateYsData_SC_Old()
        {
            if (ysPath_sc.Text != "")
            {
                try
                {
                    string syspath = "";
                    string dirpath = "";
                    string tempdirpath = "";
                    string n_sb_ym = sb_ym_sc.Text;
                    Zip z = new Zip();
                    Database db,tempdb;
                    JalteRel.Data.CommandText.CommandTextBuilder comm = new VisualFoxProCommandTextBuilder();

                    DataTable all_zipfile = null;

                    syspath = serverobj.GetTssbPath(QylxEnum.sc);
                    if (syspath == "") throw new Exception("未配置申报系统路径！");
                    if (!syspath.EndsWith("\\")) syspath = syspath + "\\";
                    if (this.VersionType == VersionType.CENTER || this.VersionType == VersionType.CENTER_3d)
                        syspath=syspath+cpcode+"\\";

                    // A code mismatch only asks the user: No returns with the dialog still open,
                    // and Yes continues with the declaration system's data.
                    if (serverobj.GetTssbCpcode(syspath) != cpcode)
                    {
                        if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续生成预申报数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                    }
                    // These fields must be set before ReadData_tssb_sc runs, since it reads them
                    // for every row.
                    IsNewTssbVersion = serverobj.CheckTssbVersion(syspath);
                    BgdTzDate = serverobj.GetTssbBgdTz_Date(syspath);
                    config = Server.GetConfiguration();

                    string n_bicode = "";
                    string n_biname = "";

                    tempdb = serverobj.GetTssbDatabase(syspath);
                    DataTable dt = tempdb.ExecuteDataTable(System.Data.CommandType.Text, "select * from [t_sysinf_info]", "sysinf");
                    if (dt.Rows.Count > 0)
                    {
                        // Blanks note in the company row before that row is packaged.
                        dt.Rows[0]["note"] = "";
                    }
                    else
                    {
                        throw new Exception("申报系统企业配置文件错误，请重新配置申报系统路径！");
                    }

                    tempdirpath = Application.StartupPath;
                    if (!tempdirpath.EndsWith("\\")) tempdirpath = tempdirpath + "\\";
                    dirpath = tempdirpath;
                    // Removing the whole temp folder keeps leftovers of earlier runs out of the
                    // zip. The new working folder is named from cpcode and a yyyyMMddHHmmss
                    // timestamp.
                    if (Directory.Exists(tempdirpath + "temp"))
                        Directory.Delete(tempdirpath + "temp", true);
                    Thread.Sleep(2000);
                    tempdirpath = tempdirpath + "temp\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
                    if (!Directory.Exists(tempdirpath))
                        Directory.CreateDirectory(tempdirpath);

                    db = new JalteRel.Data.OleDb.OleDbDatabase(new JalteRel.Data.OleDb.OleDbConnectionStringBuilder("", tempdirpath, "", "", DatabaseType.VisualFoxPro_DBF).CreateConnectionString());

                    // Each returned hwck_ID expands into its negated and current rows.
                    DataTable LshwckData = serverobj.GetAllTssb_sc("hwck.sb_ym='" + n_sb_ym + "'");
                    this.sb_no = 1;
                    this.cj_no = 1;
                    foreach (DataRow lshwckRow in LshwckData.Rows)
                    {
                        DataTable hwckData = ReadData_tssb_sc((string)lshwckRow["hwck_ID"]);
                        // The combined table is cloned from the first result, so it stays null if
                        // the month has no records.
                        if (all_zipfile == null) all_zipfile = hwckData.Clone();
                        foreach (DataRow row1 in hwckData.Rows)
                        {
                            // Only the last currency looked up is cached, so the codes USD, USD,
                            // EUR, USD cause three lookups. A code with no match makes Rows[0]
                            // throw, which ends in the error box.
                            if (n_bicode == (string)row1["bicode"])
                            {
                                row1["biname"] = n_biname;
                            }
                            else
                            {
                                n_bicode = (string)row1["bicode"];
                                DataRow row0 = serverobj.GetTssbBicodeData(syspath, n_bicode).Rows[0];
                                n_biname = (string)row0["biname"];
                                row1["biname"] = n_biname;
                            }
                            all_zipfile.ImportRow(row1);
                        }
                    }
                    // The package DataSet holds the company row at index 0, four empty tables and
                    // the combined rows at index 5.
                    dt.Rows[0]["sb_ym"] = n_sb_ym;
                    DataSet xmlds = new DataSet();
                    xmlds.Tables.Add(dt);
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(all_zipfile);
                    Server.CreateMdtXML(tempdirpath, xmlds);
                    if (!ysPath_sc.Text.EndsWith("\\"))
                        Server.CreateTssbZipFile(tempdirpath, ysPath_sc.Text + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
                    else
                        Server.CreateTssbZipFile(tempdirpath, ysPath_sc.Text + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);

                    // Setting DialogResult to OK closes the modal dialog and reports success to
                    // the caller. Any exception shows its message and leaves the dialog open.
                    MessageBox.Show(this, "预申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "请选择预审文件存储路径！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// The generation path used by the generate button; it takes the company row from serverobj
        /// and currency names from the general currency list. Missing configuration, a missing
        /// company row and a failed currency lookup all throw, so each ends in the error box.
        /// </summary>
        private void CreateYsData_SC()
        {
            if (ysPath_sc.Text != "")
            {
                try
                {
                    string syspath = "";
                    string dirpath = "";
                    string tempdirpath = "";
                    string n_sb_ym = sb_ym_sc.Text;
                    Zip z = new Zip();

                    DataTable all_zipfile = null;

                    syspath = serverobj.GetTssbPath(QylxEnum.sc);
                    if (syspath == "") throw new Exception("未配置申报系统路径！");
                    if (!syspath.EndsWith("\\")) syspath = syspath + "\\";
                    if (this.VersionType == VersionType.CENTER || this.VersionType == VersionType.CENTER_3d)
                        syspath=syspath+cpcode+"\\";

                    if (serverobj.GetTssbCpcode(syspath) != cpcode)
                    {
                        if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续生成预申报数据？", "询问", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                    }
                    IsNewTssbVersion = serverobj.CheckTssbVersion(syspath);
                    BgdTzDate = serverobj.GetTssbBgdTz_Date(syspath);
                    config = Server.GetConfiguration();

                    string n_bicode = "";
                    string n_biname = "";

                    // Unlike the declaration-database variant, the company row comes from
                    // serverobj, and an empty result stops the run before any folder work.
                    DataTable dt = serverobj.GetTssbCpinfo(cpcode);
                    if (dt.Rows.Count == 0)
                    {
                        throw new Exception("获取企业配置文件错误！");
                    }

                    tempdirpath = Application.StartupPath;
                    if (!tempdirpath.EndsWith("\\")) tempdirpath = tempdirpath + "\\";
                    dirpath = tempdirpath;
                    if (Directory.Exists(tempdirpath + "temp"))
                        Directory.Delete(tempdirpath + "temp", true);
                    // The run waits two seconds between clearing the temp folder and creating the
                    // new timestamped working folder.
                    Thread.Sleep(2000);
                    tempdirpath = tempdirpath + "temp\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss");
                    if (!Directory.Exists(tempdirpath))
                        Directory.CreateDirectory(tempdirpath);

                    DataTable LshwckData = serverobj.GetAllTssb_sc("hwck.sb_ym='" + n_sb_ym + "'");
                    // Resetting both counters here makes numbering start at 0001 and C001 for each
                    // run, however many records the month holds.
                    this.sb_no = 1;
                    this.cj_no = 1;
                    foreach (DataRow lshwckRow in LshwckData.Rows)
                    {
                        DataTable hwckData = ReadData_tssb_sc((string)lshwckRow["hwck_ID"]);
                        if (all_zipfile == null) all_zipfile = hwckData.Clone();
                        foreach (DataRow row1 in hwckData.Rows)
                        {
                            if (n_bicode == (string)row1["bicode"])
                            {
                                row1["biname"] = n_biname;
                            }
                            else
                            {
                                n_bicode = (string)row1["bicode"];
                                // Matches the code against shortname with single quotes doubled,
                                // and takes the display text from the name column.
                                DataRow row0 = serverobj.GetAllBi("shortname='" + (n_bicode ?? "").Replace("'", "''") + "'").Rows[0];
                                n_biname = (string)row0["name"];
                                row1["biname"] = n_biname;
                            }
                            all_zipfile.ImportRow(row1);
                        }
                    }
                    // sb_ym is written into the first company row so that the package carries the
                    // chosen month.
                    dt.Rows[0]["sb_ym"] = n_sb_ym;
                    DataSet xmlds = new DataSet();
                    xmlds.Tables.Add(dt);
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(new DataTable());
                    xmlds.Tables.Add(all_zipfile);
                    Server.CreateMdtXML(tempdirpath, xmlds);
                    // The zip goes into the chosen folder, with a separator added only when one is
                    // missing, and is named cpcode + yyyyMMddHHmmss + YS.zip.
                    if (!ysPath_sc.Text.EndsWith("\\"))
                        Server.CreateTssbZipFile(tempdirpath, ysPath_sc.Text + "\\" + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
                    else
                        Server.CreateTssbZipFile(tempdirpath, ysPath_sc.Text + cpcode + DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
                    MessageBox.Show(this, "预申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "请选择预审文件存储路径！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        private void button5_Click(object sender, System.EventArgs e)
        {
            // Browsing starts from the folder already chosen, if any; cancelling the dialog leaves
            // the path unchanged.
            if (ysPath_sc.Text != "") this.folderBrowserDialog1.SelectedPath = ysPath_sc.Text;
            if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                ysPath_sc.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }
        private void button8_Click(object sender, System.EventArgs e)
        {
            // The generate button always runs CreateYsData_SC.
            CreateYsData_SC();
        }

        private void MakeYsDataForm_Load(object sender, System.EventArgs e)
        {
            // Defaults the month to the first day of the previous month: March gives February 1,
            // and January gives December 1 of the previous year, because AddMonths carries the
            // year.
            this.sb_ym_sc.Value = new System.DateTime(System.DateTime.Now.AddMonths(-1).Year, System.DateTime.Now.AddMonths(-1).Month, 1);
        }
	}
}
