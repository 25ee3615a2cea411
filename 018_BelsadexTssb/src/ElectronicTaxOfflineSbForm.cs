/*
 * Manages offline tax-refund declaration files on an electronic tax service. It loads business
 * types into a combo, uploads a chosen XML file under the selected type, lists uploaded files with
 * their self-check status, and submits self-check, formal declaration or voiding for the selected
 * file. Each server action first calls LoginElectronicTaxTssb, which reuses a stored cookie or
 * logs in afresh, and replaces tssbObj when the logged-in company code differs from cpcode.
 * Selecting a successfully checked file loads its findings into WmYdView; the findings feed the
 * resend dialog and the Excel report. Toolbar buttons reach their actions through RunFunction by
 * caption text, and handler errors are shown in message boxes.
 */
using System;
using Belsadex.Service;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalteRel;
using Belsadex.Common;
using ICSharpCode.SharpZipLib.Zip;

namespace Belsadex.Tssb
{
	public class ElectronicTaxOfflineSbForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Supplies the stored cookie header, portal credentials and company info for this company
		/// code; it is created once in the constructor.
		/// </summary>
		private Server serverobj=null;
		private Point MousePoint = new Point(0, 0);
		/// <summary>
		/// Column under the last mouse press in WmYdView, set by GetColumnIndex; ShowControl reads
		/// it to pick which subitem the overlay textbox shows.
		/// </summary>
		private int ColIndex = 0;
		private int RowIndex = 0;
		/// <summary>
		/// Company code that every logged-in session must match; LoginElectronicTaxTssb compares
		/// tssbObj.Cpcode against it.
		/// </summary>
		private string cpcode = "";
		private VersionType VersionType;
		private string Address = "";
		private string AgentUserName = "";
		private string Nsrsbh = "";
		private string BsyUserName = "";
		private string BsyPassword = "";
		/// <summary>
		/// Session client that LoginElectronicTaxTssb may replace with a new instance on a company
		/// mismatch, so hold no separate reference to it.
		/// </summary>
		private ElectronicTaxTssb tssbObj = null;
		/// <summary>
		/// One comparer shared by both list views, so its compare type and column carry over from
		/// one list's column click to the other's.
		/// </summary>
		private JalteRel.WinForm.ListViewItemCompare sortobj = new JalteRel.WinForm.ListViewItemCompare();

		private System.Windows.Forms.TabControl WmTab;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton RefreshButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton AddButton;
		private System.Windows.Forms.ToolStripButton DelButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton DataYsbButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.Label ympcLabel;
		private System.Windows.Forms.ToolStrip toolStrip2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStripButton toolStripButton4;
		private System.Windows.Forms.ToolStripButton ExportButton;
		private System.Windows.Forms.ToolStripButton toolStripButton5;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel3;
		private System.Windows.Forms.ToolStripComboBox DataTypeCombo;
		private System.Windows.Forms.ToolStripButton toolStripButton6;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ListView WmYdView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		/// <summary>
		/// Read-only textbox that ShowControl places over a cell of WmYdView.
		/// </summary>
		private JalteRel.WinForm.TextBox yd_content;
		private System.Windows.Forms.ToolStripButton ResendButton;
		private System.Windows.Forms.Splitter splitter2;
		private ElectronicTaxZssbControl electronicTaxZssbControl1;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first because InitSwsxInfo fills DataTypeCombo, and tssbObj
		/// and serverobj must exist before InitSwsxInfo logs in. A failed load only shows a
		/// message, so the form is still built and the child control still gets these settings.
		/// </summary>
		public ElectronicTaxOfflineSbForm(string cpcode,string address,string agentUserName,string nsrsbh,string bsyUserName,string bsyPassword,VersionType versionType)
		{
			InitializeComponent();			
			this.cpcode = cpcode;
			this.VersionType = versionType;
            Address = address;            
			AgentUserName = agentUserName;
			Nsrsbh = nsrsbh;
			BsyUserName = bsyUserName;
			BsyPassword = bsyPassword;		
            tssbObj = new ElectronicTaxTssb(address, agentUserName, nsrsbh, bsyUserName, bsyPassword); 
            serverobj = new Server(cpcode);
			InitSwsxInfo();
			electronicTaxZssbControl1.cpcode=cpcode;
			electronicTaxZssbControl1.VersionType=versionType;
			electronicTaxZssbControl1.Address=address;
			electronicTaxZssbControl1.AgentUserName=agentUserName;
			electronicTaxZssbControl1.Nsrsbh=nsrsbh;
			electronicTaxZssbControl1.BsyUserName=bsyUserName;
			electronicTaxZssbControl1.BsyPassword=bsyPassword;
		}
	
