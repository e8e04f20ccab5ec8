// Stand-in for the ModernHttpClient package (NativeMessageHandler), which no registry here serves.
// Plain .NET does the work: the handler is an HttpClientHandler with the Timeout the callers set.
using System;
using System.Net.Http;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
        public TimeSpan? Timeout { get; set; }
    }
}
