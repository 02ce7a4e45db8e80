using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Threading.Tasks;

namespace ClubManagerPRO.Views.Pages;

public partial class PromotionsPage : ContentPage
{
    public PromotionsPage()
    {
        InitializeComponent();
    }

    private void OnPaymentsDragging(object sender, Syncfusion.Maui.Popup.PopupDraggingEventArgs e)
    {
        // Every drag phase sets the popup's position to the reported touch point.
        switch (e.PopupDraggingAction)
        {
            case Syncfusion.Maui.Popup.PopupDraggingAction.Start:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
            case Syncfusion.Maui.Popup.PopupDraggingAction.Move:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
            case Syncfusion.Maui.Popup.PopupDraggingAction.End:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
        }
    }

    private void OnAddPaymentDragging(object sender, Syncfusion.Maui.Popup.PopupDraggingEventArgs e)
    {
        switch (e.PopupDraggingAction)
        {
            case Syncfusion.Maui.Popup.PopupDraggingAction.Start:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
            case Syncfusion.Maui.Popup.PopupDraggingAction.Move:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
            case Syncfusion.Maui.Popup.PopupDraggingAction.End:
                e.DraggingPosition = new Point(e.X, e.Y);
                break;
        }
    }

    private async void OnStartHololensClock(object sender, EventArgs e)
    {
        // Does nothing until the binding context is the view model and its promotions list exists.
        if (BindingContext is not PromotionsPageViewModel vm || vm.PromotionsList == null)
            return;

        // Both calls start here, before any await, so loading data and sending to the watches run
        // concurrently.
        var tasks = new Task[]
        {
            vm.HLLoadData(),
            vm.SendPromotionToWatchesAsync()
        };

        // Completes only after both tasks have finished.
        await Task.WhenAll(tasks);
    }

    private void OnSwitchToggled(object sender, ToggledEventArgs e)
    {
        if (BindingContext is not PromotionsPageViewModel vm || vm.PromotionsList == null)
            return;

        // With fewer than two promotions nothing is changed, not even a single one, so the first
        // two always switch together.
        if (vm.PromotionsList.Count < 2)
            return;

        var m0 = vm.PromotionsList[0];
        var m1 = vm.PromotionsList[1];
        // Both take the same toggle value; promotions after the second are left as they are.
        m0.Night = e.Value;
        m1.Night = e.Value;
    }
}
