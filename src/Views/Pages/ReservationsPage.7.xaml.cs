using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services.Notifications;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using GroupedBookingsList = System.Collections.Generic.IList<ClubManagerPRO.ViewModels.Pages.BookingGroupViewModel>;
using BookingGroupVM = ClubManagerPRO.ViewModels.Pages.BookingGroupViewModel;
using ClubManagerPRO.Resources.Localization;
using ClubManagerPRO.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace ClubManagerPRO.Views.Pages;

[XamlFilePath("Views/Pages/ReservationsPage.xaml")]
public partial class ReservationsPage : ContentPage
{
    private ReservationsPageViewModel viewModel;
    private readonly IServiceProvider _services;

    private readonly HashSet<object> _expandedItems = new();
    private readonly IEmailSenderService _emailSenderService;


    public ReservationsPage(IServiceProvider serviceProvider, IEmailSenderService emailSenderService)
    {
        InitializeComponent();

        _emailSenderService = emailSenderService;

        var vm = serviceProvider.GetRequiredService<ReservationsPageViewModel>();
        BindingContext = viewModel = vm;

        this._services = serviceProvider;


        // VM_READY: eventi solo (NIENTE await, NIENTE chiamate al ViewModel)
        viewModel.BookingCancelled += OnBookingCancelled;
        // Handlers are attached before OnAppearingAsync starts so no event raised during the first
        // load is missed.
        viewModel.RequestCalendarBooking += OnBookConsumer;
        viewModel.BookConsumerConfirmedMessage += async (_, msg) =>
            await DisplayAlert("Prenotazione", msg ?? "Prenotazione confermata", "Ok");
        viewModel.BookingCancelError += async (_, err) =>
            await DisplayAlert(AppStrings.BookingCancellationTitle, err ?? AppStrings.GenericError, "Ok");



        // Carica i dati all'avvio
        _ = viewModel.OnAppearingAsync();
    }

    private async Task ShowPersonaliseEmailViewPopup()
    {
        try
        {
            await personaliseEmailPopup.ShowAsync();

        }
        catch (Exception ex)
        {
            // In caso di errore, mostra un messaggio alternativo
            await this.DisplayAlert("Errore", "Non è stato possibile aprire la pagina di invio Email.", "OK");
        }
    }

    private void OnBookingCancelled(object? sender, EventArgs e)
    {
        //AVVISA L'UTENTE CHE E' STATO CANCELLATA UNA PRENOTAZIONE DA PARTE DEL COACH
        NotifyReservactionCanceldByTheCoach();
    }

    /// <summary>
    /// async void: an exception from SendEmailAsync, or a null CurrentUser, is not observed by the
    /// event raiser.
    /// </summary>
    private async void NotifyReservactionCanceldByTheCoach()
    {
        var relatedUtente = UtenteLoggatoSingleton.Instance.CurrentUser;
        await _emailSenderService.SendEmailAsync(
            "Annullamento prenotazione",
            "La tua prenotazione è stata annullata dal coach.",
            relatedUtente.Email
    );
    }

    private async void OnBookConsumer(object? sender, ReservationsPageViewModel.BookingRequestArgs e)
    {
        // 1) Recupero Page “vera”
        var sourcePage = Application.Current?.MainPage
                         ?? Application.Current?.Windows?.FirstOrDefault()?.Page
                         ?? this;

        // A modal or navigation stack can nest, so this descends until the innermost visible page
        // is reached.
        while (sourcePage is NavigationPage np && np.CurrentPage != null)
            sourcePage = np.CurrentPage;

        // Detail is preferred over Flyout, falling back to the FlyoutPage itself.
        if (sourcePage is FlyoutPage fp)
            sourcePage = fp.Detail as Page ?? fp.Flyout as Page ?? fp;

        if (sourcePage is TabbedPage tp && tp.CurrentPage != null)
            sourcePage = tp.CurrentPage;

        // 2) Risoluzione servizio Page-aware
        Func<Type, object?>? resolve = null;
        var type = sourcePage.GetType();

        // The match is on the full type name string, so renaming or moving either page class
        // silently drops it into the branch where resolve stays null.
        if (type.FullName == "ClubManagerPRO.Views.Pages.ReservationsPage")
        {
            // in questa pagina: usa il campo privato _services senza toccare scope
            resolve = t => _services.GetService(t);
        }
        else if (type.FullName == "ClubManagerPRO.Views.Pages.ReservationsSchedulerPage")
        {
            try
            {
                // The null argument is passed as the request payload; only the reply carrying
                // Services is used, and when no recipient answers, HasValue is false and resolve
                // stays null.
                var act = WeakReferenceMessenger.Default.Send(new RequestServices(null!));
                var sp = act.HasValue ? act.Value.Services : null;
                if (sp != null) resolve = t => sp.GetService(t);
            }
            catch { /* ignore e lasceremo null */ }
        }


        // 3) Navigazione con factory 
        await Shell.Current.Navigation.PushModalAsync(
            new SelectBookingConsumersPage(e.Ore, e.Data, resolve));


    }

    // Template di una prenotazione: corso, data lezione e separatore
    private DataTemplate CreateReservationItemTemplate()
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

            var separator = new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = (Color?)FindResource("Gray100")
            };

            var root = new VerticalStackLayout();
            root.Children.Add(details);
            root.Children.Add(separator);
            return root;
        });
    }

    /// <summary>
    /// Page resources win over application resources; a key found in neither yields null, so the
    /// style or color stays unset.
    /// </summary>
    private object? FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value;

        return null;
    }
}
