using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Views.Popups;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class ReservationsPage : ContentPage
{
	public ReservationsPage(ReservationsPageViewModel viewModel)
	{
		InitializeComponent();
		BindingContext = viewModel;
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		(BindingContext as ReservationsPageViewModel).RequestScrollToClosebyItem += OnRequestScrollToClosebyItem;
		// CanExecute keeps a run from starting while the command cannot execute.
		if ((BindingContext as ReservationsPageViewModel).InitializationCommand.CanExecute(null))
			((BindingContext as ReservationsPageViewModel).InitializationCommand as IAsyncRelayCommand).Execute(null);
	}

	protected override void OnDisappearing()
	{
		base.OnDisappearing();
		(BindingContext as ReservationsPageViewModel).RequestScrollToClosebyItem -= OnRequestScrollToClosebyItem;
		if ((BindingContext as ReservationsPageViewModel).DisposingCommand.CanExecute(null))
			((BindingContext as ReservationsPageViewModel).DisposingCommand as IAsyncRelayCommand).Execute(null);
	}

	private void OnRequestScrollToClosebyItem(object sender, ScrollToItemEventArgs e)
	{
		if (e.Item is null)
			return;
		var listViewItemsViews = rsvPickListView.GetVisualContainer().ChildContainer.GetVisualChildren();
		// The reservation's row must be among the realized visual children, or First throws.
		var item = listViewItemsViews.Where((item) => item.RowIndex == rsvPickListView.DataSource.IndexOf(e.Item)).First();

		// Scrolls only when the row's top lies below half the list canvas height, e.g. canvas 800:
		// top 500 moves the row to the start, top 300 leaves it.
		if (item.Top > (double)rsvPickListView.GetVisualContainer().ChildContainer.CanvasSize.Height / 2.0)
			rsvPickListView.ScrollToItem(e.Item, Syncfusion.Maui.ListView.ScrollToPosition.Start);
	}

	private static DataTemplate CreateLoadingTemplate()
	{
		return new DataTemplate(() => new Frame
		{
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			HeightRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
			WidthRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
			CornerRadius = new OnIdiom<float> { Phone = 25, Tablet = 50 },
			Content = new SfBusyIndicator
			{
				HeightRequest = 150,
				WidthRequest = 150,
				IsRunning = true,
				IndicatorColor = (Color)Application.Current.Resources["Primary"],
				Title = (string)new TranslateExtension { Text = "Loading" }.ProvideValue(null)
			}
		});
	}
}
