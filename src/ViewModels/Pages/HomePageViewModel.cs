/*
 * Page view model with no state or behavior beyond BaseViewModel.
 */
namespace ClubManagerPRO.ViewModels.Pages
{
    public class HomePageViewModel : BaseViewModel
    {
        public HomePageViewModel()
        {
        }
    }
}
