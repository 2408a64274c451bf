/*
 * Shows one documentation file from the application's Documentation folder in an embedded browser,
 * with a window title chosen by an option number. The caller passes one of the four constants and
 * a file name, and the constructor sets the title and navigates right after the designer setup.
 */
using System.Windows.Forms;

using System.ComponentModel;

namespace be.cyladex.belvevik.forms
{
    public class FormDocumentation : Form
    {
        #region Member Variables

        /// <summary>
        /// Option codes for the constructor; a value not listed keeps the title from the resources.
        /// </summary>
        public const int DATA_SHEETS=1;

        public const int TECH_HBOOK=2;

        public const int SUPPORT=3;

        public const int RELEASE_NOTES=4;

        #endregion

        #region Constructor
        public FormDocumentation(int option, string name)
        {
            InitializeComponent();
            switch (option)
            { 
                case DATA_SHEETS:
                    this.Text = "BELVEVIK SUITE Data sheets";
                    break;
                case TECH_HBOOK:
                    this.Text = "BELVEVIK SUITE Technical handbook";
                    break;
                case SUPPORT:
                    this.Text = "BELVEVIK SUITE Support & Troubleshooting";
                    break;
                case RELEASE_NOTES:
                    this.Text = "BELVEVIK SUITE Release notes";
                    break;
            }
            string pdfPath = "file:///" + Application.StartupPath + @"\Documentation\" + name;
            webBrowser1.Navigate(pdfPath);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDocumentation));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            // 
            // FormDocumentation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser1);
            this.Name = "FormDocumentation";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser webBrowser1;
        private IContainer components;

    }
}
