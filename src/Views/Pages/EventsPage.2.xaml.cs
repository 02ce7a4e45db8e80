#pragma warning disable

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using CommunityToolkit.Maui.Behaviors;
namespace ClubManagerPRO.Views.Pages;
public partial class EventsPage : global::Microsoft.Maui.Controls.ContentPage
{
/// <summary>
/// Builds the page; popups bind IsOpen to view-model flags, so those flags show and hide dialogs.
/// </summary>
private void InitializeComponent() {
SetBinding(global::Microsoft.Maui.Controls.Page.TitleProperty, new global::Microsoft.Maui.Controls.Binding("Title"));
var EventToCommandBehavior1 = new global::CommunityToolkit.Maui.Behaviors.EventToCommandBehavior();
EventToCommandBehavior1.SetBinding(global::CommunityToolkit.Maui.Behaviors.EventToCommandBehavior.CommandProperty, new global::Microsoft.Maui.Controls.Binding("AppearingCommand"));
EventToCommandBehavior1.SetValue(global::CommunityToolkit.Maui.Behaviors.EventToCommandBehavior.EventNameProperty, (string)"Appearing");
Behaviors.Add(EventToCommandBehavior1);
var Grid1 = new global::Microsoft.Maui.Controls.Grid();
Grid1.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
Grid1.SetValue(Grid.PaddingProperty, new Thickness(10.0, 20.0));
var SfListView1 = new global::Syncfusion.Maui.ListView.SfListView();
SfListView1.SetBinding(global::Syncfusion.Maui.ListView.SfListView.ItemsSourceProperty, new global::Microsoft.Maui.Controls.Binding("EventsList"));
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.AutoFitModeProperty, global::Syncfusion.Maui.ListView.AutoFitMode.DynamicHeight);
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.SelectionModeProperty, global::Syncfusion.Maui.ListView.SelectionMode.Multiple);
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.ItemSpacingProperty, new Thickness(0.0));
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.ScrollBarVisibilityProperty, global::Microsoft.Maui.ScrollBarVisibility.Never);
var StackLayout1 = new global::Microsoft.Maui.Controls.StackLayout();
StackLayout1.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
var Label1 = new global::Microsoft.Maui.Controls.Label();
Label1.SetValue(Label.TextProperty, (string)"\uF6E2");
Label1.SetValue(Label.FontSizeProperty, (double)60);
Label1.SetValue(Label.TextColorProperty, global::Microsoft.Maui.Graphics.Colors.White);
Label1.SetValue(View.MarginProperty, new Thickness(0.0, 20.0));
Label1.SetValue(Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
Label1.SetValue(Label.FontFamilyProperty, (string)"FontAwesome6ProLight");
StackLayout1.Children.Add(Label1);
var TranslateExtension1 = new global::ClubManagerPRO.Extensions.TranslateExtension();
TranslateExtension1.Text = "NoItems";
var Label2 = new global::Microsoft.Maui.Controls.Label();
Label2.Text = (string)((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)TranslateExtension1).ProvideValue(null);
Label2.Style = (global::Microsoft.Maui.Controls.Style)global::Microsoft.Maui.Controls.Application.Current.Resources["H2"];
Label2.SetValue(Label.TextColorProperty, global::Microsoft.Maui.Graphics.Colors.White);
Label2.SetValue(Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
StackLayout1.Children.Add(Label2);
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.EmptyViewProperty, StackLayout1);
var DataTemplate1 = new global::Microsoft.Maui.Controls.DataTemplate(CreateEventCell);
SfListView1.SetValue(global::Syncfusion.Maui.ListView.SfListView.ItemTemplateProperty, DataTemplate1);
Grid1.Children.Add(SfListView1);
var StackLayout2 = new global::Microsoft.Maui.Controls.StackLayout();
StackLayout2.Children.Add(Grid1);
var SfPopup1 = new global::Syncfusion.Maui.Popup.SfPopup();
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ShowFooterProperty, (bool)true);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ShowHeaderProperty, (bool)false);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.StaysOpenProperty, (bool)true);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.AnimationModeProperty, global::Syncfusion.Maui.Popup.PopupAnimationMode.Fade);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.AutoSizeModeProperty, global::Syncfusion.Maui.Popup.PopupAutoSizeMode.Height);
SfPopup1.SetBinding(global::Syncfusion.Maui.Popup.SfPopup.IsOpenProperty, new global::Microsoft.Maui.Controls.Binding("IsConfirmPopupOpen", BindingMode.TwoWay));
var PopupStyle1 = new global::Syncfusion.Maui.Popup.PopupStyle();
var gray100 = global::Microsoft.Maui.Controls.Application.Current.Resources["Gray100"];
PopupStyle1.PopupBackground = gray100 as global::Microsoft.Maui.Controls.Brush ?? new global::Microsoft.Maui.Controls.SolidColorBrush((global::Microsoft.Maui.Graphics.Color)gray100);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.PopupStyleProperty, PopupStyle1);
var DataTemplate2 = new global::Microsoft.Maui.Controls.DataTemplate(CreateConfirmPopupContent);
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ContentTemplateProperty, DataTemplate2);
var DataTemplate3 = CreateConfirmPopupFooter();
SfPopup1.SetValue(global::Syncfusion.Maui.Popup.SfPopup.FooterTemplateProperty, DataTemplate3);
StackLayout2.Children.Add(SfPopup1);
var SfPopup2 = new global::Syncfusion.Maui.Popup.SfPopup();
SfPopup2.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ShowFooterProperty, (bool)true);
SfPopup2.SetValue(global::Syncfusion.Maui.Popup.SfPopup.AppearanceModeProperty, global::Syncfusion.Maui.Popup.PopupButtonAppearanceMode.OneButton);
var TranslateExtension2 = new global::ClubManagerPRO.Extensions.TranslateExtension();
TranslateExtension2.Text = "Warning";
SfPopup2.HeaderTitle = (string)((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)TranslateExtension2).ProvideValue(null);
var TranslateExtension3 = new global::ClubManagerPRO.Extensions.TranslateExtension();
TranslateExtension3.Text = "BookingError";
SfPopup2.Message = (string)((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension)TranslateExtension3).ProvideValue(null);
SfPopup2.SetValue(global::Syncfusion.Maui.Popup.SfPopup.AcceptButtonTextProperty, (string)"Ok");
SfPopup2.SetBinding(global::Syncfusion.Maui.Popup.SfPopup.IsOpenProperty, new global::Microsoft.Maui.Controls.Binding("BindingContext.IsPopupOpen", source: this));
StackLayout2.Children.Add(SfPopup2);
var SfPopup3 = new global::Syncfusion.Maui.Popup.SfPopup();
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.AutoSizeModeProperty, global::Syncfusion.Maui.Popup.PopupAutoSizeMode.Height);
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ShowFooterProperty, (bool)false);
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ShowHeaderProperty, (bool)false);
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.StaysOpenProperty, (bool)true);
SfPopup3.SetBinding(global::Syncfusion.Maui.Popup.SfPopup.IsOpenProperty, new global::Microsoft.Maui.Controls.Binding("BindingContext.IsBusy", source: this));
var PopupStyle2 = new global::Syncfusion.Maui.Popup.PopupStyle();
PopupStyle2.SetValue(global::Syncfusion.Maui.Popup.PopupStyle.PopupBackgroundProperty, global::Microsoft.Maui.Controls.Brush.Transparent);
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.PopupStyleProperty, PopupStyle2);
var DataTemplate4 = new global::Microsoft.Maui.Controls.DataTemplate(CreateLoadingView);
SfPopup3.SetValue(global::Syncfusion.Maui.Popup.SfPopup.ContentTemplateProperty, DataTemplate4);
StackLayout2.Children.Add(SfPopup3);
this.SetValue(global::Microsoft.Maui.Controls.ContentPage.ContentProperty, StackLayout2);
}
}
