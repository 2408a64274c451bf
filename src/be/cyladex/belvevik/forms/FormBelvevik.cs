/*
 * Splash form whose labels are laid out in code, then filled with the application's product name
 * and version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
	/// <summary>
	/// The splash window Program shows while the main window is made: the product name and its
	/// version on a plain window without borders, in the middle of the screen.
	/// </summary>
	public class FormBelvevik : Form
	{
		private Label lblProduct;
		private Label lblVersion;
		private Label lblLoading;

		public FormBelvevik()
		{
			// Must run first, since it creates the labels filled below.
			this.InitializeComponent();
			this.lblProduct.Text = Application.ProductName;
			this.lblVersion.Text = "Version " + Application.ProductVersion;
		}

		private void InitializeComponent()
		{
			this.lblProduct = new Label();
			this.lblVersion = new Label();
			this.lblLoading = new Label();
			this.SuspendLayout();
			this.lblProduct.Font = new Font(FontFamily.GenericSansSerif, 24f, FontStyle.Bold);
			this.lblProduct.TextAlign = ContentAlignment.MiddleCenter;
			this.lblProduct.Location = new Point(0, 40);
			this.lblProduct.Size = new Size(420, 50);
			this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;
			this.lblVersion.Location = new Point(0, 100);
			this.lblVersion.Size = new Size(420, 20);
			this.lblLoading.Text = "Loading...";
			this.lblLoading.TextAlign = ContentAlignment.MiddleCenter;
			this.lblLoading.Location = new Point(0, 150);
			this.lblLoading.Size = new Size(420, 20);
			this.BackColor = Color.White;
			this.ClientSize = new Size(420, 200);
			this.Controls.Add(this.lblProduct);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblLoading);
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = false;
			this.Name = "FormBelvevik";
			this.ResumeLayout(false);
		}
	}
}
