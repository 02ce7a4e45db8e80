using System.Data.Common;
using System.Net.Http;
using ClubManagerPRO.ViewModels.Pages;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using Syncfusion.Maui.ListView;

namespace ClubManagerPRO.Views.Pages;

public partial class EventsPage : ContentPage
{
}
