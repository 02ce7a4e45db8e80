using ClubManagerPRO.ViewModels;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.ViewModels.Startup;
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
      builder
         .UseMauiApp<App>()
         .UseMauiCommunityToolkit()
         .UseMauiMaps()
         .ConfigureSyncfusionCore();

      builder.Services.AddSingleton<AppShellViewModel>();
      builder.Services.AddSingleton<AppShell>();

      builder.Services.AddTransient<LoadingPage>();
      builder.Services.AddTransient<LoginPage>();
      builder.Services.AddTransient<LoginPageViewModel>();
      builder.Services.AddTransient<DashboardPage>();
      builder.Services.AddTransient<DashboardPageViewModel>();

      return builder.Build();
   }
}
