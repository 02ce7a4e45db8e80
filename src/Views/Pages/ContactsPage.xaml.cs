/*
 * Binds the injected view model and, when it has a location, centres the map there with a pin;
 * otherwise the map is hidden.
 */
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;
using Map = Microsoft.Maui.Controls.Maps.Map;

namespace ClubManagerPRO.Views.Pages;

public partial class ContactsPage : ContentPage
{
    private readonly ContactsPageViewModel _contactsPageViewModel;

    public ContactsPage(ContactsPageViewModel contactsPageViewModel)
    {
        InitializeComponent();
        BindingContext = _contactsPageViewModel = contactsPageViewModel;

        if (contactsPageViewModel.HasLocation)
        {
            // The span is 0.01 degrees each way, roughly a kilometre across.
            MapSpan mapSpan = new(contactsPageViewModel.Location, 0.01, 0.01);
            Pin pin = new()
            {
                Label = _contactsPageViewModel.GymInfo.NomePalestra,
                Address = _contactsPageViewModel.Address,
                Type = PinType.Place,
                Location = contactsPageViewModel.Location
            };
            map.MoveToRegion(mapSpan);
            map.Pins.Add(pin);
        }
        else
        {
            // With no location there is nothing to show, so the map is hidden.
            map.IsVisible = false;
        }
    }
}
