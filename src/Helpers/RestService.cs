/*
 * Wraps all calls to the backend API through one shared HttpClient. Each endpoint method only
 * builds a relative path or a JSON body and hands it to Get, Post or PutReservations. These set
 * the bearer token from App.UserDetails, send the request, and on a 401 call RefreshToken once to
 * rotate and save both tokens, then retry. Every method except GetAccessToken reads
 * App.UserDetails, so the user must be loaded or set first. Failures reach callers as a bare
 * HttpRequestException, or as null when the retry fails.
 */
using System.Collections.ObjectModel;
using ClubManagerPRO.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Text;
using static ClubManagerPRO.Helpers.Constants;

namespace ClubManagerPRO.Helpers
{
    public static class RestService
    {
        /// <summary>
        /// A single static client is shared by every request, so its default headers, including
        /// Authorization, are also shared.
        /// </summary>
        static readonly HttpClient client;
        static RestService()
        {
            HttpClientHandler handler = new HttpClientHandler();
            // Passing false for disposeHandler keeps the handler alive even if the client is
            // disposed. The 30-second timeout applies to every call, including the blocking ones.
            client = new HttpClient(handler, false)
            {
                Timeout = TimeSpan.FromSeconds(30),
                BaseAddress = new Uri(Constants.RestUrl)
            };
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// This changes the default headers of the shared client, so it affects every request sent
        /// afterwards, not just the next one.
        /// </summary>
        public static void SetHeaderAuth(string token)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        /// <summary>
        /// Logs in with the password grant and returns the raw "token" field of the response. It
        /// returns null on a failed status or on any exception, and does not touch the stored user.
        /// </summary>
        public static async Task<string?> GetAccessToken(string username, string password)
        {
            try
            {
                var body = new JObject(
                    new JProperty("username", username),
                    new JProperty("password", password),
                    new JProperty("granttype", "password")
                );
                var content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
                HttpResponseMessage response = null;
                // This is the same "token" endpoint that RefreshToken uses, sent before any
                // Authorization header is needed.
                response = await client.PostAsync("token", content);
                if (response.IsSuccessStatusCode)
                {
                    var jsonResultToken = await response.Content.ReadAsStringAsync();
                    // The value is returned unparsed. RefreshToken treats the same field as a
                    // nested JSON string holding access_token and refresh_token.
                    var accessToken = JObject.Parse(jsonResultToken).GetValue("token").ToString();
                    return accessToken;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Exchanges the stored refresh token for new tokens and saves them through
        /// PreferencesManager so later requests and restarts use them. It returns true only on
        /// success; a rejected refresh also navigates to the login page.
        /// </summary>
        private static async Task<bool> RefreshToken()
        {
            try
            {
                var content = new StringContent("{granttype:'refresh_token', refreshtoken:'" + App.UserDetails.RefreshToken + "'}", Encoding.UTF8, "application/json");
                HttpResponseMessage response = null;
                response = await client.PostAsync("token", content);
                if (response.IsSuccessStatusCode)
                {
                    var jsonResultToken = await response.Content.ReadAsStringAsync();
                    var result = JObject.Parse(jsonResultToken);
                    // "token" holds a JSON string rather than an object, so it is parsed a second
                    // time to reach the two token fields.
                    var tokens = JObject.Parse(result.GetValue("token").ToString());
                    App.UserDetails.AccessToken = tokens.GetValue("access_token").ToString();
                    App.UserDetails.RefreshToken = tokens.GetValue("refresh_token").ToString();
                    // This saves both new tokens to Preferences and App.UserDetails before the
                    // caller retries with them.
                    PreferencesManager.SetCurrentUser(App.UserDetails);
                    return true;
                }
                else
                {
                    // Only a non-success status navigates to the login page. An exception returns
                    // false without navigating.
                    await Shell.Current.GoToAsync("//LoginPage");
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Task<string> GetUserAsync()
        {
            var uri = "UserInfoAPI/me";
            return Get(uri);
        }

        public static Task<string> GetSubscriptionsAsync()
        {
            var uri = "UserInfoAPI/Abbonamenti";
            return Get(uri);
        }

        public static Task<string> GetReservationsAsync()
        {
            var uri = "UserInfoAPI/Prenotazioni";
            return Get(uri);
        }

        public static Task<string> GetCertificatesAsync(bool all = false)
        {
            // A bool is formatted with a capital letter, so the query becomes "all=True" or
            // "all=False".
            var uri = $"UserInfoAPI/Certificati?all={all}";
            return Get(uri);
        }

        public static Task<string> GetBlocksAsync()
        {
            var uri = "UserInfoAPI/Blocchi";
            return Get(uri);
        }

        public static Task<string> GetNotificationsAsync()
        {
            // IdDatiRegistrazione is read here, so a missing App.UserDetails fails before any
            // request is sent.
            var uri = $"UserInfoAPI/Notifiche/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetActivitiesAsync()
        {
            var uri = $"CoursesInfoAPI/Attivita/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetCalendarsAsync()
        {
            var uri = $"CoursesInfoAPI/Calendari/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetCoursesAsync()
        {
            var uri = $"CoursesInfoAPI/Corsi/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetLessonsAsync()
        {
            var uri = $"CoursesInfoAPI/Lezioni/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetPlanningViewAsync()
        {
            var uri = $"CoursesInfoAPI/PostiLezioni/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetGymInfoAsync()
        {
            var uri = $"GymInfoAPI/gymInfo/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetCollaboratorsAsync()
        {
            var uri = $"GymInfoAPI/Staff/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetSubscriptionTypologiesAsync(bool all = false)
        {
            var uri = $"GymInfoAPI/TipologieAbbonamento/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}&all={all}";
            return Get(uri);
        }

        public static Task<string> GetNewsAsync()
        {
            var uri = $"ContentsAppAPI/News/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetEventsAsync()
        {
            var uri = $"ContentsAppAPI/Eventi/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetPromotionsAsync()
        {
            var uri = $"ContentsAppAPI/Promozioni/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        public static Task<string> GetWodAsync(DateOnly date)
        {
            // The date is sent as zero-padded year-month-day, independent of the device culture's
            // date format.
            var uri = $"ContentsAppAPI/Wod/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}&date={date.ToString("yyyy-MM-dd")}";
            return Get(uri);
        }

        public static Task<string> GetAllWodAsync()
        {
            var uri = $"ContentsAppAPI/AllWod/?idDatiRegistrazione={App.UserDetails.IdDatiRegistrazione}";
            return Get(uri);
        }

        /// <summary>
        /// This is a blocking call: it waits on the result and so holds the calling thread for up
        /// to the client timeout.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            // A null request URI makes the client request its BaseAddress. Only the response's
            // Date header is used, not its body.
            var response = client.GetAsync((string)null).Result;
            var dates = response.Headers.GetValues("Date");
            if (dates != null)
                return DateTime.Parse(dates.First());

            throw new HttpRequestException();
        }

        /// <summary>
        /// id_fonte is always 2 here. statoPrenotazione is passed through as given, with no check
        /// against StateReservations.
        /// </summary>
        public static Task<string> PostBookEvent(int idEvento, int statoPrenotazione)
        {
            var uri = "ContentsAppAPI/prenotazioneEventi";
            var delParams = new JObject(
                new JProperty("idDatiRegistrazione", App.UserDetails.IdDatiRegistrazione),
                new JProperty("id_fonte", 2),
                new JProperty("id_evento", idEvento),
                new JProperty("stato_prenotazione", statoPrenotazione)
            );
            return Post(uri, delParams);
        }

        /// <summary>
        /// Sends the selected lessons as one booking request. Duplicates by Id keep only the first
        /// entry, so each lesson is sent once with that entry's IdAbbonamento.
        /// </summary>
        public static Task<string> PostReservations(ObservableCollection<PlanningView> selectedLessons)
        {
            var uri = "UserInfoAPI/PostPrenotazioniAbbSuLezioni";
            JObject delParams = null;
            try
            {
                delParams = new JObject(
                new JProperty("idDatiRegistrazione", App.UserDetails.IdDatiRegistrazione),
                new JProperty("id_fonteprenotazione", 2),
                new JProperty("lezioni", JsonConvert.SerializeObject(selectedLessons.DistinctBy(s => s.Id).Select(s => new { id = s.Id, idAbbonamento = s.IdAbbonamento }).ToList()))
            );
            }
            catch (Exception)
            { }
            return Post(uri, delParams);
        }

        /// <summary>
        /// The currency is always "eur", and the amount is passed through as a decimal.
        /// </summary>
        public static Task<string> CreatePaymentIntent(decimal amount, string description)
        {
            var uri = "PayS/CreatePaymentIntent";
            var delParams = new JObject(
                new JProperty("idDatiRegistrazione", App.UserDetails.IdDatiRegistrazione),
                new JProperty("amount", amount),
                new JProperty("currency", "eur"),
                new JProperty("description", description)
            );
            return Post(uri, delParams);
        }

        /// <summary>
        /// The subscription and the discounts are each serialized to a JSON string inside the body,
        /// and revenueId is sent as null when it has no value.
        /// </summary>
        public static Task<string> SavePayment(string transactionId, int paymentMethod, Subscription subscription, int? revenueId, Discounts discounts)
        {
            var uri = "PayS/SavePayment";
            var delParams = new JObject(
                new JProperty("idDatiRegistrazione", App.UserDetails.IdDatiRegistrazione),
                new JProperty("codice_transazione", transactionId),
                new JProperty("tipo_incasso", paymentMethod),
                new JProperty("sottoscrizione", JsonConvert.SerializeObject(subscription)),
                new JProperty("id_incasso", revenueId),
                new JProperty("sconti", JsonConvert.SerializeObject(discounts))
            );
            return Post(uri, delParams);
        }

        public static Task<string> SetUserNotificationId(int? id, string fcmToken)
        {
            var uri = "UserInfoAPI/SetUserNotificationId";
            var delParams = new JObject(
                new JProperty("idDatiRegistrazione", App.UserDetails.IdDatiRegistrazione),
                new JProperty("id", id),
                new JProperty("codice", fcmToken),
                new JProperty("fonte", DeviceInfo.Platform == DevicePlatform.iOS ? 2 : 1)
            );
            return Post(uri, delParams);
        }

        /// <summary>
        /// Follows the same send, refresh-on-401 and retry-once flow as Post, but sends a PUT with
        /// the caller's prebuilt body.
        /// </summary>
        public static async Task<string> PutReservations(JObject delParams)
        {
            var uri = "UserInfoAPI/PutPrenotazioni";
            try
            {
                HttpResponseMessage response = null;
                SetHeaderAuth(App.UserDetails.AccessToken);
                var json = JsonConvert.SerializeObject(delParams);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                response = await client.PutAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    var data = await response.Content.ReadAsStringAsync();
                    return data;
                }
                if(response.StatusCode.Equals(System.Net.HttpStatusCode.Unauthorized))
                {
                    var resultRefreshToken = await RefreshToken();
                    if (resultRefreshToken)
                    {
                        SetHeaderAuth(App.UserDetails.AccessToken);
                        response = await client.PutAsync(uri, content);
                        if (response.IsSuccessStatusCode)
                        {
                            var data = await response.Content.ReadAsStringAsync();
                            return data;
                        }
                        else
                            return null;
                    }
                }
                throw new HttpRequestException();
            }
            catch (Exception)
            {
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Blocks on the DELETE and returns the status flag directly. Unlike Get and Post, a 401 is
        /// returned as false without any token refresh.
        /// </summary>
        public static bool DeleteUser()
        {
            var uri = "UserInfoAPI/CancellaUtenteApp";
            try
            {
                HttpResponseMessage response = null;
                SetHeaderAuth(App.UserDetails.AccessToken);
                // Waiting on Result holds the calling thread until the request finishes or times
                // out.
                response = client.DeleteAsync(uri).Result;
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                // Any failure, including a timeout, becomes a new HttpRequestException without the
                // original exception attached.
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Shared GET path. On success it returns the body, or null when there is no content. On a
        /// 401 it refreshes and retries once, returning null if the retry fails. Any other status,
        /// or a failed refresh, throws.
        /// </summary>
        private static async Task<string> Get(string uri)
        {
            try
            {
                HttpResponseMessage response = null;
                // The token is set again on every call because RefreshToken may have replaced it
                // since the last request.
                SetHeaderAuth(App.UserDetails.AccessToken);
                response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var data = response.Content is null ? null : await response.Content.ReadAsStringAsync();
                    return data;
                }
                if (response.StatusCode.Equals(System.Net.HttpStatusCode.Unauthorized))
                {
                    var resultRefreshToken = await RefreshToken();
                    if(resultRefreshToken)
                    {
                        // The header is set once more after the refresh so the retry carries the
                        // new access token rather than the rejected one.
                        SetHeaderAuth(App.UserDetails.AccessToken);
                        response = await client.GetAsync(uri);
                        if (response.IsSuccessStatusCode)
                        {
                            var data = await response.Content.ReadAsStringAsync();
                            return data;
                        }
                        else
                            return null;
                    }
                }
                // This is reached for non-401 errors and for a failed refresh. The catch below
                // then replaces it with another HttpRequestException.
                throw new HttpRequestException();
            }
            catch (Exception)
            {
                // Every exception, including timeouts and parsing errors, is replaced here, so
                // callers cannot tell the causes apart.
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Shared POST path with the same flow as Get. The body is serialized once, and the same
        /// content object is sent again on the retry.
        /// </summary>
        public static async Task<string> Post(string uri, JObject body)
        {
            try
            {
                HttpResponseMessage response = null;
                SetHeaderAuth(App.UserDetails.AccessToken);
                var json = JsonConvert.SerializeObject(body);
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                response = await client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    var data = await response.Content.ReadAsStringAsync();
                    return data;
                }
                if (response.StatusCode.Equals(System.Net.HttpStatusCode.Unauthorized))
                {
                    var resultRefreshToken = await RefreshToken();
                    if (resultRefreshToken)
                    {
                        SetHeaderAuth(App.UserDetails.AccessToken);
                        response = await client.PostAsync(uri, content);
                        if (response.IsSuccessStatusCode)
                        {
                            var data = await response.Content.ReadAsStringAsync();
                            return data;
                        }
                        else
                            return null;
                    }
                }
                // As in Get, non-401 failures and failed refreshes end here and are rethrown as a
                // plain HttpRequestException by the catch.
                throw new HttpRequestException();
            }
            catch (Exception)
            {
                throw new HttpRequestException();
            }
        }
    }
}
