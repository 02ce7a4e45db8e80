/*
 * Builds the user card that heads the dashboard: photo, name and email in a two-column grid, a
 * divider, then a row with a translated membership caption and the gym name. Every style and
 * colour comes from FindResource, so a page resource can override an application resource with the
 * same key.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Controls.Xaml;

namespace ClubManagerPRO.Views.Pages
{
    public partial class DashboardPage : ContentPage
    {

        DataTemplate UserInfoTemplate()
        {
            // The factory runs once per carousel item, so every item gets its own views. All the
            // bindings below resolve against that item's binding context, which must expose
            // UserInfo and GymName.
            return new DataTemplate(() =>
            {
                // Image and frame are both 50 by 50, and the frame's corner radius is half that,
                // which is what makes the photo round.
                var photo = new Image
                {
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = (Color)FindResource("TransparentWhite"),
                    HeightRequest = 50,
                    WidthRequest = 50,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                // _ThumbnailFoto is bound unchanged; without a source the image shows only its
                // background colour.
                photo.SetBinding(Image.SourceProperty, "UserInfo._ThumbnailFoto");

                var photoFrame = new Frame
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 50,
                    WidthRequest = 50,
                    CornerRadius = 25f,
                    Content = photo
                };

                var nameLabel = new Label
                {
                    Style = (Style)FindResource("H5"),
                    TextColor = (Color)FindResource("Gray900")
                };
                nameLabel.SetBinding(Label.TextProperty, "UserInfo._Anagrafica");

                var emailLabel = new Label
                {
                    Style = (Style)FindResource("H5"),
                    TextColor = (Color)FindResource("Gray900")
                };
                emailLabel.SetBinding(Label.TextProperty, "UserInfo.Email");

                var userText = new StackLayout
                {
                    Padding = new Thickness(5),
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // Column 1 is the 0.8-star column, so text and photo split the row 4 to 1. For
                // example, of 300 units left after the grid's 20-unit side padding, the photo
                // column gets 60 and the text gets 240.
                Grid.SetColumn(userText, 1);
                userText.Children.Add(nameLabel);
                userText.Children.Add(emailLabel);

                var userGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition(new GridLength(0.2, GridUnitType.Star)),
                        new ColumnDefinition(new GridLength(0.8, GridUnitType.Star))
                    },
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(20, 20, 20, 10)
                };
                // No column is set here, so the photo sits in column 0.
                userGrid.Children.Add(photoFrame);
                userGrid.Children.Add(userText);

                var divider = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)FindResource("Gray100")
                };

                // ProvideValue returns a fixed string here, so this caption is set once when the
                // card is built and, unlike the bound labels, is not refreshed afterwards.
                var membershipLabel = new Label
                {
                    Text = new TranslateExtension { Text = "GymMembership" }.ProvideValue(null),
                    Style = (Style)FindResource("H4Bold"),
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = (Color)FindResource("Gray900")
                };

                var gymNameLabel = new Label
                {
                    Style = (Style)FindResource("H4Bold"),
                    HorizontalOptions = LayoutOptions.Start,
                    TextColor = (Color)FindResource("Gray900")
                };
                // GymName comes straight from the binding context, not through UserInfo.
                gymNameLabel.SetBinding(Label.TextProperty, "GymName");

                var gymRow = new HorizontalStackLayout
                {
                    Padding = new Thickness(20)
                };
                gymRow.Children.Add(membershipLabel);
                gymRow.Children.Add(gymNameLabel);

                var content = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                content.Children.Add(userGrid);
                content.Children.Add(divider);
                content.Children.Add(gymRow);

                // Zero padding leaves the inner spacing to the grid and row paddings; the 10-unit
                // side margin keeps the card clear of its container's edges.
                var card = new Frame
                {
                    BackgroundColor = Colors.White,
                    Margin = new Thickness(10, 0),
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Content = content
                };

                // The card is wrapped in a stack, which the factory returns as the template's
                // single root view.
                var root = new StackLayout();
                root.Children.Add(card);
                return root;
            });
        }

        /// <summary>
        /// Looks up a resource on this page first, then on the application.
        /// </summary>
        object FindResource(string key)
        {
            // A page entry that exists is returned at once, even if its stored value is null; the
            // application is not consulted.
            if (this.Resources.TryGetValue(key, out var value))
                return value;
            // A page-level entry shadows an application entry with the same key. If neither holds
            // the key, or there is no current application, value stays null and the casts at the
            // call sites yield null styles and colours.
            Application.Current?.Resources.TryGetValue(key, out value);
            return value;
        }
    }
}
