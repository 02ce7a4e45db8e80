/*
 * Holds one course's data for a list item, with toolkit-generated observable UI flags and an image
 * built from a Base64 thumbnail or a fallback file.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.IO;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class CoursesListViewModel : ObservableObject
    {
        public int Id { get; set; }
        public string Corso { get; set; }
        public string Descrizione { get; set; }
        public string ThumbnailFoto { get; set; }
        public string Attivita { get; set; }
        /// <summary>
        /// The toolkit generates a public property from each marked field that raises change
        /// notifications.
        /// </summary>
        [ObservableProperty]
        string _iconDescButton;
        [ObservableProperty]
        bool _isDescVisible;
        public List<string> Orari { get; set; }
        [ObservableProperty]
        bool _hasDayHours;
        [ObservableProperty]
        bool _isBookable;
        public ImageSource _ThumbnailFoto
        {
            get {
                if (ThumbnailFoto != null)
                {
                    // The factory decodes the Base64 text each time the image loads, so a
                    // malformed string throws FormatException then.
                    return ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(ThumbnailFoto)));
                }
                else
                {
                    return ImageSource.FromFile("no_image.png");
                }
            }
        }

    }
}
