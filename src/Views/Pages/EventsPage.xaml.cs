using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
    private readonly EventsPageViewModel _eventsPageViewModel;
    public EventsPage(EventsPageViewModel eventsPageViewModel)
    {
        // Must run before BindingContext is set so the XAML bindings exist to receive it.
        InitializeComponent();
        // The view model is both the binding source and kept in a field for later use by the page.
        BindingContext = _eventsPageViewModel = eventsPageViewModel;
    }
}
