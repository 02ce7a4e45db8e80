/*
 * Deletes the account through DataService and, on success, clears App.UserDetails and App.GymInfo,
 * every preference and the local database, then navigates to the login route. On failure, it shows
 * a warning popup through the BaseViewModel popup properties.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.Views;
using CommunityToolkit.Maui.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;
using Plugin.Firebase.CloudMessaging;
using Realms;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class SettingsPageViewModel : BaseViewModel 
{
    [ObservableProperty]
    private string _version;

    public SettingsPageViewModel()
	{
		Title = Resources.Languages.AppResources.DrawerSettings.ToUpper();
		Version = AppInfo.Current.VersionString;
    }


    [RelayCommand]
    private async Task RemoveAccount() 
    {
        // Ignores taps while a removal is already running.
        if (IsBusy)
            return;
        try
        {
            IsBusy = true;
            await Task.Delay(500);

            // Runs synchronously on the calling thread; the earlier delay only lets the busy
            // indicator appear first.
            bool result = DataService.DeleteUser();

            if (result)
            {
                
                App.UserDetails = null;
                App.GymInfo = null;
                Preferences.Clear();
                DataService.EraseDB();
                // Called after local data has been wiped, so nothing from the removed account is
                // left when the login page opens.
                await Shell.Current.GoToAsync("//LoginPage");
            }
            else
            {
                TitleMsg = Resources.Languages.AppResources.Warning;
                TextMsg = Resources.Languages.AppResources.SignUpError;
                IsPopupOpen = true;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("ERROR: " + ex.Message);
        }
        finally
        {
            IsBusy = false;
        }
    }
    [RelayCommand]
    private void OkBtn() => IsPopupOpen = false;

}
