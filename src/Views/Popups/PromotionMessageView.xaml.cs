namespace ClubManagerPRO.Views.Popups;

/// <summary>The body of the promotions page's message popup.</summary>
public partial class PromotionMessageView : ContentView
{
    public PromotionMessageView()
    {
        InitializeComponent();
    }
}
