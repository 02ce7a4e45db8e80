// Part of the club server's replacement: the endpoints the app calls.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GymBackend;

/// <summary>The endpoints, under /api/. Every list answers 200 with an array.</summary>
public static class Api
{
    public static void Map(WebApplication app, Club club)
    {
        var api = app.MapGroup("/api");

        // Clock probe: the app reads only the Date header.
        api.MapGet("/", () => Json(new JObject { ["serverTime"] = DateTime.Now.ToString("s") }));

        api.MapPost("/token", async (HttpRequest request) =>
        {
            JObject body;
            try { body = JObject.Parse(await Body(request)); }
            catch (JsonException) { return Results.BadRequest(); }
            lock (club.Gate)
            {
                var tokens = (string)body["granttype"] switch
                {
                    "password" => club.Login((string)body["username"], (string)body["password"]),
                    "refresh_token" => club.Refresh((string)body["refreshtoken"]),
                    _ => null
                };
                return tokens == null ? Results.Unauthorized() : Json(tokens);
            }
        });

        Get(api, club, "/UserInfoAPI/me", (user, q) => user["Profile"]);
        Get(api, club, "/UserInfoAPI/Abbonamenti", (user, q) => Club.Of(user, "Abbonamenti"));
        Get(api, club, "/UserInfoAPI/Prenotazioni", (user, q) => club.Reservations(user));
        Get(api, club, "/UserInfoAPI/Certificati", (user, q) => club.Certificates(user, IsTrue(q["all"])));
        Get(api, club, "/UserInfoAPI/Blocchi", (user, q) => club.ActiveBlocks(user));
        Get(api, club, "/UserInfoAPI/Notifiche", (user, q) => Club.Of(user, "Notifiche"));
        Get(api, club, "/GymInfoAPI/gymInfo", (user, q) => club.GymInfo);
        Get(api, club, "/GymInfoAPI/Staff", (user, q) => new JArray(club.Get("Staff").Where(s => (bool?)s["FlagVisibileApp"] != false)));
        Get(api, club, "/GymInfoAPI/TipologieAbbonamento", (user, q) =>
            new JArray(club.Get("TipologieAbbonamento").Where(t => IsTrue(q["all"]) || (bool?)t["FlagVisibileApp"] != false)));
        Get(api, club, "/CoursesInfoAPI/Attivita", (user, q) => club.Get("Attivita"));
        Get(api, club, "/CoursesInfoAPI/Calendari", (user, q) => club.Get("Calendari"));
        Get(api, club, "/CoursesInfoAPI/Corsi", (user, q) => club.Get("Corsi"));
        Get(api, club, "/CoursesInfoAPI/Lezioni", (user, q) => club.Get("Lezioni"));
        Get(api, club, "/CoursesInfoAPI/PostiLezioni", (user, q) => new JArray(club.Occurrences(Club.UserId(user))));
        Get(api, club, "/ContentsAppAPI/News", (user, q) =>
            new JArray(club.Get("News").Where(n => (DateTimeOffset?)n["DataInizioVisualizzazione"] is not { } shown || shown <= DateTimeOffset.Now)));
        Get(api, club, "/ContentsAppAPI/Eventi", (user, q) => club.Events(user));
        Get(api, club, "/ContentsAppAPI/Promozioni", (user, q) => club.Get("Promozioni"));
        Get(api, club, "/ContentsAppAPI/Wod", (user, q) => club.Get("Wod").FirstOrDefault(w => (string)w["DataPubblicazione"] == q["date"]) ?? JValue.CreateNull());
        Get(api, club, "/ContentsAppAPI/AllWod", (user, q) => club.Get("Wod"));

        Send(api, club, "POST", "/UserInfoAPI/PostPrenotazioniAbbSuLezioni", (user, body) =>
            Json(club.Book(user, JArray.Parse((string)body["lezioni"]))));
        Send(api, club, "PUT", "/UserInfoAPI/PutPrenotazioni", (user, body) =>
        {
            int cancelled = club.Cancel(user, (JArray)body["lezioni"]);
            return Json(new JObject { ["success"] = cancelled == ((JArray)body["lezioni"]).Count, ["message"] = cancelled == 0 ? "TooLate" : null });
        });
        Send(api, club, "POST", "/UserInfoAPI/SetUserNotificationId", (user, body) =>
            Json(club.RegisterPush(user, (int?)body["id"], (string)body["codice"], (int?)body["fonte"] ?? 1)));
        Send(api, club, "DELETE", "/UserInfoAPI/CancellaUtenteApp", (user, body) =>
        {
            club.DeleteUser(user);
            return Json(new JObject { ["success"] = true });
        });
        Send(api, club, "POST", "/ContentsAppAPI/prenotazioneEventi", (user, body) =>
            club.BookEvent(user, (int)body["id_evento"], (int)body["stato_prenotazione"])
                ? Json(new JObject { ["success"] = true })
                : Results.Conflict(new { success = false }));
        Send(api, club, "POST", "/PayS/CreatePaymentIntent", (user, body) =>
            Json(club.CreatePaymentIntent((decimal)body["amount"])));
        Send(api, club, "POST", "/PayS/SavePayment", (user, body) =>
            Json(club.SavePayment(user, body)));
    }

    static bool IsTrue(string value) => bool.TryParse(value, out var flag) && flag;

    static IResult Json(JToken token) => Results.Text(token.ToString(Formatting.None), "application/json; charset=utf-8");

    static async Task<string> Body(HttpRequest request)
    {
        using var reader = new StreamReader(request.Body);
        return await reader.ReadToEndAsync();
    }

    static JObject Authenticated(HttpRequest request, Club club)
    {
        var header = request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ") ? club.Authenticate(header["Bearer ".Length..].Trim()) : null;
    }

    static void Get(RouteGroupBuilder api, Club club, string path, Func<JObject, IQueryCollection, JToken> answer)
    {
        api.MapGet(path, (HttpRequest request) =>
        {
            lock (club.Gate)
            {
                var user = Authenticated(request, club);
                return user == null ? Results.Unauthorized() : Json(answer(user, request.Query));
            }
        });
    }

    static void Send(RouteGroupBuilder api, Club club, string method, string path, Func<JObject, JObject, IResult> answer)
    {
        api.MapMethods(path, new[] { method }, async (HttpRequest request) =>
        {
            string text = await Body(request);
            lock (club.Gate)
            {
                var user = Authenticated(request, club);
                if (user == null)
                    return Results.Unauthorized();
                JObject body;
                try { body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text); }
                catch (JsonException) { return Results.BadRequest(); }
                return answer(user, body);
            }
        });
    }
}
