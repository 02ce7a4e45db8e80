// Stand-in for Syncfusion's list view: a real MAUI view that makes one view per item from
// ItemTemplate (a ViewCell gives its View), groups and sorts by its DataSource's descriptors with
// GroupHeaderTemplate over each group, shows EmptyView while there are no items, and rebuilds
// whenever the source collection or the descriptors change.
using System.Collections;
using System.Collections.Specialized;
using Syncfusion.Maui.DataSource;

namespace Syncfusion.Maui.ListView
{
    public enum SelectionMode { None, Single, SingleDeselect, Multiple }

    public enum AutoFitMode { None, DynamicHeight, Height }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
                propertyChanging: (b, o, n) => ((SfListView)b).OnItemsSourceChanging((IEnumerable)o),
                propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), propertyChanged: Rebuild);

        public static readonly BindableProperty GroupHeaderTemplateProperty =
            BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfListView), propertyChanged: Rebuild);

        public static readonly BindableProperty EmptyViewProperty =
            BindableProperty.Create(nameof(EmptyView), typeof(object), typeof(SfListView), propertyChanged: Rebuild);

        /// <summary>
        /// SelectionMode, ItemSpacing, AutoFitMode, ScrollBarVisibility and ItemSize are only
        /// stored here and no code reads them. The real control selects, spaces and sizes its items
        /// by them.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty AutoFitModeProperty =
            BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty ScrollBarVisibilityProperty =
            BindableProperty.Create(nameof(ScrollBarVisibility), typeof(ScrollBarVisibility), typeof(SfListView), ScrollBarVisibility.Default);

        public static readonly BindableProperty ItemSizeProperty =
            BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), -1d);

        /// <summary>
        /// Every item view sits in a plain stack with no scrolling or recycling, unlike the real
        /// control, which scrolls and virtualizes its items.
        /// </summary>
        readonly VerticalStackLayout items = new();
        INotifyCollectionChanged observed;

        public SfListView()
        {
            DataSource.GroupDescriptors.CollectionChanged += (s, e) => Build();
            DataSource.SortDescriptors.CollectionChanged += (s, e) => Build();
            Content = items;
        }

        public DataSource.DataSource DataSource { get; } = new();

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => (DataTemplate)GetValue(GroupHeaderTemplateProperty);
            set => SetValue(GroupHeaderTemplateProperty, value);
        }

        public object EmptyView
        {
            get => GetValue(EmptyViewProperty);
            set => SetValue(EmptyViewProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public Thickness ItemSpacing
        {
            get => (Thickness)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        public ScrollBarVisibility ScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(ScrollBarVisibilityProperty);
            set => SetValue(ScrollBarVisibilityProperty, value);
        }

        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        /// <summary>The views made for the current items, group headers included.</summary>
        public IReadOnlyList<IView> ItemViews => items.Children.ToList();

        static void Rebuild(BindableObject bindable, object oldValue, object newValue) => ((SfListView)bindable).Build();

        void OnItemsSourceChanging(IEnumerable oldSource)
        {
            // As the real control does, a new source drops the descriptors; behaviours add theirs
            // again when they see ItemsSource change.
            if (observed != null)
                observed.CollectionChanged -= OnCollectionChanged;
            observed = null;
            DataSource.GroupDescriptors.Clear();
            DataSource.SortDescriptors.Clear();
        }

        void OnItemsSourceChanged()
        {
            observed = ItemsSource as INotifyCollectionChanged;
            if (observed != null)
                observed.CollectionChanged += OnCollectionChanged;
            Build();
        }

        /// <summary>
        /// Any change in the source throws away and rebuilds every view, rather than updating only
        /// the changed rows as the real control does.
        /// </summary>
        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        void Build()
        {
            items.Children.Clear();
            var source = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            if (source.Count == 0)
            {
                if (EmptyView is View empty)
                    items.Children.Add(empty);
                else if (EmptyView != null)
                    items.Children.Add(new Label { Text = EmptyView.ToString() });
                return;
            }
            foreach (var group in DataSource.Arrange(source))
            {
                if (DataSource.GroupDescriptors.Count > 0 && GroupHeaderTemplate != null)
                    items.Children.Add(Realize(GroupHeaderTemplate, group));
                foreach (var item in group.Items)
                    if (ItemTemplate != null)
                        items.Children.Add(Realize(ItemTemplate, item));
            }
        }

        View Realize(DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : (View)content;
            view.BindingContext = item;
            return view;
        }
    }
}

namespace Syncfusion.Maui.ListView.Helpers
{
    /// <summary>Namespace marker: the app imports this namespace but uses none of its types.</summary>
    static class NamespaceMarker { }
}
