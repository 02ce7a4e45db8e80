/*
 * Builds the reservations page in code: a refresh view wrapping a multiple-selection list with an
 * empty view, then three popups whose open state follows view-model flags, all bound by property
 * name.
 */
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using System.Runtime.CompilerServices;
using ClubManagerPRO.Extensions;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class ReservationsPage : ContentPage
{
	#region Fields and Properties

	private double sheetHeight;

	private SfListView listView;

	#endregion

	#region Layout

	private void InitializeComponent()
	{
		this.SetBinding(TitleProperty, "Title");

		var deleteItem = new ToolbarItem
		{
			Text = "Profile",
			IconImageSource = new FontImageSource
			{
				FontFamily = "FontAwesome6ProLight",
				Glyph = "\uF014",
				Color = Colors.White,
				Size = 22d
			}
		};
		deleteItem.Clicked += DeleteRes;
		ToolbarItems.Add(deleteItem);

		var refreshView = new RefreshView();
		refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");
		refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");

		var mainLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.FillAndExpand,
			Padding = new Thickness(10d, 0d)
		};

		listView = new SfListView
		{
			StyleId = "listView",
			ItemSize = new OnIdiom<double> { Phone = 90d, Tablet = 120d },
			SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
			ItemSpacing = new Thickness(5d),
			VerticalOptions = LayoutOptions.FillAndExpand,
			ScrollBarVisibility = ScrollBarVisibility.Never,
			GroupHeaderTemplate = CreateGroupHeaderTemplate()
		};
		listView.SetBinding(SfListView.ItemsSourceProperty, "Reservations");

		var emptyLayout = new StackLayout
		{
			VerticalOptions = LayoutOptions.CenterAndExpand
		};
		emptyLayout.Children.Add(new Label
		{
			Text = "\uF6E2",
			FontSize = 60d,
			TextColor = Colors.White,
			Margin = new Thickness(0d, 20d),
			HorizontalTextAlignment = TextAlignment.Center,
			FontFamily = "FontAwesome6ProLight"
		});
		emptyLayout.Children.Add(new Label
		{
			Text = (string)new TranslateExtension { Text = "NoItems" }.ProvideValue(null),
			Style = (Style)Application.Current.Resources["H2"],
			TextColor = Colors.White,
			HorizontalTextAlignment = TextAlignment.Center
		});
		listView.EmptyView = emptyLayout;
		listView.ItemTemplate = new DataTemplate(CreateReservationCell);
		mainLayout.Children.Add(listView);

		var lessonsPopup = new SfPopup
		{
			ShowFooter = true,
			StaysOpen = true,
			AnimationMode = PopupAnimationMode.Fade,
			AutoSizeMode = PopupAutoSizeMode.Height,
			PopupStyle = new PopupStyle { PopupBackground = GetBrush("Gray100") },
			HeaderTemplate = new DataTemplate(LoadLessonsListHeaderView),
			ContentTemplate = CreateSelectedLessonsTemplate(),
			FooterTemplate = new DataTemplate(new ConfirmationButtons { parentValues = new object[] { this } }.LoadDataTemplate)
		};
		lessonsPopup.SetBinding(SfPopup.IsOpenProperty, "IsSelectedLessonsListOpen");
		mainLayout.Children.Add(lessonsPopup);

		var popup = new SfPopup
		{
			ShowFooter = true,
			AutoSizeMode = PopupAutoSizeMode.Height,
			AnimationMode = PopupAnimationMode.Fade,
			PopupStyle = new PopupStyle { PopupBackground = GetBrush("Gray100") },
			HeaderTemplate = new DataTemplate(LoadPopupHeaderView),
			ContentTemplate = new DataTemplate(LoadPopupContentView),
			FooterTemplate = new DataTemplate(LoadPopupFooterView)
		};
		popup.SetBinding(SfPopup.IsOpenProperty, "IsPopupOpen");
		mainLayout.Children.Add(popup);

		var busyPopup = new SfPopup
		{
			AutoSizeMode = PopupAutoSizeMode.Height,
			ShowFooter = false,
			ShowHeader = false,
			StaysOpen = true,
			PopupStyle = new PopupStyle { PopupBackground = Brush.Transparent },
			ContentTemplate = CreateLoadingTemplate()
		};
		busyPopup.SetBinding(SfPopup.IsOpenProperty, "IsBusy");
		mainLayout.Children.Add(busyPopup);

		refreshView.Content = mainLayout;
		Content = refreshView;
	}

	/// <summary>
	/// Resource entries may hold either a brush or a color; anything else yields null.
	/// </summary>
	private static Brush GetBrush(string key) => Application.Current.Resources[key] switch
	{
		Brush brush => brush,
		Color color => new SolidColorBrush(color),
		_ => null
	};

	#endregion

}
