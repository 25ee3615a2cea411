using System;
using System.Linq;
using System.Windows.Forms;
using JalteRel.WinForm;
using Xunit;

namespace JalteRel.WinForm.Tests
{
    public class ListViewItemCompareTests
    {
        [Theory]
        [InlineData(ListViewItemCompareType.String, "b,,a,c", ",a,b,c")]
        [InlineData(ListViewItemCompareType.Number, "10,9,,100,-2.5", ",-2.5,9,10,100")]
        [InlineData(ListViewItemCompareType.DateTime, "2024-01-10,2023-12-31,2024-01-02", "2023-12-31,2024-01-02,2024-01-10")]
        public void SortsTheColumnByTypeBothWays(ListViewItemCompareType type, string cells, string ascending)
        {
            ListViewItemCompare compare = new ListViewItemCompare { ColumnIndex = 1, CompareType = type };
            ListViewItem[] items = cells.Split(',').Select(c => new ListViewItem(new[] { "x", c })).ToArray();

            Array.Sort(items, compare);
            Assert.Equal(ascending, string.Join(",", items.Select(i => i.SubItems[1].Text)));

            compare.ConvertSortType();
            Array.Sort(items, compare);
            Assert.Equal(string.Join(",", ascending.Split(',').Reverse()), string.Join(",", items.Select(i => i.SubItems[1].Text)));
        }
    }
}
