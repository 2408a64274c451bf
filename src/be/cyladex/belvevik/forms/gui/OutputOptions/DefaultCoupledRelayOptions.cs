/*
 * Edits one TTRelay. Assigning DataModel or Relay loads its power and Option into a text box and a
 * pair of radio buttons. Each edit is written straight back to the relay: a checked radio button
 * sets Option, and leaving the power box stores the parsed integer.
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
    [OutputOptions(typeof(TTRelay), false, Interfaces.CYLADEX_KNX, Interfaces.CONTROL_TOWER)]
    public class DefaultCoupledRelayOptions : UserControl, TTInterfaceScreenPart
    {
        private TTRelay _relay;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txbPower;
        private System.Windows.Forms.Label lblPower;
        private System.Windows.Forms.RadioButton chbNormalDimmer;
        private System.Windows.Forms.RadioButton chbFluorescent;

        #region Public control properties

        public TTRelay Relay
        {
            get
            {
                return _relay;
            }

            set
            {
                // Assigning the same relay again does not reload the controls.
                if (_relay == value)
                    return;

                BeforeRelayChange();
                _relay = value;
                AfterRelayChange();
            }
        }

        #endregion Public control properties

        #region Constructors

        public DefaultCoupledRelayOptions()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Public methods

        #endregion Public methods

        #region Private methods

        private void AfterRelayChange()
        {
            if (Relay == null)
                return;

            txbPower.Text = Relay.mPower.ToString();

            // Setting Checked raises CheckedChanged, which writes the same Option value back to
            // the new relay.
            if (Relay.Option == true)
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

        private void BeforeRelayChange()
        {
        }

        private void chbFluorescent_CheckedChanged(object sender, EventArgs e)
        {
            // Checking one radio button unchecks the other, and both raise CheckedChanged. Only
            // the newly checked button writes Option.
            if (!chbFluorescent.Checked)
                return;

            Relay.Option = true;
        }

        private void chbNormalDimmer_CheckedChanged(object sender, EventArgs e)
        {
            if (!chbNormalDimmer.Checked)
                return;

            Relay.Option = false;
        }

        #endregion Private methods

        #region Event handlers

        /// <summary>
        /// Empty or non-numeric text reverts to the stored power. MaxLength 5 keeps the value
        /// inside int range.
        /// </summary>
        private void txbPower_Leave(object sender, EventArgs e)
        {
            int power;
            try
            {
                power = int.Parse(txbPower.Text);
                Relay.mPower = power;
            }
            catch (FormatException)
            {
                txbPower.Text = Relay.mPower.ToString();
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
                return Relay;
            }

            set
            {
                // A null value fails the type test and throws InvalidCastException.
                if (value is TTRelay)
                    Relay = (TTRelay)value;
                else
                    throw new InvalidCastException(string.Format("Data model must by an instance of {0}", "TTRelay"));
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
            this.txbPower = new System.Windows.Forms.TextBox();
            this.lblPower = new System.Windows.Forms.Label();
            this.chbNormalDimmer = new System.Windows.Forms.RadioButton();
            this.chbFluorescent = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            this.txbPower.Location = new System.Drawing.Point(406, 36);
            this.txbPower.MaxLength = 5;
            this.txbPower.Name = "txbPower";
            this.txbPower.Size = new System.Drawing.Size(83, 20);
            this.txbPower.TabIndex = 68;
            this.txbPower.Leave += new System.EventHandler(this.txbPower_Leave);
            this.lblPower.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPower.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPower.Location = new System.Drawing.Point(243, 35);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(131, 20);
            this.lblPower.TabIndex = 67;
            this.lblPower.Text = "Power:";
            this.lblPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbNormalDimmer.AutoSize = true;
            this.chbNormalDimmer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbNormalDimmer.Location = new System.Drawing.Point(3, 80);
            this.chbNormalDimmer.Name = "chbNormalDimmer";
            this.chbNormalDimmer.Size = new System.Drawing.Size(176, 17);
            this.chbNormalDimmer.TabIndex = 70;
            this.chbNormalDimmer.Text = "Dimmer (0-10V) and Relay (10A)";
            this.chbNormalDimmer.UseVisualStyleBackColor = true;
            this.chbNormalDimmer.CheckedChanged += new System.EventHandler(this.chbNormalDimmer_CheckedChanged);
            this.chbFluorescent.AutoSize = true;
            this.chbFluorescent.Checked = true;
            this.chbFluorescent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chbFluorescent.Location = new System.Drawing.Point(3, 56);
            this.chbFluorescent.Name = "chbFluorescent";
            this.chbFluorescent.Size = new System.Drawing.Size(155, 17);
            this.chbFluorescent.TabIndex = 69;
            this.chbFluorescent.TabStop = true;
            this.chbFluorescent.Text = "Fluorescent Dimmer (1-10V)";
            this.chbFluorescent.UseVisualStyleBackColor = true;
            this.chbFluorescent.CheckedChanged += new System.EventHandler(this.chbFluorescent_CheckedChanged);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chbNormalDimmer);
            this.Controls.Add(this.chbFluorescent);
            this.Controls.Add(this.txbPower);
            this.Controls.Add(this.lblPower);
            this.Name = "DefaultCoupledRelayOptions";
            this.Size = new System.Drawing.Size(496, 100);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
