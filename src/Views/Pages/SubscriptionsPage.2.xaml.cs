using Syncfusion.Maui.Popup;
using CommunityToolkit.Maui.Views;
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Pages;
using Newtonsoft.Json;
using JalsaVan.Services.Payments;
using static ClubManagerPRO.Models.Subscription;
#if ANDROID
using Android.Content;
#endif

namespace ClubManagerPRO.Views.Pages;

public partial class SubscriptionsPage : ContentPage
{
    public SubscriptionsPage()
    {
        InitializeComponent();
        ViewModel = new SubscriptionsPageViewModel();
#if ANDROID
        ViewModel.RequestContextAction = () => Navigation;
        Globals.Instance.RequestContextAction = () => Navigation;
#endif
        this.BindingContext = ViewModel;
        Globals.Instance.RequestCompleteSubscription = async (s) =>
        {
            await ViewModel.CompleteSubscription(s);
        };
        
    }

    private async void CarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
    {
        LoadBase.DeactivateSeparatingBush();
        if ( Globals.Instance.SelectedSubscription.State.Equals("Pending"))
        {
            LoadBase.ActivateSeparatingBush();
        }
        await ViewModel.PositionChanged(e);
        ViewModel.SelectedBushId = e.CurrentPosition;
        if (e.CurrentPosition == 0)
        {
            yourSubscriptions.TextColor = Colors.White;
            yourSubscriptions.Background = ViewModel.FirstColor;

            ourPriceList.TextColor = Colors.Gray;
            ourPriceList.Background = ViewModel.SecondColor;
        }
        if (e.CurrentPosition == 1)
        {
            yourSubscriptions.TextColor = Colors.Gray;
            yourSubscriptions.Background = ViewModel.SecondColor;

            ourPriceList.TextColor = Colors.White;
            ourPriceList.Background = ViewModel.FirstColor;
            
        }
    }
    private async void ChangeList(object sender, EventArgs e)
    {
        var value = (e as TappedEventArgs)?.Parameter as string;
        sunscriptionsView.Position = Int32.Parse(value);

       
    }

    public async void PayClicked(object sender, EventArgs e)
    {
        try
        {


            if (Globals.Instance.typeCard < 0)
            {
                await Shell.Current.DisplayAlert("", "Please Choose a method to pay", "Ok");
            }
            else if (Globals.Instance.typeCard == 0)
            {
                var stringSerialized = JsonConvert.SerializeObject(Globals.Instance.SelectedSubscription);
                String number = ((Syncfusion.Maui.Popup.SfPopup)((Syncfusion.Maui.Popup.SfPopup)sender).Parent.Parent
                    .Parent).FindByName<Entry>
                    ("number").Text.Replace("-", "");
                int cvv = Int32.Parse(((Syncfusion.Maui.Popup.SfPopup)((Syncfusion.Maui.Popup.SfPopup)sender).Parent.Parent
                    .Parent).FindByName<Entry>
                    ("cvv").Text);
                var expirationDate = ((Syncfusion.Maui.Popup.SfPopup)((Syncfusion.Maui.Popup.SfPopup)sender).Parent.Parent
                    .Parent).FindByName<DatePicker>("expirationDate").Date;
                string month = expirationDate.Month.ToString();
                string year = expirationDate.Year.ToString().Remove(0, 2);
                await ViewModel.CompleteSubscription(new SubscriptionSempay()
                {
                    Number = number,
                    Month = month,
                    Year = year,
                    CVC = cvv,
                    SubscriptionSelected = stringSerialized
                });
            }
            else if (Globals.Instance.typeCard == 1)
            {
                var isSubscriptionMbCorrecst = await ViewModel.FinishPayement(3);
                if (!isSubscriptionMbCorrecst)
                {
                    await Shell.Current.DisplayAlert("", $" Was not possible to complete your payement | Please try again later",
                                      "ok");
                }
            }
            else if (Globals.Instance.typeCard == 2)
            {
                var isSubscriptionTpaMbCorrecst = await ViewModel.FinishPayement(4);
                if (!isSubscriptionTpaMbCorrecst)
                {
                    await Shell.Current.DisplayAlert("", $" Was not possible to complete your payement | Please try again later",
                                      "ok");
                }
            }
        }catch(Exception)
        {
        }

    }

