/*
 * Lists every licence entry in the loaded installation table's guilics collection in a four-column
 * dialog showing the licence code, PC code, activation code and device name. The rows are filled
 * once in the constructor from DoipTableManager.Instance, so later changes to the table only show
 * in a newly created form.
 */
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// The licences of older touch-screen GUIs that the installation still carries, with their
    /// codes, as they are read from the GUIs. Importing the matching new licence in FormLicentie
    /// removes them.
    /// </summary>
    public class FormLicence : Form
    {
        private readonly ResourceManager Rsm = new ResourceManager("be.cyladex.resources.Resources.License", typeof(BelvevikNames).Assembly);

        private ListView lsvLicences;
        private Button btnClose;

        public FormLicence(FormMain parent)
        {
            InitializeComponent();
            foreach (GuiLicense licence in DoipTableManager.Instance.DoipTable.guilics)
            {
                // The order of these strings must match the order of the columns added in
                // InitializeComponent.
                lsvLicences.Items.Add(new ListViewItem(new string[] { licence.mLicCode, licence.mPcCode, licence.mActCode, licence.mDeviceName }));
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lsvLicences = new ListView();
            lsvLicences.SetBounds(12, 12, 560, 220);
            lsvLicences.View = View.Details;
            lsvLicences.FullRowSelect = true;
            lsvLicences.Columns.Add(Rsm.GetString("LicCode"), 140);
            lsvLicences.Columns.Add(Rsm.GetString("PcCode"), 140);
            lsvLicences.Columns.Add(Rsm.GetString("ActCode"), 140);
            lsvLicences.Columns.Add(Rsm.GetString("DeviceName"), 136);
            btnClose = new Button();
            btnClose.Text = Rsm.GetString("Close");
            btnClose.SetBounds(492, 244, 80, 23);
            btnClose.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { lsvLicences, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            Text = Rsm.GetString("OldGuiLicenses");
            ClientSize = new Size(584, 279);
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
