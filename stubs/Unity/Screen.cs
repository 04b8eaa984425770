// Stand-in for UnityEngine.Screen: a fixed portrait screen size (there is no display).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }
}
