/*
 * Checks the events list, booking and cancelling an event, and the promotions page, each through a
 * logged-in AppSession on the seeded data. Event dates are derived from DateTime.Today: the open
 * day is six days ahead and the contest ten days ahead. The promotion purchase reuses
 * SubscriptionsTests.CompletePayment to make the payment page report a finished transaction.
 */
namespace GymApp.Tests;

public class EventsAndPromotionsTests
{
    [Fact]
    public void EventsShowDatesTimesAndPlaceAndBookingIsRecorded()
    {
        using var app = AppSession.LoggedIn();
        var screen = app.Do("tap Events").Replace("\r", "");
        // Each event shows its name, a chevron, an icon code and its short date; the second check
        // finds an already booked event, with its Cancel booking button, directly above Gara di
        // Natale.
        Assert.Contains("Open day\n〉\n<f133>\n" + DateTime.Today.AddDays(6).ToString("d"), screen);
        Assert.Contains("Booked\n[Cancel booking]\nGara di Natale", screen);

        screen = app.Do("tap Gara di Natale").Replace("\r", "");
        Assert.Contains("Sfida a squadre di cross training.\n<f017>\n15:00\n<f3c5>\nSala 1", screen);
        Assert.Contains("Are you sure you want to book this event?", app.Do("tap Book"));
        app.Do("tap Confirm");

        // Leaving for the Dashboard and reopening Events renders the list again, so the new
        // booking must come back from the data; the contest shows a from–to range that starts and
        // ends on the same day.
        app.Do("tap Dashboard");
        screen = app.Do("tap Events").Replace("\r", "");
        Assert.Contains("Gara di Natale\n〉\n<f133>\n" + DateTime.Today.AddDays(10).ToString("d") + " - " + DateTime.Today.AddDays(10).ToString("d") + "\nBooked", screen);
    }

    [Fact]
    public void CancellingAnEventBookingFreesIt()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Events");

        Assert.Contains("Are you sure you want to cancel this event?", app.Do("tap Cancel booking"));
        var screen = app.Do("tap Confirm").Replace("\r", "");

        Assert.DoesNotContain("Booked", screen);
        app.Do("tap Dashboard");
        Assert.DoesNotContain("Cancel booking", app.Do("tap Events"));
    }

    [Fact]
    public void AFullEventIsRefusedWithTheBookingError()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Events");

        // "#2" targets the second Book button, whose event is refused; Ok then dismisses the
        // error.
        app.Do("tap Book #2");
        var screen = app.Do("tap Confirm");

        Assert.Contains("Booking not made", screen);
        Assert.DoesNotContain("Booking not made", app.Do("tap Ok"));
    }

    [Fact]
    public void PromotionsAndSubscriptionsOpenWithoutTheClubInfoOrThePromotionsTypology()
    {
        // Points the promotion at subscription type 99 and clears GymInfo, so the page must render
        // without a matching type or club info; it then shows the promotion but no euro price.
        using var app = AppSession.LoggedIn(changeData: data => data["Promozioni"][0]["IdTipoAbbonamento"] = 99);
        ClubManagerPRO.App.GymInfo = null;

        var screen = app.Do("tap Promotions");
        Assert.Contains("Natale -20%", screen);
        Assert.DoesNotContain("€", screen);
        Assert.Contains("(//SubscriptionsPage)", app.Do("tap Subscriptions"));
    }

    [Fact]
    public void APromotionIsBoughtOnceOnlineAtItsDiscountedPrice()
    {
        using var app = AppSession.LoggedIn();
        // The promotions page is opened and left once first, so the check runs on a second visit.
        app.Do("tap Promotions", "tap Dashboard");
        var screen = app.Do("tap Promotions");
        // 56.00 is the 70.00 price of Open 10 ingressi less 20%: 70.00 × 0.8 = 56.00.
        Assert.Contains("€ 56.00", screen);
        Assert.Contains("Open 10 ingressi scontato del 20%", app.Do("tap Natale -20%"));
        Assert.Contains(": € 56.00", app.Do("tap Buy"));

        app.Do("tap Credit card");
        SubscriptionsTests.CompletePayment(app, "stripeForm", "pi_promo");

        app.WaitFor("(//PromotionsPage)");
        Assert.DoesNotContain(": € 56.00", app.Do("show"));
        Assert.Contains(": € 56.00", app.Do("tap Buy"));
        app.Do("tap Decline");
        screen = app.Do("tap Subscriptions").Replace("\r", "");
        // Exactly one active "Open 10 ingressi" with 10 entries must exist after the purchase.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "Open 10 ingressi\nActive\n10 Entries left"));
        Assert.Contains("pi_promo", app.Do("tap Payments"));
    }
}
