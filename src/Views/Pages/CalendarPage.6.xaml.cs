using ClubManagerPRO.DB_Functions;
using Syncfusion.Maui.Calendar;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels;
using ClubManagerPRO.Models;

namespace ClubManagerPRO.Views.Pages
{
    public partial class CalendarPage : ContentPage
    {
        CancellationTokenSource _cancelTokenSource;
        private bool isCheckFinished = false;
        public CalendarPage()
        {
            NavigationPage.SetBackButtonTitle(this, LanguageService.Instance["Calendar_PageTitle"]);
            this.BindingContext = ViewModelLocator.Instance.CalendarPageViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Each access builds a new template whose list binds to SelectedLessons on the inherited
        /// binding context.
        /// </summary>
        private DataTemplate SelectedLessonsTemplate => new DataTemplate(() =>
        {
            var lessonsFrame = new Frame
            {
                BackgroundColor = Colors.White,
                Margin = new Thickness(10, 0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var lessonsLayout = new StackLayout();
            lessonsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "SelectedLessons");
            BindableLayout.SetItemTemplate(lessonsLayout, LessonItemTemplate);
            lessonsFrame.Content = lessonsLayout;

            var container = new StackLayout();
            container.Children.Add(lessonsFrame);
            return container;
        });

        private async void myCalendar_CellTapped(object sender, CalendarCellTappedEventArgs e)
        {
            try
            {
                if (e != null && e.Date != null)
                {
                    var selectedDate = e.Date;
                    // The cast throws if SelectedDate is null, and the catch below shows that
                    // message in a popup.
                    var currentDate = (DateTime)((CalendarPageViewModel)this.BindingContext).SelectedDate;

                    // The list is rebuilt only when a different day is tapped, matching lessons on
                    // the date part alone; a null Events gives an empty list.
                    if (selectedDate.Date != currentDate.Date)
                    {
                        ((CalendarPageViewModel)this.BindingContext).SelectedDate = selectedDate;
                        ((CalendarPageViewModel)this.BindingContext).SelectedLessons = new(((CalendarPageViewModel)this.BindingContext).Events?.Where(s => s.Date == selectedDate.Date) ?? new List<Lesson>());
                    }
                }

                // This runs on every tap, even when the same day was tapped again.
                await GetTapTask(false);
            }
            catch (Exception err)
            {
                await App.Current.CurrentPage.ShowPopup(new MessageControlView(err.Message));
            }
        }

        public async Task GetTapTask(bool run)
        {
            await Task.Run(() =>
            {
                try
                {
                    // A new source replaces the previous one on every tap, so LessonTap_Clicked
                    // can only cancel the most recent wait.
                    _cancelTokenSource = new CancellationTokenSource();
                    System.Threading.Thread.Sleep(1500);
                    // The token is checked once, after the 1500 ms pause; a cancellation is caught
                    // here and isCheckFinished is still set to true.
                    _cancelTokenSource.Token.ThrowIfCancellationRequested();

                }
#pragma warning disable CS0168 // Variable is declared but never used
                catch (OperationCanceledException errtask)
                {
                }
#pragma warning restore CS0168 // Variable is declared but never used

                isCheckFinished = true;
            });
        }

        /// <summary>
        /// Being async void, this is not awaited, so the caller's try does not catch exceptions
        /// raised after the first await.
        /// </summary>
        private static async void RefreshSelectedLessons(CalendarPageViewModel viewModel)
        {
            if (viewModel != null)
            {
                var displayMode = await viewModel.GetCalendarDIsplayModeAsync();
                var selectedDate = (DateTime)viewModel.SelectedDate;

                // Only Lessons mode fills the card with the selected day's lessons; Month mode
                // empties it.
                viewModel.SelectedLessons = new(displayMode == CalendarMode.Lessons.ToString() ? viewModel.Events?.Where(s => s.Date == selectedDate.Date) ?? [] : []);
            }
        }

        private void SegmentedControl_SelectionChanged(object sender, Syncfusion.Maui.Buttons.SelectionChangedEventArgs e)
        {
            try
            {
                var mode = myCalendar.DisplayMode.ToString();
                // Any mode other than Month switches back to Month.
                if (mode == CalendarMode.Month.ToString())
                    myCalendar.DisplayMode = CalendarMode.Lessons;
                else
                    myCalendar.DisplayMode = CalendarMode.Month;

                myCalendar.Refresh();
                RefreshSelectedLessons((CalendarPageViewModel)this.BindingContext);
            }
#pragma warning disable CS0168 // Variable is declared but never used
            catch (Exception err) { }
#pragma warning restore CS0168 // Variable is declared but never used
        }

        private void PreviousCalendar_Clicked(object sender, EventArgs e)
        {
            myCalendar.MoveToPrevious();
        }

        private void NextCalendar_Clicked(object sender, EventArgs e)
        {
            myCalendar.MoveToNext();
        }

        private async void LessonTap_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Null when no day has been tapped yet.
                _cancelTokenSource?.Cancel();
                if (sender is StackLayout layout && layout.BindingContext is Lesson lesson)
                    await Shell.Current.GoToAsync(nameof(LessonEditPage), new() { ["SelectedLesson"] = lesson });
            }
#pragma warning disable CS0168 // Variable is declared but never used
            catch (Exception err) { }
#pragma warning restore CS0168 // Variable is declared but never used
        }

        protected override async void OnAppearing()
        {
            var viewModel = ((CalendarPageViewModel)this.BindingContext);

            // Events are loaded before the display mode is read and applied.
            await viewModel.SetCalendarPageEvents();

            base.OnAppearing();
            myCalendar.DisplayMode = await viewModel.GetCalendarDIsplayModeAsync();

            await SemanticScreenReader.AnnounceAsync(myCalendar.DisplayMode.ToString());
        }
    }
}
