using ClubManagerPRO.Helpers;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Details;
using CommunityToolkit.Mvvm.Messaging;

namespace ClubManagerPRO.Views.Details;

public partial class PaymentModalPage : ContentPage
{
    private readonly PaymentModalPageViewModal _paymentModalPageViewModal;

    public PaymentModalPage()
    {
        InitializeComponent();
        this.BindingContext = _paymentModalPageViewModal = new PaymentModalPageViewModal();
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        Init();
    }
    async void Init()
    {
        var paymentDetails = _paymentModalPageViewModal.PaymentDetails;
        if (paymentDetails.TipoPagamento == "paypal")
        {
            stripeView.IsVisible = false;
            string jsFunction = "loadPayPalView('" + App.GymInfo.PayPalClientId + "', '" + paymentDetails.ImportoDovuto + "', '" + EscapeJs(App.UserDetails._Anagrafica + " - " + paymentDetails.Nome) + "')";
            await Task.Delay(1000);
            await payPalForm.EvaluateJavaScriptAsync(jsFunction);
        }
        else
        {
            payPalView.IsVisible = false;
            var clientSecret = await DataService.CreatePaymentIntent(paymentDetails.ImportoDovuto, App.UserDetails._Anagrafica + " - " + paymentDetails.Nome);
            string jsFunction = "initialize('" + App.GymInfo.StripePublishableKey + "', '" + clientSecret + "', '" + EscapeJs(AppResources.PayNow) + "')";
            await Task.Delay(1000);
            await stripeForm.EvaluateJavaScriptAsync(jsFunction);
        }
     
    }

    private static string EscapeJs(string value)
    {
        return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
    }

    private void JsExampleWebView_NavigatingAsync(object sender, WebNavigatingEventArgs e)
    {
        if (e.Url.Contains("runcsharp", StringComparison.CurrentCultureIgnoreCase))
        {
            var splitUrl = e.Url.Split("?");
            var splitId = splitUrl[1].Split("=")[1].Split("&")[0];

            e.Cancel = true;
            WeakReferenceMessenger.Default.Send(new PaymentInfo()
            {
                TransactionId = splitId,
                PaymentMethod = _paymentModalPageViewModal.PaymentDetails.TipoPagamento == "paypal" ? PaymentType.Paypal : PaymentType.Stripe,
                IsSubscription = _paymentModalPageViewModal.PaymentDetails.IsSubscription
            });
            Shell.Current.GoToAsync("..");
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        Shell.Current.GoToAsync("..");
    }

    private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
    {
        Shell.Current.GoToAsync("..");
    }
}
