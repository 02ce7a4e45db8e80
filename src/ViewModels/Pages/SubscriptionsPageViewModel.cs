/*
 * Loads the member's own subscriptions and the subscription types on sale. It applies the user's
 * two percentage discounts to each and decides per item whether a pay button or an "in processing"
 * state is shown. The results go into a two-slot collection, one slot per tab. Buy and Renew store
 * SelectedSubscription and open the payment panel; ShowPaymentModal then either saves an at-venue
 * payment directly or navigates to the payment page, whose result returns as a PaymentInfo
 * message. SavePayment posts that payment for SelectedSubscription and then reruns Init, which
 * rebuilds both lists and shows a warning if the post failed with an HTTP error.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Devices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Realms;
using System.Collections.ObjectModel;
using System.Net.Http;
using Application = Microsoft.Maui.Controls.Application;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class SubscriptionsPageViewModel : BaseViewModel
{
    /// <summary>
    /// Local database read by Init for stored Revenue records; an untransferred record for a type
    /// blocks new payments for that type and marks it as in processing.
    /// </summary>
    private readonly Realm realm;
    /// <summary>
    /// Computed once in the constructor: payments need GymInfo present, the payments flag on, demo
    /// mode off, and at least one of a PayPal client id or a Stripe key. Later changes to GymInfo
    /// are not picked up by this view model.
    /// </summary>
    private readonly bool hasPayments;

    /// <summary>
    /// Slot 0 holds the member's subscriptions and slot 1 the purchasable types; Init replaces the
    /// slots' contents and keeps the collection object itself.
    /// </summary>
    [ObservableProperty]
    private ObservableCollection<List<Subscription>> _subscriptionList = new()
    {
        new(),
        new()
    };

    /// <summary>
    /// Working lists that Init recreates on every run before copying them into the two slots.
    /// </summary>
    private List<Subscription> Subscriptions = new();
    private List<Subscription> SubscriptionsTypeList = new();
    /// <summary>
    /// Set by SavePayment on an HTTP failure, then read and reset by the next Init, which turns it
    /// into a warning popup.
    /// </summary>
    private bool error;

    [ObservableProperty]
    private Subscription _selectedSubscription;

    [ObservableProperty]
    private bool _isPaymentsOpen;

    [ObservableProperty]
    private bool _hasPayPal;

    [ObservableProperty]
    private bool _hasCreditCard;

    [ObservableProperty]
    private string _confirmPayment;

    /// <summary>
    /// Half the screen width in device-independent units after a 20-unit margin, e.g. 1080 px at
    /// density 2.75 gives 392.7 - 20 = 372.7, halved to 186.
    /// </summary>
    [ObservableProperty]
    private int _columWidth;

    [ObservableProperty]
    private Thickness _columMargin = new(0);

    public SubscriptionsPageViewModel()
    {
        Title = AppResources.DrawerAbbonamenti.ToUpper();
        realm = RealmService.GetRealm();
        hasPayments = App.GymInfo != null && App.GymInfo.FlagPagamenti && !App.GymInfo.IsDemoMode && (!string.IsNullOrEmpty(App.GymInfo.PayPalClientId) || !string.IsNullOrEmpty(App.GymInfo.StripePublishableKey));
        HasPayPal = !string.IsNullOrEmpty(App.GymInfo?.PayPalClientId);
        HasCreditCard = !string.IsNullOrEmpty(App.GymInfo?.StripePublishableKey);
        ColumWidth = Convert.ToInt32((DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density - 20) / 2);

        // Registration is by weak reference, so this instance receives PaymentInfo messages only
        // while it is still alive.
        WeakReferenceMessenger.Default.Register<PaymentInfo>(this, SavePayment);
    }

    public async Task Init()
    {
        try
        {
            Subscriptions = new();
            SubscriptionsTypeList = new();

            // With subscriptions disabled, slot 0 stays empty and no purchasable type is blocked
            // by an existing active or pending subscription.
            if (App.GymInfo.FlagAbbonamenti)
            {
                var subscriptions = await DataService.GetSubscriptionsAsync();
                Subscriptions = new(subscriptions);
            }

            List<SubscriptionTypologies> subscriptionsTypologies = await DataService.GetSubscriptionTypologiesAsync(false);
            if (subscriptionsTypologies != null)
            {
                subscriptionsTypologies = subscriptionsTypologies.Where(s => s.FlagVisibileApp).ToList();
                // Snapshot of all local revenues, taken once and used for both the HasPayments and
                // InProcessing checks of every item.
                var payments = realm.All<Revenue>().ToList();

                // The build runs on the UI thread through Dispatch, which queues the work and
                // returns, so this await ends once the work is queued, not when the lists are
                // filled.
                await Task.Run(() =>
                {
                    Application.Current?.Dispatcher.Dispatch(() =>
                    {
                        foreach (var subscription in Subscriptions)
                        {
                            SetSubscriptionTypeInfo(subscription);

                            // Importo scontato
                            var hasDiscountBeforeApply = false;
                            // The two discounts compound: an amount of 100 with Sconto 10 and
                            // ScontoPercentuale 20 becomes 90 and then 72, not 70.
                            decimal totalDiscountedAmount = subscription.ImportoDovuto;
                            if (App.UserDetails.Sconto != null && App.UserDetails.Sconto > 0)
                            {
                                totalDiscountedAmount = totalDiscountedAmount - totalDiscountedAmount * (decimal)App.UserDetails.Sconto.Value / 100;
                                hasDiscountBeforeApply = true;
                            }
                            if (App.UserDetails.ScontoPercentuale != null && App.UserDetails.ScontoPercentuale > 0)
                            {
                                totalDiscountedAmount = totalDiscountedAmount - totalDiscountedAmount * (decimal)App.UserDetails.ScontoPercentuale.Value / 100;
                                hasDiscountBeforeApply = true;
                            }

                            // Importo keeps the undiscounted amount, shown struck through when a
                            // discount applies, while ImportoDovuto becomes the amount to pay.
                            subscription.Importo = subscription.ImportoDovuto;
                            subscription.ImportoDovuto = totalDiscountedAmount;

                            subscription.HasStato = true;
                            subscription.HasDate = true;
                            subscription.IsSubscription = true;

                            // A pay button is allowed only when payments are enabled, the state is
                            // not Pending, the item is visible in the app, the discounted amount
                            // is positive, its type is not archived, it is the only subscription
                            // of its type in the list, and no untransferred revenue exists for the
                            // type.
                            subscription.HasPayments = hasPayments && subscription.Stato != (int)Constants.StateSubscription.Pending && subscription.FlagVisibileApp && subscription.ImportoDovuto > 0 && !subscription.TipoStipulaArchiviata
                                && Subscriptions.Where(s => s.IdTipoAbbonamento == subscription.IdTipoAbbonamento).Count() <= 1
                                && !payments.Any(p => p.IdTipoAbbonamento == subscription.IdTipoAbbonamento && !p.Trasferito);
                            // The same untransferred-revenue test that blocks HasPayments sets
                            // this flag, so it can only be true for items without a pay button.
                            subscription.InProcessing = payments.Any(p => p.IdTipoAbbonamento == subscription.IdTipoAbbonamento && !p.Trasferito);

                            // Items with an instalment (Rata) offer to pay that instalment; all
                            // others offer a renewal.
                            subscription.RinnovaLbl = (subscription.Rata != null ? AppResources.Pay + " " + AppResources.Installment : AppResources.Renew);
                            // A member in default gets the default label whatever the state;
                            // otherwise the state number indexes the label table.
                            subscription.StatoLbl = subscription.FlagMoroso ? AppResources.InDefault : Constants.StatiAbbonamento[subscription.Stato];

                            // Zero or more residual entries are shown as a count, e.g. "0" plus
                            // the entries label; only a negative count falls back to the expiry
                            // date.
                            subscription.Dettaglio = subscription.NumeroLezioniResidue >= 0 ? $"{subscription.NumeroLezioniResidue} {AppResources.ResidualEntries}" : $"{AppResources.ExpirationDate} {subscription.DataFine:d}";
                            subscription.HasDiscount = hasDiscountBeforeApply;
                            subscription.DiscountTD = hasDiscountBeforeApply ? TextDecorations.Strikethrough : TextDecorations.None;
                            subscription.HasUserDiscount = App.UserDetails.Sconto != null && App.UserDetails.Sconto > 0;
                            subscription.Sconto = App.UserDetails.Sconto;
                            subscription.HasUserTypeDiscount = App.UserDetails.ScontoPercentuale != null && App.UserDetails.ScontoPercentuale > 0;
                            subscription.ScontoPercentuale = App.UserDetails.ScontoPercentuale;
                            subscription.TipoUtente = App.UserDetails.TipoUtente;

                            // The defaulting colour sits at index 4 of the colour key table; if
                            // the resource key is missing the colour is left as it was.
                            if (Application.Current.Resources.TryGetValue(Constants.ColoriStatoAbbonamento[subscription.FlagMoroso ? 4 : subscription.Stato], out var color))
                            {
                                subscription.Colore = (Microsoft.Maui.Graphics.Color)color;
                            }
                        }

                        // Each visible type becomes a new Subscription row with IsNotSubscription
                        // set, priced with the same compounding discounts.
                        foreach (var subscriptionTypology in subscriptionsTypologies)
                        {
                            // Importo scontato
                            var hasDiscount = false;
                            decimal totalDiscountedAmount = (decimal)subscriptionTypology.Importo;
                            if (App.UserDetails.Sconto != null && App.UserDetails.Sconto > 0)
                            {
                                totalDiscountedAmount = totalDiscountedAmount - totalDiscountedAmount * (decimal)App.UserDetails.Sconto.Value / 100;
                                hasDiscount = true;
                            }
                            if (App.UserDetails.ScontoPercentuale != null && App.UserDetails.ScontoPercentuale > 0)
                            {
                                totalDiscountedAmount = totalDiscountedAmount - totalDiscountedAmount * (decimal)App.UserDetails.ScontoPercentuale.Value / 100;
                                hasDiscount = true;
                            }

                            // A type can be bought only with payments enabled and a positive list
                            // price, when the member has no Active or Pending subscription of that
                            // type and no untransferred revenue for it; HasDate is true only when
                            // a category name exists to show as detail.
                            var subscription = new Subscription
                            {
                                FlagAbbonamento = subscriptionTypology.Abbonamento,
                                FlagServizio = subscriptionTypology.Servizio,
                                FlagIscrizione = subscriptionTypology.Iscrizione,
                                Nome = subscriptionTypology.Nome,
                                Importo = (decimal)subscriptionTypology.Importo,
                                ImportoDovuto = totalDiscountedAmount,
                                IdTipoAbbonamento = subscriptionTypology.IdTipoAbbonamento,
                                HasStato = false,
                                HasDate = !string.IsNullOrEmpty(subscriptionTypology.NomeCategoria),
                                Dettaglio = subscriptionTypology.NomeCategoria,
                                IsNotSubscription = true,
                                HasPayments = hasPayments && (subscriptionTypology.Importo > 0) && !Subscriptions.Any(s => s.IdTipoAbbonamento == subscriptionTypology.IdTipoAbbonamento && (s.Stato == (int)Constants.StateSubscription.Active || s.Stato == (int)Constants.StateSubscription.Pending)) && !payments.Any(p => p.IdTipoAbbonamento == subscriptionTypology.IdTipoAbbonamento && !p.Trasferito),
                                InProcessing = payments.Any(p => p.IdTipoAbbonamento == subscriptionTypology.IdTipoAbbonamento && !p.Trasferito),
                                HasDiscount = hasDiscount,
                                DiscountTD = hasDiscount ? TextDecorations.Strikethrough : TextDecorations.None,
                                HasUserDiscount = App.UserDetails.Sconto != null && App.UserDetails.Sconto > 0,
                                Sconto = App.UserDetails.Sconto,
                                HasUserTypeDiscount = App.UserDetails.ScontoPercentuale != null && App.UserDetails.ScontoPercentuale > 0,
                                ScontoPercentuale = App.UserDetails.ScontoPercentuale,
                                TipoUtente = App.UserDetails.TipoUtente,
                            };

                            SetSubscriptionTypeInfo(subscription);
                            SubscriptionsTypeList.Add(subscription);
                        }

                        // Both slots are set only after both lists are built, so each tab receives
                        // a complete list.
                        SubscriptionList[0] = Subscriptions;
                        SubscriptionList[1] = SubscriptionsTypeList;
                    });
                });
            }
            else
            {
                // A null typology result empties both lists in place, so the collection keeps
                // its two entries for the next load.
                SubscriptionList[0] = SubscriptionList[1] = new();
            }

            if (error)
            {
                error = false;
                await Task.Run(() =>
                {
                    Application.Current?.Dispatcher.Dispatch(async () =>
                    {
                        // The warning popup appears half a second after the dispatched work
                        // starts.
                        await Task.Delay(500);
                        TitleMsg = AppResources.Warning;
                        TextMsg = AppResources.PayErrorMsg2;
                        IsPopupOpen = true;
                    });
                });
            }
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Stores the tapped item, which ShowPaymentModal and SavePayment both read, and opens the
    /// payment panel with a buy caption.
    /// </summary>
    [RelayCommand]
    void Buy(Subscription s)
    {
        IsPaymentsOpen = true;
        ConfirmPayment = AppResources.Buy + " " + AppResources.Subscription;
        SelectedSubscription = s;
    }

    [RelayCommand]
    void Renew(Subscription s)
    {
        IsPaymentsOpen = true;
        ConfirmPayment = AppResources.Renew + " " + AppResources.Subscription;
        // Paying an instalment changes the selected item in place: the amount due becomes the
        // instalment's gross amount and its due date is appended to the name, once. These changes
        // last until Init rebuilds the list.
        if (s.Rata != null)
        {
            s.ImportoDovuto = s.Rata.ImportoLordo;
            var installment = $" - {AppResources.Installment} {s.Rata.DataPrevisionePagamento:d}";
            if (!s.Nome.EndsWith(installment))
                s.Nome += installment;
        }
        SelectedSubscription = s;
    }

    /// <summary>
    /// Shows a warning popup instead of a payment panel for items whose earlier payment is still
    /// untransferred.
    /// </summary>
    [RelayCommand]
    void InProcessing()
    {
        TitleMsg = AppResources.Warning;
        TextMsg = AppResources.InProcessingMsg;
        IsPopupOpen = true;
    }

    /// <summary>
    /// For "sede" the payment is saved at once as method 1 with no transaction id and no
    /// navigation; any other type opens PaymentModalPage with the selected item's name and amount
    /// due, without awaiting the navigation.
    /// </summary>
    [RelayCommand]
    void ShowPaymentModal(string paymentType)
    {
        if (paymentType.Equals("sede"))
        {
            var paymentInfo = new PaymentInfo
            {
                IsSubscription = true,
                PaymentMethod = 1,
                TransactionId = null
            };
            SavePayment(null, paymentInfo);
            return;
        }

        var navigationParameter = new Dictionary<string, object>
        {
            { "PaymentDetails", new PaymentDetails {
                    TipoPagamento = paymentType,
                    ImportoDovuto = SelectedSubscription.ImportoDovuto,
                    Nome = SelectedSubscription.Nome,
                    IsSubscription = true
                }
            },
        };
        Shell.Current.GoToAsync("PaymentModalPage", true, navigationParameter);
    }

    [RelayCommand]
    void OkBtn()
    {
        IsPopupOpen = false;
    }

    /// <summary>
    /// Flags are tested in order abbonamento, servizio, iscrizione, so the first true flag picks
    /// the icon, font and type name, with iscrizione added as a suffix to the first two; if all
    /// three are false the fields are left untouched.
    /// </summary>
    public static void SetSubscriptionTypeInfo(Subscription subscription)
    {
        if (subscription.FlagAbbonamento)
        {
            subscription.IconaTipo = (subscription.FlagIscrizione ? "\uE01D" : "\uF2BB");
            subscription.FontTipo = (subscription.FlagIscrizione ? "FontAwesome6ProCustom" : "FontAwesome6ProThin");
            subscription.NomeTipo = AppResources.Membership + (subscription.FlagIscrizione ? "/" + AppResources.Membership2 : string.Empty);
        }
        else if (subscription.FlagServizio)
        {
            subscription.IconaTipo = (subscription.FlagIscrizione ? "\uE01C" : "\uF47B");
            subscription.FontTipo = (subscription.FlagIscrizione ? "FontAwesome6ProCustom" : "FontAwesome6ProThin");
            subscription.NomeTipo = AppResources.Service + (subscription.FlagIscrizione ? "/" + AppResources.Membership2 : string.Empty);
        }
        else if (subscription.FlagIscrizione)
        {
            subscription.IconaTipo = "\uE01E";
            subscription.FontTipo = "FontAwesome6ProCustom";
            subscription.NomeTipo = AppResources.Membership2;
        }
    }

    /// <summary>
    /// Shifts the tab indicator by one column width per index, e.g. index 1 with a width of 186
    /// gives a left margin of 186.
    /// </summary>
    public void TabViewSelectionChanged(int index)
    {
        ColumMargin = new Thickness(index * ColumWidth, 0, 0, 0);
    }

    /// <summary>
    /// Runs as a messenger handler or directly from ShowPaymentModal; only messages with
    /// IsSubscription set are saved, and every call ends by closing the panel and reloading through
    /// Init.
    /// </summary>
    private async void SavePayment(object recipient, PaymentInfo message)
    {
        IsBusy = true;
        await Task.Delay(500);
        try
        {
            if (message.IsSubscription)
            {

                Discounts discounts = null;
                // Discount details are sent only when the selected item was shown with a discount;
                // each part is filled only if that discount applied.
                if (SelectedSubscription.HasDiscount)
                {
                    discounts = new Discounts();

                    if (SelectedSubscription.HasUserDiscount)
                    {
                        discounts.UserDiscount = SelectedSubscription.Sconto;
                    }
                    if (SelectedSubscription.HasUserTypeDiscount)
                    {
                        // The user-type discount is sent as a JSON string with the keys id, d and
                        // s, holding the user type's id, its name and its percentage.
                        var userTypeDiscount = new JObject();
                        userTypeDiscount.Add(new JProperty("id", App.UserDetails.IdTipoUtente));
                        userTypeDiscount.Add(new JProperty("d", App.UserDetails.TipoUtente));
                        userTypeDiscount.Add(new JProperty("s", App.UserDetails.ScontoPercentuale));
                        discounts.UserTypeDiscount = JsonConvert.SerializeObject(userTypeDiscount);
                    }

                }
                // The instalment's IdIncasso is passed when Rata is set and null otherwise.
                await DataService.SavePayment(message.TransactionId, message.PaymentMethod, SelectedSubscription, SelectedSubscription.Rata?.IdIncasso, discounts);
            }
        }
        catch (HttpRequestException)
        {
            // Only HTTP failures set the flag; the warning itself is shown by the Init call in the
            // finally block.
            error = true;
        }
        finally
        {
            IsBusy = false;
            IsPaymentsOpen = false;
            // Reloading refreshes HasPayments and InProcessing, so a newly stored untransferred
            // revenue now marks its type as in processing.
            await Init();
        }
    }
}
