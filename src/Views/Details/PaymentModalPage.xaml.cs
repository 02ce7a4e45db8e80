/*
 * Shows a checkout modal that hosts either a PayPal or a Stripe web form, chosen by the view
 * model's payment type, and starts the form by running a script in its web view. The Stripe path
 * first gets a client secret from the data service. When the form navigates to a URL containing
 * "runcsharp", the page reads the transaction id, broadcasts it as a payment message and closes.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Resources.Languages;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Details;
using CommunityToolkit.Mvvm.Messaging;

namespace ClubManagerPRO.Views.Details;

public partial class PaymentModalPage : ContentPage
{
    private readonly PaymentModalPageViewModel _paymentModalPageViewModel;

    public PaymentModalPage()
    {
        InitializeComponent();
        this.BindingContext = _paymentModalPageViewModel = new PaymentModalPageViewModel();
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        Init();
    }
    async void Init()
    {
        var paymentDetails = _paymentModalPageViewModel.PaymentDetails;
        if (paymentDetails.TipoPagamento == "paypal")
        {
            stripeView.IsVisible = false;
            string jsFunction = "loadPayPalView('" + App.GymInfo.PayPalClientId + "', '" + paymentDetails.ImportoDovuto + "', '" + EscapeJs(App.UserDetails._Anagrafica + " - " + paymentDetails.Nome) + "')";
            // Waits a second so the web view's page can load before the script is run.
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
        // Backslashes are doubled first, so the backslash added before each quote is not doubled
        // again; O'Brien becomes O\'Brien.
        return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
    }

    private void PaymentWebView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        if (e.Url.Contains("runcsharp", StringComparison.CurrentCultureIgnoreCase))
        {
            var splitUrl = e.Url.Split("?");
            // For "…runcsharp?id=abc&s=1" this yields "abc". The value of the first query
            // parameter is used whatever its name.
            var transactionId = splitUrl[1].Split("=")[1].Split("&")[0];

            // The URL only signals completion, so the web view stays on its form.
            e.Cancel = true;
            WeakReferenceMessenger.Default.Send(new PaymentInfo()
            {
                TransactionId = transactionId,
                PaymentMethod = _paymentModalPageViewModel.PaymentDetails.TipoPagamento == "paypal" ? PaymentType.Paypal : PaymentType.Stripe,
                IsSubscription = _paymentModalPageViewModel.PaymentDetails.IsSubscription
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
