/*
 * Builds a reusable template for a confirmation popup footer: a right-aligned row with a decline
 * button and a booking button. Each button's Clicked event goes through EventToCommandBehavior to
 * a command found by name on the inflated footer's binding context, so that context must expose
 * DeclineCommand, BookCommand and ConfirmationBtnMsg.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
	#region Init Control
	private DataTemplate CreateConfirmPopupFooter()
	{
		// The factory runs each time the template is inflated, so every footer gets its own
		// controls and behaviors.
		return new DataTemplate(() =>
		{
			FlexLayout flexLayout = new FlexLayout()
			{
				Direction = FlexDirection.Row,
				JustifyContent = FlexJustify.End,
				Margin = new Thickness(10, 30, 10, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			Button declineButton = new Button()
			{
				Text = new TranslateExtension { Text = "Decline" }.ProvideValue(null),
				Style = (Style)(Resources.TryGetValue("EmptyButton", out var emptyButtonStyle) ? emptyButtonStyle : Application.Current!.Resources["EmptyButton"]),
				Margin = new Thickness(5, 0),
				HorizontalOptions = LayoutOptions.End
			};
			EventToCommandBehavior declineBehavior = new EventToCommandBehavior
			{
				EventName = "Clicked"
			};
			declineBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "DeclineCommand");
			declineButton.Behaviors.Add(declineBehavior);
			flexLayout.Children.Add(declineButton);
			Button bookingButton = new Button()
			{
				Padding = new Thickness(10, 0),
				FontSize = Device.Idiom == TargetIdiom.Phone ? 12 : 16,
				HeightRequest = Device.Idiom == TargetIdiom.Phone ? 26 : 30,
				CornerRadius = Device.Idiom == TargetIdiom.Phone ? 13 : 15,
			};
			bookingButton.SetBinding(Button.TextProperty, "ConfirmationBtnMsg");
			EventToCommandBehavior bookingBehavior = new EventToCommandBehavior
			{
				EventName = "Clicked"
			};
			bookingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "BookCommand");
			// "." passes the binding context itself as the command parameter.
			bookingBehavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, ".");
			bookingButton.Behaviors.Add(bookingBehavior);
			flexLayout.Children.Add(bookingButton);

			return flexLayout;
		});
	}
	#endregion
}
