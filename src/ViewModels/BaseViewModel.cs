/*
 * Holds the state shared by every view model: busy flag, title, empty-content flag and popup
 * fields.
 */
namespace ClubManagerPRO.ViewModels;

public partial class BaseViewModel : ObservableObject
{
   #region Variabili

   /// <summary>
   /// Changing IsBusy also raises a change notification for IsNotBusy, so bindings to it refresh.
   /// </summary>
   [NotifyPropertyChangedFor(nameof(IsNotBusy))]
   [ObservableProperty]
   private bool isBusy;

   [ObservableProperty]
   private string title;

   [ObservableProperty]
   private bool noContent;

   [ObservableProperty]
   private bool isPopupOpen;

   [ObservableProperty]
   private string titleMsg;

   [ObservableProperty]
   private string textMsg;

   #endregion Variabili

   #region Extra (Binding)

   public bool IsNotBusy => !IsBusy;

   #endregion Extra (Binding)
}
