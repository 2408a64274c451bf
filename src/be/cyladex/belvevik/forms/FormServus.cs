/*
 * Edits the Servus panel stored under one key in the shared DoipTable. On load it clones the
 * stored entry, or starts a new Servus, and works only on that copy until OK stores it under the
 * same key. The room list shows the copy's rooms, each item carrying its room number. Choosing a
 * room calls FillItems, which lists that room's icon slots from icons[icon, room - 1] and offers
 * the room's screen devices that are not yet behind their icon. Add, Remove, Up and Down change
 * the copy and refill the lists, with mInit set so a refill does not re-enter the change handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.doip;
using NBTTABLE;

namespace be.cyladex.belvevik.forms
{
    /// <summary>
    /// The screen of a Servus panel (the Servus entry of the interface at key): the order of the
    /// rooms it shows, and per room the functions behind each icon, at most Servus.MAX_ITEMS an
    /// icon. A function of the room goes behind its own icon. The form edits a copy; OK puts it in
    /// the table, Cancel leaves the table as it was.
    /// </summary>
    public class FormServus : Form
    {
        /// <summary>
        /// True while the lists are filled, so their change handlers do nothing.
        /// </summary>
        public bool mInit;

        /// <summary>
        /// Key of this panel's entry in Table.servussen; OK writes the copy back under it.
        /// </summary>
        private int mKey;
        /// <summary>
        /// Handed to CheckServusList when the copy is loaded.
        /// </summary>
        private int mKind;
        /// <summary>
        /// The working copy; every edit goes here, and the table only sees it after OK.
        /// </summary>
        private Servus mServus;

        private Label lblRooms;
        private ListBox lsbRooms;
        private Button btnUp;
        private Button btnDown;
        private Label lblItems;
        private ListBox lsbItems;
        private Button btnRemove;
        private ComboBox cmbDevices;
        private Button btnAdd;
        private Button btnOK;
        private Button btnCancel;

        public FormServus(int key, FormList frmList, int kind, string title)
        {
            mKey = key;
            mKind = kind;
            InitializeComponent();
            Text = title;
            this.Load += new EventHandler(this.FormServus_Load);
        }

        private DoipTable Table
        {
            // Read through the manager on every use, so the form works on whatever table the
            // manager holds at that moment.
            get { return DoipTableManager.Instance.DoipTable; }
        }

        private void FormServus_Load(object sender, EventArgs e)
        {
            Servus servus;
            // A missing key means a new panel, which starts from an empty Servus; an existing
            // entry is cloned so that edits stay out of the table until OK.
            bool isNew = !Table.servussen.TryGetValue(mKey, out servus);
            mServus = isNew ? new Servus() : servus.Clone();
            mServus.CheckServusList(isNew, Table, mKind);
            // mInit is set only while the rooms are filled; selecting index 0 afterwards fires the
            // change handler with mInit false, so the first room's items get listed.
            mInit = true;
            FillRooms();
            mInit = false;
            if (lsbRooms.Items.Count > 0)
                lsbRooms.SelectedIndex = 0;
        }

        private void FillRooms()
        {
            lsbRooms.Items.Clear();
            for (int i = 0; i < mServus.rooms.count; i++)
            {
                // Each item's Index is the room number from rooms.load, not its position in the
                // list; SelectedRoom and the icons array go by that number.
                lsbRooms.Items.Add(new CmbObject(mServus.rooms.load[i], Table.GetRoomName(mServus.rooms.load[i])));
            }
        }

        private int SelectedRoom
        {
            // -1 when no room is selected, which every caller rejects through its room > 0 check.
            get { return lsbRooms.SelectedItem == null ? -1 : ((CmbObject)lsbRooms.SelectedItem).Index; }
        }

        /// <summary>
        /// The functions of the table that a room shows: the screen devices placed in it, outputs
        /// through their interfaces and the other functions through their lists.
        /// </summary>
        private List<TTScreenDevice> GetScreenDevices(int room)
        {
            List<TTScreenDevice> devices = new List<TTScreenDevice>();
            List<TTDevice> all = new List<TTDevice>();
            foreach (OutputInterface oi in Table.ointerfaces.Values)
            {
                all.AddRange(oi.mRelays.Values);
                all.AddRange(oi.mDimmers.Values);
                all.AddRange(oi.mMotors.Values);
            }
            byte[] lists = { DoipTable.FNC_MOTOR, DoipTable.FNC_LOCALMOOD, DoipTable.FNC_GENERALMOOD, DoipTable.FNC_SENSOR,
                DoipTable.FNC_AUDIOZONE, DoipTable.FNC_FANCOIL, DoipTable.FNC_RGB, DoipTable.FNC_OTHERDEVICE, DoipTable.FNC_VIDEODOORPHONE };
            foreach (byte fnc in lists)
            {
                SortedList<int, TTDevice> list = Table.GetFunctionList(fnc);
                if (list != null)
                    all.AddRange(list.Values);
            }
            foreach (TTDevice device in all)
            {
                TTScreenDevice screenDevice = device as TTScreenDevice;
                // Only icons 1 to MAX_ICONS - 1 are offered; a device with icon 0 or one outside
                // the array is left out, so icons[device.Icon, room - 1] stays in range.
                if (screenDevice != null && screenDevice.Room == room && screenDevice.Icon > 0 && screenDevice.Icon < Servus.MAX_ICONS)
                    devices.Add(screenDevice);
            }
            return devices;
        }

        /// <summary>
        /// Lists the functions the room shows, icon by icon, and offers the room's other functions.
        /// A list item's key is icon * MAX_ITEMS + slot.
        /// </summary>
        private void FillItems()
        {
            mInit = true;
            lsbItems.Items.Clear();
            cmbDevices.Items.Clear();
            int room = SelectedRoom;
            // Room numbers run from 1 to MAX_ROOMS while icons is indexed from 0, hence room - 1;
            // with no room selected or an out-of-range number, both lists stay empty.
            if (room > 0 && room <= Servus.MAX_ROOMS)
            {
                for (int icon = 0; icon < Servus.MAX_ICONS; icon++)
                {
                    Servus.ServusList list = mServus.icons[icon, room - 1];
                    for (int i = 0; i < list.count; i++)
                    {
                        // Key example, if MAX_ITEMS were 4: icon 2, slot 1 gives 2 * 4 + 1 = 9,
                        // and btnRemove_Click gets back 9 / 4 = 2 and 9 % 4 = 1.
                        lsbItems.Items.Add(new CmbObject(icon * Servus.MAX_ITEMS + i, "Icon " + icon + ": " + Table.GetDisplayString(list.mCen[i], list.fnc[i], list.load[i])));
                    }
                }
                List<TTScreenDevice> devices = GetScreenDevices(room);
                for (int d = 0; d < devices.Count; d++)
                {
                    // A device already behind its own icon in this room is not offered again, so
                    // Add cannot put it there twice.
                    if (!Contains(mServus.icons[devices[d].Icon, room - 1], devices[d].mAdres))
                        cmbDevices.Items.Add(new DeviceItem(devices[d], Table.GetDisplayString(devices[d])));
                }
                if (cmbDevices.Items.Count > 0)
                    cmbDevices.SelectedIndex = 0;
            }
            mInit = false;
        }

        private static bool Contains(Servus.ServusList list, TTAdres adres)
        {
            for (int i = 0; i < list.count; i++)
            {
                // An entry matches only when function, number and central all agree; only slots 0
                // to count - 1 are compared.
                if (list.fnc[i] == adres.mFnc && list.load[i] == adres.mNr && list.mCen[i] == adres.Centrale)
                    return true;
            }
            return false;
        }

        private void lsbRooms_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mInit)
                return;
            FillItems();
        }

        /// <summary>
        /// Swaps the selected room with its neighbour; the icons stay with their room.
        /// </summary>
        private void MoveRoom(int step)
        {
            int index = lsbRooms.SelectedIndex;
            int other = index + step;
            // Nothing happens with no selection or at either end of the list; for example, index 0
            // with step -1 gives other -1.
            if (index < 0 || other < 0 || other >= mServus.rooms.count)
                return;
            Servus.ServusList rooms = mServus.rooms;
            // All four parallel arrays are swapped alike, so each slot's function, number, central
            // and options stay together; the icons array is keyed by room number, not by this
            // order.
            Swap(rooms.fnc, index, other);
            Swap(rooms.load, index, other);
            Swap(rooms.mCen, index, other);
            Swap(rooms.options, index, other);
            // The same room stays selected, only at its new place, so the change handler is kept
            // out and its items are not refilled.
            mInit = true;
            FillRooms();
            lsbRooms.SelectedIndex = other;
            mInit = false;
        }

        private static void Swap(int[] values, int a, int b)
        {
            int value = values[a];
            values[a] = values[b];
            values[b] = value;
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            MoveRoom(-1);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            MoveRoom(1);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            int room = SelectedRoom;
            DeviceItem item = (DeviceItem)cmbDevices.SelectedItem;
            if (item == null || room <= 0 || room > Servus.MAX_ROOMS)
                return;
            // The device goes behind the icon it carries itself, not one the user picks.
            Servus.ServusList list = mServus.icons[item.mDevice.Icon, room - 1];
            // A full icon is refused with a message; otherwise the function is written into the
            // first free slot, which is count.
            if (list.count >= Servus.MAX_ITEMS)
            {
                MessageBox.Show("An icon holds at most " + Servus.MAX_ITEMS + " functions.", Text);
                return;
            }
            list.fnc[list.count] = item.mDevice.mAdres.mFnc;
            list.load[list.count] = item.mDevice.mAdres.mNr;
            list.mCen[list.count] = item.mDevice.mAdres.Centrale;
            list.options[list.count] = 0;
            list.count++;
            // Refilling drops the added device from the combo box, since Contains now finds it.
            FillItems();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int room = SelectedRoom;
            if (lsbItems.SelectedItem == null || room <= 0 || room > Servus.MAX_ROOMS)
                return;
            int key = ((CmbObject)lsbItems.SelectedItem).Index;
            // The list key is split back into icon and slot, the reverse of how FillItems built
            // it.
            Servus.ServusList list = mServus.icons[key / Servus.MAX_ITEMS, room - 1];
            int slot = key % Servus.MAX_ITEMS;
            // Later slots move down one so entries stay packed in 0 to count - 1, the range that
            // FillItems, Contains and btnAdd_Click rely on; the freed last slot is then zeroed.
            for (int i = slot; i < list.count - 1; i++)
            {
                list.fnc[i] = list.fnc[i + 1];
                list.load[i] = list.load[i + 1];
                list.mCen[i] = list.mCen[i + 1];
                list.options[i] = list.options[i + 1];
            }
            list.count--;
            list.fnc[list.count] = 0;
            list.load[list.count] = 0;
            list.mCen[list.count] = 0;
            list.options[list.count] = 0;
            FillItems();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The old entry is removed first so Add meets no key already present; the working copy
            // itself goes into the table.
            Table.servussen.Remove(mKey);
            Table.servussen.Add(mKey, mServus);
            // btnOK has no DialogResult of its own, so the result is set here after storing;
            // Cancel closes through its DialogResult and never reaches the table.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// A function of the room in the add list.
        /// </summary>
        private class DeviceItem
        {
            public TTScreenDevice mDevice;
            private string mText;

            public DeviceItem(TTScreenDevice device, string text)
            {
                mDevice = device;
                mText = text;
            }

            /// <summary>
            /// The combo box shows this text, which includes the icon the device will go behind.
            /// </summary>
            public override string ToString()
            {
                return "Icon " + mDevice.Icon + ": " + mText;
            }
        }

        private void InitializeComponent()
        {
            this.lblRooms = new Label();
            this.lsbRooms = new ListBox();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.lblItems = new Label();
            this.lsbItems = new ListBox();
            this.btnRemove = new Button();
            this.cmbDevices = new ComboBox();
            this.btnAdd = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblRooms.Location = new Point(12, 9);
            this.lblRooms.Size = new Size(180, 18);
            this.lblRooms.Text = "Rooms on the panel";
            this.lsbRooms.IntegralHeight = false;
            this.lsbRooms.Location = new Point(12, 30);
            this.lsbRooms.Size = new Size(180, 250);
            this.lsbRooms.SelectedIndexChanged += new EventHandler(this.lsbRooms_SelectedIndexChanged);
            this.btnUp.Location = new Point(12, 286);
            this.btnUp.Size = new Size(87, 25);
            this.btnUp.Text = "Up";
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            this.btnDown.Location = new Point(105, 286);
            this.btnDown.Size = new Size(87, 25);
            this.btnDown.Text = "Down";
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            this.lblItems.Location = new Point(204, 9);
            this.lblItems.Size = new Size(300, 18);
            this.lblItems.Text = "Functions behind the icons of the room";
            this.lsbItems.IntegralHeight = false;
            this.lsbItems.Location = new Point(204, 30);
            this.lsbItems.Size = new Size(300, 219);
            this.btnRemove.Location = new Point(417, 255);
            this.btnRemove.Size = new Size(87, 25);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.cmbDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDevices.Location = new Point(204, 288);
            this.cmbDevices.Size = new Size(207, 21);
            this.btnAdd.Location = new Point(417, 286);
            this.btnAdd.Size = new Size(87, 25);
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnOK.Location = new Point(348, 326);
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(429, 326);
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(516, 363);
            this.Controls.Add(this.lblRooms);
            this.Controls.Add(this.lsbRooms);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lblItems);
            this.Controls.Add(this.lsbItems);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.cmbDevices);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServus";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