    public async void ConfirmPayment(object sender, EventArgs e)
    {
        var subscription = Globals.Instance.SelectedSubscription;
        try
        {

            SfPopup popup = (SfPopup)((SfPopup)((SfPopup)sender).Parent.Parent
                        .Parent.Parent).FindByName("showPopup");
            if (ViewModel.ShowButton.IsMbWayChecked)
            {

                var ViewMbWayRequest = new ClubManagerPRO.Services.MbWayRequest();
                ViewMbWayRequest.PhoneNumber  = ((Entry)((SfPopup)((Button)sender).Parent.Parent.Parent
                    .Parent).FindByName("phoneNumber")).Text;
                
                ViewMbWayRequest.IsEuro = true;
                ViewMbWayRequest.subscription = subscription;
                await ViewModel.ShowMbWayData(ViewMbWayRequest);
                popup.IsOpen = false;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ContractResolver = new PrivateResolver();
                var ViewMbWayRequestStr = JsonConvert.SerializeObject(ViewMbWayRequest, settings);

#if ANDROID
                LoadBase.ActivateProgressBar();
                var intent = new Intent(Platform.CurrentActivity, typeof(DetailsPage));
                intent.PutExtra("CARD_DETAILS", ViewMbWayRequestStr);
                intent.PutExtra("closeWindow", true);
                intent.PutExtra("type", 3);

                Globals.Instance.CloseWebView = async () =>
                {

                    LoadBase.DeactivateProgressBar();
                    await Shell.Current.GoToAsync("//HomePage");
                   
                };
                Platform.CurrentActivity.StartActivity(intent);
#endif
            }else
            if (ViewModel.ShowButton.IsStripeChecked)
            {
                popup.IsOpen = false;

                Globals.Instance.ResultConfigurationPayment = null;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ContractResolver = new PrivateResolver();
                var subscriptionStr = JsonConvert.SerializeObject(subscription, settings);
#if ANDROID
                LoadBase.ActivateProgressBar();
                var intent = new Intent(Platform.CurrentActivity, typeof(DetailsPage));
                intent.PutExtra("closeWindow", true);
                intent.PutExtra("type", 5);
                intent.PutExtra("urlPay", subscription.cardPaymentsUrl);

                Globals.Instance.CloseWebView = async () =>
                {

                    LoadBase.DeactivateProgressBar();
                    await Shell.Current.GoToAsync("//HomePage");
                   
                };
                Platform.CurrentActivity.StartActivity(intent);
#endif
            }
            else if (ViewModel.ShowButton.IsPayPalChecked)
            {
                LoadBase.ActivateProgressBar();
                await ViewModel.RenewSubscription(Globals.Instance.SelectedSubscription, true, 6);

                var url = Globals.Instance.ResultConfigurationPayment.paypalDetails;
#if ANDROID
                LoadBase.ActivateProgressBar();
                var intent = new Intent(Platform.CurrentActivity, typeof(DetailsPage));
                intent.PutExtra("closeWindow", true);
                intent.PutExtra("type", 2);

                intent.PutExtra("urlPay", url.approvalUrl);
                intent.PutExtra("urlSucess", url.returnUrl);
                LoadBase.ActivateProgressBar();
                Globals.Instance.CloseWebView = async () =>
                {
                   
                    LoadBase.DeactivateProgressBar();
                    await Shell.Current.GoToAsync("//HomePage");

                    
                };
                Platform.CurrentActivity.StartActivity(intent);
#endif
            }
            else if (ViewModel.ShowButton.IsSemPayChecked)
            {
                var ViewMbWayRequest = new ClubManagerPRO.Services.MbWayRequest();
                ViewMbWayRequest.PhoneNumber = ((Entry)((SfPopup)((Button)sender).Parent.Parent.Parent
                    .Parent).FindByName("phoneNumber")).Text;
                ViewMbWayRequest.IsEuro = true;
                ViewMbWayRequest.subscription = subscription;
                await ViewModel.ShowMbWayDataTPA(ViewMbWayRequest);

                popup.IsOpen = false;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ContractResolver = new PrivateResolver();
                var ViewMbWayRequestStr = JsonConvert.SerializeObject(ViewMbWayRequest, settings);
#if ANDROID
                LoadBase.ActivateProgressBar();
                var intent = new Intent(Platform.CurrentActivity, typeof(DetailsPage));
                intent.PutExtra("CARD_DETAILS", ViewMbWayRequestStr);
                intent.PutExtra("closeWindow", true);
                intent.PutExtra("type", 4);

                Globals.Instance.CloseWebView = async () =>
                {

                    LoadBase.DeactivateProgressBar();

                    await Shell.Current.GoToAsync("//HomePage");
                };
                Platform.CurrentActivity.StartActivity(intent);
#endif
            }

        }
        catch(Exception)
        {

        }
    }

    public async void typeOfCard_SegmentSelectionChanged(object? sender, EventArgs e)
    {
        Picker controll = (Picker)sender;
        Globals.Instance.typeCard = controll.SelectedIndex;
        SfPopup popup = showSubscription;
        Grid creditCard = controll.FindByName<Grid>("creditCard");
        DatePicker datePicker = controll.FindByName<DatePicker>("expirationDate");
        VerticalStackLayout TipoPago = controll.FindByName<VerticalStackLayout>("typePayment");
        
        if (controll.SelectedIndex == 0)
        {
            creditCard.IsVisible = true;
            datePicker.IsVisible = true;
            popup.ShowFooter = true;
            TipoPago.IsVisible = false;
        }
        else
        {
            creditCard.IsVisible = false;
            popup.ShowFooter = false;
            datePicker.IsVisible = false;
            TipoPago.IsVisible = true;
        }
    }
}
