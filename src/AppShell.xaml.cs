/*
 * Sets the shell's view model as its binding context and registers three detail pages as routes,
 * so navigating by each page type's name finds that page.
 */
using ClubManagerPRO.ViewModels;
using ClubManagerPRO.Views.Details;
using ClubManagerPRO.Views.Pages;

namespace ClubManagerPRO;

public partial class AppShell : Shell
{
   public AppShell(AppShellViewModel appShellViewModel)
   {
      InitializeComponent();
      BindingContext = appShellViewModel;

      Routing.RegisterRoute(nameof(WodDetailPage), typeof(WodDetailPage));
      Routing.RegisterRoute(nameof(CalendarPage), typeof(CalendarPage));
      Routing.RegisterRoute(nameof(PaymentModalPage), typeof(PaymentModalPage));
   }
}
