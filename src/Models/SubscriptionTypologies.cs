/*
 * Data record for a subscription type. Its base class offers change notification, but these
 * auto-properties never raise PropertyChanged themselves.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace ClubManagerPRO.Models;

public class SubscriptionTypologies : ObservableObject
{
    public int IdTipoAbbonamento { get; set; }
    public string Nome { get; set; }
    public Nullable<int> IdCategoria { get; set; }
    public string NomeCategoria { get; set; }
    public bool Iscrizione { get; set; }
    public bool Abbonamento { get; set; }
    public bool Servizio { get; set; }
    /// <summary>
    /// Nullable, so a type can exist without a set amount.
    /// </summary>
    public Nullable<decimal> Importo { get; set; }
    public bool FlagVisibileApp { get; set; }
    public string Corsi { get; set; }
}
