/*
 * Sets the injected settings view model as binding context once the components are built.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class SettingsPage : ContentPage
{
    public SettingsPage(SettingsPageViewModel settingsPageViewModel)
    {
        InitializeComponent();
        BindingContext = settingsPageViewModel;
    }
}
