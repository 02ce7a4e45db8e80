/*
 * Stores an activity as a Realm object keyed by IdAttivita, with an optional per-day short limit.
 */
using Realms;

namespace ClubManagerPRO.Models;

public partial class Activity : IRealmObject
{
    [PrimaryKey]
    public int IdAttivita { get; set; }

    public string NomeAttivita { get; set; }

    public string Descrizione { get; set; }

    public short? NunMaxPrenotazioniGiorno { get; set; }
}
