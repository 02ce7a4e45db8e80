/*
 * Drives the app end to end through an AppSession, which takes text commands such as "tap
 * Calendar", returns the rendered screen as text and can wait for text to appear. Each test then
 * asserts on that text to check choosing a calendar, booking, the waiting list, cancelling and the
 * refusals. Every test starts its own logged-in session, some with seed data edited through
 * changeData, and disposes it at the end. Two tests instead call BookingFunctions directly, to
 * check how a refusal message is built and how the weekly subscription limit is counted.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using Newtonsoft.Json.Linq;

namespace GymApp.Tests;

public class CalendarTests
{
    /// <summary>
    /// Logs in, checks that the calendar choice lists Sala Corsi, opens Sala Yoga and waits until
    /// Yoga shows before returning the session. The refusal tests pass in other accounts.
    /// </summary>
    static AppSession OpenYogaCalendar(string username = "mario", string password = "secret")
    {
        var app = AppSession.LoggedIn(username, password);
        Assert.Contains("Sala Corsi", app.Do("tap Calendar"));
        app.Do("tap Sala Yoga");
        app.WaitFor("Yoga");
        return app;
    }

    // Lessons are booked two days ahead, so the tests do not depend on the time of day.
    static string InTwoDays => DateTime.Today.AddDays(2).ToString("dd/MM");

    /// <summary>
    /// Gives tomorrow's weekday name in the current culture, with its first letter raised by the
    /// view model's own helper, so the text matches the day tab that gets tapped.
    /// </summary>
    static string Tomorrow => ClubManagerPRO.ViewModels.Pages.CalendarPageViewModel.FirstCharToUpper(DateTime.Today.AddDays(1).ToString("dddd"));

    [Fact]
    public void BrowseTheLessonsOfADayGroupedByPartOfTheDay()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Calendar", "tap Sala Corsi", "tap Calendars");

        var screen = app.Do("tap Sala Yoga");
        Assert.Contains("SALA YOGA", screen);
        Assert.DoesNotContain("--- popup ---", screen);
        // Carriage returns are stripped so that the multi-line expectation holds whatever line
        // ends the render uses. The expected order checks that the Morning header comes before its
        // Pilates lesson.
        Assert.Contains("Morning\nLesson bookable at the club only\nPilates\n10:00 - 11:00", screen.Replace("\r", ""));
        Assert.Contains("Evening", screen);
        Assert.Contains("2 Free", screen);

        screen = app.Do($"tap {Tomorrow}");
        Assert.Contains("0 Free", screen);
        Assert.Contains("2 Booked", screen);
    }

    [Fact]
    public void WithOneCalendarTheShortcutAndTheMenuOpenItDirectly()
    {
        // Removes the last calendar from the seed data so that only one is left. The menu and the
        // Calendar shortcut then lead straight to that calendar.
        using var app = AppSession.LoggedIn(changeData: data => data["Calendari"].Last().Remove());
        Assert.Contains("menu: Dashboard | Timetable |", app.Screen.Render());

        var screen = app.Do("tap Calendar");

        Assert.Contains("== SALA CORSI (//CalendarPage) ==", screen);
        Assert.DoesNotContain("[Calendars]", screen);
    }

    [Fact]
    public void BookALessonAfterTheCountdownConfirmation()
    {
        using var app = OpenYogaCalendar();
        app.Do($"tap {InTwoDays}");

        // Buttons that show only an icon glyph are tapped by their rendered glyph text.
        var screen = app.Do("tap <f234>");
        Assert.Contains("Confirm booking YOGA", screen);
        // The confirm button shows a countdown, and the test waits for "Confirm booking (5" to
        // appear before it taps the button.
        app.WaitFor("Confirm booking (5");

        screen = app.Do("tap Confirm booking");

        Assert.Contains("• Yoga - ", screen);
        Assert.Contains("(Approved)", screen);
        screen = app.Do("tap Ok");
        Assert.Contains("Booked\nYoga", screen);
        Assert.Contains("1 Booked", screen);
    }

    [Fact]
    public void BookingAFullLessonPutsTheMemberOnTheWaitingListUntilCancelled()
    {
        using var app = OpenYogaCalendar();
        app.Do($"tap {Tomorrow}", "tap <f234>");

        var screen = app.Do("tap Confirm booking");

        Assert.Contains("(Waiting list)", screen);
        Assert.Contains("1 Waiting list", app.Do("tap Ok"));
        // Cancelling the waiting-list entry leaves the two existing bookings in place and empties
        // the waiting list.
        screen = app.Do("tap <f503>", "tap Cancel booking", "tap Ok");
        Assert.Contains("2 Booked", screen);
        Assert.Contains("0 Waiting list", screen);
    }

    [Fact]
    public void CancellingABookedLessonFreesItsPlace()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Calendar", "tap Sala Corsi");
        app.Do($"tap {InTwoDays}");
        // WaitFor returns the screen once the text appears. Functional Training in two days starts
        // with one booking, which this test then cancels.
        Assert.Contains("1 Booked", app.WaitFor("Functional Training"));

        var screen = app.Do("tap <f503>");
        Assert.Contains("Cancel booking FUNCTIONAL TRAINING", screen);
        screen = app.Do("tap Cancel booking");

        Assert.Contains("Are you sure you want to cancel this booking?", screen);
        screen = app.Do("tap Ok");
        Assert.Contains("Can be booked\nFunctional Training", screen);
        Assert.Contains("0 Booked", screen);
        Assert.Contains("Functional Training", app.Do("tap Options", "tap Lezioni Prenotabili"));
    }

    [Fact]
    public void ALessonTooCloseToItsStartCannotBeCancelled()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Calendar", "tap Sala Corsi", $"tap {Tomorrow}");
        app.WaitFor("Spinning");

        // Tomorrow's Spinning is booked but starts too soon, so this tap gives the refusal instead
        // of the cancel dialog.
        var screen = app.Do("tap <f503>");

        Assert.Contains("You cannot cancel: the lesson starts too soon.", screen);
    }

    [Fact]
    public void ABlockedMemberSeesTheBlockInsteadOfBooking()
    {
        using var app = OpenYogaCalendar("luigi", "verdi");
        app.Do($"tap {InTwoDays}");

        var screen = app.Do("tap <f234>");

        Assert.Contains("You cannot book, your account is blocked:", screen);
        Assert.Contains("• Quota non pagata", screen);
    }

    [Fact]
    public void ASubscriptionThatDoesNotCoverTheCourseRefusesTheBooking()
    {
        using var app = OpenYogaCalendar("giulia", "bianchi");
        app.Do($"tap {InTwoDays}");

        var screen = app.Do("tap <f234>");

        Assert.Contains("No subscription valid for bookings", screen);
        Assert.DoesNotContain("Confirm booking YOGA", screen);
    }

    [Fact]
    public void ARefusalListsOnlyTheChecksThatFailed()
    {
        // Builds one passing stipulation check and one failing booking check. Only the failed
        // check may appear in the message, so nothing weekly is mentioned.
        var message = BookingFunctions.CreateMessageOnBlock(new ResultGlobalCheckFunction
        {
            ResultStipulationFunctions = new() { new() { IsSuccess = true, TypeCheck = Constants.TypeCheckFunction.LatesWeekTypeSubscription } },
            ResultBookedFunctions = new() { new() { IsSuccess = false, TypeCheck = Constants.TypeCheckFunction.MaxPlatesDayActivity } }
        });

        Assert.Contains("Daily booking limit reached (Activity)", message);
        Assert.DoesNotContain("Weekly", message);
    }

    [Fact]
    public async Task TheSubscriptionCheckKeepsItsDefaultsWithoutSubscriptionsAndLetsASelectionFillTheWeek()
    {
        var today = DateOnly.FromDateTime(DateTime.Today);
        // With no subscriptions and no reservations, the check returns without an error.
        var none = await BookingFunctions.HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek(today, new(), new(), false);
        Assert.False(none.HasError);

        var weekly = new Subscription { IdAbbonamento = 1, MassimoPrenotazioniSettimanali = 3 };
        var booked = new List<Reservation> { new() { IdAbbonamento = 1, DataPrenotazione = today }, new() { IdAbbonamento = 1, DataPrenotazione = today } };
        // The limit is 3 a week. Two reservations on the same subscription today plus 1 selected
        // lesson make 3, which still fits, so the result succeeds with no child result.
        var result = await BookingFunctions.HaveAvailableBookPlaceForSubscriptionAndMaxTypeWeek(today, new() { weekly }, booked, false, selectedReservations: new() { new() { DataLezione = today } });

        Assert.True(result.IsSuccess);
        Assert.Null(result.ChildResult);
    }

    [Fact]
    public void ArrearsOnTheSubscriptionAndTheMembershipAreBothReported()
    {
        // Marks every subscription of the first user as FlagMoroso and turns on the settings
        // Controlla_Incasso_Prenotazioni and Controlla_Iscrizione_Prenotazioni with the value "1".
        using var app = AppSession.LoggedIn(changeData: data =>
        {
            foreach (var subscription in data["Users"][0]["Abbonamenti"])
                subscription["FlagMoroso"] = true;
            var settings = (JArray)data["GymInfo"]["Impostazioni"];
            settings.Add(new JObject { ["Impostazione"] = "Controlla_Incasso_Prenotazioni", ["Valore"] = "1" });
            settings.Add(new JObject { ["Impostazione"] = "Controlla_Iscrizione_Prenotazioni", ["Valore"] = "1" });
        });
        app.Do("tap Calendar", "tap Sala Yoga", $"tap {InTwoDays}");

        var screen = app.Do("tap <f234>");

        // Exactly two arrears lines must appear; the regex escapes the parentheses in the label.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "• Unpaid \\(Subscription\\)").Count);
    }

    [Fact]
    public void TheFilterNarrowsTheDayToTheBookedLessons()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Calendar", "tap Sala Corsi", $"tap {Tomorrow}", "tap Options");

        // The Lezioni Prenotate filter keeps tomorrow's booked Spinning and drops Functional
        // Training.
        var screen = app.Do("tap Lezioni Prenotate");

        Assert.Contains("Spinning", screen);
        Assert.DoesNotContain("Functional Training", screen);
    }
}
