/*
 * Drives a calendar page that shows bookable lessons per day and books or cancels them. The
 * constructor loads the calendars and sizes the columns from the screen width. Init builds the
 * header grid of day columns from the planning views, then loads one day through InitDay. InitDay
 * works out each lesson's booking state from server time and the user's reservations, applies the
 * filter and stores the day's list. Book runs the booking checks and opens a confirmation list;
 * ConfirmationReservation posts or cancels the reservation and reloads the day. Init needs
 * orariView and carouselViews set beforehand, and it must run before InitDay because it fills
 * planningViews and CourseListDays.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static ClubManagerPRO.Helpers.Constants;

namespace ClubManagerPRO.ViewModels.Pages;

[QueryProperty("CalendarId", "CalendarId")]
public partial class CalendarPageViewModel : BaseViewModel
{
    /// <summary>
    /// Filled once in the constructor; Init reads the first entry by default, and Tap switches
    /// among them.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<Calendar> calendars;

    /// <summary>
    /// Holds one lesson list per day offset from the server's today, where entry 0 is today. Init
    /// adds entries up to the day count and never removes them. InitDay replaces a whole entry, so
    /// the view sees a replace change.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<List<PlanningView>> courseListDays = [];

    /// <summary>
    /// Holds the lessons awaiting confirmation. Book clears it and adds one lesson, and
    /// ConfirmationReservation reads its first item.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<PlanningView> selectedLessons = [];

    /// <summary>
    /// Set from the navigation query and by Tap, as the calendar id in text form; null means the
    /// first calendar is used.
    /// </summary>
    [ObservableProperty]
    string calendarId;
    [ObservableProperty]
    string titleMsg;
    [ObservableProperty]
    string textMsg;
    [ObservableProperty]
    private bool _isSelectedLessonsListOpen;
    [ObservableProperty]
    private bool _isCalendarsPopupOpen;
    [ObservableProperty]
    private bool _isOptionsPopupOpen;

    /// <summary>
    /// Width of one day column in device-independent units, sized so that four columns fit across
    /// the screen.
    /// </summary>
    [ObservableProperty]
    int columWidth;
    /// <summary>
    /// A negative left margin that slides the header so the selected day's column lines up;
    /// ScrollDays sets it.
    /// </summary>
    [ObservableProperty]
    Thickness columMargin = new(0);
    [ObservableProperty]
    int popupWidth;
    /// <summary>
    /// Left offset of one and a half columns; Init sets it on each run.
    /// </summary>
    [ObservableProperty]
    private Thickness dayPosition;
    /// <summary>
    /// Only its position is set, at one and a half columns across; the top offset is larger on
    /// tablets.
    /// </summary>
    [ObservableProperty]
    private Rect dayPinPosition;
    [ObservableProperty]
    string confirmReservations;
    /// <summary>
    /// While a new booking is open, each timer tick rewrites this with the seconds left.
    /// </summary>
    [ObservableProperty]
    string confirmationBtnMsg;
    [ObservableProperty]
    string loadingMsg;

    /// <summary>
    /// Used only by Book, to look up the lesson's Activity by its IdAttivita.
    /// </summary>
    readonly Realms.Realm realm;
    /// <summary>
    /// Null until Init has loaded it; InitDay filters it for the current calendar and day.
    /// </summary>
    private List<PlanningView> planningViews;
    /// <summary>
    /// Holds only reservations whose state is Accettato or Prenotato, reloaded on every InitDay;
    /// Book's limit checks count against it.
    /// </summary>
    List<Reservation> reservationsList;
    List<Models.Block> blocksList;
    /// <summary>
    /// Day offset from the server's today now shown, where 0 is today; used by ScrollDays, InitDay
    /// and the Book checks.
    /// </summary>
    int _index;
    int IdCalendar;
    /// <summary>
    /// Matched in InitDay's switch; "tutte", or any value not listed there, keeps every lesson.
    /// </summary>
    string filterOption = "tutte";

    /// <summary>
    /// Ticks once a second while the confirmation of a new booking is open, counting down through
    /// countdown.
    /// </summary>
    public readonly Microsoft.Maui.Dispatching.IDispatcherTimer timer;
    /// <summary>
    /// Book sets it to 60. Each tick shows the value and then decrements it, so the label runs 60
    /// down to 0. The list closes on the tick after 0, about 61 seconds after the start.
    /// </summary>
    int countdown;

    /// <summary>
    /// Both views are assigned from outside; Init and OnDayDateClicked use them without a null
    /// check, so they must be set first.
    /// </summary>
    public CarouselView carouselViews;
    public Grid orariView;
    public CalendarPageViewModel()
    {
        realm = RealmService.GetRealm();

        // Screen pixels are divided by density to get units, less 20 for margins, then split four
        // ways. Example: 1080 px at density 2.75 gives 392.7, minus 20 is 372.7, and a quarter
        // rounds to 93.
        ColumWidth = Convert.ToInt32(((DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density) - 20) / 4.0d);
        // The popup spans three day columns.
        PopupWidth = ColumWidth * 3;

        // This blocks the constructor until the calendars are loaded, so Calendars is filled
        // before Init reads Calendars[0]; the load runs off the UI thread, which it cannot wait for.
        Calendars = new ObservableCollection<Calendar>(Task.Run(DataService.GetCalendarsAsync).Result);
        // The view starts on today.
        _index = 0;
        DayPinPosition = new Rect(ColumWidth * 1.5, DeviceInfo.Current.Idiom == DeviceIdiom.Tablet ? 33 : 23, 0, 0);

        timer = Application.Current.Dispatcher.CreateTimer();
        timer.Interval = TimeSpan.FromSeconds(1);
        // The handler runs on the dispatcher, so it may set bound properties directly.
        timer.Tick += (s, e) =>
        {
            ConfirmationBtnMsg = $"{AppResources.ConfirmationReservation} ({countdown})";
            countdown--;
            // When time runs out the pending selection is dropped and the whole page reloads
            // through Init on the UI dispatcher.
            if (countdown == -1)
            {
                SelectedLessons = [];
                IsSelectedLessonsListOpen = false;
                timer.Stop();
                _ = Task.Run(() =>
                {
                    return Application.Current?.Dispatcher.Dispatch(async () =>
                    {
                        await Init();
                    });
                });
            }
        };
    }

    /// <summary>
    /// Loads data and rebuilds the header off the UI thread, then dispatches the grid changes back
    /// to it. Any exception ends the load silently, and IsBusy is always cleared.
    /// </summary>
    public async Task Init()
    {
        try
        {
            IsBusy = true;
            // A short pause before loading starts.
            await Task.Delay(500);
            await Task.Run(async () =>
            {
                // A CalendarId from navigation or the chooser wins; otherwise the first calendar is
                // used, so an empty calendar list throws here and Init exits silently through the catch.
                IdCalendar = CalendarId != null ? Convert.ToInt32(CalendarId) : Calendars[0].IdCalendario;
                // With a CalendarId set, First throws if no calendar has that id, which also ends
                // Init through the catch.
                Title = CalendarId != null ? Calendars.First(c => c.IdCalendario.ToString() == CalendarId).Nome.ToUpper() : Calendars[0].Nome.ToUpper();
                ColumMargin = new Thickness(0);
                // Places the day marker one and a half columns in, matching DayPinPosition.
                DayPosition = new Thickness(ColumWidth * 1.5, 0, 0, 0);

                await DataService.GetActivitiesAsync();
                planningViews = await DataService.GetPlanningViewAsync();
                // The day count is the largest NGiorniPrenotazione among the planning views.
                // Example: values 3, 7 and 5 give 7 day columns. An empty list makes First throw,
                // and Init then stops in the catch.
                int numDays = planningViews.OrderByDescending(p => p.NGiorniPrenotazione).First().NGiorniPrenotazione;

                // Grid changes must run on the UI thread, because this code runs inside Task.Run.
                Application.Current?.Dispatcher.Dispatch(() =>
                {
                    // The header is built afresh, so a second Init does not add its days again.
                    orariView.Clear();
                    orariView.ColumnDefinitions.Clear();
                    // Column 0 holds an empty stack, so day n sits in grid column n.
                    orariView.AddColumnDefinition(new ColumnDefinition { Width = new GridLength(ColumWidth) });
                    var dayStack = new VerticalStackLayout();
                    orariView.Add(dayStack, 0, 0);

                    // The day is 1-based: it names the grid column, and day - 1 is the offset
                    // added to the local date for the labels.
                    for (int day = 1; day <= numDays; day++)
                    {
                        var dayTap = new TapGestureRecognizer();
                        dayTap.Tapped += OnDayDateClicked;

                        // The list only grows, so a later Init with the same or fewer days keeps
                        // the existing entries.
                        if (CourseListDays.Count < numDays)
                        {
                            CourseListDays.Add([]);
                        }

                        orariView.AddColumnDefinition(new ColumnDefinition { Width = new GridLength(ColumWidth) });
                        dayStack = new VerticalStackLayout();

                        var dayName = new Label
                        {
                            Text = day != 1 ? FirstCharToUpper(DateTime.Now.AddDays(day - 1).ToString("dddd")) : AppResources.ToDay,
                            Padding = DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(5, 8, 5, 0) : new Thickness(5, 5, 5, 0),
                            HorizontalTextAlignment = TextAlignment.Center,
                            TextColor = Colors.White
                        };
                        // The style resource is applied only when it exists, so a missing one
                        // leaves the default style.
                        if (Application.Current.Resources.TryGetValue("H4", out var dayNameStyle))
                        {
                            dayName.Style = (Style)dayNameStyle;
                        }

                        var dayDate = new Label
                        {
                            Text = DateTime.Now.AddDays(day - 1).ToString("dd/MM"),
                            HorizontalTextAlignment = TextAlignment.Center,
                            TextColor = Colors.White
                        };
                        if (Application.Current.Resources.TryGetValue("H3", out var dayDateStyle))
                        {
                            dayDate.Style = (Style)dayDateStyle;
                        }

                        // The tap handler gets this 1-based day and subtracts 1 to get the
                        // carousel position.
                        dayTap.CommandParameter = day;
                        dayStack.GestureRecognizers.Add(dayTap);
                        dayStack.Children.Add(dayName);
                        dayStack.Children.Add(dayDate);
                        orariView.Add(dayStack, day, 0);
                    }

                    // Today needs no header shift and loads directly; any other day goes through
                    // ScrollDays, which restores the margin for _index first.
                    if (_index == 0)
                    {
                        InitDay(_index);
                        return;
                    }
                    ScrollDays(_index);
                });
            });
        }
        catch (Exception)
        {
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Shifts the header left by whole columns and loads that day. Example: index 2 with ColumWidth
    /// 93 gives a left margin of -186. Callers don't wait for it, because it is async void.
    /// </summary>
    public async void ScrollDays(int index)
    {
        await Task.Delay(200).ConfigureAwait(true);
        ColumMargin = new Thickness(-1 * (index * ColumWidth), 0, 0, 0);
        _index = index;
        InitDay(index);
    }

    /// <summary>
    /// Rebuilds the lesson list for day offset index in the current calendar. popup chooses the
    /// follow-up message: null shows none, "del" shows the cancellation notice, and any other text
    /// is shown as the booking result.
    /// </summary>
    private async void InitDay(int index, string popup = null)
    {
        LoadingMsg = popup != null ? AppResources.Loading : AppResources.LoadingLessons;

        IsBusy = true;

        await Task.Delay(500);
        // Server time decides both the day and the booking windows, so the device clock is not
        // used.
        var serverDateTime = DataService.GetServerDateTime();
        var reservations = await DataService.GetReservationsAsync();
        reservationsList = reservations.Where(r => r.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato || r.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato).ToList();
        // Picks the selected calendar's lessons on that day that are not cancelled, ordered by
        // start time.
        var lessonList = planningViews.Where(l => l.IdCalendario == IdCalendar && !l.FlagAnnullata && l.DataLezione == DateOnly.FromDateTime(serverDateTime.AddDays(index))).OrderBy(l => l.OraInizio).ToList();

        if (lessonList.Count > 0)
        {
            lessonList.ForEach(l =>
            {
                // Icon and reservation id are reset on every reload, and the reservation passes
                // below then set them again for reserved lessons.
                l.IconaStato = "\uF234";
                l.IdPrenotazione = null;
                // True when the lesson is app-bookable, falls within NGiorniPrenotazione days of
                // today, starts at least TmpPrenotazioneMinimoLezione minutes from now, and, if
                // full, still has waiting-list room. Example: NPosti 20, PostiPrenotati 20,
                // UtentiRiserva 2, NMaxPostiAttesa 3 gives true.
                l.IsNotBooked = l.FlagPrenotabileApp && l.DataLezione <= DateOnly.FromDateTime(serverDateTime.AddDays(Convert.ToDouble(l?.NGiorniPrenotazione))) && l.DataLezione.ToDateTime(l.OraInizio) >= serverDateTime.AddMinutes(Convert.ToDouble(l?.TmpPrenotazioneMinimoLezione)) && (l.PostiPrenotati >= l.NPosti ? l.UtentiRiserva < l.NMaxPostiAttesa : true);
                // Three states: bookable, not bookable now, or not bookable through the app at
                // all.
                l.Stato = l.FlagPrenotabileApp ? l.IsNotBooked ? AppResources.CanBeBooked : AppResources.CannotBeBooked : AppResources.CannotBeBookedApp;
            });

            // Pairs of lesson id and reservation id for that day, split by reservation state.
            var reservationsAccepted = reservationsList.Where(r => r.DataPrenotazione == DateOnly.FromDateTime(serverDateTime.AddDays(index)) && r.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Accettato).Select(r => new KeyValuePair<int, string>(r.IdLezione, r.IdPrenotazione)).ToList();
            var reservationsReserve = reservationsList.Where(r => r.DataPrenotazione == DateOnly.FromDateTime(serverDateTime.AddDays(index)) && r.StatoPrenotazione == (int)Enums.StatiPrenotazionePosto.Prenotato).Select(r => new KeyValuePair<int, string>(r.IdLezione, r.IdPrenotazione)).ToList();

            foreach (var reservationAccepted in reservationsAccepted)
            {
                // Reserved lessons are forced to IsNotBooked true whatever the booking window
                // says, and they keep the reservation id for cancelling.
                lessonList.Where(l => l.IdLezione == reservationAccepted.Key && l.DataLezione == DateOnly.FromDateTime(serverDateTime.AddDays(index))).ToList().ForEach(l =>
                {
                    l.Stato = AppResources.Booked;
                    l.IconaStato = "\uF503";
                    l.IsNotBooked = true;
                    l.IdPrenotazione = reservationAccepted.Value;
                });
            }

            // This pass runs after the accepted one, so a lesson listed in both ends up shown as a
            // reserve.
            foreach (var reservationReserve in reservationsReserve)
            {
                lessonList.Where(l => l.IdLezione == reservationReserve.Key && l.DataLezione == DateOnly.FromDateTime(serverDateTime.AddDays(index))).ToList().ForEach(l =>
                {
                    l.Stato = AppResources.ReservationReserve;
                    l.IconaStato = "\uF503";
                    l.IsNotBooked = true;
                    l.IdPrenotazione = reservationReserve.Value;
                });
            }
        }

        // The option chosen in the filter menu narrows the day's lessons.
        lessonList = filterOption switch
        {
            "prenotabili" => lessonList.Where(l => l.IsNotBooked && l.IdPrenotazione == null).ToList(),
            "noprenotabiliapp" => lessonList.Where(l => !l.FlagPrenotabileApp).ToList(),
            "prenotate" => lessonList.Where(l => l.Stato == AppResources.Booked).ToList(),
            "riserva" => lessonList.Where(l => l.Stato == AppResources.ReservationReserve).ToList(),
            _ => lessonList
        };

        // index must be below the count Init created. The filtered list is what the view shows,
        // and the "prenotate" and "riserva" filters match on the localized Stato text set above.
        CourseListDays[index] = lessonList;

        if (popup != null)
        {
            // "del" selects the cancellation title and message; any other text becomes the message
            // under the reservations title.
            TitleMsg = popup.Equals("del") ? AppResources.ResDelTitle : AppResources.DrawerPrenotazioni;
            TextMsg = popup.Equals("del") ? AppResources.ResDelMsg : popup;
            IsPopupOpen = true;
        }

        IsBusy = false;
    }

    /// <summary>
    /// Switches calendar and reloads only the current day; the header columns stay as they are,
    /// because Init is not run again.
    /// </summary>
    [RelayCommand]
    private void Tap(Calendar c)
    {
        IdCalendar = c.IdCalendario;
        CalendarId = c.IdCalendario.ToString();
        Title = c.Nome.ToUpper() ?? "";
        IsCalendarsPopupOpen = false;
        InitDay(_index);
    }

    /// <summary>
    /// Stores the filter and reloads the current day with it.
    /// </summary>
    [RelayCommand]
    private void TapOptions(string option)
    {
        IsOptionsPopupOpen = false;
        filterOption = option;
        InitDay(_index);
    }

    /// <summary>
    /// Decides whether the tapped lesson can be cancelled or booked and opens the confirmation
    /// list, or else shows a warning. Blocks are checked first, then cancellation for reserved
    /// lessons, then the booking time window and the rule checks.
    /// </summary>
    [RelayCommand]
    private async Task Book(PlanningView p)
    {
        // Ignores taps while a load or an earlier check is running.
        if (IsBusy)
            return;

        try
        {
            IsBusy = true;
            await Task.Delay(500);
            SelectedLessons = [];

            countdown = 60;

            var dateTime = DataService.GetServerDateTime();
            var actualTime = TimeOnly.FromDateTime(dateTime);

            blocksList = await DataService.GetBlocksAsync();

            // Latest start that may still be cancelled is now plus TmpPrenotazioneMaxCancellazione
            // minutes. Example: at 10:00 with 120 the limit is 12:00, so a lesson starting at
            // 11:30 cannot be cancelled.
            var maxCancel = dateTime.AddMinutes(Convert.ToDouble(p?.TmpPrenotazioneMaxCancellazione));

            // Any block stops both booking and cancelling, and the message lists each block with
            // its start and duration when present.
            if (blocksList.Count > 0)
            {
                var blocksMsg = string.Empty;
                foreach (var item in blocksList)
                {
                    blocksMsg += $"• {item.MotivoBlocco}\n";
                    blocksMsg += item.DataInizioBlocco != null ? $"({AppResources.StartBlock}: {item.DataInizioBlocco}" : string.Empty;
                    blocksMsg += item.DurataBlocco != null ? $" {AppResources.Duration} {item.DurataBlocco}{AppResources.Days}" : string.Empty;
                    // Closes the parenthesis opened by the start date, or ends the line when only
                    // the duration was added.
                    blocksMsg += item.DataInizioBlocco != null ? ")\n" : item.DurataBlocco != null ? "\n" : string.Empty;
                }

                TitleMsg = AppResources.Warning;
                TextMsg = $"{AppResources.BlocksMsg}:\n{blocksMsg}";
                IsPopupOpen = true;
            }
            else if (p.IconaStato == "\uF503")
            {
                // The no-cancellation window counts from its start, inclusive, to its end,
                // exclusive; it applies only when both ends are set.
                if (App.GymInfo.OraInizioNoCancellazionePrenotazioni != null && App.GymInfo.OraFineNoCancellazionePrenotazioni != null
                    && actualTime >= App.GymInfo.OraInizioNoCancellazionePrenotazioni && actualTime < App.GymInfo.OraFineNoCancellazionePrenotazioni)
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = string.Format(AppResources.ResDelErrorMsg2, App.GymInfo.OraInizioNoCancellazionePrenotazioni, App.GymInfo.OraFineNoCancellazionePrenotazioni);
                    IsPopupOpen = true;
                }
                else
                {
                    if (p.DataLezione.ToDateTime(p.OraInizio) < maxCancel)
                    {
                        TitleMsg = AppResources.Warning;
                        TextMsg = AppResources.ResDelErrorMsg1;
                        IsPopupOpen = true;
                    }
                    else
                    {
                        // A cancellation waits for confirmation without the countdown timer.
                        ConfirmReservations = $"{AppResources.CancelReservation} {p.Corso.ToUpper()}";
                        ConfirmationBtnMsg = AppResources.CancelReservation;
                        SelectedLessons.Add(p);
                        IsSelectedLessonsListOpen = true;
                    }
                }
            }
            else
            {
                // Booking is refused outside the window, both ends inclusive, and only when both
                // ends are set.
                if (App.GymInfo.OraInizioPrenotazioni != null && App.GymInfo.OraFinePrenotazioni != null &&
                    (actualTime < App.GymInfo.OraInizioPrenotazioni || actualTime > App.GymInfo.OraFinePrenotazioni))
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = string.Format(AppResources.BookErrorMsg1, App.GymInfo.OraInizioPrenotazioni, App.GymInfo.OraFinePrenotazioni);
                    IsPopupOpen = true;
                }
                else
                {
                    // May be null; it is read later only through a null-conditional.
                    var activity = realm.Find<Activity>(p.IdAttivita);

                    // Duplicate setting names would make ToDictionary throw, ending Book in the
                    // catch.
                    var dictionarySetting = App.GymInfo.Impostazioni.Select(x => new KeyValuePair<string, string>(x.Impostazione, x.Valore)).ToDictionary();
                    bool checkPayment = dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Controlla_Incasso_Prenotazioni.ToString());
                    bool checkMemberShip = dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Controlla_Iscrizione_Prenotazioni.ToString());
                    bool checkInsurance = dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Controlla_Assicurazione_Prenotazioni.ToString());
                    bool scalaLezioniSuPrenotazioni = dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Scala_Lezione_Su_Prenotazione.ToString());
                    // A missing setting counts as "0", which matches neither named mode and falls
                    // to the last branch.
                    var controlMultipleBooking = dictionarySetting.GetValueOrDefault(ImpostazionePrenotazioni.Controlla_TipoMultiPrenotazione.ToString(), "0");

                    var result = new ResultGlobalCheckFunction()
                    {
                        ResultBookedFunctions = [],
                        ResultStipulationFunctions = [],
                    };

                    // Lessons that are not open to free booking need a subscription valid on the
                    // selected day, meaning today plus _index.
                    if (!p.FlagPrenotazioneLibera)
                    {
                        ResultStipulationFunction resultSubscription = new();
                        bool controlCorsoPrenotazioni = dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Controlla_Corso_Su_Tipologia_Prenotazioni.ToString());
                        var subscriptions = controlCorsoPrenotazioni ? await BookingFunctions.GetSubscriptionByCourseOnTypology(p) : await BookingFunctions.GetSubscriptionAsync(p, dictionarySetting.GetValueOrDefaultBoolMode(ImpostazionePrenotazioni.Controlla_Corso_Prenotazioni.ToString()));
                        if (subscriptions != null && subscriptions.Count > 0)
                        {
                            resultSubscription = await BookingFunctions.HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek(DateOnly.FromDateTime(dateTime.AddDays(_index)), subscriptions, reservationsList, scalaLezioniSuPrenotazioni, checkPayment);
                        }
                        else
                        {
                            // No subscription yields a plain failure with no error flag, so the
                            // block message reports it as a missing subscription check.
                            resultSubscription.IsSuccess = false;
                            resultSubscription.TypeCheck = Constants.TypeCheckFunction.Subscription;
                            resultSubscription.HasError = false;
                        }

                        result.ResultStipulationFunctions.Add(resultSubscription);
                    }

                    if (checkMemberShip)
                    {
                        var resultMemberShip = await BookingFunctions.CheckMembershipFeeAsync(DateOnly.FromDateTime(dateTime.AddDays(_index)), checkPayment);
                        result.ResultStipulationFunctions.Add(resultMemberShip);
                    }

                    if (checkInsurance)
                    {
                        var resultInsurance = await BookingFunctions.CheckInsurranceCertificateAsync(dateTime.AddDays(_index));
                        result.ResultInsurranceFunction = resultInsurance;
                    }

                    // In this mode the checks cascade: the per-course weekly limit runs only if
                    // the daily limit wasn't reached, and the activity daily limit only if neither
                    // was.
                    if (controlMultipleBooking == ControllMultipleBookingType.ControllPlatforms.ProcessNumberString())
                    {
                        bool controlIsDayMax = false;
                        bool controlIsWeekMax = false;

                        if (p.MaxPrenotazioneUtenteGiorno.HasValue)
                        {
                            var resultMaxPlatformsDay = BookingFunctions.HaveAvailableBookForMaxPlatesDayCourse(dateTime.AddDays(_index), reservationsList, p.IdCorso, p.MaxPrenotazioneUtenteGiorno.Value, out controlIsDayMax);
                            result.ResultBookedFunctions.Add(resultMaxPlatformsDay);
                        }

                        if (!controlIsDayMax)
                        {
                            if (p.MaxPrenotazioneUtenteSettimana.HasValue)
                            {
                                var resultMaxPlatformsWeek = BookingFunctions.HaveAvailableBookForMaxPlatesWeekCourse(DateOnly.FromDateTime(dateTime.AddDays(_index)), reservationsList, p.IdCorso, p.MaxPrenotazioneUtenteSettimana.Value, out controlIsWeekMax);
                                result.ResultBookedFunctions.Add(resultMaxPlatformsWeek);
                            }
                        }

                        if (!controlIsDayMax && !controlIsWeekMax)
                        {
                            if (activity?.NunMaxPrenotazioniGiorno != null)
                            {
                                var resultMaxPlatformsDayActivity = BookingFunctions.HaveAvailableBookForMaxPlatesDayActivity(dateTime.AddDays(_index), reservationsList, activity.IdAttivita, activity.NunMaxPrenotazioniGiorno.Value);
                                result.ResultBookedFunctions.Add(resultMaxPlatformsDayActivity);
                            }
                        }
                    }
                    else if (controlMultipleBooking == ControllMultipleBookingType.ControllOnBookingDay.ProcessNumberString())
                    {
                        // Limits the user to one booking for this course, while the final branch
                        // passes null to count bookings of any course.
                        var controlMultiCourse = BookingFunctions.NotHasOneBooking(reservationsList, p.IdCorso, dateTime);
                        result.ResultBookedFunctions.Add(controlMultiCourse);
                    }
                    else
                    {
                        var controlMultiCourse = BookingFunctions.NotHasOneBooking(reservationsList, null, dateTime);
                        result.ResultBookedFunctions.Add(controlMultiCourse);
                    }

                    // One failing check, including a failing child of a stipulation result, blocks
                    // the booking and lists the reasons.
                    if ((result.ResultInsurranceFunction != null && !result.ResultInsurranceFunction.IsSuccess) ||
                       (result.ResultBookedFunctions != null && result.ResultBookedFunctions.Exists(x => !x.IsSuccess)) ||
                       (result.ResultStipulationFunctions != null && (result.ResultStipulationFunctions.Exists(x => !x.IsSuccess) || result.ResultStipulationFunctions.Exists(x => x.ChildResult != null && x.ChildResult.Exists(a => !a.IsSuccess)))))
                    {
                        TitleMsg = AppResources.Warning;
                        TextMsg = BookingFunctions.CreateMessageOnBlock(result);
                        IsPopupOpen = true;
                    }
                    else
                    {
                        ConfirmReservations = $"{AppResources.ConfirmationReservation} {p.Corso.ToUpper()}";
                        ConfirmationBtnMsg = AppResources.ConfirmationReservation;
                        // The first stipulation result supplies the subscription id, which is the
                        // subscription check whenever the lesson is not open to free booking.
                        if (result.ResultStipulationFunctions != null && result.ResultStipulationFunctions.Count > 0)
                        {
                            p.IdAbbonamento = result.ResultStipulationFunctions.First().IdSubscription;
                        }
                        SelectedLessons.Add(p);
                        // Only new bookings start the countdown.
                        timer.Start();
                        IsSelectedLessonsListOpen = true;
                    }
                }
            }
            IsBusy = false;

        }
        catch(Exception)
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Closes the confirmation list and stops any countdown, leaving the selection for the next
    /// Book to clear.
    /// </summary>
    [RelayCommand]
    private void Decline()
    {
        IsSelectedLessonsListOpen = false;
        timer?.Stop();
    }

    [RelayCommand]
    private void OkBtn()
    {
        IsPopupOpen = false;
    }

    /// <summary>
    /// Sends the pending lesson to the server: a reserved lesson is cancelled through
    /// PutReservations, and otherwise SelectedLessons is posted. It then reloads the day or shows a
    /// warning, and it always closes the list.
    /// </summary>
    [RelayCommand]
    private async Task ConfirmationReservation()
    {
        timer.Stop();
        // Requires a lesson selected by Book; an empty list makes First throw.
        var p = SelectedLessons.First();
        if (p.IconaStato == "\uF503")
        {
            // One entry pairs the reservation id with the cancelled state.
            var lezioni = new JArray()
            {
                new JObject()
                {
                    new JProperty("id_prenotazione", p.IdPrenotazione),
                    new JProperty("stato_prenotazione", StateReservations.Cancelled)
                }
            };
            var body = new JObject
            {
                new JProperty("id_fontemodifica", 2),
                new JProperty("lezioni", lezioni)
            };

            var resultCancel = await DataService.PutReservations(body);

            if (resultCancel)
            {
                // After the counts are updated, the day reloads with the "del" message on the UI
                // thread.
                await Task.Run(() =>
                {
                    // The local count of the place's kind is decremented before the day reloads.
                    if (p.Stato == AppResources.ReservationReserve)
                        p.UtentiRiserva -= 1;
                    else
                        p.PostiPrenotati -= 1;

                    Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        InitDay(_index, "del");
                    });
                });
            }
            else
            {
                TitleMsg = AppResources.Warning;
                TextMsg = AppResources.ResDelErrorMsg3;
                IsPopupOpen = true;
            }
        }
        else
        {
            var result = string.Empty;
            try
            {
                // The reply is JSON with success, ids and statuses, plus a message on failure.
                result = await DataService.PostReservations(SelectedLessons);

                JObject resObj = JObject.Parse(result);
                if ((bool)resObj.SelectToken("success"))
                {
                    await Task.Run(() =>
                    {
                        var ids = (JArray)resObj.SelectToken("ids");
                        var statuses = (JArray)resObj.SelectToken("statuses");
                        string resSuccess = "\n\n";
                        // ids and statuses are read in step: the status at each position decides
                        // between the accepted count and the reserve count and sets the label in
                        // the summary line.
                        for (int i = 0; i < ids.Count; i++)
                        {
                            if ((int)statuses[i] == (int)Enums.StatiPrenotazionePosto.Accettato)
                                p.PostiPrenotati += 1;
                            else
                                p.UtentiRiserva += 1;
                            // Each returned id must match a selected lesson's Id, or First throws
                            // and the catch shows the generic error.
                            resSuccess += SelectedLessons.Where(s => s.Id == (int)ids[i]).Select(s => $"• {s.Corso} - {s.DataLezione} ({((int)statuses[i] == (int)Enums.StatiPrenotazionePosto.Accettato ? AppResources.Accepted : AppResources.Reserve)})\n").First();
                        }
                        Application.Current?.Dispatcher.Dispatch(() =>
                        {
                            InitDay(_index, string.Format(AppResources.BookSuccess, resSuccess));
                        });
                    });
                }
                else
                {
                    // A "NoPlace" message gets its own text; any other message is reported as a
                    // save error, with the rejected lessons listed.
                    string mess = (string)resObj.SelectToken("message");
                    JArray ids = (JArray)resObj.SelectToken("ids");
                    string resErr = "\n\n";
                    foreach (int id in ids.Select(v => (int)v))
                    {
                        resErr += SelectedLessons.Where(s => s.Id == id).Select(s => $"• {s.Corso} - {s.DataLezione} ({s.OraInizio} - {s.OraFine})\n").First();
                    }
                    TitleMsg = AppResources.Warning;
                    TextMsg = string.Format(AppResources.BookErrorMsg3, (mess.Equals("NoPlace") ? AppResources.NoPlace : AppResources.ErrorSaveReservation), resErr);
                    IsPopupOpen = true;
                }
            }
            catch (Exception)
            {
                TitleMsg = AppResources.Warning;
                TextMsg = AppResources.BookErrorMsg2;
                IsPopupOpen = true;
            }
        }
        // Runs after every path, so the list closes on both success and failure.
        IsSelectedLessonsListOpen = false;
    }

    /// <summary>
    /// Moves the carousel to the tapped day: iOS sets Position, other platforms call ScrollTo.
    /// Example: a tap on day 3 goes to position 2.
    /// </summary>
    private void OnDayDateClicked(object sender, Microsoft.Maui.Controls.TappedEventArgs args)
    {
        Application.Current?.Dispatcher.Dispatch(() =>
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                carouselViews.Position = Convert.ToInt32(args.Parameter) - 1;
            }
            else
            {
                carouselViews.ScrollTo(Convert.ToInt32(args.Parameter) - 1, -1, ScrollToPosition.MakeVisible, true);
            }
        });
    }

    /// <summary>
    /// Upper-cases the first character and copies the rest as is, so "monday" becomes "Monday"; an
    /// empty string throws.
    /// </summary>
    static public string FirstCharToUpper(string input)
    {
        return $"{input[0].ToString().ToUpper()}{input.AsSpan(1)}";
    }
}
