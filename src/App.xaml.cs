/*
 * Keeps the signed-in user and gym details in static properties shared app-wide. It receives the
 * shell through dependency injection and shows it as the window's page. It can also pass this
 * device's messaging token to DataService.SetUserNotificationId.
 */
using Plugin.Firebase.CloudMessaging;

namespace ClubManagerPRO;

public partial class App : Application
{
   public static User UserDetails { get; set; }

   public static GymInfo GymInfo { get; set; }

   private readonly AppShell _appShell;

   public App(AppShell appShell)
   {
      InitializeComponent();
      _appShell = appShell;

      PreferencesManager.GetGymInfo();
   }

   protected override Window CreateWindow(IActivationState activationState)
   {
      return new Window(_appShell);
   }

   /// <summary>
   /// Registers this device's push token with the club's server; false when anything fails.
   /// </summary>
   public async Task<bool> AwaitFcmTokenRetrieval()
   {
      try
      {
         // Failures here or in the two calls after it all end in the catch, so callers get false
         // rather than an exception.
         await CrossFirebaseCloudMessaging.Current.CheckIfValidAsync();

         var token = await CrossFirebaseCloudMessaging.Current.GetTokenAsync();

         return await DataService.SetUserNotificationId(token);
      }
      catch (Exception ex)
      {
         System.Console.WriteLine($"ERROR: {ex.Message}");
         return false;
      }
   }
}
