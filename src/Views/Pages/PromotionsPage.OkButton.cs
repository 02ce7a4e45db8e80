using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using ClubManagerPRO.ViewModels.Pages;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Views;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

//+----------------------------------------- ----------------------------
//| Clase: PromotionsPage
//| Tipo: Pagina Secundaria
//| Descripcion: Pagina de promociones de la app
//+---------------------------------------- -----------------------------
public partial class PromotionsPage : ContentPage
{
    //+-----------------------------------------------------------------
    //| Nombre: CreateOkButtonTemplate
    //| Tipo: Metodo privado
    //| Descripcion: Plantilla del boton "Ok" del popup
    //+-----------------------------------------------------------------
    DataTemplate CreateOkButtonTemplate()
    {
        // The factory runs every time the template is inflated, so each button gets its own new
        // behavior instead of sharing one instance between views.
        return new DataTemplate(() =>
        {
            // The corner radius is half the height (26/2 = 13, 30/2 = 15), which gives rounded
            // ends. Zero padding keeps the text from being clipped at these small heights.
            var okButton = new Button
            {
                Text = "Ok",
                HorizontalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 14, Tablet = 18 },
                HeightRequest = new OnIdiom<double> { Phone = 26, Tablet = 30 },
                CornerRadius = new OnIdiom<int> { Phone = 13, Tablet = 15 },
                Padding = new Thickness(0)
            };

            //Ejecuta el comando del ViewModel al pulsar el boton.
            var clickedBehavior = new EventToCommandBehavior { EventName = "Clicked" };
            // The path is relative, so it only finds the command when the button's context is a
            // PromotionsPageViewModel. nameof keeps the name in step with the property but does
            // not check the context.
            clickedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, nameof(PromotionsPageViewModel.OkBtnCommand));
            okButton.Behaviors.Add(clickedBehavior);

            return okButton;
        });
    }
}
