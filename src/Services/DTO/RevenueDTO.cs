/*
 * Mirrors the Revenue record as a plain object, so it can move between the local Realm store and
 * JSON. ToModel and FromModel copy the same nine fields one to one. Anything else Revenue holds,
 * such as the title that DataService sets when it stores a payment, is neither read nor written
 * here.
 */
using ClubManagerPRO.Models;

namespace ClubManagerPRO.Services.DTO
{
    public class RevenueDTO
    {
        /// <summary>
        /// Null while the server has not assigned an id; DataService stores a local payment that
        /// way when its upload fails.
        /// </summary>
        public int? IdIncasso { get; set; }
        public DateTimeOffset? DataIncasso { get; set; }
        public DateTimeOffset DataPrevisionePagamento { get; set; }
        public decimal ImportoLordo { get; set; }
        public int IdAbbonamento { get; set; }
        public int IdTipoAbbonamento { get; set; }
        public int IdTipoIncasso { get; set; }
        public string? CodiceTransazione { get; set; }
        /// <summary>
        /// True once the server has confirmed the payment; DataService sets it from the success
        /// flag in the reply.
        /// </summary>
        public Boolean Trasferito { get; set; }

        public Revenue ToModel()
        {
            return new Revenue
            {
                IdIncasso = IdIncasso,
                DataIncasso = DataIncasso,
                DataPrevisionePagamento = DataPrevisionePagamento,
                ImportoLordo = ImportoLordo,
                IdAbbonamento = IdAbbonamento,
                IdTipoAbbonamento = IdTipoAbbonamento,
                IdTipoIncasso = IdTipoIncasso,
                CodiceTransazione = CodiceTransazione,
                Trasferito = Trasferito,
            };
        }

        public static RevenueDTO FromModel(Revenue revenue)
        {
            return new RevenueDTO
            {
                IdIncasso = revenue.IdIncasso,
                DataIncasso = revenue.DataIncasso,
                DataPrevisionePagamento = revenue.DataPrevisionePagamento,
                ImportoLordo = revenue.ImportoLordo,
                IdAbbonamento = revenue.IdAbbonamento,
                IdTipoAbbonamento = revenue.IdTipoAbbonamento,
                IdTipoIncasso = revenue.IdTipoIncasso,
                CodiceTransazione = revenue.CodiceTransazione,
                Trasferito = revenue.Trasferito,
            };
        }
    }
}
