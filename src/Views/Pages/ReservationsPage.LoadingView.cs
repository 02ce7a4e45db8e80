/*
 * Supplies the busy popup's content: a centred rounded frame, sized per device idiom, holding a
 * running busy indicator in the Primary colour with a translated "Loading" title.
 */
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Mvvm.Input;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class ReservationsPage : ContentPage
{
	private static DataTemplate CreateLoadingTemplate()
	{
		// The indicator stays 150 by 150 on every idiom, so on a tablet it sits inside a 300-unit
		// frame; the cast requires the Primary resource to hold a Color.
		return new DataTemplate(() => new Frame
		{
			HorizontalOptions = LayoutOptions.Center,
			VerticalOptions = LayoutOptions.Center,
			HeightRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
			WidthRequest = new OnIdiom<double> { Phone = 150, Tablet = 300 },
			CornerRadius = new OnIdiom<float> { Phone = 25, Tablet = 50 },
			Content = new SfBusyIndicator
			{
				HeightRequest = 150,
				WidthRequest = 150,
				IsRunning = true,
				IndicatorColor = (Color)Application.Current.Resources["Primary"],
				Title = (string)new TranslateExtension { Text = "Loading" }.ProvideValue(null)
			}
		});
	}
}
