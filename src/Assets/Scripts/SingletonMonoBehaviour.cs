/*
 * Gives each subclass a static instance, found lazily with FindObjectOfType and cached; while none
 * exists it returns null and searches again on the next access.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType (typeof(T));
                if (_instance == null)
                {
                    return null;
                }
            }

            return _instance;
        }
    }
}
