// Stand-in for the KBEngine client plugin's logger (KBEngine.Dbg): prints through Unity's Debug.
namespace KBEngine
{
    public class Dbg
    {
        public static void WARNING_MSG(object s)
        {
            UnityEngine.Debug.LogWarning(s);
        }

        public static void ERROR_MSG(object s)
        {
            UnityEngine.Debug.LogError(s);
        }
    }
}
