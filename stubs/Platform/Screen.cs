// The phone's screen, done here as text: Render prints what the member would see on the current
// page (title, toolbar, the visible views, open popups, the menu, a pending alert), and Execute
// acts on a typed command as a finger would: show, tap TEXT [#N], type FIELD TEXT, go ROUTE, back,
// dismiss (a tap outside a popup), refresh (a pull to refresh).
using System.Reflection;
using System.Text;
using Map = Microsoft.Maui.Controls.Maps.Map;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Popup;

namespace GymApp.Platform;

public sealed class Screen(Phone phone)
{
    /// <summary>What the current page shows, one line per visible thing.</summary>
    public string Render() => phone.Read(RenderOnUi);

    string RenderOnUi()
    {
        phone.ShowCurrentContent();
        var text = new StringBuilder();
        var page = phone.CurrentPage;
        text.AppendLine($"== {page?.Title} ({phone.Shell?.CurrentState?.Location}) ==");
        var toolbar = ToolbarItems(page).Select(t => $"[{t.Text}]").ToList();
        if (toolbar.Count > 0)
            text.AppendLine("toolbar: " + string.Join(" ", toolbar));
        if (page is ContentPage content && content.Content != null)
            Write(content.Content, text, 0);
        var menu = MenuEntries().Select(m => m.Text).ToList();
        if (menu.Count > 0)
            text.AppendLine("menu: " + string.Join(" | ", menu));
        // A toast stays on the screen for a few seconds.
        lock (phone.Toasts)
            foreach (var toast in phone.Toasts.Where(t => DateTime.UtcNow - t.Shown < TimeSpan.FromSeconds(4)))
                text.AppendLine($"toast: {toast.Text}");
        if (phone.Alert is { } alert)
            text.AppendLine($"alert: {alert.Title} - {alert.Message} [{alert.Accept}]" + (alert.Cancel != null ? $" [{alert.Cancel}]" : ""));
        return text.ToString();
    }

    void Write(IView view, StringBuilder text, int depth)
    {
        if (view is VisualElement { IsVisible: false })
            return;
        string pad = new(' ', depth * 2);
        switch (view)
        {
            case SfPopup popup:
                text.AppendLine($"{pad}--- popup ---");
                Children(popup, text, depth + 1);
                text.AppendLine($"{pad}--- end of popup ---");
                return;
            case SfBusyIndicator busy:
                if (busy.IsRunning)
                    text.AppendLine($"{pad}(busy) {busy.Title}");
                return;
            case Label label when !string.IsNullOrWhiteSpace(TextOf(label)):
                text.AppendLine($"{pad}{TextOf(label)}");
                return;
            case Entry entry:
                text.AppendLine($"{pad}[{entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]");
                return;
            case Editor editor:
                text.AppendLine($"{pad}[{editor.Placeholder}: {editor.Text}]");
                return;
            case Button button:
                text.AppendLine($"{pad}[{Shown(button.Text)}]");
                return;
            case ImageButton imageButton:
                text.AppendLine($"{pad}[{NameOf(imageButton)}]");
                return;
            case CheckBox check:
                text.AppendLine($"{pad}{CheckText(check)}");
                return;
            case RadioButton radio:
                text.AppendLine($"{pad}{RadioText(radio)}");
                return;
            case Map map:
                foreach (var pin in map.Pins)
                    text.AppendLine($"{pad}(map) {pin.Label} - {pin.Address} @ {pin.Location?.Latitude}, {pin.Location?.Longitude}");
                return;
            case WebView web:
                text.AppendLine($"{pad}(web page {(web.Source as UrlWebViewSource)?.Url})");
                return;
            case ItemsView or ListView:
                foreach (var item in RealizedItems((View)view))
                    Write(item, text, depth);
                return;
            case Image { Source: StreamImageSource }:
                text.AppendLine($"{pad}(image)");
                return;
        }
        Children(view, text, depth);
    }

    void Children(IView view, StringBuilder text, int depth)
    {
        if (view is IVisualTreeElement element)
            foreach (var child in element.GetVisualChildren().OfType<IView>())
                Write(child, text, depth);
    }

    /// <summary>
    /// A list, collection or carousel makes its item views only on a platform: here the carousel
    /// shows the item at its position and the others all of their items, made from their template.
    /// </summary>
    static IEnumerable<View> RealizedItems(View items)
    {
        var (itemsSource, itemTemplate) = items switch
        {
            ItemsView view => (view.ItemsSource, view.ItemTemplate),
            ListView list => (list.ItemsSource, list.ItemTemplate),
            _ => (null, null)
        };
        var source = itemsSource?.Cast<object>().ToList() ?? new List<object>();
        if (items is CarouselView carousel)
            source = source.Skip(Math.Max(carousel.Position, 0)).Take(1).ToList();
        // Views are cached per item object, so items that are equal share one view, and a view
        // stays cached after its item leaves the source, while a device makes a cell for each
        // position and recycles it.
        var cache = Realized.GetOrCreateValue(items);
        foreach (var item in source)
        {
            if (!cache.TryGetValue(item, out var view))
            {
                var template = itemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : itemTemplate;
                if (template == null)
                    continue;
                var content = template.CreateContent();
                view = content is ViewCell cell ? cell.View : (View)content;
                view.BindingContext = item;
                view.Parent = items;
                cache[item] = view;
            }
            yield return view;
        }
    }

    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<View, Dictionary<object, View>> Realized = new();

