/*
 * Builds the content template for the lessons popup: a list of lessons bound to LessonsList,
 * wrapped in a stack layout and a frame whose height comes from the bound MaxPopupHeigth. The two
 * obsolete grid-line methods do nothing but keep existing callers compiling.
 */
namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    // XAML UYUMLULUĞU: Eski isimlerle altında çalışan referansları patlatmaz.
    [Obsolete("Çizgiler artık Syncfusion Native Chart üzerinden çiziliyor.")]
    public void UpdateGridLines(double upperBound)
    {
    }

    /// <summary>
    /// Empty body, so calls compile with an obsolete warning and have no effect.
    /// </summary>
    [Obsolete("Çizgiler artık Syncfusion Native Chart üzerinden çiziliyor.")]
    public void ClearGridLines()
    {
    }

    private DataTemplate CreateLessonsPopupContentTemplate()
    {
        // The factory runs each time the template is inflated, so every popup gets its own list
        // and layouts.
        return new DataTemplate(() =>
        {
            // Rows are 125 tall on phones and 165 on tablets, and tapping a row does not select
            // it.
            var lessonsListView = new ListView
            {
                RowHeight = new OnIdiom<int> { Phone = 125, Tablet = 165 },
                SeparatorVisibility = SeparatorVisibility.None,
                SelectionMode = ListViewSelectionMode.None,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Colors.White,
                ItemTemplate = CreatePlanningTemplate()
            };
            lessonsListView.SetBinding(ListView.ItemsSourceProperty, "LessonsList");

            var listContainer = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            listContainer.Children.Add(lessonsListView);

            var frame = new Frame
            {
                BackgroundColor = Colors.White,
                Margin = new Thickness(10, 0),
                Padding = new Thickness(10, 0),
                Content = listContainer
            };
            // The frame's height follows MaxPopupHeigth from the BindingContext, and the list
            // scrolls inside it without a scrollbar.
            frame.SetBinding(VisualElement.HeightRequestProperty, "MaxPopupHeigth");

            var root = new StackLayout();
            root.Children.Add(frame);
            return root;
        });
    }
}
