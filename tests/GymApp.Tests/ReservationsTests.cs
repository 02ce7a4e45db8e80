/*
 * Checks the bookings page, which groups bookings by state, lets the member tick bookings to
 * cancel them and refuses bookings that start too soon. Expected rows are built with Day, so they
 * follow the run date. The seeded bookings sit two days ahead, one day ahead and three days back.
 */
namespace GymApp.Tests;

public class ReservationsTests
{
    /// <summary>
    /// Formats a bookings row heading; for example, Day(2, "18:00") gives the date two days from
    /// today as "dd MMMM yyyy - 18:00", with the month name in the current culture.
    /// </summary>
    static string Day(int days, string time) => $"{DateTime.Today.AddDays(days):dd MMMM yyyy} - {time}";

    [Fact]
    public void BookingsShowGroupedByStateAndRefresh()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap Bookings").Replace("\r", "");

        // Under Approved, the booking two days ahead is listed before the one tomorrow.
        Assert.Contains($"Approved\n{Day(2, "18:00")}\nFunctional Training\nSala 1\n{Day(1, "21:00")}\nSpinning", screen);
        Assert.Contains("Cancelled\n" + Day(-3, "18:00"), screen);
        Assert.Contains("Approved", app.Do("refresh"));
    }

    [Fact]
    public void TickedBookingsAreCancelledAfterConfirmation()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Bookings");
        // Profile acts as the cancel action on this page, and with nothing ticked it is refused.
        Assert.Contains("Not allowed: no booking selected.", app.Do("tap Profile"));
        app.Do("tap Ok");

        var screen = app.Do("tap Functional Training");
        Assert.Contains("✓", screen);
        // Tapping a booking toggles its tick.
        Assert.DoesNotContain("✓", app.Do("tap Functional Training"));
        app.Do("tap Functional Training", "tap Profile");
        // Declining the cancel prompt clears the tick.
        Assert.DoesNotContain("✓", app.Do("tap Decline"));
        app.Do("tap Functional Training");
        screen = app.Do("tap Profile");
        Assert.Contains("Cancel bookings", screen);

        screen = app.Do("tap Confirm cancellation").Replace("\r", "");

        Assert.Contains("Are you sure you want to cancel this booking?", screen);
        Assert.Contains($"Cancelled\n{Day(2, "18:00")}\nFunctional Training", screen);
    }

    [Fact]
    public void ABookingTooCloseToItsStartIsNotTicked()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Bookings");

        var screen = app.Do("tap Spinning");

        // The Spinning booking starts tomorrow and is refused as too close to its start.
        Assert.Contains("You cannot cancel: the lesson starts too soon.", screen);
        Assert.DoesNotContain("✓", screen);
    }
}
