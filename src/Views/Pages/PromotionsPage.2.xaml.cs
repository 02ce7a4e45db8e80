using ClubManagerPRO.Toolkit;
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Views.Popups;

namespace ClubManagerPRO.Views.Pages
{
    public partial class PromotionsPage : ContentPage
    {
        /// <summary>
        /// Holds the bound view model so Decline can change it directly.
        /// </summary>
        private readonly PromotionsPageViewModel _promotionsPageViewModel;
        
        public PromotionsPage(PromotionsPageViewModel promotionsPageViewModel)
        {
            InitializeComponent();
            // Field and BindingContext share one instance, so setting IsPaymentsOpen here updates
            // the bound panel.
            BindingContext = _promotionsPageViewModel = promotionsPageViewModel;
        }

        private void Decline(object sender, EventArgs e)
        {
            // Closing the panel is all that happens. No payment step runs.
            _promotionsPageViewModel.IsPaymentsOpen = false;
        }
    }
}
