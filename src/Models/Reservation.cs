/*
 * Represents one booking as read from JSON by Newtonsoft, with the DateOnly and TimeOnly fields
 * parsed by custom converters. IsSelected raises change notifications through CommunityToolkit
 * source generation, so a bound list can track which bookings are selected. _ThumbnailFoto turns
 * the Base64 ThumbnailCorso text into an image, falling back to a bundled file when that text is
 * null.
 */
using ClubManagerPRO.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models
{
    public partial class Reservation : ObservableObject
    {
        [ObservableProperty]
        public bool _isSelected;
        public string? IdPrenotazione { get; set; }

        public string? UserId { get; set; }

        public int? IdAttivita { get; set; }

        public int IdLezione { get; set; }

        public int IdCorso { get; set; }

        public int? IdAbbonamento { get; set; }

        public bool FlagPrenotLibera { get; set; }

        [JsonConverter(typeof(CustomDateOnlyConverter))]
        public DateOnly DataPrenotazione { get; set; }

        [JsonConverter(typeof(CustomTimeOnlyConverter))]
        public TimeOnly OraInizio { get; set; }

        [JsonConverter(typeof(CustomTimeOnlyConverter))]
        public TimeOnly OraFine { get; set; }

        public short StatoPrenotazione { get; set; }

        public int? MotivazioneStato { get; set; }

        public string? Descrizione { get; set; }

        public bool FlagForzato { get; set; }

        public bool FlagPresenza { get; set; }

        public string? Corso { get; set; }

        public string? ThumbnailCorso { get; set; }

        public string? Sala { get; set; }

        /// <summary>
        /// Kept as plain text, unlike DataPrenotazione, so it is not parsed by the DateOnly
        /// converter.
        /// </summary>
        public string? DataLezione { get; set; }

        public string? Stato { get; set; }

        public Color? ColoreStato { get; set; }
        public ImageSource _ThumbnailFoto
        {
            get
            {
                if (ThumbnailCorso != null)
                {
                    // Decoding runs each time the stream is opened, not when the property is read,
                    // so invalid Base64 text throws a FormatException at image-load time.
                    return ImageSource.FromStream(() => { return new MemoryStream(Convert.FromBase64String(ThumbnailCorso)); });
                }
                return ImageSource.FromFile("no_image.png");
            }
        }
    }
}
