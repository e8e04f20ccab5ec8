// Stand-in for the ModernHttpClient package (NativeMessageHandler), which no registry here serves.
// Plain .NET does the work: the handler is an HttpClientHandler that gives up on a request after the Timeout the
// callers set, as the native handler does.
using System;
using System.Net.Http;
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
                return await base.SendAsync(request, zeitlimit.Token);
            }
        }
    }
}
