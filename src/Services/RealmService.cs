/*
 * Opens the Realm database with its default configuration; callers dispose each instance through
 * using.
 */
using ClubManagerPRO.Models;
using Realms;

namespace ClubManagerPRO.Services
{
    public static class RealmService
    {
        public static Realm GetRealm()
        {
            return Realm.GetInstance();
        }
    }
}
