/*
 * Builds a centered label whose text binds to an Availability property and whose look comes from
 * the app-wide H3Bold style and Gray900 color.
 */
namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    private static Label CreateAvailabilityLabel()
    {
        var label = new Label
        {
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center
        };

        // The path resolves against the label's BindingContext, which it inherits from its parent
        // container.
        label.SetBinding(Label.TextProperty, "Availability");
        label.Style = (Style)Application.Current.Resources["H3Bold"];
        // A directly set color takes precedence over any text color the style defines.
        label.TextColor = (Color)Application.Current.Resources["Gray900"];

        return label;
    }
}
