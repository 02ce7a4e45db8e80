/*
 * Persists the current user and the gym information as JSON strings in MAUI Preferences and
 * mirrors them into the static App.UserDetails and App.GymInfo fields. The Get methods restore a
 * field from storage and report whether anything was stored. The Set methods write storage and
 * field together so both stay the same; RestService relies on this to save rotated tokens.
 */
using ClubManagerPRO.Models;
using Newtonsoft.Json;

namespace ClubManagerPRO.Helpers
{
    public static class PreferencesManager
    {
        public static bool GetCurrentUser()
        {
            var userSerialized = Preferences.Get("UserDetails", null);
            // A missing or empty entry returns false and leaves App.UserDetails as it was.
            if (string.IsNullOrEmpty(userSerialized))
                return false;

            App.UserDetails = JsonConvert.DeserializeObject<User>(userSerialized);
            return true;
        }

        public static void SetCurrentUser(User user)
        {
            // The whole User, including its access and refresh tokens, is stored as one JSON
            // string under this key.
            Preferences.Set("UserDetails", JsonConvert.SerializeObject(user));
            App.UserDetails = user;
        }

        public static bool GetGymInfo()
        {
            var gymSerialized = Preferences.Get("GymInfo", null);
            // As with the user, a missing entry returns false without touching App.GymInfo.
            if (string.IsNullOrEmpty(gymSerialized))
                return false;

            App.GymInfo = JsonConvert.DeserializeObject<GymInfo>(gymSerialized);
            return true;
        }

        public static void SetGymInfo(GymInfo gymInfo)
        {
            Preferences.Set("GymInfo", JsonConvert.SerializeObject(gymInfo));
            App.GymInfo = gymInfo;
        }
    }
}
