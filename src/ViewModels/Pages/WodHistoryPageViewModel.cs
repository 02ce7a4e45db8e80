/*
 * Shows every published workout and opens the detail page for the one tapped. Appearing replaces
 * WodList with what DataService returns, or with an empty list when the request fails. Tap passes
 * the wod's date as the WodDate query parameter, which WodDetailPageViewModel reads.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class WodHistoryPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private ObservableCollection<Wod> _wodList = new();

        public WodHistoryPageViewModel()
        {
            // Initialising some properties.
            Title = AppResources.DrawerCronologiaWod.ToUpper();
        }

        #region Commands

        //-> Occurs when the WodHistoryPage is shown.
        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                await Task.Run(() =>
                {
                    // Queued on the UI dispatcher, so the outer await does not wait for the
                    // download, and errors raised inside the queued lambda are not caught by the
                    // surrounding try.
                    Application.Current?.Dispatcher.Dispatch(async () =>
                    {
                        List<Wod>? wodHistory = await DataService.GetAllWodAsync();
                        // A new collection is assigned instead of clearing and refilling the old
                        // one, so the view gets a single change notification.
                        WodList = new ObservableCollection<Wod>(wodHistory ?? new List<Wod>());
                    });
                });
            }
            catch (Exception) { }
        }

        //-> Occurs when the user tapped a wod.
        [RelayCommand]
        private async Task Tap(Wod wod)
        {
            // The key must match the QueryProperty name on WodDetailPageViewModel, or the date is
            // not delivered.
            Dictionary<string, object> param = new()
            {
                { "WodDate", wod.DataPubblicazione.ToString() }
            };

            await Shell.Current.GoToAsync("WodDetailPage", true, param);
        }
        #endregion
    }
}
