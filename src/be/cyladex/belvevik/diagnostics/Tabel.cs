/*
 * Holds a session's diagnostic devices and bus interfaces in two sorted lists keyed by address,
 * plus an enabled flag for each of four buses. Lookups return null instead of throwing when an
 * address is missing. Clear empties the devices and bus flags but keeps the interfaces.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.diagnostics
{
    class Tabel
    {
        private SortedList<TTAdres, TTDiagDevice> mDevices;
        private SortedList<BusAdres, TTInterface> mInterfaces;

        internal bool[] mBussen;

        internal Tabel()
        {
            this.mDevices = new SortedList<TTAdres, TTDiagDevice>();
            this.mInterfaces = new SortedList<BusAdres, TTInterface>();
            this.mBussen = new bool[4];

            for(int i = 0; i < 4; i++)
            {
                this.mBussen[i] = false;
            }
        }

        internal void AddDevice(TTDiagDevice dev)
        {
            try
            {
                // A device whose address is already present is ignored, so the first one added is
                // kept.
                this.mDevices.Add(dev.Address, dev);
            }
            catch (Exception adde){}
        }

        internal TTDiagDevice GetDevice(Byte cen, Byte fnc, short ld)
        {
            try
            {
                // A missing key makes the indexer throw, and the method answers with null.
                return this.mDevices[new TTAdres(cen, fnc, ld)];
            }
            catch(Exception ze)
            {
                return null;
            }
        }

        internal TTDiagDevice GetDevice(TTAdres adr)
        {
            try
            {
                return this.mDevices[adr];
            }
            catch (Exception ze)
            {
                return null;
            }
        }

        internal void AddInterface(TTInterface interf)
        {
            // Unlike AddDevice, a duplicate address throws here.
            this.mInterfaces.Add(interf.mAdres, interf);
        }

        internal TTInterface GetInterface(Byte cen, Byte bus, Byte nr)
        {
            try
            {
                return this.mInterfaces[new BusAdres(cen, bus, nr)];
            }
            catch (Exception e)
            {
                return null;
            }
        }

        internal TTInterface GetInterface(BusAdres adr)
        {
            try
            {
                return this.mInterfaces[adr];
            }
            catch (Exception e)
            {
                return null;
            }
        }

        internal IList<TTDiagDevice> GetDevices()
        {
            // Returns the sorted list's live values view, ordered by address.
            return this.mDevices.Values;
        }

        internal IList<TTInterface> GetInterfaces()
        {
            return this.mInterfaces.Values;
        }

        internal void Clear()
        {
            this.mBussen = new bool[4];

            for (int i = 0; i < 4; i++)
            {
                this.mBussen[i] = false;
            }

            this.mDevices.Clear();
        }
    }
}
