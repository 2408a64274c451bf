using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Lets the user pick one kind out of groups of kinds (interface types, Modbus slave types).
	/// The groups are the top nodes of a tree, their kinds the nodes under them; OK is possible
	/// only with a kind selected, and GetInterfaceType gives that kind.
	/// </summary>
	public class FormSelectInterface : Form
	{
		private const int DEFAULT_HEIGHT = 400;

		private readonly TreeView trvInterfaces;
		private readonly Button btnOk;
		private readonly Button btnCancel;
		private int mInterfaceType = -1;

		public FormSelectInterface(List<InterfaceGroup> groups, string title, string caption)
			: this(groups, title, caption, DEFAULT_HEIGHT)
		{
		}

		public FormSelectInterface(List<InterfaceGroup> groups, string title, string caption, int height)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, Math.Max(height, 150));

			Label lblCaption = new Label { Text = caption, Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0) };
			trvInterfaces = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
			Panel pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
			btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false, Size = new Size(80, 26), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Size = new Size(80, 26), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			btnCancel.Location = new Point(pnlButtons.Width - btnCancel.Width - 8, 7);
			btnOk.Location = new Point(btnCancel.Left - btnOk.Width - 8, 7);
			pnlButtons.Controls.Add(btnOk);
			pnlButtons.Controls.Add(btnCancel);

			Controls.Add(trvInterfaces);
			Controls.Add(lblCaption);
			Controls.Add(pnlButtons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;

			foreach (InterfaceGroup group in groups)
			{
				TreeNode groupNode = new TreeNode(group.mName);
				foreach (KeyValuePair<int, string> item in group.mItems)
				{
					groupNode.Nodes.Add(new TreeNode(item.Value) { Tag = item.Key });
				}
				trvInterfaces.Nodes.Add(groupNode);
				if (group.mExpanded)
				{
					groupNode.Expand();
				}
			}

			trvInterfaces.AfterSelect += trvInterfaces_AfterSelect;
			trvInterfaces.NodeMouseDoubleClick += trvInterfaces_NodeMouseDoubleClick;
		}

		/// <summary>
		/// The chosen kind, -1 when none is chosen.
		/// </summary>
		public int GetInterfaceType()
		{
			return mInterfaceType;
		}

		private void trvInterfaces_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Only a kind node carries a Tag; selecting a group heading chooses nothing.
			mInterfaceType = e.Node.Tag is int ? (int)e.Node.Tag : -1;
			btnOk.Enabled = mInterfaceType != -1;
		}

		private void trvInterfaces_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Tag is int)
			{
				mInterfaceType = (int)e.Node.Tag;
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
