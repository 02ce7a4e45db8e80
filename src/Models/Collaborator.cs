/*
 * Collaborator record with a string id, names, a thumbnail and app-facing text; FlagVisibileApp is
 * a plain bool, so it is false unless set.
 */
using Newtonsoft.Json;
namespace ClubManagerPRO.Models;
public partial class Collaborator
{
    public string Id { get; set; }

    public string Cognome { get; set; }

    public string Nome { get; set; }

    public string ThumbnailFoto { get; set; }

    public string MansioneApp { get; set; }

    public string DescrizioneApp { get; set; }

    public bool FlagVisibileApp { get; set; }
}
