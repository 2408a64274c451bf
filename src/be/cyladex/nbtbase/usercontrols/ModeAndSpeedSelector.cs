/*
 * Binds a checked mode list, a speed combo and two check boxes to one HvacModeAndSpeedProperties
 * object. SetModeAndSpeeds must be called before any user edit, since every handler writes into
 * that object. Each handler pushes one change into the object and then calls ShowOptions, which
 * reads the object's derived state back into the swing and auto speed boxes. mUpdating is raised
 * whenever the code itself sets controls, so the events that this triggers return early and do not
 * write values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.nbtbase.usercontrols
{
	/// <summary>
	/// Edits the HVAC modes, swing, speed count and auto speed of a HvacModeAndSpeedProperties.
	/// The edits go straight into the object given to SetModeAndSpeeds, which GetModeAndSpeeds
	/// returns; its own rules (no swing without heating or cooling, no auto speed without speed
	/// control) are shown back.
	/// </summary>
	public class ModeAndSpeedSelector : UserControl
	{
		private HvacModeAndSpeedProperties mModeAndSpeeds;
		private bool mUpdating;

		private CheckedListBox clbModes;
		private Label lblSpeeds;
		private ComboBox cmbSpeeds;
		private CheckBox chbAutoSpeed;
		private CheckBox chbSwing;

		public ModeAndSpeedSelector()
		{
			InitializeComponent();
			// The combo holds every SensorSpeeds value in enum order, and items are the enum
			// values themselves, so SelectedItem can be cast straight back.
			foreach (SensorSpeeds speeds in Enum.GetValues(typeof(SensorSpeeds)))
			{
				cmbSpeeds.Items.Add(speeds);
			}
		}

		public HvacModeAndSpeedProperties GetModeAndSpeeds()
		{
			return mModeAndSpeeds;
		}

		public void SetModeAndSpeeds(HvacModeAndSpeedProperties modeAndSpeeds)
		{
			mModeAndSpeeds = modeAndSpeeds;
			mUpdating = true;
			clbModes.Items.Clear();
			foreach (CheckBoxObject mode in mModeAndSpeeds.Modes)
			{
				clbModes.Items.Add(mode, mode.Checked);
			}
			// Setting SelectedItem raises SelectedIndexChanged, and mUpdating stops that handler
			// from writing the same value back.
			cmbSpeeds.SelectedItem = mModeAndSpeeds.SpeedCount;
			mUpdating = false;
			ShowOptions();
		}

		/// <summary>
		/// Shows swing and auto speed as the properties hold them after a change.
		/// </summary>
		private void ShowOptions()
		{
			mUpdating = true;
			chbSwing.Enabled = mModeAndSpeeds.HasHeating || mModeAndSpeeds.HasCooling;
			chbSwing.Checked = mModeAndSpeeds.HasSwing;
			chbAutoSpeed.Enabled = mModeAndSpeeds.CanHaveAutoSpeed;
			chbAutoSpeed.Checked = mModeAndSpeeds.HasAutoSpeed;
			mUpdating = false;
		}

		private void clbModes_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (mUpdating)
			{
				return;
			}
			CheckBoxObject mode = (CheckBoxObject)clbModes.Items[e.Index];
			// ItemCheck fires before the check state changes, so NewValue is used rather than the
			// item's current state.
			mModeAndSpeeds.SetMode((Sensors)mode.Value, e.NewValue == CheckState.Checked);
			ShowOptions();
		}

		private void cmbSpeeds_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mUpdating || cmbSpeeds.SelectedItem == null)
			{
				return;
			}
			mModeAndSpeeds.SpeedCount = (SensorSpeeds)cmbSpeeds.SelectedItem;
			ShowOptions();
		}

		private void chbSwing_CheckedChanged(object sender, EventArgs e)
		{
			if (mUpdating)
			{
				return;
			}
			mModeAndSpeeds.HasSwing = chbSwing.Checked;
			ShowOptions();
		}

		private void chbAutoSpeed_CheckedChanged(object sender, EventArgs e)
		{
			if (mUpdating)
			{
				return;
			}
			mModeAndSpeeds.HasAutoSpeed = chbAutoSpeed.Checked;
			ShowOptions();
		}

		private void InitializeComponent()
		{
			clbModes = new CheckedListBox();
			lblSpeeds = new Label();
			cmbSpeeds = new ComboBox();
			chbAutoSpeed = new CheckBox();
			chbSwing = new CheckBox();
			SuspendLayout();
			clbModes.CheckOnClick = true;
			clbModes.IntegralHeight = false;
			clbModes.Location = new Point(3, 3);
			clbModes.Name = "clbModes";
			clbModes.Size = new Size(140, 70);
			clbModes.TabIndex = 0;
			clbModes.ItemCheck += new ItemCheckEventHandler(clbModes_ItemCheck);
			chbSwing.AutoSize = true;
			chbSwing.Location = new Point(3, 79);
			chbSwing.Name = "chbSwing";
			chbSwing.TabIndex = 1;
			chbSwing.Text = "Swing";
			chbSwing.CheckedChanged += new EventHandler(chbSwing_CheckedChanged);
			lblSpeeds.AutoSize = true;
			lblSpeeds.Location = new Point(152, 6);
			lblSpeeds.Name = "lblSpeeds";
			lblSpeeds.Text = "Speeds";
			cmbSpeeds.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSpeeds.Location = new Point(152, 24);
			cmbSpeeds.Name = "cmbSpeeds";
			cmbSpeeds.Size = new Size(140, 21);
			cmbSpeeds.TabIndex = 2;
			cmbSpeeds.SelectedIndexChanged += new EventHandler(cmbSpeeds_SelectedIndexChanged);
			chbAutoSpeed.AutoSize = true;
			chbAutoSpeed.Location = new Point(152, 53);
			chbAutoSpeed.Name = "chbAutoSpeed";
			chbAutoSpeed.TabIndex = 3;
			chbAutoSpeed.Text = "Auto speed";
			chbAutoSpeed.CheckedChanged += new EventHandler(chbAutoSpeed_CheckedChanged);
			Controls.Add(clbModes);
			Controls.Add(chbSwing);
			Controls.Add(lblSpeeds);
			Controls.Add(cmbSpeeds);
			Controls.Add(chbAutoSpeed);
			Name = "ModeAndSpeedSelector";
			Size = new Size(300, 105);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
