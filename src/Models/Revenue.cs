/*
 * Revenue record stored by Realm and keyed by a transaction code, holding amount, dates,
 * subscription and payment-type identifiers, plus display-only properties left out of storage.
 */
using System;
using Realms;
using PropertyChanged;
using MongoDB.Bson;

namespace ClubManagerPRO.Models
{
    [DoNotNotify]
    public partial class Revenue : IRealmObject
    {
        /// <summary>
        /// Ignored members are not persisted, so their values exist only in memory.
        /// </summary>
        [Ignored]
        public Microsoft.Maui.Graphics.Color Colore { get; set; }

        [Ignored]
        public string StatoLbl { get; set; }

        [Ignored]
        public string TipoIncassoLbl { get; set; }

        /// <summary>
        /// Realm requires this code to be unique across stored revenues.
        /// </summary>
        [PrimaryKey]
        public string CodiceTransazione { get; set; }

        public int? IdIncasso { get; set; }

        public DateTimeOffset? DataIncasso { get; set; }

        public DateTimeOffset DataPrevisionePagamento { get; set; }

        public decimal ImportoLordo { get; set; }

        public int IdAbbonamento { get; set; }

        public int IdTipoAbbonamento { get; set; }

        public int IdTipoIncasso { get; set; }

        public bool Trasferito { get; set; }

        public string Titolo { get; set; }
    }
}
