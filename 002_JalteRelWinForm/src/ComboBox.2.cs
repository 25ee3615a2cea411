/*
 * Replaces the standard combo drop-down with a separate popup form, whose list box holds one line
 * per entry of a ComboBoxItemCollection: the padded code followed by the name. Key presses and
 * clicks open that popup, and text changes run FindItem while it is shown. FindItem turns the
 * typed text into a case-insensitive pattern and tests it against each line and against that
 * line's letter code from GetSpellCode, highlighting the first hit. A commit from the popup, by
 * mouse-up or Enter, goes through the SelectedIndex setter. That setter hides the popup, rewrites
 * the text through ShowText and raises SelectedItemChanged and TextItemChanged. The ShowValue flag
 * and a polling timer track whether the popup is open, and the collection's add, insert and remove
 * events keep the popup lines index-aligned with the items.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.InteropServices;

namespace JalteRel.WinForm
{
    /// <summary>
    /// Subclasses the WinForms combo box but never lets its own drop-down list open: clicks and the
    /// DropDown event are redirected to the popup form. DefaultEvent makes the designer wire
    /// SelectedItemChanged on double-click.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
    [DesignerSerializer(typeof(ComboBoxCodeDomSerializer), typeof(CodeDomSerializer))]
    [DefaultEvent("SelectedItemChanged")]
    public class ComboBox : System.Windows.Forms.ComboBox
    {
        #region 结构体
        /// <summary>
        /// Field order matches the Win32 RECT layout; in the shown code it only carries the
        /// control's width and height into ChangeBorder.
        /// </summary>
        public struct RECT
        {
            public int Left;        // x position of upper-left corner
            public int Top;         // y position of upper-left corner
            public int Right;       // x position of lower-right corner
            public int Bottom;      // y position of lower-right corner
            public RECT(int pLeft, int pTop, int pRight, int pBottom)
            {
                Left = pLeft;
                Top = pTop;
                Right = pRight;
                Bottom = pBottom;
            }
        }
        #endregion
        //下拉列表的变量
        private const int WM_KEYDOWN = 0x100;
        /// <summary>
        /// Sent to the control's own window after Enter commits a selection in OnKeyDown.
        /// </summary>
        private const int WM_KILLFOCUS = 0x8;
        /// <summary>
        /// Sent right after WM_KILLFOCUS on Enter; WndProc matches the same value as 0xF and
        /// reapplies the border region on it.
        /// </summary>
        private const int  WM_PAINT= 0xF;//绘制
        //定义构件变量
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing store for the Images property; the setter copies images into it, so the caller's
        /// collection is not kept.
        /// </summary>
        private ImageList imageList1;
        //定义自定义变量
        private ComboBoxItemCollection items = new ComboBoxItemCollection();
        /// <summary>
        /// Set before a key-driven commit so the next selection change raises TextItemChanged with
        /// the text as it was before ShowText replaced it; OnKeyDown clears it first on every key.
        /// </summary>
        private bool isTextItemChanged;
        /// <summary>
        /// Popup window; the lines of its listBox1 are kept at the same indexes as the entries in
        /// items, which SelectedItem and FindItem rely on.
        /// </summary>
        private ComboBoxForm ListForm;
        /// <summary>
        /// Spaces between the padded code and the name on each popup line; AddData and InsertData
        /// read it when a line is created.
        /// </summary>
        private int _SpaceLength = 5;
        /// <summary>
        /// -1 means nothing selected. oldindex is the value reported as OldIndex by the next
        /// SelectedItemChanged, and it follows selectedindex after every change.
        /// </summary>
        private int oldindex = -1, selectedindex = -1;
        private DropDownType _DropDownStyle = DropDownType.DropDownList;
        /// <summary>
        /// True only between ShowListForm and HideListForm; key, click, text and collection
        /// handlers branch on it.
        /// </summary>
        private bool ShowValue;
        /// <summary>
        /// Zero means every text change searches; otherwise the text must have at least this many
        /// characters.
        /// </summary>
        private int _MinMatchLength;
        private BorderStyle border = BorderStyle.Fixed3D;
        private ShowTextType _ShowTextStyle;
        /// <summary>
        /// Screen position most recently computed for the popup; it may be moved above the control
        /// when there is no room below.
        /// </summary>
        private Point screen = new Point();
        /// <summary>
        /// Polled while the popup is open to close it on clicks elsewhere. SynchronizingObject is
        /// this control, so Elapsed runs on the UI thread. No interval is set, so the timer default
        /// applies.
        /// </summary>
        private System.Timers.Timer timer1;
        /// <summary>
        /// Token in the typed text that FindItem turns into "one or more word characters".
        /// </summary>
        private string wildcard = "*";
        #region 声明事件及其委托
        /// <summary>
        /// OldIndex is the previous selection and NewIndex the new one; either may be -1.
        /// </summary>
        public delegate void SelectedItemChangedEventHandler(int OldIndex, int NewIndex);
        /// <summary>
        /// Receives the text that was in the box before a key-driven commit replaced it.
        /// </summary>
        public delegate void TextItemChangedEventHandler(string text);
        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event TextItemChangedEventHandler TextItemChanged;
        #endregion
        #region 公共属性
        /// <summary>
        /// Setting the style reapplies the window region at once instead of waiting for the next
        /// paint.
        /// </summary>
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
                ChangeBorder();
            }
        }


        /// <summary>
        /// The setter clears the internal list and adds each image of the given collection in
        /// order.
        /// </summary>
        public ImageList.ImageCollection Images
        {
            get
            {
                return (imageList1.Images);
            }
            set
            {
                int i = 0;
                imageList1.Images.Clear();
                for (i = 0; i < value.Count; i++)
                {
                    imageList1.Images.Add(value[i]);
                }
            }
        }

        /// <summary>
        /// Changing it does not reformat lines already in the popup; only lines added afterwards
        /// use the new width.
        /// </summary>
        public int SpaceLength
        {
            get
            {
                return _SpaceLength;
            }
            set
            {
                _SpaceLength = value;
            }
        }

        /// <summary>
        /// Read by ShowText at the next selection to choose between code, name or the combined
        /// line.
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
        /// Any string may be used; every occurrence in the typed text splits the pattern.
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
        /// For example, with 2 a single typed character does not search, while two or more do.
        /// </summary>
        public int MinMatchLength
        {
            get
            {
                return _MinMatchLength;
            }
            set
            {
                _MinMatchLength = value;
            }
        }

        /// <summary>
        /// The three custom styles map onto two base styles. DropText and DropDown are both
        /// editable, and they differ only in how ShowText and OnKeyDown treat an empty selection
        /// and Enter.
        /// </summary>
        public DropDownType DropDownStyle
        {
            get
            {
                return _DropDownStyle;
            }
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
        /// -2 while the popup is hidden, so callers can tell "popup closed" apart from -1, "open
        /// with no highlighted line".
        /// </summary>
        public int MatchIndex
        {
            get
            {
                if (ShowValue == true)
                {
                    return this.ListForm.listBox1.SelectedIndex;
                }
                return -2;
            }
        }

        /// <summary>
        /// The setter accepts -1 through Count-1. It hides the popup, rewrites the text and raises
        /// SelectedItemChanged only when the index really changed and a handler is attached.
        /// oldindex is updated in either case.
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                HideListForm();
                // With three items, 3 or -2 throws, while -1 is accepted and clears the selection.
                if (value >= this.items.Count || value < -1)
                {
                    throw (new Exception("指定的索引值无效！" + value.ToString()));
                }
                else
                {
                    selectedindex = value;
                    // Captured before ShowText overwrites the text, so TextItemChanged receives
                    // what the user typed.
                    string preText = Text;
                    ShowText();
                    //推发SelectedItemChanged事件
                    if (SelectedItemChanged != null && selectedindex != oldindex)
                    {
                        SelectedItemChanged(oldindex, selectedindex);
                        oldindex = value;
                    }
                    else
                    {
                        oldindex = value;
                    }
                    // Raised only for key-driven commits, and never when the previous text was
                    // empty.
                    if (TextItemChanged != null && isTextItemChanged == true && preText != "")
                    {
                        TextItemChanged(preText);
                    }
                    // Cleared even when no event was raised, so a later non-key change does not
                    // report stale text.
                    isTextItemChanged = false;
                }
            }
            get
            {
                return selectedindex;
            }
        }

        /// <summary>
        /// Returns an empty ItemStruct(0, "", "") when nothing is selected. The bound check uses
        /// the popup line count, which matches the item count because the two lists are kept
        /// aligned.
        /// </summary>
        [Browsable(false)]
        public ItemStruct SelectedItem
        {
            get
            {
                if (selectedindex != -1 && selectedindex < this.ListForm.listBox1.Items.Count)
                {
                    return items[selectedindex];
                }
                else
                {
                    return new ItemStruct(0, "", "");
                }
            }
            set
            {
                HideListForm();
                // Whatever IndexOf returns becomes the selection without a range check; the rest
                // mirrors the SelectedIndex setter.
                selectedindex = this.items.IndexOf(value);
                string preText = Text;
                ShowText();
                //推发SelectedItemChanged事件
                if (SelectedItemChanged != null && this.selectedindex != oldindex)
                {
                    SelectedItemChanged(oldindex, selectedindex);
                    oldindex = selectedindex;
                }
                else
                {
                    oldindex = selectedindex;
                }
                if (TextItemChanged != null && isTextItemChanged == true && preText != "")
                {
                    // Unlike the SelectedIndex setter, the flag is cleared here only when the
                    // event is actually raised.
                    isTextItemChanged = false;
                    TextItemChanged(preText);
                }
            }
        }

        /// <summary>
        /// Visible serialization makes the designer write the item collection's contents into the
        /// form's code.
        /// </summary>
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public ComboBoxItemCollection Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// The setter seeds the base list with just this string so the base control can display it
        /// even in DropDownList style. For non-DropText styles, a non-empty value then selects the
        /// first matching item, or clears the selection when FindItem returns -1.
        /// </summary>
        public new string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Returning early skips the search, the selection change and its events when
                // nothing changed.
                if (base.Text == value) return;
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
        #endregion

        #region Win32API函数
        /// <summary>
        /// Window and region handles are passed as int and obtained with Handle.ToInt32().
        /// </summary>
        [DllImport("user32")]
        private static extern int GetWindowRect(int hwnd, RECT lpRect);
        [DllImport("user32")]
        private static extern int SetWindowRgn(int hwnd, int hRgn, bool bRedraw);
        [DllImport("gdi32")]
        private static extern int CreateRectRgn(int X1, int Y1, int X2, int Y2);
        [DllImport("user32")]
        private static extern int GetFocus();
        [DllImport("user32")]
        private static extern int SetFocus(int hwnd);
        [DllImport("user32", EntryPoint = "SendMessageA")]
        private static extern int SendMessage
        (int hwnd, int wMsg, int wParam, int lParam);
        #endregion
        #region 构造函数，析构函数
        /// <summary>
        /// InitializeComponent must run first because it creates the timer and the image list. The
        /// collection events are wired before the popup exists, and the popup must exist before its
        /// list-box handlers are attached. ChangeBorder reads Handle, which creates the window
        /// handle in the constructor.
        /// </summary>
        public ComboBox()
        {
            InitializeComponent();
            //作自定义绑定和函数指向；
            items.RemoveItem += new ComboBoxItemCollection.RemoveItemEvent(Items_RemoveItem);
            items.AddItem += new ComboBoxItemCollection.AddItemEvent(Items_AddItem);
            items.InsertItem += new ComboBoxItemCollection.InsertItemEvent(Items_InsertItem);
            ListForm = new ComboBoxForm();
            //重新绑定一些函数
            this.LostFocus += new EventHandler(LCombo_LostFocus);
            ListForm.listBox1.LostFocus += new EventHandler(LCombo_LostFocus);
            ListForm.listBox1.MouseUp += new MouseEventHandler(listBox1_MouseUp);
            ListForm.listBox1.MouseMove += new MouseEventHandler(LCombo_MouseMove);
            ListForm.listBox1.MouseLeave += new EventHandler(LCombo_MouseLeave);
            ListForm.listBox1.MouseDown += new MouseEventHandler(listBox1_MouseDown);
            ListForm.listBox1.KeyDown += new KeyEventHandler(listBox1_KeyDown);
            ChangeBorder();
        }
        /// <summary>
        /// Disposes the designer container, which owns the image list, and the item collection
        /// before the base control.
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
        #endregion
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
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
        #endregion
        #region 消息处理函数；
        /// <summary>
        /// Three modes. With the popup closed in a non-DropText style, Enter commits the first
        /// match. With the popup closed in DropText, Enter does nothing. With the popup open,
        /// navigation keys drive the popup list. In every mode, any other key opens the popup.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            isTextItemChanged = false;
            if (ShowValue == false && DropDownStyle != DropDownType.DropText)
            {
                switch (e.KeyCode)
                {
                    case Keys.Return:
                        isTextItemChanged = true;
                        // FindItem(0) returns -1 when nothing matches, so Enter with unmatched
                        // text clears the selection.
                        SelectedIndex = FindItem(0);
                        //my hwnd
                        IntPtr hwnd = this.Handle;
                        // SendMessage is synchronous, so both messages are handled by this
                        // control's WndProc before OnKeyDown continues.
                        SendMessage(hwnd.ToInt32(), WM_KILLFOCUS, 0, 0);
                        IntPtr hwnd2 = this.Handle;
                        SendMessage(hwnd2.ToInt32(), WM_PAINT, 0, 0);
                        break;
                    default:
                        ShowListForm();
                        break;
                }
                base.OnKeyDown(e);
            }
            else
            {
                //非自动匹配
                if (ShowValue == false && DropDownStyle == DropDownType.DropText)
                {
                    // DropText keeps typed text as free text, so Enter neither searches nor
                    // commits here.
                    switch (e.KeyCode)
                    {
                        case Keys.Return:
                            break;
                        default:
                            ShowListForm();
                            break;
                    }
                    base.OnKeyDown(e);
                }
                else
                {
                    //自动匹配下,当下拉框显示状态
                    switch (e.KeyCode)
                    {
                        // Searches again from the line after the highlight. With no highlight it
                        // starts at 0, and from the last line the start is past the end, so the
                        // highlight is cleared.
                        case Keys.F3:
                            FindItem(ListForm.listBox1.SelectedIndex + 1);//从下一个开始
                            break;
                    }
                    // These keys are not passed to the base, so the caret in the edit does not
                    // move. They are posted to the list box instead, which moves its highlight. An
                    // Enter sent this way arrives in listBox1_KeyDown and commits the highlighted
                    // line.
                    switch (e.KeyCode)
                    {
                        case Keys.Return:
                        case Keys.PageUp:
                        case Keys.PageDown:
                        case Keys.End:
                        case Keys.Home:
                        case Keys.Up:
                        case Keys.Down:
                            isTextItemChanged = true;
                            // The Keys value is the virtual-key code the list box expects as
                            // wParam; for example, Keys.Down is 40.
                            SendMessage(ListForm.listBox1.Handle.ToInt32(), WM_KEYDOWN, Convert.ToInt32(e.KeyCode), 0);
                            break;
                        default:
                            base.OnKeyDown(e);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Every paint reapplies the border region, so the clipping follows resizes. Left-button
        /// down and double-click messages never reach the base class; they only toggle the popup,
        /// so the base list never opens from the mouse.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0xF://绘制
                    ChangeBorder();//随时控制边框的绘画；
                    base.WndProc(ref m);
                    break;
                case 0x0154:
                    break;
                case 0x0203://鼠标双击,
                case 0x201://鼠标按下；
                    if (ShowValue == true)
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
        #endregion
        #region 自定义消息
        private void LCombo_MouseLeave(object sender, EventArgs e)
        {
        }

        private void LCombo_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// A press whose list-box-relative point lies outside the list box bounds and also beyond
        /// the control's height or width restores the previous selection, which also hides the
        /// popup.
        /// </summary>
        private void listBox1_MouseDown(object sender, MouseEventArgs e)
        {

            if (e.X > ListForm.listBox1.Left + ListForm.listBox1.Width || e.Y > ListForm.listBox1.Top + ListForm.listBox1.Height || e.X < ListForm.listBox1.Left || e.Y < ListForm.listBox1.Top)
            {
                if (e.Y<-this.Height || e.Y>this.Height || e.X>this.Width || e.X < this.Left)
                {
                     SelectedIndex = oldindex;
                }
            }
        }
        /// <summary>
        /// Toggles the same popup as a click, so the base drop-down event never shows the built-in
        /// list.
        /// </summary>
        private void LCombo_DropDown(object sender, EventArgs e)
        {
            if (ShowValue == true)
            {
                HideListForm();
            }
            else
            {
                ShowListForm();
            }
            ChangeBorder();
        }

        /// <summary>
        /// Only updates the popup highlight; the selection itself changes only when a line is
        /// committed.
        /// </summary>
        private void LCombo_TextChanged(object sender, EventArgs e)
        {
            if (ShowValue == true)
            {
                if (MinMatchLength == 0 || Text.Length >= MinMatchLength)
                {
                    FindItem(0);
                }
            }
        }

        /// <summary>
        /// Commits the highlighted line, or clears the selection when nothing is highlighted, then
        /// returns focus to the control. listBox1_KeyDown calls it with null arguments, so it must
        /// not read sender or e.
        /// </summary>
        private void listBox1_MouseUp(object sender, MouseEventArgs e)
        {
            SelectedIndex = ListForm.listBox1.SelectedIndex;
            this.Focus();
        }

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
        /// GetFocus returns the handle focused on this thread. When focus went to neither the
        /// control nor the popup list, the text is rewritten from the current selection, discarding
        /// typed text, except in DropText, which keeps free text. Any exception is swallowed.
        /// </summary>
        private void LCombo_LostFocus(object sender, EventArgs e)
        {
            int focus = GetFocus();
            try
            {
                if (focus != this.Handle.ToInt32() && focus != ListForm.listBox1.Handle.ToInt32())
                {
                    if (DropDownStyle != DropDownType.DropText)
                    {
                        ShowText();
                    }
                }
            }
            catch
            { }
        }

        #endregion
        #region 绑定ItemsCollection相关函数：
        /// <summary>
        /// An index of -1 means the whole collection was cleared. Removing the selected item also
        /// resets both indexes, and removing an earlier item moves them down with their item. The
        /// popup list is cleared entirely when the index is -1; otherwise its line at that index is
        /// removed, so it stays in step with the collection.
        /// </summary>
        private void Items_RemoveItem(int RemoveIndex)
        {
            if (RemoveIndex == -1 || selectedindex == RemoveIndex)
            {
                base.Items.Clear();
                oldindex = -1;
                selectedindex = -1;
                if (RemoveIndex == -1)
                {
                    ListForm.listBox1.Items.Clear();
                    // Places the caret after the remaining text with nothing selected.
                    Select(Text.Length, 0);
                }
            }
            else if (RemoveIndex < selectedindex)
            {
                // For example, with selection 4 and oldindex 4, removing index 2 makes both 3, so
                // they still point at the same item.
                selectedindex--;
                if (RemoveIndex < oldindex)
                {
                    oldindex--;
                }
            }
            if (RemoveIndex != -1)
            {
                // Runs after the index adjustment, so the popup line at the same index is removed;
                // a full clear was already handled above.
                ListForm.listBox1.Items.RemoveAt(RemoveIndex);
            }
            // While the popup is open, it is resized to the new line count, and the search is
            // rerun when text is present but neither a selection nor a highlight exists.
            if (ShowValue == true)
            {
                ChangeListFormSize();
                if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
                {
                    FindItem(0);
                }
            }
        }
        /// <summary>
        /// The popup is a separate form, so clicks elsewhere would not close it by themselves.
        /// While any mouse button is held, a pointer outside both the control and the popup, in
        /// screen coordinates with inclusive edges, hides it.
        /// </summary>
        private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (MouseButtons != MouseButtons.None)
            {
                Point pt = Control.MousePosition;
                Rectangle ControlBox = this.RectangleToScreen(this.ClientRectangle), ListBox = ListForm.RectangleToScreen(ListForm.ClientRectangle);
                if (!((pt.X <= ControlBox.Right && pt.X >= ControlBox.X) && (pt.Y <= ControlBox.Bottom && pt.Y >= ControlBox.Top)) && !((pt.X <= ListBox.Right && pt.X >= ListBox.X) && (pt.Y <= ListBox.Bottom && pt.Y >= ListBox.Top)))
                {
                    HideListForm();
                }
            }
        }
        /// <summary>
        /// Appends the formatted line; its padding uses GetMaxCodeLength as it is at the time of
        /// this call.
        /// </summary>
        private void Items_AddItem(int id, string code, string name)
        {
            AddData(id, code, name);
            if (ShowValue == true)
            {
                ChangeListFormSize();
                if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
                {
                    FindItem(0);
                }
            }
        }

        /// <summary>
        /// Inserts at the same index as the collection so popup lines stay aligned with items.
        /// </summary>
        private void Items_InsertItem(int index, int id, string code, string name)
        {
            InsertData(index, id, code, name);
            if (ShowValue == true)
            {
                ChangeListFormSize();
                if (Text != "" && SelectedIndex == -1 && ListForm.listBox1.SelectedIndex == -1)
                {
                    FindItem(0);
                }
            }
        }
        #endregion
        #region 自定义函数及方法；
        #region 自定义函数；
        /// <summary>
        /// 按显示方式显示选中项的文本
        /// </summary>
        private void ShowText()
        {
            // DropText changes the text only when a selection exists, so typed text survives a
            // cleared selection. DropDown always writes, giving empty code or name when nothing is
            // selected. DropDownList reduces the base list to one entry and selects it, because
            // that style can only display text that is in its list.
            switch (_DropDownStyle)
            {
                case DropDownType.DropText:
                    if (SelectedIndex > -1)
                    {
                        switch (_ShowTextStyle)
                        {
                            case ShowTextType.All:
                                base.Text = SelectedItem.ToString(_SpaceLength);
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
                            base.Text = SelectedItem.ToString(_SpaceLength);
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
                            base.Items.Add(SelectedItem.ToString(_SpaceLength));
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
        /// Concatenates the code of each UTF-16 char in order, one result per char; for example,
        /// "ab" gives "AB".
        /// </summary>
        private string GetSpellCode(string CnStr)
        {
            string strTemp = "";
            int iLen = CnStr.Length;
            int i = 0;
            for (i = 0; i <= iLen - 1; i++)
            {
                strTemp += this.GetCharSpellCode(CnStr.Substring(i, 1));
            }
            return strTemp;
        }
        /// <summary>
        /// Maps one character to an upper-case initial letter. Characters that encode to a single
        /// byte in GB2312 (code page 936) are upper-cased and returned as they are. Two-byte
        /// characters are looked up by the ranges below, and anything outside those ranges gives
        /// "?".
        /// </summary>
        private string GetCharSpellCode(string CnChar)
        {
            long iCnChar;
            // Code page 936 must be available to Encoding.GetEncoding for this call to succeed.
            byte[] ZW = System.Text.Encoding.GetEncoding(936).GetBytes(CnChar);
            //单子节，直接返回。 
            if (ZW.Length == 1)
            {
                return CnChar.ToUpper();
            }
            else
            {
                // 双子节，根据国标码查询。 
                int i1 = (short)(ZW[0]);
                int i2 = (short)(ZW[1]);
                // Combines lead and trail bytes into one number. For example, bytes 176 and 161
                // give 176 * 256 + 161 = 45217, which falls in the first range and returns "A".
                iCnChar = i1 * 256 + i2;
            }
            if ((iCnChar >= 45217) && (iCnChar <= 45252))
            {
                return "A";
            }
            else if ((iCnChar >= 45253) && (iCnChar <= 45760))
            {
                return "B";
            }
            else if ((iCnChar >= 45761) && (iCnChar <= 46317))
            {
                return "C";
            }
            else if ((iCnChar >= 46318) && (iCnChar <= 46825))
            {
                return "D";
            }
            else if ((iCnChar >= 46826) && (iCnChar <= 47009))
            {
                return "E";
            }
            else if ((iCnChar >= 47010) && (iCnChar <= 47296))
            {
                return "F";
            }
            else if ((iCnChar >= 47297) && (iCnChar <= 47613))
            {
                return "G";
            }
            else if ((iCnChar >= 47614) && (iCnChar <= 48118))
            {
                return "H";
            }
            else if ((iCnChar >= 48119) && (iCnChar <= 49061))
            {
                return "J";
            }
            else if ((iCnChar >= 49062) && (iCnChar <= 49323))
            {
                return "K";
            }
            else if ((iCnChar >= 49324) && (iCnChar <= 49895))
            {
                return "L";
            }
            else if ((iCnChar >= 49896) && (iCnChar <= 50370))
            {
                return "M";
            }
            else if ((iCnChar >= 50371) && (iCnChar <= 50613))
            {
                return "N";
            }
            else if ((iCnChar >= 50614) && (iCnChar <= 50621))
            {
                return "O";
            }
            else if ((iCnChar >= 50622) && (iCnChar <= 50905))
            {
                return "P";
            }
            else if ((iCnChar >= 50906) && (iCnChar <= 51386))
            {
                return "Q";
            }
            else if ((iCnChar >= 51387) && (iCnChar <= 51445))
            {
                return "R";
            }
            else if ((iCnChar >= 51446) && (iCnChar <= 52217))
            {
                return "S";
            }
            else if ((iCnChar >= 52218) && (iCnChar <= 52697))
            {
                return "T";
            }
            else if ((iCnChar >= 52698) && (iCnChar <= 52979))
            {
                return "W";
            }
            else if ((iCnChar >= 52980) && (iCnChar <= 53640))
            {
                return "X";
            }
            else if ((iCnChar >= 53689) && (iCnChar <= 54480))
            {
                return "Y";
            }
            else if ((iCnChar >= 54481) && (iCnChar <= 55289))
            {
                return "Z";
            }
            return "?";
        }

        /// <summary>
        /// Tests the lines from StartIndex onward, both as written and as their GetSpellCode
        /// letters, so initials can match. The first hit is highlighted and its index returned. No
        /// hit, an out-of-range start, an empty list or empty text clears the highlight and returns
        /// -1.
        /// </summary>
        int FindItem(int StartIndex)
        {
            string MatchString = Text;
            // The text between wildcards is escaped so that it matches literally, and each
            // wildcard becomes one or more word characters. For example, with the default "*",
            // the text "A*1" becomes the pattern "A\w{1,}1". The match may fall anywhere in the
            // line.
            MatchString = string.Join("\\w{1,}", Array.ConvertAll(MatchString.Split(new string[] { this.Wildcard }, StringSplitOptions.None), Regex.Escape));
            // IgnoreCase lets lower-case input match the upper-case letter codes. Because a
            // wildcard needs at least one word character, "A*1" matches "AB1" but not "A1".
            Regex rPattern = new Regex(MatchString, RegexOptions.IgnoreCase);
            if (StartIndex < 0 || StartIndex >= ListForm.listBox1.Items.Count)
            {
                ListForm.listBox1.SelectedIndex = -1;
            }
            else
                if (ListForm.listBox1.Items.Count > 0 && Text.Length > 0)
            {
                for (int i = StartIndex; i < ListForm.listBox1.Items.Count; i++)
                {
                    if (rPattern.IsMatch(ListForm.listBox1.Items[i].ToString()) || rPattern.IsMatch(GetSpellCode(ListForm.listBox1.Items[i].ToString())))
                    {
                        ListForm.listBox1.SelectedIndex = i;
                        return i;
                    }
                }
                ListForm.listBox1.SelectedIndex = -1;
            }
            else
            {
                ListForm.listBox1.SelectedIndex = -1; ;
            }
            return -1;
        }

        /// <summary>
        /// Clips the window to a region: Fixed3D keeps the full rectangle, FixedSingle trims 1
        /// pixel and None trims 2 pixels from each side. For example, a 120x21 control with None
        /// keeps (2,2)-(118,19).
        /// </summary>
        private void ChangeBorder()
        {
            RECT lBox;
            lBox = new RECT();
            // Left and Top are zero, so Right - Left and Bottom - Top are simply Width and Height.
            lBox.Left = 0; lBox.Top = 0; lBox.Right = Width; lBox.Bottom = Height;
            switch (border)
            {
                case BorderStyle.Fixed3D:
                    IntPtr RFhandle = this.Handle;
                    SetWindowRgn(RFhandle.ToInt32(), CreateRectRgn(0, 0, lBox.Right - lBox.Left, lBox.Bottom - lBox.Top), true);
                    break;
                case BorderStyle.FixedSingle:
                    IntPtr SFhandle = this.Handle;
                    SetWindowRgn(SFhandle.ToInt32(), CreateRectRgn(1, 1, lBox.Right - lBox.Left - 1, lBox.Bottom - lBox.Top - 1), true);
                    break;
                case BorderStyle.None:
                    SetWindowRgn(this.Handle.ToInt32(), CreateRectRgn(2, 2, lBox.Right - lBox.Left - 2, lBox.Bottom - lBox.Top - 2), true);
                    break;
            }

        }

        /// <summary>
        /// Rebuilds every popup line from the collection, recomputing each line's padding from the
        /// current values.
        /// </summary>
        private void AddData()
        {
            ListForm.listBox1.Items.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                AddData(items[i].id, items[i].code, items[i].name);
            }
        }

        private void AddData(int id, string code, string name)
        {
            // For example, with GetMaxCodeLength 4, code "AB" and SpaceLength 5, the line is "AB"
            // plus 7 spaces, and the name starts after 9 characters.
            ListForm.listBox1.Items.Add(code + new string(' ', items.GetMaxCodeLength - code.Length + _SpaceLength) + name);
        }


        private void InsertData(int index, int id, string code, string name)
        {
            // Same formatting as AddData, placed at the given index.
            ListForm.listBox1.Items.Insert(index, code + new string(' ', items.GetMaxCodeLength - code.Length + _SpaceLength) + name);
        }

        /// <summary>
        /// 窗体隐藏，取消下拉列表显示
        /// </summary>
        private void HideListForm()
        {

            // Focus held by the popup list is moved back to the control before hiding. The popup
            // is then hidden, the flag cleared and the timer stopped. Every selection change
            // passes through here first.
            int focus = GetFocus();
            if (focus == this.Handle.ToInt32() || focus == ListForm.listBox1.Handle.ToInt32())
            {
                this.Focus();
            }
            ListForm.Hide();
            ShowValue = false;
            timer1.Enabled = false;
        }

        /// <summary>
        /// 调整下拉窗体的位置和大小
        /// </summary>
        private void ChangeListFormSize()
        {
            ///屏幕坐标是相对坐标，此处描述绝对坐标；
            screen = this.Parent.PointToScreen(this.Location);
            // Places the popup at the control's lower-left corner in screen coordinates.
            screen = new Point(screen.X, screen.Y + this.Height); ////绘制位置是从当前组件的左下角开始；，Y轴方向自下记上
            ListForm.Location = screen;
            ListForm.Width = this.DropDownWidth;
            int w = this.DropDownWidth;
            ListForm.Owner = this.FindForm();
            ListForm.Show();
            int h;
            // For example, with ItemHeight 13 and MaxDropDownItems 8, 20 lines give 13 * 8 + 2 =
            // 106, 3 lines give 41, and an empty list still gets one row, 15.
            if (ListForm.listBox1.Items.Count > this.MaxDropDownItems)
            {
                ListForm.Height = ListForm.listBox1.ItemHeight * this.MaxDropDownItems + 2;
                h = ListForm.listBox1.ItemHeight * this.MaxDropDownItems + 2;
            }
            else
            {
                if (ListForm.listBox1.Items.Count == 0)
                {
                    ListForm.Height = ListForm.listBox1.ItemHeight + 2;
                    h = ListForm.listBox1.ItemHeight + 2;
                }
                else
                {
                    ListForm.Height = ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count + 2;
                    h = ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count + 2;
                }
            }
            ListForm.Size = new Size(w, h);
            // Flips the popup above the control when it would pass the bottom of the primary
            // screen's working area. For example, with the control's bottom at y 700, Height 21
            // and popup 106, the new Y is 573, so the popup ends at 679, the control's top.
            if (screen.Y + ListForm.Height > Screen.PrimaryScreen.WorkingArea.Bottom)
            {
                screen.Y = screen.Y - this.Height - ListForm.Height;
                ListForm.Location = screen;
            }
            ListForm.Owner = this.FindForm();///设置父类窗体；
            // Highlights the committed selection when it is a valid line, otherwise nothing.
            if (selectedindex < 0 || selectedindex >= ListForm.listBox1.Items.Count)
            {
                ListForm.listBox1.SelectedIndex = -1;
            }
            else
            {
                ListForm.listBox1.SelectedIndex = selectedindex;
            }
            ListForm.Width = this.DropDownWidth;
            ListForm.Show();
        }

        /// <summary>
        /// Same placement and sizing as ChangeListFormSize. It also returns focus to the control so
        /// typing continues in the edit, marks the popup as shown and starts the outside-click
        /// timer.
        /// </summary>
        private void ShowListForm()
        {
            ///屏幕坐标是相对坐标，此处描述绝对坐标；
            screen = this.Parent.PointToScreen(this.Location);
            screen = new Point(screen.X, screen.Y + this.Height); ////绘制位置是从当前组件的左下角开始；，Y轴方向自下记上
            ListForm.Location = screen;
            ListForm.Width = this.DropDownWidth;
            int w = this.DropDownWidth;
            ListForm.Owner = this.FindForm();
            ListForm.Show();
            int h;
            if (ListForm.listBox1.Items.Count > this.MaxDropDownItems)
            {
                ListForm.Height = ListForm.listBox1.ItemHeight * this.MaxDropDownItems + 2;
                h = ListForm.listBox1.ItemHeight * this.MaxDropDownItems + 2;
            }
            else
            {
                if (ListForm.listBox1.Items.Count == 0)
                {
                    ListForm.Height = ListForm.listBox1.ItemHeight + 2;
                    h = ListForm.listBox1.ItemHeight + 2;
                }
                else
                {
                    ListForm.Height = ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count + 2;
                    h = ListForm.listBox1.ItemHeight * ListForm.listBox1.Items.Count + 2;
                }
            }
            ListForm.Size = new Size(w, h);
            if (screen.Y + ListForm.Height > Screen.PrimaryScreen.WorkingArea.Bottom)
            {
                screen.Y = screen.Y - this.Height - ListForm.Height;
                ListForm.Location = screen;
            }
            ListForm.Owner = this.FindForm();///设置父类窗体；
            if (selectedindex < 0 || selectedindex >= ListForm.listBox1.Items.Count)
            {
                ListForm.listBox1.SelectedIndex = -1;
            }
            else
            {
                ListForm.listBox1.SelectedIndex = selectedindex;
            }
            ListForm.Width = this.DropDownWidth;
            ListForm.Show();
            // Showing the popup form activates it, so keyboard focus is taken back here.
            this.Focus();
            ShowValue = true;
            timer1.Enabled = true;
        }
        #endregion
        #endregion
    }
}
