/*
 * Plain address record of six string fields with no Realm or JSON attributes, so any field may be
 * null.
 */
namespace ClubManagerPRO.Models;

public partial class Address
{
    public string Indirizzo { get; set; }

    public string Civico { get; set; }

    public string Localita { get; set; }

    public string Provincia { get; set; }

    public string Nazione { get; set; }

    public string Cap { get; set; }
}
