/*
 * Builds the editable rows for the devices on one serial output. The base row shows the brand and
 * type and enables Edit only for library types without mCyladex. Each subclass adds name lines
 * that write straight into entries of the installation's DoIpTable. Delete first asks for
 * confirmation. It then lets the subclass drop the device's entries from the table and the
 * selected interface, removes the device from the output and asks the enclosing ucAudioOutput to
 * rebuild its rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.belvevik.forms;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.albenor
{
	/// <summary>
	/// The row of one device on an output that is no amplifier: its brand and type, the edit of
	/// its codes (FrmRecord), its removal, and the names of what it gives the installation.
	/// </summary>
	public abstract class ucDeviceRow : UserControl
	{
		protected SerialOutput aOutput;
		protected FrmALBENOR parent;
		/// <summary>
		/// Position of this row's device in aOutput.mDevices. Device reads through it on every use,
		/// so after a removal a row whose index no longer matches the list reads another device or
		/// fails.
		/// </summary>
		public int mIndex;
		protected GroupBox grpDevice;
		protected FlowLayoutPanel flowPnlNames;
		private Label lblBrand;
		private Button btnEdit;
		private Button btnDelete;

		protected ucDeviceRow(SerialOutput output, FrmALBENOR parent, int index)
		{
			aOutput = output;
			this.parent = parent;
			mIndex = index;
			InitializeComponent();
			lblBrand.Text = Device.mBrand + " / " + Device.mType;
			SerialType type = SerialLibrary.GetSerialTypeForDevice(Device);
			btnEdit.Enabled = type != null && !type.mCyladex;
		}

		protected TTSerialDevice Device
		{
			get { return aOutput.mDevices[mIndex]; }
		}

		protected InputInterface SelectedInterface
		{
			// Resolves the interface from the index stored in the selected CmbObject. With nothing
			// selected, the cast yields null and reading Index throws.
			get { return parent.DoIpTable.iinterfaces[((CmbObject)parent.lsbAudInterfaces.SelectedItem).Index]; }
		}

		/// <summary>
		/// A line "caption" with a name box that writes back through setName (blank names are not
		/// taken) and, when edit is given, a button that opens it.
		/// </summary>
		protected void AddNameLine(string caption, string name, Action<string> setName, EventHandler edit)
		{
			FlowLayoutPanel line = new FlowLayoutPanel();
			line.AutoSize = true;
			Label label = new Label();
			label.Text = caption;
			label.AutoSize = true;
			label.Margin = new Padding(19, 6, 3, 0);
			TextBox box = new TextBox();
			box.Text = name;
			box.MaxLength = 20;
			box.Size = new Size(163, 20);
			// Every change writes through at once. Blank or whitespace-only text is skipped, so
			// the stored name stays the last non-blank one. The text is stored untrimmed, even
			// though blankness is tested on trimmed text.
			box.TextChanged += delegate
			{
				if (box.Text.Trim().Length > 0)
				{
					setName(box.Text);
					parent.SetChanged(false);
				}
			};
			line.Controls.Add(label);
			line.Controls.Add(box);
			if (edit != null)
			{
				Button button = new Button();
				button.Text = "Edit";
				button.UseVisualStyleBackColor = true;
				button.Click += edit;
				line.Controls.Add(button);
			}
			flowPnlNames.Controls.Add(line);
		}

		/// <summary>
		/// Takes what the device gives out of the table and the selected interface.
		/// </summary>
		protected abstract void RemoveFromTable(InputInterface inputInterface);

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (TTMessageBox.Show(string.Format(parent.RsmText.GetString("RemoveDevice"), Device.mBrand + " / " + Device.mType), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				return;
			}
			InputInterface inputInterface = SelectedInterface;
			// This must run before RemoveAt, because RemoveFromTable reads Device through mIndex.
			// After the removal, that index points at the next device or past the end of the list.
			RemoveFromTable(inputInterface);
			aOutput.mDevices.RemoveAt(mIndex);
			((ucAudioOutput)Parent.Parent).ReCalChilds();
			parent.SetChanged(false);
			parent.UpdateSources();
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			SerialBrand brand = SerialLibrary.mSerialBrands[Device.mBrand];
			FrmRecord record = new FrmRecord(brand.mTypes[Device.mType], brand, false, aOutput, parent.getcomPort(), parent.GetSelectedInterface());
			// These handlers can fire while the record dialog is still open. The edited type
			// replaces the brand's entry only when the dialog ends with OK.
			record.SaveIRDBNeeded += delegate { parent.SaveIRDBtoDoIPTable(); };
			record.RefreshOutputsNeeded += delegate { parent.RefreshOutputs(true); };
			if (record.ShowDialog() == DialogResult.OK)
			{
				brand.mTypes[Device.mType] = record.GetResult();
			}
		}

		private void InitializeComponent()
		{
			grpDevice = new GroupBox();
			lblBrand = new Label();
			btnEdit = new Button();
			btnDelete = new Button();
			flowPnlNames = new FlowLayoutPanel();
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			grpDevice.SuspendLayout();
			SuspendLayout();
			grpDevice.Dock = DockStyle.Fill;
			grpDevice.AutoSize = true;
			grpDevice.Controls.Add(flowPnlNames);
			grpDevice.Controls.Add(buttons);
			buttons.Dock = DockStyle.Top;
			buttons.AutoSize = true;
			buttons.Controls.Add(lblBrand);
			buttons.Controls.Add(btnEdit);
			buttons.Controls.Add(btnDelete);
			lblBrand.AutoSize = true;
			lblBrand.Margin = new Padding(3, 8, 3, 0);
			btnEdit.Text = "Edit";
			btnEdit.UseVisualStyleBackColor = true;
			btnEdit.Click += btnEdit_Click;
			btnDelete.Text = "Delete";
			btnDelete.UseVisualStyleBackColor = true;
			btnDelete.Click += btnDelete_Click;
			flowPnlNames.Dock = DockStyle.Fill;
			flowPnlNames.AutoSize = true;
			flowPnlNames.FlowDirection = FlowDirection.TopDown;
			Controls.Add(grpDevice);
			AutoSize = true;
			MinimumSize = new Size(300, 0);
			grpDevice.ResumeLayout(false);
			ResumeLayout(false);
		}
	}

	/// <summary>
	/// A source device (tuner, player, ...): one name line a source it gives.
	/// </summary>
	public class ucSrcDevice : ucDeviceRow
	{
		public ucSrcDevice(SerialOutput output, FrmALBENOR parent, int index)
			: base(output, parent, index)
		{
			grpDevice.Text = Device.mType;
			for (int i = 0; i < Device.mSources.Count; i++)
			{
				// A source key missing from Audsources gets no line, but the caption still numbers
				// by list position. For example, with three sources and the first missing, the
				// lines read "Source 2:" and "Source 3:".
				if (!parent.DoIpTable.Audsources.ContainsKey(Device.mSources[i]))
				{
					continue;
				}
				TTAudioSource source = parent.DoIpTable.Audsources[Device.mSources[i]];
				string caption = Device.mSources.Count > 1 ? "Source " + (i + 1) + ":" : "Source:";
				// Renaming a source refreshes the source lists. Zones are refreshed only when
				// FormAudioSource reports that its data changed.
				AddNameLine(caption, source.Name, delegate(string name)
				{
					source.Name = name;
					parent.UpdateSources();
				}, delegate
				{
					FormAudioSource form = new FormAudioSource(source);
					form.ShowDialog();
					if (form.DataChanged)
					{
						parent.RefreshAudiozones(false);
					}
				});
			}
		}

		protected override void RemoveFromTable(InputInterface inputInterface)
		{
			// Each key the device gives is removed from both the installation table and the
			// interface, so no interface keeps a source that no longer exists.
			foreach (int key in Device.mSources)
			{
				parent.DoIpTable.Audsources.Remove(key);
				inputInterface.mAudSources.Remove(key);
			}
		}
	}

	/// <summary>
	/// Another AV device (a screen, a lift, ...): the name of the device it gives the installation.
	/// </summary>
	public class ucOtherDevice : ucDeviceRow
	{
		public ucOtherDevice(SerialOutput output, FrmALBENOR parent, int index)
			: base(output, parent, index)
		{
			grpDevice.Text = Device.mType;
			// When the table has no entry for the device, the row shows only its header and no
			// name line.
			if (parent.DoIpTable.otherdevices.ContainsKey(Device.mOtherDevice))
			{
				TTOtherDevice other = parent.DoIpTable.otherdevices[Device.mOtherDevice];
				AddNameLine("Device:", other.Name, delegate(string name) { other.Name = name; }, null);
			}
		}

		protected override void RemoveFromTable(InputInterface inputInterface)
		{
			parent.DoIpTable.otherdevices.Remove(Device.mOtherDevice);
			inputInterface.mOtherDevs.Remove(Device.mOtherDevice);
		}
	}
}
