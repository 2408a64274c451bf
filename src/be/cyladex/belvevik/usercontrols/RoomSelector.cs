/*
 * Shows a two-column grid of rooms, each with a checkbox, and writes the ticked room numbers back
 * into the list the caller handed in. Init must run before ConfirmChanges. Init first removes
 * unknown keys from the caller's list, then lists the visible rooms in their given order, followed
 * by every other room except key 0, unchecked. The grid is bound to a BindingList of RoomProperty
 * rows through the "Visible" and "Name" property names, so ticking a box changes that row's
 * Visible. ConfirmChanges then clears and refills the same list object that Init received.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using be.cyladex.nbtfile.userControls;
using NBTTABLE;

namespace be.cyladex.belvevik.usercontrols
{
    public class RoomSelector : UserControl
    {
        /// <summary>
        /// One grid row. The column DataPropertyName strings "Visible" and "Name" are resolved
        /// against these property names at run time, so renaming either property breaks its column.
        /// </summary>
        private class RoomProperty
        {
            private int mRoomNr;
            private bool mVisible;
            private string mName;
            public bool Visible { get { return mVisible; } set { mVisible = value; } }
            public string Name { get { return mName; } }
            internal RoomProperty(bool visible, string name, int roomNr)
            {
                mName = name;
                Visible = visible;
                mRoomNr = roomNr;
            }

            internal int GetRoomNumber()
            {
                return mRoomNr;
            }
        }

        private BindingList<RoomProperty> mRoomProperties = new BindingList<RoomProperty>();
        private List<int> mVisibleRooms;
        private ObjectList<int, Room> mAllRooms;
        private IContainer components = null;
        private MultiCheckDataGridView dtgRooms;
        public RoomSelector()
        {
            InitializeComponent();
            dtgRooms.AutoGenerateColumns = false;
            DataGridViewCheckBoxColumn chk = new DataGridViewCheckBoxColumn();
            chk.DataPropertyName = "Visible";
            chk.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            dtgRooms.Columns.Add(chk);

            DataGridViewTextBoxColumn textBoxColumn = new DataGridViewTextBoxColumn();
            textBoxColumn.DataPropertyName = "Name";
            textBoxColumn.ReadOnly = true;
            textBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dtgRooms.Columns.Add(textBoxColumn);
        }
        public void Init(List<int> visibleRooms, ObjectList<int, Room> allRooms)
        {
            // Changes the caller's list in place, so unknown keys are gone from it even if
            // ConfirmChanges is never called.
            RemoveNonExistingRooms(visibleRooms, allRooms);
            mVisibleRooms = visibleRooms;
            mAllRooms = allRooms;
            foreach (int RoomKey in visibleRooms)
            {
                if (allRooms.ContainsKey(RoomKey))
                {
                    mRoomProperties.Add(new RoomProperty(true, allRooms[RoomKey].Name, RoomKey));
                }
            }
            foreach (KeyValuePair<int, Room> room in allRooms)
            {
                // Key 0 is never added as a hidden row; it appears only if it is already in
                // visibleRooms and exists in allRooms.
                if (!visibleRooms.Contains(room.Key) && room.Key != 0)
                {
                    mRoomProperties.Add(new RoomProperty(false, room.Value.Name, room.Key));
                }
            }
            dtgRooms.DataSource = mRoomProperties;
        }

        private void RemoveNonExistingRooms(List<int> toCheck, ObjectList<int, Room> ExistingRooms)
        {
            for (int i = 0; i < toCheck.Count; i++)
            {
                if (!ExistingRooms.ContainsKey(toCheck[i]))
                {
                    toCheck.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into slot i is checked
                    // too; for [3, 9, 5] with 3 and 9 unknown, both are removed and 5 stays.
                    i--;
                }
            }
        }

        internal void ConfirmChanges()
        {
            // Refills the object passed to Init rather than returning a new list, so the caller
            // sees the result through its own reference; order follows the grid rows.
            mVisibleRooms.Clear();
            foreach (RoomProperty property in mRoomProperties)
            {
                if (property.Visible)
                {
                    mVisibleRooms.Add(property.GetRoomNumber());
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoomSelector));
            dtgRooms = new MultiCheckDataGridView();
            ((ISupportInitialize)dtgRooms).BeginInit();
            SuspendLayout();
            // 
            // dtgRooms
            // 
            dtgRooms.AllowUserToAddRows = false;
            dtgRooms.AllowUserToDeleteRows = false;
            dtgRooms.AllowUserToResizeColumns = false;
            dtgRooms.AllowUserToResizeRows = false;
            dtgRooms.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dtgRooms.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dtgRooms.ColumnHeadersVisible = false;
            resources.ApplyResources(dtgRooms, "dtgRooms");
            dtgRooms.Name = "dtgRooms";
            dtgRooms.RowHeadersVisible = false;
            dtgRooms.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // 
            // RoomSelector
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dtgRooms);
            Name = "RoomSelector";
            ((ISupportInitialize)dtgRooms).EndInit();
            ResumeLayout(false);
        }
    }
}
