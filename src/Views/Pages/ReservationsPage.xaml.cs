using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

/// <summary>
/// Pagina di visualizzazione prenotazioni lezioni
/// </summary>
public partial class ReservationsPage : ContentPage
{
    private readonly ReservationsPageViewModel _reservationsPageViewModel;

    /// <inheritdoc/>
    public ReservationsPage(ReservationsPageViewModel reservationsPageViewModel)
    {
        InitializeComponent();

        //Inizializzazione del view model e associazione alla pagina
        BindingContext = _reservationsPageViewModel = reservationsPageViewModel;
    }

    /// <inheritdoc/>
    protected async override void OnAppearing()
    {
        base.OnAppearing();

        await _reservationsPageViewModel.Appearing(false);

        // The check keeps the "Stato" grouping from being added again each time the page
        // reappears; adding it runs after the refresh completes, so bookings are grouped by status
        // once loaded.
        if(listView.DataSource.GroupDescriptors.Count == 0)
            listView.DataSource.GroupDescriptors.Add(new Syncfusion.Maui.DataSource.GroupDescriptor()
            {
                PropertyName = "Stato"
            });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // A fresh empty collection replaces the selection, so returning to the page starts with no
        // bookings selected.
        _reservationsPageViewModel.SelectedLessons = new System.Collections.ObjectModel.ObservableCollection<Models.Reservation>();
    }

    private void DeleteRes(object sender, EventArgs e)
    {
        // Cancelling waits for the user's confirmation.
        _reservationsPageViewModel.ShowConfimView();
    }
}
