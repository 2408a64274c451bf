/*
 * Modal dialog that lets the user pick a GUI type and a manual or automatic mode, then holds the
 * result in mTDS and mManual for the caller to read after ShowDialog. The control tower option is
 * disabled when the given DoipTable already has a control tower. Each CheckedChanged handler
 * enables only the text box or option panel that belongs to its own radio button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms.gui
{
    public class FormNewGui : Form
    {
        private IContainer components;
        private RadioButton rdbPcGUI;
        private RadioButton rdbSmartGui;
        private RadioButton rdbManualGui;
        private RadioButton rdbAutomaticGui;
        private Panel panel1;
        private GroupBox grbGuiType;
        private RadioButton rdbTDS15105;
        private TextBox txbTDS15105;
        private TextBox txbTDS15100;
        private OKCancelPanel okCancelPanel1;
        private TextBox txbControlTower;
        private RadioButton rdbControlTower;

        public FormNewGui(DoipTable tabel)
        {
            InitializeComponent();
            DialogResult = DialogResult.OK;
            AcceptButton = this.okCancelPanel1.OKButton;
            CancelButton = this.okCancelPanel1.CancelButton;

            // The OK and Cancel buttons belong to the shared OKCancelPanel, so their clicks are
            // wired here rather than in InitializeComponent.
            this.okCancelPanel1.OKButton.Click += new EventHandler(btnOK_Click);
            this.okCancelPanel1.CancelButton.Click += new EventHandler(btnCancel_Click);

            this.rdbControlTower.Enabled = !tabel.HasControlTower();
        }

        /// <summary>
        /// Selected type number, set only by btnOK_Click: 15105, 15100 or 15111 for those options,
        /// and 15101 when the smart GUI option is chosen.
        /// </summary>
        internal int mTDS;
        internal Boolean mManual = true;

        /// <summary>
        /// The mode is read even while the smart GUI panel is disabled, so with the designer
        /// default of automatic, mManual becomes false for any type.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.okCancelPanel1.OKButton.Focus();
            if (rdbTDS15105.Checked)
            {
                mTDS = 15105;
            }
            else if (rdbPcGUI.Checked)
            {
                mTDS = 15100;
            }
            else if (this.rdbControlTower.Checked)
            {
                mTDS = 15111;
            }
            else
            {
                mTDS = 15101;
            }

            if (rdbAutomaticGui.Checked)
            {
                mManual = false;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so no Close call is needed here.
            this.DialogResult = DialogResult.Cancel;
        }

        private void rdbSmartGui_CheckedChanged(object sender, EventArgs e)
        {
            // The manual or automatic choice can be changed only while the smart GUI type is
            // selected.
            panel1.Enabled = rdbSmartGui.Checked;
        }

        private void rdbPcGUI_CheckedChanged(object sender, EventArgs e)
        {
            txbTDS15100.Enabled = rdbPcGUI.Checked;
        }

        private void rdbTDS15105_CheckedChanged(object sender, EventArgs e)
        {
            txbTDS15105.Enabled = rdbTDS15105.Checked;
        }

        private void rdbControlTower_CheckedChanged(object sender, EventArgs e)
        {
            txbControlTower.Enabled = rdbControlTower.Checked;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormNewGui));
            this.rdbPcGUI = new RadioButton();
            this.rdbSmartGui = new RadioButton();
            this.rdbManualGui = new RadioButton();
            this.rdbAutomaticGui = new RadioButton();
            this.panel1 = new Panel();
            this.grbGuiType = new GroupBox();
            this.txbControlTower = new TextBox();
            this.rdbControlTower = new RadioButton();
            this.txbTDS15100 = new TextBox();
            this.txbTDS15105 = new TextBox();
            this.rdbTDS15105 = new RadioButton();
            this.okCancelPanel1 = new OKCancelPanel();
            this.panel1.SuspendLayout();
            this.grbGuiType.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdbPcGUI
            // 
            resources.ApplyResources(this.rdbPcGUI, "rdbPcGUI");
            this.rdbPcGUI.Name = "rdbPcGUI";
            this.rdbPcGUI.UseVisualStyleBackColor = true;
            this.rdbPcGUI.CheckedChanged += new EventHandler(this.rdbPcGUI_CheckedChanged);
            // 
            // rdbSmartGui
            // 
            resources.ApplyResources(this.rdbSmartGui, "rdbSmartGui");
            this.rdbSmartGui.Name = "rdbSmartGui";
            this.rdbSmartGui.UseVisualStyleBackColor = true;
            this.rdbSmartGui.CheckedChanged += new EventHandler(this.rdbSmartGui_CheckedChanged);
            // 
            // rdbManualGui
            // 
            resources.ApplyResources(this.rdbManualGui, "rdbManualGui");
            this.rdbManualGui.Name = "rdbManualGui";
            this.rdbManualGui.UseVisualStyleBackColor = true;
            // 
            // rdbAutomaticGui
            // 
            resources.ApplyResources(this.rdbAutomaticGui, "rdbAutomaticGui");
            this.rdbAutomaticGui.Checked = true;
            this.rdbAutomaticGui.Name = "rdbAutomaticGui";
            this.rdbAutomaticGui.TabStop = true;
            this.rdbAutomaticGui.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdbManualGui);
            this.panel1.Controls.Add(this.rdbAutomaticGui);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // grbGuiType
            // 
            this.grbGuiType.Controls.Add(this.txbControlTower);
            this.grbGuiType.Controls.Add(this.rdbControlTower);
            this.grbGuiType.Controls.Add(this.txbTDS15100);
            this.grbGuiType.Controls.Add(this.txbTDS15105);
            this.grbGuiType.Controls.Add(this.rdbTDS15105);
            this.grbGuiType.Controls.Add(this.rdbSmartGui);
            this.grbGuiType.Controls.Add(this.panel1);
            this.grbGuiType.Controls.Add(this.rdbPcGUI);
            resources.ApplyResources(this.grbGuiType, "grbGuiType");
            this.grbGuiType.Name = "grbGuiType";
            this.grbGuiType.TabStop = false;
            // 
            // txbControlTower
            // 
            resources.ApplyResources(this.txbControlTower, "txbControlTower");
            this.txbControlTower.Name = "txbControlTower";
            this.txbControlTower.ReadOnly = true;
            // 
            // rdbControlTower
            // 
            resources.ApplyResources(this.rdbControlTower, "rdbControlTower");
            this.rdbControlTower.Name = "rdbControlTower";
            this.rdbControlTower.TabStop = true;
            this.rdbControlTower.UseVisualStyleBackColor = true;
            this.rdbControlTower.CheckedChanged += new EventHandler(this.rdbControlTower_CheckedChanged);
            // 
            // txbTDS15100
            // 
            this.txbTDS15100.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txbTDS15100, "txbTDS15100");
            this.txbTDS15100.Name = "txbTDS15100";
            // 
            // txbTDS15105
            // 
            this.txbTDS15105.BackColor = SystemColors.Control;
            resources.ApplyResources(this.txbTDS15105, "txbTDS15105");
            this.txbTDS15105.Name = "txbTDS15105";
            // 
            // rdbTDS15105
            // 
            resources.ApplyResources(this.rdbTDS15105, "rdbTDS15105");
            this.rdbTDS15105.Checked = true;
            this.rdbTDS15105.Name = "rdbTDS15105";
            this.rdbTDS15105.TabStop = true;
            this.rdbTDS15105.UseVisualStyleBackColor = true;
            this.rdbTDS15105.CheckedChanged += new EventHandler(this.rdbTDS15105_CheckedChanged);
            // 
            // okCancelPanel1
            // 
            resources.ApplyResources(this.okCancelPanel1, "okCancelPanel1");
            this.okCancelPanel1.CancelVisible = true;
            this.okCancelPanel1.Name = "okCancelPanel1";
            // 
            // FormNewGui
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grbGuiType);
            this.Controls.Add(this.okCancelPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNewGui";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grbGuiType.ResumeLayout(false);
            this.grbGuiType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
