/*
 * View subclass declaring a private data string and a static initialize flag.
 */
using SimpleFramework.Manager;
using UnityEngine;

namespace SimpleFramework
{
    public class LuaBehaviour : View
    {
        private string data = null;
        protected static bool initialize = false;
      

    }
}
