/*
 * Links the loaded document table to a cloud installation, or confirms that it is already linked.
 * The form opens on a waiting panel. When it is shown, a table whose CloudIdentifier is 0 goes
 * straight to the not-connected panel; otherwise the client is asked to verify that identifier,
 * and the result handler picks the connected panel, clears the link or closes. Adding to the cloud
 * sends the typed name and the table's central units, stores the returned id and marks the main
 * form unsaved. Completion handlers detach themselves after each result and are attached with -=
 * then += so that only one subscription exists.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms.cloud
{
    public partial class FormInstallation : Form
    {
        /// <summary>
        /// Shared client whose completion events this form subscribes to and detaches from.
        /// </summary>
        readonly CloudRestClient mCloudClient;
        /// <summary>
        /// CloudIdentifier on this table's metadata is read and written here; 0 means not linked.
        /// </summary>
        readonly DoipTable mTable;
        private readonly FormMain mFormMain;

		public FormInstallation()
        {
			InitializeComponent();
			// Esc presses the single OK/Close button.
			CancelButton = okCancelPanel1.OKButton;
		}

		internal FormInstallation(CloudRestClient cloudConnectionStatus, FormMain formMain)
			: this()
		{
            mCloudClient = cloudConnectionStatus;
            mFormMain = formMain;

			// Taken from the manager's single instance, so the form works on the currently loaded
			// table.
			mTable = DoipTableManager.Instance.DoipTable;

			// The waiting panel stays up until the Shown handler or the verification result
			// switches panels.
			ShowWaitingUI();

            txbUserNameNotConnected.Text = cloudConnectionStatus.GetUserName();

            // The cloud check starts on Shown, not in the constructor, so it runs only once the
            // form is on screen.
            Shown += FormInstallation_Shown;
		}

		private void ShowWaitingUI()
		{
			// Callers on other threads are re-queued onto the UI thread, and BeginInvoke returns
			// without waiting.
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => { ShowWaitingUI(); }));
				return;
			}

			// The one button reads Cancel while no link is settled and Close once connected.
			okCancelPanel1.OKButtonText = "Cancel";

			pnlVerifyCloud.Visible = true;
			pnlConnected.Visible = false;
			pnlNotConnected.Visible = false;

			Cursor = Cursors.WaitCursor;
		}

		private void ShowConnectedUI(String installationName)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(() => { ShowConnectedUI(installationName); }));
				return;
			}

			okCancelPanel1.OKButtonText = "Close";

            // The user name is read again because a login in between may have changed it.
            txbUserNameConnected.Text = mCloudClient.GetUserName();
			txbInstallationNameConnected.Text = installationName;

			pnlVerifyCloud.Visible = false;
			pnlConnected.Visible = true;
			pnlNotConnected.Visible = false;

			Cursor = Cursors.Default;
		}

		private void ShowNotConnectedUI()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action(ShowNotConnectedUI));
				return;
			}

            // Refreshed after every login attempt, since a different user may now be signed in.
            txbUserNameNotConnected.Text = mCloudClient.GetUserName();
			okCancelPanel1.OKButtonText = "Cancel";

			pnlVerifyCloud.Visible = false;
			pnlConnected.Visible = false;
			pnlNotConnected.Visible = true;

			Cursor = Cursors.Default;
		}

		private void FormInstallation_Shown(object sender, EventArgs e)
        {
            // Skips the network request when the table was never linked.
            if(mTable.NbtMetaData.CloudIdentifier == 0)
            {
                ShowNotConnectedUI();
                return;
            }

            VerifyInstallation();
        }

        private void VerifyInstallation()
        {
            // Detaching first keeps a single subscription even when verification repeats after a
            // login as another user.
            mCloudClient.IntallationVerifyFinished -= CloudConnectionStatus_IntallationVerifyFinished;
            mCloudClient.IntallationVerifyFinished += CloudConnectionStatus_IntallationVerifyFinished;
            mCloudClient.VerifyInstallation(mTable.NbtMetaData.CloudIdentifier);
        }

        private void CloudConnectionStatus_IntallationVerifyFinished(object sender, WebConnectionEventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the raising thread until the UI-thread handler finishes.
                Invoke(new HttpRequestFinishedHandler(CloudConnectionStatus_IntallationVerifyFinishedSAFE), sender, e);
                return;
            }
            CloudConnectionStatus_IntallationVerifyFinishedSAFE(sender, e);
        }

        private void CloudConnectionStatus_IntallationVerifyFinishedSAFE(object sender, WebConnectionEventArgs e)
        {
            // Detached so verifications started elsewhere do not reach this form;
            // VerifyInstallation attaches it again.
            mCloudClient.IntallationVerifyFinished -= CloudConnectionStatus_IntallationVerifyFinished;
            if (e.RequestData.ExceptionStatus == WebExceptionStatus.Success)
            {
                // On success the sender is the Installation found in the cloud.
                var installation = (Installation)sender;
                if (VerifyInstallation(installation))
                {
                    ShowConnectedUI(installation.Name);
                }
                else
                {
                    // A mismatch closes the form and leaves the stored identifier unchanged.
                    TTMessageBox.Show("The central units in the nbt file do not match the central units in the cloud.");
                    Close();
                }
            }
            else if (e.RequestData.ExceptionStatus == WebExceptionStatus.ProtocolError && e.RequestData.HttpStatus == HttpStatusCode.NotFound)
            {
                // A 404 means the linked installation no longer exists, so the link is cleared in
                // memory and adding anew is offered.
                mTable.NbtMetaData.CloudIdentifier = 0;
                ShowNotConnectedUI();
            }
            else if (e.RequestData.ExceptionStatus == WebExceptionStatus.ProtocolError && (e.RequestData.HttpStatus == HttpStatusCode.Forbidden || e.RequestData.HttpStatus == HttpStatusCode.Unauthorized || e.RequestData.HttpStatus == (HttpStatusCode)423))
            {
                // 401, 403 and 423 are treated alike. Yes opens the login dialog and verifies
                // again. Otherwise the || chain short-circuits, so each further question is asked
                // only after a Yes to the one before. Cancel or any No closes the form; two Yes
                // answers clear the link so the installation can be added again under the current
                // user.
                var result = TTMessageBox.Show("The current installation has been found in the cloud but you are not the system integrator for this installation.\n" +
                                        "Do you want to log in with a different e-mail addres?",
                                        MessageBoxButtons.YesNoCancel,
                                        MessageBoxIcon.Asterisk,
                                        MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    LoginAsDifferentUser();
                    VerifyInstallation();
                }
                else if (result == DialogResult.Cancel || TTMessageBox.Show("You are not the system integrator of this installation, do you want to become the system integrator of this installation?", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.Yes ||
                    TTMessageBox.Show("Are you sure you want to change the system integrator? Clients will need to reconfigure their devices", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    Close();
                }
                else
                {
                    mTable.NbtMetaData.CloudIdentifier = 0;
                    ShowNotConnectedUI();
                }
            }
            else
            {
                // Other protocol errors show their HTTP status; all other failures show a
                // connectivity message; the form closes either way.
                if (e.RequestData.ExceptionStatus == WebExceptionStatus.ProtocolError)
                    TTMessageBox.Show("An unknown error occured while connecting to the cloud, error code =" + e.RequestData.HttpStatus);
                else
                    TTMessageBox.Show("Could not connect to cloud, check your internet connection and try again");
                Close();
            }
        }

        /// <summary>
        /// Matches only when the counts are equal and every cloud unit's number is a key in the
        /// table with an equal serial number. Example: cloud units 1 and 2 against table units 1
        /// and 2 with the same serials give true; a table with units 1, 2 and 3 gives false on the
        /// count alone.
        /// </summary>
        private bool VerifyInstallation(Installation installation)
		{
            if (installation.CentralUnits.Count != mTable.centrales.Count)
                return false;
            foreach (var cu in installation.CentralUnits)
            {
                if (!mTable.centrales.ContainsKey((int) cu.mNr) || !mTable.centrales[(int) cu.mNr].mSerialNr.Equals(cu.mSerialNr))
                    return false;
            }
            return true;
		}

	    private void btnLoginAs_Click(object sender, EventArgs e)
	    {
	        // Runs modally, then rebuilds the not-connected panel so it shows whichever user is
	        // now signed in.
	        LoginAsDifferentUser();
            ShowNotConnectedUI();
        }

	    /// <summary>
	    /// ShowDialog blocks until the login form closes; whether the login succeeded is not
	    /// checked here.
	    /// </summary>
	    private void LoginAsDifferentUser()
	    {
	        var formLogin = new FormLogin(mCloudClient);
            formLogin.ShowDialog();
	    }

        private void btnAddToCloud_Click(object sender, EventArgs e)
        {
            // Names are checked for invalid characters first; an empty name then returns without
            // any message.
            if (!FileNameVerifier.VerifyFileName(txbInstallationNameNotConnected.Text))
            {
                TTMessageBox.Show("The given name contains invalid characters, please change the name");
                return;
            }

            if (txbInstallationNameNotConnected.Text.Equals(""))
            {
                return;
            }

            // Detaching first prevents a double subscription when Add is clicked again after a
            // failure.
            mCloudClient.InstallationAddFinished -= CloudConnectionStatus_InstallationAddFinished;
            mCloudClient.InstallationAddFinished += CloudConnectionStatus_InstallationAddFinished;

            // The wait cursor is reset in the completion handler.
            Cursor = Cursors.WaitCursor;

            // The table's central units are sent with the name, so the cloud copy can be compared
            // on later verifications.
            mCloudClient.AddInstallation(txbInstallationNameNotConnected.Text, mTable.centrales.Values);
        }

        private void CloudConnectionStatus_InstallationAddFinished(object sender, WebConnectionEventArgs e)
        {
            if (InvokeRequired)
            {
                // Re-enters this same method on the UI thread.
                Invoke(new HttpRequestFinishedHandler(CloudConnectionStatus_InstallationAddFinished), sender, e);
                return;
            }

            mCloudClient.InstallationAddFinished -= CloudConnectionStatus_InstallationAddFinished;

            Cursor = Cursors.Default;

            if (e.RequestData.ExceptionStatus == WebExceptionStatus.Success)
            {
                // The new identifier lives in the table's metadata, so the document must be saved
                // to keep the link.
                mFormMain.SetSaved(false);
                var installation = (Installation)sender;
                var identifier = installation.InstallationId;
                mTable.NbtMetaData.CloudIdentifier = identifier;

                Close();
            }
            else
            {
                // On failure the form stays open with the name kept, so the user can try again.
                TTMessageBox.Show("Failed to add the installation to the cloud\\n");
            }
        }
    }
}
