/*
 * Confirmation dialog whose OK button stays disabled until the test-only box is ticked, and
 * chbTestOnly_CheckedChanged keeps the two in step. OK copies the box into mOk and closes with
 * DialogResult.OK, while Cancel or Escape closes with DialogResult.Cancel and leaves mOk false.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// Asked before GUI files are made for a GUI that no licence covers: the files are for testing
    /// only. mOk is set when the user states so and goes on.
    /// </summary>
    public class FormTestLic : Form
    {
        private readonly ResourceManager Rsm = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(BelvevikNames).Assembly);

        /// <summary>
        /// Stays false unless btnOK_Click runs, and that handler copies the check box state into
        /// it.
        /// </summary>
        public bool mOk;

        private Label lblInfo;
        private CheckBox chbTestOnly;
        private Button btnOK;
        private Button btnCancel;

        public FormTestLic()
        {
            InitializeComponent();
        }

        private void chbTestOnly_CheckedChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = chbTestOnly.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mOk = chbTestOnly.Checked;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lblInfo = new Label();
            lblInfo.Text = Rsm.GetString("TestLicInfo");
            lblInfo.SetBounds(12, 12, 400, 60);
            chbTestOnly = new CheckBox();
            chbTestOnly.Text = Rsm.GetString("TestLicOnly");
            chbTestOnly.SetBounds(12, 78, 400, 24);
            chbTestOnly.CheckedChanged += chbTestOnly_CheckedChanged;
            btnOK = new Button();
            btnOK.Text = Rsm.GetString("OK");
            btnOK.Enabled = false;
            btnOK.SetBounds(246, 112, 80, 23);
            btnOK.Click += btnOK_Click;
            btnCancel = new Button();
            btnCancel.Text = Rsm.GetString("Cancel");
            btnCancel.SetBounds(332, 112, 80, 23);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblInfo, chbTestOnly, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = Rsm.GetString("TestLicTitle");
            ClientSize = new Size(424, 147);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
