/*
 * Builds the page's XAML content, then makes the view model passed to the constructor the source
 * for its bindings.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages
{
	public partial class CalendarsPage : ContentPage
    {
        readonly CalendarsPageViewModel _calendarsPageViewModel;

        public CalendarsPage(CalendarsPageViewModel calendarsPageViewModel)
		{
			InitializeComponent();

			// The same instance is kept in the field and used for every binding on this page.
			BindingContext = _calendarsPageViewModel = calendarsPageViewModel;
		}
    }
}
