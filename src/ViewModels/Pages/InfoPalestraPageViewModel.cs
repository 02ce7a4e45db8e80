/*
 * Exposes App.GymInfo to the contact page and fills in a default photo name and a default
 * description when those fields are missing.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class InfoPalestraPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        public GymInfo _gymInfo;

        public InfoPalestraPageViewModel()
        {
            Title = AppResources.DrawerContatti.ToUpper();

            Init();
        }
        void Init()
        {
            try
            {
                GymInfo = App.GymInfo;
                GymInfo.Foto     ??= "chi_siamo.jpg";
                // Both null and empty descriptions fall back to the localized about-us text.
                GymInfo.ChiSiamo   = !string.IsNullOrEmpty(GymInfo.ChiSiamo) ? GymInfo.ChiSiamo : AppResources.AboutUs;
            }
            catch (Exception)
            {
            }
        }
    }
}
