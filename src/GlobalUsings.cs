global using CommunityToolkit.Mvvm.ComponentModel;
global using CommunityToolkit.Mvvm.Input;
global using CommunityToolkit.Mvvm.Messaging;
global using ClubManagerPRO.Helpers;
global using ClubManagerPRO.Models;
global using ClubManagerPRO.Services;
global using Newtonsoft.Json;
