/*
 * Reads the version.txt that a central unit serves over HTTP and keeps the parsed VersionInfo.
 * EnsureDataClean fetches the file, and returns true only when the new data differ from what was
 * stored and have replaced it. A non-OK answer sets an empty VersionInfo and returns false. Any
 * other failure leaves VersionInfo as it was and returns false.
 */
using System.IO;
using System.Net;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.metadata;
using System;
using System.Windows.Forms;

namespace be.cyladex.belvevik.connections
{
    class NbtVersionReader
    {
        private CentralUnit mCentralUnit;

        internal NbtVersionReader(CentralUnit centralUnit)
        {
            this.mCentralUnit = centralUnit;
        }

        internal VersionInfo VersionInfo { get; private set; }

        internal CentralUnit GetCentralUnit()
        {
            return this.mCentralUnit;
        }

        public bool EnsureDataClean() { return this.UpdateData(); }
        private bool UpdateData()
        {
            HttpWebResponse response = null;
            bool dataChanged = false;
            try
            {
                response = this.GetVersionResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                    dataChanged = this.HandleVersionResponse(response);
                else
                    this.HandleNotFoundResponse(response);
            }
            catch (Exception) { }
            finally
            {
                if (response != null)
                    response.Close();
            }
            return dataChanged;
        }

        private HttpWebResponse GetVersionResponse()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(this.GetVersionFileUrl());
                request.Timeout = 10000;
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException webEx)
            {
                // An HTTP error status still yields the server's response for UpdateData to
                // handle. With no response at all this returns null, and the status check in
                // UpdateData then throws into its empty catch.
                return (HttpWebResponse)webEx.Response;
            }
        }

        private void HandleNotFoundResponse(HttpWebResponse response)
        {
            this.VersionInfo = VersionInfo.CreateEmptyInstance();
        }

        private bool HandleVersionResponse(HttpWebResponse response)
        {
            VersionInfo newVersionInfo = VersionInfo.CreateFromStream(response.GetResponseStream());
            if (!newVersionInfo.Equals(this.VersionInfo))
            {
                this.VersionInfo = newVersionInfo;
                return true;
            }
            return false;
        }

        private Uri GetVersionFileUrl()
        {
            string address = mCentralUnit.mIpAdres + ":" + (mCentralUnit.mPortNr + 4);
            if (!address.StartsWith("http://"))
                address = "http://" + address;
            address += "/version.txt";
            return new Uri(address);
        }
    }
}
