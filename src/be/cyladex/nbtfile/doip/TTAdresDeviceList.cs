using System;
using be.cyladex.nbtbase.classes;
using System.Collections.Generic;

namespace be.cyladex.nbtfile.doip {

    /// <summary>
    /// Utility class for operations on collections of <see cref="TTDevice"/>
    /// </summary>
    /// <typeparam name="TKey">
    /// The key type, will typically be set to <see cref="TTAdres"/>.
    /// </typeparam>
    /// <typeparam name="TValue">
    /// The device type of the collection will always be a <see cref="TTDevice"/>.
    /// </typeparam>
    public class TTAdresDeviceList<TKey, TValue> : SortedList<TTAdres, TValue>
        where TValue : TTDevice, ICloneable
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="TTAdresDeviceList&lt;TKey, TValue&gt;"/> class.
        /// </summary>
        /// <param name="grootte">
        /// The initial size limit of the collection.
        /// </param>
        public TTAdresDeviceList(int grootte)
            : base(grootte) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TTAdresDeviceList&lt;TKey, TValue&gt;"/> class.
        /// </summary>
        public TTAdresDeviceList() { ; }

        /// <summary>
        /// Clone me.
        /// </summary>
        /// <returns> A deep copy of this instance, all internal devices are cloned as well. </returns>
        public virtual TTAdresDeviceList<TTAdres, TValue> Clone() {
            // The list is keyed on TTAdres whatever TKey is, so TKey has no effect on the copy.
            TTAdresDeviceList<TTAdres, TValue> newlist = new TTAdresDeviceList<TTAdres, TValue>();
            for (int i = 0; i < Count; i++) {
                // Both the keys and the devices are cloned, so changing the copy leaves the source
                // untouched; a clone that returns an equal key would throw on Add.
                newlist.Add((TTAdres) Keys[i].Clone(), (TValue) Values[i].Clone());
            }
            return newlist;
        }
    }
}
