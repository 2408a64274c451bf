/*
 * Shows energy sensors in a two-column grid: a checkbox bound to either IsProducer or IsConsumer,
 * and the read-only SensName. Init builds the columns and binds the list, and each checkbox click
 * is committed at once so the bound item changes immediately.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using be.cyladex.nbtfile.energy;
using be.cyladex.nbtfile.userControls;

namespace be.cyladex.belvevik.usercontrols {
    public partial class EnergySensorSelector : UserControl {

        public EnergySensorSelector() {
            InitializeComponent();
            // Turned off so that only the columns Init adds are shown.
            this.dtgSensors.AutoGenerateColumns = false;
        }

        public void Init(BindingList<EnergySensorDescription> sensors, bool producer)
        {
            DataGridViewCheckBoxColumn check = new DataGridViewCheckBoxColumn();
            // producer picks which flag the checkbox column edits.
            if (producer)
            {
                check.DataPropertyName = "IsProducer";
            }
            else
            {
                check.DataPropertyName = "IsConsumer";
            }
            check.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.dtgSensors.Columns.Add(check);

            DataGridViewTextBoxColumn name = new DataGridViewTextBoxColumn();
            name.DataPropertyName = "SensName";
            name.ReadOnly = true;
            name.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dtgSensors.Columns.Add(name);

            this.dtgSensors.DataSource = sensors;
        }

        private void dtgSensors_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            // A checkbox cell stays dirty until it loses focus; committing here writes each toggle
            // into the bound item straight away.
            if(dtgSensors.IsCurrentCellDirty) { 
                dtgSensors.CommitEdit(DataGridViewDataErrorContexts.Commit); 
            }
        }
    }
}
