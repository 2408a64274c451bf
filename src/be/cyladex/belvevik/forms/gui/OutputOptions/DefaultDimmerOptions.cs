/*
 * Edits two values of a TTDimmer through the TTInterfaceScreenPart contract: the minimum dim level
 * in a volt spinner and the power in a text box. When a model arrives through DataModel or Dimmer,
 * AfterDimmerChange fills both controls. Edits flow back in two ways: the spinner writes on every
 * value change, and the power is written only when its text box loses focus. The support type
 * decides how the spinner is set up and how the level is read and written, but changing it does
 * not reload the spinner from the dimmer already shown.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms.IInterfaces;
using be.cyladex.belvevik.forms.gui.Attributes;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    /// <summary>
    /// The options of a dimmer on any interface without a screen of its own: its power and its
    /// minimum dim level, as far as the interface supports one.
    /// </summary>
    [OutputOptions(typeof(TTDimmer), true)]
    public class DefaultDimmerOptions : UserControl, TTInterfaceScreenPart
    {
        private TTDimmer _dimmer;
        private MinDimLevelSupport _minimumDimLevelSupportType;

        private System.ComponentModel.IContainer components;
        private be.cyladex.nbtbase.usercontrols.TTNumericUpDown nudMinDimLevel;
        private System.Windows.Forms.Label lblMinDimLevel;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;

        public TTDimmer Dimmer
        {
            get { return _dimmer; }
            set
            {
                // Assigning the same dimmer again does nothing, so the controls are not reloaded
                // and nothing is written back.
                if (_dimmer == value)
                    return;
                _dimmer = value;
                AfterDimmerChange();
            }
        }

        public DefaultDimmerOptions()
        {
            InitializeComponent();
            // _minimumDimLevelSupportType still holds its default value here, and
            // SetMinDimLevelSupportType sets the spinner up again only when a different type
            // arrives.
            TTNumericUpDownEx.SetMinimumDimLevelType(nudMinDimLevel, _minimumDimLevelSupportType);
        }

        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            if (minimumDimLevelSupportType == _minimumDimLevelSupportType)
                return;
            _minimumDimLevelSupportType = minimumDimLevelSupportType;
            TTNumericUpDownEx.SetMinimumDimLevelType(nudMinDimLevel, _minimumDimLevelSupportType);
        }

        public Interface TTinterface { get; set; }

        public object DataModel
        {
            get { return Dimmer; }
            set
            {
                // A null or any other type throws InvalidCastException, so the dimmer can't be
                // cleared through DataModel.
                if (value is TTDimmer)
                    Dimmer = (TTDimmer)value;
                else
                    throw new InvalidCastException(string.Format("Data model must by an instance of {0}", "TTDimmer"));
            }
        }

        private void AfterDimmerChange()
        {
            if (Dimmer == null)
                return;
            // Setting the spinner writes the value back through nudMinDimLevel_ValueChanged.
            nudMinDimLevel.Value = Dimmer.GetMinimumDimValue(_minimumDimLevelSupportType);
            txbPower.Text = Dimmer.mPower.ToString();
        }

        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            // The level is written through the current support type, and without a dimmer the
            // change stays on screen only.
            if (Dimmer != null)
                Dimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, _minimumDimLevelSupportType);
        }

        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            // Ties the label to the spinner, so hiding the spinner hides its label too.
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

        private void txbPower_Leave(object sender, EventArgs e)
        {
            // MaxLength 5 keeps typed digits within int range. So the expected failure is
            // FormatException, for example on empty text or "abc", and then the stored power is
            // shown again.
            try
            {
                Dimmer.mPower = int.Parse(txbPower.Text);
            }
            catch (FormatException)
            {
                txbPower.Text = Dimmer.mPower.ToString();
            }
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
            this.nudMinDimLevel.TabIndex = 0;
            this.nudMinDimLevel.Unit = "V";
            this.nudMinDimLevel.ValueChanged += new System.EventHandler(this.nudMinDimLevel_ValueChanged);
            this.nudMinDimLevel.VisibleChanged += new System.EventHandler(this.nudMinDimLevel_VisibleChanged);
            this.lblMinDimLevel.Location = new System.Drawing.Point(110, 14);
            this.lblMinDimLevel.Name = "lblMinDimLevel";
            this.lblMinDimLevel.Size = new System.Drawing.Size(265, 17);
            this.lblMinDimLevel.Text = "Minimum DIM level:";
            this.lblMinDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 1;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Controls.Add(this.nudMinDimLevel);
            this.Controls.Add(this.lblMinDimLevel);
            this.Name = "DefaultDimmerOptions";
            this.Size = new System.Drawing.Size(496, 64);
            ((System.ComponentModel.ISupportInitialize)(this.nudMinDimLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
