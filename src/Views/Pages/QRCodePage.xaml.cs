/*
 * Renders the current user's QR code as a PNG when the page is built. Flags on App.GymInfo choose
 * one of three payload formats. Without GymInfo or on any error, the image is left unset.
 */
using QRCoder;

namespace ClubManagerPRO.Views.Pages;

public partial class QRCodePage : ContentPage
{
    public QRCodePage()
    {
        InitializeComponent();
        GenerateQRCode();
    }

    private void GenerateQRCode()
    {
        var generator = new QRCodeGenerator();
        try
        {
            if (App.GymInfo == null)
                return;

            string payload;
            if (App.GymInfo.FlagNewQRCode)
            {
                if (!App.GymInfo.FlagQRCodeDate)
                {
                    // Left-pads the index to ten digits by keeping the last ten characters; for
                    // example, 42 becomes "0000000042", and a longer index keeps only its last ten
                    // digits.
                    string padded = $"0000000000{App.UserDetails.IndiceUtente}";
                    payload = padded.Substring(padded.Length - 10);
                }
                else
                {
                    // The index is followed by the local hour and minute; for example, 42 at 14:05
                    // gives "421405".
                    payload = $"{App.UserDetails.IndiceUtente}{DateTime.Now:HHmm}";
                }
            }
            else
            {
                payload = $"{App.UserDetails.IdDatiRegistrazione}#{App.UserDetails.IndiceUtente}#{DateTime.Now:yyyyMMddHHmm}";
            }

            QRCodeData qrCodeData = generator.CreateQrCode(payload, QRCodeGenerator.ECCLevel.L, false, false, QRCodeGenerator.EciMode.Default, -1);
            var pngQrCode = new PngByteQRCode(qrCodeData);
            // The argument 20 sets the pixels per module.
            byte[] qrCodeBytes = pngQrCode.GetGraphic(20, true);
            QrCodeImage.Source = ImageSource.FromStream(() => new MemoryStream(qrCodeBytes));
        }
        catch (Exception)
        {
        }
    }
}
