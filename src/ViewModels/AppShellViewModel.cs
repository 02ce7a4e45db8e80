
/*
 * Controls which shell menu entries are shown and handles sign-out. The four flags are overwritten
 * together whenever a MenuItemsInfo message arrives through the messenger. Sign-out clears the
 * in-memory user and gym info, the preferences and the local database, then navigates to the login
 * page.
 */
namespace ClubManagerPRO.ViewModels;

public partial class AppShellViewModel : BaseViewModel
{
   #region Relay Properties

   [ObservableProperty]
   private bool hasQRCode;

   [ObservableProperty]
   private bool hasCoursesList;

   [ObservableProperty]
   private bool hasCalendar;

   [ObservableProperty]
   private bool hasCalendars;

   #endregion Relay Properties

   public AppShellViewModel()
   {
      // The default weak-reference messenger does not keep this view model alive, and each message
      // is passed to the handler below.
      WeakReferenceMessenger.Default.Register<MenuItemsInfo>(this, (r, m) =>
      {
         HandleMenuItemsInfoMessage(r, m);
      });
   }

   void HandleMenuItemsInfoMessage(object recipient, MenuItemsInfo message)
   {
      // Process the message and update UI properties
      HasQRCode = message.HasQRCode;
      HasCoursesList = message.HasCoursesList;
      HasCalendar = message.HasCalendar;
      HasCalendars = message.HasCalendars;
   }

   [RelayCommand]
   private async Task SignOut()
   {
      // Every piece of local state is cleared before navigation, so the login page starts with no
      // stored session.
      App.UserDetails = null;
      App.GymInfo = null;

      Preferences.Clear();

      DataService.EraseDB();

      await Shell.Current.GoToAsync("//LoginPage");
   }
}
