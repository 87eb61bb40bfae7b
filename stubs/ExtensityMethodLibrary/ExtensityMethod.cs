// Stand-in for the studio's extension-method library: the helpers the game calls.
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        public static void DestroyObject(GameObject obj)
        {
            if (obj != null) Object.Destroy(obj);
        }
    }
}
