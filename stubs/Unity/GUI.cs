// Stand-in for UnityEngine.GUI: immediate-mode drawing, which draws nothing here.
namespace UnityEngine
{
    public enum ScaleMode
    {
        ScaleToFit
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
        }
    }
}
