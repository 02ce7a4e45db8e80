/*
 * Holds one scheduled lesson as read from JSON by Newtonsoft, with the date and time fields parsed
 * through custom converters, and adds UI state and display text on top. Stato, IconaStato,
 * IsNotBooked, IsNotRadioBtn and IsRadioBtn get change notifications from CommunityToolkit source
 * generation. The underscore-prefixed getters recompute on every read: a thumbnail image decoded
 * from Base64 text or a bundled fallback file, a time range, seat counts with localized labels,
 * and a part-of-day label taken from the start hour.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Resources.Languages;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using System.Drawing;
using Color = Microsoft.Maui.Graphics.Color;

namespace ClubManagerPRO.Models
{
    public partial class PlanningView : ObservableObject
    {
        public int Id { get; set; }

        public int IdTipo { get; set; }

        public int IdCalendario { get; set; }

        public int IdCorso { get; set; }

        public int IdLezione { get; set; }

        [JsonConverter(typeof(CustomDateOnlyConverter))]
        public DateOnly DataLezione { get; set; }

        [JsonConverter(typeof(CustomTimeOnlyConverter))]
        public TimeOnly OraInizio { get; set; }

        [JsonConverter(typeof(CustomTimeOnlyConverter))]
        public TimeOnly OraFine { get; set; }

        public short NPosti { get; set; }

        public int PostiPrenotati { get; set; }

        public short NMaxPostiAttesa { get; set; }

        public int UtentiRiserva { get; set; }

        public int NGiorniPrenotazione { get; set; }

        public short? MaxPrenotazioneUtenteGiorno { get; set; }

        public short? MaxPrenotazioneUtenteSettimana { get; set; }

        public int? TmpPrenotazioneMaxCancellazione { get; set; }

        public int? TmpPrenotazioneMinimoLezione { get; set; }

        public bool FlagPrenotabileApp { get; set; }

        public bool FlagPrenotazioneLibera { get; set; }

        public string? Corso { get; set; }

        public string? Colore { get; set; }

        public int? IdAttivita { get; set; }

        public short? MaxPrenotazioneUtenteGiornoAttivita { get; set; }

        public string? Sala { get; set; }

        public string? Collaboratori { get; set; }

        public int IdDatiRegistrazione { get; set; }

        public bool FlagAnnullata { get; set; }

        public string? ThumbnailFoto { get; set; }

        public string? IdPrenotazione { get; set; }

        public int? IdAbbonamento { get; set; }

        [ObservableProperty]
        private string _stato;

        [ObservableProperty]
        private string _iconaStato;

        /// <summary>
        /// Starts true, so a new item reads as not booked; IsBooked has no field of its own, so
        /// setting IsNotBooked also raises a change notification for IsBooked to keep bindings on
        /// both in step.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsBooked))]
        private bool _isNotBooked = true;

        [ObservableProperty]
        private bool _isNotRadioBtn = true;

        [ObservableProperty]
        public bool _isRadioBtn = true;

        public bool IsBooked { get => !IsNotBooked; }

        public ImageSource _ThumbnailFoto
        {
            get
            {
                // Only null selects the bundled no_image.png; any other text is treated as Base64
                // image data.
                if (ThumbnailFoto != null)
                {
                    // The factory decodes the Base64 text each time MAUI opens the stream, so
                    // invalid text throws a FormatException when the image loads rather than when
                    // this property is read.
                    return ImageSource.FromStream(() =>
                    {
                        return new MemoryStream(Convert.FromBase64String(ThumbnailFoto));
                    });
                }
                return ImageSource.FromFile("no_image.png");
            }
        }


        /// <summary>
        /// ToShortTimeString follows the current culture, so a lesson from 9:00 to 10:30 may show
        /// as "09:00 - 10:30" or "9:00 AM - 10:30 AM".
        /// </summary>
        public string _Orari { get { return @$"{OraInizio.ToShortTimeString()} - {OraFine.ToShortTimeString()}"; } }

        /// <summary>
        /// Free seats are derived rather than stored: NPosti 20 with PostiPrenotati 12 gives "8"
        /// followed by the localized Free text.
        /// </summary>
        public string _Liberi { get { return @$"{NPosti - PostiPrenotati} {AppResources.Free}"; } }
        public string _Prenotati { get { return @$"{PostiPrenotati} {AppResources.Reserved}"; } }
        public string _Riserva { get { return @$"{UtentiRiserva} {AppResources.Reserve}"; } }

        public string _ParteDelGiorno
        {
            get
            {
                // Only the hour counts, so 11:59 reads as morning and 12:00 as afternoon; hours 0
                // to 5 match no range test and fall to the final else.
                int hour = OraInizio.Hour;
                string period;

                if (hour >= 6 && hour < 12)
                    period = AppResources.Morning; // Mattina: 06-12
                else if (hour >= 12 && hour < 18)
                    period = AppResources.Afternoon; // Pomeriggio: 12-18
                else if (hour >= 18 && hour < 24)
                    period = AppResources.Evening; // Sera: 18-24
                else
                    period = AppResources.Night; // Notte: 00-06

                return period;
            }
        }


    }
}
