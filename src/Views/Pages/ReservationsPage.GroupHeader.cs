/*
 * Supplies helpers that read and set the view model's popup flag, plus a factory for the
 * reservation list's group header template, where each header is a horizontal layout holding one
 * uppercase label showing the group's Key.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class ReservationsPage : ContentPage
{
    /// <summary>
    /// A null view model yields (false, false), otherwise (IsPopupOpen, true), so Y reports whether
    /// a view model was present.
    /// </summary>
    private static (bool X, bool Y) GetIsPopupOpen(ReservationsPageViewModel vm) => vm is null ? (false, false) : (vm.IsPopupOpen, true);
    private static void SetIsPopupOpen(ReservationsPageViewModel vm, bool value) { if (vm is not null) vm.IsPopupOpen = value; }
    private static object GetViewModel(ReservationsPageViewModel vm) => vm;

    private static DataTemplate CreateGroupHeaderTemplate() => new DataTemplate(() =>
    {
        var layout = new StackLayout { Orientation = StackOrientation.Horizontal };

        var label = new Label();
        label.SetBinding(Label.TextProperty, "Key");
        // The H2 style is applied only when the application defines it.
        if (Application.Current?.Resources.TryGetValue("H2", out var style) == true)
            label.Style = (Style)style;
        label.Margin = new Thickness(0, 5, 0, 10);
        label.TextTransform = TextTransform.Uppercase;
        // Only phones and tablets get a fixed height, while other idioms keep the label's measured
        // height.
        if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            label.HeightRequest = 18;
        else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            label.HeightRequest = 26;
        label.VerticalOptions = LayoutOptions.Center;
        label.HorizontalOptions = LayoutOptions.Start;

        layout.Children.Add(label);
        return layout;
    });
}
