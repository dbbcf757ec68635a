using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;

namespace Licensing
{
    /// <summary>
    /// Calls to the licence server are tried again, up to three times after 2, 4 and 8 s, when the
    /// network failed or the server answered a transient error (408, 500, 502, 503, 504, 505); a
    /// refusal is not tried again.
    /// </summary>
    internal static class HttpRetryPolicy
    {
        private static readonly AsyncRetryPolicy policy = Policy
            .Handle<HttpRequestException>(ex => ex.StatusCode == null || Transient.Contains(ex.StatusCode.Value))
            .WaitAndRetryAsync(3, attempt => TimeSpan.FromSeconds(Math.Pow(2, attempt)));

        private static HashSet<HttpStatusCode> Transient => new HashSet<HttpStatusCode>
        {
            HttpStatusCode.RequestTimeout, HttpStatusCode.InternalServerError, HttpStatusCode.BadGateway,
            HttpStatusCode.ServiceUnavailable, HttpStatusCode.GatewayTimeout, HttpStatusCode.HttpVersionNotSupported,
        };

        public static Task ExecuteAsync(Func<Task> action) => policy.ExecuteAsync(action);
    }
}
