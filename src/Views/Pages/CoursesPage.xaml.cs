/*
 * Backs a courses page: the constructor binds the view model, sizes its popups to 60% of screen
 * height and builds the list, group-header and popup templates in code. Each appearance
 * reinitialises the view model and resets sorting and grouping, while disappearing stops the view
 * model's timer if one exists. Sort and group buttons toggle one descriptor on or off, and a
 * lesson checkbox takes its state from the view model's async check.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;

namespace ClubManagerPRO.Views.Pages;

public partial class CoursesPage : ContentPage
{
    private readonly CoursesPageViewModel _coursesPageViewModel;
    /// <summary>
    /// Flags mirror whether a descriptor is applied; OnAppearing resets both to false.
    /// </summary>
    bool sorted;
    bool grouped;

    public CoursesPage(CoursesPageViewModel coursesPageViewModel)
	{
		InitializeComponent();

        BindingContext = _coursesPageViewModel = coursesPageViewModel;
        // Pixel height divided by density gives device-independent units, e.g. 2400 / 3 * 0.6 =
        // 480.
        _coursesPageViewModel.MaxPopupHeigth = Convert.ToInt32(DeviceDisplay.Current.MainDisplayInfo.Height / DeviceDisplay.Current.MainDisplayInfo.Density * 0.6);
        // The book button shows its plain text and stays off until a lesson is picked.
        _coursesPageViewModel.DisableBookButton();

        listView.ItemTemplate = new DataTemplate(LoadCourseTemplate);
        listView.GroupHeaderTemplate = CreateGroupHeaderTemplate();
        availabilityPopup.HeaderTemplate = new DataTemplate(CreateAvailabilityLabel);
        availabilityPopup.ContentTemplate = CreateLessonsPopupContentTemplate();
        selectedLessonsPopup.ContentTemplate = CreateSelectedLessonsTemplate(CreatePlanningDayTemplate());
        selectedLessonsPopup.FooterTemplate = new DataTemplate(new SelectedLessonsFooter().LoadDataTemplate);
        busyPopup.ContentTemplate = new DataTemplate(CreateLoadingView);
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        _coursesPageViewModel.Init();

        listView.DataSource.SortDescriptors.Clear();
        listView.DataSource.GroupDescriptors.Clear();
        // Resetting the flags along with the descriptors makes the next button press apply rather
        // than remove.
        sorted = grouped = false;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        if (_coursesPageViewModel.timer is not null)
        {
            _coursesPageViewModel.timer.Stop();
        }
    }
     
    public void SortListCourses(object sender, EventArgs e)
    {
        // Clearing first keeps at most one descriptor, so a second press simply removes it.
        listView.DataSource.SortDescriptors.Clear();
        if (!sorted)
        {
            listView.DataSource.SortDescriptors.Add(
            new Syncfusion.Maui.DataSource.SortDescriptor()
            {
                Comparer = new CustomSortComparer()

            });
        }

        sorted = !sorted;
    }

    public void GroupListCourses(object sender, EventArgs e)
    {
        listView.DataSource.GroupDescriptors.Clear();
        if (!grouped)
        {
            listView.DataSource.GroupDescriptors.Add(
                //A descriptor-based group 
                new Syncfusion.Maui.DataSource.GroupDescriptor()
                {
                    PropertyName = "Attivita"
                });
        }

        grouped = !grouped;
    }

    public async void CheckBox_CheckedChanged(object sender, TappedEventArgs e)
    {
        var checkBoxTapped = (CheckBox)sender;
        var planningView = (PlanningView)checkBoxTapped.BindingContext;

        // The box shows the view model's answer rather than the tap itself, so a refused check
        // leaves it unchecked.
        checkBoxTapped.IsChecked = await _coursesPageViewModel.CheckLessonAsync(planningView);
    }
}
