namespace be.cyladex.belvevik.Classes.cloud
{
    /// <summary>
    /// Raised by CloudRestClient when a request to the cloud has finished, on the thread that
    /// sent it.
    /// </summary>
    public delegate void HttpRequestFinishedHandler(object sender, WebConnectionEventArgs e);
}
