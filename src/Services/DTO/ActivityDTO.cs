/*
 * Carries one activity record between JSON and the local Realm store. DataService deserializes the
 * server's activity list into these objects and turns each one into an Activity through ToModel
 * before writing it. FromModel builds the reverse copy, field by field.
 */
using ClubManagerPRO.Models;

namespace ClubManagerPRO.Services.DTO
{
    public class ActivityDTO
    {
        public int IdAttivita { get; set; }
        public string? NomeAttivita { get; set; }
        public string? Descrizione { get; set; }
        /// <summary>
        /// Nullable, so a value missing from the JSON stays null instead of becoming zero.
        /// </summary>
        public short? NunMaxPrenotazioniGiorno { get; set; }

        public Activity ToModel()
        {
            return new Activity
            {
                IdAttivita = IdAttivita,
                NomeAttivita = NomeAttivita,
                Descrizione = Descrizione,
                NunMaxPrenotazioniGiorno = NunMaxPrenotazioniGiorno,
            };
        }

        public static ActivityDTO FromModel(Activity activity)
        {
            return new ActivityDTO
            {
                IdAttivita = activity.IdAttivita,
                NomeAttivita = activity.NomeAttivita,
                Descrizione = activity.Descrizione,
                NunMaxPrenotazioniGiorno = activity.NunMaxPrenotazioniGiorno,
            };
        }
    }
}
