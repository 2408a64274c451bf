using System;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.classes;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// Summary description for UpgradeStartReportHandler.
    /// </summary>
    public delegate void UpgradeStartReportHandler(BusAdres adres, Int16 param);
}
