/*
 * Modal wait dialog with no control box, so the user cannot close it and only StopRunning ends it.
 * The volatile flag lets another thread request the close, BeginInvoke runs Close on the UI thread
 * once a window exists, and the Shown handler closes the dialog at once if the request came
 * earlier.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Shows its message while the central units change their password settings; StopRunning
	/// (from any thread, also before the dialog is shown) closes it.
	/// </summary>
	public class CredentialChangingDialog : Form
	{
		private Label lblMessage;
		private ProgressBar prbRunning;
		private volatile bool mStopped;

		public CredentialChangingDialog(string message)
		{
			InitializeComponent();
			lblMessage.Text = message;
		}

		public void StopRunning()
		{
			mStopped = true;
			if (IsHandleCreated)
			{
				BeginInvoke(new MethodInvoker(Close));
			}
		}

		private void CredentialChangingDialog_Shown(object sender, EventArgs e)
		{
			if (mStopped)
			{
				Close();
			}
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.prbRunning = new ProgressBar();
			this.SuspendLayout();
			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Size = new Size(360, 40);
			this.prbRunning.Location = new Point(12, 60);
			this.prbRunning.Size = new Size(360, 18);
			this.prbRunning.Style = ProgressBarStyle.Marquee;
			this.ClientSize = new Size(384, 92);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.prbRunning);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CYLADEX";
			this.Shown += new EventHandler(this.CredentialChangingDialog_Shown);
			this.ResumeLayout(false);
		}
	}
}
