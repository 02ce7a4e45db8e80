/*
 * Course record that refers to an activity, a type and a calendar by integer ids, with optional
 * booking limits and timings, credit and cost, ordering, photos and app flags.
 */
namespace ClubManagerPRO.Models;
public partial class Course
{
    public int IdCorso { get; set; }

    /// <summary>
    /// Plain integer ids; no navigation property ties this course to an Activity or Calendar
    /// object.
    /// </summary>
    public int IdAttivita { get; set; }

    public int IdTipo { get; set; }

    public int IdCalendario { get; set; }

    public string Corso { get; set; }

    public string Colore { get; set; }

    public string Descrizione { get; set; }

    /// <summary>
    /// These limits and timings are nullable, so null is distinct from zero and callers must handle
    /// a missing value.
    /// </summary>
    public short? NMaxPostiAttesa { get; set; }

    public int? NGiorniPrenotazione { get; set; }

    public short? MaxPrenotazioneUtenteGiorno { get; set; }

    public short? MaxPrenotazioneUtenteSettimana { get; set; }

    public int? TmpPrenotazioneMinimoLezione { get; set; }

    public int? TmpPrenotazioneMaxCancellazione { get; set; }

    public int? TmpRipescaggioListaAttesa { get; set; }

    public int? Ordine { get; set; }

    /// <summary>
    /// Nullable decimals keep money values in base ten, avoiding the rounding of binary floating
    /// types.
    /// </summary>
    public decimal? Credito { get; set; }

    public decimal? CostoLezione { get; set; }

    public bool FlagPrenotabileApp { get; set; }

    public bool FlagPrenotazioneLibera { get; set; }

    public string Foto { get; set; }

    public string ThumbnailFoto { get; set; }

    public bool FlagFileLocale { get; set; }
}
