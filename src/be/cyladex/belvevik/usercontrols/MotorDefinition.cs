/*
 * Edits one motor through a TTMotorBaseModel. Times and end-position texts are data-bound to the
 * model, and two FncSelector controls pick the function sets for sun and wind. The constructor
 * wires each selector's Changed event to the matching model property, and raises both selectors'
 * new and edit clicks again from this control, passing the selector along. setMotorModel must run
 * before the selectors are used, because it stores mModel, which their Changed handlers write
 * into, and gives each selector the table, the motor's function and its own parent index.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.viewModels;
using be.cyladex.nbtfile.usercontrols;

namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// The settings of one motor: running times up and down, the texts of its end positions and
    /// the functions that protect it against sun and wind. The controls are bound to the model,
    /// which writes every change into the motor. The new and edit buttons of the two function
    /// selectors are passed on to the form.
    /// </summary>
    public class MotorDefinition : UserControl
    {
        private TTMotorBaseModel mModel;

        /// <summary>
        /// Raised with the FncSelector whose button was clicked as argument.
        /// </summary>
        public event FncSelectorHandler New_Button_Clicked;
        public event FncSelectorHandler Edit_Button_Clicked;

        private Label lblOpeningTime;
        private NumericUpDown nudOpeningTime;
        private Label lblClosingTime;
        private NumericUpDown nudClosingTime;
        private Label lblZeroText;
        private TextBox txbZeroText;
        private Label lblHundredText;
        private TextBox txbHundredText;
        private Label lblSun;
        private FncSelector fncSun;
        private Label lblWind;
        private FncSelector fncWind;

        public MotorDefinition()
        {
            InitializeComponent();
            fncSun.Changed += new FncSelectorHandler(fncSun_Changed);
            fncWind.Changed += new FncSelectorHandler(fncWind_Changed);
            foreach (FncSelector selector in new FncSelector[] { fncSun, fncWind })
            {
                selector.New_Button_Clicked += new FncSelectorHandler(fncSelector_New_Button_Clicked);
                selector.Edit_Button_Clicked += new FncSelectorHandler(fncSelector_Edit_Button_Clicked);
                selector.TableChanged += new FncSelectorHandler(fncSelector_TableChanged);
            }
        }

        /// <summary>
        /// Shows the motor of the model; a later call replaces the bindings of the one before.
        /// </summary>
        public void setMotorModel(TTMotorBaseModel model, DoipTable table)
        {
            mModel = model;
            Bind(nudOpeningTime, "Value", "OpeningTime");
            Bind(nudClosingTime, "Value", "ClosingTime");
            Bind(txbZeroText, "Text", "ZeroText");
            Bind(txbHundredText, "Text", "HundredText");

            // Sun and wind each get their own parent index, 3 and 4, through setParentIndex.
            InitSelector(fncSun, table, 3, model.FunctionSetSun);
            InitSelector(fncWind, table, 4, model.FunctionSetWind);
        }

        private void Bind(Control control, string controlProperty, string modelProperty)
        {
            // Clearing first lets setMotorModel be called again for another model without a second
            // binding on the same control property, which would throw.
            control.DataBindings.Clear();
            control.DataBindings.Add(controlProperty, mModel, modelProperty, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void InitSelector(FncSelector selector, DoipTable table, int index, TTFncSet fncSet)
        {
            selector.setTables(table);
            // Reads mModel.Motor, so it relies on setMotorModel having stored the model first.
            selector.setParentFnc(mModel.Motor.Fnc);
            selector.setParentIndex(index);
            selector.setFncSet(fncSet);
        }

        private void fncSun_Changed(FncSelector sender)
        {
            // Changes raised before a model is set are dropped.
            if (mModel != null)
                mModel.FunctionSetSun = sender.GetTTFncSet();
        }

        private void fncWind_Changed(FncSelector sender)
        {
            if (mModel != null)
                mModel.FunctionSetWind = sender.GetTTFncSet();
        }

        private void fncSelector_TableChanged(FncSelector sender)
        {
            // After a table change the selector gets the current table from DoipTableManager, not
            // the table passed to setMotorModel.
            sender.setTables(DoipTableManager.Instance.DoipTable);
        }

        private void fncSelector_New_Button_Clicked(FncSelector sender)
        {
            // If nothing subscribes, the click is ignored.
            if (New_Button_Clicked != null)
                New_Button_Clicked(sender);
        }

        private void fncSelector_Edit_Button_Clicked(FncSelector sender)
        {
            if (Edit_Button_Clicked != null)
                Edit_Button_Clicked(sender);
        }

        private void InitializeComponent()
        {
            this.lblOpeningTime = new Label();
            this.nudOpeningTime = new NumericUpDown();
            this.lblClosingTime = new Label();
            this.nudClosingTime = new NumericUpDown();
            this.lblZeroText = new Label();
            this.txbZeroText = new TextBox();
            this.lblHundredText = new Label();
            this.txbHundredText = new TextBox();
            this.lblSun = new Label();
            this.fncSun = new FncSelector();
            this.lblWind = new Label();
            this.fncWind = new FncSelector();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpeningTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudClosingTime)).BeginInit();
            this.SuspendLayout();
            this.lblOpeningTime.Location = new System.Drawing.Point(3, 6);
            this.lblOpeningTime.Size = new System.Drawing.Size(120, 17);
            this.lblOpeningTime.Text = "Opening time (s):";
            this.nudOpeningTime.Location = new System.Drawing.Point(130, 3);
            this.nudOpeningTime.Maximum = 65535;
            this.nudOpeningTime.Size = new System.Drawing.Size(70, 20);
            this.nudOpeningTime.TabIndex = 0;
            this.lblClosingTime.Location = new System.Drawing.Point(220, 6);
            this.lblClosingTime.Size = new System.Drawing.Size(120, 17);
            this.lblClosingTime.Text = "Closing time (s):";
            this.nudClosingTime.Location = new System.Drawing.Point(347, 3);
            this.nudClosingTime.Maximum = 65535;
            this.nudClosingTime.Size = new System.Drawing.Size(70, 20);
            this.nudClosingTime.TabIndex = 1;
            this.lblZeroText.Location = new System.Drawing.Point(3, 33);
            this.lblZeroText.Size = new System.Drawing.Size(120, 17);
            this.lblZeroText.Text = "Text at 0%:";
            this.txbZeroText.Location = new System.Drawing.Point(130, 30);
            this.txbZeroText.Size = new System.Drawing.Size(70, 20);
            this.txbZeroText.TabIndex = 2;
            this.lblHundredText.Location = new System.Drawing.Point(220, 33);
            this.lblHundredText.Size = new System.Drawing.Size(120, 17);
            this.lblHundredText.Text = "Text at 100%:";
            this.txbHundredText.Location = new System.Drawing.Point(347, 30);
            this.txbHundredText.Size = new System.Drawing.Size(70, 20);
            this.txbHundredText.TabIndex = 3;
            this.lblSun.Location = new System.Drawing.Point(3, 63);
            this.lblSun.Size = new System.Drawing.Size(120, 17);
            this.lblSun.Text = "Sun protection:";
            this.fncSun.LayOut = "LoadOnlyFill";
            this.fncSun.LevelVisible = false;
            this.fncSun.DelayVisible = false;
            this.fncSun.FadeEnabled = false;
            this.fncSun.Location = new System.Drawing.Point(130, 57);
            this.fncSun.Size = new System.Drawing.Size(400, 27);
            this.fncSun.TabIndex = 4;
            this.lblWind.Location = new System.Drawing.Point(3, 96);
            this.lblWind.Size = new System.Drawing.Size(120, 17);
            this.lblWind.Text = "Wind protection:";
            this.fncWind.LayOut = "LoadOnlyFill";
            this.fncWind.LevelVisible = false;
            this.fncWind.DelayVisible = false;
            this.fncWind.FadeEnabled = false;
            this.fncWind.Location = new System.Drawing.Point(130, 90);
            this.fncWind.Size = new System.Drawing.Size(400, 27);
            this.fncWind.TabIndex = 5;
            this.Controls.Add(this.lblOpeningTime);
            this.Controls.Add(this.nudOpeningTime);
            this.Controls.Add(this.lblClosingTime);
            this.Controls.Add(this.nudClosingTime);
            this.Controls.Add(this.lblZeroText);
            this.Controls.Add(this.txbZeroText);
            this.Controls.Add(this.lblHundredText);
            this.Controls.Add(this.txbHundredText);
            this.Controls.Add(this.lblSun);
            this.Controls.Add(this.fncSun);
            this.Controls.Add(this.lblWind);
            this.Controls.Add(this.fncWind);
            this.Size = new System.Drawing.Size(540, 122);
            ((System.ComponentModel.ISupportInitialize)(this.nudOpeningTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudClosingTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