		#region 初始化业务类型
		/// <summary>
		/// Logs in and then adds each swsxMc value in row order, storing the whole table in the
		/// combo's Tag. Combo index i therefore matches table row i, and Add relies on that to find
		/// swsxDm. On failure the combo stays empty and an error box is shown.
		/// </summary>
		private void InitSwsxInfo()
		{
			try
			{				
				LoginElectronicTaxTssb();				
				DataTable dt = tssbObj.GetAllSwsxInfo();					
				foreach(DataRow row in dt.Rows)
				{					
					DataTypeCombo.Items.Add((string)row["swsxMc"]);
				}
				DataTypeCombo.Tag=dt;
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 选项
		/// <summary>
		/// Type 1 checks every finding, type 2 inverts each check and type 3 clears them all; any
		/// other value leaves the items unchanged.
		/// </summary>
		private void SelectItem(int type)
		{
			foreach(ListViewItem lv1 in WmYdView.Items)
			{
				switch(type)
				{
					case 1:
						lv1.Checked = true;
						break;
					case 2:
						lv1.Checked = !lv1.Checked;
						break;
					case 3:
						lv1.Checked = false;
						break;
				}
			}
		}
		#endregion

		#region 文件处理
		/// <summary>
		/// Requires a selected business type. Cancelling the file dialog does nothing; after a
		/// successful upload the file list is reloaded so the new file appears.
		/// </summary>
		private void Add()
		{
			try
			{
				if(DataTypeCombo.SelectedIndex==-1)
				{
					MessageBox.Show(this,"请选择业务类型！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					DataTypeCombo.Focus();
					return;
				}
				if(openFileDialog1.ShowDialog(this)==DialogResult.OK)
				{
					string filepath=openFileDialog1.FileName;
					LoginElectronicTaxTssb();
					// Because the combo items were added in table-row order, SelectedIndex can
					// index the Tag table directly.
					string swsxdm = (string)((DataTable)DataTypeCombo.Tag).Rows[DataTypeCombo.SelectedIndex]["swsxDm"];
					tssbObj.UploadOfflineTssb(swsxdm,filepath);
					MessageBox.Show(this,"退税申报文件上传成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					ShowSbList();
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 连接电子税务局投税公司
		/// <summary>
		/// Works in two stages. First, if not logged in, it fetches the stored OFFLINE_TSSB cookie,
		/// logs in with it when it is non-empty, and resets the client if the company differs; any
		/// exception here is swallowed so the second stage can try. Second, if still not logged in,
		/// it does a full credential login. It throws on a company mismatch, otherwise it saves the
		/// new cookie for later calls. Example: an empty stored cookie skips the cookie login, goes
		/// straight to the full login, and the result is saved.
		/// </summary>
		private void LoginElectronicTaxTssb()
		{
			string sCookie = "";
			try
			{
				if(!tssbObj.IsLogin)
				{
					sCookie = serverobj.GetTssbCookieHeader(TssbCookieType.OFFLINE_TSSB);
					if (sCookie != "")
                        tssbObj.Login(sCookie);
					// Replacing the client leaves IsLogin false, which makes the second stage do a
					// fresh credential login.
					if(tssbObj.Cpcode!=cpcode)
						tssbObj=new ElectronicTaxTssb(Address,AgentUserName,Nsrsbh,BsyUserName,BsyPassword);					
				}
			}
			catch{}
			if(!tssbObj.IsLogin)
			{
				tssbObj.Login();
				if(tssbObj.Cpcode!=cpcode)
				{
					// The client is reset before the throw, so the next call starts a clean login
					// instead of reusing the wrong company's session.
					string message="用户配置的登录信息与当前企业信息不符。登录企业信息为："+tssbObj.Cpname+"("+tssbObj.Cpcode+")";
					tssbObj=new ElectronicTaxTssb(Address,AgentUserName,Nsrsbh,BsyUserName,BsyPassword);
					throw new Exception(message);
				}
				// The cookie is saved only after a full login whose company matches cpcode.
				serverobj.SaveTssbCookieHeader(tssbObj.GetCookieHeader(),TssbCookieType.OFFLINE_TSSB);
			}
		}
		#endregion

		#region 装载申报列表
		/// <summary>
		/// Rebuilds listView1 from the server list. Each item's Tag holds its DataRow; DataYs,
		/// DataZssb, DeleteSb and ShowShyd read swsxDm, sbwjuuid, fkztDm, sb_ym and sb_pc from it.
		/// </summary>
		private void ShowSbList()
		{
			ListViewItem item;
			string[] strList;
			try
			{
				LoginElectronicTaxTssb();
				DataTable dt = tssbObj.GetOfflineTssbList();
				listView1.Items.Clear();
				listView1.BeginUpdate();
				foreach(DataRow row in dt.Rows)
				{
					// The array has one slot per column (seven), and indices 0 to 6 follow the
					// column order set in InitializeComponent.
					strList = new string[listView1.Columns.Count];
					strList[0] = (string)row["sb_ym"];
					strList[1] = (string)row["sb_pc"];
					strList[2] = (string)row["swsxmc"];
					strList[3] = (string)row["sbwjscsj"];
					// Status codes 0 to 3 map to display text, and any other code leaves slot 4
					// unset. ShowShyd compares this column against the success text, so the
					// strings must stay in step.
					switch((string)row["fkztDm"])
					{
						case "0":
							strList[4] = "未自检";
							break;
						case "1":
							strList[4] = "自检中";
							break;
						case "2":
							strList[4] = "自检失败";
							break;
						case "3":
							strList[4] = "自检成功";
							break;
					}
					strList[5] = (string)row["sjzjsj"];
					strList[6] = (string)row["fkxxms"];
					item = new ListViewItem(strList);
					// Count is taken before the add, so the first row (count 0) is shaded and rows
					// alternate from there.
					if(listView1.Items.Count % 2 == 0)
						item.BackColor = Color.WhiteSmoke;
					item.Tag = row;
					listView1.Items.Add(item);										
				}
				listView1.EndUpdate();
			}	
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 疑点处理
		/// <summary>
		/// Measures the point against the left edge of the first item's bounds. It returns true
		/// within 16 pixels of that edge and false when the list is empty.
		/// </summary>
		private bool IsImage(ListView lv, Point point)
		{
			if(lv.Items.Count==0)
				return false;
			Rectangle rect = WmYdView.GetItemRect(0, ItemBoundsPortion.Entire);
			point.X = point.X - rect.X;
			if(point.X <= 16)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Shifts X by the first item's left edge, which covers horizontal scrolling, then adds
		/// column widths until the sum passes X. Example with widths 195, 80, 50 and relative X
		/// 250: 195 is not past 250, but 275 is, so the result is 1. A point beyond all columns
		/// gives the last index, and an empty list gives 0.
		/// </summary>
		private int GetColumnIndex(ListView lv, Point point)
		{
			int Width=0;
			if(lv.Items.Count==0)
				return 0;
			Rectangle rect = lv.GetItemRect(0, ItemBoundsPortion.Entire);			
			point.X = point.X - rect.X;
			for(int i=0; i < lv.Columns.Count; i++)
			{
				Width = Width + lv.Columns[i].Width;
				if(point.X < Width) return i;
			}
			return lv.Columns.Count - 1;
		}

		/// <summary>
		/// The width is the chosen column's width plus X, and the height is the selected row's
		/// height plus Y. It needs a selected item.
		/// </summary>
		private Size GetControlSize(ListView lv, int index, int X, int Y)
		{
			int[] tt = new int[lv.Columns.Count] ;
			for (int i = 0; i < lv.Columns.Count; i++ )
				tt[i] = lv.Columns[i].Width ;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y = rect.Y - 2;
			return new Size(tt[index] + X, rect.Height + Y);
		}

		/// <summary>
		/// The left edge is the row's left plus the widths of all earlier columns plus X, and the
		/// top is the row top minus 2 plus Y. Example: index 2 with widths 195 and 80 gives
		/// rect.Left + 275 + X. With ShowControl's Y of 3, the top sits 1 pixel below the row top.
		/// </summary>
		private Point GetControlLocation(ListView lv, int index, int X, int Y)
		{
			int[] tt = new int[lv.Columns.Count] ;
			Point p = new Point(0,0);
			for (int i = 0; i < lv.Columns.Count; i++ )
				tt[i] = lv.Columns[i].Width ;
			Rectangle rect = lv.GetItemRect(lv.SelectedItems[0].Index, ItemBoundsPortion.Entire);
			rect.Y = rect.Y - 2;
			if ( index == 0 )
			{
				return new Point(rect.Left + X, rect.Y + Y);
			}
			else
			{
				for ( int i = 0; i < index; i++)
					p.X = p.X + tt[i] ;
				p.X = p.X + rect.Left + X ;
				p.Y = rect.Y + Y ;
				return p;
			}
		}
		#endregion

		#region 显示可编辑的列表对象
		/// <summary>
		/// Hides the overlay first so it disappears when nothing is selected. It then sizes and
		/// places the textbox over the cell at the selected row and ColIndex and adds it to
		/// WmYdView's controls, so its coordinates are relative to the list view.
		/// </summary>
		private void ShowControl()
		{
			this.yd_content.Visible = false;
			if (WmYdView.SelectedItems.Count > 0)
			{
				WmYdView.SelectedItems[0].EnsureVisible() ;
				RowIndex = WmYdView.SelectedItems[0].Index ;				
				this.yd_content.Location = GetControlLocation(WmYdView, ColIndex, 2, 3);
				this.yd_content.Size = GetControlSize(WmYdView, ColIndex, -3, 0);
				this.WmYdView.Controls.Add(this.yd_content);
				this.yd_content.Text = WmYdView.SelectedItems[0].SubItems[ColIndex].Text ;
				this.yd_content.Visible = true ;
				this.yd_content.Focus() ;
			}
		}
		#endregion

		#region 查询检验结果
		/// <summary>
		/// Acts only when the selected file's status column reads the success text; otherwise
		/// WmYdView is left as the caller left it. Storing the findings table in WmYdView.Tag is
		/// what ExportShydReport later reads.
		/// </summary>
		private void ShowShyd()
		{
			try
			{
				if(listView1.SelectedItems.Count>0&&listView1.SelectedItems[0].SubItems[4].Text=="自检成功")
				{
					DataRow row = (DataRow)listView1.SelectedItems[0].Tag;
					LoginElectronicTaxTssb();
					DataTable dt = tssbObj.GetOfflineTssbShyd((string)row["swsxDm"],(string)row["sbwjuuid"],(string)row["sb_ym"],(string)row["sb_pc"]);
					string[] strList;					
					WmYdView.Items.Clear();
					WmYdView.Tag = dt;	
					WmYdView.BeginUpdate();
					foreach(DataRow dr in dt.Rows)
					{					
						strList = new string[WmYdView.Columns.Count];						
						strList[0] = (string)dr["err_obj"];
						strList[1] = (string)dr["sb_ym"];
						strList[2] = (string)dr["sb_pc"];
						strList[3] = (string)dr["ldlp_no"];
						strList[4] = (string)dr["sb_no"];
						strList[5] = (string)dr["ydcode"];
						strList[6] = (string)dr["err_lev"];
						strList[7] = (string)dr["err_msg"];
						strList[8] = (string)dr["pass_flag"];
						ListViewItem item = new ListViewItem(strList);					
						if(WmYdView.Items.Count % 2 == 0)
							item.BackColor = Color.WhiteSmoke;
						item.Tag = dr;
						WmYdView.Items.Add(item);					
					}
					WmYdView.EndUpdate();
					// An empty result still clears the list and replaces Tag, then tells the user
					// there are no findings.
					if(dt.Rows.Count==0)							
						MessageBox.Show(this,"本次验证无疑点！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				}								
			}	
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 重新补发
		/// <summary>
		/// Credentials come from the agent profile for the RNY_BG and RNY_ALL versions and from the
		/// default profile otherwise. Every finding with code A0017 or B0018 is scanned, checked or
		/// not, and the dialog opens even when no number was found.
		/// </summary>
		private void ResendBgd()
		{
			try
			{
				string username="";
				string password="";
				string papassword="";
				if(this.VersionType==VersionType.RNY_BG||this.VersionType==VersionType.RNY_ALL)
				{
					username=serverobj.GetChinaPortUserName(Server.AgentQyxx);
					password=serverobj.GetChinaPortPassword(Server.AgentQyxx);
					papassword=serverobj.GetChinaPortCAPassword(Server.AgentQyxx);
				}
				else 
				{
					username=serverobj.GetChinaPortUserName();
					password=serverobj.GetChinaPortPassword();
					papassword=serverobj.GetChinaPortCAPassword();				
				}
				BgdResendForm resend = new BgdResendForm(cpcode, username, password, papassword);
				// Takes the first run of 18 consecutive digits; a 20-digit run yields its first
				// 18, and messages without such a run are skipped.
				Regex regex = new Regex("\\d{18}");
				foreach (ListViewItem item in WmYdView.Items)
				{
					if ((string)((DataRow)(item.Tag))["ydcode"] == "A0017" || (string)((DataRow)(item.Tag))["ydcode"] == "B0018")
					{
						Match m = regex.Match((string)((DataRow)(item.Tag))["err_msg"]);
						if (m.Success)
							resend.AddBgdItem(m.Value);
					}
				}
				resend.ShowDialog(this);
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 数据自检
		/// <summary>
		/// Submits only for status "0"; other statuses do nothing after the confirmation. On
		/// success the row is removed locally rather than reloaded, so a refresh shows its new
		/// status.
		/// </summary>
		private void DataYs()
		{
			try
			{
				if(listView1.SelectedItems.Count==0)
					return;
				if(MessageBox.Show(this,"确定要提交数据自检？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					LoginElectronicTaxTssb();
					DataRow row =(DataRow)listView1.SelectedItems[0].Tag;
					if((string)row["fkztDm"]=="0")
					{
						tssbObj.DataCheckOfflineTssb((string)row["swsxDm"],(string)row["sbwjuuid"]);
						listView1.SelectedItems[0].Remove();
						WmYdView.Items.Clear();								
						MessageBox.Show(this,"数据自检提交成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}	
				}								
			}	
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 正式申报
		/// <summary>
		/// Submits only for status "3"; other statuses are ignored silently after the confirmation.
		/// </summary>
		private void DataZssb()
		{
			try
			{
				if(listView1.SelectedItems.Count==0)
					return;
				if(MessageBox.Show(this,"确定要提交正式申报？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					DataRow row =(DataRow)listView1.SelectedItems[0].Tag;
					if((string)row["fkztDm"]=="3")
					{
						LoginElectronicTaxTssb();
						tssbObj.SubmitOfflineTssb((string)row["swsxDm"],(string)row["sbwjuuid"]);
						listView1.SelectedItems[0].Remove();
						WmYdView.Items.Clear();								
						MessageBox.Show(this,"正式申报提交成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}			
				}								
			}	
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 作废申报文件
		/// <summary>
		/// Voids a file in any status except "1", and removes the row and its findings locally on
		/// success.
		/// </summary>
		private void DeleteSb()
		{
			try
			{
				if(listView1.SelectedItems.Count==0)
					return;
				if(MessageBox.Show(this,"确定要作废？","询问",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
				{
					DataRow row =(DataRow)listView1.SelectedItems[0].Tag;
					if((string)row["fkztDm"]!="1")
					{
						LoginElectronicTaxTssb();
						tssbObj.DeleteOfflineTssb((string)row["sbwjuuid"]);
						listView1.SelectedItems[0].Remove();
						WmYdView.Items.Clear();
						MessageBox.Show(this,"离线版退税申报文件作废成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
					}			
				}								
			}	
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region 导出到Excel
		private void Export(ListView listview)
		{
			try
			{
				Server.TableToExcel(listview);
			}
			catch(Exception err)
			{
				MessageBox.Show(this,err.Message,"错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion	

		#region  导出审核疑点excel
		/// <summary>
		/// Needs loaded findings; a non-empty WmYdView means Tag holds the table ShowShyd stored.
		/// The company-info table's first row gets sb_ym and sb_pc from the first finding. An empty
		/// batch selects the scshyd template and any other batch selects wmshyd, both under Reports
		/// next to the executable.
		/// </summary>
		private void ExportShydReport()
		{
			try
			{					
				if(WmYdView.Items.Count>0)
				{					
					JalteRel.Excel2003.ExcelReport.Report report;
					string reportpath = Application.StartupPath;				
					// Guarantees a trailing separator so the relative template path joins
					// correctly.
					if (!reportpath.EndsWith("\\")) reportpath += "\\";
					DataSet ds= new DataSet();
					DataTable dtinfo = serverobj.GetTssbCpinfo(cpcode);
					dtinfo.Rows[0]["sb_ym"]=((DataTable)WmYdView.Tag).Rows[0]["sb_ym"];
					dtinfo.Rows[0]["sb_pc"]=((DataTable)WmYdView.Tag).Rows[0]["sb_pc"];
					// The copy keeps the Tag table out of this DataSet, since a DataTable can
					// belong to only one DataSet at a time.
					ds.Tables.Add(((DataTable)(WmYdView.Tag)).Copy());
					ds.Tables.Add(dtinfo);
					if((string)((DataTable)WmYdView.Tag).Rows[0]["sb_pc"]=="")
						reportpath += "Reports\\scshyd.XML";
					else
						reportpath +=  "Reports\\wmshyd.XML";
					report = new JalteRel.Excel2003.ExcelReport.Report(reportpath);					
					report.DataSource =ds;
                    JalteRel.Excel2003.ExcelReport.ReportFactory rf = new JalteRel.Excel2003.ExcelReport.ReportFactory(report);
					rf.Show();
				}
			}
			catch(Exception err)
			{
				MessageBox.Show(this, err.Message, "错误", MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		#endregion

		#region RunFunction
		/// <summary>
		/// Each case must equal a button's Text exactly; an unmatched caption does nothing.
		/// </summary>
		private void RunFunction(string functionName)
		{
			switch(functionName)
			{				
				case "刷新":
					ShowSbList();
					break;				
				case "添加":
					Add();	
					break;
				case "作废":
					DeleteSb();
					break;
				case "数据自检":
					DataYs();
					break;
				case "正式申报":
					DataZssb();
					break;
				case "查询":
					ShowShyd();
					break;										
				case "选择所有":
					SelectItem(1);
					break;
				case "选择反选":
					SelectItem(2);
					break;
				case "清除选择":
					SelectItem(3);
					break;		
				case "信息补发" :
					ResendBgd();
					break;
				case "导出疑点":
					ExportShydReport();
					break;
				case "导出":					
					Export(listView1);
					break;
				}
		}
		/// <summary>
		/// The sender must be a ToolStripButton for the cast to succeed.
		/// </summary>
		private void ToolBarButton_Click(object sender, System.EventArgs e)
		{
			RunFunction(((ToolStripButton)sender).Text);
		}
		#endregion

		#region 切换显示明细信息
		/// <summary>
		/// Also wired to the list's Click event. The findings and header label are cleared first,
		/// so choosing a file that is not successfully checked leaves them empty.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string ym="";			
			string pc="";			
			WmYdView.Items.Clear();					
			ympcLabel.Text="";
			if(listView1.SelectedItems.Count>0)
			{
				DataRow row = (DataRow)listView1.SelectedItems[0].Tag;	
				ym=listView1.SelectedItems[0].SubItems[0].Text;
				pc=listView1.SelectedItems[0].SubItems[1].Text;
				ympcLabel.Text="申报年月："+ym+"　批次："+pc;
				ShowShyd();												
			}
		}
		#endregion		

		#region 点击列排序
		/// <summary>
		/// Column 2 is compared as numbers and all others as text. After sorting, the stripes are
		/// repainted by new position, and the sorter is cleared so that later item adds keep
		/// insertion order.
		/// </summary>
		private void listView1_ColumnClick( object sender, System.Windows.Forms.ColumnClickEventArgs e )
		{
			listView1.ListViewItemSorter = sortobj ;
			switch ( e.Column )
			{		
			case 2:					
				sortobj.CompareType = JalteRel.WinForm.ListViewItemCompareType.Double;
				break;
			default:		
				sortobj.CompareType = JalteRel.WinForm.ListViewItemCompareType.String ;
				break;
			}
			
			sortobj.ConvertSortType();
			sortobj.ColumnIndex = e.Column;

			// 进行排序 
			listView1.Sort();
			for(int i=0;i < listView1.Items.Count; i++) 
			{ 
				if(i % 2 == 0)
					listView1.Items[i].BackColor = Color.WhiteSmoke;
				else
					listView1.Items[i].BackColor = Color.White;
			}
			listView1.ListViewItemSorter = null;            
		}

		/// <summary>
		/// Every column is compared as text. As above, the stripes are redone and the sorter is
		/// removed after the sort.
		/// </summary>
		private void WmYdView_ColumnClick( object sender, System.Windows.Forms.ColumnClickEventArgs e )
		{
			// 设置对其排序的属性 
			WmYdView.ListViewItemSorter = sortobj ;
			
			//设置排序的类型(文本，数字)
			sortobj.CompareType = JalteRel.WinForm.ListViewItemCompareType.String ;			

			sortobj.ConvertSortType();
			//给ListViewItemCompare类传递一个参数，使其知道是哪一列被点击 
			sortobj.ColumnIndex = e.Column;

			// 进行排序 
			WmYdView.Sort();
			for(int i=0;i < WmYdView.Items.Count; i++) 
			{ 
				if(i % 2 == 0)
					WmYdView.Items[i].BackColor = Color.WhiteSmoke;
				else
					WmYdView.Items[i].BackColor = Color.White;
			}   
			WmYdView.ListViewItemSorter = null ;
		}	
				
		#endregion
		private void WmYdView_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowControl();
		}

		/// <summary>
		/// Records the press position and the column under it for ShowControl.
		/// </summary>
		private void WmYdView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			MousePoint.X = e.X ;
			MousePoint.Y = e.Y ;
			ColIndex = GetColumnIndex(WmYdView, MousePoint) ;
		}

		private void WmYdView_Click(object sender, EventArgs e)
		{
			ShowControl();
		}

		#region Dispose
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
		#endregion

		#region 初始化控件
		/// <summary>
		/// The column order set here fixes the array indices used by ShowSbList and ShowShyd. The
		/// button captions set here are the keys that RunFunction matches.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectronicTaxOfflineSbForm));
			this.WmTab = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.yd_content = new JalteRel.WinForm.TextBox();
			this.WmYdView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip2 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ExportButton = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.DataTypeCombo = new System.Windows.Forms.ToolStripComboBox();
			this.AddButton = new System.Windows.Forms.ToolStripButton();
			this.DelButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.DataYsbButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.ympcLabel = new System.Windows.Forms.Label();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.electronicTaxZssbControl1 = new Belsadex.Tssb.ElectronicTaxZssbControl();
			this.ResendButton = new System.Windows.Forms.ToolStripButton();
			this.WmTab.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// WmTab
			// 
			this.WmTab.Controls.Add(this.tabPage3);
			this.WmTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WmTab.Location = new System.Drawing.Point(507, 25);
			this.WmTab.Name = "WmTab";
			this.WmTab.SelectedIndex = 0;
			this.WmTab.Size = new System.Drawing.Size(309, 212);
			this.WmTab.TabIndex = 9;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.yd_content);
			this.tabPage3.Controls.Add(this.WmYdView);
			this.tabPage3.Controls.Add(this.toolStrip2);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage3.Size = new System.Drawing.Size(301, 186);
			this.tabPage3.TabIndex = 0;
			this.tabPage3.Text = "疑点列表";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// yd_content
			// 
			this.yd_content.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.yd_content.FormatString = "";
			this.yd_content.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.yd_content.Location = new System.Drawing.Point(136, 40);
			this.yd_content.MaxLength = 10;
			this.yd_content.Name = "yd_content";
			this.yd_content.ReadOnly = true;
			this.yd_content.Size = new System.Drawing.Size(88, 14);
			this.yd_content.TabIndex = 34;
			this.yd_content.TextType = JalteRel.WinForm.TextType.General;
			this.yd_content.Visible = false;
			// 
			// WmYdView
			// 
			this.WmYdView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader16});
			this.WmYdView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WmYdView.FullRowSelect = true;
			this.WmYdView.GridLines = true;
			this.WmYdView.HideSelection = false;
			this.WmYdView.Location = new System.Drawing.Point(3, 28);
			this.WmYdView.MultiSelect = false;
			this.WmYdView.Name = "WmYdView";
			this.WmYdView.Size = new System.Drawing.Size(295, 155);
			this.WmYdView.SmallImageList = this.imageList1;
			this.WmYdView.TabIndex = 31;
			this.WmYdView.UseCompatibleStateImageBehavior = false;
			this.WmYdView.View = System.Windows.Forms.View.Details;
			this.WmYdView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.WmYdView_ColumnClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "疑点对象";
			this.columnHeader1.Width = 195;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "申报年月";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "批次";
			this.columnHeader4.Width = 50;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "关联号";
			this.columnHeader2.Width = 120;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "序号";
			this.columnHeader5.Width = 80;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "疑点代码";
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "错误级别";
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "疑点信息";
			this.columnHeader8.Width = 400;
			// 
			// columnHeader16
			// 
			this.columnHeader16.Text = "是否可挑过";
			this.columnHeader16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader16.Width = 80;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton4,
            this.toolStripSeparator4,
            this.ResendButton,
            this.ExportButton});
			this.toolStrip2.Location = new System.Drawing.Point(3, 3);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(295, 25);
			this.toolStrip2.TabIndex = 30;
			this.toolStrip2.Text = "toolStrip2";
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(52, 22);
			this.toolStripButton4.Text = "查询";
			this.toolStripButton4.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// ExportButton
			// 
			this.ExportButton.Image = ((System.Drawing.Image)(resources.GetObject("ExportButton.Image")));
			this.ExportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ExportButton.Name = "ExportButton";
			this.ExportButton.Size = new System.Drawing.Size(76, 22);
			this.ExportButton.Text = "导出疑点";
			this.ExportButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshButton,
            this.toolStripSeparator1,
            this.toolStripLabel3,
            this.DataTypeCombo,
            this.AddButton,
            this.DelButton,
            this.toolStripSeparator3,
            this.DataYsbButton,
            this.toolStripButton6,
            this.toolStripSeparator2,
            this.toolStripButton5});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(816, 25);
			this.toolStrip1.TabIndex = 10;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// RefreshButton
			// 
			this.RefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshButton.Image")));
			this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(52, 22);
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(68, 22);
			this.toolStripLabel3.Text = "业务名称：";
			// 
			// DataTypeCombo
			// 
			this.DataTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DataTypeCombo.Name = "DataTypeCombo";
			this.DataTypeCombo.Size = new System.Drawing.Size(180, 25);
			// 
			// AddButton
			// 
			this.AddButton.Image = ((System.Drawing.Image)(resources.GetObject("AddButton.Image")));
			this.AddButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AddButton.Name = "AddButton";
			this.AddButton.Size = new System.Drawing.Size(52, 22);
			this.AddButton.Text = "添加";
			this.AddButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// DelButton
			// 
			this.DelButton.Image = ((System.Drawing.Image)(resources.GetObject("DelButton.Image")));
			this.DelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DelButton.Name = "DelButton";
			this.DelButton.Size = new System.Drawing.Size(52, 22);
			this.DelButton.Text = "作废";
			this.DelButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// DataYsbButton
			// 
			this.DataYsbButton.Image = ((System.Drawing.Image)(resources.GetObject("DataYsbButton.Image")));
			this.DataYsbButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DataYsbButton.Name = "DataYsbButton";
			this.DataYsbButton.Size = new System.Drawing.Size(76, 22);
			this.DataYsbButton.Text = "数据自检";
			this.DataYsbButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStripButton6
			// 
			this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
			this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton6.Text = "正式申报";
			this.toolStripButton6.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(52, 22);
			this.toolStripButton5.Text = "导出";
			this.toolStripButton5.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(504, 25);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 212);
			this.splitter1.TabIndex = 12;
			this.splitter1.TabStop = false;
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader15,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader9});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Left;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 25);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(504, 212);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 11;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.Click += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader10
			// 
			this.columnHeader10.Text = "申报年月";
			this.columnHeader10.Width = 70;
			// 
			// columnHeader11
			// 
			this.columnHeader11.Text = "批次";
			this.columnHeader11.Width = 50;
			// 
			// columnHeader15
			// 
			this.columnHeader15.Text = "业务名称";
			this.columnHeader15.Width = 120;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "导入日期";
			this.columnHeader12.Width = 150;
			// 
			// columnHeader13
			// 
			this.columnHeader13.Text = "自检状态";
			this.columnHeader13.Width = 90;
			// 
			// columnHeader14
			// 
			this.columnHeader14.Text = "自检日期";
			this.columnHeader14.Width = 150;
			// 
			// columnHeader9
			// 
			this.columnHeader9.Text = "反馈信息";
			this.columnHeader9.Width = 150;
			// 
			// ympcLabel
			// 
			this.ympcLabel.AutoSize = true;
			this.ympcLabel.Location = new System.Drawing.Point(576, 30);
			this.ympcLabel.Name = "ympcLabel";
			this.ympcLabel.Size = new System.Drawing.Size(0, 12);
			this.ympcLabel.TabIndex = 13;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "出口退税申报文件|*.XML";
			this.openFileDialog1.Title = "请选择退税申报文件";
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 237);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(816, 3);
			this.splitter2.TabIndex = 14;
			this.splitter2.TabStop = false;
			// 
			// electronicTaxZssbControl1
			// 
			this.electronicTaxZssbControl1.Address = "";
			this.electronicTaxZssbControl1.AgentUserName = "";
			this.electronicTaxZssbControl1.BsyPassword = "";
			this.electronicTaxZssbControl1.BsyUserName = "";
			this.electronicTaxZssbControl1.cpcode = "";
			this.electronicTaxZssbControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.electronicTaxZssbControl1.Location = new System.Drawing.Point(0, 240);
			this.electronicTaxZssbControl1.Name = "electronicTaxZssbControl1";
			this.electronicTaxZssbControl1.Nsrsbh = "";
			this.electronicTaxZssbControl1.Size = new System.Drawing.Size(816, 189);
			this.electronicTaxZssbControl1.TabIndex = 26;
			// 
			// ResendButton
			// 
			this.ResendButton.Image = ((System.Drawing.Image)(resources.GetObject("ResendButton.Image")));
			this.ResendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ResendButton.Name = "ResendButton";
			this.ResendButton.Size = new System.Drawing.Size(76, 22);
			this.ResendButton.Text = "信息补发";
			this.ResendButton.Click += new System.EventHandler(this.ToolBarButton_Click);
			// 
			// ElectronicTaxOfflineSbForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(816, 429);
			this.Controls.Add(this.ympcLabel);
			this.Controls.Add(this.WmTab);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.electronicTaxZssbControl1);
			this.Name = "ElectronicTaxOfflineSbForm";
			this.Text = "电子税务局<离线版退税申报管理>";
			this.WmTab.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
