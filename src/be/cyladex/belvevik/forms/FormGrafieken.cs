/*
 * Shows one grid row per table sensor with its chart number and checks each number as it is typed.
 * On OK it writes every row's value back into the sensor object held in that row's Tag; Cancel
 * leaves the sensors unchanged.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Options ▸ Charts: the chart each sensor of the installation is drawn in (1 to 100; 0 is
    /// none, and a sensor in a chart shows as set by hand). OK writes them into the table.
    /// </summary>
    public class FormGrafieken : Form
    {
        private readonly DoipTable mTable;
        private DataGridView dgvSensors;
        private Button btnOK;
        private Button btnCancel;

        public FormGrafieken(DoipTable table)
        {
            mTable = table;
            InitializeComponent();
            dgvSensors.Columns.Add("Sensor", "Sensor");
            dgvSensors.Columns.Add("Chart", "Chart");
            dgvSensors.Columns[0].ReadOnly = true;
            dgvSensors.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dgvSensors.Columns[1].ValueType = typeof(int);
            dgvSensors.Columns[1].Width = 80;
            for (int i = 0; i < mTable.sensors.Count; i++)
            {
                dgvSensors.Rows.Add(mTable.sensors.Values[i].Name, mTable.sensors.Values[i].ChartIndex);
                // The row keeps a reference to its sensor, so OK writes back without relying on
                // the row order matching the list.
                dgvSensors.Rows[i].Tag = mTable.sensors.Values[i];
            }
        }

        /// <summary>
        /// A chart number outside 0 to 100 is refused where it is typed.
        /// </summary>
        private void dgvSensors_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int chart;
            // Only the chart column is checked. Text that is not an integer, or a number such as
            // 101 or -1, keeps the cell in editing until it is corrected, while 0 and 100 pass.
            if (e.ColumnIndex == 1 && (!int.TryParse(Convert.ToString(e.FormattedValue), out chart) || chart < 0 || chart > 100))
            {
                e.Cancel = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvSensors.Rows)
            {
                ((TTSensor)row.Tag).ChartIndex = Convert.ToInt32(row.Cells[1].Value);
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.dgvSensors = new System.Windows.Forms.DataGridView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensors)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSensors
            // 
            this.dgvSensors.AllowUserToAddRows = false;
            this.dgvSensors.AllowUserToDeleteRows = false;
            this.dgvSensors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSensors.Location = new System.Drawing.Point(12, 12);
            this.dgvSensors.Name = "dgvSensors";
            this.dgvSensors.RowHeadersVisible = false;
            this.dgvSensors.Size = new System.Drawing.Size(436, 380);
            this.dgvSensors.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSensors_CellValidating);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(242, 402);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 26);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 26);
            this.btnCancel.Text = "Cancel";
            // 
            // FormGrafieken
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 440);
            this.Controls.Add(this.dgvSensors);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "FormGrafieken";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Charts";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSensors)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
