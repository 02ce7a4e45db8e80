/*
 * Loads the workout of the day for the date received through Shell navigation, and sets NoContent
 * when there is nothing to show. WodHistoryPageViewModel navigates here with WodDate taken from
 * the tapped wod; without a date the current day is used.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace ClubManagerPRO.ViewModels.Details
{
    [QueryProperty(nameof(WodDate), nameof(WodDate))]
    public partial class WodDetailPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private string _wodDate;

        [ObservableProperty]
        private Wod? _wodDetails = new();

        public WodDetailPageViewModel()
        {
            // Initialising some properties.
            Title = string.Empty;
        }

        #region Commands

        // -> Occurs when the WodDetailPage is shown. Load info about the wod at the specified date.
        [RelayCommand]
        private async Task Appearing()
        {
            try
            {
                // Clearing the old details first keeps the previous wod from showing while the new
                // one loads.
                WodDetails = null;
                NoContent = false;
                // The load is queued on the UI dispatcher, so the outer await ends once the work
                // is queued, not when the data arrives. Errors inside the queued lambda are caught
                // only by the inner try.
                await Task.Run(() =>
                {
                    Application.Current?.Dispatcher.Dispatch(async () =>
                    {
                        try
                        {
                            // A WodDate string that DateOnly.Parse rejects lands in the inner
                            // catch and sets NoContent.
                            WodDetails = await DataService.GetWodAsync(WodDate != null ? DateOnly.Parse(WodDate) : DateOnly.FromDateTime(DateTime.Now));

                            if (WodDetails == null)
                            {
                                NoContent = true;
                            }
                        }
                        catch (Exception)
                        {
                            NoContent = true;
                        }
                    });
                });
            }
            catch (Exception)
            {
                NoContent = true;
            }
        }
        #endregion
    }
}
