/*
 * Code-behind for a XAML page that receives its view model through the constructor and makes it
 * the page's data-binding source.
 */
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Models;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class WodHistoryPage : ContentPage
{
	private readonly WodHistoryPageViewModel _wodHistoryPageViewModel;
	public WodHistoryPage(WodHistoryPageViewModel wodHistoryPageViewModel)
	{
		InitializeComponent();
		// Stores the view model in the field and sets it as BindingContext in one assignment.
		BindingContext = _wodHistoryPageViewModel = wodHistoryPageViewModel;
	}
}
