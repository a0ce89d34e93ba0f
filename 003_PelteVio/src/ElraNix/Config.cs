using System.IO;
using UnityEngine;

namespace ElraNix
{
    /// <summary>
    /// Local file paths of the client (missing from the tree; written from its callers): where the effect-image
    /// screenshot and the 360 panorama are written before they are uploaded, under the app's persistent data
    /// folder. Each capture overwrites the one before.
    /// </summary>
    public static class Config
    {
        public static string PathScreenShotsImg { get { return ImagePath("ScreenShot.png"); } }

        public static string PathFullViewImg { get { return ImagePath("FullView.png"); } }

        static string ImagePath(string file)
        {
            string dir = Path.Combine(Application.persistentDataPath, "Images");
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, file);
        }
    }
}
