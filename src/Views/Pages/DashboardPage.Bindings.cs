/*
 * Binds the dashboard page's title, two visibility flags and a page command from the view model
 * passed in; each binding names that view model as its source.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;
public partial class DashboardPage : ContentPage
{

    void BindTitle(DashboardPageViewModel? viewModel)
    {
        SetBinding(TitleProperty, new Binding(nameof(DashboardPageViewModel.Title), source: viewModel));
    }

    /// <summary>
    /// The element is visible only while HasCalendars is true. nameof keeps the binding path in
    /// step if the property is renamed.
    /// </summary>
    void BindCalendarsVisibility(VisualElement element, DashboardPageViewModel? viewModel)
    {
        element.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DashboardPageViewModel.HasCalendars), source: viewModel));
    }

    /// <summary>
    /// ImageButton and Button each declare their own CommandProperty, so the same command binding
    /// needs one overload per control type.
    /// </summary>
    void BindShowPageCommand(ImageButton button, DashboardPageViewModel? viewModel)
    {
        button.SetBinding(ImageButton.CommandProperty, new Binding(nameof(DashboardPageViewModel.ShowPageCommand), source: viewModel));
    }

    void BindShowPageCommand(Button button, DashboardPageViewModel? viewModel)
    {
        button.SetBinding(Button.CommandProperty, new Binding(nameof(DashboardPageViewModel.ShowPageCommand), source: viewModel));
    }

    /// <summary>
    /// Visibility follows IsProfileOpen whenever the view model raises a change for it.
    /// </summary>
    void BindProfileVisibility(VisualElement element, DashboardPageViewModel? viewModel)
    {
        element.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(DashboardPageViewModel.IsProfileOpen), source: viewModel));
    }
}
