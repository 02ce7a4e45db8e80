/*
 * Binds the page to an injected promotions view model, clears that model's payments flag on
 * decline, and creates promotion cards and popup content.
 */
using ClubManagerPRO.ViewModels.Pages;
using ClubManagerPRO.Views.Popups;

namespace ClubManagerPRO.Views.Pages
{
    public partial class PromotionsPage : ContentPage
    {
        private readonly PromotionsPageViewModel _promotionsPageViewModel;
        
        public PromotionsPage(PromotionsPageViewModel promotionsPageViewModel)
        {
            InitializeComponent();
            // The same instance serves as binding context and as the field Decline writes to, so
            // bound views see the change.
            BindingContext = _promotionsPageViewModel = promotionsPageViewModel;
        }

        private void Decline(object sender, EventArgs e)
        {
            _promotionsPageViewModel.IsPaymentsOpen = false;
        }

        /// <summary>
        /// The promotion card finds the page under the name "this", as the page's XAML named it.
        /// </summary>
        private object CreatePromotionItem()
        {
            var scope = new Microsoft.Maui.Controls.Internals.NameScope();
            ((Microsoft.Maui.Controls.Internals.INameScope)scope).RegisterName("this", this);
            // Each call makes a fresh scope, so every card gets its own.
            return new PromotionCard { _scope0 = scope }.LoadDataTemplate();
        }

        private object CreatePromotionPopupContent() => new PromotionMessageView();
    }
}
