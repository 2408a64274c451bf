/*
 * Edits a TTFanCoil: its name by hand, and two numeric settings and four flags through data
 * bindings that update the object on every property change. SetFanCoilFunction must be called
 * first, and until then the name handler does nothing.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// The name and the settings of the fan coil function of a fan coil module: two values and
    /// four options, in the order the installation file keeps them. Each edit is written straight
    /// into the function; a blank name is refused and the old one put back.
    /// </summary>
    public class FanCoilDefinition : UserControl
    {
        private TTFanCoil mFanCoil;

        private Label lblName;
        private TextBox txbName;
        private Label lblSetting1;
        private NumericUpDown nudSetting1;
        private Label lblSetting2;
        private NumericUpDown nudSetting2;
        private CheckBox chkOption1;
        private CheckBox chkOption2;
        private CheckBox chkOption3;
        private CheckBox chkOption4;

        public FanCoilDefinition()
        {
            InitializeComponent();
        }

        public void SetFanCoilFunction(TTFanCoil fanCoil)
        {
            mFanCoil = fanCoil;
            txbName.Text = fanCoil.Name;
            Bind(nudSetting1, "Value", "FanSetting1");
            Bind(nudSetting2, "Value", "FanSetting2");
            Bind(chkOption1, "Checked", "FanOption1");
            Bind(chkOption2, "Checked", "FanOption2");
            Bind(chkOption3, "Checked", "FanOption3");
            Bind(chkOption4, "Checked", "FanOption4");
        }

        private void Bind(Control control, string controlProperty, string fanCoilProperty)
        {
            // Clearing first lets SetFanCoilFunction be called again for another fan coil without
            // adding a second binding to the same control property, which WinForms rejects with an
            // exception.
            control.DataBindings.Clear();
            control.DataBindings.Add(controlProperty, mFanCoil, fanCoilProperty, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void txbName_Leave(object sender, EventArgs e)
        {
            if (mFanCoil == null)
                return;
            // Whitespace-only text counts as blank. For example, "  " restores the stored name,
            // while " Coil A " is saved as "Coil A".
            if (txbName.Text.Trim().Equals(""))
            {
                txbName.Text = mFanCoil.Name;
                return;
            }
            mFanCoil.Name = txbName.Text.Trim();
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txbName = new TextBox();
            this.lblSetting1 = new Label();
            this.nudSetting1 = new NumericUpDown();
            this.lblSetting2 = new Label();
            this.nudSetting2 = new NumericUpDown();
            this.chkOption1 = new CheckBox();
            this.chkOption2 = new CheckBox();
            this.chkOption3 = new CheckBox();
            this.chkOption4 = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudSetting1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSetting2)).BeginInit();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(3, 6);
            this.lblName.Size = new System.Drawing.Size(160, 17);
            this.lblName.Text = "Name:";
            this.txbName.Location = new System.Drawing.Point(170, 3);
            this.txbName.Size = new System.Drawing.Size(200, 20);
            this.txbName.TabIndex = 0;
            this.txbName.Leave += new EventHandler(this.txbName_Leave);
            this.lblSetting1.Location = new System.Drawing.Point(3, 33);
            this.lblSetting1.Size = new System.Drawing.Size(160, 17);
            this.lblSetting1.Text = "Minimum heating temperature:";
            this.nudSetting1.Location = new System.Drawing.Point(170, 30);
            this.nudSetting1.Maximum = 255;
            this.nudSetting1.Size = new System.Drawing.Size(60, 20);
            this.nudSetting1.TabIndex = 1;
            this.lblSetting2.Location = new System.Drawing.Point(3, 59);
            this.lblSetting2.Size = new System.Drawing.Size(160, 17);
            this.lblSetting2.Text = "Heating hysteresis:";
            this.nudSetting2.Location = new System.Drawing.Point(170, 56);
            this.nudSetting2.Maximum = 255;
            this.nudSetting2.Size = new System.Drawing.Size(60, 20);
            this.nudSetting2.TabIndex = 2;
            this.chkOption1.Location = new System.Drawing.Point(3, 82);
            this.chkOption1.Size = new System.Drawing.Size(180, 20);
            this.chkOption1.Text = "Maximum cooling temperature";
            this.chkOption1.TabIndex = 3;
            this.chkOption2.Location = new System.Drawing.Point(190, 82);
            this.chkOption2.Size = new System.Drawing.Size(180, 20);
            this.chkOption2.Text = "Cooling hysteresis";
            this.chkOption2.TabIndex = 4;
            this.chkOption3.Location = new System.Drawing.Point(3, 105);
            this.chkOption3.Size = new System.Drawing.Size(180, 20);
            this.chkOption3.Text = "Automatic summer/winter";
            this.chkOption3.TabIndex = 5;
            this.chkOption4.Location = new System.Drawing.Point(190, 105);
            this.chkOption4.Size = new System.Drawing.Size(180, 20);
            this.chkOption4.Text = "Hysteresis in automatic mode";
            this.chkOption4.TabIndex = 6;
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.lblSetting1);
            this.Controls.Add(this.nudSetting1);
            this.Controls.Add(this.lblSetting2);
            this.Controls.Add(this.nudSetting2);
            this.Controls.Add(this.chkOption1);
            this.Controls.Add(this.chkOption2);
            this.Controls.Add(this.chkOption3);
            this.Controls.Add(this.chkOption4);
            this.Size = new System.Drawing.Size(380, 130);
            ((System.ComponentModel.ISupportInitialize)(this.nudSetting1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudSetting2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
