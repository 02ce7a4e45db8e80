/*
 * Builds, in code rather than XAML, a padded vertical layout holding a Syncfusion list view whose
 * header and item templates come from other helpers of this partial class.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ClubManagerPRO.ViewModels;
using Syncfusion.Maui.ListView; // Importante para SfListView
using ClubManagerPRO.Helpers;

namespace ClubManagerPRO.Views.Pages
{
    public partial class CalendarPage : ContentPage
    {
        private object LoadDayListTemplate()
        {
            var container = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 0)
            };

            // Multiple selection lets several items be selected at once, and height auto-fit sizes
            // each row to its content.
            var listView = new SfListView
            {
                StyleId = "listView",
                SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
                ItemSpacing = new Thickness(5),
                AutoFitMode = AutoFitMode.Height,
                ScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The path "." binds ItemsSource to the inherited BindingContext itself, so whatever
            // collection the container is given becomes the list's items.
            listView.SetBinding(SfListView.ItemsSourceProperty, new Binding("."));
            listView.Behaviors.Add(new SfListViewCalendarBehavior());

            listView.GroupHeaderTemplate = CreateGroupHeaderTemplate();
            listView.ItemTemplate = CreatePlanningTemplate();

            container.Children.Add(listView);
            return container;
        }
    }
}
