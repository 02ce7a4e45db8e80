/*
 * Newtonsoft.Json converters that read and write DateOnly and TimeOnly, plain or nullable, as
 * culture-independent text.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace ClubManagerPRO.Extensions
{
    public class CustomDateOnlyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(DateOnly) || objectType == typeof(DateOnly?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives null for the nullable type and the default date otherwise. A
            // DateTime or DateTimeOffset token keeps only its date part, with no offset
            // conversion. Anything else is parsed as text with the invariant culture.
            return reader.Value switch
            {
                null => objectType == typeof(DateOnly?) ? null : default(DateOnly),
                DateTime date => DateOnly.FromDateTime(date),
                DateTimeOffset date => DateOnly.FromDateTime(date.DateTime),
                _ => DateOnly.FromDateTime(DateTime.Parse(reader.Value.ToString(), CultureInfo.InvariantCulture))
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Anything other than a DateOnly, null included, is written as JSON null.
            if (value is DateOnly date)
                writer.WriteValue(date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            else
                writer.WriteNull();
        }
    }

    public class CustomTimeOnlyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(TimeOnly) || objectType == typeof(TimeOnly?);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Null is handled as for dates; a DateTime keeps its time of day, and text such as
            // "14:30" parses to 14:30:00.
            return reader.Value switch
            {
                null => objectType == typeof(TimeOnly?) ? null : default(TimeOnly),
                DateTime time => TimeOnly.FromDateTime(time),
                _ => TimeOnly.Parse(reader.Value.ToString(), CultureInfo.InvariantCulture)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Written to whole seconds, so fractions are lost; for example, 14:30:05.250 becomes
            // "14:30:05".
            if (value is TimeOnly time)
                writer.WriteValue(time.ToString("HH:mm:ss", CultureInfo.InvariantCulture));
            else
                writer.WriteNull();
        }
    }
}
