/*
 * Builds the contacts page from the club info held in App.GymInfo. The constructor formats the
 * address, creates a map location when both coordinates exist, and sets one Has flag per channel
 * so the view can hide the missing ones. The OpenContact command receives a channel key from the
 * view and passes the matching value to the phone dialer, the email composer or the system
 * launcher. It shows an alert when the device can't handle that channel.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class ContactsPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        public string address;
        [ObservableProperty]
        public bool hasAddress;
        [ObservableProperty]
        public bool hasLocation;
        [ObservableProperty]
        public bool hasPhone;
        [ObservableProperty]
        public bool hasMail;
        [ObservableProperty]
        public bool hasWhatsapp;
        [ObservableProperty]
        public bool hasFacebook;
        [ObservableProperty]
        public bool hasInstagram;
        [ObservableProperty]
        public bool hasYoutube;
        [ObservableProperty]
        public bool hasWebsite;
        
        /// <summary>
        /// Kept so OpenContact can read the channel values after construction.
        /// </summary>
        public GymInfo GymInfo;
        public Microsoft.Maui.Devices.Sensors.Location Location;

        public ContactsPageViewModel()
        {
            Title = AppResources.Contacts.ToUpper();
            // If App.GymInfo is null, the first read throws and the empty catch leaves every flag
            // false, hiding all channels. Flags set before any later exception keep their values.
            try
            {
                GymInfo = App.GymInfo;

                HasAddress = GymInfo.Indirizzo != null;
                if (HasAddress)
                {
                    // Example: street S, number N, locality L and province P give "S, N L (P)".
                    Address = $"{GymInfo.Indirizzo!.Indirizzo}, {GymInfo.Indirizzo!.Civico} {GymInfo.Indirizzo!.Localita} ({GymInfo.Indirizzo!.Provincia})";
                    // Both coordinates are required. With only one of them, HasLocation is false
                    // and Location stays null.
                    HasLocation = GymInfo.Indirizzo!.Longitudine.HasValue && GymInfo.Indirizzo!.Latitudine.HasValue;
                    if (HasLocation)
                        Location = new Microsoft.Maui.Devices.Sensors.Location((double)GymInfo.Indirizzo!.Latitudine.Value, (double)GymInfo.Indirizzo!.Longitudine.Value);
                }

                // A null or empty value hides the channel; a whitespace-only value still counts as
                // present.
                HasPhone = !string.IsNullOrEmpty(GymInfo.Telefono);
                HasMail = !string.IsNullOrEmpty(GymInfo.EmailPalestra);
                HasWhatsapp = !string.IsNullOrEmpty(GymInfo.WhatsappNumero);
                HasFacebook = !string.IsNullOrEmpty(GymInfo.FacebookLink);
                HasInstagram = !string.IsNullOrEmpty(GymInfo.LinkInstagram);
                HasYoutube = !string.IsNullOrEmpty(GymInfo.IdCanaleYouTube);
                HasWebsite = !string.IsNullOrEmpty(GymInfo.LinkSito);
            }
            catch (Exception) { }
        }

        [RelayCommand]
        async Task OpenContact(string contactType)
        {
            // Keys are exact, case-sensitive literals, and a key with no matching case does
            // nothing.
            switch (contactType)
            {
                case "phone":
                    // Devices without a dialer show an alert instead of placing a call.
                    if (PhoneDialer.Default.IsSupported)
                        PhoneDialer.Default.Open(GymInfo.Telefono!);
                    else
                        await Application.Current!.MainPage!.DisplayAlert("Error", AppResources.UnableCall, "OK");
                    break;

                case "email":
                    if (Microsoft.Maui.ApplicationModel.Communication.Email.Default.IsComposeSupported)
                    {
                        // The draft opens with fixed subject and body text and is addressed only
                        // to the club's email.
                        string subject = "Subject";
                        string body = "Message";
                        string[] recipients = new[] { GymInfo.EmailPalestra! };

                        var message = new Microsoft.Maui.ApplicationModel.Communication.EmailMessage
                        {
                            Subject = subject,
                            Body = body,
                            BodyFormat = Microsoft.Maui.ApplicationModel.Communication.EmailBodyFormat.PlainText,
                            To = new List<string>(recipients)
                        };

                        await Microsoft.Maui.ApplicationModel.Communication.Email.Default.ComposeAsync(message);
                    }
                    else
                        await Application.Current!.MainPage!.DisplayAlert("Error", AppResources.UnableEmail, "OK");
                    break;

                case "whatsapp":
                    // The stored WhatsApp number is inserted into the URL as it is, with a fixed
                    // greeting as prefilled text.
                    OpenUrl($"whatsapp://send?phone={GymInfo.WhatsappNumero}&text=Buongiorno");
                    break;

                case "facebook":
                    OpenUrl(GymInfo.FacebookLink!);
                    break;

                case "instagram":
                    OpenUrl(GymInfo.LinkInstagram!);
                    break;

                case "website":
                    OpenUrl(GymInfo.LinkSito!);
                    break;
            }
        }

        /// <summary>
        /// Declared async void, so callers don't await it. A launch failure is caught here and
        /// shown as an alert rather than reaching OpenContact.
        /// </summary>
        private async void OpenUrl(string uri)
        {
            try
            {
                await Launcher.CanOpenAsync(uri);
                await Launcher.OpenAsync(uri);
            }
            catch (Exception) { await Application.Current!.MainPage!.DisplayAlert("Error", AppResources.UnableContact, "OK"); }
        }
    }
}
