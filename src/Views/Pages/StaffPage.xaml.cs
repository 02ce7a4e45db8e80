/*
 * Builds the staff page's XAML layout and binds it to the view model passed to the constructor.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class StaffPage : ContentPage
{
    readonly StaffPageViewModel _staffPageViewModel;

    public StaffPage(StaffPageViewModel staffPageViewModel)
    {
        InitializeComponent();
        // One assignment keeps the view model in a field and makes it the page's binding context.
        BindingContext = _staffPageViewModel = staffPageViewModel;
    }
}
