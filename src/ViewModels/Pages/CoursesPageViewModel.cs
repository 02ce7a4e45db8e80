/*
 * Drives the club's courses page and its lesson-booking flow. Init loads courses, activities and
 * weekly lessons into a card list. CheckAvailability runs the gym-wide and per-user checks, then
 * fills LessonsList with the course's bookable lessons. CheckLessonAsync or CheckLessonRadio build
 * SelectedLessons while enforcing the stored limits. Book opens the confirmation list and starts a
 * 60-second timer, and ConfirmationReservation posts the selection. The settings, booking limits,
 * reservations and resultCheckList captured by CheckAvailability are shared state that the later
 * steps read, so CheckAvailability must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Newtonsoft.Json.Linq;
using Object = System.Object;
using ClubManagerPRO.Extensions;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class CoursesPageViewModel : BaseViewModel
{
    /// <summary>
    /// Course cards bound by the page; Init rebuilds this from scratch on every call.
    /// </summary>
    [ObservableProperty] private ObservableCollection<CoursesListViewModel> _coursesList = new();
    [ObservableProperty] private ObservableCollection<PlanningView> _lessonsList = new();
    /// <summary>
    /// Lessons the user has picked; it is replaced by a new instance on each reset or radio pick
    /// rather than cleared.
    /// </summary>
    [ObservableProperty] private ObservableCollection<PlanningView> _selectedLessons = new();
    /// <summary>
    /// Popup width in device-independent units, set once in the constructor.
    /// </summary>
    [ObservableProperty] private int _popupWidth;
    [ObservableProperty] private int _maxPopupHeigth;
    [ObservableProperty] private bool _isCheckAvailabilityOpen;
    [ObservableProperty] private bool _isSelectedLessonsListOpen;
    [ObservableProperty] private string _availability;
    [ObservableProperty] private string _confirmReservations;
    [ObservableProperty] private string _confirmReservationsTimer = AppResources.ConfirmationReservation;
    /// <summary>
    /// Label of the book button, which becomes the Book text plus the selection count, such as
    /// "(3)".
    /// </summary>
    [ObservableProperty] private string _reservationNumber = AppResources.Book;
    [ObservableProperty] private bool _isBookEnable;
    /// <summary>
    /// One-second dispatcher timer that drives the confirmation countdown started by Book.
    /// </summary>
    public readonly IDispatcherTimer timer;
    private readonly Realms.Realm realm;
    private List<Block> blocksList;
    private List<PlanningView> planningViews;
    private List<Reservation> reservationsList;
    private List<Course> courses;
    private List<Activity> attivita;
    private string multiBookingType;
    /// <summary>
    /// These three limits are written only when the multi-booking setting is "0" and are read only
    /// in that mode by CheckLessonAsync.
    /// </summary>
    private short? maxPrenotazioneUtenteGiorno;
    private short? maxPrenotazioneUtenteSettimana;
    private short? nunMaxPrenotazioniGiorno;
    /// <summary>
    /// Seconds left on the confirmation countdown; Book sets it to 60.
    /// </summary>
    private int countdown;
    private Dictionary<string, string> settings;
    private DateTime serverDateTime;
    private bool checkReceipts;
    private bool scaleLessonOnReservation;
    /// <summary>
    /// Result of the most recent checks; HaveValidSubscription replaces it, so it holds whichever
    /// checks ran last.
    /// </summary>
    private ResultGlobalCheckFunction resultCheckList;

    public CoursesPageViewModel()
    {
        Title = AppResources.DrawerCorsi.ToUpper();
        realm = RealmService.GetRealm();
        // Pixel width is divided by density to get device-independent units, with a 40-unit margin
        // taken off. For example, 1080 px at density 2.625 gives 411.4, which rounds to 411, and
        // the width becomes 371.
        PopupWidth = Convert.ToInt32(DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density) - 40;
        timer = Application.Current.Dispatcher.CreateTimer();
        timer.Interval = TimeSpan.FromSeconds(1);

        // On expiry the handler clears the whole availability and selection state and then reloads
        // the course list.
        timer.Tick += (s, e) =>
        {
            ConfirmReservationsTimer = $"{AppResources.ConfirmationReservation} ({countdown})";
            countdown--;
            
            // The tick shows countdown and then decrements it, so starting from 60 the label counts 60
            // down to 0 and the reset runs on the tick after "(0)" is shown, about 61 seconds
            // after Book.
            if (countdown == -1)
            {
                LessonsList = null;
                Availability = null;
                SelectedLessons = new ObservableCollection<PlanningView>();
                ReservationNumber = AppResources.Book;
                IsCheckAvailabilityOpen = false;
                IsBookEnable = false;
                IsSelectedLessonsListOpen = false;
                timer.Stop();

                // Init is queued on the UI dispatcher from a background task instead of being
                // called inline inside the tick handler.
                Task.Run(() => Application.Current?.Dispatcher.Dispatch(() => { Init(); }));
            }
        };
    }

    /// <summary>
    /// Rebuilds the course cards from DataService and the Realm activities. Any exception is
    /// swallowed, so a failed load leaves an empty list.
    /// </summary>
    public async void Init()
    {
        try
        {
            IsBusy = true;
            await Task.Delay(500);
            // The list is replaced before loading, so the old cards disappear even if the fetch
            // fails.
            CoursesList = new ObservableCollection<CoursesListViewModel>();
            courses = await DataService.GetCoursesAsync();
            attivita = realm.All<Activity>().ToList();
            List<Lesson> orari = await DataService.GetLessonsAsync();

            // Dispatch queues the card-building loop on the UI thread and returns once it is
            // queued. The awaited Task.Run therefore completes before the cards are necessarily
            // added.
            await Task.Run(() =>
            {
                Application.Current?.Dispatcher.Dispatch(() =>
                {
                    try
                    {
                        foreach (Course course in courses)
                        {
                            Activity _attivita = attivita.Find(a => a.IdAttivita == course.IdAttivita);
                            // Each lesson of the course becomes a line of text such as "Monday
                            // 18:00 - 19:30". The day text comes from the resource whose key is
                            // the DayOfWeek name of IdGiorno, and the start and end strings are
                            // parsed and reformatted as HH:mm.
                            List<string> orariCorso = orari.Where(l => l.IdCorso == course.IdCorso).Select(l => $"{AppResources.ResourceManager.GetString(Enum.GetName(typeof(DayOfWeek), l.IdGiorno))} {DateTime.Parse(l.OraInizio):HH:mm} - {DateTime.Parse(l.OraFine):HH:mm}").ToList();
                            
                            // An exception for one course falls into the empty catch below, and
                            // every course after it is skipped.
                            CoursesList.Add(new CoursesListViewModel
                            {
                                Id = course.IdCorso,
                                Corso = course.Corso,
                                Descrizione = course.Descrizione,
                                Attivita = _attivita?.NomeAttivita,
                                ThumbnailFoto = course?.ThumbnailFoto,
                                IsDescVisible = false,
                                IconDescButton = "〉",
                                Orari = orariCorso,
                                HasDayHours = orariCorso.Count > 0,
                                IsBookable = App.GymInfo != null && !App.GymInfo.IsDemoMode && course.FlagPrenotabileApp && orariCorso.Count > 0
                            });
                        }
                    }
                    catch (Exception)
                    {
                    }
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

    #region Command

    /// <summary>
    /// Toggles a card's description and swaps the arrow glyph to match.
    /// </summary>
    [RelayCommand]
    private void Tap(CoursesListViewModel c)
    {
        Application.Current?.Dispatcher.Dispatch(() =>
        {
            c.IsDescVisible = !c.IsDescVisible;
            c.IconDescButton = c.IsDescVisible ? "\uF078" : "〉";
        });
    }

    [RelayCommand]
    private void OkBtn()
    {
        IsPopupOpen = false;
    }

    /// <summary>
    /// Runs the checks before booking, in order: the booking-hours window, any gym blocks, then the
    /// user checks enabled by settings. Only when all of these pass does it open the list of
    /// available lessons for course c. Every failing step ends with a warning popup.
    /// </summary>
    [RelayCommand]
    private async Task CheckAvailability(CoursesListViewModel c)
    {
        try
        {
        IsBusy = true;
        await Task.Delay(500);
        serverDateTime = DataService.GetServerDateTime();
        TimeOnly serverTime = TimeOnly.FromDateTime(serverDateTime);
        blocksList = await DataService.GetBlocksAsync();
        planningViews = await DataService.GetPlanningViewAsync();
        List<Reservation> reservations = await DataService.GetReservationsAsync();
        // Only reservations in the accepted or booked states count toward the limits and the
        // already-booked marks.
        reservationsList = reservations.Where(r => r.StatoPrenotazione is (int)Enums.StatiPrenotazionePosto.Accettato or (int)Enums.StatiPrenotazionePosto.Prenotato).ToList();
        
        // The time window applies only when both bounds are set. For example, with a window of
        // 08:00–20:00, a server time of 07:30 is rejected.
        if (App.GymInfo.OraInizioPrenotazioni != null && App.GymInfo.OraFinePrenotazioni != null)
        {
            if ((serverTime < App.GymInfo.OraInizioPrenotazioni) || (serverTime > App.GymInfo.OraFinePrenotazioni))
            {
                TitleMsg = AppResources.Warning;
                TextMsg = string.Format(AppResources.BookErrorMsg1, App.GymInfo.OraInizioPrenotazioni, App.GymInfo.OraFinePrenotazioni);
                IsPopupOpen = true;
                IsBusy = false;
                return;
            }
        }

        // Any block on the account stops booking for every course. Each block adds a line such as
        // "• reason\n(StartBlock: date Duration 5Days)\n". With only a duration, the line is "•
        // reason\n Duration 5Days\n".
        if (blocksList.Count > 0)
        {
            string motivazioniBlocchi = string.Empty;
            
            foreach (Block b in blocksList)
            {
                motivazioniBlocchi += "• " + b.MotivoBlocco + "\n";
                motivazioniBlocchi += b.DataInizioBlocco.HasValue ? $"({AppResources.StartBlock}: {b.DataInizioBlocco}" : string.Empty;
                motivazioniBlocchi += b.DurataBlocco.HasValue ? $" {AppResources.Duration} {b.DurataBlocco}{AppResources.Days}" : string.Empty;
                motivazioniBlocchi += b.DataInizioBlocco.HasValue ? ")\n" : b.DurataBlocco.HasValue ? "\n" : string.Empty;
            }
                
            TitleMsg = AppResources.Warning;
            TextMsg = AppResources.BlocksMsg + ":\n" + motivazioniBlocchi;
            IsPopupOpen = true;
        }
        else
        {
            Course course = courses.Find(x => x.IdCorso == c.Id);

            if (course != null)
            {
                Activity _attivita = attivita.Find(a => a.IdAttivita == course.IdAttivita);
                // ToDictionary throws on a duplicate setting name, and the outer catch then ends
                // the command without a popup.
                settings = App.GymInfo.Impostazioni.ToDictionary(x => x.Impostazione, x => x.Valore);
                checkReceipts = settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Controlla_Incasso_Prenotazioni.ToString(), false);
                bool checkMembershipFee = settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Controlla_Iscrizione_Prenotazioni.ToString(), false);
                bool checkInsurrance = settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Controlla_Assicurazione_Prenotazioni.ToString(), false);
                scaleLessonOnReservation = settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Scala_Lezione_Su_Prenotazione.ToString(), false);
                multiBookingType = settings.GetValueOrDefault(Constants.ImpostazionePrenotazioni.Controlla_TipoMultiPrenotazione.ToString(), "0");
                // A fresh result holder is made per check, so results from an earlier course do
                // not carry over.
                resultCheckList = new ResultGlobalCheckFunction { ResultBookedFunctions = new(), ResultStipulationFunctions = new() };

                if (checkMembershipFee)
                {
                    ResultStipulationFunction resultCheckMembershipFee = await BookingFunctions.CheckMembershipFeeAsync(DateOnly.FromDateTime(serverDateTime), checkReceipts);
                    resultCheckList.ResultStipulationFunctions.Add(resultCheckMembershipFee);

                }

                if (checkInsurrance)
                {
                    ResultFunctionBase resultCheckInsurance = await BookingFunctions.CheckInsurranceCertificateAsync(serverDateTime);
                    resultCheckList.ResultInsurranceFunction = resultCheckInsurance;
                }

                // Setting "0" stores the course and activity limits for CheckLessonAsync and uses
                // checkboxes. "1" runs NotHasOneBooking with this course's id, and any other value
                // runs it with null in place of a course id. Both of those modes use radio
                // buttons.
                if (multiBookingType == "0")
                {
                    maxPrenotazioneUtenteGiorno = course.MaxPrenotazioneUtenteGiorno;
                    maxPrenotazioneUtenteSettimana = course.MaxPrenotazioneUtenteSettimana;
                    nunMaxPrenotazioniGiorno = _attivita?.NunMaxPrenotazioniGiorno;
                }
                else if (multiBookingType == "1")
                {
                    ResultBookedFunction resultNotHaveBookedOnMultiBooking = BookingFunctions.NotHasOneBooking(reservationsList, course.IdCorso, serverDateTime);
                    resultCheckList.ResultBookedFunctions.Add(resultNotHaveBookedOnMultiBooking);

                }
                else
                {
                    ResultBookedFunction resultNotHaveBookedOnMultiBooking = BookingFunctions.NotHasOneBooking(reservationsList, null, serverDateTime);
                    resultCheckList.ResultBookedFunctions.Add(resultNotHaveBookedOnMultiBooking);
                }

                // A failed insurance, booked or stipulation result, or a failed child of a
                // stipulation result, blocks the lesson list. The message is built from all
                // collected results.
                if ((resultCheckList.ResultInsurranceFunction != null && !resultCheckList.ResultInsurranceFunction.IsSuccess) ||
                    (resultCheckList.ResultBookedFunctions != null && resultCheckList.ResultBookedFunctions.Exists(x => !x.IsSuccess)) ||
                    (resultCheckList.ResultStipulationFunctions != null &&
                     (resultCheckList.ResultStipulationFunctions.Exists(x => !x.IsSuccess) ||
                      resultCheckList.ResultStipulationFunctions.Exists(x => x.ChildResult != null && x.ChildResult.Exists(a => !a.IsSuccess)))))
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = BookingFunctions.CreateMessageOnBlock(resultCheckList);
                    IsPopupOpen = true;
                }
                else
                {
                    // The last bookable date is the server date plus NGiorniPrenotazione. For
                    // example, a server time of 10 March 18:00 with 7 days gives 17 March. A null
                    // value converts to 0, which limits booking to today.
                    DateOnly maxDateBook = DateOnly.FromDateTime(serverDateTime.AddDays(Convert.ToDouble(course?.NGiorniPrenotazione)));
                    TimeOnly minHourBook = TimeOnly.FromDateTime(serverDateTime.AddMinutes(Convert.ToDouble(course?.TmpPrenotazioneMinimoLezione)));

                    // A lesson qualifies when it starts no earlier than server time plus its own
                    // minimum notice, falls within the date limit, is app-bookable and not
                    // cancelled, and has either a free seat or room on the waiting list.
                    List<PlanningView> lezioniDisponibili = planningViews
                                                            .Where(l => l.IdCorso == c.Id &&
                                                                        l.FlagPrenotabileApp &&
                                                                        !l.FlagAnnullata &&
                                                                        l.DataLezione.ToDateTime(l.OraInizio) >= serverDateTime.AddMinutes(Convert.ToDouble(l?.TmpPrenotazioneMinimoLezione))
                                                                        && l.DataLezione <= maxDateBook
                                                                        && (l.PostiPrenotati < l.NPosti || l.UtentiRiserva < l.NMaxPostiAttesa))
                                                            .OrderBy(l => l.DataLezione)
                                                            .ToList();

                    lezioniDisponibili.ForEach(p =>
                    {
                        p.IsNotRadioBtn = multiBookingType == "0";
                        p.IsRadioBtn = multiBookingType != "0";
                    });

                    if (lezioniDisponibili.Count > 0)
                    {
                        // Controllo lezioni già prenotate
                        List<DateTime> reservationsDate = reservationsList.Where(r => r.IdCorso == c.Id).Select(r => r.DataPrenotazione.ToDateTime(r.OraInizio)).ToList();
                        // Lessons the user already holds are matched by exact date and start time.
                        // Both selection controls are hidden and IsNotBooked is cleared, so they
                        // are shown but cannot be picked.
                        lezioniDisponibili.Where(l => reservationsDate.Contains(l.DataLezione.ToDateTime(l.OraInizio))).ToList().ForEach(l =>
                        {
                            l.IsNotRadioBtn = false;
                            l.IsRadioBtn = false;
                            l.IsNotBooked = false;
                        });

                        LessonsList = new ObservableCollection<PlanningView>(lezioniDisponibili);
                        Availability = AppResources.Availability + " " + c.Corso;
                        ConfirmReservations = AppResources.ConfirmationReservation + " " + c.Corso;
                        IsCheckAvailabilityOpen = true;
                    }
                    else
                    {
                        TitleMsg = AppResources.Warning;
                        TextMsg = AppResources.NoLessonAvailable;
                        IsPopupOpen = true;
                    }
                }
            }
        }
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
    /// The radio mode allows a single lesson, so each pick replaces the whole selection.
    /// </summary>
    [RelayCommand]
    private void CheckLessonRadio(PlanningView p)
    {
        SelectedLessons = new ObservableCollection<PlanningView> { p };
        IsBookEnable = true;
    }

    /// <summary>
    /// Toggles lesson p in the checkbox selection. It returns true only when p was added and passed
    /// every check. It returns false when p was removed or was rejected, and a rejected lesson is
    /// taken back out before returning.
    /// </summary>
    public async Task<bool> CheckLessonAsync(PlanningView p)
    {
        IsBusy = true;
        await Task.Delay(500);
        PlanningView selectedLesson = SelectedLessons.SingleOrDefault(x => x.Id == p.Id);

        if (selectedLesson != null)
        {
            SelectedLessons.Remove(selectedLesson);
        }
        else
        {
            // p is added before the checks so the counts below already include it.
            SelectedLessons.Add(p);
            
            // Free-booking lessons skip the subscription lookup, so the stipulation results
            // checked next are the ones left from the previous check.
            if(!p.FlagPrenotazioneLibera)
                await HaveValidSubscription(p, SelectedLessons.ToList());

            if (resultCheckList == null ||
                (resultCheckList.ResultStipulationFunctions != null &&
                 (resultCheckList.ResultStipulationFunctions.Exists(x => !x.IsSuccess) || resultCheckList.ResultStipulationFunctions.Exists(x => x.ChildResult != null && x.ChildResult.Exists(a => !a.IsSuccess)))))
            {
                TitleMsg = AppResources.Warning;
                TextMsg = BookingFunctions.CreateMessageOnBlock(resultCheckList);
                IsPopupOpen = true;
                IsBusy = false;
                SelectedLessons.Remove(p);
                return false;
            }

            if (multiBookingType == "0")
            {
                // The daily course limit counts the selected lessons on p's date plus this
                // course's existing reservations on that date. For example, with a limit of 1 and
                // one reservation already that day, 1 + 1 = 2 exceeds it.
                if (maxPrenotazioneUtenteGiorno != null && (SelectedLessons.Count(x => x.DataLezione == p.DataLezione) +
                    reservationsList.Count(r => r.IdCorso == p.IdCorso && r.DataPrenotazione == p.DataLezione)) > maxPrenotazioneUtenteGiorno)
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = string.Format(AppResources.DailyBookingLimit, AppResources.Course);
                    IsPopupOpen = true;
                    IsBusy = false;
                    SelectedLessons.Remove(p);
                    return false;
                }

                if (maxPrenotazioneUtenteSettimana != null)
                {
                    // The week runs from the Monday of p's date to the end date given by
                    // LastDayOfWeek, and the same sum is compared with the weekly limit.
                    DateOnly startWeek = p.DataLezione.FirstDayOfWeek(DayOfWeek.Monday);
                    DateOnly endWeek = p.DataLezione.LastDayOfWeek();

                    if ((SelectedLessons.Count(x => x.DataLezione >= startWeek && x.DataLezione <= endWeek) +
                        reservationsList.Count(r => r.IdCorso == p.IdCorso && r.DataPrenotazione >= startWeek && r.DataPrenotazione <= endWeek)) > maxPrenotazioneUtenteSettimana)
                    {
                        TitleMsg = AppResources.Warning;
                        TextMsg = string.Format(AppResources.WeeklyBookingLimit, AppResources.Course);
                        IsPopupOpen = true;
                        IsBusy = false;
                        SelectedLessons.Remove(p);
                        return false;
                    }
                }

                // The activity limit counts reservations by activity instead of by course, so
                // bookings of other courses in the same activity also count.
                if (nunMaxPrenotazioniGiorno != null && (SelectedLessons.Count(x => x.DataLezione == p.DataLezione) +
                    reservationsList.Count(r => r.IdAttivita == p.IdAttivita && r.DataPrenotazione == p.DataLezione)) > nunMaxPrenotazioniGiorno)
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = string.Format(AppResources.DailyBookingLimit, AppResources.Activity);
                    IsPopupOpen = true;
                    IsBusy = false;
                    SelectedLessons.Remove(p);
                    return false;
                }
            }
        }

        // With no selection the label keeps a trailing space and the button is disabled.
        ReservationNumber = AppResources.Book + " " + (SelectedLessons.Count > 0 ? $"({SelectedLessons.Count})" : string.Empty);
        IsBookEnable = SelectedLessons.Count > 0;
        IsBusy = false;
        return selectedLesson == null;
    }

    /// <summary>
    /// The book button shows its plain text and stays disabled until a lesson is picked.
    /// </summary>
    public void DisableBookButton()
    {
        ReservationNumber = AppResources.Book;
        IsBookEnable = false;
    }

    /// <summary>
    /// Closes the availability list and clears the selection. Stopping the timer keeps the
    /// countdown expiry from running a second reset and reload.
    /// </summary>
    [RelayCommand]
    private void Decline()
    {
        LessonsList = null;
        Availability = null;
        SelectedLessons = new ObservableCollection<PlanningView>();
        ReservationNumber = AppResources.Book;
        IsCheckAvailabilityOpen = false;
        IsBookEnable = false;
        timer?.Stop();
    }

    /// <summary>
    /// Opens the confirmation list and starts the countdown. If it is not confirmed in about a
    /// minute, the tick handler discards the selection.
    /// </summary>
    [RelayCommand]
    private void Book()
    {
        IsSelectedLessonsListOpen = true;
        countdown = 60;
        timer.Start();
    }

    /// <summary>
    /// Re-checks each selected lesson's subscription, posts the selection, and reports the server's
    /// per-lesson outcome. The finally block clears all selection state in every case, including
    /// the early return on a failed check.
    /// </summary>
    [RelayCommand]
    private async Task ConfirmationReservation()
    {
        try
        {
            // The timer is stopped first so the countdown reset cannot replace SelectedLessons
            // while they are being checked and posted.
            timer?.Stop();

            foreach (PlanningView p in SelectedLessons)
            {
                // The subscription check is repeated per lesson just before posting, and a failed
                // check stops the booking with its message. Otherwise the subscription id is taken
                // from the first stipulation result, the only one added by HaveValidSubscription.
                await HaveValidSubscription(p, SelectedLessons.ToList());
                if (!p.FlagPrenotazioneLibera && resultCheckList.ResultStipulationFunctions.Exists(x => !x.IsSuccess || (x.ChildResult != null && x.ChildResult.Exists(a => !a.IsSuccess))))
                {
                    TitleMsg = AppResources.Warning;
                    TextMsg = BookingFunctions.CreateMessageOnBlock(resultCheckList);
                    IsPopupOpen = true;
                    return;
                }

                // The chosen subscription id is written onto the lesson so it is sent with the
                // reservation.
                p.IdAbbonamento = resultCheckList.ResultStipulationFunctions.First().IdSubscription;
            }

            // The reply is read as JSON with a success flag, an ids array and, on success, a
            // statuses array.
            JObject response = JObject.Parse(await DataService.PostReservations(SelectedLessons));

            if ((bool)response.SelectToken("success"))
            {
                JArray ids = (JArray)response.SelectToken("ids");
                JArray statuses = (JArray)response.SelectToken("statuses");

                string corsiPrenotati = "\n\n";

                // ids and statuses are paired by index. An Accettato status is reported as
                // accepted and any other as reserve. An id with no matching selected lesson makes
                // First throw, which falls into the generic error below.
                for (int i = 0; i < ids.Count; i++)
                {
                    corsiPrenotati += SelectedLessons.Where(s => s.Id == (int)ids[i]).Select(s => $"• {s.Corso} - {s.DataLezione} ({((int)statuses[i] == (int)Enums.StatiPrenotazionePosto.Accettato ? AppResources.Accepted : AppResources.Reserve)})\n").First();
                }

                TitleMsg = string.Empty;
                TextMsg = string.Format(AppResources.BookSuccess, corsiPrenotati);
                IsPopupOpen = true;
            }
            else
            {
                // On failure, ids lists the lessons that were not saved. A message of "NoPlace"
                // selects the no-place text, and any other message selects the generic save error.
                string message = (string)response.SelectToken("message");
                JArray ids = (JArray)response.SelectToken("ids");

                string corsiPrenotatiErrore = "\n\n";

                foreach (int id in ids.Select(v => (int)v))
                {
                    corsiPrenotatiErrore += SelectedLessons.Where(s => s.Id == id).Select(s => $"• {s.Corso} - {s.DataLezione} ({s.OraInizio} - {s.OraFine})\n").First();
                }

                TitleMsg = AppResources.Warning;
                TextMsg = string.Format(AppResources.BookErrorMsg3, message.Equals("NoPlace") ? AppResources.NoPlace : AppResources.ErrorSaveReservation, corsiPrenotatiErrore);
                IsPopupOpen = true;
            }
        }
        catch (Exception)
        {
            // Any exception, whether from the network, the JSON parse, a cast or an unmatched id,
            // ends here with one generic booking error.
            TitleMsg = AppResources.Warning;
            TextMsg = AppResources.BookErrorMsg2;
            IsPopupOpen = true;
        }
        finally
        {
            LessonsList = null;
            Availability = null;
            SelectedLessons = new ObservableCollection<PlanningView>();
            ReservationNumber = AppResources.Book;
            IsCheckAvailabilityOpen = false;
            IsBookEnable = false;
            IsSelectedLessonsListOpen = false;
        }
    }

    /// <summary>
    /// Returns from the confirmation list to the lesson list with the selection kept. The countdown
    /// stops there, and Book restarts it from 60.
    /// </summary>
    [RelayCommand]
    private void EditSelectedLessonsList()
    {
        IsSelectedLessonsListOpen = false;
        timer?.Stop();
    }
    
    /// <summary>
    /// Replaces resultCheckList with a new holder containing exactly one stipulation result for
    /// lesson p. The membership, insurance and booked results from CheckAvailability are dropped.
    /// It reads settings, reservationsList, scaleLessonOnReservation and checkReceipts, which
    /// CheckAvailability sets.
    /// </summary>
    private async Task HaveValidSubscription(PlanningView p, List<PlanningView> selectedLessons)
    {
        resultCheckList = new ResultGlobalCheckFunction { ResultBookedFunctions = new(), ResultStipulationFunctions = new() };
        
            
        ResultStipulationFunction resultCheckFunctionSubscription = new();
        List<Subscription> subscriptions;

        
        // One setting chooses whether subscriptions are looked up by course typology. Otherwise a
        // second setting is passed to GetSubscriptionAsync.
        if (settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Controlla_Corso_Su_Tipologia_Prenotazioni.ToString(), false))
            subscriptions = await BookingFunctions.GetSubscriptionByCourseOnTypology(p);
        else
            subscriptions = await BookingFunctions.GetSubscriptionAsync(p, settings.GetValueOrDefaultBoolMode(Constants.ImpostazionePrenotazioni.Controlla_Corso_Prenotazioni.ToString(), false));
        
        // With no subscription found, the result is a failed Subscription check with HasError
        // false. The block message is then built from this result.
        if (subscriptions == null || subscriptions.Count <= 0)
        {
            resultCheckFunctionSubscription.IsSuccess = false;
            resultCheckFunctionSubscription.TypeCheck = Constants.TypeCheckFunction.Subscription;
            resultCheckFunctionSubscription.HasError = false;
        }
        else
        {
            // With subscriptions found, HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek builds
            // the result. It receives the lesson date, the current reservations and the whole
            // selection.
            resultCheckFunctionSubscription = await BookingFunctions.HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek(p.DataLezione, subscriptions, reservationsList, scaleLessonOnReservation, checkReceipts, selectedLessons);
        }
        
        resultCheckList.ResultStipulationFunctions.Add(resultCheckFunctionSubscription);
    }

    #endregion
}
