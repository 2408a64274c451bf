/*
 * Lets the user edit one room's name, audio zone and five sensor zones. The constructor either
 * reserves a free key and builds a new room with a default name, or clones an existing room, and
 * then fills the combos from the shared device table. The change handlers write each pick into
 * mRoom straight away. OK then adds mRoom to the table or replaces the stored room under mKey,
 * refreshes the parent list and clears its saved flag. Cancel leaves the table untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using System.Resources;

using be.cyladex.nbtbase.classes;
using NBTTABLE;
using be.cyladex.nbtbase;


namespace be.cyladex.belvevik.forms
{
	public class FormRoom : System.Windows.Forms.Form
	{
		private NBTTABLE.Room mRoom;
		/// <summary>
		/// Key of the room being edited; for a new room it is the key reserved by RoomFree, not the
		/// -1 that was passed in.
		/// </summary>
		private int mKey;
		private FormList FrmList;
		/// <summary>
		/// Set only for a new room; OK uses it to choose between Add and replacing the stored
		/// entry.
		/// </summary>
		private bool mNew;
		private ShortNames _shortNames;	
		private System.Resources.ResourceManager _listFormResourceManager;
		private System.Resources.ResourceManager _belvevikResourceManager;

		/// <summary>
		/// The parent may be null; the room is still stored on OK, but no grid is refreshed.
		/// </summary>
		public FormRoom( FormList parent, ShortNames shortNames,  System.Resources.ResourceManager listFormResourceManager, System.Resources.ResourceManager belvevikResourceManager, int Key )
		{
			mKey			= Key;
			FrmList = parent;
			_shortNames = shortNames;
			_listFormResourceManager = listFormResourceManager;
			_belvevikResourceManager = belvevikResourceManager;
			InitializeComponent();

			// A key of -1 means a new room; otherwise it must be an existing key in rooms.
			if	(mKey==-1)
			{
				mNew=true;
				mKey = DoipTableManager.Instance.DoipTable.RoomFree();
				// RoomFree returns -1 when no key is left, and the dialog is not built.
				if (mKey==-1)
					throw new Exception(_listFormResourceManager.GetString("msbText5"));
				// The default name is the short-name entry followed by the key, e.g. key 7 gives
				// that prefix plus "7".
				mRoom = new NBTTABLE.Room( _shortNames.FncShort[101] + mKey ) ;
			}
			else
			{
				// Edits go to a clone, so the table stays unchanged until OK; Cancel just drops
				// the copy.
				mRoom = DoipTableManager.Instance.DoipTable.rooms[mKey].Clone();
			}
			// The combos are filled only after mRoom exists, because filling selects items and the
			// selection handlers write into mRoom.
			txbName.Text			= mRoom.Name;
			fillAudioZones();
			fillSensorZones(cmbSens0);
			fillSensorZones(cmbSens1);
			fillSensorZones(cmbSens2);
			fillSensorZones(cmbSens3);
			fillSensorZones(cmbSens4);
		}

		#region Events
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Moving focus raises txbName's Leave, so a name still being typed is copied into
			// mRoom before the room is stored.
			btnOK.Focus();	// Shortname indien leeg
			if	(mNew)	// Nieuwe naar tabel
			{
				DoipTableManager.Instance.DoipTable.rooms.Add( mKey, mRoom );
			}
			else		// Oude naar tabel
			{
				DoipTableManager.Instance.DoipTable.rooms[ mKey ] = mRoom;
			}

			// Only a non-null parent list gets its grid refreshed for mKey and its saved flag
			// cleared.
			if	(FrmList != null)
			{
				FrmList.FillDataGrid(mKey);		// Grid vullen
				FrmList.FrmMain.SetSaved(false);
			}
			this.Visible = false;
			// Each dialog is used once and is disposed after OK.
			this.Dispose();
		}

		private void txbName_Leave(object sender, System.EventArgs e)
		{
			// An emptied name is refused and the box reverts to the room's current name.
			if (!txbName.Text.Equals(""))
				mRoom.Name = txbName.Text;
			else
				txbName.Text = mRoom.Name;
		}

		private void cmbAudioZone_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The item's Index is an audio-zone key from the table, or 0 for the no-zone entry, so
			// that key is what is stored in the room.
			mRoom.SetAudioZone(((CmbObject)cmbAudioZone.SelectedItem).Index);
		}

		private void cmbSens_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each sensor combo's Tag holds its slot number, "0" to "4"; a non-numeric Tag makes
			// Parse throw.
			int v =int.Parse(((ComboBox)sender).Tag.ToString());
			// Index is a sensor key, or 0 for the no-function entry; it is stored in slot v of the
			// room.
			int idx = ((CmbObject)((ComboBox)sender).SelectedItem).Index;
			mRoom.SetSensorZone(v, idx);
		}
		#endregion



		#region Functions
		/// <summary>
		/// Items are appended without clearing, so this is meant to run once per combo. If the
		/// room's stored zone matches no entry, nothing is selected and the handler never runs, so
		/// mRoom keeps its value.
		/// </summary>
		private void fillAudioZones()
		{
			TTDeviceList<int, TTAudioZone> audiozones;
			audiozones = DoipTableManager.Instance.DoipTable.audiozones;

			// Index 0 stands for no audio zone.
			cmbAudioZone.Items.Add(new CmbObject(0, _belvevikResourceManager.GetString("IDS_NoFnc")));
			for (int i=0;i<audiozones.Count;i++)
				cmbAudioZone.Items.Add(new CmbObject(audiozones.Keys[i], audiozones.Values[i].Name));
			// Items are compared by key, not by position, so the selection lands on the right
			// entry whatever order the table lists its zones in.
			for (int i=0;i<cmbAudioZone.Items.Count;i++ )
				if (((CmbObject)cmbAudioZone.Items[i]).Index == mRoom.GetAudioZone())
				{
					cmbAudioZone.SelectedIndex = i;
					return;
				}
		}

		/// <summary>
		/// The Tag of the combo passed in picks which of the room's sensor slots is read for the
		/// preselection, so each of the five combos shows its own slot.
		/// </summary>
		private void fillSensorZones(ComboBox cmbSens)
		{
			TTDeviceList<int, TTSensor> sensors;
			sensors = DoipTableManager.Instance.DoipTable.sensors;

			// Entry 0 is the "no function" choice, so a stored sensor zone of 0 selects it.
			cmbSens.Items.Add(new CmbObject(0, _belvevikResourceManager.GetString("IDS_NoFnc")));
			for (int i=0;i<sensors.Count;i++)
				cmbSens.Items.Add(new CmbObject(sensors.Keys[i], sensors.Values[i].Name));
			// Setting SelectedIndex raises SelectedIndexChanged, which writes the same zone back;
			// if no entry matches, nothing is selected.
			for (int i=0;i<cmbSens.Items.Count;i++ )
				if (((CmbObject)cmbSens.Items[i]).Index == mRoom.GetSensorZone(int.Parse(cmbSens.Tag.ToString())))
				{
					cmbSens.SelectedIndex = i;
					return;
				}
		}
		#endregion






		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grbName;
		private System.Windows.Forms.TextBox txbName;
		private System.Windows.Forms.GroupBox grbData;
		private System.Windows.Forms.Label lblAudioZone;
		private System.Windows.Forms.Label lblSensorZone;
		private System.Windows.Forms.ComboBox cmbAudioZone;
		/// <summary>
		/// The five sensor combos get Tags "4" down to "0" in InitializeComponent, and these tags
		/// map each combo to a sensor slot of the room.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbSens4;
		private System.Windows.Forms.ComboBox cmbSens3;
		private System.Windows.Forms.ComboBox cmbSens2;
		private System.Windows.Forms.ComboBox cmbSens1;
		private System.Windows.Forms.ComboBox cmbSens0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRoom));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbName = new System.Windows.Forms.GroupBox();
            this.txbName = new System.Windows.Forms.TextBox();
            this.grbData = new System.Windows.Forms.GroupBox();
            this.cmbSens4 = new System.Windows.Forms.ComboBox();
            this.cmbSens3 = new System.Windows.Forms.ComboBox();
            this.cmbSens2 = new System.Windows.Forms.ComboBox();
            this.cmbSens1 = new System.Windows.Forms.ComboBox();
            this.cmbSens0 = new System.Windows.Forms.ComboBox();
            this.cmbAudioZone = new System.Windows.Forms.ComboBox();
            this.lblSensorZone = new System.Windows.Forms.Label();
            this.lblAudioZone = new System.Windows.Forms.Label();
            this.grbName.SuspendLayout();
            this.grbData.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
            // 
            // grbName
            // 
            resources.ApplyResources(this.grbName, "grbName");
            this.grbName.AccessibleDescription = resources.GetString("grbName.AccessibleDescription");
            this.grbName.AccessibleName = resources.GetString("grbName.AccessibleName");
            this.grbName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grbName.BackgroundImage")));
            this.grbName.Controls.Add(this.txbName);
            this.grbName.Font = ((System.Drawing.Font)(resources.GetObject("grbName.Font")));
            this.grbName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grbName.ImeMode")));
            this.grbName.Name = "grbName";
            this.grbName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grbName.RightToLeft")));
            this.grbName.TabStop = false;
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.AccessibleDescription = resources.GetString("txbName.AccessibleDescription");
            this.txbName.AccessibleName = resources.GetString("txbName.AccessibleName");
            this.txbName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txbName.BackgroundImage")));
            this.txbName.Font = ((System.Drawing.Font)(resources.GetObject("txbName.Font")));
            this.txbName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txbName.ImeMode")));
            this.txbName.Name = "txbName";
            this.txbName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txbName.RightToLeft")));
            this.txbName.Leave += new System.EventHandler(this.txbName_Leave);
            // 
            // grbData
            // 
            resources.ApplyResources(this.grbData, "grbData");
            this.grbData.AccessibleDescription = resources.GetString("grbData.AccessibleDescription");
            this.grbData.AccessibleName = resources.GetString("grbData.AccessibleName");
            this.grbData.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grbData.BackgroundImage")));
            this.grbData.Controls.Add(this.cmbSens4);
            this.grbData.Controls.Add(this.cmbSens3);
            this.grbData.Controls.Add(this.cmbSens2);
            this.grbData.Controls.Add(this.cmbSens1);
            this.grbData.Controls.Add(this.cmbSens0);
            this.grbData.Controls.Add(this.cmbAudioZone);
            this.grbData.Controls.Add(this.lblSensorZone);
            this.grbData.Controls.Add(this.lblAudioZone);
            this.grbData.Font = ((System.Drawing.Font)(resources.GetObject("grbData.Font")));
            this.grbData.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grbData.ImeMode")));
            this.grbData.Name = "grbData";
            this.grbData.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grbData.RightToLeft")));
            this.grbData.TabStop = false;
            // 
            // cmbSens4
            // 
            resources.ApplyResources(this.cmbSens4, "cmbSens4");
            this.cmbSens4.AccessibleDescription = resources.GetString("cmbSens4.AccessibleDescription");
            this.cmbSens4.AccessibleName = resources.GetString("cmbSens4.AccessibleName");
            this.cmbSens4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSens4.BackgroundImage")));
            this.cmbSens4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSens4.Font = ((System.Drawing.Font)(resources.GetObject("cmbSens4.Font")));
            this.cmbSens4.FormattingEnabled = true;
            this.cmbSens4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSens4.ImeMode")));
            this.cmbSens4.Name = "cmbSens4";
            this.cmbSens4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSens4.RightToLeft")));
            this.cmbSens4.Tag = "4";
            this.cmbSens4.SelectedIndexChanged += new System.EventHandler(this.cmbSens_SelectedIndexChanged);
            // 
            // cmbSens3
            // 
            resources.ApplyResources(this.cmbSens3, "cmbSens3");
            this.cmbSens3.AccessibleDescription = resources.GetString("cmbSens3.AccessibleDescription");
            this.cmbSens3.AccessibleName = resources.GetString("cmbSens3.AccessibleName");
            this.cmbSens3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSens3.BackgroundImage")));
            this.cmbSens3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSens3.Font = ((System.Drawing.Font)(resources.GetObject("cmbSens3.Font")));
            this.cmbSens3.FormattingEnabled = true;
            this.cmbSens3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSens3.ImeMode")));
            this.cmbSens3.Name = "cmbSens3";
            this.cmbSens3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSens3.RightToLeft")));
            this.cmbSens3.Tag = "3";
            this.cmbSens3.SelectedIndexChanged += new System.EventHandler(this.cmbSens_SelectedIndexChanged);
            // 
            // cmbSens2
            // 
            resources.ApplyResources(this.cmbSens2, "cmbSens2");
            this.cmbSens2.AccessibleDescription = resources.GetString("cmbSens2.AccessibleDescription");
            this.cmbSens2.AccessibleName = resources.GetString("cmbSens2.AccessibleName");
            this.cmbSens2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSens2.BackgroundImage")));
            this.cmbSens2.DisplayMember = "2";
            this.cmbSens2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSens2.Font = ((System.Drawing.Font)(resources.GetObject("cmbSens2.Font")));
            this.cmbSens2.FormattingEnabled = true;
            this.cmbSens2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSens2.ImeMode")));
            this.cmbSens2.Name = "cmbSens2";
            this.cmbSens2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSens2.RightToLeft")));
            this.cmbSens2.Tag = "2";
            this.cmbSens2.SelectedIndexChanged += new System.EventHandler(this.cmbSens_SelectedIndexChanged);
            // 
            // cmbSens1
            // 
            resources.ApplyResources(this.cmbSens1, "cmbSens1");
            this.cmbSens1.AccessibleDescription = resources.GetString("cmbSens1.AccessibleDescription");
            this.cmbSens1.AccessibleName = resources.GetString("cmbSens1.AccessibleName");
            this.cmbSens1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSens1.BackgroundImage")));
            this.cmbSens1.DisplayMember = "1";
            this.cmbSens1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSens1.Font = ((System.Drawing.Font)(resources.GetObject("cmbSens1.Font")));
            this.cmbSens1.FormattingEnabled = true;
            this.cmbSens1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSens1.ImeMode")));
            this.cmbSens1.Name = "cmbSens1";
            this.cmbSens1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSens1.RightToLeft")));
            this.cmbSens1.Tag = "1";
            this.cmbSens1.SelectedIndexChanged += new System.EventHandler(this.cmbSens_SelectedIndexChanged);
            // 
            // cmbSens0
            // 
            resources.ApplyResources(this.cmbSens0, "cmbSens0");
            this.cmbSens0.AccessibleDescription = resources.GetString("cmbSens0.AccessibleDescription");
            this.cmbSens0.AccessibleName = resources.GetString("cmbSens0.AccessibleName");
            this.cmbSens0.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbSens0.BackgroundImage")));
            this.cmbSens0.DisplayMember = "0";
            this.cmbSens0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSens0.Font = ((System.Drawing.Font)(resources.GetObject("cmbSens0.Font")));
            this.cmbSens0.FormattingEnabled = true;
            this.cmbSens0.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbSens0.ImeMode")));
            this.cmbSens0.Name = "cmbSens0";
            this.cmbSens0.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbSens0.RightToLeft")));
            this.cmbSens0.Tag = "0";
            this.cmbSens0.SelectedIndexChanged += new System.EventHandler(this.cmbSens_SelectedIndexChanged);
            // 
            // cmbAudioZone
            // 
            resources.ApplyResources(this.cmbAudioZone, "cmbAudioZone");
            this.cmbAudioZone.AccessibleDescription = resources.GetString("cmbAudioZone.AccessibleDescription");
            this.cmbAudioZone.AccessibleName = resources.GetString("cmbAudioZone.AccessibleName");
            this.cmbAudioZone.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbAudioZone.BackgroundImage")));
            this.cmbAudioZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAudioZone.Font = ((System.Drawing.Font)(resources.GetObject("cmbAudioZone.Font")));
            this.cmbAudioZone.FormattingEnabled = true;
            this.cmbAudioZone.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbAudioZone.ImeMode")));
            this.cmbAudioZone.Name = "cmbAudioZone";
            this.cmbAudioZone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbAudioZone.RightToLeft")));
            this.cmbAudioZone.SelectedIndexChanged += new System.EventHandler(this.cmbAudioZone_SelectedIndexChanged);
            // 
            // lblSensorZone
            // 
            resources.ApplyResources(this.lblSensorZone, "lblSensorZone");
            this.lblSensorZone.AccessibleDescription = resources.GetString("lblSensorZone.AccessibleDescription");
            this.lblSensorZone.AccessibleName = resources.GetString("lblSensorZone.AccessibleName");
            this.lblSensorZone.Font = ((System.Drawing.Font)(resources.GetObject("lblSensorZone.Font")));
            this.lblSensorZone.Name = "lblSensorZone";
            this.lblSensorZone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSensorZone.RightToLeft")));
            // 
            // lblAudioZone
            // 
            resources.ApplyResources(this.lblAudioZone, "lblAudioZone");
            this.lblAudioZone.AccessibleDescription = resources.GetString("lblAudioZone.AccessibleDescription");
            this.lblAudioZone.AccessibleName = resources.GetString("lblAudioZone.AccessibleName");
            this.lblAudioZone.Font = ((System.Drawing.Font)(resources.GetObject("lblAudioZone.Font")));
            this.lblAudioZone.Name = "lblAudioZone";
            this.lblAudioZone.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblAudioZone.RightToLeft")));
            // 
            // FormRoom
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grbData);
            this.Controls.Add(this.grbName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRoom";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.grbName.ResumeLayout(false);
            this.grbName.PerformLayout();
            this.grbData.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

	}
}
