/*
 * Builds the events page's loading placeholder: a running busy indicator, coloured from the app's
 * Primary and Tertiary resources and titled with the translated "Loading" text, centred inside a
 * frame.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Core;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
    private static View CreateLoadingView()
    {
        var busyIndicator = new SfBusyIndicator
        {
            HeightRequest = 150,
            WidthRequest = 150,
            IsRunning = true,
            IndicatorColor = (Color)Application.Current!.Resources["Primary"],
            TextColor = (Color)Application.Current!.Resources["Tertiary"],
            Title = new TranslateExtension { Text = "Loading" }.ProvideValue(null)
        };

        return new Frame
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
            WidthRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
            CornerRadius = new OnIdiom<float> { Phone = 25, Tablet = 50 },
            Content = busyIndicator
        };
    }
}
