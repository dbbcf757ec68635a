// Stand-in for the maker's licence and sign-in server (a server that is not rebuilt here). The
// licence client's HTTP calls are handed to this message handler instead of the network: it refuses
// every request with 403 Forbidden, so no seat is reserved, no token is issued and no sign-in passes.
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.License
{
    public sealed class LicenseServerStandIn : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.Forbidden)
            {
                RequestMessage = request,
                ReasonPhrase = "Refused",
                Content = new StringContent("{\"error\":\"The licence server refuses every request.\"}", Encoding.UTF8, "application/json"),
            });
        }
    }
}
