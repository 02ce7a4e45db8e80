/*
 * Name-value pair of strings, as listed in GymInfo.Impostazioni.
 */
namespace ClubManagerPRO.Models;

public partial class Impostazioni
{
    public string Impostazione { get; set; }
    public string Valore { get; set; }
}
