/*
 * Lists special VAT invoices for one company code in a filterable, sortable grid, and routes
 * toolbar buttons to add, edit, delete, batch delete, download, import and export actions.
 * ShowData queries the Server object with the WHERE clause built by the HighSearch filter and
 * stores each DataRow in its list item's Tag, which edit and delete later read back. Add, edit,
 * delete, XML import and a confirmed download all reload the grid through ShowData when they
 * succeed. Imports read XML, Excel or zipped Excel files into invoice tables and save them through
 * Server. The Excel and ZIP paths then pass the saved table to a BackgroundWorker that logs in to
 * a web service and fetches each invoice's details, while a modal wait form holds the UI until the
 * completed handler disposes it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using JalteRel.WinForm;
using Belsadex.Common;
using System.Xml;
using InvoiceAssistant.Authentication;
using Belsadex.Service;
using Belsadex.Tssb;

namespace TaxRefundTools
{
	/// <summary>
	/// 专用发票管理窗口
	/// </summary>
	public class ZyfpBrowseForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Data access object bound to the company code given to the constructor; every query, save
		/// and delete in this form goes through it.
		/// </summary>
		private Belsadex.Common.Server serverobj;
		private string cpcode = "";

		/// <summary>
		/// A single comparer reused across column clicks, so settings held inside it carry over
		/// from one click to the next.
		/// </summary>
		private ListViewItemCompare sortobj = new ListViewItemCompare();
		/// <summary>
		/// Builds the WHERE clause that ShowData passes to GetAllZyfp; its field list is filled in
		/// InitFilter.
		/// </summary>
		private JalteRel.WinForm.HighSearch filterObj;
		/// <summary>
		/// Chooses which CA password DownloadZyfpData requests, and makes the download button
		/// visible for Agent and End versions.
		/// </summary>
		private VersionType VersionType;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton FilterButton;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripButton RefreshButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton AddButton;
		private System.Windows.Forms.ToolStripButton EditButton;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton ImportButton;
		private System.Windows.Forms.ToolStripButton ExportButton;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripButton DownloadButton;
		private System.Windows.Forms.ToolStripButton DelAllButton;
		/// <summary>
		/// Shared between the import methods, which create and show it, and the worker's completed
		/// handler, which disposes it.
		/// </summary>
		private WaitForm waitobj;
		/// <summary>
		/// Runs DownloadZyfpData off the UI thread; its DoWork and RunWorkerCompleted handlers are
		/// wired in InitializeComponent.
		/// </summary>
		private BackgroundWorker backgroundWorker1;

		public ZyfpBrowseForm(string cpcode, VersionType versionType)
		{
			// InitializeComponent must run first, because InitFilter reads this.Text and the next
			// lines touch DownloadButton.
			InitializeComponent();

			this.cpcode = cpcode;

			this.VersionType = versionType;
			// The download button is made visible only for the Agent and End versions; for other
			// versions its visibility is left as the designer set it.
			if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.End) this.DownloadButton.Visible = true;

			serverobj = new Server(cpcode);

			InitFilter();
		}

		private void InitFilter()
		{
			try
			{
				// The filter's database type fixes the SQL dialect of the WHERE clause it
				// produces: Access in cloud data mode, SQL Server otherwise.
				if (Server.IsCloudDataMode()) filterObj = new JalteRel.WinForm.HighSearch(JalteRel.WinForm.HighSearch.DatabaseType.Access);
				else filterObj = new JalteRel.WinForm.HighSearch(JalteRel.WinForm.HighSearch.DatabaseType.SqlServer);
				// Taken from the window title set in InitializeComponent, so this method must not
				// be called before it.
				filterObj.ProjectName = this.Text;
				
				// Each field pairs a display label with the qualified column zyfp.* that appears
				// in the generated WHERE clause, so the column names must match the table
				// GetAllZyfp queries.
				JalteRel.WinForm.Field f = new JalteRel.WinForm.Field("专用发票号码","zyfp.zyfp_no","",JalteRel.WinForm.DataType.VarChar,true,false);
                filterObj.Fields.Add(f);

				f = new JalteRel.WinForm.Field("供货方纳税人识别号","zyfp.xfswsbh","",JalteRel.WinForm.DataType.VarChar,true,false);
                filterObj.Fields.Add(f);

				f = new JalteRel.WinForm.Field("开票日期","zyfp.kprq","",JalteRel.WinForm.DataType.DateTime,true,false);
                filterObj.Fields.Add(f);

				f = new JalteRel.WinForm.Field("金额","zyfp.je","",JalteRel.WinForm.DataType.Int,true,false);
				filterObj.Fields.Add(f);

				f = new JalteRel.WinForm.Field("税额","zyfp.se","",JalteRel.WinForm.DataType.Int,true,false);
				filterObj.Fields.Add(f);
			}
			catch(Exception ex)
			{
				// A failure here leaves filterObj partly built or null, and later calls to
				// ShowData or the filter dialog depend on it.
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// 显示数据
		/// </summary>
		private void ShowData()
		{
			try
			{
				// With no filter conditions set, GetWhereSQL decides what the query returns; its
				// result is passed through unchanged.
				DataTable dt = serverobj.GetAllZyfp(filterObj.GetWhereSQL());

				this.listView1.Items.Clear();

				// The count is taken from the query result before any list item is built, so it
				// matches the rows returned.
				this.statusStrip1.Items[0].Text = "总共" + dt.Rows.Count.ToString() + "条记录";

				// BeginUpdate and EndUpdate stop the list from repainting on each added row.
				this.listView1.BeginUpdate();
				foreach (DataRow dr in dt.Rows) 
				{
					// The array length follows the designer's five columns, and the indices 0 to 4
					// must keep the designer order, because listView1_ColumnClick picks its
					// compare type by the same indices.
					string[] subitems = new string[listView1.Columns.Count] ;

					subitems[0] = (string) dr["zyfp_no"];
					subitems[1] = (string)dr["xfswsbh"];
					// Dates show as year-month-day and amounts with two decimals; the column sort
					// later parses these strings as DateTime and Decimal.
					subitems[2] = Convert.ToDateTime(dr["kprq"]).ToString("yyyy-MM-dd");
					subitems[3] = Convert.ToDouble(dr["je"]).ToString("0.00");
					subitems[4] = Convert.ToDouble(dr["se"]).ToString("0.00");

					ListViewItem li  = new ListViewItem(subitems);
					// Items.Count before Add is the index the new row will get, so rows 0, 2, 4
					// get WhiteSmoke and rows 1, 3, 5 keep the default background.
					if (listView1.Items.Count % 2 == 0) li.BackColor = Color.WhiteSmoke;
					// The whole DataRow is kept so that EditData can prefill the edit form and
					// DelData can read zyfp_no without another query.
					li.Tag = dr;

					listView1.Items.Add(li);
				}
				this.listView1.EndUpdate();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 添加数据
		/// </summary>
		private void AddData()
		{
			try
			{
			
				ZyfpEditForm frm=new ZyfpEditForm(cpcode);	
				frm.Text = "添加专用发票信息";
				// The list reloads only when the edit form returns OK, so a cancelled dialog
				// leaves the list as it was.
				if ( frm.ShowDialog(this) == DialogResult.OK )
				{
					MessageBox.Show(this,"专用发票信息添加成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);

					ShowData();
				}
	
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 修改数据
		/// </summary>
		private void EditData()
		{
			try
			{
				// With MultiSelect off, at most one item can be selected; with none selected the
				// method does nothing.
				if ( listView1.SelectedItems.Count > 0 ) 
				{
					ZyfpEditForm frm=new ZyfpEditForm(cpcode);	

					// The edit form is filled from the stored row before it is shown, so the user
					// sees the current values.
					frm.ShowData((DataRow)listView1.SelectedItems[0].Tag);

					frm.Text = "修改专用发票信息";
					if ( frm.ShowDialog(this) == DialogResult.OK )
					{
						MessageBox.Show(this,"专用发票信息修改成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);

						ShowData();
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		private void DelData()
		{
			try
			{
				// The delete runs only when a row is selected and the user answers Yes; No leaves
				// data and list unchanged.
				if ( listView1.SelectedItems.Count > 0 )
					if ( MessageBox.Show(this,"确定要删除？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes) 
					{
						// The key comes from the row cached in Tag when the list was last loaded,
						// not from a fresh query.
						serverobj.DelZyfp((string)(listView1.SelectedItems[0].Tag as DataRow)["zyfp_no"]);

						MessageBox.Show(this,"专用发票信息删除成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);

						ShowData();
					}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 批量删除专用发票
		/// </summary>
		private void DelAllData()
		{
			// The batch form receives the list view itself, not a copy of its data.
			ZyfpBatchProcessForm frm=new ZyfpBatchProcessForm(cpcode,listView1);
			frm.ShowDialog(this);
		}

		/// <summary>
		/// 下载专用发票
		/// </summary>
		private void Download()
		{
			Belsadex.Business.ZzsfpDownloadForm frm=null;
			// The download form signs in with the tax bureau user name and password of the configuration.
			frm=new Belsadex.Business.ZzsfpDownloadForm(cpcode,serverobj.GetBsyUserName(),serverobj.GetBsyPassword());
			
			// Only an OK result from the download form reloads the list.
			if ( frm.ShowDialog(this) == DialogResult.OK ) ShowData();
		}

		/// <summary>
		/// 下载专用发票数据
		/// </summary>
		/// <param name="dt"></param>
		private void DownloadZyfpData(DataTable dt)
		{
			// The configuration row supplies the web page address, under the ZyfpWebPage column,
			// that the authentication object logs in to.
			DataRow dr = Server.GetConfiguration();
			Server dbobj = new Server(cpcode);

			WebAuthentication wdobj = null;
			string passwd = "";

			// Agent and End versions read the CA password for the agent's company through
			// Server.AgentQyxx; other versions read the default one. An empty result stops the run
			// before any login.
			if (this.VersionType == VersionType.Agent || this.VersionType == VersionType.End) passwd = dbobj.GetCAPassword(Server.AgentQyxx);
			else passwd = dbobj.GetCAPassword();
			if (passwd == "") throw new Exception("请设置签名设备密码！");
			wdobj = new WebAuthentication((string)dr["ZyfpWebPage"], passwd);
			// One login serves every row below; a failure here throws out of DoWork and reaches
			// RunWorkerCompleted as e.Error.
			wdobj.Login();

			foreach (DataRow row in dt.Rows) 
			{
				// Each request waits one second first, so a table of 30 invoices takes at least 30
				// seconds.
				System.Threading.Thread.Sleep(1000);

				// The invoice is looked up by its number and issue date, and each result is saved
				// before the next row is fetched, so rows handled before a failure stay saved.
				DataSet ds_zyfp = wdobj.GetZyfpData((string)row["zyfp_no"], Convert.ToDateTime(row["kprq"]));
				dbobj.SaveZyfpData(ds_zyfp);
			}
		}

		/// <summary>
		/// 导入XML数据
		/// </summary>
		private void Import()
		{
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				string file_name = openFileDialog1.FileName;
				xmlDoc.Load(file_name);

				// 取根节点
				XmlNode root = xmlDoc.SelectSingleNode("//data");

				// 创建数据库表结构
				DataTable newtable = serverobj.CreateZyfpTable();

				// 遍历根节点下的所有子节点（第2级）
				foreach( XmlNode node2 in root.ChildNodes)
				{
					string dm = "", hm = "", xfsbh = "", kprq = "", je = "", se = "";

					foreach(XmlNode node3 in node2.ChildNodes)
					{
						// Child names are compared in lower case, so "DM" and "dm" are both read
						// as the invoice code.
						switch (node3.Name.ToLower())
						{
							case "dm":
								dm = node3.InnerText;
								break;
							case "hm":
								hm = node3.InnerText;
								break;
							case "xf":
								xfsbh = node3.InnerText;
								break;
							case "kr":
								kprq = node3.InnerText;
								break;
							case "je":
								je = node3.InnerText;
								break;
							case "se":
								se = node3.InnerText;
								break;
						}
					}

					DataRow dr = newtable.NewRow();
					// The stored invoice number is the code followed by the number, so code "1100"
					// and number "0001" give "11000001".
					dr["zyfp_no"] = dm + hm;
					dr["xfswsbh"] = xfsbh;
					// The date must be exactly eight digits in year, month, day order; any other
					// form throws.
					dr["kprq"] = DateTime.ParseExact(kprq,"yyyyMMdd",null);
					dr["je"] = Convert.ToDouble(je);
					dr["se"] = Convert.ToDouble(se);
					newtable.Rows.Add(dr);
				}
				
				// Nothing is saved until every element has parsed, so one bad element aborts the
				// whole file and stores none of it.
				serverobj.SaveZyfp(newtable);

				MessageBox.Show(this,"专用发票信息导入成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
	
				ShowData();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 导入EXCEL数据
		/// </summary>
		private void Import_Excel()
		{
			try
			{
				// HDR=Yes turns the first sheet row into column names, and IMEX=1 reads mixed-type
				// columns as text.
				string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + this.openFileDialog1.FileName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";   
				OleDbConnection objOleDbConnection = new OleDbConnection(sConnectionString);   
				try
				{
					objOleDbConnection.Open();
				}
				catch
				{
					// If the Jet provider cannot open the file, the ACE provider is tried; a
					// second failure reaches the outer catch.
					sConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + this.openFileDialog1.FileName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";   
					objOleDbConnection = new OleDbConnection(sConnectionString); 
					objOleDbConnection.Open();   
				}


				string SqlStr = "" ;   
				OleDbDataAdapter objOleDbDataAdapter = null;

				DataTable dtSchema = null; 
				//打开表   
				dtSchema = objOleDbConnection.GetSchema("Tables"); 

				// The two-sheet layout is chosen only when the workbook has exactly these two
				// sheets, with the invoice sheet listed first; any other workbook falls to the
				// Sheet1$ path below.
				if ( dtSchema.Rows.Count == 2 && Convert.ToString(dtSchema.Rows[0]["TABLE_NAME"]) == "发票信息$" && Convert.ToString(dtSchema.Rows[1]["TABLE_NAME"]) == "货物信息$" )
				{
					// The invoice header table is named hz and the goods line table mx, inside a
					// data set named ZyfpData, which SaveZyfpData receives.
					DataSet newds = new DataSet("ZyfpData");

					DataTable table1 = new DataTable();
					table1.Columns.Add("fpdm", typeof(string));
					table1.Columns.Add("fphm", typeof(string));
					table1.Columns.Add("kprq", typeof(DateTime));

					table1.Columns.Add("gfmc", typeof(string));
					table1.Columns.Add("gfsbh", typeof(string));
					table1.Columns.Add("gfdzdh", typeof(string));
					table1.Columns.Add("gfyhzh", typeof(string));

					table1.Columns.Add("xfmc", typeof(string));
					table1.Columns.Add("xfsbh", typeof(string));
					table1.Columns.Add("xfdzdh", typeof(string));
					table1.Columns.Add("xfyhzh", typeof(string));

					table1.Columns.Add("je", typeof(decimal));
					table1.Columns.Add("se", typeof(decimal));
					table1.Columns.Add("jshj", typeof(decimal));
					table1.Columns.Add("bz", typeof(string));
					table1.Columns.Add("kpr", typeof(string));

					table1.TableName = "hz";				
					table1.AcceptChanges();


					DataTable table2 = new DataTable();
					table2.Columns.Add("fpdm", typeof(string));
					table2.Columns.Add("fphm", typeof(string));
					table2.Columns.Add("id", typeof(decimal));
					table2.Columns.Add("hwmc", typeof(string));
					table2.Columns.Add("ggxh", typeof(string));
					table2.Columns.Add("dw", typeof(string));
					table2.Columns.Add("sl", typeof(decimal));
					table2.Columns.Add("dj", typeof(decimal));
					table2.Columns.Add("je", typeof(decimal));
					table2.Columns.Add("slv", typeof(decimal));
					table2.Columns.Add("se", typeof(decimal));
					table2.Columns.Add("spbm", typeof(string));
					table2.Columns.Add("qyspbm", typeof(string));

					table2.TableName = "mx";
					table2.AcceptChanges();

					newds.Tables.Add(table1);
					newds.Tables.Add(table2);
					newds.AcceptChanges();

					//打开表
					SqlStr = "select * from [发票信息$]"; 
					objOleDbDataAdapter = new OleDbDataAdapter(SqlStr,sConnectionString);

					DataTable dt1 = new DataTable();
					objOleDbDataAdapter.Fill(dt1);
					// Columns 1 and 2 of both sheets are renamed so that the dt2.Select filter
					// below can match detail lines to an invoice by code and number.
					dt1.Columns[1].ColumnName = "fpdm";
					dt1.Columns[2].ColumnName = "fphm";

					//打开表
					SqlStr = "select * from [货物信息$]";
					objOleDbDataAdapter = new OleDbDataAdapter(SqlStr,sConnectionString);

					DataTable dt2 = new DataTable();
					objOleDbDataAdapter.Fill(dt2);
					dt2.Columns[1].ColumnName = "fpdm";
					dt2.Columns[2].ColumnName = "fphm";

					//关闭连接   
					objOleDbConnection.Close();

					// Both sheets need at least two rows, because reading starts at row 1; with
					// fewer rows nothing is saved and no message appears.
					if (dt1.Rows.Count >= 2 && dt2.Rows.Count >= 2)
					{
						for (int i1 = 1; i1 < dt1.Rows.Count; ++i1)
						{
							DataRow dr = table1.NewRow();

							dr["fpdm"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][1],""));
							dr["fphm"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][2],""));
							// Blank cells become empty strings, zeros or a 1900-01-01 date through
							// Server.IsNull before conversion.
							dr["kprq"] = Convert.ToDateTime(Server.IsNull(dt1.Rows[i1][3],"1900-01-01"));

							dr["xfsbh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][5],""));
							dr["xfmc"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][6],""));

							dr["gfsbh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][7],""));
							dr["gfmc"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][8],""));

							dr["je"] = Convert.ToDecimal(Server.IsNull(dt1.Rows[i1][9],"0"));
							dr["se"] = Convert.ToDecimal(Server.IsNull(dt1.Rows[i1][10],"0"));
							dr["jshj"] = Convert.ToDecimal(Server.IsNull(dt1.Rows[i1][11],"0"));


							dr["xfdzdh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][13],""));
							dr["xfyhzh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][14],""));
							dr["gfdzdh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][15],""));
							dr["gfyhzh"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][16],""));

							dr["bz"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][18],""));
							dr["kpr"] = Convert.ToString(Server.IsNull(dt1.Rows[i1][19],""));

							// Single quotes are doubled for the filter expression, so a code O'1
							// is searched as 'O''1'.
							DataRow[] drs = dt2.Select(string.Format("fpdm='{0}' and fphm='{1}'", ((string)dr["fpdm"]).Replace("'", "''"), ((string)dr["fphm"]).Replace("'", "''")));

							// An invoice with no matching detail lines is left out entirely.
							if (drs.Length > 0)
							{
								table1.Rows.Add(dr);
								for (int i2 = 0; i2 < drs.Length; ++i2)
								{
									DataRow mx = table2.NewRow();
									// The line id counts every matching detail row, including ones
									// skipped below, so if the second of three lines has an empty
									// spbm the saved ids are 1 and 3.
									mx["id"] = i2 + 1;
									mx["fpdm"] = Convert.ToString(Server.IsNull(drs[i2][1],""));
									mx["fphm"] = Convert.ToString(Server.IsNull(drs[i2][2],""));
									mx["spbm"] = Convert.ToString(Server.IsNull(drs[i2][3],""));

									// Detail rows without a commodity code are skipped.
									if ((string)mx["spbm"] == "")
									{
										continue;
									}
									mx["qyspbm"] = "";
									mx["hwmc"] = Convert.ToString(Server.IsNull(drs[i2][4],""));
									mx["ggxh"] = Convert.ToString(Server.IsNull(drs[i2][5],""));
									mx["dw"] = Convert.ToString(Server.IsNull(drs[i2][6],""));
									mx["sl"] = Convert.ToDecimal(Server.IsNull(drs[i2][7],"0"));
									mx["dj"] = Convert.ToDecimal(Server.IsNull(drs[i2][8],"0"));
									mx["je"] = Convert.ToDecimal(Server.IsNull(drs[i2][9],"0"));
									mx["slv"] = Convert.ToDecimal(Server.IsNull(drs[i2][10],"0"));
									mx["se"] = Convert.ToDecimal(Server.IsNull(drs[i2][11],"0"));
									table2.Rows.Add(mx);
								}
							}
						}

						serverobj.SaveZyfpData(newds);

						MessageBox.Show(this,"专用发票信息导入成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
				}
				else
				{
					//打开表
					SqlStr = "select * from [Sheet1$]"; 
					objOleDbDataAdapter = new OleDbDataAdapter(SqlStr,sConnectionString);

					DataTable dt = new DataTable();
					objOleDbDataAdapter.Fill(dt);
				
					//关闭连接   
					objOleDbConnection.Close();   

					DataTable newtable = serverobj.CreateZyfpTable();

					for (int i = 0; i < dt.Rows.Count; ++i) 
					{
						// Rows with an empty first cell are skipped; every other row must have
						// text in columns 2, 3 and 8 or the string cast throws.
						if (dt.Rows[i][0] == System.DBNull.Value) continue;

						DataRow dr = newtable.NewRow();
						// The invoice number is the code in column 2 followed by the number in
						// column 3.
						dr["zyfp_no"] = (string)dt.Rows[i][2] + (string)dt.Rows[i][3];
						dr["xfswsbh"] = (string)dt.Rows[i][8];
						dr["kprq"] = Convert.ToDateTime(dt.Rows[i][4]);
						dr["je"] = Convert.ToDouble(dt.Rows[i][9]);
						dr["se"] = Convert.ToDouble(dt.Rows[i][10]);
						newtable.Rows.Add(dr);
					}
		
					// The table is saved before the download starts, so these invoices stay stored
					// even if the download fails.
					serverobj.SaveZyfp(newtable);

					// The worker starts before the modal wait form opens; its completed handler
					// disposes waitobj, which closes the dialog.
					backgroundWorker1.RunWorkerAsync(newtable);
					waitobj = new WaitForm("正在下载专用发票票面信息，请稍候……");
					waitobj.ShowDialog(this);
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 导入ZIP数据
		/// </summary>
		private void Import_ZIP()
		{
			try
			{
				string file_name = openFileDialog1.FileName;

				Zip zipobj = new Zip();
	
				string app_path = Application.StartupPath;
				// A trailing backslash is ensured so the folder name can be joined by plain
				// concatenation.
				if (!app_path.EndsWith("\\")) app_path = app_path + "\\";

				// The temp folder is emptied by deleting and recreating it, so files from an
				// earlier import are not read again.
				if (Directory.Exists(app_path + "temp")) Directory.Delete(app_path + "temp",true);
				if (!Directory.Exists(app_path + "temp")) Directory.CreateDirectory(app_path + "temp");

				zipobj.UnZipFile(file_name,app_path + "temp");

				// Only .xls files directly in the temp folder are read; other extracted files are
				// ignored.
				if (Directory.GetFiles(app_path + "temp","*.xls").Length == 0)
				{
					throw new Exception("压缩包未包含任何文件！");
				}
				else
				{
					foreach (string f in Directory.GetFiles(app_path + "temp","*.xls"))
					{
						FileInfo finfo = new FileInfo(f);

						string sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + finfo.FullName + ";Extended Properties='Excel 8.0;HDR=Yes;IMEX=1'";
						OleDbConnection objOleDbConnection = new OleDbConnection(sConnectionString);   
						try
						{
							objOleDbConnection.Open();
						}
						catch
						{
							sConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + finfo.FullName + ";Extended Properties='Excel 12.0;HDR=Yes;IMEX=1'";
							objOleDbConnection = new OleDbConnection(sConnectionString);   
							objOleDbConnection.Open();   
						}

						string SqlStr = "" ;   
						OleDbDataAdapter objOleDbDataAdapter = null;

						//打开表   
						SqlStr = "select * from [1$]"; 
						objOleDbDataAdapter = new OleDbDataAdapter(SqlStr,sConnectionString);
	
						DataTable dt = new DataTable();
						objOleDbDataAdapter.Fill(dt);
				
						//关闭连接   
						objOleDbConnection.Close();   

						DataTable newdt = serverobj.CreateZyfpTable();
						// Amount and tax default to columns 5 and 6 and are moved when row 1 holds
						// the headers 金额 or 税额.
						int je, se;//金额、税额列
						je = 5;
						se = 6;

						if (dt.Rows.Count > 0)
						{
							for (int c=0; c< dt.Columns.Count; ++c)
							{
								if (Convert.ToString(dt.Rows[1][c]) == "金额") je = c;
								if (Convert.ToString(dt.Rows[1][c]) == "税额") se = c;
							}
						}

						// Data starts at row index 2, after the rows used for headers.
						for (int i = 2; i < dt.Rows.Count; ++i)
						{
							DataRow dr = newdt.NewRow();
							// As in the other imports, the invoice number is code plus number,
							// here from columns 1 and 2.
							dr["zyfp_no"] = (string)dt.Rows[i][1] + (string)dt.Rows[i][2];
							dr["xfswsbh"] = (string)dt.Rows[i][4];
							dr["kprq"] = Convert.ToDateTime(dt.Rows[i][3]);
							dr["je"] = Convert.ToDouble(dt.Rows[i][je]);
							dr["se"] = Convert.ToDouble(dt.Rows[i][se]);
							newdt.Rows.Add(dr);
						}

						serverobj.SaveZyfp(newdt);

						// ShowDialog blocks the loop until the completed handler disposes the wait
						// form, so each file's download ends before the next file is read and the
						// worker is not started while busy.
						backgroundWorker1.RunWorkerAsync(newdt);
						waitobj = new WaitForm("正在下载专用发票票面信息，请稍候……");
						waitobj.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// 导出数据
		/// </summary>
		private void Export()
		{
			try
			{
				// The export takes the list view as shown, with its current filter and sort order.
				Server.TableToExcel(this.listView1);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		#region 按钮事件
		/// <summary>
		/// 按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripButton_Click(object sender, System.EventArgs e)
		{
			// Buttons are told apart by their text, so changing a button's Text in the designer
			// breaks its case below.
			string text = (sender as ToolStripButton).Text;

			switch (text)
			{
				case "筛选":							//筛选数据

					if ( filterObj.ShowDialog(this) == DialogResult.OK ) ShowData();

					break;
				case "刷新":							//刷新数据

					ShowData();

					break;
				case "添加":							//添加数据

					AddData();

					break;
				case "修改":							//修改数据

					EditData();
					
					break;
				case "删除":							//删除数据

					DelData();
					
					break;
				case "批量删除":							//删除数据

					DelAllData();
					
					break;
				case "下载":							//下载数据

					Download();
					
					break;
				case "导入":							//导入数据

					if ( this.openFileDialog1.ShowDialog(this) == DialogResult.OK ) 
					{
						// The extension is compared in upper case, so .xml, .Xls and .ZIP all
						// match; any other extension, such as .xlsx, does nothing.
						switch (Path.GetExtension(openFileDialog1.FileName).ToUpper())
						{
							case ".XML":
								Import();
								break;
							case ".XLS":
								Import_Excel();
								break;
							case ".ZIP":
								Import_ZIP();
								break;
						}
					}
					
					break;
				case "导出":							//导出数据

					Export();
					
					break;
			}
		}
		#endregion

		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The sorter is attached only for this sort and removed at the end, so later Items.Add
			// calls in ShowData do not sort each time.
			listView1.ListViewItemSorter = sortobj;
			sortobj.ColumnIndex = e.Column;

			// The compare type follows the column layout set in ShowData: text for number and tax
			// ID, date for column 2, decimal for amount and tax.
			switch (e.Column)
			{
				case 0:
				case 1:
					sortobj.CompareType = ListViewItemCompareType.Character;
					break;
				case 2:
					sortobj.CompareType = ListViewItemCompareType.DateTime;
					break;
				case 3:
				case 4:
					sortobj.CompareType = ListViewItemCompareType.Decimal;
					break;
			}
			
			sortobj.ConvertSortType();
			listView1.Sort();

			// Sorting moves rows, so the stripes are repainted from the new order and old colors
			// are overwritten on both parities.
			for (int i=0;i<listView1.Items.Count;++i) 
			{
				if (i % 2 == 0) listView1.Items[i].BackColor = Color.WhiteSmoke;
				else listView1.Items[i].BackColor = Color.White;
			}
			listView1.ListViewItemSorter = null;
		}

		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Runs on a worker thread; any exception becomes e.Error in the completed handler
			// instead of reaching the import's catch block.
			DownloadZyfpData((DataTable)e.Argument);
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Disposing the wait form ends its modal loop, which lets the import method that
			// showed it continue.
			waitobj.Dispose();
			if (e.Error == null)
			{
				MessageBox.Show(this,"专用发票信息下载成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				// The form's result is set to OK only when every invoice has downloaded without
				// error.
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(this,e.Error.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		#region Dispose
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZyfpBrowseForm));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.FilterButton = new System.Windows.Forms.ToolStripButton();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.AddButton = new System.Windows.Forms.ToolStripButton();
			this.EditButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.DelAllButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.DownloadButton = new System.Windows.Forms.ToolStripButton();
			this.ImportButton = new System.Windows.Forms.ToolStripButton();
			this.ExportButton = new System.Windows.Forms.ToolStripButton();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 25);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(728, 398);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "专用发票号码";
			this.columnHeader1.Width = 120;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "供货方纳税人识别号";
			this.columnHeader2.Width = 150;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "开票日期";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "金额";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader5.Width = 100;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "税额";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.columnHeader6.Width = 100;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FilterButton,
            this.RefreshButton,
            this.toolStripSeparator1,
            this.AddButton,
            this.EditButton,
            this.toolStripButton1,
            this.DelAllButton,
            this.toolStripSeparator2,
            this.DownloadButton,
            this.ImportButton,
            this.ExportButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(728, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// FilterButton
			// 
			this.FilterButton.Image = ((System.Drawing.Image)(resources.GetObject("FilterButton.Image")));
			this.FilterButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.FilterButton.Name = "FilterButton";
			this.FilterButton.Size = new System.Drawing.Size(52, 22);
			this.FilterButton.Text = "筛选";
			this.FilterButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// RefreshButton
			// 
			this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
			this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(52, 22);
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// AddButton
			// 
			this.AddButton.Image = ((System.Drawing.Image)(resources.GetObject("AddButton.Image")));
			this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(52, 22);
			this.AddButton.Text = "添加";
			this.AddButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// EditButton
			// 
			this.EditButton.Image = ((System.Drawing.Image)(resources.GetObject("EditButton.Image")));
			this.EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.EditButton.Name = "EditButton";
			this.EditButton.Size = new System.Drawing.Size(52, 22);
			this.EditButton.Text = "修改";
			this.EditButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(52, 22);
			this.toolStripButton1.Text = "删除";
			this.toolStripButton1.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// DelAllButton
			// 
			this.DelAllButton.Image = ((System.Drawing.Image)(resources.GetObject("DelAllButton.Image")));
			this.DelAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelAllButton.Name = "DelAllButton";
			this.DelAllButton.Size = new System.Drawing.Size(76, 22);
			this.DelAllButton.Text = "批量删除";
			this.DelAllButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// DownloadButton
			// 
			this.DownloadButton.Image = ((System.Drawing.Image)(resources.GetObject("DownloadButton.Image")));
			this.DownloadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DownloadButton.Name = "DownloadButton";
			this.DownloadButton.Size = new System.Drawing.Size(52, 22);
			this.DownloadButton.Text = "下载";
			this.DownloadButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// ImportButton
			// 
			this.ImportButton.Image = ((System.Drawing.Image)(resources.GetObject("ImportButton.Image")));
			this.ImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(52, 22);
			this.ImportButton.Text = "导入";
			this.ImportButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// ExportButton
			// 
			this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
			this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(52, 22);
			this.ExportButton.Text = "导出";
			this.ExportButton.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 423);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(728, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(75, 17);
			this.toolStripStatusLabel1.Text = "总共0条记录";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "XML文件|*.XML|EXCEL文件|*.XLS|ZIP文件|*.ZIP";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// ZyfpBrowseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(728, 445);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ZyfpBrowseForm";
			this.Text = "专用发票管理";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