    static string RadioText(RadioButton radio) => $"({(radio.IsChecked ? "o" : " ")}) {radio.Content}".TrimEnd();

    static string CheckText(CheckBox check) => check.IsChecked ? "[x]" : "[ ]";

    static string TextOf(Label label) =>
        Shown(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);

    /// <summary>Icon-font glyphs (private-use characters) are shown by their code: &lt;f232&gt;.</summary>
    static string Shown(string text) =>
        text == null ? null : string.Concat(text.Select(c => c is >= '\uE000' and <= '\uF8FF' ? $"<{(int)c:x}>" : c.ToString()));

    static string NameOf(ImageButton button) => button.Source switch
    {
        FontImageSource font => Shown(font.Glyph),
        FileImageSource file => $"image {file.File}",
        _ => string.IsNullOrEmpty(button.StyleId) ? "image" : button.StyleId
    };

    /// <summary>
    /// Disabled toolbar items are left off the screen and cannot be tapped here, while a device
    /// still shows them, greyed out.
    /// </summary>
    static IEnumerable<ToolbarItem> ToolbarItems(Page page) =>
        page?.ToolbarItems.Where(t => t.IsEnabled) ?? Enumerable.Empty<ToolbarItem>();

    /// <summary>
    /// The flyout's entries are listed and can be tapped whenever the flyout is not disabled,
    /// without the flyout being opened first as a device requires.
    /// </summary>
    IEnumerable<(string Text, Func<Task> Open)> MenuEntries()
    {
        var shell = phone.Shell;
        if (shell == null || Shell.GetFlyoutBehavior(phone.CurrentPage) == FlyoutBehavior.Disabled ||
            Shell.GetFlyoutBehavior(shell.CurrentItem?.CurrentItem?.CurrentItem ?? (BindableObject)shell) == FlyoutBehavior.Disabled)
            yield break;
        foreach (var group in shell.FlyoutItems.Cast<System.Collections.IEnumerable>())
            foreach (var entry in group)
                switch (entry)
                {
                    case MenuItem menuItem when menuItem.IsEnabled:
                        yield return (menuItem.Text, () => { ((IMenuItemController)menuItem).Activate(); return Task.CompletedTask; });
                        break;
                    case BaseShellItem item when item.FlyoutItemIsVisible && item.IsVisible:
                        yield return (item.Title, () => ((IShellController)shell).OnFlyoutItemSelectedAsync(item));
                        break;
                }
    }

