using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;
using ClubManagerPRO.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Graphics.Platform;
using System.Globalization;
#if IOS
using UIKit;
#endif

namespace ClubManagerPRO.Views.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CalendarPage : ContentPage
{
    private bool IsProgressStarted;

    DataTemplate CreateBusyTemplate(bool enabled)
    {
        return new DataTemplate(() =>
        {
            var isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;

            return new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = isTablet ? 300 : 150,
                WidthRequest = isTablet ? 300 : 150,
                CornerRadius = isTablet ? 50 : 25,
                Content = new SfBusyIndicator
                {
                    HeightRequest = 150,
                    WidthRequest = 150,
                    IsRunning = true,
                    IndicatorColor = (Color)Application.Current!.Resources["Primary"],
                    TextColor = (Color)Application.Current.Resources["Tertiary"],
                    Title = new TranslateExtension { Text = "Loading" }.ProvideValue(null),
                }
            };
        });
    }
    private void OnFilterButtonClicked(object? sender, EventArgs e)
    {
    }
    private void OnTabTaped(object? sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
    }
    private bool recreateRenderer = false;
}
