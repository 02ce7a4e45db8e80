/*
 * Builds the template that lists a day's selected lessons in a white frame, and runs a background
 * wait that sets a completion flag after a pause.
 */
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels;
using ClubManagerPRO.Models;

namespace ClubManagerPRO.Views.Pages
{
    public partial class CalendarPage : ContentPage
    {
        CancellationTokenSource _cancelTokenSource;
        private bool isCheckFinished = false;

        /// <summary>
        /// Each read creates a new template; its inner stack takes items from SelectedLessons on
        /// the binding context and draws each with LessonItemTemplate.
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

        public async Task GetTapTask(bool run)
        {
            await Task.Run(() =>
            {
                try
                {
                    // Each call replaces the field with a new source; cancelling it during the
                    // 1.5-second sleep makes the next check throw.
                    _cancelTokenSource = new CancellationTokenSource();
                    System.Threading.Thread.Sleep(1500);
                    _cancelTokenSource.Token.ThrowIfCancellationRequested();

                }
#pragma warning disable CS0168 // Variable is declared but never used
                catch (OperationCanceledException errtask)
                {
                }
#pragma warning restore CS0168 // Variable is declared but never used

                // Cancellation is caught and ignored, so the flag is set in either case.
                isCheckFinished = true;
            });
        }
    }
}
