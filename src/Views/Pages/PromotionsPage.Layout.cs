/*
 * Builds the promotions page in code: a bound list plus two popups opened by view-model flags.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.Xaml;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class PromotionsPage : ContentPage
{
    /// <summary>
    /// Bindings name only properties, so they resolve against whichever BindingContext the page
    /// later gets.
    /// </summary>
    private void InitializeComponent()
    {
        this.SetBinding(TitleProperty, nameof(PromotionsPageViewModel.Title));

        var appearingBehavior = new EventToCommandBehavior { EventName = "Appearing" };
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PromotionsPageViewModel.AppearingCommand));
        Behaviors.Add(appearingBehavior);

        var emptyView = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
        emptyView.Children.Add(new Label
        {
            Text = "\uF6E2",
            FontSize = 60,
            TextColor = Colors.White,
            Margin = new Thickness(0, 20),
            HorizontalTextAlignment = TextAlignment.Center,
            FontFamily = "FontAwesome6ProLight",
        });
        emptyView.Children.Add(new Label
        {
            Text = new TranslateExtension { Text = "NoItems" }.ProvideValue(null),
            Style = (Style)Application.Current.Resources["H2"],
            TextColor = Colors.White,
            HorizontalTextAlignment = TextAlignment.Center,
        });

        var promotionsList = new SfListView
        {
            AutoFitMode = AutoFitMode.DynamicHeight,
            SelectionMode = Syncfusion.Maui.ListView.SelectionMode.Multiple,
            ItemSpacing = new Thickness(0),
            ScrollBarVisibility = ScrollBarVisibility.Never,
            EmptyView = emptyView,
            ItemTemplate = new DataTemplate(CreatePromotionItem),
        };
        promotionsList.SetBinding(SfListView.ItemsSourceProperty, nameof(PromotionsPageViewModel.PromotionsList));

        var listGrid = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            Padding = new Thickness(10, 20),
        };
        listGrid.Children.Add(promotionsList);

        var promotionPopup = new SfPopup
        {
            ShowFooter = true,
            AutoSizeMode = PopupAutoSizeMode.Width,
            AnimationMode = PopupAnimationMode.Fade,
            PopupStyle = new PopupStyle { PopupBackground = new SolidColorBrush((Color)Application.Current.Resources["Gray100"]) },
            HeaderTemplate = CreateTitleMsgTemplate(),
            ContentTemplate = new DataTemplate(CreatePromotionPopupContent),
            FooterTemplate = CreateOkButtonTemplate(),
        };
        promotionPopup.SetBinding(SfPopup.IsOpenProperty, nameof(PromotionsPageViewModel.IsPopupOpen));

        var paymentsPopup = new SfPopup
        {
            ShowFooter = true,
            StaysOpen = true,
            AnimationMode = PopupAnimationMode.Fade,
            AutoSizeMode = PopupAutoSizeMode.Width,
            PopupStyle = new PopupStyle { PopupBackground = new SolidColorBrush((Color)Application.Current.Resources["Gray100"]) },
            HeaderTemplate = new DataTemplate(new PaymentHeader { parentValues = new object[] { this } }.LoadDataTemplate),
            ContentTemplate = CreatePaymentSummaryTemplate(),
            FooterTemplate = CreateDeclineButtonTemplate(),
        };
        paymentsPopup.SetBinding(SfPopup.IsOpenProperty, nameof(PromotionsPageViewModel.IsPaymentsOpen));

        var root = new StackLayout();
        root.Children.Add(listGrid);
        root.Children.Add(promotionPopup);
        root.Children.Add(paymentsPopup);

        Content = root;
    }
}
