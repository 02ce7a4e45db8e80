/*
 * Receives the PaymentDetails passed in by Shell navigation under the query key PaymentDetails. It
 * exposes them as an observable property for the payment modal page to bind to.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ClubManagerPRO.ViewModels.Details
{
    [QueryProperty(nameof(PaymentDetails), nameof(PaymentDetails))]
    public partial class PaymentModalPageViewModel : BaseViewModel
    {
        [ObservableProperty]
        private PaymentDetails _paymentDetails;

        public PaymentModalPageViewModel() { }
    }
}
