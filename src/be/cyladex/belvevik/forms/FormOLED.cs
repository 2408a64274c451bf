/*
 * Edits the OLED layout of one panel: the pages of the panel's table are cloned one by one into
 * mTable, and every edit goes only to that table until OK hands it to the panel as a whole. The
 * constructor builds one tab per page with a black 128 by 128 panel holding a ButtonPanel per
 * button, and each ButtonPanel is placed by LayoutPage. Clicking a ButtonPanel makes it the
 * selected button, whose texts and icon fill the group box. Edits in those boxes are written back
 * into mTable and the page is drawn again. mInit is set while the form fills its own controls, so
 * the change handlers do not write those values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.belvevik.oled;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.oledtable.oledtable;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// The layout of the display of an AURUS OLED panel: per page its name and its eight buttons
    /// as the display draws them (ButtonPanel), and for the chosen button its two text lines and
    /// its icon. The form edits a copy of the panel's OLED table (mTable); OK puts the copy on the
    /// panel, Cancel leaves the panel as it was.
    /// </summary>
    public class FormOLED : Form
    {
        /// <summary>
        /// Public so the caller can read the result; after OK the same object is the panel's table.
        /// </summary>
        public OLEDTable mTable;

        private AURUS_OLED_Interface mInterface;
        /// <summary>
        /// Indexed [page, button]; the key of a button on the panel is page * BUTTONS + button.
        /// </summary>
        private ButtonPanel[,] mButtonPanels = new ButtonPanel[OLEDTable.PAGES, OLEDPage.BUTTONS];
        /// <summary>
        /// Null until the first SelectButton; the text and icon handlers do nothing while it is
        /// null.
        /// </summary>
        private ButtonPanel mSelected;
        /// <summary>
        /// True while the code itself sets control values; every change handler returns at once
        /// while it is set.
        /// </summary>
        private bool mInit;

        private TabControl tbcPages;
        private Label lblPageName;
        private TextBox txbPageName;
        private GroupBox grbButton;
        private Label lblFunction;
        private Label lblText1;
        private TextBox txbText1;
        private Label lblText2;
        private TextBox txbText2;
        private Label lblIcon;
        private ComboBox cmbIcon;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// page is the page that opens first. The sensor and audio zone lists of the input form
        /// are not needed for the layout.
        /// </summary>
        public FormOLED(FormMain frmMain, AURUS_OLED_Interface oled, TTDeviceList<int, TTSensor> sensors, TTDeviceList<int, TTAudioZone> audiozones, int page)
        {
            mInterface = oled;
            mTable = new OLEDTable();
            for (int i = 0; i < OLEDTable.PAGES; i++)
            {
                mTable.mPages[i] = oled.mOledTable.mPages[i].Clone();
            }
            InitializeComponent();

            // Set while the tabs are added and the start page is chosen, so no handler runs on a
            // half-built form; ShowPage then runs once at the end.
            mInit = true;
            // Index 0 is the empty entry for "no icon"; cmbIcon_SelectedIndexChanged stores null
            // for it.
            cmbIcon.Items.Add("");
            lock (OLEDLibrary.mOledIcons)
            {
                foreach (string name in OLEDLibrary.mOledIcons.Keys)
                {
                    cmbIcon.Items.Add(name);
                }
            }
            for (int p = 0; p < OLEDTable.PAGES; p++)
            {
                TabPage tab = new TabPage(mTable.mPages[p].mName);
                Panel display = new Panel();
                display.BackColor = Color.Black;
                display.Location = new Point(8, 8);
                display.Size = new Size(128, 128);
                for (int b = 0; b < OLEDPage.BUTTONS; b++)
                {
                    ButtonPanel panel = new ButtonPanel(this, b, p);
                    // With eight buttons per page, page 2 button 3 is key 19.
                    panel.SetSwitch(oled.GetButtonForKey(p * OLEDPage.BUTTONS + b));
                    panel.Click += new EventHandler(this.ButtonPanel_Click);
                    mButtonPanels[p, b] = panel;
                    display.Controls.Add(panel);
                }
                tab.Controls.Add(display);
                tbcPages.TabPages.Add(tab);
                LayoutPage(p);
            }
            if (page >= 0 && page < OLEDTable.PAGES)
            {
                tbcPages.SelectedIndex = page;
            }
            mInit = false;
            ShowPage();
        }

        /// <summary>
        /// Whether the texts of the button's partner are shown with its own: the button is the
        /// first of a coupled pair.
        /// </summary>
        public bool GetTextCoupled(int page, int button)
        {
            return mTable.getCoupledButton(page, button) != null;
        }

        /// <summary>
        /// Places the buttons of a page as on the 128 by 128 display: buttons standing up in four
        /// columns of two rows, buttons lying down in two columns of four rows. The second button
        /// of a pair is covered by the first and not shown.
        /// </summary>
        private void LayoutPage(int page)
        {
            for (int b = 0; b < OLEDPage.BUTTONS; b++)
            {
                OLEDButton button = mTable.mPages[page].mButtons[b];
                ButtonPanel panel = mButtonPanels[page, b];
                panel.SetButton(button);
                if (button.mVertical)
                {
                    // Standing up, button 5 goes to ((5 % 4) * 32, (5 / 4) * 64) = (32, 64).
                    panel.Location = new Point((b % 4) * 32, (b / 4) * 64);
                }
                else
                {
                    // Lying down, button 5 goes to ((5 % 2) * 64, (5 / 2) * 32) = (64, 64).
                    panel.Location = new Point((b % 2) * 64, (b / 2) * 32);
                }
                panel.Visible = button.mCoupled != OLEDButton.COUPLED_SECOND;
                panel.Invalidate();
            }
        }

        private void ShowPage()
        {
            int page = tbcPages.SelectedIndex;
            mInit = true;
            // Under the guard, so the page name handler does not store the text back or rename the
            // tab.
            txbPageName.Text = mTable.mPages[page].mName;
            mInit = false;
            // The first button of the page is always selected, so the editor never shows a button
            // from another page.
            SelectButton(mButtonPanels[page, 0]);
        }

        private void SelectButton(ButtonPanel panel)
        {
            mSelected = panel;
            OLEDButton button = mTable.mPages[panel.mPageNr].mButtons[panel.mButtonNr];
            mInit = true;
            grbButton.Text = "Button " + (panel.mButtonNr + 1);
            TTButton sw = mInterface.GetButtonForKey(panel.mPageNr * OLEDPage.BUTTONS + panel.mButtonNr);
            // The name of the function set of the switch on this key, or empty when no switch is
            // on it.
            lblFunction.Text = sw == null ? "" : DoipTableManager.Instance.DoipTable.GetName(sw.getSFncSet());
            txbText1.Text = button.mText.Count > 0 ? button.mText[0] : "";
            txbText2.Text = button.mText.Count > 1 ? button.mText[1] : "";
            // A name missing from the list gives -1 and shows the empty entry; the stored name
            // stays unless the user picks an icon, because the guard keeps the icon handler from
            // writing null.
            int icon = button.mImageName == null ? -1 : cmbIcon.Items.IndexOf(button.mImageName);
            cmbIcon.SelectedIndex = icon < 0 ? 0 : icon;
            mInit = false;
        }

        private void ButtonPanel_Click(object sender, EventArgs e)
        {
            SelectButton((ButtonPanel)sender);
        }

        private void tbcPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            ShowPage();
        }

        private void txbPageName_TextChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            mTable.mPages[tbcPages.SelectedIndex].mName = txbPageName.Text;
            // The tab title follows the name as it is typed.
            tbcPages.SelectedTab.Text = txbPageName.Text;
        }

        /// <summary>
        /// The text lines are kept without empty lines at the end: a second line alone becomes the
        /// first.
        /// </summary>
        private void txbText_TextChanged(object sender, EventArgs e)
        {
            // Both text boxes share this handler; the list is rebuilt from both boxes on each
            // change.
            if (mInit || mSelected == null)
                return;
            OLEDButton button = mTable.mPages[mSelected.mPageNr].mButtons[mSelected.mButtonNr];
            button.mText.Clear();
            if (txbText1.Text.Length > 0)
                button.mText.Add(txbText1.Text);
            if (txbText2.Text.Length > 0)
                button.mText.Add(txbText2.Text);
            RefreshPage(mSelected.mPageNr);
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit || mSelected == null)
                return;
            OLEDButton button = mTable.mPages[mSelected.mPageNr].mButtons[mSelected.mButtonNr];
            button.mImageName = cmbIcon.SelectedIndex <= 0 ? null : (string)cmbIcon.SelectedItem;
            RefreshPage(mSelected.mPageNr);
        }

        /// <summary>
        /// A coupled button shows its partner's texts, so the whole page is drawn again.
        /// </summary>
        private void RefreshPage(int page)
        {
            // Only a redraw: positions depend on mVertical, which this form does not change, so
            // LayoutPage is not needed.
            for (int b = 0; b < OLEDPage.BUTTONS; b++)
            {
                mButtonPanels[page, b].Invalidate();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The whole table is replaced; Cancel closes through its DialogResult and never
            // reaches this.
            mInterface.mOledTable = mTable;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the fixed controls; the tabs and button panels are added by the constructor after
        /// this returns.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbcPages = new TabControl();
            this.lblPageName = new Label();
            this.txbPageName = new TextBox();
            this.grbButton = new GroupBox();
            this.lblFunction = new Label();
            this.lblText1 = new Label();
            this.txbText1 = new TextBox();
            this.lblText2 = new Label();
            this.txbText2 = new TextBox();
            this.lblIcon = new Label();
            this.cmbIcon = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.tbcPages.Location = new Point(12, 12);
            this.tbcPages.Size = new Size(160, 172);
            this.tbcPages.SelectedIndexChanged += new EventHandler(this.tbcPages_SelectedIndexChanged);
            this.lblPageName.Location = new Point(184, 16);
            this.lblPageName.Size = new Size(80, 20);
            this.lblPageName.Text = "Page name";
            this.txbPageName.Location = new Point(270, 13);
            this.txbPageName.Size = new Size(170, 20);
            this.txbPageName.TextChanged += new EventHandler(this.txbPageName_TextChanged);
            this.lblFunction.Location = new Point(10, 20);
            this.lblFunction.Size = new Size(236, 20);
            this.lblText1.Location = new Point(10, 48);
            this.lblText1.Size = new Size(70, 20);
            this.lblText1.Text = "Text line 1";
            this.txbText1.Location = new Point(86, 45);
            this.txbText1.Size = new Size(160, 20);
            this.txbText1.TextChanged += new EventHandler(this.txbText_TextChanged);
            this.lblText2.Location = new Point(10, 76);
            this.lblText2.Size = new Size(70, 20);
            this.lblText2.Text = "Text line 2";
            this.txbText2.Location = new Point(86, 73);
            this.txbText2.Size = new Size(160, 20);
            this.txbText2.TextChanged += new EventHandler(this.txbText_TextChanged);
            this.lblIcon.Location = new Point(10, 104);
            this.lblIcon.Size = new Size(70, 20);
            this.lblIcon.Text = "Icon";
            this.cmbIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIcon.Location = new Point(86, 101);
            this.cmbIcon.Size = new Size(160, 21);
            this.cmbIcon.SelectedIndexChanged += new EventHandler(this.cmbIcon_SelectedIndexChanged);
            this.grbButton.Controls.Add(this.lblFunction);
            this.grbButton.Controls.Add(this.lblText1);
            this.grbButton.Controls.Add(this.txbText1);
            this.grbButton.Controls.Add(this.lblText2);
            this.grbButton.Controls.Add(this.txbText2);
            this.grbButton.Controls.Add(this.lblIcon);
            this.grbButton.Controls.Add(this.cmbIcon);
            this.grbButton.Location = new Point(184, 44);
            this.grbButton.Size = new Size(256, 140);
            this.btnOK.Location = new Point(284, 196);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(365, 196);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(452, 232);
            this.Controls.Add(this.tbcPages);
            this.Controls.Add(this.lblPageName);
            this.Controls.Add(this.txbPageName);
            this.Controls.Add(this.grbButton);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOLED";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "OLED display";
            this.ResumeLayout(false);
        }
    }
}
