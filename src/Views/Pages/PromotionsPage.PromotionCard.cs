/*
 * Builds the card that the promotions page's list shows for each promotion, as a ViewCell whose
 * controls are made fresh on every call. Plain-path bindings read from the promotion item the cell
 * is given, such as title, date, photo, price, description and processing flag. Bindings with
 * source: page go through the BindingContext of the element named "this" in _scope0, so taps and
 * button clicks reach the page's commands, carrying the item as their parameter. Styles and
 * colours come from FindResource, and button captions come from Translate. _scope0 must be set
 * before LoadDataTemplate runs.
 */
using ClubManagerPRO;
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.Core.Carousel;
using Syncfusion.Maui.DataSource;
using Syncfusion.Maui.ListView;
namespace ClubManagerPRO.Views.Pages;

public partial class PromotionsPage : ContentPage
{
    private sealed partial class PromotionCard
    {
        /// <summary>
        /// Name scope searched for the element called "this". LoadDataTemplate uses it without a
        /// null check, so it must be assigned before the first call.
        /// </summary>
        internal Microsoft.Maui.Controls.Internals.INameScope _scope0;
        /// <summary>
        /// Each call returns a new cell tree, so list items never share controls. Layout, from top
        /// to bottom, is: title row, date row, photo with price badge, description, buttons.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // If no element is named "this", page is null. FindResource then falls straight back
            // to the application's resources.
            object page = _scope0.FindByName("this");

            var cell = new ViewCell();
            var rootGrid = new Grid();
            var cardFrame = new Frame
            {
                BackgroundColor = (Color)FindResource(page, "TransparentBlack"),
                Margin = new Thickness(0, 0, 0, 10)
            };
            var cardLayout = new VerticalStackLayout();

            // The star column gives the title all the width the auto-sized icon column leaves. Row
            // height is 20 on phone and 24 on tablet.
            var titleGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                HeightRequest = new OnIdiom<double> { Phone = 20, Tablet = 24 },
                Margin = new Thickness(0, 0, 0, 5)
            };
            // The recognizer sits on the whole title row, so tapping the title or the icon runs
            // the page's TapCommand. The "." binding passes the cell's own promotion item as the
            // parameter.
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TapCommand", source: page));
            tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            titleGrid.GestureRecognizers.Add(tap);

            var titleLabel = new Label
            {
                Style = (Style)FindResource(page, "H2Bold")
            };
            titleLabel.SetBinding(Label.TextProperty, "Titolo");
            titleGrid.Children.Add(titleLabel);

            var iconLabel = new Label
            {
                Style = (Style)FindResource(page, "InfoIconH3"),
                TextColor = Colors.White,
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            // Puts the icon in the auto column, column 1. The title, never given a column, stays
            // in column 0.
            Grid.SetColumn(iconLabel, 1);
            iconLabel.SetBinding(Label.TextProperty, "IconDescButton");
            titleGrid.Children.Add(iconLabel);
            cardLayout.Children.Add(titleGrid);

            var dateLayout = new HorizontalStackLayout();
            // Date row: a fixed icon glyph followed by the bound Data text.
            dateLayout.Children.Add(new Label
            {
                Text = "\uF133",
                Style = (Style)FindResource(page, "InfoIconH3")
            });
            var dateLabel = new Label
            {
                Style = (Style)FindResource(page, "H3"),
                TextColor = Colors.White
            };
            dateLabel.SetBinding(Label.TextProperty, "Data");
            dateLayout.Children.Add(dateLabel);
            cardLayout.Children.Add(dateLayout);

            var photoFrame = new Frame
            {
                Padding = new Thickness(0),
                BackgroundColor = (Color)FindResource(page, "TransparentTertiary"),
                Margin = new Thickness(0, 10)
            };
            // An AbsoluteLayout lets the price badge sit on top of the photo. MinimumHeightRequest
            // keeps the area at least 180 tall.
            var photoLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 180
            };

