/*
 * Reads and writes the tssb declaration-offset records for the current Cpcode. Each record is a
 * tssb header plus detail rows in tssb_jh, tssb_ck and tssb_sh, joined on cpcode and bsm with bgd,
 * cmcode, bicode, cksh and gbcode_wg to add display columns. The queries build SQL text by
 * concatenation: filters go through BuilderFilter, and strings are escaped with EscapeSqlLiteral
 * before they are placed inside quotes. Saving a WMTssb and deleting a bsm follow one pattern
 * inside a db transaction. First the amounts stored in tssb_jh and tssb_sh are subtracted from the
 * running totals in zyfp and cksh, then the four tables' rows for that bsm are deleted; the save
 * then inserts new rows and adds their amounts back.
 */
using System;
using System.Data;
using JalteRel.Data;
using JalteRel.Data.CommandText;

namespace InvoiceAssistant.Common
{
	/// <summary>
	/// 对服务台数据库操作封装类
	/// </summary>
	public partial class Server
	{
		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' literal, e.g. a'b becomes
		/// a''b. Null returns null, and concatenating that null into the SQL gives the empty
		/// literal ''.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value==null?null:value.Replace("'","''");
		}

		/// <summary>
		/// 保存同时申报接收报文单头信息（双引号）报文单头表
		/// </summary>
		/// <param name="row"></param>
		public void SaveTssbDzxx_sc(DataRow row)
		{
			try
			{
				// The caller's row is changed in place: cpcode is overwritten with this server's
				// Cpcode before ctb builds the hwck update text from the row.
				row["cpcode"]=Cpcode;
				db.ExecuteCommand(CommandType.Text,ctb.CreateUpdateCommandText(
					"hwck",
					row,
					new string[]{"hwck_ID"},
					new string[]{"bgdxx_flag","bd_date"},true));
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 保存出口发票电子信息表
		/// </summary>
		/// <param name="row"></param>
		public void SaveCkfpDzxx(DataRow row)
		{
			try
			{
				// Same pattern as the hwck save, but for table ckfp with ckfp_ID: the caller's row
				// gets this server's Cpcode before the update text is built.
				row["cpcode"]=Cpcode;
				db.ExecuteCommand(CommandType.Text,ctb.CreateUpdateCommandText(
					"ckfp",
					row,
					new string[]{"ckfp_ID"},
					new string[]{"bgdxx_flag","bd_date"},true));
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 获取所有通关申报单
		/// </summary>
		public DataTable GetAllTssb(string FilterSql)
		{
			// The inner joins drop any tssb without a bgd row, and any whose bgd.bicode has no
			// bicode entry. Grouping by every selected column collapses the repeated rows that
			// appear when one bsm has several bgd rows: two bgd rows with the same hxd_no, lj_date
			// and bicode name give one result row, while differing ones give two. FilterSql goes
			// through BuilderFilter with the tssb table name.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.lj_date,sb_ym,sb_pc,ldlp_no,tssb.hgdjc_no,tssb.inv_no,dlzm_no,yqshzm_no,bicode.name as biname,tssb.yb_hl,tssb.usd_hl,[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag,tssb.jhxx_flag,tssb.bd_date,tssb.op_date " +
				"from ((tssb inner join bgd on tssb.cpcode=bgd.cpcode and tssb.bsm=bgd.bsm) inner join bicode on bgd.bicode=bicode.code) "+
				BuilderFilter("tssb",FilterSql)+
				" group by tssb.cpcode,tssb.bsm,bgd.hxd_no,bgd.lj_date,sb_ym,sb_pc,ldlp_no,tssb.hgdjc_no,tssb.inv_no,dlzm_no,yqshzm_no,bicode.name,tssb.yb_hl,tssb.usd_hl,[note],tssb.err_lev,tssb.sb_flag,tssb.bgdxx_flag,tssb.rzxx_flag,tssb.jhxx_flag,tssb.bd_date,tssb.op_date order by sb_ym,sb_pc,ldlp_no,tssb.op_date","tssb");
			return dt;
		}

		/// <summary>
		/// 获取统一申报抵冲WMTssb对象
		/// </summary>
		/// <param name="bsm">一次申报号</param>
		/// <returns>WMTssb对象</returns>
		public WMTssb GetTssb(string bsm)
		{
			// When the first query finds no row, this fresh WMTssb is returned unchanged, so
			// callers get an empty object rather than null.
			WMTssb value=new WMTssb();
			// Only rows whose bgd lj_date falls inside the cmcode st_date..end_date window
			// survive. Because the join with tssb_jh is inner, a tssb with no matching tssb_jh row
			// yields nothing here, and then the export and receipt lists below are not loaded
			// either.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select tssb.*,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_jh.bgd_no,tssb_jh.cmcode,tssb_jh.sz,tssb_jh.zyfp_no,tssb_jh.fp_flag,tssb_jh.qnt,tssb_jh.amt,tssb_jh.se,tssb_jh.note as jh_note "+
				"from (((tssb inner join tssb_jh on tssb.cpcode=tssb_jh.cpcode and tssb.bsm=tssb_jh.bsm) inner join bgd on bgd.cpcode=tssb_jh.cpcode and bgd.bsm=tssb_jh.bsm and bgd.bgd_no=tssb_jh.bgd_no) inner join cmcode on cmcode.code=tssb_jh.cmcode) "+
				BuilderFilter("tssb","bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='"+EscapeSqlLiteral(bsm)+"'")+
				" order by tssb_jh.ID","tssb");
			if(dt.Rows.Count>0)
			{
				// Header fields come from the first row, since every joined row repeats the same
				// tssb columns. String columns are cast directly, so a DBNull in any of them
				// throws InvalidCastException; jxs_date is the one column checked, and it stays at
				// its default when null.
				value.bsm=(string)dt.Rows[0]["bsm"];
				value.dlzm_no=(string)dt.Rows[0]["dlzm_no"];
				value.hgdjc_no=(string)dt.Rows[0]["hgdjc_no"];
				value.inv_no=(string)dt.Rows[0]["inv_no"];
				value.ldlp_no=(string)dt.Rows[0]["ldlp_no"];
				if(dt.Rows[0]["jxs_date"]!=DBNull.Value)
					value.jxs_date=Convert.ToDateTime(dt.Rows[0]["jxs_date"]);
				value.note=(string)dt.Rows[0]["note"];
				value.sb_pc=(string)dt.Rows[0]["sb_pc"];
				value.sb_ym=(string)dt.Rows[0]["sb_ym"];
				value.yqshzm_no=(string)dt.Rows[0]["yqshzm_no"];
				value.yb_hl=Convert.ToDouble(dt.Rows[0]["yb_hl"]);
				value.usd_hl=Convert.ToDouble(dt.Rows[0]["usd_hl"]);

				foreach(DataRow row in dt.Rows)
				{
					TssbData data=new TssbData();
					data.bgd_no=(string)row["bgd_no"];
					data.cmcode=(string)row["cmcode"];
					data.cmname=(string)row["cmname"];
					data.cmunit=(string)row["cmunit"];
					data.sz=(string)row["sz"];
					data.zyfp_no=(string)row["zyfp_no"];
					data.fp=(string)row["fp_flag"];
					data.qnt=Convert.ToDouble(row["qnt"]);
					data.amt=Convert.ToDouble(row["amt"]);
					data.se=Convert.ToDouble(row["se"]);
					// tsl comes from GetCmtsl, using the commodity code, sz and this row's bgd
					// lj_date.
					data.tsl=GetCmtsl(data.cmcode,data.sz,Convert.ToDateTime(row["lj_date"]));
					// zsl is se/amt passed to Round with 2, e.g. se 130 and amt 1000 give 0.13. An
					// amt of 0 leaves zsl at its default instead of an infinite or NaN ratio.
					if(data.amt!=0)
					{
						data.zsl=Round(data.se/data.amt,2);
					}
					data.note=(string)row["jh_note"];
					value.TsjhList.Add(data);
				}

				// Export lines from tssb_ck, ordered by bgd_no then ID. amt is taken from
				// bgd.yb_amt because no amount is read from tssb_ck, and ck_sb_flag must come back
				// as a boxed Int32 for the (int) cast below.
				dt=db.ExecuteDataTable(CommandType.Text,
					"select tssb.*,bgd.lj_date,cmcode.name as cmname,cmcode.unit as cmunit,tssb_ck.bgd_no,tssb_ck.cmcode,tssb_ck.qnt,bgd.yb_amt,tssb_ck.note as ck_note,tssb_ck.sb_flag as ck_sb_flag,tssb_ck.ywlxcode,tssb_ck.ywlx "+
					"from (((tssb inner join tssb_ck on tssb.cpcode=tssb_ck.cpcode and tssb.bsm=tssb_ck.bsm) inner join bgd on bgd.cpcode=tssb_ck.cpcode and bgd.bsm=tssb_ck.bsm and bgd.bgd_no=tssb_ck.bgd_no) inner join cmcode on cmcode.code=tssb_ck.cmcode) "+
					BuilderFilter("tssb","bgd.lj_date>=cmcode.st_date and bgd.lj_date<=cmcode.end_date and tssb.bsm='"+EscapeSqlLiteral(bsm)+"'")+
					" order by bgd.bgd_no,tssb_ck.ID","tssb");
				foreach(DataRow row in dt.Rows)
				{
					TssbData data=new TssbData();
					data.bgd_no=(string)row["bgd_no"];
					data.cmcode=(string)row["cmcode"];
					data.cmname=(string)row["cmname"];
					data.cmunit=(string)row["cmunit"];
					data.qnt=Convert.ToDouble(row["qnt"]);
					data.amt=Convert.ToDouble(row["yb_amt"]);
					data.note=(string)row["ck_note"];
					data.sb_flag=(int)row["ck_sb_flag"];
					data.ywlxcode=(string)row["ywlxcode"];
					data.ywlxname=(string)row["ywlx"];
					value.TssbList.Add(data);
				}

				// Receipt lines from tssb_sh. Unlike the other two queries there is no cmcode date
				// filter, and the inner join with gbcode_wg drops any cksh whose gbcode has no
				// gbcode_wg row.
				dt=db.ExecuteDataTable(CommandType.Text,
					"select tssb.*,tssb_sh.bgd_no,tssb_sh.sb_no,cksh.bicode,cksh.fh_user,gbcode_wg.name as fh_addr,tssb_sh.busicode,tssb_sh.srpz_no,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.note as sh_note "+
					"from (((tssb inner join tssb_sh on tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join cksh on cksh.cpcode=tssb_sh.cpcode and cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) inner join gbcode_wg on gbcode_wg.code=cksh.gbcode) "+
					BuilderFilter("tssb","tssb.bsm='"+EscapeSqlLiteral(bsm)+"'")+
					" order by tssb_sh.ID","tssb_sh");
				foreach(DataRow row in dt.Rows)
				{
					TssbData data=new TssbData();
					data.bgd_no=(string)row["bgd_no"];
					data.sb_no=(string)row["sb_no"];
					data.busicode=(string)row["busicode"];
					data.srpz_no=(string)row["srpz_no"];
					data.bicode=(string)row["bicode"];
					data.amt=Convert.ToDouble(row["sh_yb_amt"]);
					data.yb_hl=Convert.ToDouble(row["sh_yb_hl"]);
					data.fh_user=(string)row["fh_user"];
					data.fh_addr=(string)row["fh_addr"];
					data.note=(string)row["sh_note"];
					value.CkshList.Add(data);
				}
			}
			return value;
		}
		/// <summary>
		/// 获取统一申报抵冲的报关单
		/// </summary>
		/// <param name="bsm">一次申报号</param>
		/// <returns>报关单列集合</returns>
		public DataTable GetTssb_cd(string bsm)
		{
			// Reads the view v_tssb_cd for one bsm, ordered by bgd_no, into a table named bgd.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select bsm,bgd_no,hxd_no,lj_date,cmcode,cmname,cmunit,qnt,ck_qnt,usd_amt,usd_hl,sb_ym,sb_pc,ldlp_no,hgdjc_no,inv_no,dlzm_no,yqshzm_no,note,ywlxcode,ywlx "+
				"from v_tssb_cd "+
				BuilderFilter("v_tssb_cd","v_tssb_cd.bsm='"+EscapeSqlLiteral(bsm)+"'")+
				" order by v_tssb_cd.bgd_no","bgd");
			return dt;
		}
		/// <summary>
		/// 获取统一申报抵冲的报关单
		/// </summary>
		/// <param name="bsm">一次申报号</param>
		/// <returns>报关单列集合</returns>
		public DataTable GetTssb_cd(string[] bsm)
		{
			DataTable dt;
			string sql_bsm="";
			// Builds a comma-separated quoted list, e.g. {"A1","B'2"} gives 'A1','B''2'. An empty
			// array leaves sql_bsm empty, so the text becomes bsm in (); a null array throws on
			// bsm.Length.
			for(int i=0;i<bsm.Length;i++)
			{
				if(sql_bsm.Length>0)sql_bsm+=",";
				sql_bsm+="'"+EscapeSqlLiteral(bsm[i])+"'";
			}

			dt=db.ExecuteDataTable(CommandType.Text,
				"select bsm,bgd_no,hxd_no,lj_date,cmcode,cmname,cmunit,qnt,ck_qnt,usd_amt,usd_hl,sb_ym,sb_pc,ldlp_no,hgdjc_no,inv_no,dlzm_no,yqshzm_no,note,ywlxcode,ywlx "+
				"from v_tssb_cd "+
				BuilderFilter("v_tssb_cd","v_tssb_cd.bsm in ("+sql_bsm+")")+
				" order by v_tssb_cd.bgd_no","bgd");
			return dt;
		}
		/// <summary>
		/// 获取统一申报抵冲的进项税发票
		/// </summary>
		/// <param name="bsm">一次申报号</param>
		/// <returns>进项税发票集合</returns>
		public DataTable GetTsjhb_cd(string bsm)
		{
			// Invoice lines from the view v_tsjhb_cd for one bsm, ordered by the view's ID.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select bgd_no,cmcode,cmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx "+
				"from v_tsjhb_cd "+
				BuilderFilter("v_tsjhb_cd","v_tsjhb_cd.bsm='"+EscapeSqlLiteral(bsm)+"'")+
				" order by v_tsjhb_cd.ID","bgd");
			return dt;
		}
		/// <summary>
		/// 获取统一申报抵的进项税发票
		/// </summary>
		/// <param name="bsm">一次申报号</param>
		/// <returns>进项税发票集合</returns>
		public DataTable GetTsjhb_cd_TSCD(string bsm)
		{
			// Runs the same query text as GetTsjhb_cd.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select bgd_no,cmcode,cmname,cmunit,tsl,clde,cjdl,lj_date,sb_ym,sb_pc,ldlp_no,sz,zyfp_no,ghfns_no,kpdate,fp_flag,qnt,amt,se,note,ywlxcode,ywlx "+
				"from v_tsjhb_cd "+
				BuilderFilter("v_tsjhb_cd","v_tsjhb_cd.bsm='"+EscapeSqlLiteral(bsm)+"'")+
				" order by v_tsjhb_cd.ID","bgd");
			return dt;
		}
		/// <summary>
		/// 获取统一申报抵冲的出口收汇信息
		/// </summary>
		/// <param name="bsm">申报号</param>
		/// <returns>出口收汇信息</returns>
		public DataTable GetCksh_cd(string bsm)
		{
			// Because cksh is left-joined to gbcode_wg, fh_addr falls back to the raw cksh.gbcode
			// when no name exists; otherwise it is the name cut to 30 characters. fh_user is cut
			// to 20 characters. bkcode takes four characters of sb_no starting at the seventh,
			// e.g. ABCDEF1234XY gives 1234. bicode here is the bicode shortname for bgd.bicode,
			// while the cksh code comes back as sh_bicode.
			DataTable dt=db.ExecuteDataTable(CommandType.Text,
				"select bgd.bsm,bgd.bgd_no,tssb.jxs_date,bicode.shortname as bicode,bgd.yb_amt,tssb.yb_hl,tssb.sb_ym,tssb.sb_pc,tssb.inv_no,cksh.busicode,cksh.sh_date,left(cksh.fh_user,20) as fh_user,iif(isnull(gbcode_wg.name),cksh.gbcode,left(gbcode_wg.name,30)) as fh_addr,cksh.bicode as sh_bicode,cksh.jhfsname,tssb_sh.yb_amt as sh_yb_amt,tssb_sh.yb_hl as sh_yb_hl,tssb_sh.srpz_no,mid(cksh.sb_no,7,4) as bkcode,tssb_sh.note "+
				"from (((((cksh left join gbcode_wg on gbcode_wg.code=cksh.gbcode) inner join tssb_sh on cksh.cpcode=tssb_sh.cpcode and cksh.sb_no=tssb_sh.sb_no and cksh.busicode=tssb_sh.busicode) inner join tssb on tssb.cpcode=tssb_sh.cpcode and tssb.bsm=tssb_sh.bsm) inner join bgd on bgd.cpcode=tssb_sh.cpcode and bgd.bsm=tssb_sh.bsm and bgd.bgd_no=tssb_sh.bgd_no) inner join bicode on bicode.code=bgd.bicode) "+
				BuilderFilter("bgd","bgd.bsm='"+EscapeSqlLiteral(bsm)+"'")+
				" order by tssb_sh.ID","bgd");
			return dt;
		}
		/// <summary>
		/// 保存抵冲信息
		/// </summary>
		/// <param name="value"></param>
		public void SaveTssb(WMTssb value)
		{
			try
			{
				// The reads and writes below share one transaction, so the rollback in the catch
				// can undo a failure that happens part way through.
				db.BeginTransaction();

				// The amounts to back out are read from the stored tssb_jh rows before those rows
				// are deleted further down; reversing this order would lose them. The sb_je>0
				// guard skips invoices whose declared amount is already zero or below. Amounts are
				// written with two decimals, e.g. 1234.567 becomes 1234.57.
				DataTable dt=db.ExecuteDataTable(CommandType.Text,
					"select * from tssb_jh where cpcode='"+Cpcode+"' and bsm='"+EscapeSqlLiteral(value.bsm)+"'",
					"tssb_jh");
				foreach(DataRow row in dt.Rows)
				{
					//保存增值发票
					db.ExecuteCommand(CommandType.Text,
						"update zyfp set sb_je=sb_je - "+Convert.ToDouble(row["amt"]).ToString("0.00")+
						",sb_se=sb_se - "+Convert.ToDouble(row["se"]).ToString("0.00")+
						" where sb_je>0 and cpcode='"+Cpcode+"' and zyfp_no='"+EscapeSqlLiteral((string)row["zyfp_no"])+"'");  
				}

				// Same reversal for receipts: the stored tssb_sh yb_amt is subtracted from
				// cksh.sb_yb_amt, matched on sb_no and busicode, skipping rows that are already at
				// zero or below.
				dt=db.ExecuteDataTable(CommandType.Text,
					"select * from tssb_sh where cpcode='"+Cpcode+"' and bsm='"+EscapeSqlLiteral(value.bsm)+"'",
					"tssb_sh");
				foreach(DataRow row in dt.Rows)
				{
					db.ExecuteCommand(CommandType.Text,
						"update cksh set sb_yb_amt=sb_yb_amt - "+Convert.ToDouble(row["yb_amt"]).ToString("0.00")+
						" where sb_yb_amt>0 and cpcode='"+Cpcode+"' and sb_no='"+EscapeSqlLiteral((string)row["sb_no"])+"' and busicode='"+EscapeSqlLiteral((string)row["busicode"])+"'");  
				}

				//删除现有申报数据
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,value.bsm}));
				// The header and the three detail tables are all cleared by cpcode and bsm, so the
				// inserts below start with no rows for this declaration.
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_jh",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,value.bsm}));
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_ck",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,value.bsm}));
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_sh",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,value.bsm}));
				//重新保存
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateInsertCommandText(
					"tssb",
					new string[]
					{
						"cpcode",
						"bsm",
						"sb_ym",
						"sb_pc",
						"ldlp_no",
						"jxs_date",
						"hgdjc_no",
						"inv_no",
						"dlzm_no",
						"yqshzm_no",
						"note",
						"yb_hl",
						"usd_hl"
					},
					new Object[]
					{
						Cpcode,
						value.bsm,
						value.sb_ym,
						value.sb_pc,
						value.ldlp_no,
						value.jxs_date,
						value.hgdjc_no,
						value.inv_no,
						value.dlzm_no,
						value.yqshzm_no,
						value.note,
						value.yb_hl,
						value.usd_hl
					}
					));

				for(int i=0;i<value.TsjhList.Count-1;i++)
				{
					// For each entry this loop visits, the invoice's sb_je and sb_se grow by the
					// new amt and se, with no sb_je>0 guard, and then a tssb_jh row is inserted.
					// E.g. an invoice carrying 1000 from this bsm drops to 0 above and ends at 800
					// if the new amt is 800.
					TssbData data=value.TsjhList[i];
					//保存增值发票
					db.ExecuteCommand(CommandType.Text,
						"update zyfp set sb_je=sb_je+"+data.amt.ToString("0.00")+
						",sb_se=sb_se+"+data.se.ToString("0.00")+
						" where cpcode='"+Cpcode+"' and zyfp_no='"+EscapeSqlLiteral(data.zyfp_no)+"'");  

					db.ExecuteCommand(CommandType.Text,
						ctb.CreateInsertCommandText(
						"tssb_jh",
						new string[]
						{
							"cpcode",
							"bsm",
							"bgd_no",
							"cmcode",
							"sz",
							"zyfp_no",
							"fp_flag",
							"qnt",
							"amt",
							"se",
							"note"
						},
						new Object[]
						{
							Cpcode,
							value.bsm,
							data.bgd_no,
							data.cmcode,
							data.sz,
							data.zyfp_no,
							data.fp,
							data.qnt,
							data.amt,
							data.se,
							data.note
						}
						));  
				}

				// tssb_ck rows are inserted without touching zyfp or cksh, and no amount column is
				// saved; GetTssb reads the amount from bgd.yb_amt instead.
				for(int i=0;i<value.TssbList.Count;i++)
				{
					TssbData data=value.TssbList[i];
					db.ExecuteCommand(CommandType.Text,
						ctb.CreateInsertCommandText(
						"tssb_ck",
						new string[]
						{
							"cpcode",
							"bsm",
							"bgd_no",
							"cmcode",
							"qnt",
							"note",
							"sb_flag",
							"ywlxcode",
							"ywlx"
						},
						new Object[]
						{
							Cpcode,
							value.bsm,
							data.bgd_no,
							data.cmcode,
							data.qnt,
							data.note,
							data.sb_flag,
							data.ywlxcode,
							data.ywlxname
						}
						));
				}

				for(int i=0;i<value.CkshList.Count-1;i++)
				{
					// For the receipt entries this loop visits, cksh.sb_yb_amt grows by the new
					// amt. The tssb_sh row is then stored with that amt as yb_amt, along with the
					// entry's own yb_hl.
					TssbData data=value.CkshList[i];
					//修改出口收单申报金额
					db.ExecuteCommand(CommandType.Text,
						"update cksh set sb_yb_amt=sb_yb_amt+"+data.amt.ToString("0.00")+
						" where cpcode='"+Cpcode+"' and sb_no='"+EscapeSqlLiteral(data.sb_no)+"' and busicode='"+EscapeSqlLiteral(data.busicode)+"'");  
					db.ExecuteCommand(CommandType.Text,
						ctb.CreateInsertCommandText(
						"tssb_sh",
						new string[]
						{
							"cpcode",
							"bsm",
							"bgd_no",
							"sb_no",
							"busicode",
							"srpz_no",
							"yb_amt",
							"yb_hl",
							"note"
						},
						new Object[]
						{
							Cpcode,
							value.bsm,
							data.bgd_no,
							data.sb_no,
							data.busicode,
							data.srpz_no,
							data.amt,
							data.yb_hl,
							data.note
						}
						));
				}
				db.CommitTransaction();
			}
			catch(Exception e)
			{
				// A failed rollback is swallowed, so the exception from the save itself is what
				// reaches the caller.
				try
				{
					db.RollbackTransaction();
				}
				catch{}
				throw e;
			}
		}
		/// <summary>
		/// 保存抵冲抬头信息
		/// </summary>
		/// <param name="row"></param>
		public void SaveTssb(DataRow row)
		{
			try
			{
				// The caller's row is changed in place: cpcode is set to this server's Cpcode
				// before ctb builds the tssb update, with cpcode and bsm passed in the first
				// column array.
				row["cpcode"]=Cpcode;
				db.ExecuteCommand(CommandType.Text,ctb.CreateUpdateCommandText(
					"tssb",
					row,
					new string[]{"cpcode","bsm"},
					new string[]{"sb_ym","sb_pc","ldlp_no","err_lev","yb_hl","usd_hl","note"},true));
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		/// <summary>
		/// 删除统一申报抵冲数据
		/// </summary>
		/// <param name="bsm"></param>
		public void DelTssb(string bsm)
		{
			try
			{
				// Runs the same back-out and delete steps as SaveTssb(WMTssb) in one transaction
				// but inserts nothing. Afterwards the zyfp and cksh totals no longer include this
				// bsm's stored amounts, and all four tssb tables have lost its rows.
				db.BeginTransaction();
				
				// As in the save, the stored detail rows must be read before the deletes below
				// remove them.
				DataTable dt=db.ExecuteDataTable(CommandType.Text,
					"select * from tssb_jh where cpcode='"+Cpcode+"' and bsm='"+EscapeSqlLiteral(bsm)+"'",
					"tssb_jh");
				foreach(DataRow row in dt.Rows)
				{
					//保存增值发票
					db.ExecuteCommand(CommandType.Text,
						"update zyfp set sb_je=sb_je - "+Convert.ToDouble(row["amt"]).ToString("0.00")+
						",sb_se=sb_se - "+Convert.ToDouble(row["se"]).ToString("0.00")+
						" where sb_je>0 and cpcode='"+Cpcode+"' and zyfp_no='"+EscapeSqlLiteral((string)row["zyfp_no"])+"'");  
				}

				dt=db.ExecuteDataTable(CommandType.Text,
					"select * from tssb_sh where cpcode='"+Cpcode+"' and bsm='"+EscapeSqlLiteral(bsm)+"'",
					"tssb_sh");
				foreach(DataRow row in dt.Rows)
				{
					db.ExecuteCommand(CommandType.Text,
						"update cksh set sb_yb_amt=sb_yb_amt - "+Convert.ToDouble(row["yb_amt"]).ToString("0.00")+
						" where sb_yb_amt>0 and cpcode='"+Cpcode+"' and sb_no='"+EscapeSqlLiteral((string)row["sb_no"])+"' and busicode='"+EscapeSqlLiteral((string)row["busicode"])+"'");  
				}

				//删除现有申报数据
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,bsm}));
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_jh",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,bsm}));
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_ck",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,bsm}));
				db.ExecuteCommand(CommandType.Text,
					ctb.CreateDeleteCommandText(
					"tssb_sh",
					new string[]{"cpcode","bsm"},
					new Object[]{Cpcode,bsm}));
				db.CommitTransaction();
			}
			catch(Exception e)
			{
				// Rollback errors are swallowed so that the original failure is the exception that
				// gets rethrown.
				try
				{
					db.RollbackTransaction();
				}
				catch{}
				throw e;
			}
		}
	}
}
