/*
 * Builds the list cell that shows one reservation as a card: a round thumbnail, a column with
 * date, course and room, and a check mark shown while the item is selected. Every control binds to
 * a property of the cell's item, and a tap on the card runs a selection command taken from the
 * list view's binding context. Sizes and column widths depend on whether the device is a tablet.
 * Styles and colors come from FindResource.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Pages;
using Syncfusion.Maui.Popup;
namespace ClubManagerPRO.Views.Pages;

public partial class ReservationsPage : ContentPage
{
    private ViewCell CreateReservationCell()
    {
        // Chooses every size below, e.g. a 70 by 70 thumbnail on tablets and 50 by 50 elsewhere.
        bool isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;

        var thumbnail = new Image
        {
            Aspect = Aspect.AspectFill,
            BackgroundColor = (Color)FindResource("TransparentTertiary"),
            HeightRequest = isTablet ? 70 : 50,
            WidthRequest = isTablet ? 70 : 50,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center
        };
        thumbnail.SetBinding(Image.SourceProperty, "_ThumbnailFoto");

        // The corner radius is half the side (35 of 70, 25 of 50), so the frame is drawn as a
        // circle.
        var thumbnailFrame = new Frame
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HeightRequest = isTablet ? 70 : 50,
            WidthRequest = isTablet ? 70 : 50,
            CornerRadius = isTablet ? 35f : 25f,
            Content = thumbnail
        };

        var dateLabel = new Label { Style = (Style)FindResource("H5") };
        dateLabel.SetBinding(Label.TextProperty, "DataLezione");

        var courseLabel = new Label
        {
            Style = (Style)FindResource("H3Bold"),
            TextColor = Colors.White
        };
        courseLabel.SetBinding(Label.TextProperty, "Corso");

        var roomLabel = new Label { Style = (Style)FindResource("H5") };
        roomLabel.SetBinding(Label.TextProperty, "Sala");

        var details = new VerticalStackLayout
        {
            Padding = new Thickness(5),
            VerticalOptions = LayoutOptions.Center
        };
        // Column 1 is the middle, widest column of the grid.
        details.SetValue(Grid.ColumnProperty, 1);
        details.Children.Add(dateLabel);
        details.Children.Add(courseLabel);
        details.Children.Add(roomLabel);

        var selectedMark = new Label
        {
            Text = "✓",
            TextColor = (Color)FindResource("Primary"),
            Style = (Style)FindResource("InfoIconH3"),
            HeightRequest = isTablet ? 60 : 30,
            WidthRequest = isTablet ? 60 : 30,
            FontSize = isTablet ? 36 : 22
        };
        selectedMark.SetValue(Grid.ColumnProperty, 2);
        // The mark shows only while the item's IsSelected is true.
        selectedMark.SetBinding(VisualElement.IsVisibleProperty, "IsSelected");

        // The star weights add up to 1, so each is a share of the width: on a phone the thumbnail
        // column gets 20%, the details 60% and the mark 20%.
        var grid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition(GridLength.Star)
            },
            ColumnDefinitions = isTablet
                ? new ColumnDefinitionCollection
                {
                    new ColumnDefinition(new GridLength(0.1, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(0.7, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(0.2, GridUnitType.Star))
                }
                : new ColumnDefinitionCollection
                {
                    new ColumnDefinition(new GridLength(0.2, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(0.6, GridUnitType.Star)),
                    new ColumnDefinition(new GridLength(0.2, GridUnitType.Star))
                },
            VerticalOptions = LayoutOptions.CenterAndExpand
        };

        var tapGestureRecognizer = new TapGestureRecognizer();
        // The command comes from the list view's BindingContext, because the cell's own
        // BindingContext is the reservation item.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty,
            new Binding("BindingContext.ListViewSelectionChangedCommand", source: listView));
        // The "." path passes the bound item itself as the command parameter.
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
        grid.GestureRecognizers.Add(tapGestureRecognizer);

        // The thumbnail frame sets no column, so it takes the default column 0.
        grid.Children.Add(thumbnailFrame);
        grid.Children.Add(details);
        grid.Children.Add(selectedMark);

        var content = new VerticalStackLayout { VerticalOptions = LayoutOptions.Center };
        content.Children.Add(grid);

        var cardFrame = new Frame
        {
            BackgroundColor = (Color)FindResource("TransparentBlack"),
            Margin = new Thickness(0),
            Padding = new Thickness(10),
            Content = content
        };

        return new ViewCell { View = cardFrame };
    }

    /// <summary>
    /// Looks up the key in the page's resources first, then in the application's resources, and
    /// returns null when neither has it.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
