using JalteRel.WinForm;
using Xunit;

namespace JalteRel.WinForm.Tests
{
    public class TextBoxTests
    {
        [Theory]
        [InlineData(TextType.Number, "0.00", "0", "3.14159", "0.00", "3.14")]
        [InlineData(TextType.Number, "0.00000", "1.5", "2", "1.50000", "2.00000")]
        [InlineData(TextType.Number, "", "1.5", "3.14159", "1.5", "3.14159")]
        [InlineData(TextType.String, "0.00", "0", "3.14159", "0", "3.14159")]
        public void NumberBoxShowsItsFormat(TextType type, string format, string designText, string text, string shownAfterDesign, string shown)
        {
            using (TextBox box = new TextBox())
            {
                // The order the forms' designer code sets them in.
                box.FormatString = format;
                box.Text = designText;
                box.TextType = type;
                Assert.Equal(shownAfterDesign, box.Text);

                box.Text = text;
                Assert.Equal(shown, box.Text);
            }
        }
    }
}
