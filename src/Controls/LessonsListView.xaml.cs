namespace ClubManagerPRO.Controls;

/// <summary>
/// View riutilizzabile per l'elenco delle <see cref="Models.PlanningView"/> come ListView
/// </summary>
public partial class LessonsListView : ContentView
{
	/// <summary>
	/// Inizializza la view
	/// </summary>
	public LessonsListView()
    {
        // Loads the XAML layout; its list binds ItemsSource to this view's BindingContext.
        InitializeComponent();
    }
}
