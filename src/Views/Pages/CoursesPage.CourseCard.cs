/*
 * Builds in code the list cell for one course: a dark card with a tappable header (round
 * thumbnail, course name, activity, icon) and a details panel with an HTML description, weekly
 * hours and an availability button. Styles and colors are looked up in the page resources first,
 * then in the application resources. The two commands are bound through the listView's
 * BindingContext, while every other binding reads the course item the cell is bound to. Each
 * timetable entry gets its own label from a nested template.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Layouts;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    /// <summary>
    /// Page resources win over app-wide ones with the same key; if the key is in neither, the
    /// application dictionary's indexer throws KeyNotFoundException.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        return Application.Current.Resources[key];
    }

    private static string Translate(string key)
    {
        // ProvideValue runs once here, so the text is a fixed string taken when the card is built,
        // not a binding that follows later language changes.
        return new TranslateExtension { Text = key }.ProvideValue(null);
    }

    /// <summary>
    /// One line of the weekly timetable, such as "Lunedì 18:00 - 19:00".
    /// </summary>
    private object LoadHourTemplate()
    {
        var label = new Label { Style = (Style)FindResource("H5"), TextColor = Colors.White };
        // Path "." binds the whole item, so each entry of Orari is shown as its own text.
        label.SetBinding(Label.TextProperty, new Binding("."));
        return label;
    }

    private object LoadCourseTemplate()
    {
        // Only the header column widths and the button sizes depend on this flag.
        bool isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;

        var frame = new Frame
        {
            BackgroundColor = (Color)FindResource("TransparentBlack"),
            Padding = new Thickness(10)
        };

        var content = new VerticalStackLayout();

        var header = new Grid
        {
            ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter()
                .ConvertFromInvariantString(isTablet ? ".1*,.7*,.2*" : ".2*,.6*,.2*")
        };

        var tap = new TapGestureRecognizer();
        // The command comes from the list's context, not the item's; the item itself travels as
        // the parameter through the "." binding below.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TapCommand", source: listView));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        header.GestureRecognizers.Add(tap);

        // A CornerRadius of 25, half of the 50 by 50 size, rounds the frame into a circle around
        // the thumbnail.
        var thumbnailFrame = new Frame
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = 50,
            WidthRequest = 50,
            CornerRadius = 25f
        };
        var thumbnail = new Image
        {
            Aspect = Aspect.AspectFill,
            BackgroundColor = (Color)FindResource("TransparentTertiary"),
            HeightRequest = 50,
            WidthRequest = 50,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        thumbnail.SetBinding(Image.SourceProperty, new Binding("_ThumbnailFoto"));
        thumbnailFrame.Content = thumbnail;
        // With no column set, the thumbnail sits in column 0.
        header.Children.Add(thumbnailFrame);

        var titles = new VerticalStackLayout
        {
            Padding = new Thickness(5),
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetColumn(titles, 1);

        var courseLabel = new Label
        {
            Style = (Style)FindResource("H3Bold"),
            TextColor = Colors.White
        };
        courseLabel.SetBinding(Label.TextProperty, new Binding("Corso"));
        titles.Children.Add(courseLabel);

        var activityLabel = new Label
        {
            Style = (Style)FindResource("H5")
        };
        activityLabel.SetBinding(Label.TextProperty, new Binding("Attivita"));
        titles.Children.Add(activityLabel);
        header.Children.Add(titles);

        var infoIcon = new Label
        {
            Style = (Style)FindResource("InfoIconH3"),
            TextColor = Colors.White,
            FontSize = 16,
            HorizontalOptions = LayoutOptions.End,
            Padding = new Thickness(0)
        };
        // Column 2 is the right-hand 20 percent; End alignment pushes the icon to the card's edge.
        Grid.SetColumn(infoIcon, 2);
        infoIcon.SetBinding(Label.TextProperty, new Binding("IconDescButton"));
        header.Children.Add(infoIcon);
        content.Children.Add(header);

        var details = new VerticalStackLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 20, 0, 0),
            Padding = new Thickness(10)
        };
        // The whole panel, separators included, is shown or hidden by the item's IsDescVisible.
        details.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescVisible"));

        details.Children.Add(new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.White
        });

        var descriptionLabel = new Label
        {
            Style = (Style)FindResource("H4"),
            TextType = TextType.Html,
            LineHeight = 1.2,
            Margin = new Thickness(0, 10)
        };
        descriptionLabel.SetBinding(Label.TextProperty, new Binding("Descrizione"));
        details.Children.Add(descriptionLabel);

        details.Children.Add(new BoxView
        {
            HeightRequest = 1,
            BackgroundColor = Colors.White
        });

        var dayHoursLabel = new Label
        {
            Text = Translate("DayHours"),
            TextColor = Colors.White,
            Margin = new Thickness(0, 10),
            Style = (Style)FindResource("H4Bold")
        };
        // Only the heading hides when HasDayHours is false; the hours layout below stays and is
        // just empty when Orari has no items.
        dayHoursLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasDayHours"));
        details.Children.Add(dayHoursLabel);

        var hours = new FlexLayout
        {
            Wrap = FlexWrap.Wrap,
            AlignContent = FlexAlignContent.End,
            AlignItems = FlexAlignItems.End,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Fill,
            Direction = FlexDirection.Column,
            JustifyContent = FlexJustify.End
        };
        hours.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Orari"));
        // The template builds a new label for each hour item.
        BindableLayout.SetItemTemplate(hours, new DataTemplate(LoadHourTemplate));
        details.Children.Add(hours);

        var checkButton = new Button
        {
            Text = Translate("CheckAvailability"),
            Padding = new Thickness(10, 0),
            Margin = new Thickness(0, 20, 0, 0),
            FontSize = isTablet ? 16 : 12,
            HeightRequest = isTablet ? 30 : 26,
            CornerRadius = isTablet ? 15 : 13,
            HorizontalOptions = LayoutOptions.End
        };
        checkButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBookable"));

        // The behavior turns the Clicked event into the list context's CheckAvailabilityCommand,
        // with the course item as parameter, like the header tap.
        var checkBehavior = new EventToCommandBehavior
        {
            EventName = "Clicked"
        };
        checkBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.CheckAvailabilityCommand", source: listView));
        checkBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
        checkButton.Behaviors.Add(checkBehavior);
        details.Children.Add(checkButton);

        content.Children.Add(details);
        frame.Content = content;

        // Wrapping the frame in a ViewCell gives the cell type that ListView item templates
        // return.
        return new ViewCell { View = frame };
    }
}
