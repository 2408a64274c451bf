using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.belvevik.albenor.albenor;
using be.cyladex.belvevik.forms;
using be.cyladex.communication.socket;
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.albenor
{
	public delegate void SaveNeededHandler();

	public delegate void SelectedInterfaceChangedHandler(InputInterface inputInterface);

	/// <summary>
	/// Asks the main form to create an interface of one of the kinds in the groups; null when none
	/// was made.
	/// </summary>
	public delegate InputInterface AddInterfaceHandler(List<InterfaceGroup> interfaces);

	/// <summary>
	/// The IRsoft panel of the main form: the AV interfaces of the installation, the outputs of the
	/// selected one (flashers, RS-232, IP) with the devices on them, and the sources they give. The
	/// device types come from the code library (SerialLibrary), kept in the program's data folder.
	/// </summary>
	public class FrmALBENOR : UserControl
	{
		private const string LIBRARY_FILE = "TTIrTable.irdb";

		public DoipTable DoIpTable;
		public ResourceManager RsmText;
		public ListBox lsbAudInterfaces;
		private SortedList<int, TdsPortWrapper> mConnections;
		private bool mFilling;

		private SplitContainer spcMain;
		private GroupBox grpInterfaces;
		private Button btnAddInterface;
		private GroupBox grpSources;
		private ListView lvSources;
		private FlowLayoutPanel flpOutputs;

		public event SaveNeededHandler SaveNeeded;
		public event SelectedInterfaceChangedHandler SelectedInterfaceChanged;
		public event AddInterfaceHandler AddInterfaceEvent;

		public FrmALBENOR()
		{
			RsmText = new ResourceManager("be.cyladex.resources.Resources.IRSoftRes", typeof(BelvevikNames).Assembly);
			InitializeComponent();
		}

		/// <summary>
		/// Loads the code library from the program's data folder, where SaveIRDB writes it.
		/// </summary>
		public void InitIRsoft()
		{
			string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "irtable", LIBRARY_FILE);
			if (File.Exists(file))
			{
				new SerialLibrary().ReadIrdbFile(new StreamReader(file), false);
			}
		}

		/// <summary>
		/// Shows the AV interfaces of table; the given interface is selected, else the one selected
		/// before, else the first.
		/// </summary>
		public void ActivateIRsoft(InputInterface inputInterface, DoipTable table, SortedList<int, TdsPortWrapper> connections)
		{
			DoIpTable = table;
			mConnections = connections;
			InputInterface select = inputInterface ?? GetSelectedInterface();
			FillInterfaces();
			SelectInterface(select);
			if (lsbAudInterfaces.SelectedIndex < 0 && lsbAudInterfaces.Items.Count > 0)
			{
				lsbAudInterfaces.SelectedIndex = 0;
			}
			if (lsbAudInterfaces.Items.Count == 0)
			{
				OnSelectedInterfaceChanged();
			}
		}

		public void ClearControls()
		{
			ClearOutputs();
			lsbAudInterfaces.Items.Clear();
			lvSources.Items.Clear();
		}

		private void ClearOutputs()
		{
			while (flpOutputs.Controls.Count > 0)
			{
				Control control = flpOutputs.Controls[0];
				flpOutputs.Controls.RemoveAt(0);
				control.Dispose();
			}
		}

		private void FillInterfaces()
		{
			mFilling = true;
			lsbAudInterfaces.Items.Clear();
			if (DoIpTable != null)
			{
				foreach (KeyValuePair<int, InputInterface> pair in DoIpTable.iinterfaces)
				{
					if (pair.Value.IsAlbeNorInterface())
					{
						lsbAudInterfaces.Items.Add(new CmbObject(pair.Key, GetInterfaceText(pair.Value)));
					}
				}
			}
			mFilling = false;
		}

		private static string GetInterfaceText(InputInterface inputInterface)
		{
			return inputInterface.Address + " " + inputInterface.Name;
		}

		private void SelectInterface(InputInterface inputInterface)
		{
			if (inputInterface == null)
			{
				return;
			}
			for (int i = 0; i < lsbAudInterfaces.Items.Count; i++)
			{
				if (DoIpTable.iinterfaces[((CmbObject)lsbAudInterfaces.Items[i]).Index] == inputInterface)
				{
					lsbAudInterfaces.SelectedIndex = i;
					return;
				}
			}
		}

		public InputInterface GetSelectedInterface()
		{
			CmbObject item = lsbAudInterfaces.SelectedItem as CmbObject;
			if (item == null || DoIpTable == null || !DoIpTable.iinterfaces.ContainsKey(item.Index))
			{
				return null;
			}
			return DoIpTable.iinterfaces[item.Index];
		}

		private void lsbAudInterfaces_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!mFilling)
			{
				OnSelectedInterfaceChanged();
			}
		}

		private void OnSelectedInterfaceChanged()
		{
			RefreshOutputs(true);
			FillLvSources(false);
			if (SelectedInterfaceChanged != null)
			{
				SelectedInterfaceChanged(GetSelectedInterface());
			}
		}

		/// <summary>
		/// The interface's address or name changed: its line in the list follows.
		/// </summary>
		public void UpdateActiveInterface(InputInterface inputInterface)
		{
			for (int i = 0; i < lsbAudInterfaces.Items.Count; i++)
			{
				CmbObject item = (CmbObject)lsbAudInterfaces.Items[i];
				if (DoIpTable.iinterfaces[item.Index] == inputInterface)
				{
					mFilling = true;
					lsbAudInterfaces.Items[i] = new CmbObject(item.Index, GetInterfaceText(inputInterface));
					lsbAudInterfaces.SelectedIndex = i;
					mFilling = false;
				}
			}
			SetChanged(false);
		}

		/// <summary>
		/// With full, one panel an output of the selected interface is made anew; else, or when the
		/// panels there are those of its outputs already, they rebuild their device rows. So a panel
		/// whose device dialog asks for the refresh stays on the form and shows the device it adds.
		/// </summary>
		public void RefreshOutputs(bool full)
		{
			InputInterface inputInterface = GetSelectedInterface();
			if (!full || (inputInterface != null && inputInterface.mIRtable != null && flpOutputs.Controls.Count > 0
				&& inputInterface.mIRtable.mOutputs.Contains(((ucAudioOutput)flpOutputs.Controls[0]).mOutput)))
			{
				foreach (Control control in flpOutputs.Controls)
				{
					((ucAudioOutput)control).ReCalChilds();
				}
				return;
			}
			flpOutputs.SuspendLayout();
			ClearOutputs();
			if (inputInterface != null)
			{
				// a new interface gets its outputs here, as the reader makes them for a read one
				if (inputInterface.mIRtable == null)
				{
					inputInterface.mIRtable = new SerialTable(inputInterface.GetKind());
				}
				foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
				{
					ucAudioOutput panel;
					if (output is IPOutput)
					{
						panel = new ucIP((IPOutput)output, this, DoipTableManager.Instance);
					}
					else
					{
						panel = new ucFlasher(output, this, DoipTableManager.Instance);
					}
					flpOutputs.Controls.Add(panel);
				}
			}
			flpOutputs.ResumeLayout();
		}

		/// <summary>
		/// The amplifier rows take the sources of the table again, and the source list follows.
		/// </summary>
		public void UpdateSources()
		{
			if (DoIpTable == null)
			{
				return;
			}
			foreach (Control control in flpOutputs.Controls)
			{
				((ucAudioOutput)control).UpdateSources(DoIpTable.Audsources);
			}
			FillLvSources(false);
		}

		/// <summary>
		/// A zone or its inputs changed: the installation must be saved; with full the amplifier
		/// rows are laid out again.
		/// </summary>
		public void RefreshAudiozones(bool full)
		{
			if (full && DoIpTable != null)
			{
				foreach (Control control in flpOutputs.Controls)
				{
					((ucAudioOutput)control).FullUpdate(DoIpTable.Audsources);
				}
			}
			SetChanged(false);
		}

		/// <summary>
		/// Lists the sources of the selected interface; with select, the last one is selected.
		/// </summary>
		public void FillLvSources(bool select)
		{
			lvSources.BeginUpdate();
			lvSources.Items.Clear();
			InputInterface inputInterface = GetSelectedInterface();
			if (inputInterface != null)
			{
				foreach (int key in inputInterface.mAudSources.Keys)
				{
					if (DoIpTable.Audsources.ContainsKey(key))
					{
						TTAudioSource source = DoIpTable.Audsources[key];
						ListViewItem item = new ListViewItem(source.Name);
						item.SubItems.Add(GetDeviceText(inputInterface, key));
						item.Tag = source;
						lvSources.Items.Add(item);
					}
				}
			}
			if (select && lvSources.Items.Count > 0)
			{
				lvSources.Items[lvSources.Items.Count - 1].Selected = true;
			}
			lvSources.EndUpdate();
		}

		/// <summary>
		/// Brand and type of the device on the interface's outputs that gives the source.
		/// </summary>
		private static string GetDeviceText(InputInterface inputInterface, int sourceKey)
		{
			if (inputInterface.mIRtable != null)
			{
				foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
				{
					foreach (TTSerialDevice device in output.mDevices)
					{
						if (device.mSources.Contains(sourceKey))
						{
							return device.mBrand + " / " + device.mType;
						}
					}
				}
			}
			return "";
		}

		private void lvSources_DoubleClick(object sender, EventArgs e)
		{
			if (lvSources.SelectedItems.Count == 0)
			{
				return;
			}
			FormAudioSource form = new FormAudioSource((TTAudioSource)lvSources.SelectedItems[0].Tag);
			form.ShowDialog();
			if (form.DataChanged)
			{
				UpdateSources();
				SetChanged(false);
			}
		}

		/// <summary>
		/// The central unit whose audio zones the selected interface takes.
		/// </summary>
		public CentralUnit GetUseZone()
		{
			InputInterface inputInterface = GetSelectedInterface();
			if (inputInterface == null || !DoIpTable.centrales.ContainsKey(inputInterface.Address.CentralUnit))
			{
				return null;
			}
			return DoIpTable.centrales[inputInterface.Address.CentralUnit];
		}

		/// <summary>
		/// The links to the central units, for the test panels that talk to an interface on the bus.
		/// </summary>
		public SortedList<int, TdsPortWrapper> getcomPort()
		{
			return mConnections;
		}

		/// <summary>
		/// The installation changed and must be saved; with refreshOutputs the device rows are built
		/// again.
		/// </summary>
		public void SetChanged(bool refreshOutputs)
		{
			if (SaveNeeded != null)
			{
				SaveNeeded();
			}
			if (refreshOutputs)
			{
				RefreshOutputs(false);
			}
		}

		/// <summary>
		/// A device was added to an output: the installation changed, the sources follow, and with
		/// saveLibrary the code library is saved too.
		/// </summary>
		public void AddDatabaseChanged(bool saveLibrary)
		{
			FillLvSources(true);
			SetChanged(false);
			if (saveLibrary)
			{
				SaveIRDatabase();
			}
		}

		public void SaveIRDatabase()
		{
			try
			{
				new SerialLibrary().SaveIRDB("", false);
			}
			catch (Exception ex)
			{
				TTMessageBox.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// A device type was edited: the library is saved, and the installation, which writes the
		/// types its devices use, must be saved with the new codes.
		/// </summary>
		public void SaveIRDBtoDoIPTable()
		{
			SaveIRDatabase();
			RefreshOutputs(false);
			SetChanged(false);
		}

		/// <summary>
		/// Sends the installation with the codes of the edited types to the central units.
		/// </summary>
		public void TransmitIRsoft()
		{
			SaveIRDBtoDoIPTable();
			FormMain main = FindForm() as FormMain;
			if (main != null)
			{
				main.TransmitClicked();
			}
		}

		/// <summary>
		/// Edit ▸ IRDB: the code library, with no output to put a device on.
		/// </summary>
		public void tsmEditIrdb_Click()
		{
			FrmSelectDevice form = new FrmSelectDevice(null, 0, false, mConnections, DoipTableManager.Instance);
			form.SaveIRDBNeeded += delegate { SaveIRDatabase(); };
			form.RefreshOutputsNeeded += delegate { RefreshOutputs(true); };
			form.SerialTypeDeleted += FrmSelectDevice_SerialTypeDeleted;
			form.ShowDialog();
			RefreshOutputs(true);
		}

		/// <summary>
		/// A type that a device of the installation uses is not deleted.
		/// </summary>
		private void FrmSelectDevice_SerialTypeDeleted(object sender, SerialBrand brand, SerialType serialType, System.ComponentModel.CancelEventArgs a)
		{
			if (DoIpTable == null)
			{
				return;
			}
			foreach (InputInterface inputInterface in DoIpTable.iinterfaces.Values)
			{
				if (inputInterface.IsAlbeNorInterface() && inputInterface.mIRtable != null)
				{
					foreach (SerialOutput output in inputInterface.mIRtable.mOutputs)
					{
						foreach (TTSerialDevice device in output.mDevices)
						{
							if (device.mBrand == brand.mName && device.mType == serialType.mName)
							{
								a.Cancel = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the types of an IRDB file to the library; for a type that is there already with
		/// other codes, the user keeps the library's, takes the file's, or keeps both.
		/// </summary>
		public void importIrdbToolStripMenuItem_Click()
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "IRDB (*.irdb)|*.irdb";
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			SortedList<string, SerialBrand> duplicates = new SerialLibrary().ReadIrdbFile(new StreamReader(dialog.FileName), false);
			foreach (SerialBrand brand in duplicates.Values)
			{
				SerialBrand library = SerialLibrary.mSerialBrands[brand.mName];
				foreach (SerialType type in brand.mTypes.Values)
				{
					FormDuplicateSerialType form = new FormDuplicateSerialType(type, library.mTypes[type.mName], brand.mName);
					form.ShowDialog(this);
					if (!form.getKeepFile())
					{
						continue;
					}
					if (form.getKeepCopy())
					{
						string name = type.mName + " User Version";
						for (int n = 2; library.mTypes.ContainsKey(name); n++)
						{
							name = type.mName + " User Version " + n;
						}
						type.mName = name;
						library.mTypes.Add(name, type);
					}
					else
					{
						library.mTypes[type.mName] = type;
					}
				}
			}
			SaveIRDatabase();
			RefreshOutputs(true);
		}

		private void btnAddInterface_Click(object sender, EventArgs e)
		{
			if (AddInterfaceEvent == null)
			{
				return;
			}
			InterfaceGroup group = new InterfaceGroup(true, RsmText.GetString("AvInterfaces"));
			group.AddData((int)Interfaces.CONFORTO_AV, RsmText.GetString("ConfortoAv"));
			group.AddData((int)Interfaces.CONFORTO_IR, RsmText.GetString("ConfortoIr"));
			group.AddData((int)Interfaces.IR_COOKIE_AV, RsmText.GetString("IrCookieAv"));
			InputInterface created = AddInterfaceEvent(new List<InterfaceGroup>() { group });
			if (created == null)
			{
				return;
			}
			FillInterfaces();
			SelectInterface(created);
			SetChanged(false);
		}

		private void InitializeComponent()
		{
			spcMain = new SplitContainer();
			grpInterfaces = new GroupBox();
			lsbAudInterfaces = new ListBox();
			btnAddInterface = new Button();
			grpSources = new GroupBox();
			lvSources = new ListView();
			flpOutputs = new FlowLayoutPanel();
			spcMain.Panel1.SuspendLayout();
			spcMain.Panel2.SuspendLayout();
			spcMain.SuspendLayout();
			SuspendLayout();

			spcMain.Dock = DockStyle.Fill;
			spcMain.Size = new System.Drawing.Size(900, 600);
			spcMain.FixedPanel = FixedPanel.Panel1;
			spcMain.SplitterDistance = 260;
			spcMain.Panel1.Controls.Add(grpSources);
			spcMain.Panel1.Controls.Add(grpInterfaces);
			spcMain.Panel2.Controls.Add(flpOutputs);

			grpInterfaces.Text = RsmText.GetString("AvInterfaces");
			grpInterfaces.Dock = DockStyle.Top;
			grpInterfaces.Height = 260;
			grpInterfaces.Controls.Add(lsbAudInterfaces);
			grpInterfaces.Controls.Add(btnAddInterface);
			lsbAudInterfaces.Dock = DockStyle.Fill;
			lsbAudInterfaces.IntegralHeight = false;
			lsbAudInterfaces.SelectedIndexChanged += lsbAudInterfaces_SelectedIndexChanged;
			btnAddInterface.Text = RsmText.GetString("AddInterface");
			btnAddInterface.Dock = DockStyle.Bottom;
			btnAddInterface.Click += btnAddInterface_Click;

			grpSources.Text = RsmText.GetString("Sources");
			grpSources.Dock = DockStyle.Fill;
			grpSources.Controls.Add(lvSources);
			lvSources.Dock = DockStyle.Fill;
			lvSources.View = View.Details;
			lvSources.FullRowSelect = true;
			lvSources.MultiSelect = false;
			lvSources.Columns.Add(RsmText.GetString("SourceName"), 120);
			lvSources.Columns.Add(RsmText.GetString("SourceDevice"), 120);
			lvSources.DoubleClick += lvSources_DoubleClick;

			flpOutputs.Dock = DockStyle.Fill;
			flpOutputs.AutoScroll = true;
			flpOutputs.FlowDirection = FlowDirection.TopDown;
			flpOutputs.WrapContents = false;

			Controls.Add(spcMain);
			Name = "FrmALBENOR";
			Size = new System.Drawing.Size(900, 600);
			spcMain.Panel1.ResumeLayout(false);
			spcMain.Panel2.ResumeLayout(false);
			spcMain.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
