/*
 * Builds the content of a data template: a horizontal row with a Decline button and a
 * confirm-cancellation button spread to opposite ends. Each click is routed to a command through a
 * behavior bound to the page's list view, so the commands come from the list's binding context
 * rather than from the template's item.
 */
#pragma warning disable
using CommunityToolkit.Maui.Behaviors;
using ClubManagerPRO.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
namespace ClubManagerPRO.Views.Pages {
	public partial class ReservationsPage : ContentPage {
		
		private sealed partial class ConfirmationButtons {
			internal object[] parentValues;
			internal object LoadDataTemplate() {
				// The page must be the last entry of parentValues; an empty array throws here.
				var page = (ReservationsPage)parentValues[parentValues.Length - 1];

				var layout = new FlexLayout {
					Direction = FlexDirection.Row,
					JustifyContent = FlexJustify.SpaceBetween,
					Margin = new Thickness(10d, 30d, 10d, 0d),
					HorizontalOptions = LayoutOptions.FillAndExpand
				};

				object emptyButtonStyle;
				// Looks for the style on the page first, then on the application; if neither has
				// it, the cast below leaves Style null.
				if (!page.Resources.TryGetValue("EmptyButton", out emptyButtonStyle) && Application.Current != null)
					Application.Current.Resources.TryGetValue("EmptyButton", out emptyButtonStyle);

				var declineButton = new Button {
					Text = new TranslateExtension() {
						Text = "Decline"
					}.ProvideValue(null),
					Style = emptyButtonStyle as Style,
					Margin = new Thickness(5d, 0d),
					HorizontalOptions = LayoutOptions.End
				};
				var declineBehavior = new EventToCommandBehavior {
					EventName = "Clicked"
				};
				// The source is the list view, so this path reaches the list's BindingContext
				// instead of the item.
				declineBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.DeclineCommand", source: page.listView));
				declineButton.Behaviors.Add(declineBehavior);
				layout.Children.Add(declineButton);

				var cancelButton = new Button {
					Text = new TranslateExtension() {
						Text = "ConfirmCancellation"
					}.ProvideValue(null),
					Padding = new Thickness(10d, 0d),
					FontSize = new OnIdiom<double> {
						Phone = 12d,
						Tablet = 16d
					},
					HeightRequest = new OnIdiom<double> {
						Phone = 26d,
						Tablet = 30d
					},
					CornerRadius = new OnIdiom<int> {
						Phone = 13,
						Tablet = 15
					}
				};
				var cancelBehavior = new EventToCommandBehavior {
					EventName = "Clicked"
				};
				// Same routing as Decline, but targeting DeleteResCommand.
				cancelBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.DeleteResCommand", source: page.listView));
				cancelButton.Behaviors.Add(cancelBehavior);
				layout.Children.Add(cancelButton);

				return layout;
			}
		}
	}
}
#pragma warning restore
