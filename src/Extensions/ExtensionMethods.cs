/*
 * Extension helpers: week boundaries for DateOnly, a dictionary lookup that reads the string "1"
 * as true, and a conversion of ControllMultipleBookingType to its digit string.
 */
using ClubManagerPRO.Helpers;

namespace ClubManagerPRO.Extensions
{
    public static class ExtensionMethods
    {
        public static DateOnly FirstDayOfWeek(this DateOnly dt, DayOfWeek startOfWeek = DayOfWeek.Monday)
        {
            // Adding 7 keeps the value non-negative before the modulo. For example, a Sunday with
            // a Monday start gives (7 + (0 - 1)) % 7 = 6, so the date moves six days back to
            // Monday.
            int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
            return dt.AddDays(-1 * diff);
        }

        public static DateOnly LastDayOfWeek(this DateOnly dt)
        {
            // This is always Monday-based, whatever week start other callers use, so the result is
            // the Sunday six days after that Monday.
            return dt.FirstDayOfWeek(DayOfWeek.Monday).AddDays(6);
        }

        public static bool GetValueOrDefaultBoolMode<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, bool defaultValue = false)
        {
            if(!dictionary.TryGetValue(key, out TValue value))
            {
                return defaultValue;
            }
            // A missing key returns defaultValue. A present key is true only when the stored value
            // equals the string "1", so "true" or the integer 1 give false.
            return value.Equals("1");
        }

        public static string ProcessNumberString(this Constants.ControllMultipleBookingType type)
        {
            // Returns the underlying number as text. For example, ControllOnBookingDay becomes
            // "1".
            return ((int)type).ToString();
        }
    }
}
