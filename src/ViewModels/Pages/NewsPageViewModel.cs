/*
 * Shows gym news as expandable cards: Appearing replaces the list with fresh items from
 * DataService, and Tap shows or hides one card's description.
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
    public partial class NewsPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        ObservableCollection<CommunicationViewModel> _newsList = new ObservableCollection<CommunicationViewModel>();

        public NewsPageViewModel()
        {
            Title = AppResources.DrawerNews.ToUpper();
        }

        [RelayCommand]
        async Task Appearing()
        {
            try
            {
                // Replaced on each appearance so items from earlier visits are not kept.
                NewsList = new ObservableCollection<CommunicationViewModel>();
                var communications = await DataService.GetNewsAsync();

                await Task.Run(() =>
                {
                    // Adds run on the dispatcher so the bound list changes on the UI thread.
                    Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        foreach (var c in communications)
                        {
                            // News cards carry only a short-date Data and start collapsed; unlike
                            // events, they have no times, place or booking state.
                            NewsList.Add(new CommunicationViewModel
                            {
                                Id = c.IdNews,
                                Titolo = c.Titolo,
                                Foto = c.Foto,
                                Data = c.DataInizio.ToString("d"),
                                Descrizione = c.Descrizione,
                                IsDescVisible = false,
                                IconDescButton = "〉"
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
                // Flips visibility first, then picks the icon string from the new value, so icon
                // and description stay in step.
                c.IsDescVisible = !c.IsDescVisible;
                c.IconDescButton = c.IsDescVisible ? "\uF078" : "〉";
            });
        }
    }
}
