/*
 * Builds a dialog from a string array: entry 0 is the title, entry 1 the headline, every entry
 * from 2 up to the last two gets its own stacked label, and the last two label the Cancel and OK
 * buttons. With six entries, entries 2 and 3 become labels and 4 and 5 the buttons.
 */
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
    public class FormNoLicense : Form
    {
        private System.ComponentModel.IContainer components;
        public FormNoLicense(string[] teksten)
        {
            InitializeComponent();
            this.SuspendLayout();
            this.AutoSize = true;
            SizeGripStyle = SizeGripStyle.Hide;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Text = teksten[0];
            lblNoLicFor.Text = teksten[1];

            int iTop = lblNoLicFor.Bottom + 10;
            // Each label starts 5 pixels under the one before, beginning 10 under the headline;
            // iTop then places the buttons.
            for(int i = 2; i < teksten.Length-2; i++){
                Label lbl = new Label();
                lbl.AutoSize = true;
                lbl.Text = teksten[i];
                lbl.Location = new System.Drawing.Point(20, iTop);
                iTop = lbl.Bottom + 5;
                Controls.Add(lbl);
            }
            btnCancel = new Button();
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Text = teksten[teksten.Length - 2];
            btnCancel.Size = new System.Drawing.Size(150, 25);
            btnCancel.Location = new System.Drawing.Point(15, iTop + 10);
            Controls.Add(btnCancel);

            btnDownload = new Button();
            btnDownload.DialogResult = DialogResult.OK;
            btnDownload.Text = teksten[teksten.Length - 1];
            btnDownload.Size = new System.Drawing.Size(150, 25);
            // Buttons sit side by side: 15 + 150 + 5 gives the OK button's left of 170, and the
            // form's width and height follow from its right and bottom edges.
            btnDownload.Location = new System.Drawing.Point(170, iTop + 10);
            Controls.Add(btnDownload);

            Height = btnDownload.Bottom + 15 + 30;
            Width = btnDownload.Right + 15;
            
            ResumeLayout();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNoLicense));
            this.lblNoLicFor = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNoLicFor
            // 
            resources.ApplyResources(this.lblNoLicFor, "lblNoLicFor");
            this.lblNoLicFor.Name = "lblNoLicFor";
            // 
            // FormNoLicense
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNoLicFor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNoLicense";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private Label lblNoLicFor;
        private Button btnCancel;
        private Button btnDownload;
    }
}
