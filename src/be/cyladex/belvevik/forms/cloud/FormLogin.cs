/*
 * Login dialog that places the typed e-mail and password on the shared cloud client, starts a
 * credential check and reacts to its result. A success optionally saves the credentials and closes
 * the dialog. Failures are sorted by web exception status and HTTP status into messages, and the
 * dialog stays open so the user can retry. Two links open portal pages in the default browser.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.belvevik.Classes.cloud.rest;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms.cloud
{
    public partial class FormLogin : Form
    {
        /// <summary>
        /// Null when the parameterless constructor is used; Log in then does nothing.
        /// </summary>
        readonly CloudRestClient mCloudConnectionStatus;

		public FormLogin()
        {
            InitializeComponent();
        }

		internal FormLogin(CloudRestClient cloudConnectionStatus)
			: this()
		{
            mCloudConnectionStatus = cloudConnectionStatus;
		}

        private void lnkCreateAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://cloud-portal.example/#/register/");
        }

        private void lnkForgotPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://cloud-portal.example/#/password/");
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (mCloudConnectionStatus == null)
                return;

            // Credentials are placed on the client before the check, because VerifyCredentials
            // takes no arguments.
            mCloudConnectionStatus.SetCredentials(new NetworkCredential(infoTextBox1.Text, txbPassword.Text));

            Cursor = Cursors.WaitCursor;

            // Removing before adding keeps a single subscription across repeated clicks.
            mCloudConnectionStatus.CredentialsCheckFinished -= CloudConnectionStatus_CredentialsCheckFinished;
            mCloudConnectionStatus.CredentialsCheckFinished += CloudConnectionStatus_CredentialsCheckFinished;
            mCloudConnectionStatus.VerifyCredentials();
        }

        private void CloudConnectionStatus_CredentialsCheckFinished(object sender, WebConnectionEventArgs e)
        {
            if (InvokeRequired)
            {
                // Invoke runs the handler on the UI thread and blocks the caller until it returns.
                Invoke(new HttpRequestFinishedHandler(CloudConnectionStatus_CredentialsCheckFinished), sender, e);
                return;
            }

            Cursor = Cursors.Default;
            // Detached so a closed login form is not called for later checks; Log in attaches
            // it again.
            mCloudConnectionStatus.CredentialsCheckFinished -= CloudConnectionStatus_CredentialsCheckFinished;

            // Success is read from the client's CredentialsVerified flag, not from the request
            // status.
            if (mCloudConnectionStatus.CredentialsVerified)
            {
                HandleLoginSuccesfull();
            }
            else
            {
                // Connection failures and timeouts mean the server was unreachable; name
                // resolution failures and any other status get the no-network message.
                switch (e.RequestData.ExceptionStatus)
                {
                    case WebExceptionStatus.ProtocolError:
                        HandleProtocolError(e.RequestData);
                        break;
                    case WebExceptionStatus.ConnectFailure:
                    case WebExceptionStatus.Timeout:
                        HandleServerNotAvailable();
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                    default:
                        HandleNoInternet();
                        break;
                }
            }
        }

        /// <summary>
        /// Credentials are saved only when the box is ticked; closing returns control to whoever
        /// called ShowDialog.
        /// </summary>
        private void HandleLoginSuccesfull()
        {
            if (chbRememberPassword.Checked)
                mCloudConnectionStatus.SaveCredentials();

            Close();
        }

        private void HandleNoInternet()
        {
            TTMessageBox.Show("The cloud couldn't be reached. Please check your network connection and try again.");
        }

        private void HandleServerNotAvailable()
        {
            TTMessageBox.Show("Cloud server not available");
        }

        private void HandleProtocolError(RequestData requestData)
        {
            var httpStatus = requestData.HttpStatus;

            // Only 401 produces a message; any other HTTP status leaves the form open with no
            // feedback.
            switch (httpStatus)
            {
                case HttpStatusCode.Unauthorized:
                    HandleUnauthorized();
                    break;
            }
        }

        private void HandleUnauthorized()
        {
            TTMessageBox.Show("The e-mail address and password you provided don't match. You can try again or reset your password.");
            // Only the password is cleared, so the e-mail can be kept for the next try.
            txbPassword.Text = "";
        }
    }
}
