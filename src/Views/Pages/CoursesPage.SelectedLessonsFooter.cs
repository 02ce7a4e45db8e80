/*
 * Builds, in code, a horizontal row holding an outlined edit button and a confirm button, and
 * returns it as the footer's template content. No binding source is set, so the commands and the
 * confirm text resolve against whatever BindingContext the returned layout inherits where it is
 * placed.
 */
using ClubManagerPRO.Extensions;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;

namespace ClubManagerPRO.Views.Pages;
public partial class CoursesPage : ContentPage
{
    private sealed partial class SelectedLessonsFooter
    {
        /// <summary>
        /// Each call creates a new layout, so every use of the template gets its own buttons and
        /// behaviors.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // SpaceBetween pushes the first child to the left edge and the last child to the right
            // edge.
            var flexLayout = new FlexLayout
            {
                Direction = FlexDirection.Row,
                JustifyContent = FlexJustify.SpaceBetween,
                Margin = new Thickness(10.0, 30.0, 10.0, 0.0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // The label is translated once, at creation, with no service provider. Border and text
            // colors are read from the "Secondary" resource, which must exist and hold a Color, or
            // the lookup or cast throws.
            var editButton = new Button
            {
                Text = new TranslateExtension { Text = "Edit" }.ProvideValue(null),
                Padding = new Thickness(10.0, 0.0),
                Margin = new Thickness(5.0, 0.0),
                HorizontalOptions = LayoutOptions.End,
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 },
                HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 30 },
                CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 15 },
                BackgroundColor = Colors.Transparent,
                BorderColor = (Color)Application.Current!.Resources["Secondary"],
                BorderWidth = 1.0,
                TextColor = (Color)Application.Current!.Resources["Secondary"]
            };
            var editBehavior = new EventToCommandBehavior { EventName = "Clicked" };
            editBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("EditSelectedLessonsListCommand"));
            editButton.Behaviors.Add(editBehavior);
            flexLayout.Children.Add(editButton);

            // The corner radius is half the height (13 of 26 on phone, 15 of 30 on tablet), which
            // fully rounds both ends.
            var confirmButton = new Button
            {
                Padding = new Thickness(10.0, 0.0),
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 16 },
                HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 30 },
                CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 15 }
            };
            // The label is bound to the timer value, so it updates whenever the context raises a
            // change notification for it.
            confirmButton.SetBinding(Button.TextProperty, new Binding("ConfirmReservationsTimer"));
            var confirmBehavior = new EventToCommandBehavior { EventName = "Clicked" };
            confirmBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ConfirmationReservationCommand"));
            // "." passes the binding context object itself as the command parameter.
            confirmBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
            confirmButton.Behaviors.Add(confirmBehavior);
            flexLayout.Children.Add(confirmButton);

            return flexLayout;
        }
    }
}
