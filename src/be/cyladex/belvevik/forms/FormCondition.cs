/*
 * Builds a working condition, either new with the next free key or a clone of the stored one, and
 * keeps it in step with its rows while the user edits. Each selector's Changed event and each
 * logic box's ValueChanged event write straight into the working object, at the index of the
 * sender in its array. OK stores that object as the table entry. New and Edit on a selector open
 * the referenced function's editor, and table changes reload every selector.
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
    /// Edits one condition (function 60): its name, and up to five outputs each with the logic
    /// value that joins it to the others. A key of -1 makes a new one. The dialog edits a copy;
    /// only OK writes it into the table.
    /// </summary>
    public class FormCondition : Form
    {
        private const int FNC_CONDITION = 60;

        private FormList FrmList;
        private int mKey;
        private bool mNew;
        private TTCondition mCondition;
        private FncSelector[] mSelectors = new FncSelector[TTCondition.OUTPUT_COUNT];
        /// <summary>
        /// Parallel to mSelectors: index i in both arrays is output i of the condition.
        /// </summary>
        private NumericUpDown[] mLogics = new NumericUpDown[TTCondition.OUTPUT_COUNT];

        public FormCondition(int key, FormList parent)
        {
            FrmList = parent;
            mKey = key;
            // This is taken before makeTempCondition overwrites mKey with the allocated key.
            mNew = key == -1;
            InitializeComponent();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);

            makeTempCondition();
            fctDefinition1.Init(FrmList, mCondition);

            for (int i = 0; i < TTCondition.OUTPUT_COUNT; i++)
            {
                mSelectors[i].setTables(DoipTableManager.Instance.DoipTable);
                mSelectors[i].setParentFnc(FNC_CONDITION);
                mSelectors[i].setParentIndex(i);
                // The output is loaded before Changed is attached, so filling the rows does not
                // write back into the copy.
                mSelectors[i].setFncSet(mCondition.GetOutput(i));
                mSelectors[i].Changed += new FncSelectorHandler(fncSelector_Changed);
                mSelectors[i].TableChanged += new FncSelectorHandler(fncSelector_TableChanged);
                mSelectors[i].New_Button_Clicked += new FncSelectorHandler(fncSelector_New_Button_Clicked);
                mSelectors[i].Edit_Button_Clicked += new FncSelectorHandler(fncSelector_Edit_Button_Clicked);
                // The stored logic is clamped into the box's 0 to 255 range, so 300 shows as 255.
                // ValueChanged is attached only afterwards, so the clamped value reaches the
                // condition only if the user edits it.
                mLogics[i].Value = Math.Min(mLogics[i].Maximum, Math.Max(mLogics[i].Minimum, mCondition.GetLogic(i)));
                mLogics[i].ValueChanged += new EventHandler(nudLogic_ValueChanged);
            }
        }

        private void makeTempCondition()
        {
            if (mNew)
            {
                // A result of -1 means no number is free; the exception escapes the constructor
                // before any control is bound.
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(FNC_CONDITION);
                if (mKey == -1)
                {
                    throw new Exception("No free number is left for a condition.");
                }
                mCondition = new TTCondition(FrmList.FrmMain.GlbVar.FncShort[FNC_CONDITION] + " " + mKey, (short)mKey);
            }
            else
            {
                mCondition = (TTCondition)DoipTableManager.Instance.DoipTable.conditions[mKey].Clone();
            }
        }

        private void fncSelector_Changed(FncSelector sender)
        {
            // IndexOf compares by reference, so it gives the row of the selector that raised the
            // event, which is also its output number.
            int index = Array.IndexOf(mSelectors, sender);
            mCondition.SetOutput(index, sender.GetTTFncSet());
        }

        private void nudLogic_ValueChanged(object sender, EventArgs e)
        {
            int index = Array.IndexOf(mLogics, sender);
            // The decimal value is cast to int; the box's range keeps it within 0 to 255.
            mCondition.setLogic(index, (int)mLogics[index].Value);
        }

        private void fncSelector_TableChanged(FncSelector sender)
        {
            // Every selector reloads, not only the sender, so all rows see functions added through
            // any one of them.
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
            // The working copy itself becomes the table entry, replacing any object stored under
            // this key; it already holds every row's edits.
            DoipTableManager.Instance.DoipTable.conditions[mKey] = mCondition;
            FrmList.FrmMain.SetSaved(false);
            FrmList.FillDataGrid(mKey);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private NameOnlyFunctionDefinition fctDefinition1;
        private Label lblLogic;
        private Label lblOutput;
        private OKCancelPanel okCancelPanel1;

        private void InitializeComponent()
        {
            this.fctDefinition1 = new NameOnlyFunctionDefinition();
            this.lblLogic = new Label();
            this.lblOutput = new Label();
            this.okCancelPanel1 = new OKCancelPanel();
            this.SuspendLayout();
            this.fctDefinition1.Location = new System.Drawing.Point(12, 12);
            this.fctDefinition1.TabIndex = 0;
            this.lblLogic.Location = new System.Drawing.Point(12, 50);
            this.lblLogic.Size = new System.Drawing.Size(60, 17);
            this.lblLogic.Text = "Logic";
            this.lblOutput.Location = new System.Drawing.Point(80, 50);
            this.lblOutput.Size = new System.Drawing.Size(100, 17);
            this.lblOutput.Text = "Output";
            this.Controls.Add(this.lblLogic);
            this.Controls.Add(this.lblOutput);
            for (int i = 0; i < TTCondition.OUTPUT_COUNT; i++)
            {
                mLogics[i] = new NumericUpDown();
                mLogics[i].Location = new System.Drawing.Point(12, 70 + i * 33);
                mLogics[i].Maximum = 255;
                mLogics[i].Size = new System.Drawing.Size(60, 20);
                mLogics[i].TabIndex = 1 + 2 * i;
                mSelectors[i] = new FncSelector();
                mSelectors[i].LayOut = "Condition";
                mSelectors[i].LevelVisible = false;
                mSelectors[i].DelayVisible = false;
                mSelectors[i].FadeEnabled = false;
                mSelectors[i].Location = new System.Drawing.Point(80, 67 + i * 33);
                mSelectors[i].Size = new System.Drawing.Size(480, 27);
                mSelectors[i].TabIndex = 2 + 2 * i;
                this.Controls.Add(mLogics[i]);
                this.Controls.Add(mSelectors[i]);
            }
            this.okCancelPanel1.Dock = DockStyle.Bottom;
            this.okCancelPanel1.TabIndex = 20;
            this.Controls.Add(this.fctDefinition1);
            this.Controls.Add(this.okCancelPanel1);
            this.ClientSize = new System.Drawing.Size(580, 270);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Condition";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
