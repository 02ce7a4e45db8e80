/*
 * Startup page that creates its own view model as binding context.
 */
using ClubManagerPRO.ViewModels.Startup;

namespace ClubManagerPRO.Views.Startup;

public partial class LoadingPage : ContentPage
{
   public LoadingPage()
   {
      InitializeComponent();
      BindingContext = new LoadingPageViewModel();
   }
}
