/*
 * Builds, in code, the subscription list for one carousel page and two helpers that make its bound
 * labels and command buttons. Every label and visibility flag binds to a path on the item shown in
 * its row, while each button's command is looked up on the binding context of relativeView and
 * receives the row item as its parameter. Styles and colours are read from application resources
 * by key each time a row is built.
 */
using ClubManagerPRO.Extensions;
using CommunityToolkit.Maui.Behaviors;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class SubscriptionsPage : ContentPage
{
    /// <summary>
    /// One page of the carousel: a list of subscriptions grouped by type, each card with its state,
    /// detail and price, and the buttons that reach the page's view model through relativeView.
    /// </summary>
    private View CreateSubscriptionList()
    {
        var listView = new SfListView { AutoFitMode = AutoFitMode.DynamicHeight, ItemSpacing = new Thickness(5), Margin = new Thickness(10, 0) };
        // The path "." binds the items to the list's own binding context, so each carousel page's
        // context must itself be the collection of subscriptions.
        listView.SetBinding(SfListView.ItemsSourceProperty, new Binding("."));
        listView.Behaviors.Add(new SfListViewBehavior());
        // Group header rows show the Key of each group, in white with the H3Bold style.
        listView.GroupHeaderTemplate = new DataTemplate(() => CreateLabel("Key", "H3Bold", Colors.White));
        listView.ItemTemplate = new DataTemplate(() =>
        {
            var card = new VerticalStackLayout { Padding = new Thickness(10), BackgroundColor = Colors.White };
            card.Children.Add(CreateLabel("Nome", "H3Bold", (Color)Application.Current.Resources["Gray900"]));
            // A null colour leaves the style's text colour in place, and the binding on Colore
            // sets it instead; the label is shown only while HasStato is true.
            var state = CreateLabel("StatoLbl", "H4", null);
            state.SetBinding(Label.TextColorProperty, "Colore");
            state.SetBinding(IsVisibleProperty, "HasStato");
            card.Children.Add(state);
            card.Children.Add(CreateLabel("Dettaglio", "H4", (Color)Application.Current.Resources["Gray600"]));
            // The full price appears only when HasDiscount is true, decorated through DiscountTD,
            // above the amount due; with this format 12.5 shows as 12.50 €, using the current
            // culture's decimal separator.
            var fullPrice = CreateLabel("Importo", "H5", (Color)Application.Current.Resources["Gray500"], "{0:0.00} €");
            fullPrice.SetBinding(Label.TextDecorationsProperty, "DiscountTD");
            fullPrice.SetBinding(IsVisibleProperty, "HasDiscount");
            card.Children.Add(fullPrice);
            card.Children.Add(CreateLabel("ImportoDovuto", "H4Bold", (Color)Application.Current.Resources["Gray900"], "{0:0.00} €"));

            var buttons = new HorizontalStackLayout { Spacing = 5 };
            // Hiding this row when HasPayments is false hides both renew and buy; within it,
            // IsSubscription shows renew and IsNotSubscription shows buy.
            buttons.SetBinding(IsVisibleProperty, "HasPayments");
            // The renew button takes its text from the item's RinnovaLbl, while the buy button
            // gets a fixed translated text.
            buttons.Children.Add(CreateCommandButton("RenewCommand", "IsSubscription", null, "RinnovaLbl"));
            buttons.Children.Add(CreateCommandButton("BuyCommand", "IsNotSubscription", "Buy", null));
            card.Children.Add(buttons);
            // This button sits outside the payments row, so its visibility depends only on
            // InProcessing and not on HasPayments.
            card.Children.Add(CreateCommandButton("InProcessingCommand", "InProcessing", "InProcessing", null));
            return new ViewCell { View = card };
        });
        return listView;
    }

    /// <summary>
    /// The style is looked up by key on each call; a null colour keeps the style's own text colour,
    /// and a format, when given, becomes the binding's StringFormat.
    /// </summary>
    private static Label CreateLabel(string path, string style, Color textColor, string format = null)
    {
        // A style key missing from the application resources makes the indexer throw while a row
        // is being built.
        var label = new Label { Style = (Style)Application.Current.Resources[style] };
        if (textColor != null)
            label.TextColor = textColor;
        label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
        return label;
    }

    /// <summary>
    /// Exactly one of textKey and textPath is used: a non-null textKey gives a translated fixed
    /// text, otherwise textPath binds the text to the item; visibleWhen names the item flag that
    /// shows the button.
    /// </summary>
    private Button CreateCommandButton(string command, string visibleWhen, string textKey, string textPath)
    {
        var button = new Button { Style = (Style)Application.Current.Resources["EmptyButton"] };
        if (textKey != null)
            button.Text = new TranslateExtension { Text = textKey }.ProvideValue(null);
        else
            button.SetBinding(Button.TextProperty, textPath);
        button.SetBinding(IsVisibleProperty, visibleWhen);
        var behavior = new EventToCommandBehavior { EventName = nameof(Button.Clicked) };
        // The row's binding context is the item, so the command is reached through relativeView's
        // binding context; for "RenewCommand" the path becomes BindingContext.RenewCommand.
        behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding($"BindingContext.{command}", source: relativeView));
        // The path "." passes the row's subscription item to the command when Clicked fires.
        behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("."));
        button.Behaviors.Add(behavior);
        return button;
    }
}
