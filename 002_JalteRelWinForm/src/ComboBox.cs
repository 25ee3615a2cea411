/*
 * A WinForms combo box subclass that keeps its own id/code/name item collection and shows the rows
 * in a separate popup form's list box instead of the native dropdown. Collection events keep
 * list-box rows in step with collection indexes. Keystrokes and clicks open the popup, while typed
 * text is turned into a case-insensitive regex and matched against each row and its letter-code
 * form to move the list highlight. Committing a highlight goes through the SelectedIndex setter,
 * which hides the popup, rewrites the text through ShowText and raises SelectedItemChanged. The
 * ShowValue flag marks the popup as open, and a timer closes it when a mouse button is held
 * outside both windows.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Data;
using System.Text.RegularExpressions;
using System.Timers;
using JalteRel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

namespace JalteRel.WinForm
{
	/// <summary>
	/// LCombo 包含可进行筛选并显示在文本框中的项列表。列表中的项数以及项与项之间的空格长度是可以调整的。列表被ListBox取代。
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
	[DesignerSerializerAttribute(typeof(ComboBoxCodeDomSerializer),typeof(CodeDomSerializer))]
	[DefaultEvent("SelectedItemChanged")]
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Popup that replaces the native dropdown; its listBox1 holds one row per collection item
		/// in the same order, so a list-box index is also an index into items.
		/// </summary>
		private ComboBoxForm ListForm;
		private Point screen;
		/// <summary>
		/// _SpaceLength spaces go after the longest code in each row; a _MinMatchLength of 0 lets
		/// every text change start a search.
		/// </summary>
		private int _SpaceLength = 5, 
			_MinMatchLength = 0;
		/// <summary>
		/// Each occurrence in the typed text becomes a run of one or more word characters in
		/// FindItem's pattern.
		/// </summary>
		private string wildcard = "*";
		/// <summary>
		/// Polls the mouse while the popup is open; ShowListForm enables it and HideListForm
		/// disables it.
		/// </summary>
		private System.Timers.Timer timer1;
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetWindowRect")]
		private static extern int GetWindowRect(int hwnd, RECT lpRect);
		/// <summary>
		/// Only its width and height are read, by ChangeBorder.
		/// </summary>
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
			public RECT(int pLeft, int pTop, int pRight, int pBottom)
			{
				Left = pLeft;
				Top = pTop;
				Right = pRight;
				Bottom = pBottom;
			}
		}
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetWindowRgn")]
		private static extern int SetWindowRgn(int hwnd, int hRgn, bool bRedraw);
		[System.Runtime.InteropServices.DllImport("gdi32", EntryPoint = "CreateRectRgn")]
		private static extern int CreateRectRgn(int X1, int Y1, int X2, int Y2);

		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetFocus")]
		private static extern int GetFocus();

		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetFocus")]
		private static extern int SetFocus(int hwnd);
		[System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SendMessageA")]
		private static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);

		private const int WM_KEYDOWN = 0x0100,
			WM_KILLFOCUS = 0x8,
			WM_PAINT = 0xf;

		/// <summary>
		/// SpellCodeStarts, SpellCodeEnds and SpellCodeLetters are read together by index; all
		/// three hold 23 entries and the bounds are inclusive.
		/// </summary>
		private static readonly int[] SpellCodeStarts = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52980, 53689, 54481 };
		private static readonly int[] SpellCodeEnds = { 45252, 45760, 46317, 46825, 47009, 47296, 47613, 48118, 49061, 49323, 49895, 50370, 50613, 50621, 50905, 51386, 51445, 52217, 52697, 52979, 53640, 54480, 55289 };
		private const string SpellCodeLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

		private ShowTextType _ShowTextStyle = ShowTextType.All;
		private DropDownType _DropDownStyle = DropDownType.DropDownList;//下拉列表
		private BorderStyle border = BorderStyle.Fixed3D;
		/// <summary>
		/// The collection events are subscribed before any item exists, so every later Add,
		/// InsertAt, Remove or Clear is mirrored into listBox1.
		/// </summary>
		public ComboBox()
			: base()
		{
			// 该调用是 Windows.Forms 组件设计器所必需的。
			InitializeComponent();
			items.RemoveItem += new ComboBoxItemCollection.RemoveItemEvent(Items_RemoveItem);
			items.AddItem += new ComboBoxItemCollection.AddItemEvent(Items_AddItem);
			items.InsertItem += new ComboBoxItemCollection.InsertItemEvent(Items_InsertItem);
			ListForm = new ComboBoxForm();
			this.LostFocus += new EventHandler(LCombo_LostFocus);
			ListForm.listBox1.LostFocus += new EventHandler(LCombo_LostFocus);
			ListForm.listBox1.MouseUp += new MouseEventHandler(listBox1_MouseUp);
			ListForm.listBox1.MouseMove += new MouseEventHandler(LCombo_MouseMove);
			ListForm.listBox1.MouseLeave += new EventHandler(LCombo_MouseLeave);
			ListForm.listBox1.MouseDown += new MouseEventHandler(listBox1_MouseDown);
			ListForm.listBox1.KeyDown += new KeyEventHandler(listBox1_KeyDown);
			// ChangeBorder reads Handle, so the window handle is created here in the constructor.
			ChangeBorder();
		}

		/// <summary>
		/// Raised with the previous and new committed index, only when they differ.
		/// </summary>
		public delegate void SelectedItemChangedEventHandler(int OldIndex, int NewIndex);
		public event SelectedItemChangedEventHandler SelectedItemChanged;

		/// <summary>
		/// Receives the text as it was before Enter or a navigation key was handled, and is skipped
		/// when that text was empty.
		/// </summary>
		public delegate void TextItemChangedEventHandler(string text);
		public event TextItemChangedEventHandler TextItemChanged;
		/// <summary>
		/// 外形
		/// </summary>
		public BorderStyle BorderStyle
		{
			get
			{
				return border;
			}
			// The region is applied at once here and again on every paint message in WndProc.
			set
			{
				border = value;
				ChangeBorder();
			}
		}

		/// <summary>
		///获取指定的图像的集合。
		/// </summary>
		public ImageList.ImageCollection Images
		{
			get
			{
				return imageList1.Images;
			}
			// The target list is cleared, and then each image from the given collection is added
			// one at a time.
			set
			{
				imageList1.Images.Clear();
				for (int i = 0; i < value.Count; i++)
				{
					imageList1.Images.Add(value[i]);
				}
			}
		}

		/// <summary>
		/// 使得下拉窗口因该控件的某些属性改变而改变外形。
		/// </summary>
		private void ChangeBorder()
		{
			// Clips the control's visible region to hide the edge. Fixed3D keeps the full
			// rectangle, FixedSingle trims 1 px and None trims 2 px on every side, so a 120x21
			// control with None shows only (2,2)-(118,19).
			RECT rc;
			rc = new RECT();
			rc.Left = 0;
			rc.Top = 0;
			rc.Right = this.Width;
			rc.Bottom = this.Height;
			switch (border)
			{
				case BorderStyle.Fixed3D:
					SetWindowRgn(this.Handle.ToInt32(), CreateRectRgn(0, 0, rc.Right - rc.Left, rc.Bottom - rc.Top), true);
					break;
				case BorderStyle.FixedSingle:
					SetWindowRgn(this.Handle.ToInt32(), CreateRectRgn(1, 1, rc.Right - rc.Left - 1, rc.Bottom - rc.Top - 1), true);
					break;
				case BorderStyle.None:
					SetWindowRgn(this.Handle.ToInt32(), CreateRectRgn(2, 2, rc.Right - rc.Left - 2, rc.Bottom - rc.Top - 2), true);
					break;
			}

		}

		/// <summary>
		///  向列表中添加项。
		/// </summary>
		private void AddData()
		{
			// Rebuilds every row from the collection, so all rows get the padding for the current
			// longest code.
			ListForm.listBox1.Items.Clear();
			for (int i = 0; i < items.Count; i++)
			{
				AddData(items[i].id, items[i].code, items[i].name);
			}
		}

		/// <summary>
		/// Row text is the code, then enough spaces to reach the longest code plus SpaceLength,
		/// then the name. With a longest code of 4 and SpaceLength 5, code "A1" gets 7 spaces. Rows
		/// added earlier keep the padding they had when they were added.
		/// </summary>
		private void AddData(int id, string code, string name)
		{
			ListForm.listBox1.Items.Add(code + new string(' ', items.GetMaxCodeLength - code.Length + _SpaceLength) + name);
		}

		/// <summary>
		/// The index is the one the collection used in InsertAt, which keeps list rows and
		/// collection rows aligned.
		/// </summary>
		private void InsertData(int index, int id, string code, string name)
		{
			ListForm.listBox1.Items.Insert(index, code + new string(' ', items.GetMaxCodeLength - code.Length + _SpaceLength) + name);
		}


		/// <summary>
		/// 列表中编码与名称之间的空格数。
		/// </summary>
		public int SpaceLength
		{
			get
			{
				return _SpaceLength;
			}
			// The new value affects only rows added later and the All text style.
			set
			{
				_SpaceLength = value;
			}
		}

		/// <summary>
		/// 文本框显示样式
		/// </summary>
		public ShowTextType ShowTextStyle
		{
			get
			{
				return _ShowTextStyle;
			}
			set
			{
				_ShowTextStyle = value;
			}
		}

		/// <summary>
		/// 查找时使用的通配符。
		/// </summary>
		public string Wildcard
		{
			get
			{
				return wildcard;
			}
			set
			{
				wildcard = value;
			}
		}

		/// <summary>
		/// 开始匹配所需的最少字符数。
		/// </summary>
		public int MinMatchLength
		{
			get
			{
				return _MinMatchLength;
			}
			// Read only in LCombo_TextChanged.
			set
			{
				_MinMatchLength = value;
			}
		}

		/// <summary>
		/// 隐藏下拉列表
		/// </summary>
		private void HideListForm()
		{
			// Focus is pulled back only when it is on the combo or the list, so a hide caused by
			// clicking another control leaves focus there.
			int hfocus = GetFocus();
			if (hfocus == this.Handle.ToInt32() || hfocus == ListForm.listBox1.Handle.ToInt32())      //检查输入焦点是否先ComboBox或下拉列表
				this.Focus();                                    //是，将输入焦点设置到ComboBox
			ListForm.Hide();
			ShowValue = false;
			timer1.Enabled = false;
		}

		/// <summary>
		/// True while the popup is shown. It switches OnKeyDown and left clicks between open and
		/// close behaviour, and it gates searching on text change.
		/// </summary>
		private bool ShowValue = false;

		/// <summary>
		///调整下拉列表窗口的大小以适应列表中的项。|响应窗口大小因素
		/// </summary>
		private void ChangeListFormSize()
		{
			// Repositions and resizes the popup while it is already open, after the collection
			// changed. Unlike ShowListForm, it leaves focus, ShowValue, the timer and the search
			// untouched.
			screen = Parent.PointToScreen(Location);
			screen = new Point(screen.X, screen.Y + Height);
			ListForm.Location = screen;
			ListForm.Width = DropDownWidth;
			int w = DropDownWidth;
			ListForm.Owner = this.FindForm();
			ListForm.Show();
			int h;
			// The height is the row count capped at MaxDropDownItems, times ItemHeight, plus 2. An
			// empty list still gets one row. With ItemHeight 13 and a cap of 8, 20 items give 106,
			// 3 items give 41 and 0 items give 15.
			if (ListForm.listBox1.Items.Count > MaxDropDownItems)
			{
				ListForm.Height = (ListForm.listBox1.ItemHeight * MaxDropDownItems)+2;
				h = (ListForm.listBox1.ItemHeight * MaxDropDownItems)+2;
			}
			else
			{
				if (ListForm.listBox1.Items.Count == 0)
				{
					ListForm.Height = (ListForm.listBox1.ItemHeight)+2;
					h = (ListForm.listBox1.ItemHeight)+2;
				}
				else
				{
					ListForm.Height = (ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count)+2;
					h = (ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count)+2;
				}
			}
			ListForm.Size = new Size(w, h);
			// When the popup would pass the bottom of the working area, it moves above the
			// control: the control's top minus the popup height.
			if (screen.Y + ListForm.Height > Screen.PrimaryScreen.WorkingArea.Bottom)
			{
				screen.Y = screen.Y - Height - ListForm.Height;
				ListForm.Location = screen;
			}

			ListForm.Owner = this.FindForm();
			// A committed index that has no matching list row leaves the list with no highlight.
			if (selectedindex < 0 || selectedindex >= ListForm.listBox1.Items.Count)
				ListForm.listBox1.SelectedIndex = -1;
			else
				ListForm.listBox1.SelectedIndex = selectedindex;
			ListForm.Width = DropDownWidth;
			ListForm.Show();
		}


		/// <summary>
		/// 未响应窗口大小因素
		/// </summary>
		private void ShowListForm()
		{
			// Opens the popup under the control with the same sizing as ChangeListFormSize, then
			// marks it open and starts the outside-click timer.
			screen = Parent.PointToScreen(Location);
			screen = new Point(screen.X, screen.Y + Height);
			ListForm.Location = screen;
			ListForm.Width = DropDownWidth;
			int w = DropDownWidth;
			ListForm.Owner = this.FindForm();
			ListForm.Show();
			int h;
			if (ListForm.listBox1.Items.Count > MaxDropDownItems)
			{
				ListForm.Height = (ListForm.listBox1.ItemHeight * MaxDropDownItems)+2;
				h = (ListForm.listBox1.ItemHeight * MaxDropDownItems)+2;
			}
			else
			{
				if (ListForm.listBox1.Items.Count == 0)
				{
					ListForm.Height = (ListForm.listBox1.ItemHeight) + 2;
					h = (ListForm.listBox1.ItemHeight) + 2;
				}
				else
				{
					ListForm.Height = (ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count) + 2;
					h = (ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count) + 2;
				}
			}
			ListForm.Size = new Size(w, h);
			if (screen.Y + ListForm.Height > Screen.PrimaryScreen.WorkingArea.Bottom)
			{
				screen.Y = screen.Y - Height - ListForm.Height;
				ListForm.Location = screen;
			}

			ListForm.Owner = this.FindForm();
			if (selectedindex < 0 || selectedindex >= ListForm.listBox1.Items.Count)
				ListForm.listBox1.SelectedIndex = -1;
			else
				ListForm.listBox1.SelectedIndex = selectedindex;
			ListForm.Width = DropDownWidth;
			ListForm.Show();
			// Focus returns to the combo so typing keeps going into the text box while the list is
			// shown.
			this.Focus();
			ShowValue = true;
			timer1.Enabled = true;
			// With text present and nothing committed, the first match from the top is
			// highlighted.
			if (Text!=""&&SelectedIndex==-1)
				FindItem(0);

		}


		/// <summary>
		/// 显示模式
		/// </summary>
		public DropDownType DropDownStyle
		{
			get
			{
				return _DropDownStyle;
			}
			// DropText and DropDown both use the editable base style. DropText differs only in
			// behaviour: the Text setter does not search, Enter does not commit, and losing focus
			// does not rewrite the text.
			set
			{
				_DropDownStyle = value;
				switch (_DropDownStyle)
				{
					case DropDownType.DropText:
					case DropDownType.DropDown:
						base.DropDownStyle = ComboBoxStyle.DropDown;
						break;
					case DropDownType.DropDownList:
						base.DropDownStyle = ComboBoxStyle.DropDownList;
						break;
				}
			}
		}

		/// <summary>
		/// 查询匹配值。
		/// </summary>
		public int MatchIndex
		{
			// -2 marks a closed popup, so callers can tell it apart from -1, which means open with
			// no highlight.
			get
			{
				if (ShowValue)
					return ListForm.listBox1.SelectedIndex;
				else
					return -2;
			}
		}

		/// <summary>
		/// 设置或返回选择项的索引值。
		/// </summary>
		public int SelectedIndex
		{
			get
			{
				return selectedindex;
			}
			// Hides the popup, then accepts -1 up to Count-1 and throws otherwise. It rewrites the
			// text, raises the change event only on a real change, and records the new baseline
			// either way.
			set
			{
				HideListForm();
				if (value >= items.Count || value < -1)
				{
					throw new Exception("指定的索引值无效！"+value.ToString());
				}
				selectedindex=value;
				string oldtext = Text;
				
				ShowText();
				if (SelectedItemChanged != null && selectedindex != oldindex)
				{
					SelectedItemChanged(oldindex, selectedindex);
					oldindex = value;
				}
				oldindex = value;
			}
		}

		/// <summary>
		/// 设置或返回选择项。
		/// </summary>
		[Browsable(false)]
		public ItemStruct SelectedItem
		{
			get
			{
				// With no selection, a placeholder with id 0 and empty code and name is returned
				// instead of null.
				if (selectedindex == -1 || selectedindex >= ListForm.listBox1.Items.Count)
					return new ItemStruct(0, "", "");
				else
					return items[selectedindex];
			}
			set
			{
				HideListForm();
				// IndexOf compares id, code and name. An item not in the collection gives -1,
				// which clears the selection instead of throwing.
				selectedindex = items.IndexOf(value);
				ShowText();
				if (SelectedItemChanged != null && selectedindex != oldindex)
				{
					SelectedItemChanged(oldindex, selectedindex);
					oldindex = selectedindex;
				}
				oldindex = selectedindex;
			}
		}

		/// <summary>
		/// Last committed index. It is the baseline for SelectedItemChanged and the value restored
		/// by listBox1_MouseDown.
		/// </summary>
		private int oldindex = -1;
		private ComboBoxItemCollection items = new ComboBoxItemCollection();
		/// <summary>
		///ComboBox中包含的所有项。
		/// </summary>
		[DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
		public ComboBoxItemCollection Items
		{
			get
			{
				return items;
			}
		}

		/// <summary>
		/// 文本框中的文本，设置时查找匹配项。
		/// </summary>
		public string Text
		{
			get
			{
				return base.Text;
			}
			// Equal text is ignored. The base list is replaced by the single value so a
			// DropDownList base style can show it. Other modes search from row 0 and commit the
			// result, which is -1 when nothing matches.
			set
			{
				if (base.Text == value)
					return;
				base.Items.Clear();
				base.Items.Add(value);
				base.Text = value;
				if (base.Text.Length > 0 && DropDownStyle != DropDownType.DropText)
				{
					SelectedIndex = FindItem(0);
					ShowText();
				}
			}
		}

		private bool isTextItemChanged = false;
		/// <summary>
		/// Closed popup, not DropText: Enter commits the first match, and any other key opens the
		/// popup. Closed popup, DropText: every key but Enter opens it. Open popup: navigation keys
		/// are forwarded to the list, and other keys reach base handling so edits fire TextChanged
		/// and refilter.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			isTextItemChanged = false;
			if (!ShowValue && DropDownStyle != DropDownType.DropText)				//按Enter
			{
				switch (e.KeyCode)
				{
					case Keys.Return:
						//如果是回车键时匹配出结果。如果Return为提交按钮的快捷键时，就不会出现该事件。
						string oldtext = Text;
						isTextItemChanged = true;
						// For example, with text "ab" and rows "ab1" and "xab", Enter commits
						// index 0.
						SelectedIndex = FindItem(0);
						SendMessage(this.Handle.ToInt32(), WM_KILLFOCUS, 0, 0);
						SendMessage(this.Handle.ToInt32(), WM_PAINT, 0, 0);
						if (TextItemChanged != null)
							if (oldtext != "")
								TextItemChanged(oldtext);
						break;
					default:
						ShowListForm();
						break;
				}
				base.OnKeyDown(e);

			}
			else if (!ShowValue && DropDownStyle == DropDownType.DropText)
			{
				if (e.KeyCode != Keys.Return)
					ShowListForm();
				base.OnKeyDown(e);
			}
			else
			{
				// The search starts after the current highlight, or at 0 when nothing is
				// highlighted. Past the last row, it clears the highlight. F3 then also reaches
				// base.OnKeyDown through the default case.
				if (e.KeyCode == Keys.F3)
				{
					FindItem(ListForm.listBox1.SelectedIndex + 1);
				}
				switch (e.KeyCode)				//按回车、上下、Home、End、Page Down、Page Up
				{
					case Keys.Return:
					case Keys.PageUp:
					case Keys.PageDown:
					case Keys.End:
					case Keys.Home:
					case Keys.Up:
					case Keys.Down:
						//如果为上下移动光标,则需要将该动作转换为列表框对应的动作。
						isTextItemChanged = true;
						string oldtext = Text;
						// The key code is passed as wParam so the list box moves its own
						// highlight. An Enter arriving there is handled by listBox1_KeyDown, which
						// commits the highlighted row.
						SendMessage(ListForm.listBox1.Handle.ToInt32(), WM_KEYDOWN, Convert.ToInt32(e.KeyCode), 0);
						if (TextItemChanged != null)
							if (oldtext != "")
								TextItemChanged(oldtext);
						break;
					default:
						base.OnKeyDown(e);
						break;
				}
			}
		}

		/// <summary>
		/// Paint reapplies the border region before base painting. Message 0x0154 is dropped. A
		/// left button down or double-click toggles the popup and never reaches the base procedure,
		/// so the native dropdown does not open from a click.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 0xf:
					ChangeBorder();
					base.WndProc(ref m);
					break;
				case 0x0154:
					break;
				case 0x0201://左键
				case 0x0203://左键
					if (ShowValue)
					{
						HideListForm();
					}
					else
					{
						ShowListForm();

					}
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		private void LCombo_MouseLeave(object sender, EventArgs e)
		{
		}

		private void LCombo_MouseMove(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// e is relative to the list box. A press outside the list bounds and outside a band sized
		/// from the combo restores the last committed index, and that setter also hides the popup.
		/// </summary>
		private void listBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if ((e.X > ListForm.listBox1.Left + ListForm.listBox1.Width || e.Y > ListForm.listBox1.Top + ListForm.listBox1.Height || e.X < ListForm.listBox1.Left || e.Y < ListForm.listBox1.Top)
				&& (e.Y<-Height || e.Y>Height || e.X> Width || e.X<Left))
			{
				SelectedIndex = oldindex;
			}
		}

		/// <summary>
		/// Committed index into items, -1 for none. It is separate from listBox1's highlight, which
		/// FindItem moves without committing.
		/// </summary>
		private int selectedindex = -1;
		/// <summary>
		/// Toggles the popup and then reapplies the border region.
		/// </summary>
		private void LCombo_DropDown(object sender, EventArgs e)
		{
			if (ShowValue)
				HideListForm();
			else
				ShowListForm();
			ChangeBorder();
		}

		/// <summary>
		/// 取得字符串中每个字符的拼音首字母。
		/// </summary>
		/// <param name="CnStr">要转换的字符串。</param>
		/// <returns>拼音首字母组成的字符串。</returns>
		private string GetSpellCode(string CnStr)
		{
			// Joins one result per character, so the output is as long as the input and can be
			// matched by position, such as "ab" becoming "AB".
			string result = "";
			for (int i = 0; i < CnStr.Length; i++)
			{
				result += GetCharSpellCode(CnStr.Substring(i, 1));
			}
			return result;
		}

		/// <summary>
		/// 取得单个字符的拼音首字母，单字节字符返回其大写形式，无法识别的返回"?"。
		/// </summary>
		/// <param name="CnChar">要转换的字符。</param>
		/// <returns>拼音首字母。</returns>
		private string GetCharSpellCode(string CnChar)
		{
			// Encoding.Default gives the system code page. A character that encodes to one byte
			// returns uppercased. Otherwise the first two bytes form a number, high byte first.
			byte[] bytes = System.Text.Encoding.Default.GetBytes(CnChar);
			if (bytes.Length == 1)
				return CnChar.ToUpper();
			// The first range holding the number picks the letter at the same index. For example,
			// 45300 lies in 45253..45760, index 1, so the result is "B". Numbers outside every
			// range give "?".
			long code = bytes[0] * 256 + bytes[1];
			for (int i = 0; i < SpellCodeLetters.Length; i++)
			{
				if (code >= SpellCodeStarts[i] && code <= SpellCodeEnds[i])
					return SpellCodeLetters[i].ToString();
			}
			return "?";
		}

		/// <summary>
		/// 查找筛选匹配项。
		/// </summary>
		/// <param name="StartIndex">选定开始的索引。</param>
		/// <returns>返回最新选定的索引位置。</returns>
		private int FindItem(int StartIndex)
		{
			// Only the list highlight changes here; callers decide whether to commit the returned
			// index. The pattern is unanchored, so a match anywhere counts. For example, typed
			// "zs" hits a row whose letter-code form contains "ZS".
			string vcomboList = Text;
			// The text between wildcards is escaped so it matches literally, and each wildcard
			// becomes one or more word characters, so with the default "*" the text
			// "a*1" turns into the pattern a\w{1,}1 and matches "ab1" but not "a1".
			vcomboList = string.Join(@"\w{1,}", Array.ConvertAll(vcomboList.Split(new string[] { Wildcard }, StringSplitOptions.None), Regex.Escape));
			Regex regex = new Regex(vcomboList, RegexOptions.IgnoreCase);
			if (StartIndex < 0 || StartIndex >= ListForm.listBox1.Items.Count)
				ListForm.listBox1.SelectedIndex = -1;
			else
			{
				if (ListForm.listBox1.Items.Count > 0 && Text.Length > 0)
				{
					for (int i = StartIndex; i < ListForm.listBox1.Items.Count; i++)
					{
						if (regex.IsMatch(ListForm.listBox1.Items[i].ToString()) ||
							regex.IsMatch(GetSpellCode(ListForm.listBox1.Items[i].ToString())))
						{
							ListForm.listBox1.SelectedIndex = i;
							return i;
						}
					}
					ListForm.listBox1.SelectedIndex = -1;
				}
				else
				{
					ListForm.listBox1.SelectedIndex = -1;
				}
			}
			return -1;
		}

		/// <summary>
		/// 单击下拉列表的处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listBox1_MouseUp(object sender, MouseEventArgs e)
		{
			// Commits whatever is highlighted; -1 clears the selection. The SelectedIndex setter
			// also hides the popup. listBox1_KeyDown calls this with nulls, which works because
			// neither argument is read.
			SelectedIndex = ListForm.listBox1.SelectedIndex;
			this.Focus();
		}

		/// <summary>
		/// 当下拉列表中选择有行，将其显示在文本框中。
		/// </summary>
		private void ShowText()
		{
			// DropText writes only when a selection exists, so free text survives. DropDown always
			// writes, giving empty text for the placeholder item. DropDownList rebuilds the base
			// list with one entry and selects it, because that base style shows text only through
			// a selected entry.
			switch (_DropDownStyle)
			{
				case DropDownType.DropText:
					if (SelectedIndex > -1)
					{
						switch (_ShowTextStyle)
						{
							case ShowTextType.All:
								base.Text = SelectedItem.ToString(SpaceLength);
								break;
							case ShowTextType.Code:
								base.Text = SelectedItem.code;
								break;
							case ShowTextType.Name:
								base.Text = SelectedItem.name;
								break;
						}
					}
					break;
				case DropDownType.DropDown:
					switch (_ShowTextStyle)
					{
						case ShowTextType.All:
							base.Text = SelectedItem.ToString(SpaceLength);
							break;
						case ShowTextType.Code:
							base.Text = SelectedItem.code;
							break;
						case ShowTextType.Name:
							base.Text = SelectedItem.name;
							break;
					}
					break;
				case DropDownType.DropDownList:
					base.Items.Clear();
					switch (_ShowTextStyle)
					{
						case ShowTextType.All:
							base.Items.Add(SelectedItem.ToString(SpaceLength));
							break;
						case ShowTextType.Code:
							base.Items.Add(SelectedItem.code);
							break;
						case ShowTextType.Name:
							base.Items.Add(SelectedItem.name);
							break;
					}
					base.SelectedIndex = 0;
					break;
			}
		}

		/// <summary>
		/// Runs only while the popup is open, searching again from row 0 on each change. With
		/// MinMatchLength 3, typing "ab" leaves the previous highlight as it was.
		/// </summary>
		private void LCombo_TextChanged(object sender, EventArgs e)
		{
			if (ShowValue)
				if (MinMatchLength == 0 || Text.Length >= MinMatchLength)
					FindItem(0);
		}

		/// <summary>
		/// Shared by the combo and the list box. When focus leaves both and the mode is not
		/// DropText, the text is reset to the committed item's form, which drops partly typed text.
		/// </summary>
		private void LCombo_LostFocus(object sender, EventArgs e)//键盘改变控件焦点
		{
			int hfocus = GetFocus();
			try
			{
				if (hfocus != Handle.ToInt32() && hfocus != ListForm.listBox1.Handle.ToInt32() && DropDownStyle != DropDownType.DropText)      //检查输入焦点是否既不是ComboBox也不是下拉列表
				{

					ShowText();
				}
			}
			catch
			{
			}
		}


		/// <summary>
		/// Enter in the list commits the highlighted row the same way a click does.
		/// </summary>
		private void listBox1_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					listBox1_MouseUp(null, null);
					break;
			}
		}

		/// <summary>
		/// SynchronizingObject = this makes the timer's Elapsed handler run on the control's
		/// thread, so it can touch the popup directly.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.timer1 = new System.Timers.Timer();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// timer1
			// 
			this.timer1.SynchronizingObject = this;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// LCombo
			// 
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LCombo_MouseMove);
			this.MouseLeave += new System.EventHandler(this.LCombo_MouseLeave);
			this.DropDown += new System.EventHandler(this.LCombo_DropDown);
			this.TextChanged += new System.EventHandler(this.LCombo_TextChanged);
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Disposing the components container releases imageList1, and items.Dispose releases the
		/// collection's DataTable.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (items != null)
				{
					items.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void Items_RemoveItem(int RemoveIndex)
		{
			// -1 signals Clear, which empties both lists; removing the selected item drops the
			// selection, while earlier removals shift selectedindex down to follow its row.
			if (RemoveIndex == -1 || selectedindex == RemoveIndex)
			{
				base.Items.Clear();
				oldindex = -1;
				selectedindex = -1;
				if (RemoveIndex == -1)
				{
					ListForm.listBox1.Items.Clear();
					// Places the caret at the end of the current text with nothing selected.
					Select(Text.Length, 0);
				}
			}
			else if (RemoveIndex < selectedindex)
			{
				// For example, with selectedindex 5 and oldindex 5, removing row 2 shifts both to
				// 4.
				selectedindex--;
				if (RemoveIndex < oldindex)
					oldindex--;
			}
			// The list row goes only after the index bookkeeping, and Clear already emptied the
			// list.
			if (RemoveIndex != -1)
				ListForm.listBox1.Items.RemoveAt(RemoveIndex);
			// An open popup is resized to the new row count and searched again when nothing is
			// committed or highlighted.
			if (ShowValue)
			{
				ChangeListFormSize();
				if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
					FindItem(0);
			}
		}

		/// <summary>
		/// Fires while the popup is open. A held mouse button outside both the combo's and the
		/// popup's client rectangles in screen coordinates hides it, and a point on an edge counts
		/// as inside.
		/// </summary>
		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			if (Control.MouseButtons != MouseButtons.None)
			{
				Point cur_coord = Control.MousePosition;
				Rectangle comboClientRect = RectangleToScreen(ClientRectangle);
				Rectangle formClientRect = ListForm.RectangleToScreen(ListForm.ClientRectangle);
				if (
					(cur_coord.X > comboClientRect.Right || cur_coord.X < comboClientRect.X || cur_coord.Y > comboClientRect.Bottom || cur_coord.Y < comboClientRect.Top)
					&&
					(cur_coord.X > formClientRect.Right || cur_coord.X < formClientRect.X || cur_coord.Y > formClientRect.Bottom || cur_coord.Y < formClientRect.Top)
					)
					HideListForm();

			}
		}

		/// <summary>
		/// The row is appended to the list. If the popup is open, it is resized, and when nothing
		/// is committed or highlighted a search lets the new row become the highlight.
		/// </summary>
		private void Items_AddItem(int id, string code, string name)
		{
			AddData(id, code, name);
			if (ShowValue)
			{
				ChangeListFormSize();
				if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
					FindItem(0);
			}
		}

		/// <summary>
		/// Same as Items_AddItem, but the row goes in at the collection's insert index.
		/// </summary>
		private void Items_InsertItem(int index, int id, string code, string name)
		{
			InsertData(index, id, code, name);
			if (ShowValue)
			{
				ChangeListFormSize();
				if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
					FindItem(0);
			}
		}
	}
}
