/*
 * Exception that keeps an HTTP status code; its message is the numeric code, a space, then the
 * text.
 */
using System;
using System.Net;

namespace ValneTix.Api
{
    class SelbeNoException : Exception
    {
        public SelbeNoException(HttpStatusCode code, string msg)
            : base(string.Format("{0} {1}", (int)code, msg))
        {
            this.StatusCode = code;
        }

        public HttpStatusCode StatusCode { get; private set; }
    }
}
