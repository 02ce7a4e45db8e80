/*
 * Builds in code the item template for one lesson day in the planning list. Each item shows the
 * lesson date as weekday and short date, a clock icon beside the bound times text, and a divider
 * line. Styles and colors are looked up first in the page's resources, then in the application's.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ClubManagerPRO.Extensions;
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
	private List<string> methodsList = new List<string>();

	private bool _isExecuting;

	public string VMPath { get; }

	/// <summary>
	/// Returns null when neither dictionary holds the key, so the casts at the call sites yield a
	/// null style or color.
	/// </summary>
	private object GetStaticResource(string key)
	{
		if (Resources != null && Resources.TryGetValue(key, out object value))
		{
			return value;
		}
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object appValue))
		{
			return appValue;
		}
		return null;
	}

	private DataTemplate CreatePlanningDayTemplate()
	{
		// The factory runs once per displayed item, so each item gets its own controls, bound to
		// that item's binding context.
		return new DataTemplate(() =>
		{
			VerticalStackLayout root = new VerticalStackLayout();

			VerticalStackLayout content = new VerticalStackLayout
			{
				Padding = new Thickness(20)
			};

			Label dayLabel = new Label
			{
				Style = (Style)GetStaticResource("H4Bold")
			};
			// The date fills both placeholders, giving the weekday name followed by the culture's
			// short date.
			dayLabel.SetBinding(Label.TextProperty, new Binding("DataLezione", stringFormat: "{0:dddd} {0:d}"));
			dayLabel.TextColor = (Microsoft.Maui.Graphics.Color)GetStaticResource("Gray600");
			dayLabel.Margin = new Thickness(0, 0, 0, 5);
			content.Children.Add(dayLabel);

			HorizontalStackLayout timesRow = new HorizontalStackLayout();

			Label clockIcon = new Label
			{
				Text = "\uF017",
				TextColor = (Microsoft.Maui.Graphics.Color)GetStaticResource("Gray900"),
				Style = (Style)GetStaticResource("InfoIconH5")
			};
			timesRow.Children.Add(clockIcon);

			Label timesLabel = new Label
			{
				Style = (Style)GetStaticResource("H5")
			};
			timesLabel.SetBinding(Label.TextProperty, new Binding("_Orari", BindingMode.OneWay));
			timesLabel.TextColor = (Microsoft.Maui.Graphics.Color)GetStaticResource("Gray900");
			timesRow.Children.Add(timesLabel);

			content.Children.Add(timesRow);
			root.Children.Add(content);

			BoxView separator = new BoxView
			{
				HeightRequest = 1,
				BackgroundColor = (Microsoft.Maui.Graphics.Color)GetStaticResource("Gray100")
			};
			root.Children.Add(separator);

			return root;
		});
	}
}
