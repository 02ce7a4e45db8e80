/*
 * Builds the courses page's centered loading placeholder: a running busy indicator, coloured from
 * the app's "Primary" and "Tertiary" resources and titled with the translated "Loading" text,
 * inside a frame sized per device idiom.
 */
using CommunityToolkit.Maui.Views;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Services;
using ClubManagerPRO.Extensions;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.Core;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    /// <summary>
    /// Static and stateless, so each call returns a new view tree; both resource casts need those
    /// keys to hold Color values.
    /// </summary>
    private static View CreateLoadingView()
    {
        var busyIndicator = new SfBusyIndicator
        {
            HeightRequest = 150,
            WidthRequest = 150,
            IsRunning = true,
            IndicatorColor = (Color)Application.Current.Resources["Primary"],
            TextColor = (Color)Application.Current.Resources["Tertiary"],
            Title = new TranslateExtension { Text = "Loading" }.ProvideValue(null)
        };

        // On phones the frame matches the 150x150 indicator, while tablets get a 300x300 frame
        // around it. Other idioms get -1, which leaves the size and corner radius at their
        // defaults.
        return new Frame
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = new OnIdiom<double> { Phone = 150, Tablet = 300, Default = -1 },
            WidthRequest = new OnIdiom<double> { Phone = 150, Tablet = 300, Default = -1 },
            CornerRadius = new OnIdiom<float> { Phone = 25, Tablet = 50, Default = -1 },
            Content = busyIndicator
        };
    }
}
