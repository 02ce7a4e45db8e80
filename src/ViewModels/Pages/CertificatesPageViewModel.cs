using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class CertificatesPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private ObservableCollection<Certificate> _certificatesList = [];

        public CertificatesPageViewModel()
        {
            Title = AppResources.DrawerCertificati.ToUpper();

            Init();
        }

        /// <summary>
        /// async void so the constructor can start loading; errors are swallowed and IsBusy is
        /// always reset in finally.
        /// </summary>
        public async void Init()
        {
            try
            {
                var certificates = await DataService.GetCertificatesAsync(true);
                foreach (var c in certificates)
                {
                    // A certificate is active only if its end date is after today in UTC; one
                    // ending today counts as expired.
                    var state = c.DataFine > DateOnly.FromDateTime(DateTime.UtcNow) ? Constants.StateSubscription.Active : Constants.StateSubscription.Expired;
                    c.StatoLbl = state == Constants.StateSubscription.Active ? AppResources.Active : AppResources.Expired;
                    // The colour is looked up by the same state in the app resources; if the key
                    // is absent the certificate keeps its default colour.
                    if (Application.Current!.Resources.TryGetValue(Constants.ColoriStatoAbbonamento[(int)state], out object? color))
                        c.Colore = (Color)color;
                    CertificatesList.Add(c);
                }
            }
            catch (Exception) { return; }
            finally { IsBusy = false; }
        }
    }
}
