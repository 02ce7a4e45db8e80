// Stand-in for the .NET MAUI Community Toolkit: its event-to-command behaviour.
using System.Reflection;
using System.Windows.Input;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// Runs a command when the attached element raises the named event. The behaviour takes the
/// element's BindingContext, so bindings such as {Binding AppearingCommand} find the view model.
/// </summary>
public class EventToCommandBehavior : Behavior<VisualElement>
{
    public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), propertyChanged: (b, o, n) => ((EventToCommandBehavior)b).Subscribe());

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

    VisualElement element;
    EventInfo eventInfo;
    Delegate handler;

    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        element = bindable;
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += OnElementBindingContextChanged;
        Subscribe();
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        Unsubscribe();
        bindable.BindingContextChanged -= OnElementBindingContextChanged;
        element = null;
        base.OnDetachingFrom(bindable);
    }

    void OnElementBindingContextChanged(object sender, EventArgs e) => BindingContext = element.BindingContext;

    void Subscribe()
    {
        Unsubscribe();
        if (element == null || string.IsNullOrEmpty(EventName))
            return;
        eventInfo = element.GetType().GetEvent(EventName)
            ?? throw new ArgumentException($"{element.GetType().Name} has no event {EventName}");
        var invoke = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
        handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, invoke);
        eventInfo.AddEventHandler(element, handler);
    }

    void Unsubscribe()
    {
        if (eventInfo != null && element != null)
            eventInfo.RemoveEventHandler(element, handler);
        eventInfo = null;
        handler = null;
    }

    /// <summary>
    /// The event arguments are ignored and the command always gets CommandParameter, null included,
    /// while the toolkit hands the command the event arguments, passed through EventArgsConverter
    /// when one is set, whenever CommandParameter is null.
    /// </summary>
    void OnEvent(object sender, object eventArgs)
    {
        var parameter = CommandParameter;
        if (Command?.CanExecute(parameter) == true)
            Command.Execute(parameter);
    }
}
