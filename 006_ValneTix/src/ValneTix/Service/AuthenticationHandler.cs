using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using log4net;

namespace ValneTix.Service
{
    public class AuthenticationHandler : DelegatingHandler
    {
        private ILog s_log = LogManager.GetLogger(typeof (AuthenticationHandler));

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The whole URI string is tested, so a query string after the path stops these
            // suffixes from matching. The comparison is case-insensitive.
            if (request.RequestUri.ToString().ToLower().EndsWith("/xml") ||
                request.RequestUri.ToString().ToLower().EndsWith("/xml2019")) // XML requests are sent from a browser with no opportunity to take users' input to insert an API key
                return base.SendAsync(request, cancellationToken);

            if (!request.Headers.TryGetValues("X-ApiKey", out var headerValues))
            {
                s_log.Error("Missing X-ApiKey");
                return CreateForbiddenResponse();
            }

            // Only the first X-ApiKey value is checked; any further values are ignored.
            string apiKey = headerValues.FirstOrDefault();
            if (string.IsNullOrEmpty(apiKey))
            {
                s_log.Error("Missing X-ApiKey");
                return CreateForbiddenResponse();
            }
            // The API key is not a secure string like a password.
            // It is just a way for FT to track which 3rd party applications are accessing client data
            // So we are just going to do some silly character math to obfuscate the actual value
            apiKey = apiKey.Replace("-", "").ToLower();
            // Each char adds its UTF-16 code. The key passes when the codes, after dashes are
            // removed and letters lowercased, add up to exactly this constant.
            int val = 0;
            foreach (var ch in apiKey)
                val += ch;
            if (val != 2133)
            {
                s_log.Error("Invalid X-ApiKey");
                return CreateForbiddenResponse();
            }

            return base.SendAsync(request, cancellationToken);
        }

        /// <summary>
        /// Ends the request here with 403 as an already-completed task; the inner handlers never
        /// run.
        /// </summary>
        private static Task<HttpResponseMessage> CreateForbiddenResponse()
        {
            var responseMsg = new HttpResponseMessage(HttpStatusCode.Forbidden);

            // Create a task to return the response message
            var taskCompletionSource = new TaskCompletionSource<HttpResponseMessage>();
            taskCompletionSource.SetResult(responseMsg);
            return taskCompletionSource.Task;
        }
    }
}
