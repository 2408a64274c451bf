/*
 * Edits the TV and radio station lists of the table held by DoipTableManager in two grids, one row
 * per station number. The constructor fills both grids from the table. Only OK writes every row
 * back and marks the project as unsaved; Cancel closes without storing anything.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Options ▸ TV settings: the names and frequencies of the installation's numbered TV and
    /// radio stations. OK writes them into the project.
    /// </summary>
    public class FormTV : Form
    {
        /// <summary>
        /// The main form, told on OK that the project has unsaved changes.
        /// </summary>
        private readonly FormMain FrmMain;
        private TabControl tabControl;
        private TabPage tabTV;
        private TabPage tabRadio;
        private DataGridView dgvTV;
        private DataGridView dgvRadio;
        private Button btnOK;
        private Button btnCancel;

        public FormTV(FormMain parent)
        {
            FrmMain = parent;
            InitializeComponent();
            Fill(dgvTV, DoipTableManager.Instance.DoipTable.tvs);
            Fill(dgvRadio, DoipTableManager.Instance.DoipTable.radios);
        }

        private static void Fill(DataGridView grid, TTStations stations)
        {
            grid.Columns.Add("Nr", "Nr");
            grid.Columns.Add("Name", "Name");
            grid.Columns.Add("Frequency", "Frequency");
            // The number column can't be edited, because Store uses it as the index into the
            // station arrays.
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].Width = 40;
            grid.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The frequency column holds ints, so the grid parses what is typed before Store
            // converts it.
            grid.Columns[2].ValueType = typeof(int);
            // There is one row for every slot of frequentie, numbered from 0.
            for (int i = 0; i < stations.frequentie.Length; i++)
            {
                grid.Rows.Add(i, stations.GetName(i), stations.frequentie[i]);
            }
        }

        /// <summary>
        /// A name loses the spaces around it; an empty frequency is 0.
        /// </summary>
        private static void Store(DataGridView grid, TTStations stations)
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                int nr = (int)row.Cells[0].Value;
                // Convert.ToString gives an empty string for an empty name cell, so Trim always
                // has a string to work on.
                stations.SetName(nr, Convert.ToString(row.Cells[1].Value).Trim());
                stations.frequentie[nr] = row.Cells[2].Value == null ? 0 : Convert.ToInt32(row.Cells[2].Value);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Store(dgvTV, DoipTableManager.Instance.DoipTable.tvs);
            Store(dgvRadio, DoipTableManager.Instance.DoipTable.radios);
            FrmMain.SetSaved(false);
            Close();
        }

        private static DataGridView NewGrid()
        {
            DataGridView grid = new DataGridView();
            // Users can't add or delete rows, so every row keeps a station number that exists in
            // the arrays.
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.Dock = DockStyle.Fill;
            return grid;
        }

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabTV = new System.Windows.Forms.TabPage();
            this.tabRadio = new System.Windows.Forms.TabPage();
            this.dgvTV = NewGrid();
            this.dgvRadio = NewGrid();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabTV);
            this.tabControl.Controls.Add(this.tabRadio);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(436, 380);
            // 
            // tabTV, tabRadio
            // 
            this.tabTV.Controls.Add(this.dgvTV);
            this.tabTV.Name = "tabTV";
            this.tabTV.Text = "TV stations";
            this.tabRadio.Controls.Add(this.dgvRadio);
            this.tabRadio.Name = "tabRadio";
            this.tabRadio.Text = "Radio stations";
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
            // FormTV
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 440);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "FormTV";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TV and radio stations";
            this.ResumeLayout(false);
        }
    }
}
