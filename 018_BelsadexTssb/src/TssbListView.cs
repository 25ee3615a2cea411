using System;
using System.Data;
using System.Windows.Forms;

namespace Belsadex.Tssb
{
    /// <summary>
    /// 把数据表的行显示到ListView中(本程序集的列表窗口共用)
    /// </summary>
    internal static class TssbListView
    {
        /// <summary>
        /// columns 依次为 列名,标题；columns 为空时显示数据表的全部列。每行的 Tag 为其 DataRow。
        /// </summary>
        public static void Fill(ListView view, DataTable table, params string[] columns)
        {
            view.BeginUpdate();
            view.Columns.Clear();
            view.Items.Clear();
            if (columns.Length == 0)
            {
                columns = new string[table.Columns.Count * 2];
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    columns[i * 2] = table.Columns[i].ColumnName;
                    columns[i * 2 + 1] = table.Columns[i].Caption;
                }
            }
            for (int i = 0; i < columns.Length; i += 2)
                view.Columns.Add(columns[i + 1], 100);
            foreach (DataRow row in table.Rows)
            {
                string[] values = new string[columns.Length / 2];
                for (int i = 0; i < columns.Length; i += 2)
                    values[i / 2] = table.Columns.Contains(columns[i]) ? Convert.ToString(row[columns[i]]) : "";
                ListViewItem item = new ListViewItem(values);
                item.Tag = row;
                view.Items.Add(item);
            }
            view.EndUpdate();
        }

        /// <summary>
        /// 充满窗口的列表
        /// </summary>
        public static ListView Create()
        {
            ListView view = new ListView();
            view.Dock = DockStyle.Fill;
            view.FullRowSelect = true;
            view.GridLines = true;
            view.HideSelection = false;
            view.MultiSelect = false;
            view.View = View.Details;
            return view;
        }

        /// <summary>
        /// 窗口底部的按钮条
        /// </summary>
        public static FlowLayoutPanel CreateButtons(params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Bottom;
            panel.FlowDirection = FlowDirection.RightToLeft;
            panel.Height = 36;
            foreach (Button button in buttons)
            {
                button.Size = new System.Drawing.Size(75, 24);
                panel.Controls.Add(button);
            }
            return panel;
        }
    }
}
