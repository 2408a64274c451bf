/*
 * Edits the name, room and icon of a TTScreenDevice. Init stores the function, fills the icon list
 * with a fixed set of keyed entries and the room list from the loaded table's rooms, then selects
 * the function's current keys. The combo handlers write the selected key back into the function,
 * and the name is written when its text box loses focus.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.doip;
using be.cyladex.belvevik.forms;
using be.cyladex.resources.Resources;
using NBTTABLE;

namespace be.cyladex.belvevik.usercontrols
{
    /// <summary>
    /// Rows for the name, room and icon of one function shown on the touch screens. Each edit is
    /// written straight into the function; a blank name is refused and the old one put back.
    /// </summary>
    public class FullFunctionDefinition : UserControl
    {
        private FormList mParent;
        private TTScreenDevice mFunction;

        private Label lblName;
        private TextBox txbName;
        private Label lblRoom;
        private TTComboBox cmbRoom;
        private Label lblIcon;
        private TTComboBox cmbIcon;

        public FullFunctionDefinition()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the controls can be edited, because their handlers write into the
        /// function.
        /// </summary>
        public void Init(FormList parent, TTScreenDevice function)
        {
            mParent = parent;
            mFunction = function;
            // Setting Text does not raise Leave, so this does not write the name back.
            txbName.Text = mFunction.Name;

            ResourceManager rsmNames = new ResourceManager("be.cyladex.resources.Resources.BelvevikNames", typeof(BelvevikNames).Assembly);
            cmbIcon.ClearItems();
            // The keys are the values stored in the function's Icon property. They skip numbers,
            // so a list position is not the same as its key; for example, the fourth entry has key
            // 6.
            cmbIcon.AddItem(0, rsmNames.GetString("ICON_None"));
            cmbIcon.AddItem(1, rsmNames.GetString("ICON_Device"));
            cmbIcon.AddItem(2, rsmNames.GetString("ICON_Light"));
            cmbIcon.AddItem(6, rsmNames.GetString("ICON_Motor"));
            cmbIcon.AddItem(7, rsmNames.GetString("ICON_Mood"));
            cmbIcon.AddItem(8, rsmNames.GetString("ICON_Control"));
            cmbIcon.AddItem(11, rsmNames.GetString("ICON_Heat"));
            cmbIcon.SelectedKey = mFunction.Icon;

            cmbRoom.ClearItems();
            ObjectList<int, Room> rooms = DoipTableManager.Instance.DoipTable.rooms;
            foreach (KeyValuePair<int, Room> room in rooms)
                cmbRoom.AddItem(room.Key, room.Value.Name);
            // Room keys come from the table's rooms collection as it stands now, so a room added
            // later appears only after Init runs again.
            cmbRoom.SelectedKey = mFunction.Room;
        }

        private void txbName_Leave(object sender, EventArgs e)
        {
            if (mFunction == null)
                return;
            // Whitespace-only text counts as blank and brings the stored name back; any other text
            // is saved trimmed.
            if (txbName.Text.Trim().Equals(""))
            {
                txbName.Text = mFunction.Name;
                return;
            }
            mFunction.Name = txbName.Text.Trim();
        }

        private void cmbRoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selected item the function's room is left unchanged.
            if (mFunction != null && cmbRoom.SelectedItem != null)
                mFunction.Room = cmbRoom.SelectedKey;
        }

        private void cmbIcon_SelectedIndexChanged(object sender, EventArgs e)
        {
            // As with the room, the icon key is written only when an item is selected.
            if (mFunction != null && cmbIcon.SelectedItem != null)
                mFunction.Icon = cmbIcon.SelectedKey;
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txbName = new TextBox();
            this.lblRoom = new Label();
            this.cmbRoom = new TTComboBox();
            this.lblIcon = new Label();
            this.cmbIcon = new TTComboBox();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(3, 6);
            this.lblName.Size = new System.Drawing.Size(80, 17);
            this.lblName.Text = "Name:";
            this.txbName.Location = new System.Drawing.Point(90, 3);
            this.txbName.Size = new System.Drawing.Size(200, 20);
            this.txbName.TabIndex = 0;
            this.txbName.Leave += new EventHandler(this.txbName_Leave);
            this.lblRoom.Location = new System.Drawing.Point(3, 33);
            this.lblRoom.Size = new System.Drawing.Size(80, 17);
            this.lblRoom.Text = "Room:";
            this.cmbRoom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRoom.Location = new System.Drawing.Point(90, 30);
            this.cmbRoom.Size = new System.Drawing.Size(200, 21);
            this.cmbRoom.TabIndex = 1;
            this.cmbRoom.SelectedIndexChanged += new EventHandler(this.cmbRoom_SelectedIndexChanged);
            this.lblIcon.Location = new System.Drawing.Point(3, 60);
            this.lblIcon.Size = new System.Drawing.Size(80, 17);
            this.lblIcon.Text = "Icon:";
            this.cmbIcon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIcon.Location = new System.Drawing.Point(90, 57);
            this.cmbIcon.Size = new System.Drawing.Size(200, 21);
            this.cmbIcon.TabIndex = 2;
            this.cmbIcon.SelectedIndexChanged += new EventHandler(this.cmbIcon_SelectedIndexChanged);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txbName);
            this.Controls.Add(this.lblRoom);
            this.Controls.Add(this.cmbRoom);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.cmbIcon);
            this.Size = new System.Drawing.Size(300, 84);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
