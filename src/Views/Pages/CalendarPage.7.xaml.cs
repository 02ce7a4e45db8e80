using ClubManagerPRO.Controllers;
using ClubManagerPRO.Controls;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
    private FormCalendarPage _dataSource;
    private List<PlanningView> _Calendario;
    private ObservableCollection<PlanningView> _CalendarioFull=new(new List<PlanningView>());
    private ObservableCollection<PlanningView> _Planning=new(new List<PlanningView>());
    
    public CalendarPage()
    {
        InitializeComponent();
        //Inizializzazione della view del Calendar
        this.ScheduleView.ScheduleChanged += ScheduleView_ScheduleChanged;
        this.ScheduleView.ItemsSource = this._CalendarioFull;
        this.Content.Opacity = 0;
    }

    
    #region ScheduleView_ScheduleChanged(object sender, ScheduleChangedEventArgs e)
    private void ScheduleView_ScheduleChanged(object sender, ScheduleChangedEventArgs e)
    {
        try
        {
            ///////////////////////
            /// Recupero il mese formattato (0days (DateOnly))
            DateOnly MeseEmiciclo = this._dataSource.Mesi_Visualizzare[this.MonthPicker.SelectedIndex];

            ///////////////////////
            /// Setto il Calendar sul primo giorno del mese
            this.ScheduleView.MoveToDate(MeseEmiciclo.ToDateTime(TimeOnly.MinValue));

            ///////////////////////
            /// Recupero l'oggetto tornato dalla selezione
            /// e lo imposto nella variabile da restituire
            this._dataSource.CalendarioMeseCorrente = MeseEmiciclo;
            this.ScheduleView.AppointmentsPopup.Dismiss();
        }
        catch (Exception err)
        {
            #if DEBUG
                string sError = string.Format($"Errore in: ScheduleView_ScheduleChanged(object sender, ScheduleChangedEventArgs e). Ecco il messaggio: {err}");
                DisplayAlert("Info", sError, "Ok");
            #endif
        }
    }
    #endregion ScheduleView_ScheduleChanged(object sender, ScheduleChangedEventArgs e)

    #region OnToolbarItemClicked(object sender, EventArgs e)
    private async void OnToolbarItemClicked(object sender, EventArgs e)
    {
        MessagingCenter.Send(this, "ciaone", "lol");
    }
    #endregion OnToolbarItemClicked(object sender, EventArgs e)
}

public partial class CalendarPage : ContentPage
{
    /// <summary>
    /// Specifica il mese del calendario
    /// </summary>
    public void SetMeseCalendario(int MeseIndex)
    {
        this.MonthPicker.SelectedIndex=MeseIndex;
    }

    public void SetContenutoCalendario(List<PlanningView> Calendario, FormCalendarPage dataSource)
    {
        try
        {
            //Setto la datasourze inviata in ingresso
            this._dataSource = dataSource;

            ///Recupero la lista delle date (0days + Programmati)
            this._CalendarioFull = new(Calendario);

            #region Setto la DataTemplate del ScheduleView
            
			this.ScheduleView.AppointmentTemplate = new DataTemplate(() =>
			{
				VerticalStackLayout ve = new VerticalStackLayout();
				ve.Padding = 20;
				Label le = new Label();
				le.Style = (Style)App.Current.Resources["H4Bold"];
				le.SetBinding(Label.TextProperty, new Binding("DataLezione", stringFormat: "{0:dddd} {0:d}"));
				le.TextColor = (Color)App.Current.Resources["Gray600"];
				le.Margin =  new Thickness(0, 0, 0, 5);
				ve.Children.Add(le);

				HorizontalStackLayout hs = new HorizontalStackLayout();

				Label ll = new Label();
				ll.Style = (Style)App.Current.Resources["InfoIconH5"];
				ll.Text = "\U0000F017";
				ll.TextColor = (Color)App.Current.Resources["Gray900"];
				hs.Children.Add(ll);

				Label lk = new Label();
				lk.Style = (Style)App.Current.Resources["H5"]; ;
				lk.SetBinding(Label.TextProperty, "_Orari");
				lk.TextColor = (Color)App.Current.Resources["Gray900"];
				hs.Children.Add(lk);

				ve.Children.Add(hs);

				return ve;
			});

            #endregion Setto la DataTemplate del ScheduleView
		}
        catch (Exception err)
        {
            #if DEBUG
                string sError = string.Format($"Errore in: SetContenutoCalendario(List<PlanningView> Calendario, FormCalendarPage dataSource). Ecco il messaggio: {err}");
                DisplayAlert("Info", sError, "Ok");
            #endif
        }
    }
}
