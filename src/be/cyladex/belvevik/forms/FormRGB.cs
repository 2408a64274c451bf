/*
 * Edits one RGB dimmer in a dialog. makeTempRGB either makes a new dimmer with the next free
 * number on the current central unit or takes a clone of the table entry, and the definition
 * control and three channel selectors then work on that copy. Each selector reports a new channel
 * set through Changed, which stores it in the matching channel of the copy. OK writes the copy
 * into the table under mKey, marks the project unsaved and refreshes the list; Cancel only closes.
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
    /// Edits one RGB dimmer (function 217): its name, room and icon, and the dimmers of its red,
    /// green and blue channel. A key of -1 makes a new one on the current central unit. The
    /// dialog edits a copy; only OK writes it into the table.
    /// </summary>
    public class FormRGB : Form
    {
        /// <summary>
        /// Function number of the RGB dimmer, used for the free number, the short name and the
        /// selectors' parent function.
        /// </summary>
        private const int FNC_RGB = 217;

        private FormList FrmList;
        /// <summary>
        /// -1 for a new dimmer until makeTempRGB replaces it with the number it gets.
        /// </summary>
        private int mKey;
        private bool mNew;
        private TTRGBDimmer mRGB;
        private FncSelector[] mSelectors;

        public FormRGB(int key, FormList parent)
        {
            FrmList = parent;
            mKey = key;
            mNew = key == -1;
            InitializeComponent();
            // The order red, green, blue must match the channel sets in the constructor loop,
            // whose index is also the selector's parent index.
            mSelectors = new FncSelector[] { fncRed, fncGreen, fncBlue };

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);

            // Must run before the definition control and the selectors, which all read mRGB; when
            // no number is free it throws and the form is not made.
            makeTempRGB();
            fctDefinition1.Init(FrmList, mRGB);

            TTFncSet[] sets = { mRGB.mRood, mRGB.mGroen, mRGB.mBlauw };
            for (int i = 0; i < mSelectors.Length; i++)
            {
                mSelectors[i].setTables(DoipTableManager.Instance.DoipTable);
                mSelectors[i].setParentFnc(FNC_RGB);
                mSelectors[i].setParentIndex(i);
                mSelectors[i].setFncSet(sets[i]);
                mSelectors[i].Changed += new FncSelectorHandler(fncSelector_Changed);
                mSelectors[i].TableChanged += new FncSelectorHandler(fncSelector_TableChanged);
                mSelectors[i].New_Button_Clicked += new FncSelectorHandler(fncSelector_New_Button_Clicked);
                mSelectors[i].Edit_Button_Clicked += new FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            }
        }

        private void makeTempRGB()
        {
            if (mNew)
            {
                byte centrale = FrmList.FrmMain.mCentrale.mNr;
                mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(FNC_RGB, centrale);
                if (mKey == -1)
                {
                    throw new Exception("No free number is left for an RGB dimmer.");
                }
                // The name is the short name of function 217 plus the number, for example the
                // short name followed by " 5" for key 5.
                mRGB = new TTRGBDimmer(FrmList.FrmMain.GlbVar.FncShort[FNC_RGB] + " " + mKey, (short)mKey, centrale);
            }
            else
            {
                mRGB = (TTRGBDimmer)DoipTableManager.Instance.DoipTable.rgbDimmers[mKey].Clone();
            }
        }

        private void fncSelector_Changed(FncSelector sender)
        {
            // Any sender that is not red or green is taken as blue; only the three selectors are
            // subscribed.
            if (sender == fncRed)
                mRGB.mRood = sender.GetTTFncSet();
            else if (sender == fncGreen)
                mRGB.mGroen = sender.GetTTFncSet();
            else
                mRGB.mBlauw = sender.GetTTFncSet();
        }

        private void fncSelector_TableChanged(FncSelector sender)
        {
            // One selector changed the table, so all three get it again and their lists stay in
            // step.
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
            // The editor is opened for the function, load and central unit of the channel's
            // current set.
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, FrmList, fncSet.mFnc, fncSet.Load, fncSet.mCentrale);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Moving the focus lets the name box store a pending edit.
            okCancelPanel1.OKButton.Focus();
            // For a new dimmer this puts it in the table under the number chosen in makeTempRGB.
            DoipTableManager.Instance.DoipTable.rgbDimmers[mKey] = mRGB;
            FrmList.FrmMain.SetSaved(false);
            // The list is filled again with the edited dimmer as its argument.
            FrmList.FillDataGrid(mKey);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private FullFunctionDefinition fctDefinition1;
        private Label lblRed;
        private Label lblGreen;
        private Label lblBlue;
        private FncSelector fncRed;
        private FncSelector fncGreen;
        private FncSelector fncBlue;
        private OKCancelPanel okCancelPanel1;

        /// <summary>
        /// The three channel rows are made in a loop 33 pixels apart: blue (i = 2) has its label at
        /// y 174 and its selector at y 168, with tab indexes 1 to 3 after the definition control.
        /// </summary>
        private void InitializeComponent()
        {
            this.fctDefinition1 = new FullFunctionDefinition();
            this.lblRed = new Label();
            this.lblGreen = new Label();
            this.lblBlue = new Label();
            this.fncRed = new FncSelector();
            this.fncGreen = new FncSelector();
            this.fncBlue = new FncSelector();
            this.okCancelPanel1 = new OKCancelPanel();
            this.SuspendLayout();
            this.fctDefinition1.Location = new System.Drawing.Point(12, 12);
            this.fctDefinition1.TabIndex = 0;
            Label[] labels = { lblRed, lblGreen, lblBlue };
            FncSelector[] selectors = { fncRed, fncGreen, fncBlue };
            string[] texts = { "Red:", "Green:", "Blue:" };
            for (int i = 0; i < 3; i++)
            {
                labels[i].Location = new System.Drawing.Point(15, 108 + i * 33);
                labels[i].Size = new System.Drawing.Size(80, 17);
                labels[i].Text = texts[i];
                selectors[i].LayOut = "LoadOnly";
                selectors[i].LevelVisible = false;
                selectors[i].DelayVisible = false;
                selectors[i].FadeEnabled = false;
                selectors[i].Location = new System.Drawing.Point(102, 102 + i * 33);
                selectors[i].Size = new System.Drawing.Size(400, 27);
                selectors[i].TabIndex = 1 + i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(selectors[i]);
            }
            this.okCancelPanel1.Dock = DockStyle.Bottom;
            this.okCancelPanel1.TabIndex = 4;
            this.Controls.Add(this.fctDefinition1);
            this.Controls.Add(this.okCancelPanel1);
            this.ClientSize = new System.Drawing.Size(520, 250);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "RGB dimmer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
