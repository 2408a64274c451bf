/*
 * Shows a RoomSelector as a dialog over the given visible rooms and all rooms. OK calls
 * ConfirmChanges before closing; Cancel closes without it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using NBTTABLE;

namespace be.cyladex.belvevik.forms
{
    public partial class FormSelectRoom : Form
    {
        /// <summary>
        /// Leaves the selector uninitialized and the OK and Cancel buttons unwired.
        /// </summary>
        public FormSelectRoom()
        {
            InitializeComponent();


        }

        public FormSelectRoom(List<int> visibleRooms, ObjectList<int, Room> allRooms)
        {
            InitializeComponent();
            roomSelector1.Init(visibleRooms, allRooms);

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += OKButton_Click;
            okCancelPanel1.CancelButton.Click += CancelButton_Click;
        }


        private void CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void OKButton_Click(object sender, EventArgs e)
        {
            roomSelector1.ConfirmChanges();
            Close();
        }

    }
}
