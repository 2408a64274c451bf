/*
 * Lists, imports and deletes the activation licenses in
 * DoipTableManager.Instance.DoipTable.licenties, with one row per license showing its type,
 * license code and central serial number. The constructor sizes the columns, shows the
 * legacy-license button only when guilics has entries, and calls FillLicenties, which also drops
 * licenses that fail CheckActivation from the shared list. Import reads .act files and adds each
 * valid new license. It may also give the license's serial to a centrale that has none, and it
 * removes matching legacy entries through CheckOldGuiLic. Delete removes the matching license and
 * rebuilds the rows through FillLicenties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.guitable.guitable;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// Dialog that works directly on the shared lists in DoipTableManager.Instance.DoipTable.
    /// Imports and deletes take effect at once, so OK only closes the dialog.
    /// </summary>
    public class FormLicentie : Form
    {
        /// <summary>
        /// Localized strings for this dialog, looked up by keys such as ActFile, ActFileExists and
        /// InvalidActFile.
        /// </summary>
        private ResourceManager Rsm;
        /// <summary>
        /// Owner form; its RsmPro supplies the message box caption text, and it is passed on to
        /// FormLicence.
        /// </summary>
        private FormMain FrmMain;

        private IContainer components;
        private ListView lsvLicenties;
        private Button btnImortLic;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader1;
        private Button btnOK;
        private Button btnDelete;
        private Button btnOldGuiLics;

        public FormLicentie(FormMain parent)
        {
            InitializeComponent();
            Rsm = new ResourceManager("be.cyladex.resources.Resources.License", typeof(BelvevikNames).Assembly);
            
            FrmMain = parent;
            // Gives every column an equal share of the list width using integer division, e.g. a
            // width of 300 over 3 columns makes each column 100 wide.
            for (int i = 0; i < lsvLicenties.Columns.Count; i++)
            {
                lsvLicenties.Columns[i].Width = lsvLicenties.Width / lsvLicenties.Columns.Count;
            }

            // The legacy button starts visible only while guilics holds entries; CheckOldGuiLic
            // hides it again once imports have emptied that list.
            if (DoipTableManager.Instance.DoipTable.guilics.Count > 0)
            {
                btnOldGuiLics.Visible = true;
            }
            else
            {
                btnOldGuiLics.Visible = false;
            }

            FillLicenties();
        }

        /// <summary>
        /// Rebuilds the rows in the order of the shared license list and, as a side effect, removes
        /// each license whose CheckActivation fails, so afterwards the rows and the shared list
        /// match.
        /// </summary>
        private void FillLicenties()
        {
            lsvLicenties.Items.Clear();
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.licenties.Count; i++)
            {
                TTLicense licentie = DoipTableManager.Instance.DoipTable.licenties[i];
                if (!licentie.CheckActivation())
                {
                    DoipTableManager.Instance.DoipTable.licenties.Remove(licentie);
                    // Steps back after a removal so the element that slid into slot i is not
                    // skipped, e.g. with [A,B,C] and B invalid at i=1, i is 1 again on the next
                    // pass and checks C.
                    i--;
                    continue;
                }
                lsvLicenties.Items.Add(new ListViewItem(new string[] { licentie.getType(), licentie.getLicCode(), licentie.getCentraleSn() }));
            }
        }

        /// <summary>
        /// Imports every selected .act file in order; the first and second lines of each file are
        /// passed to the TTLicense constructor.
        /// </summary>
        private void btnImortLic_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = Rsm.GetString("ActFile") + " (*.act)|*.act";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string[] licenties = dlg.FileNames;
                for(int i =0;i<licenties.Length;i++)
                {
                    string[] lines = System.IO.File.ReadAllLines(dlg.FileNames[i]);
                    TTLicense licentie = new TTLicense(lines[0], lines[1]);

                    if (licentie.CheckActivation())
                    {
                        // The duplicate check uses List.Contains, so it depends on how TTLicense
                        // defines equality; a duplicate only shows a message, and the loop moves
                        // on to the next file.
                        if (!DoipTableManager.Instance.DoipTable.licenties.Contains(licentie))
                        {
                            // The row is added directly instead of calling FillLicenties, so no
                            // other license is re-checked at this point.
                            lsvLicenties.Items.Add(new ListViewItem(new string[] { licentie.getType(), licentie.getLicCode(), licentie.getCentraleSn() }));
                            DoipTableManager.Instance.DoipTable.licenties.Add(licentie);
                            bool foundCentrale = false;
                            for (int j = 0; j < DoipTableManager.Instance.DoipTable.centrales.Count; j++)
                            {
                                if (DoipTableManager.Instance.DoipTable.centrales.Values[j].mSerialNr.Equals(licentie.getCentraleSn()))
                                {
                                    foundCentrale = true;
                                    break;
                                }
                            }
                            // If no centrale already has this serial number, the first centrale in
                            // centrales.Values with an empty serial gets it; if none is empty, no
                            // centrale changes.
                            if (!foundCentrale)
                            {
                                for (int j = 0; j < DoipTableManager.Instance.DoipTable.centrales.Count; j++)
                                {
                                    if (DoipTableManager.Instance.DoipTable.centrales.Values[j].mSerialNr.Equals(""))
                                    {
                                        DoipTableManager.Instance.DoipTable.centrales.Values[j].mSerialNr = licentie.getCentraleSn();
                                        break;
                                    }
                                }
                            }
                            CheckOldGuiLic(licentie);
                        }
                        else
                        {
                            MessageBox.Show(Rsm.GetString("ActFileExists"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Rsm.GetString("InvalidActFile"), "CYLADEX " + FrmMain.RsmPro.GetString("Domotic_System"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // An invalid file ends the whole import, so later selected files are not
                        // read, while files imported before it stay in the list.
                        return;
                    }
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lsvLicenties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is available only while a row is selected; MultiSelect is off, so at most one
            // row can be selected.
            if (lsvLicenties.SelectedItems.Count > 0)
            {
                btnDelete.Enabled = true;
            }
            else
            {
                btnDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Finds the first license whose type, code and serial all equal the texts of the selected
        /// row, removes it and rebuilds the rows. The break leaves the foreach right after the
        /// removal, before the enumerator sees the changed list.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lsvLicenties.SelectedItems.Count > 0)
            {
                string type = lsvLicenties.SelectedItems[0].SubItems[0].Text;
                string code = lsvLicenties.SelectedItems[0].SubItems[1].Text;
                string serie = lsvLicenties.SelectedItems[0].SubItems[2].Text;
                foreach (TTLicense licentie in DoipTableManager.Instance.DoipTable.licenties)
                {
                    if (licentie.getType().Equals(type) && licentie.getLicCode().Equals(code) && licentie.getCentraleSn().Equals(serie))
                    {
                        DoipTableManager.Instance.DoipTable.licenties.Remove(licentie);
                        FillLicenties();
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Removes every legacy GuiLicense whose code, with the prefix 15100-, equals the imported
        /// license code, e.g. an mLicCode of ABC matches 15100-ABC; returns at once when guilics is
        /// null or empty.
        /// </summary>
        private void CheckOldGuiLic(TTLicense licentie)
        {
            if (DoipTableManager.Instance.DoipTable.guilics == null || DoipTableManager.Instance.DoipTable.guilics.Count == 0)
            {
                return;
            }
            for (int i = 0; i < DoipTableManager.Instance.DoipTable.guilics.Count; i++)
            {
                GuiLicense gui = DoipTableManager.Instance.DoipTable.guilics[i];
                if (("15100-" + gui.mLicCode).Equals(licentie.getLicCode()))
                {
                    DoipTableManager.Instance.DoipTable.guilics.Remove(gui);
                    // Makes up for the removal so the next entry is not skipped.
                    i--;
                    if (DoipTableManager.Instance.DoipTable.guilics.Count == 0)
                    {
                        btnOldGuiLics.Visible = false;
                    }
                }
            }
        }

        private void btnOldGuiLics_Click(object sender, EventArgs e)
        {
            // Opens the legacy license dialog modally with the same owner form.
            FormLicence frmLicence = new FormLicence(FrmMain);
            frmLicence.ShowDialog();
        }

        /// <summary>
        /// Releases the designer components when disposing explicitly, then lets Form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLicentie));
            this.lsvLicenties = new ListView();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.btnImortLic = new Button();
            this.btnOK = new Button();
            this.btnDelete = new Button();
            this.btnOldGuiLics = new Button();
            this.SuspendLayout();
            // 
            // lsvLicenties
            // 
            this.lsvLicenties.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader1});
            this.lsvLicenties.FullRowSelect = true;
            resources.ApplyResources(this.lsvLicenties, "lsvLicenties");
            this.lsvLicenties.MultiSelect = false;
            this.lsvLicenties.Name = "lsvLicenties";
            this.lsvLicenties.UseCompatibleStateImageBehavior = false;
            this.lsvLicenties.View = View.Details;
            this.lsvLicenties.SelectedIndexChanged += new EventHandler(this.lsvLicenties_SelectedIndexChanged);
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // btnImortLic
            // 
            resources.ApplyResources(this.btnImortLic, "btnImortLic");
            this.btnImortLic.Name = "btnImortLic";
            this.btnImortLic.UseVisualStyleBackColor = true;
            this.btnImortLic.Click += new EventHandler(this.btnImortLic_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnOldGuiLics
            // 
            resources.ApplyResources(this.btnOldGuiLics, "btnOldGuiLics");
            this.btnOldGuiLics.Name = "btnOldGuiLics";
            this.btnOldGuiLics.UseVisualStyleBackColor = true;
            this.btnOldGuiLics.Click += new EventHandler(this.btnOldGuiLics_Click);
            // 
            // FormLicentie
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnOldGuiLics);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnImortLic);
            this.Controls.Add(this.lsvLicenties);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicentie";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
