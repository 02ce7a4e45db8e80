// Stand-in for .NET MAUI Maps: there is no map renderer here. The map keeps its pins and the
// region it was moved to, so the text screen can print them.
using Microsoft.Maui.Devices.Sensors;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui/maps", "Microsoft.Maui.Controls.Maps")]

namespace Microsoft.Maui.Maps
{
    public class MapSpan(Location center, double latitudeDegrees, double longitudeDegrees)
    {
        public Location Center { get; } = center;
        public double LatitudeDegrees { get; } = latitudeDegrees;
        public double LongitudeDegrees { get; } = longitudeDegrees;
    }
}

namespace Microsoft.Maui.Controls.Maps
{
    using Microsoft.Maui.Maps;

    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class Pin : Element
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public PinType Type { get; set; }
        public Location Location { get; set; }
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new List<Pin>();

        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }

    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseMauiMaps(this MauiAppBuilder builder) => builder;
    }
}
