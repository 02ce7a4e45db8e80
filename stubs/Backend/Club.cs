// Part of the club server's replacement: its data and rules.
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GymBackend;

/// <summary>
/// The club's data and rules, in memory. Dates in the data file may be written relative to the
/// day the server starts ("@-3" is three days ago, "@2T10:00:00+01:00" a time two days ahead).
/// Lesson occurrences are made from the weekly lessons for the booking window; their booked and
/// waiting counts are always computed from the reservations.
/// </summary>
public sealed class Club
{
    readonly object gate = new();
    readonly JObject data;
    readonly int tokenSeconds;
    readonly Dictionary<string, (int User, DateTime Expires)> accessTokens = new();
    readonly Dictionary<string, int> refreshTokens = new();
    readonly Dictionary<string, decimal> paymentIntents = new();
    int nextId = 1000;

    Club(JObject data, int tokenSeconds)
    {
        this.data = data;
        this.tokenSeconds = tokenSeconds;
    }

    public object Gate => gate;

    public static Club Load(string file, int tokenSeconds)
    {
        var data = JObject.Parse(File.ReadAllText(file));
        foreach (var value in data.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
        {
            var match = Regex.Match((string)value, @"^@([+-]?\d+)(T.*)?$");
            if (match.Success)
                value.Value = DateTime.Today.AddDays(int.Parse(match.Groups[1].Value)).ToString("yyyy-MM-dd") + match.Groups[2].Value;
        }
        var club = new Club(data, tokenSeconds);
        club.SeedReservations();
        return club;
    }

    JArray List(string name) => (JArray)(data[name] ??= new JArray());

    static JArray List(JObject owner, string name) => (JArray)(owner[name] ??= new JArray());

    string NewId(string prefix) => $"{prefix}{++nextId:000000}";

    #region Users and tokens

    public JObject FindUser(int id) =>
        List("Users").Cast<JObject>().FirstOrDefault(u => (int)u["Profile"]["IdDatiRegistrazione"] == id);

    public JObject Login(string username, string password)
    {
        var user = List("Users").Cast<JObject>().FirstOrDefault(u => (string)u["Username"] == username && (string)u["Password"] == password);
        return user == null ? null : IssueTokens((int)user["Profile"]["IdDatiRegistrazione"]);
    }

    public JObject Refresh(string refreshToken)
    {
        if (refreshToken == null || !refreshTokens.Remove(refreshToken, out var user) || FindUser(user) == null)
            return null;
        return IssueTokens(user);
    }

    JObject IssueTokens(int user)
    {
        var access = Guid.NewGuid().ToString("N");
        var refresh = Guid.NewGuid().ToString("N");
        accessTokens[access] = (user, DateTime.UtcNow.AddSeconds(tokenSeconds));
        refreshTokens[refresh] = user;
        return new JObject { ["token"] = new JObject { ["access_token"] = access, ["refresh_token"] = refresh } };
    }

    /// <summary>The user an access token belongs to, or null when it is unknown or expired.</summary>
    public JObject Authenticate(string accessToken)
    {
        if (accessToken == null || !accessTokens.TryGetValue(accessToken, out var entry))
            return null;
        if (entry.Expires < DateTime.UtcNow)
        {
            accessTokens.Remove(accessToken);
            return null;
        }
        return FindUser(entry.User);
    }

    public void DeleteUser(JObject user)
    {
        int id = UserId(user);
        List("Users").Remove(user);
        foreach (var token in accessTokens.Where(t => t.Value.User == id).Select(t => t.Key).ToList())
            accessTokens.Remove(token);
        foreach (var token in refreshTokens.Where(t => t.Value == id).Select(t => t.Key).ToList())
            refreshTokens.Remove(token);
    }

    public static int UserId(JObject user) => (int)user["Profile"]["IdDatiRegistrazione"];

    public JObject RegisterPush(JObject user, int? id, string code, int source)
    {
        var registrations = List(user, "NotifichePush");
        registrations.Where(r => (int)r["id"] == id).ToList().ForEach(r => r.Remove());
        id ??= ++nextId;
        if (code != null)
            registrations.Add(new JObject { ["id"] = id, ["codice"] = code, ["fonte"] = source });
        return new JObject { ["success"] = true, ["codice"] = id };
    }

    #endregion

    #region Club data

    public JObject GymInfo => (JObject)data["GymInfo"];

    public JArray Get(string name) => List(name);

    public static JArray Of(JObject user, string name) => List(user, name);

    bool Setting(string name) =>
        ((JArray)GymInfo["Impostazioni"]).Any(s => (string)s["Impostazione"] == name && (string)s["Valore"] == "1");

    public JArray ActiveBlocks(JObject user)
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        return new JArray(Of(user, "Blocchi").Where(b =>
        {
            var start = DateOnly.Parse((string)b["DataInizioBlocco"], CultureInfo.InvariantCulture);
            return start <= today && today < start.AddDays((int?)b["DurataBlocco"] ?? 0);
        }));
    }

