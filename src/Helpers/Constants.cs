/*
 * Application-wide values: the service addresses, localized status labels with matching color
 * resource keys, and the numeric enums for booking settings, reservation and subscription states,
 * check kinds and certificate kinds. The label and color lists are positional, and their order
 * lines up with the numeric values of StateReservations and StateSubscription, so reordering
 * either side changes which label a status shows.
 */
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.Helpers
{
    public static class Constants
    {
        /// <summary>
        /// RestService uses this as the HttpClient base address. The trailing slash makes relative
        /// paths such as "token" append to the last segment instead of replacing it.
        /// </summary>
        public static string RestUrl = "https://gymbackend.example/api/";
        public static string SiteUrl = "https://gymbackend.example";
        /// <summary>
        /// The entries follow StateReservations order, so position 3 holds the Cancelled label.
        /// ColoriStatoPrenotazione uses the same positions.
        /// </summary>
        public static List<string> StatiPrenotazione = [AppResources.NotAccepted, AppResources.Accepted, AppResources.Reserve, AppResources.Cancelled, AppResources.LessonWasCancelled];
        /// <summary>
        /// Positions 4 and 5 are empty so that Revoked sits at position 6, which is the value of
        /// StateSubscription.Revoked.
        /// </summary>
        public static List<string> StatiAbbonamento = [AppResources.Active, AppResources.Expired, AppResources.Suspended, AppResources.Pending, string.Empty, string.Empty, AppResources.Revoked];
        public static List<string> ColoriStatoPrenotazione = ["Secondary", "Primary", "Gray500", "Tertiary", "PrimaryDark"];
        /// <summary>
        /// These color keys sit at the same positions as StatiAbbonamento. Position 4 has a key
        /// even though its label is empty.
        /// </summary>
        public static List<string> ColoriStatoAbbonamento = ["Primary", "Red", "PrimaryDark", "Tertiary", "Secondary", "", "Gray500"];

        public static string SyncfusionKey = "YOUR_SYNCFUSION_LICENSE_KEY";

        public enum ImpostazionePrenotazioni
        {
            Controlla_Corso_Prenotazioni = 0,
            Controlla_Corso_Su_Tipologia_Prenotazioni = 1,
            Controlla_Certificato_Prenotazioni = 2,
            Controlla_Iscrizione_Prenotazioni = 3,
            Controlla_Incasso_Prenotazioni = 4,
            Scala_Lezione_Su_Prenotazione = 5,
            Controlla_Morisita_Su_Utente = 6,
            Controlla_Assicurazione_Prenotazioni = 7,
            Controlla_TipoMultiPrenotazione = 8
        }

        /// <summary>
        /// ExtensionMethods.ProcessNumberString turns these values into digit strings.
        /// </summary>
        public enum ControllMultipleBookingType
        {
            ControllPlatforms = 0,
            ControllOnBookingDay = 1
        }

        public enum StateReservations
        {
            NotAccepted = 0,
            Accepted = 1,
            Reserve = 2,
            Cancelled = 3,
            LessonWasCancelled = 4
        }

        public enum StateSubscription
        {
            Active = 0,
            Expired = 1,
            Suspended = 2,
            Pending = 3,
            /// <summary>
            /// Values 4 and 5 are not defined, which is why the subscription lists have blank slots
            /// before position 6.
            /// </summary>
            Revoked = 6
        }

        public enum TypeCheckFunction
        {
            NoBookingUserToMotivation = 0,
            Place = 1,
            Subscription = 2,
            MembershipFee = 3,
            MedicalCertificate = 4,
            InsurranceCertificate = 5,
            PlaceForSubscription = 6,
            LatesWeekTypeSubscription = 7,
            MaxPlatesDayActivity = 8,
            MaxPlatesDayCourse = 9,
            IsBookedForThisLesson = 10,
            ReceiptStipulation = 11,
            OneBookingForCourse = 12,
            UserBooked = 13,
            OneBookingTotal = 14,
            EditUserBooked = 15,
            MaxPlatesWeekCourse = 16
        }

        public enum TipoCertificati
        {
            /// <summary>
            /// Numbering starts at 1, unlike the other enums, so 0 has no name here.
            /// </summary>
            Medico = 1,
            Agonistico = 2,
            Assicurativo = 3
        }
    }
}
