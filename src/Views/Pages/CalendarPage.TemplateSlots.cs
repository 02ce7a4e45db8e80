/*
 * Holds the calendar page's named views and a set of template-slot classes. Each slot builds one
 * piece of list or popup content by calling a factory on the page held in root. A slot needs root
 * set before LoadDataTemplate runs, or the call throws a null reference exception. The rest of the
 * file adds helpers that build bound labels and the calendar list, plus an extension that lets
 * code call RegisterName on a NameScope.
 */
using ClubManagerPRO.Controls;
using Microsoft.Maui.Controls.Internals;
using Syncfusion.Maui.Popup;

namespace ClubManagerPRO.Views.Pages;

public partial class CalendarPage : ContentPage
{
    private BindableToolbarItem calendars;
    private Border relativeView;
    private Grid orariView;
    private CarouselView calendarViews;
    private SfPopup optionsPopup;
    private SfPopup calendarsPopup;

    /// <summary>
    /// What the generated InitializeComponent hands to each of its template slots; each slot makes
    /// its views with the page's own template factories.
    /// </summary>
    abstract class TemplateSlot
    {
        internal NameScope _scope0, _scope1, _scope2, _scope3, _scope4, _scope5, _scope6, _scope7, _scope8, _scope9, _scope10, _scope11, _scope12, _scope13, _scope14, _scope15, _scope16, _scope17, _scope18, _scope19, _scope20, _scope21, _scope22, _scope23, _scope24, _scope25, _scope26, _scope27, _scope28, _scope29, _scope30, _scope31, _scope32, _scope33, _scope34, _scope35, _scope36, _scope37, _scope38, _scope39, _scope40, _scope41, _scope42, _scope43, _scope44, _scope45, _scope46, _scope47, _scope48, _scope49, _scope50, _scope51, _scope52, _scope53, _scope54, _scope55, _scope56, _scope57, _scope58, _scope59, _scope60, _scope61, _scope62, _scope63, _scope64, _scope65, _scope66, _scope67, _scope68, _scope69, _scope70, _scope71, _scope72, _scope73, _scope74, _scope75, _scope76, _scope77, _scope78, _scope79, _scope80, _scope81, _scope82, _scope83, _scope84, _scope85, _scope86, _scope87, _scope88, _scope89, _scope90, _scope91, _scope92, _scope93, _scope94, _scope95, _scope96, _scope97, _scope98, _scope99, _scope100, _scope101, _scope102, _scope103, _scope104, _scope105, _scope106, _scope107, _scope108, _scope109, _scope110, _scope111, _scope112, _scope113;
        internal CalendarPage root;
        internal object[] parentValues;
    }

    sealed class __DataTemplate_1_cn : TemplateSlot
    {
        /// <summary>
        /// Each slot delegates wholly to the page, so changing what a slot shows means changing the
        /// page method it calls.
        /// </summary>
        internal object LoadDataTemplate() => root.LoadDayListTemplate();
    }

    sealed class __DataTemplate_2_cq : TemplateSlot
    {
        /// <summary>
        /// This slot and the next share CreateMessageLabel and differ only in bound path and style:
        /// TitleMsg in H3Bold, TextMsg in H4.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateMessageLabel("TitleMsg", "H3Bold");
    }

    sealed class __DataTemplate_3_cr : TemplateSlot
    {
        internal object LoadDataTemplate() => root.CreateMessageLabel("TextMsg", "H4");
    }

    sealed class __DataTemplate_4_cs : TemplateSlot
    {
        /// <summary>
        /// Slots built on a page DataTemplate call CreateContent, so they return a newly made view
        /// rather than the template itself.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateMessagePopupOkTemplate().CreateContent();
    }

    sealed class __DataTemplate_5_ct : TemplateSlot
    {
        internal object LoadDataTemplate() => root.CreateMessageLabel("ConfirmReservations", "H3Bold");
    }

    sealed class __DataTemplate_6_cu : TemplateSlot
    {
        internal object LoadDataTemplate() => root.SelectedLessonsTemplate.CreateContent();
    }

    sealed class __DataTemplate_7_cw : TemplateSlot
    {
        internal object LoadDataTemplate() => root.CreateReservationConfirmationButtonsTemplate().CreateContent();
    }

    sealed class __DataTemplate_8_cx : TemplateSlot
    {
        internal object LoadDataTemplate() => root.CreateFilterMenu();
    }

    sealed class __DataTemplate_9_cy : TemplateSlot
    {
        internal object LoadDataTemplate() => root.CreateCalendarsList();
    }

    sealed class __DataTemplate_10_da : TemplateSlot
    {
        /// <summary>
        /// Yields a centred frame holding a running busy indicator, 300 square on tablets and 150
        /// on other devices.
        /// </summary>
        internal object LoadDataTemplate() => root.CreateBusyTemplate(true).CreateContent();
    }

    private Label CreateMessageLabel(string path, string style)
    {
        // GetResource supplies the style and colour. The Text binding then resolves path against
        // the label's inherited binding context, so one helper serves any message property.
        var label = new Label { Style = GetResource<Style>(style), TextColor = GetResource<Color>("Gray900") };
        label.SetBinding(Label.TextProperty, path);
        return label;
    }

    private View CreateCalendarsList()
    {
        var list = new VerticalStackLayout();
        // Binds Calendars from the inherited binding context. Each element becomes one child built
        // from CreateCalendarItemTemplate, and a null or empty source leaves the stack empty.
        list.SetBinding(BindableLayout.ItemsSourceProperty, "Calendars");
        BindableLayout.SetItemTemplate(list, CreateCalendarItemTemplate());
        return list;
    }
}

static class NameScopeExtensions
{
    /// <summary>NameScope registers names through INameScope only.</summary>
    public static void RegisterName(this NameScope scope, string name, object element) => ((INameScope)scope).RegisterName(name, element);
}
