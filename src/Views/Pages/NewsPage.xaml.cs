/*
 * Builds a page's XAML layout and binds it to the supplied news view model.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class NewsPage : ContentPage
{
	private readonly NewsPageViewModel _newsPageViewModel;

	public NewsPage(NewsPageViewModel newsPageViewModel)
	{
		InitializeComponent();
		// One assignment stores the view model and makes it the target of the page's XAML
		// bindings.
		BindingContext = _newsPageViewModel = newsPageViewModel;
	}
}
