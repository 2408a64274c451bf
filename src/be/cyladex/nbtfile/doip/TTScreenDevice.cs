using System;
using System.Collections.Generic;
using be.cyladex.print.print;
using be.cyladex.nbtfile.usercontrols;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A device that is shown on the touch panels: it has one room and one icon.
    /// </summary>
    public abstract class TTScreenDevice : TTDevice
    {
        private int mRoom;
        private int mIcon;

        protected TTScreenDevice(string name, byte centrale, byte fnc, short nr, int room, int icon)
            : base(name, centrale, fnc, nr)
        {
            mRoom = room;
            mIcon = icon;
        }

        public int Room
        {
            get { return mRoom; }
            set
            {
                if (mRoom != value)
                {
                    mRoom = value;
                    OnPropertyChanged("Room");
                }
            }
        }

        public int Icon
        {
            get { return mIcon; }
            set
            {
                if (mIcon != value)
                {
                    mIcon = value;
                    OnPropertyChanged("Icon");
                }
            }
        }

        /// <summary>
        /// The item a function selector lists for this device under key.
        /// </summary>
        public SortItem GetSortItem(int key, int centrale)
        {
            SortItem item = new SortItem(Fnc, key, Room, Icon, centrale);
            item.Device = this;
            return item;
        }

        /// <summary>
        /// Copies room and icon besides the name and address.
        /// </summary>
        protected T CopyScreenTo<T>(T other) where T : TTScreenDevice
        {
            CopyBaseTo(other);
            other.mRoom = mRoom;
            other.mIcon = mIcon;
            return other;
        }

        /// <summary>
        /// The option word sent with the device to a touch panel; kinds with screen options
        /// override it, the others send none.
        /// </summary>
        public virtual ushort GetScreenOptionShort(bool demo)
        {
            return 0;
        }

        public override bool IsScreenAble()
        {
            return true;
        }

        public override bool IsSingleRoomDevice()
        {
            return true;
        }

        internal override bool IsVisibleInRoom(int roomNr)
        {
            return Room == roomNr;
        }

        protected override void PrintSettings(PrintElement element, DoipTable tabel)
        {
            element.AddText(new string[] { "Room", tabel.GetRoomName(Room) }, new int[] { 10, 80 }, 3);
            element.AddText(new string[] { "Icon", tabel.GetIconName(Icon) }, new int[] { 10, 80 }, 3);
        }
    }
}
