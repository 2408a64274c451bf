using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Asks a new password twice, for the installation and its central units; mHash as in
	/// CredentialDialog.
	/// </summary>
	public class CredentialChangeDialog : CredentialDialog
	{
		private TextBox txbRepeat = new TextBox();

		public CredentialChangeDialog()
		{
			lblPassword.Text = "New password";
			AddRow("Repeat the password", txbRepeat, 1);
			Text = "CYLADEX new password";
		}

		protected override bool Accept()
		{
			if (txbPassword.Text.Length == 0 || txbPassword.Text != txbRepeat.Text)
			{
				TTMessageBox.Show(txbPassword.Text.Length == 0 ? "Please enter a password." : "The two passwords differ.");
				return false;
			}
			return base.Accept();
		}
	}
}
