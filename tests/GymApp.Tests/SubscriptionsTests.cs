/*
 * Exercises the subscriptions page: the member's subscriptions and the price list, paying at the
 * desk, card and PayPal payments, and a payment the server never recorded. CompletePayment
 * simulates a finished online payment by making the payment page's web view raise its navigating
 * event for a URL carrying the transaction id. Prices appear in pairs, first the list price and
 * then the member price. After paying, the tests wait for the subscriptions page and check the new
 * expiry, the instalments or the payment history.
 */
using GymApp.Platform;
using Microsoft.Maui.Controls;

namespace GymApp.Tests;

public class SubscriptionsTests
{
    /// <summary>The payment page's web view reports the provider's completed payment.</summary>
    internal static void CompletePayment(AppSession app, string webView, string transaction) =>
        app.Phone.Do(() => ((IWebViewController)app.Phone.CurrentPage.FindByName<WebView>(webView)).SendNavigating(
            new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, $"https://app.local/runcsharp?id={transaction}")));

    [Fact]
    public void MySubscriptionsAndThePriceListWithTheMemberDiscounts()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap Subscriptions").Replace("\r", "");
        // Both price pairs use the same ratio: 180.00 × 0.855 = 153.90, and in the price list
        // 70.00 × 0.855 = 59.85.
        Assert.Contains("Open 3 mesi\nActive\nExpiry " + DateTime.Today.AddDays(60).ToString("d") + "\n180.00 €\n153.90 €\n[Renew]", screen);
        Assert.Contains("Yoga 10 ingressi\nActive\n1 Entries left", screen);
        Assert.Contains("Quota associativa\nActive", screen);
        Assert.Contains("[Pay Instalment]", screen);

        screen = app.Do("tap Price list").Replace("\r", "");
        Assert.Contains("Open 10 ingressi\nIngressi\n70.00 €\n59.85 €\n[Buy]", screen);
        // Entries such as "Personal trainer" do not appear in the price list.
        Assert.DoesNotContain("Personal trainer", screen);
    }

    [Fact]
    public void PayingAtTheDeskRecordsAPendingSubscription()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Subscriptions", "tap Price list");

        var screen = app.Do("tap Buy");
        Assert.Contains("Buy Subscription\n  Open 10 ingressi", screen.Replace("\r", ""));
        Assert.Contains(": € 59.85", screen);

        app.Do("tap Pay at the club");

        // Waits until the screen text no longer contains [Buy] before opening the member's own
        // list.
        Assert.DoesNotContain("[Buy]", app.WaitUntil(s => !s.Contains("[Buy]")));
        screen = app.Do("tap Your subscriptions").Replace("\r", "");
        // Paying at the desk adds the subscription as Waiting, with all 10 entries and both
        // prices.
        Assert.Contains("Open 10 ingressi\nWaiting\n10 Entries left\n70.00 €\n59.85 €", screen);
    }

    [Fact]
    public void DeclineClosesThePaymentChoice()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Subscriptions");
        Assert.Contains("[Pay at the club]", app.Do("tap Renew"));

        Assert.DoesNotContain("[Pay at the club]", app.Do("tap Decline"));
    }

    [Fact]
    public void ACardPaymentCompletedOnThePaymentPageRenewsTheSubscription()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Subscriptions", "tap Renew");

        var screen = app.Do("tap Credit card");
        // Choosing a card opens PaymentModalPage on top of the subscriptions route, with
        // checkout.html loaded in its web view.
        Assert.Contains("(//SubscriptionsPage/PaymentModalPage)", screen);
        Assert.Contains("(web page checkout.html)", screen);

        CompletePayment(app, "stripeForm", "pi_local_test");

        // Renewing "Open 3 mesi" moves its expiry from 60 to 150 days ahead, that is 90 days
        // later.
        screen = app.WaitFor("Expiry " + DateTime.Today.AddDays(150).ToString("d"));
        Assert.Contains("(//SubscriptionsPage)", screen);
    }

    [Fact]
    public void PaymentHistoryListsAnInstalmentPaidWithPayPal()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Subscriptions", "tap Pay Instalment");
        Assert.Contains(": € 20.00", app.Screen.Render());
        app.Do("tap image paypal.png");

        CompletePayment(app, "payPalForm", "PAYID-42");

        app.WaitFor("(//SubscriptionsPage)");
        // After paying the 20.00 instalment, the next one offered falls 25 days ahead.
        Assert.Contains("Quota associativa - Instalment " + DateTime.Today.AddDays(25).ToString("d"), app.Do("tap Pay Instalment"));
        app.Do("tap Decline");
        var screen = app.Do("tap Payments");
        Assert.Contains("PAYID-42", screen);
        Assert.Contains("PayPal", screen);
        Assert.Contains("Transferred", screen);
    }

    [Fact]
    public void APaymentTheServerDidNotRecordStaysInProgress()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap Subscriptions", "tap Price list", "tap Buy", "tap Credit card");
        app.WaitFor("(web page checkout.html)");
        // The server is stopped after checkout.html has loaded, so the completed payment reaches
        // nothing; ResetServer then brings it back, the app returns to login and the member signs
        // in again.
        AppSession.StopServer();

        CompletePayment(app, "stripeForm", "pi_lost");
        AppSession.ResetServer();
        app.Do("tap Dashboard");
        app.WaitFor("//LoginPage");
        app.Do("type Username mario", "type Password secret", "tap Sign in");
        app.WaitFor("Club Demo");

        var screen = app.Do("tap Subscriptions", "tap Price list");
        // The unrecorded purchase shows "[In progress]" in place of "[Buy]", together with a
        // one-time notice that is gone after leaving and returning.
        Assert.Contains("Open 10 ingressi\nIngressi\n70.00 €\n59.85 €\n[In progress]", screen.Replace("\r", ""));
        Assert.Contains("There are no entries for this subscription", screen);
        Assert.DoesNotContain("There are no entries for this subscription", app.Do("tap Ok", "tap Dashboard", "tap Subscriptions"));
        Assert.Contains("The payment is being processed", app.Do("tap Price list", "tap In progress"));
        // The payment history lists the lost payment as "Not transferred".
        Assert.Contains("Not transferred", app.Do("tap Payments"));
    }
}
