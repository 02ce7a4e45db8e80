/*
 * Builds the payment-confirmation header as a centered label whose text is bound to ConfirmPayment
 * and whose style and color are looked up as resources by key. LoadDataTemplate creates the label
 * and calls FindResource for each resource it needs. FindResource searches the objects in
 * parentValues in array order, then the application's resources, and throws if the key is found
 * nowhere. The caller should therefore fill parentValues before calling LoadDataTemplate when the
 * keys are defined on enclosing elements rather than at application level.
 */
#pragma warning disable
namespace ClubManagerPRO.Views.Pages;
public partial class PromotionsPage : ContentPage
{
    private sealed partial class PaymentHeader {
        /// <summary>
        /// Returns a fresh Label on every call, so no two callers share an instance. Both resource
        /// lookups can throw KeyNotFoundException. The casts throw InvalidCastException if a key
        /// maps to a value that is not a Style or a Color.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var label = new Label();
            // The path is resolved against the label's BindingContext, so the text stays empty
            // until that context has a ConfirmPayment member.
            label.SetBinding(Label.TextProperty, new Binding("ConfirmPayment"));
            label.Style = (Style)FindResource("H3Bold");
            // A TextColor set directly on the element takes precedence over any TextColor setter
            // in the H3Bold style, so this color wins regardless of the order of the two
            // assignments.
            label.TextColor = (Color)FindResource("Gray900");
            label.HorizontalTextAlignment = TextAlignment.Center;
            label.VerticalTextAlignment = TextAlignment.Center;
            return label;
        }

        /// <summary>
        /// The first match wins, so array order decides precedence. For example, with parentValues
        /// = [grid, page] and Gray900 defined in both, the value from grid's Resources is returned.
        /// Entries that are neither a VisualElement nor a ResourceDictionary are skipped without
        /// effect.
        /// </summary>
        private object FindResource(string key)
        {
            // A null array is allowed and sends the search straight to the application-level
            // fallback.
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    // For a VisualElement, only its own Resources dictionary is checked here; its
                    // ancestors are reached only if they also appear later in parentValues.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var elementValue))
                        return elementValue;
                    if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out var dictionaryValue))
                        return dictionaryValue;
                }
            }
            // If Application.Current is null, this fallback is skipped and the method goes
            // directly to the exception.
            if (Application.Current is { } application && application.Resources.TryGetValue(key, out var applicationValue))
                return applicationValue;
            // The message carries the missing key, which is the quickest way to find a misspelled
            // or unregistered resource name.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
    private sealed partial class PaymentHeader {

        /// <summary>
        /// Ordered resource sources that FindResource consults before the application's resources;
        /// the element at index 0 has the highest precedence.
        /// </summary>
        internal object[] parentValues;
        internal global::ClubManagerPRO.Views.Pages.PromotionsPage root;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope0;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope1;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope2;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope3;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope4;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope5;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope6;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope7;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope8;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope9;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope10;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope11;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope12;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope13;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope14;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope15;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope16;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope17;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope18;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope19;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope20;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope21;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope22;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope23;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope24;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope25;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope26;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope27;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope28;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope29;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope30;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope31;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope32;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope33;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope34;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope35;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope36;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope37;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope38;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope39;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope40;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope41;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope42;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope43;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope44;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope45;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope46;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope47;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope48;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope49;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope50;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope51;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope52;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope53;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope54;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope55;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope56;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope57;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope58;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope59;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope60;
        internal global::Microsoft.Maui.Controls.Internals.NameScope _scope61;
        /// <summary>
        /// Sets no fields, so parentValues stays null until the caller assigns it, and until then
        /// only application resources are found.
        /// </summary>
        public PaymentHeader() {}
    }
}
