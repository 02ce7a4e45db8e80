using ClubManagerPRO.ViewModels;

namespace ClubManagerPRO;

public partial class AppShell : Shell
{
   public AppShell(AppShellViewModel appShellViewModel)
   {
      InitializeComponent();
      BindingContext = appShellViewModel;
   }
}
