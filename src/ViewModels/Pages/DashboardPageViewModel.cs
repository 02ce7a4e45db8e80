/*
 * Loads the dashboard's data in order (user details, gym info, activities, calendars), then tells
 * the menu through the weak-reference messenger which entries to show. ShowPage reads the
 * calendars that SyncDataAsync fills, so until a sync has run it navigates to the requested route
 * unchanged.
 */
using System;
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class DashboardPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private bool _isProfileOpen;

        [ObservableProperty]
        private User _userInfo;

        [ObservableProperty]
        private string _gymName;

        [ObservableProperty]
        private bool _hasCalendars;

        /// <summary>
        /// Null until SyncDataAsync completes; both the menu message and ShowPage's route choice
        /// read it.
        /// </summary>
        List<Calendar> calendars;

        /// <summary>
        /// UserInfo is copied from App.UserDetails at construction and again on every sync, so a
        /// new login shows the new user.
        /// </summary>
        public DashboardPageViewModel()
        {
            Title = AppResources.Dashboard.ToUpper();
            UserInfo = App.UserDetails;
        }
        public async Task SyncDataAsync()
        {
            try
            {
                UserInfo = App.UserDetails;
                // Must finish before GymName is built and before the QR flag is computed, since
                // both read App.GymInfo.
                await DataService.GetGymInfoAsync();

                // Attività
                await DataService.GetActivitiesAsync();

                // Info palestra
                GymName = $": {App.GymInfo?.NomePalestra}";

                //Corsi per pagina corsi
                calendars = await DataService.GetCalendarsAsync();
                // True for one or more calendars, while the message's HasCalendars below needs
                // more than one.
                HasCalendars = calendars != null && calendars.Count > 0;

                // Notifico che l'utente è loggato per caricare il menu
                WeakReferenceMessenger.Default.Send(new MenuItemsInfo
                {
                    HasQRCode      = App.GymInfo != null && App.GymInfo.Qrcode,
                    HasCoursesList = calendars != null,
                    HasCalendar    = calendars != null && calendars.Count == 1,
                    HasCalendars   = calendars != null && calendars.Count > 1
                });
            }
            catch (Exception)
            {
            }
        }
        [RelayCommand]
        async Task ShowPage(string option)
        {
            // With three calendars a request for CalendarPage becomes CalendarsPage; with one
            // calendar the route is kept.
            if (option == "CalendarPage" && calendars != null && calendars.Count > 1)
            {
                option = "CalendarsPage";
            }

            await Shell.Current.GoToAsync($"//{option}");
        }
    }
}
