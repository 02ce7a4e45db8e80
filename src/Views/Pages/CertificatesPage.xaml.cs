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
        _certificatesPageViewModel.CertificatesList.CollectionChanged += ListView_BindingContextChanged;
    }

    /// <summary>
    /// Runs when the list's binding context changes and when CertificatesList fills, since the
    /// certificates arrive after the page is built; the empty-state swap reflects the count then.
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
