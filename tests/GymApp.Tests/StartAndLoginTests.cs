/*
 * Covers sign-in, resuming a session and sign-out, starting from AppSession.Fresh, which shows the
 * login screen. The resume test issues a one-second token and sleeps past it before restarting.
 * Sign-out is checked on screen and in the preferences file the session exposes.
 */
namespace GymApp.Tests;

public class StartAndLoginTests
{
    [Fact]
    public void LoginLandsOnTheDashboardWithTheMemberAndTheClub()
    {
        using var app = AppSession.Fresh();
        app.WaitFor("Sign in to your account");

        app.Do("type Username mario", "type Password secret", "tap Sign in");

        var screen = app.WaitFor("Rossi Mario");
        Assert.Contains("Club Demo", screen);
        Assert.Contains("menu: Dashboard", screen);
        // A request hands back to its caller while the answer is on the way.
        var call = ClubManagerPRO.Helpers.RestService.GetUserAsync();
        Assert.False(call.IsCompleted);
        // Result blocks until the answer arrives, and the returned user text holds the surname.
        Assert.Contains("Rossi", call.Result);
    }

    [Fact]
    public void LoginIsRefusedForAnEmptyUsernameAndAWrongPassword()
    {
        using var app = AppSession.Fresh();

        var screen = app.Do("tap Sign in");
        Assert.Contains("This field is required.", screen);

        app.Do("type Username mario", "type Password wrong", "tap Sign in");
        screen = app.WaitFor("toast: Login failed");
        // After a failed login the password field is emptied and the app stays on the login route.
        Assert.Contains("[Password: ]", screen);
        Assert.Contains("//LoginPage", screen);
    }

    [Fact]
    public void StartingAgainResumesTheSessionWithARefreshedToken()
    {
        var app = AppSession.Fresh(tokenSeconds: 1);
        app.Do("type Username mario", "type Password secret", "tap Sign in");
        app.WaitFor("Club Demo");
        // A 1.5 s sleep against a 1 s token ensures the token has expired when Restart runs.
        Thread.Sleep(1500);

        using var again = app.Restart();

        again.WaitFor("Rossi Mario");
        Assert.Contains("//DashboardPage", again.Screen.Render());
    }

    [Fact]
    public void SignOutReturnsToTheLoginAndForgetsTheMember()
    {
        using var app = AppSession.LoggedIn();

        app.Do("tap Sign out");

        app.WaitFor("//LoginPage");
        // Sign-out removes UserDetails from the stored preferences, which is why the restart below
        // lands on the login page.
        Assert.DoesNotContain("UserDetails", File.ReadAllText(app.PreferencesFile));
        using var again = app.Restart();
        again.WaitFor("//LoginPage");
    }
}
