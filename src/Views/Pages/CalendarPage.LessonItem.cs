/*
 * Holds the calendar page's lesson collections and the template for one lesson row, which shows a
 * lesson's date and times from bindings on the row's item.
 */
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

    /// <summary>
    /// Because this property is expression-bodied, every read creates a new DataTemplate, and its
    /// factory builds new views for each row.
    /// </summary>
    private DataTemplate LessonItemTemplate => new DataTemplate(() =>
			{
				VerticalStackLayout layout = new VerticalStackLayout();
				layout.Padding = 20;
				Label dateLabel = new Label();
				dateLabel.Style = (Style)App.Current.Resources["H4Bold"];
				// Both format items use DataLezione under the current culture: the full weekday
				// name, a space, then the short date pattern.
				dateLabel.SetBinding(Label.TextProperty, new Binding("DataLezione", stringFormat: "{0:dddd} {0:d}"));
				dateLabel.TextColor = (Color)App.Current.Resources["Gray600"];
				dateLabel.Margin =  new Thickness(0, 0, 0, 5);
				layout.Children.Add(dateLabel);

				HorizontalStackLayout timeRow = new HorizontalStackLayout();

				Label clockIcon = new Label();
				clockIcon.Style = (Style)App.Current.Resources["InfoIconH5"];
				clockIcon.Text = "\U0000F017";
				clockIcon.TextColor = (Color)App.Current.Resources["Gray900"];
				timeRow.Children.Add(clockIcon);

				Label timeLabel = new Label();
				timeLabel.Style = (Style)App.Current.Resources["H5"];
				// _Orari is bound with no format, so the item must already supply display-ready
				// time text.
				timeLabel.SetBinding(Label.TextProperty, "_Orari");
				timeLabel.TextColor = (Color)App.Current.Resources["Gray900"];
				timeRow.Children.Add(timeLabel);

				layout.Children.Add(timeRow);

				return layout;
			});
}
