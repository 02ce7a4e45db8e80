/*
 * Builds the group-header template for the courses page: each header is a horizontal stack holding
 * one uppercase label bound to the group's Key. FindStyle looks up a Style by key in the page's
 * resources first, then the application's, and returns null if neither has one.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    private DataTemplate CreateGroupHeaderTemplate()
    {
        // The factory runs for each header created, so every header gets its own label and layout.
        return new DataTemplate(() =>
        {
            var headerLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 10),
                TextTransform = TextTransform.Uppercase,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };

            var headerStyle = FindStyle("H2");
            // Without an "H2" style, the label keeps its default look plus the margin set above.
            if (headerStyle != null)
            {
                headerLabel.Style = headerStyle;
            }

            headerLabel.SetBinding(Label.TextProperty, "Key");

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            headerLayout.Children.Add(headerLabel);

            return headerLayout;
        });
    }

    private Style? FindStyle(string key)
    {
        if (Resources.TryGetValue(key, out var value) && value is Style pageStyle)
        {
            return pageStyle;
        }

        // A page-level style with the same key takes precedence over this one.
        if (Application.Current?.Resources.TryGetValue(key, out value) == true && value is Style appStyle)
        {
            return appStyle;
        }

        return null;
    }
}