    /// <summary>Runs one typed command and answers with what the screen then shows, or an error.</summary>
    public string Execute(string line)
    {
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "show":
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "type":
                    // A field name with spaces is written in quotes: type "Nome utente" mario
                    var parts = rest.StartsWith('"') ? rest[1..].Split('"', 2) : rest.Split(' ', 2);
                    Type(parts[0], parts.Length > 1 ? parts[1].Trim() : "");
                    break;
                case "go":
                    phone.Do(() => _ = GoTo(rest));
                    break;
                case "back":
                    phone.Do(() => _ = phone.Shell.GoToAsync(".."));
                    break;
                case "refresh":
                    phone.Do(() => All(phone.CurrentPage).OfType<RefreshView>().First().IsRefreshing = true);
                    break;
                case "dismiss":
                    // Every open popup is closed, even one with StaysOpen set, which a tap outside
                    // it on a device would leave open.
                    phone.Do(() => { foreach (var popup in All(phone.CurrentPage).OfType<SfPopup>().Where(p => p.IsOpen)) popup.Dismiss(); });
                    break;
                default:
                    return $"unknown command: {words[0]} (show, tap TEXT [#N], type FIELD TEXT, go ROUTE, back, dismiss, refresh, quit)\n";
            }
        }
        catch (Exception ex)
        {
            return $"error: {ex.Message}\n";
        }
        return Render();
    }

    async Task GoTo(string route)
    {
        try
        {
            await phone.Shell.GoToAsync(route);
        }
        catch (Exception) when (!route.StartsWith("/"))
        {
            await phone.Shell.GoToAsync("//" + route);
        }
    }

    /// <summary>Types the text into the field whose placeholder or name is FIELD.</summary>
    public void Type(string field, string value)
    {
        Retry(() =>
        {
            var target = All(phone.CurrentPage).OfType<InputView>()
                .FirstOrDefault(e => Matches(e.Placeholder, field) || e.StyleId == field)
                ?? throw new InvalidOperationException($"no field {field}");
            // Only the Text property changes, so unlike typing on a device the field is never
            // focused or unfocused and Completed is not raised.
            target.Text = value;
        });
    }

    /// <summary>Taps the Nth (1-based) visible thing showing TEXT: button, menu entry, toolbar item, alert button, or a text with a tap action.</summary>
    public void Tap(string what)
    {
        int index = 1;
        var hash = what.LastIndexOf(" #", StringComparison.Ordinal);
        if (hash > 0 && int.TryParse(what[(hash + 2)..], out var n))
        {
            index = n;
            what = what[..hash];
        }
        Retry(() =>
        {
            if (phone.Alert is { } alert && (Matches(alert.Accept, what) || Matches(alert.Cancel, what)))
            {
                phone.AnswerAlert(Matches(alert.Accept, what));
                return;
            }
            // The exact text first; else a text that begins with it (a countdown in a button).
            var actions = Tappable(what, exact: true);
            if (actions.Count == 0)
                actions = Tappable(what, exact: false);
            if (actions.Count < index)
                throw new InvalidOperationException($"nothing to tap showing \"{what}\"" + (actions.Count > 0 ? $" #{index} (found {actions.Count})" : ""));
            actions[index - 1]();
        });
    }

    List<Action> Tappable(string what, bool exact)
    {
        bool Matches(string shown, string wanted) =>
            exact ? Screen.Matches(shown, wanted) : shown != null && shown.Trim().StartsWith(wanted.Trim(), StringComparison.OrdinalIgnoreCase);
        var actions = new List<Action>();
        foreach (var item in ToolbarItems(phone.CurrentPage).Where(t => Matches(t.Text, what)))
            actions.Add(() => ((IMenuItemController)item).Activate());
        foreach (var view in All(phone.CurrentPage))
        {
            switch (view)
            {
                case Button button when Matches(Shown(button.Text), what):
                    actions.Add(button.SendClicked);
                    break;
                case ImageButton imageButton when Matches(NameOf(imageButton), what):
                    actions.Add(() => ((IButton)imageButton).Clicked());
                    break;
                case RadioButton radio when Matches(RadioText(radio), what) || Matches(radio.Content?.ToString(), what):
                    actions.Add(() => radio.IsChecked = true);
                    break;
                case CheckBox check when Matches(CheckText(check), what):
                    var tap = check.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    actions.Add(tap != null ? () => SendTapped(tap, check) : () => check.IsChecked = !check.IsChecked);
                    break;
                case Label label when Matches(TextOf(label), what):
                    var action = TapActionFor(label);
                    if (action != null)
                        actions.Add(action);
                    break;
            }
        }
        foreach (var entry in MenuEntries().Where(m => Matches(m.Text, what)))
            actions.Add(() => _ = entry.Open());
        return actions;
    }

    /// <summary>
    /// Acts as soon as the screen shows the target: a page still loading gets a few seconds, as a
    /// finger would wait for it.
    /// </summary>
    void Retry(Action action)
    {
        for (int attempt = 0; ; attempt++)
        {
            try
            {
                phone.Ui.Invoke(action);
                break;
            }
            catch (InvalidOperationException) when (attempt < 100)
            {
                Thread.Sleep(100);
            }
        }
        phone.Ui.WaitForIdle();
    }

    /// <summary>What tapping a text does: the nearest tap gesture, or the check box beside it.</summary>
    static Action TapActionFor(View view)
    {
        for (Element element = view; element is View current; element = element.Parent)
        {
            var gesture = current.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (gesture != null)
                return () => SendTapped(gesture, current);
            if (current.Parent is Layout layout)
            {
                var check = layout.Children.OfType<CheckBox>().FirstOrDefault(c => c.IsVisible && c.IsEnabled);
                // A device does not toggle a check box when the text beside it is tapped; here the
                // first visible, enabled check box in the text's layout is toggled.
                if (check != null)
                    return () => check.IsChecked = !check.IsChecked;
            }
            if (current is SfPopup)
                break;
        }
        return null;
    }

    static void SendTapped(TapGestureRecognizer gesture, View sender)
    {
        var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!;
        // One call runs the recognizer's Tapped event and command whatever its
        // NumberOfTapsRequired, where a device needs that many taps; when the method also takes a
        // tap position, null is passed for it.
        send.Invoke(gesture, send.GetParameters().Length == 1 ? new object[] { sender } : new object[] { sender, null });
    }

    static bool Matches(string shown, string wanted) =>
        shown != null && string.Equals(shown.Trim(), wanted.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>Every visible view of the page, in screen order, with the items of collections.</summary>
    public static IEnumerable<View> All(Page page)
    {
        if (page is not ContentPage { Content: { } content })
            yield break;
        var stack = new Stack<View>();
        stack.Push(content);
        while (stack.Count > 0)
        {
            var view = stack.Pop();
            if (!view.IsVisible)
                continue;
            yield return view;
            IEnumerable<View> children = view is ItemsView or ListView
                ? RealizedItems(view)
                : ((IVisualTreeElement)view).GetVisualChildren().OfType<View>();
            foreach (var child in children.Reverse())
                stack.Push(child);
        }
    }
}
