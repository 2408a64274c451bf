/*
 * Declares a handler signature taking an address, an int, a byte payload and an installation.
 */
using Logger;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.classes.reports.alarm;

namespace Cyladex.SmartLogic
{
    public delegate void InstallationExtReportEventHandler(TTAdres adr, int err, byte[] data, Installation inst);
}
