/*
 * Holds a picture as a width-by-height grid of colours, read and written through an [x, y]
 * indexer.
 */
using MelviBex.Common;

namespace MelviBex.Picture
{
    public class Image
    {
        Color[,] pixel = null;
        /// <summary>
        /// x runs over the width and y over the height, and an index out of range makes the array
        /// throw IndexOutOfRangeException.
        /// </summary>
        public Color this[int x,int y]
        {
            get { return pixel[x, y]; }
            set { pixel[x, y] = value; }
        }
        public Image(int w,int h)
        {
            pixel = new Color[w, h];
        }
    }

    public static class ImageFile
    {
        public static Image LoadFromeFile(string filepath)
        {
            return null;
        }
        public static void SaveToPng(this Image image)
        {

        }
    }
}
