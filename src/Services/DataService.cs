/*
 * Sits between the view models and the REST client. Each call fetches or posts through
 * RestService, turns the JSON reply into model objects with Newtonsoft, and absorbs
 * HttpRequestException only. After a network error, list readers return null or an empty list, and
 * void loaders leave the old data in place. Some posting calls rethrow a fresh
 * HttpRequestException, so the caller still sees the failure. Activities and payments are also
 * kept in the local Realm database, which EraseDB clears. AuthenticateUser saves the current user,
 * with its tokens, through PreferencesManager.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services.DTO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.Services
{
    public static class DataService
    {
        /// <summary>
        /// Logs in in two steps: the token reply supplies the access and refresh tokens, then the
        /// profile is fetched and merged with those tokens and the typed credentials. It returns
        /// true only when both steps produce a non-empty body; otherwise it returns false.
        /// </summary>
        public async static Task<bool> AuthenticateUser(string username, string password)
        {
            string? accessToken = null;
            JObject? accessResult = null;
            User? user;
            string? responseBody;

            responseBody = await RestService.GetAccessToken(username, password);

            //-> Retrieve access Token
            if (!string.IsNullOrEmpty(responseBody))
            {
                accessResult = JObject.Parse(responseBody);
                // This part is outside the try block. A body that is not JSON, or that lacks
                // access_token, throws here and the exception reaches the caller.
                accessToken = accessResult.GetValue("access_token")!.ToString();

                // A user holding only the token is saved first. It stays stored if the profile
                // request then returns an empty body.
                user = new User
                {
                    AccessToken = accessToken
                };
                PreferencesManager.SetCurrentUser(user);
            }

            //-> Use the Access token to download the User Info
            if (!string.IsNullOrEmpty(accessToken))
            {
                try
                {
                    responseBody = await RestService.GetUserAsync();

                    if (!string.IsNullOrEmpty(responseBody))
                    {
                        // Tokens and credentials are overwritten with the login values, whatever
                        // the profile JSON held, and the full user replaces the token-only one.
                        user = JsonConvert.DeserializeObject<User>(responseBody);

                        user!.AccessToken = accessToken;
                        user!.RefreshToken = accessResult!.GetValue("refresh_token")!.ToString();
                        user.Username = username;
                        user.Password = password;

                        PreferencesManager.SetCurrentUser(user);

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while fetching or reading the profile removes the UserDetails
                    // preference and falls through to return false.
                    Preferences.Remove("UserDetails");
                    Console.WriteLine("ERROR: " + ex.Message);
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the gym info through PreferencesManager instead of returning it. On a network
        /// error the value stored earlier is kept.
        /// </summary>
        public async static Task GetGymInfoAsync()
        {
            try
            {
                string responseBody = await RestService.GetGymInfoAsync();
                PreferencesManager.SetGymInfo(JsonConvert.DeserializeObject<GymInfo>(responseBody)!);
            }
            catch (HttpRequestException) { }
        }

        /// <summary>
        /// Null stands for a failed request, unless the body itself deserializes to null.
        /// </summary>
        public async static Task<List<Collaborator>?> GetCollaboratorsAsync()
        {
            try
            {
                string responseBody = await RestService.GetCollaboratorsAsync();

                return JsonConvert.DeserializeObject<List<Collaborator>>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<SubscriptionTypologies>?> GetSubscriptionTypologiesAsync(bool all = false)
        {
            try
            {
                // The all flag is only forwarded to RestService.
                string responseBody = await RestService.GetSubscriptionTypologiesAsync(all);
                return JsonConvert.DeserializeObject<List<SubscriptionTypologies>>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike most readers here, a network error gives an empty list instead of null.
        /// </summary>
        public async static Task<List<Subscription>> GetSubscriptionsAsync()
        {
            try
            {
                string responseBody = await RestService.GetSubscriptionsAsync();
                return JsonConvert.DeserializeObject<List<Subscription>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return new List<Subscription>();
            }
        }

        /// <summary>
        /// Like subscriptions, a network error gives an empty list instead of null.
        /// </summary>
        public async static Task<List<Reservation>> GetReservationsAsync()
        {
            try
            {
                string responseBody = await RestService.GetReservationsAsync();
                return JsonConvert.DeserializeObject<List<Reservation>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return new List<Reservation>();
            }
        }

        public async static Task<List<Certificate>?> GetCertificatesAsync(bool all = false)
        {
            try
            {
                string responseBody = await RestService.GetCertificatesAsync(all);
                return JsonConvert.DeserializeObject<List<Certificate>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Block>?> GetBlocksAsync()
        {
            try
            {
                string responseBody = await RestService.GetBlocksAsync();
                return JsonConvert.DeserializeObject<List<Block>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Notification>?> GetNotificationsAsync()
        {
            try
            {
                string responseBody = await RestService.GetNotificationsAsync();
                return JsonConvert.DeserializeObject<List<Notification>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// Refreshes the local Activity table instead of returning data. The table is cleared and
        /// refilled in a single write transaction, so no reader sees a half-replaced set. A network
        /// error leaves the old rows untouched; other exceptions, such as a body that fails to
        /// parse, propagate to the caller.
        /// </summary>
        public async static Task GetActivitiesAsync()
        {
            string responseBody;

            try
            {
                responseBody = await RestService.GetActivitiesAsync();
                List<ActivityDTO> activities = JsonConvert.DeserializeObject<List<ActivityDTO>>(responseBody)!;

                using var realm = RealmService.GetRealm();
                realm.Write(() =>
                {
                    // Clearing before adding drops activities the server no longer returns. Since
                    // the table is empty at this point, update: true only matters for duplicates
                    // within the downloaded list.
                    realm.RemoveAll<Activity>();
                    realm.Add(activities.Select(s => s.ToModel()), update: true);
                });
            }
            catch (HttpRequestException) { }
        }

        public async static Task<List<Calendar>?> GetCalendarsAsync()
        {
            try
            {
                string responseBody = await RestService.GetCalendarsAsync();
                return JsonConvert.DeserializeObject<List<Calendar>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Course>?> GetCoursesAsync()
        {
            try
            {
                string responseBody = await RestService.GetCoursesAsync();
                return JsonConvert.DeserializeObject<List<Course>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Lesson>?> GetLessonsAsync()
        {
            try
            {
                string responseBody = await RestService.GetLessonsAsync();
                return JsonConvert.DeserializeObject<List<Lesson>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }

        }

        public async static Task<List<PlanningView>?> GetPlanningViewAsync()
        {
            try
            {
                string responseBody = await RestService.GetPlanningViewAsync();
                return JsonConvert.DeserializeObject<List<PlanningView>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<News>?> GetNewsAsync()
        {
            try
            {
                string responseBody = await RestService.GetNewsAsync();
                return JsonConvert.DeserializeObject<List<News>>(responseBody)!;
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Event>?> GetEventsAsync()
        {
            try
            {
                string responseBody = await RestService.GetEventsAsync();
                return JsonConvert.DeserializeObject<List<Event>>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Promotion>?> GetPromotionsAsync()
        {
            try
            {
                string responseBody = await RestService.GetPromotionsAsync();
                return JsonConvert.DeserializeObject<List<Promotion>>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// A failed request or a body of null both give null, and WodDetailPageViewModel shows no
        /// content in either case.
        /// </summary>
        public async static Task<Wod?> GetWodAsync(DateOnly date)
        {
            try
            {
                string responseBody = await RestService.GetWodAsync(date);
                return JsonConvert.DeserializeObject<Wod>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        public async static Task<List<Wod>?> GetAllWodAsync()
        {
            try
            {
                string responseBody = await RestService.GetAllWodAsync();
                return JsonConvert.DeserializeObject<List<Wod>>(responseBody);
            }
            catch (HttpRequestException)
            {
                return null;
            }
        }

        /// <summary>
        /// The reply is ignored: any request that completes counts as booked, and only a network
        /// error returns false.
        /// </summary>
        public async static Task<Boolean> PostBookEvent(int idEvento, int statoPrenotazione)
        {
            try
            {
                var responseBody = await RestService.PostBookEvent(idEvento, statoPrenotazione);
                return true;
            }
            catch (HttpRequestException) { }

            return false;
        }

        /// <summary>
        /// The catch throws a new HttpRequestException, so the caller still sees the failure, but
        /// without the original message or inner exception.
        /// </summary>
        public async static Task<string> PostReservations(ObservableCollection<PlanningView> selectedLessons)
        {
            try
            {
                return await RestService.PostReservations(selectedLessons);
            }
            catch (HttpRequestException)
            {
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Returns the clientSecret field of the JSON reply; if the reply has no such field, the
        /// cast yields null.
        /// </summary>
        public async static Task<string> CreatePaymentIntent(decimal amount, string description)
        {
            try
            {
                var response = await RestService.CreatePaymentIntent(amount, description);
                JObject jsonResponse = JsonConvert.DeserializeObject<JObject>(response);
                return (string)jsonResponse.SelectToken("clientSecret");
            }
            catch (HttpRequestException)
            {
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Posts the payment, then always records it locally as a Revenue. When the reply arrives,
        /// the record gets the server's idIncasso and success flag. When the request fails, it gets
        /// a null id and Trasferito false, and the failure is then rethrown to the caller.
        /// </summary>
        public async static Task SavePayment(string transactionId, int paymentMethod, Subscription subscription, int? revenueId, Discounts discounts)
        {
            bool trasferito = false;

            try
            {
                var response = await RestService.SavePayment(transactionId, paymentMethod, subscription, revenueId, discounts);
                JObject json = JsonConvert.DeserializeObject<JObject>(response!);
                trasferito = (bool)json.SelectToken("success")!;
                // The revenueId argument is only sent to the server; the local record takes its id
                // from the reply.
                int idIncasso = (int)json.SelectToken("idIncasso")!;

                // This call resolves to the private overload, because the last argument is a bool
                // rather than a Discounts.
                SavePayment(transactionId, paymentMethod, subscription, idIncasso, trasferito);
            }
            catch (HttpRequestException)
            {
                // The payment is kept locally with no id and not transferred, even though the
                // server never confirmed it.
                SavePayment(transactionId, paymentMethod, subscription, null, trasferito);
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Writes nothing when transactionId is null; otherwise it adds one Revenue built from the
        /// subscription.
        /// </summary>
        private static void SavePayment(string transactionId, int paymentMethod, Subscription subscription, int? revenueId, Boolean trasferito)
        {
            if (transactionId != null)
            {
                using var realm = RealmService.GetRealm();
                realm.Write(() =>
                {
                    realm.Add(new Revenue
                    {
                        IdIncasso = revenueId,
                        Titolo = subscription.Nome,
                        DataIncasso = DateTimeOffset.Now,
                        DataPrevisionePagamento = subscription.Rata != null ? subscription.Rata.DataPrevisionePagamento : DateTimeOffset.Now,
                        ImportoLordo = subscription.ImportoDovuto,
                        IdAbbonamento = subscription.IdAbbonamento,
                        IdTipoAbbonamento = subscription.IdTipoAbbonamento,
                        IdTipoIncasso = paymentMethod,
                        CodiceTransazione = transactionId,
                        Trasferito = trasferito,
                    }, update: true);
                });
            }
        }

        /// <summary>
        /// Registers the push token with the server and caches the pair of server id and token in
        /// the UserSettings preference. The first stored id, if there is one, is sent with the
        /// request; when none is stored, the id saved afterwards comes from the reply's codice
        /// field.
        /// </summary>
        public async static Task<Boolean> SetUserNotificationId(string fcmToken)
        {
            try
            {
                var userSettingsJson = Preferences.Default.Get("UserSettings", string.Empty);
                var userSettings = !string.IsNullOrEmpty(userSettingsJson) ? JsonConvert.DeserializeObject<UserSettings>(userSettingsJson) : new UserSettings();

                // A null NotifichePush gives a null id. A dictionary that is present must hold at
                // least one entry, because First() throws on an empty one.
                int? id = userSettings.NotifichePush?.First().Key;
                var response = await RestService.SetUserNotificationId(id, fcmToken);
                JObject jsonResponse = JObject.Parse(response);

                // If success is false, nothing is stored and the method returns false.
                if ((bool)jsonResponse.SelectToken("success"))
                {

                    // A null fcmToken clears the stored mapping. Otherwise the mapping is replaced
                    // by a single entry: for example, stored id 5 with token T gives {5: T}, and
                    // with no stored id the key is codice.
                    userSettings.NotifichePush = fcmToken != null ? new() { { id ?? (int)jsonResponse.SelectToken("codice"), fcmToken } } : null;

                    Preferences.Default.Set("UserSettings", JsonConvert.SerializeObject(userSettings));

                    return true;
                }
            }
            catch (HttpRequestException) { }

            return false;
        }
        /// <summary>
        /// delParams is sent unchanged. True means only that no network error occurred; a network
        /// error is rethrown as a new HttpRequestException.
        /// </summary>
        public async static Task<Boolean> PutReservations(JObject delParams)
        {
            try
            {
                var response = await RestService.PutReservations(delParams);

                return true;
            }
            catch (HttpRequestException)
            {
                throw new HttpRequestException();
            }
        }

        /// <summary>
        /// Synchronous wrapper; a network error returns false instead of throwing.
        /// </summary>
        public static bool DeleteUser()
        {
            try
            {
                return RestService.DeleteUser();
            }
            catch (HttpRequestException) { }
            return false;
        }

        /// <summary>
        /// Falls back to the device clock when the request fails, so callers always get a time.
        /// </summary>
        public static DateTime GetServerDateTime()
        {
            try
            {
                return RestService.GetServerDateTime();
            }
            catch (HttpRequestException)
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Clears only the Activity and Revenue tables, in one transaction, so payments not yet
        /// transferred are removed as well.
        /// </summary>
        public static void EraseDB()
        {
            // Delete local data
            using var realm = RealmService.GetRealm();
            realm.Write(() =>
            {
                realm.RemoveAll<Activity>();
                realm.RemoveAll<Revenue>();
            });
        }
    }
}
