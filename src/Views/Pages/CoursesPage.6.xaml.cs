namespace ClubManagerPRO.Views.Pages
{
    public partial class CoursesPage : ContentPage
    {
        private readonly CoursesPageViewModel _viewModel;

        public CoursesPage(CoursesPageViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            BindingContext = _viewModel;

            // Clearing first keeps row 0 as the header, so no rows defined in XAML end up before
            // it.
            TimeGrid.RowDefinitions.Clear();   // prima cancello tutto
            TimeGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(UserPreferencesService.Current.HeightHeader)
            });
            // Each hour gets two equal rows, so hour h occupies rows 2h+1 and 2h+2, and the grid
            // ends at row 48.
            for (int h = 0; h <= 23; h++)
            {
                TimeGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(UserPreferencesService.Current.HeightHour)
                });
                TimeGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(UserPreferencesService.Current.HeightHour)
                });
            }

            // With HeightHour 30 and HeightHeader 40, this is 30 * 49 + 40 = 1510.
            MobileStacklayout.HeightRequest = (UserPreferencesService.Current.HeightHour * 49) + UserPreferencesService.Current.HeightHeader;

            // On the current day the hint text is empty.
            CoursesCollectionList.DragHandleButtonText = Parent.GetCICalendarVisibilityStatus.dayDifference != 0
                ? "SCORRI I TURNI NEL CALENDARIO"
                : "";
        }
    }
}
