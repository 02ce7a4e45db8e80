/*
 * Page whose view model arrives through the constructor and serves as both a field and the binding
 * context; it also builds a white-framed, centered question label for a confirmation popup.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
    private readonly EventsPageViewModel _eventsPageViewModel;
    public EventsPage(EventsPageViewModel eventsPageViewModel)
    {
        InitializeComponent();
        // One instance serves both code-behind and XAML bindings.
        BindingContext = _eventsPageViewModel = eventsPageViewModel;
    }

    /// <summary>The confirmation question in a white frame.</summary>
    private object CreateConfirmPopupContent()
    {
        var question = new Label
        {
            Style = (Style)Application.Current.Resources["H4Bold"],
            TextColor = (Color)Application.Current.Resources["Gray600"],
            HorizontalTextAlignment = TextAlignment.Center
        };
        // The path resolves against whatever binding context the frame inherits once placed in a
        // visual tree.
        question.SetBinding(Label.TextProperty, "ConfirmReservations");
        return new Frame { BackgroundColor = Colors.White, Margin = new Thickness(10, 20, 10, 0), Padding = new Thickness(10), Content = question };
    }
}
