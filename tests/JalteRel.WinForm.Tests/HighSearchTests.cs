using System;
using System.Windows.Forms;
using JalteRel.WinForm;
using Xunit;

namespace JalteRel.WinForm.Tests
{
    public class HighSearchTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Opens the filter form on the fields and adds one condition per call the way a user
        /// does: field, operation, value, then the Add button.
        /// </summary>
        private static HighSearch Open(HighSearch.DatabaseType type)
        {
            HighSearch search = new HighSearch(type);
            search.Fields.Add(new Field("名称", "name", "", DataType.String, true, false));
            search.Fields.Add(new Field("数量", "qty", "", DataType.Number, true, false));
            search.Fields.Add(new Field("日期", "rq", "", DataType.Date, true, false));
            search.Fields.Add(new Field("时间", "sj", "", DataType.DateTime, true, false));
            Field customer = new Field("客户", "kh", "", DataType.String, true, false);
            customer.ValueStyle = SearchStyle.DropDownList;
            customer.Values.Add(new FieldValue("奥尼尔", "O'Neil"));
            search.Fields.Add(customer);
            search.Show();
            return search;
        }

        private static void Add(HighSearch search, int field, string operation, Action<HighSearch> setValue)
        {
            Find<System.Windows.Forms.ComboBox>(search, "ComboBox2").SelectedIndex = field;
            System.Windows.Forms.ComboBox operations = Find<System.Windows.Forms.ComboBox>(search, "ComboBox3");
            operations.SelectedIndex = operations.Items.IndexOf(operation);
            setValue(search);
            Find<Button>(search, "AddButton").PerformClick();
        }

        [Theory]
        [InlineData(HighSearch.DatabaseType.SQLServer, 2, "rq = '2024-05-06'")]
        [InlineData(HighSearch.DatabaseType.Access, 2, "rq = #2024-05-06#")]
        [InlineData(HighSearch.DatabaseType.Oracle, 2, "rq = to_date('2024-05-06','yyyy-MM-dd')")]
        [InlineData(HighSearch.DatabaseType.VisualFoxPro, 2, "rq = {^2024-05-06}")]
        [InlineData(HighSearch.DatabaseType.Oracle, 3, "sj = to_date('2024-05-06 13:14:15','yyyy-MM-dd HH:mm:ss')")]
        public void DatesAreWrittenForEachDatabase(HighSearch.DatabaseType type, int field, string where)
        {
            using (HighSearch search = Open(type))
            {
                Add(search, field, "等于", s => Find<DateTimePicker>(s, "DateTimeValue").Value = new DateTime(2024, 5, 6, 13, 14, 15));
                Assert.Equal(where, search.GetWhereSQL());
            }
        }

        [Theory]
        [InlineData(0, "等于", "A'1", "name = 'A''1'")]
        [InlineData(0, "大于", "A'1", "name > 'A''1'")]
        [InlineData(0, "大于等于", "A'1", "name >= 'A''1'")]
        [InlineData(0, "小于等于", "A'1", "name <= 'A''1'")]
        [InlineData(0, "小于", "A'1", "name < 'A''1'")]
        [InlineData(0, "不等于", "A'1", "name <> 'A''1'")]
        [InlineData(0, "包含", "A'1", "name LIKE '%A''1%'")]
        [InlineData(0, "不包含", "A'1", "name NOT LIKE '%A''1%'")]
        [InlineData(0, "始于", "A'1", "name LIKE 'A''1%'")]
        [InlineData(0, "止于", "A'1", "name LIKE '%A''1'")]
        [InlineData(1, "大于", "12", "qty > 12")]
        [InlineData(4, "包含", null, "kh LIKE '%O''Neil%'")]   // value chosen from the field's list
        public void EachOperationBuildsItsCondition(int field, string operation, string value, string where)
        {
            using (HighSearch search = Open(HighSearch.DatabaseType.SQLServer))
            {
                Add(search, field, operation, s => { if (value != null) Find<System.Windows.Forms.ComboBox>(s, "ComboBoxValue").Text = value; });
                Assert.Equal(where, search.GetWhereSQL());
            }
        }

        [Fact]
        public void ListFiltersAreJoinedByTheirLogic()
        {
            using (HighSearch search = Open(HighSearch.DatabaseType.Access))
            {
                Add(search, 0, "包含列表", s => Find<System.Windows.Forms.TextBox>(s, "RangeText").Text = "A01\r\nB'02");
                Find<System.Windows.Forms.ComboBox>(search, "ComboBox1").SelectedIndex = 1; // 或者
                Add(search, 1, "不包含列表", s => Find<System.Windows.Forms.TextBox>(s, "RangeText").Text = "1\r\n\r\n2");
                Assert.Equal("name IN ('A01','B''02') or qty NOT IN (1,2)", search.GetWhereSQL());
            }
        }
    }
}
