using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Helpers
{
    public class CustomSortComparer : IComparer<object>
    {
        public int Compare(object? x, object? y)
        {
            Type xType = x.GetType();
            if (xType == typeof(CoursesListViewModel))
            {
                var t1 = (x as CoursesListViewModel).Corso;
                var t2 = (y as CoursesListViewModel).Corso;
                if (string.Compare(t1, t2) == -1)
                    return -1;
                else if (string.Compare(t1, t2) == 1)
                    return 1;
            }
            return 0;
        }
    }
}
