// Sharing by QR code: the share pop-up (ShareQRCodeUI) loads, with the main code's picture loader (WWW), the QR code
// the server makes for an item (UrlManager.GetQRCodeUrl: a house, panorama or effect picture by id). It encodes the
// item's share address, which answers the item; an item that doesn't exist gets none.
using ElraNix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShareQRCodeTests : ElraNixRun
    {
        static WWW Load(string url)
        {
            var www = new WWW(url);
            RunUntil(() => www.isDone, url);
            return www;
        }

        [Fact]
        public void ADesignsQRCodeEncodesItsShareAddressAndAnUnknownItemHasNone()
        {
            WWW code = Load(UrlManager.GetQRCodeUrl("101", "house"));
            Assert.Null(code.error);
            Assert.Equal(QRCoder.PngByteQRCodeHelper.GetQRCode(BaseUrl + "share/house/101", QRCoder.QRCodeGenerator.ECCLevel.M, 4), code.bytes);
            Assert.Contains("现代两室", Load(BaseUrl + "share/house/101").text);
            Assert.NotEqual(code.bytes, Load(UrlManager.GetQRCodeUrl("102", "house")).bytes);

            Assert.NotNull(Load(UrlManager.GetQRCodeUrl("999", "house")).error);
            Assert.NotNull(Load(UrlManager.GetQRCodeUrl("101", "panorama")).error);
        }
    }
}
