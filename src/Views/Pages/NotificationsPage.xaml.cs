namespace ClubManagerPRO.Views.Pages;

public partial class NotificationsPage : ContentPage
{
	private readonly ViewModels.Pages.NotificationsPageViewModel _notificationsPageViewModel;
	public NotificationsPage(ViewModels.Pages.NotificationsPageViewModel notificationsPageViewModel)
	{
		InitializeComponent();
		BindingContext = _notificationsPageViewModel = notificationsPageViewModel;
	}
	/// <summary>
	/// Runs when the list's BindingContext changes, such as the page setting it in the constructor;
	/// the count is read only then, so later additions or removals don't toggle visibility.
	/// </summary>
	private void ListView_BindingContextChanged(object sender, EventArgs e)
	{
		if (_notificationsPageViewModel.NotificationsList.Count == 0)
		{
			notificationsList.IsVisible = false;
			noItemsView.IsVisible = true;
		}
		else
		{
			notificationsList.IsVisible = true;
			noItemsView.IsVisible = false;
		}
	}
}
