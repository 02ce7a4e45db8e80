/*
 * Tabbed home page whose constructor receives its view model, keeps it in a field and makes it the
 * binding context.
 */
using ClubManagerPRO.Enums;
using ClubManagerPRO.Resources;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class HomePage : TabbedPage
{
    private readonly HomePageViewModel _homePageViewModel;
    public HomePage(HomePageViewModel homePageViewModel)
    {
        InitializeComponent();
        BindingContext = _homePageViewModel = homePageViewModel;
    }
}
