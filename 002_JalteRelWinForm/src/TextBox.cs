using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 文本框。TextType为Number时只接受数字、小数点和负号，内容为空时为"0"，
	/// 设置文本或离开时按FormatString（如"0.00"）显示。
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox
	{
		private TextType _TextType = TextType.String;
		private string _FormatString = "";

		[DefaultValue(TextType.String)]
		public TextType TextType
		{
			get { return _TextType; }
			set
			{
				_TextType = value;
				base.Text = Format(base.Text);
			}
		}

		[DefaultValue("")]
		public string FormatString
		{
			get { return _FormatString; }
			set
			{
				_FormatString = value;
				base.Text = Format(base.Text);
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set { base.Text = Format(value); }
		}

		/// <summary>
		/// A number is shown in FormatString; text that is not a number, or any text of a String
		/// box, is kept as it is.
		/// </summary>
		private string Format(string text)
		{
			double number;
			if (_TextType == TextType.Number && _FormatString != "" && double.TryParse(text, out number))
				return number.ToString(_FormatString);
			return text;
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (_TextType == TextType.Number && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.' && e.KeyChar != '-')
				e.Handled = true;
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// An emptied number box reads "0", so callers can always parse it; the "0" is
			// selected, so the next key replaces it.
			if (_TextType == TextType.Number && base.Text.Trim() == "")
			{
				base.Text = "0";
				SelectAll();
				return;
			}
			base.OnTextChanged(e);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.Text = Format(base.Text);
			base.OnLeave(e);
		}
	}
}
