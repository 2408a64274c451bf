/*
 * Edits one access rule through a checkbox for whether the user has access and two function
 * selectors, one for a condition and one for a function. The selectors are enabled only while
 * access is granted. SetTable must run first to give both selectors the table and wire their
 * events. SetAccessRule then loads a rule, sets the checkbox text and group title from the rule's
 * reader, and pushes its condition and function into the selectors. Later edits in the checkbox or
 * selectors are written straight into that rule object, so they land in whatever list holds it.
 */
using be.cyladex.nbtfile.userControls;

using System;
using System.Text;
using System.Windows.Forms;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.cardsoft
{
    public partial class ReaderVisual : FncSelectorContainer
    {
        #region Members

        /// <summary>
        /// Rule currently shown; null until SetAccessRule runs, and every change handler writes
        /// into it.
        /// </summary>
        private be.cyladex.nbtfile.users.AccessRuleModel mAccessRuleModel;

        /// <summary>
        /// Looks up the CardSoftRes strings used for the checkbox text and the group title.
        /// </summary>
        System.Resources.ResourceManager Rsm;

        private be.cyladex.nbtfile.doip.DoipTable mDoipTable;

        #endregion

        #region Getter Setter

        /// <summary>
        /// Write-only; it only turns the access checkbox on or off, and the constructor starts it
        /// off.
        /// </summary>
        public bool IsPartOfMultipleAccesRules
        {
            set
            {
                chbUserHasAccess.Enabled = value;
            }
        }

        #endregion

        #region Constructor

        public ReaderVisual()
            : base()
        {
            Rsm = new System.Resources.ResourceManager("be.cyladex.resources.Resources.CardSoftRes", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            
            InitializeComponent();
            this.chbUserHasAccess.Enabled = false;   
        }

        #endregion

        #region Events

        #region FncSelector Events

        internal void SetTable(be.cyladex.nbtfile.doip.DoipTable table)
        {
            this.mDoipTable = table;

            InitFunctionSelector(this.fncSelectorCondition);
            this.fncSelectorCondition.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelectorCondition_Changed);
            this.fncSelectorCondition.setParentIndex(0);

            InitFunctionSelector(this.fncSelectorFunction);
            this.fncSelectorFunction.Changed += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelectorFunction_Changed);
            this.fncSelectorFunction.setParentIndex(1);  
        }

       

        /// <summary>
        /// When any selector reports a table change, both selectors reload from the same table so
        /// they stay in step.
        /// </summary>
        protected override void fncSelector_TableChanged(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            this.fncSelectorCondition.setTables(mDoipTable);
            this.fncSelectorFunction.setTables(mDoipTable);
        }

        /// <summary>
        /// Gives a selector the table, the Main parent function and the CardSoftID option, and
        /// routes its table and button events to the shared handlers.
        /// </summary>
        private void InitFunctionSelector(be.cyladex.nbtfile.usercontrols.FncSelector fncSelector)
        {
            fncSelector.setTables(mDoipTable);
            fncSelector.setParentFnc((Int32)be.cyladex.nbtfile.classes.EAutAutLib.Main);
            fncSelector.setParentOpt((Int32)be.cyladex.nbtfile.classes.EAutolightFunctions.CardSoftID);
            fncSelector.TableChanged += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_TableChanged);
            fncSelector.New_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_New_Button_Clicked);
            fncSelector.Edit_Button_Clicked += new be.cyladex.nbtfile.usercontrols.FncSelectorHandler(this.fncSelector_Edit_Button_Clicked);
        }

        private void fncSelectorCondition_Changed(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            // Relies on SetAccessRule having set a rule before the selector reports a change.
            this.mAccessRuleModel.Condition=this.fncSelectorCondition.GetTTFncSet();
        }

        private void fncSelectorFunction_Changed(be.cyladex.nbtfile.usercontrols.FncSelector sender)
        {
            this.mAccessRuleModel.Function = this.fncSelectorFunction.GetTTFncSet();
        }

        #endregion
        
        #region CheckBox Events

        private void chbUserHasAccess_CheckedChanged(object sender, EventArgs e)
        {
            // Access is written first because UpdateLayout reads it to enable or disable the
            // condition and function groups.
            this.mAccessRuleModel.Access = this.chbUserHasAccess.Checked;
            UpdateLayout();
            UpdateData();
        }
        #endregion

        #endregion

        #region Member Methods
        
        private void UpdateData()
        {
            this.fncSelectorCondition.setFncSet(this.mAccessRuleModel.Condition);
            this.fncSelectorFunction.setFncSet(this.mAccessRuleModel.Function);
        }

        private void UpdateLayout()
        {
            this.grbCondition.Enabled = this.mAccessRuleModel.Access;
            this.grbFunction.Enabled = this.mAccessRuleModel.Access;
        }

        private void SetTitle()
        {
            this.grbReader.Text=this.GetText(true);
        }

        /// <summary>
        /// Returns the AllReaders text for rules that are not reader specific. With showAddress it
        /// asks the table for the interface name by ReaderKey. Without it, it reads the interface's
        /// Name from iinterfaces and returns "???" when the key is missing.
        /// </summary>
        internal string GetText(bool showAddress)
        {
            if (!this.mAccessRuleModel.IsReaderSpecific)
            {
                return Rsm.GetString("AllReaders");
            }

            if (showAddress)
            {                
                return this.mDoipTable.GetInputInterfaceName(this.mAccessRuleModel.ReaderKey);
            }
            else
            {
                if (this.mDoipTable.iinterfaces.ContainsKey(this.mAccessRuleModel.ReaderKey))
                {
                    return this.mDoipTable.iinterfaces[this.mAccessRuleModel.ReaderKey].Name;
                }
                else
                {
                    return "???";
                }
            }
        }

        #endregion

        internal void SetAccessRule(be.cyladex.nbtfile.users.AccessRuleModel accessRuleModel)
        {
            this.mAccessRuleModel = accessRuleModel;

            switch (this.mAccessRuleModel.ReaderKey)
            {
                // Keys 0 and 1, no access and all readers, share the all-readers text; any other
                // key puts its reader's name into the format string.
                case 0:
                case 1:
                    this.chbUserHasAccess.Text = Rsm.GetString("UserHasAccessOnAllReaders");
                    break;
                default:
                    this.chbUserHasAccess.Text = string.Format(Rsm.GetString("UserHasAccessOnReader"), this.GetText(false));
                    break;
            }

            // The handler is detached while Checked is set from the rule, so loading neither
            // writes Access back nor reruns the updates. Removing it before it was ever attached,
            // as on the first call, does nothing.
            this.chbUserHasAccess.CheckedChanged -= new EventHandler(chbUserHasAccess_CheckedChanged);
            this.chbUserHasAccess.Checked = this.mAccessRuleModel.Access;
            this.chbUserHasAccess.CheckedChanged += new EventHandler(chbUserHasAccess_CheckedChanged);
            // Title, selector contents and enabled state are then refreshed from the new rule.
            this.SetTitle();
            this.UpdateData();
            this.UpdateLayout();
        }
    }
}
