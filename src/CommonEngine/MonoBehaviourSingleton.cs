using UnityEngine;

namespace CommonEngine.Utils
{
    /// <summary>
    /// Instance is the current scene's T; one from a replaced scene compares equal to null and is
    /// looked up again.
    /// </summary>
    public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
