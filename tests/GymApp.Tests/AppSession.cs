using System.Net;
using System.Net.Sockets;
using ClubManagerPRO;
using ClubManagerPRO.Helpers;
using GymApp.Platform;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GymApp.Tests;

/// <summary>
/// The app as the host starts it, against the server replacement started in this process on a
/// loopback port. Each session gets the server's data afresh and a new preferences file (the
/// phone's storage), unless it is started again on the same storage.
/// </summary>
public sealed class AppSession : IDisposable
{
    static readonly string Url = StartUrl();
    static WebApplication server;

    public Phone Phone { get; }

    public Screen Screen { get; }

    public string PreferencesFile { get; }

    AppSession(string preferencesFile)
    {
        PreferencesFile = preferencesFile;
        Phone = Phone.Start(MauiProgram.CreateMauiApp, preferencesFile);
        Screen = new Screen(Phone);
    }

    static string StartUrl()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var url = $"http://127.0.0.1:{port}";
        Constants.RestUrl = url + "/api/";
        return url;
    }

    /// <summary>
    /// Restarts the server on fresh data, changed first by changeData if given (optionally with
    /// short-lived access tokens).
    /// </summary>
    public static void ResetServer(int tokenSeconds = 900, Action<JObject> changeData = null)
    {
        server?.StopAsync().GetAwaiter().GetResult();
        var data = JObject.Parse(File.ReadAllText(GymBackend.Server.DataFile));
        changeData?.Invoke(data);
        var dataFile = Path.Combine(Path.GetTempPath(), "gymapp-test-data.json");
        File.WriteAllText(dataFile, data.ToString());
        server = GymBackend.Server.Create(new[] { "--urls", Url, "--token-seconds", tokenSeconds.ToString(), "--data", dataFile });
        server.StartAsync().GetAwaiter().GetResult();
    }

    /// <summary>Stops the server, as when the club's server cannot be reached.</summary>
    public static void StopServer() => server.StopAsync().GetAwaiter().GetResult();

    /// <summary>A fresh server and a phone with empty storage: the app opens at the login page.</summary>
    public static AppSession Fresh(int tokenSeconds = 900, Action<JObject> changeData = null)
    {
        ResetServer(tokenSeconds, changeData);
        ClubManagerPRO.Services.DataService.EraseDB();
        return new AppSession(Path.Combine(Path.GetTempPath(), $"gymapp-test-{Guid.NewGuid():N}.json"));
    }

    /// <summary>The app started again on the same phone storage.</summary>
    public AppSession Restart()
    {
        Stop();
        return new AppSession(PreferencesFile);
    }

    /// <summary>A fresh session logged in as the given member, on the dashboard.</summary>
    public static AppSession LoggedIn(string username = "mario", string password = "secret", Action<JObject> changeData = null)
    {
        var session = Fresh(changeData: changeData);
        session.Do($"type Username {username}", $"type Password {password}", "tap Sign in");
        session.WaitFor("Club Demo");
        return session;
    }

    /// <summary>Runs the commands as typed at the host; answers the screen after the last.</summary>
    public string Do(params string[] commands)
    {
        string screen = "";
        foreach (var command in commands)
        {
            screen = Screen.Execute(command);
            Assert.False(screen.StartsWith("error:"), $"{command}: {screen}\n{Screen.Render()}");
            Assert.Null(Phone.Ui.Crash);
        }
        return screen;
    }

    /// <summary>Waits until the screen shows the text, and answers the screen.</summary>
    public string WaitFor(string text, int seconds = 15)
    {
        var screen = WaitUntil(s => s.Contains(text), seconds);
        Assert.Contains(text, screen);
        return screen;
    }

    /// <summary>Waits until the screen (line ends as \n) meets the condition, and answers it.</summary>
    public string WaitUntil(Func<string, bool> condition, int seconds = 15)
    {
        var until = DateTime.UtcNow.AddSeconds(seconds);
        string screen;
        while (!condition(screen = Screen.Render().Replace("\r", "")) && DateTime.UtcNow < until)
            Thread.Sleep(100);
        Assert.Null(Phone.Ui.Crash);
        return screen;
    }

    /// <summary>Closes the app; its process ends, and with it what the app registered.</summary>
    void Stop()
    {
        Phone.Stop();
        CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
    }

    public void Dispose()
    {
        Stop();
        File.Delete(PreferencesFile);
    }
}
