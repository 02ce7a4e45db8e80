/*
 * A MAUI page that builds its XAML layout and binds it to the view model passed in.
 */
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Controls;

namespace ClubManagerPRO.Views.Pages;

public partial class InfoPalestraPage : ContentPage
{
    private readonly InfoPalestraPageViewModel _infoPalestraPageViewModel;
    public InfoPalestraPage(InfoPalestraPageViewModel infoPalestraPageViewModel)
	{
		InitializeComponent();
		// XAML bindings on this page resolve against this view model.
		BindingContext = _infoPalestraPageViewModel = infoPalestraPageViewModel;
    }
}
