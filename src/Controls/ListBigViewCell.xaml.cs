/*
 * Code-behind for a StackLayout whose children are defined in build-time-compiled XAML.
 */
namespace ClubManagerPRO.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ListBigViewCell : StackLayout
{
    public ListBigViewCell()
    {
        // Builds the XAML-declared children; named elements stay null until this runs.
        InitializeComponent();
    }
}
