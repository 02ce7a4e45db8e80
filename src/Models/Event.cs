/*
 * Extends Communication with an event id, an end date, optional start and end times read through
 * CustomTimeOnlyConverter, a place, a booking state and a local-file flag.
 */
using System;
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;
namespace ClubManagerPRO.Models;
public partial class Event : Communication
{
    public int IdEvento { get; set; }

    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly DataFine { get; set; }

    /// <summary>
    /// Nullable, so an event without set times keeps null rather than midnight.
    /// </summary>
    [JsonConverter(typeof(CustomTimeOnlyConverter))]
    public TimeOnly? OraInizio { get; set; }

    [JsonConverter(typeof(CustomTimeOnlyConverter))]
    public TimeOnly? OraFine { get; set; }

    public bool FlagFileLocale { get; set; }

    public string Luogo { get; set; }

    public short StatoPrenotazione { get; set; }
}
