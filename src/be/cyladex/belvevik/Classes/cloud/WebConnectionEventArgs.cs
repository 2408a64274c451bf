using System;

namespace be.cyladex.belvevik.Classes.cloud
{
    /// <summary>
    /// The outcome of one request to the cloud.
    /// </summary>
    public class WebConnectionEventArgs : EventArgs
    {
        public RequestData RequestData { get; private set; }

        public WebConnectionEventArgs(RequestData requestData)
        {
            RequestData = requestData;
        }
    }
}
