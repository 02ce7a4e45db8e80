/*
 * Bindable model of one communication shown in a list. Plain properties carry its content,
 * schedule and price, while the observable flags decide which parts of the item the view shows and
 * whether it is booked.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class CommunicationViewModel : ObservableObject
    {
        /// <summary>
        /// These auto-properties raise no change notification, so the view only sees later changes
        /// to them when the item is rebound.
        /// </summary>
        public int Id { get; set; }
        public string Titolo { get; set; }
        public string? Descrizione { get; set; }
        public string? Data { get; set; }
        public string? Ora { get; set; }
        public string? Luogo { get; set; }
        public string? Foto { get; set; }
        /// <summary>
        /// Falls back to a placeholder image name when Foto is null. An empty string is passed
        /// through unchanged.
        /// </summary>
        public string? _Foto { get => Foto ?? "no_image.png"; }
        public decimal? Prezzo { get; set; }
        public int? IdTipoAbbonamento { get; set; }        
        public string? Tipo { get; set; }
        public Color? ColoreTipo { get; set; }
        public bool HasPrice { get; set; }
        public bool InProcessing { get; set; }

        [ObservableProperty]
        string iconDescButton;
        [ObservableProperty]
        bool isDescVisible;
        [ObservableProperty]
        bool hasTimes;
        [ObservableProperty]
        bool hasPlace;
        /// <summary>
        /// Changing IsNotBooked also notifies IsBooked, which is derived from it, so bindings to
        /// either stay in step.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsBooked))]
        bool isNotBooked;
        public bool IsBooked { get => !IsNotBooked; }
    }
}
