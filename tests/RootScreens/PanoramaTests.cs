// The panorama ("full view"). A panorama picture chosen in the full-view list (ImageView calls
// UIManager.SetVRImage with its address) is downloaded by FullView and put, mirrored, on the sphere its camera sees;
// an address that can't be fetched leaves the picture shown before.
using ElraNix;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PanoramaTests : RootRun
    {
        [Fact]
        public void ChosenPanoramaIsDownloadedOntoTheSphereMirrored()
        {
            // the full view as the Player's main scene holds it: its camera and the sphere it shows the picture on
            GameObject sphere = UIManager.instance.m_FullView.GetComponentInChildren<Renderer>().gameObject;
            Frames(1);
            Texture before = sphere.GetComponent<Renderer>().material.mainTexture;

            UIManager.instance.SetVRImage(BaseUrl + "placeholder/panorama_11.png");
            Until(() => sphere.GetComponent<Renderer>().material.mainTexture != before);
            Material m = sphere.GetComponent<Renderer>().material;
            Assert.Equal(1, m.mainTexture.width);
            Assert.Equal(new Vector2(-1, 1), m.mainTextureScale);

            Texture shown = m.mainTexture;
            UIManager.instance.SetVRImage(BaseUrl + "files/no-such-panorama.png");
            Frames(30);
            Assert.Same(shown, sphere.GetComponent<Renderer>().material.mainTexture);
        }
    }
}
