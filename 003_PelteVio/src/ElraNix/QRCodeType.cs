/*
 * Three QR code kinds with lowercase names, valued 0 to 2.
 */
namespace ElraNix
{
    public enum QRCodeType
    {
        house,
        panorama,
        effect
    }
}
