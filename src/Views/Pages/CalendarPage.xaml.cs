/*
 * Calendar page code-behind: the constructor binds the view model, gives it the carousel and
 * schedule controls, and adds an options toolbar button. The view model is initialized on each
 * appearance and its timer stopped on disappearance.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
	private readonly CalendarPageViewModel _calendarPageViewModel;
    public CalendarPage(CalendarPageViewModel calendarPageViewModel)
	{
		InitializeComponent();
		_calendarPageViewModel = calendarPageViewModel;
		BindingContext = _calendarPageViewModel;
		// The calendar count is read here, before Init runs in OnAppearing; with zero or one
		// calendar the selector is hidden.
		if (_calendarPageViewModel.Calendars.Count <= 1) {
			calendars.IsVisible = false;
		}
		// The view model keeps direct references to these controls.
		_calendarPageViewModel.carouselViews = calendarViews;
		_calendarPageViewModel.orariView = orariView;
		calendarViews.ItemsSource = _calendarPageViewModel.CourseListDays;

		var options = new ToolbarItem { Text = "Options", IconImageSource = new FontImageSource { FontFamily = "FontAwesome6ProLight", Glyph = "\uF0B0" } };
		options.Clicked += ShowOptions;
		ToolbarItems.Add(options);
	}

    protected override async void OnAppearing()
    {
        base.OnAppearing();
		await _calendarPageViewModel.Init();
    }
    protected override void OnDisappearing()
    {
        base.OnDisappearing();
		_calendarPageViewModel.timer.Stop();
    }

    private void CarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
    {
		// Forwards the carousel's new position so the view model can scroll its days.
		_calendarPageViewModel.ScrollDays((sender as CarouselView).Position);

	}

    private void ShowOptions(object sender, EventArgs e)
    {
		// The popup is offset by the view model's column width.
		optionsPopup.Show(_calendarPageViewModel.ColumWidth, 20);
    }

    private void ShowCalendars(object sender, EventArgs e)
    {
		calendarsPopup.Show(_calendarPageViewModel.ColumWidth - 20, 20);
    }
}
