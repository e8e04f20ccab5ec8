// Stand-in for the ModernHttpClient package (NativeMessageHandler), which no registry here serves.
// Plain .NET does the work: the handler is an HttpClientHandler that gives up on a request after the Timeout the
// callers set, as the native handler does. A request that can make no connection (the host's name is not resolved,
// the connection is refused or unreachable) ends in a WebException with Status ConnectFailure, as the native handler
// reports it and as the callers check for; an error status is still a response, other failures pass unchanged.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
        public TimeSpan? Timeout { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (var zeitlimit = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                if (Timeout.HasValue)
                    zeitlimit.CancelAfter(Timeout.Value);
                try
                {
                    return await base.SendAsync(request, zeitlimit.Token);
                }
                catch (HttpRequestException ex) when (ex.InnerException is SocketException)
                {
                    throw new WebException(ex.Message, ex, WebExceptionStatus.ConnectFailure, null);
                }
            }
        }
    }
}
