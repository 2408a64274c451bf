/*
 * Builds a working calculation, either new with the next free key or a clone of the stored one,
 * and binds the name editor and four function-set selectors to it. On OK it rebuilds the
 * calculation from the selectors and replaces the table entry. A selector's New and Edit buttons
 * open the editor for the referenced function in the shared table, and any table change refreshes
 * every selector's view of that table. Cancel only closes, leaving the table untouched.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.belvevik.Classes;
using be.cyladex.belvevik.usercontrols;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Edits one calculation (function 23): its name and the function sets it works on. A key of
    /// -1 makes a new one. The dialog edits a copy; OK stores the chosen sets in order, without
    /// the empty rows, and writes it into the table.
    /// </summary>
    public class FormCalculation : Form
    {
        private const int FNC_CALCULATION = 23;
        private const int SET_COUNT = 4;

        private FormList FrmList;
        private int mKey;
        private bool mNew;
        private TTCalculation mCalculation;
        /// <summary>
        /// One selector per row; InitializeComponent creates them, so it must run before the
        /// constructor configures them.
        /// </summary>
        private FncSelector[] mSelectors = new FncSelector[SET_COUNT];

        public FormCalculation(int key, FormList parent)
        {
            FrmList = parent;
            mKey = key;
            // This is decided before makeTempCalculation replaces mKey with the allocated key, so
            // it still records whether the dialog started from -1.
            mNew = key == -1;
            InitializeComponent();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);

            makeTempCalculation();
            fctDefinition1.Init(FrmList, mCalculation);

            for (int i = 0; i < SET_COUNT; i++)
            {
                mSelectors[i].setTables(DoipTableManager.Instance.DoipTable);
                mSelectors[i].setParentFnc(FNC_CALCULATION);
                mSelectors[i].setParentIndex(i);
                mSelectors[i].setFncSet(mCalculation.GetFunctionSetAtIndex(i));
                mSelectors[i].TableChanged += new FncSelectorHandler(fncSelector_TableChanged);
                mSelectors[i].New_Button_Clicked += new FncSelectorHandler(fncSelector_New_Button_Clicked);
                mSelectors[i].Edit_Button_Clicked += new FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            }
        }

        private void makeTempCalculation()
        {
            if (mNew)
            {
                // A result of -1 means every number is in use; the exception leaves the
                // constructor, so the dialog is never built.
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(FNC_CALCULATION);
                if (mKey == -1)
                {
                    throw new Exception("No free number is left for a calculation.");
                }
                mCalculation = new TTCalculation(FrmList.FrmMain.GlbVar.FncShort[FNC_CALCULATION] + " " + mKey, mKey);
            }
            else
            {
                mCalculation = (TTCalculation)DoipTableManager.Instance.DoipTable.calculations[mKey].Clone();
            }
        }

        private void fncSelector_TableChanged(FncSelector sender)
        {
            // Every selector reloads from the table, not only the sender, so each row lists the
            // current functions.
            foreach (FncSelector selector in mSelectors)
                selector.setTables(DoipTableManager.Instance.DoipTable);
        }

        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, FrmList, sender.GetTTFncSet().mFnc);
        }

        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            TTFncSet fncSet = sender.GetTTFncSet();
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, FrmList, fncSet.mFnc, fncSet.Load, fncSet.mCentrale);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving the focus lets the name box store a pending edit.
            okCancelPanel1.OKButton.Focus();
            // A fresh object is built instead of editing mCalculation, so no set from an earlier
            // layout survives. The index only advances for kept sets, so with Value 1 and Value 3
            // filled, those sets land at positions 0 and 1.
            TTCalculation calculation = new TTCalculation(mCalculation.Name, mKey);
            int index = 0;
            foreach (FncSelector selector in mSelectors)
            {
                TTFncSet fncSet = selector.GetTTFncSet();
                // A null set or a function number of 0 counts as an empty row.
                if (fncSet != null && fncSet.mFnc != 0)
                    calculation.SetFunctionSetAtIndex(fncSet, index++);
            }
            DoipTableManager.Instance.DoipTable.calculations[mKey] = calculation;
            // Marks the file as unsaved, then refreshes the parent list, passing it the key.
            FrmList.FrmMain.SetSaved(false);
            FrmList.FillDataGrid(mKey);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private NameOnlyFunctionDefinition fctDefinition1;
        private OKCancelPanel okCancelPanel1;

        private void InitializeComponent()
        {
            this.fctDefinition1 = new NameOnlyFunctionDefinition();
            this.okCancelPanel1 = new OKCancelPanel();
            this.SuspendLayout();
            this.fctDefinition1.Location = new System.Drawing.Point(12, 12);
            this.fctDefinition1.TabIndex = 0;
            for (int i = 0; i < SET_COUNT; i++)
            {
                Label label = new Label();
                label.Location = new System.Drawing.Point(15, 56 + i * 33);
                label.Size = new System.Drawing.Size(70, 17);
                label.Text = "Value " + (i + 1) + ":";
                mSelectors[i] = new FncSelector();
                mSelectors[i].LayOut = "SingleLine";
                mSelectors[i].LevelVisible = false;
                mSelectors[i].DelayVisible = false;
                mSelectors[i].FadeEnabled = false;
                mSelectors[i].Location = new System.Drawing.Point(90, 50 + i * 33);
                mSelectors[i].Size = new System.Drawing.Size(460, 27);
                mSelectors[i].TabIndex = 1 + i;
                this.Controls.Add(label);
                this.Controls.Add(mSelectors[i]);
            }
            this.okCancelPanel1.Dock = DockStyle.Bottom;
            this.okCancelPanel1.TabIndex = 10;
            this.Controls.Add(this.fctDefinition1);
            this.Controls.Add(this.okCancelPanel1);
            this.ClientSize = new System.Drawing.Size(570, 230);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calculation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
