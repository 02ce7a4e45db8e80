/*
 * Fetches notifications once, when the page view model is built, and exposes them as a bindable
 * list.
 */
using System;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class NotificationsPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        ObservableCollection<Notification> _notificationsList = new ObservableCollection<Notification>();

        public NotificationsPageViewModel()
        {
            Title = AppResources.DrawerNotifiche.ToUpper();

            Init();
        }
        /// <summary>
        /// Called from the constructor without awaiting, so the constructor returns with an empty
        /// list and the full list is swapped in when the fetch completes.
        /// </summary>
        async void Init()
        {
            try
            {
                var notifications = await DataService.GetNotificationsAsync();
                NotificationsList = new ObservableCollection<Notification>(notifications);
            }
            catch (Exception)
            {
            }
        }
    }
}
