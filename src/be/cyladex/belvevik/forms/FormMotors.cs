/*
 * Edits one motor function of the current central unit in a dialog, either a new one or an
 * existing entry of the shared motorfncs table. Initialize decides new or existing from the key,
 * MakeTmpFunction picks the object to edit, and SetData wraps it in a TTMotorFunctionModel that
 * the combo box, labels and three function selectors are bound to. Selector changes are written
 * straight into mFunction. OK checks the visible sets, writes the function into the table and
 * refreshes the list; Cancel or any other close drops a new function from the table again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.nbtfile.doip.viewModels;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.belvevik.Classes;
using be.cyladex.resources.Resources;
using System.Resources;

namespace be.cyladex.belvevik.forms {
    public partial class FormMotors : Form {
        private TTMotorFunctionModel mMotorFunctionModel;
        /// <summary>
        /// Key of the function in motorfncs; a -1 passed to the constructor marks a new function
        /// and is then replaced by the allocated address.
        /// </summary>
        private int mKey;
        private FormList FrmList;
        private bool mNew = false;

        private ResourceManager Rsm;

        /// <summary>
        /// The function being edited: for a new function the very object already in the table,
        /// otherwise a clone, so selector changes reach the table at once only when new.
        /// </summary>
        private TTMotorFnc mFunction;
        
        public FormMotors()
        {
            this.Initialize();
        }

        public FormMotors(int load, FormList formList)
        {
            this.FrmList = formList;
            this.mKey = load;

            this.Initialize();
        }

        private void Initialize()
        {
            this.InitializeComponent();
            this.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;

            this.okCancelPanel1.OKButton.Click += this.OKButton_Click;
            this.okCancelPanel1.CancelButton.Click += this.CancelButton_Click;
            this.FormClosing += this.FormMotors_FormClosing;
            this.Rsm = new ResourceManager("be.cyladex.resources.Resources.TwoFunctionForm", typeof(BelvevikNames).Assembly);

            // Has to run before MakeTmpFunction, which branches on mNew.
            if (mKey == -1)
            {
                this.mNew = true;
            }

            this.MakeTmpFunction();

            this.SetData();
        }

        /// <summary>
        /// Each visible selector must hold a set with a Load above zero; hidden selectors are not
        /// checked. Visibility is bound to the model's FunctionNVisible properties in
        /// InitFunctionSelector, so those properties decide which sets are required.
        /// </summary>
        private bool IsValid() {
            bool fnc1Visible = fncSelector1.Visible;
            bool fnc2Visible = fncSelector2.Visible;
            bool fnc3Visible = fncSelector3.Visible;

            if (fnc1Visible) {
                if (mFunction.FunctionSet1 == null || mFunction.FunctionSet1.Load <= 0) {
                    return false;
                }
            }

            if (fnc2Visible) {
                if (mFunction.FunctionSet2 == null || mFunction.FunctionSet2.Load <= 0) {
                    return false;
                }
            }

            if (fnc3Visible) {
                if (mFunction.FunctionSet3 == null || mFunction.FunctionSet3.Load <= 0) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A new function goes into the table straight away, so a close without OK has to remove
        /// it. An existing one is edited as a clone, so the table is left alone until OK.
        /// </summary>
        private void MakeTmpFunction() {
            if (this.mNew)
            {
                this.mKey = DoipTableManager.Instance.DoipTable.GetNextFunctionAdress(6, this.FrmList.FrmMain.mCentrale.mNr);
                if (this.mKey == -1)
                {
                    // Thrown from the constructor when no address is free, so the form is never
                    // shown.
                    throw new Exception(this.Rsm.GetString("ERROR1_MOTOR"));
                }

                // The name uses the low 16 bits of the key, the same bits the short cast keeps: a
                // key of 0x10005 gives the number 5.
                this.mFunction = new TTMotorFnc(this.FrmList.FrmMain.GlbVar.FncShort[6] + " " + (this.mKey & 0xFFFF), 0, 0, this.FrmList.FrmMain.mCentrale.mNr, (short)this.mKey, 0, 0, 60);
                // Stored under the hash code, but a close without OK removes it by mKey, so the two
                // must match.
                DoipTableManager.Instance.DoipTable.motorfncs.Add(this.mFunction.GetHashCode(), this.mFunction);
            } else
            {
                // Editing a clone keeps the table entry unchanged until OK writes the clone back.
                this.mFunction = (TTMotorFnc)DoipTableManager.Instance.DoipTable.motorfncs[this.mKey].Clone();
            }
        }

        private void SetData()
        {
            // The model has to exist before the bindings and the combo box below, which all read
            // from it.
            this.mMotorFunctionModel = new TTMotorFunctionModel(this.mFunction);

            this.fctDefinition1.Init(this.FrmList, this.mFunction);
            this.motorDefinition1.setMotorModel(this.mMotorFunctionModel, DoipTableManager.Instance.DoipTable);

            this.FillCmbMotorFunctionType();

            this.InitFunctionSelector(this.fncSelector1, this.mFunction.FunctionSet1, "Function1Visible", this.fncSelector1_Changed, 0);
            this.InitFunctionSelector(this.fncSelector2, this.mFunction.FunctionSet2, "Function2Visible", this.fncSelector2_Changed, 1);
            this.InitFunctionSelector(this.fncSelector3, this.mFunction.FunctionSet3, "Function3Visible", this.fncSelector3_Changed, 2);

            this.InitLabel(this.lblRelay1, "Function1Visible", "Function1Text");
            this.InitLabel(this.lblRelay2, "Function2Visible", "Function2Text");
            this.InitLabel(this.lblRelay3, "Function3Visible", "Function3Text");
        }

        /// <summary>
        /// Binds the label's visibility and text to model properties instead of setting them once.
        /// </summary>
        private void InitLabel(Label lblRelay, String visibleProperty, String textProperty)
        {
            lblRelay.DataBindings.Add("Visible", this.mMotorFunctionModel, visibleProperty);
            lblRelay.DataBindings.Add("Text", this.mMotorFunctionModel, textProperty);
        }

        /// <summary>
        /// index tells the selector which of the three sets, 0 to 2, it stands for; changedHandler
        /// copies the selector's set back into the matching FunctionSetN of mFunction.
        /// </summary>
        private void InitFunctionSelector(FncSelector fncSelector, TTFncSet functionSet, String visibleProperty, FncSelectorHandler changedHandler, int index)
        {
            fncSelector.setTables(DoipTableManager.Instance.DoipTable);
            fncSelector.Changed += changedHandler;
            fncSelector.setParentFnc(6);
            fncSelector.setParentIndex(index);
            fncSelector.setFncSet(functionSet);
            fncSelector.DataBindings.Add("Visible", this.mMotorFunctionModel, visibleProperty);
        }

        private void fncSelector1_Changed(FncSelector sender)
        {
            this.mFunction.FunctionSet1 = sender.GetTTFncSet();
        }

        private void fncSelector2_Changed(FncSelector sender)
        {
            this.mFunction.FunctionSet2 = sender.GetTTFncSet();
        }

        private void fncSelector3_Changed(FncSelector sender)
        {
            this.mFunction.FunctionSet3 = sender.GetTTFncSet();
        }

        /// <summary>
        /// Keys 1 to 4 are cast straight to MotorFunctionTypes in ttComboBox1_SelectedIndexChanged,
        /// so they have to match that enum's values.
        /// </summary>
        private void FillCmbMotorFunctionType()
        {
            this.ttComboBox1.ClearItems();
            this.ttComboBox1.AddItem(1, this.Rsm.GetString("Motor_PowerAndDirection"));
            this.ttComboBox1.AddItem(2, this.Rsm.GetString("Motor_UpAndDown"));
            this.ttComboBox1.AddItem(3, this.Rsm.GetString("Motor_UpDownStop"));
            this.ttComboBox1.AddItem(4, this.Rsm.GetString("Motor_StartStopPulse"));

            this.ttComboBox1.SelectedKey = (int)this.mMotorFunctionModel.MotorFunctionType;
        }

        /// <summary>
        /// Close then raises FormClosing, whose own Remove call only refreshes the list when it
        /// actually removes something.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (this.mNew)
            {
                DoipTableManager.Instance.DoipTable.motorfncs.Remove(this.mKey);
            }

            this.FrmList.FillDataGrid();
            this.Close();
            this.Dispose();
        }


        private void OKButton_Click(object sender, EventArgs e)
        {
            // On invalid input the form stays open with all edits kept.
            if (!this.IsValid())
            {
                MessageBox.Show(this.FrmList.FrmMain.RsmText.GetString("msbText96"), "CYLADEX " + this.FrmList.FrmMain.RsmPro.GetString("Domotic_System"));
                return;
            }

            // Stored under the function's hash code; for a new function this overwrites the same
            // object added in MakeTmpFunction.
            DoipTableManager.Instance.DoipTable.motorfncs[this.mFunction.GetHashCode()] = this.mFunction;
            this.FrmList.FillDataGrid(this.mKey);
            this.FrmList.FrmMain.SetSaved(false);
            // Set before Close so FormClosing sees OK and leaves the new function in the table.
            this.DialogResult = DialogResult.OK;
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// A close without OK, by Cancel, the title-bar box or Alt+F4, takes a new function out of
        /// the table again.
        /// </summary>
        private void FormMotors_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.mNew && this.DialogResult != DialogResult.OK && DoipTableManager.Instance.DoipTable.motorfncs.Remove(this.mKey))
            {
                this.FrmList.FillDataGrid();
            }
        }

        private void ttComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the chosen type into the model, from which the bound selectors and labels
            // take their visibility and text.
            this.mMotorFunctionModel.MotorFunctionType = (MotorFunctionTypes)this.ttComboBox1.SelectedKey;
        }

        /// <summary>
        /// Passes the function, load and central unit of the set picked in motorDefinition1 to
        /// FunctionSelectorButtonHandler's edit handling.
        /// </summary>
        private void  motorDefinition1_Edit_Button_Clicked(FncSelector sender) {
	        TTFncSet fncSelected = sender.GetTTFncSet();
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, this.FrmList, fncSelected.mFnc, fncSelected.Load, fncSelected.mCentrale);
        }

        /// <summary>
        /// Passes the function of the set picked in motorDefinition1 to
        /// FunctionSelectorButtonHandler's new handling.
        /// </summary>
        private void  motorDefinition1_New_Button_Clicked(FncSelector sender) {
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, this.FrmList, sender.GetTTFncSet().mFnc);
        }
    }
}
