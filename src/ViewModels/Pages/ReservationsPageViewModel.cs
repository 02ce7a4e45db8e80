/*
 * Loads reservations from DataService, adds course, date, room, status name and status colour to
 * each, and lets the user pick cancellable ones to cancel in one batch. Appearing fills
 * Reservations and also stores courses and lessons; CheckErasability reads courses to find each
 * course's cancellation deadline, so Appearing has to complete a load before any row can be
 * selected. ListViewSelectionChanged moves rows in and out of SelectedLessons, ShowConfirmView
 * opens the confirmation list, and DeleteRes sends a single PUT that marks each selected
 * reservation as cancelled and then reloads with a confirmation popup. Messages go through
 * TitleMsg, TextMsg and IsPopupOpen from BaseViewModel.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.Views;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Animations;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Firebase.CloudMessaging;
using System.Net.Http.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class ReservationsPageViewModel : BaseViewModel
{
    [ObservableProperty]
    private ObservableCollection<Reservation> _reservations;

    [ObservableProperty]
    private bool _isRefreshing;

    [ObservableProperty]
    private bool _isSelectedLessonsListOpen;

    [ObservableProperty]
    private ObservableCollection<Reservation> _selectedLessons = new ObservableCollection<Reservation>();

    /// <summary>
    /// Set only in Appearing, and only when reservations came back non-null; CheckErasability looks
    /// up the selected reservation's course here.
    /// </summary>
    List<Course> courses;
    List<Lesson> lessons;
    public ReservationsPageViewModel()
    {
        Title = AppResources.DrawerPrenotazioni.ToUpper();
    }
    public async Task Appearing(bool popup = false)
    {
        try
        {
            // Replaced before the awaits, so the list shows empty while loading and each reload
            // starts from a fresh collection instead of appending.
            Reservations = new ObservableCollection<Reservation>();
            var reservations = await DataService.GetReservationsAsync();

            if (reservations != null)
            {
                courses = await DataService.GetCoursesAsync();
                lessons = await DataService.GetLessonsAsync();

                await Task.Run(() =>
                {
                    // Sorted ascending by the numeric status code, so reservations with the same
                    // status appear together.
                    reservations = reservations.OrderBy(r => r.StatoPrenotazione).ToList();
                    // Dispatch only queues the loop on the UI thread and returns at once, so the
                    // awaited Task.Run and IsRefreshing = false can finish before any row has been
                    // added.
                    Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        try
                        {
                            foreach (var reservation in reservations)
                            {
                                var course = courses.Find(c => c.IdCorso == reservation.IdCorso);
                                reservation.Corso = course?.Corso;
                                // Day, full month name in the current culture and four-digit year,
                                // then the 24-hour start time, joined by " - ".
                                reservation.DataLezione = $"{reservation.DataPrenotazione:dd MMMM yyyy} - {reservation.OraInizio:HH:mm}";
                                reservation.ThumbnailCorso = course?.ThumbnailFoto;
                                reservation.Sala = lessons.Find(l => l.IdLezione == reservation.IdLezione)?.IdSalaNavigation?.Sala;

                                // StatoPrenotazione indexes both the status names and the colour
                                // resource keys; if it is outside them, the exception ends the
                                // loop and rows added so far stay in the list.
                                reservation.Stato = Constants.StatiPrenotazione[reservation.StatoPrenotazione];
                                // Reset so that a reload after DeleteRes or Decline shows no row
                                // as selected.
                                reservation.IsSelected = false;
                                // The colour is read from application resources by key; if the key
                                // is missing, ColoreStato keeps whatever value it already had.
                                if (Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(Constants.ColoriStatoPrenotazione[reservation.StatoPrenotazione], out var result))
                                {
                                    reservation.ColoreStato = (Color)result;
                                }

                                Reservations.Add(reservation);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    });
                });
            }

            // DeleteRes passes true after a successful cancellation, so the deleted-reservation
            // message appears once the list has been rebuilt.
            if (popup)
            {
                TitleMsg = AppResources.ResDelTitle;
                TextMsg = AppResources.ResDelMsg;
                IsPopupOpen = true;
            }

            // Reached even when the server returns no reservations; a failed load stops the
            // refresh indicator in the catch.
            IsRefreshing = false;
        }
        catch (Exception)
        {
            IsRefreshing = false;
        }
    }

    [RelayCommand]
    private void Refresh()
    {
        try
        {
            // Queues Appearing on the UI thread without awaiting it, so the command returns
            // immediately; errors during the load are handled inside Appearing.
            _ = Task.Run(() =>
            {
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () =>
                {
                    await Appearing();
                });
            });
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns false and opens a warning popup when a cancellation rule fails. It also closes the
    /// confirmation list.
    /// </summary>
    public bool CheckErasability(Reservation r)
    {
        IsSelectedLessonsListOpen = false;
        var serverDT = DataService.GetServerDateTime();
        TimeOnly ora = TimeOnly.FromDateTime(serverDT);

        // The no-cancellation window includes its start and excludes its end: with 13:00–14:00, a
        // server time of 13:00 is blocked and 14:00 is allowed. The check is skipped unless both
        // bounds are set.
        if (App.GymInfo.OraInizioNoCancellazionePrenotazioni is not null &&
            App.GymInfo.OraFineNoCancellazionePrenotazioni is not null &&
            ora >= App.GymInfo.OraInizioNoCancellazionePrenotazioni &&
            ora < App.GymInfo.OraFineNoCancellazionePrenotazioni)
        {
            TitleMsg = AppResources.Warning;
            TextMsg = string.Format(AppResources.ResDelErrorMsg2, App.GymInfo.OraInizioNoCancellazionePrenotazioni, App.GymInfo.OraFineNoCancellazionePrenotazioni);
            IsPopupOpen = true;
            return false;
        }

        var course = courses.Find(c => c.IdCorso == r.IdCorso);
        var intervalTime = serverDT.AddMinutes(Convert.ToDouble(course?.TmpPrenotazioneMaxCancellazione));
        if (r.DataPrenotazione.ToDateTime(r.OraInizio) < intervalTime)
        {
            TitleMsg = AppResources.Warning;
            TextMsg = AppResources.ResDelErrorMsg1;
            IsPopupOpen = true;
            return false;
        }

        return true;
    }

    [RelayCommand]
    private void ListViewSelectionChanged(Reservation reservation)
    {
        // Only Accettato or Prenotato reservations that pass CheckErasability can be selected.
        // Deselecting a row needs no check.
        if (!reservation.IsSelected)
        {
            if ((reservation.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato ||
            reservation.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato)
            && CheckErasability(reservation))
            {           
                reservation.IsSelected = true;
                SelectedLessons.Add(reservation);
            }
        }
        else
        {
            reservation.IsSelected = false;
            SelectedLessons.Remove(reservation);
        }
    }
    public void ShowConfirmView()
    {
        // Guards DeleteRes from being reached with an empty selection, which would send an empty
        // "lezioni" array.
        if (SelectedLessons.Count > 0)
        {
            IsSelectedLessonsListOpen = true;
        }
        else { 
            TitleMsg = AppResources.Warning;
            TextMsg = AppResources.ResDelErrorMsg4;
            IsPopupOpen = true;
        }
    }

    [RelayCommand]
    private async Task DeleteRes()
    {
        IsBusy = true;
        await Task.Delay(500);

        // Builds {"id_fontemodifica":2,"lezioni":[{"id_prenotazione":…,"stato_prenotazione":…}]},
        // with one entry per selected reservation and each set to the cancelled state.
        JArray reservations = new JArray();
        foreach (var r in SelectedLessons)
        {
            reservations.Add(new JObject(
                new JProperty("id_prenotazione", r.IdPrenotazione),
                new JProperty("stato_prenotazione", Constants.StateReservations.Cancelled)
            ));
        }

        JObject put = new JObject(
                new JProperty("id_fontemodifica", 2),
                new JProperty("lezioni", reservations));

        bool result = await DataService.PutReservations(put);
        if (result)
        {
            await Task.Run(() =>
            {
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () =>
                {
                    // Replacing the bound collection resets the selection. The removed rows lose
                    // their IsSelected flag when Appearing rebuilds the list.
                    SelectedLessons = new ObservableCollection<Reservation>();
                    IsSelectedLessonsListOpen = false;
                    await Appearing(true);
                });
            });
        }
        else
        {
            TitleMsg = AppResources.Warning;
            TextMsg = AppResources.ResDelErrorMsg3;
            IsPopupOpen = true;
        }

        // Cleared as soon as the reload has been queued, not when it finishes.
        IsBusy = false;
    }

    [RelayCommand]
    private void Decline() 
    {
        // Flags are cleared before the list is dropped, so no row stays marked as selected.
        foreach (var r in SelectedLessons)
            r.IsSelected = false;
        SelectedLessons = new ObservableCollection<Reservation>();
        IsSelectedLessonsListOpen = false;
    }
    [RelayCommand]
    private void OkBtn() => IsPopupOpen = false;
}
