/*
 * Forwards analytics events to the Igaworks Adbrix plugin through a shared instance that is
 * created on first access. Init must run first: it initializes the plugin and then starts its
 * session. Each event method sends a name, and adds a parameter only when one is given.
 */
using IgaworksUnityAOS;
using UnityEngine;

namespace Galnovik
{
    public class IGAWHelper
    {
        private static IGAWHelper _instance = null;

        public static IGAWHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IGAWHelper();
                }
                return _instance;
            }
        }

        public IGAWHelper()
        {
        }

        public void Init()
        {
            IgaworksUnityPluginAOS.InitPlugin();
            IgaworksUnityPluginAOS.Common.startSession();
        }

        public void firstTimeExperience(string name, string param = null)
        {
            // A null param selects the single-argument overload, so a parameter is never passed on
            // as null; retention and buy follow the same rule.
            if (param == null)
            {
                IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name);
            }
            else
            {
                IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(name, param);
            }
        }

        public void retention(string name, string param = null)
        {
            if (param == null)
            {
                IgaworksUnityPluginAOS.Adbrix.retention(name);
            }
            else
            {
                IgaworksUnityPluginAOS.Adbrix.retention(name, param);
            }
        }

        public void buy(string name, string param = null)
        {
            if (param == null)
            {
                IgaworksUnityPluginAOS.Adbrix.buy(name);
            }
            else
            {
                IgaworksUnityPluginAOS.Adbrix.buy(name, param);
            }
        }
    }
}
