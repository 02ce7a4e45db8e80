/*
 * Builds the payments list once, at construction, from every Revenue stored in the Realm. Each one
 * gets a transfer-state label, a payment-type label and a color before it is added.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Realms;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.Resources.Languages;

namespace ClubManagerPRO.ViewModels.Pages
{
    public partial class PaymentsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Realm instance obtained once in the constructor and used by Init.
        /// </summary>
        private readonly Realm realm;

        [ObservableProperty]
        private ObservableCollection<Revenue> _revenuesList = new ObservableCollection<Revenue>();

        public PaymentsPageViewModel()
        {
            Title = AppResources.DrawerElencoPagamenti.ToUpper();
            realm = RealmService.GetRealm();

            Init();
        }
        void Init()
        {
            try
            {
                var revenues = realm.All<Revenue>().ToList();
                foreach (var revenue in revenues)
                {
                    revenue.StatoLbl = revenue.Trasferito ? AppResources.Transferred : AppResources.NotTransferred;
                    // A PayPal receipt type is shown as PayPal; every other type is shown as credit
                    // card.
                    revenue.TipoIncassoLbl = revenue.IdTipoIncasso == PaymentType.Paypal ? "PayPal" : AppResources.CreditCard;
                    // Not transferred selects index 1 and transferred selects 0. The name at that
                    // index in ColoriStatoAbbonamento is looked up in the app resources, and if it
                    // is not found, Colore keeps its current value.
                    var key = !revenue.Trasferito ? 1 : 0;
                    if (Application.Current.Resources.TryGetValue(Constants.ColoriStatoAbbonamento[key], out object objColor))
                        revenue.Colore = (Color)objColor;

                    RevenuesList.Add(revenue);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
