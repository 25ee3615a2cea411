/*
 * Lists the customs declaration documents recorded on the server and lets the user tick rows. For
 * each ticked row it fetches the declaration text and PDF files from the port services and uploads
 * each one as a cloud document. The constructor reads the configuration and builds the server
 * object and the filter. Toolbar buttons go through RunFunction, either to showDataWorker, which
 * runs ShowData to rebuild the list, or to SelectItem. The download button starts
 * backgroundWorker1, which runs DownloadByListView while a modal WaitForm blocks the UI until the
 * matching completed handler disposes it. Worker threads reach most controls through Invoke, and
 * each row's result columns are marked "√" or "×".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json.Linq;
using JalteRel.Data;
using JalteRel.WinForm;

using Belsadex.Common;
using Belsadex.Tssb;
using Belsadex.Service;

namespace Belsadex.Business
{
	/// <summary>
	/// 报关文档补充下载
	/// </summary>
	public class BgdDownloadFullForm : Form
	{
		/// <summary>
		/// Modal wait dialog shown right after a worker starts; each completed handler disposes it,
		/// so a new one is created for every run.
		/// </summary>
		private WaitForm waitobj;
		private Server serverobj;
		/// <summary>
		/// Built by InitFilter; after its dialog returns OK, GetWhereSQL gives the condition stored
		/// in filterSql.
		/// </summary>
		private HighSearch filterObj;
		/// <summary>
		/// Set during DownloadByListView; stays null if its construction throws, and IsLogin is
		/// checked before any single-window step uses it.
		/// </summary>
		private SingleWindowTssb singleObj;
		private ChinaPortService chinaPortService;
		private string defaultURL = "http://www1.chinaport.gov.cn/";
		/// <summary>
		/// Empty until a filter is confirmed; ShowData passes it to GetAllBgdCloudDocument, so "刷新"
		/// reuses the last confirmed filter.
		/// </summary>
		private string filterSql = "";
		/// <summary>
		/// Company code compared with the code the port device reports before any download starts.
		/// </summary>
		private string cpcode = "";
		private WebSubmit submit = new WebSubmit();
		private System.Net.CookieContainer cookieContainer = new System.Net.CookieContainer();


		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="cpcode">单位代码</param>
		/// <param name="chinaPortCAPassword">电子口岸证书密码</param>
		public BgdDownloadFullForm(string cpcode, string chinaPortCAPassword)
		{
			// Must run first, because the next steps write into controls such as pwd.
			InitializeComponent();

			this.cpcode = cpcode;

			//1)读取服务器配置信息
			DataRow configRow = Server.GetConfiguration();


			//证书密码
			pwd.Text = chinaPortCAPassword;

			//电子口岸默认网址
			defaultURL = (string)configRow["ChinaPortWebPage"];
			// An empty configured value falls back to the built-in default; any other value is
			// normalised below.
			if (defaultURL == "")
				defaultURL = "http://www1.chinaport.gov.cn/";
			else
			{
				// Lowercasing first lets the prefix check below match a scheme typed in any case.
				defaultURL = defaultURL.ToLower();
				if (!defaultURL.StartsWith("http://"))
					defaultURL = "http://" + defaultURL;
				if (!defaultURL.EndsWith("/"))
					defaultURL = defaultURL + "/";
			}


			//创建服务器访问类
			serverobj = new Server(cpcode);

			//初始化筛选
			InitFilter();
		}


		/// <summary>
		/// False by default; when true, DownloadByListView also fetches the declaration table with
		/// BgdDownload and saves it with SaveBgd for each ticked row.
		/// </summary>
		private bool saveDataMode = false;
		/// <summary>
		/// 报关单数据保存模式
		/// </summary>
		public bool SaveDataMode
		{
			get
			{
				return saveDataMode;
			}
			set
			{
				saveDataMode = value;
			}
		}


		/// <summary>
		/// 读取报关单数据合同编号
		/// </summary>
		/// <param name="bgdData"></param>
		/// <returns></returns>
		private string ReadContractNo(string bgdData)
		{
			string cno = "";
			try
			{
				// Reads cardHeadVo.contrNo from the JSON; a parse error, a missing cardHeadVo
				// (null dereference) or a null value all end as "".
				JObject jsonObj = JObject.Parse(bgdData);
				cno = jsonObj["cardHeadVo"].Value<string>("contrNo");
				if (cno == null) cno = "";
			}
			catch
			{
				cno = "";
			}
			return cno;
		}


		/// <summary>
		/// 在界面线程读取列表项选择状态
		/// </summary>
		private bool IsItemChecked(ListViewItem item)
		{
			bool isChecked = false;
			// Invoke blocks until the UI thread has run the delegate, so isChecked holds the real
			// state when it is returned to the worker thread.
			this.Invoke((MethodInvoker)delegate { isChecked = item.Checked; });
			return isChecked;
		}


		/// <summary>
		/// 在界面线程设置列表子项文本
		/// </summary>
		private void SetSubItemText(ListViewItem item, int index, string text)
		{
			// Called from the worker thread; the index is the column position: 2 text (1), 3 text
			// (2), 4 PDF, 5 consign contract, 6 release notice, 7 horizontal PDF.
			this.Invoke((MethodInvoker)delegate { item.SubItems[index].Text = text; });
		}


		/// <summary>
		/// 按列表的选择下载数据
		/// </summary>
		private void DownloadByListView()
		{
			// Runs on backgroundWorker1's thread, logs in, then handles each ticked row, catching
			// each document's failure by itself so one bad file does not stop the rest.
			IBgdDownload bgdObj;
			string bsm;
			DataTable subData;
			DataRow bgdRow;
			string fileName;
			string bgdData;
			string consignee;

			byte[] buffer;
			System.IO.MemoryStream stream;
			CloudDocumentMessage msg;
			Exception err;

			try
			{
				//1)建立电子口岸访问连接
				//1.1)创建电子口岸访问接口对象
				string password = "";
				ListViewItem[] items = null;
				// Password and a copy of the items are read on the UI thread; the loop then walks
				// this array, not the live collection.
				this.Invoke((MethodInvoker)delegate
				{
					password = pwd.Text;
					items = new ListViewItem[listView1.Items.Count];
					listView1.Items.CopyTo(items, 0);
				});
				// Built from the password entered in the form, which may differ from the one
				// passed to the constructor.
				chinaPortService = new ChinaPortService(password);

				//1.2)通过界面登录电子口岸
				this.Invoke(new DChinaPortLogin(chinaPortService.Login));

				//1.3)打开菜单
				chinaPortService.OpenChinaPort(ChinaPortService.MenuItem.Bgd);
				// Both menus are opened after login and before any list or data calls.
				chinaPortService.OpenChinaPort(ChinaPortService.MenuItem.Hwsb);

				//1.4)保存ChinaPort对象
				ChinaPortService.Value = chinaPortService;

				//1.5)检验单位代码
				if (cpcode != chinaPortService.Cpcode)
					throw new Exception("电子口岸设备与当前企业信息不符。设备中企业信息为：" + chinaPortService.Cpname + "(" + chinaPortService.Cpcode + ")");

				//1.5)创建网页访问对象
				bgdObj = new BgdDownload(cpcode);

				//1.6)创建电子口岸单一窗口访问接口对象
				try
				{
					// Any failure in this block is swallowed, so the single-window steps are just
					// skipped when singleObj is null or not logged in.
					singleObj = new SingleWindowTssb("", chinaPortService);
					this.Invoke(new DChinaPortLogin(singleObj.Login));
					// The cookie header is stored on the server only after a successful login.
					if (singleObj.IsLogin)
						serverobj.SaveTssbCookieHeader(singleObj.GetCookieHeader(), TssbCookieType.DZKY);
				}
				catch
				{
				}

				//2)下载报关单数据和电子文档
				foreach (ListViewItem item in items)
				{
					// Tag is the DataRow that ShowData attached, so the list must have been filled
					// first; an empty list means nothing is downloaded.
					bsm = (string)((DataRow)item.Tag)["bsm"];
					subData = null;
					bgdRow = null;

					// Unticked items are skipped, but their bsm has already been read above.
					if (IsItemChecked(item))
					{
						//2.1)从文本下载报关单数据
						subData = chinaPortService.GetBgdList(bsm, 1);
						// If the service returns no row for this bsm, the item is skipped and its
						// columns keep their old marks.
						if (subData.Rows.Count == 0)
							continue;

						bgdRow = subData.Rows[0];

						//下载报关单数据
						fileName = "";
						bgdData = "";
						consignee = "";
						// One message object is reused for every upload of this item; later steps
						// overwrite most fields, while Nsrsbh, ContractNo and FileSize keep the
						// values set by the text upload.
						msg = new CloudDocumentMessage();

						try
						{
							//1)获取文件名称
							fileName = "bgd\\" + cpcode;

							//2)读取文本
							bgdData = chinaPortService.GetBgdData((string)bgdRow["entryId"], 1);

							// The text is written as UTF-8 and the stream is rewound to position
							// 0, so the upload reads it from the start.
							stream = new System.IO.MemoryStream();
							buffer = System.Text.Encoding.UTF8.GetBytes(bgdData);
							stream.Write(buffer, 0, buffer.Length);
							stream.Seek(0, System.IO.SeekOrigin.Begin);

							//3)上传电子文档
							msg = new CloudDocumentMessage();
							msg.Nsrsbh = "";
							msg.ContractNo = ReadContractNo(bgdData);
							msg.Cpcode = cpcode;
							msg.Bsm = (string)bgdRow["entryId"];
							// Each upload gets a fresh GUID; the "N" format gives 32 hex digits
							// with no hyphens.
							msg.DocumentID = System.Guid.NewGuid().ToString("N");
							msg.DocumentName = (string)bgdRow["entryId"];
							msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
							msg.DocumentType = CloudDocumentType.BgdData;
							msg.FileName = (string)bgdRow["entryId"] + ".txt";
							msg.FileData = stream;
							msg.FileSize = 0;
							serverobj.UploadCloudDocument(msg);

							stream.Close();

							SetSubItemText(item, 2, "√");
						}
						catch (Exception error)
						{
							err = error;
							SetSubItemText(item, 2, "×");
							// The failure is logged with the entry number, and the item goes on to
							// its other documents.
							serverobj.SaveErrorMessage(string.Format("<报关单数据>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
						}

						//下载报关单PDF
						if (bgdMenuItem.Checked)
						{
							try
							{
								// The PDF stream comes straight from the service; the other fields
								// repeat the text upload's values apart from the ID, type and file
								// name.
								msg.Cpcode = cpcode;
								msg.Bsm = (string)bgdRow["entryId"];
								msg.DocumentID = System.Guid.NewGuid().ToString("N");
								msg.DocumentName = (string)bgdRow["entryId"];
								msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
								msg.DocumentType = CloudDocumentType.BgdPdf;
								msg.FileName = (string)bgdRow["entryId"] + ".pdf";
								msg.FileData = chinaPortService.DownloadBgdPDF((string)bgdRow["entryId"], 1);
								serverobj.UploadCloudDocument(msg);

								SetSubItemText(item, 4, "√");
							}
							catch (Exception error)
							{
								err = error;
								SetSubItemText(item, 4, "×");
								serverobj.SaveErrorMessage(string.Format("<报关单>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
							}
						}


						//2.2)统一报关申报电子文档
						if (singleObj != null && singleObj.IsLogin)
						{
							// Reset for every item; filled from the single-window JSON below, and
							// an empty pdfNo skips the consign contract step.
							string pdfNo = "";
							string consignId = "";

							//2.2.1)从文本下载报关单数据（主要是获取consignee信息，只能从服务器获取）
							try
							{
								//1)读取文本
								bgdData = singleObj.GetHwsbBgdData((string)bgdRow["entryId"]);

								// bgdData now holds the single-window JSON, which also supplies
								// the consignee later used when SaveDataMode is on.
								buffer = System.Text.Encoding.UTF8.GetBytes(bgdData);
								stream = new System.IO.MemoryStream();
								stream.Write(buffer, 0, buffer.Length);
								stream.Seek(0, System.IO.SeekOrigin.Begin);

								//2)上传电子文档
								msg.Cpcode = cpcode;
								msg.Bsm = (string)bgdRow["entryId"];
								msg.DocumentID = System.Guid.NewGuid().ToString("N");
								msg.DocumentName = (string)bgdRow["entryId"];
								msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
								msg.DocumentType = CloudDocumentType.HwsbBgdData;
								msg.FileName = (string)bgdRow["entryId"] + ".txt";
								msg.FileData = stream;

								serverobj.UploadCloudDocument(msg);
								stream.Close();

								SetSubItemText(item, 3, "√");


								//3)解析委托报关协议和收货单位名称
								//3.2)收货单位名称
								JObject jsonObj = JObject.Parse(bgdData);
								// A missing consigneeEname throws here and is caught by the outer
								// handler, which marks column 3 "×".
								consignee = jsonObj["consigneeEname"].Value<string>();

								//3.3)委托协议
								try
								{
									// preDecDocVo holds a JSON array stored as a string, so it is
									// parsed a second time; when a code occurs more than once, the
									// last match wins.
									JArray ary = JArray.Parse(jsonObj["preDecDocVo"].Value<string>());
									for (int i = 0; i < ary.Count; i++)
									{
										if (ary[i]["attTypeCode"].Value<string>() == "10000001")
										{
											pdfNo = ary[i]["attEdocNo"].Value<string>();
										}
										if (ary[i]["attTypeCode"].Value<string>() == "00000008")
										{
											consignId = ary[i]["attEdocId"].Value<string>();
										}
									}
								}
								catch (Exception error)
								{
									err = error;
									// A failure here is only logged: column 3 keeps its mark and
									// pdfNo may stay empty.
									serverobj.SaveErrorMessage("读取委托协议编号：" + err.Message);
								}
							}
							catch (Exception error)
							{
								err = error;
								SetSubItemText(item, 3, "×");
								serverobj.SaveErrorMessage(string.Format("<单一窗口报关单数据>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
							}

							//2.2.2)委托报关协议
							if (consignContractMenuItem.Checked && pdfNo != "" && item.SubItems[5].Text != "√")
							{
								try
								{
									// Reached only when the menu option is ticked, pdfNo was found
									// and column 5 is not already "√", either from ShowData or
									// from earlier.
									msg.Cpcode = cpcode;
									msg.Bsm = (string)bgdRow["entryId"];
									msg.DocumentID = System.Guid.NewGuid().ToString("N");
									msg.DocumentName = (string)bgdRow["entryId"];
									msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
									msg.DocumentType = CloudDocumentType.BgConsignContract;
									msg.FileName = (string)bgdRow["entryId"] + ".pdf";
									msg.FileData = singleObj.DownloadConsignPDF(pdfNo);
									serverobj.UploadCloudDocument(msg);

									SetSubItemText(item, 5, "√");
								}
								catch (Exception error)
								{
									err = error;
									SetSubItemText(item, 5, "×");
									serverobj.SaveErrorMessage(string.Format("<委托报关协议1>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));

	                                try
	                                {
	                                    // Fallback after the single-window download fails: every
	                                    // consign row found for pdfNo is uploaded under the same
	                                    // file name. An empty result leaves the "×" set just
	                                    // above.
	                                    DataTable consignData = chinaPortService.GetConsignList(pdfNo);

	                                    foreach (DataRow consignRow in consignData.Rows)
	                                    {
	                                        msg.Cpcode = cpcode;
	                                        msg.Bsm = (string)bgdRow["entryId"];
	                                        msg.DocumentID = System.Guid.NewGuid().ToString("N");
	                                        msg.DocumentName = (string)bgdRow["entryId"];
	                                        msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
	                                        msg.DocumentType = CloudDocumentType.BgConsignContract;
	                                        msg.FileName = (string)bgdRow["entryId"] + ".pdf";
	                                        msg.FileData = chinaPortService.DownloadConsignPDF((string)consignRow["seqNoString"]);
	                                        serverobj.UploadCloudDocument(msg);

	                                        SetSubItemText(item, 5, "√");
	                                    }
	                                }
	                                catch (Exception error2)
	                                {
	                                    err = error2;
	                                    SetSubItemText(item, 5, "×");
	                                    serverobj.SaveErrorMessage(string.Format("<委托报关协议2>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
	                                }
								}
							}


							//2.2.3)统一下载报关申报单PDF
							if (bgdhwsbMenuItem.Checked && item.SubItems[7].Text != "√")
							{
								try
								{
									// Skipped when column 7 already shows "√", so documents
									// already present on the server are not fetched again.
									msg.Cpcode = cpcode;
									msg.Bsm = (string)bgdRow["entryId"];
									msg.DocumentID = System.Guid.NewGuid().ToString("N");
									msg.DocumentName = (string)bgdRow["entryId"];
									msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
									msg.DocumentType = CloudDocumentType.HwsbBgd;
									msg.FileName = (string)bgdRow["entryId"] + ".pdf";
									msg.FileData = singleObj.DownloadHwsbBgdPDF((string)bgdRow["entryId"]);
									serverobj.UploadCloudDocument(msg);

									SetSubItemText(item, 7, "√");
								}
								catch (Exception error)
								{
									err = error;
									SetSubItemText(item, 7, "×");
									serverobj.SaveErrorMessage(string.Format("<横版报关单>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
								}
							}


							//2.2.4)统一下载报关放行通知单PDF
							if (noticeMenuItem.Checked && item.SubItems[6].Text != "√")
							{
								try
								{
									// The designer leaves this menu option unticked, so release
									// notices are fetched only when the user enables it.
									msg.Cpcode = cpcode;
									msg.Bsm = (string)bgdRow["entryId"];
									msg.DocumentID = System.Guid.NewGuid().ToString("N");
									msg.DocumentName = (string)bgdRow["entryId"];
									msg.DocumentDate = Convert.ToDateTime(bgdRow["iEDate"]);
									msg.DocumentType = CloudDocumentType.NoticeBgd;
									msg.FileName = (string)bgdRow["entryId"] + ".pdf";
									msg.FileData = singleObj.DownloadNoticePDF((string)bgdRow["entryId"]);
									serverobj.UploadCloudDocument(msg);

									SetSubItemText(item, 6, "√");
								}
								catch (Exception error)
								{
									err = error;
									SetSubItemText(item, 6, "×");
									serverobj.SaveErrorMessage(string.Format("<放行通知单>报关单编号：{0}，{1}", (string)bgdRow["entryId"], err.Message));
								}
							}
						}


						//2.3)保存报关单数据
						if (SaveDataMode)
						{
							try
							{
								// Column 0 holds bsm; the configuration is read twice for the two
								// calculation modes, and any failure in this save is dropped
								// without a log or a mark.
								DataTable bgdtable = bgdObj.Download(item.SubItems[0].Text, 1, (string)Server.GetConfiguration()["FobJsMode"], (string)Server.GetConfiguration()["ExwJsMode"]);
								if (consignee != "")
								{
									foreach (DataRow row in bgdtable.Rows)
									{
										// Every row of the returned table gets the consignee taken
										// from the single-window JSON, but only when one was read.
										row["consignee"] = consignee;
									}
								}

								serverobj.SaveBgd(bgdtable);
							}
							catch
							{
							}
						}
					}
				}
			}
			catch (Exception error)
			{
				err = error;

				// The shared service reference is cleared so later code does not reuse a session
				// that failed part way.
				ChinaPortService.Value = null;

				// The message is logged only when there is an inner exception and the server
				// object exists; the exception is then rethrown so the worker reports it through
				// e.Error.
				if (err.InnerException != null && serverobj != null)
					serverobj.SaveErrorMessage(err.Message);

				throw err;
			}
		}


		/// <summary>
		/// Shared by all four document-type menu items; it flips the tick on each click.
		/// </summary>
		private void ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			(sender as ToolStripMenuItem).Checked = !((sender as ToolStripMenuItem).Checked);
		}


		/// <summary>
		/// 初始化筛选
		/// </summary>
		private void InitFilter()
		{
			try
			{
				// Each field maps a display name to a CloudDocument column; these columns are the
				// only ones GetWhereSQL can filter on.
				filterObj = new HighSearch(HighSearch.DatabaseType.SQLSERVER);
				filterObj.ProjectName = this.Text;

				Field field;

				field = new Field("报关单编号", "CloudDocument.bsm", "", DataType.String, true, false);
				filterObj.Fields.Add(field);

				field = new Field("合同号", "CloudDocument.ContractNo", "", DataType.String, true, false);
				filterObj.Fields.Add(field);

				field = new Field("日期", "CloudDocument.DocumentDate", "", DataType.Date, true, false);
				filterObj.Fields.Add(field);
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// 选择数据
		/// </summary>
		/// <param name="type"></param>
		private void SelectItem(int type)
		{
			// 1 ticks all, 2 inverts, 3 clears; any other value leaves every item unchanged.
			foreach (ListViewItem item in listView1.Items)
			{
				switch (type)
				{
					case 1:
						item.Checked = true;
						break;

					case 2:
						item.Checked = !(item.Checked);
						break;

					case 3:
						item.Checked = false;
						break;
				}
			}
		}


		/// <summary>
		/// 显示已经下载的报关单数据
		/// </summary>
		private void ShowData()
		{
			try
			{
				// The query runs on the worker thread; only the list rebuild below is marshalled
				// to the UI thread.
				DataTable dt = serverobj.GetAllBgdCloudDocument(filterSql);

				this.Invoke((MethodInvoker)delegate
				{

				// The table is kept on the list, and each item keeps its own row, which
				// DownloadByListView reads "bsm" from.
				listView1.Tag = dt;
				listView1.Items.Clear();
				this.statusStrip1.Items[0].Text = "总共" + dt.Rows.Count.ToString() + "条记录";

				listView1.BeginUpdate();
				foreach (DataRow row in dt.Rows)
				{
					// Sized to the column count, 9 here; the last column is left blank for status.
					string[] subitemtext = new string[listView1.Columns.Count];

					subitemtext[0] = (string)row["bsm"];
					subitemtext[1] = (string)row["ContractNo"];
					// The flag columns are cast to int, and only a value of 1 shows "√".
					subitemtext[2] = ((int)row["bgddata"] == 1) ? "√" : "";
					subitemtext[3] = ((int)row["bgdhwsbdata"] == 1) ? "√" : "";
					subitemtext[4] = ((int)row["bgd"] == 1) ? "√" : "";
					subitemtext[5] = ((int)row["ConsignContract"] == 1) ? "√" : "";
					subitemtext[6] = ((int)row["Notice"] == 1) ? "√" : "";
					subitemtext[7] = ((int)row["bgdhwsb"] == 1) ? "√" : "";
					subitemtext[8] = "";

					System.Windows.Forms.ListViewItem item = new ListViewItem(subitemtext);
					// Items.Count is read before the add, so the 1st, 3rd, 5th rows are shaded;
					// for example, the first row sees a count of 0.
					if ((listView1.Items.Count % 2) == 0) item.BackColor = System.Drawing.Color.WhiteSmoke;
					item.Tag = row;
					item.ImageIndex = 0;
					listView1.Items.Add(item);
				}
				listView1.EndUpdate();
				});
			}
			catch (Exception error)
			{
				// Rethrown so showDataWorker passes it to its completed handler as e.Error.
				throw (error);
			}
		}




		#region 界面代码

		/// <summary>
		/// 运行功能菜单
		/// </summary>
		/// <param name="functionName"></param>
		private void RunFunction(string functionName)
		{
			try
			{
				switch (functionName)
				{
					//筛选
					case "筛选":
						// Cancelling the dialog leaves both filterSql and the list unchanged.
						if (filterObj.ShowDialog(this) == DialogResult.OK)
						{
							filterSql = filterObj.GetWhereSQL();

							// The worker is started before ShowDialog, because ShowDialog blocks
							// here until the completed handler disposes waitobj.
							showDataWorker.RunWorkerAsync();
							waitobj = new WaitForm("正在读取数据，请稍候……");
							waitobj.ShowDialog(this);
						}
						break;

					//刷新
					case "刷新":
						showDataWorker.RunWorkerAsync();
						waitobj = new WaitForm("正在读取数据，请稍候……");
						waitobj.ShowDialog(this);
						break;

					//选择所有
					case "选择所有":
						SelectItem(1);
						break;

					//选择反选
					case "选择反选":
						SelectItem(2);
						break;

					//清除选择
					case "清除选择":
						SelectItem(3);
						break;
				}
			}
			catch (Exception error)
			{
				MessageBox.Show(this, error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// 单击菜单项
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolStripButton_Click(object sender, EventArgs e)
		{
			// The button's display text is the switch key in RunFunction, so renaming a button
			// breaks its action.
			RunFunction((sender as ToolStripButton).Text);
		}


		/// <summary>
		/// 显示电子口岸密码
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void pwdpictureBox1_Click(object sender, EventArgs e)
		{
			// Toggles between masked and plain display of the password.
			pwd.UseSystemPasswordChar = !pwd.UseSystemPasswordChar;
		}


		/// <summary>
		/// 执行下载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void button1_Click(object sender, EventArgs e)
		{
			// ShowDialog blocks this handler until backgroundWorker1_RunWorkerCompleted disposes
			// the wait form.
			backgroundWorker1.RunWorkerAsync();
			waitobj = new WaitForm("正在下载报关单相关文档，请稍候……");
			waitobj.ShowDialog(this);
		}


		/// <summary>
		/// 电子口岸登录
		/// </summary>
		private delegate void DChinaPortLogin();


		/// <summary>
		/// 下载报关单
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Exceptions thrown by DownloadByListView end up in e.Error of the completed handler.
			DownloadByListView();
		}


		/// <summary>
		/// 下载报关单完成
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Closing the wait form ends the ShowDialog call in button1_Click.
			waitobj.Dispose();

			if (e.Error == null)
			{
				MessageBox.Show(this, "报关单下载完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}


		/// <summary>
		/// 显示已下载数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void showDataWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			ShowData();
		}


		/// <summary>
		/// 显示已下载数据完成
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void showDataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A successful load shows no message; the list and the record count are already
			// updated.
			waitobj.Dispose();

			if (e.Error != null)
			{
				MessageBox.Show(this, e.Error.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}



		#endregion


		#region 窗体设计器生成的代码

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.ComponentModel.BackgroundWorker backgroundWorker1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
		private System.Windows.Forms.ToolStripMenuItem bgdMenuItem;
		private System.Windows.Forms.ToolStripMenuItem consignContractMenuItem;
		private System.Windows.Forms.ToolStripMenuItem noticeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bgdhwsbMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.TextBox pwd;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.PictureBox pwdpictureBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ToolStripButton FilterButton;
		private System.Windows.Forms.ToolStripButton RefreshButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Windows.Forms.ToolStripButton toolStripButton2;
		private System.Windows.Forms.ToolStripButton toolStripButton3;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.ComponentModel.BackgroundWorker showDataWorker;


		/// <summary>
		/// 清理所有正在使用的资源
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the other controls belong to the
			// form's control tree.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Wires the filter, refresh and selection buttons to ToolStripButton_Click and the four
		/// menu items to ToolStripMenuItem_Click. The PDF, consign contract and horizontal PDF
		/// items start ticked, and pwd accepts at most 8 characters.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BgdDownloadFullForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.FilterButton = new System.Windows.Forms.ToolStripButton();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.bgdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.consignContractMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.noticeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bgdhwsbMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.pwd = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pwdpictureBox1 = new System.Windows.Forms.PictureBox();
			this.button1 = new System.Windows.Forms.Button();
			this.showDataWorker = new System.ComponentModel.BackgroundWorker();
			this.statusStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 313);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(853, 22);
			this.statusStrip1.TabIndex = 7;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(75, 17);
			this.toolStripStatusLabel1.Text = "总共0条记录";
			// 
			// backgroundWorker1
			// 
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader7,
			this.columnHeader5,
			this.columnHeader6,
			this.columnHeader4,
			this.columnHeader2,
			this.columnHeader12,
			this.columnHeader3,
			this.columnHeader17});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 25);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(853, 288);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 8;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "报关单编号";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "合同号";
			this.columnHeader7.Width = 120;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "报关单文本数据(1)";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader5.Width = 120;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "报关单文本数据(2)";
			this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader6.Width = 120;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "报关单PDF";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "委托报关协议PDF";
			this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader2.Width = 120;
			// 
			// columnHeader12
			// 
			this.columnHeader12.Text = "放行通知单PDF";
			this.columnHeader12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader12.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "横版报关单PDF";
			this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader3.Width = 100;
			// 
			// columnHeader17
			// 
			this.columnHeader17.Text = "状态";
			this.columnHeader17.Width = 200;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FilterButton,
			this.RefreshButton,
			this.toolStripSeparator2,
			this.toolStripButton1,
			this.toolStripButton2,
			this.toolStripButton3,
			this.toolStripSeparator1,
			this.toolStripDropDownButton1,
			this.toolStripSeparator3});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(853, 25);
			this.toolStrip1.TabIndex = 6;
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
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton1.Text = "选择所有";
			this.toolStripButton1.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton2.Text = "选择反选";
			this.toolStripButton2.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(76, 22);
			this.toolStripButton3.Text = "清除选择";
			this.toolStripButton3.Click += new System.EventHandler(this.ToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripDropDownButton1
			// 
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.bgdMenuItem,
			this.consignContractMenuItem,
			this.noticeMenuItem,
			this.bgdhwsbMenuItem});
			this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
			this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Size = new System.Drawing.Size(93, 22);
			this.toolStripDropDownButton1.Text = "下载文档类型";
			// 
			// bgdMenuItem
			// 
			this.bgdMenuItem.Checked = true;
			this.bgdMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bgdMenuItem.Name = "bgdMenuItem";
			this.bgdMenuItem.Size = new System.Drawing.Size(170, 22);
			this.bgdMenuItem.Text = "报关单PDF";
			this.bgdMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// consignContractMenuItem
			// 
			this.consignContractMenuItem.Checked = true;
			this.consignContractMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.consignContractMenuItem.Name = "consignContractMenuItem";
			this.consignContractMenuItem.Size = new System.Drawing.Size(170, 22);
			this.consignContractMenuItem.Text = "委托报关协议PDF";
			this.consignContractMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// noticeMenuItem
			// 
			this.noticeMenuItem.Name = "noticeMenuItem";
			this.noticeMenuItem.Size = new System.Drawing.Size(170, 22);
			this.noticeMenuItem.Text = "放行通知单PDF";
			this.noticeMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// bgdhwsbMenuItem
			// 
			this.bgdhwsbMenuItem.Checked = true;
			this.bgdhwsbMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bgdhwsbMenuItem.Name = "bgdhwsbMenuItem";
			this.bgdhwsbMenuItem.Size = new System.Drawing.Size(170, 22);
			this.bgdhwsbMenuItem.Text = "横版报关单PDF";
			this.bgdhwsbMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// pwd
			// 
			this.pwd.Location = new System.Drawing.Point(520, 2);
			this.pwd.MaxLength = 8;
			this.pwd.Name = "pwd";
			this.pwd.Size = new System.Drawing.Size(104, 21);
			this.pwd.TabIndex = 36;
			this.pwd.UseSystemPasswordChar = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(456, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 37;
			this.label1.Text = "IC卡密码：";
			// 
			// pwdpictureBox1
			// 
			this.pwdpictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pwdpictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pwdpictureBox1.Image = global::Belsadex.Business.Properties.Resources.mimaxianshi;
			this.pwdpictureBox1.Location = new System.Drawing.Point(628, 1);
			this.pwdpictureBox1.Name = "pwdpictureBox1";
			this.pwdpictureBox1.Size = new System.Drawing.Size(24, 24);
			this.pwdpictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pwdpictureBox1.TabIndex = 38;
			this.pwdpictureBox1.TabStop = false;
			this.pwdpictureBox1.Click += new System.EventHandler(this.pwdpictureBox1_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(656, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 24);
			this.button1.TabIndex = 39;
			this.button1.Text = "下载(&D)";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// showDataWorker
			// 
			this.showDataWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.showDataWorker_DoWork);
			this.showDataWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.showDataWorker_RunWorkerCompleted);
			// 
			// BgdDownloadFullForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(853, 335);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.pwdpictureBox1);
			this.Controls.Add(this.pwd);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.statusStrip1);
			this.Name = "BgdDownloadFullForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "报关单相关文档补充下载";
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pwdpictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
