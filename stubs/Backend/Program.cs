// The club server's replacement: the contract the app's RestService calls, under /api/, over the
// data in data.json (kept in memory while it runs). Start it with
//   dotnet run --project stubs/Backend -- --urls http://127.0.0.1:5080 [--data FILE] [--token-seconds N]
GymBackend.Server.Create(args).Run();
