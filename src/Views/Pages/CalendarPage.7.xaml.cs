using ClubManagerPRO.Controls;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using System.Collections.ObjectModel;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
    private List<PlanningView> _Calendario;
    private ObservableCollection<PlanningView> _CalendarioFull=new(new List<PlanningView>());
    private ObservableCollection<PlanningView> _Planning=new(new List<PlanningView>());

    private DataTemplate LessonItemTemplate => new DataTemplate(() =>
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
}