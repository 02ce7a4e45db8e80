// Stand-in for the .NET MAUI Community Toolkit: only the members the app calls.
// A toast has no platform here: Show hands its text to Toast.Shown, which the text screen prints.
namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short, Long }

    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    using CommunityToolkit.Maui.Core;

    public sealed class Toast : IToast
    {
        public static event Action<string> Shown;

        public string Text { get; private init; }

        public ToastDuration Duration { get; private init; }

        public static IToast Make(string text, ToastDuration duration = ToastDuration.Short, double textSize = 14)
            => new Toast { Text = text, Duration = duration };

        public Task Show(CancellationToken token = default)
        {
            Shown?.Invoke(Text);
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    /// <summary>Namespace marker: the app imports this namespace but uses none of its views.</summary>
    static class NamespaceMarker { }
}

namespace CommunityToolkit.Maui.Animations
{
    /// <summary>Namespace marker: the app imports this namespace but uses none of its types.</summary>
    static class NamespaceMarker { }
}

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}
