/*
 * Code-behind for a page that shows subscription lists in a carousel with a payment popup, with
 * the view model holding the state. The constructor wires the carousel's items, item template and
 * the popup template. Each appearance reloads data through Init, and carousel moves and tab taps
 * pass the current index to the view model.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class SubscriptionsPage
{
    private readonly SubscriptionsPageViewModel _subscriptionsPageViewModel;
    public SubscriptionsPage(SubscriptionsPageViewModel subscriptionsPageViewModel)
    {
        InitializeComponent();
        // One instance serves both XAML bindings and code-behind calls.
        BindingContext = _subscriptionsPageViewModel = subscriptionsPageViewModel;
        subscriptionsView.ItemsSource = _subscriptionsPageViewModel.SubscriptionList;
        // The view model outlives the page: the new carousel starts on the first list.
        _subscriptionsPageViewModel.TabViewSelectionChanged(0);
        subscriptionsView.ItemTemplate = new DataTemplate(CreateSubscriptionList);
        showPopup.ContentTemplate = new DataTemplate(() =>
        {
            var scope = Microsoft.Maui.Controls.Internals.NameScope.GetNameScope(this);
            return new PaymentSummary { _scope0 = scope, _scope3 = scope, _scope93 = scope, _scope104 = scope }.LoadDataTemplate();
        });
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await _subscriptionsPageViewModel.Init();
    }

    private void CarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
    {
        // The cast assumes this handler is attached only to a CarouselView.
        _subscriptionsPageViewModel.TabViewSelectionChanged((sender as CarouselView)!.Position);
    }

    private void ChangeList(object? sender, TappedEventArgs args)
    {
        Application.Current?.Dispatcher.Dispatch(() =>
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // Tap parameters become an index, so "2" selects the third list; iOS sets Position
                // directly instead of scrolling.
                subscriptionsView.Position = Convert.ToInt32(args.Parameter);
                return;
            }
                
            subscriptionsView.ScrollTo(Convert.ToInt32(args.Parameter));
        });
    }

    private void Decline(object? sender, EventArgs e)
    {
        // Declining only clears this flag; nothing else changes.
        _subscriptionsPageViewModel.IsPaymentsOpen = false;
    }
}
