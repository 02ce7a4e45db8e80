/*
 * Builds, in code, the item template for the page's lesson list. Each lesson becomes a translucent
 * card: a round thumbnail, the status, course and time, a round booking button, and a details area
 * with staff, room and three counters. Every label is bound to a property of the lesson item. The
 * booking button instead reaches the popup's view model through `calendarsPopup`. Styles and
 * colours come from `GetResource`, which checks the page's resources first and then the
 * application's.
 */
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;
using Syncfusion.Maui.Popup;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Core;
using ClubManagerPRO.Extensions;
using CommunityToolkit.Maui.Behaviors;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
	/// <summary>
	/// Looks up the key in the page dictionary first, then in the application dictionary. If
	/// neither has it, the method returns `default(T)`, which is null for `Style`, so the control
	/// keeps its default look. A resource of another type makes the cast throw.
	/// </summary>
	private T GetResource<T>(string key)
	{
		if (Resources.TryGetValue(key, out var value) || Application.Current?.Resources.TryGetValue(key, out value) == true)
			return (T)value;
		return default;
	}

	/// <summary>
	/// When `darkText` is true, the icon's colour is replaced with the page's dark text colour.
	/// When it is false, the colour set by the `InfoIconH5` style stays.
	/// </summary>
	private Label CreateIconLabel(string icon, bool darkText)
	{
		var label = new Label
		{
			Text = icon,
			Style = GetResource<Style>("InfoIconH5")
		};
		if (darkText)
			label.TextColor = GetResource<Color>("Gray900");
		return label;
	}

	/// <summary>
	/// Builds an uppercase, dark counter label that is bound to `path` on the item. The right
	/// padding of 10 keeps the next icon in the counter grid from touching it.
	/// </summary>
	private Label CreateCounterLabel(string path)
	{
		var label = new Label
		{
			Style = GetResource<Style>("H5"),
			Padding = new Thickness(0, 0, 10, 0),
			TextTransform = TextTransform.Uppercase,
			TextColor = GetResource<Color>("Gray900")
		};
		label.SetBinding(Label.TextProperty, new Binding(path));
		return label;
	}

	private DataTemplate CreatePlanningTemplate()
	{
		// The factory runs once for each realized item, so every card gets its own controls. Each
		// one picks up its item as `BindingContext` through the `ViewCell`.
		return new DataTemplate(() =>
		{
			// White at alpha 0.2667 lets the page background show through the card.
			var card = new Frame
			{
				BackgroundColor = new Color(1f, 1f, 1f, 0.26666668f),
				Padding = new Thickness(10, 0, 0, 10),
				HeightRequest = new OnIdiom<double> { Phone = 135, Tablet = 185 }
			};

			var cardStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };

			// Star sizes split the height 65/35 between the title row and the details row. On a
			// phone the columns are 20/60/20 percent of the width; on a tablet they are 10/80/10,
			// so the middle column gets the extra width.
			var grid = new Grid
			{
				RowDefinitions = new RowDefinitionCollection(
					new RowDefinition(new GridLength(0.65, GridUnitType.Star)),
					new RowDefinition(new GridLength(0.35, GridUnitType.Star))),
				ColumnDefinitions = new OnIdiom<ColumnDefinitionCollection>
				{
					Phone = new ColumnDefinitionCollection(
						new ColumnDefinition(new GridLength(0.2, GridUnitType.Star)),
						new ColumnDefinition(new GridLength(0.6, GridUnitType.Star)),
						new ColumnDefinition(new GridLength(0.2, GridUnitType.Star))),
					Tablet = new ColumnDefinitionCollection(
						new ColumnDefinition(new GridLength(0.1, GridUnitType.Star)),
						new ColumnDefinition(new GridLength(0.8, GridUnitType.Star)),
						new ColumnDefinition(new GridLength(0.1, GridUnitType.Star)))
				},
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			// Thumbnail
			var thumbnailFrame = new Frame
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = new OnIdiom<double> { Phone = 50, Tablet = 70 },
				WidthRequest = new OnIdiom<double> { Phone = 50, Tablet = 70 },
				CornerRadius = new OnIdiom<float> { Phone = 25, Tablet = 35 }
			};
			// The frame's corner radius is half its side (25 for 50, 35 for 70), which clips the
			// image to a circle. `AspectFill` fills that circle without distortion.
			var thumbnail = new Image
			{
				Aspect = Aspect.AspectFill,
				BackgroundColor = GetResource<Color>("TransparentTertiary"),
				HeightRequest = new OnIdiom<double> { Phone = 50, Tablet = 70 },
				WidthRequest = new OnIdiom<double> { Phone = 50, Tablet = 70 },
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center
			};
			thumbnail.SetBinding(Image.SourceProperty, new Binding("_ThumbnailFoto"));
			thumbnailFrame.Content = thumbnail;
			grid.Children.Add(thumbnailFrame);

			// Status, course and time
			var titleStack = new VerticalStackLayout
			{
				Padding = new Thickness(5),
				VerticalOptions = LayoutOptions.Center
			};
			// Column 1, row 0: the middle column, beside the thumbnail, which takes the default
			// cell (0, 0).
			Grid.SetColumn(titleStack, 1);

			var statusLabel = new Label
			{
				Style = GetResource<Style>("H5"),
				TextTransform = TextTransform.Uppercase,
				TextColor = GetResource<Color>("Gray900")
			};
			statusLabel.SetBinding(Label.TextProperty, new Binding("Stato"));
			titleStack.Children.Add(statusLabel);

			var courseLabel = new Label
			{
				Style = GetResource<Style>("H2Bold"),
				TextTransform = TextTransform.Uppercase
			};
			courseLabel.SetBinding(Label.TextProperty, new Binding("Corso"));
			titleStack.Children.Add(courseLabel);

			var timeLabel = new Label
			{
				Style = GetResource<Style>("H3Bold"),
				TextColor = Colors.White
			};
			timeLabel.SetBinding(Label.TextProperty, new Binding("_Orari"));
			titleStack.Children.Add(timeLabel);

			grid.Children.Add(titleStack);

			// Booking button
			var buttonStack = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
			// The button column spans both rows, so the button is centred over the full card
			// height. This is why the details area below covers only columns 0 and 1.
			Grid.SetRowSpan(buttonStack, 2);
			Grid.SetColumn(buttonStack, 2);

			var bookButton = new Button
			{
				BackgroundColor = GetResource<Color>("TransparentBlack"),
				Padding = new Thickness(0),
				Style = GetResource<Style>("IconButton"),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.Center,
				MinimumWidthRequest = new OnIdiom<double> { Phone = 40, Tablet = 60 },
				WidthRequest = new OnIdiom<double> { Phone = 40, Tablet = 60 },
				HeightRequest = new OnIdiom<double> { Phone = 40, Tablet = 60 },
				CornerRadius = new OnIdiom<int> { Phone = 20, Tablet = 30 },
				FontSize = 18
			};
			// The button appears only while `IsNotBooked` is true. Its text is the item's status
			// icon.
			bookButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotBooked"));
			bookButton.SetBinding(Button.TextProperty, new Binding("IconaStato"));

			var bookBehavior = new EventToCommandBehavior { EventName = "Clicked" };
			// The item's `BindingContext` is the lesson, not the page view model, so the command
			// is read from the popup's `BindingContext`. The parameter `.` passes the lesson
			// itself to `BookCommand`.
			bookBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.BookCommand", source: calendarsPopup));
			bookBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
			bookButton.Behaviors.Add(bookBehavior);

			buttonStack.Children.Add(bookButton);
			grid.Children.Add(buttonStack);

			// Details
			var detailsStack = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(10, 0, 0, 0)
			};
			Grid.SetRow(detailsStack, 1);
			// Row 1 across columns 0 and 1, leaving column 2 to the booking button.
			Grid.SetColumnSpan(detailsStack, 2);

			var staffRow = new HorizontalStackLayout { Margin = new Thickness(0, 5) };
			staffRow.Children.Add(CreateIconLabel("\uF47F", false));

			var staffLabel = new Label { Style = GetResource<Style>("H5") };
			staffLabel.SetBinding(Label.TextProperty, new Binding("Collaboratori"));
			staffRow.Children.Add(staffLabel);

			var roomIcon = CreateIconLabel("\uF3C5", false);
			// Left margin 10 separates the room icon from the staff text on the same row.
			roomIcon.Margin = new Thickness(10, 0, 0, 0);
			staffRow.Children.Add(roomIcon);

			var roomLabel = new Label { Style = GetResource<Style>("H5") };
			roomLabel.SetBinding(Label.TextProperty, new Binding("Sala"));
			staffRow.Children.Add(roomLabel);

			detailsStack.Children.Add(staffRow);

			// Three equal columns hold the free, booked and reserve counters in that order. The
			// first row stays in the default column 0.
			var countersGrid = new Grid
			{
				Margin = new Thickness(0),
				ColumnDefinitions = new ColumnDefinitionCollection(
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Star),
					new ColumnDefinition(GridLength.Star))
			};

			var freeRow = new HorizontalStackLayout();
			freeRow.Children.Add(CreateIconLabel("\uF500", true));
			freeRow.Children.Add(CreateCounterLabel("_Liberi"));
			countersGrid.Children.Add(freeRow);

			var bookedRow = new HorizontalStackLayout();
			Grid.SetColumn(bookedRow, 1);
			bookedRow.Children.Add(CreateIconLabel("\uF502", true));
			bookedRow.Children.Add(CreateCounterLabel("_Prenotati"));
			countersGrid.Children.Add(bookedRow);

			var reserveRow = new HorizontalStackLayout();
			Grid.SetColumn(reserveRow, 2);
			reserveRow.Children.Add(CreateIconLabel("\uF4FD", true));
			reserveRow.Children.Add(CreateCounterLabel("_Riserva"));
			countersGrid.Children.Add(reserveRow);

			detailsStack.Children.Add(countersGrid);
			grid.Children.Add(detailsStack);

			cardStack.Children.Add(grid);
			card.Content = cardStack;

			// `ViewCell` wraps the card so the template can serve list controls that expect cells.
			return new ViewCell { View = card };
		});
	}
}
