/*
 * Lets a binding show or hide a toolbar item by adding it to, or removing it from, its parent
 * page's toolbar.
 */
namespace ClubManagerPRO.Controls;

/// <summary>A toolbar item that leaves its page's toolbar while IsVisible is false.</summary>
public class BindableToolbarItem : ToolbarItem
{
    public static readonly BindableProperty IsVisibleProperty =
        BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(BindableToolbarItem), true, propertyChanged: OnIsVisibleChanged);

    private Page _page;

    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    private static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var item = (BindableToolbarItem)bindable;
        // The page is found on the first change and cached; while the item has no Page parent,
        // changes are ignored.
        item._page ??= item.Parent as Page;
        if (item._page == null)
            return;
        // The Contains check prevents a duplicate entry when true is set again.
        if ((bool)newValue && !item._page.ToolbarItems.Contains(item))
            item._page.ToolbarItems.Add(item);
        else if (!(bool)newValue)
            item._page.ToolbarItems.Remove(item);
    }
}
