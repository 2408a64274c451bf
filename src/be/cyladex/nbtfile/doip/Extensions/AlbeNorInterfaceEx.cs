/*
 * Copies the second and third colon-separated segments of one interface's UUID onto another and
 * keeps the target's own first segment. The public method checks both arguments. It then requires
 * the target's IR table to hold at least one device whose serial type uses the universal driver,
 * and only then hands off to the private helper. The helper leaves the target unchanged when the
 * source has no UUID. It rejects any source UUID that does not split into exactly three parts.
 */
using be.cyladex.irtable.irtable;
using be.cyladex.irtable.irtable.serialtype;
using be.cyladex.nbtfile.doip.interfaces.audio;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.doip.Extensions
{
    public static class AlbeNorInterfaceEx
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CopyUUIDFromOtherInterface(this AlbeNorInterface targettInterface, AlbeNorInterface sourceInterface)
        {
            if (targettInterface == null)
                throw new ArgumentNullException("targettInterface");
            if (sourceInterface == null)
                throw new ArgumentNullException("sourceInterface");

            // Each device's brand and type are looked up in the shared SerialLibrary tables by its
            // mBrand and mType keys. The query runs only when Any evaluates it, and Any stops at
            // the first universal-driver device.
            var infraredOutputs = from output in targettInterface.mIRtable.mOutputs
                                  from device in output.mDevices
                                  let serialBrand = SerialLibrary.mSerialBrands[device.mBrand]
                                  let serialType = (SerialTypeAV)serialBrand.mTypes[device.mType]
                                  where serialType.mDriver == DedicatedDriver.UNIVERSAL
                                  select output;

            // If no device qualifies, the UUID is left untouched and a NotImplementedException
            // naming the target is thrown.
            if (infraredOutputs.Any())
                CopyUUIDFromOtherInterfaceInternal(targettInterface, sourceInterface);
            else
                throw new NotImplementedException($"Interface \"{targettInterface.Name}\" is not supported. Only Intfraredcontrolled codes are supported.");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CopyUUIDFromOtherInterfaceInternal(this AlbeNorInterface targetInterface, AlbeNorInterface sourceInterface)
        {
            if (string.IsNullOrEmpty(sourceInterface.Address.UUID))
                return;
            string[] segments = null;
            // The target's own first segment is reused only when it already has a non-empty UUID.
            if (targetInterface.Address != null && !string.IsNullOrEmpty(targetInterface.Address.UUID))
                segments = targetInterface.Address.UUID.Split(':');
            var segments2 = sourceInterface.Address.UUID.Split(':');
            if (segments2.Length != 3)
                throw new FormatException($"UUID format of interface \"{ sourceInterface.Name}\" is strange, should be 3:1:something");

            // For example, target "7:1:abc" and source "3:2:xyz" give "7:2:xyz". With no target
            // UUID the result is ":2:xyz", which has an empty first segment.
            if (segments != null && segments.Length > 0)
                targetInterface.Address.UUID = $"{segments[0]}:{segments2[1]}:{segments2[2]}";
            else
                targetInterface.Address.UUID = $":{segments2[1]}:{segments2[2]}";
        }
    }
}
