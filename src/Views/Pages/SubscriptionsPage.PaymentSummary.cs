/*
 * Builds, in code, a payment summary card for the selected subscription: its name, optional
 * per-user and per-user-type discounts, the amount due, and a column of payment-method buttons.
 * LoadDataTemplate assembles the visual tree and returns its root. FindRelativeView locates a
 * named element in the held name scopes so the buttons can bind to that element's BindingContext
 * instead of the template's own. Translate supplies the localized captions. The text labels read
 * "SelectedSubscription.*" from the inherited binding context, while button visibility and the
 * shared payment command come through the located element.
 */
using CommunityToolkit.Maui.Behaviors;
using ClubManagerPRO.Extensions;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace ClubManagerPRO.Views.Pages
{
    public partial class SubscriptionsPage : ContentPage
    {
        private sealed partial class PaymentSummary
        {
            /// <summary>
            /// Name scopes searched by FindRelativeView, highest number first; they are read but
            /// never assigned here, so they must be set before LoadDataTemplate runs.
            /// </summary>
            internal Microsoft.Maui.Controls.Internals.INameScope _scope0, _scope3, _scope93, _scope104;
            /// <summary>
            /// Returns the outermost StackLayout; the nesting is root, then frame, then stack,
            /// which holds the labels, separators, discount and total rows, and the button column.
            /// Children appear top to bottom in the order they are added.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // OnIdiom converts to 250 on phones and 300 on tablets.
                StackLayout root = new() { MinimumHeightRequest = new OnIdiom<double> { Phone = 250, Tablet = 300 } };
                StackLayout stack = new();
                // FillAndExpand lets the stack take the frame's spare height, and the frame in
                // turn fills the root.
                stack.VerticalOptions = LayoutOptions.FillAndExpand;
                Frame frame = new Frame
                {
                    Margin = new Thickness(10, 0),
                    Padding = new Thickness(0),
                    BackgroundColor = Colors.White,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // Looked up once and reused as the Source of every button binding below.
                object relativeView = FindRelativeView();

                Label subscriptionNameLabel = new Label()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Style = (Style)App.Current.Resources["H4Bold"],
                    TextColor = (Color)App.Current.Resources["Gray900"],
                    Margin = new Thickness(0, 10, 0, 0)
                };
                // No Source is given, so the path resolves against the BindingContext this label
                // inherits.
                subscriptionNameLabel.SetBinding(Label.TextProperty, "SelectedSubscription.Nome");
                stack.Children.Add(subscriptionNameLabel);
                BoxView boxViewSubStack = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)App.Current.Resources["Gray100"],
                    Margin = new Thickness(0, 20),
                };
                stack.Children.Add(boxViewSubStack);

                HorizontalStackLayout userDiscountStack = new() { HorizontalOptions = LayoutOptions.Center };
                // IsVisibleProperty is VisualElement's, reached through the outer page class; the
                // whole row, caption and value, hides when HasUserDiscount is false.
                userDiscountStack.SetBinding(IsVisibleProperty, "SelectedSubscription.HasUserDiscount");
                Label labelUserDiscount = new Label { Text = Translate("UserDiscount"), Style = (Style)App.Current.Resources["H4"], HorizontalOptions = LayoutOptions.Start, TextColor = (Color)App.Current.Resources["Gray900"] };
                Label labelUserDiscountValue = new Label { Style = (Style)App.Current.Resources["H4"], HorizontalOptions = LayoutOptions.Start, TextColor = (Color)App.Current.Resources["Gray900"]};
                // For Sconto 12.5 this label shows ": 12.50 %", so the row reads as the translated
                // caption followed by that text.
                labelUserDiscountValue.SetBinding(Label.TextProperty, "SelectedSubscription.Sconto", stringFormat: ": {0:F2} %");
                userDiscountStack.Children.Add(labelUserDiscount);
                userDiscountStack.Children.Add(labelUserDiscountValue);
                stack.Children.Add(userDiscountStack);

                HorizontalStackLayout typeDiscountStack = new() { HorizontalOptions = LayoutOptions.Center, Margin = new Thickness(0, 0, 0, 5)};
                // When visible, the row shows caption, user type, then percentage, e.g. the
                // "Discount" caption, the TipoUtente text, and ": 10.00 %" for ScontoPercentuale
                // 10.
                typeDiscountStack.SetBinding(IsVisibleProperty, "SelectedSubscription.HasUserTypeDiscount");
                Label labelTypeDiscount = new Label { Text = Translate("Discount"), Style = (Style)App.Current.Resources["H4"], HorizontalOptions = LayoutOptions.Start, TextColor = (Color)App.Current.Resources["Gray900"] };
                Label labelUserTypeValue = new Label { Style = (Style)App.Current.Resources["H4"], HorizontalOptions = LayoutOptions.Start, TextColor = (Color)App.Current.Resources["Gray900"] };
                labelUserTypeValue.SetBinding(Label.TextProperty, "SelectedSubscription.TipoUtente");
                Label labelTypeDiscountValue = new Label { Style = (Style)App.Current.Resources["H4"], HorizontalOptions = LayoutOptions.Start, TextColor = (Color)App.Current.Resources["Gray900"] };
                labelTypeDiscountValue.SetBinding(Label.TextProperty, "SelectedSubscription.ScontoPercentuale", stringFormat: ": {0:F2} %");
                typeDiscountStack.Children.Add(labelTypeDiscount);
                typeDiscountStack.Children.Add(labelUserTypeValue);
                typeDiscountStack.Children.Add(labelTypeDiscountValue);
                stack.Children.Add(typeDiscountStack);

                HorizontalStackLayout totalAmountStack = new HorizontalStackLayout { HorizontalOptions = LayoutOptions.Center };
                Label totalAmountLabel = new Label
                {
                    Text = Translate("Total"),
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.Current.Resources["H4Bold"],
                    TextColor = (Color)App.Current.Resources["Gray900"]
                };
                Label totalAmountValue = new Label
                {
                    HorizontalOptions = LayoutOptions.Start,
                    Style = (Style)App.Current.Resources["H4Bold"],
                    TextColor = (Color)App.Current.Resources["Gray900"]
                };
                // For ImportoDovuto 30 this shows ": € 30.00"; F2 always yields two decimals.
                totalAmountValue.SetBinding(Label.TextProperty, "SelectedSubscription.ImportoDovuto", stringFormat: ": € {0:F2}");
                totalAmountStack.Children.Add(totalAmountLabel);
                totalAmountStack.Children.Add(totalAmountValue);
                stack.Children.Add(totalAmountStack);

                BoxView boxViewTotalStack = new BoxView
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)App.Current.Resources["Gray100"],
                    Margin = new Thickness(0, 20),
                }; 
                stack.Children.Add(boxViewTotalStack);

                // Horizontal padding of 50 narrows the button column relative to the frame.
                VerticalStackLayout vertical = new VerticalStackLayout() { Padding = new Thickness(50, 0) };

                //Image "paypal.png"
                ImageButton imagePaypalButton = new()
                {
                    HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
                    CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
                    BackgroundColor = new Color(144, 181, 204),
                    Padding = new Thickness(10, 5),
                    Margin = new Thickness(0, 0, 0, 10),
                    Source = ImageSource.FromFile("paypal.png")
                };
                // The source is the located element, so the path starts with BindingContext to
                // reach that element's view model rather than the subscription data.
                imagePaypalButton.SetBinding(ImageButton.IsVisibleProperty, new Binding("BindingContext.HasPayPal", source: relativeView));
                // Use the "EventToCommandBehavior" present in the community toolkit.
                EventToCommandBehavior behaviourPaypalButton = new EventToCommandBehavior();
                // All three behaviors bind this same command; only CommandParameter tells the
                // payment method apart.
                behaviourPaypalButton.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ShowPaymentModalCommand", source: relativeView));
                behaviourPaypalButton.CommandParameter = "paypal";
                // EventName names the event the behavior listens to; each Clicked executes the
                // command with "paypal".
                behaviourPaypalButton.EventName = "Clicked";
                imagePaypalButton.Behaviors.Add(behaviourPaypalButton);
                vertical.Children.Add(imagePaypalButton);

                // Button "Own card"
                Button ownCardButton = new Button()
                {
                    Text = Translate("CreditCard"),
                    BackgroundColor = (Color)App.Current.Resources["Tertiary"],
                    HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
                    CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
                    FontSize = new OnIdiom<double> { Phone = 12, Tablet = 20 },
                    Padding = new Thickness(10, 0),
                };
                // Visibility follows HasCreditCard on the located element's context; clicking
                // executes the shared command with "stripe".
                ownCardButton.SetBinding(Button.IsVisibleProperty, new Binding("BindingContext.HasCreditCard", source: relativeView));
                // Use the "EventToCommandBehavior" present in the community toolkit.
                EventToCommandBehavior behaviourStripeButton = new EventToCommandBehavior();
                behaviourStripeButton.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ShowPaymentModalCommand", source: relativeView));
                behaviourStripeButton.CommandParameter = "stripe";
                behaviourStripeButton.EventName = "Clicked";
                ownCardButton.Behaviors.Add(behaviourStripeButton);
                vertical.Children.Add(ownCardButton);

                // Button "Pay on site"
                Button payOnSiteButton = new Button()
                {
                    Text = Translate("PaymentOnSite"),
                    HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 40 },
                    CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 20 },
                    FontSize = new OnIdiom<double> { Phone = 12, Tablet = 20 },
                    Padding = new Thickness(10, 0)
                };
                // Use the "EventToCommandBehavior" present in the community toolkit.
                EventToCommandBehavior behaviour = new EventToCommandBehavior();
                // This button has no IsVisible binding, so it is shown whenever the card is; its
                // parameter is "sede".
                behaviour.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("BindingContext.ShowPaymentModalCommand", source: relativeView));
                behaviour.CommandParameter = "sede";
                behaviour.EventName = "Clicked";
                payOnSiteButton.Behaviors.Add(behaviour);
                vertical.Children.Add(payOnSiteButton);
                // The column is added last, so the buttons sit below the second separator.
                stack.Children.Add(vertical);

                frame.Content = stack;
                root.Children.Add(frame);
                return root;
            }

            /// <summary>
            /// Returns the first non-null match for "relativeView", checking _scope104, then
            /// _scope93, _scope3 and _scope0; if none finds it, the result is null.
            /// </summary>
            private object FindRelativeView()
            {
                return _scope104.FindByName("relativeView")
                    ?? _scope93.FindByName("relativeView")
                    ?? _scope3.FindByName("relativeView")
                    ?? _scope0.FindByName("relativeView");
            }

            private static string Translate(string key)
            {
                // Builds a new TranslateExtension for each call with the key as Text and returns
                // its ProvideValue result, passing no service provider.
                return new TranslateExtension { Text = key }.ProvideValue(null);
            }
        }
    }
}
