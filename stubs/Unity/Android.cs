// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaObject: Java interop, with no device
// behind it, so every call does nothing.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
        }
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>
        /// A blank AndroidJavaObject when one is asked for, so callers can go on calling it;
        /// otherwise the default value.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject();
            }
            return default(T);
        }
    }
}
