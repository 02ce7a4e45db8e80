/*
 * Plain holder of four independent boolean flags, with no logic and no constraints between them.
 */
namespace ClubManagerPRO.Helpers
{
    public class MenuItemsInfo
    {
        public bool HasQRCode { get; set; }
        public bool HasCoursesList { get; set; }
        public bool HasCalendar { get; set; }
        public bool HasCalendars { get; set; }
    }
}
