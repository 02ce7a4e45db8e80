/*
 * Shows the staff list. StaffPageViewModel starts loading collaborators from DataService as soon
 * as it is constructed and wraps each one in a StaffListViewModel row. A row exposes full name,
 * role, description and a photo decoded from base64, plus an expanded flag and an arrow icon, both
 * observable. Tap toggles that flag and the icon together. The list filling in Init and the toggle
 * in Tap both run through the application dispatcher.
 */
using ClubManagerPRO.Helpers;
using ClubManagerPRO.Models;
using ClubManagerPRO.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Dispatching;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static ClubManagerPRO.Helpers.Constants;
using System.Collections.ObjectModel;
using Realms;

namespace ClubManagerPRO.ViewModels.Pages;

public partial class StaffListViewModel : ObservableObject
{
    [ObservableProperty]
    private string _iconDescButton;

    [ObservableProperty]
    private bool _isDescVisible;

    public int Id {  get; set; }
    public string Anagrafica {  get; set; }
    public string Mansione { get; set; }
    public string Descrizione {  get; set; }
    public string? ThumbnailFoto {  get; set; }

    /// <summary>
    /// Decodes the base64 photo again on every get and returns a new stream each time the image
    /// loads. A null or invalid string falls back to no_image.png. [Ignored] keeps this property
    /// out of Realm persistence.
    /// </summary>
    [Ignored]
    public ImageSource _ThumbnailFoto
    {
        get
        {
            if (ThumbnailFoto != null)
            {
                try
                {
                    var bytes = Convert.FromBase64String(ThumbnailFoto);
                    return ImageSource.FromStream(() => new MemoryStream(bytes));
                }
                catch (Exception) 
                {
                    return ImageSource.FromFile("no_image.png");
                }
            }
            else
            {
                return ImageSource.FromFile("no_image.png");
            }
            
        }
    }

    public StaffListViewModel() 
    {

    }

}

public partial class StaffPageViewModel : BaseViewModel
{
    [ObservableProperty]
    private ObservableCollection<StaffListViewModel> _collaboratorsList = new ObservableCollection<StaffListViewModel>();
    public StaffPageViewModel() 
    {
        Title = Resources.Languages.AppResources.Staff.ToUpper();
        // A constructor cannot await, so Init is queued on the UI thread and the list fills after
        // construction has returned.
        _ = Task.Run(() =>
        {
            Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(async () =>
            {
                await Init();
            });
        });
    }


    private async Task Init()
    {
        try
        {
            // Replaced before loading, so a repeated Init does not add duplicate rows.
            CollaboratorsList = new ObservableCollection<StaffListViewModel>();
            var collaborators = await DataService.GetCollaboratorsAsync();

            await Task.Run(() =>
            {
                Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(() =>
                {
                        foreach (var c in collaborators)
                        {
                            // The display name is surname, then first name. Each row starts
                            // collapsed with the "〉" icon that Tap uses for the collapsed state.
                            CollaboratorsList.Add(new StaffListViewModel
                            {
                                Anagrafica = c.Cognome + " " + c.Nome,
                                Descrizione = c.DescrizioneApp,
                                Mansione = c.MansioneApp,
                                ThumbnailFoto = c?.ThumbnailFoto,
                                IsDescVisible = false,
                                IconDescButton = "〉"
                            });
                        }

                });
            });
        }
        catch (Exception)
        {
        }
    }

    [RelayCommand]
    private void Tap(StaffListViewModel c)
    {
        Microsoft.Maui.Controls.Application.Current?.Dispatcher.Dispatch(() =>
        {
            c.IsDescVisible = !c.IsDescVisible;
            c.IconDescButton = c.IsDescVisible ? "\uF078" : "〉";
        });
    }
}
