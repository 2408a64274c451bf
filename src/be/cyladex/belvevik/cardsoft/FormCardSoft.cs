/*
 * A dialog that edits a user or group's access rules through an AccessRuleListVisual, then keeps
 * or undoes the changes on close. The second constructor builds an AccessRuleListModel over the
 * group's rules and hands it to the visual. It also routes the visual's New and Edit presses to
 * FunctionSelectorButtonHandler, each with a new FormList. OK sets DialogResult and calls
 * SetSaved(false) on the main form; any other close restores the model's saved state.
 */
using System;
using System.Windows.Forms;

namespace be.cyladex.belvevik.cardsoft
{
    public partial class FormCardSoft : Form
    {
        #region Members

        private be.cyladex.nbtfile.users.AccessRuleListModel mModel;

        private be.cyladex.belvevik.forms.FormMain frmMain;

        #endregion

        #region Getters / Setters

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the model and main form unset and wires no handlers.
        /// </summary>
        public FormCardSoft()
        {
            InitializeComponent();
        }

        public FormCardSoft(be.cyladex.belvevik.forms.FormMain parent, be.cyladex.nbtfile.users.UserGroupModelBase model)
        {
            this.frmMain = parent;
            InitializeComponent();


            this.FormClosing += new FormClosingEventHandler(FormCardSoft_FormClosing);
            this.AcceptButton = this.okCancelPanel1.OKButton;
            this.CancelButton = this.okCancelPanel1.CancelButton;
            this.okCancelPanel1.OKButton.Click += new EventHandler(OKButton_Click);

            this.accesRuleVisual1.New_Button_Clicked += new nbtfile.usercontrols.FncSelectorHandler(this.accesRuleVisual1_New_Button_Clicked);
            this.accesRuleVisual1.Edit_Button_Clicked += new nbtfile.usercontrols.FncSelectorHandler(this.accesRuleVisual1_Edit_Button_Clicked);


            // The list model wraps the group's own AccesRules with the shared table; SetData needs
            // the visual already placed in this form, which InitializeComponent has done.
            this.mModel = new be.cyladex.nbtfile.users.AccessRuleListModel(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable, model.AccesRules);
            accesRuleVisual1.SetData(model, this.mModel, this.frmMain);
        }

        #endregion
        #region Events


        #region Form Events

        private void FormCardSoft_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Escape or the close box all leave DialogResult other than OK, so edits made
            // directly on the model are rolled back.
            if (this.DialogResult != DialogResult.OK)
            {
                this.mModel.RestoreModelState();
            }
        }

        private void accesRuleVisual1_Edit_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            // Edit passes the function, Load and mCentrale of the chosen set, while New below
            // passes only the function.
            be.cyladex.nbtbase.classes.TTFncSet fnc = sender.GetTTFncSet();
            be.cyladex.belvevik.Classes.FunctionSelectorButtonHandler.TryHandle_Edit_Press(
                be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable, 
                new be.cyladex.belvevik.forms.FormList(this.frmMain, (int)be.cyladex.belvevik.forms.EBelveVikMapping.FormList), 
                fnc.mFnc, fnc.Load, fnc.mCentrale);
        }
        private void accesRuleVisual1_New_Button_Clicked(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            be.cyladex.belvevik.Classes.FunctionSelectorButtonHandler.Handle_New_Press(be.cyladex.nbtfile.doip.DoipTableManager.Instance.DoipTable, new be.cyladex.belvevik.forms.FormList(this.frmMain, (int)be.cyladex.belvevik.forms.EBelveVikMapping.FormList), sender.GetTTFncSet().mFnc );
        }

        #endregion

        #region Button Events

        private void OKButton_Click(object sender, EventArgs e)
        {
            this.okCancelPanel1.OKButton.Focus();
            this.DialogResult = DialogResult.OK;
            this.frmMain.SetSaved(false);
        }
        #endregion

        #endregion
    }
}
