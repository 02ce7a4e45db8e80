/*
 * Builds the dashboard in code: a profile toolbar item, a profile panel that closes on tap, and
 * wrapping buttons that hand each shortcut's route to the bound show-page command.
 */
using ClubManagerPRO.Extensions;

namespace ClubManagerPRO.Views.Pages;

public partial class DashboardPage : ContentPage
{
    // Shortcut text key and route, in the order the dashboard shows them.
    static readonly (string Text, string Route)[] Shortcuts =
    {
        ("Calendar", "CalendarPage"),
        ("DrawerCorsi", "CoursesPage"),
        ("DrawerPrenotazioni", "ReservationsPage"),
        ("DrawerAbbonamenti", "SubscriptionsPage"),
        ("DrawerEventi", "EventsPage"),
        ("DrawerPromozioni", "PromotionsPage"),
        ("DrawerNews", "NewsPage"),
        ("DrawerWod", "DailyWodPage"),
    };

    void InitializeComponent()
    {
        BindTitle(null);

        var profileItem = new ToolbarItem { Text = new TranslateExtension { Text = "UserInfo" }.ProvideValue(null) };
        profileItem.Clicked += ShowProfile;
        ToolbarItems.Add(profileItem);

        var profilePanel = new VerticalStackLayout { Padding = new Thickness(20, 10) };
        foreach (var path in new[] { "UserInfo._Anagrafica", "UserInfo.Email", "UserInfo.CodiceFiscale", "UserInfo.TipoUtente" })
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            profilePanel.Children.Add(label);
        }
        BindProfileVisibility(profilePanel, null);
        profilePanel.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = new Command(() => _dashboardPageViewModel.IsProfileOpen = false)
        });

        var shortcuts = new FlexLayout { Wrap = Microsoft.Maui.Layouts.FlexWrap.Wrap, Padding = new Thickness(10) };
        foreach (var (text, route) in Shortcuts)
        {
            var button = new Button
            {
                Text = new TranslateExtension { Text = text }.ProvideValue(null),
                CommandParameter = route,
                Margin = new Thickness(5)
            };
            BindShowPageCommand(button, null);
            if (route == "CalendarPage")
                BindCalendarsVisibility(button, null);
            shortcuts.Children.Add(button);
        }

        Content = new ScrollView { Content = new VerticalStackLayout { Children = { (View)UserInfoTemplate().CreateContent(), profilePanel, shortcuts } } };
    }
}
