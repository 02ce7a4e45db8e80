/*
 * Builds a reusable data template with a decline button and a confirm button stacked in a column.
 * Both commands and the confirm label are bound by property name to whatever binding context the
 * generated layout receives. The decline button's style is looked up in the page's resources
 * first, then the application's.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
    private DataTemplate CreateReservationConfirmationButtonsTemplate()
    {
        // The factory lambda runs each time the template creates content, so every instance gets
        // its own buttons and behaviors.
        return new DataTemplate(() =>
        {
            var layout = new FlexLayout
            {
                Direction = FlexDirection.Column,
                JustifyContent = FlexJustify.SpaceBetween,
                Margin = new Thickness(10, 30, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var declineButton = new Button
            {
                Text = new TranslateExtension { Text = "Decline" }.ProvideValue(null),
                Style = FindStyle("EmptyButton"),
                Margin = new Thickness(5, 0),
                HorizontalOptions = LayoutOptions.End
            };
            var declineBehavior = new EventToCommandBehavior { EventName = "Clicked" };
            declineBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "DeclineCommand");
            declineButton.Behaviors.Add(declineBehavior);
            layout.Children.Add(declineButton);

            // Tablets get larger text and height. Corner radius is half the height (15 for 30, 13
            // for 26), which rounds the ends fully.
            var isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;
            var confirmButton = new Button
            {
                Padding = new Thickness(10, 0),
                FontSize = isTablet ? 16 : 12,
                HeightRequest = isTablet ? 30 : 26,
                CornerRadius = isTablet ? 15 : 13
            };
            confirmButton.SetBinding(Button.TextProperty, "ConfirmationBtnMsg");
            var confirmBehavior = new EventToCommandBehavior { EventName = "Clicked" };
            confirmBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "ConfirmationReservationCommand");
            confirmButton.Behaviors.Add(confirmBehavior);
            layout.Children.Add(confirmButton);

            return layout;
        });
    }

    private Style FindStyle(string key)
    {
        // Falls back to application resources when the page lacks the key; a key missing from both
        // makes the indexer throw.
        if (Resources.TryGetValue(key, out var value))
            return (Style)value;
        return (Style)Application.Current!.Resources[key];
    }
}
