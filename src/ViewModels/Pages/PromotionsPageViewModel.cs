/*
 * Runs the promotions page: it loads promotions and subscription typologies, works out discounted
 * prices, and turns each promotion into a display item that says whether it can be bought now or
 * is already being processed. Buy records the chosen promotion in SelectedPromotion.
 * ShowPaymentModal then opens the payment page with that promotion's price. When a PaymentInfo
 * message arrives, SavePayment stores a subscription and discount for SelectedPromotion and
 * reloads the list. Buy must therefore run before the other two, since both read
 * SelectedPromotion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json.Linq;
using Realms;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class PromotionsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Local Realm instance, read only for Revenue records, whose Trasferito flag marks purchases
    /// still in progress.
    /// </summary>
    private readonly Realm realm;
    /// <summary>
    /// Set once in the constructor. It is true only when GymInfo exists, its payments flag is on,
    /// demo mode is off, and at least one of the PayPal or Stripe keys is non-empty.
    /// </summary>
    private readonly bool hasPayments;
    /// <summary>
    /// Holds the last list loaded by Appearing, and Buy looks up the chosen promotion here by id,
    /// so Appearing has to have run first.
    /// </summary>
    private List<Promotion> promotions;

    [ObservableProperty] private ObservableCollection<CommunicationViewModel> _promotionsList = [];

    [ObservableProperty] private Promotion _selectedPromotion;
    [ObservableProperty] private bool _isPaymentsOpen;
    [ObservableProperty] private string _confirmPayment;
    [ObservableProperty] private bool _hasPayPal;
    [ObservableProperty] private bool _hasCreditCard;

    [ObservableProperty] private string _titleMsg;
    [ObservableProperty] private string _textMsg;

    public PromotionsPageViewModel()
    {
        Title = AppResources.DrawerPromozioni.ToUpper();
        realm = RealmService.GetRealm();
        hasPayments = App.GymInfo != null && App.GymInfo.FlagPagamenti && !App.GymInfo.IsDemoMode && (!string.IsNullOrEmpty(App.GymInfo.PayPalClientId) || !string.IsNullOrEmpty(App.GymInfo.StripePublishableKey));
        HasPayPal = !string.IsNullOrEmpty(App.GymInfo?.PayPalClientId);
        HasCreditCard = !string.IsNullOrEmpty(App.GymInfo?.StripePublishableKey);
        // Any PaymentInfo sent on the default messenger while this instance lives is handled by
        // SavePayment, and the messenger holds the recipient only weakly.
        WeakReferenceMessenger.Default.Register<PaymentInfo>(this, SavePayment);
    }

    [RelayCommand]
    private async Task Appearing()
    {
        try
        {
            // The collection is replaced, not cleared, so the reload at the end of SavePayment
            // starts empty instead of appending duplicates.
            PromotionsList = [];
            promotions = await DataService.GetPromotionsAsync();
            var subscriptionsTypologies = await DataService.GetSubscriptionTypologiesAsync(false);
            // Any Revenue row whose Trasferito is false counts as a pending purchase of its
            // subscription typology.
            var payments = realm.All<Revenue>().ToList();
            // The items are added through the dispatcher because PromotionsList is bound to the
            // UI; Dispatch only queues the work, so the await can finish before the loop runs.
            await Task.Run(() => { Application.Current?.Dispatcher.Dispatch(() =>
            {
                var hundredPercent = 100;
                foreach (var promotion in promotions)
                {
                    if (promotion.IdTipoAbbonamento is not null && promotion.Sconto is not null)
                    {
                        var subscriptionTypology = subscriptionsTypologies.FirstOrDefault(x => x.IdTipoAbbonamento == promotion.IdTipoAbbonamento);
                        // Sconto is a percentage off the typology's Importo: an Importo of 50 with
                        // Sconto 20 gives 50 - 50 * 20 / 100 = 40. The computed price is written
                        // back onto the Promotion, so Buy and SavePayment read the discounted
                        // value; a typology missing from the list leaves no price.
                        promotion.Prezzo = subscriptionTypology?.Importo - (subscriptionTypology?.Importo * (decimal)promotion.Sconto / hundredPercent);
                    }
                    // HasPrice and InProcessing cannot both be true. For example, a promotion
                    // priced 40 whose typology has an untransferred Revenue gets HasPrice false
                    // and InProcessing true.
                    PromotionsList.Add(new CommunicationViewModel
                    {
                        Id = promotion.IdPromozione,
                        Titolo = promotion.Titolo,
                        Foto = promotion.Foto,
                        Data = $"{promotion.DataInizio:d} - {promotion.DataFine:d}",
                        Descrizione = promotion.Descrizione,
                        Prezzo = promotion.Prezzo,
                        IdTipoAbbonamento = promotion.IdTipoAbbonamento,
                        IsDescVisible = false,
                        IconDescButton = "〉",
                        HasPrice = hasPayments && promotion.Prezzo is not null && promotion.Prezzo > 0 && promotion.IdTipoAbbonamento is not null && !payments.Any(p => p.IdTipoAbbonamento == promotion.IdTipoAbbonamento && !p.Trasferito),
                        InProcessing = payments.Any(p => p.IdTipoAbbonamento == promotion.IdTipoAbbonamento && !p.Trasferito)
                    });
                }
            });});
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    private void Tap(CommunicationViewModel c)
    {
        Application.Current?.Dispatcher.Dispatch(() =>
        {
            c.IsDescVisible = !c.IsDescVisible;
            // The expanded state shows an icon-font glyph and the collapsed state shows the plain
            // angle character.
            c.IconDescButton = c.IsDescVisible ? "\uF078" : "〉";
        });
    }

    [RelayCommand]
    private void Buy(CommunicationViewModel c)
    {
        IsPaymentsOpen = true;
        ConfirmPayment = AppResources.Buy + " " + AppResources.Subscription;
        // First finds the match by Id, so the item must come from the most recently loaded
        // promotions list.
        SelectedPromotion = promotions.First(p => p.IdPromozione == c.Id);
    }

    [RelayCommand]
    private void ShowPaymentModal(string paymentType)
    {
        // Prezzo.Value needs a price, which HasPrice guarantees for the items offered for
        // purchase; IsSubscription false sends the result into SavePayment's promotion branch.
        var parameters = new Dictionary<string, object>
        {
            { "PaymentDetails", new PaymentDetails { TipoPagamento = paymentType, ImportoDovuto = SelectedPromotion.Prezzo.Value, Nome = SelectedPromotion.Titolo, IsSubscription = false } }
        };
        // Navigation is started without being awaited, and the result comes back later as a
        // PaymentInfo message.
        Shell.Current.GoToAsync("PaymentModalPage", true, parameters);
    }
    
    [RelayCommand]
    private void InProcessing()
    {
        TitleMsg = AppResources.Warning;
        TextMsg = AppResources.InProcessingMsg;
        IsPopupOpen = true;
    }

    [RelayCommand]
    private void OkBtn()
    {
        IsPopupOpen = false;
    }

    /// <summary>
    /// Declared async void because it is a messenger callback, so no caller observes its
    /// completion.
    /// </summary>
    private async void SavePayment(object recipient, PaymentInfo message)
    {
        IsBusy = true;
        await Task.Delay(500);
        try
        {
            // Only non-subscription payments are saved here; a subscription payment just closes
            // the panel and reloads.
            if (!message.IsSubscription)
            {
                var subscription = new Subscription
                {
                    Nome = SelectedPromotion.Titolo,
                    ImportoDovuto = SelectedPromotion.Prezzo.Value,
                    IdTipoAbbonamento = SelectedPromotion.IdTipoAbbonamento.Value
                };
                // When Sconto is null, the price is sent as the discount value, so a promotion
                // with Prezzo 30 and no Sconto sends 30.
                var discount = new Discounts
                {
                    PromotionDetails = new JObject{ new JProperty("id_promozione", SelectedPromotion.IdPromozione), new JProperty("sconto_promozione", SelectedPromotion.Sconto ?? (float)SelectedPromotion.Prezzo.Value) }
                };

                await DataService.SavePayment(message.TransactionId, message.PaymentMethod, subscription, null, discount);
            }
        }
        catch (HttpRequestException)
        {
            // The warning popup is shown through the dispatcher after a short delay, because
            // UI-bound properties are set there.
            await Task.Run(() => { Application.Current?.Dispatcher.Dispatch(async () =>
            {
                await Task.Delay(500);
                TitleMsg = AppResources.Warning;
                TextMsg = AppResources.PayErrorMsg2;
                IsPopupOpen = true;
            });});
        }
        finally
        {
            // These steps run whether the save succeeds or fails: the busy flag clears, the
            // payment panel closes, and Appearing recomputes HasPrice and InProcessing from the
            // current Revenue records.
            IsBusy = false;
            IsPaymentsOpen = false;
            await Appearing();
        }
    }
    
}
