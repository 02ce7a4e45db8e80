namespace ClubManagerPRO.Resources.Languages {
    using System;
    
    
    /// <summary>
    ///   Classe di risorse fortemente tipizzata per la ricerca di stringhe localizzate e così via.
    /// </summary>
    // Questa classe è stata generata automaticamente dalla classe StronglyTypedResourceBuilder.
    // tramite uno strumento quale ResGen o Visual Studio.
    // Per aggiungere o rimuovere un membro, modificare il file con estensione ResX e quindi rieseguire ResGen
    // con l'opzione /str oppure ricompilare il progetto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_it {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_it() {
        }
        
        /// <summary>
        ///   Restituisce l'istanza di ResourceManager nella cache utilizzata dalla classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ClubManagerPRO.Resources.Languages.AppResources.it", typeof(AppResources_it).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Esegue l'override della proprietà CurrentUICulture del thread corrente per tutte le
        ///   ricerche di risorse eseguite utilizzando questa classe di risorse fortemente tipizzata.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Cerca una stringa localizzata simile a Chi Siamo.
        /// </summary>
        internal static string AboutUs {
            get {
                return ResourceManager.GetString("AboutUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Approvato.
        /// </summary>
        internal static string Accepted {
            get {
                return ResourceManager.GetString("Accepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attivazione.
        /// </summary>
        internal static string Activation {
            get {
                return ResourceManager.GetString("Activation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attivo.
        /// </summary>
        internal static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attività.
        /// </summary>
        internal static string Activity {
            get {
                return ResourceManager.GetString("Activity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pomeriggio.
        /// </summary>
        internal static string Afternoon {
            get {
                return ResourceManager.GetString("Afternoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Disponibilità.
        /// </summary>
        internal static string Availability {
            get {
                return ResourceManager.GetString("Availability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ti ricordiamo che le prenotazioni ai corsi possono effettuarsi soltanto online fino alle 21:05 del giorno precedente..
        /// </summary>
        internal static string BlocksMsg {
            get {
                return ResourceManager.GetString("BlocksMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenota.
        /// </summary>
        internal static string Book {
            get {
                return ResourceManager.GetString("Book", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotato.
        /// </summary>
        internal static string Booked {
            get {
                return ResourceManager.GetString("Booked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Devi necessariamente avere un abbonamento con ingressi residui da utilizzare.
        /// </summary>
        internal static string BookErrorMsg1 {
            get {
                return ResourceManager.GetString("BookErrorMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il tuo abbonamento deve essere attivo.
        /// </summary>
        internal static string BookErrorMsg2 {
            get {
                return ResourceManager.GetString("BookErrorMsg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a La data di scandenza è antecedente al giorno delal lezione..
        /// </summary>
        internal static string BookErrorMsg3 {
            get {
                return ResourceManager.GetString("BookErrorMsg3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sei sicuro di voler prenotare questa lezione?.
        /// </summary>
        internal static string BookEventMsg {
            get {
                return ResourceManager.GetString("BookEventMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotazione non effettuata.
        /// </summary>
        internal static string BookingError {
            get {
                return ResourceManager.GetString("BookingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotazione avvenuta con successo.
        /// </summary>
        internal static string BookSuccess {
            get {
                return ResourceManager.GetString("BookSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Compra.
        /// </summary>
        internal static string Buy {
            get {
                return ResourceManager.GetString("Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Calendario.
        /// </summary>
        internal static string Calendar {
            get {
                return ResourceManager.GetString("Calendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Può essere prenotato.
        /// </summary>
        internal static string CanBeBooked {
            get {
                return ResourceManager.GetString("CanBeBooked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sei sicuro di voler cancellare questa lezione?.
        /// </summary>
        internal static string CancelEventMsg {
            get {
                return ResourceManager.GetString("CancelEventMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cancellato.
        /// </summary>
        internal static string Cancelled {
            get {
                return ResourceManager.GetString("Cancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cancella prenotazione.
        /// </summary>
        internal static string CancelReservation {
            get {
                return ResourceManager.GetString("CancelReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non può essere Prenotato.
        /// </summary>
        internal static string CannotBeBooked {
            get {
                return ResourceManager.GetString("CannotBeBooked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lezione prenotabile solo in sede.
        /// </summary>
        internal static string CannotBeBookedApp {
            get {
                return ResourceManager.GetString("CannotBeBookedApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Verifica Disponibilità.
        /// </summary>
        internal static string CheckAvailability {
            get {
                return ResourceManager.GetString("CheckAvailability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a App Club Manager.
        /// </summary>
        internal static string ClubManagerApp {
            get {
                return ResourceManager.GetString("ClubManagerApp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Comunicazioni.
        /// </summary>
        internal static string Communications {
            get {
                return ResourceManager.GetString("Communications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma Prenotazione.
        /// </summary>
        internal static string ConfirmationReservation {
            get {
                return ResourceManager.GetString("ConfirmationReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma Cancellazione.
        /// </summary>
        internal static string ConfirmCancellation {
            get {
                return ResourceManager.GetString("ConfirmCancellation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti.
        /// </summary>
        internal static string Contacts {
            get {
                return ResourceManager.GetString("Contacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contattaci.
        /// </summary>
        internal static string ContactUs {
            get {
                return ResourceManager.GetString("ContactUs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lezioni.
        /// </summary>
        internal static string Course {
            get {
                return ResourceManager.GetString("Course", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Quali corsi abbiamo.
        /// </summary>
        internal static string CoursesAvailable {
            get {
                return ResourceManager.GetString("CoursesAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Carta di credito.
        /// </summary>
        internal static string CreditCard {
            get {
                return ResourceManager.GetString("CreditCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Raggiunto limite di prenotazioni nella giornata..
        /// </summary>
        internal static string DailyBookingLimit {
            get {
                return ResourceManager.GetString("DailyBookingLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dashboard.
        /// </summary>
        internal static string Dashboard {
            get {
                return ResourceManager.GetString("Dashboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Orario.
        /// </summary>
        internal static string DayHours {
            get {
                return ResourceManager.GetString("DayHours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giorni.
        /// </summary>
        internal static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Declina.
        /// </summary>
        internal static string Decline {
            get {
                return ResourceManager.GetString("Decline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cancella Prenotazioni.
        /// </summary>
        internal static string DeleteReservations {
            get {
                return ResourceManager.GetString("DeleteReservations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto.
        /// </summary>
        internal static string Discount {
            get {
                return ResourceManager.GetString("Discount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamenti.
        /// </summary>
        internal static string DrawerAbbonamenti {
            get {
                return ResourceManager.GetString("DrawerAbbonamenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Certificazioni mediche.
        /// </summary>
        internal static string DrawerCertificati {
            get {
                return ResourceManager.GetString("DrawerCertificati", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Contatti.
        /// </summary>
        internal static string DrawerContatti {
            get {
                return ResourceManager.GetString("DrawerContatti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Corsi.
        /// </summary>
        internal static string DrawerCorsi {
            get {
                return ResourceManager.GetString("DrawerCorsi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Cronologia WOD.
        /// </summary>
        internal static string DrawerCronologiaWod {
            get {
                return ResourceManager.GetString("DrawerCronologiaWod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Documenti.
        /// </summary>
        internal static string DrawerDocumenti {
            get {
                return ResourceManager.GetString("DrawerDocumenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pagamenti.
        /// </summary>
        internal static string DrawerElencoPagamenti {
            get {
                return ResourceManager.GetString("DrawerElencoPagamenti", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Elenco WOD.
        /// </summary>
        internal static string DrawerElencoWorkout {
            get {
                return ResourceManager.GetString("DrawerElencoWorkout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Eventi.
        /// </summary>
        internal static string DrawerEventi {
            get {
                return ResourceManager.GetString("DrawerEventi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Fidelity.
        /// </summary>
        internal static string DrawerFidelity {
            get {
                return ResourceManager.GetString("DrawerFidelity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Uscita.
        /// </summary>
        internal static string DrawerLogout {
            get {
                return ResourceManager.GetString("DrawerLogout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a News.
        /// </summary>
        internal static string DrawerNews {
            get {
                return ResourceManager.GetString("DrawerNews", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Notifiche.
        /// </summary>
        internal static string DrawerNotifiche {
            get {
                return ResourceManager.GetString("DrawerNotifiche", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Orari.
        /// </summary>
        internal static string DrawerOrari {
            get {
                return ResourceManager.GetString("DrawerOrari", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Orario.
        /// </summary>
        internal static string DrawerOraro {
            get {
                return ResourceManager.GetString("DrawerOraro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotazioni.
        /// </summary>
        internal static string DrawerPrenotazioni {
            get {
                return ResourceManager.GetString("DrawerPrenotazioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Promozioni.
        /// </summary>
        internal static string DrawerPromozioni {
            get {
                return ResourceManager.GetString("DrawerPromozioni", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Codice QR.
        /// </summary>
        internal static string DrawerQrcode {
            get {
                return ResourceManager.GetString("DrawerQrcode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impostazioni.
        /// </summary>
        internal static string DrawerSettings {
            get {
                return ResourceManager.GetString("DrawerSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Workout da farsi a casa.
        /// </summary>
        internal static string DrawerShopWorkout {
            get {
                return ResourceManager.GetString("DrawerShopWorkout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Store.
        /// </summary>
        internal static string DrawerStore {
            get {
                return ResourceManager.GetString("DrawerStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Video.
        /// </summary>
        internal static string DrawerVideo {
            get {
                return ResourceManager.GetString("DrawerVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a WOD Quotidiano.
        /// </summary>
        internal static string DrawerWod {
            get {
                return ResourceManager.GetString("DrawerWod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Durata.
        /// </summary>
        internal static string Duration {
            get {
                return ResourceManager.GetString("Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Modifica.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a C&apos;è stato un problema durante il salvataggio del tuo abbonamento. Contatta lo Staff per aggiornalo..
        /// </summary>
        internal static string ErrorSaveReservation {
            get {
                return ResourceManager.GetString("ErrorSaveReservation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sera.
        /// </summary>
        internal static string Evening {
            get {
                return ResourceManager.GetString("Evening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Evento.
        /// </summary>
        internal static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Raggiunto limite di prenotazioni nella settimana..
        /// </summary>
        internal static string ExceedBookingWeekly {
            get {
                return ResourceManager.GetString("ExceedBookingWeekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Esci.
        /// </summary>
        internal static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scadenza.
        /// </summary>
        internal static string ExpirationDate {
            get {
                return ResourceManager.GetString("ExpirationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scaduto.
        /// </summary>
        internal static string Expired {
            get {
                return ResourceManager.GetString("Expired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Gratuito.
        /// </summary>
        internal static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Venerdì.
        /// </summary>
        internal static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Posti esauriti.
        /// </summary>
        internal static string FullClass {
            get {
                return ResourceManager.GetString("FullClass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attività di gruppo.
        /// </summary>
        internal static string GroupActivity {
            get {
                return ResourceManager.GetString("GroupActivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamenti.
        /// </summary>
        internal static string GymMembership {
            get {
                return ResourceManager.GetString("GymMembership", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Hai già una prenotazione attiva sulla stessa lezione. Verifica la tua prenotazione..
        /// </summary>
        internal static string HasActiveReservationToCourse {
            get {
                return ResourceManager.GetString("HasActiveReservationToCourse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Scaduto.
        /// </summary>
        internal static string InDefault {
            get {
                return ResourceManager.GetString("InDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a In lavorazione.
        /// </summary>
        internal static string InProcessing {
            get {
                return ResourceManager.GetString("InProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile al cliente&apos;è stato attivato l&apos;abbonamento per una rata..
        /// </summary>
        internal static string InProcessingMsg {
            get {
                return ResourceManager.GetString("InProcessingMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a I campi Nome, Nome utente, Password, Cellulare e Email sono obbligatori e devono essere compilati..
        /// </summary>
        internal static string InputRequiredError {
            get {
                return ResourceManager.GetString("InputRequiredError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rata.
        /// </summary>
        internal static string Installment {
            get {
                return ResourceManager.GetString("Installment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Al corso tenutosi in data è stata annullata..
        /// </summary>
        internal static string LessonWasCancelled {
            get {
                return ResourceManager.GetString("LessonWasCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Caricamento....
        /// </summary>
        internal static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Caricamento Lezioni....
        /// </summary>
        internal static string LoadingLessons {
            get {
                return ResourceManager.GetString("LoadingLessons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accedi.
        /// </summary>
        internal static string LoginButton {
            get {
                return ResourceManager.GetString("LoginButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accedi al tuo account Club Manager.
        /// </summary>
        internal static string LoginDesc {
            get {
                return ResourceManager.GetString("LoginDesc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accesso Fallito.
        /// </summary>
        internal static string LoginFailed {
            get {
                return ResourceManager.GetString("LoginFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamento.
        /// </summary>
        internal static string Membership {
            get {
                return ResourceManager.GetString("Membership", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamenti.
        /// </summary>
        internal static string Membership2 {
            get {
                return ResourceManager.GetString("Membership2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Manca in cassa.
        /// </summary>
        internal static string MissingCash {
            get {
                return ResourceManager.GetString("MissingCash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Lunedì.
        /// </summary>
        internal static string Monday {
            get {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mattina.
        /// </summary>
        internal static string Morning {
            get {
                return ResourceManager.GetString("Morning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Notizie.
        /// </summary>
        internal static string News {
            get {
                return ResourceManager.GetString("News", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Notte.
        /// </summary>
        internal static string Night {
            get {
                return ResourceManager.GetString("Night", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun abbonamento valido per le prenotazioni.
        /// </summary>
        internal static string NoActiveSubscriptionOrValidToBookTitle {
            get {
                return ResourceManager.GetString("NoActiveSubscriptionOrValidToBookTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun certificato medico.
        /// </summary>
        internal static string NoCertificate {
            get {
                return ResourceManager.GetString("NoCertificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna assicurazione.
        /// </summary>
        internal static string NoInsurance {
            get {
                return ResourceManager.GetString("NoInsurance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessun elemento.
        /// </summary>
        internal static string NoItems {
            get {
                return ResourceManager.GetString("NoItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna lezione disponibile..
        /// </summary>
        internal static string NoLessonAvailable {
            get {
                return ResourceManager.GetString("NoLessonAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non ci sono posti disponibili..
        /// </summary>
        internal static string NoPlace {
            get {
                return ResourceManager.GetString("NoPlace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nessuna iscrizione.
        /// </summary>
        internal static string NoRegistration {
            get {
                return ResourceManager.GetString("NoRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non approvato.
        /// </summary>
        internal static string NotAccepted {
            get {
                return ResourceManager.GetString("NotAccepted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non è stato possibile effettuare la registrazione. Notifiche Push non abilitate..
        /// </summary>
        internal static string NotificationFailed {
            get {
                return ResourceManager.GetString("NotificationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non trasferita.
        /// </summary>
        internal static string NotTransferred {
            get {
                return ResourceManager.GetString("NotTransferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Per effettuare una prenotazione ad un corso è necessario avere un abbonamento o ingresso con residui disponibili..
        /// </summary>
        internal static string OneBookingTotal {
            get {
                return ResourceManager.GetString("OneBookingTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Listino Prezzi.
        /// </summary>
        internal static string OurPriceList {
            get {
                return ResourceManager.GetString("OurPriceList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Password.
        /// </summary>
        internal static string PasswordPlaceholder {
            get {
                return ResourceManager.GetString("PasswordPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Paga.
        /// </summary>
        internal static string Pay {
            get {
                return ResourceManager.GetString("Pay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Hai un abbonamento in lavorazione. Non puoi effettuare l&apos;acquisto.
        /// </summary>
        internal static string PayErrorMsg {
            get {
                return ResourceManager.GetString("PayErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non ci sono ingressi per questo abbonamento. Non puoi effettuare un acquisto..
        /// </summary>
        internal static string PayErrorMsg2 {
            get {
                return ResourceManager.GetString("PayErrorMsg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Metodo di pagamento.
        /// </summary>
        internal static string PaymentMethod {
            get {
                return ResourceManager.GetString("PaymentMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pagamento in sede.
        /// </summary>
        internal static string PaymentOnSite {
            get {
                return ResourceManager.GetString("PaymentOnSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Pagamento online.
        /// </summary>
        internal static string PayNow {
            get {
                return ResourceManager.GetString("PayNow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a In attesa.
        /// </summary>
        internal static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Posto per il seguente periodo di abbonamento.
        /// </summary>
        internal static string PlaceForSubscription {
            get {
                return ResourceManager.GetString("PlaceForSubscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbiamo rilevato un problema nella tua prenotazione. Contatta lo Staff subito..
        /// </summary>
        internal static string ProblemsReservationMsg {
            get {
                return ResourceManager.GetString("ProblemsReservationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Promozione.
        /// </summary>
        internal static string Promotion {
            get {
                return ResourceManager.GetString("Promotion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rimuovi account.
        /// </summary>
        internal static string RemoveAccountButton {
            get {
                return ResourceManager.GetString("RemoveAccountButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Rinnova.
        /// </summary>
        internal static string Renew {
            get {
                return ResourceManager.GetString("Renew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non è possibile cancellare quando restano meno di .
        /// </summary>
        internal static string ResDelErrorMsg1 {
            get {
                return ResourceManager.GetString("ResDelErrorMsg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Se è necessario annullare una prenotazione contatta lo Staff, pur sempre entro le 21:00 del giorno precedente..
        /// </summary>
        internal static string ResDelErrorMsg2 {
            get {
                return ResourceManager.GetString("ResDelErrorMsg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Il corso delle .
        /// </summary>
        internal static string ResDelErrorMsg3 {
            get {
                return ResourceManager.GetString("ResDelErrorMsg3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Non è consentito prima di  ore di attesa.
        /// </summary>
        internal static string ResDelErrorMsg4 {
            get {
                return ResourceManager.GetString("ResDelErrorMsg4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sei sicuro di voler cancellare questa prenotazione?.
        /// </summary>
        internal static string ResDelMsg {
            get {
                return ResourceManager.GetString("ResDelMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Conferma cancellazione prenotazione.
        /// </summary>
        internal static string ResDelTitle {
            get {
                return ResourceManager.GetString("ResDelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenota.
        /// </summary>
        internal static string ReservationReserve {
            get {
                return ResourceManager.GetString("ReservationReserve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotazioni.
        /// </summary>
        internal static string Reservations {
            get {
                return ResourceManager.GetString("Reservations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenota.
        /// </summary>
        internal static string Reserve {
            get {
                return ResourceManager.GetString("Reserve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Prenotato.
        /// </summary>
        internal static string Reserved {
            get {
                return ResourceManager.GetString("Reserved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ingressi Residui.
        /// </summary>
        internal static string ResidualEntries {
            get {
                return ResourceManager.GetString("ResidualEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Annullato.
        /// </summary>
        internal static string Revoked {
            get {
                return ResourceManager.GetString("Revoked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sabato.
        /// </summary>
        internal static string Saturday {
            get {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Servizio.
        /// </summary>
        internal static string Service {
            get {
                return ResourceManager.GetString("Service", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Accedi.
        /// </summary>
        internal static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Registrazione fallita: Il tuo indirizzo e-mail è già associato ad un altro account..
        /// </summary>
        internal static string SignUpError {
            get {
                return ResourceManager.GetString("SignUpError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Ordina A-Z.
        /// </summary>
        internal static string SortAZ {
            get {
                return ResourceManager.GetString("SortAZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Staff.
        /// </summary>
        internal static string Staff {
            get {
                return ResourceManager.GetString("Staff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Blocco.
        /// </summary>
        internal static string StartBlock {
            get {
                return ResourceManager.GetString("StartBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamento.
        /// </summary>
        internal static string Subscription {
            get {
                return ResourceManager.GetString("Subscription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Abbonamenti.
        /// </summary>
        internal static string Subscriptions {
            get {
                return ResourceManager.GetString("Subscriptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Domenica.
        /// </summary>
        internal static string Sunday {
            get {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sospeso.
        /// </summary>
        internal static string Suspended {
            get {
                return ResourceManager.GetString("Suspended", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Id Transazione.
        /// </summary>
        internal static string TansactionId {
            get {
                return ResourceManager.GetString("TansactionId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Giovedì.
        /// </summary>
        internal static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Oggi.
        /// </summary>
        internal static string ToDay {
            get {
                return ResourceManager.GetString("ToDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Totale.
        /// </summary>
        internal static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Trasferita.
        /// </summary>
        internal static string Transferred {
            get {
                return ResourceManager.GetString("Transferred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Martedì.
        /// </summary>
        internal static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile contattare la tua app Telefono.
        /// </summary>
        internal static string UnableCall {
            get {
                return ResourceManager.GetString("UnableCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile cercare la tua app Contatti.
        /// </summary>
        internal static string UnableContact {
            get {
                return ResourceManager.GetString("UnableContact", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Impossibile contattare la tua app E-Mail.
        /// </summary>
        internal static string UnableEmail {
            get {
                return ResourceManager.GetString("UnableEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Sconto Utente.
        /// </summary>
        internal static string UserDiscount {
            get {
                return ResourceManager.GetString("UserDiscount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Info Utente.
        /// </summary>
        internal static string UserInfo {
            get {
                return ResourceManager.GetString("UserInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Nome utente.
        /// </summary>
        internal static string UserNamePlaceholder {
            get {
                return ResourceManager.GetString("UserNamePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Versione.
        /// </summary>
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Attenzione!.
        /// </summary>
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Mercoledì.
        /// </summary>
        internal static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Raggiunto limite di prenotazioni nella settimana..
        /// </summary>
        internal static string WeeklyBookingLimit {
            get {
                return ResourceManager.GetString("WeeklyBookingLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Dove siamo.
        /// </summary>
        internal static string WhereWeAre {
            get {
                return ResourceManager.GetString("WhereWeAre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Chi siamo.
        /// </summary>
        internal static string WhoWeAre {
            get {
                return ResourceManager.GetString("WhoWeAre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a Le tue prenotazioni.
        /// </summary>
        internal static string YourReservations {
            get {
                return ResourceManager.GetString("YourReservations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cerca una stringa localizzata simile a I tuoi abbonamenti.
        /// </summary>
        internal static string YourSubscriptions {
            get {
                return ResourceManager.GetString("YourSubscriptions", resourceCulture);
            }
        }
    }
}
