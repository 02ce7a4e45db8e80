// Stand-in for Syncfusion's core controls: the busy indicator is a view with a title.
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// Stores its properties but draws nothing, unlike the real control, which animates while
    /// IsRunning.
    /// </summary>
    public class SfBusyIndicator : ContentView
    {
        public static readonly BindableProperty IsRunningProperty =
            BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(SfBusyIndicator), false);

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(SfBusyIndicator));

        public static readonly BindableProperty IndicatorColorProperty =
            BindableProperty.Create(nameof(IndicatorColor), typeof(Color), typeof(SfBusyIndicator));

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfBusyIndicator));

        public bool IsRunning { get => (bool)GetValue(IsRunningProperty); set => SetValue(IsRunningProperty, value); }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public Color IndicatorColor { get => (Color)GetValue(IndicatorColorProperty); set => SetValue(IndicatorColorProperty, value); }

        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }
}

namespace Syncfusion.Maui.Core.Carousel
{
    /// <summary>Namespace marker: the app imports this namespace but uses none of its types.</summary>
    static class NamespaceMarker { }
}

namespace Syncfusion.Maui.Core.Hosting
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>
        /// Returns the builder unchanged, whereas the real extension registers Syncfusion's
        /// handlers.
        /// </summary>
        public static MauiAppBuilder ConfigureSyncfusionCore(this MauiAppBuilder builder) => builder;
    }
}
