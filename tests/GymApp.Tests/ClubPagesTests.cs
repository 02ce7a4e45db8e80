/*
 * Walks the club's information pages in a logged-in AppSession (news, notifications, staff, club
 * info and contacts, certificates, WOD, QR code and settings) and checks the rendered text. Links
 * the app would open are read from Essentials.Opened. The QR image is compared byte for byte with
 * one made by QRCoder.
 */
using GymApp.Platform;
using Microsoft.Maui.Controls;
using QRCoder;

namespace GymApp.Tests;

public class ClubPagesTests
{
    [Fact]
    public void NewsShowsTheItemsAndATapExpandsIt()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap News");
        Assert.Contains("Nuova sala pesi", screen);
        Assert.DoesNotContain("nuove attrezzature", screen);

        screen = app.Do("tap Nuova sala pesi");
        Assert.Contains("La sala pesi è stata rinnovata con nuove attrezzature.", screen);
    }

    [Fact]
    public void NotificationsShowWithTheirDates()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("go //NotificationsPage");

        Assert.Contains("Orari di Natale", screen);
        // Expected dates use the "d" short date pattern of the current culture, so they match
        // however the test machine formats dates.
        Assert.Contains(DateTime.Today.AddDays(-1).ToString("d") + " 09:30", screen);
    }

    [Fact]
    public void StaffShowsTheMembersAndATapShowsTheDescription()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap Staff");
        Assert.Contains("Bianchi Luca", screen);

        screen = app.Do("tap Bianchi Luca");
        Assert.Contains("Istruttore di functional e cross training.", screen);
    }

    [Fact]
    public void ClubInfoAndContactsOpenTheDialerMailMapAndLinks()
    {
        using var app = AppSession.LoggedIn();
        Assert.Contains("Club Demo è una palestra", app.Do("tap Who we are"));

        var screen = app.Do("tap Contacts");
        Assert.Contains("(map) Club Demo - Via Roma, 10 Milano (MI) @ 45.4642, 9.19", screen);
        // Taps three contact buttons by their glyphs. The dialer, e-mail and link they launched
        // are then checked in Essentials.Opened.
        app.Do("tap <f095>", "tap ✉", "tap <f0ac>");

        Assert.Contains("dialer +39021234567", Essentials.Opened);
        Assert.Contains(Essentials.Opened, o => o.StartsWith("e-mail to info@club.example"));
        Assert.Contains("link https://club.example/", Essentials.Opened);
    }

    [Fact]
    public void CertificatesShowTheirValidity()
    {
        using var app = AppSession.LoggedIn();

        var screen = app.Do("tap Medical certificates");

        Assert.Contains("Expired", screen);
        Assert.Contains(": " + DateTime.Today.AddDays(20).ToString("d"), screen);
    }

    [Fact]
    public void TodaysWodAndAPastDayFromTheHistory()
    {
        using var app = AppSession.LoggedIn();
        Assert.Contains("1 miglio di corsa, 100 trazioni", app.Do("tap Daily WOD"));

        var screen = app.Do("tap WOD history");
        Assert.Contains("Fran", screen);
        screen = app.Do("tap Cindy");

        Assert.Contains("//WodHistoryPage/WodDetailPage", screen);
        Assert.Contains("20 minuti AMRAP", screen);
        Assert.Contains(DateTime.Today.AddDays(-1).ToString("d"), screen);
        // Going back and opening the detail page with WodDate=yesterday must show the
        // empty-content text.
        Assert.Contains("Nessun contenuto disponibile", app.Do("back", "go WodDetailPage?WodDate=yesterday"));
    }

    [Fact]
    public void QrCodeIsMadeFromTheMemberIndexPaddedToTenDigits()
    {
        using var app = AppSession.LoggedIn();
        app.Do("tap QR code");

        // Single requires exactly one Image on the current page; the image is read through
        // app.Phone.Read.
        var image = app.Phone.Read(() => Screen.All(app.Phone.CurrentPage).OfType<Image>().Single());
        using var stream = ((StreamImageSource)image.Source).Stream(CancellationToken.None).Result;
        using var shown = new MemoryStream();
        stream.CopyTo(shown);

        // Builds the expected PNG with the same settings: 42 padded to ten digits as 0000000042,
        // error correction L, 20 pixels per module and the quiet zone drawn. Any change to these
        // settings makes the bytes differ.
        var expected = new PngByteQRCode(new QRCodeGenerator().CreateQrCode("0000000042", QRCodeGenerator.ECCLevel.L)).GetGraphic(20, true);
        Assert.Equal(expected, shown.ToArray());
    }

    [Fact]
    public void SettingsShowTheVersionAndDeletingTheAccountEndsTheLogin()
    {
        using var app = AppSession.LoggedIn();
        Assert.Contains("Version", app.Do("tap Settings"));

        app.Do("tap Remove account");

        // Removing the account returns the app to the login page, and signing in again with the
        // same credentials must then fail with a toast.
        app.WaitFor("//LoginPage");
        app.Do("type Username mario", "type Password secret", "tap Sign in");
        app.WaitFor("toast: Login failed");
    }
}
