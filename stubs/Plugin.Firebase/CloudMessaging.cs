// Stand-in for the Firebase push messaging plug-in: there is no push service here. It hands out
// one device token per process, as the real service does for an installed app.
namespace Plugin.Firebase.CloudMessaging;

public interface IFirebaseCloudMessaging
{
    Task CheckIfValidAsync();
    Task<string> GetTokenAsync();
}

public static class CrossFirebaseCloudMessaging
{
    public static IFirebaseCloudMessaging Current { get; } = new FirebaseCloudMessagingImplementation();
}

sealed class FirebaseCloudMessagingImplementation : IFirebaseCloudMessaging
{
    readonly string token = "device-" + Guid.NewGuid().ToString("N");

    public Task CheckIfValidAsync() => Task.CompletedTask;

    public Task<string> GetTokenAsync() => Task.FromResult(token);
}
