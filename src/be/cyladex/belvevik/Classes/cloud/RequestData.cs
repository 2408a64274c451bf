using System.Net;

namespace be.cyladex.belvevik.Classes.cloud
{
    /// <summary>
    /// How a request to the cloud ended: Success, ProtocolError with the HTTP status the service
    /// answered, or the reason it was not answered (ConnectFailure, NameResolutionFailure, ...),
    /// the HTTP status then being 0.
    /// </summary>
    public class RequestData
    {
        public WebExceptionStatus ExceptionStatus { get; private set; }
        public HttpStatusCode HttpStatus { get; private set; }

        public RequestData(WebExceptionStatus exceptionStatus, HttpStatusCode httpStatus)
        {
            ExceptionStatus = exceptionStatus;
            HttpStatus = httpStatus;
        }
    }
}
