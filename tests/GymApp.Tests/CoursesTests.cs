/*
 * Drives the courses screens through an AppSession, whose Do taps and types and returns the
 * rendered screen as text. The tests cover the course list, the availability page and the booking
 * rules. Each test starts from a logged-in session. Some first edit the seed JSON through a
 * changeData callback, so course limits and gym settings can differ per test. Expected dates are
 * built from DateTime.Today, so the checks follow whatever day the suite runs on. Carriage returns
 * are stripped before matching text that spans several lines.
 */
using Newtonsoft.Json.Linq;

namespace GymApp.Tests;

public class CoursesTests
{
    /// <summary>
    /// Gives the heading the availability page shows for a lesson this many days ahead: the weekday
    /// name, a space, then the short date, both in the current culture. For example, if today is a
    /// Monday, Lesson(2) gives "Wednesday" followed by Wednesday's short date.
    /// </summary>
    static string Lesson(int days) => DateTime.Today.AddDays(days).ToString("dddd") + " " + DateTime.Today.AddDays(days).ToString("d");

    /// <summary>
    /// Opens Courses, then the course, then Check availability. It asserts that the availability
    /// heading for that course appeared before returning the session, which the caller then
    /// disposes.
    /// </summary>
    static AppSession Availability(string course, Action<JObject> changeData = null)
    {
        var app = AppSession.LoggedIn(changeData: changeData);
        app.Do("tap Courses", $"tap {course}");
        Assert.Contains($"Availability {course}", app.Do("tap Check availability"));
        return app;
    }

    /// <summary>
    /// First throws when no entry of Corsi has this Corso name, so a misspelt course fails during
    /// setup instead of leaving the data unchanged.
    /// </summary>
    static void SetCourse(JObject data, string course, string field, int value) =>
        data["Corsi"].First(c => (string)c["Corso"] == course)[field] = value;

    [Fact]
    public void CoursesListWithActivityAndHoursSortAndGroup()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap Courses").Replace("\r", "");
        // In the list, each course name is followed directly by its activity on the next line, and
        // the course description stays hidden until the course is tapped.
        Assert.Contains("Functional Training\nFunctional", screen);
        Assert.DoesNotContain("Hatha yoga", screen);

        screen = app.Do("tap Sort A-Z");
        Assert.True(screen.IndexOf("Cross Training") < screen.IndexOf("Functional Training") && screen.IndexOf("Pilates") < screen.IndexOf("Yoga"));
        screen = app.Do("tap Group by activity").Replace("\r", "");
        // Grouping places the activity heading "Mind & Body" immediately above Pilates.
        Assert.Contains("Mind & Body\nPilates", screen);

