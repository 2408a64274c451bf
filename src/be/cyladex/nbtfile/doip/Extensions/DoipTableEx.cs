/*
 * Finds which input interface in a DoipTable owns a given audio source, audio zone or other serial
 * device. Each method checks its arguments and keeps only the InputInterface values of the table's
 * iinterfaces. It returns the first one whose matching dictionary (mAudSources, mAudZones or
 * mOtherDevs) has a key equal to the object's GetHashCode value, or null when none do.
 */
using System;
using System.Linq;
using be.cyladex.nbtfile.doip.interfaces.audio;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.Extensions
{
    public static class DoipTableEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InputInterface GetOwnerInterfaceOfSource(this DoipTable doipTable, TTAudioSource audioSource)
        {
            if (doipTable == null)
                throw new ArgumentNullException("doipTable");
            if (audioSource == null)
                throw new ArgumentNullException("audioSource");
            // Ownership is decided by the key alone, so the source is matched through its hash
            // code. When several interfaces match, the first in Values enumeration order wins.
            return doipTable.iinterfaces.Values.OfType<InputInterface>().Where(ttInterface => ttInterface.mAudSources.Any(x => x.Key == audioSource.GetHashCode())).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InputInterface GetOwnerInterfaceOfZone(this DoipTable doipTable, TTAudioZone audioZone)
        {
            if (doipTable == null)
                throw new ArgumentNullException("doipTable");
            if (audioZone == null)
                throw new ArgumentNullException("audioZone");
            // Zones are matched by hash-code key in the same way as sources.
            return doipTable.iinterfaces.Values.OfType<InputInterface>().Where(ttInterface => ttInterface.mAudZones.Any(x => x.Key == audioZone.GetHashCode())).FirstOrDefault();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InputInterface GetOwnerInterfaceOfOtherSerialDevice(this DoipTable doipTable, TTOtherDevice otherDevice)
        {
            if (doipTable == null)
                throw new ArgumentNullException("doipTable");
            if (otherDevice == null)
                throw new ArgumentNullException("otherDevice");
            // Other serial devices are matched by hash-code key in the same way as sources.
            return doipTable.iinterfaces.Values.OfType<InputInterface>().Where(ttInterface => ttInterface.mOtherDevs.Any(x => x.Key == otherDevice.GetHashCode())).FirstOrDefault();
        }
    }
}
