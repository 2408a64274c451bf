using System;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A screen device that can be shown in several rooms; Room holds the room numbers.
    /// </summary>
    public abstract class TTMultiRoomScreenDevice : TTScreenDevice
    {
        private List<int> mRooms = new List<int>();

        protected TTMultiRoomScreenDevice(string name, byte centrale, byte fnc, short nr, int icon)
            : base(name, centrale, fnc, nr, 0, icon)
        {
        }

        public new List<int> Room
        {
            get { return mRooms; }
            set { mRooms = value ?? new List<int>(); }
        }

        public override bool IsSingleRoomDevice()
        {
            return false;
        }

        internal override bool IsVisibleInRoom(int roomNr)
        {
            return mRooms.Contains(roomNr);
        }
    }
}
