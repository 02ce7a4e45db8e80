/*
 * Notification with a title, a description and an offset-aware timestamp; it does not derive from
 * Communication.
 */
using System;
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;

public partial class Notification
{
    public string Titolo { get; set; }

    public string Descrizione { get; set; }

    public DateTimeOffset DataNotifica { get; set; }
}
