// Stand-in for UnityEngine.Mathf: the maths helpers the scripts call.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }
}
