/*
 * Builds, in code, the list cell template for one event card. The card holds a tappable header, a
 * date row, a photo with booked and price badges laid over it, a details section and two booking
 * buttons. Each element binds to properties of the row's item by path, while the commands and the
 * busy flag bind to the page's own BindingContext through source: this. Small helpers pick phone
 * or tablet sizes, look up resources on the page and then on the application, and translate text
 * keys. Each call to CreateEventCell builds a new element tree for one row.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
    /// <summary>
    /// The nesting is cell, then root grid, then card border, then a vertical content stack. Which
    /// parts show is set only by bindings, so the same tree serves booked and unbooked events with
    /// no switching in code.
    /// </summary>
    private ViewCell CreateEventCell()
    {
        var cell = new ViewCell();
        var root = new Grid();

        var card = new Border
        {
            Background = ResourceBrush("TransparentBlack"),
            Margin = new Thickness(0, 0, 0, 10),
            Padding = new Thickness(20),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(12) }
        };

        var content = new VerticalStackLayout();

        // Header: title and expand icon
        var header = new Grid
        {
            ColumnDefinitions = new ColumnDefinitionCollection(
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto)),
            HeightRequest = Idiom(20d, 24d),
            Margin = new Thickness(0, 0, 0, 5)
        };
        var tap = new TapGestureRecognizer();
        // With source: this, the path is resolved against the page rather than the row's item, so
        // the command comes from the page view model. The parameter "." still passes the tapped
        // item itself. Without the source, TapCommand would be looked up on the item.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TapCommand", source: this));
        tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        header.GestureRecognizers.Add(tap);

        var titleLabel = new Label { Style = (Style)Resource("H2Bold") };
        titleLabel.SetBinding(Label.TextProperty, new Binding("Titolo"));
        header.Children.Add(titleLabel);

        var expandIcon = new Label
        {
            Style = (Style)Resource("InfoIconH3"),
            TextColor = Colors.White,
            HorizontalTextAlignment = TextAlignment.End,
            FontSize = 16,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(0),
            Margin = new Thickness(0)
        };
        // Column 1 is sized Auto, so the icon takes only its own width and the title gets the rest
        // through the Star column.
        Grid.SetColumn(expandIcon, 1);
        expandIcon.SetBinding(Label.TextProperty, new Binding("IconDescButton"));
        header.Children.Add(expandIcon);
        content.Children.Add(header);

        // Date
        var dateRow = new HorizontalStackLayout();
        dateRow.Children.Add(new Label { Text = "\uF133", Style = (Style)Resource("InfoIconH3") });
        var dateLabel = new Label { Style = (Style)Resource("H3"), TextColor = Colors.White };
        dateLabel.SetBinding(Label.TextProperty, new Binding("Data"));
        dateRow.Children.Add(dateLabel);
        content.Children.Add(dateRow);

        // Photo with badges
        var photoFrame = new Border
        {
            Background = ResourceBrush("TransparentTertiary"),
            Margin = new Thickness(0, 10),
            Padding = new Thickness(0),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(12) }
        };
        // An AbsoluteLayout lets the photo and the badge layers overlap. MinimumHeightRequest
        // keeps at least 180 units of height for the photo area.
        var photoLayout = new AbsoluteLayout
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            MinimumHeightRequest = 180
        };

        // The negative margin pushes the filled image 5 units past each edge of the layout.
        var photo = new Image
        {
            Aspect = Aspect.AspectFill,
            Margin = new Thickness(-5)
        };
        photo.SetBinding(Image.SourceProperty, new Binding("_Foto"));
        // With the All flag the rectangle is proportional: x and y are 0, and width and height are
        // 100% of the layout, so the photo fills it.
        AbsoluteLayout.SetLayoutBounds(photo, new Rect(0, 0, 1, 1));
        AbsoluteLayout.SetLayoutFlags(photo, AbsoluteLayoutFlags.All);
        photoLayout.Children.Add(photo);

        var bookedLayout = new StackLayout();
        // This layer also spans the whole photo. Its badge places itself top-right through
        // End/Start options with a 15 margin, and the IsBooked binding hides the whole layer.
        AbsoluteLayout.SetLayoutBounds(bookedLayout, new Rect(0, 1, 1, 1));
        AbsoluteLayout.SetLayoutFlags(bookedLayout, AbsoluteLayoutFlags.All);
        bookedLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBooked"));
        var bookedBadge = new Border
        {
            Background = ResourceBrush("Primary"),
            Margin = new Thickness(15),
            Padding = new Thickness(5, 1),
            HeightRequest = Idiom(20d, 24d),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(Idiom(10d, 12d)) }
        };
        bookedBadge.Content = new Label
        {
            Text = Translate("Booked"),
            TextTransform = TextTransform.Uppercase,
            Style = (Style)Resource("H5"),
            FontSize = Idiom(12d, 16d)
        };
        bookedLayout.Children.Add(bookedBadge);
        photoLayout.Children.Add(bookedLayout);

        var priceLayout = new StackLayout();
        // This is the same full-size overlay as the booked layer, so both badges can show at once.
        // They stay apart only through their horizontal options.
        AbsoluteLayout.SetLayoutBounds(priceLayout, new Rect(0, 1, 1, 1));
        AbsoluteLayout.SetLayoutFlags(priceLayout, AbsoluteLayoutFlags.All);
        priceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPrice"));
        var priceBadge = new Border
        {
            BackgroundColor = (Color)Resource("Red"),
            Margin = new Thickness(15),
            Padding = new Thickness(5, 1),
            HeightRequest = Idiom(20d, 24d),
            // Top-left, so a booked event's badge at the top-right stays in view.
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(Idiom(10d, 12d)) }
        };
        var priceLabel = new Label
        {
            Style = (Style)Resource("H5"),
            FontSize = Idiom(12d, 16d)
        };
        // The format applies to the bound Prezzo value: for example, 12.5 shows as "€ 12.50",
        // because F2 always gives two decimals.
        priceLabel.SetBinding(Label.TextProperty, new Binding("Prezzo", stringFormat: "€ {0:F2}"));
        priceBadge.Content = priceLabel;
        priceLayout.Children.Add(priceBadge);
        photoLayout.Children.Add(priceLayout);

        photoFrame.Content = photoLayout;
        content.Children.Add(photoFrame);

        // Description, time and place
        var details = new VerticalStackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
        // The description, time and place all sit in this one container, so IsDescVisible shows or
        // hides them together.
        details.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescVisible"));

        var descriptionLabel = new Label
        {
            Style = (Style)Resource("H4"),
            LineHeight = 1.2
        };
        descriptionLabel.SetBinding(Label.TextProperty, new Binding("Descrizione"));
        details.Children.Add(descriptionLabel);

        var infoLayout = new VerticalStackLayout { Margin = new Thickness(0, 10) };

        var timeRow = new HorizontalStackLayout();
        // The time row and the place row each have their own flag, so an event that lacks one of
        // them shows no icon row for it.
        timeRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasTimes"));
        timeRow.Children.Add(new Label { Text = "\uF017", Style = (Style)Resource("InfoIconH3") });
        var timeLabel = new Label { Style = (Style)Resource("H3"), TextColor = Colors.White };
        timeLabel.SetBinding(Label.TextProperty, new Binding("Ora"));
        timeRow.Children.Add(timeLabel);
        infoLayout.Children.Add(timeRow);

        var placeRow = new HorizontalStackLayout { Margin = new Thickness(0, 5, 0, 0) };
        placeRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasPlace"));
        placeRow.Children.Add(new Label { Text = "\uF3C5", Style = (Style)Resource("InfoIconH3") });
        var placeLabel = new Label { Style = (Style)Resource("H3"), TextColor = Colors.White };
        placeLabel.SetBinding(Label.TextProperty, new Binding("Luogo"));
        placeRow.Children.Add(placeLabel);
        infoLayout.Children.Add(placeRow);

        details.Children.Add(infoLayout);
        content.Children.Add(details);

        // Booking buttons
        var buttons = new StackLayout { Padding = new Thickness(0, 10, 0, 0) };
        // Both buttons send the same ConfirmCommand with the item. Only the text key and the
        // visibility path differ between them.
        buttons.Children.Add(CreateBookingButton("CancelReservation", "IsBooked"));
        buttons.Children.Add(CreateBookingButton("Book", "IsNotBooked"));
        content.Children.Add(buttons);

        card.Content = content;
        root.Children.Add(card);
        cell.View = root;
        return cell;
    }

    /// <summary>
    /// The text is translated once, when the button is built; it is not bound. Sizes come from
    /// Idiom: for example, a height of 30 on a tablet and 26 elsewhere.
    /// </summary>
    private Button CreateBookingButton(string textKey, string visibilityPath)
    {
        var button = new Button
        {
            Text = Translate(textKey),
            Padding = new Thickness(10, 0),
            FontSize = Idiom(12d, 16d),
            HeightRequest = Idiom(26d, 30d),
            CornerRadius = Idiom(13, 15),
            BackgroundColor = (Color)Resource("Tertiary"),
            HorizontalOptions = LayoutOptions.End
        };
        button.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath));
        // IsEnabled reads the page view model's IsNotBusy, so while it is false every booking
        // button in every cell is disabled at once.
        button.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.IsNotBusy", source: this));

        // The behavior turns the Clicked event into a call to the bound command. The command binds
        // to the page's ConfirmCommand, and the parameter path "." binds to the row's item.
        var behavior = new EventToCommandBehavior { EventName = "Clicked" };
        behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ConfirmCommand", source: this));
        behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
        button.Behaviors.Add(behavior);

        return button;
    }

    private static T Idiom<T>(T phone, T tablet)
    {
        // Only DeviceIdiom.Tablet gets the tablet value, and every other idiom falls back to the
        // phone value. For example, Idiom(20d, 24d) gives 24 on a tablet and 20 on a phone or
        // desktop.
        return DeviceInfo.Idiom == DeviceIdiom.Tablet ? tablet : phone;
    }

    private object Resource(string key)
    {
        // The page's own dictionary is checked first, so a page-level key overrides an application
        // key with the same name. The method returns null when neither dictionary has the key.
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    private Brush ResourceBrush(string key)
    {
        var value = Resource(key);
        // A Color is wrapped in a new SolidColorBrush, and a Brush is returned as it is. Any other
        // value, or a missing key, gives null.
        return value is Color color ? new SolidColorBrush(color) : value as Brush;
    }

    private static string Translate(string key)
    {
        // Creates a TranslateExtension for the key and asks it for its value directly, passing no
        // service provider.
        return new TranslateExtension { Text = key }.ProvideValue(null);
    }
}
