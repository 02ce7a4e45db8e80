/*
 * Plain data record for one subscription, read from and written to JSON through Newtonsoft. It
 * mixes stored values, such as amounts, dates and lesson counts, with display fields like labels,
 * colour and flags. No member contains logic, so whoever fills an instance must keep related
 * fields consistent. For example, ImportoDovuto against Importo, or NumeroLezioniResidue against
 * NumeroLezioni.
 */
using Newtonsoft.Json;
using ClubManagerPRO.Extensions;

namespace ClubManagerPRO.Models;

public class Subscription
{
    public Int32 IdAbbonamento { get; set; }
    public int IdTipoAbbonamento { get; set; }
    public string Nome { get; set; }
    public bool AbbFlagAbbonamento { get; set; }
    public bool FlagAbbonamento { get; set; }
    public bool FlagServizio { get; set; }
    public bool FlagIscrizione { get; set; }
    /// <summary>
    /// The custom converter reads and writes this nullable DateOnly, because Newtonsoft is not
    /// given a DateOnly format of its own here.
    /// </summary>
    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public Nullable<DateOnly> DataInizio { get; set; }
    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public Nullable<DateOnly> DataFine { get; set; }
    public Nullable<int> NumeroLezioni { get; set; }
    /// <summary>
    /// Money amounts use decimal so sums keep exact cents, while SaldoCrediti below is a double.
    /// </summary>
    public decimal Importo { get; set; }
    public decimal ImportoDovuto { get; set; }
    public string Credito { get; set; }
    public short Stato { get; set; }
    public double SaldoCrediti { get; set; }
    public bool FlagVisibileApp { get; set; }
    public bool FlagPermettiPrenotazione { get; set; }
    public string Corsi { get; set; }
    public string Orari { get; set; }
    public string TipoStipula { get; set; }
    public bool TipoStipulaArchiviata { get; set; }
    public bool FlagMoroso { get; set; }
    public Nullable<short> MassimoPrenotazioniSettimanali { get; set; }
    public bool IsAbbonamentoLezione { get; set; }
    public Nullable<int> NumeroLezioniPrenotate { get; set; }
    public Nullable<int> NumeroLezioniResidue { get; set; }
    public short PrioritaPrenotazioni { get; set; }
    public bool ControllaCertificatoPrenotazione { get; set; }
    /// <summary>
    /// Nested Revenue object, serialized inline with the subscription when Newtonsoft handles it.
    /// </summary>
    public Revenue Rata { get; set; }
    public string NomeTipo { get; set; }
    public string IconaTipo { get; set; }
    public string FontTipo { get; set; }
    public string Dettaglio { get; set; }
    /// <summary>
    /// MAUI colour value, so this model depends on the MAUI graphics library.
    /// </summary>
    public Microsoft.Maui.Graphics.Color Colore { get; set; }
    public bool HasStato { get; set; }
    public string StatoLbl { get; set; }
    public bool HasDate { get; set; }
    public bool IsSubscription { get; set; }
    public bool IsNotSubscription { get; set; }
    public string RinnovaLbl { get; set; }
    public bool HasPayments { get; set; }
    public bool InProcessing { get; set; }
    public bool HasDiscount { get; set; }
    public bool HasUserDiscount { get; set; }
    public bool HasUserTypeDiscount { get; set; }
    /// <summary>
    /// Sconto, IdTipoUtente, TipoUtente and ScontoPercentuale repeat the discount fields carried by
    /// User.
    /// </summary>
    public Nullable<double> Sconto { get; set; }
    public Nullable<int> IdTipoUtente { get; set; }
    public string TipoUtente { get; set; }
    public Nullable<float> ScontoPercentuale { get; set; }
    /// <summary>
    /// MAUI text decoration value, kept beside the discount flags above.
    /// </summary>
    public TextDecorations DiscountTD { get; set; }
}
