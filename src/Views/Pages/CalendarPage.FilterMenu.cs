/*
 * Builds, in code, the filter menu for the calendar page as a vertical stack of five text buttons
 * split into three groups by two thin separators. Each button gets an EventToCommandBehavior that
 * turns its Clicked event into a call to TapOptionsCommand, read from the binding context of
 * calendarsPopup, with a fixed string parameter naming the chosen filter. The layout is returned
 * as object, so the caller must cast or host it as a view.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.Core;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Colors = Microsoft.Maui.Graphics.Colors;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
    private object CreateFilterMenu()
    {
        // Looks in the page's own resources first and falls back to the application-wide
        // dictionary, so a page-level style or colour with the same key takes precedence.
        object FindResource(string key) =>
            Resources != null && Resources.TryGetValue(key, out var value)
                ? value
                : Application.Current.Resources[key];

        // Thickness(0,20) gives no horizontal padding and 20 above and below, so the buttons' own
        // horizontal padding sets the left inset.
        var layout = new StackLayout
        {
            Padding = new Thickness(0,20),
        };
        // FontSize is assigned through OnIdiom's conversion to double, so the size (12 on phone,
        // 16 on tablet) is fixed for the device when the button is built.
        var bookableButton = new Button
        {
            Style = (Style)FindResource("LabelButton"),
            TextColor = (Color)FindResource("Gray900"),
            FontSize = new OnIdiom<double>(){Phone=12, Tablet=16},
            Text = "Lezioni Prenotabili",
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 30,
            Padding = new Thickness(20,0),
        };
        EventToCommandBehavior CreateBookableBehavior()
        {
            var behavior = new EventToCommandBehavior
            {
                EventName = "Clicked",
            };
            // The command is bound, not copied, through calendarsPopup's BindingContext, so
            // whatever TapOptionsCommand that context exposes when the button is clicked is the
            // one that runs.
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TapOptionsCommand", source: calendarsPopup));
            // The parameter string is the only thing that tells the shared command which filter
            // was picked, so it must match the values the command's handler checks.
            behavior.CommandParameter = "prenotabili";
            return behavior;
        }
        bookableButton.Behaviors.Add(CreateBookableBehavior());
        // Children appear top to bottom in the order they are added, so the order of these Add
        // calls is the on-screen order of the menu.
        layout.Children.Add(bookableButton);
        var notBookableFromAppButton = new Button
        {
            Style = (Style)FindResource("LabelButton"),
            TextColor = (Color)FindResource("Gray900"),
            FontSize = new OnIdiom<double>(){Phone=12, Tablet=16},
            Text = "Lezioni Non Prenotabili da App",
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 30,
            Padding = new Thickness(20,0),
        };
        EventToCommandBehavior CreateNotBookableFromAppBehavior()
        {
            var behavior = new EventToCommandBehavior
            {
                EventName = "Clicked",
            };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TapOptionsCommand", source: calendarsPopup));
            // Same wiring as the first button, with only the parameter changed.
            behavior.CommandParameter = "noprenotabiliapp";
            return behavior;
        }
        notBookableFromAppButton.Behaviors.Add(CreateNotBookableFromAppBehavior());
        layout.Children.Add(notBookableFromAppButton);
        // Margin (0,10) leaves 10 above and below the one-unit line, closing the first group of
        // two buttons.
        var firstSeparator = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = (Color)FindResource("Gray100"),
            Margin = new Thickness(0,10),
        };
        layout.Children.Add(firstSeparator);
        var bookedButton = new Button
        {
            Style = (Style)FindResource("LabelButton"),
            TextColor = (Color)FindResource("Gray900"),
            FontSize = new OnIdiom<double>(){Phone=12, Tablet=16},
            Text = "Lezioni Prenotate",
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 30,
            Padding = new Thickness(20,0),
        };
        EventToCommandBehavior CreateBookedBehavior()
        {
            var behavior = new EventToCommandBehavior
            {
                EventName = "Clicked",
            };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TapOptionsCommand", source: calendarsPopup));
            // Starts the second group, also sending its own parameter to the same command.
            behavior.CommandParameter = "prenotate";
            return behavior;
        }
        bookedButton.Behaviors.Add(CreateBookedBehavior());
        layout.Children.Add(bookedButton);
        var reserveButton = new Button
        {
            Style = (Style)FindResource("LabelButton"),
            TextColor = (Color)FindResource("Gray900"),
            FontSize = new OnIdiom<double>(){Phone=12, Tablet=16},
            Text = "Lezioni con Prenotazione in Riserva",
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 30,
            Padding = new Thickness(20,0),
        };
        EventToCommandBehavior CreateReserveBehavior()
        {
            var behavior = new EventToCommandBehavior
            {
                EventName = "Clicked",
            };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TapOptionsCommand", source: calendarsPopup));
            // Same wiring again, with only this button's parameter changed.
            behavior.CommandParameter = "riserva";
            return behavior;
        }
        reserveButton.Behaviors.Add(CreateReserveBehavior());
        layout.Children.Add(reserveButton);
        var secondSeparator = new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = (Color)FindResource("Gray100"),
            Margin = new Thickness(0,10),
        };
        // Second separator, closing the second group; the last button sits alone after it.
        layout.Children.Add(secondSeparator);
        var allButton = new Button
        {
            Style = (Style)FindResource("LabelButton"),
            TextColor = (Color)FindResource("Gray900"),
            FontSize = new OnIdiom<double>(){Phone=12, Tablet=16},
            Text = "Tutte le Lezioni",
            HorizontalOptions = LayoutOptions.Start,
            HeightRequest = 30,
            Padding = new Thickness(20,0),
        };
        EventToCommandBehavior CreateAllBehavior()
        {
            var behavior = new EventToCommandBehavior
            {
                EventName = "Clicked",
            };
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.TapOptionsCommand", source: calendarsPopup));
            // Fifth button's parameter, sent the same way as the other four.
            behavior.CommandParameter = "tutte";
            return behavior;
        }
        allButton.Behaviors.Add(CreateAllBehavior());
        layout.Children.Add(allButton);

        // The returned stack is built fresh on each call, so every call yields new buttons,
        // behaviors and bindings.
        return layout;
    }
}
