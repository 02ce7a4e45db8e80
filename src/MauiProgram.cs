/*
 * Builds the app by registering App, the community toolkit, maps and Syncfusion. It then adds the
 * shell, pages and view models to the dependency container, so their constructors get their
 * arguments injected.
 */
using ClubManagerPRO.ViewModels;
using ClubManagerPRO.ViewModels.Details;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.ViewModels.Startup;
using ClubManagerPRO.Views.Details;
using ClubManagerPRO.Views.Pages;
using ClubManagerPRO.Views.Startup;
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Maps;
using Syncfusion.Maui.Core.Hosting;

namespace ClubManagerPRO;

public static class MauiProgram
{
   public static MauiApp CreateMauiApp()
   {
      var builder = MauiApp.CreateBuilder();
      // UseMauiApp<App> has the container construct App, which is how App's constructor receives
      // the AppShell registered below.
      builder
         .UseMauiApp<App>()
         .UseMauiCommunityToolkit()
         .UseMauiMaps()
         .ConfigureSyncfusionCore();

      // The shell and its view model are singletons, so every resolve returns the same shell and
      // the same view model bound to it.
      builder.Services.AddSingleton<AppShellViewModel>();
      builder.Services.AddSingleton<AppShell>();

      // Pages and most view models are transient: each resolve creates a new instance, so their
      // state does not carry over when a page is resolved again.
      builder.Services.AddTransient<LoadingPage>();
      builder.Services.AddTransient<LoginPage>();
      builder.Services.AddTransient<LoginPageViewModel>();
      builder.Services.AddTransient<DashboardPage>();
      builder.Services.AddTransient<DashboardPageViewModel>();
      builder.Services.AddTransient<CalendarsPage>();
      builder.Services.AddTransient<CalendarsPageViewModel>();
      builder.Services.AddTransient<CalendarPage>();
      builder.Services.AddTransient<CalendarPageViewModel>();
      builder.Services.AddTransient<CoursesPage>();
      builder.Services.AddTransient<CoursesPageViewModel>();
      builder.Services.AddTransient<ReservationsPage>();
      builder.Services.AddTransient<ReservationsPageViewModel>();
      builder.Services.AddTransient<SubscriptionsPage>();
      // A singleton among transients: every SubscriptionsPage receives the same view model, so its
      // state persists across visits. PromotionsPageViewModel below is registered the same way.
      builder.Services.AddSingleton<SubscriptionsPageViewModel>();
      builder.Services.AddTransient<PaymentModalPage>();
      builder.Services.AddTransient<PaymentsPage>();
      builder.Services.AddTransient<PaymentsPageViewModel>();
      builder.Services.AddTransient<CertificatesPage>();
      builder.Services.AddTransient<CertificatesPageViewModel>();
      builder.Services.AddTransient<EventsPage>();
      builder.Services.AddTransient<EventsPageViewModel>();
      builder.Services.AddTransient<NewsPage>();
      builder.Services.AddTransient<NewsPageViewModel>();
      builder.Services.AddTransient<PromotionsPage>();
      builder.Services.AddSingleton<PromotionsPageViewModel>();
      builder.Services.AddTransient<NotificationsPage>();
      builder.Services.AddTransient<NotificationsPageViewModel>();
      builder.Services.AddTransient<StaffPage>();
      builder.Services.AddTransient<StaffPageViewModel>();
      builder.Services.AddTransient<InfoPalestraPage>();
      builder.Services.AddTransient<InfoPalestraPageViewModel>();
      builder.Services.AddTransient<ContactsPage>();
      builder.Services.AddTransient<ContactsPageViewModel>();
      builder.Services.AddTransient<WodDetailPage>();
      builder.Services.AddTransient<WodDetailPageViewModel>();
      builder.Services.AddTransient<WodHistoryPage>();
      builder.Services.AddTransient<WodHistoryPageViewModel>();
      // QRCodePage has no view model registered next to it.
      builder.Services.AddTransient<QRCodePage>();
      builder.Services.AddTransient<SettingsPage>();
      builder.Services.AddTransient<SettingsPageViewModel>();

      // All registrations must come before Build; the service collection cannot be changed after
      // the provider is built.
      return builder.Build();
   }
}
