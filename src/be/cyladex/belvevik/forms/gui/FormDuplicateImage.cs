/*
 * Lets the user pick which new pictures overwrite the library's, among icon name clashes found on
 * import or while opening a GUI. Each clash in the DuplicateGuiImageList becomes a checkable list
 * row that keeps the clash in its Tag. Selecting a row loads two first-state pictures side by
 * side: one from the clash's own folder and one from the library folder for its icon kind. OK goes
 * over every row: a checked row whose file is found is copied into the library, and a checked row
 * tied to a button has that button check its image again.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guilibrary;
using be.cyladex.guitable.guitable;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// The icons, imported or met in a GUI that was opened, that the icon library already holds
    /// under the same name with other pictures. Each is shown beside the library's; the checked
    /// ones replace the library's pictures, the others leave the library as it is. The buttons
    /// of an opened GUI then show the library's picture.
    /// </summary>
    public class FormDuplicateImage : Form
    {
        /// <summary>
        /// Texts come from the GuiRes resources in the resources assembly, looked up by key.
        /// </summary>
        private readonly ResourceManager Rsm = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(BelvevikNames).Assembly);
        private readonly DuplicateGuiImageList mDuplicates;

        private Label lblInfo;
        private ListView lsvDuplicates;
        private PictureBox picNew;
        private PictureBox picLibrary;
        private Label lblNew;
        private Label lblLibrary;
        private Button btnOK;

        public FormDuplicateImage(DuplicateGuiImageList duplicates, bool iconImport)
        {
            mDuplicates = duplicates;
            InitializeComponent();
            // The explanation differs for an icon import and for opening a GUI.
            lblInfo.Text = Rsm.GetString(iconImport ? "DuplicateImport" : "DuplicateOpen");
            foreach (DuplicateGuiImageList.DuplicateGuiImage duplicate in duplicates.mDuplicates)
            {
                // Columns: name, icon folder (headed as kind) and the folder the new picture lies
                // in; the Tag keeps the clash for the handlers.
                ListViewItem item = new ListViewItem(new string[] { duplicate.mName, duplicate.mIconFolder, duplicate.mDir });
                item.Tag = duplicate;
                lsvDuplicates.Items.Add(item);
            }
            if (lsvDuplicates.Items.Count > 0)
            {
                // Selecting the first row fires the selection handler, so both previews show at
                // once.
                lsvDuplicates.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// The file of the first state ("-on", or "-opening" for a motor) of an icon in a folder,
        /// or null.
        /// </summary>
        private static string GetFirstStateFile(string folder, string name, bool motor)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }
            // Only the first state is compared: name X looks for X-on.*, and as a motor for
            // X-opening.*; the first file returned is used.
            string[] files = Directory.GetFiles(folder, name + (motor ? "-opening" : "-on") + ".*");
            return files.Length > 0 ? files[0] : null;
        }

        private static Image LoadImage(string file)
        {
            if (file == null)
            {
                return null;
            }
            try
            {
                // The picture is copied into a new Bitmap and the loaded one disposed, so the
                // preview does not hold the file open; a file that won't load gives null, an empty
                // preview.
                using (Image image = Image.FromFile(file))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void lsvDuplicates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both previews are cleared first, so a missing picture never leaves the previous
            // row's picture showing.
            picNew.Image = null;
            picLibrary.Image = null;
            if (lsvDuplicates.SelectedItems.Count == 0)
            {
                return;
            }
            DuplicateGuiImageList.DuplicateGuiImage duplicate = (DuplicateGuiImageList.DuplicateGuiImage)lsvDuplicates.SelectedItems[0].Tag;
            picNew.Image = LoadImage(GetFirstStateFile(duplicate.mDir, duplicate.mName, duplicate.mMotor));
            picLibrary.Image = LoadImage(GetFirstStateFile(GuiImageLibrary.GetLibraryPathForIcon(duplicate.mIconFolder), duplicate.mName, duplicate.mMotor));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lsvDuplicates.Items)
            {
                DuplicateGuiImageList.DuplicateGuiImage duplicate = (DuplicateGuiImageList.DuplicateGuiImage)item.Tag;
                string file = GetFirstStateFile(duplicate.mDir, duplicate.mName, duplicate.mMotor);
                // Only a checked row whose new file exists is copied; a failed copy shows a
                // warning with the icon's name, and the loop goes on with the next row.
                if (item.Checked && file != null)
                {
                    try
                    {
                        GuiImageLibrary.AddImageToLibrary(duplicate.mDir, Path.GetFileName(file), duplicate.mMotor, duplicate.mIconFolder, true);
                    }
                    catch (IOException)
                    {
                        MessageBox.Show(string.Format(Rsm.GetString("DuplicateNotReplaced"), duplicate.mName), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Each checked row tied to a button then has that button check its image against
                // the files in the row's folder.
                if (item.Checked && duplicate.mButton != null)
                {
                    duplicate.mButton.CheckImageInLibrary(duplicate.mDir);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lblInfo = new Label();
            lblInfo.SetBounds(12, 9, 560, 40);
            lsvDuplicates = new ListView();
            lsvDuplicates.SetBounds(12, 52, 360, 260);
            lsvDuplicates.View = View.Details;
            lsvDuplicates.CheckBoxes = true;
            lsvDuplicates.FullRowSelect = true;
            lsvDuplicates.MultiSelect = false;
            lsvDuplicates.HideSelection = false;
            lsvDuplicates.Columns.Add(Rsm.GetString("Name"), 140);
            lsvDuplicates.Columns.Add(Rsm.GetString("Kind"), 80);
            lsvDuplicates.Columns.Add(Rsm.GetString("Folder"), 136);
            lsvDuplicates.SelectedIndexChanged += lsvDuplicates_SelectedIndexChanged;
            lblNew = new Label();
            lblNew.Text = Rsm.GetString("NewImage");
            lblNew.SetBounds(384, 52, 188, 16);
            picNew = new PictureBox();
            picNew.SetBounds(384, 70, 188, 110);
            picNew.SizeMode = PictureBoxSizeMode.Zoom;
            picNew.BorderStyle = BorderStyle.FixedSingle;
            lblLibrary = new Label();
            lblLibrary.Text = Rsm.GetString("LibraryImage");
            lblLibrary.SetBounds(384, 186, 188, 16);
            picLibrary = new PictureBox();
            picLibrary.SetBounds(384, 204, 188, 108);
            picLibrary.SizeMode = PictureBoxSizeMode.Zoom;
            picLibrary.BorderStyle = BorderStyle.FixedSingle;
            btnOK = new Button();
            btnOK.Text = Rsm.GetString("OK");
            btnOK.SetBounds(492, 324, 80, 23);
            btnOK.Click += btnOK_Click;
            Controls.AddRange(new Control[] { lblInfo, lsvDuplicates, lblNew, picNew, lblLibrary, picLibrary, btnOK });
            AcceptButton = btnOK;
            Text = Rsm.GetString("DuplicateImages");
            ClientSize = new Size(584, 359);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
