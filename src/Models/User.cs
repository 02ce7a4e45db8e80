/*
 * Data record for a signed-in user, serialized with Newtonsoft, including the access and refresh
 * tokens. Two computed members derive display values from stored text. _ThumbnailFoto turns the
 * Base64 photo into an image, and _Anagrafica joins the surname and name.
 */
using Newtonsoft.Json;
using ClubManagerPRO.Extensions;

namespace ClubManagerPRO.Models;

public class User
{
    public string Id {get; set;}
    public int IdRegistrazione { get; set; }
    public int IdDatiRegistrazione { get; set; }
    public string Cognome { get; set; }
    public string Nome { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string Email { get; set; }
    public Int16 Sesso { get; set; }
    /// <summary>
    /// Nullable birth date converted by the same custom DateOnly converter used by Subscription.
    /// </summary>
    [JsonConverter(typeof(CustomDateOnlyConverter))]
    public DateOnly? DataNascita { get; set; }
    public string ComuneNascita { get; set; }
    public string ProvinciaNascita { get; set; }
    public string NazioneNascita { get; set; }
    public string CodiceFiscale { get; set; }
    public string ThumbnailFoto { get; set; }
    public double? Sconto { get; set; }
    public int? IdTipoUtente { get; set; }
    public int? IndiceUtente { get; set; }
    public string TipoUtente { get; set; }
    public float? ScontoPercentuale { get; set; }
    public string AccessToken { get; set; }
    public string RefreshToken { get; set; }   
    
    /// <summary>
    /// Left out of JSON because it is rebuilt from ThumbnailFoto on every get.
    /// </summary>
    [JsonIgnore]
    public ImageSource? _ThumbnailFoto
    {
        get
        {
            // The Base64 text is decoded here, so an error falls through to the logo.
            try
            {
                // A null photo skips decoding and returns the logo image below.
                if (ThumbnailFoto is not null)
                {
                    // The stream factory runs at each load, giving a fresh stream over the bytes.
                    var bytes = Convert.FromBase64String(ThumbnailFoto);
                    return ImageSource.FromStream(() =>
                    {
                        return new MemoryStream(bytes);
                    });
                }
            }
            catch (Exception)
            {
            }

            // Reached when no photo text is set or when the decode throws, so callers always get
            // an image.
            return ImageSource.FromFile("gym_logo.png");
        }
    }
    /// <summary>
    /// C# concatenation treats a null part as empty, so Cognome "A" with a null Nome gives "A ".
    /// </summary>
    public string _Anagrafica => Cognome + " " + Nome;

}
