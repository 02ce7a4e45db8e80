// The phone's Essentials services, done here as a stand-in. On plain net10.0 Essentials' setters
// (Preferences.SetDefault, DeviceInfo.SetCurrent, ...) are internal: Install calls them through
// reflection, here and nowhere else.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;

namespace GymApp.Platform;

public static class Essentials
{
    /// <summary>What the dialer, e-mail and launcher were asked to open, in order.</summary>
    public static List<string> Opened { get; } = new();

    /// <summary>Puts the stand-ins in place; preferences are kept in the given JSON file.</summary>
    public static void Install(string preferencesFile)
    {
        Set(typeof(Preferences), "SetDefault", new FilePreferences(preferencesFile));
        Set(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        Set(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        Set(typeof(AppInfo), "SetCurrent", new PhoneAppInfo());
        Set(typeof(PhoneDialer), "SetDefault", new PrintingDialer());
        Set(typeof(Email), "SetDefault", new PrintingEmail());
        Set(typeof(Launcher), "SetDefault", new PrintingLauncher());
    }

    static void Set(Type type, string method, object implementation) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!
            .Invoke(null, new[] { implementation });

    internal static void Open(string what)
    {
        lock (Opened)
            Opened.Add(what);
        Console.WriteLine($"open: {what}");
    }

    sealed class FilePreferences(string file) : IPreferences
    {
        readonly object gate = new();

        Dictionary<string, string> Load() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) ?? new() : new();

        void Save(Dictionary<string, string> values) => File.WriteAllText(file, JsonSerializer.Serialize(values));

        /// <summary>
        /// Shared stores live in the one file as keys prefixed with the shared name and a slash, so
        /// a default-store key that itself contains a slash is skipped by Clear() and can clash
        /// with a shared key, while MAUI keeps each shared name in a store of its own.
        /// </summary>
        static string Key(string key, string sharedName) => sharedName == null ? key : $"{sharedName}/{key}";

        public bool ContainsKey(string key, string sharedName = null)
        {
            lock (gate) return Load().ContainsKey(Key(key, sharedName));
        }

        public void Remove(string key, string sharedName = null)
        {
            lock (gate)
            {
                var values = Load();
                values.Remove(Key(key, sharedName));
                Save(values);
            }
        }

        public void Clear(string sharedName = null)
        {
            lock (gate)
            {
                var values = Load();
                foreach (var key in values.Keys.Where(k => sharedName == null ? !k.Contains('/') : k.StartsWith(sharedName + "/")).ToList())
                    values.Remove(key);
                Save(values);
            }
        }

        public void Set<T>(string key, T value, string sharedName = null)
        {
            lock (gate)
            {
                var values = Load();
                if (value == null)
                    values.Remove(Key(key, sharedName));
                else
                    values[Key(key, sharedName)] = JsonSerializer.Serialize(value);
                Save(values);
            }
        }

        /// <summary>
        /// Any type that System.Text.Json can round-trip is stored and read back here, where MAUI's
        /// Preferences throws NotSupportedException for types outside its built-in list.
        /// </summary>
        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (gate)
                return Load().TryGetValue(Key(key, sharedName), out var json) ? JsonSerializer.Deserialize<T>(json) : defaultValue;
        }
    }

    sealed class PhoneDeviceInfo : IDeviceInfo
    {
        public string Model => "Phone";
        public string Manufacturer => "Stand-in";
        public string Name => "Member's phone";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    sealed class PhoneDisplay : IDeviceDisplay
    {
        public bool KeepScreenOn { get; set; }

        public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);

        public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
    }

    sealed class PhoneAppInfo : IAppInfo
    {
        public string PackageName => "app.gym.members";
        public string Name => "GymApp";
        public string VersionString => typeof(PhoneAppInfo).Assembly.GetName().Version?.ToString(3) ?? "1.0.0";
        public Version Version => new(VersionString);
        public string BuildString => "1";
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
        public void ShowSettingsUI() => Open("settings");
    }

    sealed class PrintingDialer : IPhoneDialer
    {
        public bool IsSupported => true;
        public void Open(string number) => Essentials.Open($"dialer {number}");
    }

    sealed class PrintingEmail : IEmail
    {
        public bool IsComposeSupported => true;

        public Task ComposeAsync(EmailMessage message)
        {
            Open($"e-mail to {string.Join(", ", message?.To ?? new List<string>())} subject {message?.Subject}");
            return Task.CompletedTask;
        }
    }

    sealed class PrintingLauncher : ILauncher
    {
        /// <summary>
        /// Every link counts as openable here, just as the dialer and e-mail always report
        /// themselves as supported, while the real services answer by what the phone can actually
        /// handle.
        /// </summary>
        public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public Task<bool> OpenAsync(Uri uri) { Open($"link {uri}"); return Task.FromResult(true); }
        public Task<bool> OpenAsync(OpenFileRequest request) { Open($"file {request?.File?.FullPath}"); return Task.FromResult(true); }
        public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    }
}
