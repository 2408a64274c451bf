using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;

namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// A dimmer group (function 13): dimmers dimmed together, and other dimmer groups that belong
    /// to it. A dimmable local mood has the group under its own number.
    /// </summary>
    public class TTDimGroup : TTScreenDevice
    {
        public List<TTFncSet> Dimmers = new List<TTFncSet>();
        public SortedList<int, TTDimGroup> SubDimGroups = new SortedList<int, TTDimGroup>();

        public TTDimGroup(string name, short nr, int room, int icon)
            : base(name, 0, 13, nr, room, icon)
        {
        }

        /// <summary>
        /// The dimmers are copied; the sub groups are the table's own groups and stay shared.
        /// </summary>
        public override object Clone()
        {
            TTDimGroup other = CopyScreenTo(new TTDimGroup("", 0, 0, 0));
            foreach (TTFncSet fncSet in Dimmers)
            {
                other.Dimmers.Add(fncSet.Clone());
            }
            foreach (KeyValuePair<int, TTDimGroup> pair in SubDimGroups)
            {
                other.SubDimGroups.Add(pair.Key, pair.Value);
            }
            return other;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets()
        {
            List<TTFncSet> sets = new List<TTFncSet>(Dimmers);
            foreach (KeyValuePair<int, TTDimGroup> pair in SubDimGroups)
            {
                sets.Add(new TTFncSet(13, (short)pair.Key, Centrale));
            }
            return sets;
        }
    }
}
