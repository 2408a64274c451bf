namespace be.cyladex.belvevik.usercontrols {
    partial class EnergySensorSelector {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnergySensorSelector));
            this.dtgSensors = new be.cyladex.nbtfile.userControls.MultiCheckDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dtgSensors)).BeginInit();
            this.SuspendLayout();
            // 
            // dtgSensors
            // 
            this.dtgSensors.AllowUserToAddRows = false;
            this.dtgSensors.AllowUserToDeleteRows = false;
            this.dtgSensors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtgSensors.ColumnHeadersVisible = false;
            resources.ApplyResources(this.dtgSensors, "dtgSensors");
            this.dtgSensors.Name = "dtgSensors";
            this.dtgSensors.RowHeadersVisible = false;
            this.dtgSensors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dtgSensors.CurrentCellDirtyStateChanged += new System.EventHandler(this.dtgSensors_CurrentCellDirtyStateChanged);
            // 
            // EnergySensorSelector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtgSensors);
            this.Name = "EnergySensorSelector";
            ((System.ComponentModel.ISupportInitialize)(this.dtgSensors)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private be.cyladex.nbtfile.userControls.MultiCheckDataGridView dtgSensors;
    }
}
