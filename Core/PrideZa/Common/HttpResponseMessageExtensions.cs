using System.Net.Http;
using System.Threading.Tasks;

namespace PrideZa.Common
{
    public static class HttpResponseMessageExtensions
    {
        /// <summary>
        /// The id the server gave the request (its X-Request-Id header), or "".
        /// </summary>
        public static string GetRequestId(this HttpResponseMessage response)
            => response.Headers.TryGetValues("X-Request-Id", out var values) ? string.Join(",", values) : string.Empty;

        /// <summary>
        /// Throws an HttpRequestException with the status code and the body the server answered for a
        /// request it did not take.
        /// </summary>
        public static async Task EnsureSuccessStatusCodeAsync(this HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
                return;
            string body = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();
            throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}", null, response.StatusCode);
        }
    }
}
