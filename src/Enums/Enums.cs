/*
 * Enums whose members take their values from the shared Constants, so each name matches that
 * constant; Completato alone uses a literal.
 */
using static ClubManagerPRO.Helpers.Constants;

namespace ClubManagerPRO.Enums
{
    public enum StatiAbbonamento
    {
        Attivo = StateSubscription.Active,
        Completato = 4
    }

    public enum StatiPrenotazionePosto
    {
        Accettato = StateReservations.Accepted,
        Prenotato = StateReservations.Reserve
    }

    public enum TipoCertificato
    {
        Assicurativo = TipoCertificati.Assicurativo
    }
}
