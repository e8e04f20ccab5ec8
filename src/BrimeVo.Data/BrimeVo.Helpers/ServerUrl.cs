using System;

namespace BrimeVo.Helpers
{
    /// <summary>
    /// Die Adresse, an die eine Anfrage geht: ist die Umgebungsvariable BRIMEVO_SERVER gesetzt (z. B. http://127.0.0.1:5080),
    /// geht jede Anfrage mit dem Pfad und der Abfrage ihrer URL an diesen Server; sonst bleibt die URL, wie sie ist.
    /// </summary>
    public static class ServerUrl
    {
        public static string Of(string url)
        {
            var server = Environment.GetEnvironmentVariable("BRIMEVO_SERVER");
            if (string.IsNullOrEmpty(server))
                return url;

            // If there is no "://", IndexOf returns -1, so the search starts at index 2. If no '/'
            // follows the host, only "/" is appended. A null url throws only when BRIMEVO_SERVER
            // is set.
            var pfadIndex = url.IndexOf('/', url.IndexOf("://", StringComparison.Ordinal) + 3);
            return server.TrimEnd('/') + (pfadIndex < 0 ? "/" : url.Substring(pfadIndex));
        }
    }
}
