/*
 * Displays one part of an interface upgrade as a row with a title, a packet label, an include
 * checkbox and a progress bar, all bound to an InterfaceUpgradePartInfo. SetUpgrading switches the
 * row between two modes. While parts are being chosen, the checkbox shows. During the upgrade,
 * included parts show their progress and excluded parts are disabled.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtfile.classes;
namespace be.cyladex.belvevik.usercontrols
{
    public class InterfaceUpgradePart : UserControl
    {
        private InterfaceUpgradePartInfo mInfo;

        private long send;

        private IContainer components;

        private Label lblPartNumber;

        private ProgressBar pgbProgress;

        private CheckBox chbInclude;

        private TableLayoutPanel tlpLayoutRoot;

        private Panel pnlProgress;

        private TableLayoutPanel tlpName;

        private TableLayoutPanel tlpInclude;

        private Label lblPackets;

        internal InterfaceUpgradePart()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Data bindings tie the label, checkbox and progress bar to the info object, and ticking
        /// the box writes IncludeInUpgrade back into it.
        /// </summary>
        internal InterfaceUpgradePart(InterfaceUpgradePartInfo info)
        {
            this.InitializeComponent();
            this.mInfo = info;
            base.Dock = DockStyle.Fill;
            // Part number 0 stands for firmware, and any other value is shown as a library number,
            // e.g. 3 gives "Upgrade library 3".
            if (info.PartNr != 0)
            {
                this.lblPartNumber.Text = "Upgrade library " + this.mInfo.PartNr;
            }
            else
            {
                this.lblPartNumber.Text = "Upgrade firmware";
            }
            // LabelPropertyName and PercentagePropertyName supply the bound property names; the
            // checkbox binds to IncludeInUpgrade by its literal name.
            this.lblPackets.DataBindings.Add("Text", this.mInfo, InterfaceUpgradePartInfo.LabelPropertyName);
            this.chbInclude.DataBindings.Add("Checked", this.mInfo, "IncludeInUpgrade");
            this.pgbProgress.DataBindings.Add("Value", this.mInfo, InterfaceUpgradePartInfo.PercentagePropertyName);
        }

        internal void SetUpgrading(bool upgrading)
        {
            if (upgrading)
            {
                // Included parts hide the checkbox and show the progress bar. Excluded parts keep
                // the checkbox visible but disable the whole row, so it cannot be ticked during
                // the upgrade.
                if (this.mInfo.IncludeInUpgrade)
                {
                    base.Enabled = true;
                    this.tlpInclude.Visible = false;
                    this.pgbProgress.Visible = true;
                    return;
                }
                base.Enabled = false;
                this.tlpInclude.Visible = true;
                this.pgbProgress.Visible = false;
                return;
            }
            else
            {
                // Outside an upgrade, every row is enabled with its checkbox shown and its
                // progress bar hidden.
                base.Enabled = true;
                this.tlpInclude.Visible = true;
                this.pgbProgress.Visible = false;
            }
        }

        internal long GetSendBytes()
        {
            return this.send;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(global::be.cyladex.belvevik.usercontrols.InterfaceUpgradePart));
            this.lblPartNumber = new global::System.Windows.Forms.Label();
            this.pgbProgress = new global::System.Windows.Forms.ProgressBar();
            this.chbInclude = new global::System.Windows.Forms.CheckBox();
            this.tlpLayoutRoot = new global::System.Windows.Forms.TableLayoutPanel();
            this.pnlProgress = new global::System.Windows.Forms.Panel();
            this.tlpInclude = new global::System.Windows.Forms.TableLayoutPanel();
            this.tlpName = new global::System.Windows.Forms.TableLayoutPanel();
            this.lblPackets = new global::System.Windows.Forms.Label();
            this.tlpLayoutRoot.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.tlpInclude.SuspendLayout();
            this.tlpName.SuspendLayout();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.lblPartNumber, "lblPartNumber");
            this.lblPartNumber.Name = "lblPartNumber";
            componentResourceManager.ApplyResources(this.pgbProgress, "pgbProgress");
            this.pgbProgress.Name = "pgbProgress";
            this.pgbProgress.Style = global::System.Windows.Forms.ProgressBarStyle.Continuous;
            componentResourceManager.ApplyResources(this.chbInclude, "chbInclude");
            this.chbInclude.Name = "chbInclude";
            this.chbInclude.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources(this.tlpLayoutRoot, "tlpLayoutRoot");
            this.tlpLayoutRoot.Controls.Add(this.pnlProgress, 1, 0);
            this.tlpLayoutRoot.Controls.Add(this.tlpName, 0, 0);
            this.tlpLayoutRoot.Name = "tlpLayoutRoot";
            componentResourceManager.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Controls.Add(this.tlpInclude);
            this.pnlProgress.Controls.Add(this.pgbProgress);
            this.pnlProgress.Name = "pnlProgress";
            componentResourceManager.ApplyResources(this.tlpInclude, "tlpInclude");
            this.tlpInclude.Controls.Add(this.chbInclude, 1, 0);
            this.tlpInclude.Name = "tlpInclude";
            componentResourceManager.ApplyResources(this.tlpName, "tlpName");
            this.tlpName.Controls.Add(this.lblPackets, 2, 0);
            this.tlpName.Controls.Add(this.lblPartNumber, 0, 0);
            this.tlpName.Name = "tlpName";
            componentResourceManager.ApplyResources(this.lblPackets, "lblPackets");
            this.lblPackets.Name = "lblPackets";
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.tlpLayoutRoot);
            base.Name = "InterfaceUpgradePart";
            this.tlpLayoutRoot.ResumeLayout(false);
            this.tlpLayoutRoot.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.tlpInclude.ResumeLayout(false);
            this.tlpInclude.PerformLayout();
            this.tlpName.ResumeLayout(false);
            this.tlpName.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
