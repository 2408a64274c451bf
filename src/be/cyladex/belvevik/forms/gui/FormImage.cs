/*
 * Lists the library's icons, filtered by the category chosen in the combo box, and on OK sets the
 * chosen one on the given GuiButton. The combo starts at the button's own category. Each change
 * refills the list through FillIcons, which uses each icon's place in the sorted library as its
 * image index into the supplied ImageList. OK and a double click act only when an icon is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.resources.Resources;

namespace be.cyladex.belvevik.forms.gui
{
    /// <summary>
    /// Chooses another picture for a GUI button from the icon library, by kind of item (the
    /// designer's icon categories; the last one is all). The small smart screen shows no
    /// animations, so it is offered no animated icons. On OK the button takes the picture, and
    /// its size unless the picture is scaled to the button.
    /// </summary>
    public class FormImage : Form
    {
        private readonly ResourceManager Rsm = new ResourceManager("be.cyladex.resources.Resources.GuiRes", typeof(BelvevikNames).Assembly);
        /// <summary>
        /// The category number is index + 1, so Lights is 1 and All is 8, the array length.
        /// </summary>
        private static readonly string[] mCategories = { "Lights", "Devices", "Moods", "Motors", "Sensors", "Audio", "Url", "All" };

        private readonly SortedList<string, GuiIcon> mIcons;
        private readonly GuiButton mButton;
        private readonly bool mAnimation;

        private ComboBox cmbCategory;
        private ListView lsvIcons;
        private Button btnOK;
        private Button btnCancel;

        public FormImage(SortedList<string, GuiIcon> icons, GuiButton button, ImageList images, int tds)
        {
            mIcons = icons;
            mButton = button;
            // Animated icons are hidden only for the TDS_SW5 screen kind.
            mAnimation = tds != DoipGuiTable.TDS_SW5;
            InitializeComponent();
            lsvIcons.LargeImageList = images;
            foreach (string category in mCategories)
            {
                cmbCategory.Items.Add(Rsm.GetString(category));
            }
            // A button category of 1 to 7 selects index category - 1, so 4 gives Motors; any other
            // value opens on All. Setting the index fires FillIcons.
            cmbCategory.SelectedIndex = button.mIcon >= 1 && button.mIcon <= 7 ? button.mIcon - 1 : mCategories.Length - 1;
        }

        /// <summary>
        /// The image index of an icon is its place in the library, as the designer's image lists
        /// are filled.
        /// </summary>
        private void FillIcons()
        {
            int category = cmbCategory.SelectedIndex + 1;
            lsvIcons.Items.Clear();
            for (int i = 0; i < mIcons.Count; i++)
            {
                GuiIcon icon = mIcons.Values[i];
                // Example: with category 4, an icon whose mIcon is 4 is listed and one whose mIcon
                // is 2 is not; with 8 every icon passes, and animated ones only when mAnimation is
                // set.
                if ((category == mCategories.Length || icon.mIcon == category) && (!icon.mAnimated || mAnimation))
                {
                    ListViewItem item = new ListViewItem(icon.mName, i);
                    item.Tag = icon;
                    lsvIcons.Items.Add(item);
                }
            }
            // The refill leaves nothing selected, so OK waits for a new choice.
            btnOK.Enabled = false;
        }

        private void cmbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillIcons();
        }

        private void lsvIcons_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = lsvIcons.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This handler is also reached by a double click, which can land where no item is
            // selected.
            if (lsvIcons.SelectedItems.Count == 0)
            {
                return;
            }
            GuiIcon icon = (GuiIcon)lsvIcons.SelectedItems[0].Tag;
            mButton.SetImage(icon);
            // A scaled button keeps its size; otherwise it takes the picture's size, unless the
            // icon has no image.
            if (!mButton.mScaleImage && icon.mImage != null)
            {
                mButton.Size = icon.mImage.Size;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            cmbCategory = new ComboBox();
            cmbCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbCategory.SetBounds(12, 12, 200, 21);
            cmbCategory.SelectedIndexChanged += cmbCategory_SelectedIndexChanged;
            lsvIcons = new ListView();
            lsvIcons.SetBounds(12, 42, 560, 360);
            lsvIcons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lsvIcons.MultiSelect = false;
            lsvIcons.HideSelection = false;
            lsvIcons.SelectedIndexChanged += lsvIcons_SelectedIndexChanged;
            lsvIcons.DoubleClick += btnOK_Click;
            btnOK = new Button();
            btnOK.Text = Rsm.GetString("OK");
            btnOK.SetBounds(406, 412, 80, 23);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Click += btnOK_Click;
            btnCancel = new Button();
            btnCancel.Text = Rsm.GetString("Cancel");
            btnCancel.SetBounds(492, 412, 80, 23);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { cmbCategory, lsvIcons, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = Rsm.GetString("ChangeImage");
            ClientSize = new Size(584, 447);
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
