namespace ClubManagerPRO.Enums
{
    public enum StatiAbbonamento
    {
        Attivo = 0,
        Scaduto = 1,
        Sospeso = 2,
        InAttesa = 3,
        Completato = 4,
        Annullato = 6
    }

    public enum StatiPrenotazionePosto
    {
        NonAccettato = 0,
        Accettato = 1,
        Prenotato = 2,
        Cancellato = 3,
        LezioneAnnullata = 4
    }

    public enum TipoCertificato
    {
        Medico = 1,
        Agonistico = 2,
        Assicurativo = 3
    }
}
