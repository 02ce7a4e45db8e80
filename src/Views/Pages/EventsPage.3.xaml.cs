namespace ClubManagerPRO.Views.Pages;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.ListView;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Storage;
using Microsoft.Maui.Devices;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;

/// <summary>
/// Events Page of the Club Manager PRO.
/// </summary>
[XamlFilePath("Views/Pages/EventsPage.xaml")]
public partial class EventsPage : ContentPage
{
    /// <summary>
    /// Bindings carry no source, so they resolve against BindingContext; the view model must be
    /// assigned there, or title, list, command and popup stay unbound.
    /// </summary>
    private void InitializeComponent()
    {
        this.SetBinding(TitleProperty, new Binding(nameof(EventsPageViewModel.Title)));

        var appearingBehavior = new EventToCommandBehavior
        {
            EventName = nameof(Appearing)
        };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty,
            new Binding(nameof(EventsPageViewModel.AppearingCommand)));
        Behaviors.Add(appearingBehavior);

        var eventsListView = new SfListView();
        eventsListView.SetBinding(SfListView.ItemsSourceProperty,
            new Binding(nameof(EventsPageViewModel.EventsList)));

        var confirmPopup = new SfPopup();
        confirmPopup.SetBinding(SfPopup.IsOpenProperty,
            new Binding(nameof(EventsPageViewModel.IsConfirmPopupOpen), BindingMode.TwoWay));

        var layout = new Grid();
        layout.Children.Add(eventsListView);
        layout.Children.Add(confirmPopup);

        Content = layout;
    }
}
