using UnityEngine;

namespace Hoops.Util
{
    /// <summary>
    /// Instance is the scene's object of type T, found on first use and again after it is destroyed.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                return _instance;
            }
        }
    }
}
