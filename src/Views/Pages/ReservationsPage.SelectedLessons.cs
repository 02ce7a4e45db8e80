using CommunityToolkit.Maui.Behaviors;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

/// <summary>
/// The visualization of the select lesson reservation page.
/// </summary>
public partial class ReservationsPage : ContentPage
{   
    /// <summary>
    /// Builds the template that shows the selected lessons inside a white card.
    /// </summary>
    private DataTemplate CreateSelectedLessonsTemplate()
    {
        // The factory runs each time the template is applied, so every card gets its own layout
        // and views are never shared between items.
        return new DataTemplate(() =>
        {
            var lessonsLayout = new StackLayout();
            // The path resolves against the templated item's binding context; if that object has
            // no SelectedLessons property, the card shows no rows.
            lessonsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "SelectedLessons");
            // Each lesson row uses its own separate template.
            BindableLayout.SetItemTemplate(lessonsLayout, CreateSelectedLessonTemplate());

            var card = new Frame
            {
                BackgroundColor = Colors.White,
                Margin = new Thickness(10, 0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = lessonsLayout
            };

            var container = new StackLayout();
            container.Children.Add(card);
            return container;
        });
    }
}
