/*
 * Builds an item template that lists an item's SelectedLessons, each drawn with the given lesson
 * template, inside a white frame wrapped in a stack.
 */
using ClubManagerPRO.ViewModels;
 using Syncfusion.Maui.ListView;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Popup;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Extensions.Options;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    private static DataTemplate CreateSelectedLessonsTemplate(DataTemplate lessonTemplate)
    {
        return new DataTemplate(() =>
        {
            var lessonsLayout = new StackLayout();
            // The path resolves against each templated item's binding context, so that object must
            // expose SelectedLessons.
            lessonsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "SelectedLessons");
            BindableLayout.SetItemTemplate(lessonsLayout, lessonTemplate);

            // Zero padding lets lesson rows reach the frame's edges, while the horizontal margin
            // insets the frame by 10 on each side.
            var frame = new Frame
            {
                BackgroundColor = Colors.White,
                Margin = new Thickness(10, 0),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = lessonsLayout
            };

            var container = new StackLayout();
            container.Children.Add(frame);
            return container;
        });
    }
}
