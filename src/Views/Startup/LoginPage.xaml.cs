/*
 * Login page bound to the view model passed to its constructor.
 */
using ClubManagerPRO.ViewModels.Startup;

namespace ClubManagerPRO.Views.Startup;

public partial class LoginPage : ContentPage
{
   public LoginPage(LoginPageViewModel loginPageViewModel)
   {
      InitializeComponent();
      BindingContext = loginPageViewModel;
   }
}
