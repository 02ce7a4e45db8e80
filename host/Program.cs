// Starts the app here as a phone would, then reads commands and prints the screen after each:
//   dotnet run --project host -- http://127.0.0.1:5080/api/ [preferences-file]
using ClubManagerPRO;
using ClubManagerPRO.Helpers;
using GymApp.Platform;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: host SERVER_URL [PREFERENCES_FILE]   (e.g. http://127.0.0.1:5080/api/)");
    return 2;
}

Constants.RestUrl = args[0].EndsWith('/') ? args[0] : args[0] + "/";
var preferences = args.Length > 1 ? args[1]
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GymApp", "preferences.json");
Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(preferences)));

var phone = Phone.Start(MauiProgram.CreateMauiApp, preferences);
var screen = new Screen(phone);
Console.Write(screen.Render());
Console.WriteLine("commands: show, tap TEXT [#N], type FIELD TEXT, go ROUTE, back, dismiss, refresh, quit");

string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit")
        break;
    Console.Write(screen.Execute(line));
}
phone.Stop();
return 0;