        screen = app.Do("tap Yoga");
        // Tapping a course expands it, showing its description as HTML and today's weekday with
        // its hours; the second tap below collapses it again.
        Assert.Contains("<p>Hatha yoga per tutti i livelli.</p>", screen);
        Assert.Contains(DateTime.Today.ToString("dddd") + " 19:30 - 20:30", screen);
        Assert.DoesNotContain("Hatha yoga", app.Do("tap Yoga"));
    }

    [Fact]
    public void CheckAvailabilityListsTheComingLessonsWithFreePlaces()
    {
        using var app = Availability("Yoga");

        // Render reads the current screen without another action, because Availability has already
        // navigated here.
        var screen = app.Screen.Render().Replace("\r", "");

        // Each lesson row shows its heading, then an indented icon code and its time range, each
        // on its own line.
        Assert.Contains(Lesson(2) + "\n  <f017>\n  19:30 - 20:30", screen);
        Assert.Contains("  2 Free", screen);
        // A full lesson shows "0 Free" directly above its booked count.
        Assert.Contains("  0 Free\n  2 Booked", screen);
        Assert.Contains("[Book]", screen);
    }

    [Fact]
    public void PickTwoLessonsAndConfirmBooksBoth()
    {
        using var app = Availability("Functional Training");
        // The lessons offered at 18:00 from today (while 30 minutes remain), without the one booked in two days.
        var offered = Enumerable.Range(0, 7).Where(d => d != 2 && DateTime.Today.AddDays(d).AddHours(17.5) > DateTime.Now).ToList();
        // The same selector is tapped twice: once the first tap ticks the third unticked box, that
        // box is no longer "[ ]", so the second tap ticks the next lesson; the checks below expect
        // offered[2] and offered[3].
        app.Do("tap [ ] #3", "tap [ ] #3");

        var screen = app.Do("tap Book (2)");
        Assert.Contains(Lesson(offered[2]), screen);
        Assert.Contains(Lesson(offered[3]), screen);
        // Waits until the confirm button appears with its "(5" suffix, so the tap that follows
        // finds it.
        app.WaitFor("Confirm booking (5");

        screen = app.Do("tap Confirm booking");

        // Each booked lesson is reported with its date in DateOnly's default format and its state
        // in brackets.
        Assert.Contains($"• Functional Training - {DateOnly.FromDateTime(DateTime.Today.AddDays(offered[2]))} (Approved)", screen);
        Assert.Contains($"• Functional Training - {DateOnly.FromDateTime(DateTime.Today.AddDays(offered[3]))} (Approved)", screen);
        app.Do("tap Ok");
        screen = app.Do("tap Bookings");
        Assert.Contains($"{DateTime.Today.AddDays(offered[3]):dd MMMM yyyy} - 18:00", screen);
    }

    [Fact]
    public void DeclineDropsTheSelection()
    {
        using var app = Availability("Functional Training");
        app.Do("tap [ ] #3", "tap Book (1)");

        var screen = app.Do("tap Edit");
        // Edit returns to the availability page with the single selection still counted on the
        // Book button.
        Assert.Contains("[Book (1)]", screen);

        screen = app.Do("tap Decline");
        Assert.DoesNotContain("Availability Functional Training", screen);
    }

    [Fact]
    public void ALessonPackWithNoLessonsLeftRefusesTheSecondLesson()
    {
        using var app = Availability("Yoga");
        // The seeded "Yoga 10 ingressi" pack has 1 entry left, as the subscriptions tests show, so
        // the first tick is accepted and counted.
        Assert.Contains("[Book (1)]", app.Do("tap [ ] #2"));

        var screen = app.Do("tap [ ] #2");

        // The second tick is refused with the subscription notice, and the count stays at 1.
        Assert.Contains("• Place for the following subscription period (Subscription)", screen);
        Assert.Contains("[Book (1)]", screen);
    }

    [Fact]
    public void TheWeeklyCapOfTheCourseRefusesTheLesson()
    {
        // A weekly cap of 0 means the very first lesson already exceeds the limit, so the tap is
        // refused and no box becomes "[x]".
        using var app = Availability("Cross Training", data => SetCourse(data, "Cross Training", "MaxPrenotazioneUtenteSettimana", 0));

        var screen = app.Do("tap [ ] #1");

        Assert.Contains("Weekly booking limit reached (Lessons).", screen);
        Assert.DoesNotContain("[x]", screen);
    }

    [Fact]
    public void TheChosenLessonIsNotBookedWithoutAValidSubscription()
    {
        // Signs in as a different member and sets Controlla_TipoMultiPrenotazione to "1", which
        // turns the lesson boxes into "( )" choices and the button into a plain "Book".
        using var app = AppSession.LoggedIn("giulia", "bianchi", data =>
            data["GymInfo"]["Impostazioni"].First(s => (string)s["Impostazione"] == "Controlla_TipoMultiPrenotazione")["Valore"] = "1");
        app.Do("tap Courses", "tap Yoga", "tap Check availability", "tap ( ) #1", "tap Book");
        app.WaitFor("Confirm booking (5");

        var screen = app.Do("tap Confirm booking");

        Assert.Contains("No subscription valid for bookings", screen);
        // Nothing was booked, so Yoga never reaches the bookings list.
        Assert.DoesNotContain("Yoga", app.Do("tap Ok", "tap Bookings"));
    }

    [Fact]
    public void WithTheServerDownCheckingAvailabilityAndListingCalendarsFailQuietly()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Courses", "tap Yoga");
        // The server is stopped only after the course is open, so the availability request and the
        // calendars request are the ones that fail.
        AppSession.StopServer();

        app.Do("tap Check availability");
        var screen = app.Do("go //CalendarsPage");

        // The app still navigates to the calendars page but lists no room from the data.
        Assert.Contains("(//CalendarsPage)", screen);
        Assert.DoesNotContain("Sala Yoga", screen);
    }

    [Fact]
    public void OneBookingAtATimeReplacesTheChoice()
    {
        using var app = Availability("Cross Training", data =>
            data["GymInfo"]["Impostazioni"].First(s => (string)s["Impostazione"] == "Controlla_TipoMultiPrenotazione")["Valore"] = "1");
        // With the setting at "1", no tick boxes are offered at all.
        Assert.DoesNotContain("[ ]", app.Screen.Render());

        // Tapping the first choice twice must still leave one lesson chosen.
        app.Do("tap ( ) #1", "tap ( ) #1");
        var screen = app.Do("tap Book");

        // The screen is split into popups, and exactly one of them holds [Edit]; it must contain a
        // single time range, so the choice was replaced rather than added to.
        var chosen = screen.Split("--- popup ---").Single(popup => popup.Contains("[Edit]"));
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(chosen, @"\d\d:\d\d - \d\d:\d\d"));
    }
}
