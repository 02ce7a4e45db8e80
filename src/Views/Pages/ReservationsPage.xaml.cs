/*
 * Shows lesson reservations in a Syncfusion list grouped by the "Stato" property, with the
 * injected view model as binding context. The grouping is restored both when the list's
 * ItemsSource changes and after the view model's Appearing call finishes. Leaving the page clears
 * the selection. The popup's header, content and footer are built in code and bound to TitleMsg,
 * TextMsg and OkBtnCommand.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

/// <summary>
/// Pagina di visualizzazione prenotazioni lezioni
/// </summary>
public partial class ReservationsPage : ContentPage
{
    /// <summary>
    /// Set once in the constructor and shared by the lifecycle handlers and the delete handler.
    /// </summary>
    private readonly ReservationsPageViewModel _reservationsPageViewModel;

    /// <inheritdoc/>
    public ReservationsPage(ReservationsPageViewModel reservationsPageViewModel)
    {
        InitializeComponent();

        //Inizializzazione del view model e associazione alla pagina
        BindingContext = _reservationsPageViewModel = reservationsPageViewModel;

        // A new list (a refresh, a cancellation) drops the list's descriptors: the grouping by
        // status is added again.
        listView.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(listView.ItemsSource) && listView.DataSource.GroupDescriptors.Count == 0)
                listView.DataSource.GroupDescriptors.Add(new Syncfusion.Maui.DataSource.GroupDescriptor() { PropertyName = "Stato" });
        };
    }

    /// <inheritdoc/>
    protected async override void OnAppearing()
    {
        base.OnAppearing();

        await _reservationsPageViewModel.Appearing(false);

        // The check runs after awaiting Appearing, so grouping is present once loading ends; the
        // count test stops a second "Stato" group being added.
        if(listView.DataSource.GroupDescriptors.Count == 0)
            listView.DataSource.GroupDescriptors.Add(new Syncfusion.Maui.DataSource.GroupDescriptor()
            {
                PropertyName = "Stato"
            });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // An empty collection replaces the selection, so the page opens again with nothing
        // selected.
        _reservationsPageViewModel.SelectedLessons = new System.Collections.ObjectModel.ObservableCollection<Models.Reservation>();
    }

    private void DeleteRes(object sender, EventArgs e)
    {
        _reservationsPageViewModel.ShowConfirmView();
    }

    private object LoadLessonsListHeaderView() => CreatePopupLabel(null, "DeleteReservations", "H3Bold");

    private object LoadPopupHeaderView() => CreatePopupLabel("TitleMsg", null, "H3Bold");

    private object LoadPopupContentView() => CreatePopupLabel("TextMsg", null, "H4");

    private object LoadPopupFooterView()
    {
        var okButton = new Button { Text = "Ok", Margin = new Thickness(10, 20, 10, 0) };
        okButton.SetBinding(Button.CommandProperty, "OkBtnCommand");
        return okButton;
    }

    private Label CreatePopupLabel(string path, string textKey, string style)
    {
        var label = new Label { Style = (Style)FindResource(style), TextColor = (Color)FindResource("Gray900"), Margin = new Thickness(10) };
        // A non-null textKey wins, giving fixed translated text and ignoring path; otherwise Text
        // is bound to path.
        if (textKey != null)
            label.Text = new Extensions.TranslateExtension { Text = textKey }.ProvideValue(null);
        else
            label.SetBinding(Label.TextProperty, path);
        return label;
    }
}
