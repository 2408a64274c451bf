/*
 * Edits the table's energy-management object in place. The constructor copies its name and lines
 * into two text boxes, and only OK writes them back, so Cancel leaves the object unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.energy;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Options ▸ Energy management: the name and the setting lines of the installation's energy
    /// management (function 21 of the table file), one line each. OK writes them into the table;
    /// without a name or lines the table keeps none.
    /// </summary>
    public class FormEnergy : Form
    {
        private readonly DoipTable mTable;
        private Label lblName;
        private TextBox txbName;
        private Label lblLines;
        private TextBox txbLines;
        private Button btnOK;
        private Button btnCancel;

        public FormEnergy(DoipTable table)
        {
            mTable = table;
            InitializeComponent();
            EnergyManagement energy = mTable.mEnergyManagement;
            txbName.Text = energy.Name ?? "";
            txbLines.Lines = new List<string>(energy.Lines).ToArray();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            EnergyManagement energy = mTable.mEnergyManagement;
            // The lines are rebuilt from scratch: each is trimmed and blank ones are dropped, so
            // the lines "  a " and "" become just "a".
            energy.Lines.Clear();
            foreach (string line in txbLines.Lines)
            {
                if (line.Trim().Length > 0)
                {
                    energy.Lines.Add(line.Trim());
                }
            }
            string name = txbName.Text.Trim();
            // The name becomes null only when both the name and the lines are empty; with lines
            // but no name, the name is stored as an empty string.
            energy.Name = name.Length == 0 && energy.Lines.Count == 0 ? null : name;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.lblLines = new System.Windows.Forms.Label();
            this.txbLines = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(100, 20);
            this.lblName.Text = "Name:";
            // 
            // txbName
            // 
            this.txbName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbName.Location = new System.Drawing.Point(118, 12);
            this.txbName.Name = "txbName";
            this.txbName.Size = new System.Drawing.Size(330, 20);
            // 
            // lblLines
            // 
            this.lblLines.Location = new System.Drawing.Point(12, 44);
            this.lblLines.Name = "lblLines";
            this.lblLines.Size = new System.Drawing.Size(436, 20);
            this.lblLines.Text = "Settings, one line each:";
            // 
            // txbLines
            // 
            this.txbLines.AcceptsReturn = true;
            this.txbLines.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbLines.Location = new System.Drawing.Point(12, 66);
            this.txbLines.Multiline = true;
            this.txbLines.Name = "txbLines";
            this.txbLines.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txbLines.Size = new System.Drawing.Size(436, 326);
            this.txbLines.WordWrap = false;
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
            // FormEnergy
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 440);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.lblLines);
            this.Controls.Add(this.txbLines);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.Name = "FormEnergy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Energy management";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
