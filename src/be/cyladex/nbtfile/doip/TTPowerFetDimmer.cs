/*
 * Extends the dimmer with three power FET settings, a lamp type id, an edge type and a curve type.
 * Each sits behind a property that raises a change notice only when the value really changes.
 * Clone builds the copy through the fuller constructor so that power, option and minimum dim level
 * carry over, then copies the three settings.
 */
using System;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A dimmer on a power FET module: besides the dimmer settings it has a lamp type, a dimming
    /// edge and a dimming curve.
    /// </summary>
    public class TTPowerFetDimmer : TTDimmer
    {
        private int mLampTypeId;
        private EdgeType mEdgeType;
        private CurveType mCurveType;

        /// <summary>
        /// Leaves option and minimum dim level to the base dimmer's shorter constructor.
        /// </summary>
        public TTPowerFetDimmer(string name, int icon, int room, byte centrale, short nr, int power)
            : base(name, icon, room, centrale, nr, power)
        {
        }

        public TTPowerFetDimmer(string name, int icon, int room, byte centrale, short nr, int power, bool option, int minimumDimLevel)
            : base(name, icon, room, centrale, nr, power, option, minimumDimLevel)
        {
        }

        public int LampTypeId
        {
            get { return mLampTypeId; }
            set
            {
                // Setting the same value again raises no notice, so listeners hear only of real
                // changes.
                if (mLampTypeId != value)
                {
                    mLampTypeId = value;
                    OnPropertyChanged("LampTypeId");
                }
            }
        }

        public EdgeType EdgeType
        {
            get { return mEdgeType; }
            set
            {
                if (mEdgeType != value)
                {
                    mEdgeType = value;
                    OnPropertyChanged("EdgeType");
                }
            }
        }

        /// <summary>
        /// Null when no curve is chosen.
        /// </summary>
        public CurveType CurveType
        {
            get { return mCurveType; }
            set
            {
                if (mCurveType != value)
                {
                    mCurveType = value;
                    OnPropertyChanged("CurveType");
                }
            }
        }

        public override object Clone()
        {
            // Name, icon, room, unit and number are passed as blanks here. The three power FET
            // values are written straight to the fields, so the copy raises no change notices.
            TTPowerFetDimmer other = CopyScreenTo(new TTPowerFetDimmer("", 0, 0, 0, 0, mPower, Option, MinimumDimLevel));
            other.mLampTypeId = mLampTypeId;
            other.mEdgeType = mEdgeType;
            other.mCurveType = mCurveType;
            return other;
        }
    }
}
