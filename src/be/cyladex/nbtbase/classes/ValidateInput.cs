/*
 * Static checks that turn text typed for network and bus settings into validated values, reporting
 * bad input as FormatException with a message from the resource manager built in the static
 * constructor. Numeric checks parse with int.Parse and compare against an inclusive range, and the
 * address check accepts a literal IP address or a resolvable host name.
 */
using System;
using System.Net;
using System.Resources;
using System.Net.Sockets;
using System.Reflection;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtbase.classes
{
    public class ValidateInput
    {
        private static ResourceManager rm;

        public static string CheckIpAddress(string ipAddr)
        {
            // An empty string becomes null so IPAddress.Parse throws ArgumentNullException, which
            // the last catch turns into FormatException.
            if (ipAddr == "")
                ipAddr = null;
            try
            {
                // A literal address comes back in the text form that IPAddress produces.
                return IPAddress.Parse(ipAddr).ToString();
            }
            catch (FormatException)
            {
                try
                {
                    // A resolvable name returns the resolved HostName, which can differ from the
                    // text entered.
                    return Dns.GetHostEntry(ipAddr).HostName;
                }
                catch (Exception) // resolve fails
                {
                    try
                    {
                        // If this lookup succeeds, the FormatException below leaves the method, as
                        // none of the following catches handles it; if the lookup throws one of
                        // the three listed exceptions, the trimmed input is returned unresolved,
                        // and any other exception propagates.
                        Dns.GetHostEntry("8080");
                        throw new FormatException(rm.GetString("InputValidation_IpAddress"));
                    }
                    catch (SocketException)
                    {
                        return ipAddr.Trim();
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        return ipAddr.Trim();
                    }
                    catch (ArgumentException)
                    {
                        return ipAddr.Trim();
                    }
                }
            }
            catch (ArgumentNullException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_IpAddress"), fexception);
            }
        }

        public static int CheckIpPort(string ipPort)
        {
            try
            {
                int port = int.Parse(ipPort);
                // Inclusive range 1 to 65535; the out-of-range FormatException is caught just
                // below and rethrown with the same message. For example "70000" fails here, while
                // "99999999999" fails through OverflowException.
                if (port < 1 || port > 65535)
                    throw new FormatException(rm.GetString("InputValidation_IpPort"));
                return port;
            }
            catch (ArgumentNullException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_IpPort"), fexception);
            }
            catch (FormatException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_IpPort"), fexception);
            }
            catch (OverflowException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_IpPort"), fexception);
            }
        }

        public static int CheckAutobusNr(string autobusNr)
        {
            try
            {
                int busnr = int.Parse(autobusNr);
                // Accepts 1 to 4; unlike CheckIpPort, an OverflowException from int.Parse is not
                // caught and reaches the caller unchanged.
                if (busnr < 1 || busnr > 4)
                    throw new FormatException(rm.GetString("InputValidation_ABBusNr"));
                return busnr;
            }
            catch (ArgumentNullException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_ABBusNr"), fexception);
            }
            catch (FormatException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_ABBusNr"), fexception);
            }
        }

        public static int CheckAutobusAddress(string autobusAddr)
        {
            try
            {
                int autobusnr = int.Parse(autobusAddr);
                // Accepts 1 to 199 inclusive; an OverflowException also passes through uncaught.
                if (autobusnr < 1 || autobusnr > 199)
                    throw new FormatException(rm.GetString("InputValidation_ABBusAddress"));
                return autobusnr;
            }
            catch (ArgumentNullException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_ABBusAddress"), fexception);
            }
            catch (FormatException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_ABBusAddress"), fexception);
            }
        }

        public static int CheckCentralUnit(string centralNr)
        {
            try
            {
                int centralnr = int.Parse(centralNr);
                // Accepts 0 to 10 inclusive, so "0" is valid here while the other numeric checks
                // start at 1.
                if (centralnr < 0 || centralnr > 10)
                    throw new FormatException(rm.GetString("InputValidation_CentralNr"));
                return centralnr;
            }
            catch (ArgumentNullException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_CentralNr"), fexception);
            }
            catch (FormatException fexception)
            {
                throw new FormatException(rm.GetString("InputValidation_CentralNr"), fexception);
            }
        }

        /// <summary>
        /// Runs before any static method is used, so rm is set for every check.
        /// </summary>
        static ValidateInput()
        {
            rm = new ResourceManager("belvevik.resources.Strings.Resources", typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
        }
    }
}
