/*
 * Shows the injected payments view model's revenues, setting it as the binding context and
 * swapping the revenue list for an empty-state view when there are no revenues.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class PaymentsPage : ContentPage
{
    
    private readonly PaymentsPageViewModel _paymentsPageViewModel;
    
    public PaymentsPage(PaymentsPageViewModel paymentsPageViewModel)
    {
        InitializeComponent();

        // The field and the binding context hold the same instance, so the handler below checks
        // the data the bindings display.
        BindingContext = _paymentsPageViewModel = paymentsPageViewModel;
    }

    private void ListView_BindingContextChanged(object sender, EventArgs e)
    {
        // Visibility is decided only when this event fires, from the list's count at that moment.
        if (_paymentsPageViewModel.RevenuesList.Count == 0)
        {
            revenuesList.IsVisible = false;
            noItemsView.IsVisible = true;
        }
        else
        {
            revenuesList.IsVisible = true;
            noItemsView.IsVisible = false;
        }
    }
}
