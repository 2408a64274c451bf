/*
 * Lets the user decide what happens to OLED icons of a loaded file whose names the library already
 * holds. The constructor fills one row per name with the library's and the file's on image, and
 * each button stores its choice in mResult and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// Shows the OLED icons of a loaded file whose names the library already holds, the library's
    /// and the file's version side by side, and asks what to do with them. mResult holds the
    /// answer: KEEP_LIBRARY (also when the dialog is closed), KEEP_FILE or KEEP_BOTH.
    /// </summary>
    public class FormReplaceOLEDIcons : Form
    {
        public const int KEEP_LIBRARY = 0;
        public const int KEEP_FILE = 1;
        public const int KEEP_BOTH = 2;

        /// <summary>
        /// Stays KEEP_LIBRARY when the dialog is closed without a button; Esc clicks the library
        /// button.
        /// </summary>
        public int mResult = KEEP_LIBRARY;

        private Label lblQuestion;
        private DataGridView dgvIcons;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewImageColumn colLibrary;
        private DataGridViewImageColumn colFile;
        private Button btnKeepLibrary;
        private Button btnKeepFile;
        private Button btnKeepBoth;

        public FormReplaceOLEDIcons(SortedList<string, OLEDIcon> duplicates)
        {
            InitializeComponent();
            foreach (KeyValuePair<string, OLEDIcon> duplicate in duplicates)
            {
                OLEDIcon libraryIcon;
                // If the library no longer holds the name, libraryIcon stays null and the library
                // cell is left empty.
                OLEDLibrary.mOledIcons.TryGetValue(duplicate.Key, out libraryIcon);
                dgvIcons.Rows.Add(duplicate.Key, libraryIcon == null ? null : libraryIcon.mOnImage, duplicate.Value.mOnImage);
            }
        }

        private void btnKeepLibrary_Click(object sender, EventArgs e)
        {
            Answer(KEEP_LIBRARY);
        }

        private void btnKeepFile_Click(object sender, EventArgs e)
        {
            Answer(KEEP_FILE);
        }

        private void btnKeepBoth_Click(object sender, EventArgs e)
        {
            Answer(KEEP_BOTH);
        }

        private void Answer(int result)
        {
            mResult = result;
            // Gives OK for every answer, so the caller tells the answers apart by mResult only.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// NullValue is set to null on both image columns so a missing image leaves its cell blank.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblQuestion = new Label();
            this.dgvIcons = new DataGridView();
            this.colName = new DataGridViewTextBoxColumn();
            this.colLibrary = new DataGridViewImageColumn();
            this.colFile = new DataGridViewImageColumn();
            this.btnKeepLibrary = new Button();
            this.btnKeepFile = new Button();
            this.btnKeepBoth = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIcons)).BeginInit();
            this.SuspendLayout();
            this.lblQuestion.Dock = DockStyle.Top;
            this.lblQuestion.Height = 36;
            this.lblQuestion.Padding = new Padding(6, 0, 6, 0);
            this.lblQuestion.Text = "The file holds OLED icons with the names of icons in the library. Keep the library's icons, use the file's icons, or keep both (the file's icons get a new name)?";
            this.lblQuestion.TextAlign = ContentAlignment.MiddleLeft;
            this.colName.HeaderText = "Name";
            this.colName.ReadOnly = true;
            this.colName.Width = 160;
            this.colLibrary.DefaultCellStyle.NullValue = null;
            this.colLibrary.HeaderText = "Library";
            this.colLibrary.ImageLayout = DataGridViewImageCellLayout.Zoom;
            this.colLibrary.ReadOnly = true;
            this.colFile.DefaultCellStyle.NullValue = null;
            this.colFile.HeaderText = "File";
            this.colFile.ImageLayout = DataGridViewImageCellLayout.Zoom;
            this.colFile.ReadOnly = true;
            this.dgvIcons.AllowUserToAddRows = false;
            this.dgvIcons.AllowUserToDeleteRows = false;
            this.dgvIcons.Columns.AddRange(new DataGridViewColumn[] { this.colName, this.colLibrary, this.colFile });
            this.dgvIcons.Dock = DockStyle.Fill;
            this.dgvIcons.ReadOnly = true;
            this.dgvIcons.RowHeadersVisible = false;
            this.dgvIcons.RowTemplate.Height = 40;
            this.btnKeepLibrary.Location = new Point(12, 12);
            this.btnKeepLibrary.Size = new Size(130, 25);
            this.btnKeepLibrary.Text = "Keep library icons";
            this.btnKeepLibrary.Click += new EventHandler(this.btnKeepLibrary_Click);
            this.btnKeepFile.Location = new Point(148, 12);
            this.btnKeepFile.Size = new Size(130, 25);
            this.btnKeepFile.Text = "Use the file's icons";
            this.btnKeepFile.Click += new EventHandler(this.btnKeepFile_Click);
            this.btnKeepBoth.Location = new Point(284, 12);
            this.btnKeepBoth.Size = new Size(130, 25);
            this.btnKeepBoth.Text = "Keep both";
            this.btnKeepBoth.Click += new EventHandler(this.btnKeepBoth_Click);
            Panel pnlButtons = new Panel();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 49;
            pnlButtons.Controls.Add(this.btnKeepLibrary);
            pnlButtons.Controls.Add(this.btnKeepFile);
            pnlButtons.Controls.Add(this.btnKeepBoth);
            this.CancelButton = this.btnKeepLibrary;
            this.ClientSize = new Size(428, 300);
            this.Controls.Add(this.dgvIcons);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(pnlButtons);
            this.MinimizeBox = false;
            this.Name = "FormReplaceOLEDIcons";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "OLED icons";
            ((System.ComponentModel.ISupportInitialize)(this.dgvIcons)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
