namespace ClubManagerPRO.Views.Pages;

using ClubManagerPRO.Services;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.DataSource;
using ClubManagerPRO.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ReservationsPage : ContentPage
{
	/// <summary>
	/// Constructor used when the view model is supplied from outside; only the XAML content is
	/// loaded here, the header, list and popup built by the parameterless constructor are not
	/// created.
	/// </summary>
	public ReservationsPage(ReservationsPageViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}
	/// <summary>
	/// Builds the whole page in code: a fixed-width grid holding the header, the reservation list
	/// and the confirmation popup, all bound to a fresh view model.
	/// </summary>
	public ReservationsPage()
	{
		this.InitializeComponent();
		var viewModel = new ReservationsPageViewModel();
		this.BindingContext = viewModel;

		// Fixed 700-unit width keeps the header columns and list columns aligned; rows are 56, 44
		// and 50 units high, then the last row sizes to its content.
		var layout = new Grid { RowSpacing = 0, HorizontalOptions = LayoutOptions.Center, WidthRequest = 700 };

		layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(56, GridUnitType.Absolute) });
		layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44, GridUnitType.Absolute) });
		layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50, GridUnitType.Absolute) });
		layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });

		#region Header
		var header_layout = new Grid
		{
			Padding = new Thickness(50, 0, 0, 0),
			BackgroundColor = (Color)Application.Current.Resources["White"]
		};
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(1, GridUnitType.Auto),
		});
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(10, GridUnitType.Absolute),
		});
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(1, GridUnitType.Auto),
		});
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(1, GridUnitType.Star),
		});
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(226, GridUnitType.Absolute),
		});
		header_layout.ColumnDefinitions.Add(new ColumnDefinition
		{
			Width = new GridLength(50, GridUnitType.Absolute),
		});

		// The header spans six columns of its parent layout.
		Grid.SetColumnSpan(header_layout, 6);

		var date_picker = new DatePicker
		{
			Format = "dd/MM/yyyy",
			MinimumDate = new DateTime(2020, 1, 1),
			MaximumDate = new DateTime(2038, 1, 1),
			CharacterSpacing = 1.5,
			Style = (Style)Application.Current.Resources["H3Bold"],
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			TextColor = (Color)Application.Current.Resources["Gray900"],
			WidthRequest = 120,
		};
		Grid.SetColumn(date_picker, 0);

		/*HEADER OPTIONS*/
		var options_layout = new Grid
		{
			ColumnSpacing = 25,
			VerticalOptions = LayoutOptions.Center,
			HorizontalOptions = LayoutOptions.End,
			Margin = new Thickness(0, 0, 50, 0)
		};
		options_layout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(44, GridUnitType.Absolute) });

		options_layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) });
		options_layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Absolute) });
		options_layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Absolute) });
		options_layout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(44, GridUnitType.Absolute) });

		//SELEZIONA TUTTO
		var select_all_checkbox = new CheckBox
		{
			Margin = 0,
		};
		Grid.SetColumn(select_all_checkbox, 0);
		// Binds to the view model by name, so the property must keep exactly this name or
		// selecting all stops working without any error.
		select_all_checkbox.SetBinding(CheckBox.IsCheckedProperty, "SelectAllIsChecked");

		//AGGIUNGI PRENOTAZIONE
		var button_add = new Grid
		{
			Style = (Style)Application.Current.Resources["BorderlessElevationButton"],
			Padding = 10
		};
		button_add.Add(new Image
		{
			WidthRequest = 32,
			HeightRequest = 32,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("plus_icon.png"),
		});
		button_add.GestureRecognizers.Add(new TapGestureRecognizer
		{
			Command = viewModel.AddReservationCommand
		});

		Grid.SetColumn(button_add, 1);

		//RIMUOVI PRENOTAZIONE
		var button_remove = new Grid
		{
			Style = (Style)Application.Current.Resources["BorderlessElevationButton"],
			Padding = 10,
		};
		button_remove.Add(new Image
		{
			WidthRequest = 32,
			HeightRequest = 32,
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			Source = ImageSource.FromFile("trash_icon.png"),
		});
		// The delete button is disabled while the view model reports no selected item, so the
		// popup cannot be opened with nothing to delete.
		button_remove.SetBinding(Grid.IsEnabledProperty, "HasSelectedItem");
		Grid.SetColumn(button_remove, 2);

		TapGestureRecognizer tapGestureRecognizer_DeleteReservations = new TapGestureRecognizer();

		// The parameter binding is set before the command, so the popup data is in place when the
		// command becomes available.
		tapGestureRecognizer_DeleteReservations.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CurrentPopupData");
		tapGestureRecognizer_DeleteReservations.SetBinding(TapGestureRecognizer.CommandProperty, "OpenPopupCommand");

		button_remove.GestureRecognizers.Add(tapGestureRecognizer_DeleteReservations);

		Label label_DeleteReservations = new Label
		{
			Text = "DeleteReservations".Translate(),

			Style = (Style)Application.Current.Resources["H3Bold"],
			TextColor = (Color)Application.Current.Resources["Gray900"],
			HorizontalTextAlignment = TextAlignment.Center,
			VerticalTextAlignment = TextAlignment.Center
		};

		// Only the date picker gets an explicit column; the label and the options grid stay in
		// column 0 unless the column is set elsewhere.
		header_layout.Add(label_DeleteReservations);
		header_layout.Add(date_picker);

		options_layout.Add(select_all_checkbox);
		options_layout.Add(button_add);
		options_layout.Add(button_remove);

		header_layout.Add(options_layout);
		#endregion

		#region listview
		// Setup list view
		var list_view = new SfListView
		{
			ItemTemplate = new DataTemplate(() =>
			{
				var checkbox = new CheckBox
				{
					Margin = 0,
				};
				// Row selection is driven by this checkbox bound to the item's own flag, not by
				// the list's selection, which is turned off below.
				checkbox.SetBinding(CheckBox.IsCheckedProperty, nameof(Reservation.IsSelected));

				Grid.SetColumn(checkbox, 0);

				// A corner radius much larger than the photo size, together with clipping, makes
				// the photo round.
				var photo_frame = new Frame
				{
					Padding = 0,
					CornerRadius = 100,
					IsClippedToBounds = true
				};

				photo_frame.Content = new Image
				{
					Aspect = Aspect.AspectFill,
					Source = new FileImageSource()
				}.Bind(Image.SourceProperty, nameof(Reservation._ThumbnailFoto));

				// Star widths of 375, 1, 1, 1 and 160 share the space left after the 50- and
				// 70-unit columns; with 536 star units in total, the three middle columns each get
				// about 1/536 of that space.
				return new Grid
				{
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = new GridLength(50, GridUnitType.Absolute) },
						new ColumnDefinition { Width = new GridLength(375, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(160, GridUnitType.Star) },
						new ColumnDefinition { Width = new GridLength(70, GridUnitType.Absolute) },
					},
					RowSpacing = 0,
					Children =
					{
						checkbox,

						new Label
						{
							Style = (Style)Application.Current.Resources["H3Bold"],
							TextColor = (Color)Application.Current.Resources["Gray900"],
							VerticalOptions = LayoutOptions.Center,
							Margin = new Thickness(10, 0, 10, 0),
						}.Bind(Label.TextProperty, nameof(Reservation.DataLezione), BindingMode.TwoWay),
						new Label
						{
							Style = (Style)Application.Current.Resources["H3"],
							TextColor = (Color)Application.Current.Resources["Gray900"],
							VerticalOptions = LayoutOptions.Center,
							Margin = new Thickness(10, 0, 10, 0),
						}.Bind(Label.TextProperty, nameof(Reservation.Corso)),
						new Label
						{
							Style = (Style)Application.Current.Resources["H3"],
							TextColor = (Color)Application.Current.Resources["Gray900"],
							VerticalOptions = LayoutOptions.Center,
							Margin = new Thickness(10, 0, 10, 0),
						}.Bind(Label.TextProperty, nameof(Reservation.Sala)),
						new Label
						{
							Style = (Style)Application.Current.Resources["H3"],
							TextColor = (Color)Application.Current.Resources["Gray900"],
							VerticalOptions = LayoutOptions.Center,
							Margin = new Thickness(10, 0, 10, 0),
						},

						photo_frame
					}
				}.BanSwipe();

			})
		};
		// The view model keeps a reference to the list, so it can act on the control directly.
		viewModel.ListView = list_view;
		list_view.SetBinding(SfListView.ItemsSourceProperty, nameof(viewModel.FilteredGridData));
		// Selection mode None disables tap selection; the SelectedItem binding below therefore
		// does not change from tapping a row.
		list_view.SelectionMode = Syncfusion.Maui.ListView.SelectionMode.None;
		list_view.SelectionBackground = (Color)Application.Current.Resources["Transparent"];
		list_view.SetBinding(SfListView.SelectedItemProperty, nameof(viewModel.SelectedReservation));
		// Replaces the resource colour set two lines above, so this value is the one that stays.
		list_view.SelectionBackground = Colors.Transparent;
		#endregion


		First.Content = header_layout;
		Second.Content = list_view;
		// The popup's open state is bound to the same name as the command that opens it.
		main_popup.SetBinding(SfPopup.IsOpenProperty, "OpenPopupCommand");
		Grid.SetRow(main_popup, 3);
		layout.Add(First);
		layout.Add(Second);

		layout.Add(main_popup);

		this.Content = layout;


		date_picker.DateSelected += (s, e) =>
		{
			// Sends the date as "day month year" separated by spaces, without leading zeros; for
			// example 5 March 2024 becomes "5 3 2024". The search depends on this format.
			viewModel.DateSearchText = $"{date_picker.Date.Day} {date_picker.Date.Month} {date_picker.Date.Year}";
			// Reruns the same handler the segment control uses, with null sender and arguments, so
			// that handler must accept nulls.
			segment_Control_SelectionChanged(null, null);
		};
	}
}
