/*
 * Builds a group-header template: a horizontal row holding one uppercase label bound to the
 * group's Key, styled with "H2" when that style is found.
 */
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;

namespace ClubManagerPRO.Views.Pages
{
    public partial class CalendarPage : ContentPage
    {
        private DataTemplate CreateGroupHeaderTemplate()
        {
            // The factory runs once per header, so each group gets its own layout and label.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout { Orientation = StackOrientation.Horizontal };
                var label = new Label();

                label.SetBinding(Label.TextProperty, "Key");

                object style = null;
                // Page resources win; application resources are tried only if the page lacks "H2",
                // and no style is set if neither has it.
                if (Resources.TryGetValue("H2", out style) || Application.Current?.Resources.TryGetValue("H2", out style) == true)
                    label.Style = (Style)style;

                // Other idioms keep the label's natural height.
                if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                    label.HeightRequest = 18;
                else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                    label.HeightRequest = 26;

                label.Margin = new Thickness(0, 5, 0, 10);
                label.TextTransform = TextTransform.Uppercase;
                label.VerticalOptions = LayoutOptions.Center;
                label.HorizontalOptions = LayoutOptions.Start;

                layout.Children.Add(label);
                return layout;
            });
        }
    }
}
