using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class CertificatesPage : ContentPage
{
    private readonly CertificatesPageViewModel _certificatesPageViewModel;
    public CertificatesPage(CertificatesPageViewModel certificatesPageViewModel)
    {
        InitializeComponent();
        BindingContext = _certificatesPageViewModel = certificatesPageViewModel;
    }

    /// <summary>
    /// Runs only when the list's binding context changes, so the empty-state swap reflects the
    /// count at that moment; later additions or removals to CertificatesList do not re-toggle
    /// visibility.
    /// </summary>
    private void ListView_BindingContextChanged(object sender, EventArgs e)
    {
        // An empty list hides the ListView and shows noItemsView in the same grid cell.
        if (_certificatesPageViewModel.CertificatesList.Count == 0)
        {
            certificatesList.IsVisible = false;
            noItemsView.IsVisible = true;
        }
        else
        {
            certificatesList.IsVisible = true;
            noItemsView.IsVisible = false;
        }
    }
}
