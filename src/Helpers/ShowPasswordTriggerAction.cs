/*
 * Button action that toggles password visibility. Each tap sets the button's icon from the current
 * state, then flips HidePassword and raises PropertyChanged so bindings, such as an entry's
 * password mode, can follow. ShowIcon and HideIcon are glyph strings supplied by the markup.
 */
using Microsoft.Maui.Controls;
using System.ComponentModel;

namespace ClubManagerPRO.Helpers
{
    public class ShowPasswordTriggerAction : TriggerAction<ImageButton>, INotifyPropertyChanged
    {
        /// <summary>
        /// This starts as true, so the first tap shows ShowIcon and sets the flag to false.
        /// </summary>
        private bool _hidePassword = true;

        public string ShowIcon { get; set; }
        public string HideIcon { get; set; }

        public bool HidePassword
        {
            get { return _hidePassword; }
            set
            {
                // The event is raised only on a real change, so setting the same value again does
                // nothing.
                if (_hidePassword != value)
                {
                    _hidePassword = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(HidePassword)));
                }
            }
        }

        protected override void Invoke(ImageButton sender)
        {
            // The glyph is chosen from the state before the flip: true gives ShowIcon, false gives
            // HideIcon.
            sender.Source = new FontImageSource
            {
                FontFamily = "FontAwesome6ProLight",
                Glyph = HidePassword ? ShowIcon : HideIcon,
                Color = Colors.White,
                Size = Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS ? 24 : 20
            };
            // Flipping after the icon is set keeps the icon and the flag one step apart, which is
            // what makes each tap alternate.
            HidePassword = !HidePassword;
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }
}
