using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A flag (function 15): a stored on/off state with a room and an icon.
    /// </summary>
    public class TTFlag : TTScreenDevice
    {
        public TTFlag(string name, short nr)
            : this(name, nr, 0, 0)
        {
        }

        public TTFlag(string name, short nr, int room, int icon)
            : base(name, 0, 15, nr, room, icon)
        {
        }

        public override object Clone()
        {
            return CopyScreenTo(new TTFlag("", 0));
        }
    }
}
