/*
 * Loads the club's calendars into a bindable list when the page appears and, when one is tapped,
 * navigates to the calendar page, passing that calendar's id.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class CalendarsPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private ObservableCollection<Calendar> _calendarsList = [];

        public CalendarsPageViewModel()
        {
            Title = Resources.Languages.AppResources.DrawerOrari.ToUpper();
        }

        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                await Task.Run(() =>
                {
                    // The fetch and the list assignment run on the UI dispatcher, so CalendarsList
                    // is replaced on the main thread. Any failure is swallowed and leaves the
                    // previous list as it was.
                    Application.Current?.Dispatcher.Dispatch(async () =>
                    {
                        try
                        {
                            var calendars = await DataService.GetCalendarsAsync();
                            // Assigning a new collection raises change notification for
                            // CalendarsList, so the view rebinds to the full set.
                            CalendarsList = [.. calendars];
                        }
                        catch (Exception) { }
                    });
                });
            }
            catch (Exception) { }
        }

        [RelayCommand]
        private async Task Tap(Calendar c)
        {
            // The target page receives the id as a string under the key "CalendarId".
            Dictionary<string, object> parameters = new()
            {
                { "CalendarId", c.IdCalendario.ToString() },
            };

            await Shell.Current.GoToAsync("CalendarPage", true, parameters);
        }
    }
}