    public JArray Certificates(JObject user, bool all)
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        return new JArray(Of(user, "Certificati").Where(c => all || DateOnly.Parse((string)c["DataFine"], CultureInfo.InvariantCulture) >= today));
    }

    public JArray Events(JObject user)
    {
        int id = UserId(user);
        return new JArray(List("Eventi").Select(e =>
        {
            var copy = (JObject)e.DeepClone();
            copy["StatoPrenotazione"] = List((JObject)e, "Iscritti").Any(i => (int)i == id) ? 1 : 0;
            copy.Remove("Iscritti");
            copy.Remove("Posti");
            return copy;
        }));
    }

    /// <summary>Books (1) or cancels (2) the user's place at an event; false when refused.</summary>
    public bool BookEvent(JObject user, int eventId, int state)
    {
        var ev = List("Eventi").Cast<JObject>().FirstOrDefault(e => (int)e["IdEvento"] == eventId);
        if (ev == null)
            return false;
        var members = List(ev, "Iscritti");
        int id = UserId(user);
        var mine = members.FirstOrDefault(i => (int)i == id);
        if (state == 1)
        {
            if (mine != null || DateOnly.Parse((string)ev["DataInizio"], CultureInfo.InvariantCulture) < DateOnly.FromDateTime(DateTime.Today) ||
                ev["Posti"] != null && members.Count >= (int)ev["Posti"])
                return false;
            members.Add(id);
            return true;
        }
        if (state == 2 && mine != null)
        {
            mine.Remove();
            return true;
        }
        return false;
    }

    #endregion

    #region Lessons and reservations

    JObject Course(int id) => List("Corsi").Cast<JObject>().FirstOrDefault(c => (int)c["IdCorso"] == id);

    static int OccurrenceId(int lesson, DateOnly day) => lesson * 10000 + (day.DayNumber - new DateOnly(2020, 1, 1).DayNumber);

    /// <summary>Every lesson occurrence from the first day (today) through the longest booking window.</summary>
    public List<JObject> Occurrences(int user, DateOnly? firstDay = null)
    {
        var today = firstDay ?? DateOnly.FromDateTime(DateTime.Today);
        int days = firstDay != null ? 1 : List("Corsi").Max(c => (int?)c["NGiorniPrenotazione"]) ?? 7;
        var reservations = List("Prenotazioni");
        var result = new List<JObject>();
        for (int d = 0; d < days; d++)
        {
            var day = today.AddDays(d);
            foreach (JObject lesson in List("Lezioni").Where(l => (int)l["IdGiorno"] == (int)day.DayOfWeek))
            {
                var course = Course((int)lesson["IdCorso"]);
                if (course == null)
                    continue;
                int id = OccurrenceId((int)lesson["IdLezione"], day);
                var live = reservations.Where(r => (int)r["IdPlanning"] == id).ToList();
                result.Add(new JObject
                {
                    ["Id"] = id,
                    ["IdTipo"] = course["IdTipo"],
                    ["IdCalendario"] = course["IdCalendario"],
                    ["IdCorso"] = course["IdCorso"],
                    ["IdLezione"] = lesson["IdLezione"],
                    ["DataLezione"] = day.ToString("yyyy-MM-dd"),
                    ["OraInizio"] = lesson["OraInizio"],
                    ["OraFine"] = lesson["OraFine"],
                    ["NPosti"] = lesson["NPosti"],
                    ["PostiPrenotati"] = live.Count(r => (int)r["StatoPrenotazione"] == 1),
                    ["NMaxPostiAttesa"] = course["NMaxPostiAttesa"],
                    ["UtentiRiserva"] = live.Count(r => (int)r["StatoPrenotazione"] == 2),
                    ["NGiorniPrenotazione"] = course["NGiorniPrenotazione"],
                    ["MaxPrenotazioneUtenteGiorno"] = course["MaxPrenotazioneUtenteGiorno"],
                    ["MaxPrenotazioneUtenteSettimana"] = course["MaxPrenotazioneUtenteSettimana"],
                    ["TmpPrenotazioneMaxCancellazione"] = course["TmpPrenotazioneMaxCancellazione"],
                    ["TmpPrenotazioneMinimoLezione"] = course["TmpPrenotazioneMinimoLezione"],
                    ["FlagPrenotabileApp"] = (bool)course["FlagPrenotabileApp"] && (bool?)lesson["FlagPrenotabileApp"] != false,
                    ["FlagPrenotazioneLibera"] = course["FlagPrenotazioneLibera"],
                    ["FlagAnnullata"] = false,
                    ["Corso"] = course["Corso"],
                    ["IdAttivita"] = course["IdAttivita"],
                    ["Sala"] = lesson["IdSalaNavigation"]?["Sala"],
                    ["Collaboratori"] = lesson["ListaCollaboratori"],
                    ["IdDatiRegistrazione"] = user,
                    ["ThumbnailFoto"] = course["ThumbnailFoto"],
                });
            }
        }
        return result;
    }

    static DateTime Start(JToken day, JToken time) => DateTime.Parse($"{day}T{time}", CultureInfo.InvariantCulture);

    /// <summary>Seed reservations name a course, a start time and a day; they are tied to that occurrence.</summary>
    void SeedReservations()
    {
        var seeds = List("Prenotazioni").ToList();
        List("Prenotazioni").Clear();
        foreach (JObject seed in seeds)
        {
            var occurrence = Occurrences(0, DateOnly.Parse((string)seed["Giorno"], CultureInfo.InvariantCulture)).FirstOrDefault(o =>
                (int)o["IdCorso"] == (int)seed["IdCorso"] && (string)o["OraInizio"] == (string)seed["OraInizio"] && (string)o["DataLezione"] == (string)seed["Giorno"]);
            if (occurrence != null)
                AddReservation((int)seed["IdDatiRegistrazione"], occurrence, (int)seed["StatoPrenotazione"], (int?)seed["IdAbbonamento"], false);
        }
    }

    JObject AddReservation(int user, JObject occurrence, int state, int? subscription, bool countedOnSubscription)
    {
        var reservation = new JObject
        {
            ["IdPrenotazione"] = NewId("r-"),
            ["IdDatiRegistrazione"] = user,
            ["IdPlanning"] = occurrence["Id"],
            ["IdAttivita"] = occurrence["IdAttivita"],
            ["IdLezione"] = occurrence["IdLezione"],
            ["IdCorso"] = occurrence["IdCorso"],
            ["IdAbbonamento"] = subscription,
            ["DataPrenotazione"] = occurrence["DataLezione"],
            ["OraInizio"] = occurrence["OraInizio"],
            ["OraFine"] = occurrence["OraFine"],
            ["StatoPrenotazione"] = state,
            ["Corso"] = occurrence["Corso"],
            ["Sala"] = occurrence["Sala"],
            ["ThumbnailCorso"] = occurrence["ThumbnailFoto"],
            ["Scalato"] = countedOnSubscription
        };
        List("Prenotazioni").Add(reservation);
        return reservation;
    }

    public JArray Reservations(JObject user) =>
        new(List("Prenotazioni").Where(r => (int)r["IdDatiRegistrazione"] == UserId(user)));

    /// <summary>
    /// Books every posted lesson or none: each gets a place, else the waiting list, else fails
    /// with NoPlace; a lesson already booked, started, not bookable in the app, or a blocked
    /// member, fails too.
    /// </summary>
    public JObject Book(JObject user, JArray lessons)
    {
        int id = UserId(user);
        var occurrences = Occurrences(id);
        var reservations = List("Prenotazioni");
        var plan = new List<(JObject Occurrence, int State, int? Subscription)>();
        var failed = new JArray();
        string message = null;
        foreach (var lesson in lessons)
        {
            var occurrence = occurrences.FirstOrDefault(o => (int)o["Id"] == (int)lesson["id"]);
            string reason = null;
            int state = 0;
            if (occurrence == null || !(bool)occurrence["FlagPrenotabileApp"] || Start(occurrence["DataLezione"], occurrence["OraInizio"]) <= DateTime.Now)
                reason = "NotBookable";
            else if (ActiveBlocks(user).Count > 0)
                reason = "Blocked";
            else if (reservations.Any(r => (int)r["IdPlanning"] == (int)occurrence["Id"] && (int)r["IdDatiRegistrazione"] == id && (int)r["StatoPrenotazione"] is 1 or 2))
                reason = "AlreadyBooked";
            else if ((int)occurrence["PostiPrenotati"] < (int)occurrence["NPosti"])
                state = 1;
            else if ((int)occurrence["UtentiRiserva"] < (int)occurrence["NMaxPostiAttesa"])
                state = 2;
            else
                reason = "NoPlace";
            if (reason != null)
            {
                message ??= reason;
                failed.Add(lesson["id"]);
            }
            else
                plan.Add((occurrence, state, (int?)lesson["idAbbonamento"]));
        }
        if (failed.Count > 0)
            return new JObject { ["success"] = false, ["message"] = message, ["ids"] = failed };

        var ids = new JArray();
        var statuses = new JArray();
        foreach (var (occurrence, state, subscription) in plan)
        {
            bool counted = CountLesson(user, subscription, -1);
            AddReservation(id, occurrence, state, subscription, counted);
            ids.Add(occurrence["Id"]);
            statuses.Add(state);
        }
        return new JObject { ["success"] = true, ["ids"] = ids, ["statuses"] = statuses };
    }

    /// <summary>Moves a lesson pack's remaining lessons when the club's setting says so.</summary>
    bool CountLesson(JObject user, int? subscriptionId, int change)
    {
        if (subscriptionId == null || !Setting("Scala_Lezione_Su_Prenotazione"))
            return false;
        var subscription = Of(user, "Abbonamenti").FirstOrDefault(s => (int)s["IdAbbonamento"] == subscriptionId);
        if (subscription == null || !(bool)subscription["IsAbbonamentoLezione"])
            return false;
        subscription["NumeroLezioniResidue"] = (int)subscription["NumeroLezioniResidue"] + change;
        subscription["NumeroLezioniPrenotate"] = ((int?)subscription["NumeroLezioniPrenotate"] ?? 0) - change;
        return true;
    }

    /// <summary>
    /// Cancels the user's reservations that may still be cancelled (far enough from the start and
    /// outside the club's no-cancel hours); the first on the waiting list takes a freed place.
    /// </summary>
    public int Cancel(JObject user, JArray lessons)
    {
        int cancelled = 0;
        var now = DateTime.Now;
        var from = (string)GymInfo["OraInizioNoCancellazionePrenotazioni"];
        var to = (string)GymInfo["OraFineNoCancellazionePrenotazioni"];
        bool noCancelWindow = from != null && to != null &&
            TimeOnly.FromDateTime(now) >= TimeOnly.Parse(from, CultureInfo.InvariantCulture) && TimeOnly.FromDateTime(now) < TimeOnly.Parse(to, CultureInfo.InvariantCulture);
        foreach (var lesson in lessons)
        {
            var reservation = List("Prenotazioni").Cast<JObject>().FirstOrDefault(r =>
                (int)r["IdDatiRegistrazione"] == UserId(user) && (string)r["IdPrenotazione"] == (string)lesson["id_prenotazione"]);
            if (reservation == null || (int)reservation["StatoPrenotazione"] is not (1 or 2) || noCancelWindow)
                continue;
            var start = Start(reservation["DataPrenotazione"], reservation["OraInizio"]);
            var course = Course((int)reservation["IdCorso"]);
            if (start < now.AddMinutes((int?)course?["TmpPrenotazioneMaxCancellazione"] ?? 0))
                continue;
            int state = (int)reservation["StatoPrenotazione"];
            reservation["StatoPrenotazione"] = 3;
            if ((bool)reservation["Scalato"])
            {
                CountLesson(user, (int?)reservation["IdAbbonamento"], +1);
                reservation["Scalato"] = false;
            }
            cancelled++;
            if (state == 1)
            {
                var next = List("Prenotazioni").FirstOrDefault(r => (int)r["IdPlanning"] == (int)reservation["IdPlanning"] && (int)r["StatoPrenotazione"] == 2);
                if (next != null)
                    next["StatoPrenotazione"] = 1;
            }
        }
        return cancelled;
    }

    #endregion

    #region Payments

    public JObject CreatePaymentIntent(decimal amount)
    {
        var id = NewId("pi_local_");
        paymentIntents[id] = amount;
        return new JObject { ["clientSecret"] = $"{id}_secret_{Guid.NewGuid():N}" };
    }

    /// <summary>
    /// Records a payment: an instalment paid, a subscription renewed, or one bought from the
    /// price list (or a promotion). At the desk (no transaction) the new period waits, in state 3,
    /// until the club confirms it.
    /// </summary>
    public JObject SavePayment(JObject user, JObject body)
    {
        var subscription = JObject.Parse((string)body["sottoscrizione"]);
        string transaction = (string)body["codice_transazione"];
        int? instalment = (int?)body["id_incasso"];
        bool atDesk = transaction == null;
        int paymentId = ++nextId;
        Of(user, "Pagamenti").Add(new JObject
        {
            ["IdIncasso"] = paymentId,
            ["CodiceTransazione"] = transaction,
            ["TipoIncasso"] = body["tipo_incasso"],
            ["Importo"] = subscription["ImportoDovuto"],
            ["IdTipoAbbonamento"] = subscription["IdTipoAbbonamento"],
            ["IdAbbonamento"] = subscription["IdAbbonamento"],
            ["IdIncassoRata"] = instalment,
            ["Sconti"] = body["sconti"],
            ["Pagato"] = !atDesk
        });

        var subscriptions = Of(user, "Abbonamenti");
        var existing = subscriptions.Cast<JObject>().FirstOrDefault(s => (int)s["IdAbbonamento"] == ((int?)subscription["IdAbbonamento"] ?? 0));
        if (instalment != null && existing != null && !atDesk)
        {
            var queue = List(existing, "RateSuccessive");
            existing["Rata"] = queue.FirstOrDefault()?.DeepClone();
            queue.FirstOrDefault()?.Remove();
        }
        else if (existing != null && !atDesk && instalment == null)
        {
            var type = Typology((int)existing["IdTipoAbbonamento"]);
            var end = DateOnly.Parse((string)existing["DataFine"], CultureInfo.InvariantCulture);
            var from = end < DateOnly.FromDateTime(DateTime.Today) ? DateOnly.FromDateTime(DateTime.Today) : end;
            existing["DataFine"] = from.AddDays((int?)type?["DurataGiorni"] ?? 30).ToString("yyyy-MM-dd");
            existing["Stato"] = 0;
            if ((bool)existing["IsAbbonamentoLezione"])
                existing["NumeroLezioniResidue"] = (int?)type?["NumeroLezioni"] ?? 0;
        }
        else if (instalment == null)
        {
            var type = Typology((int)subscription["IdTipoAbbonamento"]);
            subscriptions.Add(NewSubscription(type, subscription, atDesk ? 3 : 0));
        }
        return new JObject { ["success"] = true, ["idIncasso"] = paymentId };
    }

    JObject Typology(int id) => List("TipologieAbbonamento").Cast<JObject>().FirstOrDefault(t => (int)t["IdTipoAbbonamento"] == id);

    JObject NewSubscription(JObject type, JObject bought, int state)
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        int? lessons = (int?)type?["NumeroLezioni"];
        return new JObject
        {
            ["IdAbbonamento"] = ++nextId,
            ["IdTipoAbbonamento"] = bought["IdTipoAbbonamento"],
            ["Nome"] = type?["Nome"] ?? bought["Nome"],
            ["AbbFlagAbbonamento"] = (bool?)type?["Abbonamento"] ?? true,
            ["FlagAbbonamento"] = (bool?)type?["Abbonamento"] ?? true,
            ["FlagServizio"] = (bool?)type?["Servizio"] ?? false,
            ["FlagIscrizione"] = (bool?)type?["Iscrizione"] ?? false,
            ["DataInizio"] = today.ToString("yyyy-MM-dd"),
            ["DataFine"] = today.AddDays((int?)type?["DurataGiorni"] ?? 30).ToString("yyyy-MM-dd"),
            ["NumeroLezioniResidue"] = lessons ?? -1,
            ["Importo"] = type?["Importo"] ?? bought["Importo"],
            ["ImportoDovuto"] = type?["Importo"] ?? bought["Importo"],
            ["Stato"] = state,
            ["FlagVisibileApp"] = true,
            ["FlagPermettiPrenotazione"] = true,
            ["Corsi"] = type?["Corsi"] ?? "",
            ["TipoStipulaArchiviata"] = false,
            ["FlagMoroso"] = false,
            ["MassimoPrenotazioniSettimanali"] = null,
            ["IsAbbonamentoLezione"] = lessons != null,
            ["PrioritaPrenotazioni"] = 5,
            ["ControllaCertificatoPrenotazione"] = false,
            ["Rata"] = null
        };
    }

    #endregion
}
