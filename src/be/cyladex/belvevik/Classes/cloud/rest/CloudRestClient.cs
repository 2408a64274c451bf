using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using be.cyladex.belvevik.Classes.cloud;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtfile.doip;
using Newtonsoft.Json;

namespace be.cyladex.belvevik.Classes.cloud.rest
{
    /// <summary>
    /// The program's client of the cloud service: JSON over HTTP at the address of the CloudUrl
    /// setting (ClsGlb), signed in with the installer's e-mail address and password (basic
    /// authentication on every request). Each request runs on a pool thread, and its event is
    /// raised there when it has finished.
    /// </summary>
    public class CloudRestClient
    {
        private const string CREDENTIALS_FILE = "cloud.dat";

        private NetworkCredential mCredential;

        /// <summary>
        /// Sender: this client. CredentialsVerified tells whether the service accepted them.
        /// </summary>
        public event HttpRequestFinishedHandler CredentialsCheckFinished;
        /// <summary>
        /// Sender: the Installation the cloud holds under the identifier, when the request
        /// succeeded; else this client.
        /// </summary>
        public event HttpRequestFinishedHandler IntallationVerifyFinished;
        /// <summary>
        /// Sender: the Installation the cloud made, with its new identifier, when the request
        /// succeeded; else this client.
        /// </summary>
        public event HttpRequestFinishedHandler InstallationAddFinished;

        /// <summary>
        /// True once the service accepted the credentials now set.
        /// </summary>
        public bool CredentialsVerified { get; private set; }

        public bool CredentialAvailable
        {
            get { return mCredential != null; }
        }

        /// <summary>
        /// Starts with the credentials that SaveCredentials kept for this user, if any.
        /// </summary>
        public CloudRestClient()
        {
            mCredential = ReadCredentials();
        }

        private static string CredentialsPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BELVEVIK", CREDENTIALS_FILE); }
        }

        public void SetCredentials(NetworkCredential credential)
        {
            mCredential = credential;
            CredentialsVerified = false;
        }

        public string GetUserName()
        {
            return mCredential == null ? "" : mCredential.UserName;
        }

        /// <summary>
        /// Keeps the credentials for the next start, encrypted for the current user of the machine.
        /// </summary>
        public void SaveCredentials()
        {
            if (mCredential == null)
            {
                return;
            }
            byte[] plain = Encoding.UTF8.GetBytes(mCredential.UserName + "\n" + mCredential.Password);
            Directory.CreateDirectory(Path.GetDirectoryName(CredentialsPath));
            File.WriteAllBytes(CredentialsPath, ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
        }

        private static NetworkCredential ReadCredentials()
        {
            try
            {
                if (!File.Exists(CredentialsPath))
                {
                    return null;
                }
                string[] parts = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(CredentialsPath), null, DataProtectionScope.CurrentUser)).Split(new[] { '\n' }, 2);
                return parts.Length == 2 ? new NetworkCredential(parts[0], parts[1]) : null;
            }
            catch (Exception)
            {
                // Kept by another user or damaged: the user logs in again.
                return null;
            }
        }

        /// <summary>
        /// Asks the service whether it knows the credentials now set.
        /// </summary>
        public void VerifyCredentials()
        {
            NetworkCredential credential = mCredential;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string answer;
                RequestData result = Send("GET", "api/user", credential, null, out answer);
                CredentialsVerified = result.ExceptionStatus == WebExceptionStatus.Success && credential == mCredential;
                Raise(CredentialsCheckFinished, this, result);
            });
        }

        /// <summary>
        /// Fetches the installation that the cloud holds under the identifier.
        /// </summary>
        public void VerifyInstallation(long installationId)
        {
            NetworkCredential credential = mCredential;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string answer;
                RequestData result = Send("GET", "api/installations/" + installationId, credential, null, out answer);
                object sender = this;
                ReadInstallation(answer, ref result, ref sender);
                Raise(IntallationVerifyFinished, sender, result);
            });
        }

        /// <summary>
        /// Adds an installation of that name with these central units to the signed-in user's
        /// installations.
        /// </summary>
        public void AddInstallation(string name, IEnumerable<CentralUnit> centralUnits)
        {
            NetworkCredential credential = mCredential;
            Installation installation = new Installation();
            installation.Name = name;
            installation.CentralUnits = centralUnits.ToList();
            string json = JsonConvert.SerializeObject(installation);
            ThreadPool.QueueUserWorkItem(state =>
            {
                string answer;
                RequestData result = Send("POST", "api/installations", credential, json, out answer);
                object sender = this;
                ReadInstallation(answer, ref result, ref sender);
                Raise(InstallationAddFinished, sender, result);
            });
        }

        /// <summary>
        /// After a successful request the answer is an installation; one that can't be read makes
        /// the request fail as a receive failure.
        /// </summary>
        private void ReadInstallation(string answer, ref RequestData result, ref object sender)
        {
            if (result.ExceptionStatus != WebExceptionStatus.Success)
            {
                return;
            }
            try
            {
                Installation installation = JsonConvert.DeserializeObject<Installation>(answer);
                if (installation != null)
                {
                    sender = installation;
                    return;
                }
            }
            catch (JsonException)
            {
            }
            result = new RequestData(WebExceptionStatus.ReceiveFailure, result.HttpStatus);
        }

        private static void Raise(HttpRequestFinishedHandler handler, object sender, RequestData result)
        {
            if (handler != null)
            {
                handler(sender, new WebConnectionEventArgs(result));
            }
        }

        /// <summary>
        /// Sends one request to the service and reads its answer. A status other than 2xx comes
        /// back as a protocol error with that status.
        /// </summary>
        private static RequestData Send(string method, string path, NetworkCredential credential, string json, out string answer)
        {
            answer = null;
            try
            {
                string root = ClsGlb.CloudUrl.EndsWith("/") ? ClsGlb.CloudUrl : ClsGlb.CloudUrl + "/";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(new Uri(root), path));
                request.Method = method;
                request.Accept = "application/json";
                request.Timeout = 20000;
                if (credential != null)
                {
                    request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.UserName + ":" + credential.Password));
                }
                if (json != null)
                {
                    byte[] body = Encoding.UTF8.GetBytes(json);
                    request.ContentType = "application/json";
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    answer = reader.ReadToEnd();
                    return new RequestData(WebExceptionStatus.Success, response.StatusCode);
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null)
                {
                    HttpStatusCode status = response.StatusCode;
                    response.Close();
                    return new RequestData(WebExceptionStatus.ProtocolError, status);
                }
                return new RequestData(ex.Status, 0);
            }
            catch (UriFormatException)
            {
                // A CloudUrl setting that is no address.
                return new RequestData(WebExceptionStatus.NameResolutionFailure, 0);
            }
        }
    }
}
