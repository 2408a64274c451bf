using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Help ▸ About: the program's name, version, copyright and description, read from the
    /// attributes of its assembly.
    /// </summary>
    public class AboutBox : Form
    {
        private Label lblProductName;
        private Label lblVersion;
        private Label lblCopyright;
        private Label lblCompanyName;
        private TextBox txbDescription;
        private Button btnOK;

        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = typeof(AboutBox).Assembly;
            string product = Attribute<AssemblyProductAttribute>(assembly, a => a.Product, assembly.GetName().Name);
            this.Text = "About " + product;
            this.lblProductName.Text = product;
            this.lblVersion.Text = "Version " + assembly.GetName().Version;
            this.lblCopyright.Text = Attribute<AssemblyCopyrightAttribute>(assembly, a => a.Copyright, "");
            this.lblCompanyName.Text = Attribute<AssemblyCompanyAttribute>(assembly, a => a.Company, "");
            this.txbDescription.Text = Attribute<AssemblyDescriptionAttribute>(assembly, a => a.Description, "");
        }

        /// <summary>
        /// Reads a string from the first attribute of type T declared on the assembly itself,
        /// without searching inherited attributes. If the assembly has no such attribute, it
        /// returns none and never calls value.
        /// </summary>
        private static string Attribute<T>(Assembly assembly, Func<T, string> value, string none) where T : Attribute
        {
            object[] attributes = assembly.GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? none : value((T)attributes[0]);
        }

        private void InitializeComponent()
        {
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txbDescription = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProductName
            // 
            this.lblProductName.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
            this.lblProductName.Location = new System.Drawing.Point(12, 12);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(396, 24);
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 42);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(396, 20);
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(12, 66);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(396, 20);
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.Location = new System.Drawing.Point(12, 90);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(396, 20);
            // 
            // txbDescription
            // 
            this.txbDescription.Location = new System.Drawing.Point(12, 118);
            this.txbDescription.Multiline = true;
            this.txbDescription.Name = "txbDescription";
            this.txbDescription.ReadOnly = true;
            this.txbDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txbDescription.Size = new System.Drawing.Size(396, 90);
            this.txbDescription.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(308, 218);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 26);
            this.btnOK.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(420, 256);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblCompanyName);
            this.Controls.Add(this.txbDescription);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
