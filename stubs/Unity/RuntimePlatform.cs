// Stand-in for UnityEngine.RuntimePlatform: the platform the game runs on.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
        LinuxPlayer,
        WindowsPlayer,
        OSXPlayer
    }
}
