/*
 * Pairs a bus address key with a visibility flag. The one-argument constructor makes the entry
 * visible, and Clone copies both the key and the flag into a new holder.
 */
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.interfaces;

namespace be.cyladex.nbtfile.doip {
    public class InterfaceInfo {
        //references to Nbt infos
        public BusAdres mKey;
        public bool mVisible;

        public InterfaceInfo(BusAdres key) {
            mKey = key;
            mVisible = true;
        }

        public InterfaceInfo(BusAdres key, bool vis) {
            mKey = key;
            mVisible = vis;
        }

        public InterfaceInfo Clone() {
            InterfaceInfo info = new InterfaceInfo(mKey, mVisible);
            return (info);
        }
    }
}
