/*
 * Builds a Polly async retry policy for HTTP calls. A request is retried when it throws
 * HttpRequestException or returns status 408, 500, 502, 503, 504 or 505. Waits between tries grow
 * exponentially. All other responses, including 501 and every success, are returned at once.
 */
using Licensing;
using PrideZa.Diagnostics;
using Polly;
using System;
using System.Net;
using System.Net.Http;

namespace PrideZa.License.Seat
{
    public static class TransientHttpErrorIgnoringNotImplementedPolicy
    {
        #region Fields

        private static readonly IIdeaLogger Logger = IdeaDiagnostics.GetLogger(ResourceStrings.GetString(0x11F6), LoggerCreationOptions.None);

        #endregion

        #region Methods

        public static IAsyncPolicy<HttpResponseMessage> GetRetryPolicy()
        {
            var policyBuilder = Policy.Handle<HttpRequestException>();
            return AsyncRetryTResultSyntax.WaitAndRetryAsync<HttpResponseMessage>(
                policyBuilder.OrResult<HttpResponseMessage>(response => ShouldRetry(response)),
                retryCount: 3,
                sleepDurationProvider: retryAttempt => TimeSpan.FromSeconds(Math.Pow(2d, retryAttempt))
            );
        }

        private static bool ShouldRetry(HttpResponseMessage response)
        {
            // Every response the policy inspects is traced with its method, URI, numeric status
            // and status name, whether or not it is retried.
            Logger.LogTrace(
                ResourceStrings.GetString(0x112E),
                new object[] {
                response.RequestMessage.Method,
                response.RequestMessage.RequestUri,
                (int)response.StatusCode,
                response.StatusCode
                });
            switch (response.StatusCode)
            {
                case HttpStatusCode.RequestTimeout:      // 408
                case HttpStatusCode.InternalServerError: // 500
                case HttpStatusCode.BadGateway:          // 502
                case HttpStatusCode.ServiceUnavailable:  // 503
                case HttpStatusCode.GatewayTimeout:      // 504
                case HttpStatusCode.HttpVersionNotSupported: // 505
                    return true;

                default:
                    // Client errors and 501 are not retried, because another try would give the
                    // same answer.
                    return false;
            }
        }

        #endregion
    }
}
