namespace ClubManagerPRO.Views.Pages;

public partial class NotificationsPage : ContentPage
{
	private readonly ViewModels.Pages.NotificationsPageViewModel _notificationsPageViewModel;
	public NotificationsPage(ViewModels.Pages.NotificationsPageViewModel notificationsPageViewModel)
	{
		InitializeComponent();
		BindingContext = _notificationsPageViewModel = notificationsPageViewModel;
		_notificationsPageViewModel.PropertyChanged += ListView_BindingContextChanged;
	}
	/// <summary>
	/// Runs when the list's BindingContext changes, such as the page setting it in the constructor,
	/// and when the view model's properties change, since the notifications arrive after the page is
	/// built; the count is read then.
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
