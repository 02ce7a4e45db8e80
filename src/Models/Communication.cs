/*
 * Base record that Event and News inherit: title, description and photo fields, a DataInizio date
 * converted by CustomDateOnlyConverter, and a separate display timestamp.
 */
using System;
using ClubManagerPRO.Extensions;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;

public partial class Communication
{
    public string Titolo { get; set; }

    public string Descrizione { get; set; }

    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly DataInizio { get; set; }

    /// <summary>
    /// Keeps its UTC offset and uses the serializer's default handling, unlike DataInizio.
    /// </summary>
    public DateTimeOffset DataInizioVisualizzazione { get; set; }

    public string Foto { get; set; }

    public string ThumbnailFoto { get; set; }
}
