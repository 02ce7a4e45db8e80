/*
 * Builds a template for a centered title label bound to the view model's TitleMsg, taking its
 * style and color from page resources, then application resources.
 */
using ClubManagerPRO.ViewModels.Pages;

#region usings

using ClubManagerPRO.Extensions;

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

#endregion

namespace ClubManagerPRO.Views.Pages
{
    public partial class PromotionsPage : ContentPage
    {
        private DataTemplate CreateTitleMsgTemplate()
        {
            return new DataTemplate(() =>
            {
                var titleLabel = new Label
                {
                    Style = (Style)FindPageResource("H3Bold"),
                    TextColor = (Color)FindPageResource("Gray900"),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The path resolves against whatever binding context the created label receives.
                titleLabel.SetBinding(Label.TextProperty, nameof(PromotionsPageViewModel.TitleMsg));
                return titleLabel;
            });
        }

        private object FindPageResource(string key)
        {
            // Page resources are checked first, so they override application entries with the same
            // key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // A key found in neither dictionary yields null, which the casts above pass through.
            return null;
        }
    }
}
