/*
 * Offers three mutually exclusive display choices for the panel, with a sensor list that is
 * enabled only while the third choice is checked. The constructor fills the list from the
 * installation's sensors minus the panel's own keys and starts on the internal choice. The two
 * getters read the radio state and the selected list item after the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Asks which temperature an AURUS 4 TEMP panel shows on its display: the one of its own
    /// (internal) sensor, none, or the one of another sensor of the installation. The caller reads
    /// GetResult and, for OTHER, GetSensorKey once the dialog ends with OK.
    /// </summary>
    public class FormAURUS_4_TEMP : Form
    {
        public enum SENSOR_SELECTION
        {
            NONE,
            INTERNAL,
            OTHER
        }

        private RadioButton rbInternal;
        private RadioButton rbNone;
        private RadioButton rbOther;
        private ComboBox cmbSensors;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// sensors is the sensor list the input form edits; the panel's own sensors are the internal
        /// choice, so only the others are offered under OTHER.
        /// </summary>
        public FormAURUS_4_TEMP(AURUS_4_TEMP_Interface aurus, TTDeviceList<int, TTSensor> sensors)
        {
            InitializeComponent();
            foreach (KeyValuePair<int, TTSensor> sensor in sensors)
            {
                // Keys already in the panel's own sensor map are skipped, so no sensor is offered
                // both as internal and as other.
                if (!aurus.mSensors.ContainsKey(sensor.Key))
                {
                    cmbSensors.Items.Add(new CmbObject(sensor.Key, sensor.Value.Name));
                }
            }
            if (cmbSensors.Items.Count > 0)
            {
                cmbSensors.SelectedIndex = 0;
            }
            else
            {
                // With an empty list, OTHER cannot be chosen, and GetSensorKey then returns -1
                // because no item is ever selected.
                rbOther.Enabled = false;
            }
            rbInternal.Checked = true;
        }

        public SENSOR_SELECTION GetResult()
        {
            if (rbInternal.Checked)
                return SENSOR_SELECTION.INTERNAL;
            if (rbOther.Checked)
                return SENSOR_SELECTION.OTHER;
            return SENSOR_SELECTION.NONE;
        }

        /// <summary>
        /// The key of the chosen other sensor, -1 when none is chosen.
        /// </summary>
        public int GetSensorKey()
        {
            // The first sensor stays selected even while the list is disabled, so a key comes back
            // whenever the list is non-empty, whichever choice is checked.
            if (cmbSensors.SelectedItem == null)
                return -1;
            return ((CmbObject)cmbSensors.SelectedItem).Index;
        }

        private void rbOther_CheckedChanged(object sender, EventArgs e)
        {
            cmbSensors.Enabled = rbOther.Checked;
        }

        private void InitializeComponent()
        {
            this.rbInternal = new RadioButton();
            this.rbNone = new RadioButton();
            this.rbOther = new RadioButton();
            this.cmbSensors = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.rbInternal.Location = new Point(16, 16);
            this.rbInternal.Size = new Size(300, 22);
            this.rbInternal.Text = "Show the temperature of the internal sensor";
            this.rbNone.Location = new Point(16, 42);
            this.rbNone.Size = new Size(300, 22);
            this.rbNone.Text = "Show no temperature";
            this.rbOther.Location = new Point(16, 68);
            this.rbOther.Size = new Size(300, 22);
            this.rbOther.Text = "Show the temperature of another sensor:";
            this.rbOther.CheckedChanged += new EventHandler(this.rbOther_CheckedChanged);
            this.cmbSensors.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSensors.Enabled = false;
            this.cmbSensors.Location = new Point(36, 94);
            this.cmbSensors.Size = new Size(280, 21);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(160, 132);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(241, 132);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(332, 170);
            this.Controls.Add(this.rbInternal);
            this.Controls.Add(this.rbNone);
            this.Controls.Add(this.rbOther);
            this.Controls.Add(this.cmbSensors);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAURUS_4_TEMP";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "AURUS 4 TEMP: display";
            this.ResumeLayout(false);
        }
    }
}
