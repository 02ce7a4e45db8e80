/*
 * Holds a certificate with its type id and label, and start and end dates converted by
 * CustomDateOnlyConverter; both dates are non-nullable.
 */
using System;
using ClubManagerPRO.Extensions;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;

public partial class Certificate
{
    public int IdCertificato { get; set; }

    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly DataInizio { get; set; }

    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly DataFine { get; set; }

    public string Numero { get; set; }

    public int IdTipoCertificato { get; set; }

    public string Tipologia { get; set; }

    /// <summary>
    /// A MAUI Color with no converter attribute, so this model carries display values alongside
    /// StatoLbl next to the data.
    /// </summary>
    public Color Colore { get; set; }

    public string StatoLbl { get; set; }
}
