/*
 * Builds, in code, the card template the events page uses for each event in its list. The
 * template's factory creates a tappable Frame holding a vertical stack. The stack has a title row
 * with a description icon button, then the date and photo, a booked badge, and optional price,
 * description, time and place rows, each shown or hidden by a boolean property of the bound item.
 * Commands are not read from the item but from the page's own BindingContext, with the item passed
 * as parameter, so tapping, booking and cancelling all go through the page's context. Button texts
 * come from Translate.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.Popup;
using System.Xml.Serialization;

namespace ClubManagerPRO.Views.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EventsPage : ContentPage
{
    // Item layout for one CommunicationViewModel event card.
    private DataTemplate CreateEventItemTemplate()
    {
        // The factory lambda runs for every card the list creates, so each card gets its own
        // controls and bindings, and the item context flows down from the Frame to every child.
        return new DataTemplate(() =>
        {
            var card = new Frame();
            var cardTap = new TapGestureRecognizer();
            // "." passes the whole bound event as the parameter, so the page's one shared command
            // knows which card was tapped.
            cardTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.TapCommand", source: this));
            cardTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            card.GestureRecognizers.Add(cardTap);

            var content = new VerticalStackLayout();

            var header = new HorizontalStackLayout();
            var title = new Label();
            title.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Titolo));
            header.Children.Add(title);
            var descButton = new ImageButton();
            descButton.SetBinding(ImageButton.SourceProperty, nameof(CommunicationViewModel.IconDescButton));
            header.Children.Add(descButton);
            content.Children.Add(header);

            var date = new Label();
            date.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Data));
            content.Children.Add(date);

            var photo = new Image();
            photo.SetBinding(Image.SourceProperty, nameof(CommunicationViewModel._Foto));
            content.Children.Add(photo);

            var bookedBadge = new Label();
            // The badge and the cancel button both follow IsBooked while the book button follows
            // IsNotBooked, so exactly one button shows only while the item keeps those two values
            // opposite.
            bookedBadge.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.IsBooked));
            content.Children.Add(bookedBadge);

            var priceLayout = new HorizontalStackLayout();
            // IsVisible is bound on the row container rather than the label, so a hidden row takes
            // no space in the stack.
            priceLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.HasPrice));
            var price = new Label();
            price.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Prezzo));
            priceLayout.Children.Add(price);
            content.Children.Add(priceLayout);

            var descLayout = new VerticalStackLayout();
            descLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.IsDescVisible));
            var description = new Label();
            description.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Descrizione));
            descLayout.Children.Add(description);
            content.Children.Add(descLayout);

            var timeLayout = new HorizontalStackLayout();
            timeLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.HasTimes));
            var time = new Label();
            time.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Ora));
            timeLayout.Children.Add(time);
            content.Children.Add(timeLayout);

            var placeLayout = new HorizontalStackLayout();
            placeLayout.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.HasPlace));
            var place = new Label();
            place.SetBinding(Label.TextProperty, nameof(CommunicationViewModel.Luogo));
            placeLayout.Children.Add(place);
            content.Children.Add(placeLayout);

            // Translate runs once when the card is built; the text is a plain assignment, not a
            // binding, so it does not update on its own afterwards.
            var cancelButton = new Button { Text = Translate("CancelReservation") };
            cancelButton.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.IsBooked));
            // The cancel and book buttons send the event to the page's ConfirmCommand.
            cancelButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ConfirmCommand", source: this));
            cancelButton.SetBinding(Button.CommandParameterProperty, ".");
            content.Children.Add(cancelButton);

            var bookButton = new Button { Text = Translate("Book") };
            bookButton.SetBinding(VisualElement.IsVisibleProperty, nameof(CommunicationViewModel.IsNotBooked));
            // Both buttons bind the same ConfirmCommand with the same parameter, so the command
            // can only tell booking from cancelling by reading the passed item's state.
            bookButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.ConfirmCommand", source: this));
            bookButton.SetBinding(Button.CommandParameterProperty, ".");
            content.Children.Add(bookButton);

            // The filled stack becomes the Frame's single child before the card is handed to the
            // list.
            card.Content = content;
            return card;
        });
    }
}
