/*
 * Builds a data template for a centered "Ok" button, sized by device idiom, whose Clicked event
 * runs OkBtnCommand from calendarsPopup's binding context.
 */
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;

namespace ClubManagerPRO.Views.Pages
{
    public partial class CalendarPage : ContentPage
    {
        private DataTemplate CreateMessagePopupOkTemplate()
        {
            // The factory runs each time the template is used, so every instance gets its own
            // button and behavior.
            return new DataTemplate(() =>
            {
                var okButton = new Button
                {
                    Text = "Ok",
                    HorizontalOptions = LayoutOptions.Center,
                    Padding = new Thickness(0),
                };

                // Other idioms keep the button's default font size, height and corner radius.
                if (DeviceInfo.Idiom == DeviceIdiom.Phone)
                {
                    // Corner radius is half the height (13 of 26), which fully rounds both ends.
                    okButton.FontSize = 14;
                    okButton.HeightRequest = 26;
                    okButton.CornerRadius = 13;
                }
                else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
                {
                    okButton.FontSize = 18;
                    okButton.HeightRequest = 30;
                    okButton.CornerRadius = 15;
                }

                var okBehavior = new EventToCommandBehavior
                {
                    EventName = "Clicked",
                };
                // The command comes from calendarsPopup's BindingContext, not the button's own.
                okBehavior.SetBinding(EventToCommandBehavior.CommandProperty,
                    new Binding("BindingContext.OkBtnCommand", source: calendarsPopup));

                okButton.Behaviors.Add(okBehavior);

                return okButton;
            });
        }
    }
}
