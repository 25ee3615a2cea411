using System;
using System.Windows.Forms;

namespace JalteRel.WinForm
{
	/// <summary>
	/// 从字段的树型值（Field.Values及其SubValue）中选择一个节点；节点的Tag为值，Text为显示名。
	/// </summary>
	public class TreeSelectForm : Form
	{
		private TreeView ValueTree;
		private Field _Field;

		public TreeSelectForm()
		{
			ValueTree = new TreeView();
			ValueTree.HideSelection = false;
			ValueTree.Location = new System.Drawing.Point(12, 12);
			ValueTree.Size = new System.Drawing.Size(260, 280);
			ValueTree.DoubleClick += new EventHandler(ValueTree_DoubleClick);
			Button ok = new Button();
			ok.Text = "确定(&E)";
			ok.Location = new System.Drawing.Point(116, 302);
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "取消(&C)";
			cancel.Location = new System.Drawing.Point(197, 302);
			cancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { ValueTree, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(284, 338);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "选择";
		}

		public Field Field
		{
			get { return _Field; }
			set
			{
				_Field = value;
				Text = value.HeaderName;
				ValueTree.Nodes.Clear();
				AddNodes(ValueTree.Nodes, value.Values);
				ValueTree.ExpandAll();
			}
		}

		/// <summary>
		/// 选中的节点，未选时为null。
		/// </summary>
		public TreeNode SelectNode
		{
			get { return ValueTree.SelectedNode; }
		}

		private void AddNodes(TreeNodeCollection nodes, FieldValueCollection values)
		{
			foreach (FieldValue value in values)
			{
				TreeNode node = nodes.Add(value.HeaderName);
				node.Tag = value.Value;
				AddNodes(node.Nodes, value.SubValue);
			}
		}

		private void ValueTree_DoubleClick(object sender, EventArgs e)
		{
			if (ValueTree.SelectedNode != null)
				DialogResult = DialogResult.OK;
		}
	}
}
