// Part of the club server's replacement: builds the web server.
namespace GymBackend;

public static class Server
{
    /// <summary>The server's default data file, beside its assembly.</summary>
    public static string DataFile => Path.Combine(AppContext.BaseDirectory, "data.json");

    /// <summary>Builds the server from command-line style arguments (--urls, --data, --token-seconds).</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var app = builder.Build();
        var club = Club.Load(builder.Configuration["data"] ?? DataFile,
            int.TryParse(builder.Configuration["token-seconds"], out var seconds) ? seconds : 900);
        Api.Map(app, club);
        return app;
    }
}
