/*
 * Builds the item template for the calendars popup list. Each item becomes an uppercase button
 * that shows the item's Nome and is sized per device idiom. Its Clicked event runs the TapCommand
 * on the popup's BindingContext, passing the item itself. Style and colour resources are looked up
 * on the page first, then on the application.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Popup;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages
{
    [XamlFilePath("Views/Pages/CalendarPage.xaml")]
    public partial class CalendarPage : ContentPage
    {
        private DataTemplate CreateCalendarItemTemplate()
        {
            return new DataTemplate(() =>
            {
                Button button = new Button
                {
                    Style = (Style)LookupResource("LabelButton"),
                    TextColor = (Color)LookupResource("Gray900"),
                    Padding = new Thickness(10, 0),
                };

                button.SetBinding(Button.TextProperty, new Binding("Nome"));
                button.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
                button.FontSize = new OnIdiom<double> { Phone = 11, Tablet = 16 };
                button.SetValue(Button.TextTransformProperty, TextTransform.Uppercase);
                button.HeightRequest = new OnIdiom<double> { Phone = 30, Tablet = 50 };

                var behavior = new CommunityToolkit.Maui.Behaviors.EventToCommandBehavior
                {
                    EventName = "Clicked"
                };
                // The source is calendarsPopup because inside the template the BindingContext is
                // the list item, which does not hold the command.
                behavior.SetBinding(CommunityToolkit.Maui.Behaviors.EventToCommandBehavior.CommandProperty,
                    new Binding("BindingContext.TapCommand", source: calendarsPopup));
                // "." binds the whole item, so the command receives the tapped calendar object.
                behavior.SetBinding(CommunityToolkit.Maui.Behaviors.EventToCommandBehavior.CommandParameterProperty,
                    new Binding("."));
                button.Behaviors.Add(behavior);

                return button;
            });
        }

        private object LookupResource(string key)
        {
            // A key defined on the page takes precedence over an application resource with the
            // same key.
            if (Resources.TryGetValue(key, out var value))
                return value;
            // The result is null when there is no current application.
            return Application.Current?.Resources[key];
        }
    }
}
