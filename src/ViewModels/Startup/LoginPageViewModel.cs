/*
 * Validates the entered credentials and authenticates them. On success it waits for the
 * notification token, loads the gym configuration and opens the dashboard. On failure it shows a
 * toast and clears the password. IsBusy blocks repeated taps while a login is running.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Startup;

public partial class LoginPageViewModel : BaseViewModel
{
   #region Variabili

   [ObservableProperty]
   private string username;

   [ObservableProperty]
   private string password;

   [ObservableProperty]
   private string usernameErrorMessage;

   [ObservableProperty]
   private string passwordErrorMessage;

   #endregion

   #region Metodi

   [RelayCommand]
   private async Task Login()
   {
      // Ignores the command while a previous login is still in progress.
      if (IsBusy)
         return;

      // Clears both error messages first, so only errors from this attempt are shown.
      UsernameErrorMessage = PasswordErrorMessage = string.Empty;

      if (Validate())
      {
         IsBusy = true;

         try
         {
            await Task.Delay(500);

            bool isLoggedIn = await DataService.AuthenticateUser(Username, Password);

            if (isLoggedIn)
            {
               // qui va inizializzato firebase                    
               bool isTokenAvailable = await ((App)Application.Current).AwaitFcmTokenRetrieval();

               // A missing notification token only triggers a warning toast, and login still
               // continues.
               if (!isTokenAvailable)
               {
                  var toast = Toast.Make(AppResources.NotificationFailed, ToastDuration.Long, 14);

                  await toast.Show();
               }

               // Recupera configurazioni gym
               await DataService.GetGymInfoAsync();

               await Shell.Current.GoToAsync("//DashboardPage");
            }
            else
            {
               var toast = Toast.Make(AppResources.LoginFailed, ToastDuration.Long, 14);

               await toast.Show();

               Password = string.Empty;
            }
         }
         catch (Exception ex)
         {
            System.Console.WriteLine($"ERROR: {ex.Message}");
         }
         finally
         {
            IsBusy = false;
         }
      }
   }

   /// <summary>
   /// Stops at the first empty field, so at most one message is set. For example, if both fields
   /// are empty, only UsernameErrorMessage is filled.
   /// </summary>
   private bool Validate()
   {
      if (string.IsNullOrEmpty(Username))
      {
         UsernameErrorMessage = AppResources.InputRequiredError;
         return false;
      }

      if (string.IsNullOrEmpty(Password))
      {
         PasswordErrorMessage = AppResources.InputRequiredError;
         return false;
      }

      return true;
   }

   #endregion
}
