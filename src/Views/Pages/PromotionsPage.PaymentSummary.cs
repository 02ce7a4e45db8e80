/*
 * Builds, in code, the item template for a promotion payment summary card: the promotion's title,
 * date range and price, then PayPal and credit card buttons. Text bindings resolve against each
 * templated item's BindingContext, while button visibility and commands bind through the page
 * itself, so they follow the page's view model instead of the item. Styles and colors come from
 * FindResource, which checks page resources before application resources, and fixed captions come
 * from Translate.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Xaml;

namespace ClubManagerPRO.Views.Pages;

public partial class PromotionsPage : ContentPage
{
	public int TopSafeArea { get; set; }

	private DataTemplate CreatePaymentSummaryTemplate()
	{
		// The factory runs each time the template is applied, so every card gets its own fresh
		// tree and repeats its resource lookups.
		return new DataTemplate(() =>
		{
			var root = new StackLayout
			{
				MinimumHeightRequest = new OnIdiom<double> { Phone = 250, Tablet = 300 }
			};

			var frame = new Frame
			{
				BackgroundColor = Colors.White,
				Margin = new Thickness(10, 0),
				Padding = new Thickness(0),
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			var content = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand
			};

			var titleLabel = new Label
			{
				Style = (Style)FindResource("H4Bold"),
				HorizontalOptions = LayoutOptions.Center,
				TextColor = (Color)FindResource("Gray900"),
				Margin = new Thickness(0, 10, 0, 5)
			};
			// The path is resolved from the card's BindingContext, so the item bound to the
			// template must expose SelectedPromotion.
			titleLabel.SetBinding(Label.TextProperty, new Binding("SelectedPromotion.Titolo"));
			content.Children.Add(titleLabel);

			var datesLayout = new HorizontalStackLayout
			{
				HorizontalOptions = LayoutOptions.Center
			};

			var calendarIcon = new Label
			{
				Text = "\uF133",
				Style = (Style)FindResource("InfoIconH3"),
				TextColor = (Color)FindResource("Gray900")
			};
			datesLayout.Children.Add(calendarIcon);

			var startDateLabel = new Label
			{
				Style = (Style)FindResource("H3"),
				TextColor = (Color)FindResource("Gray900")
			};
			// The "d" format gives the short date for the current culture, and the trailing " -"
			// joins it to the end date label, so the two read as one range.
			startDateLabel.SetBinding(Label.TextProperty, new Binding("SelectedPromotion.DataInizio", stringFormat: "{0:d} -"));
			datesLayout.Children.Add(startDateLabel);

			var endDateLabel = new Label
			{
				Style = (Style)FindResource("H3"),
				TextColor = (Color)FindResource("Gray900")
			};
			endDateLabel.SetBinding(Label.TextProperty, new Binding("SelectedPromotion.DataFine", stringFormat: "{0:d}"));
			datesLayout.Children.Add(endDateLabel);

			content.Children.Add(datesLayout);

			content.Children.Add(new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = (Color)FindResource("Gray100"),
				Margin = new Thickness(0, 20)
			});

			var totalLayout = new HorizontalStackLayout
			{
				HorizontalOptions = LayoutOptions.Center
			};

			var totalLabel = new Label
			{
				Text = Translate("Total"),
				Style = (Style)FindResource("H4Bold"),
				HorizontalOptions = LayoutOptions.Start,
				TextColor = (Color)FindResource("Gray900")
			};
			totalLayout.Children.Add(totalLabel);

			var priceLabel = new Label
			{
				Style = (Style)FindResource("H4Bold"),
				HorizontalOptions = LayoutOptions.Start,
				TextColor = (Color)FindResource("Gray900")
			};
			// F2 always shows two decimals, so a price of 12.5 shows as ": € 12.50" after the
			// Total caption.
			priceLabel.SetBinding(Label.TextProperty, new Binding("SelectedPromotion.Prezzo", stringFormat: ": € {0:F2}"));
			totalLayout.Children.Add(priceLabel);

			content.Children.Add(totalLayout);

			content.Children.Add(new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = (Color)FindResource("Gray100"),
				Margin = new Thickness(0, 20)
			});

			var paymentLayout = new VerticalStackLayout
			{
				Padding = new Thickness(50, 0)
			};

			var paypalButton = new ImageButton
			{
				Source = ImageSource.FromFile("paypal.png"),
				Padding = new Thickness(10, 5),
				Margin = new Thickness(0, 0, 0, 10),
				HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
				CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
				BackgroundColor = Color.FromArgb("#90B5CC")
			};
			// Setting source to the page makes the path start at the page, so visibility follows
			// the page's view model whatever item the card shows.
			paypalButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasPayPal", source: this));
			var paypalBehavior = new EventToCommandBehavior
			{
				EventName = "Clicked",
				CommandParameter = "paypal"
			};
			// Both buttons bind to the same command, and only CommandParameter ("paypal" here,
			// "stripe" below) tells the command which payment method was chosen.
			paypalBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ShowPaymentModalCommand", source: this));
			paypalButton.Behaviors.Add(paypalBehavior);
			paymentLayout.Children.Add(paypalButton);

			var creditCardButton = new Button
			{
				Text = Translate("CreditCard"),
				Padding = new Thickness(10, 0),
				FontSize = new OnIdiom<double> { Phone = 12, Tablet = 20 },
				HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
				CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
				BackgroundColor = (Color)FindResource("Tertiary")
			};
			creditCardButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasCreditCard", source: this));
			var creditCardBehavior = new EventToCommandBehavior
			{
				EventName = "Clicked",
				CommandParameter = "stripe"
			};
			creditCardBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ShowPaymentModalCommand", source: this));
			creditCardButton.Behaviors.Add(creditCardBehavior);
			paymentLayout.Children.Add(creditCardButton);

			content.Children.Add(paymentLayout);

			frame.Content = content;
			root.Children.Add(frame);

			return root;
		});
	}

	/// <summary>
	/// Returns an untyped object, so a resource of the wrong type only fails at the caller's cast.
	/// </summary>
	private object FindResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;

		// Reached only when the page has no such key, and the indexer throws if the application
		// dictionary lacks it too.
		return Application.Current!.Resources[key];
	}

	private static string Translate(string key)
	{
		// The extension is created with a null service provider, so the caption is read once at
		// build time and is not updated afterwards.
		return new TranslateExtension { Text = key }.ProvideValue(null);
	}
}
