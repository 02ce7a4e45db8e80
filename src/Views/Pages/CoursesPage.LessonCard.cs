/*
 * Builds, in code, the row template for the lesson planning list. Each realized item gets a
 * two-row grid: the left column shows the lesson's date, time, staff, room and seat counters, and
 * the right column stacks a radio button, a check box and a "Booked" label, whose bound flags
 * decide which of them show. Styles and colors are looked up by key, first on the page and then on
 * the application. Checking the radio button sends the item to a command on the list view's
 * binding context, while tapping the check box goes to the page's CheckBox_CheckedChanged handler.
 */
using ClubManagerPRO.ViewModels.Pages;
using Syncfusion.Maui.Popup;
using ClubManagerPRO.Models;
using Syncfusion.Maui.ListView;
using System.Text.Json;
using ClubManagerPRO.Extensions;
using CommunityToolkit.Maui.Behaviors;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    /// <summary>
    /// Page resources are searched before application resources, so a page key hides an application
    /// key of the same name. If neither dictionary has the key, null is returned and the cast
    /// property is set to null.
    /// </summary>
    private object GetTemplateResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Shared by the time, staff and room rows, so the three icons always get the same color and
    /// style.
    /// </summary>
    private Label CreateInfoIconLabel(string glyph)
    {
        return new Label
        {
            Text = glyph,
            TextColor = (Color)GetTemplateResource("Gray900"),
            Style = (Style)GetTemplateResource("InfoIconH5")
        };
    }

    /// <summary>
    /// The factory delegate runs each time the list creates a cell, so every row gets its own
    /// controls, bindings and tap handler.
    /// </summary>
    private DataTemplate CreatePlanningTemplate()
    {
        return new DataTemplate(() =>
        {
            // The star row holds the content and the 1-unit row holds the separator. The 0.7/0.3
            // star split means a 400-unit-wide cell gives 280 to the details and 120 to the
            // selection column.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = new GridLength(1) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) }
                }
            };

            var details = new StackLayout
            {
                Padding = new Thickness(20),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(details, 0);
            Grid.SetColumn(details, 0);

            var dateLabel = new Label
            {
                Style = (Style)GetTemplateResource("H4Bold"),
                TextColor = (Color)GetTemplateResource("Gray600"),
                Margin = new Thickness(0, 0, 0, 5)
            };
            // Both format items read the same DataLezione value, giving the weekday name followed
            // by the short date in the current culture's format.
            dateLabel.SetBinding(Label.TextProperty, new Binding("DataLezione", stringFormat: "{0:dddd} {0:d}"));
            details.Children.Add(dateLabel);

            var timeRow = new HorizontalStackLayout();
            timeRow.Children.Add(CreateInfoIconLabel("\uF017"));
            var timeLabel = new Label
            {
                Style = (Style)GetTemplateResource("H5"),
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            timeLabel.SetBinding(Label.TextProperty, new Binding("_Orari"));
            timeRow.Children.Add(timeLabel);
            details.Children.Add(timeRow);

            var staffRow = new HorizontalStackLayout { Margin = new Thickness(0, 5) };
            staffRow.Children.Add(CreateInfoIconLabel("\uF47F"));
            // The fixed 180 width with tail truncation keeps a long staff list on one line, cut
            // off at the end.
            var staffLabel = new Label
            {
                Style = (Style)GetTemplateResource("H5"),
                WidthRequest = 180,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            staffLabel.SetBinding(Label.TextProperty, new Binding("Collaboratori"));
            staffRow.Children.Add(staffLabel);
            details.Children.Add(staffRow);

            var roomRow = new HorizontalStackLayout();
            roomRow.Children.Add(CreateInfoIconLabel("\uF3C5"));
            var roomLabel = new Label
            {
                Style = (Style)GetTemplateResource("H5"),
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            roomLabel.SetBinding(Label.TextProperty, new Binding("Sala"));
            roomRow.Children.Add(roomLabel);
            details.Children.Add(roomRow);

            // Three auto-sized columns sit side by side. The right padding of 10 on the first two
            // labels spaces them, so the last one needs none.
            var counters = new Grid
            {
                Margin = new Thickness(0, 10, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            var freeLabel = new Label
            {
                Style = (Style)GetTemplateResource("H4"),
                Padding = new Thickness(0, 0, 10, 0),
                TextTransform = TextTransform.Uppercase,
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            freeLabel.SetBinding(Label.TextProperty, new Binding("_Liberi"));
            counters.Children.Add(freeLabel);

            var bookedCountLabel = new Label
            {
                Style = (Style)GetTemplateResource("H4"),
                Padding = new Thickness(0, 0, 10, 0),
                TextTransform = TextTransform.Uppercase,
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            Grid.SetColumn(bookedCountLabel, 1);
            bookedCountLabel.SetBinding(Label.TextProperty, new Binding("_Prenotati"));
            counters.Children.Add(bookedCountLabel);

            var reserveLabel = new Label
            {
                Style = (Style)GetTemplateResource("H4"),
                TextTransform = TextTransform.Uppercase,
                TextColor = (Color)GetTemplateResource("Gray900")
            };
            Grid.SetColumn(reserveLabel, 2);
            reserveLabel.SetBinding(Label.TextProperty, new Binding("_Riserva"));
            counters.Children.Add(reserveLabel);

            details.Children.Add(counters);
            grid.Children.Add(details);

            // Every cell uses the same group name, so checking one lesson's radio button unchecks
            // the one checked in any other cell.
            var radio = new RadioButton
            {
                GroupName = "lesson",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(radio, 0);
            Grid.SetColumn(radio, 1);
            // IsRadioBtn and IsNotRadioBtn choose between the radio button and the check box,
            // which share the same cell of the grid.
            radio.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsRadioBtn"));
            var radioBehavior = new EventToCommandBehavior { EventName = "CheckedChanged" };
            // The source is the list view, so the path resolves against the list's binding context
            // rather than the row item. The "." parameter passes the row item itself.
            // CheckedChanged fires on both checking and unchecking, so the command runs for both.
            radioBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.CheckLessonRadioCommand", source: listView));
            radioBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            radio.Behaviors.Add(radioBehavior);
            grid.Children.Add(radio);

            var checkBox = new CheckBox();
            Grid.SetRow(checkBox, 0);
            Grid.SetColumn(checkBox, 1);
            checkBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotRadioBtn"));
            // The check box reports through a tap gesture rather than its CheckedChanged event, so
            // the handler receives tap event arguments.
            var tap = new TapGestureRecognizer();
            tap.Tapped += CheckBox_CheckedChanged;
            checkBox.GestureRecognizers.Add(tap);
            grid.Children.Add(checkBox);

            // The translated text is fetched once when the cell is built and is assigned as a
            // fixed value, not a binding.
            var bookedLabel = new Label
            {
                Style = (Style)GetTemplateResource("H5"),
                Text = new TranslateExtension { Text = "Booked" }.ProvideValue(null),
                TextColor = (Color)GetTemplateResource("Secondary"),
                TextTransform = TextTransform.Uppercase,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(bookedLabel, 0);
            Grid.SetColumn(bookedLabel, 1);
            // This label occupies the same grid cell as the radio button and the check box, and
            // only IsBooked controls whether it shows.
            bookedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBooked"));
            grid.Children.Add(bookedLabel);

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color)GetTemplateResource("Gray100")
            };
            // Spanning both columns in the 1-unit row draws a full-width line under each lesson.
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 2);
            grid.Children.Add(separator);

            // Wrapping the grid in a ViewCell gives the list the cell type it expects from this
            // template.
            return new ViewCell { View = grid };
        });
    }
}
