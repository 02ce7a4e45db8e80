// Stand-in for Syncfusion's DataSource: the descriptors a list groups and sorts its items by.
using System.Collections.ObjectModel;

namespace Syncfusion.Maui.DataSource
{
    public class GroupDescriptor
    {
        public string PropertyName { get; set; }
    }

    public class SortDescriptor
    {
        public string PropertyName { get; set; }

        public IComparer<object> Comparer { get; set; }
    }

    /// <summary>A group of items sharing the value of the grouped property.</summary>
    public class GroupResult
    {
        public object Key { get; init; }

        public IList<object> Items { get; } = new List<object>();
    }

    public class DataSource
    {
        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new();

        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new();

        /// <summary>
        /// Sorts the items by each descriptor in turn, then groups them by the first group
        /// descriptor. Groups keep the order in which their first item appears.
        /// </summary>
        public IReadOnlyList<GroupResult> Arrange(IEnumerable<object> items)
        {
            IEnumerable<object> sorted = items;
            foreach (var sort in SortDescriptors.Reverse())
            {
                var comparer = sort.Comparer ?? Comparer<object>.Create((a, b) => Comparer<object>.Default.Compare(Read(a, sort.PropertyName), Read(b, sort.PropertyName)));
                sorted = sorted.OrderBy(o => o, comparer);
            }
            var list = sorted.ToList();
            if (GroupDescriptors.Count == 0)
            {
                var all = new GroupResult();
                foreach (var item in list)
                    all.Items.Add(item);
                return new[] { all };
            }
            var groups = new List<GroupResult>();
            foreach (var item in list)
            {
                var key = Read(item, GroupDescriptors[0].PropertyName);
                var group = groups.FirstOrDefault(g => Equals(g.Key, key));
                if (group == null)
                    groups.Add(group = new GroupResult { Key = key });
                group.Items.Add(item);
            }
            return groups;
        }

        static object Read(object item, string property) =>
            property == null ? item : item?.GetType().GetProperty(property)?.GetValue(item);
    }
}

namespace Syncfusion.Maui.DataSource.Extensions
{
    /// <summary>Namespace marker: the app imports this namespace but uses none of its types.</summary>
    static class NamespaceMarker { }
}
