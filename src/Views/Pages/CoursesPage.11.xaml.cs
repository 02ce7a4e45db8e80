using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    public CoursesPage(CoursesPageViewModel viewModel)
    {
        InitializeComponent();
        // Runs before BindingContext is set, so the template's first binding pass reads its
        // result.
        viewModel.DisableBookButton();
        BindingContext = viewModel;
    }
}
