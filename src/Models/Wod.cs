/*
 * Data record for a published item with title, description and a publication date read through the
 * custom DateOnly converter. It also offers a localized display caption.
 */
using Newtonsoft.Json;
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.Models;

public class Wod
{
    public Int32 IdWod { get; set; }
    public string Titolo { get; set; }
    public string Descrizione { get; set; }
    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public System.DateOnly DataPubblicazione { get; set; }

    /// <summary>
    /// Joins the localized resource label with the date in the current culture's short date
    /// pattern. This value is computed on every read and has no setter.
    /// </summary>
    public string PublicationDate => AppResources.DrawerWod + " " + DataPubblicazione.ToShortDateString();
}
