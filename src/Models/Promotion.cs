/*
 * Extends Communication with promotion data read from JSON: an end date parsed by the custom
 * DateOnly converter, plus optional subscription type, product, price and discount.
 */
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models
{
    public class Promotion : Communication
    {
        public int IdPromozione { get; set; }

        [JsonConverter(typeof(CustomDateOnlyConverter))]
        public DateOnly DataFine { get; set; }

        public bool FlagFileLocale { get; set; }

        public int? IdTipoAbbonamento { get; set; }

        public int? IdProdotto { get; set; }

        public decimal? Prezzo { get; set; }

        public float? Sconto { get; set; }

    }
}
