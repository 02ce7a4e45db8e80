using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;
using ClubManagerPRO.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Graphics.Platform;
using System.Globalization;


#if IOS
    using UIKit;

  #endif 
  namespace ClubManagerPRO.Views.Pages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CalendarPage : ContentPage
{
    private bool IsProgressStarted;

    public CalendarPage(CalendarPageModel viewModel)
	{
		InitializeComponent();
        this.BindingContext = viewModel;
        WeakReferenceMessenger.Default.Register<WeeklyTaskUpdatedMessage>(this, (r, m) =>
        {
            CalendarControl.LoadEvents();
        });
        WeakReferenceMessenger.Default.Register<AppSettingsChangedMessage>(this, (r, m) =>
        {
            viewModel.UpdateDateRangeText();
        });
        WeakReferenceMessenger.Default.Register<EventUpdatedMessage>(this, (r, m) =>
        {
            CalendarControl.LoadEvents();
        });
    }

    DataTemplate CreateCustomEventTemplate(bool enabled)
    {
        return new DataTemplate(() =>
        {
            var isTablet = DeviceInfo.Idiom == DeviceIdiom.Tablet;

            return new Frame
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = isTablet ? 300 : 150,
                WidthRequest = isTablet ? 300 : 150,
                CornerRadius = isTablet ? 50 : 25,
                Content = new SfBusyIndicator
                {
                    HeightRequest = 150,
                    WidthRequest = 150,
                    IsRunning = true,
                    IndicatorColor = (Color)Application.Current!.Resources["Primary"],
                    TextColor = (Color)Application.Current.Resources["Tertiary"],
                    Title = (string)((IMarkupExtension)new TranslateExtension { Text = "Loading" }).ProvideValue(null!),
                }
            };
        });
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        CalendarControl.LoadEvents();
        var toolBar = this.Toolbar;
        if (!(toolBar == null))
        {
            toolBar.MainPage = this;
        }
    }
    private void OnFilterButtonClicked(object? sender, EventArgs e)
    {
    }
    private void OnTabTaped(object? sender, Microsoft.Maui.Controls.TappedEventArgs e)
    {
    }
    private void addAppointmentButton_Clicked(object? sender, EventArgs e)
    {
        if (BindingContext is CalendarPageModel calendarPageModel)
        {
			calendarPageModel.AddCalendarGroupCommand.ExecuteAsync(null);
        }
    }

    private void calendarControl_CellDoubleTapped(object? sender, Syncfusion.Maui.Calendar.CalendarInlineEventArgs e)
    {
        if (e.Date is DateTime dt)
        {
            if (BindingContext is CalendarPageModel calendarPageModel)
            {
                calendarPageModel.AddCalendarGroupCommand.ExecuteAsync(dt);
            }
        }
    }

    private void calendarControl_InlineTapped(object? sender, Syncfusion.Maui.Calendar.CalendarInlineTappedEventArgs e)
    {
        _ = HandleFunction(e);
    }
    private async Task HandleFunction(Syncfusion.Maui.Calendar.CalendarInlineTappedEventArgs e)
    {
        if (BindingContext is CalendarPageModel calendarPageModel)
        {
            if (e.Element == CalendarElement.Appointment && e.Appointment is CalendarEvent calendarEvent && e.Date is DateTime dt && calendarEvent.IsDaySeperator == false)
            {
                if (calendarEvent.EventType == CalendarEventType.TrainingEvent)
                {
                    await calendarPageModel.EventNavigatedCommand.ExecuteAsync(calendarEvent);
                }
                else
                {
                    await calendarPageModel.AddCalendarGroupCommand.ExecuteAsync(calendarEvent);
                }
            }
            else if (e.Element == CalendarElement.HeaderCell && e.Date is DateTime dt1 && this.headerView.Content is Label label)
            {
                calendarPageModel.SetDate(dt1);
            }
        }
    }
    void SingleTap_InLine(object sender, Syncfusion.Maui.Calendar.ValueEventArgs<(uint, uint, long)> e)
    {
        if (!(e.Value.Item1 == 0 && e.Value.Item2 == 0))
        {
            if (BindingContext is CalendarPageModel calendarPageModel)
            {
                var List = CalendarControl.GetVisibleAppointments(CalendarControl.DisplayDate);
                if (CalendarControl.ViewMode == CalendarViewMode.MonthView)
                {
                    List = List.OrderBy(item => item.Appointment!.StartTime).ToList();
                    var date = List[(int)e.Value.Item2].Date.Date;

                    var toDoAppOnThisDate = List.Where(item => item.StartTime.Date == date && item.Appointment is CalendarEvent calendarEvent && calendarEvent.Category?.Name == "To Do").ToList();
                    if (toDoAppOnThisDate.Count < 10)
                    {
                        _ = calendarPageModel.AddCalendarGroupCommand.ExecuteAsync(date);
                    }
                }
                else 
                { 
                    _ = HandleFun(e); 
                }
            }
        }
    }
    private async Task HandleFun(Syncfusion.Maui.Calendar.ValueEventArgs<(uint, uint, long)> e)
    {
        var events = CalendarControl.GetVisibleAppointments(CalendarControl.DisplayDate);
        if (events.Any())
        {
            var item = events.Select(item => (item.Appointment, item.StartTime)).Where(i => i.Appointment is CalendarEvent evt && evt.EventType == CalendarEventType.Event && evt.IsDaySeperator == false)
               .OrderBy(e => e.StartTime.Date) // kürzestes nächstes Datum zuerst
                 .ThenBy(e => e.StartTime.TimeOfDay) // dann nach Zeit
                    .FirstOrDefault();

            if (item.Appointment is CalendarEvent evt)
                CalendarControl.DisplayDate = evt.StartTime;
            else
                CalendarControl.DisplayDate = DateTime.Now;
        }
    }

    private void calendarControl_QueryCellInfo(object? sender, CalendarQueryCellInfoEventArgs e)
	{
	}

    private void Calendar_QueryNonWorkingDays(object? sender, CalendarQueryInfoEventArgs e)
    {
    }

    private bool recreateRenderer = false;

    private void calendarControl_VisibleDatesChange(object? sender, Syncfusion.Maui.Calendar.VisibleDatesChangedEventArgs e)
    {
        this.Dispatcher.Dispatch(async() =>
        {
            try
            {
                await headerView.FadeTo(0, 50);
                recreateRenderer = true;
                if (CalendarControl.ViewMode != CalendarViewMode.MonthView && headerView.Content is Button button)
                {
                    int weekOfYear = ISOWeek.GetWeekOfYear(e.VisibleDates.FirstOrDefault().Date);
                    button.Text = $"{_calendarServices.GetMonthTranslation(e.VisibleDates.FirstOrDefault().Date.Month)} {e.VisibleDates.FirstOrDefault().Date.Year} - KW {weekOfYear}";
                }
                await headerView.FadeTo(1, 50);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Fehler bei UI-Update: {ex.Message}");
                // Optional: Log-Details ausgeben
                Console.WriteLine(ex);
            }
        });

        if (BindingContext is CalendarPageModel calendarPageModel)
        {
            Task.Run(async () =>
            {
                await this.Dispatcher.DispatchAsync(async () =>
                {
                    await calendarPageModel.LoadEventsAsync();
                    recreateRenderer = false;
                });

            });
        }
        
    }
    private void headerView_Tapped(object? sender, TappedEventArgs e)
    {
        if (CalendarControl.ViewMode == CalendarViewMode.MonthView)
        {
            CalendarControl.ViewMode = CalendarViewMode.WeekView;
        }
        else
        {
            CalendarControl.ViewMode = CalendarViewMode.MonthView;
        }

    }

    private void calendarControl_ViewChanged(object? sender, Syncfusion.Maui.Calendar.CalendarViewChangedEventArgs e)
    {
        this.Dispatcher.Dispatch(async () =>
        {
            try
            {
                await headerView.FadeTo(0, 50);

                if (IsProgressStarted)
                {
                    IsProgressStarted = false;
                    progressLayout.IsVisible = false;
                }
                await headerView.FadeTo(1, 50);
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Fehler bei UI-Update: {ex.Message}");
                // Optional: Log-Details ausgeben
                Console.WriteLine(ex);
            }
        });
    }
    private void calendarControl_ViewChanging(object? sender, CalendarViewChangingEventArgs e)
    {
        progressLayout.IsVisible = true;
        IsProgressStarted = true;
    }
    private void calendarControl_CellPressed(object? sender, CalendarCellPressedEventArgs e)
    {
    }
}
