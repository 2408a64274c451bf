using System;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// File ▸ Production (in-house only, ClsGlb.AT_CYLADEX): while it is open, FormMain hands it
    /// the result of each maintenance action of a central unit (log transfer, SD card check, ...),
    /// which it lists with the time it came in.
    /// </summary>
    public class FormProduction : Form
    {
        private delegate void LogReportHandler(int result);

        private readonly FormMain FrmMain;
        private ListBox lsbReports;
        private Button btnClose;

        public FormProduction(FormMain parent)
        {
            FrmMain = parent;
            InitializeComponent();
        }

        /// <summary>
        /// The result of one action: 0 done, any other value failed. Called from the connection's
        /// thread.
        /// </summary>
        public void SendLogReport(int result)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new LogReportHandler(SendLogReport), result);
                return;
            }
            lsbReports.Items.Add(DateTime.Now.ToString("HH:mm:ss") + "  " + (result == 0 ? "done" : "failed (" + result + ")"));
            lsbReports.TopIndex = lsbReports.Items.Count - 1;
        }

        private void InitializeComponent()
        {
            this.lsbReports = new System.Windows.Forms.ListBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lsbReports
            // 
            this.lsbReports.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lsbReports.IntegralHeight = false;
            this.lsbReports.Location = new System.Drawing.Point(12, 12);
            this.lsbReports.Name = "lsbReports";
            this.lsbReports.Size = new System.Drawing.Size(396, 260);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(308, 282);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 26);
            this.btnClose.Text = "Close";
            // 
            // FormProduction
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(420, 320);
            this.Controls.Add(this.lsbReports);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "FormProduction";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Production";
            this.ResumeLayout(false);
        }
    }
}