            // AspectFill crops the image to cover its area. The -5 margin lets it reach 5 units
            // past each side of its slot.
            var photo = new Image
            {
                Aspect = Aspect.AspectFill,
                Margin = new Thickness(-5)
            };
            photo.SetBinding(Image.SourceProperty, "_Foto");
            // With AbsoluteLayoutFlags.All these bounds are proportions, so the photo spans the
            // full width and height.
            AbsoluteLayout.SetLayoutBounds(photo, new Rect(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(photo, AbsoluteLayoutFlags.All);
            photoLayout.Children.Add(photo);

            var priceLayout = new StackLayout();
            // Proportional bounds make the layout as large as the photo. With height 1, the y of 1
            // gives (H − H)·1 = 0, so it starts at the top. The badge's own End/Start options then
            // place it in the top-right corner.
            AbsoluteLayout.SetLayoutBounds(priceLayout, new Rect(0, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(priceLayout, AbsoluteLayoutFlags.All);
            priceLayout.SetBinding(VisualElement.IsVisibleProperty, "HasPrice");

            // Corner radius is half the height (10 of 20 on phone, 12 of 24 on tablet), which
            // rounds the badge's ends fully.
            var priceFrame = new Frame
            {
                BackgroundColor = (Color)FindResource(page, "Red"),
                CornerRadius = new OnIdiom<float> { Phone = 10, Tablet = 12 },
                Margin = new Thickness(15),
                Padding = new Thickness(5, 1),
                HeightRequest = new OnIdiom<double> { Phone = 20, Tablet = 24 },
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            var priceLabel = new Label
            {
                Style = (Style)FindResource(page, "H5"),
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 }
            };
            // Always two decimals: a Prezzo of 25 shows as € 25.00 or € 25,00, depending on the
            // current culture's separator.
            priceLabel.SetBinding(Label.TextProperty, new Binding("Prezzo", stringFormat: "€ {0:F2}"));
            priceFrame.Content = priceLabel;
            priceLayout.Children.Add(priceFrame);
            photoLayout.Children.Add(priceLayout);
            photoFrame.Content = photoLayout;
            cardLayout.Children.Add(photoFrame);

            var descriptionLayout = new VerticalStackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The description block shows only while the item's IsDescVisible is true.
            descriptionLayout.SetBinding(VisualElement.IsVisibleProperty, "IsDescVisible");
            var descriptionLabel = new Label
            {
                Style = (Style)FindResource(page, "H4"),
                LineHeight = 1.2
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Descrizione");
            descriptionLayout.Children.Add(descriptionLabel);
            cardLayout.Children.Add(descriptionLayout);

            var buttonsLayout = new StackLayout
            {
                Padding = new Thickness(0, 10, 0, 0)
            };

            // The caption is a string fixed when the cell is built, not a binding. Corner radius
            // 13 is half of the 26 height (15 of 30 on tablet), giving rounded ends.
            var buyButton = new Button
            {
                Text = Translate("Buy"),
                Padding = new Thickness(10, 0),
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 },
                HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 30 },
                CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 15 },
                HorizontalOptions = LayoutOptions.End
            };
            buyButton.SetBinding(VisualElement.IsVisibleProperty, "HasPrice");
            // Enabled follows the page's IsNotBusy, so the button is greyed out while the page is
            // busy. Visibility is separate, depending only on the item's HasPrice.
            buyButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.IsNotBusy", source: page));
            // Turns Clicked into the page's BuyCommand, passing the cell's promotion item.
            var buyBehavior = new EventToCommandBehavior
            {
                EventName = "Clicked"
            };
            buyBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.BuyCommand", source: page));
            buyBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            buyButton.Behaviors.Add(buyBehavior);
            buttonsLayout.Children.Add(buyButton);

            // Outlined style: transparent fill, with border and text in the Secondary resource. On
            // tablet it is 40 tall with radius 20, again half the height.
            var processingButton = new Button
            {
                Text = Translate("InProcessing"),
                Padding = new Thickness(10, 0),
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 20 },
                HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
                CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
                BackgroundColor = Colors.Transparent,
                BorderColor = (Color)FindResource(page, "Secondary"),
                BorderWidth = 1,
                TextColor = (Color)FindResource(page, "Secondary"),
                HorizontalOptions = LayoutOptions.End
            };
            // This visibility and the buy button's are independent bindings, so both show when
            // HasPrice and InProcessing are both true. The processing button has no IsEnabled
            // binding to IsNotBusy.
            processingButton.SetBinding(VisualElement.IsVisibleProperty, "InProcessing");
            var processingBehavior = new EventToCommandBehavior
            {
                EventName = "Clicked"
            };
            // Forwards Clicked to the page's InProcessingCommand with the item as parameter.
            processingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.InProcessingCommand", source: page));
            processingBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            processingButton.Behaviors.Add(processingBehavior);
            buttonsLayout.Children.Add(processingButton);
            cardLayout.Children.Add(buttonsLayout);

            cardFrame.Content = cardLayout;
            rootGrid.Children.Add(cardFrame);
            cell.View = rootGrid;
            return cell;
        }

        /// <summary>
        /// Looks only in the page's own Resources, and only when page is a VisualElement; otherwise
        /// it goes to Application.Current.Resources, whose indexer throws KeyNotFoundException for
        /// a missing key. The callers' casts to Color or Style throw if the resource has another
        /// type.
        /// </summary>
        private static object FindResource(object page, string key)
        {
            if (page is VisualElement element && element.Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Makes a new TranslateExtension for each key, with no service provider, and returns its
        /// text as a plain string.
        /// </summary>
        private static string Translate(string key)
        {
            return new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}
