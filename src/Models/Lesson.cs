/*
 * Lesson slot of a course on a day id, with start and end times kept as strings, optional seat
 * counts, and a room id plus room object.
 */
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;
public partial class Lesson
{
    public int IdLezione { get; set; }

    public int IdCorso { get; set; }

    public short IdGiorno { get; set; }

    public string OraInizio { get; set; }

    public string OraFine { get; set; }

    public short? IntervalloPrenotazioni { get; set; }

    public short? NPosti { get; set; }

    public short? NMinimoPosti { get; set; }

    public bool FlagPrenotabileApp { get; set; }

    public int IdSala { get; set; }
    /// <summary>
    /// Paired with IdSala but set on its own, so nothing here keeps the two in step.
    /// </summary>
    public Room IdSalaNavigation { get; set; }

    public string ListaCollaboratori { get; set; }
}
