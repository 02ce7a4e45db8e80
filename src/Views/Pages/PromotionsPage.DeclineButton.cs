/*
 * Builds the data template for a decline button on the promotions page, styled from resources
 * looked up first on the page and then on the application.
 */
using ClubManagerPRO.Extensions;
using Microsoft.Maui.Controls.Xaml;

namespace ClubManagerPRO.Views.Pages;

public partial class PromotionsPage : ContentPage
{
    private DataTemplate CreateDeclineButtonTemplate()
    {
        return new DataTemplate(() =>
        {
            var declineButton = new Button
            {
                Text = new TranslateExtension { Text = "Decline" }.ProvideValue(null),
                Style = FindStyle("EmptyButton"),
                Margin = new Thickness(5, 0),
                HorizontalOptions = LayoutOptions.Center
            };
            // Each item created from the template gets its own button, and each button's click
            // runs the page's Decline handler.
            declineButton.Clicked += Decline;
            return declineButton;
        });
    }

    private Style FindStyle(string key)
    {
        // A key found on the page returns here even when its value is not a Style, giving null
        // with no application fallback.
        if (Resources.TryGetValue(key, out var value))
            return value as Style;

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value as Style;

        return null;
    }
}
