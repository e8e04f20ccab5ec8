// Local stand-in for the servers the app calls (https://www.*.example/index.php?id=N), which can't be had here.
// Start: dotnet run --project stubs/Server --urls http://127.0.0.1:5080, then point the app at it with BRIMEVO_SERVER.
//   id=2743, 2744, 777  licensed zone data service (reports, pre-warnings, master data): the app sends no valid licence
//                       key, so it refuses, as that server does without a key
//   id=28               fleet login (a fleet contract, a licence): refuses every login
//   id=99               purchase check: answers that the purchase is not valid
//   id=3913             geocoding: looks the query up in places.json
//   id=2000             air quality: the measurements of a zone (luftdaten.json) on the requested day
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.CreateBuilder(args).Build();
var orte = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "places.json"))).AsArray();
var luftdaten = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "luftdaten.json"))).AsObject();

app.Map("/index.php", async (HttpContext http) =>
{
    var request = http.Request;
    var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
    switch (request.Query["id"].ToString())
    {
        case "2743":
        case "2744":
        case "777":
            return Results.Text("Zugriff verweigert: keine gültige Lizenz.", statusCode: StatusCodes.Status403Forbidden);

        case "28":
            return Results.Json(new { code = 4, message = "Kein Flotten-Nutzer." });

        case "99":
            return Results.Text(SignedReceipt(new JsonObject { ["error"] = new JsonObject { ["code"] = "400", ["message"] = "Der Kauf ist nicht gültig." } }), "application/json");

        case "3913":
            var query = request.Query["q"].ToString().Trim();
            var sprache = request.Query["language"].ToString().Split('-')[0];
            var ort = orte.FirstOrDefault(o => o["namen"].AsArray().Any(n => string.Equals(n.GetValue<string>(), query, StringComparison.OrdinalIgnoreCase)));
            if (ort == null)
                return Results.Json(new { });
            return Results.Json(new
            {
                display_name = (ort["display_name"][sprache] ?? ort["display_name"]["en"]).GetValue<string>(),
                lat = ort["lat"].GetValue<double>(),
                lng = ort["lng"].GetValue<double>(),
                viewport = ort["viewport"]
            });

        case "2000":
            var zone = form?["tx_greenzones_statusapp[statusApp][zone]"].ToString();
            var tag = DateTimeOffset.FromUnixTimeSeconds(long.Parse(form?["tx_greenzones_statusapp[statusApp][datum]"].ToString() ?? "0")).UtcDateTime.Date;
            var spracheId = form?["tx_greenzones_statusapp[statusApp][L]"].ToString() == "2" ? "en" : "de";
            var messwerte = luftdaten[zone ?? ""]?.AsArray();
            if (messwerte == null || tag > DateTime.UtcNow.Date)
                return Results.Json(Array.Empty<object>());
            return Results.Json(messwerte.Select(m => new
            {
                titel = m["titel"][spracheId].GetValue<string>(),
                kurztitel = m["kurztitel"].GetValue<string>(),
                einheit = m["einheit"].GetValue<string>(),
                wert = m["wert"].GetValue<decimal>(),
                copyright = m["copyright"].GetValue<string>(),
                timestamp = new DateTimeOffset(tag.Add(TimeSpan.Parse(m["uhrzeit"].GetValue<string>())), TimeSpan.Zero).ToUnixTimeSeconds(),
                status = m["status"].GetValue<int>()
            }));

        default:
            return Results.NotFound();
    }
});

app.Run();

// The purchase check signs its answer: the SHA-512 of the answer with the signature replaced by the shared salt.
static string SignedReceipt(JsonObject answer)
{
    const string Salt = "YOUR_RECEIPT_SALT";
    answer["signature"] = Salt;
    var signature = Convert.ToHexString(SHA512.HashData(Encoding.UTF8.GetBytes(answer.ToJsonString())));
    answer["signature"] = signature;
    return answer.ToJsonString();
}
