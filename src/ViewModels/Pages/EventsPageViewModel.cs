/*
 * Shows the gym's events as expandable cards and lets the user book one or cancel a booking
 * through a confirmation popup. Appearing rebuilds the list from DataService, and Tap toggles a
 * card's description. Confirm stores the chosen event and opens the popup with wording that
 * depends on its booking state. Decline closes the popup and forgets the event, and Book sends the
 * request for the stored event, so Book acts on whatever Confirm last selected.
 */
using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Services;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class EventsPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private bool _isConfirmPopupOpen;

        [ObservableProperty]
        private string _confirmReservations;

        [ObservableProperty]
        private string _confirmationBtnMsg;

        [ObservableProperty]
        private ObservableCollection<CommunicationViewModel> _eventsList = new ObservableCollection<CommunicationViewModel>();

        /// <summary>
        /// Set by Confirm and cleared by Decline; Book reads it.
        /// </summary>
        private CommunicationViewModel eventSelected;

        public EventsPageViewModel()
        {
            Title = AppResources.DrawerEventi.ToUpper();
        }

        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                // A fresh collection each time, so returning to the page does not append
                // duplicates.
                EventsList = new ObservableCollection<CommunicationViewModel>();
                var communications = await DataService.GetEventsAsync();

                await Task.Run(() =>
                {
                    // Items are added on the dispatcher so collection changes reach bound views on
                    // the UI thread.
                    Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        foreach (var c in communications)
                        {
                            // Ora joins the two times: a start of 09:00 and an end of 10:30 give
                            // "09:00 - 10:30", and an end of 10:30 alone gives " - 10:30". An
                            // event counts as not booked unless StatoPrenotazione is exactly 1.
                            EventsList.Add(new CommunicationViewModel
                            {
                                Id          = c.IdEvento,
                                Titolo      = c.Titolo,
                                Foto        = c.Foto,
                                Data        = $"{c.DataInizio:d} - {c.DataFine:d}",
                                Ora         = (c.OraInizio.HasValue ? c.OraInizio.Value.ToString("HH:mm") : string.Empty) +
                                              (c.OraFine.HasValue ? " - " + c.OraFine.Value.ToString("HH:mm") : string.Empty),
                                Descrizione = c.Descrizione,
                                Luogo       = c.Luogo,
                                IsDescVisible = false,
                                IconDescButton = "〉",
                                HasTimes    = c.OraInizio != null || c.OraFine != null,
                                HasPlace    = c.Luogo != null,
                                IsNotBooked = c.StatoPrenotazione != 1
                            });
                        }
                    });
                });
            }
            catch (Exception)
            {
            }
        }
        [RelayCommand]
        void Tap(CommunicationViewModel c)
        {
            Application.Current?.Dispatcher.Dispatch(() =>
            {
                c.IsDescVisible = !c.IsDescVisible;
                // The icon string is picked from the new visibility, so the icon and the
                // description always change together.
                c.IconDescButton = c.IsDescVisible ? "\uF078" : "〉";
            });
        }
        [RelayCommand]
        void Confirm(CommunicationViewModel c)
        {
            // IsNotBooked decides whether the popup asks to cancel an existing booking or to make
            // a new one.
            if (!c.IsNotBooked)
            {
                ConfirmReservations = AppResources.CancelEventMsg;
                ConfirmationBtnMsg = AppResources.ConfirmCancellation;
            }
            else
            {
                ConfirmReservations = AppResources.BookEventMsg;
                ConfirmationBtnMsg = AppResources.ConfirmationReservation;
            }
            IsConfirmPopupOpen = true;
            eventSelected = c;
        }
        [RelayCommand]
        void Decline()
        {
            IsConfirmPopupOpen = false;
            eventSelected = null;
        }
        [RelayCommand]
        async Task Book()
        {
            // Ignores taps while a request is in flight, so one confirmation sends at most one
            // request.
            if (IsBusy)
                return;

            IsConfirmPopupOpen = false;
            IsBusy = true;

            try
            {
            await Task.Run(async () =>
            {
                // Sends 1 when the stored event is not booked and 2 when it is; a true reply flips
                // IsNotBooked, and a false one opens the error popup on the dispatcher.
                var rispostaPrenotazione = await DataService.PostBookEvent(eventSelected.Id, eventSelected.IsNotBooked ? 1 : 2);
                if (rispostaPrenotazione)
                    eventSelected.IsNotBooked = !eventSelected.IsNotBooked;
                else
                {
                    Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        IsPopupOpen = true;
                    });
                }
            });
            }
            catch (Exception)
            {
                IsPopupOpen = true;
            }
            finally
            {
                // IsBusy is cleared after the call returns or fails.
                IsBusy = false;
            }
        }
    }
}
