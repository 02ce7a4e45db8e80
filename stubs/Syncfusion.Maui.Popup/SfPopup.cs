// Stand-in for Syncfusion's popup: a real MAUI view placed in the page. While IsOpen it shows its
// header, content and footer, made from their templates (or the built-in title, message and
// accept button), with the popup's own BindingContext; closed it shows nothing. IsOpen is two-way,
// so a popup closed from inside tells the view model.
namespace Syncfusion.Maui.Popup
{
    public enum PopupAutoSizeMode { None, Height, Width, Both }

    public enum PopupAnimationMode { None, Fade, SlideOnTop, SlideOnBottom, Zoom }

    public enum PopupButtonAppearanceMode { OneButton, TwoButton }

    public class PopupStyle : Element
    {
        public static readonly BindableProperty PopupBackgroundProperty =
            BindableProperty.Create(nameof(PopupBackground), typeof(Brush), typeof(PopupStyle));

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PopupStyle), default(CornerRadius));

        public Brush PopupBackground
        {
            get => (Brush)GetValue(PopupBackgroundProperty);
            set => SetValue(PopupBackgroundProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }

    public class SfPopup : ContentView
    {
        public static readonly BindableProperty IsOpenProperty =
            BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopup), false, BindingMode.TwoWay, propertyChanged: Rebuild);

        public static readonly BindableProperty HeaderTemplateProperty =
            BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfPopup), propertyChanged: Rebuild);

        public static readonly BindableProperty ContentTemplateProperty =
            BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(SfPopup), propertyChanged: Rebuild);

        public static readonly BindableProperty FooterTemplateProperty =
            BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfPopup), propertyChanged: Rebuild);

        public static readonly BindableProperty ShowHeaderProperty =
            BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(SfPopup), true, propertyChanged: Rebuild);

        public static readonly BindableProperty ShowFooterProperty =
            BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPopup), false, propertyChanged: Rebuild);

        /// <summary>
        /// Only Dismiss reads StaysOpen. Nothing here closes the popup on a tap outside it, as the
        /// real popup does.
        /// </summary>
        public static readonly BindableProperty StaysOpenProperty =
            BindableProperty.Create(nameof(StaysOpen), typeof(bool), typeof(SfPopup), false);

        public static readonly BindableProperty PopupStyleProperty =
            BindableProperty.Create(nameof(PopupStyle), typeof(PopupStyle), typeof(SfPopup));

        /// <summary>
        /// AutoSizeMode, AnimationMode and PopupStyle are only stored; the stub neither sizes,
        /// animates nor styles the popup.
        /// </summary>
        public static readonly BindableProperty AutoSizeModeProperty =
            BindableProperty.Create(nameof(AutoSizeMode), typeof(PopupAutoSizeMode), typeof(SfPopup), PopupAutoSizeMode.None);

        public static readonly BindableProperty AnimationModeProperty =
            BindableProperty.Create(nameof(AnimationMode), typeof(PopupAnimationMode), typeof(SfPopup), PopupAnimationMode.Fade);

        /// <summary>
        /// With TwoButton the stub still shows only the accept button, while the real popup adds a
        /// decline button.
        /// </summary>
        public static readonly BindableProperty AppearanceModeProperty =
            BindableProperty.Create(nameof(AppearanceMode), typeof(PopupButtonAppearanceMode), typeof(SfPopup), PopupButtonAppearanceMode.OneButton);

        public static readonly BindableProperty AcceptButtonTextProperty =
            BindableProperty.Create(nameof(AcceptButtonText), typeof(string), typeof(SfPopup), "ACCEPT");

        public static readonly BindableProperty HeaderTitleProperty =
            BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(SfPopup), propertyChanged: Rebuild);

        public static readonly BindableProperty MessageProperty =
            BindableProperty.Create(nameof(Message), typeof(string), typeof(SfPopup), propertyChanged: Rebuild);

        /// <summary>
        /// Starts hidden and sits in the page's own layout, rather than appearing as an overlay
        /// above the page as the real popup does.
        /// </summary>
        public SfPopup()
        {
            PopupStyle = new PopupStyle();
            IsVisible = false;
        }

        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }

        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }

        public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty); set => SetValue(ShowHeaderProperty, value); }

        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }

        public bool StaysOpen { get => (bool)GetValue(StaysOpenProperty); set => SetValue(StaysOpenProperty, value); }

        public PopupStyle PopupStyle { get => (PopupStyle)GetValue(PopupStyleProperty); set => SetValue(PopupStyleProperty, value); }

        public PopupAutoSizeMode AutoSizeMode { get => (PopupAutoSizeMode)GetValue(AutoSizeModeProperty); set => SetValue(AutoSizeModeProperty, value); }

        public PopupAnimationMode AnimationMode { get => (PopupAnimationMode)GetValue(AnimationModeProperty); set => SetValue(AnimationModeProperty, value); }

        public PopupButtonAppearanceMode AppearanceMode { get => (PopupButtonAppearanceMode)GetValue(AppearanceModeProperty); set => SetValue(AppearanceModeProperty, value); }

        public string AcceptButtonText { get => (string)GetValue(AcceptButtonTextProperty); set => SetValue(AcceptButtonTextProperty, value); }

        public string HeaderTitle { get => (string)GetValue(HeaderTitleProperty); set => SetValue(HeaderTitleProperty, value); }

        public string Message { get => (string)GetValue(MessageProperty); set => SetValue(MessageProperty, value); }

        /// <summary>Opens the popup; the position has no meaning without a screen.</summary>
        public void Show(double x, double y) => IsOpen = true;

        /// <summary>Closes the popup when it is not set to stay open (a tap outside it).</summary>
        public void Dismiss()
        {
            if (!StaysOpen)
                IsOpen = false;
        }

        static void Rebuild(BindableObject bindable, object oldValue, object newValue) => ((SfPopup)bindable).Build();

        void Build()
        {
            if (!IsOpen)
            {
                IsVisible = false;
                Content = null;
                return;
            }
            var body = new VerticalStackLayout();
            if (ShowHeader)
                body.Children.Add(HeaderTemplate != null ? Realize(HeaderTemplate) : new Label { Text = HeaderTitle });
            body.Children.Add(ContentTemplate != null ? Realize(ContentTemplate) : new Label { Text = Message });
            if (ShowFooter && FooterTemplate != null)
                body.Children.Add(Realize(FooterTemplate));
            else if (ShowFooter || FooterTemplate == null && AppearanceMode == PopupButtonAppearanceMode.OneButton && HeaderTemplate == null && ContentTemplate == null)
                body.Children.Add(new Button { Text = AcceptButtonText, Command = new Command(() => IsOpen = false) });
            Content = body;
            IsVisible = true;
        }

        static View Realize(DataTemplate template)
        {
            var content = template.CreateContent();
            return content is ViewCell cell ? cell.View : (View)content;
        }
    }
}
