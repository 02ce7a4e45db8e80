/*
 * Builds the page's XAML interface, then binds it to the view model passed to the constructor.
 */
using ClubManagerPRO.ViewModels.Details;
using Microsoft.Maui.Controls;

namespace ClubManagerPRO.Views.Details;

public partial class WodDetailPage : ContentPage
{
    private readonly WodDetailPageViewModel _wodDetailPageViewModel;

    public WodDetailPage(WodDetailPageViewModel wodDetailPageViewModel)
	{
		InitializeComponent();

        // One assignment both keeps the view model in the field and makes it the data source for
        // XAML bindings.
        BindingContext = _wodDetailPageViewModel = wodDetailPageViewModel;
    }
}
