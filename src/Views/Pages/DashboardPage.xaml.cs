/*
 * Dashboard page that binds to its view model, asks it to sync data each time the page appears,
 * and opens the profile by setting a view-model flag.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class DashboardPage : ContentPage
{
    private readonly DashboardPageViewModel _dashboardPageViewModel;
    public DashboardPage(DashboardPageViewModel dashboardPageViewModel)
    {
        InitializeComponent();
        BindingContext = _dashboardPageViewModel = dashboardPageViewModel;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, not only the first; since the override is async void, the page
        // shows before the sync finishes.
        await _dashboardPageViewModel.SyncDataAsync();
    }

    public void ShowProfile(object sender, EventArgs e)
    {
        _dashboardPageViewModel.IsProfileOpen = true;
    }
}
