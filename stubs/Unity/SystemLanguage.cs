// Stand-in for UnityEngine.SystemLanguage: the language the device reports.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese,
        English,
        Unknown
    }
}
