/*
 * Declares a handler signature passing an installation and a boolean connection flag.
 */
using System;

namespace Cyladex.SmartLogic
{
    public delegate void InstallationTDSPortStatusChanged(Installation inst, Boolean connected);
}
