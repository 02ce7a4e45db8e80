namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
	public EventsPage()
	{
		// Builds the XAML tree; bindings stay empty until BindingContext is assigned.
		InitializeComponent();
	}
}
