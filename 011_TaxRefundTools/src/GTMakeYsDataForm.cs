/*
 * Builds a pre-declaration export file for one month from the data reachable through serverobj.
 * Clicking button8 runs CreateYsData_SC, which resolves and checks the configured path and loads
 * BgdTzDate, config and the company info row. It then fetches every header record of the month
 * chosen in sb_ym_sc and turns each one into rows shaped like CreateTable_hwck through
 * ReadData_tssb_sc. Currency names are filled into those rows, and the company table plus the
 * collected rows go to OfflineTssb.CreateMdtTssbXML in the folder picked with button5. The fields
 * sb_no, config and BgdTzDate are shared by all helpers, so the generator must reset and load them
 * before any row is converted. Errors thrown by the helpers reach the user as an error message
 * box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using JalteRel.Data.OleDb;
using Belsadex.Common;
using JalteRel.Data.CommandText;
using JalteRel.Data;
using Belsadex.Tssb;
using Belsadex.Service;

namespace TaxRefundTools
{
	/// <summary>
	/// MakeYsData 的摘要说明。
	/// </summary>
	public class GTMakeYsDataForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created once in the constructor for the given cpcode; every path lookup, database open
		/// and data query on this form goes through it.
		/// </summary>
		Belsadex.Common.Server serverobj;
        private VersionType VersionType;
		/// <summary>
		/// Loaded from GetTssbBgdTz_Date at the start of a generation run; ReadData_qqsq_sc
		/// compares each row's lj_date with it to decide whether bgd_no gets a prefix.
		/// </summary>
		private DateTime BgdTzDate;
		private string cpcode="";
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.DateTimePicker sb_ym_sc;
		private System.Windows.Forms.Button button8;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TextBox ysPath_sc;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private int sb_no=0;
		private int cj_no=0;
		/// <summary>
		/// Configuration row from Server.GetConfiguration, read for the CmMode and BiMode switches;
		/// it must be loaded before ReadData_tssb_sc runs, because that method indexes it without a
		/// null check.
		/// </summary>
		private System.Data.DataRow config;
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only stores the company code and version type and builds serverobj; no data is read
        /// until the user clicks the generate button.
        /// </summary>
        public GTMakeYsDataForm(string cpcode, VersionType versionType)
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
			
			this.cpcode = cpcode;
			this.VersionType = versionType;
			serverobj = new Server(cpcode);
		}
        #region 产生数据集格数
        /// <summary>
        /// Returns an empty table whose column names are the targets that ReadData_tssb_sc copies
        /// into by name. String columns default to empty, numeric columns to 0. DateTime.Now is
        /// evaluated once while the table is built, so every row added later shares the same
        /// default jxs_date, lj_date, AddTime and UpdateTime.
        /// </summary>
        private DataTable CreateTable_hwck()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("sb_ym", typeof(string));
            dt.Columns["sb_ym"].DefaultValue = "";

            dt.Columns.Add("sb_no", typeof(string));
            dt.Columns["sb_no"].DefaultValue = "";

            dt.Columns.Add("jxs_date", typeof(DateTime));
            dt.Columns["jxs_date"].DefaultValue = DateTime.Now;

            dt.Columns.Add("ss_year", typeof(string));
            dt.Columns["ss_year"].DefaultValue = "";

            dt.Columns.Add("hgdjc_no", typeof(string));
            dt.Columns["hgdjc_no"].DefaultValue = "";

            dt.Columns.Add("bgd_no", typeof(string));
            dt.Columns["bgd_no"].DefaultValue = "";

            dt.Columns.Add("lj_date", typeof(DateTime));
            dt.Columns["lj_date"].DefaultValue = DateTime.Now;

            dt.Columns.Add("hxd_no", typeof(string));
            dt.Columns["hxd_no"].DefaultValue = "";

            dt.Columns.Add("dlzm_no", typeof(string));
            dt.Columns["dlzm_no"].DefaultValue = "";

            dt.Columns.Add("dzbq_flag", typeof(string));
            dt.Columns["dzbq_flag"].DefaultValue = "";

            dt.Columns.Add("cmcode", typeof(string));
            dt.Columns["cmcode"].DefaultValue = "";

            dt.Columns.Add("hgcmname", typeof(string));
            dt.Columns["hgcmname"].DefaultValue = "";

            dt.Columns.Add("qnt", typeof(double));
            dt.Columns["qnt"].DefaultValue = 0;

            dt.Columns.Add("bicode", typeof(string));
            dt.Columns["bicode"].DefaultValue = "";

            dt.Columns.Add("yb_amt", typeof(double));
            dt.Columns["yb_amt"].DefaultValue = 0;

            dt.Columns.Add("yb_hl", typeof(double));
            dt.Columns["yb_hl"].DefaultValue = 0;

            dt.Columns.Add("rmb_amt", typeof(double));
            dt.Columns["rmb_amt"].DefaultValue = 0;

            dt.Columns.Add("usd_hl", typeof(double));
            dt.Columns["usd_hl"].DefaultValue = 0;

            dt.Columns.Add("usd_amt", typeof(double));
            dt.Columns["usd_amt"].DefaultValue = 0;

            dt.Columns.Add("zssl", typeof(double));
            dt.Columns["zssl"].DefaultValue = 0;

            dt.Columns.Add("tsl", typeof(double));
            dt.Columns["tsl"].DefaultValue = 0;

            dt.Columns.Add("ztsce", typeof(double));
            dt.Columns["ztsce"].DefaultValue = 0;

            dt.Columns.Add("ts_amt", typeof(double));
            dt.Columns["ts_amt"].DefaultValue = 0;

            dt.Columns.Add("inv_no", typeof(string));
            dt.Columns["inv_no"].DefaultValue = "";

            dt.Columns.Add("zysp_no", typeof(string));
            dt.Columns["zysp_no"].DefaultValue = "";

            dt.Columns.Add("xxbq_flag", typeof(string));
            dt.Columns["xxbq_flag"].DefaultValue = "";

            dt.Columns.Add("dzsq_ym", typeof(string));
            dt.Columns["dzsq_ym"].DefaultValue = "";

            dt.Columns.Add("dzsq_no", typeof(string));
            dt.Columns["dzsq_no"].DefaultValue = "";

            dt.Columns.Add("dzsq_flag", typeof(string));
            dt.Columns["dzsq_flag"].DefaultValue = "";

            dt.Columns.Add("mdts_ym", typeof(string));
            dt.Columns["mdts_ym"].DefaultValue = "";

            dt.Columns.Add("sb_flag", typeof(string));
            dt.Columns["sb_flag"].DefaultValue = "";

            dt.Columns.Add("sh_flag", typeof(string));
            dt.Columns["sh_flag"].DefaultValue = "";

            dt.Columns.Add("note", typeof(string));
            dt.Columns["note"].DefaultValue = "";

            dt.Columns.Add("ht_no", typeof(string));
            dt.Columns["ht_no"].DefaultValue = "";

            dt.Columns.Add("item_no", typeof(string));
            dt.Columns["item_no"].DefaultValue = "";

            dt.Columns.Add("flag", typeof(string));
            dt.Columns["flag"].DefaultValue = "";

            dt.Columns.Add("bb_flag", typeof(string));
            dt.Columns["bb_flag"].DefaultValue = "";

            dt.Columns.Add("sbcmcode", typeof(string));
            dt.Columns["sbcmcode"].DefaultValue = "";

            dt.Columns.Add("ywlxcode", typeof(string));
            dt.Columns["ywlxcode"].DefaultValue = "";

            dt.Columns.Add("ywlx", typeof(string));
            dt.Columns["ywlx"].DefaultValue = "";

            dt.Columns.Add("hwcksb_ID", typeof(string));
            dt.Columns["hwcksb_ID"].DefaultValue = "";

            dt.Columns.Add("cmname", typeof(string));
            dt.Columns["cmname"].DefaultValue = "";

            dt.Columns.Add("sbcmname", typeof(string));
            dt.Columns["sbcmname"].DefaultValue = "";

            dt.Columns.Add("cmunit", typeof(string));
            dt.Columns["cmunit"].DefaultValue = "";

            dt.Columns.Add("bicode_ID", typeof(string));
            dt.Columns["bicode_ID"].DefaultValue = "";

            dt.Columns.Add("biname", typeof(string));
            dt.Columns["biname"].DefaultValue = "";

            dt.Columns.Add("bsy", typeof(string));
            dt.Columns["bsy"].DefaultValue = "";

            dt.Columns.Add("AddUserID", typeof(string));
            dt.Columns["AddUserID"].DefaultValue = "";

            dt.Columns.Add("AddTime", typeof(string));
            // AddTime and UpdateTime are plain strings formatted as year-month-day
            // hour:minute:second, not DateTime columns.
            dt.Columns["AddTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            dt.Columns.Add("UpdateUserID", typeof(string));
            dt.Columns["UpdateUserID"].DefaultValue = "";

            dt.Columns.Add("UpdateTime", typeof(string));
            dt.Columns["UpdateTime"].DefaultValue = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            dt.Columns.Add("zhsh_flag", typeof(string));
            dt.Columns["zhsh_flag"].DefaultValue = "";

            dt.Columns.Add("tzhjhfpl", typeof(double));
            dt.Columns["tzhjhfpl"].DefaultValue = 0;

            dt.Columns.Add("jljgbsjkljzcjsjg", typeof(double));
            dt.Columns["jljgbsjkljzcjsjg"].DefaultValue = 0;

            dt.Columns.Add("gngjmsycljg", typeof(double));
            dt.Columns["gngjmsycljg"].DefaultValue = 0;

            dt.Columns.Add("mdtsbdmzhdkse", typeof(double));
            dt.Columns["mdtsbdmzhdkse"].DefaultValue = 0;

            dt.Columns.Add("ckhth", typeof(string)); 
            dt.Columns["ckhth"].DefaultValue = "";

            dt.Columns.Add("mdtse", typeof(double)); 
            dt.Columns["mdtse"].DefaultValue = 0;

            dt.Columns.Add("byblbz", typeof(string)); 
            dt.Columns["byblbz"].DefaultValue = "";

            dt.Columns.Add("bytsny", typeof(string)); 
            dt.Columns["bytsny"].DefaultValue = "";

            dt.Columns.Add("zbblbz", typeof(string)); 
            dt.Columns["zbblbz"].DefaultValue = "";

            dt.Columns.Add("jsfpl", typeof(double)); 
            dt.Columns["jsfpl"].DefaultValue = 0;

            dt.Columns.Add("zbblny", typeof(string));
            dt.Columns["zbblny"].DefaultValue = "";

            dt.Columns.Add("zzjczbblzyny", typeof(string)); 
            dt.Columns["zzjczbblzyny"].DefaultValue = "";

            dt.Columns.Add("byblny", typeof(string)); 
            dt.Columns["byblny"].DefaultValue = "";

            // The table has no rows yet, so this only leaves the schema in an unchanged state;
            // rows added later are all in the Added state.
            dt.AcceptChanges();

            return dt;
        }
		/// <summary>
		/// Schema for the rows built by ReadData_qqsq_sc. sb_flag defaults to "R", and lj_date
		/// defaults to today's date without a time part, unlike the full timestamp used in
		/// CreateTable_hwck.
		/// </summary>
		private DataTable CreateTable_qqsq()
		{
			DataTable dt=new DataTable();
			
			dt.Columns.Add("sb_ym",typeof(string));
			dt.Columns["sb_ym"].DefaultValue="";
			
			dt.Columns.Add("sb_no",typeof(string));
			dt.Columns["sb_no"].DefaultValue="";

			dt.Columns.Add("ysb_ym",typeof(string));
			dt.Columns["ysb_ym"].DefaultValue="";

			dt.Columns.Add("ysb_no",typeof(string));
			dt.Columns["ysb_no"].DefaultValue="";

			dt.Columns.Add("dzsq_flag",typeof(string));
			dt.Columns["dzsq_flag"].DefaultValue="";

			dt.Columns.Add("bgd_no",typeof(string));
			dt.Columns["bgd_no"].DefaultValue="";

			dt.Columns.Add("hxd_no",typeof(string));
			dt.Columns["hxd_no"].DefaultValue="";

			dt.Columns.Add("dlzm_no",typeof(string));
			dt.Columns["dlzm_no"].DefaultValue="";

			dt.Columns.Add("lj_date",typeof(DateTime));
			dt.Columns["lj_date"].DefaultValue=DateTime.Now.Date;

			dt.Columns.Add("sb_flag",typeof(string));
			dt.Columns["sb_flag"].DefaultValue="R";

			dt.Columns.Add("sh_flag",typeof(string));
			dt.Columns["sh_flag"].DefaultValue="";

			dt.Columns.Add("note",typeof(string));
			dt.Columns["note"].DefaultValue="";

			dt.Columns.Add("flag",typeof(string));
			dt.Columns["flag"].DefaultValue="";

			dt.AcceptChanges();

			return dt;
		}
		#endregion
        /// <summary>
        /// Loads the earlier rows of t_hwcksb_info for one sb_ym and sb_no pair, together with
        /// their currency code. Because of the inner join with t_bicode_info, a row whose bicode_ID
        /// has no match is left out of the result.
        /// </summary>
        private DataTable ReadHwckData(string sb_ym, string sb_no)
        {
            try
            {
                string tssbPath = "";
                //打开申报系统数据
                Database database;
                JalteRel.Data.CommandText.CommandTextBuilder builder = new SQLiteCommandTextBuilder();

                tssbPath = serverobj.GetTssbPath(QylxEnum.生产企业);

                // Unlike the generators, this reader also requires the directory to exist, so a
                // path that is configured but missing fails here with its own message.
                if (tssbPath == "") throw new Exception("未配置申报系统路径！");
                if (!System.IO.Directory.Exists(tssbPath)) throw new Exception("申报系统路径不存在，请重新配置申报系统路径！");
                if (!tssbPath.EndsWith("\\")) tssbPath = tssbPath + "\\";
                // For the Ym and 金三 versions, the data sits in a per-company subfolder named after
                // cpcode, so the same path rule is applied here as in the generators.
                if (this.VersionType == VersionType.Ym || this.VersionType == VersionType.金三)
                    tssbPath = tssbPath + cpcode + "\\";

                database = serverobj.GetTssbDatabase(tssbPath);
                DataTable dt = new DataTable();
                // Single quotes in both keys are doubled before being placed in the SQL text, so a
                // value such as O'B is matched literally.
                dt = database.ExecuteDataTable(CommandType.Text, "select t_hwcksb_info.*,t_bicode_info.bicode from t_hwcksb_info inner join t_bicode_info on t_hwcksb_info.bicode_ID=t_bicode_info.bicode_ID where sb_ym='" + sb_ym.Replace("'", "''") + "' and sb_no='" + sb_no.Replace("'", "''") + "'", "hwck");//生成红冲发票结果数据集
                return dt;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 读取红冲生产企业数据
        /// </summary>
        /// <returns></returns>
        private DataTable ReadData_tssb_sc(string hwck_ID)
        {
            // First emits negated copies of the rows referenced by the detail table, then converts
            // each header row with its currency, tax-rate and refund arithmetic. Both kinds of row
            // go into one table and draw from the shared sb_no counter.
            try
            {
                // Tables[1] holds detail rows that point back to earlier declarations through
                // ysb_ym and ysb_no; Tables[0] holds the header rows.
                DataSet ds = serverobj.GetTssb_sc_cd(hwck_ID);
                DataTable table1;
                DataTable hwckdt = this.CreateTable_hwck();

                #region 将“统一申报体系-红冲生产企业”明细数据转换成Y表系统数据
                table1 = ds.Tables[1];
                foreach (DataRow dr in table1.Rows)//红冲生产企业明细数据
                {
                    // For each detail row, all original rows stored under ysb_ym and ysb_no are
                    // reloaded through ReadHwckData, and each one produces a reversing row in the
                    // current month.
                    DataTable dataTable=ReadHwckData((string)dr["ysb_ym"], (string)dr["ysb_no"]);
                    foreach (DataRow drHw in dataTable.Rows)
                    {
                        DataRow newHwckRow = hwckdt.NewRow();
                        newHwckRow["sb_ym"] = (string)dr["sb_ym"];
                        // Reversing rows are numbered "C" plus at least three digits: sb_no 7
                        // gives "C007", and 1000 gives "C1000".
                        newHwckRow["sb_no"] = "C" + sb_no.ToString("000");

                        newHwckRow["jxs_date"] = drHw["jxs_date"];
                        newHwckRow["ss_year"] = drHw["ss_year"];
                        newHwckRow["hgdjc_no"] = drHw["hgdjc_no"];
                        newHwckRow["bgd_no"] = drHw["bgd_no"];
                        newHwckRow["lj_date"] = drHw["lj_date"];
                        newHwckRow["hxd_no"] = drHw["hxd_no"];
                        newHwckRow["dlzm_no"] = drHw["dlzm_no"];
                        newHwckRow["dzbq_flag"] = "";
                        newHwckRow["cmcode"] = drHw["cmcode"];

                        newHwckRow["sbcmcode"] = drHw["sbcmcode"];//添加税收分类编码

                        newHwckRow["ywlxcode"] = drHw["ywlxcode"];//添加业务类型代码
                        newHwckRow["ywlx"] = drHw["ywlx"];//添加业务类型名称

                        // The "HZCJ" type code is appended to any existing codes with a comma: an
                        // empty ywlxcode becomes "HZCJ", and "A1" becomes "A1,HZCJ"; ywlx gets the
                        // matching name the same way.
                        if ((string)newHwckRow["ywlxcode"] != "")
                        {
                            newHwckRow["ywlxcode"] += ",";
                            newHwckRow["ywlx"] += ",";
                        }

                        newHwckRow["ywlxcode"] += "HZCJ";
                        newHwckRow["ywlx"] += "红字冲减";

                        // Each emitted row gets a fresh GUID in its "D" form (hyphenated, no
                        // braces), so a row is never tied to the ID of the original it reverses.
                        newHwckRow["hwcksb_ID"] = Guid.NewGuid().ToString("D");
                        newHwckRow["cmname"] = drHw["cmname"];
                        newHwckRow["sbcmname"] = drHw["sbcmname"];
                        newHwckRow["cmunit"] = drHw["cmunit"];
                        newHwckRow["bicode_ID"] = drHw["bicode_ID"];
                        // Quantity and every amount are negated and passed through Server.Round to
                        // 2 places, so 100 becomes -100. Exchange and tax rates are copied
                        // unchanged, which keeps the reversing row consistent with the original.
                        newHwckRow["qnt"] = Server.Round(Convert.ToDouble(drHw["qnt"]) * -1, 2);
                        newHwckRow["bicode"] = drHw["bicode"];
                        newHwckRow["yb_amt"] = Server.Round(Convert.ToDouble(drHw["yb_amt"]) * -1, 2);
                        newHwckRow["yb_hl"] = drHw["yb_hl"];
                        newHwckRow["rmb_amt"] = Server.Round(Convert.ToDouble(drHw["rmb_amt"]) * -1, 2);
                        newHwckRow["usd_hl"] = drHw["usd_hl"];
                        newHwckRow["usd_amt"] = Server.Round(Convert.ToDouble(drHw["usd_amt"]) * -1, 2);
                        newHwckRow["zssl"] = drHw["zssl"];
                        newHwckRow["tsl"] = drHw["tsl"];
                        newHwckRow["ztsce"] = Server.Round(Convert.ToDouble(drHw["ztsce"]) * -1, 2);
                        newHwckRow["ts_amt"] = Server.Round(Convert.ToDouble(drHw["ts_amt"]) * -1, 2);
                        newHwckRow["inv_no"] = drHw["inv_no"];
                        newHwckRow["zysp_no"] = drHw["zysp_no"];

                        hwckdt.Rows.Add(newHwckRow);
                        sb_no++;
                    }
                }

                // Each header row is copied column by column into a new row by matching name,
                // leaving out zssl_set and bsm. A column that is missing from the hwck schema
                // makes the assignment throw, and the empty catch skips that column.
                table1 = ds.Tables[0];
                foreach (DataRow dr in table1.Rows)//红冲生产企业
                {
                    DataRow newHwckRow = hwckdt.NewRow();
                    for (int j = 0; j < table1.Columns.Count; j++)
                    {
                        try
                        {
                            if (table1.Columns[j].ColumnName.ToLower() != "zssl_set" && table1.Columns[j].ColumnName.ToLower() != "bsm")
                                newHwckRow[table1.Columns[j].ColumnName] = dr[table1.Columns[j].ColumnName];
                        }
                        catch { }
                    }

                    newHwckRow["bgd_no"] = (string)dr["bgd_no"];

                    newHwckRow["sbcmcode"] = "";//添加税收分类编码
                    newHwckRow["sbcmname"] = "";

                    // When CmMode is "1", cmname is replaced by hgcmname passed through
                    // GetByteLengthString with a limit of 50.
                    if ((string)config["CmMode"] == "1")//取商品名称
                    {
                        newHwckRow["cmname"] = Server.GetByteLengthString((string)dr["hgcmname"], 50);
                    }

                    // If hgcmname cannot be read as a string, the failure is ignored and the
                    // column keeps its default.
                    try
                    {
                        newHwckRow["hgcmname"] = Server.GetByteLengthString((string)dr["hgcmname"], 50);
                    }
                    catch
                    {
                    }
                    newHwckRow["hwcksb_ID"] = Guid.NewGuid().ToString("D");
                    // Header rows use an eight-digit number with no prefix, so sb_no 12 becomes
                    // "00000012".
                    newHwckRow["sb_no"] = sb_no.ToString("00000000");


                    //折美元
                    newHwckRow["rmb_amt"] = Server.Round(Convert.ToDouble(newHwckRow["yb_amt"]) * Convert.ToDouble(newHwckRow["yb_hl"]) / 100, 2);
                    // Rates are per 100 units. In the line above, rmb_amt is yb_amt * yb_hl / 100;
                    // with yb_amt 1000 and yb_hl 700 it is 7000. With usd_hl 700, usd_amt becomes
                    // 7000 * 100 / 700 = 1000, and a usd_hl of 0 gives 0 instead of a division.
                    if (Convert.ToDouble(newHwckRow["usd_hl"]) == 0)
                        newHwckRow["usd_amt"] = 0;
                    else
                        newHwckRow["usd_amt"] = Server.Round(Convert.ToDouble(newHwckRow["rmb_amt"]) * 100 / Convert.ToDouble(newHwckRow["usd_hl"]), 2);

                    // When BiMode is "1", any currency other than USD or CNY is restated in USD.
                    // For 1000 at yb_hl 780 with usd_hl 700, yb_amt becomes 1114.29, bicode
                    // becomes "USD" and yb_hl becomes 700. rmb_amt is then recomputed as 1114.29 *
                    // 700 / 100 = 7800.03, and usd_amt as 1114.29.
                    if ((string)config["BiMode"] == "1")
                    {
                        if ((string)newHwckRow["bicode"] != "USD" && (string)newHwckRow["bicode"] != "CNY")
                        {
                            if (Convert.ToDouble(newHwckRow["usd_hl"]) == 0)
                                newHwckRow["yb_amt"] = 0;
                            else
                                newHwckRow["yb_amt"] = Server.Round(Convert.ToDouble(newHwckRow["yb_amt"]) * Convert.ToDouble(newHwckRow["yb_hl"]) / Convert.ToDouble(newHwckRow["usd_hl"]), 2);

                            newHwckRow["bicode"] = "USD";
                            newHwckRow["yb_hl"] = newHwckRow["usd_hl"];
                            newHwckRow["rmb_amt"] = Server.Round(Convert.ToDouble(newHwckRow["yb_amt"]) * Convert.ToDouble(newHwckRow["yb_hl"]) / 100, 2);

                            if (Convert.ToDouble(newHwckRow["usd_hl"]) == 0)
                                newHwckRow["usd_amt"] = 0;
                            else
                                newHwckRow["usd_amt"] = Server.Round(Convert.ToDouble(newHwckRow["rmb_amt"]) * 100 / Convert.ToDouble(newHwckRow["usd_hl"]), 2);
                        }
                    }

                    // zssl_set may list several rates separated by commas, and only the first one
                    // is used: "13,9" gives 13. The cut only happens when the comma comes after at
                    // least one character.
                    string strzssl = (string)dr["zssl_set"];//增值税税率
                    if (strzssl.IndexOf(',') > 0) strzssl = strzssl.Substring(0, strzssl.IndexOf(','));

                    newHwckRow["zssl"] = Convert.ToDouble(strzssl);
                    newHwckRow["tsl"] = Convert.ToDouble(dr["tsl"]);//退税率

                    // Inside a fixed window of lj_date values, a refund rate of 10 or 16 is
                    // replaced by the GetCmtsl lookup for cmcode with type "V". The tax rate is
                    // then raised to at least the refund rate, so zssl - tsl in the ztsce formula
                    // is never negative in that window.
                    if (Convert.ToDateTime(newHwckRow["lj_date"]).CompareTo(new DateTime(2018, 5, 1)) >= 0 && Convert.ToDateTime(newHwckRow["lj_date"]).CompareTo(new DateTime(2018, 7, 31)) <= 0)//2018年5月至2018年7月
                    {
                        if (Convert.ToDouble(newHwckRow["tsl"]) == 10 || Convert.ToDouble(newHwckRow["tsl"]) == 16)
                            newHwckRow["tsl"] = serverobj.GetCmtsl((string)newHwckRow["cmcode"], "V", Convert.ToDateTime(newHwckRow["lj_date"]));
                        if (Convert.ToDouble(newHwckRow["zssl"]) < Convert.ToDouble(newHwckRow["tsl"]))
                            newHwckRow["zssl"] = newHwckRow["tsl"];
                    }
                    // Inside a second fixed window, tsl is always taken from GetCmtsl, whatever
                    // value the header row carried.
                    if (Convert.ToDateTime(newHwckRow["lj_date"]).CompareTo(new DateTime(2019, 4, 1)) >= 0 && Convert.ToDateTime(newHwckRow["lj_date"]).CompareTo(new DateTime(2019, 6, 30)) <= 0)//2019年4月至6月
                    {
                        newHwckRow["tsl"] = serverobj.GetCmtsl((string)newHwckRow["cmcode"], "V", Convert.ToDateTime(newHwckRow["lj_date"]));
                    }


                    // A non-empty hgdjc_no requires a non-zero jhfpl, otherwise the exception
                    // stops the whole run. The deducted amount is rmb_amt * jhfpl / 100: 7000 at
                    // 60 gives 4200.
                    if ((string)newHwckRow["hgdjc_no"] != "")
                    {
                        if (Convert.ToDouble(dr["jhfpl"]) == 0) throw new Exception("报关单（" + (string)dr["bsm"] + "）属于进料加工业务，计划分配率不能为空！");
                        newHwckRow["tzhjhfpl"] = Convert.ToDouble(dr["jhfpl"]);
                        newHwckRow["jljgbsjkljzcjsjg"] = Server.Round(Convert.ToDouble(newHwckRow["rmb_amt"]) * Convert.ToDouble(newHwckRow["tzhjhfpl"]) / 100, 2);
                    }

                    // Both results are computed on the same base, rmb_amt minus the two
                    // deductions, with gngjmsycljg staying 0 unless it was copied from the header.
                    // With a base of 7000 - 4200 - 0 = 2800, tsl 9 gives ts_amt 252, and zssl 13
                    // gives ztsce 2800 * 4 / 100 = 112.
                    newHwckRow["ts_amt"] = Server.Round((Convert.ToDouble(newHwckRow["rmb_amt"]) - Convert.ToDouble(newHwckRow["jljgbsjkljzcjsjg"]) - Convert.ToDouble(newHwckRow["gngjmsycljg"])) * Convert.ToDouble(newHwckRow["tsl"]) / 100, 2);
                    newHwckRow["ztsce"] = Server.Round((Convert.ToDouble(newHwckRow["rmb_amt"]) - Convert.ToDouble(newHwckRow["jljgbsjkljzcjsjg"]) - Convert.ToDouble(newHwckRow["gngjmsycljg"])) * (Convert.ToDouble(newHwckRow["zssl"]) - Convert.ToDouble(newHwckRow["tsl"])) / 100, 2);


                    // Only ztsce is clamped at zero; ts_amt keeps its sign.
                    if (Convert.ToDouble(newHwckRow["ztsce"]) < 0) newHwckRow["ztsce"] = 0;

                    // The mdt columns mirror the values just computed, and mdts_ym takes the row's
                    // own sb_ym.
                    newHwckRow["mdtsbdmzhdkse"] = newHwckRow["ztsce"];
                    newHwckRow["mdtse"] = newHwckRow["ts_amt"];
                    newHwckRow["mdts_ym"] = newHwckRow["sb_ym"];

                    hwckdt.Rows.Add(newHwckRow);
                    sb_no++;
                }
                #endregion
                return hwckdt;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// Builds qqsq rows from GetQqsq_sc_cd(bsm). Every column with a matching name is copied
		/// except bsm, and columns that fail to copy are skipped by the empty catch.
		/// </summary>
		private DataTable ReadData_qqsq_sc(string bsm)
		{
			try
			{
				DataTable table1;
				DataTable qqsqdt=this.CreateTable_qqsq();
				
				table1=serverobj.GetQqsq_sc_cd(bsm);
				
				DataRow newqqsqRow;
				foreach(DataRow dr in table1.Rows)
				{
					newqqsqRow=qqsqdt.NewRow();
					
					for(int j=0;j<table1.Columns.Count;j++)
					{
						try
						{
							if(table1.Columns[j].ColumnName.ToLower()!="bsm") newqqsqRow[table1.Columns[j].ColumnName]=dr[table1.Columns[j].ColumnName];
						}
						catch{}
					}
                    // When lj_date is on or after BgdTzDate, bgd_no gets the first 9 characters of
                    // bsm in front of it; Substring then requires bsm to be at least 9 characters
                    // long.
                    if (BgdTzDate.CompareTo((DateTime)dr["lj_date"]) <= 0)
                    {
                        newqqsqRow["bgd_no"] = (dr["bsm"] as string).Substring(0, 9) + (string)dr["bgd_no"];
                    }
					// These rows use a four-digit number, so sb_no 5 becomes "0005", and they
					// share the same counter as the hwck rows.
					newqqsqRow["sb_no"]=sb_no.ToString("0000");
					
					qqsqdt.Rows.Add(newqqsqRow);
					sb_no++;
				}

				return qqsqdt;
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Opens the folder dialog at the current path when one is set and writes the choice back
		/// only on OK. The text box is read-only, so this is the only way to set the output folder.
		/// </summary>
		private void button5_Click(object sender, System.EventArgs e)
		{
			if(ysPath_sc.Text!="")	folderBrowserDialog1.SelectedPath=ysPath_sc.Text;
			if(folderBrowserDialog1.ShowDialog(this)==DialogResult.OK)
			{
				ysPath_sc.Text=folderBrowserDialog1.SelectedPath;
			}
		}

		#region 生产企业
		/// <summary>
		/// 生成生产企业预申报数据
		/// </summary>
		private void CreateYsData_SC_Old()
		{
			// Same flow as CreateYsData_SC, but with different sources and output. Company info
			// comes from t_sysinf_info in the data at tssbPath, and currency names come from
			// GetTssbBicodeData. A six-table set is written by Server.CreateMdtXML into a temp
			// folder, which is then zipped into the chosen folder; button8 calls CreateYsData_SC,
			// not this method.
			if(ysPath_sc.Text!="")
			{
				try
				{
					string tssbPath="";
					string strASCPath="";
					string warePath="";
					string sb_ym=sb_ym_sc.Text;
                    Zip zip = new Zip();
					//打开申报系统数据
					Database database;
					JalteRel.Data.CommandText.CommandTextBuilder builder=new VisualFoxProCommandTextBuilder();

					tssbPath=serverobj.GetTssbPath(QylxEnum.生产企业);

					if(tssbPath=="") throw new Exception("未配置申报系统路径！");
                    if (!tssbPath.EndsWith("\\")) 
                        tssbPath = tssbPath + "\\";

                    if (this.VersionType == VersionType.Ym || this.VersionType == VersionType.金三)
                        tssbPath = tssbPath + cpcode + "\\";

                    // If the company code stored at tssbPath differs from the logged-in cpcode,
                    // the user is asked; answering No returns quietly and leaves the form open.
                    if (serverobj.GetTssbCpcode(tssbPath) != cpcode)
                    {
                        if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续生成预申报数据？", "询问",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
					BgdTzDate=serverobj.GetTssbBgdTz_Date(tssbPath);
					
					config=Server.GetConfiguration();
					string bicode="";
					string biname="";
					database=serverobj.GetTssbDatabase(tssbPath);
					DataTable cpinfdt=database.ExecuteDataTable(CommandType.Text,"select * from [t_sysinf_info]","sysinf");
					if(cpinfdt.Rows.Count>0)
					{
						// Only the first row is used later, and its note is cleared before the
						// table is written out.
						cpinfdt.Rows[0]["note"]="";
					}
					else
					{
                        throw new Exception("申报系统企业配置文件错误，请重新配置申报系统路径！");
					}

					strASCPath=Application.StartupPath;
					if(!strASCPath.EndsWith("\\")) strASCPath=strASCPath+"\\";
					warePath=strASCPath;
					
					//清空临时数据目录
					if(System.IO.Directory.Exists(strASCPath+"temp")) System.IO.Directory.Delete(strASCPath+"temp",true);
					//本方法是等2秒，为了一定500%删除成功
					System.Threading.Thread.Sleep(2000);
					// The whole temp folder was deleted and the thread paused 2 seconds before
					// this step. The new working folder is named cpcode plus a 14-digit local
					// timestamp, so two runs in the same second would share a name.
					strASCPath=strASCPath+"temp\\"+cpcode+System.DateTime.Now.ToString("yyyyMMddHHmmss");
					
					//创建空目录	
					if(!System.IO.Directory.Exists(strASCPath)) System.IO.Directory.CreateDirectory(strASCPath);

					//创建Access数据库
					Database db13=new OleDbDatabase(new OleDbConnectionStringBuilder("",strASCPath,"","",DatabaseType.Access).CreateConnectionString());
					
					DataTable table1;
					DataTable dsptemporarydt=null;
					//出口发票数据集
					DataTable hwckdt=null;
					//===组织展示数据集，生产红冲数据======================================================
					//发票查找范围
					string where="hwck.sb_ym='"+sb_ym+"'";
					table1=serverobj.GetAllTssb_sc(where);
					// Counters restart at 1 on every run, so numbers carry across header records
					// within a run but never across runs.
					sb_no=1;
					cj_no=1;
					foreach(DataRow dr in table1.Rows)
					{
						hwckdt=ReadData_tssb_sc((string)dr["hwck_ID"]);
						// The first converted table is cloned only for its schema. If the month
						// has no header rows, dsptemporarydt stays null, and adding it to the
						// DataSet below throws, which ends in the error box.
						if(dsptemporarydt==null)
						{
							dsptemporarydt=hwckdt.Clone();
						}
						foreach(DataRow hwckRow in hwckdt.Rows)
						{
							// Only the last looked-up currency is cached, so runs of the same
							// bicode cost one lookup. Rows[0] throws when the code is not found,
							// which aborts the run.
							if(bicode==(string)hwckRow["bicode"])
							{
								hwckRow["biname"]=biname;
							}
							else
							{
								bicode=(string)hwckRow["bicode"];
								DataRow drbicode=serverobj.GetTssbBicodeData(tssbPath,bicode).Rows[0];
								biname=(string)drbicode["biname"];
								hwckRow["biname"]=biname;
							}
							dsptemporarydt.ImportRow(hwckRow);
						}
					}
					cpinfdt.Rows[0]["sb_ym"]=sb_ym;
					
					DataSet dataSet=new DataSet();
					dataSet.Tables.Add(cpinfdt);
					// Four empty tables keep dsptemporarydt at index 5 of the DataSet passed to
					// CreateMdtXML.
					dataSet.Tables.Add(new DataTable());
					dataSet.Tables.Add(new DataTable());
					dataSet.Tables.Add(new DataTable());
					dataSet.Tables.Add(new DataTable());
					dataSet.Tables.Add(dsptemporarydt);
					Server.CreateMdtXML(strASCPath,dataSet);
                    // Inserts a backslash only when the chosen folder lacks one; the zip name is
                    // cpcode plus timestamp plus "YS.zip".
                    if (!ysPath_sc.Text.EndsWith("\\"))
                    {
                        Belsadex.Common.Server.CreateTssbZipFile(strASCPath, ysPath_sc.Text + "\\" + cpcode + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
                    }
                    else
                        Belsadex.Common.Server.CreateTssbZipFile(strASCPath, ysPath_sc.Text + cpcode + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "YS.zip", false);
					MessageBox.Show(this,"预申报文件生成成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					
					// Setting DialogResult closes a modally shown form with OK; after an error the
					// form stays open.
					DialogResult=DialogResult.OK;
				}
				catch(Exception e)
				{
					MessageBox.Show(this,e.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show(this,"请选择预审文件存储路径！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
        /// <summary>
        /// Generator used by button8. It checks the path, loads the shared state, converts every
        /// header record of the month and writes the result directly into the folder chosen in
        /// ysPath_sc.
        /// </summary>
        private void CreateYsData_SC()
        {
            if (ysPath_sc.Text != "")
            {
                try
                {
                    string tssbPath = "";
                    string strASCPath = "";
                    string warePath = "";
                    string sb_ym = sb_ym_sc.Text;
                    Zip zip = new Zip();

                    tssbPath = serverobj.GetTssbPath(QylxEnum.生产企业);

                    if (tssbPath == "") throw new Exception("未配置申报系统路径！");
                    if (!tssbPath.EndsWith("\\"))
                        tssbPath = tssbPath + "\\";

                    if (this.VersionType == VersionType.Ym || this.VersionType == VersionType.金三)
                        tssbPath = tssbPath + cpcode + "\\";

                    // A mismatch between the stored company code and cpcode only asks for
                    // confirmation; choosing No ends the run without a message.
                    if (serverobj.GetTssbCpcode(tssbPath) != cpcode)
                    {
                        if (MessageBox.Show(this, "申报系统配置信息对应的海关代码与当前登录的海关代码不一致，是否继续生成预申报数据？", "询问",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    // Must be loaded before any row conversion, because ReadData_qqsq_sc reads it.
                    BgdTzDate = serverobj.GetTssbBgdTz_Date(tssbPath);

                    config = Server.GetConfiguration();
                    string bicode = "";
                    string biname = "";
                    // Company info comes from GetTssbCpinfo rather than from the data at tssbPath;
                    // an empty result stops the run.
                    DataTable cpinfdt = serverobj.GetTssbCpinfo(cpcode);
                    if (cpinfdt.Rows.Count == 0)
                    {
                        throw new Exception("获取企业配置文件错误！");
                    }

                    strASCPath = Application.StartupPath;
                    if (!strASCPath.EndsWith("\\")) strASCPath = strASCPath + "\\";
                    warePath = strASCPath;

                    //清空临时数据目录
                    if (System.IO.Directory.Exists(strASCPath + "temp")) System.IO.Directory.Delete(strASCPath + "temp", true);
                    //本方法是等2秒，为了一定500%删除成功
                    System.Threading.Thread.Sleep(2000);
                    // The temp folder is rebuilt here, but the final output below is written by
                    // CreateMdtTssbXML to ysPath_sc.Text.
                    strASCPath = strASCPath + "temp\\" + cpcode + System.DateTime.Now.ToString("yyyyMMddHHmmss");

                    //创建空目录	
                    if (!System.IO.Directory.Exists(strASCPath)) System.IO.Directory.CreateDirectory(strASCPath);

                    DataTable dsptemporarydt = null;
                    //===组织展示数据集，生产红冲数据======================================================
                    //发票查找范围
                    string where = "hwck.sb_ym='" + sb_ym + "'";
                    // sb_ym is the picker text in its yyyyMM custom format, so only header records
                    // whose hwck.sb_ym matches those six digits are converted.
                    DataTable table1 = serverobj.GetAllTssb_sc(where);
                    sb_no = 1;
                    cj_no = 1;
                    foreach (DataRow dr in table1.Rows)
                    {
                        // Each call continues sb_no from the previous header record, because the
                        // counter is a field and is not reset inside ReadData_tssb_sc.
                        DataTable hwckdt = ReadData_tssb_sc((string)dr["hwck_ID"]);
                        if (dsptemporarydt == null)
                        {
                            dsptemporarydt = hwckdt.Clone();
                        }
                        foreach (DataRow hwckRow in hwckdt.Rows)
                        {
                            if (bicode == (string)hwckRow["bicode"])
                            {
                                hwckRow["biname"] = biname;
                            }
                            else
                            {
                                bicode = (string)hwckRow["bicode"];
                                // The currency name is looked up by shortname with quotes doubled;
                                // Rows[0] throws if no currency matches, which aborts the run.
                                DataRow drbicode = serverobj.GetAllBi("shortname='" + bicode.Replace("'", "''") + "'").Rows[0];
                                biname = (string)drbicode["name"];
                                hwckRow["biname"] = biname;
                            }
                            dsptemporarydt.ImportRow(hwckRow);
                        }
                    }
                    // Only the first company row is stamped with the month, and it is the row that
                    // goes out with the data.
                    cpinfdt.Rows[0]["sb_ym"] = sb_ym;

                    DataSet dataSet = new DataSet();
                    dataSet.Tables.Add(cpinfdt);
                    dataSet.Tables.Add(dsptemporarydt);
                    // Writes a two-table set, company info first and rows second. One of two fixed
                    // strings is passed depending on whether GetTssbDataType returns "0".
                    OfflineTssb.CreateMdtTssbXML(ysPath_sc.Text, dataSet, serverobj.GetTssbDataType() == "0" ? "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCdsGZbYJVpnKYRCoUZRSNzbGo2FuO5LaPm1yYz5jNEtk1KW64UYuWx1/8BQgav9d0/RlTipHasmnc8oVeKVVbDrVNJrGlJOdHOE8ryId/R3b2MdWjoKZlK74+cCSiT+crrfiv58CPAWadjv7lsNHBkLZNloLRexTXkAbrEDo5ngQIDAQAB" : "MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCRdpOgu/iElNT4Vhv0q8op2K2kmv+P3EAIZnG9gyL5NAdqMEfIPkb+dYBNCD/GMuyEO4e98dKkkvVbPumxWrLsxCUtDmzsMFeFdoCFGvLklDgYBQxDhjS0zgWpDQ3p3FserL9KTyvN+rkPeVzh5tk8du6YtWQzGxENxmcjPCLBfwIDAQAB");
                    MessageBox.Show(this, "预申报文件生成成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Reached only after the file is written; any earlier exception shows its
                    // message and leaves the form open.
                    DialogResult = DialogResult.OK;
                }
                catch (Exception e)
                {
                    MessageBox.Show(this, e.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, "请选择预审文件存储路径！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
		#endregion

        /// <summary>
        /// The only generate button; it always runs CreateYsData_SC.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            CreateYsData_SC();
        }

		private void MakeYsDataForm_Load(object sender, System.EventArgs e)
		{
			// Defaults the picker to the first day of last month; in January it shows December of
			// the previous year.
			this.sb_ym_sc.Value=new DateTime(DateTime.Now.AddMonths(-1).Year,DateTime.Now.AddMonths(-1).Month,1);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// Releases the designer container's components, then the form itself.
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
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. button7 closes the form with Cancel through its DialogResult, button8
		/// runs the generator, ysPath_sc is read-only and filled by button5, and the picker shows
		/// only year and month.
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
            // GTMakeYsDataForm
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
            this.Name = "GTMakeYsDataForm";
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
		#endregion
    }
}
