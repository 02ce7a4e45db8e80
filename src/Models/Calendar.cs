/*
 * Plain calendar record pairing an integer id and name with an NCalendars count.
 */
namespace ClubManagerPRO.Models;
public partial class Calendar
{
    public int IdCalendario { get; set; }

    public string Nome { get; set; }

    public int NCalendars { get; set; }
}
