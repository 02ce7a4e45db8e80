/*
 * Gym-wide configuration record: name and images, booking time windows, contact and social links,
 * payment client identifiers, app versions and update paths, feature flags, and a list of
 * Impostazioni name-value settings. The JSON-ignored _LogoPalestra property turns the base64 text
 * in LogoPalestra into a MAUI image and falls back to a bundled file. Indirizzi, declared
 * alongside, holds the gym address with optional coordinates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Newtonsoft.Json;

namespace ClubManagerPRO.Models;

public partial class GymInfo
{
    // Nuovi campi: nome e logo
    public string NomePalestra { get; set; }
    public string Foto { get; set; }
    public string LogoPalestra { get; set; }

    // Nuove proprietà per gli orari di prenotazione
    public TimeOnly? OraInizioPrenotazioni { get; set; }
    public TimeOnly? OraFinePrenotazioni { get; set; }
    /// <summary>
    /// These nullable times carry no converter attribute, unlike the TimeOnly fields on Event.
    /// </summary>
    public TimeOnly? OraInizioNoCancellazionePrenotazioni { get; set; }
    public TimeOnly? OraFineNoCancellazionePrenotazioni { get; set; }
    
    public string ChiSiamo { get; set; }
    public Indirizzi Indirizzo { get; set; }
    public string Telefono { get; set; }
    public string WhatsappNumero { get; set; }
    public string EmailPalestra { get; set; }
    public string LinkSito { get; set; }
    public string LinkInstagram { get; set; }
    public string FacebookLink { get; set; }
    public string IdCanaleYouTube { get; set; }
    public string StripePublishableKey { get; set; }
    public string PayPalClientId { get; set; }
    public string PayPalClientIdSandbox { get; set; }
    public bool Fidelity { get; set; }
    public string VersioneIos { get; set; }
    public string VersioneAndroid { get; set; }
    public bool FlagPagamenti { get; set; }
    public bool FlagWod { get; set; }
    public bool FlagStore { get; set; }
    public bool FlagAbbonamenti { get; set; }
    public string PathAggiornamentoAndroid { get; set; }
    public string PathAggiornamentoIos { get; set; }
    public bool FlagFeedback { get; set; }
    public bool FlagVideo { get; set; }
    public bool FlagConsulentiPrenotazioni { get; set; }
    public bool FlagPresenza { get; set; }
    public bool IsDemoMode { get; set; }
    public bool Qrcode { get; set; }

    /// <summary>
    /// Excluded from JSON, so it is neither written nor filled from a payload; a new image source
    /// is built on every get.
    /// </summary>
    [JsonIgnore]
    public ImageSource _LogoPalestra {
        get
        {
            try
            {
                // A null logo skips decoding and falls through to the bundled default image.
                if (LogoPalestra != null)
                {
                    return ImageSource.FromStream(() => new MemoryStream(Convert.FromBase64String(LogoPalestra)));
                }
            }
            catch (Exception)
            {
            }
            // Reached when LogoPalestra is null or when building the stream source threw.
            return ImageSource.FromFile("gym_logo.png");
        }
    }

    public bool FlagCrediti { get; set; }

    /// <summary>
    /// Nothing initializes this list, so it stays null when the payload omits it.
    /// </summary>
    public List<Impostazioni> Impostazioni { get; set; }

    public bool FlagNewQRCode { get; set; } // indica come gestire il qrcode nuova versione

    public bool FlagQRCodeDate { get; set; } // indica se gestire limite di utilizzo qrcode

}

/// <summary>
/// Address shape nested in GymInfo; unlike Address, it adds nullable decimal coordinates and lacks
/// Nazione and Cap.
/// </summary>
public class Indirizzi
{
    public string Indirizzo { get; set; }
    public string Civico { get; set; }
    public string Localita { get; set; }
    public string Provincia { get; set; }
    public decimal? Latitudine { get; set; }
    public decimal? Longitudine { get; set; }
}
