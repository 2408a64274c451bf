/*
 * Extension method that returns true for a single DedicatedDriver value and false for every other.
 */
using be.cyladex.irtable.irtable.serialtype;

namespace be.cyladex.irtable.Extensions
{
    public static class DedicatedDriverEx
    {
        public static bool AllowedCopyUUIDOfOthers(this DedicatedDriver driverType)
        {
            return driverType == DedicatedDriver.DENON_HEOS;
        }
    }
}
