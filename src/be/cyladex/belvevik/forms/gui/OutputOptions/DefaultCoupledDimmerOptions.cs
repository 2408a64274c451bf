/*
 * Edits one TTDimmer: assigning DataModel or Dimmer loads the minimum dim level, power and dimmer
 * type into the controls. Each edit is written straight back to the dimmer: the radio buttons set
 * Option, the numeric box sets the minimum dim value in volts, and leaving the power box stores
 * the parsed integer. The minimum-dim-level support type configures the numeric box through
 * TTNumericUpDownEx and is used for both reading and writing. It should therefore be set before
 * the dimmer is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms.IInterfaces;
using be.cyladex.belvevik.forms.gui.Attributes;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTDimmer), false, Interfaces.CYLADEX_KNX, Interfaces.CONTROL_TOWER)]
    public class DefaultCoupledDimmerOptions : UserControl, TTInterfaceScreenPart
    {
        private TTDimmer _dimmer;
        private MinDimLevelSupport _minimumDimLevelSupportType;

        private System.ComponentModel.IContainer components;
        private be.cyladex.nbtbase.usercontrols.TTNumericUpDown nudMinDimLevel;
        private System.Windows.Forms.Label lblMinDimLevel;
        private System.Windows.Forms.RadioButton chbNormalDimmer;
        private System.Windows.Forms.RadioButton chbFluorescent;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;

        #region Public control properties

        public TTDimmer Dimmer
        {
            get
            {
                return _dimmer;
            }

            set
            {
                // Assigning the same dimmer again does not reload the controls.
                if (_dimmer == value)
                    return;

                BeforeDimmerChange();
                _dimmer = value;
                AfterDimmerChange();
            }
        }

        private MinDimLevelSupport MinimumDimLevelSupportType
        {
            get
            {
                return _minimumDimLevelSupportType;
            }

            set
            {
                // The numeric box is only reconfigured when the type actually changes.
                if (value == _minimumDimLevelSupportType)
                    return;

                _minimumDimLevelSupportType = value;
                OnMinimumDimLevelSupportTypeChanged();
            }
        }

        #endregion Public control properties

        #region Constructors

        public DefaultCoupledDimmerOptions()
        {
            InitializeComponent();
            // The setter only acts on a change, so the control's default support type is applied
            // here explicitly.
            OnMinimumDimLevelSupportTypeChanged();

        }
        #endregion Constructors

        #region Public methods

        /// <summary>
        /// This reconfigures the numeric box but does not reread the current dimmer; only
        /// AfterDimmerChange reads it.
        /// </summary>
        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            MinimumDimLevelSupportType = minimumDimLevelSupportType;
        }

        #endregion Public methods

        #region Private methods

        private void AfterDimmerChange()
        {
            if (Dimmer == null)
                return;

            // A changed Value raises ValueChanged, which writes the value back to the new dimmer;
            // _dimmer is already assigned at this point.
            nudMinDimLevel.Value = Dimmer.GetMinimumDimValue(MinimumDimLevelSupportType);
            txbPower.Text = Dimmer.mPower.ToString();

            // Setting Checked raises CheckedChanged, which writes the same Option value back.
            if (Dimmer.Option == true)
            {
                chbFluorescent.Checked = true;
                chbNormalDimmer.Checked = false;
            }
            else
            {
                chbFluorescent.Checked = false;
                chbNormalDimmer.Checked = true;
            }
        }

        private void BeforeDimmerChange()
        {
        }

        private void chbFluorescent_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one radio button unchecks the other, and both raise CheckedChanged. Only
            // the newly checked button writes Option.
            if (!chbFluorescent.Checked)
                return;

            Dimmer.Option = true;
        }

        private void chbNormalDimmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!chbNormalDimmer.Checked)
                return;

            Dimmer.Option = false;
        }

        private void OnMinimumDimLevelSupportTypeChanged()
        {
            TTNumericUpDownEx.SetMinimumDimLevelType(nudMinDimLevel, MinimumDimLevelSupportType);
        }

        #endregion Private methods

        #region Event handlers

        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            Dimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, MinimumDimLevelSupportType);
        }

        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            // The label's visibility follows the numeric box.
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

        /// <summary>
        /// On empty or non-numeric text the box reverts to the stored power. MaxLength 5 keeps the
        /// input short enough that int.Parse cannot overflow.
        /// </summary>
        private void txbPower_Leave(object sender, EventArgs e)
        {
            int power;
            try
            {
                power = int.Parse(txbPower.Text);
                Dimmer.mPower = power;
            }
            catch (FormatException)
            {
                txbPower.Text = Dimmer.mPower.ToString();
            }
        }
        #endregion Event handlers

        public Interface TTinterface
        {
            get;
            set;
        }


        public object DataModel
        {
            get
            {
                return Dimmer;
            }

            set
            {
                // A null value fails the type test and throws InvalidCastException.
                if (value is TTDimmer)
                    Dimmer = (TTDimmer)value;
                else
                    throw new InvalidCastException(string.Format("Data model must by an instance of {0}", "TTDimmer"));
            }
        }

        public void OnActivation(params object[] paramaterObject)
        {

        }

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
            this.nudMinDimLevel = new be.cyladex.nbtbase.usercontrols.TTNumericUpDown();
            this.lblMinDimLevel = new System.Windows.Forms.Label();
            this.chbNormalDimmer = new System.Windows.Forms.RadioButton();
            this.chbFluorescent = new System.Windows.Forms.RadioButton();
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).BeginInit();
            this.SuspendLayout();
            this.nudMinDimLevel.DecimalPlaces = 1;
            this.nudMinDimLevel.Increment = 0.1m;
            this.nudMinDimLevel.Location = new System.Drawing.Point(406, 10);
            this.nudMinDimLevel.Maximum = 4m;
            this.nudMinDimLevel.Name = "nudMinDimLevel";
            this.nudMinDimLevel.Size = new System.Drawing.Size(83, 20);
            this.nudMinDimLevel.TabIndex = 62;
            this.nudMinDimLevel.Unit = "V";
            this.nudMinDimLevel.Value = 0m;
            this.nudMinDimLevel.ValueChanged += new System.EventHandler(this.nudMinDimLevel_ValueChanged);
            this.nudMinDimLevel.VisibleChanged += new System.EventHandler(this.nudMinDimLevel_VisibleChanged);
            this.lblMinDimLevel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMinDimLevel.Location = new System.Drawing.Point(110, 14);
            this.lblMinDimLevel.Name = "lblMinDimLevel";
            this.lblMinDimLevel.Size = new System.Drawing.Size(265, 13);
            this.lblMinDimLevel.TabIndex = 61;
            this.lblMinDimLevel.Text = "Minimum DIM level:";
            this.lblMinDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbNormalDimmer.AutoSize = true;
            this.chbNormalDimmer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbNormalDimmer.Location = new System.Drawing.Point(3, 80);
            this.chbNormalDimmer.Name = "chbNormalDimmer";
            this.chbNormalDimmer.Size = new System.Drawing.Size(176, 17);
            this.chbNormalDimmer.TabIndex = 64;
            this.chbNormalDimmer.Text = "Dimmer (0-10V) and Relay (10A)";
            this.chbNormalDimmer.UseVisualStyleBackColor = true;
            this.chbNormalDimmer.CheckedChanged += new System.EventHandler(this.chbNormalDimmer_CheckedChanged);
            this.chbFluorescent.AutoSize = true;
            this.chbFluorescent.Checked = true;
            this.chbFluorescent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbFluorescent.Location = new System.Drawing.Point(3, 56);
            this.chbFluorescent.Name = "chbFluorescent";
            this.chbFluorescent.Size = new System.Drawing.Size(155, 17);
            this.chbFluorescent.TabIndex = 63;
            this.chbFluorescent.TabStop = true;
            this.chbFluorescent.Text = "Fluorescent Dimmer (1-10V)";
            this.chbFluorescent.UseVisualStyleBackColor = true;
            this.chbFluorescent.CheckedChanged += new System.EventHandler(this.chbFluorescent_CheckedChanged);
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 66;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 65;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Controls.Add(this.chbNormalDimmer);
            this.Controls.Add(this.chbFluorescent);
            this.Controls.Add(this.nudMinDimLevel);
            this.Controls.Add(this.lblMinDimLevel);
            this.Name = "DefaultCoupledDimmerOptions";
            this.Size = new System.Drawing.Size(496, 100);
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
