using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// Asks the password of a protected installation file or central unit. mHash: the password as
	/// the program keeps it (Base64 SHA-1 of its text).
	/// </summary>
	public class CredentialDialog : Form
	{
		public string mHash = "";
		protected Label lblPassword;
		protected TextBox txbPassword;
		protected Button btnOK;
		protected Button btnCancel;

		public CredentialDialog()
		{
			InitializeComponent();
		}

		public static string Hash(string password)
		{
			using (SHA1 sha = SHA1.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(password)));
			}
		}

		/// <summary>
		/// False (with the reason shown) keeps the dialog open.
		/// </summary>
		protected virtual bool Accept()
		{
			mHash = Hash(txbPassword.Text);
			return true;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (Accept())
			{
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// The password row at top, the buttons under the last row (rows added by the subclass).
		/// </summary>
		protected Label AddRow(string text, TextBox box, int row)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(12, 17 + row * 30);
			box.Location = new Point(150, 14 + row * 30);
			box.Size = new Size(170, 20);
			box.UseSystemPasswordChar = true;
			Controls.Add(label);
			Controls.Add(box);
			btnOK.Location = new Point(164, 24 + (row + 1) * 30);
			btnCancel.Location = new Point(245, 24 + (row + 1) * 30);
			ClientSize = new Size(334, 58 + (row + 1) * 30);
			return label;
		}

		private void InitializeComponent()
		{
			this.txbPassword = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.btnOK.Size = new Size(75, 26);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Size = new Size(75, 26);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.lblPassword = AddRow("Password", this.txbPassword, 0);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CYLADEX password";
			this.ResumeLayout(false);
		}
	}
}
