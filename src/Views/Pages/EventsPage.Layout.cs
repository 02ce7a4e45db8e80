/*
 * Builds the events page in code: a bound event list with an empty view, plus confirm,
 * booking-error and busy popups.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Behaviors;
using ClubManagerPRO.Extensions;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
    private void InitializeComponent()
    {
        SetBinding(Page.TitleProperty, new Binding("Title"));
        var appearingBehavior = new EventToCommandBehavior();
        appearingBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("AppearingCommand"));
        appearingBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "Appearing");
        Behaviors.Add(appearingBehavior);
        var grid = new Grid();
        grid.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
        grid.SetValue(Grid.PaddingProperty, new Thickness(10.0, 20.0));
        var listView = new SfListView();
        listView.SetBinding(SfListView.ItemsSourceProperty, new Binding("EventsList"));
        listView.SetValue(SfListView.AutoFitModeProperty, AutoFitMode.DynamicHeight);
        listView.SetValue(SfListView.SelectionModeProperty, Syncfusion.Maui.ListView.SelectionMode.Multiple);
        listView.SetValue(SfListView.ItemSpacingProperty, new Thickness(0.0));
        listView.SetValue(SfListView.ScrollBarVisibilityProperty, ScrollBarVisibility.Never);
        var emptyView = new StackLayout();
        emptyView.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
        var emptyIcon = new Label();
        emptyIcon.SetValue(Label.TextProperty, "\uF6E2");
        emptyIcon.SetValue(Label.FontSizeProperty, (double)60);
        emptyIcon.SetValue(Label.TextColorProperty, Colors.White);
        emptyIcon.SetValue(View.MarginProperty, new Thickness(0.0, 20.0));
        emptyIcon.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
        emptyIcon.SetValue(Label.FontFamilyProperty, "FontAwesome6ProLight");
        emptyView.Children.Add(emptyIcon);
        var noItemsText = new TranslateExtension();
        noItemsText.Text = "NoItems";
        var emptyLabel = new Label();
        emptyLabel.Text = noItemsText.ProvideValue(null);
        emptyLabel.Style = (Style)Application.Current.Resources["H2"];
        emptyLabel.SetValue(Label.TextColorProperty, Colors.White);
        emptyLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
        emptyView.Children.Add(emptyLabel);
        listView.SetValue(SfListView.EmptyViewProperty, emptyView);
        var itemTemplate = new DataTemplate(CreateEventCell);
        listView.SetValue(SfListView.ItemTemplateProperty, itemTemplate);
        grid.Children.Add(listView);
        var root = new StackLayout();
        root.Children.Add(grid);
        var confirmPopup = new SfPopup();
        confirmPopup.SetValue(SfPopup.ShowFooterProperty, true);
        confirmPopup.SetValue(SfPopup.ShowHeaderProperty, false);
        confirmPopup.SetValue(SfPopup.StaysOpenProperty, true);
        confirmPopup.SetValue(SfPopup.AnimationModeProperty, PopupAnimationMode.Fade);
        confirmPopup.SetValue(SfPopup.AutoSizeModeProperty, PopupAutoSizeMode.Height);
        confirmPopup.SetBinding(SfPopup.IsOpenProperty, new Binding("IsConfirmPopupOpen", BindingMode.TwoWay));
        var confirmPopupStyle = new PopupStyle();
        var gray100 = Application.Current.Resources["Gray100"];
        confirmPopupStyle.PopupBackground = gray100 as Brush ?? new SolidColorBrush((Color)gray100);
        confirmPopup.SetValue(SfPopup.PopupStyleProperty, confirmPopupStyle);
        var confirmContentTemplate = new DataTemplate(CreateConfirmPopupContent);
        confirmPopup.SetValue(SfPopup.ContentTemplateProperty, confirmContentTemplate);
        var confirmFooterTemplate = CreateConfirmPopupFooter();
        confirmPopup.SetValue(SfPopup.FooterTemplateProperty, confirmFooterTemplate);
        root.Children.Add(confirmPopup);
        var errorPopup = new SfPopup();
        errorPopup.SetValue(SfPopup.ShowFooterProperty, true);
        errorPopup.SetValue(SfPopup.AppearanceModeProperty, PopupButtonAppearanceMode.OneButton);
        var warningText = new TranslateExtension();
        warningText.Text = "Warning";
        errorPopup.HeaderTitle = warningText.ProvideValue(null);
        var bookingErrorText = new TranslateExtension();
        bookingErrorText.Text = "BookingError";
        errorPopup.Message = bookingErrorText.ProvideValue(null);
        errorPopup.SetValue(SfPopup.AcceptButtonTextProperty, "Ok");
        errorPopup.SetBinding(SfPopup.IsOpenProperty, new Binding("BindingContext.IsPopupOpen", source: this));
        root.Children.Add(errorPopup);
        var busyPopup = new SfPopup();
        busyPopup.SetValue(SfPopup.AutoSizeModeProperty, PopupAutoSizeMode.Height);
        busyPopup.SetValue(SfPopup.ShowFooterProperty, false);
        busyPopup.SetValue(SfPopup.ShowHeaderProperty, false);
        busyPopup.SetValue(SfPopup.StaysOpenProperty, true);
        busyPopup.SetBinding(SfPopup.IsOpenProperty, new Binding("BindingContext.IsBusy", source: this));
        var busyPopupStyle = new PopupStyle();
        busyPopupStyle.SetValue(PopupStyle.PopupBackgroundProperty, Brush.Transparent);
        busyPopup.SetValue(SfPopup.PopupStyleProperty, busyPopupStyle);
        var loadingTemplate = new DataTemplate(CreateLoadingView);
        busyPopup.SetValue(SfPopup.ContentTemplateProperty, loadingTemplate);
        root.Children.Add(busyPopup);
        this.SetValue(ContentPage.ContentProperty, root);
    }
}
