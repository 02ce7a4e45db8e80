/*
 * Two behaviors for SfListView that group items by a fixed property name: NomeTipo for one and
 * _ParteDelGiorno for the other. Each behavior adds its group descriptor when attached and
 * rebuilds it whenever ItemsSource changes, so grouping stays in place when a view model replaces
 * the collection. The name is matched against item properties, so the bound items must expose a
 * property with exactly that name for groups to form.
 */
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.DataSource;

namespace ClubManagerPRO.Helpers
{
    public class SfListViewBehavior : Behavior<SfListView>
    {
        /// <summary>
        /// This keeps the attached list so the PropertyChanged handler can reach its DataSource.
        /// </summary>
        SfListView ListView;

        protected override void OnAttachedTo(SfListView bindable)
        {
            ListView = bindable;
            // The grouping is added as soon as the behavior is attached, before any ItemsSource
            // change.
            ListView.DataSource.GroupDescriptors.Add(new GroupDescriptor
            {
                PropertyName = "NomeTipo"
            });
            // The behavior listens to the list's own property changes in order to notice when
            // ItemsSource is swapped.
            bindable.PropertyChanged += ListView_PropertyChanged;
            base.OnAttachedTo(bindable);
        }

        private void ListView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ItemsSource")
            {
                // The list is cleared first so that repeated ItemsSource changes never stack
                // duplicate descriptors.
                ListView.DataSource.GroupDescriptors.Clear();
                ListView.DataSource.GroupDescriptors.Add(new GroupDescriptor
                {
                    PropertyName = "NomeTipo"
                });
            }
        }
    }

    public class SfListViewCalendarBehavior : Behavior<SfListView>
    {
        SfListView ListView;

        protected override void OnAttachedTo(SfListView bindable)
        {
            ListView = bindable;
            // This uses the same pattern as SfListViewBehavior, only grouping by _ParteDelGiorno.
            ListView.DataSource.GroupDescriptors.Add(new GroupDescriptor
            {
                PropertyName = "_ParteDelGiorno"
            });
            bindable.PropertyChanged += ListView_PropertyChanged;
            base.OnAttachedTo(bindable);
        }

        private void ListView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ItemsSource")
            {
                // As above, clearing before re-adding keeps exactly one descriptor after every
                // ItemsSource change.
                ListView.DataSource.GroupDescriptors.Clear();
                ListView.DataSource.GroupDescriptors.Add(new GroupDescriptor
                {
                    PropertyName = "_ParteDelGiorno"
                });
            }
        }
    }
}
