// The phone itself, done here as a stand-in: it starts the app the way a platform does (dispatcher,
// Essentials, the app's window with its lifecycle calls) and gives the window and the Shell a
// do-nothing handler that carries the app's services. Shell pages are created when their item is
// shown, as a platform renderer would. Toasts and alerts are kept for the text screen.
using CommunityToolkit.Maui.Alerts;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Dispatching;

namespace GymApp.Platform;

public sealed class Phone
{
    static UiThread uiThread;

    bool stopped;

    void OnToast(string text)
    {
        lock (Toasts)
            Toasts.Add((text, DateTime.UtcNow));
    }

    Phone() { }

    public UiThread Ui => uiThread;

    public MauiApp MauiApp { get; private set; }

    public Application App { get; private set; }

    public Window Window { get; private set; }

    public Shell Shell => Window.Page as Shell;

    /// <summary>Toasts shown so far, oldest first, with the time each appeared.</summary>
    public List<(string Text, DateTime Shown)> Toasts { get; } = new();

    /// <summary>The alert waiting for an answer, if any.</summary>
    public PendingAlert Alert { get; private set; }

    /// <summary>
    /// Starts the app: one UI thread and the Essentials stand-ins per process, then the app built
    /// by createApp, its window created, activated and shown.
    /// </summary>
    public static Phone Start(Func<MauiApp> createApp, string preferencesFile)
    {
        if (uiThread == null)
        {
            uiThread = new UiThread();
            DispatcherProvider.SetCurrent(uiThread);
        }
        Essentials.Install(preferencesFile);
        var phone = new Phone();
        uiThread.Crash = null;
        Toast.Shown += phone.OnToast;
        uiThread.Invoke(() => phone.Boot(createApp));
        uiThread.WaitForIdle();
        return phone;
    }

    void Boot(Func<MauiApp> createApp)
    {
        MauiApp = createApp();
        App = (Application)MauiApp.Services.GetRequiredService<IApplication>();
        var context = new MauiContext(new PhoneServices(MauiApp.Services, this));
        Window = (Window)((IApplication)App).CreateWindow(null);
        Window.Handler = new StubHandler(context, Window);
        Window.Page.Handler = new StubHandler(context, Window.Page);
        // Shell's Navigated waits for the page, so the page is made when the current item changes.
        if (Shell != null)
            Shell.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName is nameof(Shell.CurrentState) or nameof(Shell.CurrentItem))
                    uiThread.Dispatch(ShowCurrentContent);
            };
        // A carousel scrolls on the platform (it takes scroll requests only with a handler): here
        // a request moves it to the item at once.
        App.DescendantAdded += (s, e) =>
        {
            // Pages are shown by the platform, so their alerts go to the screen.
            if (e.Element is Page page)
                page.IsPlatformEnabled = true;
            if (e.Element is CarouselView carousel && carousel.Handler == null)
            {
                carousel.Handler = new StubHandler(context, carousel);
                carousel.ScrollToRequested += (sender, request) => carousel.Position = request.Index;
            }
        };
        ((IWindow)Window).Created();
        ((IWindow)Window).Activated();
        ShowCurrentContent();
    }

    /// <summary>Creates the page of the current Shell item, as the platform renderer does.</summary>
    public void ShowCurrentContent()
    {
        if (Shell?.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content && content.Page == null)
            content.GetOrCreateContent();
    }

    /// <summary>The page the member sees: a pushed page, else the current Shell item's page.</summary>
    public Page CurrentPage => Shell?.CurrentPage ?? Window.Page;

    /// <summary>Runs the action on the UI thread, then waits until the app is idle.</summary>
    public void Do(Action action)
    {
        uiThread.Invoke(action);
        uiThread.WaitForIdle();
    }

    /// <summary>Runs the function on the UI thread and returns its result.</summary>
    public T Read<T>(Func<T> function) => uiThread.Invoke(function);

    /// <summary>Stops the app as the platform does when it is closed.</summary>
    public void Stop()
    {
        if (stopped)
            return;
        stopped = true;
        Toast.Shown -= OnToast;
        Do(() =>
        {
            ((IWindow)Window).Deactivated();
            ((IWindow)Window).Stopped();
            ((IWindow)Window).Destroying();
        });
    }

    public sealed class PendingAlert
    {
        public string Title { get; init; }
        public string Message { get; init; }
        public string Accept { get; init; }
        public string Cancel { get; init; }
        internal TaskCompletionSource<bool> Answer { get; } = new();
    }

    internal Task<bool> ShowAlert(Page page, AlertArguments arguments)
    {
        Alert = new PendingAlert { Title = arguments.Title, Message = arguments.Message, Accept = arguments.Accept, Cancel = arguments.Cancel };
        return Alert.Answer.Task;
    }

    /// <summary>Answers the pending alert with its accept (true) or cancel (false) button.</summary>
    public void AnswerAlert(bool accept)
    {
        var alert = Alert;
        Alert = null;
        alert?.Answer.TrySetResult(accept);
    }

    /// <summary>The app's services, plus the alert answer that a platform would provide.</summary>
    sealed class PhoneServices(IServiceProvider inner, Phone phone) : IKeyedServiceProvider
    {
        const string AlertKey = "Microsoft.Maui.Controls.DisplayAlert";

        public object GetService(Type serviceType) => inner.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey)
        {
            if (Equals(serviceKey, AlertKey) && serviceType == typeof(Func<Page, AlertArguments, Task<bool>>))
                return new Func<Page, AlertArguments, Task<bool>>(phone.ShowAlert);
            return (inner as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);
        }

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} for key {serviceKey}");
    }

    /// <summary>A handler that does nothing but carry the app's services.</summary>
    sealed class StubHandler(IMauiContext context, IElement element) : IViewHandler
    {
        public object PlatformView => null;
        public IElement VirtualView { get; private set; } = element;
        public IMauiContext MauiContext { get; } = context;
        public bool HasContainer { get; set; }
        public object ContainerView => null;
        IView IViewHandler.VirtualView => VirtualView as IView;
        public void DisconnectHandler() => VirtualView = null;
        public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
        public void Invoke(string command, object args = null) { }
        public void PlatformArrange(Rect frame) { }
        public void SetMauiContext(IMauiContext mauiContext) { }
        public void SetVirtualView(IElement view) => VirtualView = view;
        public void UpdateValue(string property) { }
    }
}
