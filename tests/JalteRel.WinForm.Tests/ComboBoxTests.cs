using System.Collections.Generic;
using JalteRel.WinForm;
using Xunit;

namespace JalteRel.WinForm.Tests
{
    public class ComboBoxTests
    {
        private static ComboBox Create()
        {
            ComboBox combo = new ComboBox();
            combo.Items.Add(1, "001", "北京");
            combo.Items.Add(2, "002", "上海");
            combo.Items.Add(3, "003", "广州");
            return combo;
        }

        [Theory]
        [InlineData("002", 1)]      // code
        [InlineData("广州", 2)]     // name
        [InlineData("sh", 1)]       // pinyin initials of 上海 (GB2312 ranges)
        [InlineData("0*3", 2)]      // wildcard
        [InlineData("zz", -1)]
        public void TypedTextSelectsTheMatchingItem(string text, int index)
        {
            using (ComboBox combo = Create())
            {
                List<string> changes = new List<string>();
                combo.SelectedItemChanged += (oldIndex, newIndex) => changes.Add(oldIndex + ">" + newIndex);

                combo.Text = text;

                Assert.Equal(index, combo.SelectedIndex);
                Assert.Equal(index < 0 ? "" : "00" + (index + 1), combo.SelectedItem.code);
                Assert.Equal(index < 0 ? new string[0] : new[] { "-1>" + index }, changes);
            }
        }

        [Fact]
        public void RemovedItemIsNoLongerMatched()
        {
            using (ComboBox combo = Create())
            {
                combo.Items.RemoveAt(0);
                combo.Text = "003";
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Equal(3, combo.SelectedItem.id);
            }
        }

        [Fact]
        public void TypedBracketIsMatchedLiterally()
        {
            using (ComboBox combo = Create())
            {
                combo.Items.Add(4, "004", "天津(港)");
                combo.Text = "(港";
                Assert.Equal(3, combo.SelectedIndex);
                Assert.Equal("004", combo.SelectedItem.code);
            }
        }

        [Fact]
        public void RemovingAnEarlierItemKeepsTheSelectedItem()
        {
            using (ComboBox combo = Create())
            {
                combo.Text = "003";
                combo.Items.RemoveAt(0);
                Assert.Equal(1, combo.SelectedIndex);
                Assert.Equal("003", combo.SelectedItem.code);
            }
        }
    }
}
