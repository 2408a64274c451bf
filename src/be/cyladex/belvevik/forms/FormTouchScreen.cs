/*
 * Shows, read-only, the rooms of an AURUS touch screen and the functions the ScreenVisualiser
 * lists for the chosen room and home-page icon. The constructor fills the room list from the
 * visualiser and the icon combo from ICON_NAMES. Each change of room or icon calls FillItems,
 * which sets the visualiser's room and icon and then lists its Items. The interface passed in is
 * kept and handed back unchanged by GetInterface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.guitable.guitable;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.nbtfile.screentables;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// What an AURUS touch screen shows, as the screen visualiser builds it from the screen's table:
    /// its rooms and, per room and icon, the functions behind that icon. The caller hands in a copy
    /// of the interface and takes it back with GetInterface when the dialog ends with OK.
    /// </summary>
    public class FormTouchScreen : Form
    {
        /// <summary>
        /// The icons of the screen's home page, by icon number.
        /// </summary>
        private static readonly string[] ICON_NAMES = { "", "Lights", "Devices", "Moods", "Motors", "Sensors", "Audio", "Camera" };

        private ScreenVisualiser mVisualiser;
        private AURUS_TFT_Interface mInterface;

        private Label lblRooms;
        private ListBox lsbRooms;
        private Label lblIcon;
        private ComboBox cmbIcon;
        private ListBox lsbItems;
        private Button btnOK;
        private Button btnCancel;

        public FormTouchScreen(ScreenVisualiser visualiser, AURUS_TFT_Interface tft, FormMain frmMain)
        {
            mVisualiser = visualiser;
            mInterface = tft;
            InitializeComponent();
            Text = tft.Name;
            foreach (RoomVisual room in visualiser.Rooms)
            {
                // A hidden room is still listed, marked with "(hidden)"; the item's Index is the
                // room number the visualiser knows it by.
                lsbRooms.Items.Add(new CmbObject(room.GetRoomNr(), room.RoomVisible ? room.RoomName : room.RoomName + " (hidden)"));
            }
            // Icon numbers start at 1; entry 0 of ICON_NAMES is empty and is not offered.
            for (int icon = 1; icon < ICON_NAMES.Length; icon++)
            {
                cmbIcon.Items.Add(new CmbObject(icon, ICON_NAMES[icon]));
            }
            // This selection already calls FillItems, which returns at once while no room is
            // selected; selecting the first room then lists its items.
            cmbIcon.SelectedIndex = 0;
            if (lsbRooms.Items.Count > 0)
                lsbRooms.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the same object the constructor received; the dialog doesn't replace it.
        /// </summary>
        public AURUS_TFT_Interface GetInterface()
        {
            return mInterface;
        }

        /// <summary>
        /// The visualiser lists the items of its current room and icon, so both are set first.
        /// </summary>
        private void FillItems()
        {
            lsbItems.Items.Clear();
            if (lsbRooms.SelectedItem == null || cmbIcon.SelectedItem == null)
                return;
            // Setting room and icon changes the visualiser's own state, which stays at the last
            // selection after the dialog closes.
            mVisualiser.SetRoom(((CmbObject)lsbRooms.SelectedItem).Index);
            mVisualiser.Icon = ((CmbObject)cmbIcon.SelectedItem).Index;
            foreach (ItemVisual item in mVisualiser.Items)
            {
                lsbItems.Items.Add(item.ItemName);
            }
        }

        private void lsbRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillItems();
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillItems();
        }

        private void InitializeComponent()
        {
            this.lblRooms = new Label();
            this.lsbRooms = new ListBox();
            this.lblIcon = new Label();
            this.cmbIcon = new ComboBox();
            this.lsbItems = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblRooms.Location = new Point(12, 9);
            this.lblRooms.Size = new Size(180, 18);
            this.lblRooms.Text = "Rooms";
            this.lsbRooms.IntegralHeight = false;
            this.lsbRooms.Location = new Point(12, 30);
            this.lsbRooms.Size = new Size(180, 250);
            this.lsbRooms.SelectedIndexChanged += new EventHandler(this.lsbRooms_SelectedIndexChanged);
            this.lblIcon.Location = new Point(204, 9);
            this.lblIcon.Size = new Size(50, 18);
            this.lblIcon.Text = "Icon";
            this.cmbIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIcon.Location = new Point(260, 6);
            this.cmbIcon.Size = new Size(180, 21);
            this.cmbIcon.SelectedIndexChanged += new EventHandler(this.cmbIcon_SelectedIndexChanged);
            this.lsbItems.IntegralHeight = false;
            this.lsbItems.Location = new Point(204, 30);
            this.lsbItems.Size = new Size(236, 250);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(284, 292);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(365, 292);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(452, 329);
            this.Controls.Add(this.lblRooms);
            this.Controls.Add(this.lsbRooms);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.cmbIcon);
            this.Controls.Add(this.lsbItems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTouchScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
