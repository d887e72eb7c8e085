// Stand-in for the IGAWorks analytics plug-in (no analytics server): each call is logged with its
// name and parameter.
using UnityEngine;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        static void Log(string call, string name = null, string param = null)
        {
            Debug.Log(string.Format("[IGAWorks] {0}({1}{2})", call, name, param == null ? "" : ", " + param));
        }

        public static void InitPlugin()
        {
            Log("InitPlugin");
        }

        public static class Common
        {
            public static void startSession()
            {
                Log("Common.startSession");
            }

            public static void endSession()
            {
                Log("Common.endSession");
            }
        }

        public static class Adbrix
        {
            public static void firstTimeExperience(string name, string param = null)
            {
                Log("Adbrix.firstTimeExperience", name, param);
            }

            public static void retention(string name, string param = null)
            {
                Log("Adbrix.retention", name, param);
            }

            public static void buy(string name, string param = null)
            {
                Log("Adbrix.buy", name, param);
            }
        }
    }
}
