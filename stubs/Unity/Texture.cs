// Stand-in for UnityEngine.Texture and Texture2D: image assets and screen reads; nothing is drawn,
// so a read holds no pixels.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
        }

        /// <summary>
        /// Reads screen pixels into the texture; there is no screen, so nothing is read.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        /// <summary>
        /// The image as PNG; with no pixels read, an empty array.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            return new byte[0];
        }
    }
}
