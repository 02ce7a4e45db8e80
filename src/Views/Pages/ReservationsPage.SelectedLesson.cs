/*
 * Produces the row template for the selected-lessons list. Each row shows a reservation's course
 * and lesson date in a padded stack, read through bindings named after the Reservation properties,
 * with a thin separator beneath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using ClubManagerPRO.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace ClubManagerPRO.Views.Pages;

[XamlFilePath("Views/Pages/ReservationsPage.xaml")]
public partial class ReservationsPage : ContentPage
{
    private ReservationsPageViewModel viewModel;
    private readonly IServiceProvider _services;

    private readonly HashSet<object> _expandedItems = new();

    // Template di una prenotazione: corso, data lezione e separatore
    private DataTemplate CreateSelectedLessonTemplate()
    {
        // FindResource runs each time a row is created, so a resource change later applies to rows
        // built afterwards.
        return new DataTemplate(() =>
        {
            var corsoLabel = new Label
            {
                Style = (Style?)FindResource("H3"),
                TextColor = (Color?)FindResource("Gray600"),
                Margin = new Thickness(0, 0, 0, 5)
            };
            // The path is only a property name, so it resolves against whatever object is the
            // row's binding context; nameof keeps it in step with a rename of Reservation.Corso.
            corsoLabel.SetBinding(Label.TextProperty, nameof(Reservation.Corso));

            var dataLezioneLabel = new Label
            {
                Style = (Style?)FindResource("H4Bold"),
                TextColor = (Color?)FindResource("Gray600"),
                Margin = new Thickness(0, 0, 0, 5)
            };
            dataLezioneLabel.SetBinding(Label.TextProperty, nameof(Reservation.DataLezione));

            var details = new VerticalStackLayout
            {
                Padding = new Thickness(20)
            };
            details.Children.Add(corsoLabel);
            details.Children.Add(dataLezioneLabel);

            // A one-unit box with only a background colour draws the divider; it is added to root
            // rather than to the padded details, so it spans the full row width.
            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color?)FindResource("Gray100")
            };

            // Details and separator stack vertically, so a row is as tall as the padded labels
            // plus one unit for the line.
            var root = new VerticalStackLayout();
            root.Children.Add(details);
            root.Children.Add(separator);
            return root;
        });
    }
}
