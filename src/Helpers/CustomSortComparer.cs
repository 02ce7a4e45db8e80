/*
 * Sorts CoursesListViewModel items by their Corso text using string.Compare. Any pair whose first
 * item is another type, or whose texts compare equal, counts as equal.
 */
using ClubManagerPRO.ViewModels.Pages;

namespace ClubManagerPRO.Helpers
{
    public class CustomSortComparer : IComparer<object>
    {
        public int Compare(object? x, object? y)
        {
            // Only x's type is checked, and y is cast the same way, so both arguments must be
            // CoursesListViewModel for the course branch to work.
            Type xType = x.GetType();
            if (xType == typeof(CoursesListViewModel))
            {
                var xCourse = (x as CoursesListViewModel).Corso;
                var yCourse = (y as CoursesListViewModel).Corso;
                // string.Compare accepts null and orders it before any string.
                if (string.Compare(xCourse, yCourse) == -1)
                    return -1;
                else if (string.Compare(xCourse, yCourse) == 1)
                    return 1;
            }
            return 0;
        }
    }
}
