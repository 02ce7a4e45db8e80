/*
 * Chooses the start page when the view model is built. Without a stored user, or with a zero
 * registration id, it goes to login. Otherwise it fetches the user from the server, keeps the
 * local tokens and credentials, saves the result and opens the dashboard. Any failure removes the
 * stored details and returns to login.
 */
namespace ClubManagerPRO.ViewModels.Startup;

public class LoadingPageViewModel
{
   #region Costruttore

   public LoadingPageViewModel()
   {
      // The async void method is not awaited, so the constructor returns before navigation
      // happens.
      CheckUserLoginDetails();
   }

   #endregion

   #region Metodi

   /// <summary>
   /// Controlla i dettagli memorizzati nelle preferenze, se si prosegue
   /// </summary>
   private async void CheckUserLoginDetails()
   {
      // Because || short-circuits, UserDetails is read only when GetCurrentUser returned true.
      if (!PreferencesManager.GetCurrentUser() ||
            App.UserDetails.IdDatiRegistrazione == 0)

      {
         await Shell.Current.GoToAsync("//LoginPage");
      }
      else
      {
         try
         {
            string response = await RestService.GetUserAsync();

            // An empty response skips the update, but the dashboard still opens with the stored
            // user.
            if (!string.IsNullOrEmpty(response))
            {
               var result = JsonConvert.DeserializeObject<User>(response);

               // Copies tokens and credentials from the stored user onto the fetched one, so the
               // saved user keeps the locally held values.
               result.AccessToken = App.UserDetails.AccessToken;
               result.RefreshToken = App.UserDetails.RefreshToken;
               result.Username = App.UserDetails.Username;
               result.Password = App.UserDetails.Password;

               PreferencesManager.SetCurrentUser(result);
            }
         }
         catch (Exception ex)
         {
            Preferences.Remove("UserDetails");

            System.Console.WriteLine($"ERROR: {ex.Message}");

            await Shell.Current.GoToAsync("//LoginPage");

            return;
         }

         await Shell.Current.GoToAsync("//DashboardPage");
      }
   }

   #endregion
}
